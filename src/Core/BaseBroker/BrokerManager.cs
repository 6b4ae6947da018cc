/*
 * Finds the broker plugins once, through reflection on the assembly that defines BaseBroker, and
 * creates them by class name. BrokerTypeInfo gives each plugin a display name from [Description]
 * and loads its connection presets from the file named in its DefaultBrokerConnectFileAttribute.
 * BrokerConnectPreset reads that text file into name, host and parameter fields.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Core.BaseBroker.Attributes;

namespace Core.BaseBroker
{
    /// <summary>
    /// 找出程式組件內所有可建立的券商插件（非抽象的 BaseBroker 子類別），並依類別名稱建立。
    /// </summary>
    public class BrokerManager
    {
        /// <summary>
        /// Lazy builds the manager once, on first use of Manager, and with the default mode it is
        /// built only once even when several threads ask at the same time.
        /// </summary>
        private static readonly Lazy<BrokerManager> _MANAGER = new Lazy<BrokerManager>(() => new BrokerManager());

        public static BrokerManager Manager
        {
            get { return _MANAGER.Value; }
        }

        public BrokerTypeInfo[] BrokerTypeInfos { get; private set; }

        private BrokerManager()
        {
            BrokerTypeInfos = typeof(BaseBroker).Assembly.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(BaseBroker)) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .Select(t => new BrokerTypeInfo(t))
                .ToArray();
        }

        /// <summary>以類別名稱（Type.Name，設定檔存的值）建立券商；找不到時回傳 null。</summary>
        public BaseBroker CreateBrokerInstance(string brokerClassName)
        {
            // Matches on the short type name, so if two plugins share a name in different
            // namespaces the first one found is created.
            BrokerTypeInfo info = BrokerTypeInfos.FirstOrDefault(i => i.Type.Name == brokerClassName);
            return info == null ? null : (BaseBroker)Activator.CreateInstance(info.Type);
        }
    }

    /// <summary>
    /// 券商插件的名稱（[Description]，沒有時為類別名稱）、型別與預設連線設定。
    /// </summary>
    public class BrokerTypeInfo
    {
        public string Name { get; private set; }
        public Type Type { get; private set; }
        public BrokerConnectPreset[] Params { get; private set; }

        public BrokerTypeInfo(Type type)
        {
            Type = type;
            DescriptionAttribute desc = type.GetCustomAttribute<DescriptionAttribute>();
            Name = desc != null ? desc.Description : type.Name;
            DefaultBrokerConnectFileAttribute file = type.GetCustomAttribute<DefaultBrokerConnectFileAttribute>();
            // Presets are read from disk when the manager is first built, so later edits to the
            // file are not seen.
            Params = file == null ? new BrokerConnectPreset[0] : BrokerConnectPreset.Load(file.FileName);
        }
    }

    /// <summary>
    /// 一組預設連線設定。檔案在程式資料夾下 BrokerConnect\檔名.txt，UTF-8，
    /// 一行一組「名稱,主機,參數1,參數2」；空行與 # 開頭的行略過，缺少的欄位為空字串。
    /// </summary>
    public class BrokerConnectPreset
    {
        public string Name { get; private set; }
        public string Domain { get; private set; }
        public string Param1 { get; private set; }
        public string Param2 { get; private set; }

        /// <summary>檔案不存在時沒有預設設定。</summary>
        public static BrokerConnectPreset[] Load(string fileName)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BrokerConnect", fileName + ".txt");
            if (!File.Exists(path))
                return new BrokerConnectPreset[0];
            return File.ReadAllLines(path)
                .Where(l => l.Trim().Length > 0 && !l.StartsWith("#"))
                .Select(l => l.Split(',').Select(f => f.Trim()).Concat(Enumerable.Repeat("", 4)).ToArray())
                .Select(f => new BrokerConnectPreset { Name = f[0], Domain = f[1], Param1 = f[2], Param2 = f[3] })
                .ToArray();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
