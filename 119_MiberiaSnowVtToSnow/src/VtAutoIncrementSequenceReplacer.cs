/*
 * Translation rule, found through the "Vt->Snow" export, that turns a Vertica auto-increment
 * sequence column option into a Snowflake autoincrement column option.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Vt.Sql.Ast;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Assessment;
using Miberia.SnowFlake;

namespace Miberia.Snow.VtToSnow
{
    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
    public class VtAutoIncrementSequenceReplacer : SingleReplaceAstDelegate<VtAutoIncrementSequence, SfAutoincrementColumnOption, VtToSnowContext>
    {       
        protected override SfAutoincrementColumnOption NewNode(VtAutoIncrementSequence node, VtToSnowContext ctx)
        {
            // Keeps only the expression inside the parentheses as the first argument and always
            // passes Sql.Order() as the second, whatever the source had.
            return Sf.AutoincrementColumnOption(node.ParenthesizedExpr.Value, Sql.Order());
        }
    }
}
