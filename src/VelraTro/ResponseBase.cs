/*
 * Base for response types, each of which must report its own success through IsSuccessful.
 */
namespace VelraTro
{
    public abstract class ResponseBase
    {
        public abstract bool IsSuccessful { get; }
    }
}
