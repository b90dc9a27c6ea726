/*
 * Handles REFRESH MATERIALIZED VIEW in two exported replacers that split the work through the
 * shared static classifier. A refresh with no option, or only CASCADE or RESTRICT, becomes an
 * ALTER DYNAMIC TABLE refresh of the same name, with a placeholder issue for CASCADE or RESTRICT.
 * A refresh with CONCURRENTLY, WITH [NO] DATA or any other trailing keyword keeps its original
 * node and gets an issue naming that option. Both replacers classify the context's original node,
 * falling back to the node being visited.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Issues;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Converts a materialized view refresh into a refresh of the dynamic table of the same name.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSRefreshMaterializedViewReplacer : RSTopLevelObjectReplaceAstDelegate<PgRefreshMaterializedView, SfAlterDynamicTable>
{
    /// <summary>
    /// Applies exactly when the classifier finds no unsupported option, the complement of the
    /// unsupported-option replacer's test.
    /// </summary>
    protected override bool IsApplicable(PgRefreshMaterializedView node, RSToSnowContext context)
    {
        var original = RSRefreshMaterializedViewSupport.GetOriginalNode(node, context);
        return RSRefreshMaterializedViewSupport.IsConvertible(original);
    }

    protected override SfAlterDynamicTable NewNode(PgRefreshMaterializedView node, RSToSnowContext ctx)
    {
        var original = RSRefreshMaterializedViewSupport.GetOriginalNode(node, ctx);
        var replacement = Sf.AlterDynamicTable(node.Name, Sf.RefreshAlterAction());
        // CASCADE and RESTRICT are mutually exclusive in the trailing slot; only the CASCADE issue
        // carries the view name.
        if (RSRefreshMaterializedViewSupport.IsCascade(original))
        {
            EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.RSMaterializedViewCascadeRefreshPlaceholder, CommentPos.Above, node.Name.GetName(NameFormat.SimpleQualified | NameFormat.SimpleQualified));
        }
        else if (RSRefreshMaterializedViewSupport.IsRestrict(original))
        {
            EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.RSMaterializedViewRestrictRefreshPlaceholder, CommentPos.Above);
        }
        return replacement;
    }
}

/// <summary>
/// Flags a materialized view refresh that carries an option with no conversion.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSRefreshMaterializedViewUnsupportedOptionReplacer : RSTopLevelObjectReplaceAstDelegate<PgRefreshMaterializedView, PgRefreshMaterializedView>
{
    protected override bool IsApplicable(PgRefreshMaterializedView node, RSToSnowContext context)
    {
        var original = RSRefreshMaterializedViewSupport.GetOriginalNode(node, context);
        return RSRefreshMaterializedViewSupport.UnsupportedOption(original) != null;
    }

    protected override PgRefreshMaterializedView NewNode(PgRefreshMaterializedView node, RSToSnowContext ctx)
    {
        var original = RSRefreshMaterializedViewSupport.GetOriginalNode(node, ctx);
        // The fallback only matters if the classifier returns null here, which IsApplicable
        // already excludes.
        var option = RSRefreshMaterializedViewSupport.UnsupportedOption(original) ?? RSRefreshMaterializedViewSupport.UnrecognizedTrailingOption;
        // The issue is attached to the original node, and that node is returned unchanged in place
        // of the visited one.
        EwiProcessor.AddEwiDecoration(original, ctx, IssueName.RSMaterializedViewRefreshUnsupportedOption, CommentPos.Above, option);
        return original;
    }
}

/// <summary>
/// Classifies the options of a materialized view refresh. CASCADE and RESTRICT are convertible;
/// CONCURRENTLY, WITH [NO] DATA and any other trailing keyword are not.
/// </summary>
public static class RSRefreshMaterializedViewSupport
{
    public const string ConcurrentlyOption = "CONCURRENTLY";
    public const string WithDataOption = "WITH [NO] DATA";
    public const string UnrecognizedTrailingOption = "UNRECOGNIZED TRAILING OPTION";

    /// <summary>The original node of the replacement, or the given node when the original is not a refresh.</summary>
    public static PgRefreshMaterializedView GetOriginalNode(PgRefreshMaterializedView node, RSToSnowContext context)
    {
        // Whatever the current node has become, option checks read the node the context holds as
        // original when it is a refresh.
        return context.OriginalNode as PgRefreshMaterializedView ?? node;
    }

    /// <summary>The first unsupported option, or null when the refresh is convertible.</summary>
    public static string? UnsupportedOption(PgRefreshMaterializedView? node)
    {
        // Options are tested in a fixed order, so only the first found is reported. A refresh
        // written with both CONCURRENTLY and WITH DATA reports CONCURRENTLY, and a null node
        // counts as an unrecognized trailing option.
        if (node == null)
        {
            return UnrecognizedTrailingOption;
        }
        if (node.Concurrently.HasValue)
        {
            return ConcurrentlyOption;
        }
        if (node.WithData.HasValue)
        {
            return WithDataOption;
        }
        var trailing = node.CascadeOrRestrict;
        // A trailing keyword that is neither CASCADE nor RESTRICT is unsupported; an absent one
        // leaves the refresh convertible.
        return trailing.HasValue && !IsCascade(node) && !IsRestrict(node)
            ? UnrecognizedTrailingOption
            : null;
    }

    public static bool IsConvertible(PgRefreshMaterializedView? node)
    {
        return UnsupportedOption(node) == null;
    }

    public static bool IsCascade(PgRefreshMaterializedView? node)
    {
        return HasTrailingKeyword(node, CascadeRestrictKeyword.Cascade);
    }

    public static bool IsRestrict(PgRefreshMaterializedView? node)
    {
        return HasTrailingKeyword(node, CascadeRestrictKeyword.Restrict);
    }

    private static bool HasTrailingKeyword(PgRefreshMaterializedView? node, CascadeRestrictKeyword expected)
    {
        // The expected CascadeRestrictKeyword is cast to the AST Keyword enum and compared with
        // the parsed keyword's Kind; a null node or a missing trailing keyword gives false.
        return node != null &&
               node.CascadeOrRestrict.HasValue &&
               node.CascadeOrRestrict.Value.Kind == (Miberia.AnsiSql.AST.Keyword)expected;
    }
}
