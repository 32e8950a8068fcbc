// Stand-in for the few office.dll (Microsoft.Office.Core) types that Excel hands out: shape and tri-state
// enums, and the COM add-in list. No add-in is installed in this stand-in, so the list is empty.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoTrue = -1, msoFalse = 0, msoCTrue = 1 }

    public enum MsoShapeType { msoLinkedPicture = 11, msoPicture = 13 }

    public class COMAddIns
    {
        private readonly List<COMAddIn> addIns = new List<COMAddIn>();

        public int Count => addIns.Count;

        /// <summary>An add-in by its 1-based number.</summary>
        public COMAddIn Item(ref object Index)
        {
            int i = Convert.ToInt32(Index);
            if (i < 1 || i > addIns.Count)
            {
                throw new System.Runtime.InteropServices.COMException($"COM アドイン {Index} はありません。", unchecked((int)0x8002000B));
            }
            return addIns[i - 1];
        }
    }

    public class COMAddIn
    {
        public string Description { get; set; }
        public bool Connect { get; set; }
    }
}
