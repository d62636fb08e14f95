/*
 * Checks the command-line host and port, then prints the FTP URL for the given path, once as a
 * directory and once as a file.
 */
using System;

namespace TRMX_FTPS
{
	class Program
	{
		static int Main(string[] args)
		{
			FtpConnectionParams prms = new FtpConnectionParams();
			// Short-circuit evaluation keeps args[1] from being read when fewer than three
			// arguments are given.
			if (args.Length < 3 || !uint.TryParse(args[1], out prms.nPort))
			{
				Console.WriteLine("Usage: Example <host name> <port> <path>");
				return 1;
			}
			prms.strHostName = args[0];
			if (!prms.isHostNameGood())
			{
				Console.WriteLine("Host name is not good: \"" + args[0] + "\"");
				return 1;
			}
			Console.WriteLine("Directory: " + prms.makeFtpConnectionURL(args[2], false));
			Console.WriteLine("File:      " + prms.makeFtpConnectionURL(args[2], true));
			return 0;
		}
	};
}
