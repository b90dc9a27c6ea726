/*
 * Matches a TdsTptSchemaOrOperator node whose SchemaOrOperator property holds one of two
 * alternatives, told apart by Kind 1 or 2. The choice matcher decides which alternative it
 * expects, so a node holding the other alternative fails before any sub-match runs. Match returns
 * a single combined result. MultiMatchCompound yields every binding set that the alternative's
 * matcher produces from the caller's bindings. GenerateMatchinePattern writes the matching pattern
 * text.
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
        public class TdsTptSchemaOrOperatorMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Its Kind selects the expected alternative, and its Matcher is used for that
            /// alternative's value, whichever of the two it is.
            /// </summary>
            ChoiceMatcher SchemaOrOperatorPropMatcher;

            public TdsTptSchemaOrOperatorMatcher
            (
                ChoiceMatcher SchemaOrOperatorPropMatcher
            )
            {
                this.SchemaOrOperatorPropMatcher = SchemaOrOperatorPropMatcher;
            }

            /// <summary>
            ///  Default implementation for match for a compound 
            /// </summary>
            /// <param name="compound">Compound to srv on</param>
            /// <returns> Whether it matched or fail</returns>
            ///   
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsTptSchemaOrOperator)
                {
                    var cmp = (TdsTptSchemaOrOperator)(compound);

                    IMatchResult bs = new MatchResult(true);

                    // The Kinds must agree first. For example, a node with Kind 2 against a
                    // matcher with Kind 1 returns Fail without calling the inner matcher.
                    if (cmp.SchemaOrOperator.Kind == this.SchemaOrOperatorPropMatcher.Kind)
                    {
                        IMatchResult currResult;
                        // Kind 1 reads Value1 and Kind 2 reads Value2; any other Kind fails, even
                        // when it is equal on both sides.
                        if (cmp.SchemaOrOperator.Kind == 1)
                        {
                            currResult = SchemaOrOperatorPropMatcher.Matcher.MatchCompound(cmp.SchemaOrOperator.Value1);
                        }
                        else if(cmp.SchemaOrOperator.Kind == 2)
                        {
                            currResult = SchemaOrOperatorPropMatcher.Matcher.MatchCompound(cmp.SchemaOrOperator.Value2);
                        }
                        else
                            return MatchResult.Fail;

                        // The inner result is either combined into the starting success or
                        // returned unchanged as the failure.
                        if (currResult.Success)
                            bs = bs.Combine(currResult);
                        else
                            return currResult;
                    }
                    else
                        return MatchResult.Fail;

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
                if (compound is TdsTptSchemaOrOperator)
                {
                    var cmp = (TdsTptSchemaOrOperator)(compound);

                    // In the multi form, a Kind mismatch, or a Kind other than 1 or 2, ends the
                    // sequence with no results.
                    if (cmp.SchemaOrOperator.Kind == this.SchemaOrOperatorPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> currResult;
                        if (cmp.SchemaOrOperator.Kind == 1)
                        {
                            currResult = SchemaOrOperatorPropMatcher.Matcher.MultiMatchCompound(cmp.SchemaOrOperator.Value1, bs, ctxt);
                        }
                        else if(cmp.SchemaOrOperator.Kind == 2)
                        {
                            currResult = SchemaOrOperatorPropMatcher.Matcher.MultiMatchCompound(cmp.SchemaOrOperator.Value2, bs, ctxt);
                        }
                        else
                            yield break;

                        // Each inner binding set is passed straight through; this loop adds no
                        // filtering of its own.
                        foreach (var b in currResult)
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
                // This produces (TdsTptSchemaOrOperator _: ((@`_.SchemaOrOperator` :C))), where C
                // is written by the choice matcher.
                builder.Append("(");
                {
                    builder.Append("TdsTptSchemaOrOperator");
                    builder.Append(" _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        {
                            builder.Append("@`_.SchemaOrOperator` :");
                            SchemaOrOperatorPropMatcher.GenerateMatchinePattern(builder);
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
