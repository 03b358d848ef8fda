/*
 * Parses a succeeded SQLResponse's text as a JsonBool to set Succeeded; a failed request skips
 * parsing, and the raw response is kept either way.
 */
using UnityEngine;
using System;
using PHP;

namespace PHP
{
    public class FacebookResponse
    {
        public bool Succeeded;
        public SQLResponse SQLResponse;

        public FacebookResponse(SQLResponse sqlResponse)
        {
            if (sqlResponse.Succeeded)
            {
                try
                {
                    // A parse failure only gets logged, and Succeeded stays false.
                    Succeeded = JsonUtility.FromJson<JsonBool>(sqlResponse.Text).Response;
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
