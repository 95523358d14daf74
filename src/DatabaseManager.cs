/*
 * Wraps one SQLite database opened from "Data01.AssetBundle" behind a lazily created singleton and
 * maps query rows onto objects by reflection. Each result column is matched to a public writable
 * property with the same name, and columns without one are skipped. Enum properties are parsed
 * from the cell's text, and all others receive the raw cell value, so their types must match.
 * GetByIdAndTable and GetAllByTable build the SQL and pass it to the two mapping methods.
 */
using System;
using System.Linq;
using System.Reflection;

public class DatabaseManager
{
	private SqliteDatabase db;

	public DatabaseManager ()
	{
		db = new SqliteDatabase("Data01.AssetBundle",false);
	}

	private static DatabaseManager instance = null;

	public static DatabaseManager Instance
	{
		get { 
			if (instance == null){instance = new DatabaseManager();}
			return instance;
		}
	}

	public static T[] QuerySelectMany<T>(string sql) where T : new()
	{
		T[] res = null;
		DataTable dt = Instance.db.ExecuteQuery(sql);

		int rows = dt.Rows.Count;
		if (rows > 0)
		{
			res = new T[rows];
			int columns = dt.Columns.Count;
			for(int i=0; i<rows; i++)
			{
				T item = new T();
				for(int j=0; j<columns; j++)
				{
					var prop = item.GetType().GetProperty(dt.Columns[j]);
					if (prop != null && prop.CanWrite)
					{
						bool isEnum = typeof(Enum).IsAssignableFrom(prop.PropertyType);
						if (isEnum)
						{
							prop.SetValue(item, Enum.Parse(prop.PropertyType, dt.Rows[i][dt.Columns[j]].ToString()), null);
						}
						else
						{
							prop.SetValue(item, dt.Rows[i][dt.Columns[j]], null);
						}

					}
				}
				res[i] = item;
			}
		}
		// When there are zero rows, the result is null, not an empty array.
		return res;
	}

	public static T QuerySelectOne<T>(string sql) where T : new()
	{
		DataTable dt = Instance.db.ExecuteQuery(sql);
		
		int rows = dt.Rows.Count;
		if (rows > 0)
		{
			int columns = dt.Columns.Count;
			T item = new T();
			for(int i=0; i<columns; i++)
			{
				var prop = item.GetType().GetProperty(dt.Columns[i]);
				if (prop != null && prop.CanWrite)
				{
					bool isEnum = typeof(Enum).IsAssignableFrom(prop.PropertyType);
					if (isEnum)
					{
						prop.SetValue(item, Enum.Parse(prop.PropertyType, dt.Rows[0][dt.Columns[i]].ToString()), null);
					}
					else
					{
						prop.SetValue(item, dt.Rows[0][dt.Columns[i]], null);
					}
				}
			}
			return item;
		}
		// When there are no rows, the result is default(T), which is null for a class.
		return default(T);
	}
	
	public static T GetByIdAndTable<T>(string id, string table) where T : new()
	{
		// Single quotes are doubled, so O'Neil is matched as 'O''Neil'; the table name is inserted
		// as given.
		string safeId = id == null ? null : id.Replace("'", "''");
		string sql = string.Format("select * from {0} a where id = '{1}' limit 1;", table, safeId);
		return QuerySelectOne<T>(sql);
	}
	
	public static T[] GetAllByTable<T>(string table) where T : new()
	{
		string sql = string.Format("select * from {0}", table);
		return QuerySelectMany<T>(sql);
	}
	
}
