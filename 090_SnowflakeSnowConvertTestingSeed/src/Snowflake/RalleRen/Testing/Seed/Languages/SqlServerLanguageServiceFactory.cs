using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Transact.Parser;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;
using Snowflake.SnowConvert.Testing.Seed.Registry;
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.Testing.Seed.Languages;

/// <summary>
/// SQL Server language service factory using the native Transact T-SQL parser.
/// </summary>
internal class SqlServerLanguageServiceFactory : SqlLanguageServiceFactory
{
    /// <inheritdoc />
    public override SourceDialect Dialect => SourceDialect.SqlServer;

    /// <remarks>
    /// T-SQL identifiers are delimited with square brackets: <c>[name]</c>.
    /// Also support double quotes (QUOTED_IDENTIFIER ON mode).
    /// </remarks>
    private static readonly (char Open, char Close)[] TSqlIdentifierDelimiters =
    [
        ('[', ']'),
        ('"', '"')
    ];

    /// <summary>
    /// Both EXEC and EXECUTE start a procedure call.
    /// </summary>
    protected override string ProcedurePatternCore => @"EXEC(UTE)?\s+";

    protected override IReadOnlyList<(char Open, char Close)> IdentifierDelimiters => TSqlIdentifierDelimiters;

    /// <inheritdoc />
    public override SqlParser GetParser()
    {
        return new TSqlParser(parsingErrorCustomizer: null);
    }

    /// <inheritdoc />
    public override int CountArrayResultSets(string convertedDdl)
    {
        return ReturnsArrayResultSetCounter.Count(convertedDdl);
    }

    // ==================== Abstract Method Implementations ====================

    /// <inheritdoc />
    public override bool EmitsDatabaseTokens => true;

    /// <inheritdoc />
    public override bool BindsProcedureArgumentsByName => true;

    /// <inheritdoc />
    /// <remarks>
    /// SQL Server TVFs return a <c>TSqlReturnsTableType</c>, which is treated as table-valued.
    /// </remarks>
    public override bool? IsTableValuedReturns(SqlReturnsType returnsType)
        => returnsType is TSqlReturnsTableType ? true : base.IsTableValuedReturns(returnsType);

    /// <inheritdoc />
    public override SqlSymbolKeyFactory GetSymbolKeyFactory() => TSqlSymbolKeyFactory.Instance;

    /// <inheritdoc />
    public override ILanguageMappings GetTypeMappings() => new TSqlMappings();

    /// <inheritdoc />
    public override SqlType GetTypeFromString(string typeString)
    {
        // Null or empty type names map to Unknown before either enum lookup is tried.
        if (string.IsNullOrEmpty(typeString))
            return SqlType.UnknownType;

        // First try TSqlType
        if (Enum.TryParse<TSqlType>(typeString, ignoreCase: true, out var tsqlType))
            return Enum.TryParse<SqlType>(tsqlType.ToString(), ignoreCase: true, out var sqlType) ? sqlType : (SqlType)tsqlType;

        // Names that are not T-SQL types fall back to the shared mapping.
        return base.GetTypeFromString(typeString);
    }

    // ==================== EXEC Template ====================

    /// <inheritdoc />
    /// <remarks>
    /// T-SQL EXEC template generation: every argument is bound by name; output
    /// parameters pass their own name with the OUTPUT keyword, all others take
    /// their test case slot.
    /// </remarks>
    public override string GetExecTemplate(CodeUnitWithSignatureTest procedure)
    {
        var execute = new SqlExecute.Builder
        {
            ExecuteStart = new SqlExecuteStart.Builder().Build()
        };
        var body = execute.GetExecuteBodyBuilder<TSqlExecuteBody, TSqlExecuteBody.Builder>(TSqlExecuteBody.Factory);
        body.GetModuleNameBuilder<TSqlModuleName, TSqlModuleName.Builder>(TSqlModuleName.Factory)
            .GetNameBuilder<SqlSimpleName, SqlSimpleName.Builder>(SqlSimpleName.Factory)
            .Name = GenerateCodeUnitName(procedure);

        // With no parameters the EXEC is printed with the module name only and no argument list.
        if (!procedure.OrderedParameters.Any())
            return PrettyPrint(execute.Build());

        var orderedParams = procedure.OrderedParameters.ToList();
        var args = orderedParams.Select((param, index) =>
        {
            var argument = new TSqlExecuteProcedureArg.Builder();
            argument.GetNameBuilder<SqlSimpleName, SqlSimpleName.Builder>(SqlSimpleName.Factory)
                .Name = param.Name;
            // Binding each argument by name keeps the call valid whatever order the parameters are
            // listed in.
            argument.Assign = true;
            if (param.IsOutput)
            {
                // An output argument passes the variable of the same name that the pre-execute
                // template declared, e.g. "@total = @total OUTPUT".
                argument.GetValueBuilder<TSqlSingleNameExpr, TSqlSingleNameExpr.Builder>(TSqlSingleNameExpr.Factory)
                    .Name = param.Name;
                argument.Output = TSqlOutOrOutputKeyword.Output;
            }
            else
            {
                // Non-output arguments take a placeholder holding the parameter's test case index
                // rather than a concrete value.
                argument.GetValueBuilder<SqlInterpolationExpr, SqlInterpolationExpr.Builder>(SqlInterpolationExpr.Factory)
                    .GetExprBuilder<SqlLiteralExpr, SqlLiteralExpr.Builder>(SqlLiteralExpr.Factory)
                    .Literal = procedure.GetTestCaseIndex(param);
            }

            // Every argument but the last carries a comma, so with three parameters only the first
            // two get one and the list never ends in a comma.
            if (index < orderedParams.Count - 1)
                argument.Comma = true;

            return argument.Build();
        }).ToArray<TSqlExecuteArg>();
        body.Parameters = Zenletia.Common.AST.Sequence.Create<TSqlExecuteArg>(args);
        return PrettyPrint(execute.Build());
    }

    /// <inheritdoc />
    /// <remarks>
    /// T-SQL requires output variables to be declared before the EXEC call.
    /// </remarks>
    public override string GetPreExecuteTemplate(CodeUnitWithSignatureTest procedure)
    {
        // Only output parameters get a DECLARE, one per line in parameter order; inputs are passed
        // inline in the EXEC.
        var declarations = procedure.OrderedParameters
            .Where(p => p.IsOutput)
            .Select(parameter =>
            {
                var sqlType = WithSafeMaxPrecision(parameter.Type.Value);
                var inputIndex = procedure.GetTestCaseIndex(parameter);
                // The doubled braces in the interpolated string emit a literal placeholder, e.g.
                // index 2 gives "= {2};", which the test case value later fills.
                return $"DECLARE {parameter.Name} {sqlType} = {{{inputIndex}}};";
            });

        var result = string.Join(Environment.NewLine, declarations);
        // With no output parameters the joined string is empty, so null is returned instead of an
        // empty template.
        return !string.IsNullOrEmpty(result) ? result : null;
    }

    /// <inheritdoc />
    public override string GetDeclaration(CodeUnitWithSignatureTest procedure, ProcedureParameter param)
    {
        if (!param.IsOutput)
            return null;

        var sqlType = WithSafeMaxPrecision(param.Type.Value);
        var inputIndex = procedure.GetTestCaseIndex(param);

        // Same form as the pre-execute declarations but without the trailing semicolon; non-output
        // parameters return null.
        return $"DECLARE {param.Name} {sqlType} = {{{inputIndex}}}";
    }

    /// <summary>
    /// Returns the T-SQL type declaration with the widest precision for
    /// output parameters. The C# type from the seed framework doesn't carry
    /// length information, so we default to MAX precision which works for any data.
    /// </summary>
    private static string WithSafeMaxPrecision(SqlType type) => type switch
    {
        SqlType.Varchar => "VARCHAR(MAX)",
        SqlType.NVarchar => "NVARCHAR(MAX)",
        SqlType.Varbinary => "VARBINARY(MAX)",
        SqlType.Char => "CHAR(8000)",
        SqlType.NChar => "NCHAR(4000)",
        SqlType.Binary => "BINARY(8000)",
        SqlType.Decimal or SqlType.Numeric => "DECIMAL(38,18)",
        _ => type.ToString().ToUpperInvariant()
    };

    /// <inheritdoc />
    public override IReadOnlySet<ObjectType> ArrayResultSetObjectTypes { get; } = new[]
    {
        ObjectType.Procedure
    }.ToFrozenSet();
}
