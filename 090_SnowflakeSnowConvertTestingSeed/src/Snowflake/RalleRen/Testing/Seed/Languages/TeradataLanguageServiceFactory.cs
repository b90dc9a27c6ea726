using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Sql.Parser;
using Miberia.T12Data.SymbolTable;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;
using Snowflake.SnowConvert.Testing.Seed.Registry;
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.Testing.Seed.Languages;

/// <summary>
/// Teradata language service factory using the native Teradata parser.
/// </summary>
internal class TeradataLanguageServiceFactory : SqlLanguageServiceFactory
{
    /// <inheritdoc />
    public override SourceDialect Dialect => SourceDialect.Teradata;

    /// <summary>
    /// Both CALL and EXEC/EXECUTE are recognized as procedure invocations.
    /// </summary>
    protected override string ProcedurePatternCore => @"(CALL|EXEC(UTE)?)\s+";

    /// <summary>
    /// OUT arguments are passed by their own name rather than a test-case
    /// value, so OUT slots need no test-case entry.
    /// </summary>
    public override bool NeedsTestCaseSlot(ParameterModeKind mode)
        => mode != ParameterModeKind.Out;

    /// <inheritdoc />
    public override SqlParser GetParser()
    {
        return new TdParser(parsingErrorCustomizer: null);
    }

    /// <inheritdoc />
    public override int CountArrayResultSets(string convertedDdl)
    {
        return ReturnsArrayResultSetCounter.Count(convertedDdl);
    }

    // ==================== Abstract Method Implementations ====================

    /// <inheritdoc />
    public override SqlSymbolKeyFactory GetSymbolKeyFactory() => SqlSymbolKeyFactory.Instance;

    /// <inheritdoc />
    public override ILanguageMappings GetTypeMappings() => new TdMappings();

    /// <inheritdoc />
    public override SqlType GetTypeFromString(string typeString)
    {
        if (string.IsNullOrEmpty(typeString))
            return SqlType.UnknownType;

        if (Enum.TryParse<TdType>(typeString, ignoreCase: true, out var tdType))
            return (SqlType)tdType;

        return base.GetTypeFromString(typeString);
    }

    // ==================== CALL Template ====================

    /// <inheritdoc />
    /// <remarks>
    /// Teradata doesn't use OUTPUT keywords in CALL statements.
    /// Pure OUT parameters are passed by name, all others take their test case slot.
    /// </remarks>
    public override string GetExecTemplate(CodeUnitWithSignatureTest procedure)
    {
        var orderedParams = procedure.OrderedParameters.ToList();

        var call = new SqlCall.Builder();
        var routineInvocation = call.GetRoutineInvocationBuilder<SqlRoutineInvocation, SqlRoutineInvocation.Builder>(SqlRoutineInvocation.Factory);
        routineInvocation.GetRoutineNameBuilder<SqlSimpleName, SqlSimpleName.Builder>(SqlSimpleName.Factory)
            .Name = GenerateCodeUnitName(procedure);
        var argumentList = routineInvocation.GetArgumentListBuilder();
        // An empty argument sequence is set explicitly so the CALL prints with an empty argument
        // list.
        if (orderedParams.Count == 0)
        {
            argumentList.Arguments = Zenletia.Common.AST.Sequence<SqlArgumentBase, SqlComma>.Empty;
            return PrettyPrint(call.Build());
        }

        var args = orderedParams.Select(param =>
        {
            var argument = new SqlArgument.Builder();
            // Pure OUT parameters are passed by their own name; IN and INOUT parameters take their
            // test case slot.
            if (param.IsPureOut)
            {
                argument.GetExprBuilder<SqlSingleNameExpr, SqlSingleNameExpr.Builder>(SqlSingleNameExpr.Factory)
                    .Name = param.Name;
            }
            else
            {
                argument.GetExprBuilder<SqlInterpolationExpr, SqlInterpolationExpr.Builder>(SqlInterpolationExpr.Factory)
                    .GetExprBuilder<SqlLiteralExpr, SqlLiteralExpr.Builder>(SqlLiteralExpr.Factory)
                    .Literal = procedure.GetTestCaseIndex(param);
            }
            return argument.Build();
        }).ToArray<SqlArgumentBase>();
        // The comma-separated sequence puts the commas between arguments, so none are added per
        // argument as in the T-SQL builder.
        argumentList.Arguments = Zenletia.Common.AST.Sequence.Create<SqlArgumentBase, SqlComma>(args);

        return PrettyPrint(call.Build());
    }

    /// <inheritdoc />
    /// <remarks>
    /// Teradata does not require variable declarations for CALL/OUT params in the way T-SQL does.
    /// </remarks>
    public override string GetPreExecuteTemplate(CodeUnitWithSignatureTest procedure)
    {
        // No pre-execute block is emitted for Teradata.
        return null;
    }

    /// <inheritdoc />
    /// <remarks>
    /// Teradata macros are executed with <c>EXEC db.macro(a, b);</c>.
    /// </remarks>
    public override string GetMacroExecTemplate(CodeUnitWithSignatureTest macro)
    {
        // OUT parameters get no argument in the macro EXEC.
        var orderedParams = macro.OrderedParameters
            .Where(p => p.Mode != ParameterModeKind.Out)
            .ToList();

        var execute = new SqlExecute.Builder
        {
            ExecuteStart = new SqlExecuteStart.Builder().Build()
        };
        var body = execute.GetExecuteBodyBuilder<SqlExecuteBodyName, SqlExecuteBodyName.Builder>(SqlExecuteBodyName.Factory);
        body.GetNameBuilder<SqlSingleNameExpr, SqlSingleNameExpr.Builder>(SqlSingleNameExpr.Factory)
            .Name = GenerateCodeUnitName(macro);

        // A macro with no non-OUT parameters is executed by name alone, with no parentheses.
        if (orderedParams.Count == 0)
            return PrettyPrint(execute.Build());

        var argumentList = new SqlExecuteBodyArgumentList.Builder();
        var arguments = argumentList.GetArgumentListBuilder();
        var args = orderedParams.Select(param =>
        {
            var argument = new SqlArgument.Builder();
            argument.GetExprBuilder<SqlInterpolationExpr, SqlInterpolationExpr.Builder>(SqlInterpolationExpr.Factory)
                .GetExprBuilder<SqlLiteralExpr, SqlLiteralExpr.Builder>(SqlLiteralExpr.Factory)
                .Literal = macro.GetTestCaseIndex(param);
            return argument.Build();
        }).ToArray<SqlArgumentBase>();
        arguments.Arguments = Zenletia.Common.AST.Sequence.Create<SqlArgumentBase, SqlComma>(args);
        // The argument list is attached as an execute option of the EXEC body.
        body.ExecuteOptionsBuilder.Add(argumentList.Build());

        return PrettyPrint(execute.Build());
    }

    /// <inheritdoc />
    /// <remarks>
    /// A PERIOD value such as <c>'(2024-01-01, 2024-12-31)'</c> is split into
    /// its begin and end bounds, joined with a <c>*</c> delimiter.
    /// </remarks>
    public override object NormalizeTestCaseValue(ProcedureParameter param, object value)
    {
        if (value is not string s)
            return value;

        // Only PERIOD parameters are split.
        if (param.SourceTypeName == null || !param.SourceTypeName.StartsWith("PERIOD", StringComparison.OrdinalIgnoreCase))
            return value;

        // Teradata PERIOD shorthand form: PERIOD ('begin','end')
        // Strip optional PERIOD keyword, then the outer quote+paren wrapping,
        // then split on the first unquoted comma to get begin and end.
        var inner = s.Trim();
        // Six characters is the length of the PERIOD keyword; the rest is trimmed so the quote and
        // parenthesis checks see the wrapping.
        if (inner.StartsWith("PERIOD", StringComparison.OrdinalIgnoreCase))
            inner = inner[6..].Trim();

        // Outer quotes first, then outer parentheses.
        if (inner.Length >= 2 && inner[0] == '\'' && inner[^1] == '\'')
            inner = inner[1..^1].Trim();

        // Parentheses are stripped after the quotes, so the order matches a value written as '(a,
        // b)'.
        if (inner.Length >= 2 && inner[0] == '(' && inner[^1] == ')')
            inner = inner[1..^1].Trim();

        var parts = SplitOnFirstUnquotedComma(inner);
        // A value with no unquoted comma cannot be split into bounds and is passed through
        // unchanged.
        if (parts == null)
            return value;

        var (rawStart, rawEnd) = parts.Value;
        // A bound without a quoted part is used as already trimmed.
        var startVal = ExtractSingleQuotedValue(rawStart) ?? rawStart;
        var endVal = ExtractSingleQuotedValue(rawEnd) ?? rawEnd;
        // The bounds are joined with '*', e.g. "PERIOD ('2024-01-01','2024-12-31')" becomes
        // "2024-01-01*2024-12-31".
        return $"{startVal}*{endVal}";
    }

    private static (string Start, string End)? SplitOnFirstUnquotedComma(string s)
    {
        var inQuote = false;
        for (var i = 0; i < s.Length; i++)
        {
            // Each single quote toggles the quoted state, so commas inside quoted bounds are
            // skipped and only the first comma outside quotes splits.
            if (s[i] == '\'')
                inQuote = !inQuote;
            else if (!inQuote && s[i] == ',')
                return (s[..i].Trim(), s[(i + 1)..].Trim());
        }

        return null;
    }

    private static string ExtractSingleQuotedValue(string s)
    {
        // The value between the first and last quote is returned, so inner quotes stay in the
        // result.
        var open = s.IndexOf('\'');
        if (open < 0)
            return null;

        var close = s.LastIndexOf('\'');
        // A single quote alone gives close equal to open, which yields null and not an empty
        // string.
        if (close <= open)
            return null;

        return s[(open + 1)..close];
    }

    /// <inheritdoc />
    public override IReadOnlySet<ObjectType> ArrayResultSetObjectTypes { get; } = new[]
    {
        ObjectType.Procedure,
        ObjectType.Function
    }.ToFrozenSet();
}
