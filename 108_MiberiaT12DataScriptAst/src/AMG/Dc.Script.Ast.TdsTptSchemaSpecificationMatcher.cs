/*
 * Matches a TdsTptSchemaSpecification node through its single Reference property. Match checks the
 * node type, runs the reference matcher on Reference, and returns either its failure as it is or
 * its success combined into a fresh result. MultiMatchCompound does the same lazily, starting from
 * the caller's bindings and context, and yields each binding set the reference matcher yields.
 * GenerateMatchinePattern writes the pattern text.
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
        public class TdsTptSchemaSpecificationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Reference is a sub-node, so this matcher is always called through MatchCompound or
            /// MultiMatchCompound.
            /// </summary>
            IMatcher ReferencePropMatcher;

            public TdsTptSchemaSpecificationMatcher
            (
                IMatcher ReferencePropMatcher
            )
            {
                this.ReferencePropMatcher = ReferencePropMatcher;
            }

            /// <summary>
            ///  Default implementation for match for a compound 
            /// </summary>
            /// <param name="compound">Compound to srv on</param>
            /// <returns> Whether it matched or fail</returns>
            ///   
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsTptSchemaSpecification)
                {
                    var cmp = (TdsTptSchemaSpecification)(compound);

                    IMatchResult bs = new MatchResult(true);

                    {
                        // Reference gets no optional handling here: its matcher is called without
                        // any presence check.
                        var currResult = ReferencePropMatcher.MatchCompound(cmp.Reference);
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
                if (compound is TdsTptSchemaSpecification)
                {
                    var cmp = (TdsTptSchemaSpecification)(compound);

                    {
                        // A node of another type yields nothing; otherwise the number of results
                        // equals the number the reference matcher yields.
                        foreach(var b in ReferencePropMatcher.MultiMatchCompound(cmp.Reference, bs, ctxt))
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
                // This produces (TdsTptSchemaSpecification _: ((@`_.Reference` :R))), where R
                // comes from the reference matcher.
                builder.Append("(");
                {
                    builder.Append("TdsTptSchemaSpecification");
                    builder.Append(" _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        {
                            builder.Append("@`_.Reference` :");
                            ReferencePropMatcher.GenerateMatchinePattern(builder);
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
