using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace MileVo
{
    /// <summary>
    /// The stored profiles of one model: one XML file per profile ID in the model's folder, in the
    /// format of an exported profile, and the selected ID in an ini file beside them.
    /// </summary>
    public class ProfileStorage
    {
        private const string SETTING_FILE = "Profile.ini";

        private readonly string directory;
        private readonly CIniFileHandler settings;

        public ProfileStorage(string directory)
        {
            this.directory = directory;
            Directory.CreateDirectory(directory);
            settings = new CIniFileHandler(Path.Combine(directory, SETTING_FILE));
        }

        /// <summary>
        /// 0 until a selection was stored.
        /// </summary>
        public int SelectedId
        {
            get
            {
                int id;
                int.TryParse(settings.GetValue("Profile", "Selected", "0"), out id);
                return id;
            }
            set
            {
                settings.SetValue("Profile", "Selected", value.ToString());
            }
        }

        /// <summary>
        /// The stored profiles in ID order; empty when none was stored yet.
        /// </summary>
        public ObservableCollection<ProfileParam> Load()
        {
            var profiles = Directory.GetFiles(directory, $"*.{ProfileParam.FILE_EXT}").Select(file => XMLHelper.DecodeXML<ProfileParam>(file));
            return new ObservableCollection<ProfileParam>(profiles.OrderBy(profile => profile.ID));
        }

        public void Save(int id, ProfileParam profile)
        {
            XMLHelper.SaveObjAsXml(profile, GetPath(id));
        }

        public void Delete(int id)
        {
            File.Delete(GetPath(id));
        }

        private string GetPath(int id)
        {
            return Path.Combine(directory, $"{id}.{ProfileParam.FILE_EXT}");
        }
    }
}
