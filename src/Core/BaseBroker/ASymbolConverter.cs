/*
 * Base class for symbol converters: it loads the XML file once at construction and passes it to
 * the subclass to build its tables. The two lookup methods return their input unchanged unless a
 * subclass overrides them.
 */
using System.Xml;

namespace Core.BaseBroker
{
    /// <summary>
    /// 商品代碼轉換表：建立時讀入 xmlPath 的 XML，交給子類別建表（檔案不存在或格式錯誤時丟出例外）。
    /// </summary>
    public abstract class ASymbolConverter
    {
        protected ASymbolConverter(string xmlPath)
        {
            XmlDocument doc = new XmlDocument();
            // XmlDocument.Load throws for a missing file or malformed XML, so a bad file makes the
            // converter fail to construct.
            doc.Load(xmlPath);
            // This virtual call runs inside the base constructor. The subclass's field
            // initializers have already run, but its constructor body has not, so its tables must
            // be built from this data.
            InitializeOrderSymbolConverter(doc);
        }

        protected abstract void InitializeOrderSymbolConverter(XmlDocument data);

        /// <summary>平台代碼轉券商代碼；沒有轉換時原樣回傳。</summary>
        public virtual string GetConvertedSymbolID_KWToBK(string original)
        {
            return original;
        }

        /// <summary>券商代碼轉平台代碼；沒有轉換時原樣回傳。</summary>
        public virtual string GetConvertedSymbolID_BKToKW(string original)
        {
            return original;
        }
    }
}
