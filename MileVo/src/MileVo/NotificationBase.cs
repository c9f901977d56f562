using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace MileVo
{
    /// <summary>
    /// Base of the classes that the views bind to.
    /// </summary>
    [Serializable]
    public class NotificationBase : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Stores a value that differs from the field's, and then raises PropertyChanged when
        /// notify is true. Returns whether the value changed.
        /// </summary>
        protected bool setValue<T>(ref T field, T value, bool notify, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            field = value;
            if (notify)
            {
                NotifyPropertyChanged(propertyName);
            }
            return true;
        }
    }
}
