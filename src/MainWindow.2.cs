/*
 * Saves and restores the main window's state through one settings row in a SQLite store, and
 * reloads page tables from the same store. RestoreWindowState reads the row and applies volume,
 * order, size and position values, may register file types, and makes sure a client id exists
 * before calling LoadPageFields. SaveWindowState writes the same column keys back, turns the
 * current display mode into an order string, and leaves out geometry while an animation runs.
 * LoadPages refills each table of dataSet except the last, using one query per table and numbering
 * rows through CopyPageRow. Exceptions in the first two methods are logged through errorLog and
 * not rethrown.
 */
namespace App {

    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {

        /// <summary>
        /// Only the first row of the first result table is used. An empty result throws at Rows[0]
        /// and goes to the catch, so no later step is applied.
        /// </summary>
        private void RestoreWindowState() {
            try {
                string query = EmbeddedStrings.ReadEmbeddedString(1587);
                System.Data.DataTable settingsTable = SqliteHelper.QueryDataSet(query).Tables[0];
                System.Data.DataRow settingsRow = settingsTable.Rows[0];
                dataStore.volumeSlider.Value = System.Convert.ToInt32(settingsRow[EmbeddedStrings.ReadEmbeddedString(1630)]);
                string orderValue = settingsRow[EmbeddedStrings.ReadEmbeddedString(1637)].ToString();
                // The order column passed here is the one SaveWindowState fills from displayMode.
                ApplyOrderFilter(orderValue);
                tableName = settingsRow[EmbeddedStrings.ReadEmbeddedString(1656)].ToString();
                pageTitle2 = settingsRow[EmbeddedStrings.ReadEmbeddedString(1681)].ToString();
                // The stored flag is inverted, so StartupOptionEnabled is true when the column is
                // false.
                AppSettings.StartupOptionEnabled = !System.Convert.ToBoolean(settingsRow[EmbeddedStrings.ReadEmbeddedString(1700)]);
                // When this column is true, each comma-separated entry of SupportedExtensions is
                // registered. The catch wraps the whole loop, so one failed registration stops the
                // remaining ones but not the rest of the restore.
                if (System.Convert.ToBoolean(settingsRow[EmbeddedStrings.ReadEmbeddedString(1725)])) {
                    try {
                        FileTypeRegistrar registrar = new FileTypeRegistrar();
                        string extensions = AppSettings.SupportedExtensions;
                        foreach (string item in extensions.Split(new char[] { ',' })) {
                            string extension = item.Replace(EmbeddedStrings.ReadEmbeddedString(1754), "");
                            // Register gets the cleaned extension, a path built from AppDirectory
                            // and ExecutableName, a name built from the extension, a per-extension
                            // path under AppDirectory, and AppName.
                            registrar.Register(extension, string.Concat(AppSettings.AppDirectory, EmbeddedStrings.ReadEmbeddedString(1087), AppSettings.ExecutableName), string.Concat(EmbeddedStrings.ReadEmbeddedString(1090), extension), string.Concat(AppSettings.AppDirectory, EmbeddedStrings.ReadEmbeddedString(1103), extension.Replace(EmbeddedStrings.ReadEmbeddedString(1118), ""), EmbeddedStrings.ReadEmbeddedString(1121)), AppSettings.AppName);
                        }
                    }
                    catch {
                    }
                }
                // These four columns hold width, height, left and top, in that order.
                // SaveWindowState writes Width, Height, Left and Top to the same keys.
                TrebleLevelLeft = System.Convert.ToDouble(settingsRow[EmbeddedStrings.ReadEmbeddedString(1757)]);
                TrebleLevelRight = System.Convert.ToDouble(settingsRow[EmbeddedStrings.ReadEmbeddedString(1780)]);
                BassLevelLeft = System.Convert.ToDouble(settingsRow[EmbeddedStrings.ReadEmbeddedString(1805)]);
                BassLevelRight = System.Convert.ToDouble(settingsRow[EmbeddedStrings.ReadEmbeddedString(1826)]);
                // Enforces a minimum size of 800 by 600. For example, a stored width of 500 is
                // restored as 800.
                if (TrebleLevelLeft < 800) {
                    TrebleLevelLeft = 800;
                }
                if (TrebleLevelRight < 600) {
                    TrebleLevelRight = 600;
                }
                // A value of -1 in both position columns means no saved position, so the window is
                // centred on the primary screen and scaled by DpiScale. For example, a width of
                // 1920, a window width of 800 and a DpiScale of 1 give a left of 560.
                if (BassLevelLeft == -1 && BassLevelRight == -1) {
                    BassLevelLeft = (AppSettings.DpiScale * (System.Windows.SystemParameters.PrimaryScreenWidth - TrebleLevelLeft) / 2);
                    BassLevelRight = (AppSettings.DpiScale * (System.Windows.SystemParameters.PrimaryScreenHeight - TrebleLevelRight) / 2);
                }
                double width = TrebleLevelLeft;
                System.Windows.Rect workArea = System.Windows.SystemParameters.WorkArea;
                // isEdgeSnapped is set only when both stored dimensions exactly equal the work
                // area's width and height.
                if ((width == workArea.Width)) {
                    double height = TrebleLevelRight;
                    System.Windows.Rect heightArea = System.Windows.SystemParameters.WorkArea;
                    if ((height == heightArea.Height)) {
                        isEdgeSnapped = true;
                    }
                }
                // Geometry is applied only after the clamping and centring above.
                this.Left = BassLevelLeft;
                this.Top = BassLevelRight;
                this.Width = TrebleLevelLeft;
                this.Height = TrebleLevelRight;
                AppSettings.ClientId = settingsRow[EmbeddedStrings.ReadEmbeddedString(1845)].ToString();
                // An empty client id, or one equal to the embedded value, is replaced. The new id
                // is the current time in an embedded format plus a random number from 0 to 998,
                // since Next excludes its upper bound. It is written straight back to the settings
                // row.
                if (((AppSettings.ClientId == "") || (AppSettings.ClientId == EmbeddedStrings.ReadEmbeddedString(1276)))) {
                    System.DateTime now = System.DateTime.Now;
                    AppSettings.ClientId = string.Concat(now.ToString(EmbeddedStrings.ReadEmbeddedString(1852)), (object)random.Next(0, 999));
                    SqliteHelper.Update(EmbeddedStrings.ReadEmbeddedString(1197), string.Concat(EmbeddedStrings.ReadEmbeddedString(1889), AppSettings.ClientId, EmbeddedStrings.ReadEmbeddedString(1238)), EmbeddedStrings.ReadEmbeddedString(1241));
                }
                lastValue = settingsRow[EmbeddedStrings.ReadEmbeddedString(1900)].ToString();
                isHidden = System.Convert.ToBoolean(settingsRow[EmbeddedStrings.ReadEmbeddedString(1919)]);
                pageName = settingsRow[EmbeddedStrings.ReadEmbeddedString(1938)].ToString();
                hasGroups = System.Convert.ToBoolean(settingsRow[EmbeddedStrings.ReadEmbeddedString(1949)]);
                hasGroups = false;
                cacheEnabled = System.Convert.ToBoolean(settingsRow[EmbeddedStrings.ReadEmbeddedString(2057)]);
                // LoadPageFields runs only if every earlier step succeeded.
                LoadPageFields();
            }
            catch (System.Exception ex) {
                errorLog.LogError(ex);
            }
        }

        private void SaveWindowState() {
            try {
                string orderValue = EmbeddedStrings.ReadEmbeddedString(1637);
                // Turns displayMode into the stored order string. Any other mode keeps the default
                // set just above.
                if ((displayMode == DisplayMode.Running)) {
                    orderValue = EmbeddedStrings.ReadEmbeddedString(1279);
                }
                if ((displayMode == DisplayMode.Stopped)) {
                    orderValue = EmbeddedStrings.ReadEmbeddedString(2078);
                }
                if ((displayMode == DisplayMode.Normal)) {
                    orderValue = EmbeddedStrings.ReadEmbeddedString(2087);
                }
                System.Collections.Generic.Dictionary<string, object> values = new System.Collections.Generic.Dictionary<string, object>();
                values.Add(EmbeddedStrings.ReadEmbeddedString(1630), dataStore.volumeSlider.Value);
                values.Add(EmbeddedStrings.ReadEmbeddedString(1637), orderValue);
                // tableName is saved only when its last three characters match an embedded suffix.
                // Otherwise it is left out of the update.
                if ((tableName.Substring(tableName.Length - 3, 3) == EmbeddedStrings.ReadEmbeddedString(2100))) {
                    values.Add(EmbeddedStrings.ReadEmbeddedString(1656), tableName);
                }
                // Booleans are stored as their string form, which Convert.ToBoolean parses again
                // on restore.
                values.Add(EmbeddedStrings.ReadEmbeddedString(1949), hasGroups.ToString());
                values.Add(EmbeddedStrings.ReadEmbeddedString(1900), lastValue);
                values.Add(EmbeddedStrings.ReadEmbeddedString(1919), isHidden.ToString());
                values.Add(EmbeddedStrings.ReadEmbeddedString(2057), cacheEnabled.ToString());
                // While isAnimating is true, the geometry columns are left out of the update.
                if ((isAnimating == false)) {
                    values.Add(EmbeddedStrings.ReadEmbeddedString(1757), this.Width);
                    values.Add(EmbeddedStrings.ReadEmbeddedString(1780), this.Height);
                    values.Add(EmbeddedStrings.ReadEmbeddedString(1805), this.Left);
                    values.Add(EmbeddedStrings.ReadEmbeddedString(1826), this.Top);
                }
                // All collected columns are written in one Update call on the settings row.
                SqliteHelper.Update(EmbeddedStrings.ReadEmbeddedString(1197), values, EmbeddedStrings.ReadEmbeddedString(1241));
            }
            catch (System.Exception ex) {
                errorLog.LogError(ex);
            }
        }

        private void LoadPages() {
            string filter = "";
            // When NeedsUpdate returns false, an embedded filter clause is appended to every page
            // query. Otherwise no filter is added.
            if ((errorLog.NeedsUpdate() == false)) {
                filter = EmbeddedStrings.ReadEmbeddedString(2107);
            }
            else {
                filter = "";
            }
            int tableIndex = 0;
            // The loop stops at Count - 1, so the last table is not reloaded. With four tables,
            // indexes 0 to 2 are refilled.
            while ((tableIndex < (dataSet.Tables.Count - 1))) {
                // The source name used in the query is the table name with an embedded substring
                // removed.
                string sourceName = dataSet.Tables[tableIndex].TableName.Replace(EmbeddedStrings.ReadEmbeddedString(2128), "");
                string query = string.Concat(EmbeddedStrings.ReadEmbeddedString(2141), sourceName, EmbeddedStrings.ReadEmbeddedString(2226), filter);
                System.Data.DataTable sourceTable = SqliteHelper.QueryDataSet(query).Tables[0];
                // Existing rows are cleared before copying, so the table ends up holding only the
                // query result.
                dataSet.Tables[tableIndex].Rows.Clear();
                int position = 0;
                int rowIndex = 0;
                while ((rowIndex < sourceTable.Rows.Count)) {
                    // position is 1-based and is incremented before each copy. CopyPageRow
                    // receives it together with the total, so for five rows it sees 1 of 5 through
                    // 5 of 5.
                    position++;
                    System.Data.DataRow sourceRow = sourceTable.Rows[rowIndex];
                    System.Data.DataRow targetRow = dataSet.Tables[tableIndex].NewRow();
                    CopyPageRow(sourceRow, targetRow, position, sourceTable.Rows.Count);
                    dataSet.Tables[tableIndex].Rows.Add(targetRow);
                    rowIndex++;
                }
                tableIndex++;
            }
        }
    }
}
