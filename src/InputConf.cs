/*
 * Shared colors for ComplexInput rows: the row background per entry type, which shows as the
 * separator and around the label, and the label and text box colors for idle and selected rows.
 */
using System.Drawing;

namespace Common.Complex
{
    public static class InputConf
    {
        // ComplexInput
        public static Color BorderColorString = ColorTranslator.FromHtml("#FFFFFF");

        public static Color BorderColorObject = ColorTranslator.FromHtml("#F1F1FF");

        public static Color BorderColorArray = ColorTranslator.FromHtml("#EEEEEE");

        public static Color LabelBackColorDefault = ColorTranslator.FromHtml("#FFFFFF");

        public static Color LabelForeColorDefault = ColorTranslator.FromHtml("#000000");

        /// <summary>
        /// internal_toggle reads these active colors each time a row is selected. Because the
        /// fields are writable, a change applies from the next selection on.
        /// </summary>
        public static Color LabelBackColorActive = ColorTranslator.FromHtml("#0094FF");

        public static Color LabelForeColorActive = ColorTranslator.FromHtml("#FFFFFF");

        public static Color InputBackColor = ColorTranslator.FromHtml("#FFFFFF");

        public static Color InputBackColorActive = ColorTranslator.FromHtml("#DCF0FF");
    }
}
