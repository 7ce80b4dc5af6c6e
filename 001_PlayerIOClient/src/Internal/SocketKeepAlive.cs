/*
 * Applies a fixed socket I/O control setting built from three unsigned 32-bit values, 1, 10000 and
 * 3000, packed as twelve little-endian bytes. The buffer is built on first use and cached in a
 * static field for every later socket.
 */
using System;
using System.Text;
using System.Net.Sockets;
namespace PlayerIOClient.Internal
{
    class SocketKeepAlive
    {
        static byte[] keepAliveValues; 
        public static void SetKeepAlive(Socket socket)
        {
            if (keepAliveValues == null)
            {
                byte[] onBytes = BitConverter.GetBytes(1u);
                byte[] timBytes = BitConverter.GetBytes(10000u);
                byte[] intBytes = BitConverter.GetBytes(3000u);

                // BitConverter follows host order, so on a big-endian host each four-byte group is
                // reversed to keep the buffer little-endian either way.
                if (BitConverter.IsLittleEndian)
                {
                    keepAliveValues = new byte[12];
                    Array.Copy(onBytes, keepAliveValues, 4);
                    Array.Copy(timBytes, 0, keepAliveValues, 4, 4);
                    Array.Copy(intBytes, 0, keepAliveValues, 8, 4);
                }
                else
                {
                    keepAliveValues = new byte[12];
                    Reverse(onBytes);
                    Array.Copy(onBytes, keepAliveValues, 4);
                    Reverse(timBytes);
                    Array.Copy(timBytes, 0, keepAliveValues, 4, 4);
                    Reverse(intBytes);
                    Array.Copy(intBytes, 0, keepAliveValues, 8, 4);
                }
            }
            // Platforms that do not implement IOControl throw NotImplementedException. It is
            // swallowed, so setup continues without the setting.
            try
            {
                socket.IOControl(unchecked((int)0x98000004), keepAliveValues, null);
            }
            catch (NotImplementedException)
            {
            }
        }

        /// <summary>
        /// Reverses the array in place by swapping bytes from both ends; the middle byte of an
        /// odd-length array stays where it is.
        /// </summary>
        static void Reverse(byte[] val)
        {
            for (int i = 0; i < val.Length / 2; i++)
            {
                byte t = val[i];
                val[i] = val[val.Length - i - 1];
                val[val.Length - i - 1] = t;
            }
        }
    }
}
