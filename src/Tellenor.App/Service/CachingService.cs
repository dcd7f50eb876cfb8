using System.IO;
using Tellenor.Service.Contracts;

namespace Tellenor.Service
{
    public class CachingService : ICachingService
    {
        public string GetContent(string path)
        {
            return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
        }
    }
}
