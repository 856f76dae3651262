/*
 * Empty class whose full type name the tests expect as the CAP message name for results.
 */
namespace VelraTro.Security.Upstream
{
    public class ResultHandler
    {
    }
}
