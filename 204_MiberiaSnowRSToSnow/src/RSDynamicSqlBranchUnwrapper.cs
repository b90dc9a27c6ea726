/*
 * Walks down script units, terminated statements and Pg statement wrappers until a node that is
 * none of these remains. It returns null when a script unit holds other than exactly one statement
 * or the step limit runs out.
 */
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// RS-shaped branch unwrapping: peel script containers toward a single SQL statement.
    /// Bounded depth guards against degenerate trees.
    /// </summary>
    public static class RSDynamicSqlBranchUnwrapper
    {
        /// <summary>
        /// Caps the number of wrappers peeled. A leaf under eight or more wrappers yields null.
        /// </summary>
        private const int BranchUnwrapDepthLimit = 8;

        /// <summary>
        /// Single walk over SnowFlake script frames and Pg statement wrappers.
        /// </summary>
        public static ICompound UnwrapBoundedStatement(ICompound branch)
        {
            ICompound current = branch;
            for (int depth = 0; depth < BranchUnwrapDepthLimit; depth++)
            {
                switch (current)
                {
                    case IScriptUnit scriptUnit:
                        List<IScriptStat> statements = scriptUnit.GetStatements().ToList();
                        // An empty unit or one with several statements has no single child, so the
                        // walk gives up.
                        ICompound onlyChild = statements.Count == 1 ? statements[0] : null;
                        if (onlyChild is null)
                        {
                            return null;
                        }

                        current = onlyChild;
                        continue;
                    // If the inner statement is not an ICompound, this case does not match and the
                    // wrapper itself is returned by default.
                    case IScriptStatWithTermination statWithTermination when statWithTermination.GetStat() is ICompound inner:
                        current = inner;
                        continue;
                    // A Pg wrapper with a null inner statement falls through to default and is
                    // returned as is.
                    case Miberia.Pg.Sql.Ast.PgStat pgStat when pgStat.Stat is not null:
                        current = pgStat.Stat;
                        continue;
                    default:
                        return current;
                }
            }

            // For example, unit, then termination, then Pg wrapper, then statement resolves on the
            // fourth step; a ninth step is never taken.
            return null;
        }
    }
}
