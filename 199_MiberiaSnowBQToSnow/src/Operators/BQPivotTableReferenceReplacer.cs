/*
 * Returns each BigQuery PIVOT/UNPIVOT table reference node unchanged as the Snowflake table
 * reference, with no rewriting or issue marking.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow.Operators
{
    /// <summary>
    /// Represents a replacer for the BigQuery PIVOT/UNPIVOT table reference operation 
    /// </summary>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQPivotTableReferenceReplacer : SingleReplaceAstDelegate<BQPivotUnpivotTableReference, SqlTableReference, BQToSnowContext>
    {
        protected override SqlTableReference NewNode(BQPivotUnpivotTableReference node, BQToSnowContext ctx)
        {
            // The same instance is returned, so its children stay as they were.
            return node;
        }
    }
}
