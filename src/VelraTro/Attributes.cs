/*
 * Property markers that RequestBase reads. Both keep a property out of the JSON body, and
 * HeadAttribute also sends the property's value as the named HTTP header.
 */
using System;

namespace VelraTro
{
    [AttributeUsage(AttributeTargets.Property)]
    public class NotParameterAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class HeadAttribute : Attribute
    {
        public HeadAttribute(string name)
        {
            this.Name = name;
        }

        public string Name { get; }
    }
}
