using SelleLin;
using System;
using System.Threading.Tasks;

namespace ComV3Example
    {
    /// <summary>
    /// ComV3Example TYPE CONNECTSTRING BPS: opens the link, sends one line, prints the reply.
    /// TYPE is RS232, FTDI or VISA.
    /// </summary>
    static class Program
        {
        static async Task<int> Main(string[] args)
            {
            ComConnectV3 connect = new ComConnectV3();
            connect.comType = (ComUtilV3.eComTypes)Enum.Parse(typeof(ComUtilV3.eComTypes), args[0], true);
            connect.Name = connect.ConnectString = args[1];
            connect.BPS = int.Parse(args[2]);
            ComV3 com = new ComV3(connect);
            if (com.Open() != 0) return 1;
            com.WriteLn("hello ComV3");
            Console.WriteLine(await com.ReadLn());
            com.Close();
            return 0;
            }
        }
    }
