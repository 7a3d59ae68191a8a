using System;
using System.Collections.Concurrent;
using System.Linq;
using KXCstaAPI;

namespace KXCstaAPIExample
{
    /// <summary>
    /// ./build.sh example KXCstaAPI extension password subIP port calledNumber
    /// registers the callbacks, logs in, makes a call and starts a monitor through the PBX API library,
    /// printing the ErrorCode of each request and each callback as it arrives
    /// </summary>
    internal static class Program
    {
        private static readonly BlockingCollection<string> m_arrived = new BlockingCollection<string>();

        private static int Main(string[] args)
        {
            if (args.Length < 5)
            {
                Console.Error.WriteLine("usage: KXCstaAPIExample extension password subIP port calledNumber");
                return 2;
            }

            KXCstaAPILibrary.SetResultCallBack((requestID, type, result) => m_arrived.Add(Describe("result", requestID, type, result)));
            KXCstaAPILibrary.SetLinkedReplyCallBack((requestID, type, reply) => m_arrived.Add(Describe("reply", requestID, type, reply)));
            KXCstaAPILibrary.SetEventCallBack((type, ev) => m_arrived.Add(Describe("event", 0, type, ev)));

            if (!Request("CALogin", KXCstaAPILibrary.CALogin(args[0], args[1], default(Aptitle), args[2], int.Parse(args[3]), 1)))
            {
                return 1;
            }
            Request("MakeCall", KXCstaAPILibrary.MakeCall(args[0], args[4], "", "", 2));
            Request("StartMonitor", KXCstaAPILibrary.StartMonitor(args[0], 3));
            return 0;
        }

        /// <summary>prints the ErrorCode of a request, then the callback that answers it</summary>
        private static bool Request(string name, ErrorCode ret)
        {
            Console.WriteLine(name + ": " + ret);
            if (ret != ErrorCode.CSTA_OK)
            {
                return false;
            }
            string line;
            Console.WriteLine(m_arrived.TryTake(out line, 5000) ? line : "  no answer");
            return true;
        }

        private static string Describe(string kind, int requestID, Enum type, object data)
        {
            return "  " + kind + " " + type + " requestID=" + requestID + " " + data.GetType().Name + " "
                + string.Join(" ", data.GetType().GetFields().Select(f => f.Name + "=" + f.GetValue(data)));
        }
    }
}
