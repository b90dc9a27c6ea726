/*
 * Matches a TdsTptStandardOperatorSpecification node through its single OperatorType property.
 * Match checks the type, runs the OperatorType matcher, and returns either its failure or its
 * success combined into a fresh result. MultiMatchCompound starts from the caller's bindings and
 * yields every binding set that matcher yields. GenerateMatchinePattern writes the node name
 * followed by the OperatorType sub-pattern.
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
        public class TdsTptStandardOperatorSpecificationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// OperatorType is a sub-node, so this matcher is used only through its compound
            /// methods.
            /// </summary>
            IMatcher OperatorTypePropMatcher;

            public TdsTptStandardOperatorSpecificationMatcher
            (
                IMatcher OperatorTypePropMatcher
            )
            {
                this.OperatorTypePropMatcher = OperatorTypePropMatcher;
            }

            /// <summary>
            ///  Default implementation for match for a compound 
            /// </summary>
            /// <param name="compound">Compound to srv on</param>
            /// <returns> Whether it matched or fail</returns>
            ///   
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsTptStandardOperatorSpecification)
                {
                    var cmp = (TdsTptStandardOperatorSpecification)(compound);

                    IMatchResult bs = new MatchResult(true);

                    {
                        // OperatorType gets no presence check before it is matched; its matcher's
                        // failure is returned unchanged.
                        var currResult = OperatorTypePropMatcher.MatchCompound(cmp.OperatorType);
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
                if (compound is TdsTptStandardOperatorSpecification)
                {
                    var cmp = (TdsTptStandardOperatorSpecification)(compound);

                    {
                        // A node of another type gives an empty sequence, not a failure value.
                        foreach(var b in OperatorTypePropMatcher.MultiMatchCompound(cmp.OperatorType, bs, ctxt))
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
                // This produces (TdsTptStandardOperatorSpecification _: ((@`_.OperatorType` :T))),
                // where T comes from the OperatorType matcher.
                builder.Append("(");
                {
                    builder.Append("TdsTptStandardOperatorSpecification");
                    builder.Append(" _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        {
                            builder.Append("@`_.OperatorType` :");
                            OperatorTypePropMatcher.GenerateMatchinePattern(builder);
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
