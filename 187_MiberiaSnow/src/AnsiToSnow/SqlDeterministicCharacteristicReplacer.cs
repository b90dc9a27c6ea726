/*
 * Converts a DETERMINISTIC characteristic into a Snowflake return-behavior clause for the BQ, T12
 * and Db2 pipelines. The Not part decides the keyword: when Not has a value the clause becomes
 * Volatile, and when it is absent the clause becomes Immutable.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.AnsiToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlDeterministicCharacteristicReplacer : SingleReplaceAstDelegate<SqlDeterministicCharacteristic, SqlReturnBehaviorClause, ToSnowContext>
    {
        protected override SqlReturnBehaviorClause NewNode(SqlDeterministicCharacteristic node, ToSnowContext ctx)
        {
            return Sql.ReturnBehaviorClause(node.Not.HasValue ? ReturnBehaviorKeyword.Volatile : ReturnBehaviorKeyword.Immutable);
        }
    }
}
