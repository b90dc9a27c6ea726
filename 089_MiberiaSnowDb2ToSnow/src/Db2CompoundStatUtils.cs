/*
 * Turns a compound statement that holds a declaration block into a Snowflake compound statement.
 * It takes the first SfStat wrapping a SqlDeclareStatement out of the statement list and passes it
 * to the emitter separately from the remaining statements.
 */
namespace Miberia.Snow.Db2ToSnow
{
    using global::Miberia.AnsiSql.AST;
    using global::Miberia.SnowFlake.Sql.Ast;
    using System.Collections.Generic;
    using System.Linq;

    public static class Db2CompoundStatUtils
    {
        public static SqlCompoundStat CreateSfCompoundStat(this SqlCompoundStat stat)
        {
            if (!stat.Statements.Any())
            {
                return stat;
            }

            // Only the first wrapped declaration is used. A body with no such declaration, like an
            // empty body, is returned unchanged.
            var declareSf = stat.Statements.FirstOrDefault(x => x is SfStat && ((SfStat)x).Stat is SqlDeclareStatement) as SfStat;

            if (declareSf == null)
            {
                return stat;
            }

            var declareBlock = (SqlDeclareStatement)declareSf.Stat;
            List<ISqlStatement> statements = stat.Statements.Except(new[] { declareSf }).ToList();

            return SfEmit.Instance.CompoundStat(declareBlock, statements);
        }
    }
}
