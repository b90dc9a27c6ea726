/*
 * Matches PgCopyFromStdin nodes by type alone, since it holds no property matchers. Match succeeds
 * for that type and fails for any other. MultiMatchCompound yields the incoming result once,
 * adding no bindings. GenerateMatchinePattern writes only the bound type name.
 */
using System.Text;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        /// <summary>
        /// Tipo matcher for PgCopyFromStdin
        /// </summary>
        public class PgCopyFromStdinMatcher : BaseTypeMatcher
        {
            public PgCopyFromStdinMatcher()
            {
            }

            /// <summary>
            /// A success here carries no bindings, since nothing beyond the node type is checked.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retVal;

                if (compound is PgCopyFromStdin)
                {
                    var c = (PgCopyFromStdin)compound;
                    retVal = new MatchResult(true);

                }
                else
                {
                    retVal = MatchResult.Fail;
                }

                return retVal;
            }

            /// <summary>
            /// For a PgCopyFromStdin node, currBs is passed through unchanged as the only result;
            /// other types yield nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is PgCopyFromStdin)
                {
                    var c = (PgCopyFromStdin)compound;

                    yield return bs;
                }
            }

            /// <summary>
            /// With no properties the pattern is just (PgCopyFromStdin _), without a ': (...)'
            /// part.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgCopyFromStdin _");
                builder.Append(")");
            }

        }
    }
}
