namespace Core.Setting.Properties
{
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Core.Setting.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        
        internal static global::System.Drawing.Bitmap AlarmSetting
        {
            get
            {
                object obj = ResourceManager.GetObject("AlarmSetting", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon CapitalLogo
        {
            get
            {
                object obj = ResourceManager.GetObject("CapitalLogo", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap CommonSettings
        {
            get
            {
                object obj = ResourceManager.GetObject("CommonSettings", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon ConcordsLogo
        {
            get
            {
                object obj = ResourceManager.GetObject("ConcordsLogo", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ConnParams
        {
            get
            {
                object obj = ResourceManager.GetObject("ConnParams", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Disconnect
        {
            get
            {
                object obj = ResourceManager.GetObject("Disconnect", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GvMonitorViewer
        {
            get
            {
                object obj = ResourceManager.GetObject("GvMonitorViewer", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon HNMCLogo
        {
            get
            {
                object obj = ResourceManager.GetObject("HNMCLogo", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap InventoryRollOver
        {
            get
            {
                object obj = ResourceManager.GetObject("InventoryRollOver", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon KGI_logo_F
        {
            get
            {
                object obj = ResourceManager.GetObject("KGI_logo_F", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon KGI_logo_S
        {
            get
            {
                object obj = ResourceManager.GetObject("KGI_logo_S", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon FenviviaFuture
        {
            get
            {
                object obj = ResourceManager.GetObject("FenviviaFuture", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon FenviviaStock
        {
            get
            {
                object obj = ResourceManager.GetObject("FenviviaStock", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LogViewer
        {
            get
            {
                object obj = ResourceManager.GetObject("LogViewer", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon MasterLinkLogo
        {
            get
            {
                object obj = ResourceManager.GetObject("MasterLinkLogo", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap OrderManager
        {
            get
            {
                object obj = ResourceManager.GetObject("OrderManager", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon PresidentICon
        {
            get
            {
                object obj = ResourceManager.GetObject("PresidentICon", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap StrategySettings
        {
            get
            {
                object obj = ResourceManager.GetObject("StrategySettings", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon TaishinLogo
        {
            get
            {
                object obj = ResourceManager.GetObject("TaishinLogo", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon YuantaICon
        {
            get
            {
                object obj = ResourceManager.GetObject("YuantaICon", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
    }
}
