// Replaces the Snowflake CLI `snow` (the snowflake-cli Python package, from this product's maker, so not used):
// only the forms scai runs (014 SnowCliInvoker, SnowCliEtlDeploymentExecutor), each against `-c <connection>` with
// optional `--database`, `--schema`, `--warehouse`, `--role`:
//   snow sql -f <file> | -q <text> [--format JSON]   runs the text; prints the last statement's rows as a JSON array
//   snow dbt deploy <name> --source <dir> [...]      keeps a copy of the dbt project in the stand-in's folder
//                                                    (<SNOWFLAKE_HOME>/standin/dbt/<DATABASE>/<SCHEMA>/<name>)
//   snow connection list [--format JSON]             the connections, as JSON
// Connections come from connections.toml (or, when there is none, the [connections] of config.toml) under
// SNOWFLAKE_HOME, else ~/.snowflake, and run through the Snowflake.Data stand-in (stubs/Snowflake.Data), so over
// the same local PostgreSQL. Refusals go to stderr as "<code> (<sqlstate>): <message>" with exit code 1.
using System.Data.Common;
using System.Globalization;
using System.Text.Json;
using Snowflake.Data.Client;
using Tomlyn.Model;
using Tomlyn;

var home = Environment.GetEnvironmentVariable("SNOWFLAKE_HOME") is { Length: > 0 } snowflakeHome
    ? snowflakeHome
    : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".snowflake");
var words = new List<string>();
var options = new Dictionary<string, string>();
for (int i = 0; i < args.Length; i++)
{
    if (args[i].StartsWith('-') && i + 1 < args.Length)
    {
        options[args[i] == "--connection" ? "-c" : args[i]] = args[++i];
    }
    else
    {
        words.Add(args[i]);
    }
}

var config = ReadToml("config.toml");
var connections = File.Exists(Path.Combine(home, "connections.toml"))
    ? ReadToml("connections.toml")
    : config.TryGetValue("connections", out var configured) && configured is TomlTable table ? table : new TomlTable();
var defaultName = Environment.GetEnvironmentVariable("SNOWFLAKE_DEFAULT_CONNECTION_NAME")
    ?? (config.TryGetValue("default_connection_name", out var named) ? named.ToString() : null) ?? "default";

try
{
    switch (string.Join(' ', words.Take(2)))
    {
        case "connection list":
            Console.WriteLine(JsonSerializer.Serialize(connections
                .Where(entry => entry.Value is TomlTable)
                .Select(entry => new
                {
                    connection_name = entry.Key,
                    parameters = ((TomlTable)entry.Value).Where(p => p.Key != "password").ToDictionary(p => p.Key, p => Text(p.Value)),
                    is_default = entry.Key == defaultName,
                })));
            return 0;
        case "sql":
            var text = options.TryGetValue("-q", out var query) ? query : File.ReadAllText(options["-f"]);
            using (var connection = Open())
            using (var command = connection.CreateCommand())
            {
                command.CommandText = text;
                using var reader = command.ExecuteReader();
                var rows = new List<Dictionary<string, object?>>();
                while (reader.Read())
                {
                    rows.Add(Enumerable.Range(0, reader.FieldCount)
                        .ToDictionary(reader.GetName, i => reader.IsDBNull(i) ? null : reader.GetValue(i)));
                }

                Console.WriteLine(JsonSerializer.Serialize(rows));
            }

            return 0;
        case "dbt deploy":
            var source = options["--source"];
            if (!File.Exists(Path.Combine(source, "dbt_project.yml")))
            {
                Console.Error.WriteLine($"dbt_project.yml was not found in {source}.");
                return 1;
            }

            string target;
            using (var connection = Open())
            using (var command = connection.CreateCommand())
            {
                // The session checks that the database and schema exist.
                command.CommandText = "SELECT CURRENT_DATABASE(), CURRENT_SCHEMA()";
                using var reader = command.ExecuteReader();
                reader.Read();
                target = Path.Combine(home, "standin", "dbt", reader.GetString(0), reader.GetString(1), words[2]);
            }

            if (Directory.Exists(target))
            {
                Directory.Delete(target, recursive: true);
            }

            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(target, Path.GetRelativePath(source, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy)!);
                File.Copy(file, copy);
            }

            Console.WriteLine($"Project {words[2]} successfully deployed.");
            return 0;
        default:
            Console.Error.WriteLine($"The snow stand-in does not know: snow {string.Join(' ', args)}");
            return 2;
    }
}
catch (SnowflakeDbException e)
{
    Console.Error.WriteLine($"{e.ErrorCode:D6} ({e.SqlState}): {e.Message}");
    return 1;
}
catch (Exception e) when (e is IOException or KeyNotFoundException or InvalidOperationException)
{
    Console.Error.WriteLine(e.Message);
    return 1;
}

TomlTable ReadToml(string name)
{
    var path = Path.Combine(home, name);
    return File.Exists(path) ? TomlSerializer.Deserialize<TomlTable>(File.ReadAllText(path)) ?? new TomlTable() : new TomlTable();
}

string? Text(object? value) => Convert.ToString(value, CultureInfo.InvariantCulture);

SnowflakeDbConnection Open()
{
    var name = options.GetValueOrDefault("-c") ?? defaultName;
    if (!connections.TryGetValue(name, out var entry) || entry is not TomlTable settings)
    {
        throw new KeyNotFoundException($"Connection {name} is not configured");
    }

    var builder = new DbConnectionStringBuilder();
    foreach (var (key, value) in settings)
    {
        builder[key] = Text(value);
    }

    foreach (var (flag, key) in new[] { ("--database", "db"), ("--schema", "schema"), ("--warehouse", "warehouse"), ("--role", "role") })
    {
        if (options.TryGetValue(flag, out var value))
        {
            builder[key] = value;
        }
    }

    var connection = new SnowflakeDbConnection(builder.ConnectionString);
    connection.Open();
    return connection;
}
