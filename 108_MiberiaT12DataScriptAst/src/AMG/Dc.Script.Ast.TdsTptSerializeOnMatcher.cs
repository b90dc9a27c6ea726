/*
 * Matches a TdsTptSerializeOn node by its ColumnNames property, which holds one of two
 * alternatives marked by Kind 1 or 2. The choice matcher decides which alternative is wanted and
 * supplies the matcher for its value. Match gives one result, MultiMatchCompound yields each
 * binding set reachable from the caller's bindings, and GenerateMatchinePattern writes the pattern
 * text. Match and MultiMatchCompound both apply the same Kind rule.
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
        public class TdsTptSerializeOnMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// This field holds both the expected Kind and the inner matcher; one matcher serves
            /// whichever of Value1 or Value2 the Kind selects.
            /// </summary>
            ChoiceMatcher ColumnNamesPropMatcher;

            public TdsTptSerializeOnMatcher
            (
                ChoiceMatcher ColumnNamesPropMatcher
            )
            {
                this.ColumnNamesPropMatcher = ColumnNamesPropMatcher;
            }

            /// <summary>
            ///  Default implementation for match for a compound 
            /// </summary>
            /// <param name="compound">Compound to srv on</param>
            /// <returns> Whether it matched or fail</returns>
            ///   
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsTptSerializeOn)
                {
                    var cmp = (TdsTptSerializeOn)(compound);

                    IMatchResult bs = new MatchResult(true);

                    // A node whose ColumnNames Kind differs from the matcher's Kind fails here,
                    // before any inner matching happens.
                    if (cmp.ColumnNames.Kind == this.ColumnNamesPropMatcher.Kind)
                    {
                        IMatchResult currResult;
                        // Only Kinds 1 and 2 are handled. For example, Kind 2 on both sides
                        // matches Value2, while Kind 0 on both sides fails.
                        if (cmp.ColumnNames.Kind == 1)
                        {
                            currResult = ColumnNamesPropMatcher.Matcher.MatchCompound(cmp.ColumnNames.Value1);
                        }
                        else if(cmp.ColumnNames.Kind == 2)
                        {
                            currResult = ColumnNamesPropMatcher.Matcher.MatchCompound(cmp.ColumnNames.Value2);
                        }
                        else
                            return MatchResult.Fail;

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
                if (compound is TdsTptSerializeOn)
                {
                    var cmp = (TdsTptSerializeOn)(compound);

                    // The Kind rule is the same as in Match; a mismatch or an unknown Kind gives
                    // an empty sequence.
                    if (cmp.ColumnNames.Kind == this.ColumnNamesPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> currResult;
                        if (cmp.ColumnNames.Kind == 1)
                        {
                            currResult = ColumnNamesPropMatcher.Matcher.MultiMatchCompound(cmp.ColumnNames.Value1, bs, ctxt);
                        }
                        else if(cmp.ColumnNames.Kind == 2)
                        {
                            currResult = ColumnNamesPropMatcher.Matcher.MultiMatchCompound(cmp.ColumnNames.Value2, bs, ctxt);
                        }
                        else
                            yield break;

                        // Results are passed through one at a time, so the enumeration stays lazy.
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
                // This produces (TdsTptSerializeOn _: ((@`_.ColumnNames` :C))), where C is written
                // by the choice matcher.
                builder.Append("(");
                {
                    builder.Append("TdsTptSerializeOn");
                    builder.Append(" _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        {
                            builder.Append("@`_.ColumnNames` :");
                            ColumnNamesPropMatcher.GenerateMatchinePattern(builder);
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
