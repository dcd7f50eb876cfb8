using System;
using System.Diagnostics;
using System.Net.Http;
using System.Threading.Tasks;

namespace Tellenor.SpeedTest
{
    public class SpeedMeasurementData
    {
        public double DownloadSpeedMbs { get; set; }

        public double UploadSpeedMbs { get; set; }
    }

    public class SpeedTester
    {
        private readonly HttpClient _client = new HttpClient();
        private readonly string _downloadUrl;
        private readonly string _uploadUrl;

        public SpeedTester(string downloadUrl, string uploadUrl)
        {
            _downloadUrl = downloadUrl;
            _uploadUrl = uploadUrl;
        }

        public async Task<SpeedMeasurementData> Measure()
        {
            var watch = Stopwatch.StartNew();
            byte[] data = await _client.GetByteArrayAsync(_downloadUrl);
            double download = MegabitsPerSecond(data.Length, watch.Elapsed);
            watch.Restart();
            (await _client.PostAsync(_uploadUrl, new ByteArrayContent(data))).EnsureSuccessStatusCode();
            return new SpeedMeasurementData { DownloadSpeedMbs = download, UploadSpeedMbs = MegabitsPerSecond(data.Length, watch.Elapsed) };
        }

        private static double MegabitsPerSecond(long bytes, TimeSpan time)
        {
            return Math.Round(bytes * 8 / 1e6 / Math.Max(time.TotalSeconds, 0.001), 1);
        }
    }
}

namespace Tellenor.SpeedTest.Enums
{
    public enum SpeedMeasurementType { PreConnection, DuringConnection, PostConnection }
}
