// Stand-in for the LitJson library (JsonMapper): reading JSON into objects is handed on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace LitJson
{
    public class JsonMapper
    {
        /// <summary>The object of type T that json describes: public fields and properties by name.</summary>
        public static T ToObject<T>(string json) { return JsonConvert.DeserializeObject<T>(json); }
    }
}
