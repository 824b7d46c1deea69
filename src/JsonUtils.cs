/*
 * Wraps Json.NET with null-skipping settings; the model classes clone themselves by serializing
 * and deserializing through these two calls and hash the serialized text.
 */
namespace RenroTec
{
    using Newtonsoft.Json;

    public class JsonUtils
    {
        public static T JsonDeserialize<T>(string jsonText)
        {
            var jsonSettings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                StringEscapeHandling = StringEscapeHandling.EscapeNonAscii
            };

            return JsonConvert.DeserializeObject<T>(jsonText, jsonSettings);
        }

        /// <summary>
        /// Null-valued properties are left out, so after a round trip they take whatever the target
        /// type's constructor assigned.
        /// </summary>
        public static string JsonSerializer(object obj)
        {
            var jsonSettings = new JsonSerializerSettings();
            jsonSettings.NullValueHandling = NullValueHandling.Ignore;
            return JsonConvert.SerializeObject(obj, jsonSettings);
        }
    }
}
