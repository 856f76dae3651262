/*
 * Common reply envelope. Success means the body's code field equals 200, whatever the HTTP status
 * was.
 */
using Newtonsoft.Json;

namespace VelraTro.Security.Upstream.JXGZRJ.Response
{
    public abstract class BaseResponse : ResponseBase
    {
        [JsonProperty("code")]
        public int Code { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        public override bool IsSuccessful => (200 == this.Code);
    }
}
