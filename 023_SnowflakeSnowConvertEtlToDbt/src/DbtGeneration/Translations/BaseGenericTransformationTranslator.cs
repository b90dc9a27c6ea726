using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Base for ETL generic transformations (AST tree translators). Provides the common entry point
/// that casts the abstract transformation to the concrete type and forwards to the per-type
/// translation method.
/// </summary>
public abstract class BaseGenericTransformationTranslator<T> : BaseEtlElementTranslator
    where T : Transformation
{
    /// <summary>
    /// Translates the concrete transformation into dbt artifacts.
    /// </summary>
    /// <param name="transformation">The concrete transformation instance.</param>
    /// <param name="ctx">The translation context.</param>
    /// <returns>One or more translation results.</returns>
    protected abstract ITranslationResult[] Translate(T transformation, IEtlIrToDbtContext ctx);

    /// <inheritdoc />
    public override string TypeNameToApplyTo => typeof(T).FullName;

    /// <inheritdoc />
    public override ITranslationResult[] Translate(Transformation transformation, IEtlIrToDbtContext ctx)
    {
        // The translator is picked by TypeNameToApplyTo, so this cast only fails when it is handed
        // a transformation of another type.
        if (transformation is T concrete)
        {
            return Translate(concrete, ctx);
        }

        // A mismatched type is a dispatch error, not a case to translate; it throws rather than
        // returning an empty result.
        throw new System.InvalidOperationException();
    }

    /// <summary>
    /// Builds an <c>expr AS alias</c> select item from raw ETL expression code and an alias name, used when the
    /// translator already knows the alias and doesn't need the receiving-column port lookup.
    /// </summary>
    protected SqlExprAlias GetColumnExpressionAlias(
        string expressionCode,
        string aliasToUse,
        IEtlIrToDbtContext ctx,
        IEnumerable<Column> currentColumns,
        IEnumerable<EtlVariableReference>? variableReferences = null)
    {
        // The receiving column may be null when no column matches the alias; the expression is
        // still translated without it.
        Column? column = ctx.FindReceivingColumn(currentColumns, aliasToUse);
        SqlExpr expr = TranslateExpression(expressionCode, ctx, currentColumns, variableReferences, targetColumn: column);
        // The alias is always written with an explicit AS keyword, giving "expr AS alias" in the
        // select list.
        return Sql.ExprAlias(expr, Sql.AsClause(Sql.SimpleName(aliasToUse), true));
    }

    /// <summary>
    /// Creates a FROM clause pointing to the transformation's model (or macro reference), resolving the
    /// model name and kind via <see cref="BaseEtlElementTranslator.ResolveSourceModelInfo"/>.
    /// </summary>
    protected static SqlFromClause CreateFromClauseToModelForFirstConnectedColumn(
        Transformation transformation,
        IEtlIrToDbtContext ctx)
    {
        // Model name and kind come from the first connected source, so the kind decides whether a
        // model or a macro reference is emitted.
        var (modelName, kind) = ResolveSourceModelInfo(transformation, ctx);
        var tableRef = CreateTableRef(modelName, kind, ctx);
        return Sql.FromClause(true, new[] { tableRef });
    }
}
