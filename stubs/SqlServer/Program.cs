// Stand-in for SQL Server (it can't be had on these machines). It listens for TDS on 127.0.0.1 and
// runs what the service sends on a local PostgreSQL through Npgsql: PostgreSQL does the real work,
// the stand-in speaks the protocol (Tds.cs) and bridges the T-SQL dialect (TSql.cs, Executor.cs,
// tsql.sql). Into an empty database it loads tsql.sql and then the given T-SQL files (db/schema.sql).
//
//   dotnet SqlServer.dll --port 14330 --pg "Host=127.0.0.1;Port=15432;Username=postgres;Database=selroro" [--load db/schema.sql]... [--verbose]
using System.Net;
using System.Net.Sockets;
using Npgsql;
using SqlServerStandIn;

int port = 0;
string postgres = null;
bool verbose = false;
var loads = new List<string>();
for (int i = 0; i < args.Length; i++)
{
    switch (args[i])
    {
        case "--port": port = int.Parse(args[++i]); break;
        case "--pg": postgres = args[++i]; break;
        case "--load": loads.Add(args[++i]); break;
        case "--verbose": verbose = true; break;
    }
}
if (port == 0 || postgres == null)
{
    Console.Error.WriteLine("usage: SqlServer --port <port> --pg <Npgsql connection string> [--load <T-SQL file>]... [--verbose]");
    return 2;
}

using (var connection = new NpgsqlConnection(postgres))
{
    connection.Open();
    using var count = new NpgsqlCommand("SELECT count(*) FROM information_schema.tables WHERE table_schema = 'public'", connection);
    if ((long)count.ExecuteScalar() == 0)
    {
        using var objects = new NpgsqlCommand(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "tsql.sql")), connection);
        objects.ExecuteNonQuery();
        using var executor = new Executor(postgres, verbose);
        foreach (string file in loads)
        {
            List<string> errors = executor.RunBatch(File.ReadAllText(file), null, new TdsOutput(), false);
            foreach (string error in errors)
                Console.Error.WriteLine(file + ": " + error);
            if (errors.Count > 0)
                return 1;
            Console.WriteLine("loaded " + file);
        }
    }
}

var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
while (true)
{
    TcpClient client = listener.AcceptTcpClient();
    new Thread(() =>
    {
        try
        {
            using (client)
            using (var executor = new Executor(postgres, verbose))
                new TdsSession(client.GetStream(), executor).Run();
        }
        catch (Exception e) when (e is IOException || e is SocketException)
        {
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("session ended: " + e);
        }
    }) { IsBackground = true }.Start();
}
