// Stand-in for the SQLite plug-in's SqliteDatabase/DataTable/DataRow: an in-memory database (Microsoft.Data.Sqlite) filled from Resources/<name>.sql.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;

public class SqliteDatabase
{
	SqliteConnection connection;

	/// <summary>
	/// The flag is ignored, and each instance builds a fresh in-memory database from the .sql
	/// script, so writes never reach a file, unlike the plug-in, which opens a database file.
	/// </summary>
	public SqliteDatabase(string dbName, bool ignored)
	{
		connection = new SqliteConnection("Data Source=:memory:");
		connection.Open();
		using (SqliteCommand command = connection.CreateCommand())
		{
			command.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", dbName + ".sql"));
			command.ExecuteNonQuery();
		}
	}

	public DataTable ExecuteQuery(string query)
	{
		DataTable dt = new DataTable();
		using (SqliteCommand command = connection.CreateCommand())
		{
			command.CommandText = query;
			using (SqliteDataReader reader = command.ExecuteReader())
			{
				for (int i = 0; i < reader.FieldCount; i++)
				{
					dt.Columns.Add(reader.GetName(i));
				}
				while (reader.Read())
				{
					DataRow row = new DataRow();
					for (int i = 0; i < reader.FieldCount; i++)
					{
						object v = reader.GetValue(i);
						if (v is long) v = (int)(long)v;
						else if (v is double) v = (float)(double)v;
						else if (v is DBNull) v = null;
						row[dt.Columns[i]] = v;
					}
					dt.Rows.Add(row);
				}
			}
		}
		return dt;
	}
}

public class DataTable
{
	public List<string> Columns = new List<string>();
	public List<DataRow> Rows = new List<DataRow>();
}

public class DataRow : Dictionary<string, object>
{
}
