/*
 * String helpers used on texts and on the member service's JSON replies. T is the translation
 * hook; there is no translation table, so it returns the text itself, whatever key it is given.
 * FromJson and GetString read a reply and give null for one that is empty or does not parse.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CdrCloudPlugin
{
    public static class StringExtensions
    {
        public static string T(this string text, string key = null)
        {
            return text;
        }

        public static T FromJson<T>(this string json)
        {
            try
            {
                return string.IsNullOrEmpty(json) ? default : JsonConvert.DeserializeObject<T>(json);
            }
            catch (JsonException)
            {
                return default;
            }
        }

        public static string GetString(this string json, string key)
        {
            return json.FromJson<JObject>()?.Value<string>(key);
        }
    }
}
