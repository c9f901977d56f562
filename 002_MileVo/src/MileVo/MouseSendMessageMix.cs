using System.Windows.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using System.Xml.Serialization;
using LangLibrary;

namespace MileVo
{
    /// <summary>
    /// Device class for this mouse model, with five remappable buttons. The label of button 1 is
    /// created disabled.
    /// </summary>
    public class MouseSendMessageMix : DeviceBase
    {
        public MouseSendMessageMix(MainWindow m)
            : base(m)
        {
            buttonLabelParams.Add(new ButtonLabelParam(1, "右键(Left)", HorizontalAlignment.Right, 9, 43, isEnable: false));
            buttonLabelParams.Add(new ButtonLabelParam(2, "左键(Right)", HorizontalAlignment.Left, 281, 43));
            buttonLabelParams.Add(new ButtonLabelParam(3, "中键(Wheel)", HorizontalAlignment.Left, 281, 64));
            buttonLabelParams.Add(new ButtonLabelParam(4, "前进键(Next)", HorizontalAlignment.Left, 281, 104));
            buttonLabelParams.Add(new ButtonLabelParam(5, "后退键(Back)", HorizontalAlignment.Left, 281, 124));
            butttonCount = 5;
        }

        override public CHECK_RESULT TryCreateHidDevice()
        {
            // An already open handle is reported ready without reopening it.
            if (_hidDeviceKbd != null && _hidDeviceKbd.HidDeviceStatus == DeviceConnectStatus.HidOpen)
                return CHECK_RESULT.DeviceReady;

            if (_hidDeviceKbd == null)
            {
                // Created once and kept across failed opens, so later calls only retry
                // TryOpenDevice.
                _hidDeviceKbd = new HidDevice(0xF523, 0x6235, 12);
            }

            // The analysis callbacks are wired and the device parsed only after a successful open.
            if (_hidDeviceKbd.TryOpenDevice() == HID_RETURN.SUCCESS)
            {
                analysisFailCB = this.AnalysisFail;
                analysisCB = this.Analysis;
                ParseUsbDevice(_hidDeviceKbd.GetDevice());
                return CHECK_RESULT.DeviceReady;
            }

            return CHECK_RESULT.CreateFail;
        }

        /// <summary>
        /// Marks the handle broken, closes it and drops the reference, so the next
        /// TryCreateHidDevice builds a new one.
        /// </summary>
        public void AnalysisFail()
        {
            _hidDeviceKbd.broken_flag = 1;
            _hidDeviceKbd.CloseDevice();
            _hidDeviceKbd = null;
        }
    }
}
