/*
 * Platform endpoint plus app credentials; the example binds these from the Auth configuration
 * section.
 */
namespace VelraTro.Security.Model
{
    public class AuthInfo
    {
        public string EndPoint { get; set; }

        public string AppKey { get; set; }

        public string AppSecret { get; set; }
    }
}
