/*
 * Base for provider services that are resolved by key; the example passes the configured Provider
 * name as that key. It keeps the CAP publisher so subclasses can publish outcomes. PushAttendAsync
 * sends one item with the given credentials and returns a bool, which the tests treat as
 * acceptance.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Logging;
using DotNetCore.CAP;
using VelraTro.Security.Model;

namespace VelraTro.Security.Upstream
{
    public abstract class BaseRealNameService
    {
        protected BaseRealNameService(ICapPublisher capPublisher, IWebHostEnvironment env, ILoggerFactory loggerFactory)
        {
            this.CapPublisher = capPublisher;
        }

        public ICapPublisher CapPublisher { get; }

        public abstract Task<bool> PushAttendAsync(AttendanceItem item, AuthInfo auth);
    }
}
