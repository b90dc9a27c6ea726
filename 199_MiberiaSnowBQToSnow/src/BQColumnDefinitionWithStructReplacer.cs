using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

/// <summary>
/// Handler to add the struct type information in any SqlColumnDefinition indicating the Location.
/// </summary>
[Export("BQ->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class BQColumnDefinitionWithStructReplacer : ScopeReplaceAstDelegate<SqlColumnDefinition, SqlColumnDefinition, BQToSnowContext>
{
    /// <summary>
    /// Only column definitions whose type is a struct are taken.
    /// </summary>
    protected override bool IsApplicable(SqlColumnDefinition node, BQToSnowContext context)
    {
        return node.ColumnType.Value is SqlStructType;
    }

    /// <summary>
    /// Override to keep the original references
    /// </summary>
    /// <returns>True, keeping the node without doing any change</returns>
    protected override bool ReplaceScope(SqlColumnDefinition node, BQToSnowContext ctx, out SqlColumnDefinition result)
    {
        // Returning true with the same node claims the whole scope, so no other rule rewrites the
        // struct column definition or its children.
        result = node;
        return true;
    }
}
