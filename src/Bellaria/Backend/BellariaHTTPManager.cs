using BestHTTP;
using Bellaria.Backend;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Bellaria.Backend
{
    /// <summary>
    /// Sends JSON POST requests through BestHTTP and hands each parsed reply to the callback
    /// registered for that request.
    /// </summary>
    public class BellariaHTTPManager : MonoBehaviour
    {
        ///Returns true when connection request was successfull or false when connection failed
        public delegate void OnConnected(bool connected);

        public delegate void FailedConnection(string message);
        public static event OnConnected OnConnectedEvent;
        public static event FailedConnection OnFailedConnection;

        private int initAttempts = 0;

        private string _genericError = "An error has occured ";
        private string _tokenExpired = "The session has expired ";
        private string _newVersion = "New version available ";

        //We have connection or not
        public bool HasConnection = true;

        //IP and port of the server.
        private string _serverAddress
        {
            get
            {
                switch (EnvironmentSettings.Environment)
                {
                    case EnvironmentSettings.ClientEnvironment.LOCAL:
                        //local
                        return @"https://localhost:3000";
                    case EnvironmentSettings.ClientEnvironment.DEVELOPMENT:
                        //dev
                        return null;
                    case EnvironmentSettings.ClientEnvironment.PRODUCTION:
                        //prod
                        return @"https://203.0.113.10:3000";
                    default:
                        return null;
                }
            }
        }

        //Necessary variables for the whole class.
        private static Dictionary<HTTPRequest, System.Object> requests = new Dictionary<HTTPRequest, System.Object>();
        private static BellariaHTTPManager _instance = null;

        //Singleton getter thingy
        public static BellariaHTTPManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Lazily found in the scene. This is null if no BellariaHTTPManager exists.
                    _instance = GameObject.FindObjectOfType<BellariaHTTPManager>();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Post method that initiates a http request
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="Y"></typeparam>
        /// <param name="api">URL to the destination API endpoint + parameters</param>
        /// <param name="item">the object that is sent within the body of the request</param>
        /// <param name="callback">the function that is invoked after the request is succesfull.
        /// if there's no need for callback just put null</param>
        public void Post<T, Y>(string api, T item, Action<Result<Y>> callback) where T : class
        {
            InvokeApiAsync(api, item, callback);
        }

        /// <summary>
        /// Internal method used for the implementation of POST request
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="Y"></typeparam>
        /// <param name="api"></param>
        /// <param name="item"></param>
        /// <param name="callback"></param>
        private void InvokeApiAsync<T, Y>(string api, T item, Action<Result<Y>> callback) where T : class
        {
            StartCoroutine(CreatePostRequest(api, item, callback));
        }

        /// <summary>
        /// Coroutine for POST
        /// </summary>
        IEnumerator CreatePostRequest<T, Y>(string api, T item, Action<Result<Y>> callback) where T : class
        {
            //Prepare the actual data as a PostDataDTO
            PostDataDTO<T> sendData = new PostDataDTO<T>();
            sendData.Data = item;

            bool finished = false;
            bool responseReceived = false;
            while (!finished)
            {
                responseReceived = false;
                // The api string is appended directly to the server address, so it must carry its
                // own leading path separator. Environments whose address is null build the Uri
                // from api alone.
                HTTPRequest request = new HTTPRequest(new Uri(_serverAddress + api), HTTPMethods.Post, CallbackHandler<Y>);
                SetRequestHeaders(request);
                request.RawData = System.Text.Encoding.UTF8.GetBytes(SerializeObject<PostDataDTO<T>>(sendData));

                // This is true on every pass, since responseReceived was just reset.
                if (responseReceived == false)
                {
                    //remove request if exists
                    requests.Remove(request);
                    //add request and callback
                    if (callback != null)
                    {
                        // Send returns the same request object, which the handler later receives
                        // as sender, so it serves as the dictionary key.
                        requests.Add(request.Send(), callback);
                    }
                    else
                    {
                        request.Send();
                    }
                    // Waits until BestHTTP completes the request.
                    yield return StartCoroutine(request);

                    // Finished, Error and ConnectionTimedOut all end the loop. HasConnection
                    // reflects only the latest outcome.
                    switch (request.State)
                    {
                        // The request finished without any problem.
                        case HTTPRequestStates.Finished:
                            finished = true;
                            responseReceived = true;
                            HasConnection = true;
                            break;
                        case HTTPRequestStates.Error:
                            responseReceived = true;
                            HasConnection = false;
                            finished = true;
                            break;
                        case HTTPRequestStates.ConnectionTimedOut:
                            finished = true;
                            responseReceived = true;
                            HasConnection = false;
                            break;
                    }
                }


                //Wait until response is received
                yield return new WaitUntil(() => { return responseReceived; });
            }
        }

        private void SetRequestHeaders(HTTPRequest request)
        {
            request.AddHeader("Content-Type", "application/json");
            request.AddHeader("x-android-build", "ayy_lmao");
        }


        /// <summary>
        /// Called by BestHTTP on completion. A successful response is deserialized and passed to
        /// the stored callback; an error reply or a timeout is passed as a Result with its Error.
        /// A body that does not parse is passed as a Result with its Error; an exception from the
        /// callback is logged rather than rethrown, and the entry is removed either way.
        /// </summary>
        private void CallbackHandler<T>(HTTPRequest sender, HTTPResponse data)
        {
            System.Object action;
            if (sender.State == HTTPRequestStates.Finished)
            {
                if (data != null && sender != null)
                {
                    if (data.IsSuccess)
                    {
                        if (requests.TryGetValue(sender, out action))
                        {
                            Result<T> result = null;
                            try
                            {
                                result = DeserializeHttpResponse<T>(data);
                                result.Request = sender;
                                (action as Action<Result<T>>)(result);
                            }
                            catch (Exception e)
                            {
                                Debug.Log("Exception in callback " + e.Message);
                                // A body that does not parse reaches the caller as an error.
                                if (result == null)
                                    (action as Action<Result<T>>)(new Result<T>(e));
                            }
                            //All 200 responses get returned here.
                            requests.Remove(sender);
                        }
                    }
                    else
                    {
                        // The error body is expected to be JSON with message, status and errorType
                        // fields. Any other body is passed on as the error's text.
                        Result<T> result;
                        try
                        {
                            JObject json = (JObject)JsonConvert.DeserializeObject(data.DataAsText);
                            string message = json["message"].Value<string>();
                            StatusCode status = (StatusCode)json["status"].Value<int>();
                            ServerErrorType errorType = (ServerErrorType)json["errorType"].Value<int>();

                            result = new Result<T>();
                            result.Error = new Error(message, errorType, status);
                        }
                        catch (Exception)
                        {
                            result = DeserializeHttpResponse<T>(data);
                        }
                        if (requests.TryGetValue(sender, out action))
                            (action as Action<Result<T>>)(result);

                        requests.Remove(sender);
                        // This stops every coroutine on this manager, including other pending
                        // posts.
                        StopAllCoroutines();
                    }
                }
            }
            else if (sender.State == HTTPRequestStates.ConnectionTimedOut || sender.State == HTTPRequestStates.TimedOut)
            {
                Debug.Log("Connection timed out");
                Error error = new Error("Connection timed out");
                if (requests.TryGetValue(sender, out action))
                    (action as Action<Result<T>>)(new Result<T> { Error = error });
                requests.Remove(sender);
                // A timeout likewise stops every coroutine on this manager.
                StopAllCoroutines();
            }
            else if (sender.State == HTTPRequestStates.Error)
            {
                Debug.Log("errori tähän");
                // Callers must handle receiving a null Result in this state.
                if (requests.TryGetValue(sender, out action))
                {
                    Result<T> result = null;
                    (action as Action<Result<T>>)(result);
                }
                requests.Remove(sender);
            }
        }

        /// <summary>
        /// Serializes input object X to JSON formatted string
        /// </summary>
        /// <typeparam name="X"></typeparam>
        /// <param name="requestData"></param>
        /// <returns></returns>
        public static string SerializeObject<X>(X requestData)
        {
            // Null members are left out of the JSON instead of being sent as null.
            return JsonConvert.SerializeObject(requestData, Formatting.None, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            });
        }
        /// <summary>
        /// Parses HTTPResponse from sever into Result Object type T
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="httpResponse"></param>
        /// <returns></returns>
        public static Result<T> DeserializeHttpResponse<T>(HTTPResponse httpResponse)
        {
            Result<T> result;
            // Success yields the parsed value. A failed response wraps its body text in an
            // exception, and a missing response gets a fixed message.
            if (httpResponse != null && httpResponse.IsSuccess)
            {
                T responseObj = JsonConvert.DeserializeObject<T>(httpResponse.DataAsText);
                result = new Result<T>(responseObj);
            }
            else if (httpResponse != null)
            {
                result = new Result<T>(new Exception(httpResponse.DataAsText));
            }
            else
            {
                result = new Result<T>(new Exception("FATAL: HTTPResponse was null!"));
            }
            return result;
        }

    }
}
