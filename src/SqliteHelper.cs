/*
 * Wraps one shared SQLite connection to a database file under the user's Documents folder, and
 * builds insert, update, query and control-filling helpers on it. Every database call gets its
 * connection through GetConnection, which opens it lazily and reopens it when it is not open, so
 * callers never open or close it themselves. Insert and the dictionary-based Update build
 * parameter placeholders from dictionary keys and then bind the values by those same keys through
 * BindParameters. Many failures are written to a log file by WriteLog and rethrown, while
 * QueryScalar returns an empty string instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
namespace App
{
    class SqliteHelper
    {
        /// <summary>
        /// Shared by every method and kept open between calls; it is reset to null when opening
        /// fails, so the next call builds a new connection object.
        /// </summary>
        public static SQLiteConnection Connection;
        public static bool TraceEnabled = false;
        /// <summary>
        /// Creates the connection on first use and reopens it whenever its state is anything other
        /// than Open. On failure it clears the field, logs the exception and rethrows it.
        /// </summary>
        public static SQLiteConnection GetConnection()
        {
            string dbPath = "cx.db";
            string dbDir = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + EmbeddedStrings.ReadEmbeddedString(15410);

            // The connection string is an embedded prefix, then the Documents path plus an
            // embedded subfolder, then an embedded separator and the file name.
            string strConn = EmbeddedStrings.ReadEmbeddedString(15775) + dbDir + EmbeddedStrings.ReadEmbeddedString(15800) + dbPath;
            try
            {
                if (Connection == null)
                {
                    Connection = new SQLiteConnection(strConn);
                    Connection.Open();
                }
                // Covers a connection that was created by an earlier call but has since been
                // closed.
                if (Connection.State != System.Data.ConnectionState.Open)
                    Connection.Open();
            }
            catch (Exception e)
            {
                Connection = null;
                WriteLog(e);
                throw e;
            }
            return Connection;
        }

        /// <summary>
        /// Appends one block per exception to a file whose name includes the current time,
        /// formatted with an embedded pattern. Calls whose times format to the same text share a
        /// file. Appending keeps earlier blocks, and the message, stack trace and source all get
        /// the same string substitution.
        /// </summary>
        private static void WriteLog(Exception e)
        {
            string path = AppSettings.LogDirectory + EmbeddedStrings.ReadEmbeddedString(8621);
            string basePath = path;
            string prefix = EmbeddedStrings.ReadEmbeddedString(9299);
            DateTime now = DateTime.Now;
            path = basePath + prefix + now.ToString(EmbeddedStrings.ReadEmbeddedString(5197)) + EmbeddedStrings.ReadEmbeddedString(8529);
            using (StreamWriter log = new StreamWriter(path, true))
            {
                log.WriteLine(EmbeddedStrings.ReadEmbeddedString(9314));
                log.WriteLine(DateTime.Now.ToString());
                log.WriteLine(EmbeddedStrings.ReadEmbeddedString(9421));
                log.WriteLine(EmbeddedStrings.ReadEmbeddedString(9500) + e.Message.Replace(EmbeddedStrings.ReadEmbeddedString(9517), EmbeddedStrings.ReadEmbeddedString(9530)));
                log.WriteLine(EmbeddedStrings.ReadEmbeddedString(9541) + e.StackTrace.Replace(EmbeddedStrings.ReadEmbeddedString(9517), EmbeddedStrings.ReadEmbeddedString(9530)));
                log.WriteLine(EmbeddedStrings.ReadEmbeddedString(9556) + e.Source.Replace(EmbeddedStrings.ReadEmbeddedString(9517), EmbeddedStrings.ReadEmbeddedString(9530)));
                log.WriteLine(EmbeddedStrings.ReadEmbeddedString(9421));
                log.WriteLine(EmbeddedStrings.ReadEmbeddedString(9579));
                log.Close();
            }
        }


        /// <summary>
        /// Builds "insert into T (a,b) values(&lt;prefix&gt;a,&lt;prefix&gt;b)" from the keys, then
        /// binds each value to the parameter named after its key. Example: keys Name and Age give
        /// the column list "Name,Age" once the trailing comma is trimmed. An empty dictionary
        /// yields empty lists "()".
        /// </summary>
        public static void Insert(string tableName, Dictionary<string,object> columnNamesAndValues)
        {
            try
            {
                string columnList = "";
                string paramList = "";
                foreach (var item in columnNamesAndValues)
                {
                    columnList += item.Key + ",";
                    paramList += EmbeddedStrings.ReadEmbeddedString(15982) + item.Key + ",";
                }
                // The loop leaves a comma after the last item, and Trim(',') strips it.
                columnList = columnList.Trim(',');
                paramList = paramList.Trim(',');
                
                string statement = "insert into "+tableName+" ("+columnList+") values(" +paramList+")";
                SQLiteCommand cmd = new SQLiteCommand(statement, GetConnection());
                BindParameters(cmd, columnNamesAndValues);
                // The command timeout is given in seconds, so this allows ten minutes.
                cmd.CommandTimeout = 600;
                int res = cmd.ExecuteNonQuery();
                
                cmd.Dispose();
            }

            catch (Exception e)
            {
                WriteLog(e);
                throw e;
            }
        }

        /// <summary>
        /// Returns an open reader on the shared connection. The caller must close it, as
        /// FillComboBox does in its finally block.
        /// </summary>
        public static SQLiteDataReader ExecuteReader(string statement)
        {
            SQLiteCommand cmd = new SQLiteCommand();
            cmd.Connection = GetConnection();
            cmd.CommandText = statement;


            SQLiteDataReader res;
            try
            {
                res = cmd.ExecuteReader();
            }
            catch (Exception e)
            {
                res = null;
                WriteLog(e);
                throw e;
            }
            return res;
        }

       
        /// <summary>
        /// Each key becomes "key&lt;separator&gt;key" in the set list, and the values are bound by
        /// key. The where text is inserted as given, with no parameters.
        /// </summary>
        public static void Update(string tableName,Dictionary<string,object> columnNamesAndValues,string selectClause)
        {
            try
            {
                string columnList = "";
                foreach (var item in columnNamesAndValues)
                {
                    columnList += item.Key + EmbeddedStrings.ReadEmbeddedString(16036) + item.Key + ",";
                }
                columnList = columnList.Trim(',');
                // Replace removes every occurrence of the embedded string from selectClause, not
                // only a leading one. The " where " keyword is always supplied here.
                string statement = "update " + tableName + " set " + columnList + " where " + selectClause.Replace(EmbeddedStrings.ReadEmbeddedString(16086), "");
                SQLiteCommand cmd = new SQLiteCommand(statement, GetConnection());
                BindParameters(cmd, columnNamesAndValues);
                cmd.CommandTimeout = 600;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception e)
            {
                WriteLog(e);
                throw e;
            }
            
        }

        /// <summary>
        /// Splits a "key=value" clause. It trims spaces and drops the first five characters when
        /// the lowercased clause starts with the embedded prefix. The text before the first '='
        /// becomes key and the rest replaces clause. The clause must contain '=' and something
        /// after it, or Substring throws. Example: "  x=5 " (not starting with the prefix) trims to
        /// "x=5", '=' is at 1, key is "x" and clause is "5".
        /// </summary>
        public static void ParseKeyValue(ref string clause, ref string key, ref string setClause)
        {
            clause = clause.Trim(' ');
            if (clause.ToLower().StartsWith(EmbeddedStrings.ReadEmbeddedString(16086), StringComparison.Ordinal))
                clause = clause.Substring(5, clause.Length - 5);
            int pos = clause.IndexOf('=');
            key = clause.Substring(0, pos).Trim();
            clause = clause.Substring(pos + 1, clause.Length - pos - 1);
            // When the value starts with the embedded quote string, both its first and last
            // characters are removed.
            if (clause.Substring(0, 1) == EmbeddedStrings.ReadEmbeddedString(1238))
                clause = clause.Substring(1, clause.Length - 2);
            // Builds the same "key<separator>key" form that the dictionary Update uses for each
            // column.
            setClause = key + EmbeddedStrings.ReadEmbeddedString(16036) + key;
        }

        /// <summary>
        /// Builds the statement entirely as text with no bound parameters, so values must already
        /// be written into setValues. Each occurrence of the embedded string becomes a comma in
        /// setValues and is removed from selectClause. Failures are rethrown without logging.
        /// </summary>
        public static void Update(string tableName, string setValues, string selectClause)
        {
            try
            {
                string statement = EmbeddedStrings.ReadEmbeddedString(16097) + tableName + " set "
                    + setValues.Replace(EmbeddedStrings.ReadEmbeddedString(8441), ",")
                    + EmbeddedStrings.ReadEmbeddedString(939)
                    + selectClause.Replace(EmbeddedStrings.ReadEmbeddedString(8441), "");
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.Connection = GetConnection();
                cmd.CommandText = statement;
                int res = cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private static void BindParameters(SQLiteCommand cmd, Dictionary<string,object> columnNamesAndValues, string name, object value)
        {
            if (columnNamesAndValues != null)
                if (columnNamesAndValues.Count > 0)
                {
                    foreach (var column in columnNamesAndValues)
                    {
                        var pr = new SQLiteParameter(column.Key, column.Value);
                        cmd.Parameters.Add(pr);
                    }
                }
            var parameter = new SQLiteParameter(name, value);
            cmd.Parameters.Add(parameter);
        }
        /// <summary>
        /// Adds one parameter per entry, named exactly by its key. A null dictionary throws at
        /// Count, since there is no null check here.
        /// </summary>
        private static void BindParameters(SQLiteCommand cmd, Dictionary<string,object> columnNamesAndValues)
        {
            if (columnNamesAndValues.Count > 0)
            {
                foreach (var column in columnNamesAndValues)
                {
                    var par = new SQLiteParameter(column.Key, column.Value);
                    cmd.Parameters.Add(par);
                }
            }
        }



        /// <summary>
        /// Runs the statement and discards the affected-row count. Exceptions are rethrown without
        /// being logged.
        /// </summary>
        public static void ExecuteNonQuery(string statement)
        {
            try
            {
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.Connection = GetConnection();
                cmd.CommandText = statement;
                int res = cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Each value is bound to the parameter named by its key, so it is never part of the
        /// statement's text.
        /// </summary>
        public static void ExecuteNonQuery(string statement, Dictionary<string, object> parameters)
        {
            // No try block here, so failures propagate without being logged.
            SQLiteCommand cmd = new SQLiteCommand(statement, GetConnection());
            BindParameters(cmd, parameters);
            cmd.ExecuteNonQuery();
            cmd.Dispose();
        }
        /// <summary>
        /// Behaves the same as the single-argument ExecuteNonQuery.
        /// </summary>
        public static void ExecuteStatement(string statement)
        {
            try
            {
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.Connection = GetConnection();
                cmd.CommandText = statement;
                int res = cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>
        /// Fills a new DataSet through an adapter and binds the first table's default view to the
        /// WinForms grid. The statement must produce a result set, or Tables[0] throws. The shared
        /// connection is left open afterwards.
        /// </summary>
        public static void FillGrid(string statement,DataGridView dgv)
        {
            
            SQLiteConnection c = GetConnection();
            using (SQLiteDataAdapter a = new SQLiteDataAdapter())
            {
                
                SQLiteCommand cmd = new SQLiteCommand();
                
                cmd.Connection=c;
                cmd.CommandText=statement;
                a.SelectCommand=cmd;
                DataSet s = new DataSet();
                int numRows = a.Fill(s);
                dgv.DataSource = s.Tables[0].DefaultView;


                cmd.Dispose();
                a.Dispose();

                
            }
            
        }


        /// <summary>
        /// WPF counterpart of the WinForms FillGrid; it binds the view through ItemsSource instead
        /// of DataSource.
        /// </summary>
        public static void FillGrid(string statement, System.Windows.Controls.DataGrid dgv)
        {

            SQLiteConnection c = GetConnection();
            using (SQLiteDataAdapter a = new SQLiteDataAdapter())
            {

                SQLiteCommand cmd = new SQLiteCommand();

                cmd.Connection = c;
                cmd.CommandText = statement;
                a.SelectCommand = cmd;
                DataSet s = new DataSet();
                int numRows = a.Fill(s);
                dgv.ItemsSource = s.Tables[0].DefaultView;


                cmd.Dispose();
                a.Dispose();


            }

        }


        /// <summary>
        /// Clears the items, optionally adds the all entry first and selects it, then adds one text
        /// item per row from colID. Concatenating with "" turns a null cell into an empty string.
        /// </summary>
        public static void FillComboBox(string statement,object targetControl,string colID,string colName,string all)
        {
            try
            {
                ComboBox cb = (ComboBox)targetControl;
                SQLiteDataReader res = ExecuteReader(statement);
                try
                {
                    cb.Items.Clear();
                    if ((all)!="")
                    {
                        int i=cb.Items.Add(all);
                        cb.SelectedIndex = 0;
                    }

                    while (res.Read())
                    {
                        cb.Items.Add((res[colID]) + "");
                    } 
                }
                finally
                {
                    // Runs even when adding items throws, so the reader never keeps the shared
                    // connection busy.
                    res.Close();
                    res.Dispose();
                }
            }
            catch (Exception e)
            {
                WriteLog(e);
                throw e;
            }
        }

        /// <summary>
        /// Same flow as FillComboBox, applied to any WPF Selector.
        /// </summary>
        public static void FillSelector(string statement, object targetControl, string colID, string colName, string all)
        {
            try
            {
                System.Windows.Controls.Primitives.Selector cb = (System.Windows.Controls.Primitives.Selector)targetControl;
                SQLiteDataReader res = ExecuteReader(statement);
                try
                {
                    cb.Items.Clear();
                    if ((all) != "")
                    {
                        int i = cb.Items.Add(all);
                        cb.SelectedIndex = 0;
                    }

                    while (res.Read())
                    {
                        cb.Items.Add((res[colID]) + "");
                    }
                }
                finally
                {
                    res.Close();
                    res.Dispose();
                }
            }
            catch (Exception e)
            {
                WriteLog(e);
                throw e;
            }
        }


        /// <summary>
        /// Returns the first column of the first row as text. It returns an empty string when there
        /// are no rows or on any exception, including failures that QueryDataSet has already
        /// logged.
        /// </summary>
        public static string QueryScalar(string tableName, string whereClause, string columnName)
        {
            string res;
            DataSet ds;
            try
            {
                // The embedded keyword is searched case-insensitively anywhere in the clause. Only
                // when it is missing is the embedded prefix added in front.
                if (whereClause.ToLower().IndexOf(EmbeddedStrings.ReadEmbeddedString(16086)) == -1)
                    whereClause = EmbeddedStrings.ReadEmbeddedString(16112) + whereClause;

                string stm =
                EmbeddedStrings.ReadEmbeddedString(16127) + columnName
                    + EmbeddedStrings.ReadEmbeddedString(16142) + tableName
                    + EmbeddedStrings.ReadEmbeddedString(939) + whereClause;
                ds = QueryDataSet(stm);
                if (ds.Tables[0].Rows.Count > 0)
                    res = (ds.Tables[0].Rows[0][0]) + "";
                else  
                    res = "";
                    
            }
            catch (Exception)
            {
                res = "";
            }
            return res;
        }


        /// <summary>
        /// Runs the statement, fills a new DataSet through the adapter and returns it. Failures are
        /// logged and rethrown.
        /// </summary>
        public static DataSet QueryDataSet(string statement)
        {
            DataSet res = new DataSet();
            try
            {
                SQLiteCommand cmd = new SQLiteCommand(statement, GetConnection());
                SQLiteDataAdapter a = new SQLiteDataAdapter();
                a.SelectCommand = cmd;
                cmd.ExecuteNonQuery();

                int numRows = a.Fill(res);
                cmd.Dispose();
                return res;
            }catch(Exception e)
            {
                WriteLog(e);
                throw e;
            }
            
        }

        /// <summary>
        /// Replaces every occurrence of the embedded string that ParseKeyValue checks for at the
        /// start of a value with another embedded string.
        /// </summary>
        public static string EscapeQuotes(string val)
        {
            val = val.Replace(EmbeddedStrings.ReadEmbeddedString(1238), EmbeddedStrings.ReadEmbeddedString(16155));
            return val;
        }
    }
}
