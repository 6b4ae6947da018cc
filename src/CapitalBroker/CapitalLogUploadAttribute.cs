/*
 * Lists the log files to upload from the CapitalLog folder beside the executable. It creates the
 * folder first, so GetFiles cannot fail on a missing directory.
 */
using Core.BaseBroker.Attributes;
using Core.GlobalData;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace CapitalBroker
{
    public class CapitalLogUploadAttribute : LogUploadAttribute
    {
        public override IEnumerable<string> LogFiles
        {
            get
            {
                string[] logFiles;
                string brokerlogPath;
                brokerlogPath = Path.Combine(Application.StartupPath, "CapitalLog");
                if (!Directory.Exists(brokerlogPath))
                {
                    Directory.CreateDirectory(brokerlogPath);
                }
                logFiles = Directory.GetFiles(brokerlogPath);

                // The base helper is given every file path and a window of 3, and it decides which
                // files are returned.
                return base.FindLastDaysFiles(logFiles, 3);
            }
        }
    }
}
