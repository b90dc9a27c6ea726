using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// The shared transformation of a string concatenation used as dynamic SQL.
/// </summary>
[Export]
public class ConcatenationUtils
{
    /// <summary>
    /// Injected through MEF; the instance is exported and shared by the dynamic-SQL replacers.
    /// </summary>
    private readonly IEwiProcessor ewiProcessor;

    [ImportingConstructor]
    public ConcatenationUtils(IEwiProcessor ewiProcessor)
    {
        this.ewiProcessor = ewiProcessor;
    }

    /// <summary>
    /// Run a dynamic SQL expression through the SqlRunner transformer, returning the
    /// expression unchanged when the transform fails.
    /// </summary>
    /// <param name="keepEmbeddedRewrite">
    /// True when the literal text of the expression carries both QUALIFY and SAMPLE.
    /// </param>
    public SqlExpr TransformConcatenation(SqlExpr node, T12ToSnowReplacerContext ctx,
        out bool keepEmbeddedRewrite)
    {
        SqlExpr result;
        TdEmbeddedTransformer<T12ToSnowReplacerContext> transformer = new TdEmbeddedTransformer<T12ToSnowReplacerContext>(ctx, node);
        DynamicSqlTransformerToSS<T12ToSnowReplacerContext, T12ToSnowReplacerContext> sqlRunner =
            new(ctx, transformer);
        // Computed from the untransformed node, before the transform runs, so it reflects the
        // source text.
        keepEmbeddedRewrite = KeepEmbeddedRewrite(node);
        SqlExpr transformed = sqlRunner.TryTransform<CollectDynamicTdInfoContext>(node, out IAst tree);

        // A null result means the transform declined; the original expression is returned and no
        // variable-validity check runs.
        if (transformed is not null)
        {
            result = transformed;
            LocalVariablesUtilities.CheckAndMarkIfQueryIsInvalidForVariable(tree,
                ctx.Parent, ctx);
        }
        else
        {
            result = node;
        }

        return result;
    }

    /// <summary>
    /// Marks the original dynamic SELECT for back propagation when its rewrite prints a LIMIT
    /// without SAMPLE, and records or forgets the assigned variable as holding a rewritten query.
    /// </summary>
    /// <param name="original">The unrewritten select expression.</param>
    /// <param name="rewritten">The rewritten expression, or null when the transform declined.</param>
    /// <param name="keepEmbeddedRewrite">
    /// True when the original text carried both QUALIFY and SAMPLE.
    /// </param>
    public static void KeepRewrittenDynamicSql(SqlExpr original, SqlExpr rewritten,
        bool keepEmbeddedRewrite, T12ToSnowReplacerContext ctx)
    {
        // A rewrite that returns the same instance counts as no rewrite. Back propagation is set
        // only when the source text had QUALIFY and SAMPLE and the printed rewrite has LIMIT but
        // no SAMPLE.
        bool keeps = (rewritten is not null) && !ReferenceEquals(
            rewritten, original) && keepEmbeddedRewrite
            && EmitsLimitWithoutSample(rewritten);
        if (keeps)
        {
            var sourceBuilder = ctx.CurrentItem.SourceBuilder;
            Decorations.SetBackPropId(original, sourceBuilder, sourceBuilder.NextBackPropId(original));
        }

        // Only assignment targets are tracked; other parents return after the back-propagation
        // mark.
        if (ctx.Parent is not TdAssignmentStat assignment)
            return;

        string writerName = assignment.Left.GetName(NameFormat.Default);
        // Every assignment overwrites the earlier state, so a later non-kept rewrite clears a
        // target remembered by an earlier one.
        if (keeps)
            ctx.RememberRewrittenDynamicSqlTarget(writerName);
        else
            ctx.ForgetRewrittenDynamicSqlTarget(writerName);
    }

    /// <summary>
    /// The keep-guard of <see cref="TransformConcatenation"/>.
    /// </summary>
    /// <param name="node">The T12 query text node to scan.</param>
    /// <returns>
    /// True when the literals of the node carry both QUALIFY and SAMPLE.
    /// </returns>
    private static bool KeepEmbeddedRewrite(ICompound node)
    {
        bool foundQualify = false;
        bool foundSample = false;
        FindQualifyAndSample(node, ref foundQualify, ref foundSample);
        return foundQualify && foundSample;
    }

    /// <summary>
    /// True when the printed text carries a LIMIT and no SAMPLE.
    /// </summary>
    private static bool EmitsLimitWithoutSample(ICompound node)
    {
        // A plain substring test on the printed text, so LIMIT or SAMPLE inside identifiers or
        // string literals also counts.
        string text = NodePrinter.PrettyPrint(node);
        return text.Contains("LIMIT", StringComparison.OrdinalIgnoreCase)
            && !text.Contains("SAMPLE", StringComparison.OrdinalIgnoreCase);
    }

    private static void FindQualifyAndSample(ICompound node, ref bool foundQualify, ref bool foundSample)
    {
        // The root may itself be a literal, which the child loop below would never inspect.
        if (node is SqlLiteralExpr fromLiteral)
        {
            foundQualify |= fromLiteral.Literal.Text.Contains("QUALIFY", StringComparison.OrdinalIgnoreCase);
            foundSample |= fromLiteral.Literal.Text.Contains("SAMPLE", StringComparison.OrdinalIgnoreCase);
        }

        // Only direct children are listed; nested compounds are reached by recursion.
        foreach (ICompound child in node.Children(false))
        {
            if (child is SqlLiteralExpr childLiteral)
            {
                foundQualify |= childLiteral.Literal.Text.Contains("QUALIFY", StringComparison.OrdinalIgnoreCase);
                foundSample |= childLiteral.Literal.Text.Contains("SAMPLE", StringComparison.OrdinalIgnoreCase);
            }
            else if (child is ICompound nested)
            {
                FindQualifyAndSample(nested, ref foundQualify, ref foundSample);
            }

            // Stops the scan as soon as both keywords are found. The flags are shared across
            // recursion, so outer loops stop as well.
            if (foundQualify && foundSample)
                break;
        }
    }
}
