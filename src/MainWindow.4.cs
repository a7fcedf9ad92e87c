/*
 * Builds the window's entry list from a database query. LoadResults clears the panel and the
 * dataset, then for each result row adds an empty typed table to dataSet and a clickable
 * PlaylistView to EntryPanel, and finally appends one extra entry flagged as new. AppendStyledLine
 * builds each view, looks up its item count unless it is the new entry, and wires the mouse
 * handlers. entryCount is shared: LoadResults resets it, and each added view takes its current
 * value as Tag. Exceptions go to errorLog.Report rather than propagating.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Input;

namespace App
{
	public partial class MainWindow
	{
		/// <summary>
		/// Adds an empty table named tableName with eleven columns, five of them typed (long, int,
		/// bool) and the rest string, to dataSet; a name already present in dataSet makes
		/// Tables.Add throw.
		/// </summary>
		private void AddRecordRows(string tableName)
		{
			DataTable table = new DataTable();
			table.TableName = tableName;
			table.Columns.Add(new DataColumn(EmbeddedStrings.ReadEmbeddedString(2362)));
			table.Columns.Add(new DataColumn(EmbeddedStrings.ReadEmbeddedString(2381)));
			table.Columns.Add(new DataColumn(EmbeddedStrings.ReadEmbeddedString(2392)));
			table.Columns.Add(new DataColumn(EmbeddedStrings.ReadEmbeddedString(2405)));
			table.Columns.Add(new DataColumn(EmbeddedStrings.ReadEmbeddedString(2418), typeof(long)));
			table.Columns.Add(new DataColumn(EmbeddedStrings.ReadEmbeddedString(2427), typeof(int)));
			table.Columns.Add(new DataColumn(EmbeddedStrings.ReadEmbeddedString(2438), typeof(int)));
			table.Columns.Add(new DataColumn(EmbeddedStrings.ReadEmbeddedString(2457)));
			table.Columns.Add(new DataColumn(EmbeddedStrings.ReadEmbeddedString(2466)));
			table.Columns.Add(new DataColumn(EmbeddedStrings.ReadEmbeddedString(1271), typeof(int)));
			table.Columns.Add(new DataColumn(EmbeddedStrings.ReadEmbeddedString(2477), typeof(bool)));
			this.dataSet.Tables.Add(table);
		}

		private void LoadResults()
		{
			this.EntryPanel.Children.Clear();
			try
			{
				this.entryCount = 0;
				// Clearing first lets a reload add tables under the same names again.
				this.dataSet.Tables.Clear();
				string condition = "";
				// The extra condition is appended to the query only when NeedsUpdate returns
				// false.
				if (!this.errorLog.NeedsUpdate())
				{
					condition = EmbeddedStrings.ReadEmbeddedString(2488);
				}
				string sql = EmbeddedStrings.ReadEmbeddedString(2507) + condition;
				DataTable table = SqliteHelper.QueryDataSet(sql).Tables[0];
				foreach (DataRow row in table.Rows)
				{
					// The table name and the view name both use the same prefix plus the row's id,
					// which pairs each table with its view.
					this.AddRecordRows(EmbeddedStrings.ReadEmbeddedString(2128) + row[EmbeddedStrings.ReadEmbeddedString(1365)].ToString());
					this.AppendLine(row[EmbeddedStrings.ReadEmbeddedString(2588)].ToString(), row[EmbeddedStrings.ReadEmbeddedString(1365)].ToString());
				}
				// Added after the loop, so the new entry always comes last; an empty result leaves
				// only this entry.
				this.AddRecordRows(EmbeddedStrings.ReadEmbeddedString(2605));
				this.AppendStyledLine("", EmbeddedStrings.ReadEmbeddedString(2622), true);
				this.AppendLine(BitmapFactory.GetText(EmbeddedStrings.ReadEmbeddedString(2627)), EmbeddedStrings.ReadEmbeddedString(1276));
			}
			catch (Exception ex)
			{
				// An exception ends the loop early, but views already added stay in the panel.
				this.errorLog.Report(ex);
			}
		}

		private void AppendLine(string caption, string id)
		{
			this.AppendStyledLine(caption, id, false);
		}

		private void AppendStyledLine(string caption, string id, bool isNew)
		{
			try
			{
				PlaylistView view = new PlaylistView();
				view.Tag = this.entryCount;
				view.Height = 25.0;
				view.Background = this.brushBackground;
				view.Name = EmbeddedStrings.ReadEmbeddedString(2128) + id;
				view.FontSize = 14.0;
				view.mainTextBlock.Margin = new Thickness(8.0, 3.0, 24.0, 0.0);
				view.Margin = new Thickness(0.0, 5.0, 0.0, 0.0);
				view.Cursor = Cursors.Hand;
				view.Foreground = this.errorLog.GetBrush(EmbeddedStrings.ReadEmbeddedString(2646));
				view.IsCdDrive = isNew;
				view.ToolTip = caption;
				view.PlaylistName = caption;
				view.DisplayText = caption;
				if (isNew)
				{
					view.DisplayText = EmbeddedStrings.ReadEmbeddedString(2665);
				}
				else
				{
					// id must parse as an int; otherwise the catch below runs and no view is
					// added.
					view.PlaylistId = Convert.ToInt32(id);
					string count = SqliteHelper.QueryScalar(EmbeddedStrings.ReadEmbeddedString(2680), EmbeddedStrings.ReadEmbeddedString(2709) + id, EmbeddedStrings.ReadEmbeddedString(2736));
					if (!this.errorLog.NeedsUpdate())
					{
						if (Convert.ToInt32(count) > 10)
						{
							count = EmbeddedStrings.ReadEmbeddedString(2753);
						}
					}
					view.ItemCount = Convert.ToInt32(count);
					if (count != EmbeddedStrings.ReadEmbeddedString(1276))
					{
						view.DisplayText = string.Concat(view.DisplayText, EmbeddedStrings.ReadEmbeddedString(2758), count, EmbeddedStrings.ReadEmbeddedString(2761));
					}
				}
				view.MouseEnter += new MouseEventHandler(this.tb_MouseEnter);
				view.MouseLeave += new MouseEventHandler(this.tb_MouseLeave);
				view.MouseLeftButtonDown += new MouseButtonEventHandler(this.tb_MouseLeftButtonDown);
				this.EntryPanel.Children.Add(view);
				// The first view gets Tag 0, raising entryCount to 1, so only it is kept in
				// pageItems.
				this.entryCount++;
				if (this.entryCount == 1)
				{
					this.pageItems = view;
				}
			}
			catch (Exception ex)
			{
				this.errorLog.Report(ex);
			}
		}
	}
}
