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
                    // A parse failure only gets logged; the line below overrides this value
                    // anyway.
                    Succeeded = JsonUtility.FromJson<JsonBool>(sqlResponse.Text).Response;
                }
                catch (Exception ex)
                {
                    string content = ex.Message;
                    Debug.Log(content);
                }
                // Any successful SQL response ends up as Succeeded true, whatever the parsed flag
                // said.
                Succeeded = true;
            }

            SQLResponse = sqlResponse;
        }
    }


}
