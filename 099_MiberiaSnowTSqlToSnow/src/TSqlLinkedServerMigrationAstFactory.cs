/*
 * Turns a migration plan's target SQL text into a script unit. The text is parsed as embedded
 * script, and each statement that carries termination is rebuilt through StatWithTermination with
 * the flag set to true. Other statements are kept as they are, and the parsed unit is copied with
 * the new statement list. A result that is not an SfsUnit, a null copy, or any exception yields
 * false.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Script.Ast;
using Miberia.SnowFlake.Script.Parser;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(typeof(ITSqlLinkedServerMigrationAstFactory))]
    public class TSqlLinkedServerMigrationAstFactory : ITSqlLinkedServerMigrationAstFactory
    {
        /// <summary>
        /// One emitter instance shared by all calls.
        /// </summary>
        private static readonly SfsEmit Sfs = SfsEmit.Instance;

        public bool TryCreateUnit(TSqlLinkedServerMigrationPlan plan, out IScriptUnit unit)
        {
            // Set first so that every false return, including those after an exception, leaves
            // unit null.
            unit = null;

            try
            {
                // Parse errors show up as a null or failed result (the parser records them in the
                // tree); anything it throws is caught below.
                var parser = new SfsParser(parsingErrorMessageCustomizer: null);
                var parsed = parser.ParseEmbedded(plan.TargetSql) as SfsUnit;
                if (parsed == null)
                {
                    return false;
                }

                var stats = new System.Collections.Generic.List<IScriptStat>();
                foreach (var stat in parsed.Stats)
                {
                    var statementWithTermination = stat as IScriptStatWithTermination;
                    if (statementWithTermination != null)
                    {
                        // Re-wraps the inner statement with the flag true; statement order is
                        // kept.
                        stats.Add(Sfs.StatWithTermination(statementWithTermination.GetStat(), true));
                    }
                    else
                    {
                        stats.Add(stat);
                    }
                }

                unit = parsed.Copy(stats);
                // A null copy counts as failure.
                return unit != null;
            }
            catch
            {
                return false;
            }
        }
    }
}
