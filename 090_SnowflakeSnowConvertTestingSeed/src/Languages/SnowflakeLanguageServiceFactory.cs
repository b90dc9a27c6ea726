using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

using Snowflake.SnowConvert.Testing.Seed.Abstractions;
using Snowflake.SnowConvert.Testing.Seed.Registry;

namespace Snowflake.SnowConvert.Testing.Seed.Languages;

/// <summary>
/// Language service factory for Snowflake (native SQL) dialect input.
/// </summary>
internal class SnowflakeLanguageServiceFactory : SqlLanguageServiceFactory, ITargetLanguageServiceFactory
{
    public SnowflakeLanguageServiceFactory()
        : base(SourceDialect.Unknown)
    {
    }

    public override SourceDialect Dialect => SourceDialect.Snowflake;

    public override bool BindsProcedureArgumentsByName => true;

    protected override string RenderTableFunctionCall(string name, string args)
        => $"TABLE({name}({args}))";

    /// <inheritdoc />
    public override string GetExecTemplate(CodeUnitWithSignatureTest procedure)
    {
        var orderedParams = procedure.OrderedParameters.ToList();

        var callBuilder = new SqlCall.Builder();
        var invocationBuilder = callBuilder.GetRoutineInvocationBuilder<SqlRoutineInvocation, SqlRoutineInvocation.Builder>(SqlRoutineInvocation.Factory);
        invocationBuilder.GetRoutineNameBuilder<SqlSimpleName, SqlSimpleName.Builder>(SqlSimpleName.Factory).Name = (SqlIdent)GenerateCodeUnitName(procedure);
        var argumentListBuilder = invocationBuilder.GetArgumentListBuilder();

        // Without parameters the call gets an empty argument list.
        if (orderedParams.Count == 0)
        {
            // Without parameters the call still renders parentheses, since the argument list is
            // set to empty rather than left unset.
            argumentListBuilder.Arguments = Sequence<SqlArgumentBase, SqlComma>.Empty;
            var sqlCall = callBuilder.Build();

            return PrettyPrint(sqlCall);
        }

        // Snowflake's CALL syntax: `CALL procedure(param => value, param2 => value2)`
        var namedArgs = orderedParams.Select(param =>
        {
            var argBuilder = new SqlNamedArgument.Builder();
            argBuilder.GetParameterNameBuilder<SqlSimpleName, SqlSimpleName.Builder>(SqlSimpleName.Factory).Name = (SqlIdent)param.ResolvedTargetName;

            // Output parameters that are cursors fall to the cursor branches below instead of
            // becoming host variables.
            if (param.IsOutput && !param.IsCursor)
            {
                // OUT parameters are declared with LET and passed as host variables.
                argBuilder.GetExprBuilder<SqlHostParameterName, SqlHostParameterName.Builder>(SqlHostParameterName.Factory)
                    .GetIdentifierBuilder<SqlSingleNameExpr, SqlSingleNameExpr.Builder>(SqlSingleNameExpr.Factory).Name = (SqlIdent)param.ResolvedTargetName;
            }
            else if (param.IsCursor && !param.NeedsTestCaseValue)
            {
                // Cursor parameters without a test case value are passed by their target cursor name.
                argBuilder.GetExprBuilder<SqlLiteralExpr, SqlLiteralExpr.Builder>(SqlLiteralExpr.Factory).Literal = (SqlLiteral)GetCursorTargetName(param);
            }
            else
            {
                // Input parameters and test-case-bound cursor sentinels are passed as
                // interpolation expressions with embedded test case index.
                argBuilder.GetExprBuilder<SqlInterpolationExpr, SqlInterpolationExpr.Builder>(SqlInterpolationExpr.Factory)
                    .GetExprBuilder<SqlLiteralExpr, SqlLiteralExpr.Builder>(SqlLiteralExpr.Factory).Literal = (SqlLiteral)procedure.GetTestCaseIndex(param);
            }

            return argBuilder.Build();
        });

        // Arguments are bound by name, so their order does not affect binding; they still follow
        // OrderedParameters.
        argumentListBuilder.Arguments = Sequence.Create<SqlArgumentBase, SqlComma>(namedArgs.ToArray<SqlArgumentBase>());
        var operationCall = callBuilder.Build();

        return PrettyPrint(operationCall);
    }

    /// <inheritdoc />
    public override string RenderCursorReference(CodeUnitWithSignatureTest procedure, ProcedureParameter param)
    {
        if (!param.NeedsTestCaseValue)
        {
            // Matches the literal passed in the CALL, so the reference and the argument name the
            // same cursor.
            return GetCursorTargetName(param);
        }

        return base.RenderCursorReference(procedure, param);
    }

    private static string GetCursorTargetName(ProcedureParameter param)
        => "_cursor_" + param.ResolvedTargetName;

    /// <inheritdoc />
    /// <remarks>
    /// Returns line-separated LET statements for every non-cursor output parameter
    /// (e.g. <c>LET p_err INT64 := NULL;</c>).
    /// </remarks>
    public override string? GetPreExecuteTemplate(CodeUnitWithSignatureTest procedure)
    {
        var outputParams = procedure.OrderedParameters
            .Where(p => p.IsOutput && !p.IsCursor)
            .ToList();

        if (outputParams.Count == 0)
        {
            return null;
        }

        // Statements are joined with "\n" only, giving the same line break on every platform.
        return string.Join("\n", outputParams.Select(p =>
        {
            // The converted target type is preferred, falling back to the source type name when
            // none is resolved.
            var typeName = p.TargetType ?? p.Type.Name;
            var name = p.ResolvedTargetName;
            // Without a test case value the variable starts as NULL.
            var idx = procedure.GetTestCaseIndex(p);
            // A negative index means no test case value, e.g. `LET p_err INT64 := NULL;`, while
            // index 2 gives `LET p_err INT64 := {2};`.
            return idx < 0
                ? $"LET {name} {typeName} := NULL;"
                : $"LET {name} {typeName} := {{{idx}}};";
        }));
    }

    /// <inheritdoc />
    /// <remarks>
    /// Declares a non-cursor output parameter as a LET variable; other parameters get no declaration.
    /// </remarks>
    public override string? GetDeclaration(CodeUnitWithSignatureTest procedure, ProcedureParameter param)
    {
        if (!param.IsOutput || param.IsCursor)
        {
            return null;
        }

        var name = param.ResolvedTargetName;
        var typeName = param.TargetType ?? param.Type.Name;
        var idx = procedure.GetTestCaseIndex(param);
        // Same text as GetPreExecuteTemplate but without the trailing semicolon.
        return idx < 0
            ? $"LET {name} {typeName} := NULL"
            : $"LET {name} {typeName} := {{{idx}}}";
    }
}
