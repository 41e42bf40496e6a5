/*
 * Carries results between native code and the embedded browser. NativeCallResult and ErrCode give
 * a code-plus-message shape. Response<T> turns a CefSharp script result into success, message and
 * typed data. ThrowIfFailure lets callers either reach the data or get an exception carrying the
 * message.
 */
using CefSharp;
using SYNETOR.Infrastructure.Json;
using System;
using System.Collections.Generic;

namespace WELSAVIO.Base
{
    public class NativeCallResult<T>
    {
        public int Code { get; set; }
        public string Message { get; set; }
        public T Data { get; set; }

    }

    public class ErrCode
    {
        public const int OK = 0;
        public const int Error = -1;
    }

    public class Response<T> {
        public bool IsSuccess { get; set; }

        public string Message { get; set; }
        public T Data { get; set; }

        /// <summary>
        /// Returns the same instance, so a caller can read Data in the same expression when the
        /// call succeeded.
        /// </summary>
        public Response<T> ThrowIfFailure() {
            if (!IsSuccess) throw new Exception(Message);
            return this;
        }

        /// <summary>
        /// The script result must be a JSON object with isSuccess and data, where data holds
        /// status, message and optionally data; a missing key raises KeyNotFoundException. For
        /// {"isSuccess":true,"data":{"status":"success","message":"ok","data":5}} the result is
        /// success with Data 5. Any other status gives failure with the message kept and Data left
        /// default.
        /// </summary>
        public static Response<T> WrapFromJsCall(JavascriptResponse call) {
            if (call.Success) {
                // A successful call that returned nothing counts as success with default Data.
                if (call.Result == null) return new Response<T>{IsSuccess = true};
                var parsed = JsonUtils.Deserialize<Dictionary<string, object>>(call.Result.ToString());
                if (parsed["isSuccess"] is bool isSuccess && isSuccess) {
                    var inner = JsonUtils.Deserialize<Dictionary<string, object>>(parsed["data"].ToString());
                    var innerStatus = inner["status"].ToString();
                    var innerMessage = inner["message"].ToString();
                    var resp = new Response<T>{ IsSuccess = innerStatus == "success",Message = innerMessage};
                    if (resp.IsSuccess) {
                        if (inner.ContainsKey("data")) {
                            var innerData = JsonUtils.Deserialize<T>(inner["data"].ToString());
                            resp.Data = innerData;
                        }
                    }
                    return resp;
                }
                else {
                    return new Response<T> {
                        IsSuccess = false,
                        Message = parsed.TryGetValue("message", out var outerMessage) ? outerMessage?.ToString() : null
                    };
                }
            }
            else {
                return new Response<T>{IsSuccess = false,Message = call.Message};
            }
        }
    }
}
