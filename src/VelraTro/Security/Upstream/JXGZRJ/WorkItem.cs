/*
 * Worker record as the platform returns it, with each property bound to its snake_case JSON field
 * by JsonProperty.
 */
using Newtonsoft.Json;

namespace VelraTro.Security.Upstream.JXGZRJ
{
    public class WorkItem
    {
        /// <summary>
        /// Integer id from the platform, held apart from the string WorkerCode.
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("worker_name")]
        public string WorkerName { get; set; }

        [JsonProperty("worker_code")]
        public string WorkerCode { get; set; }

        [JsonProperty("head_portrait")]
        public string HeadPortrait { get; set; }

        [JsonProperty("mobile")]
        public string Mobile { get; set; }

        [JsonProperty("work_type_name")]
        public string WorkTypeName { get; set; }

        [JsonProperty("sex")]
        public string Sex { get; set; }

        /// <summary>
        /// Held as a string, as are Sex and Birthday, so callers must parse these before comparing
        /// or computing with them.
        /// </summary>
        [JsonProperty("age")]
        public string Age { get; set; }

        [JsonProperty("birthday")]
        public string Birthday { get; set; }

        /// <summary>
        /// Reads the JSON field current_address, although the property is named Address.
        /// </summary>
        [JsonProperty("current_address")]
        public string Address { get; set; }

        [JsonProperty("project_name")]
        public string ProjectName { get; set; }

        [JsonProperty("company_name")]
        public string CompanyName { get; set; }

        [JsonProperty("group_name")]
        public string GroupName { get; set; }
    }
}
