using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;

namespace MileVo
{
    /// <summary>
    /// Transport of a model: a USB cable, a wireless receiver or Bluetooth.
    /// </summary>
    public interface IUsb { }
    public interface IWireless { }
    public interface IBluetooth { }

    /// <summary>
    /// Base of every mouse model. A model names its USB identity, series, name and picture, and
    /// fills buttonLabelParams in InitButtonLabel, which the constructor calls, so the labels exist
    /// as soon as the model is created. The profiles of a model are kept in a folder named after it
    /// under the data directory.
    /// </summary>
    public class DeviceBase
    {
        private ProfileStorage profileStorage;

        public List<ButtonLabelParam> buttonLabelParams = new List<ButtonLabelParam>();

        public DeviceBase()
        {
            InitButtonLabel();
        }

        public virtual UInt16 Vid { get { return 0; } }
        public virtual UInt16 Pid { get { return 0; } }
        public virtual string SeriesName { get { return string.Empty; } }
        /// <summary>
        /// Models that do not override it are known by their series name.
        /// </summary>
        public virtual string ProductName { get { return SeriesName; } }
        public virtual string Img { get { return string.Empty; } }

        /// <summary>
        /// The number of remappable buttons, one per label.
        /// </summary>
        public int butttonCount { get { return buttonLabelParams.Count; } }

        public virtual void InitButtonLabel()
        {
        }

        /// <summary>
        /// VID in the high 16 bits and PID in the low 16, zero for a series base without IDs.
        /// </summary>
        public UInt32 GetVidPid()
        {
            return ((UInt32)Vid << 16) | Pid;
        }

        public void CreateDataDirectory(string dataDirectory)
        {
            profileStorage = new ProfileStorage(Path.Combine(dataDirectory, ProductName));
        }

        public void GetHardDiskProfile(out ObservableCollection<ProfileParam> profiles)
        {
            profiles = profileStorage.Load();
        }

        public int GetSelectedProfileId()
        {
            return profileStorage.SelectedId;
        }

        public void ProfileSelectedChanged(int index)
        {
            profileStorage.SelectedId = index;
        }

        public void BackupHarddiskProfile(int id, ProfileParam profile)
        {
            profileStorage.Save(id, profile);
        }

        public void DeleteHarddiskProfile(int id)
        {
            profileStorage.Delete(id);
        }
    }

    /// <summary>
    /// A button label drawn on the product picture. Content and IsEnabled change after creation
    /// and are shown through bindings.
    /// </summary>
    public class ButtonLabelParam : NotificationBase
    {
        private string content;
        private bool isEnabled;

        public ButtonLabelParam(double left, double top, string content, bool isEnabled, HorizontalAlignment textAlign)
        {
            Left = left;
            Top = top;
            this.content = content;
            this.isEnabled = isEnabled;
            TextAlign = textAlign;
        }

        public double Left { get; }
        public double Top { get; }
        /// <summary>
        /// Right places the label by its right edge, at Left from the canvas' right side.
        /// </summary>
        public HorizontalAlignment TextAlign { get; }

        public string Content
        {
            get => content;
            set => setValue(ref content, value, true, nameof(Content));
        }

        public bool IsEnabled
        {
            get => isEnabled;
            set => setValue(ref isEnabled, value, true, nameof(IsEnabled));
        }
    }
}
