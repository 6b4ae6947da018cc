/*
 * Loads the overseas futures commodity list through the order library and collects each pushed
 * record into a static, shared table. A single lazy instance subscribes to SKCom's overseas-future
 * event. ReqConnect loads the commodity data, and CommodityRequest sets the finding state and asks
 * for the list. OnOverseaFuture then stores every record under a key built from two of its fields.
 */
using System;
using System.Collections.Generic;
using CydaTo;

namespace MileRen
{
    public class SKOverseaFutureSymbolConverter : SKSymbolConverterBase
    {
        private static SKOverseaFutureSymbolConverter _instance;
        private static object _instanceLock = new object();
        private object _responseLocker;
        /// <summary>
        /// Key is field 2 plus the last four characters of field 4, and the value is the whole raw
        /// record. A later record with the same key replaces the earlier one. Written only inside
        /// the callback's lock.
        /// </summary>
        public static Dictionary<string, string> _OVERSEA_PRODUCTS = new Dictionary<string, string>();

        public static SKOverseaFutureSymbolConverter Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_instanceLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new SKOverseaFutureSymbolConverter();
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Fetched from SKCom on every access.
        /// </summary>
        private SKOrderLib _orderLib { get { return SKCom.GetInstance().OrderLib; } }

        private SKOverseaFutureSymbolConverter() : base("SKOverseaFutureSymbolConverter")
        {
            _responseLocker = new object();
            SKCom.GetInstance().SKCom_OnOverseaFuture += OnOverseaFuture;
        }

        /// <summary>
        /// Only a zero return marks the state Connected; the return code is passed back either way.
        /// </summary>
        protected override int ReqConnect()
        {
            OnMsg?.Invoke("[" + _converterName + $"]SKOrderLib_LoadOSCommodity...");
            int rtn = _orderLib.SKOrderLib_LoadOSCommodity();
            if (rtn == 0)
            {
                OnMsg?.Invoke("[" + _converterName + $"]SKOrderLib_LoadOSCommodity成功");
                this.ConnectStatus = EState.Connected;
            }
            return rtn;
        }

        protected override int CommodityRequest()
        {
            try
            {
                int rtn = -1;

                OnMsg?.Invoke("[" + _converterName + "]開始執行商品資料請求...");

                ConnectStatus = EState.CommodityFinding;

                // The outcome is decided by the GetOverseaFutures return code alone.
                _orderLib.SKOrderLib_LoadOSCommodity();
                rtn = _orderLib.GetOverseaFutures();
                // Code 1095 sets Disconnected and is returned as is. Any other nonzero code keeps
                // the state Connected and returns -1, as the domestic converter does.
                if (rtn == 1095)
                {
                    OnMsg?.Invoke("[" + _converterName + "]國外期貨商品資料請求失敗:rtn=1095，需要重新連線");
                    this.ConnectStatus = EState.Disconnected;
                    return 1095;
                }
                else if (rtn != 0)
                {
                    OnMsg?.Invoke($"[{_converterName}]國外期貨商品資料請求失敗 rtn={rtn}");
                    this.ConnectStatus = EState.Connected;
                    return -1;
                }
                else
                {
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
        /// Runs once per pushed record. The success state is set before parsing, so it is reached
        /// even when this record fails to parse.
        /// </summary>
        private void OnOverseaFuture(string bstrData)
        {
            lock (_responseLocker)
            {
                try
                {
                    SetCommoditySuccess();

                    OnCommodityInfo?.Invoke("接收外期商品資料: bstrData=" + bstrData);

                    // Example: fields[2] = "AB" and fields[4] = "XY1234" give the key "AB1234". A
                    // record with fewer than five fields, or a field 4 shorter than four
                    // characters, throws and is only logged.
                    string[] fields = bstrData.Split(';');

                    // 塞入_OVERSEA_PRODUCTS集合裡  
                    string key = fields[2] + fields[4].Substring(fields[4].Length - 4);


                    // Indexer assignment, so a repeated key overwrites the old record instead of
                    // throwing.
                    _OVERSEA_PRODUCTS[key] = bstrData;
                }
                catch (Exception ex)
                {
                    OnMsg?.Invoke("[" + _converterName + "]OnNotifyStockList:Error:" + ex.Message + "|" + ex.StackTrace);
                }
            }
        }
    }
}
