/*
 * Static entry points for highscore calls: each sends the DTO through BellariaHTTPManager.Post and
 * passes the callback a Result holding a HighScoreDTO list.
 */
using System;
using System.Collections.Generic;
using Bellaria.Backend;

public static class ServerAPI
{
    private const string SCORES_POST = "/api/highscore/post_score";
    private const string SCORES_GET = "/api/highscore/get_scores";

    public static class ScoreAPI
    {
        public static void PostScore(Action<Result<List<HighScoreDTO>>> callback, HighScoreDTO dto)
        {
            BellariaHTTPManager.Instance.Post<HighScoreDTO, List<HighScoreDTO>>(SCORES_POST, dto, callback);
        }

        public static void GetScores(Action<Result<List<HighScoreDTO>>> callback, HighScoreDTO dto)
        {
            // Reading scores also goes through Post, sending the DTO to the get_scores path.
            BellariaHTTPManager.Instance.Post<HighScoreDTO, List<HighScoreDTO>>(SCORES_GET, dto, callback);
        }
    }
}
