/*
 * Holds a response's body, status and headers, defaulting to 200 OK with text/text content.
 */
using System.Collections.Generic;
namespace PlayerIOClient.Internal
{
    class WebSocketResponse
    {
        public byte[] Content;
        public int StatusCode = 200;
        public string StatusText = "OK";
        public Dictionary<string, string> Headers = new Dictionary<string, string>();
        public string ContentType = "text/text";
    }
}
