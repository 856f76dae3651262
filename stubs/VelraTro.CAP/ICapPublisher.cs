// Stand-in for the system's event bus VelraTro.CAP: only the member this code calls.
using System.Threading.Tasks;

namespace VelraTro.CAP
{
    public interface ICapPublisher
    {
        Task PublishAsync<T>(string name, T contentObj);
    }
}
