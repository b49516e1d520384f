using System;
using System.IO;
using System.Xml;
using Brimeto.TJ.FWUpdate;

namespace FWUpdateExample
{
    /// <summary>
    /// Runs the firmware update of a package: FWUpdateExample PACKAGE.xml [BEHAVIOR]
    /// (BEHAVIOR: NORMAL, ABORT_IF_A_FI_IS_MISSING or UPDATE_ALL_REGISTERED_FI). Prints every
    /// status line; exits 0 when the update succeeded, 1 otherwise.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            FWUpdate update = new FWUpdate();
            update.xmldoc = new XmlDocument();
            update.xmldoc.Load(args[0]);
            update.xmlrootpath = Path.GetDirectoryName(Path.GetFullPath(args[0])) + Path.DirectorySeparatorChar;
            if (args.Length > 1)
                update.behavior = (Behavior)Enum.Parse(typeof(Behavior), args[1]);

            bool successful = false;
            FWUpdate.OnStatus print = (status, message, range, position, appltype, curFile, fileCount) =>
            {
                successful = (status == Status.UPDATE_SUCCESSFULL);
                Console.WriteLine("{0}: {1}", status, message.Trim().Replace('\n', ' '));
            };
            FWUpdate.OnSendStatus += print;
            update.StartUpdate();
            FWUpdate.OnSendStatus -= print;
            return successful ? 0 : 1;
        }
    }
}
