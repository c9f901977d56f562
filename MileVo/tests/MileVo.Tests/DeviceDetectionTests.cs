using System;
using Xunit;

namespace MileVo.Tests
{
    public class DeviceDetectionTests
    {
        static DeviceDetectionTests()
        {
            // Under Mono, Global does not load: two of its fields are WPF windows. The first method
            // compiled that names it (these parsers do, to log an ID that is not hex) throws
            // TypeLoadException once; the ones compiled after it run.
            try
            {
                UsbHidCtrl.GetUSBVid("");
            }
            catch (TypeLoadException)
            {
            }
        }

        [Fact]
        public void VidAndPidComeFromAUsbPath()
        {
            string path = @"\\?\hid#vid_1bcf&pid_0005&mi_00#7&2a8b1c3&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}";

            Assert.Equal(0x1BCFu, UsbHidCtrl.GetUSBVid(path));
            Assert.Equal(0x0005u, UsbHidCtrl.GetUSBPid(path));
        }

        [Fact]
        public void VidAndPidComeFromABluetoothPathWhereTheUsbFormGivesNone()
        {
            string path = @"\\?\hid#{00001124-0000-1000-8000-00805f9b34fb}_vid&000225a7_pid&faa0&col01#8&1d2a3b4c&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}";

            Assert.Equal(0u, UsbHidCtrl.GetUSBVid(path));
            Assert.Equal(0x25A7u, UsbHidCtrl.GetBTVid(path));
            Assert.Equal(0xFAA0u, UsbHidCtrl.GetBTPid(path));
        }

        [Fact]
        public void APathWithoutIdsGivesZero()
        {
            Assert.Equal(0u, UsbHidCtrl.GetUSBVid(@"\\?\root#system#0000"));
            Assert.Equal(0u, UsbHidCtrl.GetBTPid(@"\\?\root#system#0000"));
            Assert.Equal(0u, UsbHidCtrl.GetUSBPid(null));
        }
    }
}
