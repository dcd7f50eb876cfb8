using System.Threading.Tasks;
using Tellenor.Entity.Models;

namespace Tellenor.App.Interfaces
{
    public interface ISettingsProvider
    {
    }
}

namespace Tellenor.App.Interface
{
    public interface ICommonProperties
    {
    }
}

namespace Tellenor.Core.Interfaces
{
    public interface IFactory
    {
        Task<ServerResponse<ProfileBody>> Login();
    }
}
