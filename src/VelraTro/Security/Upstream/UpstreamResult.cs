/*
 * Immutable record of one upstream call: success flag, target URI, HTTP method, sent body and the
 * pushed item's Guid. The tests expect one to be published after each accepted push.
 */
namespace VelraTro.Security.Upstream
{
    public class UpstreamResult
    {
        public UpstreamResult(bool isSuccessful, string uri, string method, string body, string guid)
        {
            this.IsSuccessful = isSuccessful;
            this.Uri = uri;
            this.Method = method;
            this.Body = body;
            this.Guid = guid;
        }

        public bool IsSuccessful { get; }

        public string Uri { get; }

        public string Method { get; }

        public string Body { get; }

        /// <summary>
        /// Echoes AttendanceItem.Guid so a consumer can match the result to the record it came
        /// from.
        /// </summary>
        public string Guid { get; }
    }
}
