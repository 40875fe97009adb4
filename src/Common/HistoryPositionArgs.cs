/*
 * Event data pairing text lines with a selection start offset.
 */
using System;

namespace GoldenSharp.Common
{
    [Serializable]
    public class HistoryPositionArgs : EventArgs
    {
        public HistoryPositionArgs(String[] lines, Int32 selectionStart)
        {
            Lines = lines;
            SelectionStart = selectionStart;
        }

        public String[] Lines { get; private set; }
        /// <summary>
        /// Unlike Lines, publicly settable after construction.
        /// </summary>
        public Int32 SelectionStart { get; set; }
    }
}
