/*
 * Defines a result envelope for methods: user-facing error and info messages, an error code and a
 * list of caught exceptions, plus a typed Data payload in the generic subclass. Messages serialize
 * to JSON as error, info, errorCode and data, while Exceptions stay out of both JSON and XML.
 * Results of nested calls are merged with the Copy methods or converted to another payload type
 * with FromMethodResult.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Bririvo.Common
{
    public class MethodResult
    {
        [JsonProperty(PropertyName = "error")]
        public string UserErrorMessage { get; set; }

        [JsonProperty(PropertyName = "info")]
        public string UserInfoMessage { get; set; }

        [JsonProperty(PropertyName = "errorCode")]
        public string ErrorCode { get; set; }

        [JsonIgnore]
        [XmlIgnore]
        public List<Exception> Exceptions { get; } = new List<Exception>();

        public void CopyExceptionsFrom<T>(T result) where T : MethodResult
        {
            this.Exceptions.AddRange(result.Exceptions);
        }

        /// <summary>
        /// Appends each non-null source message after a space, and Trim drops that space when the
        /// target was empty: null plus "Saved" gives " Saved", which trims to "Saved".
        /// </summary>
        public void CopyMessagesFrom<T>(T result) where T : MethodResult
        {
            if (result.UserErrorMessage != null)
                this.UserErrorMessage = (this.UserErrorMessage + " " + result.UserErrorMessage).Trim();
            if (result.UserInfoMessage != null)
                this.UserInfoMessage = (this.UserInfoMessage + " " + result.UserInfoMessage).Trim();
        }
    }

    public class MethodResult<T> : MethodResult, IDisposable
    {
        [JsonProperty(PropertyName = "data")]
        public T Data { get; set; }

        /// <summary>
        /// The result owns Data, so disposing the result disposes any payload that implements
        /// IDisposable.
        /// </summary>
        public void Dispose()
        {
            if (this.Data != null && this.Data is IDisposable)
                ((IDisposable)this.Data).Dispose();
        }

        /// <summary>
        /// Carries messages, code and exceptions over to a result with a different payload type;
        /// the exception list is a new list holding the same exception objects.
        /// </summary>
        public static MethodResult<T> FromMethodResult<TSource>(MethodResult<TSource> methodResult, T data)
        {
            var result = new MethodResult<T>
            {
                Data = data,
                ErrorCode = methodResult.ErrorCode,
                UserErrorMessage = methodResult.UserErrorMessage,
                UserInfoMessage = methodResult.UserInfoMessage
            };
            result.Exceptions.AddRange(methodResult.Exceptions);
            return result;
        }
    }
}
