using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Snowflake.SnowConvert.EtlToDbt.Utils
{
    /// <summary>
    /// Extension helpers over the SQL AST used while shaping converted task bodies before they are
    /// wrapped in procedures.
    /// </summary>
    public static class SfAstUtils
    {
        /// <summary>
        /// Attempts to flatten a compound statement into its constituent statements,
        /// but only when flattening is safe to perform.
        /// 
        /// Safe when:
        /// - The statement is an SfStat wrapping an SqlCompoundStat (a BEGIN/END block)
        /// - The compound statement has no exception handling section
        /// - The compound statement has no declare section
        /// 
        /// Declare sections may introduce local variables that are referenced throughout
        /// the block, so we cannot safely flatten them into the parent scope.
        /// 
        /// Comments above/below the block delimiters are preserved by attaching them
        /// to the first/last statements inside the block respectively.
        /// </summary>
        /// <param name="stat">The statement to potentially flatten.</param>
        /// <param name="stats">
        /// When returning true, contains the statements inside the compound statement.
        /// Null when returning false.
        /// </param>
        /// <returns>True if the statement was a safe-to-flatten compound block; false otherwise.</returns>
        public static bool TryToFlattenCompoundStat(this ISqlStatement stat, out IEnumerable<ISqlStatement> stats)
        {
            stats = null;

            // Each pattern must hold; a plain SqlCompoundStat that is not an SfCompoundStat passes
            // both negative checks, so it is flattened with no exception or declare test.
            if (stat is SfStat stfStat &&
                stfStat.Stat is SqlCompoundStat compoundStat &&
                compoundStat is not SfCompoundStat { Exception.HasValue: true } &&
                compoundStat is not SfCompoundStat { DeclareSection.HasValue: true })
            {
                // Compose the positioned comments: those above go on the first statement,
                // those below go on the last statement
                stat.GetStart().GetComments(out var aboveComments, out _, out _, out _);
                // Above comments come from the start of the wrapper and below comments from its
                // end, so comments attached to BEGIN and END are the ones that move.
                stat.GetEnd().GetComments(out _, out _, out _, out var belowComments);

                // Now get the statements from this section
                var statements = compoundStat.Statements.ToBuilder();

                // Apply above comments to first statement and below to last
                if (aboveComments is not null)
                {
                    // An empty block still returns true with an empty list, and its surrounding
                    // comments are dropped because there is no statement to hold them.
                    if (statements.Count > 0)
                    {
                        statements[0] = statements[0].ApplyToComments(above => {
                            // Inserting at a rising index puts the moved comments ahead of the
                            // statement's own above comments while keeping their original order.
                            var i = 0;
                            foreach (var comment in aboveComments) { above.Insert(i++, comment); }
                        });                    
                    }
                }

                if (belowComments is not null)
                {
                    if (statements.Count > 0)
                    {
                        statements[statements.Count - 1] = statements[statements.Count - 1].ApplyToComments(null, null, null, below =>
                        {
                            var i = 0;
                            // Same ordering rule for below comments: the block's trailing comments
                            // come before any the last statement already had.
                            foreach (var comment in belowComments) { below.Insert(i++, comment); }
                        });
                    }
                }
                // The out value is the builder itself, so callers receive the edited first and
                // last statements.
                stats = statements;
                return true;
            }

            return false;
        }
    }
}
