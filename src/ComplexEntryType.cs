/*
 用於 JSON 設計檔轉換
 */

using System;

namespace Common.Complex
{
    /// <summary>
    /// Decides whether Data holds a string, a list of items, or a list of item rows.
    /// </summary>
    public enum ComplexEntryType
    {
        String,
        Object,
        Array
    };

}
