/*
 * Wraps a Jet database opened through OLE DB. Open reads the list of user tables and loads only
 * their column and primary-key schema into DataSet. GetTable fills a table's rows the first time
 * it is asked for, so later lookups use cached rows. The "Supports" table maps each support table
 * name to a description, its mode labels and its unit rows. Mode labels come either from
 * Mode1..Mode3 columns or from a separate loads table named in a "Loads" column, and the mode
 * methods choose between these by whether that column exists and is non-empty. Open must succeed
 * before any member that uses DataSet or Connection.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Globalization;
using System.Runtime.InteropServices;
using DataLib.Properties;

namespace DataLib
{
	public class DP5Database
	{
		/// <summary>
		/// Runs Close, which touches the connection only when it is open.
		/// </summary>
		~DP5Database()
		{
			Close();
		}

		public DataSet DataSet { get; protected set; }

		public OleDbConnection Connection {get; protected set;}

		public DataTable GetTable(string tableName)
		{
			// Only tables loaded by Open are known here; any other name throws instead of
			// returning null.
			var dt = DataSet.Tables[tableName];
			if (dt == null)
				throw new ArgumentException(Resources.TableNotFound, tableName);
			// A table with no rows counts as not yet loaded and is filled here, so a table that is
			// empty in the database is queried again on every call.
			if (dt.Rows.Count == 0)
				Fill(dt);
			return dt;
		}

		public bool Close()
		{
			if (IsOpen)
				Connection.Close();
			// Returns true whether or not a connection was closed.
			return true;
		}

		public DataTable GetSupportDataTable(string strTableName)
		{
			// Reads eight named columns into a new table on each call; the result is not cached in
			// DataSet.
			const string selectMaker = @"SELECT [Label], [D], [Mater], [Temp], [Design], [Data Type], [Sup Type], [Note] FROM [{0}]";
			// Doubling "]" keeps the name inside the bracketed identifier, so "A]B" becomes
			// [A]]B].
			var query = String.Format(selectMaker, strTableName?.Replace("]", "]]"));
			var da = new OleDbDataAdapter(query, Connection);
			var tb = new DataTable(strTableName) { Locale = CultureInfo.InvariantCulture };
			da.Fill(tb);
			return tb;
		}

		public bool IsOpen
		{
			get { return Connection != null && Connection.State == ConnectionState.Open; }
		}

		private const string _selectAllFormat = @"SELECT * FROM [{0}]";

		public static string TableNameSupports
		{
			get { return "Supports"; }
		}

		public static string ColumnNameTableName
		{
			get { return "Table Name"; }
		}

		public DataTable TableSupports
		{
			get { return GetTable(TableNameSupports); }
		}

		private const string _columnNameLabel = "Label";
		private const string _columnNameDescription = "Description";
		private const string _columnNameLoads = "Loads";
		private const string _columnNameTemps = "Temperatures";
		private const string _columnNameMode = "Mode";

		private DataTable TableModes
		{
			get { return GetTable(_tableNameModes); }
		}

		private const string _tableNameModes = "Modes";

		private const string _columnNameLabelIn = "LabelIn";
		private const string _columnNameLabelOut = "LabelOut";
		private const string _columnNameFactorIn = "FactorIn";
		private const string _columnNameFactorOut = "FactorOut";

		private DataTable TableUnitsForce
		{
			get { return GetTable("Units Force"); }
		}

		private DataTable TableUnitsMoment
		{
			get { return GetTable("Units Moment"); }
		}

		public DataTable TableNomograms
		{
			get { return GetTable("Nomograms"); }
		}

		public bool Open(string strFilePath)
		{
			// The path is put in double quotes so that paths with spaces or semicolons stay one
			// value.
			const string providerFormat = @"Provider={0};Data Source=""{1}""";
			const string provider = "Microsoft.Jet.OLEDB.4.0";

			var strConnection = String.Format(providerFormat, provider, strFilePath);

			Connection = new OleDbConnection(strConnection);
			Connection.Open();

			// In the OLE DB Tables schema, column 2 is the table name and column 3 is its type.
			var schema = Connection.GetSchema(OleDbMetaDataCollectionNames.Tables);
            var selectCommand = new OleDbCommand { Connection = Connection };
			var da = new OleDbDataAdapter { SelectCommand = selectCommand };
			DataSet = new DataSet();
			foreach (DataRow row in schema.Rows)
			{
				var tableName = (string)row[2];
				var tableType = (string)row[3];

				// Skips views, system tables and any name containing "~TMP".
				if (tableType != "TABLE" || tableName.Contains("~TMP"))
                    continue;

				// One adapter is reused, and only its command text changes for each table.
				da.SelectCommand.CommandText = string.Format(_selectAllFormat, tableName);
				try
				{
					// Adds a table with the source's name, columns and primary key but no rows;
					// Find in later methods depends on that key.
					da.FillSchema(DataSet, SchemaType.Source, tableName);
				}
				catch (Exception)
				{
					// The connection is closed before rethrowing, and DataSet keeps the tables
					// loaded so far.
					Connection.Close();
				    throw;
				}
			}
			return true;
		}

		public int Fill(DataTable dataTable)
		{
			using (var da = new OleDbDataAdapter(String.Format(_selectAllFormat, dataTable.TableName), Connection))
			{
				// Returns the number of rows added.
				return da.Fill(dataTable);
			}
		}

		/// <summary>
		/// Writes column 1 of every row, then column 2 of every row, as one block of floats, so the
		/// buffer must hold twice the row count; with 5 rows, 5 floats go at byte 0 and 5 more at
		/// byte 20.
		/// </summary>
		public unsafe int GetNomogram(string nomogramName, float* pNomogram)
		{
			var dt = GetTable(nomogramName);
			if (dt == null)
				return 0;

			var count = dt.Rows.Count;
			if (count < 1)
				return 0;

			var pn = new IntPtr(pNomogram);

			Marshal.Copy(dt.AsEnumerable().Select(r => r.Field<float>(1)).ToArray(), 0, pn, count);
			// Advances by 4 bytes per float already written.
			pn += 4 * count;
			Marshal.Copy(dt.AsEnumerable().Select(r => r.Field<float>(2)).ToArray(), 0, pn, count);

			return count;
		}

		public bool Lookup(string tableName, string primaryKeyValue)
		{
			var dataTable = GetTable(tableName);
			// Find matches on the primary key that Open loaded.
			return dataTable?.Rows.Find(primaryKeyValue) != null;
		}

		public bool GetSupTableInfo(string tableName, SupTableInfo info, bool fullInfo)
		{
			var tblSupports = TableSupports;

			var drSupport = tblSupports.Rows.Find(tableName);
			if (drSupport == null)
			{
                info.ErrorMessage = string.Format(Resources.TableNotFoundInDatabase, tableName);
				return false;
			}
			info.Description = drSupport.Field<string>(_columnNameDescription);

            var colLoads = tblSupports.Columns[_columnNameLoads];
			// No Loads column, or an empty value in it, means the modes are stored in the
			// Mode1..Mode3 columns of the Supports row.
			if (colLoads == null || string.IsNullOrEmpty(drSupport.Field<string>(colLoads)))
			{
				info.ModeNames = new string[3];
				info.ModeDesc = new string[3];
                for (var i = 1; i < 4; i++)
                    info.ModeNames[i - 1] = drSupport.Field<string>(_columnNameMode + i);
                for (var i = 0; i < 3; i++)
                    info.ModeDesc[i] = TableModes.AsEnumerable().SingleOrDefault(r => r.Field<string>(_columnNameLabel) == info.ModeNames[i])?.Field<string>(_columnNameDescription);
			}
			else
			{
				info.TableNameLoads = drSupport.Field<string>(colLoads);
                // When the Loads column exists, a Temperatures column is read as well; DBNull
                // leaves TableNameTemps unchanged.
                if (drSupport[_columnNameTemps] != DBNull.Value)
					info.TableNameTemps = drSupport.Field<string>(_columnNameTemps);
				// Each row of the loads table is one mode, in row order, with its description
				// taken from "RUS_TEXT".
				var table = GetTable(info.TableNameLoads);
				info.ModeNames = new string[table.Rows.Count];
				info.ModeDesc = new string[table.Rows.Count];
				for (var i = 0; i < table.Rows.Count; i++)
                {
	                var drMode = table.Rows[i];
	                info.ModeNames[i] = drMode.Field<string>(_columnNameLabel);
	                info.ModeDesc[i] = drMode.Field<string>("RUS_TEXT");
                }
			}

			// Without fullInfo the unit fields of info are not set.
			if (!fullInfo)
                return true;

			var unitLabel = drSupport.Field<string>("Unit Force");
		    // The unit label is the primary key of the "Units Force" table, and the "Units Moment"
		    // table is read the same way below.
		    var row = TableUnitsForce.Rows.Find(unitLabel);
			info.UnitForceIn = row.Field<string>(_columnNameLabelIn);
			info.UnitForceOut = row.Field<string>(_columnNameLabelOut);
			info.FactorForceIn = row.Field<float>(_columnNameFactorIn);
			info.FactorForceOut = row.Field<float>(_columnNameFactorOut);

			unitLabel = drSupport.Field<string>("Unit Moment");
			row = TableUnitsMoment.Rows.Find(unitLabel);
			info.UnitMomentIn = row.Field<string>(_columnNameLabelIn);
			info.UnitMomentOut = row.Field<string>(_columnNameLabelOut);
			info.FactorMomentIn = row.Field<float>(_columnNameFactorIn);
			info.FactorMomentOut = row.Field<float>(_columnNameFactorOut);

			return true;
		}

		public bool GetSupport(string tableName, string label, SupportTableRecord rec)
		{
			var table = GetTable(tableName);
		    var row = table?.Rows.Find(label);
			if (row == null)
				return false;

			// Reads fixed column positions: 1-5 are the header fields, then three blocks of six
			// floats, then nomogram names at 24-26, then type and note.
			rec.D = row.Field<string>(1);
			rec.Material = row.Field<string>(2);
			rec.Temp = row.Field<string>(3);
			rec.Design = row.Field<string>(4);
			// The byte field is widened to the int property.
			rec.DataType = row.Field<byte>(5);

			for (var i = 0; i < 3; i++)
			{
				// For mode 1, j is 6, so its values come from columns 12-17 and its nomogram from
				// column 25.
				var j = i * 6;
				rec.Modes[i].Fa = row.Field<float>(j + 6);
				rec.Modes[i].Fh = row.Field<float>(j + 7);
				rec.Modes[i].Fn = row.Field<float>(j + 8);
				rec.Modes[i].Ma = row.Field<float>(j + 9);
				rec.Modes[i].Mh = row.Field<float>(j + 10);
				rec.Modes[i].Mn = row.Field<float>(j + 11);

				rec.Modes[i].Nomogram = row.Field<string>(i + 24);
			}

			rec.SupportType = row.Field<string>(27);
			rec.Note = row.Field<string>(28);
			return true;
		}

        public string[] GetSupportLabels(string tableName)
        {
            return GetColumnValues<string>(tableName, _columnNameLabel);
        }

        public string[] GetSupportTableNames()
        {
            return GetColumnValues<string>(TableNameSupports, ColumnNameTableName);
        }

        public T[] GetColumnValues<T>(string tableName, string columnName)
        {
            var dt = GetTable(tableName);
            // Values follow the table's row order.
            return dt.AsEnumerable().Select(r => r.Field<T>(columnName)).ToArray();
        }

        public bool GetSupportExtTableNames(string tableName, out string tableNameLoads, out string tableNameTemps)
        {
			tableNameLoads = null;
			tableNameTemps = null;

			if (TableSupports.Columns[_columnNameLoads] == null)
                return false;

			var drSupport = TableSupports.Rows.Find(tableName);
			// The "as string" cast turns DBNull into null.
			tableNameLoads = drSupport[_columnNameLoads] as string;
			tableNameTemps = drSupport[_columnNameTemps] as string;

			// True only when the row names a non-empty loads table.
			return !string.IsNullOrEmpty(tableNameLoads);
		}

		public int GetModeIndex(string tableName, string modeLabel)
		{
			var drSupport = TableSupports.Rows.Find(tableName);
			if (drSupport == null)
		        return -1;

			var col = TableSupports.Columns[_columnNameLoads];
		    if (col == null || string.IsNullOrEmpty(drSupport.Field<string>(col)))
		    {
                // Returns a 0-based index, so Mode2 gives 1; labels here match without regard to
                // case.
                for (var i = 1; i<4; ++i)
					if (String.Equals(drSupport.Field<string>(_columnNameMode + i), modeLabel, StringComparison.OrdinalIgnoreCase))
						return i - 1;
		        return -1;
		    }

			var dtMode = GetTable(drSupport.Field<string>(col));
			// In a loads table the label match is case-sensitive and gives the row's position;
			// more than one match throws.
			var drMode = dtMode.AsEnumerable().SingleOrDefault(r => r.Field<string>(_columnNameLabel) == modeLabel);
			return drMode == null ? -1 : dtMode.Rows.IndexOf(drMode);
		}

		public string[] GetModeLabels(string tableName)
		{
			var drSupport = TableSupports.Rows.Find(tableName);
		    if (drSupport == null)
		        return null;

			var col = TableSupports.Columns[_columnNameLoads];
			var tableNameLoads = col == null ? null : drSupport.Field<string>(col);

			// Gives either every Label of the loads table or the three Mode columns, in the same
			// order that GetModeIndex counts.
			return !String.IsNullOrEmpty(tableNameLoads) ? GetColumnValues<string>(tableNameLoads, _columnNameLabel) : new[] { drSupport.Field<string>(_columnNameMode + 1), drSupport.Field<string>(_columnNameMode + 2), drSupport.Field<string>(_columnNameMode + 3) };
		}
	}

    /// <summary>
    /// Filled by GetSupTableInfo; the unit and factor fields are set only when fullInfo is true.
    /// </summary>
    public class SupTableInfo
	{
		public string Description { get; set; }

		public string TableNameLoads { get; set; }

		public string TableNameTemps { get; set; }

		public string ErrorMessage { get; set; }

		public string[] ModeNames { get; set; }

		public string[] ModeDesc { get; set; }

		public string UnitForceIn { get; set; }

		public string UnitForceOut { get; set; }

		public string UnitMomentIn { get; set; }

		public string UnitMomentOut { get; set; }

		public float FactorForceIn { get; set; }

		public float FactorForceOut { get; set; }

		public float FactorMomentIn { get; set; }

		public float FactorMomentOut { get; set; }
	}

	/// <summary>
	/// The three force and three moment values of one mode, together with its nomogram name, as
	/// read by GetSupport.
	/// </summary>
	public class ModeData
    {
		public string Nomogram { get; set; }

		public float Fa { get; set; }

		public float Fh { get; set; }

        public float Fn { get; set; }

		public float Ma { get; set; }

		public float Mh { get; set; }

		public float Mn { get; set; }
	}

	public class SupportTableRecord
	{
		/// <summary>
		/// Always creates three ModeData entries, so GetSupport can fill Modes[0..2] by index.
		/// </summary>
		public SupportTableRecord()
        {
            Modes = new ModeData[3];
            for (var i = 0; i < 3; i++)
                Modes[i] = new ModeData();
		}

		public string D { get; set; }

		public string Material { get; set; }

		public string Temp { get; set; }

		public string Design { get; set; }

		public int DataType { get; set; }

		public string SupportType { get; set; }

		public string Note { get; set; }

		/// <summary>
		/// Readonly fixes only the array reference; its entries stay writable.
		/// </summary>
		public readonly ModeData[] Modes;
	}

		public static class Localizer
		{
			/// <summary>
			/// Определяет значения языка и культуры (LCID), которые влияют на 
            /// процесс загрузки строковых ресурсов
			/// </summary>
			public static int LCID
			{
				get { return System.Threading.Thread.CurrentThread.CurrentCulture.LCID; }
				set
				{
					// Keeps the chosen language but uses invariant number formatting, so the
					// decimal separator is always a dot.
					var culture = new CultureInfo(value) { NumberFormat = (NumberFormatInfo)NumberFormatInfo.InvariantInfo.Clone() };
					// Removing the group separator means 1234.5 formats without a thousands mark.
					culture.NumberFormat.NumberGroupSeparator = string.Empty;
					// Only the calling thread's cultures change; other threads keep their own.
					System.Threading.Thread.CurrentThread.CurrentCulture = culture;
					System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
					// Resource strings used later, such as the error messages in this file, then
					// load for this culture.
					Properties.Resources.Culture = culture;
				}
			}
		}
}
