namespace MileVo
{
    /// <summary>
    /// The pictures of a window's system button, shown by SystemButtonStyle.
    /// </summary>
    public class SystemButtonImage
    {
        public string ImgNormal { get; set; }
        public string ImgHover { get; set; }
    }

    /// <summary>
    /// A model that SettingWindow offers, shown by ProductRadioButton: Img normally, ImgChecked
    /// once it is chosen.
    /// </summary>
    public class ProductParam
    {
        public ProductParam(string img, string imgChecked, string name)
        {
            Img = img;
            ImgChecked = imgChecked;
            Name = name;
        }

        public string Img { get; }
        public string ImgChecked { get; }
        public string Name { get; }
    }
}
