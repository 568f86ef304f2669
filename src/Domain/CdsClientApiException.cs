/*
 * Failure raised by the client API calls: Message holds the short error, and Details holds the
 * extra context and the response body.
 */
using System;

namespace IpPbx.RemoteAdminConnector.Domain
{
    public class CdsClientApiException : Exception
    {
        public CdsClientApiException(string message, string details) : base(message)
        {
            Details = details;
        }

        public string Details { get; }
    }
}
