namespace com.mivenia.transfer.dialogs
{
    /// <summary>
    /// One metadata row of an image (section, tag name, value), as shown in the properties grid
    /// and written into the mail text.
    /// </summary>
    public interface IImageProperty
    {
        string Section { get; set; }
        string Name { get; set; }
        string Content { get; set; }
    }

    public class ImageProperty : IImageProperty
    {
        public ImageProperty(string section, string name, string content)
        {
            Section = section;
            Name = name;
            Content = content;
        }

        public string Section { get; set; }
        public string Name { get; set; }
        public string Content { get; set; }
    }
}
