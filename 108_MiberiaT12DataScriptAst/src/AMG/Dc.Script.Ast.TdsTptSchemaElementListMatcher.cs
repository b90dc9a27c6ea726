/*
 * Matches a TdsTptSchemaElementList node by handing its Columns sequence to a sequence matcher of
 * column specifications. Match returns the sequence matcher's failure as it is, or its success
 * combined into a fresh result. MultiMatchCompound passes the caller's bindings and context
 * through and yields whatever the sequence matcher yields. GenerateMatchinePattern writes the node
 * name followed by the Columns sub-pattern.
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
        public class TdsTptSchemaElementListMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// This is set once by the constructor and used by all three methods; it works on the
            /// whole Columns list rather than on one element.
            /// </summary>
            ISeqMatcher<TdsTptSchemaColumnSpecification> ColumnsPropMatcher;

            public TdsTptSchemaElementListMatcher
            (
                ISeqMatcher<TdsTptSchemaColumnSpecification> ColumnsPropMatcher
            )
            {
                this.ColumnsPropMatcher = ColumnsPropMatcher;
            }

            /// <summary>
            ///  Default implementation for match for a compound 
            /// </summary>
            /// <param name="compound">Compound to srv on</param>
            /// <returns> Whether it matched or fail</returns>
            ///   
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsTptSchemaElementList)
                {
                    var cmp = (TdsTptSchemaElementList)(compound);

                    IMatchResult bs = new MatchResult(true);

                    {
                        // The sequence matcher receives 0 together with the full Columns list, and
                        // any failure it returns is passed back unchanged.
                        var currResult = ColumnsPropMatcher.Match(0, cmp.Columns);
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
                if (compound is TdsTptSchemaElementList)
                {
                    var cmp = (TdsTptSchemaElementList)(compound);

                    {
                        // A node of the wrong type yields an empty sequence rather than a failure
                        // value; otherwise each binding set from the sequence matcher is passed on
                        // in order.
                        foreach(var b in ColumnsPropMatcher.MultiMatch(0, cmp.Columns, bs, ctxt))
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
                // This produces (TdsTptSchemaElementList _: ((@`_.Columns` :S))), where S is
                // written by the sequence matcher.
                builder.Append("(");
                {
                    builder.Append("TdsTptSchemaElementList");
                    builder.Append(" _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        {
                            builder.Append("@`_.Columns` :");
                            ColumnsPropMatcher.GenerateMatchinePattern(builder);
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
