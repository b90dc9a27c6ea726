/*
 * Matches an OraUnPivotInClauseItem node on two properties: Columns, a two-way choice tagged by
 * Kind, and the optional AsLiteral. Columns matches only when the node's Kind equals the Kind
 * recorded in ColumnsPropMatcher; Value1 or Value2 is then tested according to that tag. AsLiteral
 * follows the present-versus-specified rule. Match checks Columns and then AsLiteral and stops at
 * the first failure. MultiMatchCompound yields every pairing of their alternatives.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace Miberia.Ora.Sql.Ast.AMG
{
    #pragma warning disable RCS1018, RCS1102
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraUnPivotInClauseItemMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Writes (OraUnPivotInClauseItem _: ((@`_.Columns` :C)&amp;(@`_.AsLiteral` :A))),
            /// where C and A are the patterns of the two property matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraUnPivotInClauseItem _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsLiteral` :");
                AsLiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult Bs;
                if (compound is OraUnPivotInClauseItem)
                {
                    var target = (OraUnPivotInClauseItem)compound;
                    Bs = new MatchResult(true);
                    IMatchResult currBs;
                    // Example: a node with Kind 2 against a matcher with Kind 2 tests Value2. A
                    // node with Kind 1 against a matcher with Kind 2 fails without calling any
                    // matcher.
                    if (target.Columns.Kind == ColumnsPropMatcher.Kind)
                    {
                        // Only tags 1 and 2 select a value. Equal Kinds with any other tag still
                        // fail.
                        if (target.Columns.Kind == 1) currBs = ColumnsPropMatcher.Matcher.MatchCompound(target.Columns.Value1);
                        else if (target.Columns.Kind == 2) currBs = ColumnsPropMatcher.Matcher.MatchCompound(target.Columns.Value2);
                        else currBs = MatchResult.Fail;
                    }
                    else currBs = MatchResult.Fail;
                    // A failed Columns test returns its own result, so AsLiteral is never checked.
                    if (!currBs.Success) return currBs;
                    Bs = Bs.Combine(currBs);
                    // If AsLiteral is present and specified, it is matched as a compound. If it is
                    // absent and unspecified, the step succeeds. A mixed pairing returns Fail even
                    // though Columns matched.
                    if (target.AsLiteral.HasValue && AsLiteralPropMatcher.Specified) currBs = AsLiteralPropMatcher.Matcher.MatchCompound(target.AsLiteral.Value);
                    else if (!target.AsLiteral.HasValue && !AsLiteralPropMatcher.Specified) currBs = new MatchResult(true);
                    else return MatchResult.Fail;
                    if (!currBs.Success) return currBs;
                    Bs = Bs.Combine(currBs);
                    
                }
                else Bs = MatchResult.Fail;
                return Bs;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBs1 = currBs;
                if (compound is OraUnPivotInClauseItem)
                {
                    var target = (OraUnPivotInClauseItem)compound;
                    // A Kind mismatch skips the body and leaves the sequence empty.
                    if (target.Columns.Kind == ColumnsPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> matchColumns;
                        // A Kind outside 1 and 2 ends the iterator with yield break, before
                        // anything is yielded.
                        if (target.Columns.Kind == 1) matchColumns = ColumnsPropMatcher.Matcher.MultiMatchCompound(target.Columns.Value1, currBs1, ctxt);
                        else if (target.Columns.Kind == 2) matchColumns = ColumnsPropMatcher.Matcher.MultiMatchCompound(target.Columns.Value2, currBs1, ctxt);
                        else yield break;
                        foreach (var ColumnsResult in matchColumns)
                        {
                            IEnumerable<IMatchResult> matchAsLiteral;
                            currBs1 = ColumnsResult;
                            // A mismatched AsLiteral pairing breaks out of the Columns loop and
                            // ends the enumeration. This happens on the first Columns result,
                            // because the check ignores that result.
                            if (target.AsLiteral.HasValue && AsLiteralPropMatcher.Specified) matchAsLiteral = AsLiteralPropMatcher.Matcher.MultiMatchCompound(target.AsLiteral.Value, currBs1, ctxt);
                            else if (!target.AsLiteral.HasValue && !AsLiteralPropMatcher.Specified) matchAsLiteral = MatchResult.SingleElementSequence(currBs1);
                            else break;
                            foreach (var AsLiteralResult in matchAsLiteral)
                            {
                                // currBs1 is overwritten for each AsLiteral result. The Columns
                                // loop sets it again from its next result before the inner loop
                                // uses it.
                                currBs1 = AsLiteralResult;
                                yield return currBs1;
                                
                            }
                            
                        }
                        
                    }
                }
            }
        }
    }
}
