/*
 * Add records a drug name, dispensing date, knpplus and message; Show presents what was added.
 */
using System;

namespace RPPMAN.Models
{
    /// <summary>
    /// 後発品割合の計算エラーを集めて表示するインターフェイスです
    /// </summary>
    public interface I後発品割合Errors
    {
        void Add(string 薬品名, DateTime 調剤日, string knpplus, string message);

        void Show();
    }
}
