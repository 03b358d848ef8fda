/*
 * Generic envelope that serializes any payload under JSON key D.
 */
using Newtonsoft.Json;

public class PostDataDTO<T>
{
    [JsonProperty("D")] public T Data;
}
