using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Handles the T12 CompressUsingColumnConstraint AST node.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdCompressUsingColumnConstraintReplacer : TdSingleReplaceAstDelegate<TdCompressUsingColumnConstraint, TdCompressUsingColumnConstraint, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(TdCompressUsingColumnConstraint node, T12ToSnowReplacerContext context)
    {
        // Outside a column definition the constraint is left as is.
        return context.Parent is SqlColumnDefinition;
    }

    /// <summary>
    /// Returning null removes this option from the column definition.
    /// </summary>
    protected override TdCompressUsingColumnConstraint? NewNode(TdCompressUsingColumnConstraint node, T12ToSnowReplacerContext ctx)
    {
        // Column-level compression is a physical storage hint
        // with no Snowflake equivalent, so it is dropped.
        return null;
    }
}
