/*
 * One mouse event: position flags, button-change bits, a signed 16-bit ButtonData, raw button
 * bits, X and Y values and an extra value.
 */
using System;

namespace MileVo
{
    public struct RIMouseData
    {
        public RIMouseFlags Flags;        
        public RIMouseButtonFlags Buttons;
        public Int16 ButtonData;
        public uint RawButtons;
        public int LastX;
        public int LastY;
        public uint ExtraInformation;
    }
}
