// Stand-in for the system's event bus VelraTro.CAP: keeps each published message in memory and logs it.
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

namespace VelraTro.CAP
{
    public class CapPublisher : ICapPublisher
    {
        private readonly ILogger _logger;

        public CapPublisher(ILogger<CapPublisher> logger)
        {
            this._logger = logger;
        }

        public List<(string Name, object Content)> Published { get; } = new List<(string Name, object Content)>();

        public Task PublishAsync<T>(string name, T contentObj)
        {
            this.Published.Add((name, contentObj));
            this._logger.LogInformation("{Name} {Content}", name, JsonSerializer.Serialize(contentObj));
            return Task.CompletedTask;
        }
    }
}
