/*
 * Parses an HTTP-style handshake request incrementally as bytes arrive: first the request line,
 * then headers until a blank line, then an optional eight-byte body. AddBytes returns false while
 * more data is needed and true once the request is complete. The state field records how far
 * parsing got, and unparsed bytes are kept in leftover so the next call can resume with them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
namespace PlayerIOClient.Internal
{
    class WebSocketMessage
    {
        private bool done = false;

        public Dictionary<string, string> Headers = new Dictionary<string, string>();
        public string Resource;
        public MemoryStream Body;

        /// <summary>
        /// State 0 reads the request line, 1 reads headers and 2 reads the body.
        /// </summary>
        int state = 0;
        MemoryStream leftover = null;
        public bool AddBytes(byte[] buffer, int start, int count)
        {
            //special case if we have leftover from last buffer
            if (leftover != null)
            {
                // New bytes are appended after the held ones and the combined array is parsed from
                // its start, so a line split across two calls is read whole.
                leftover.Write(buffer, start, count);

                buffer = leftover.ToArray();
                start = 0;
                count = buffer.Length;
            }

            while (!done)
            {
                switch (state)
                {
                    case 0: //resource
                        string res = readline(buffer, ref start, ref count);
                        if (res != null)
                        {
                            // Keeps the second space-separated token, so for "GET /chat HTTP/1.1"
                            // Resource is "/chat".
                            Resource = res.Split(' ')[1];
                            state = 1;
                        }
                        else
                        {
                            // save off the leftovers
                            leftover = new MemoryStream(count);
                            leftover.Write(buffer, start, count);
                            return false;
                        }
                        break;
                    case 1: //headers
                        string line = readline(buffer, ref start, ref count);
                        if (line == null)
                        {
                            // save off the leftovers
                            leftover = new MemoryStream(count);
                            leftover.Write(buffer, start, count);
                            return false;
                        }
                        // An empty line marks the end of the headers.
                        if (line == "")
                        {
                            state = 2;
                        }
                        else
                        {
                            // Header names are lowercased so lookups such as sec-websocket-key1
                            // ignore case. A repeated name keeps its last value, and lines without
                            // a colon are ignored.
                            int send = line.IndexOf(':');
                            // Skips the colon and one following character, which is expected to be
                            // a space: "Host: a" stores "a", but "Host:a" stores an empty value.
                            if (send >= 0)
                                Headers[line.Substring(0, send).ToLower()] = line.Substring(Math.Min(send + 2, line.Length));
                        }
                        break;
                    case 2: //body
                        // Eight body bytes are read only when a sec-websocket-key1 header was
                        // sent, and any bytes beyond those eight are ignored. Otherwise the
                        // request ends at the blank line.
                        if (this.Headers.ContainsKey("sec-websocket-key1"))
                        {
                            if (count >= 8)
                            {
                                Body = new MemoryStream(8);
                                Body.Write(buffer, start, 8);
                                // Rewinds Body so its reader starts at the first byte.
                                Body.Position = 0;
                                return true;
                            }
                            else
                            {
                                // save off the leftovers
                                leftover = new MemoryStream(count);
                                leftover.Write(buffer, start, count);
                                return false;
                            }
                        }
                        else
                        {
                            return true;
                        }
                }
            }
            return done;
        }

        /// <summary>
        /// Scans start..start+count for CR followed by LF and returns the UTF-8 text before the CR,
        /// moving start past the LF and shrinking count to the bytes that remain. With "GET /
        /// HTTP/1.1\r\n" at start 0 and count 16, it returns the 14-character line and leaves start
        /// 16 and count 0. When no pair is found it returns null and leaves both unchanged.
        /// </summary>
        private string readline(byte[] buffer, ref int start, ref int count)
        {
            for (int i = start + count, p = start + 1; p < i; p++)
            {
                if (buffer[p - 1] == 13 && buffer[p] == 10)
                {
                    string ret = Encoding.UTF8.GetString(buffer, start, p - start - 1);
                    start = p + 1;
                    count = i - start;
                    return ret;
                }
            }
            return null;
        }
    }
}
