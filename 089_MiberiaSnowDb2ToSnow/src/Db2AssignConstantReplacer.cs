/*
 * Rewrites a DB2 constant-assignment node into an ANSI assignment of DEFAULT.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.DB2.Sql.Ast.Db2AssignConstant, Miberia.AnsiSql.AST.SqlAssignDefault, Miberia.Snow.Db2ToSnow.Db2ToSnowContext>;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2AssignConstantReplacer : SingleReplaceAstDelegate<Db2AssignConstant, SqlAssignDefault, Db2ToSnowContext>
    {
        protected override SqlAssignDefault NewNode(Db2AssignConstant node, Db2ToSnowContext ctx)
        {
            // Nothing from the input node is carried over. The result is a new node built from
            // scratch.
            return Sql.AssignDefault();
        }
    }
}
