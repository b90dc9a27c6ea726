/*
 * Matches PgCopyFromStdout nodes by type alone, since it holds no property matchers. Match
 * succeeds for that type and fails otherwise. MultiMatchCompound yields the incoming result once,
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
        /// Tipo matcher for PgCopyFromStdout
        /// </summary>
        public class PgCopyFromStdoutMatcher : BaseTypeMatcher
        {
            public PgCopyFromStdoutMatcher()
            {
            }

            /// <summary>
            /// A success here carries no bindings, since nothing beyond the node type is checked.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retVal;

                if (compound is PgCopyFromStdout)
                {
                    var c = (PgCopyFromStdout)compound;
                    retVal = new MatchResult(true);

                }
                else
                {
                    retVal = MatchResult.Fail;
                }

                return retVal;
            }

            /// <summary>
            /// For a PgCopyFromStdout node, currBs is passed through unchanged as the only result;
            /// other types yield nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is PgCopyFromStdout)
                {
                    var c = (PgCopyFromStdout)compound;

                    yield return bs;
                }
            }

            /// <summary>
            /// With no properties the pattern is just (PgCopyFromStdout _), without a ': (...)'
            /// part.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgCopyFromStdout _");
                builder.Append(")");
            }

        }
    }
}
