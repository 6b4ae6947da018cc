/*
 * Shared WinForms helpers for the month-switch and order setting forms. A grid cell gets a checked
 * account menu that writes the chosen account back into that cell. An input box and a yes/no box
 * call back only when the user confirms. Settings files are exported by serializing, encrypting
 * with an AESCrypter built from the file extension, and writing; they are imported by reading,
 * decrypting with the same construction, and rebuilding the settings. Both file loops let the user
 * retry after an error until they cancel.
 */
using FenviviaCryptography;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Core.Setting.Future.Forms
{
    /// <summary>
    /// 模組名稱與刪除的對話盒、模組的匯入匯出與帳號選單：SwitchMonthForm 與 OrderSettingForm 共用。
    /// </summary>
    public partial class SwitchMonthForm : Form
    {
        #region 帳號選單
        /// <summary>
        /// The menu is rebuilt on every call, with one item per account, and the item equal to the
        /// cell's current value is checked. Each click handler captures this cell, so an item
        /// always edits the cell it was built for.
        /// </summary>
        internal static void ShowAccountSelectMenu(ContextMenuStrip cellMenu, IList<string> accountList, DataGridView parent, int columnIdx, int rowIdx)
        {
            var cell = parent[columnIdx, rowIdx];

            // With no accounts the menu is not shown.
            if (accountList.Count > 0)
            {
                cellMenu.Items.Clear();
                foreach (var acct in accountList)
                {
                    var menu = new ToolStripMenuItem(acct);
                    if (acct.Equals(cell.Value))
                    {
                        menu.Checked = true;
                    }

                    menu.Click += (s, ex) =>
                    {
                        cell.Value = acct;

                        // Raising the dirty notification and then the clean one tells the grid's
                        // listeners about the edit and leaves the cell not marked dirty
                        // afterwards.
                        parent.NotifyCurrentCellDirty(true);
                        parent.NotifyCurrentCellDirty(false);
                    };
                    cellMenu.Items.Add(menu);
                }

                var openPos = GetMenuOpenLocation(parent, columnIdx, rowIdx);
                cellMenu.Show(openPos);
            }
        }

        /// <summary>
        /// The menu opens at the bottom-left corner of the cell's visible rectangle, so it drops
        /// just below the cell.
        /// </summary>
        internal static Point GetMenuOpenLocation(DataGridView parent, int columnIdx, int rowIdx)
        {
            var rec = parent.GetCellDisplayRectangle(columnIdx, rowIdx, false);
            // The menu opens at the bottom-left corner of the cell, converted to screen
            // coordinates.
            return parent.PointToScreen(new Point(rec.X, rec.Bottom));
        }
        #endregion

        #region LUI
        /// <summary> 輸入即將增加進去的換月模組名稱UI </summary>
        internal static void AddMode(Form owner, string title, Action<string> action)
        {
            var inputBox = new InputBox(title, "新增的模組名稱");
            // This matches the owner's TopMost setting, which both designers turn on. Without it
            // the input box could open behind the owner.
            inputBox.TopMost = owner.TopMost;

            // No handler is attached without an action, so OK then does nothing.
            if (action != null)
                inputBox.OnOK += (modName) =>
                {
                    action?.Invoke(modName); // 回掉，請執行Add動作
                };

            inputBox.ShowDialog();
        }

        /// <summary> 刪除對話盒 </summary>
        internal static void DeleteMode(string modName, Action action)
        {
            // Only a Yes answer with a non-null action runs the action; No, or closing the box,
            // does nothing.
            DialogResult result = MessageBox.Show("您確定要刪除 \"" + modName + "\" 嗎?", "刪除", MessageBoxButtons.YesNo);

            if (result == DialogResult.Yes && action != null)
            {
                action.Invoke();
            }
        }

        #region Import/Export function
        /// <summary> 匯入交易資料與模組 </summary>
        /// <returns> 是否已匯入 settings </returns>
        internal static bool ImportData(string title, ISettingItemSerializable settings, string subName)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.CheckFileExists = true;
            dialog.Title = string.Format("請選擇要匯入 [{0}] 的檔案", title);
            dialog.Filter = "換月模組設定檔 (*." + subName + ")|*." + subName;

            string err = null;
            bool imported = false;

            // Each pass first shows any error from the previous try. OK clears that error and
            // reopens the file dialog, and Cancel ends the loop. Cancelling the file dialog also
            // ends it, so the method returns false unless a file was read and parsed without an
            // exception.
            while (true)
            {
                if (!string.IsNullOrEmpty(err))
                {
                    var result = MessageBox.Show(err, string.Format("[{0}] 匯入失敗", title), MessageBoxButtons.OKCancel);

                    if (result != DialogResult.OK)
                        break;

                    err = null;
                }

                if (dialog.ShowDialog() != DialogResult.OK)
                    break;

                try
                {
                    Stream stream = dialog.OpenFile();
                    // The whole file is read into one buffer sized from the stream length.
                    int len = (int)stream.Length;
                    byte[] file = new byte[len];
                    stream.Read(file, 0, len);
                    stream.Dispose();

                    // The decrypter takes the same encoding and the same two subName arguments
                    // that ExportData uses, so import only reads files exported under the same
                    // extension.
                    byte[] bytes = new AESCrypter(Encoding.UTF8, subName, subName).Decrypt(file);

                    // 將byte陣列轉成string資料
                    string data = System.Text.Encoding.Default.GetString(bytes);

                    // 從本次的資料重構換月模組設定檔
                    settings.FromString(data);
                    // This is set only after FromString returns, so a file that fails to parse
                    // leaves imported false and loops back with its error message.
                    imported = true;
                }
                catch (CryptographicException)
                {
                    // A decryption failure is shown as a file not in the expected format rather
                    // than with the exception text.
                    err = string.Format("匯入檔開啟失敗:\n\n{0}\n\n{1}", dialog.FileName, "匯入的檔案不是換月轉倉正確格式");
                    continue;
                }
                catch (Exception ex)
                {
                    err = string.Format("匯入檔開啟失敗:\n\n{0}\n\n{1}", dialog.FileName, ex.Message);
                    continue;
                }

                // This point is reached only after a successful import, so the loop ends with
                // imported true.
                break;
            }

            dialog.Dispose();
            return imported;
        }

        /// <summary> 匯出交易資料與模組 </summary>
        internal static void ExportData(string title, ISettingItemSerializable settings, string subName)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = "請選擇要匯出 [" + title + "] 的檔案";
            dialog.OverwritePrompt = true;
            dialog.Filter = "換月模組設定檔 (*." + subName + ")|*." + subName;

            string err = null;

            // This uses the same retry loop as ImportData: a failure shows its message, OK reopens
            // the save dialog, and Cancel gives up. Nothing is returned, so the caller cannot tell
            // whether a file was written.
            while (true)
            {
                if (!string.IsNullOrEmpty(err))
                {
                    var result = MessageBox.Show(err, string.Format("[{0}] 匯出失敗", title), MessageBoxButtons.OKCancel);

                    if (result != DialogResult.OK)
                        break;

                    err = null;
                }

                if (dialog.ShowDialog() != DialogResult.OK)
                    break;

                try
                {
                    Stream stream = dialog.OpenFile();

                    string data = settings.ToSerialize();

                    // The text is turned into bytes with Encoding.Default, the same encoding
                    // ImportData uses when turning decrypted bytes back into text.
                    byte[] dataByte = Encoding.Default.GetBytes(data);

                    // 加密
                    byte[] encData = new AESCrypter(Encoding.UTF8, subName, subName).Encrypt(dataByte);

                    // 寫檔
                    stream.Write(encData, 0, encData.Length);
                    stream.Dispose();
                }
                catch (Exception ex)
                {
                    err = string.Format("匯出檔開啟失敗:\n\n{0}\n\n{1}", dialog.FileName, ex.Message);
                    continue;
                }

                break;
            }

            dialog.Dispose();
        }
        #endregion

        #endregion
    }
}
