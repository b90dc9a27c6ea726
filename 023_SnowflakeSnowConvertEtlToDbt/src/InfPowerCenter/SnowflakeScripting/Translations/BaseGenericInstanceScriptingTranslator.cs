using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// Generic base for INFA Powercenter-specific instance-level translators (TF
/// transforms, lookups, aggregators, router, source/target qualifier, etc).
/// </summary>
/// <typeparam name="T">
/// The INFA Powercenter IR <see cref="Transformation"/> type this translator
/// applies to. The translator's <see cref="Translate(T, IInfPcEtlIrToSnowflakeContext)"/>
/// overload receives the typed value directly — the cast at the
/// <see cref="IEtlIrElementToSnowflakeSqlTranslator"/> dispatch boundary is
/// handled once in this base rather than repeated in every subclass.
/// </typeparam>
public abstract class BaseGenericInstanceScriptingTranslator<T> : IEtlIrElementToSnowflakeSqlTranslator
    where T : Transformation
{
    // Static SqlEmit facade; AST builders are pure with no per-call state.
    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Reflection-derived type name used by the dispatcher to pick this
    /// translator for a given IR element.
    /// </summary>
    public string TypeNameToApplyTo => typeof(T).FullName!;

    /// <summary>
    /// Boundary entry point called by the dispatcher. Narrows the context
    /// to the INFA-specific subtype (throwing if the runtime context isn't
    /// applicable) and dispatches to the typed overload.
    /// </summary>
    public SnowflakeTranslationResult Translate(Transformation transformation, IEtlIrToSnowflakeContext context)
    {
        // The context check runs first, so a wrong context is reported even when the
        // transformation type would also fail.
        if (context is not IInfPcEtlIrToSnowflakeContext infPcContext)
        {
            throw new InvalidOperationException(
                $"This transformer requires an {nameof(IInfPcEtlIrToSnowflakeContext)}; got " +
                $"{context?.GetType().Name ?? "null"}.");
        }

        // A null transformation fails this type test and falls through to the throw below.
        if (transformation is T typedTransformation)
            return Translate(typedTransformation, infPcContext);

        // Reached when the dispatcher routes an element whose runtime type is not T; the exception
        // carries no message.
        throw new InvalidOperationException();
    }

    /// <summary>
    /// Typed translation method callers implement instead of the bare
    /// <see cref="Translate(Transformation, IEtlIrToSnowflakeContext)"/>.
    /// </summary>
    public abstract SnowflakeTranslationResult Translate(T instance, IInfPcEtlIrToSnowflakeContext infPcContext);

    /// <summary>
    /// Build a canonical <c>SELECT * FROM &lt;fromClause&gt;</c> query.
    /// </summary>
    protected static SqlSelect BuildSelectStar(SqlFromClause fromClause)
        => Sql.Select(
            Sql.SelectBody(
                null,
                new SqlExpr[] { Sql.SingleNameExpr((SqlIdent)"*") },
                new SqlSelectBodyClause[] { fromClause }
            )
        );

    /// <summary>
    /// Convenience: build a FROM <c>RESULT_SCAN(LAST_QUERY_ID())</c> queryish
    /// factor. Delegates to <see cref="InfPcReusableDefProcSqlHelper.BuildResultScanTableFunctionFactor"/>.
    /// </summary>
    protected static SqlTableFunctionFactor BuildResultScanTableFunctionFactor()
        => InfPcReusableDefProcSqlHelper.BuildResultScanTableFunctionFactor();
}
