using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.WindowOrderBy;

/// <summary>
/// Replacer for SqlOrderDirection nodes within window specifications.
/// Follows AnsiToSnow patterns for transformation.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlWindowOrderDirectionReplacer : TSqlSingleReplaceAstDelegate<SqlOrderDirection, SqlOrderDirection, TSqlToSnowContext>
{
    protected override bool IsApplicable(SqlOrderDirection node, TSqlToSnowContext context)
    {
        // Only process nodes that:
        // 1. Have no explicit NULLS placement (avoid double-adding)
        // 2. Have no direction or an ASC/DESC direction
        // 3. Are inside a WindowSpecification
        
        if (node.NullsDirec.HasValue)
        {
            // Already has explicit NULLS placement, don't touch
            return false;
        }
        
        // A direction that is neither absent nor ASC/DESC is left untouched, so only plain or
        // ASC/DESC sort keys get a null placement.
        var hasOtherDirection = node.Direc.HasValue && 
                                !(node.Direc.Value is SqlAscDescDirection);
        
        if (hasOtherDirection)
        {
            return false;
        }
        
        // Check if we're inside a WindowSpecification (OVER clause)
        return IsInsideWindowOver(context);
    }

    /// <summary>
    /// Adds the T-SQL null ordering to the direction; IsApplicable has already ruled out nodes that
    /// carry an explicit NULLS clause.
    /// </summary>
    protected override SqlOrderDirection NewNode(SqlOrderDirection node, TSqlToSnowContext ctx)
        => node.WithTSqlNullPlacement(ctx);

    /// <summary>
    /// Only window OVER sort keys are rewritten; an ORDER BY outside any window specification is
    /// left as it is.
    /// </summary>
    private static bool IsInsideWindowOver(TSqlToSnowContext ctx)
        => ctx.GetParents().HasOfType<SqlWindowSpecification>(ctx);
}
