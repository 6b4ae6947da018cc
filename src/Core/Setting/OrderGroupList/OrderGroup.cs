/*
 * FromString clears both setting lists and then handles each '|' piece. The options piece is
 * applied over the current option values, so keys it lacks keep their earlier or default values.
 * ToString writes the options first, then each Default and Setting piece, each ending in '|'. The
 * trailing empty piece this produces is read back as options with no pairs and ignored. A round
 * trip works only if OrderSetting.ToSerialize never produces '|'.
 */
using System.Collections.Generic;
using Core.Setting.OrderGroupList;

/// <summary>
/// 一個下單模組：預設與各商品的下單設定，以及逾時轉市價、委託無回應斷線的選項。
/// 文字形式不含 '[' ']'（清單以它們分隔模組）：
/// "UseDefault=..,AutoMarketSeconds=n,UseAutoMarket=..,AutoMarketOrderMode=n,NoResponseSeconds=n,UseNoResponse=..|Default:設定|Setting:設定|…"
/// </summary>
public class OrderGroup
{
    /// <summary>
    /// GroupName is not part of the text form written or read here.
    /// </summary>
    public string GroupName { get; set; }

    /// <summary> 套用預設設定 </summary>
    public bool UseDefault { get; set; }
    /// <summary> 預設設定 </summary>
    public List<OrderSetting> DefaultSetting { get; } = new List<OrderSetting>();
    /// <summary> 各商品（主圖代號）的設定 </summary>
    public List<OrderSetting> Settings { get; } = new List<OrderSetting>();

    public int AutoMarketSeconds { get; set; } = 3;
    public bool UseAutoMarket { get; set; } = true;
    public EAutoMarketOrderMode AutoMarketOrderMode { get; set; }
    public int NoResponseSeconds { get; set; } = 3;
    public bool UseNoResponse { get; set; } = true;

    public OrderGroup() { }

    public OrderGroup(string txt)
    {
        FromString(txt);
    }

    public void FromString(string txt)
    {
        DefaultSetting.Clear();
        Settings.Clear();
        foreach (string piece in txt.Split('|'))
        {
            // 種類寫在第一個 ':' 之前；選項那一段沒有 ':'。
            int colon = piece.IndexOf(':');
            // Splits only at the first colon, so "Setting:a:b" gives kind "Setting" and the
            // setting text "a:b". A piece with any other prefix goes to ReadOptions.
            string kind = colon < 0 ? "" : piece.Substring(0, colon);
            if (kind == "Default")
                DefaultSetting.Add(new OrderSetting(piece.Substring(colon + 1)));
            else if (kind == "Setting")
                Settings.Add(new OrderSetting(piece.Substring(colon + 1)));
            else
                ReadOptions(piece);
        }
    }

    private void ReadOptions(string txt)
    {
        foreach (string prm in txt.Split(','))
        {
            string[] vals = prm.Split('=');
            // Example: "A=B=C" splits into three parts and is skipped.
            if (vals.Length != 2)
                continue;

            int val;
            bool bval;
            switch (vals[0])
            {
                case "UseDefault":
                    // bool.TryParse ignores case, so it accepts the "True" and "False" that
                    // ToString writes.
                    if (bool.TryParse(vals[1], out bval)) UseDefault = bval;
                    break;
                case "AutoMarketSeconds":
                    if (int.TryParse(vals[1], out val)) AutoMarketSeconds = val;
                    break;
                case "UseAutoMarket":
                    if (bool.TryParse(vals[1], out bval)) UseAutoMarket = bval;
                    break;
                case "AutoMarketOrderMode":
                    if (int.TryParse(vals[1], out val)) AutoMarketOrderMode = (EAutoMarketOrderMode)val;
                    break;
                case "NoResponseSeconds":
                    if (int.TryParse(vals[1], out val)) NoResponseSeconds = val;
                    break;
                case "UseNoResponse":
                    if (bool.TryParse(vals[1], out bval)) UseNoResponse = bval;
                    break;
            }
        }
    }

    public override string ToString()
    {
        // The options part always comes first and ends in '|', even when both setting lists are
        // empty.
        string txt = $"UseDefault={UseDefault},AutoMarketSeconds={AutoMarketSeconds},UseAutoMarket={UseAutoMarket},AutoMarketOrderMode={(int)AutoMarketOrderMode},NoResponseSeconds={NoResponseSeconds},UseNoResponse={UseNoResponse}|";
        foreach (OrderSetting setting in DefaultSetting)
            txt += "Default:" + setting.ToSerialize() + "|";
        foreach (OrderSetting setting in Settings)
            txt += "Setting:" + setting.ToSerialize() + "|";
        return txt;
    }
}
