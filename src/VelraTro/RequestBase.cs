/*
 * Base for a JSON POST call described by its own properties. A concrete class names its path and
 * content type with PostRequestAttribute, marks header properties with HeadAttribute and marks
 * bookkeeping ones with NotParameterAttribute. ResultAsync serializes every other public property
 * as the body, adds the header properties and sends the message through the given HttpClient. It
 * then either deserializes the reply into TResponse or throws TException carrying the status and
 * the reply text.
 */
using System;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using VelraTro.Model;

namespace VelraTro
{
    public abstract class RequestBase
    {
        public abstract Uri EndPointBaseUri { get; set; }

        [NotParameterAttribute]
        public Uri RequestUri => new Uri(this.EndPointBaseUri.ToString().TrimEnd('/') + this.GetType().GetCustomAttribute<PostRequestAttribute>().Path);

        [NotParameterAttribute]
        public HttpMethod Method => HttpMethod.Post;

        [NotParameterAttribute]
        public string Body => JsonConvert.SerializeObject(this, new JsonSerializerSettings { ContractResolver = new ParameterContractResolver() });

        public async Task<TResponse> ResultAsync<TResponse, TException>(HttpClient client) where TException : Exception
        {
            string contentType = this.GetType().GetCustomAttribute<PostRequestAttribute>().ContentType;
            using var message = new HttpRequestMessage(this.Method, this.RequestUri)
            {
                Content = new StringContent(this.Body, Encoding.UTF8, contentType),
            };
            foreach (PropertyInfo property in this.GetType().GetProperties())
            {
                HeadAttribute head = property.GetCustomAttribute<HeadAttribute>();
                if (null != head)
                {
                    // The value is cast to string, so a HeadAttribute on a non-string property
                    // throws InvalidCastException.
                    message.Headers.Add(head.Name, (string)property.GetValue(this));
                }
            }

            using HttpResponseMessage response = await client.SendAsync(message);
            string text = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
            {
                // TException needs a public constructor taking one string, otherwise Activator
                // throws MissingMethodException. For example, a 400 reply with body bad gives the
                // message "400 bad".
                throw (TException)Activator.CreateInstance(typeof(TException), string.Format("{0} {1}", (int)response.StatusCode, text));
            }

            return JsonConvert.DeserializeObject<TResponse>(text);
        }

        private class ParameterContractResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                // The |= keeps properties that the base resolver already ignores still ignored.
                property.Ignored |= Attribute.IsDefined(member, typeof(NotParameterAttribute)) || Attribute.IsDefined(member, typeof(HeadAttribute));
                return property;
            }
        }
    }
}
