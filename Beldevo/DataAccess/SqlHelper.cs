/*
 * Data access over two backends: Normal keeps each database as a SQLite file under DataFolder,
 * Advanced uses the PostgreSQL server in ServerConnection. Query and Execute open a new connection
 * per call with the backend held by DALResolver, mapping rows to classes by property name.
 */
using Microsoft.Data.Sqlite;
using Npgsql;

namespace Beldevo.DataAccess;

public class ConnectionManager
{
    public static ConnectionManager Instance { get; } = new();

    /// <summary>
    /// Starts at the code database; lookups with fromCodeDataBase false read whatever this names.
    /// </summary>
    public string CurrentDataBase { get; private set; } = SqlHelper.DBCodeName;

    public void ChangeDataBase(string dataBase) => CurrentDataBase = dataBase;

    /// <summary>
    /// The caller disposes the opened connection; e.g. jyjf_code becomes Data/jyjf_code.db under
    /// the base directory, with the folder created if missing.
    /// </summary>
    public DbConnection Open(string dataBase, DataBaseOptions option)
    {
        var setting = UserContext.Instance.AppSetting;
        DbConnection connection = option == DataBaseOptions.Normal
            ? new SqliteConnection("Data Source=" + Path.Combine(Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, setting.DataFolder)).FullName, dataBase + ".db"))
            : new NpgsqlConnection(setting.ServerConnection + ";Database=" + dataBase);
        connection.Open();
        return connection;
    }

    public void CreateDataBase(string dataBase, DataBaseOptions option)
    {
        // Opening a SQLite file creates it; for PostgreSQL the postgres database is opened and
        // CREATE DATABASE runs only if pg_database lacks the name.
        using var connection = Open(option == DataBaseOptions.Normal ? dataBase : "postgres", option);
        if (option == DataBaseOptions.Advanced && SqlHelper.Command(connection, "select 1 from pg_database where datname = @p0", dataBase).ExecuteScalar() == null)
        {
            SqlHelper.Command(connection, $"create database \"{dataBase}\"").ExecuteNonQuery();
        }
    }
}

public static class SqlHelper
{
    public const string DBCodeName = "jyjf_code";
    public const string UnitTables = "create table if not exists regioninfo(DQDM text primary key, DQMC text);"
        + "create table if not exists schoolinfo(DWDM text primary key, DWMC text, DQDM text);";

    public static DbCommand Command(DbConnection connection, string sql, params object[] values)
    {
        var command = connection.CreateCommand();
        command.CommandText = sql;
        for (int i = 0; i < values.Length; i++)
        {
            var parameter = command.CreateParameter();
            parameter.ParameterName = "@p" + i;
            parameter.Value = values[i] ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }
        return command;
    }

    /// <summary>
    /// object has no public properties, so any rows read are discarded.
    /// </summary>
    public static void Execute(string dataBase, string sql, params object[] values) => Query<object>(dataBase, sql, values);

    public static List<T> Query<T>(string dataBase, string sql, params object[] values) where T : new()
    {
        var rows = new List<T>();
        using var connection = ConnectionManager.Instance.Open(dataBase, DALResolver.Instance.DataBaseOption);
        using var reader = Command(connection, sql, values).ExecuteReader();
        while (reader.Read())
        {
            var row = new T();
            foreach (var property in typeof(T).GetProperties())
            {
                var value = reader[property.Name];
                // Every property needs a same-named column; non-string values go through
                // Convert.ToInt32, so a SQLite Int64 lands in an int property.
                property.SetValue(row, value is DBNull ? null : value is string ? value : Convert.ToInt32(value));
            }
            rows.Add(row);
        }
        return rows;
    }

    public static void CreateCodeDataBase()
    {
        ConnectionManager.Instance.CreateDataBase(DBCodeName, DALResolver.Instance.DataBaseOption);
        // Each table is created only when missing, so this can run at every start.
        Execute(DBCodeName, UnitTables + "create table if not exists account(AccountID text primary key, AccountName text, Type integer, DQDM text, DWDM text, Password text);"
            + "create table if not exists accountdbs(AccountID text, Year integer, DBName text, Selected integer, primary key(AccountID, Year));");
    }
}

public class DALResolver
{
    public static DALResolver Instance { get; } = new();

    public DataBaseOptions DataBaseOption { get; set; }

    /// <summary>
    /// Instantiates the first class in T's assembly that implements T, e.g. IAccountDAL gives
    /// AccountDAL; a new object per call, and an exception when none exists.
    /// </summary>
    public T Resolve<T>() => (T)Activator.CreateInstance(typeof(T).Assembly.GetTypes().First(t => t.IsClass && typeof(T).IsAssignableFrom(t)));
}
