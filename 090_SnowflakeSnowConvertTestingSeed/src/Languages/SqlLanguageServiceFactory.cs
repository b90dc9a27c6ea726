using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;
using Snowflake.SnowConvert.Testing.Seed.Models;
using Snowflake.SnowConvert.Testing.Seed.Parsers;
using Snowflake.SnowConvert.Testing.Seed.Registry;
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Testing.Seed.Languages;

/// <summary>
/// Base implementation of <see cref="ILanguageServiceFactory"/> for SQL dialects.
/// Contains logic shared across all SQL dialects (AnsiSQL, T-SQL, etc.)
/// Algebraic dialect-specific rules are written in cases where the switch between options is trivial
/// Procedural dialect-specific rules subclass <see cref="SqlLanguageServiceFactory"/> and override virtual methods.
/// Algebraic dialects don't need further subclassing at the moment, but we keep the class non-sealed
/// in case a future AnsiSQl dialect (with different keywords like T-SQL's TOP and BIT_AND) needs to
/// subclass it for specialized handling.
/// </summary>
internal class SqlLanguageServiceFactory : ILanguageServiceFactory
{
    private SourceDialect _dialect;

    public SqlLanguageServiceFactory(SourceDialect dialect = SourceDialect.Unknown)
    {
        _dialect = dialect;
        ArrayResultSetObjectTypes = FrozenSet<ObjectType>.Empty;
    }

    public virtual SourceDialect Dialect => _dialect;

    protected virtual string ProcedurePatternCore => "CALL\\s+";

    protected virtual string FunctionExecTrailer => string.Empty;

    public virtual SqlParser GetParser() => new();

    public virtual bool? IsTableValuedReturns(SqlReturnsType returnsType)
        => returnsType is SqlReturnsDataType ? false : null;

    public virtual SqlSymbolKeyFactory GetSymbolKeyFactory() => SqlSymbolKeyFactory.Instance;

    public virtual ILanguageMappings GetTypeMappings() => new AnsiMappings();

    /// <summary>
    /// A factory built for Unknown accepts every dialect; any other accepts only its own.
    /// </summary>
    public virtual bool SupportsDialect(SourceDialect dialect) => dialect == Dialect ||
                                                 Dialect == SourceDialect.Unknown;

    public virtual bool AppearsInCall(ParameterModeKind mode) => true;

    public virtual bool NeedsTestCaseSlot(ParameterModeKind mode) => AppearsInCall(mode);

    public virtual string? GetPreExecuteTemplate(CodeUnitWithSignatureTest procedure) => null;

    public virtual string? GetDeclaration(CodeUnitWithSignatureTest procedure, ProcedureParameter param) =>
        null;

    /// <summary>
    /// A non-procedure with output parameters skips run-step validation.
    /// </summary>
    public virtual bool ShouldValidateRunStep(CodeUnitWithSignatureTest codeUnit) =>
        // Procedures are always validated
        codeUnit.CallShape.ObjectType == ObjectType.Procedure ||
        // Other code units only when they have no output parameters
        !codeUnit.HasOutputParameters;

    public virtual int CountArrayResultSets(string convertedDdl) => 0;

    public virtual IReadOnlySet<ObjectType> ArrayResultSetObjectTypes { get; }

    /// <summary>
    /// Identifier-name delimiters, as (open, close) pairs; a doubled close inside a
    /// delimited name stands for a literal close. Algebraic SQL identifiers are double-quoted.
    /// Dialects override when their catalog uses multiple styles: the T12 family accepts
    /// <c>"..."</c>, <c>[...]</c> and <c>'...'</c> for the same name.
    /// </summary>
    protected virtual IReadOnlyList<(char Open, char Close)> IdentifierDelimiters =>
        AnsiIdentifierDelimiters;

    /// <summary>
    /// Lexical pattern for a known invocation target (procedure or macro): optionally
    /// schema-qualified, followed by <c>(</c>.
    /// </summary>
    protected string KnownCallPattern(IEnumerable<string> names)
        => KnownNamePattern(names) + @"\s*\(";

    /// <summary>
    /// Lexical pattern for a known schema-qualified name: <c>"schema"."name"</c>,
    /// <c>schema.name</c>, bare, or delimited per <see cref="IdentifierDelimiters"/>.
    /// No <c>(</c> is required; the caller supplies the context (call parens, implicit
    /// call continuation, table positions).
    /// </summary>
    protected string KnownNamePattern(IEnumerable<string> names)
    {
        IReadOnlyList<(char Open, char Close)> delimiters = IdentifierDelimiters;
        // One alternative per delimiter style plus a bare word of letters, digits, underscore, $
        // and #; a doubled close counts as a literal close, so a delimited part never ends early
        // on an escaped quote.
        var qualifier = string.Join("|",
            delimiters
                .Select(d =>
                    $@"\{d.Open}(?:[^\{d.Close}]|\{d.Close}\{d.Close})+\{d.Close}")
                .Append(@"[\w$#]+"));
        // Each name is stripped of its own delimiters, then offered bare and re-wrapped in every
        // delimiter style with the close doubled, so a catalog name written as "A""B" matches A"B,
        // "A""B" and any other configured style.
        var parts = names.Select(name => UndelimitedName(name, delimiters))
            .SelectMany(name => delimiters
                .Select(d => $@"\{d.Open}{Regex.Escape(name.Replace($"{d.Close}", $"{d.Close}{d.Close}"))}\{d.Close}")
                .Prepend(Regex.Escape(name)));
        // Any number of qualifier parts, each followed by a dot with optional spaces, may come
        // before the known name, so database.schema.name and schema.name both match without the
        // qualifiers being checked.
        return $@"(?:(?:{qualifier})\s*\.\s*)*(?:{string.Join("|", parts)})";
    }

    /// <summary>
    /// The name with its delimiters stripped (for the pattern's unquoted alternative);
    /// undelimited names pass through unchanged.
    /// </summary>
    private static string UndelimitedName(string name, IReadOnlyList<(char Open, char Close)> delimiters)
    {
        // The first delimiter pair that wraps the name wins; the order of IdentifierDelimiters
        // decides ties.
        foreach (var (open, close) in delimiters)
        {
            // Requires both ends to carry the same delimiter pair; a lone quote or a one-character
            // name passes through as it stands.
            if (name.Length >= 2 && name[0] == open && name[^1] == close)
            {
                // Undoes the doubled-close escape so the bare alternative matches the literal
                // name.
                return name[1..^1].Replace($"{close}{close}", $"{close}");
            }
        }

        return name;
    }

    /// <summary>
    /// True for engines that emit database tokens in query-log call statements and therefore
    /// match on database, schema and name rather than on schema plus name.
    /// </summary>
    public virtual bool EmitsDatabaseTokens => false;

    /// <summary>
    /// True when the engine binds named call arguments by the routine's declared parameter
    /// names (PostgreSQL <c>p =&gt; ...</c>), in any order.
    /// </summary>
    public virtual bool BindsProcedureArgumentsByName => false;

    /// <summary>
    /// Matches call statements with an optional CALL prefix (procedure call pattern).
    /// </summary>
    protected Regex BuildStatementPattern(IReadOnlySet<string>? functionNames)
        => functionNames is null or { Count: 0 }
            ? new("^\\s*" + ProcedurePatternCore, RegexOptions.IgnoreCase | RegexOptions.Compiled)
            : new("^\\s*(" + ProcedurePatternCore + "|" +
                  @"SELECT\s+" + KnownCallPattern(functionNames) + "|" +
                  @"SELECT\s+\*\s+FROM\s+(?:" +
                  @"TABLE\s*\(\s*)?" + KnownCallPattern(functionNames) + ")",
                  RegexOptions.IgnoreCase | RegexOptions.Compiled);

    public virtual IQueryLogReadStrategy GetQueryLogReadStrategy(
        IScaiLogger logger,
        CsvQueryConfiguration? csvConfig = null,
        IReadOnlySet<string>? knownFunctionNames = null,
        IReadOnlySet<string>? knownProcedureNames = null)
    {
        // A configuration the caller gave keeps its own statement pattern; a pattern is only built
        // when none was set.
        csvConfig ??= new CsvQueryConfiguration();
        // For SQL dialects, we include both procedure calls and SELECT function calls
        csvConfig.StatementPattern ??= BuildStatementPattern(knownFunctionNames);

        return new CsvQueryLogReadStrategy(logger, csvConfig);
    }

    public virtual string PrepareLoggedStatement(string statement) => statement;

    public virtual ISqlNodeWithSignatureCall? FindLoggedCall(ICompound root,
        IReadOnlySet<string> procedureCallNames)
        => root.DescendentCompounds().FirstOrDefault(node => node is ISqlNodeWithSignatureCall) as
            ISqlNodeWithSignatureCall;

    public virtual IEnumerable<string> GetCallNames(CodeUnitWithSignatureTest codeUnit)
        => WithSchemaQualifiedName(codeUnit.SchemaName, StripIdentifierQuotes(codeUnit.ScopeName));

    /// <summary>
    /// The bare call name, plus the schema-qualified form when the schema is a present
    /// name part. The database part is never added.
    /// </summary>
    protected static IEnumerable<string> WithSchemaQualifiedName(string schema, string callName) =>
        IsNamePart(schema)
            ? [callName, $"{StripIdentifierQuotes(schema)}.{callName}"]
            : [callName];

    /// <summary>
    /// Whether a converted-name part is present and not the absent-database sentinel.
    /// </summary>
    protected static bool IsNamePart(
        [NotNullWhen(true)] string? part) =>
        !string.IsNullOrEmpty(part) && !RegistrySentinels.IsAbsentDatabase(part);

    /// <summary>
    /// Default algebraic SQL expected-type resolution: the type name is parsed
    /// case-insensitively as a <see cref="SqlType"/>; anything else is unknown.
    /// </summary>
    public virtual SqlType GetTypeFromString(string typeString)
    {
        // Null and empty both map to Unknown, so Enum.TryParse never sees them.
        if (string.IsNullOrEmpty(typeString))
        {
            return SqlType.UnknownType;
        }

        // Only names that parse as SqlType members are recognised; any other spelling, such as one
        // with a length or precision suffix, falls to Unknown.
        return Enum.TryParse(typeString, ignoreCase: true, out SqlType type)
            ? type
            : SqlType.UnknownType;
    }

    /// <summary>
    /// The engine renders the call relative to the current namespace when the routine's
    /// schema and database match it, leaving two- (or one-)part names; the second-to-last
    /// part is the schema. Database-sensitive dialects (T-SQL) must override.
    /// </summary>
    public virtual string ResolveCallSchema(IReadOnlyList<string> nameParts) =>
        nameParts.Count >= 2 ? nameParts[^2] : string.Empty;

    /// <summary>
    /// Macros are executed with the same template as procedures.
    /// </summary>
    public virtual string GetMacroExecTemplate(CodeUnitWithSignatureTest macro) =>
        GetExecTemplate(macro);

    public virtual string GetExecTemplate(CodeUnitWithSignatureTest procedure)
    {
        // Every parameter, output ones included, appears in the call with a placeholder slot.
        IEnumerable<ProcedureParameter>
            inputParams = procedure.OrderedParameters;

        SqlCall.Builder builder = new();
        SqlRoutineInvocation.Builder invocationBuilder =
            builder.GetRoutineInvocationBuilder<SqlRoutineInvocation, SqlRoutineInvocation.Builder>(SqlRoutineInvocation.Factory);

        invocationBuilder.GetRoutineNameBuilder<SqlSimpleName, SqlSimpleName.Builder>(SqlSimpleName.Factory).Name = GenerateCodeUnitName(procedure);

        SqlArgumentList.Builder argsBuilder = invocationBuilder.GetArgumentListBuilder();

        // With no input parameters the call still prints with an explicit empty argument list.
        if (!inputParams.Any())
        {
            argsBuilder.Arguments = Sequence<SqlArgumentBase, SqlComma>.Empty;
            SqlCall callNode = builder.Build();
            return PrettyPrint(callNode);
        }

        IEnumerable<SqlArgument> arguments = inputParams.Select(param =>
        {
            SqlArgument.Builder argumentBuilder = new();
            SqlLiteralExpr.Builder literalBuilder =
                argumentBuilder.GetExprBuilder<SqlInterpolationExpr, SqlInterpolationExpr.Builder>(SqlInterpolationExpr.Factory)
                               .GetExprBuilder<SqlLiteralExpr, SqlLiteralExpr.Builder>(SqlLiteralExpr.Factory);
            // Each argument becomes a numbered placeholder taken from the code unit's test-case
            // index, so filled-in test values line up with parameter positions rather than with
            // the order in this list.
            literalBuilder.Literal = procedure.GetTestCaseIndex(param);
            return argumentBuilder.Build();
        });

        argsBuilder.Arguments = Sequence.Create<SqlArgumentBase, SqlComma>([.. arguments]);

        SqlCall call = builder.Build();

        return PrettyPrint(call);
    }

    public virtual string GetFunctionExecTemplate(CodeUnitWithSignatureTest function)
    {
        string name = GenerateCodeUnitName(function);
        // Doubled braces print literal braces, so index 0 renders as {0}; the placeholders follow
        // TestCaseParameters order.
        string argsSql = string.Join(", ", function.TestCaseParameters.Select(p => $"{{{function.GetTestCaseIndex(p)}}}"));

        // Table-valued functions are called in FROM
        if (function.IsTableValued)
        {
            // The table-valued form returns every column, so no alias is added.
            return $"SELECT * FROM {RenderTableFunctionCall(name, argsSql)}";
        }

        // The result column takes the routine's own name without its surrounding double quotes,
        // then is requoted so the alias keeps its case.
        string columnName = StripIdentifierQuotes(function.ScopeName);
        // Trailing clause (e.g. FROM DUAL for Oracle) never contains placeholders, so
        // appending keeps parameter indices stable for GenerateTestCaseContent
        string trailer = FunctionExecTrailer.Length > 0 ? " " + FunctionExecTrailer : string.Empty;
        // With name S.F, indices 0 and 1 and no trailer this gives SELECT S.F({0}, {1}) AS "F".
        return $"SELECT {name}({argsSql}) AS \"{columnName}\"{trailer}";
    }

    protected virtual string RenderTableFunctionCall(string name, string args) => $"{name}({args})";

    internal static string StripIdentifierQuotes(string name) =>
        name.Length >= 2 && name[0] == '"' && name[^1] == '"'
            ? name[1..^1]
            : name;

    protected string PrettyPrint(ICompound node)
    {
        StringWriter stringWriter = new();

        // Use Spaced token style (3:3)
        node.Services.PrettyPrinter.Print(node, stringWriter, PrettyPrinterOptions.Spaced(3, 3));
        return stringWriter.ToString();
    }

    public virtual object NormalizeTestCaseValue(ProcedureParameter param, object value) => value;

    public virtual string RenderCursorReference(CodeUnitWithSignatureTest procedure,
        ProcedureParameter param)
        => $"{{{procedure.GetTestCaseIndex(param)}}}";

    /// <summary>
    /// Generates a fully qualified name for a procedure.
    /// Format: [database.][schema.]procedureName
    /// </summary>
    /// <param name="procedure">The procedure to generate name for</param>
    protected virtual string GenerateCodeUnitName(CodeUnitWithSignatureTest procedure)
    {
        List<string> nameParts =
        [
            procedure.DatabaseName,
            procedure.SchemaName,
            procedure.ScopeName
        ];

        // Empty parts and the absent-database sentinel are dropped, so a routine with no database
        // renders as schema.name and one with neither as the bare name.
        return string.Join('.', nameParts.Where(IsNamePart));
    }

    private static readonly (char Open, char Close)[] AnsiIdentifierDelimiters = [('"', '"')];
}
