/*
 * Lists CapitalSpeedy*.log files in one fixed folder, without subfolders, and passes them with 3
 * to the base FindLastDaysFiles helper.
 */
using Core.BaseBroker.Attributes;
using System.Collections.Generic;
using System.IO;

namespace CapitalSpeedyBroker {
    public class CapitalSpeedyLogUploadAttribute : LogUploadAttribute {
        public override IEnumerable<string> LogFiles {
            get {
                // Directory.GetFiles throws DirectoryNotFoundException if this folder does not
                // exist.
                var files = Directory.GetFiles(@"C:\MC12Logs\CapitalSpeedy", "CapitalSpeedy*.log", SearchOption.TopDirectoryOnly);
                return base.FindLastDaysFiles(files, 3);
            }
        }
    }
}
