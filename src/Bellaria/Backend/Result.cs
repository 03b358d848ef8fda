/*
 * Wraps the outcome of a backend call. Result<T> carries data, a message, the HTTPRequest and an
 * Error, and Error holds a message, category, HTTP status and exception. PopupResult pairs data
 * with an Ok flag.
 */
using System;
using BestHTTP;

namespace Bellaria.Backend
{
    public class Error
    {
        /// <summary>
        /// Only the message, type and code constructor replaces MISC; the other constructors also
        /// leave Status at its default.
        /// </summary>
        public ServerErrorType ErrorType = ServerErrorType.MISC;

        public string Message;
        public StatusCode Status;
        public Exception Exception;

        public Error(string message, ServerErrorType type, StatusCode code)
        {
            Message = message;
            ErrorType = type;
            Status = code;
        }

        public Error(string customErrorText)
        {
            Message = customErrorText;
        }

        public Error(string customErrorText, Exception ex)
        {
            Message = customErrorText;
            Exception = ex;
        }

        public Error(Exception ex)
        {
            Exception = ex;
        }
    }

    public class Result<T>
    {
        public Result()
        {
        }

        public Result(T data)
        {
            Data = data;
        }

        public Result(string errorMessage)
        {
            Error = new Error(errorMessage);
        }

        public Result(string errorMessage, Exception exception)
        {
            Error = new Error(errorMessage, exception);
        }

        public Result(Exception exception)
        {
            Error = new Error(exception);
        }

        private bool _success = true;

        public HTTPRequest Request;

        public T Data { get; set; }
        public string Message { get; set; }
        public Error Error { get; set; }

        public bool Success
        {
            // Any Error makes Success false even after the setter stored true; new
            // Result<T>("timeout"), for example, reports false.
            get => _success && Error == null;
            set => _success = value;
        }
    }

    public class PopupResult<T>
    {
        public PopupResult(T data, bool result)
        {
            Data = data;
            Ok = result;
        }

        public T Data { get; set; }
        /// <summary>
        /// Ok can be set only by the constructor.
        /// </summary>
        public bool Ok { get; private set; }
    }
}
