using VelraTro.Security.Model;
using System;
using System.Text;

namespace VelraTro.Security.Upstream.JXGZRJ.Request
{
    public abstract class BaseRequest : RequestBase
    {
        [NotParameterAttribute]
        public override Uri EndPointBaseUri { get; set; }

        [NotParameterAttribute]
        public string AppKey { get; set; }

        [NotParameterAttribute]
        public string AppSecret { get; set; }

        /// <summary>
        /// Header value is recomputed from AppKey and AppSecret on every read, so both must be set
        /// before the request is sent.
        /// </summary>
        [HeadAttribute("token")]
        public string Token
        {
            get
            {
                return this.GetSignature();
            }
        }

        private string GetSignature()
        {
            // Key and secret are joined with an underscore and then Base64 encoded, e.g. key "k"
            // and secret "s" give "k_s", sent as "a19z".
            string text = string.Format("{0}_{1}", this.AppKey, this.AppSecret);
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }
    }
}
