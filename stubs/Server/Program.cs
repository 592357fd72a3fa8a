// Runs the stand-in servers: the game's web back end (with the SMS gateway and the payment page)
// and the Photon cloud's relay, both on loopback.
using System;
using System.Threading;

namespace Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = Backend.Port;
            Backend.Start(port);
            Console.WriteLine($"Back end listening on http://127.0.0.1:{port}/ (plain requests or as an HTTP proxy)");
            Relay.Start(Relay.Port);
            Console.WriteLine($"Photon relay listening on 127.0.0.1:{Relay.Port}");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
