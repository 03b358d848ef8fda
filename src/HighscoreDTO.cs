/*
 * Score record exchanged with the server under the short JSON keys shown, also carrying the query
 * fields Type and Limit; _id keeps its field name.
 */
using System;
using Newtonsoft.Json;

public class HighScoreDTO
{
    [JsonProperty("S")] public int Score;
    [JsonProperty("C")] public string Country;
    [JsonProperty("EI")] public int EpisodeId;
    [JsonProperty("L")] public int Level;
    [JsonProperty("PN")] public string PlayerName;
    [JsonProperty("P")] public string Platform;
    [JsonProperty("PI")] public string PlayerId;
    [JsonProperty("T")] public QueryType Type;


    [JsonProperty("LI")] public int Limit;

    public string _id;
}
