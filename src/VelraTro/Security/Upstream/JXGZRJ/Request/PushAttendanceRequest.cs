/*
 * Body of the attendance push, posted as JSON to the attendance path. JsonProperty maps each
 * property to the platform's snake_case field.
 */
using VelraTro.Model;
using VelraTro.Security.Model;
using Newtonsoft.Json;
using System.ComponentModel;

namespace VelraTro.Security.Upstream.JXGZRJ.Request
{
    [PostRequestAttribute("/inspect_platform/openapi/attendance", "application/json")]
    public class PushAttendanceRequest : BaseRequest
    {
        /// <summary>
        /// With Ignore handling and a default of 0, a WorkerId of 0 is left out of the JSON. So an
        /// unparsed worker code sends no worker_id.
        /// </summary>
        [JsonProperty("worker_id", DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue(0)]
        public int WorkerId { get; set; }

        [JsonProperty("id_card")]
        public string IdCard { get; set; }

        [JsonProperty("worker_name")]
        public string WorkerName { get; set; }

        [JsonProperty("attendance_time")]
        public string AttendanceTime { get; set; }

        [JsonProperty("last_entry_mark")]
        public int LastEntryMark { get; set; }

        [JsonProperty("img")]
        public string Image { get; set; }
    }
}
