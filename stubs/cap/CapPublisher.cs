// Stand-in for a DotNetCore.CAP publisher with its broker and storage: keeps each published message in memory and logs it.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using DotNetCore.CAP;
using Microsoft.Extensions.Logging;

namespace Stubs
{
    public class CapPublisher : ICapPublisher
    {
        private readonly ILogger _logger;

        public CapPublisher(IServiceProvider serviceProvider, ILogger<CapPublisher> logger)
        {
            this.ServiceProvider = serviceProvider;
            this._logger = logger;
        }

        public IServiceProvider ServiceProvider { get; }

        public ICapTransaction Transaction { get; set; }

        public List<(string Name, object Content)> Published { get; } = new List<(string Name, object Content)>();

        public Task PublishAsync<T>(string name, T contentObj, string callbackName = null, CancellationToken cancellationToken = default)
        {
            // Only records and logs the message, ignoring callbackName and Transaction; CAP stores
            // it and sends it through its transport.
            this.Published.Add((name, contentObj));
            this._logger.LogInformation("{Name} {Content}", name, JsonSerializer.Serialize(contentObj));
            return Task.CompletedTask;
        }

        /// <summary>
        /// Throws here, as do the remaining overloads; CAP publishes or, for Delay ones, schedules
        /// the message.
        /// </summary>
        public Task PublishAsync<T>(string name, T contentObj, IDictionary<string, string> headers, CancellationToken cancellationToken = default) => throw new NotSupportedException();

        public void Publish<T>(string name, T contentObj, string callbackName = null) => throw new NotSupportedException();

        public void Publish<T>(string name, T contentObj, IDictionary<string, string> headers) => throw new NotSupportedException();

        public Task PublishDelayAsync<T>(TimeSpan delayTime, string name, T contentObj, IDictionary<string, string> headers, CancellationToken cancellationToken = default) => throw new NotSupportedException();

        public Task PublishDelayAsync<T>(TimeSpan delayTime, string name, T contentObj, string callbackName = null, CancellationToken cancellationToken = default) => throw new NotSupportedException();

        public void PublishDelay<T>(TimeSpan delayTime, string name, T contentObj, IDictionary<string, string> headers) => throw new NotSupportedException();

        public void PublishDelay<T>(TimeSpan delayTime, string name, T contentObj, string callbackName = null) => throw new NotSupportedException();
    }
}
