/*
 * Class attribute that RequestBase reads for two things: the path appended to the endpoint and the
 * Content-Type of the body.
 */
using System;

namespace VelraTro.Model
{
    [AttributeUsage(AttributeTargets.Class)]
    public class PostRequestAttribute : Attribute
    {
        public PostRequestAttribute(string path, string contentType)
        {
            this.Path = path;
            this.ContentType = contentType;
        }

        public string Path { get; }

        public string ContentType { get; }
    }
}
