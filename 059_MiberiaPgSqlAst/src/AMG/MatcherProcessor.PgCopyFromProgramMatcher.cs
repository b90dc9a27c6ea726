/*
 * Matches PgCopyFromProgram nodes by delegating their Command property to a single compound
 * matcher given to the constructor. Match wraps that matcher's one result, MultiMatchCompound
 * passes its bindings through, and GenerateMatchinePattern nests its text under the node type.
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
        /// Tipo matcher for PgCopyFromProgram
        /// </summary>
        public class PgCopyFromProgramMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Base matcher for prop Command of type ICompound
            /// </summary>
            private IMatcher CommandPropMatcher;

            public PgCopyFromProgramMatcher(IMatcher CommandPropMatcher)
            {
                this.CommandPropMatcher = CommandPropMatcher;
            }

            /// <summary>
            /// Other node types give MatchResult.Fail; a failed Command result is returned as is,
            /// and a success is combined into a fresh successful result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retVal;

                if (compound is PgCopyFromProgram)
                {
                    var c = (PgCopyFromProgram)compound;
                    retVal = new MatchResult(true);

                    var partialResult = CommandPropMatcher.MatchCompound(c.Command);
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    retVal = retVal.Combine(partialResult);

                }
                else
                {
                    retVal = MatchResult.Fail;
                }

                return retVal;
            }

            /// <summary>
            /// Every Command binding found from currBs is yielded unchanged; a node of another type
            /// yields an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is PgCopyFromProgram)
                {
                    var c = (PgCopyFromProgram)compound;

                    foreach (var Command__Res in CommandPropMatcher.MultiMatchCompound(c.Command, bs, ctxt))
                    {
                        bs = Command__Res;

                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Writes (PgCopyFromProgram _: ((@`_.Command` :M))), with M appended by the Command
            /// matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgCopyFromProgram _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Command` :");
                CommandPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }

        }
    }
}
