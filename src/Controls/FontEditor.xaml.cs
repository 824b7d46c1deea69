/*
 * FontFamily subclass that wraps another font family and gives it a display string: its zh-cn name
 * when the family has one, else its en-us name, else the wrapped family's own string.
 */
namespace RenroTec.Controls
{
    using HandyControl.Tools.Extension;
    using System.Windows.Markup;
    using System.Windows.Media;

    public class FontFamilyEx : FontFamily
    {
        public string Name { get; set; }
        public FontFamily FontFamily { get; set; }

        public FontFamilyEx(FontFamily font) {
            this.FontFamily = font;
        }

        public override string ToString()
        {
            string name = null;
            var names = this.FontFamily.FamilyNames;
            if (names.ContainsKey(XmlLanguage.GetLanguage("zh-cn")))
            {
                names.TryGetValue(XmlLanguage.GetLanguage("zh-cn"), out name);
            }
            else if (names.ContainsKey(XmlLanguage.GetLanguage("en-us")))
            {
                names.TryGetValue(XmlLanguage.GetLanguage("en-us"), out name);
            }
            else
            {
                name = this.FontFamily.ToString();
            }
            // ToString also stores the chosen name in Name, so Name stays null until the first
            // call.
            Name = name; 
            return name;
        }
    }
}
