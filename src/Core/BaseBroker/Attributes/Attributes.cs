/*
 * Holds class-level attributes that tell the host how to treat a broker plugin. They say which log
 * files to upload, whether an active connection's parameters stay editable, and which preset file
 * to load. BrokerTypeInfo reads DefaultBrokerConnectFileAttribute to fill its presets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Core.BaseBroker.Attributes
{
    /// <summary>
    /// 標在券商插件上，列出 Log 上傳時要一併送出的券商 Log 檔。
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public abstract class LogUploadAttribute : Attribute
    {
        public abstract IEnumerable<string> LogFiles { get; }

        /// <summary>留下最近 days 天內寫過的檔案。</summary>
        protected IEnumerable<string> FindLastDaysFiles(string[] files, int days)
        {
            // The cutoff uses local time: days = 3 keeps files written in the last 72 hours, and
            // days = 0 keeps only files written from now on.
            DateTime since = DateTime.Now.AddDays(-days);
            // ToArray reads the write times now rather than each time the result is enumerated.
            return files.Where(f => File.GetLastWriteTime(f) >= since).ToArray();
        }
    }

    /// <summary>
    /// 為 true 時，已啟用的連線仍可修改主機與其他參數。
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ReWriteParamEditAttribute : Attribute
    {
        public bool Open { get; private set; }

        public ReWriteParamEditAttribute(bool open)
        {
            Open = open;
        }
    }

    /// <summary>
    /// 券商插件的預設連線設定檔：程式資料夾下 BrokerConnect\FileName.txt（見 BrokerManager）。
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultBrokerConnectFileAttribute : Attribute
    {
        public string FileName { get; private set; }

        public DefaultBrokerConnectFileAttribute(string fileName)
        {
            FileName = fileName;
        }
    }
}
