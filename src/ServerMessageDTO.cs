/*
 * Server text message read from the JSON key M.
 */
using Newtonsoft.Json;

public class ServerMessageDTO
{
    [JsonProperty("M")] public string Message;
}
