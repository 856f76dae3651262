/*
 * Sends one attendance record to the JXGZRJ upstream platform. PushAttendAsync maps the item to a
 * PushAttendanceRequest and attaches endpoint and credentials through SetRequestAuth. It then
 * sends the request with the named client that carries the retry policy. A success becomes an
 * UpstreamResult published over CAP under ResultHandler's full type name; a failure is only
 * logged.
 */
using DotNetCore.CAP;
using VelraTro.Security.Model;
using VelraTro.Security.Upstream.JXGZRJ.Request;
using VelraTro.Security.Upstream.JXGZRJ.Response;
using System;
using System.ComponentModel;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Http;
using System.Net.Mime;

namespace VelraTro.Security.Upstream.JXGZRJ
{
    [ProviderAttribute(ProviderName)]
    [Description("赣州市蓉江区建筑工人劳务实名制管理")]
    public class RealNameService : BaseRealNameService
    {
        /// <summary>
        /// The HTTP client is looked up by this name, so it must equal the name the client was
        /// registered under.
        /// </summary>
        internal const string ProviderName = "JXGZRJ";
        private readonly IHttpClientFactory _clientFactory;
        private readonly ILogger _logger;
        private readonly IServiceProvider _service;

        public RealNameService(IHttpClientFactory clientFactory, IServiceProvider service, ICapPublisher capPublisher, IWebHostEnvironment env, ILoggerFactory loggerFactory)
            : base(capPublisher, env, loggerFactory)
        {
            this._clientFactory = clientFactory;
            this._service = service;
            this._logger = loggerFactory.CreateLogger<RealNameService>();
        }

        /// <summary>
        /// Returns true only when the platform accepted the push; a refused push or a logged
        /// exception returns false, so callers can decide on a retry.
        /// </summary>
        public override async Task<bool> PushAttendAsync(AttendanceItem item, AuthInfo auth)
        {
            // Stays null unless the platform reports success. Both the finally block and the
            // return value test it.
            UpstreamResult result = null;

            try
            {
                var request = new PushAttendanceRequest()
                {
                    AttendanceTime = item.DateTime.ToString(Global.DateTimeFormat),
                    IdCard = item.Id,
                    Image = item.Image,
                    LastEntryMark = item.Mode,
                    WorkerName = item.Name,
                };

                // A Code that is not an integer leaves WorkerId at 0, and the request's serializer
                // settings then omit it from the body.
                if (int.TryParse(item.Code, out int workerId))
                {
                    request.WorkerId = workerId;
                }

                this.SetRequestAuth(request, auth);

                var response = await request.ResultAsync<DefaultResponse, RuntimeException>(this._clientFactory.CreateClient(ProviderName));
                if (response.IsSuccessful)
                {
                    result = new UpstreamResult(response.IsSuccessful, request.RequestUri.ToString(), request.Method.ToString(), request.Body, item.Guid);
                }

                _logger.LogDebug(request.RequestUri.ToString());
            }
            catch (GeneralException ex)
            {
                _logger.LogError(ex.ToString());
            }
            catch (RuntimeException ex)
            {
                _logger.LogError(ex.ToString());
            }
            catch (Exception ex)
            {
                _logger.LogError(ex.ToString());
            }
            finally
            {
                // Publishing runs in finally, after any logging. An exception from PublishAsync
                // itself is not caught here and reaches the caller instead of false.
                if (null != result)
                {
                    await this.CapPublisher.PublishAsync(typeof(ResultHandler).FullName, result);
                }
            }

            return null != result;
        }

        /// <summary>
        /// Mutates the request in place, setting the base URI for its relative path and the key and
        /// secret from which BaseRequest builds its token header. A null or relative auth.EndPoint
        /// makes the Uri constructor throw, which PushAttendAsync catches and logs.
        /// </summary>
        private void SetRequestAuth<TRequest>(TRequest request, AuthInfo auth) where TRequest : BaseRequest
        {
            request.EndPointBaseUri = new Uri(auth.EndPoint);

            request.AppKey = auth.AppKey;
            request.AppSecret = auth.AppSecret;
        }
    }
}
