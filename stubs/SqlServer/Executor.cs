// Carries out the statements of a T-SQL batch on PostgreSQL: variables, IF/BEGIN..END, exec(@sql),
// procedure calls, transactions, and a batch that goes on after a failed statement, as T-SQL does.
using Npgsql;

namespace SqlServerStandIn;

sealed class Executor : IDisposable
{
    sealed class Variable
    {
        public string Type;
        public object Value = DBNull.Value;
    }

    sealed class Batch
    {
        public TdsOutput Output;
        public bool InProc;
        public Dictionary<string, Variable> Variables = new();
        public List<string> Errors = new();
    }

    readonly NpgsqlConnection connection;
    readonly bool verbose;
    int transactionCount;
    long transactionId;

    public Executor(string connectionString, bool verbose)
    {
        connection = new NpgsqlConnection(connectionString);
        connection.Open();
        this.verbose = verbose;
    }

    public void Dispose() => connection.Dispose();

    /// <summary>Rolls back an open transaction (reset-connection, ROLLBACK, TM_ROLLBACK_XACT).</summary>
    public void ResetSession()
    {
        // SQL Server's connection reset also clears session state such as temporary tables and SET
        // options; here only an open transaction is rolled back and the count set to zero.
        if (transactionCount > 0)
            Run("ROLLBACK");
        transactionCount = 0;
    }

    /// <summary>TM_BEGIN_XACT (5), TM_COMMIT_XACT (7), TM_ROLLBACK_XACT (8) of SqlTransaction.</summary>
    public void TransactionRequest(int request, TdsOutput output)
    {
        byte[] descriptor = BitConverter.GetBytes(transactionId);
        switch (request)
        {
            case 5:
                if (transactionCount == 0)
                    Run("BEGIN");
                transactionCount++;
                descriptor = BitConverter.GetBytes(++transactionId);
                output.EnvChange(8, descriptor, Array.Empty<byte>());
                break;
            case 7:
                if (transactionCount > 0)
                    Run("COMMIT");
                transactionCount = 0;
                output.EnvChange(9, Array.Empty<byte>(), descriptor);
                break;
            case 8:
                ResetSession();
                output.EnvChange(10, Array.Empty<byte>(), descriptor);
                break;
            default:
                output.Error("Unsupported transaction manager request " + request);
                break;
        }
    }

    /// <summary>Runs a batch and writes its results; returns the error messages.</summary>
    public List<string> RunBatch(string sql, Dictionary<string, object> parameters, TdsOutput output, bool inProc)
    {
        var batch = new Batch { Output = output, InProc = inProc };
        if (parameters != null)
            foreach (var parameter in parameters)
                batch.Variables[Translator.VariableName(parameter.Key)] = new Variable { Type = TypeOf(parameter.Value), Value = parameter.Value };
        if (verbose)
            Console.WriteLine("batch: " + sql);
        try
        {
            foreach (Statement statement in Parser.Parse(sql))
                Execute(statement, batch);
        }
        catch (Exception e)
        {
            Fail(batch, e);
        }
        int status = batch.Errors.Count > 0 ? 0x02 : 0;
        if (inProc)
            output.DoneProc(status);
        else
            output.Done(status, 0, false);
        return batch.Errors;
    }

    void Execute(Statement statement, Batch batch)
    {
        switch (statement)
        {
            case SqlStatement sql:
                Guarded(batch, () => Query(Translator.ToPostgres(sql.Tokens), batch, true));
                break;
            case BlockStatement block:
                foreach (Statement part in block.Body)
                    Execute(part, batch);
                break;
            case IfStatement ifStatement:
                object condition = null;
                Guarded(batch, () => condition = Scalar("SELECT CASE WHEN (" + Translator.ToPostgres(ifStatement.Condition) + ") THEN 1 ELSE 0 END", batch));
                if (condition == null)
                    break;
                if (Convert.ToInt32(condition) == 1)
                    Execute(ifStatement.Then, batch);
                else if (ifStatement.Else != null)
                    Execute(ifStatement.Else, batch);
                break;
            case DeclareStatement declare:
                foreach (var (name, type, value) in declare.Variables)
                {
                    var variable = new Variable { Type = Translator.PostgresType(type) };
                    batch.Variables[Translator.VariableName(name)] = variable;
                    if (value != null)
                        Guarded(batch, () => variable.Value = Evaluate(value, variable.Type, batch));
                }
                break;
            case SetStatement set:
                Guarded(batch, () =>
                {
                    Variable variable = Find(batch, set.Name);
                    variable.Value = Evaluate(set.Value, variable.Type, batch);
                });
                break;
            case ExecStatement exec:
                string dynamic = null;
                Guarded(batch, () => dynamic = Convert.ToString(Scalar("SELECT " + Translator.ToPostgres(exec.Sql), batch)));
                if (dynamic == null)
                    break;
                var inner = new Batch { Output = batch.Output, InProc = batch.InProc, Errors = batch.Errors };
                foreach (Statement part in Parser.Parse(dynamic))
                    Execute(part, inner);
                break;
            case CallStatement call:
                // Rows a procedure returns are read and dropped, with no result set or row count
                // sent, while SQL Server passes a procedure's result sets on to the client.
                Guarded(batch, () => Query("CALL " + call.Procedure + "(" + string.Join(", ", call.Arguments.Select(Translator.ToPostgres)) + ")", batch, false));
                break;
            case TransactionStatement transaction:
                if (transaction.Action == "BEGIN")
                {
                    if (transactionCount++ == 0)
                        Run("BEGIN");
                }
                else if (transaction.Action == "COMMIT")
                {
                    if (transactionCount > 0 && --transactionCount == 0)
                        Run("COMMIT");
                }
                else
                {
                    ResetSession();
                }
                break;
        }
    }

    /// <summary>Runs one statement; a failure is reported and the batch goes on, as in T-SQL.</summary>
    void Guarded(Batch batch, Action action)
    {
        bool savepoint = transactionCount > 0;
        if (savepoint)
            Run("SAVEPOINT tsql_statement");
        try
        {
            action();
            if (savepoint)
                Run("RELEASE SAVEPOINT tsql_statement");
        }
        catch (Exception e) when (e is PostgresException || e is NotSupportedException || e is FormatException || e is InvalidOperationException || e is ArgumentException || e is InvalidCastException)
        {
            if (savepoint)
                Run("ROLLBACK TO SAVEPOINT tsql_statement");
            Fail(batch, e);
        }
    }

    void Fail(Batch batch, Exception e)
    {
        string message = e is PostgresException pg ? pg.MessageText : e.Message;
        batch.Errors.Add(message);
        batch.Output.Error(message);
        if (verbose)
            Console.WriteLine("error: " + message);
    }

    Variable Find(Batch batch, string name)
    {
        if (!batch.Variables.TryGetValue(Translator.VariableName(name), out Variable variable))
            throw new InvalidOperationException("Must declare the scalar variable \"" + name + "\".");
        return variable;
    }

    object Evaluate(List<Token> expression, string type, Batch batch)
    {
        object value = Scalar("SELECT CAST((" + Translator.ToPostgres(expression) + ") AS " + type + ")", batch);
        return value ?? DBNull.Value;
    }

    object Scalar(string sql, Batch batch)
    {
        using NpgsqlCommand command = Command(sql, batch);
        object value = command.ExecuteScalar();
        return value is DBNull ? null : value;
    }

    void Run(string sql)
    {
        using var command = new NpgsqlCommand(sql, connection);
        command.ExecuteNonQuery();
    }

    NpgsqlCommand Command(string sql, Batch batch)
    {
        if (verbose)
            Console.WriteLine("pg: " + sql);
        var command = new NpgsqlCommand(sql, connection);
        foreach (Token token in Lexer.Read(sql).Where(t => t.Kind == TokenKind.Variable).GroupBy(t => t.Text).Select(g => g.First()))
        {
            Variable variable = Find(batch, token.Text);
            command.Parameters.Add(new NpgsqlParameter(Translator.VariableName(token.Text), variable.Value) { DataTypeName = variable.Type.Split('(')[0] });
        }
        return command;
    }

    /// <summary>One statement; rows go out as a result set, other statements as a row count.</summary>
    void Query(string sql, Batch batch, bool results)
    {
        using NpgsqlCommand command = Command(sql, batch);
        using NpgsqlDataReader reader = command.ExecuteReader();
        if (reader.FieldCount == 0 || !results)
        {
            while (reader.Read()) { }
            reader.Close();
            if (results)
                batch.Output.Done(0x01 | 0x10, Math.Max(reader.RecordsAffected, 0), batch.InProc);
            return;
        }
        var columns = new List<Column>();
        for (int i = 0; i < reader.FieldCount; i++)
        {
            string name = reader.GetName(i);
            columns.Add(new Column { Name = name == "?column?" ? "" : name, Kind = KindOf(reader.GetFieldType(i)) });
        }
        var rows = new List<object[]>();
        while (reader.Read())
        {
            var values = new object[reader.FieldCount];
            reader.GetValues(values);
            rows.Add(values);
            for (int i = 0; i < values.Length; i++)
                if (values[i] is decimal number)
                    columns[i].Scale = Math.Max(columns[i].Scale, (decimal.GetBits(number)[3] >> 16) & 0xFF);
        }
        batch.Output.ColumnMetadata(columns);
        foreach (object[] row in rows)
            batch.Output.Row(columns, row);
        batch.Output.Done(0x01 | 0x10, rows.Count, batch.InProc);
    }

    static ColumnKind KindOf(Type type)
    {
        if (type == typeof(int) || type == typeof(short)) return ColumnKind.Int;
        if (type == typeof(long)) return ColumnKind.BigInt;
        if (type == typeof(bool)) return ColumnKind.Bit;
        if (type == typeof(double) || type == typeof(float)) return ColumnKind.Float;
        if (type == typeof(decimal)) return ColumnKind.Numeric;
        if (type == typeof(DateTime)) return ColumnKind.DateTime;
        if (type == typeof(byte[])) return ColumnKind.Binary;
        // Types not listed, such as Guid or TimeSpan, go out as text, while SQL Server sends
        // uniqueidentifier and time columns as types of their own.
        return ColumnKind.Text;
    }

    static string TypeOf(object value) => value switch
    {
        byte[] => "bytea",
        int => "integer",
        long => "bigint",
        decimal => "numeric",
        double => "double precision",
        DateTime => "timestamp",
        bool => "boolean",
        _ => "text"
    };
}
