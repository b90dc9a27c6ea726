// Part of the Snowflake.Data stand-in (the package comes from this product's maker, so it is not used): the
// session of the stand-in service. It holds the PostgreSQL connection and the Snowflake session (account, user,
// role, warehouse, database, schema), answers the session statements and functions itself (USE ..., ALTER
// SESSION, CURRENT_xxx(), SHOW ..., DESCRIBE DATABASE/SCHEMA, CREATE DATABASE, EXPLAIN USING) from the session
// and PostgreSQL's catalog, and hands every other statement to PostgreSQL as given, with the few Snowflake
// forms PostgreSQL spells otherwise written its way (CREATE OR REPLACE TABLE, COMMENT = '...', NUMBER, CURRENT_TIMESTAMP(),
// ? and :n placeholders, CREATE/DROP SCHEMA named with its database). A Snowflake database is a PostgreSQL
// database, a schema a PostgreSQL schema; names fold as in Snowflake (unquoted: upper case in the session, lower
// case in PostgreSQL).
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Npgsql;

namespace Snowflake.Data.Client;

internal sealed class Session : IDisposable
{
    private const string Done = "SELECT 'Statement executed successfully.' AS \"status\"";
    private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant;

    private static readonly Regex UseStatement = new(@"^USE\s+(?:(?<kind>ROLE|WAREHOUSE|DATABASE|SCHEMA|SECONDARY\s+ROLES)\s+)?(?<name>.+?)\s*$", Options);
    private static readonly Regex AlterSession = new(@"^ALTER\s+SESSION\b", Options);
    private static readonly Regex Show = new(
        @"^SHOW\s+(?:TERSE\s+)?(?<kind>[A-Z_]+(?:\s+(?!LIKE\b|IN\b|LIMIT\b|STARTS\b)[A-Z_]+)*)(?:\s+LIKE\s+'(?<like>(?:[^']|'')*)')?" +
        @"(?:\s+IN\s+(?:(?<scope>ACCOUNT|DATABASE|SCHEMA)\b\s*)?(?<in>[^\s;]+)?)?(?:\s+STARTS\s+WITH\s+'[^']*')?(?:\s+LIMIT\s+(?<limit>\d+))?\s*$", Options);
    private static readonly Regex Describe = new(@"^DESC(?:RIBE)?\s+(?<kind>DATABASE|SCHEMA)\s+(?<name>.+?)\s*$", Options);
    private static readonly Regex CreateDatabase = new(@"^CREATE\s+(?:OR\s+REPLACE\s+)?(?:TRANSIENT\s+)?DATABASE\s+(?<ifnot>IF\s+NOT\s+EXISTS\s+)?(?<name>""(?:[^""]|"""")+""|[^\s;]+)", Options);
    private static readonly Regex SchemaStatement = new(@"^(?:CREATE\s+(?:OR\s+REPLACE\s+)?(?:TRANSIENT\s+)?|DROP\s+)SCHEMA\s+(?:IF\s+(?:NOT\s+)?EXISTS\s+)?(?<name>(?:""(?:[^""]|"""")+""|[^\s;""]+)+)", Options);
    private static readonly Regex ExplainUsing = new(@"^EXPLAIN\s+USING\s+\w+\s+", Options);
    private static readonly Regex ReplaceTable = new(@"^CREATE\s+OR\s+REPLACE\s+(?<kind>(?:TRANSIENT\s+|TEMPORARY\s+|TEMP\s+)?TABLE)\s+(?<ifnot>IF\s+NOT\s+EXISTS\s+)?(?<name>(?:""(?:[^""]|"""")+""|[^\s(""]+)(?:\.(?:""(?:[^""]|"""")+""|[^\s(""]+))*)", Options);
    private static readonly Regex CommentClause = new(@"\s+COMMENT\s*=\s*'(?:[^']|'')*'", Options);
    private static readonly Regex SessionFunction = new(
        @"\b(?<name>CURRENT_(?:ACCOUNT|ACCOUNT_NAME|ORGANIZATION_NAME|REGION|ROLE|AVAILABLE_ROLES|SECONDARY_ROLES|WAREHOUSE|DATABASE|SCHEMA|USER|VERSION|TRANSACTION|SESSION|CLIENT)|LAST_QUERY_ID)\s*\(\s*\)", Options);
    private static readonly Regex NowFunction = new(@"\b(?<name>CURRENT_TIMESTAMP|CURRENT_DATE|CURRENT_TIME|LOCALTIMESTAMP|LOCALTIME)\s*\(\s*\)", Options);
    private static readonly Regex NumberType = new(@"\bNUMBER\b", Options);
    // Snowflake lets a select list end with a comma.
    private static readonly Regex TrailingComma = new(@",(?=\s*FROM\b)", Options);
    private static readonly Regex Placeholder = new(@"(?<!:):(?<n>\d+)\b|\?", Options);

    private readonly NpgsqlConnectionStringBuilder target;

    private Session(NpgsqlConnectionStringBuilder target, NpgsqlConnection postgres)
    {
        this.target = target;
        Postgres = postgres;
    }

    public NpgsqlConnection Postgres { get; private set; }

    public string Account { get; private init; } = string.Empty;

    public string User { get; private init; } = string.Empty;

    public string? Role { get; private set; }

    public string? Warehouse { get; private set; }

    public string? Database { get; private set; }

    public string? Schema { get; private set; }

    public static Session Open(DbConnectionStringBuilder settings)
    {
        string? Get(string key) => settings.TryGetValue(key, out var value) && !string.IsNullOrEmpty(value?.ToString()) ? value.ToString() : null;

        var target = new NpgsqlConnectionStringBuilder
        {
            Host = Get("host") ?? "localhost",
            Port = int.TryParse(Get("port"), out var port) ? port : 5432,
            Username = Get("user"),
            Password = Get("password"),
            Timeout = Math.Clamp(int.TryParse(Get("connection_timeout"), out var timeout) ? timeout : 15, 1, 1024),
        };
        string? database = Get("db") ?? Get("database");
        if (database is not null)
        {
            target.Database = PgName(database);
        }

        var session = new Session(target, Connect(target))
        {
            Account = Get("account") ?? string.Empty,
            User = Get("user") ?? string.Empty,
            Role = Get("role") is { } role ? SfName(role) : "PUBLIC",
            Warehouse = Get("warehouse") is { } warehouse ? SfName(warehouse) : null,
            Database = database is null ? null : SfName(database),
            Schema = database is null ? null : "PUBLIC",
        };
        if (Get("schema") is { } schema && database is not null)
        {
            session.Use("SCHEMA", schema);
        }

        return session;
    }

    public void Dispose() => Postgres.Dispose();

    /// <summary>
    /// Runs every statement of <paramref name="script"/> but the last one, and returns the command that runs
    /// the last one (on another connection when it reads another database: then it closes that connection
    /// with its reader).
    /// </summary>
    public (NpgsqlCommand Command, bool OwnsConnection) Prepare(string script, IReadOnlyList<object?> values, int timeout)
    {
        List<string> statements = SqlText.Split(script);
        if (statements.Count == 0)
        {
            statements.Add(Done);
        }

        for (int i = 0; i < statements.Count - 1; i++)
        {
            var (command, owns) = PrepareStatement(statements[i], values, timeout);
            using (command)
            {
                Run(() => command.ExecuteNonQuery());
            }

            if (owns)
            {
                command.Connection!.Dispose();
            }
        }

        return PrepareStatement(statements[^1], values, timeout);
    }

    public void Use(string kind, string name)
    {
        List<string> parts = NameParts(name);
        switch (kind.ToUpperInvariant())
        {
            case "ROLE":
                Role = SfName(name);
                break;
            case "WAREHOUSE":
                Warehouse = SfName(name);
                break;
            case "DATABASE":
                SwitchDatabase(parts[^1]);
                break;
            case "SCHEMA":
                if (parts.Count > 1)
                {
                    SwitchDatabase(parts[^2]);
                }

                SwitchSchema(parts[^1]);
                break;
            default:
                if (kind.StartsWith("SECONDARY", StringComparison.OrdinalIgnoreCase))
                {
                    break;
                }

                // USE <database> or USE <database>.<schema>
                SwitchDatabase(parts[0]);
                if (parts.Count > 1)
                {
                    SwitchSchema(parts[1]);
                }

                break;
        }
    }

    /// <summary>Runs <paramref name="action"/>, handing PostgreSQL's refusals back as the driver's error.</summary>
    public static T Run<T>(Func<T> action)
    {
        try
        {
            return action();
        }
        catch (PostgresException e)
        {
            throw Refusal(e);
        }
        catch (NpgsqlException e)
        {
            throw new SnowflakeDbException("08001", 250001, e.Message, e);
        }
    }

    private (NpgsqlCommand Command, bool OwnsConnection) PrepareStatement(string statement, IReadOnlyList<object?> values, int timeout)
    {
        string bare = StripLeadingComments(statement);
        string? other = null;
        var sql = new List<string>();
        var parameters = new List<object?>();

        Match match;
        if ((match = UseStatement.Match(bare)).Success)
        {
            Use(match.Groups["kind"].Value, match.Groups["name"].Value);
            sql.Add(Done);
        }
        else if (AlterSession.IsMatch(bare))
        {
            sql.Add(Done);
        }
        else if ((match = Show.Match(bare)).Success)
        {
            other = ShowQuery(match, sql, parameters);
        }
        else if ((match = Describe.Match(bare)).Success)
        {
            other = DescribeQuery(match, sql, parameters);
        }
        else if ((match = CreateDatabase.Match(bare)).Success)
        {
            CreateDatabaseAndUse(match);
            sql.Add(Done);
        }
        else
        {
            string text = ExplainUsing.Replace(bare, "EXPLAIN ");
            if ((match = SchemaStatement.Match(text)).Success && NameParts(match.Groups["name"].Value) is { Count: > 1 } schemaName)
            {
                // PostgreSQL names a schema without its database: the statement runs in that database.
                other = SfName(schemaName[^2]) == Database ? null : PgName(schemaName[^2]);
                text = text[..match.Groups["name"].Index] + schemaName[^1] + text[(match.Groups["name"].Index + match.Groups["name"].Length)..];
            }

            if (Regex.IsMatch(text, @"^(CREATE|ALTER)\b", Options))
            {
                text = CommentClause.Replace(text, string.Empty);
            }

            if ((match = ReplaceTable.Match(text)).Success && match.Groups["ifnot"].Length == 0)
            {
                using (var drop = Command($"DROP TABLE IF EXISTS {match.Groups["name"].Value} CASCADE", [], timeout, Postgres))
                {
                    Run(() => drop.ExecuteNonQuery());
                }

                text = $"CREATE {match.Groups["kind"].Value} {match.Groups["name"].Value}" + text[(match.Index + match.Length)..];
            }

            int next = 0;
            int highest = 0;
            text = SqlText.MapCode(text, piece =>
            {
                piece = SessionFunction.Replace(piece, m => SessionValue(m.Groups["name"].Value));
                piece = NowFunction.Replace(piece, m => m.Groups["name"].Value);
                piece = NumberType.Replace(piece, "NUMERIC");
                piece = TrailingComma.Replace(piece, string.Empty);
                return Placeholder.Replace(piece, m =>
                {
                    int n = m.Value == "?" ? ++next : int.Parse(m.Groups["n"].Value, CultureInfo.InvariantCulture);
                    highest = Math.Max(highest, n);
                    return "$" + n.ToString(CultureInfo.InvariantCulture);
                });
            });
            parameters.AddRange(values.Take(highest));
            sql.Add(text);
        }

        // A catalog query takes only the parameters it names.
        int named = Regex.Matches(sql[0], @"\$(\d+)").Select(m => int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).DefaultIfEmpty(0).Max();
        if (parameters.Count > named)
        {
            parameters.RemoveRange(named, parameters.Count - named);
        }

        NpgsqlConnection connection = Postgres;
        if (other is not null)
        {
            var elsewhere = new NpgsqlConnectionStringBuilder(target.ConnectionString) { Database = other };
            connection = Connect(elsewhere);
        }

        return (Command(sql[0], parameters, timeout, connection), other is not null);
    }

    private static NpgsqlCommand Command(string sql, IReadOnlyList<object?> values, int timeout, NpgsqlConnection connection)
    {
        var command = new NpgsqlCommand(sql, connection) { CommandTimeout = timeout };
        foreach (var value in values)
        {
            command.Parameters.Add(new NpgsqlParameter { Value = value ?? DBNull.Value });
        }

        return command;
    }

    /// <summary>A SHOW statement as a query of PostgreSQL's catalog; returns the database it reads when not the current one.</summary>
    private string? ShowQuery(Match match, List<string> sql, List<object?> parameters)
    {
        string kind = Regex.Replace(match.Groups["kind"].Value.ToUpperInvariant(), @"\s+", " ");
        string like = match.Groups["like"].Success ? match.Groups["like"].Value.Replace("''", "'") : "%";
        string limit = match.Groups["limit"].Success ? $" LIMIT {match.Groups["limit"].Value}" : string.Empty;
        List<string> scope = match.Groups["in"].Success ? NameParts(match.Groups["in"].Value) : [];
        string scopeKind = match.Groups["scope"].Value.ToUpperInvariant();
        string? database = scopeKind == "SCHEMA" ? (scope.Count > 1 ? scope[^2] : null) : scope.FirstOrDefault();
        string? schema = scopeKind == "SCHEMA" || (scopeKind == "" && scope.Count > 1) ? scope[^1] : null;
        parameters.Add(like);
        parameters.Add(Database);
        parameters.Add(schema is null ? null : PgName(schema));
        string other = database is not null && SfName(database) != Database && PgName(database) != (Postgres.Database ?? string.Empty) ? PgName(database) : null!;
        string databaseName = $"{Upper("current_database()")} AS database_name";

        switch (kind)
        {
            case "DATABASES":
                sql.Add($"SELECT now() AS created_on, {Upper("datname")} AS name, 'N' AS is_default, " +
                        $"CASE WHEN {Upper("datname")} = $2 THEN 'Y' ELSE 'N' END AS is_current, '' AS origin, " +
                        $"pg_get_userbyid(datdba) AS owner, '' AS comment, '' AS options, '1' AS retention_time, 'STANDARD' AS kind " +
                        $"FROM pg_database WHERE NOT datistemplate AND datname ILIKE $1 ORDER BY datname{limit}");
                return null;
            case "SCHEMAS":
                sql.Add($"SELECT now() AS created_on, {Upper("nspname")} AS name, 'N' AS is_default, 'N' AS is_current, {databaseName}, " +
                        $"pg_get_userbyid(nspowner) AS owner, '' AS comment, '' AS options, '1' AS retention_time " +
                        $"FROM pg_namespace WHERE nspname NOT LIKE 'pg\\_%' AND nspname ILIKE $1 ORDER BY nspname{limit}");
                return other;
            case "TABLES":
            case "VIEWS":
            case "OBJECTS":
                string tableKinds = kind switch { "TABLES" => "'r','p'", "VIEWS" => "'v','m'", _ => "'r','p','v','m'" };
                sql.Add($"SELECT now() AS created_on, {Upper("c.relname")} AS name, {databaseName}, {Upper("n.nspname")} AS schema_name, " +
                        $"CASE WHEN c.relkind IN ('v','m') THEN 'VIEW' ELSE 'TABLE' END AS kind, '' AS comment, pg_get_userbyid(c.relowner) AS owner, " +
                        $"CASE WHEN c.relkind IN ('v','m') THEN pg_get_viewdef(c.oid) END AS text " +
                        $"FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace " +
                        $"WHERE c.relkind IN ({tableKinds}) AND n.nspname NOT LIKE 'pg\\_%' AND n.nspname <> 'information_schema' " +
                        $"AND c.relname ILIKE $1 AND ($3::text IS NULL OR n.nspname = $3) ORDER BY n.nspname, c.relname{limit}");
                return other;
            case "PROCEDURES":
            case "FUNCTIONS":
            case "USER FUNCTIONS":
            case "USER PROCEDURES":
                string prokind = kind.EndsWith("PROCEDURES", StringComparison.Ordinal) ? "p" : "f";
                sql.Add($"SELECT now() AS created_on, {Upper("p.proname")} AS name, {Upper("n.nspname")} AS schema_name, 'N' AS is_builtin, " +
                        $"'N' AS is_aggregate, 'N' AS is_ansi, 0 AS min_num_arguments, p.pronargs AS max_num_arguments, " +
                        $"{Upper("p.proname")} || '(' || pg_get_function_identity_arguments(p.oid) || ') RETURN ' || pg_get_function_result(p.oid) AS arguments, " +
                        $"'' AS description, {Upper("current_database()")} AS catalog_name, 'N' AS is_table_function, 'N' AS valid_for_clustering, 'N' AS is_secure, " +
                        $"l.lanname AS language FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace JOIN pg_language l ON l.oid = p.prolang " +
                        $"WHERE p.prokind = '{prokind}' AND n.nspname NOT LIKE 'pg\\_%' AND n.nspname <> 'information_schema' " +
                        $"AND p.proname ILIKE $1 AND ($3::text IS NULL OR n.nspname = $3) ORDER BY n.nspname, p.proname{limit}");
                return other;
            case "WAREHOUSES":
                // The session's warehouse is the one the stand-in runs everything on.
                parameters[1] = Warehouse;
                sql.Add("SELECT $2::text AS name, 'STARTED' AS state, 'STANDARD' AS type, 'X-Small' AS size, 1 AS min_cluster_count, " +
                        "1 AS max_cluster_count, 1 AS started_clusters, 0 AS running, 0 AS queued, 'N' AS is_default, 'Y' AS is_current, " +
                        "600 AS auto_suspend, 'true' AS auto_resume, now() AS created_on, 'PUBLIC' AS owner, '' AS comment " +
                        "WHERE $2::text IS NOT NULL AND $2::text ILIKE $1 AND $3::text IS NULL");
                return null;
            case "ROLES":
                parameters[1] = Role;
                sql.Add("SELECT now() AS created_on, $2::text AS name, 'N' AS is_default, 'Y' AS is_current, 'N' AS is_inherited, " +
                        "0 AS assigned_to_users, 0 AS granted_to_roles, 0 AS granted_roles, '' AS owner, '' AS comment " +
                        "WHERE $2::text ILIKE $1 AND $3::text IS NULL");
                return null;
            default:
                // Objects PostgreSQL has no counterpart of (stages, tasks, services, compute pools,
                // integrations, ...): none exists.
                sql.Add("SELECT now() AS created_on, name, $2::text AS database_name, $3::text AS schema_name " +
                        "FROM (SELECT NULL::text AS name) AS none WHERE name ILIKE $1");
                return null;
        }
    }

    /// <summary>DESCRIBE DATABASE/SCHEMA: its row when it exists; Snowflake's "does not exist" error when not.</summary>
    private string? DescribeQuery(Match match, List<string> sql, List<object?> parameters)
    {
        List<string> parts = NameParts(match.Groups["name"].Value);
        bool database = match.Groups["kind"].Value.Equals("DATABASE", StringComparison.OrdinalIgnoreCase);
        string? other = null;
        if (database)
        {
            parameters.Add(PgName(parts[^1]));
            sql.Add($"SELECT now() AS created_on, {Upper("datname")} AS name, 'DATABASE' AS kind FROM pg_database WHERE datname = $1");
        }
        else
        {
            if (parts.Count > 1 && PgName(parts[^2]) != Postgres.Database)
            {
                other = PgName(parts[^2]);
            }

            parameters.Add(PgName(parts[^1]));
            sql.Add($"SELECT now() AS created_on, {Upper("nspname")} AS name, 'SCHEMA' AS kind FROM pg_namespace WHERE nspname = $1");
        }

        bool exists = Exists(other, sql[0], parameters[0]);
        if (!exists)
        {
            throw NotFound(match.Groups["kind"].Value.ToUpperInvariant(), match.Groups["name"].Value);
        }

        return other;
    }

    private bool Exists(string? database, string sql, object? value)
    {
        return Run(() =>
        {
            NpgsqlConnection connection = database is null
                ? Postgres
                : Connect(new NpgsqlConnectionStringBuilder(target.ConnectionString) { Database = database });
            try
            {
                using var command = Command(sql, [value], 60, connection);
                return command.ExecuteScalar() is not null;
            }
            finally
            {
                if (database is not null)
                {
                    connection.Dispose();
                }
            }
        });
    }

    /// <summary>CREATE DATABASE: PostgreSQL's database of that name, which becomes the session's database, as in Snowflake.</summary>
    private void CreateDatabaseAndUse(Match match)
    {
        string name = match.Groups["name"].Value;
        bool exists = Exists(null, "SELECT 1 FROM pg_database WHERE datname = $1", PgName(name));
        if (exists && match.Groups["ifnot"].Success)
        {
            return;
        }

        if (!exists)
        {
            Run(() => Command($"CREATE DATABASE {PgIdentifier(name)}", [], 60, Postgres).ExecuteNonQuery());
        }

        SwitchDatabase(name);
    }

    private void SwitchDatabase(string name)
    {
        string pgName = PgName(name);
        if (pgName != Postgres.Database)
        {
            var next = new NpgsqlConnectionStringBuilder(target.ConnectionString) { Database = pgName };
            NpgsqlConnection connection;
            try
            {
                connection = Connect(next);
            }
            catch (SnowflakeDbException e) when (e.SqlState == "3D000")
            {
                throw NotFound("DATABASE", name);
            }

            Postgres.Dispose();
            Postgres = connection;
            target.Database = pgName;
        }

        Database = SfName(name);
        Schema = "PUBLIC";
    }

    private void SwitchSchema(string name)
    {
        if (!Exists(null, "SELECT 1 FROM pg_namespace WHERE nspname = $1", PgName(name)))
        {
            throw NotFound("SCHEMA", name);
        }

        Run(() => Command($"SET search_path TO {PgIdentifier(name)}", [], 60, Postgres).ExecuteNonQuery());
        Schema = SfName(name);
    }

    private string SessionValue(string function)
    {
        string? value = function.ToUpperInvariant() switch
        {
            "CURRENT_ACCOUNT" or "CURRENT_ACCOUNT_NAME" => Account.ToUpperInvariant(),
            "CURRENT_ORGANIZATION_NAME" => "LOCAL",
            "CURRENT_REGION" => "LOCAL",
            "CURRENT_ROLE" => Role,
            "CURRENT_AVAILABLE_ROLES" => $"[\"{Role}\"]",
            "CURRENT_SECONDARY_ROLES" => "{\"roles\":\"\",\"value\":\"\"}",
            "CURRENT_WAREHOUSE" => Warehouse,
            "CURRENT_DATABASE" => Database,
            "CURRENT_SCHEMA" => Database is null ? null : Schema,
            "CURRENT_USER" => User.ToUpperInvariant(),
            "CURRENT_VERSION" => null,
            _ => null,
        };
        return function.ToUpperInvariant() switch
        {
            "CURRENT_VERSION" => "current_setting('server_version')",
            "CURRENT_SESSION" => "pg_backend_pid()::text",
            "LAST_QUERY_ID" => "NULL::text",
            _ => value is null ? "NULL::text" : $"'{value.Replace("'", "''")}'::text",
        };
    }

    private static NpgsqlConnection Connect(NpgsqlConnectionStringBuilder settings)
    {
        var connection = new NpgsqlConnection(settings.ConnectionString);
        try
        {
            Run(() =>
            {
                connection.Open();
                return 0;
            });
            return connection;
        }
        catch
        {
            connection.Dispose();
            throw;
        }
    }

    private static SnowflakeDbException Refusal(PostgresException e)
    {
        int code = e.SqlState switch
        {
            "42P01" or "42704" or "3F000" or "3D000" or "42883" => SnowflakeDbException.ObjectNotFound,
            _ when e.SqlState.StartsWith("42", StringComparison.Ordinal) => SnowflakeDbException.SyntaxError,
            _ => 100000,
        };
        return new SnowflakeDbException(e.SqlState, code, e.MessageText, e);
    }

    private static SnowflakeDbException NotFound(string kind, string name) =>
        new("02000", SnowflakeDbException.ObjectNotFound,
            $"{kind[0]}{kind[1..].ToLowerInvariant()} '{SfName(NameParts(name)[^1])}' does not exist or not authorized.", (string?)null);

    /// <summary>A catalog name as Snowflake shows it: PostgreSQL's folded (lower case) names in upper case.</summary>
    private static string Upper(string column) => $"(CASE WHEN {column} = lower({column}) THEN upper({column}) ELSE {column} END)";

    private static string StripLeadingComments(string statement)
    {
        string text = statement.TrimStart();
        while (text.StartsWith("--", StringComparison.Ordinal) || text.StartsWith("/*", StringComparison.Ordinal))
        {
            int end = text.StartsWith("--", StringComparison.Ordinal) ? text.IndexOf('\n') : text.IndexOf("*/", StringComparison.Ordinal) + 1;
            text = end <= 0 ? string.Empty : text[(end + 1)..].TrimStart();
        }

        return text.TrimEnd().TrimEnd(';').TrimEnd();
    }

    /// <summary>The parts of a dotted name (quoted parts kept whole).</summary>
    private static List<string> NameParts(string name)
    {
        var parts = new List<string>();
        foreach (Match part in Regex.Matches(name.Trim(), @"""(?:[^""]|"""")+""|[^.""]+"))
        {
            parts.Add(part.Value.Trim());
        }

        return parts.Count == 0 ? [name] : parts;
    }

    private static bool IsQuoted(string name) => name.Length > 1 && name[0] == '"' && name[^1] == '"';

    private static string PgName(string name) => IsQuoted(name) ? name[1..^1].Replace("\"\"", "\"") : name.ToLowerInvariant();

    private static string SfName(string name) => IsQuoted(name) ? name[1..^1].Replace("\"\"", "\"") : name.ToUpperInvariant();

    private static string PgIdentifier(string name) => "\"" + PgName(name).Replace("\"", "\"\"") + "\"";
}
