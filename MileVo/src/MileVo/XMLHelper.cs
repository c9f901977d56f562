using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace MileVo
{
    /// <summary>
    /// Reads and writes objects as XML files: the format of exported and of stored profiles.
    /// </summary>
    public static class XMLHelper
    {
        public static void SaveObjAsXml<T>(T obj, string file)
        {
            using (var writer = new StreamWriter(file, false, Encoding.UTF8))
            {
                new XmlSerializer(typeof(T)).Serialize(writer, obj);
            }
        }

        public static T DecodeXML<T>(string file)
        {
            using (var reader = new StreamReader(file))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
