/*
 * Registers the upstream real-name provider with dependency injection. It adds a named HTTP client
 * that retries on listed status codes, and a keyed transient BaseRealNameService under the same
 * name.
 */
using VelraTro.Security.Upstream.JXGZRJ;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Http;
using Polly;
using System;
using System.Linq;
using System.Reflection;
using VelraTro.Security.Upstream;

namespace Microsoft.Extensions.DependencyInjection
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// A response with one of these statuses makes the policy retry. Any other status, success
        /// or failure, goes straight back to the caller.
        /// </summary>
        private static readonly System.Net.HttpStatusCode[] httpStatusCodesWorthRetrying = new[]
        {
            System.Net.HttpStatusCode.NotFound, // 404
            System.Net.HttpStatusCode.RequestTimeout, // 408
            System.Net.HttpStatusCode.InternalServerError, // 500
            System.Net.HttpStatusCode.BadGateway, // 502
            System.Net.HttpStatusCode.ServiceUnavailable, // 503
            System.Net.HttpStatusCode.GatewayTimeout // 504
        };

        public static IServiceCollection AddRealNameService(this IServiceCollection services)
        {
            // This name keys both the HTTP client and the service, so it must match the
            // ProviderName that RealNameService passes to CreateClient.
            string name = typeof(RealNameService).GetCustomAttribute<ProviderAttribute>().Name;
            // There are three retries, waiting 1, 2 and 3 seconds (retryAttempt seconds each). So
            // a request can be sent four times over about six seconds before the last response is
            // returned.
            services.AddHttpClient(name)
                .AddPolicyHandler(Policy.HandleResult<HttpResponseMessage>(response => httpStatusCodesWorthRetrying.Contains(response.StatusCode))
                    .WaitAndRetryAsync(3, retryAttempt => TimeSpan.FromSeconds(retryAttempt)));
            services.AddKeyedTransient<BaseRealNameService, RealNameService>(name);
            return services;
        }
    }
}
