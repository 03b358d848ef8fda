/*
 * Declares JsonUtility shapes for highscore and boolean replies. HighscoreResponse turns a
 * succeeded SQLResponse's text into a Highscore list and keeps the raw response.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace PHP
{
    [Serializable]
    public class JsonHighscores
    {
        public List<Highscore> Highscores;
    }

    [Serializable]
    public class JsonBool
    {
        public bool Response;
    }

    [Serializable]
    public class Highscore
    {
        public string UserId;
        public string Platform;
        public string Country;
        /// <summary>
        /// Rank and Score come back as strings, not numbers.
        /// </summary>
        public string Rank;
        public string Name;
        public string Score;

    }

    public class HighscoreResponse
    {
        public List<Highscore> Highscores;
        public SQLResponse SQLResponse;

        public HighscoreResponse(SQLResponse sqlResponse)
        {
            if (sqlResponse.Succeeded)
            {
                try
                {
                    // Highscores stays null if the request failed or parsing threw; the exception
                    // message is only logged.
                    Highscores = JsonUtility.FromJson<JsonHighscores>(sqlResponse.Text).Highscores;
                }
                catch (Exception ex)
                {
                    Debug.Log(ex.Message);
                }

            }
            SQLResponse = sqlResponse;
        }
    }
}
