/*
 * Class attribute carrying a provider name, set once in the constructor and read-only afterwards.
 */
using System;

namespace VelraTro.Security.Upstream
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ProviderAttribute : Attribute
    {
        public ProviderAttribute(string name)
        {
            this.Name = name;
        }

        public string Name { get; }
    }
}
