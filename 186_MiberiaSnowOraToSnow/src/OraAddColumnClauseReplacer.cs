/*
 * Rebuilds an Oracle ADD column clause as a new node for the Snowflake conversion, keeping its
 * column list and its surrounding parentheses.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment;
using Miberia.Ora.Sql.Ast;


namespace Miberia.Snow.OraToSnow
{
    [Export(ConversionDirectionName.Ora2Snow, typeof(IExtensibleAstDelegate))]
    public class OraAddColumnClauseReplacer : OraSingleReplaceAstDelegate<OraAddColumnClause, OraAddColumnClause, OraToSnowContext>
    {
        protected override OraAddColumnClause NewNode(OraAddColumnClause node, OraToSnowContext ctx)
        {
            // Each parenthesis is recreated only when the original clause had it, so a clause
            // written without parentheses stays without them.
            return Ora.AddColumnClause(node.Lpar.HasValue, node.Columns, node.Rpar.HasValue);
        }
    }
}
