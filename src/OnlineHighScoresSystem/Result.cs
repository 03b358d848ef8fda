/*
 * Carries the outcome of a high score request: either data (as a list, a single value or a string)
 * or an Error with a message and an optional exception. Each constructor fills one side, and
 * Success is derived from whether Error was set. SerializableData and DataProperty are plain
 * holders for a name, server address, namespace and a list of typed properties.
 */
namespace OnlineHighScoresSystem
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Contains each requests result, success etc.
    /// </summary>
    public class Result<T>
    {
        public Result()
        {
        }

        public Result(List<T> data)
        {
            this.Datas = data;
        }

        public Result(T data)
        {
            this.Data = data;
        }

        public Result(string errorMessage)
        {
            this.Error = new Error(errorMessage);
        }

        public Result(string errorMessage, Exception exception)
        {
            this.Error = new Error(errorMessage, exception);
        }

        public Result(Exception exception)
        {
            this.Error = new Error(exception);
        }

        public List<T> Datas
        {
            get; set;
        }

        public T Data
        {
            get; set;
        }

        public string StringData
        {
            get; set;
        }

        public Error Error
        {
            get; set;
        }

        public bool Success
        {
            // True exactly when Error is null, which is the case after the parameterless
            // constructor and both data constructors.
            get { return this.Error == null ? true : false; }
        }
    }

    /// <summary>
    /// Contains exception and its data.
    /// </summary>
    public class Error
    {
        public string Message;

        /// <summary>
        /// Exception stays null here, so readers of an Error must handle a missing exception.
        /// </summary>
        public Error(string customErrorText)
        {
            this.Exception = null;
            this.Message = customErrorText;
        }

        public Error(string customErrorText, Exception ex)
        {
            this.Message = customErrorText;
            this.Exception = ex;
        }

        /// <summary>
        /// ex must not be null, because its Message is read to fill the message text.
        /// </summary>
        public Error(Exception ex)
        {
            this.Exception = ex;
            this.Message = ex.Message;
        }

        public Exception Exception
        {
            get; set;
        }
    }

    public class SerializableData
    {
        public string Name;
        public string ServerAddress;
        public string NamespaceName;
        public List<DataProperty> Properties = new List<DataProperty>();
    }

    [Serializable]
    public class DataProperty
    {
        public string PropertyName
        {
            get; set;
        }

        public PropertyTypes PropertyType
        {
            get; set;
        }
    }
}
