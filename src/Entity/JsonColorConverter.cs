/*
 * Reads a WPF Color from a JSON value in one of three forms: a string starting with "#", a comma
 * list of decimal bytes, or any other text ColorConverter understands, such as a color name. A
 * null or empty value reads as Transparent. Writing emits the color's string form, which for an
 * ordinary sRGB color is #AARRGGBB and reads back through the "#" branch.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Windows.Media;

namespace RenroTec.Entity
{
    public class JsonColorConverter : JsonConverter<Color>
    {
        public override Color ReadJson(JsonReader reader, Type objectType, Color existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            string rawStr = Convert.ToString(reader.Value);
            Color defaultColor = System.Windows.Media.Colors.Transparent;
            if (string.IsNullOrEmpty(rawStr)) return System.Windows.Media.Colors.Transparent;

            if (rawStr.StartsWith("#"))
            {
                return (Color)ColorConverter.ConvertFromString(rawStr);
            }
            else if (rawStr.Contains(","))
            {
                // Three numbers give RGB with full alpha, and four give ARGB with alpha first, so
                // "128,255,0,0" is half-transparent red. A number over 255 or a non-number makes
                // byte.Parse throw, and any other count falls through to the Transparent default.
                byte[] colorBytes = Array.ConvertAll<string, byte>(rawStr.Split(','), byte.Parse);
                switch (colorBytes.Length)
                {
                    case 3:
                        return System.Windows.Media.Color.FromRgb(colorBytes[0], colorBytes[1], colorBytes[2]);
                    case 4:
                        return System.Windows.Media.Color.FromArgb(colorBytes[0], colorBytes[1], colorBytes[2], colorBytes[3]);
                }
            }
            else
            {
                return (Color)ColorConverter.ConvertFromString(rawStr);
            }

            return defaultColor;
        }

        public override void WriteJson(JsonWriter writer, Color value, JsonSerializer serializer)
        {
            new Newtonsoft.Json.Linq.JValue(value.ToString()).WriteTo(writer);
        }
    }
}
