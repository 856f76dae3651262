/*
 * Request for a project's workers, sending only project_id, with credentials inherited from
 * BaseRequest.
 */
using VelraTro.Security.Model;
using Newtonsoft.Json;
using VelraTro.Model;

namespace VelraTro.Security.Upstream.JXGZRJ.Request
{
    public class PullWorkerRequest : BaseRequest
    {
        [JsonProperty("project_id")]
        public string ProjectId { get; set; }
    }
}
