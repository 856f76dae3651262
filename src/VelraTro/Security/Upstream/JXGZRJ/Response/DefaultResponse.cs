/*
 * Reply envelopes: one with only code and message, and one that also deserializes a typed data
 * field.
 */
using Newtonsoft.Json;

namespace VelraTro.Security.Upstream.JXGZRJ.Response
{
    public class DefaultResponse : BaseResponse
    {
    }

    public class DefaultResponse<TData> : BaseResponse
    {
        [JsonProperty("data")]
        public TData Data { get; set; }
    }
}
