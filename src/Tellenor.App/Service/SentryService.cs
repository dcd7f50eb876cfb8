using System;
using Sentry;
using Tellenor.Service.Contracts;

namespace Tellenor.Service
{
    public class SentryService : ISentryService
    {
        public void LoggingException(Exception exception)
        {
            SentrySdk.CaptureException(exception);
        }
    }
}
