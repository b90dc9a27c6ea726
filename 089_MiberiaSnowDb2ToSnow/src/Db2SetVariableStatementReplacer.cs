using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Linq;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2SetVariableStatementReplacer : MultiReplaceAstDelegate<ISqlStatementWithTermination, ISqlStatementWithTermination, ToSnowContext>
    {
        /// <summary>
        /// Matches any terminated statement that wraps a SET statement.
        /// </summary>
        protected override bool IsApplicable(ISqlStatementWithTermination node, ToSnowContext ctx)
        {
            return node.GetStatement() is ISqlSetStatement;
        }

        /// <summary>
        /// A SET with several targets is split into one assignment per target, in order; for
        /// example, SET a=1, b=2 gives two statements.
        /// </summary>
        protected override ISqlStatementWithTermination[] NewNodes(ISqlStatementWithTermination node, ToSnowContext ctx)
        {
            // Db2SetVariableElement is the set body that holds the target and the value. The array is of
            // the result type (an SfStat[] would not take the comment-preserving copies).
            return ((node.GetStatement() as ISqlSetStatement).GetParts().Cast<Miberia.DB2.Sql.Ast.Db2SetVariableElement>().Select(x =>
               Sf.Stat(Sf.AssignStat(x.GetTarget(), x.GetValue()), semicolon: true)
            )).ToArray<ISqlStatementWithTermination>();
        }
    }
}
