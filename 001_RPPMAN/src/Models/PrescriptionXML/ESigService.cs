/*
 * Verifies signed prescription XML and signs dispensing XML by calling an external signing module
 * late-bound through dynamic. The public VerifyPrescription and SignDispensing methods turn their
 * option objects into JSON and pass them to the int-returning raw methods. Each raw call locates
 * the module type, creates a fresh instance, invokes it, and releases it again if it is a COM
 * object. The module answers with a return code and a JSON array of reason codes and messages,
 * which the return classes parse into typed results. No state is shared between calls apart from
 * the ProgID constant.
 */
using RPPMAN.Models.PrescriptionProtocol;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace RPPMAN.Models.PrescriptionXML
{
    /// <summary>
    /// 署名モジュールを利用するクラス
    /// </summary>
    public static class ESigService
    {
        /// <summary>
        /// Both lookups compare against this string: the COM registry and, as an ordinal string
        /// comparison, the ProgId attributes of types in this assembly.
        /// </summary>
        const string ProgID = "FJJ.ESigHPKI.COM.ESigService";

        /// <summary>
        /// 署名モジュールがインストールされているか
        /// </summary>
        public static bool Installed
        {
            // Every read repeats the whole lookup, including the fallback scan of this assembly's
            // types, so reading it in a loop repeats that cost.
            get
            {
                // This only checks that the module is there (the registered ProgID, or the class
                // of the program carrying it); it does not create the object, so creation can
                // still fail later.
                return GetModuleType() != null;
            }
        }

        #region " 署名処方箋情報の署名検証 "

        /// <summary>
        /// 署名処方箋情報（XAdES署名版）の署名検証結果情報を返す
        /// </summary>
        /// <param name="organization">医療機関コード</param>
        /// <param name="targetXML">署名された処方箋XMLデータ</param>
        /// <param name="option">署名検証オプション</param>
        /// <returns></returns>
        public static VerifyReturn VerifyPrescription(string organization, string targetXML, VerifyOption option = default)
        {
            // For this reference type, default means null, so omitting the argument or passing
            // null both give an empty option. All of its properties are null and skipped when
            // written, so it serializes to {}.
            if (option == default)
            {
                option = new VerifyOption();
            }
            var verifyOption = option.ToJSON();
            // The returned JSON is parsed inside the VerifyReturn constructor, so a JSON parse
            // failure is thrown from this method, after the module instance has already been
            // released.
            var returnCode = VerifyXAdESPrescription(organization, targetXML, verifyOption, out var verifyResults);
            return new VerifyReturn(returnCode, verifyResults);
        }

        /// <summary>
        /// 調剤情報の署名を行い、署名済み調剤情報（XAdES署名版）の署名結果情報を返す
        /// </summary>
        /// <param name="organization">医療機関コード</param>
        /// <param name="targetXML">署名対象となる調剤情報のXMLデータ</param>
        /// <param name="option">署名オプション</param>
        /// <returns></returns>
        public static SignReturn SignDispensing(string organization, string targetXML, SignOption option = default)
        {
            if (option == default)
            {
                option = new SignOption();
            }
            var signOption = option.ToJSON();
            // Whatever PIN the module reports as entered is passed through unchanged into the
            // SignReturn.
            var returnCode = SignXAdESDispensing(organization, targetXML, signOption, out var signedXml, out var inputedPin, out var signResults);
            return new SignReturn(returnCode, signedXml, inputedPin, signResults);
        }
        #endregion

        #region " COMインターフェース "

        /// <summary>
        /// 署名モジュールのインスタンスを生成し、COMオブジェクトを返す
        /// </summary>
        private static object CreateInstance()
        {
            var type = GetModuleType();
            if (type == null)
                return null;
            // The same call serves both the COM type from the ProgID and a local class found by
            // attribute. A new instance is made on every call and is never cached.
            return Activator.CreateInstance(type);
        }

        /// <summary>
        /// 署名モジュールの型。COMの無いところ(Monoでは GetTypeFromProgID が NotImplementedException を投げる)
        /// では、同じProgIDを[ProgId]に持つこのプログラムのクラスを使う。どちらも無ければnull
        /// </summary>
        private static Type GetModuleType()
        {
            try
            {
                // This overload returns null for an unregistered ProgID and falls through to the
                // assembly scan. Where COM is unsupported it throws NotImplementedException, which
                // is swallowed so the scan still runs.
                var type = Type.GetTypeFromProgID(ProgID);
                if (type != null)
                    return type;
            }
            catch (NotImplementedException)
            {
            }
            Type[] types;
            try
            {
                // GetTypes throws if any type cannot be loaded. The catch keeps the types that did
                // load, whose slots in e.Types are non-null, so a single broken type does not hide
                // the module class.
                types = typeof(ESigService).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(x => x != null).ToArray();
            }
            // The first type carrying the ProgID wins, in the order returned by GetTypes. If no
            // type matches, the result is null and callers report the module as not installed.
            return types.FirstOrDefault(CarriesProgID);
        }

        /// <summary>
        /// Predicate for the assembly scan. A type with no ProgIdAttribute gives null through ?.
        /// and so compares unequal.
        /// </summary>
        private static bool CarriesProgID(Type type)
        {
            try
            {
                return type.GetCustomAttribute<ProgIdAttribute>()?.Value == ProgID;
            }
            catch (Exception e) when (e is TypeLoadException || e is System.IO.FileNotFoundException || e is System.IO.FileLoadException)
            {
                // A type that needs a missing assembly (WPF under Mono) is not the module.
                return false;
            }
        }

        /// <summary>
        /// 署名処方箋情報（XAdES署名版）の署名検証結果情報をXMLで返し、処理結果コードを返却する
        /// </summary>
        /// <param name="organization">医療機関コード</param>
        /// <param name="targetXML">署名された処方箋XMLデータ</param>
        /// <param name="verifyOption">署名検証オプション</param>
        /// <param name="verifyResults">処方箋署名検証結果情報（JSON形式）</param>
        /// <returns>処方箋署名検証結果コード</returns>
        public static int VerifyXAdESPrescription(string organization, string targetXML, string verifyOption, out string verifyResults)
        {
            dynamic obj = null;
            try
            {
                obj = CreateInstance();
                if (obj == null)
                {
                    // This mirrors the module's own result shape, an array of ReasonCode and
                    // ReasonMessage objects. "NONE" parses to VerifyReasonCode.NONE, so
                    // VerifyPrescription returns ReturnCode.Error with a single NONE entry.
                    verifyResults = "[{\"ReasonCode\": \"NONE\", \"ReasonMessage\": \"電子処方箋署名共通モジュールがインストールされていません。\"}]";
                    return (int)ReturnCode.Error;
                }
                // The call is bound at run time, so the out parameters and the return value come
                // straight from the module. The finally block runs only after this value has been
                // produced.
                return obj.VerifyXAdESPrescription(organization, targetXML, verifyOption, out verifyResults);
            }
            finally
            {
                // Only runtime-callable wrappers are released. A local fallback class is left to
                // the garbage collector. If CreateInstance throws, obj stays null and nothing is
                // released.
                if (obj != null && Marshal.IsComObject(obj))
                    Marshal.ReleaseComObject(obj);
            }
        }

        /// <summary>
        /// 署名済み調剤情報（XAdES署名版）の署名結果情報をXMLで返し、処理結果コードを返却する
        /// </summary>
        /// <param name="organization">医療機関コード</param>
        /// <param name="targetXML">署名対象となる調剤情報のXMLデータ</param>
        /// <param name="signOption">署名オプション</param>
        /// <param name="signedXml">署名済み調剤情報のXMLデータ</param>
        /// <param name="inputedPin">入力されたパスワード</param>
        /// <param name="signResults">署名結果情報（JSON形式）</param>
        /// <returns>調剤署名結果コード</returns>
        public static int SignXAdESDispensing(string organization, string targetXML, string signOption,
            out string signedXml, out string inputedPin, out string signResults)
        {
            dynamic obj = null;
            try
            {
                obj = CreateInstance();
                if (obj == null)
                {
                    signedXml = null;
                    inputedPin = null;
                    // With the module missing, SignedXML and InputedPIN end up null in the
                    // SignReturn, and SignResults holds one NONE entry.
                    signResults = "[{\"ReasonCode\": \"NONE\", \"ReasonMessage\": \"電子処方箋署名共通モジュールがインストールされていません。\"}]";
                    return (int)ReturnCode.Error;
                }
                return obj.SignXAdESDispensing(organization, targetXML, signOption, out signedXml, out inputedPin, out signResults);
            }
            finally
            {
                if (obj != null && Marshal.IsComObject(obj))
                    Marshal.ReleaseComObject(obj);
            }
        }
        #endregion

        /// <summary>
        /// Writes a DateTime as a JSON number made of 14 digits: a four-digit year followed by two
        /// digits each for month, day, hour, minute and second. No time zone or Kind is carried.
        /// </summary>
        public class DateTimeConverter : JsonConverter<DateTime>
        {
            public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            {
                // The reader expects an integral JSON number. A string token makes GetDecimal
                // throw. A fractional number keeps its decimal point when turned back into a
                // string and then fails the exact 14-digit format.
                return DateTime.ParseExact(reader.GetDecimal().ToString(), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            }

            public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
            {
                // The invariant culture guarantees ASCII digits and the Gregorian calendar, so the
                // decimal parse of the 14 digits succeeds.
                var s = value.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                writer.WriteNumberValue(decimal.Parse(s));
            }
        }

        #region " Enum定義 "

        /// <summary>
        /// 返却コード
        /// </summary>
        public enum ReturnCode
        {
            /// <summary>
            /// The module's raw int is cast directly to this enum. Any value other than 0, 1 or -1
            /// becomes an unnamed enum value rather than an error.
            /// </summary>
            OK = 0,
            Warning = 1,
            Error = -1
        }

        /// <summary>
        /// 署名種別
        /// </summary>
        public enum SignKind
        {
            /// <summary>
            /// ToJSON writes this as its name, for example "DispensingSign", because of the string
            /// enum converter.
            /// </summary>
            PrescriptionSign = 0,
            DispensingSign = 1
        }

        /// <summary>
        /// ハッシュアルゴリズム
        /// </summary>
        public enum HashAlgorithm
        {
            /// <summary>
            /// Serialized by name, so HashAlgorithm = SHA384 is sent as "SHA384".
            /// </summary>
            SHA256 = 0,
            SHA384 = 1,
            SHA512 = 2
        }

        /// <summary>
        /// 署名検証結果コード
        /// </summary>
        public enum VerifyReasonCode
        {
            /// <summary>
            /// Values are matched by name when parsed. A reason string from the module that is not
            /// listed here makes the whole result array fail to parse.
            /// </summary>
            NONE = 0,
            LE0001,
            LE0002,
            LE0003,
            VW0001,
            VW0002,
            VW0003,
            VE0001,
            VE0002,
            VE0003,
            VE0004,
            VE0005,
            VE0006,
            VE0007,
            VE0008,
            VE0009,
            VE0010,
            VE0011,
            VE0012,
            VE0013,
            VE0014,
            VE0015,
            VE0016,
            VE0017,
            VE0018,
            VE0019,
            VE0020,
            VE0021,
            VE0022,
            VE0023,
            VE0024,
            VE0025,
            VE0026,
            VE0027,
            VE0028,
            VE0029,
            VE0030,
            VE0031,
            VE0032,
            VE0033,
            VE0034,
            VE0035,
            VE0036,
            VE0037,
            VE0038,
            VE0039,
            VE0040,
            VE0041,
            VE0042,
            VE9999
        }

        /// <summary>
        /// 署名結果コード
        /// </summary>
        public enum SignReasonCode
        {
            /// <summary>
            /// ResultList reads the second character of each name: 'E' or 'W' set the level, while
            /// "NONE" yields 'O' and stays at None.
            /// </summary>
            NONE = 0,
            LE0001,
            LE0002,
            LE0003,
            SW0001,
            SW0002,
            SW0003,
            SE0001,
            SE0002,
            SE0003,
            SE0004,
            SE0005,
            SE0006,
            SE0007,
            SE0008,
            SE0009,
            SE0010,
            SE0011,
            SE0012,
            SE0013,
            SE0014,
            SE0015,
            SE9999
        }
        #endregion

        #region " パラメタクラス "

        /// <summary>
        /// 署名検証オプション
        /// </summary>
        public class VerifyOption
        {
            /// <summary>
            /// 検証する署名の種別
            /// </summary>
            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            public SignKind? TargetSign { get; set; }

            /// <summary>
            /// 有効期限の基準日時
            /// </summary>
            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            public DateTime? ValidDate { get; set; }

            /// <summary>
            /// オプションをJSON形式に変換する
            /// </summary>
            /// <returns>JSON形式</returns>
            public string ToJSON()
            {
                // A new options object is built on every call. Property names are written exactly
                // as declared, and null properties are omitted, so TargetSign = DispensingSign
                // alone gives {"TargetSign":"DispensingSign"}.
                var options = new JsonSerializerOptions();
                options.Converters.Add(new JsonStringEnumConverter());
                options.Converters.Add(new DateTimeConverter());
                return JsonSerializer.Serialize(this, options);
            }
        }

        /// <summary>
        /// 署名オプション
        /// </summary>
        public class SignOption
        {
            /// <summary>
            /// PIN番号 - パスワード入力画面を表示する場合は未設定
            /// </summary>
            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            public string PIN { get; set; }

            /// <summary>
            /// パスワード入力画面で常に有効な署名用証明書の一覧を表示
            /// </summary>
            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            public bool? AlwaysShowCerts { get; set; }

            /// <summary>
            /// 署名用ICカードの挿し込みを監視する間隔
            /// </summary>
            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            public int? CheckCardIntervalMS { get; set; }

            /// <summary>
            /// ハッシュアルゴリズム
            /// </summary>
            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            public HashAlgorithm? HashAlgorithm { get; set; }

            /// <summary>
            /// オプションをJSON形式に変換する
            /// </summary>
            /// <returns>JSON形式</returns>
            public string ToJSON()
            {
                // No date converter is registered here because SignOption has no date properties.
                // A PIN that is set goes into the JSON as plain text; leaving it unset omits the
                // key.
                var options = new JsonSerializerOptions();
                options.Converters.Add(new JsonStringEnumConverter());
                return JsonSerializer.Serialize(this, options);
            }
        }

        /// <summary>
        /// 署名検証結果
        /// </summary>
        public class VerifyResult
        {
            public VerifyReasonCode ReasonCode { get; set; }
            public string ReasonMessage { get; set; }

            /// <summary>
            /// The JSON must be an array, and property names match case-sensitively. The fallback
            /// text in VerifyXAdESPrescription gives one element with ReasonCode NONE.
            /// </summary>
            public static VerifyResult[] Parse(string json)
            {
                var options = new JsonSerializerOptions();
                options.Converters.Add(new JsonStringEnumConverter());
                return JsonSerializer.Deserialize<VerifyResult[]>(json, options);
            }
        }

        /// <summary>
        /// 署名結果情報
        /// </summary>
        public class SignResult
        {
            public SignReasonCode ReasonCode { get; set; }
            public string ReasonMessage { get; set; }

            /// <summary>
            /// Same parsing rules as VerifyResult.Parse, but names are checked against
            /// SignReasonCode.
            /// </summary>
            public static SignResult[] Parse(string json)
            {
                var options = new JsonSerializerOptions();
                options.Converters.Add(new JsonStringEnumConverter());
                return JsonSerializer.Deserialize<SignResult[]>(json, options);
            }
        }

        /// <summary>処方箋署名検証戻り値</summary>
        public class VerifyReturn
        {
            /// <summary>処理結果コード</summary>
            public ReturnCode ReturnCode { get; }
            
            /// <summary>処方箋署名検証結果情報（JSON形式）。署名毎の処理結果は配列形式で格納される</summary>
            public VerifyResult[] VerifyResults { get; }

            /// <summary>
            /// The int-and-JSON constructor used by VerifyPrescription. It converts the raw code
            /// and parses the JSON in one step.
            /// </summary>
            public VerifyReturn(int returnCode, string json)
            {
                ReturnCode = (ReturnCode)returnCode;
                VerifyResults = VerifyResult.Parse(json);
            }
        }

        /// <summary>署名戻り値</summary>
        public class SignReturn
        {
            /// <summary>処理結果コード</summary>
            public ReturnCode ReturnCode { get; }

            /// <summary>署名を付与した調剤情報</summary>
            public string SignedXML { get; }

            /// <summary> 入力されたパスワード</summary>
            public string InputedPIN { get; }

            /// <summary>署名処理の結果情報（JSON形式）。問題が複数ある場合は配列で列挙される</summary>
            public SignResult[] SignResults { get; }

            public SignReturn(int returnCode, string signedXML, string inputedPIN, string json)
            {
                ReturnCode = (ReturnCode)returnCode;
                SignedXML = signedXML;
                InputedPIN = inputedPIN;
                SignResults = SignResult.Parse(json);
            }
            /// <summary>
            /// Builds a result from typed values with no JSON step. ResultList enumerates whatever
            /// array is passed here.
            /// </summary>
            public SignReturn(ReturnCode returnCode, string signedXML, string inputedPIN, SignResult[] signResults)
            {
                ReturnCode = returnCode;
                SignedXML = signedXML;
                InputedPIN = inputedPIN;
                SignResults = signResults;
            }

            /// <summary>署名処理の結果情報を情報項目形式に変換して列挙する</summary>
            public IEnumerable<ResultItem> ResultList
            {
                get 
                {
                    // The body runs lazily, each time ResultList is enumerated, not when the
                    // property is read.
                    foreach (var item in SignResults)
                    {
                        var level = ResultItemLevel.None;
                        // The level comes from the second character of the code name. SE0003 gives
                        // 'E' and Error, SW0001 gives 'W' and Warning, LE0002 gives 'E' and Error,
                        // and NONE gives 'O' and stays None.
                        switch (item.ReasonCode.ToString()[1])
                        {
                        case 'E':
                            level = ResultItemLevel.Error; break;
                        case 'W':
                            level = ResultItemLevel.Warning; break;
                        }
                        // SW0002 is a warning by name but is reported as an Error. This override
                        // runs after the switch, so it always wins.
                        if (item.ReasonCode == SignReasonCode.SW0002)
                        {
                            level = ResultItemLevel.Error;
                        }
                        // Code keeps the enum name rather than its number, and every item is
                        // tagged as coming from the signing module.
                        yield return new ResultItem { Level = level, Kind = ResultItemKind.署名モジュール, Code = item.ReasonCode.ToString(), Message = item.ReasonMessage };
                    }
                }
            }
        }
        #endregion
    }
}
