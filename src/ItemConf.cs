/*
 * Shared colors for ComplexItem blocks: the border, which is also the frame of unselected
 * ComplexJson groups, and the label background when idle, when a non-String block is selected, and
 * when a String block is selected.
 */
using System.Drawing;

namespace Common.Complex
{
    public static class ItemConf
    {
        // Border
        public static Color BorderColor = ColorTranslator.FromHtml("#DDDDDD");

        // Label
        public static Color LabelColorDefault = ColorTranslator.FromHtml("#F1F1FF");

        public static Color LabelColorFocus = ColorTranslator.FromHtml("#E1E0FF");

        public static Color LabelColorActive = ColorTranslator.FromHtml("#0094FF");
    }
}
