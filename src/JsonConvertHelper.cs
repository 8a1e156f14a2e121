/*
 * Deserializes a JSON string into T through Newtonsoft.Json's JsonConvert.
 */
using Newtonsoft.Json;

public class JsonConvertHelper
{
    public static T Convert<T>(string jsonData) where T : new()
    {
        return JsonConvert.DeserializeObject<T>(jsonData);
    }
}
