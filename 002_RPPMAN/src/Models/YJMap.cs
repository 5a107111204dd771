/*
 * Maps receipt codes to YJ code arrays held in the shared static dictionary data, which Load fills
 * on a background thread. StartLoading starts that load once, under a lock. WaitLoading starts the
 * load if data is empty and then blocks on the shared handle m_wait until the load finishes.
 * Lookups go in order: a direct entry, then the related long-listed product's entry for a 選定療養品,
 * then the caller's 薬価基準 code or m_none.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using System;
using System.Threading;
using static RPPMAN.Models.C医薬品;

namespace RPPMAN.Models
{
    public partial class YJMap
    {
        /// <summary>
        ///   Loadが終了している? loadは Loaded プロパティでチェックできる
        /// </summary>
        public static bool Loaded { get { return m_wait == null && data.Count > 0; } }


        /// <summary>
        ///   レセプト電算コードから(特別の変換がなければ)薬価Codeを得る(注、この関数は
        ///   薬価基準に対して変換だけを行なう。使用2等汎用名→一般名をやるのは C医薬品.決定薬価基準
        ///   の仕事)。なかったら m_none を返す
        /// </summary>
        /// <param name="receptCode"></param>
        /// <param name="薬価基準Code"></param>
        /// <returns></returns>
        public static string[] ReceptCodeToYJCodes(int receptCode, I薬価基準コード 薬価基準Code = null)
        {
            // Makes the lookup wait for a load in progress, and starts one if data is still empty.
            WaitLoading();
            if (data.ContainsKey(receptCode))
            {
                return data[receptCode];
            }
            C医薬品マスター 薬品 = C医薬品マスター.FromCode(receptCode, DateTime.Today);
            if (薬品 != null)
            {
                // The medicine master is read as of today; a 選定療養品 with no direct entry borrows
                // its related long-listed product's codes.
                if (薬品.選定療養区分 == Enums.選定療養区分コード.選定療養品)
                {
                    if (data.ContainsKey(薬品.長期収載品関連))
                    {
                        return data[薬品.長期収載品関連];
                    }
                }
            }
            if (薬価基準Code == null)
            {
                return m_none;
            }
            return new string[] { 薬価基準Code.ToString() };
        }

        /// <summary>
        ///   レセプト電算コードから(特別の変換がなければ)薬価Codeを得る(注、この関数は
        ///   薬価基準に対して変換だけを行なう。使用2等汎用名→一般名をやるのは C医薬品.決定薬価基準
        ///   の仕事)。ない場合は "" を返す
        /// </summary>
        /// <param name="receptCode"></param>
        /// <returns></returns>
        internal static string ReceptCodeToYJCode(int receptCode)
        {
            string[] CodeArray = ReceptCodeToYJCodes(receptCode,null);
            // Both a null and an empty array yield "".
            if (CodeArray == null) return "";
            if (CodeArray.Length == 0) return "";
            return CodeArray[0];
        }

        private static readonly object m_startLoadingLock = new object();

        /// <summary>
        ///   yjコードファイルのロードを別スレッドで開始する
        /// </summary>
        internal static void StartLoading()
        {
            lock (m_startLoadingLock)
            {
                // Together these early exits keep Load from being started a second time.
                if (m_wait != null)
                {
                    return;    // 実行中!!
                }
                if (data.Count > 0)
                {
                    return;    // 実行済
                }
                // Manual reset keeps the handle signalled after Set, so every waiting thread is
                // released, not just one.
                EventWaitHandle wait = new EventWaitHandle(false, EventResetMode.ManualReset);
                m_wait = wait;
                Thread t = new Thread(() =>
                {
                    Load();
                    // Set comes before clearing m_wait, so threads already holding the handle wake
                    // up, and later callers see null and skip waiting.
                    wait.Set();
                    m_wait = null;
                });
                t.Start();
            }
        }

        private static void WaitLoading()
        {
            if (data.Count == 0)
            {
                StartLoading();
            }
            // Copied to a local because the loader thread clears m_wait; reading the field twice
            // could hit null between the check and WaitOne.
            EventWaitHandle wait = m_wait;
            if (wait != null)
            {
                wait.WaitOne();
            }
        }
    }
}
