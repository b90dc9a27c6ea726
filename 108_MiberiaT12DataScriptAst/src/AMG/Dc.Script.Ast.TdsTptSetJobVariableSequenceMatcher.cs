/*
 * Matches a TdsTptSetJobVariableSequence node by passing its Statements list to a sequence matcher
 * for TdsTptSetJobVariable items. Match returns the sequence matcher's failure unchanged, or its
 * success combined into a fresh result. MultiMatchCompound feeds the sequence matcher the caller's
 * bindings and context and yields each result. GenerateMatchinePattern writes the node name
 * followed by the Statements sub-pattern.
 */
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Script.Ast.AMG 
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
        public class TdsTptSetJobVariableSequenceMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// This field works on the whole Statements list at once, not on single statements.
            /// </summary>
            ISeqMatcher<TdsTptSetJobVariable> StatementsPropMatcher;

            public TdsTptSetJobVariableSequenceMatcher
            (
                ISeqMatcher<TdsTptSetJobVariable> StatementsPropMatcher
            )
            {
                this.StatementsPropMatcher = StatementsPropMatcher;
            }

            /// <summary>
            ///  Default implementation for match for a compound 
            /// </summary>
            /// <param name="compound">Compound to srv on</param>
            /// <returns> Whether it matched or fail</returns>
            ///   
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsTptSetJobVariableSequence)
                {
                    var cmp = (TdsTptSetJobVariableSequence)(compound);

                    IMatchResult bs = new MatchResult(true);

                    {
                        // The sequence matcher is called with 0 and the full Statements list; a
                        // node of another type never gets here and returns Fail instead.
                        var currResult = StatementsPropMatcher.Match(0, cmp.Statements);
                        if (currResult.Success)
                            bs = bs.Combine(currResult);
                        else
                            return currResult;
                    }

                    return bs;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            ///  Multi match process for compounds with no subpatterns
            /// </summary>
            /// <param name="compound">Compound to srv on</param>
            /// <param name="currBs">Current state</param>
            /// <param name="ctxt">Context</param>
            /// <returns> Bindings after the match</returns>
            ///   
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is TdsTptSetJobVariableSequence)
                {
                    var cmp = (TdsTptSetJobVariableSequence)(compound);

                    {
                        // This yields as many binding sets as the sequence matcher produces, which
                        // may be none.
                        foreach(var b in StatementsPropMatcher.MultiMatch(0, cmp.Statements, bs, ctxt))
                        {
                            bs = b;

                            yield return bs;
                        }
                    }
                }
            }

            ///<inheritdoc/>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // This produces (TdsTptSetJobVariableSequence _: ((@`_.Statements` :S))), where S
                // is written by the sequence matcher.
                builder.Append("(");
                {
                    builder.Append("TdsTptSetJobVariableSequence");
                    builder.Append(" _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        {
                            builder.Append("@`_.Statements` :");
                            StatementsPropMatcher.GenerateMatchinePattern(builder);
                        }
                        builder.Append(")");
                    }
                    builder.Append(")");
                }
                builder.Append(")");
            }

        }
	}
}
