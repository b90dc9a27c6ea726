using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Handles the T12 CompressColumnConstraint AST node.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdCompressColumnConstraintReplacer : TdSingleReplaceAstDelegate<TdCompressColumnConstraint, TdCompressColumnConstraint, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(TdCompressColumnConstraint node, T12ToSnowReplacerContext context)
    {
        return context.Parent is SqlColumnDefinition;
    }

    protected override void BeforeChildren(TdCompressColumnConstraint node, T12ToSnowReplacerContext ctx)
    {
        // Children are skipped because the whole constraint is dropped, so visiting its value list
        // would be wasted work.
        ctx.Visitor.SkipChildren();
    }

    /// <summary>
    /// Returning null removes the constraint from the column definition's options.
    /// </summary>
    protected override TdCompressColumnConstraint? NewNode(TdCompressColumnConstraint node, T12ToSnowReplacerContext ctx)
    {
        // Data compression (column-level) is a Teradata physical storage hint with no Snowflake equivalent.
        return null;
    }
}
