// Console start of the local backend stand-in: serves the HTTP API on 127.0.0.1 until Enter.
using System;

namespace Backend
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port;
            int.TryParse(Environment.GetEnvironmentVariable(BackendServer.PortSetting), out port);
            int roomPort;
            int.TryParse(Environment.GetEnvironmentVariable(BackendServer.RoomPortSetting), out roomPort);
            using (var server = BackendServer.Start(port, roomPort))
            {
                Console.WriteLine("Backend API at " + server.ApiUrl + ", rooms at 127.0.0.1:" + server.RoomPort + "; press Enter to stop.");
                Console.ReadLine();
            }
        }
    }
}
