using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Ora.Parser;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;
using Snowflake.SnowConvert.Testing.Seed.Models;
using Snowflake.SnowConvert.Testing.Seed.Parsers;
using Snowflake.SnowConvert.Testing.Seed.Registry;

namespace Snowflake.SnowConvert.Testing.Seed.Languages;

internal partial class OracleLanguageServiceFactory : SqlLanguageServiceFactory
{
    public override SourceDialect Dialect => SourceDialect.Oracle;

    protected override string ProcedurePatternCore => @"(CALL|DECLARE|BEGIN)\s+";

    protected override string FunctionExecTrailer => "FROM DUAL";

    public override SqlParser GetParser() => new OraParser(null);

    public override SqlSymbolKeyFactory GetSymbolKeyFactory() => SqlSymbolKeyFactory.Instance;

    public override ILanguageMappings GetTypeMappings() => new OraMappings();

    /// <summary>
    /// Pure OUT parameters get no test-case slot because they are declared holders rather than
    /// inputs.
    /// </summary>
    public override bool NeedsTestCaseSlot(ParameterModeKind mode) => mode != ParameterModeKind.Out;

    public override bool ShouldValidateRunStep(CodeUnitWithSignatureTest codeUnit) =>
        codeUnit.CallShape.ObjectType == ObjectType.Procedure;

    /// <summary>
    /// Resolves Oracle type names (e.g., "VARCHAR2", "NUMBER") through <c>OraType</c> before falling back
    /// to the base resolution.
    /// </summary>
    public override SqlType GetTypeFromString(string typeString)
    {
        if (string.IsNullOrEmpty(typeString))
        {
            return SqlType.UnknownType;
        }

        // OraType names are tried first, so an Oracle name that also exists in the base resolution
        // maps through the OraType value.
        if (Enum.TryParse<OraType>(typeString, ignoreCase: true, out var oraType))
        {
            return (SqlType)oraType;
        }

        return base.GetTypeFromString(typeString);
    }

    public override string GetExecTemplate(CodeUnitWithSignatureTest procedure)
    {
        // Oracle passes arguments by position, so every parameter, including each OUT, keeps its
        // place in the argument list.
        var allParams = procedure.OrderedParameters.ToList();
        var codeUnitName = GenerateCodeUnitName(procedure);

        // Oracle: positional arguments
        var argList = allParams.Count == 0
            ? string.Empty
            : string.Join(
                ", ",
                allParams.Select(param =>
                    param.IsOutput ? param.Name : $"{{{procedure.GetTestCaseIndex(param)}}}"
                )
            );

        return codeUnitName + "(" + argList + ");";
    }

    public override string GetDeclaration(CodeUnitWithSignatureTest procedure, ProcedureParameter param)
    {
        if (!param.IsOutput)
        {
            // Only OUT holders (pure and IN OUT) are declared.
            return null!;
        }

        // Prefer the source type name over the normalised one.
        var typeName = param.SourceTypeName ?? param.Type.Name;

        // Character types need an explicit length in an Oracle declaration.
        // 32767 is the maximum VARCHAR2 length in PL/SQL.
        if (Regex.IsMatch(typeName, @"^(VARCHAR2|VARCHAR|CHAR|NVARCHAR2|NCHAR)$", RegexOptions.IgnoreCase))
        {
            typeName += "(32767)";
        }

        return param.IsPureOut ? $"{param.Name} {typeName}" : $"{param.Name} {typeName} := {{{procedure.GetTestCaseIndex(param)}}}";
    }

    public override string? GetPreExecuteTemplate(CodeUnitWithSignatureTest procedure) => null;

    public override string RenderCursorReference(CodeUnitWithSignatureTest procedure, ProcedureParameter param)
    {
        // Pure OUTs are declared holders, so they are referenced by name.
        if (param.IsPureOut)
        {
            return param.Name;
        }

        return base.RenderCursorReference(procedure, param);
    }

    public override IQueryLogReadStrategy GetQueryLogReadStrategy(
        IScaiLogger logger,
        CsvQueryConfiguration? csvConfig = null,
        IReadOnlySet<string>? knownFunctionNames = null,
        IReadOnlySet<string>? knownProcedureNames = null
    )
    {
        var resolvedConfig = csvConfig ?? new CsvQueryConfiguration();

        // The logged statement text defaults to the SQL_TEXT field; an explicit column name wins.
        resolvedConfig.ColumnName ??= "SQL_TEXT";

        // Oracle's own pattern keys its procedure and function alternatives on the known names, when
        // there are any; an explicit pattern wins.
        resolvedConfig.StatementPattern ??= BuildOracleStatementPattern(
            ProcedurePatternCore,
            knownFunctionNames,
            knownProcedureNames
        );

        return new CsvQueryLogReadStrategy(logger, resolvedConfig);
    }

    private Regex BuildOracleStatementPattern(
        string procedurePatternCore,
        IReadOnlySet<string>? functionNames,
        IReadOnlySet<string>? procedureNames
    )
    {
        // With no known names, any statement starting with CALL, DECLARE or BEGIN matches.
        bool hasProcedures = procedureNames is { Count: > 0 };
        bool hasFunctions = functionNames is { Count: > 0 };
        if (!hasProcedures && !hasFunctions)
        {
            return new Regex(@"^\s*" + procedurePatternCore, RegexOptions.IgnoreCase | RegexOptions.Compiled);
        }

        var alternatives = new List<string> { @"CALL\s+", @"DECLARE\s+" };

        // With known procedures the BEGIN alternative is keyed on their names, followed by a name
        // boundary; otherwise it stays the catch-all procedure alternative.
        alternatives.Add(
            hasProcedures ? @"BEGIN\s+" + KnownNamePattern(procedureNames!) + @"(?![\w$#])" : @"BEGIN\s+"
        );

        if (hasFunctions)
        {
            var callPattern = KnownCallPattern(functionNames!);
            alternatives.Add(@"SELECT\s+" + callPattern);
            // This also covers table functions read through SELECT * FROM TABLE(fn(...)).
            alternatives.Add(@"SELECT\s+\*\s+FROM\s+(?:TABLE\s*\(\s*)?" + callPattern);
        }

        return new Regex(@"^\s*(" + string.Join("|", alternatives) + ")", RegexOptions.IgnoreCase | RegexOptions.Compiled);
    }

    /// <summary>
    /// Drops the <c>;</c> that follows a block's closing <c>END</c>, so a logged statement such as
    /// <c>BEGIN ...; END;</c> ends with <c>END</c>. Any other statement is returned unchanged.
    /// </summary>
    public override string PrepareLoggedStatement(string statement)
    {
        var trimmed = statement.TrimEnd();
        // Only the final semicolon is dropped, and the trailing whitespace goes with it, so "BEGIN
        // p(1); END; " becomes "BEGIN p(1); END".
        return BlockEndRegex().IsMatch(trimmed) ? trimmed[..^1] : statement;
    }

    [GeneratedRegex(@"\bEND\s*;\z", RegexOptions.IgnoreCase)]
    private static partial Regex BlockEndRegex();

    /// <summary>
    /// Locates the procedure call of a logged anonymous block: a single <c>OraPlSqlBlock</c> whose body
    /// holds a single statement that is a single <c>OraPlProcedureCall</c> to a known procedure.
    /// </summary>
    /// <remarks>
    /// A statement that is not a single PL/SQL block falls back to the base lookup; a block of any other
    /// shape, or one calling an unknown procedure, yields no call.
    /// </remarks>
    public override ISqlNodeWithSignatureCall? FindLoggedCall(ICompound root, IReadOnlySet<string> procedureCallNames)
    {
        // Keywords and punctuation are skipped, so the block must be the only meaningful child of
        // the root.
        if (StructuralChildren(root) is not [OraPlSqlBlock block])
        {
            return base.FindLoggedCall(root, procedureCallNames);
        }

        if (StructuralChildren(block) is [OraPlBody body]
            && StructuralChildren(body) is [OraStat stat]
            && StructuralChildren(stat) is [OraPlProcedureCall call]
            && call.GetName() is { } name
            && procedureCallNames.Contains(
                string.Join('.', name.Names.Select(StripIdentifierQuotes))
            ))
        {
            return call;
        }

        return null;
    }

    private static List<ICompound> StructuralChildren(ICompound node) =>
        node.Children(false)
            .OfType<ICompound>()
            .Where(child => child is not (SqlKeyword or SqlPunctuator))
            .ToList();

    /// <summary>
    /// Packaged units are named schema.package.unit, and any empty parts are dropped by IsNamePart.
    /// </summary>
    protected override string GenerateCodeUnitName(CodeUnitWithSignatureTest procedure) =>
        procedure.SourceMetadata?.Package is { } package && !string.IsNullOrEmpty(package)
            ? string.Join('.', new List<string?> { procedure.SchemaName, package, procedure.ScopeName }.Where(IsNamePart))
            : base.GenerateCodeUnitName(procedure);

    public override IEnumerable<string> GetCallNames(CodeUnitWithSignatureTest codeUnit) =>
        codeUnit.SourceMetadata?.Package is { } package && IsNamePart(package)
            ? WithSchemaQualifiedName(
                codeUnit.SchemaName,
                $"{StripIdentifierQuotes(package)}.{StripIdentifierQuotes(codeUnit.ScopeName)}"
            )
            : base.GetCallNames(codeUnit);

    public override string ResolveCallSchema(IReadOnlyList<string> nameParts) =>
        // A packaged subprogram's name is owner.package.subprogram — the schema is the third part from the end.
        nameParts.Count >= 3 ? nameParts[^3] : base.ResolveCallSchema(nameParts);
}
