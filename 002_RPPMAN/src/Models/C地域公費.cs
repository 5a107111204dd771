/*
 * Looks up regional public-expense settings by prefecture and code from 地域公費.xml in the data
 * directory. The file is read once, on the first Get, into a static two-level map. A lookup that
 * misses at either level returns one shared default entry with a zero rate and both flags false.
 */
using System.Collections.Generic;
using System.Xml;
using RPPMAN.Enums;

namespace RPPMAN.Models
{
    public class C地域公費
    {
        public string Name { get; private set; }
        public bool Is老人 { get; private set; }
        public bool Is乳幼児 { get; private set; }
        public decimal 負担割合 { get; private set; }

        private static void Load()
        {
            _map = new Dictionary<都道府県コード, Dictionary<int, C地域公費>>();
            XmlDocument doc = new XmlDocument();
            doc.Load(Util.GetDataDirectory() + "地域公費.xml");
            foreach (XmlElement prefElement in doc.GetElementsByTagName("pref"))
            {
                var innerMap = new Dictionary<int, C地域公費>();
                foreach (XmlElement kouhiElement in prefElement.GetElementsByTagName("kouhi"))
                {
                    int rate;
                    if (!int.TryParse(kouhiElement.GetAttribute("rate"), out rate))
                        rate = 0;

                    innerMap[int.Parse(kouhiElement.GetAttribute("code"))] = new C地域公費()
                    {
                        Name = kouhiElement.GetAttribute("name"),
                        Is老人 = kouhiElement.GetAttribute("is_old") == "true",
                        Is乳幼児 = kouhiElement.GetAttribute("is_child") == "true",
                        負担割合 = rate,
                    };
                }

                // A repeated pref code replaces the earlier inner map rather than merging with it.
                var key = (都道府県コード)int.Parse(prefElement.GetAttribute("code"));
                _map[key] = innerMap;
            }
        }

        private static Dictionary<都道府県コード, Dictionary<int, C地域公費>> _map = null;
        private static readonly C地域公費 _default =
            new C地域公費()
            {
                Name = "default",
                Is乳幼児 = false,
                Is老人 = false,
                負担割合 = 0,
            };

        public static C地域公費 Get(都道府県コード 都道府県, 法別番号Types type)
        {
            if (_map == null)
                Load();

            Dictionary<int, C地域公費> innerMap;
            if (!_map.TryGetValue(都道府県, out innerMap))
                return _default;

            C地域公費 result;
            if (!innerMap.TryGetValue((int)type, out result))
                return _default;

            return result;
        }

        /// <summary>
        /// Uses the prefecture from the configuration.
        /// </summary>
        public static C地域公費 Get(法別番号Types type)
        {
            return Get(RPPCFG.Instance.都道府県, type);
        }

        /// <summary>
        /// Takes both the prefecture and the 法別番号 from the burden number through its extension
        /// methods, then does the same two-level lookup.
        /// </summary>
        public static C地域公費 Get(string 負担者番号)
        {
            var type = 負担者番号.Get法別番号();
            var prefCode = 負担者番号.Get都道府県();
            return Get(prefCode, type);
        }
    }
}
