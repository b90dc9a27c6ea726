/*
 * Matches an OraViewConstraintSequence node by handing its Constraints list to a sequence matcher
 * over OraViewOutOfLineOrAliasInline elements. Match returns a single result and
 * MultiMatchCompound enumerates every binding. GenerateMatchinePattern renders the corresponding
 * pattern text.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class OraViewConstraintSequenceMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the Constraints list. Both match paths start it at position 0,
            /// the first element of the list.
            /// </summary>
            private ISeqMatcher<OraViewOutOfLineOrAliasInline> ConstraintsPropMatcher;

            public OraViewConstraintSequenceMatcher(ISeqMatcher<OraViewOutOfLineOrAliasInline> ConstraintsPropMatcher)
            {
                this.ConstraintsPropMatcher = ConstraintsPropMatcher;
            }

            public override IMatchResult Match(
                ICompound compound)
            {
                IMatchResult currBs;
                if (compound is OraViewConstraintSequence)
                {
                    var __casted_val = (OraViewConstraintSequence) compound;
                    currBs = new MatchResult(true);
                    IMatchResult CAux = null;

                    #region Match Constraints property
                    // A failing sequence result is returned directly. A successful one is combined
                    // into the initial empty success.
                    CAux = ConstraintsPropMatcher.Match(0,
                        __casted_val.Constraints);                    
                    if (!CAux.Success)
                    {
                        return CAux;
                    }

                    currBs = currBs.Combine(CAux);
                    #endregion
                }
                else
                {
                    // A compound of a different type fails without consulting the sequence
                    // matcher.
                    currBs = MatchResult.Fail;
                }

                return currBs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var lastBs = currBs;
                if (compound is OraViewConstraintSequence)
                {
                    var __casted_val = (OraViewConstraintSequence) compound;
                    // Each binding from the sequence matcher is passed on unchanged. A node of
                    // another type yields nothing.
                    foreach (var bs in ConstraintsPropMatcher.MultiMatch(0,
                        __casted_val.Constraints, lastBs, ctxt))
                    {
                        lastBs = bs;
                        yield return lastBs;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraViewConstraintSequence _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Constraints` :");
                ConstraintsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
