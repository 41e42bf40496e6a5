using Newtonsoft.Json;

namespace SYNETOR.Infrastructure.Json
{
    /// <summary>
    /// JSON text to and from objects. Into object-typed slots booleans come back as bool and nested
    /// objects or arrays as JToken.
    /// </summary>
    public class JsonUtils
    {
        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
