/*
 * CyneLia server stand-in (see Server.cs): CyneLiaServer.exe PORT DATAFILE
 */
using System;
using System.Threading;

namespace CyneLiaServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("用法：CyneLiaServer.exe 端口 数据文件");
                Environment.Exit(2);
            }
            Server server = new Server(int.Parse(args[0]), args[1]);
            server.Start();
            Console.WriteLine("CyneLia 服务器替身：http://127.0.0.1:" + args[0] + "/api/connector.asmx，数据：" + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
