/*
 * Turns a DB2 statement that wraps a compound block into a Snowflake statement holding a converted
 * compound statement.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2CompoundStatReplacer : SqlBeginStatReplacer<Db2Stat, ISqlStatement>
    {
        protected override ISqlStatement NewNode(Db2Stat node, ToSnowContext ctx)
        {
            // The cast is a precondition: the wrapped statement must be a SqlCompoundStat, or it
            // throws InvalidCastException.
            SqlCompoundStat sfCompound = Db2CompoundStatUtils.CreateSfCompoundStat((SqlCompoundStat)node.GetStatement());

            return Sf.Stat(sfCompound, true);
        }
    }
}
