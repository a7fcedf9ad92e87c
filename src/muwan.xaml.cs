/*
 * Lets the user filter the rows of a supplied DataTable by typed text and by two groups of toggle
 * borders, shows the matches in ItemList, and reports the chosen row's id through the selectitem
 * event. On load it reads a count through SqliteHelper, uses it to label the lower group of
 * borders with thresholds, and wires each child after the first in TopStack and BottomStack to one
 * click handler. A border counts as selected only while its Background is the shared enter brush,
 * and RefreshItems reads that to build a DataTable.Select filter. If Table is not set, searches
 * fail and the list is emptied.
 */
using System;
using System.Data;
using System.Text;
using System.Linq;
using System.Data.SQLite;
using System.Web;
using System.Windows;
using System.Diagnostics;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
namespace App
{
    public partial class ItemPicker : UserControl
    {
        /// <summary>
        /// Rows searched by RefreshItems. It is set through Table and never changed here.
        /// </summary>
        DataTable sourceTable;
        //选择项目的方式
        public event ItemSelectedHandler selectitem;
        /// <summary>
        /// id is the value taken from the row stored in a list item's Tag. isplay is true for a
        /// double-click or right-click and false for a plain selection change.
        /// </summary>
        public delegate void ItemSelectedHandler(int id, bool isplay);
        /// <summary>
        /// The one highlight brush. Selection checks compare Background to this instance by
        /// reference, so it must be created once and reused rather than rebuilt.
        /// </summary>
        private Brush enter;

        //创建构造方法
        public ItemPicker()
        { this.InitializeComponent(); }

        public DataTable Table
        { set { sourceTable = value; } get { return sourceTable; } }
        //创建事件-文本框输入时
        private void textBox1_TextChanged(object sender, TextChangedEventArgs e)
        { RefreshItems(); }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (AppSettings.UseDefaultEncoding == true)
            {
                this.Tag = BitmapFactory.GetText(EmbeddedStrings.ReadEmbeddedString(19540));
            }

            // Created on load, so selection checks in the handlers depend on Loaded having run.
            enter = new SolidColorBrush(SystemColors.HighlightColor);
            //查找数据
            string result = SqliteHelper.QueryScalar(EmbeddedStrings.ReadEmbeddedString(2680), EmbeddedStrings.ReadEmbeddedString(19559), EmbeddedStrings.ReadEmbeddedString(4111));
            // An empty scalar result counts as zero. Any other text goes through Convert.ToInt32,
            // which throws if the text is not numeric.
            int n = 0;
            
            if (result == "")
            {
                n = 0;
            }
            else
            {
                n = Convert.ToInt32(result);
            }
            // With ten rows or fewer, the three threshold borders are hidden and only
            // FooterBorderOne stays usable.
            if (n <= 10)
            {
                FooterBorderTwo.Visibility = Visibility.Collapsed;
                FooterBorderThree.Visibility = Visibility.Collapsed;
                FooterBorderFour.Visibility = Visibility.Collapsed;
            }
            else
            { 
                //计算步距
                int x = n / 3;
                ((TextBlock)FooterBorderFour.Child).Text = EmbeddedStrings.ReadEmbeddedString(19630) + x;
                // The Tags hold the numeric thresholds that RefreshItems puts into the filter. For
                // example, n = 31 gives x = 10, so FooterBorderFour gets Tag 10, and
                // FooterBorderThree and FooterBorderTwo both get Tag 20.
                FooterBorderFour.Tag = x;
                ((TextBlock)FooterBorderThree.Child).Text = x + EmbeddedStrings.ReadEmbeddedString(3312) + (x * 2);
                FooterBorderThree.Tag = x * 2;
                ((TextBlock)FooterBorderTwo.Child).Text = string.Format(BitmapFactory.GetText(EmbeddedStrings.ReadEmbeddedString(19635)), x * 2);
                FooterBorderTwo.Tag = x * 2;
            }
            // Index 0 of each stack is skipped. Every later child is cast to Border, set to
            // transparent, and given the shared click handler for both left press and right
            // release.
            int ik = 1;
            while (ik < TopStack.Children.Count)
            {
                Border m = TopStack.Children[ik] as Border;
                m.Background = Brushes.Transparent;
                m.MouseLeftButtonDown += b_MouseLeftButtonDown;
                m.MouseRightButtonUp += b_MouseLeftButtonDown;
                ik = ik + 1;
            }
            int ikn = 1;
            while (ikn < BottomStack.Children.Count)
            {
                Border m = BottomStack.Children[ikn] as Border;
                m.Background = Brushes.Transparent;
                m.MouseLeftButtonDown += b_MouseLeftButtonDown;
                m.MouseRightButtonUp += b_MouseLeftButtonDown;
                ikn = ikn + 1;
            }
            // Puts the search box in both logical and keyboard focus so typing can start at once.
            // The return values are not used.
            bool kock = SearchBox.Focus();
            IInputElement gocus = System.Windows.Input.Keyboard.Focus(SearchBox);
        }


        void b_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking a specific border while the group's first border (PrimaryBorder or
            // FooterBorderOne) is highlighted turns that first border off, so it does not stay lit
            // beside a specific choice.
            Border bor = sender as Border;
            //判断当前的变更值
            if (PrimaryBorder.Background == enter)
            {
                if (bor.Name == SecondaryBorder.Name || bor.Name == TertiaryBorder.Name || bor.Name == QuaternaryBorder.Name)
                {
                    PrimaryBorder.Background = null;
                }
            }
            if (FooterBorderOne.Background == enter)
            {
                if (bor.Name == FooterBorderTwo.Name || bor.Name == FooterBorderThree.Name || bor.Name == FooterBorderFour.Name)
                {
                    FooterBorderOne.Background = null;
                }
            }

            //进行切换
            if (bor.Background != enter)
            {
                // Other borders toggle, so clicking a highlighted one clears it.
                bor.Background = enter;
            }
            else
            { bor.Background = null; }

            //设置其它的空
            if (bor.Name == PrimaryBorder.Name)
            {
                // The first border of each group is exclusive. It clears its siblings and is
                // forced back on, so clicking it again does not turn it off.
                SecondaryBorder.Background = null;
                TertiaryBorder.Background = null;
                QuaternaryBorder.Background = null;
                bor.Background = enter;
            }
            if (bor.Name == FooterBorderOne.Name)
            {
                FooterBorderTwo.Background = null;
                FooterBorderThree.Background = null;
                FooterBorderFour.Background = null;
                bor.Background = enter;
            }
            // Each click reruns the search so the list matches the new selection.
            RefreshItems();
        }

        /// <summary>
        /// 搜索事件
        /// </summary>
        public void RefreshItems()
        {
            string keys = SearchBox.Text;
            // Only spaces are trimmed, so text of tabs alone still searches. Blank text empties
            // the list without querying.
            if (keys.Trim(' ') == "")
            {
                ItemList.Items.Clear();
                return;
            }
            try
            {
                string Kind = "";
                // PrimaryBorder overrides the others. Otherwise each highlighted sibling appends
                // its fragment, and the first two characters of the joined text are dropped. Text
                // of two characters or fewer is kept as it is.
                if (PrimaryBorder.Background == enter)
                {
                    Kind = EmbeddedStrings.ReadEmbeddedString(19654);
                }
                else
                {
                    if (SecondaryBorder.Background == enter)
                    { Kind = Kind + EmbeddedStrings.ReadEmbeddedString(19665); }
                    if (TertiaryBorder.Background == enter)
                    { Kind = Kind + EmbeddedStrings.ReadEmbeddedString(19694); }
                    if (QuaternaryBorder.Background == enter)
                    { Kind = Kind + EmbeddedStrings.ReadEmbeddedString(19753); }
                    if (Kind.Length > 2)
                    { Kind = Kind.Substring(2, Kind.Length - 2); }
                }
                string KindQ = "";
                // Same scheme for the footer group. FooterBorderThree builds a range from
                // FooterBorderFour's Tag up to its own Tag, for example 10 to 20 when x is 10.
                if (FooterBorderOne.Background == enter)
                {
                    KindQ = EmbeddedStrings.ReadEmbeddedString(19654);
                }
                else
                {
                    if (FooterBorderTwo.Background == enter)
                    { KindQ = KindQ + EmbeddedStrings.ReadEmbeddedString(19778) + FooterBorderTwo.Tag.ToString() + EmbeddedStrings.ReadEmbeddedString(939); }
                    if (FooterBorderThree.Background == enter)
                    { KindQ = KindQ + EmbeddedStrings.ReadEmbeddedString(19778) + FooterBorderFour.Tag.ToString() + EmbeddedStrings.ReadEmbeddedString(19809) + FooterBorderThree.Tag.ToString() + EmbeddedStrings.ReadEmbeddedString(939); }
                    if (FooterBorderFour.Background == enter)
                    { KindQ = KindQ + EmbeddedStrings.ReadEmbeddedString(19840) + FooterBorderFour.Tag.ToString() + EmbeddedStrings.ReadEmbeddedString(939); }
                    if (KindQ.Length > 2)
                    { KindQ = KindQ.Substring(2, KindQ.Length - 2); }
                }

                // Single quotes are doubled, which is how a quote is escaped inside a string
                // literal in DataTable.Select filter syntax.
                string wheres = EmbeddedStrings.ReadEmbeddedString(19867) + SearchBox.Text.Replace("'", "''") + EmbeddedStrings.ReadEmbeddedString(19898) + SearchBox.Text.Replace("'", "''") + EmbeddedStrings.ReadEmbeddedString(19941);
                // A group with nothing highlighted adds no condition. Both groups can add their
                // condition, joined by the same connector.
                if (Kind != "")
                {
                    wheres = wheres + EmbeddedStrings.ReadEmbeddedString(19948) + Kind + EmbeddedStrings.ReadEmbeddedString(19961);
                }
                if (KindQ != "")
                {
                    wheres = wheres + EmbeddedStrings.ReadEmbeddedString(19948) + KindQ + EmbeddedStrings.ReadEmbeddedString(19961);
                }

                // Any exception here, such as a malformed filter or a null table, is caught below
                // and leaves the list empty.
                DataRow[] arrDr3s = sourceTable.Select(wheres);
                ItemList.Items.Clear();
                for (int i = 0; i < arrDr3s.Length; i++)
                {
                    ListBoxItem li = new ListBoxItem();
                    string type = arrDr3s[i][EmbeddedStrings.ReadEmbeddedString(2405)].ToString();
                    // The type column is wrapped in its surrounding text only when it is
                    // non-empty, so rows without a type get no empty decoration.
                    if (type != "")
                    { type = EmbeddedStrings.ReadEmbeddedString(11173) + arrDr3s[i][EmbeddedStrings.ReadEmbeddedString(2405)].ToString() + EmbeddedStrings.ReadEmbeddedString(11170); }
                    ListBoxItem item1 = li;
                    item1.Content = arrDr3s[i][EmbeddedStrings.ReadEmbeddedString(2362)].ToString() + EmbeddedStrings.ReadEmbeddedString(3560) + arrDr3s[i][EmbeddedStrings.ReadEmbeddedString(2392)].ToString() + EmbeddedStrings.ReadEmbeddedString(19966) + type;
                    // The row's id value is stored in Tag, and both selection handlers pass it
                    // through Convert.ToInt32.
                    li.Tag = arrDr3s[i][EmbeddedStrings.ReadEmbeddedString(1271)];
                    li.MouseDoubleClick += l_MouseDoubleClick;
                    li.MouseRightButtonDown += l_MouseDoubleClick;
                    int d = ItemList.Items.Add(li);
                }
            }
            catch
            {
                ItemList.Items.Clear();
            }

        }

        void l_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ListBoxItem list = sender as ListBoxItem;
            selectitem(Convert.ToInt32(list.Tag), true);
        }

        private void listBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the list raises SelectionChanged with nothing selected, and this return
            // ignores that case.
            if (ItemList.SelectedItem == null) return;
            ListBoxItem list = ItemList.SelectedItem as ListBoxItem;
            selectitem(Convert.ToInt32(list.Tag), false);
        }
        /// <summary>
        /// 查找为识别项目打开项目
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            Encoding ECOD;
            // The encoding for URL-encoding the search text and the argument prefix both depend on
            // AppSettings.UseDefaultEncoding.
            if (AppSettings.UseDefaultEncoding == false)
            { ECOD = Encoding.GetEncoding(EmbeddedStrings.ReadEmbeddedString(19971)); }
            else
            { ECOD = Encoding.Default; }
            string files = HttpUtility.UrlEncode(SearchBox.Text, ECOD);
            string wins = EmbeddedStrings.ReadEmbeddedString(19982);
            if (AppSettings.UseDefaultEncoding == true)
            { wins = EmbeddedStrings.ReadEmbeddedString(20051); }
            // Disposing the Process object after Start releases only the local handle. The started
            // program keeps running and is not waited for.
            using (Process osoft = new System.Diagnostics.Process())
            {
                osoft.StartInfo.FileName = EmbeddedStrings.ReadEmbeddedString(3337);
                osoft.StartInfo.Arguments = wins + files;
                osoft.Start();
            }
        }
    }
}
