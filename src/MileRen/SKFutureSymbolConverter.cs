/*
 * Keeps a two-way map between exchange codes and capital codes for domestic futures, filled from
 * stock lists that the quote library pushes back. A single shared instance subscribes to the
 * library's stock-list and connection events. CommodityRequest asks for markets 2 and 3.
 * OnNotifyStockList parses each pushed batch with ParseSymbolData and merges it through
 * UpdateSymbolDictionary. The end markers from both markets then move the state to success, after
 * which GetCapitalCode and GetExchangeCode translate in either direction, returning the input when
 * no mapping exists.
 */
using System;
using CydaTo;
using System.Collections.Generic;

namespace MileRen
{
    public class SKFutureSymbolConverter : SKSymbolConverterBase
    {
        /// <summary>
        /// Created lazily with double-checked locking, so the constructor and its event
        /// subscriptions run once per process.
        /// </summary>
        private static SKFutureSymbolConverter _instance;
        /// <summary>
        /// Set when the end marker for market 2 arrives; cleared at the start of each
        /// CommodityRequest.
        /// </summary>
        private bool stk2success = false;
        /// <summary>
        /// Same as stk2success, for market 3.
        /// </summary>
        private bool stk3success = false;

        public static SKFutureSymbolConverter Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_instanceLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new SKFutureSymbolConverter();
                        }
                    }
                }

                return _instance;
            }
        }

        private static object _instanceLock = new object();
        /// <summary>
        /// Serializes stock-list callbacks, so parsing, dictionary merges and the end-marker flags
        /// are handled one batch at a time.
        /// </summary>
        private object _responseLocker;

        /// <summary>
        /// Looked up from SKCom on every access rather than held in a field.
        /// </summary>
        private TeldeZoClass _quoteLib { get { return SKCom.GetInstance().QuoteLib; } }

        /// <summary>
        /// The dictionaries are created before the handlers are attached, so a callback that
        /// arrives right after subscribing finds them ready.
        /// </summary>
        private SKFutureSymbolConverter() : base("SKFutureSymbolConverter")
        {
            _responseLocker = new object();
            _exchToCapitalDic = new Dictionary<string, string>();
            _capitalToExchDic = new Dictionary<string, string>();
            _quoteLib.OnNotifyStockList += OnNotifyStockList;
            _quoteLib.OnConnection += OnConnection;
        }

        protected override int ReqConnect()
        {
            OnMsg?.Invoke("[" + _converterName + "]開始連線...");

            // When already connected, the state is set at once, but the monitor request is still
            // sent and its return code passed back.
            if (_quoteLib.TeldeZo_IsConnected() == 1)
            {
                OnMsg?.Invoke("[" + _converterName + "]TeldeZo_IsConnected==1:連線成功");
                this.ConnectStatus = EState.Connected;
            }


            return _quoteLib.TeldeZo_EnterMonitorLONG();
        }

        protected override bool CheckIsConnected()
        {
            return _quoteLib.TeldeZo_IsConnected() == 1;
        }

        /// <summary>
        /// Both lists are requested every time. Success is not reported here but later, once
        /// OnNotifyStockList has seen both end markers.
        /// </summary>
        protected override int CommodityRequest()
        {
            try
            {
                stk2success = false;
                stk3success = false;

                OnMsg?.Invoke("[" + _converterName + "]開始執行商品資料請求...");
                int rtn_2 = -1;
                int rtn_3 = -1;

                ConnectStatus = EState.CommodityFinding;

                rtn_2 = _quoteLib.TeldeZo_RequestStockList(2);
                rtn_3 = _quoteLib.TeldeZo_RequestStockList(3);

                // Code 1095 from either request takes priority over other failures: the state
                // drops to Disconnected and 1095 is returned, so the caller can tell it apart from
                // the generic -1. Any other nonzero code leaves the state Connected.
                if (rtn_2 == 1095 || rtn_3 == 1095)
                {
                    OnMsg?.Invoke("[" + _converterName + "]國內期貨商品資料請求失敗:rtn=1095，需要重新連線");
                    this.ConnectStatus = EState.Disconnected;
                    return 1095;
                }
                else if (rtn_2 != 0 || rtn_3 != 0)
                {
                    OnMsg?.Invoke(
                        $"[{_converterName}]國內期貨商品資料請求失敗 rtn_2={rtn_2},rtn_3={rtn_3}");
                    this.ConnectStatus = EState.Connected;
                    return -1;
                }
                else
                {
                    OnMsg?.Invoke("[" + _converterName + "]請求成功送出，等待回應");
                    return 0;
                }
            }
            catch (Exception ex)
            {
                OnPopupNotify?.Invoke("[" + _converterName + "]ExecuteStockListRequest錯誤:" + ex.Message);
                this.ConnectStatus = EState.Connected;
                return -1;
            }
        }

        /// <summary>
        /// Records are split on ';' and fields on ','. A record needs at least four fields and maps
        /// field 3 to field 0. Example: "ABCPM,x,y,K1" is skipped for its PM suffix, while
        /// "ABC,x,y,K1" adds K1 -&gt; ABC. Within one batch the first record for a key wins. A
        /// parse error is logged and whatever was gathered so far is returned.
        /// </summary>
        protected Dictionary<string, string> ParseSymbolData(string data)
        {
            Dictionary<string, string> symbols = new Dictionary<string, string>();

            if (string.IsNullOrEmpty(data))
                return symbols;

            try
            {
                string[] lines = data.Split(';');

                foreach (string line in lines)
                {
                    OnCommodityInfo?.Invoke("[" + _converterName + "]解析商品資料行: " + line);
                    string[] parts = line.Split(',');

                    if (parts.Length > 3)
                    {
                        // Keeps Substring from throwing when field 0 has a single character.
                        if (parts[0].Length >= 2)
                        {
                            string suffix = parts[0].Substring(parts[0].Length - 2, 2);
                            if (suffix == "PM" || suffix == "AM")
                            {
                                continue;
                            }
                        }

                        if (symbols.ContainsKey(parts[3]))
                        {
                            OnMsg?.Invoke("[" + _converterName + "]發現了重複的商品資料，群益資料格式有問題，只能忽略此筆資料!!");
                        }
                        else { symbols[parts[3]] = parts[0]; }
                    }
                }
            }
            catch (Exception ex)
            {
                OnMsg?.Invoke("[" + _converterName + "]ParseSymbolData錯誤:" + ex.Message + ",data=" + data);
            }

            return symbols;
        }

        private void OnNotifyStockList(short sMarketNo, string bstrStockData)
        {
            lock (_responseLocker)
            {
                try
                {
                    // A batch starting with "##" carries no records; it only marks that one
                    // market's list is complete.
                    if (bstrStockData != null && bstrStockData.StartsWith("##"))
                    {
                        OnMsg?.Invoke(
                            $"[{_converterName}]OnNotifyStockList:查詢結束標記收到（市場={sMarketNo}）");

                        if (sMarketNo == 2) stk2success = true;
                        if (sMarketNo == 3) stk3success = true;

                        // 遇到結束旗標，就改狀態
                        if (stk2success && stk3success && this.ConnectStatus == EState.CommodityFinding)
                        {
                            SetCommoditySuccess();
                        }

                        return;
                    }

                    Dictionary<string, string> symbols = ParseSymbolData(bstrStockData);

                    if (symbols.Count > 0)
                    {
                        UpdateSymbolDictionary(symbols);
                        OnMsg?.Invoke(
                            $"[{_converterName}]OnNotifyStockList:已更新 {symbols.Count} 筆商品資料（市場={sMarketNo}）");
                    }
                }
                catch (Exception ex)
                {
                    OnPopupNotify?.Invoke("[" + _converterName + "]OnNotifyStockList:Error:" + ex.Message + "|" + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Only kinds 3003 and 3002 with code 0 change the state; every other event is just logged.
        /// </summary>
        private void OnConnection(int nKind, int nCode)
        {
            OnMsg?.Invoke("[" + _converterName + $"]OnConnection:nKind={nKind},nCode={nCode}");
            switch (nKind)
            {
                case 3003:
                    if (nCode == 0)
                    {
                        OnMsg?.Invoke("[" + _converterName + $"]OnConnection:連線成功");
                        this.ConnectStatus = EState.Connected;
                    }
                    break;

                case 3002:
                    if (nCode == 0)
                    {
                        OnMsg?.Invoke("[" + _converterName + $"]OnConnection:收到斷線");
                        this.ConnectStatus = EState.Disconnected;
                    }
                    break;
            }
        }

        /// <summary>
        /// Null, empty or unmapped input comes back unchanged, so callers always get a code they
        /// can use.
        /// </summary>
        public string GetCapitalCode(string exchangeCode)
        {
            if (string.IsNullOrEmpty(exchangeCode))
                return exchangeCode;

            lock (_exchToCapitalDic)
            {
                if (_exchToCapitalDic.TryGetValue(exchangeCode, out string capitalCode))
                {
                    return capitalCode;
                }
            }

            return exchangeCode;
        }

        public string GetExchangeCode(string capitalCode)
        {
            if (string.IsNullOrEmpty(capitalCode))
                return capitalCode;

            lock (_capitalToExchDic)
            {
                if (_capitalToExchDic.TryGetValue(capitalCode, out string exchangeCode))
                {
                    return exchangeCode;
                }
            }

            return capitalCode;
        }

        /// <summary>
        /// Entries overwrite existing ones, so a later batch replaces an earlier mapping for the
        /// same key. The reverse map is keyed by value: when two exchange codes share one capital
        /// code, GetExchangeCode returns the last one written.
        /// </summary>
        protected void UpdateSymbolDictionary(Dictionary<string, string> newData)
        {
            lock (_exchToCapitalDic)
            {
                foreach (var item in newData)
                {
                    _exchToCapitalDic[item.Key] = item.Value;
                }
            }

            lock (_capitalToExchDic)
            {
                foreach (var item in newData)
                {
                    _capitalToExchDic[item.Value] = item.Key; // Reverse mapping
                }
            }
        }

        /// <summary>
        /// Each dictionary serves as its own lock, shared by the lookups and by
        /// UpdateSymbolDictionary.
        /// </summary>
        protected Dictionary<string, string> _exchToCapitalDic;
        protected Dictionary<string, string> _capitalToExchDic;
    }
}
