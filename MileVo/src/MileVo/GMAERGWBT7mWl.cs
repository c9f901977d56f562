/*
 * Declares two device variants of GMAERGWBT7: a wireless one with its own VID, PID and name, and a
 * Bluetooth one inheriting it with different VID and PID.
 */
using System;

namespace MileVo
{
    public class GMAERGWBT7mWl : GMAERGWBT7, IWireless
    {
        public override UInt16 Vid { get { return 0x32A2; } }
        public override UInt16 Pid { get { return 0x0018; } }
        public override string ProductName { get { return "GMAERGWBT7"; } }
    }

    public class GMAERGWBT7mBt : GMAERGWBT7mWl, IBluetooth
    {
        public override UInt16 Vid { get { return 0x32A2; } }

        public override UInt16 Pid { get { return 0x6621; } }
    }
}
