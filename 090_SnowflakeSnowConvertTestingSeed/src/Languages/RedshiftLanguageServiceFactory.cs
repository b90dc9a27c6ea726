/*
 * Supplies the Redshift dialect services: the RSParser parser, PostgreSQL type mappings, type-name
 * resolution, the CALL template used to run a code unit with test-case slots, and the choice of
 * query-log reader. GetTypeFromString checks a fixed table of multi-word aliases, then the RSType
 * enum, then the base resolver. GetExecTemplate builds its call as a syntax tree and pretty-prints
 * it. Pure OUT parameters are left out of that call, which matches what AppearsInCall reports.
 * GetQueryLogReadStrategy reads a CSV export when the effective log format is CSV and the S3 user
 * activity log otherwise; both readers filter statements with a pattern built from the known
 * function names.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Pg.SymbolTable;
using Miberia.RS.Sql.Ast;
using Miberia.RS.Sql.Parser;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;
using Snowflake.SnowConvert.Testing.Seed.Models;
using Snowflake.SnowConvert.Testing.Seed.Parsers;
using Snowflake.SnowConvert.Testing.Seed.Registry;

namespace Snowflake.SnowConvert.Testing.Seed.Languages;

internal class RedshiftLanguageServiceFactory : SqlLanguageServiceFactory
{
    public override SourceDialect Dialect => SourceDialect.Redshift;

    /// <summary>
    /// Multi-word Redshift type names, mapped directly to the closest SqlType.
    /// </summary>
    private static readonly Dictionary<string, SqlType> TypeAliases = new(StringComparer.OrdinalIgnoreCase)
    {
        ["CHARACTER VARYING"] = SqlType.Varchar,
        ["CHAR VARYING"] = SqlType.Varchar,
        ["CHARACTER"] = SqlType.Char,
        ["DOUBLE PRECISION"] = SqlType.Double,
        ["TIMESTAMP WITH TIME ZONE"] = SqlType.Timestamp,
        ["TIMESTAMP WITHOUT TIME ZONE"] = SqlType.Timestamp,
        ["TIME WITH TIME ZONE"] = SqlType.Time,
        ["TIME WITHOUT TIME ZONE"] = SqlType.Time,
    };

    public RedshiftLanguageServiceFactory()
    {
    }

    /// <summary>
    /// Pure OUT parameters do not appear in the call.
    /// </summary>
    public override bool AppearsInCall(ParameterModeKind mode) => mode != ParameterModeKind.Out;

    /// <summary>
    /// Only procedures are validated at the run step.
    /// </summary>
    public override bool ShouldValidateRunStep(CodeUnitWithSignatureTest codeUnit) =>
        codeUnit.CallShape.ObjectType == ObjectType.Procedure;

    public override SqlParser GetParser() => new RSParser(null);

    public override SqlSymbolKeyFactory GetSymbolKeyFactory() => SqlSymbolKeyFactory.Instance;

    public override ILanguageMappings GetTypeMappings() => new PgMappings();

    /// <summary>
    /// Empty input gives UnknownType. Names are then tried in order: alias table, RSType, base. The
    /// aliases come first because multi-word names such as "DOUBLE PRECISION" contain spaces, so
    /// they cannot be RSType enum names.
    /// </summary>
    public override SqlType GetTypeFromString(string typeString)
    {
        if (string.IsNullOrEmpty(typeString))
        {
            return SqlType.UnknownType;
        }

        if (TypeAliases.TryGetValue(typeString, out var aliasedType))
        {
            return aliasedType;
        }

        if (Enum.TryParse<RSType>(typeString, ignoreCase: true, out var rsType))
        {
            // An RSType is mapped by name to the SqlType member with the same spelling, ignoring
            // case. When no SqlType has that name, the RSType's numeric value is cast to SqlType
            // instead.
            return Enum.TryParse<SqlType>(rsType.ToString(), ignoreCase: true, out var sqlType) ? sqlType : (SqlType)rsType;
        }

        return base.GetTypeFromString(typeString);
    }

    /// <summary>
    /// Builds a CALL of the routine with one test-case slot for each parameter that appears in the call.
    /// </summary>
    public override string GetExecTemplate(CodeUnitWithSignatureTest procedure)
    {
        var allParams = procedure.OrderedParameters.ToList();
        var codeUnitName = GenerateCodeUnitName(procedure);

        var builder = new SqlCall.Builder();
        var routineBuilder = builder.GetRoutineInvocationBuilder<SqlRoutineInvocation, SqlRoutineInvocation.Builder>(
            SqlRoutineInvocation.Factory
        );
        routineBuilder
            .GetRoutineNameBuilder<SqlSimpleName, SqlSimpleName.Builder>(SqlSimpleName.Factory)
            .Name = (SqlIdent)codeUnitName;
        var argListBuilder = routineBuilder.GetArgumentListBuilder();

        // Only pure OUT parameters are dropped; IN and IN OUT both get a slot. For example, with
        // parameters (a IN, b OUT, c IN OUT), the call gets two arguments, for a and c, in
        // declaration order.
        var slotted = allParams.Where(p => p.Mode != ParameterModeKind.Out).ToList();
        // The argument list is still set to an empty sequence here, so the printed call keeps its
        // parentheses with nothing inside.
        if (slotted.Count == 0)
        {
            // No slots: an empty argument list.
            argListBuilder.Arguments = Sequence<SqlArgumentBase, SqlComma>.Empty;
            return PrettyPrint(builder.Build());
        }

        // Each argument is an interpolation expression wrapping a literal, and the literal holds
        // the index that GetTestCaseIndex returns for that parameter.
        var arguments = slotted.Select(param =>
        {
            var argumentBuilder = new SqlArgument.Builder();
            argumentBuilder.GetExprBuilder<SqlInterpolationExpr, SqlInterpolationExpr.Builder>(
                    SqlInterpolationExpr.Factory
                )
                .GetExprBuilder<SqlLiteralExpr, SqlLiteralExpr.Builder>(SqlLiteralExpr.Factory)
                .Literal = (SqlLiteral)procedure.GetTestCaseIndex(param);
            return argumentBuilder.Build();
        });
        argListBuilder.Arguments = Sequence.Create<SqlArgumentBase, SqlComma>(arguments.ToArray<SqlArgumentBase>());
        return PrettyPrint(builder.Build());
    }

    public override string? GetPreExecuteTemplate(CodeUnitWithSignatureTest procedure) => null;

    /// <summary>
    /// Reads a CSV export (CloudWatch) when CSV is requested, otherwise the S3 user activity log.
    /// </summary>
    public override IQueryLogReadStrategy GetQueryLogReadStrategy(
        IScaiLogger logger,
        CsvQueryConfiguration? csvConfig = null,
        IReadOnlySet<string>? knownFunctionNames = null,
        IReadOnlySet<string>? knownProcedureNames = null
    )
    {
        var config = csvConfig ?? new CsvQueryConfiguration();

        // Check if user explicitly requested CSV format (for CloudWatch export)
        var effectiveFormat = config.GetEffectiveLogFormat();

        // The effective format comes from the configuration, which is a fresh default when none
        // was passed. Only CSV takes this branch.
        if (effectiveFormat == LogFormat.Csv)
        {
            logger.Info("Using CSV log format for Redshift (CloudWatch export)");
            // An explicit StatementPattern from the configuration is kept. Only a missing one is
            // filled from the known function names.
            config.StatementPattern ??= BuildStatementPattern(knownFunctionNames);
            // The statement is read from a single field of each row.
            config.UseSingleFieldExtraction = true;
            return new CsvQueryLogReadStrategy(logger, config);
        }

        logger.Info("Using text log format for Redshift (S3 user activity log)");
        // The configuration is not passed to this reader; it receives only the logger and a newly
        // built statement pattern.
        return new S3UserActivityLogReadStrategy(logger, BuildStatementPattern(knownFunctionNames));
    }
}
