/*
 * Defines the profile model that Global loads, clones and renumbers. A ProfileParam holds an ID, a
 * name and a list of per-button settings; each ProfileButtonParam holds a key ID, a function ID,
 * an optional text and five parameter bytes. ID and Name changes raise PropertyChanged for
 * bindings, while the event's backing field is left out of serialization, so copies carry no
 * subscribers. The Copy and Compare helpers work index by index over the button lists.
 * ProfileInfomation is a separate record of ID, profile number and name that notifies on every
 * set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace MileVo
{
    #region Profile

    [Serializable]
    public class ProfileParam : System.ComponentModel.INotifyPropertyChanged
    {
        public static readonly string FILE_EXT = "profile";

        #region 属性
        int id;
        string name;

        readonly int DEFAULT_BUTTON_COUNT = 5;

        public List<ProfileButtonParam> buttonsParam = new List<ProfileButtonParam>();
        #region  构造
        /// <summary>
        /// Same as ProfileParam(0). The button list stays empty until SetDefaultParam or a copy
        /// fills it.
        /// </summary>
        public ProfileParam()
        {
            ID = 0;
            Name = string.Format("Profile{0}", ID + 1);
        }

        /// <summary>
        /// The name counts from one, so ID 2 gives "Profile3". Because id starts at 0, passing 0
        /// raises no ID notice.
        /// </summary>
        public ProfileParam(int _id)
        {
            ID = _id;
            Name = string.Format("Profile{0}", ID + 1);
        }
        #endregion

        /// <summary>
        /// Raises PropertyChanged only when the value changes.
        /// </summary>
        public int ID
        {
            get { return id; }
            set
            {
                if (id != value)
                {
                    id = value;
                    NotifyPropertyChanged("ID");
                }
            }
        }
        public string Name
        {
            get { return name; }
            set
            {
                if (name != value)
                {
                    name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        #endregion

        #region 函数方法

        /// <summary>
        /// Copies the ID as well, so the target takes the source's identity. The button rules of
        /// CopyBtnsParam apply.
        /// </summary>
        public void Copy(ProfileParam _paramSrc)
        {
            ID = _paramSrc.ID;
            Name = _paramSrc.Name;
            CopyBtnsParam(_paramSrc);
        }

        /// <summary>
        /// Replaces the buttons with five defaults: KeyId i+1 with function 0x01 and param
        /// {i+1,0,0,0,0}. For example, i = 2 gives KeyId 3 and param {3,0,0,0,0}.
        /// </summary>
        public void SetDefaultParam()
        {
            buttonsParam.Clear();

            for (int i = 0; i < DEFAULT_BUTTON_COUNT; i++)
            {
                byte[] param = new byte[5];
                
                switch (i)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        //鼠标按键
                        param[0] = (byte)(i + 1);
                        buttonsParam.Add(new ProfileButtonParam(i + 1, 0x01, param));
                        break;

                }
            }
        }

        /// <summary>
        /// Copies each source button into the button at the same index. This list needs at least as
        /// many buttons as the source, or the indexer throws. Extra buttons here are left as they
        /// are.
        /// </summary>
        public void CopyBtnsParam(ProfileParam _paramSrc)
        {
            int nCounter = 0;

            foreach (var btnParam in _paramSrc.buttonsParam)
            {
                buttonsParam[nCounter].Copy(btnParam);

                nCounter++;
            }
        }

        /// <summary>
        /// True when every source button equals the one at the same index here. An empty source
        /// gives true, and extra buttons here are not checked. This list needs at least as many
        /// buttons as the source.
        /// </summary>
        public bool CompareBtnsParam(ProfileParam _paramSrc)
        {
            bool ret = true;
            int nCounter = 0;

            foreach (var btnParam in _paramSrc.buttonsParam)
            {
                if (!btnParam.Compare(this.buttonsParam[nCounter]))
                {
                    ret = false;
                    break;
                }
                nCounter++;
            }

            return ret;
        }
        #endregion
        #region  INotifyPropertyChanged 成员
        /// <summary>
        /// Keeps subscribers out of serialized copies, such as those made by Global.Clone.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string propertyName = "")
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }

    [Serializable]
    public class ProfileButtonParam     //按键参数类定义
    {
        #region 构造
        public ProfileButtonParam()
        {
        }
        /// <summary>
        /// Copies exactly five bytes from _param, so a shorter array throws. Context stays null.
        /// </summary>
        public ProfileButtonParam(int _keyId, Byte _functionId, byte[] _param)
        {
            keyId = _keyId;
            Buffer.BlockCopy(_param, 0, param, 0, 5);
            FunctionId = _functionId;
        }
        #endregion
        #region 属性
        int keyId;
        byte functionId;
        string context;

        public int KeyId
        {
            get { return keyId; }
            set
            {
                if (value != keyId)
                {
                    keyId = value;
                }
            }
        }
        public byte FunctionId
        {
            get { return functionId; }
            set
            {
                if (value != functionId)
                {
                    functionId = value;
                }
            }
        }
        public string Context
        {
            get { return context; }
            set
            {
                if (value != context)
                {
                    context = value;
                }
            }
        }

        public byte[] param = new byte[5];

        #endregion
        #region 函数方法

        /// <summary>
        /// string.Format turns a null Context into "", so after a copy CompareContex(null) is
        /// false.
        /// </summary>
        public void Copy(ProfileButtonParam _paramSrc)
        {
            KeyId = _paramSrc.KeyId;
            FunctionId = _paramSrc.FunctionId;
            Context = string.Format("{0}", _paramSrc.Context);
            Buffer.BlockCopy(_paramSrc.param, 0, param, 0, 5);
        }

        /// <summary>
        /// Equal when FunctionId, KeyId and all five bytes match. Context is not compared.
        /// </summary>
        public bool Compare(ProfileButtonParam _btnParam)
        {
            bool ret = false;

            if (FunctionId == _btnParam.FunctionId && KeyId == _btnParam.KeyId)
            {
                int nCounter = 0;
                for (; nCounter < 5; nCounter++)
                {
                    if (param[nCounter] != _btnParam.param[nCounter]) break;
                }
                if (nCounter == 5) ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Compares only the first five bytes; a shorter _param throws.
        /// </summary>
        public bool CompareParam(byte[] _param)
        {
            bool ret = false;

            int nCounter = 0;
            for (; nCounter < 5; nCounter++)
            {
                if (param[nCounter] != _param[nCounter]) break;
            }
            if (nCounter == 5) ret = true;

            return ret;
        }

        /// <summary>
        /// A null Context equals only a null one. The comparison is culture-sensitive.
        /// </summary>
        public bool CompareContex(string _context)
        {
            return string.Compare(Context, _context) == 0;
        }



        /// <summary>
        /// Resets to a plain mouse-button function for button id+1, so id 2 gives param
        /// {3,0,0,0,0}. KeyId and Context are left unchanged.
        /// </summary>
        public void SetDefault(int id)
        {
            functionId = 0x01;
            param[0] = (byte)(id + 1);
            for (int i = 1; i < 5; i++)
            {
                param[i] = 0;

            }
        }

        public string SetContext(Byte funcId)
        {
            return Context;
        }


        #endregion
    }

    /// <summary>
    /// Each setter raises its notice on every assignment, even when the value is unchanged.
    /// </summary>
    [Serializable]
    public class ProfileInfomation : NotificationBase
    {
        public ProfileInfomation(int _id, byte _profileid, string _name)
        {
            ID = _id;
            ProfileId = _profileid;
            Name = _name;

        }
        byte profileId;
        string name;
        int id;

        public byte ProfileId
        {
            get { return profileId; }
            set
            {
                profileId = value;
                NotifyPropertyChanged("ProfileId");
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                NotifyPropertyChanged("Name");
            }
        }

        public int ID
        {
            get { return id; }
            set
            {
                id = value;
                NotifyPropertyChanged("ID");
            }
        }
    }

    #endregion
}
