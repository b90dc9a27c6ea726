using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Snowflake.Data.Client;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core;
using Snowflake.SnowConvert.Databases.Core.Operations;
using Snowflake.SnowConvert.Databases.Utils;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Databases.Snowflake.Operations;

public class SnowflakeDeploymentOperations : DefaultDeploymentOperations
{
    private ISnowflakePrivilegeProber ph;

    /// <summary>
    /// Matches one identifier: either a double-quoted identifier with its embedded quotes doubled,
    /// or a run of word characters.
    /// </summary>
    private const string Id = "(?:\"(?:[^\"]|\"\")*\"|\\w+)";
    private const string UnquotedIdentifier = "[A-Za-z_][A-Za-z0-9_$]*";

    /// <summary>
    /// A three-part name, <c>database.schema.object</c>. Any part may be a double-quoted identifier.
    /// </summary>
    private static readonly Regex ThreePartName = BuildThreePartNameRegex(Id);

    /// <summary>
    /// Two identifiers separated by a dot. Either part may be a double-quoted identifier.
    /// </summary>
    private static readonly Regex TwoPartName = BuildTwoPartNameRegex(Id);

    /// <summary>
    /// A <c>CREATE</c> line to strip a database qualifier from. An <c>ALTER TABLE ADD CONSTRAINT ... FOREIGN KEY REFERENCES db.schema.table</c> shares the syntax but is never stripped.
    /// </summary>
    private static readonly Regex CreateKeyword = new Regex(@"^\s*CREATE\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    private const string SingleLineComment = "--";
    private const string MultiLineCommentStart = "/*";
    private const string MultiLineCommentEnd = "*/";
    private const string DollarQuote = "$$";
    private const string UseDatabase = "USE DATABASE";
    private const char NewLine = '\n';

    /// <summary>
    /// The SQLSTATE classes under which a statement itself is refused.
    /// </summary>
    private static readonly string[] StatementRejectionSqlStateClasses = { "42", "22", "0A" };

    /// <summary>A Snowflake identifier that is a single name: plain, or double-quoted with embedded quotes doubled.</summary>
    private static readonly Regex SingleIdentifierPattern = new Regex(
        @"\A(?:" + UnquotedIdentifier + @"|""(?:[^""]|"""")+"")\z",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>A Snowflake identifier that Snowflake folds to upper case when unquoted.</summary>
    private static readonly Regex PlainIdentifier = new Regex(
        @"\A" + UnquotedIdentifier + @"\z",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    public SnowflakeDeploymentOperations(
        IQueryProvider queryProvider,
        IExecutorProvider executorProvider,
        ISnowflakePrivilegeProber privilegeProber,
        ILogger<SnowflakeDeploymentOperations> logger)
        : base(queryProvider, executorProvider, logger)
    {
        ph = privilegeProber; 
    }

    /// <summary>
    /// Does nothing, so no object is dropped before it is deployed.
    /// </summary>
    public override Task DropObjectIfExistsAsync(
        TopLevelObjectType objectType,
        string objectName,
        string selectedDatabase,
        IReadOnlyList<string> argTypes = null)
        => Task.CompletedTask;


    public override async Task DeployObjectAsync(
        TopLevelObjectType objectType,
        string objectDefinitions,
        string selectedDatabase)
    {
        // Qualifiers are stripped only when the deploy targets a selected database and the object
        // is not a database itself. The USE line is commented out first, while it is still the
        // first statement in the script.
        if (objectType != TopLevelObjectType.Database
            && !string.IsNullOrEmpty(selectedDatabase))
        {
            // Only the first statement that is not a comment can be commented out. A USE DATABASE
            // appearing later in the script is kept.
            objectDefinitions = CommentOutUseDatabaseStatement(objectDefinitions);
            objectDefinitions = StripDatabaseQualifierFromCreateStatement(
                objectDefinitions);
        }

        await base.DeployObjectAsync(objectType, objectDefinitions, selectedDatabase);
    }

    /// <inheritdoc />
    /// <remarks>
    /// <para>
    /// Takes the container name out of bracket quoting when it has it and runs
    /// <c>CREATE &lt;type&gt; IF NOT EXISTS</c> for it. A schema is created after a <c>USE DATABASE</c> for the
    /// selected database, when there is one.
    /// </para>
    /// <para>
    /// When the create is refused, a <c>DESCRIBE</c> of the container follows: if it succeeds, the create
    /// error is swallowed; if not, the create error is rethrown for the caller.
    /// </para>
    /// </remarks>
    public override async Task EnsureContainerExistsAsync(TopLevelObjectType objectType, string objectName, string selectedDatabase)
    {
        string keyword = objectType switch
        {
            TopLevelObjectType.Database => "DATABASE",
            TopLevelObjectType.Schema => "SCHEMA",
            _ => throw new NotSupportedException($"{nameof(EnsureContainerExistsAsync)} supports only Database and Schema, not '{objectType}'."),
        };

        // A name that is not bracket-quoted is passed through as given and spliced straight into
        // the CREATE and DESCRIBE text.
        objectName = FromBracketQuoted(objectName);

        // The USE DATABASE prefix is added only for schemas. A database is created at account
        // level, so a prefix would point at a database that may not exist yet.
        string context = objectType == TopLevelObjectType.Schema && !string.IsNullOrEmpty(selectedDatabase)
            ? $"{QueryProvider.DeploymentQueries.GetUseDatabaseQuery(FromBracketQuoted(selectedDatabase))};{NewLine}"
            : string.Empty;

        IDbExecutor executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString(), new DbExecutionConfiguration(60, true));

        GetCancellationToken().ThrowIfCancellationRequested();
        Logger.LogInformation(
            "Ensuring {ObjectType} '{ObjectName}' exists (CREATE IF NOT EXISTS).", objectType, objectName);

        try
        {
            await executor.ExecuteQueryAsync($"{context}CREATE {keyword} IF NOT EXISTS {objectName}");
        }
        catch (Exception createError) when (createError is not OperationCanceledException)
        {
            // A refused create is tolerated only when DESCRIBE shows the container is already
            // there. For example, a role without the CREATE privilege can still deploy into an
            // existing schema.
            try
            {
                await executor.ExecuteQueryAsync($"{context}DESCRIBE {keyword} {objectName}");
            }
            catch (Exception probeError) when (probeError is not OperationCanceledException)
            {
                Logger.LogWarning(
                    probeError,
                    "CREATE IF NOT EXISTS for {ObjectType} '{ObjectName}' was refused and DESCRIBE could not confirm it exists.",
                    objectType, objectName);
                // The original create error is the one rethrown, with its stack trace preserved.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(createError).Throw();
            }

            Logger.LogInformation(
                "{ObjectType} '{ObjectName}' already exists; CREATE IF NOT EXISTS was refused: {Error}",
                objectType, objectName, createError.Message);
        }
    }

    public override async Task<IReadOnlyList<SnowflakePrivilegeProber.SchemaObjectPrivilege>>
    FindMissingCreatePrivilegesAsync(
        string database,
        string schema,
        IReadOnlyList<SnowflakePrivilegeProber.SchemaObjectPrivilege> privileges)
    {
        IDbExecutor executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString(), new DbExecutionConfiguration(60, true));
        string bareDatabase = FromBracketQuoted(database);

        var missing = new List<SnowflakePrivilegeProber.SchemaObjectPrivilege>();
        foreach (SnowflakePrivilegeProber.SchemaObjectPrivilege privilege in privileges)
        {
            GetCancellationToken().ThrowIfCancellationRequested();
            SnowflakePrivilegeProber.CreateProbeResult result =
                await ph.ProbeCreateInSchemaStateAsync(executor, privilege, bareDatabase, schema);

            switch (result)
            {
                case SnowflakePrivilegeProber.CreateProbeResult.Granted:
                    break;

                case SnowflakePrivilegeProber.CreateProbeResult.Denied:
                    missing.Add(privilege);
                    break;

                // Any result other than Granted or Denied is neither added to the missing list nor
                // allowed to block the deploy.
                default:
                    // The probe failed for a reason other than a missing privilege, so it is not reported
                    // against the role.
                    Logger.LogWarning(
                        "Could not tell whether the role holds {Privilege} on {Database}.{Schema}: the probe failed for a reason other than a privilege. The deploy goes ahead.",
                        SnowflakePrivilegeProber.GetDisplayName(privilege), bareDatabase, schema);
                    break;
            }
        }

        return missing;
    }

    /// <summary>
    /// The role the deploy session carries, asked of the session itself with <c>CURRENT_ROLE()</c>.
    /// It is <c>null</c> when the role cannot be read.
    /// </summary>
    public override async Task<string> GetCurrentRoleAsync()
    {
        IDbExecutor executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString(), new DbExecutionConfiguration(60, true));
        try
        {
            var rows = await executor.ExecuteQueryAsync("SELECT CURRENT_ROLE() AS ROLE");

            // Returns null when there are no rows or the first column is null, the same value the
            // catch returns.
            return rows.FirstOrDefault()?.Values.FirstOrDefault()?.ToString();
        }
        catch (Exception error) when (error is not OperationCanceledException)
        {
            Logger.LogWarning(error, "Could not read the session's current role.");
            return null;
        }
    }

    /// <inheritdoc />
    /// <remarks>
    /// <para>
    /// Runs <c>EXPLAIN USING TEXT</c> for the statement after <c>USE DATABASE</c> / <c>USE SCHEMA</c> for
    /// the given context, when there is one. A context name that is not a single Snowflake identifier is
    /// refused rather than normalised.
    /// </para>
    /// <para>
    /// A refusal of the statement itself is reported as DEP0027; any other failure means the statement was
    /// not checked and is reported as DEP0029.
    /// </para>
    /// </remarks>
    public override async Task<Result> ExplainAsync(string statement, string database, string schema)
    {
        // The context names are spliced into USE statements unquoted and unescaped, so anything
        // that is not a single identifier stops the check here, before any SQL runs.
        string invalidName = FirstInvalidContextName(database, schema);
        if (invalidName is not null)
        {
            Logger.LogWarning(
                "'{Name}' is not a single Snowflake identifier, so the dynamic SQL statement was not checked.",
                invalidName);
            return Result.Failure(
                "DEP0029",
                $"'{invalidName}' is not a single Snowflake identifier.");
        }

        var script = new StringBuilder();
        if (!string.IsNullOrEmpty(database))
        {
            script.Append(QueryProvider.DeploymentQueries.GetUseDatabaseQuery(database)).Append(';').Append(NewLine);
        }
        if (!string.IsNullOrEmpty(schema))
        {
            script.Append(QueryProvider.DeploymentQueries.GetUseSchemaQuery(schema)).Append(';').Append(NewLine);
        }
        script.Append("EXPLAIN USING TEXT ").Append(statement);

        System.Threading.CancellationToken cancellationToken = GetCancellationToken();
        try
        {
            IDbExecutor executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString(), new DbExecutionConfiguration(60, true));
            cancellationToken.ThrowIfCancellationRequested();
            await executor.ExecuteQueryAsync(script.ToString());
            return Result.Success();
        }
        catch (Exception error) when (error is not OperationCanceledException || !cancellationToken.IsCancellationRequested)
        {
            // The innermost Snowflake error is the one whose SQLSTATE is tested. Wrapper
            // exceptions carry no SQLSTATE, so they would always fall through to DEP0029.
            SnowflakeDbException statementError = ExceptionUtils.GetInnermostSnowflakeDbException(error);
            if (statementError is not null && IsStatementRejection(statementError))
            {
                return Result.Failure("DEP0027", statementError.Message);
            }

            Logger.LogWarning(error, "EXPLAIN could not run, so the dynamic SQL statement was not checked.");
            return Result.Failure("DEP0029", ExceptionUtils.FlattenException(error));
        }
    }

    /// <summary>
    /// The first of <paramref name="names"/> that is not a single Snowflake identifier - plain or double
    /// quoted with its embedded quotes doubled - or <c>null</c> when every name is fit to be spliced
    /// into the script. Empty names are absent contexts and always fit.
    /// </summary>
    private static string FirstInvalidContextName(params string[] names)
    {
        return Array.Find(names, name =>
            !string.IsNullOrEmpty(name)
            && !SingleIdentifierPattern.IsMatch(name));
    }

    /// <summary>
    /// True when <paramref name="error"/> is the DBMS refusing the statement itself rather than something
    /// around it - a transport failure, a timeout, or an authentication problem. The refusal classes are
    /// syntax or access rule violations, data exceptions and unsupported features.
    /// </summary>
    private static bool IsStatementRejection(SnowflakeDbException error)
    {
        string sqlState = error.SqlState;
        // Only the two-character class counts. For example, SQLSTATE "42000" gives class "42", a
        // rejection. A null or one-character state is never a rejection.
        return sqlState is not null
            && sqlState.Length >= 2
            && StatementRejectionSqlStateClasses.Contains(sqlState.Substring(0, 2), StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Takes a bracket-quoted identifier to its body, written as a double-quoted Snowflake identifier unless
    /// it is a plain identifier. Any other input is returned unchanged.
    /// </summary>
    internal static string FromBracketQuoted(string name)
    {
        // The bracket-quoted body is used only when NormalizeQuotedPart returns non-null.
        // Otherwise the name is returned exactly as it came in.
        if (name.Length >= 2 && name[0] == '[' && name[name.Length - 1] == ']'
            && SnowflakeIdentifierFolding.NormalizeQuotedPart(name) is { } body)
        {
            // A plain body stays unquoted so Snowflake folds it to upper case. Any other body is
            // double-quoted with its embedded quotes doubled. For example, [my name] becomes "my
            // name".
            return PlainIdentifier.IsMatch(body)
                ? body
                : '"' + body.Replace("\"", "\"\"") + '"';
        }

        return name;
    }

    internal string StripDatabaseQualifierFromCreateStatement(string objectDefinition)
    {
        if (string.IsNullOrWhiteSpace(objectDefinition))
        {
            return objectDefinition;
        }

        string[] splittedLines = objectDefinition.Split(NewLine);

        // Only a line in code context is stripped, so text inside a comment, a string literal or a
        // dollar-quoted body is carried over untouched and the qualifier inside it survives.
        SqlContext context = SqlContext.Code;
        for (int index = 0; index < splittedLines.Length; index++)
        {
            // The CREATE test runs on the context the line starts in, and the context is only
            // advanced after the line is handled. Reversing the order would judge a line by its
            // own ending state.
            if (context is SqlContext.Code && CreateKeyword.IsMatch(splittedLines[index]))
            {
                splittedLines[index] = DdlUtils.StripDatabaseQualifierFromCreateLine(
                    splittedLines[index], TwoPartName, ThreePartName);
            }

            // Advanced after any rewrite, so the stripped line is the one whose quotes and
            // comments are scanned.
            context = ContextAfter(splittedLines[index], context);
        }

        return string.Join(NewLine, splittedLines);
    }


    // The lexical context a line ends in.
    private enum SqlContext
    {
        Code,           
        BlockComment,    
        SingleQuoted,    
        DoubleQuoted,    
        DollarQuoted,    
    }

    private static SqlContext ContextAfter(string line, SqlContext context)
    {
        for (int index = 0; index < line.Length; index++)
        {
            // The two-character token starting here; at the last character it is empty.
            string pair = index + 1 < line.Length
                ? line.Substring(index, 2)
                : string.Empty;

            switch (context)
            {
                case SqlContext.Code:
                    if (pair == SingleLineComment)
                    {
                        return context;
                    }
                    if (pair == MultiLineCommentStart)
                    {
                        context = SqlContext.BlockComment;
                        index++;
                    }
                    else if (pair == DollarQuote)
                    {
                        context = SqlContext.DollarQuoted;
                        index++;
                    }
                    else if (line[index] == '\'')
                    {
                        context = SqlContext.SingleQuoted;
                    }
                    else if (line[index] == '"')
                    {
                        context = SqlContext.DoubleQuoted;
                    }
                    break;

                case SqlContext.BlockComment:
                    if (pair == MultiLineCommentEnd)
                    {
                        context = SqlContext.Code;
                        index++;
                    }
                    break;

                case SqlContext.DollarQuoted:
                    if (pair == DollarQuote)
                    {
                        context = SqlContext.Code;
                        index++;
                    }
                    break;

                case SqlContext.SingleQuoted:
                    // A backslash inside a single-quoted literal skips the next character, so an
                    // escaped quote such as 'it\'s' does not end the literal.
                    if (line[index] == '\\')
                    {
                        index++;
                    }
                    else if (line[index] == '\'')
                    {
                        context = SqlContext.Code;
                    }
                    break;

                case SqlContext.DoubleQuoted:
                    // A doubled quote inside a quoted identifier closes and reopens it in two
                    // steps, so the identifier still ends in DoubleQuoted or Code correctly after
                    // both quotes.
                    if (line[index] == '"')
                    {
                        context = SqlContext.Code;
                    }
                    break;
            }
        }

        return context;
    }

    internal string CommentOutUseDatabaseStatement(string objectDefinition)
    {
        if (string.IsNullOrWhiteSpace(objectDefinition))
        {
            return objectDefinition;
        }

        // Fast path: a script without the phrase anywhere is returned unchanged and never split.
        if (!objectDefinition.Contains(UseDatabase, StringComparison.OrdinalIgnoreCase))
        {
            return objectDefinition;
        }

        string[] splittedLines = objectDefinition.Split(NewLine);
        bool isMultiLineCommentRunning = false;

        for (int index = 0; index < splittedLines.Length; index++)
        {
            string lineToAnalyse = RemoveLeadingComments(splittedLines[index], ref isMultiLineCommentRunning).TrimStart();

            if (string.IsNullOrEmpty(lineToAnalyse))
            {
                continue;
            }

            // The scan stops at the first real statement whatever it is, so only a leading USE
            // DATABASE is affected.
            if (!lineToAnalyse.StartsWith(UseDatabase, StringComparison.OrdinalIgnoreCase))
            {
                break;
            }

            // The comment marker goes before the original line, leading whitespace included, so
            // the line count and offsets of the following lines are unchanged.
            splittedLines[index] = SingleLineComment + splittedLines[index];
            break;
        }

        return string.Join(NewLine, splittedLines);
    }

    private static string RemoveLeadingComments(string line, ref bool inMultiLineComment)
    {
        if (string.IsNullOrWhiteSpace(line))
        {
            return string.Empty;
        }

        string lineToAnalyse = line.TrimStart();

        if (inMultiLineComment)
        {
            int multiLineCommentEnd = lineToAnalyse.IndexOf(MultiLineCommentEnd);

            if (multiLineCommentEnd >= 0)
            {
                inMultiLineComment = false;
                return lineToAnalyse.Substring(multiLineCommentEnd + MultiLineCommentEnd.Length).TrimStart();
            }

            return string.Empty;
        }


        if (!lineToAnalyse.StartsWith(SingleLineComment) && !lineToAnalyse.StartsWith(MultiLineCommentStart))
        {
            return lineToAnalyse;
        }

        if (lineToAnalyse.StartsWith(SingleLineComment))
        {
            return string.Empty;
        }

        if (lineToAnalyse.StartsWith(MultiLineCommentStart))
        {
            int multiLineCommentEnd = lineToAnalyse.IndexOf(
                MultiLineCommentEnd,
                MultiLineCommentStart.Length);

            if (multiLineCommentEnd >= 0)
            {
                return lineToAnalyse
                    .Substring(multiLineCommentEnd + MultiLineCommentEnd.Length)
                    .TrimStart();
            }

            inMultiLineComment = true;
            return string.Empty;
        }

        return lineToAnalyse;
    }
}
