// Stand-in for the Zusi 3 simulator: see StandIn.cs.
using System;

namespace ZusiStandIn
{
    static class Program
    {
        /// <summary>Usage: ZusiStandIn PORT SCENARIO.xml</summary>
        static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: ZusiStandIn PORT SCENARIO.xml");
                Environment.Exit(2);
            }
            using var standIn = new StandIn(int.Parse(args[0]), args[1], Console.Out);
            Console.WriteLine($"Zusi stand-in listening on 127.0.0.1:{standIn.Port}");
            standIn.RunAsync().Wait();
        }
    }
}
