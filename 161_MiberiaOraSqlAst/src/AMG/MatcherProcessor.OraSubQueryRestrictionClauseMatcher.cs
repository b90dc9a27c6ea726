/*
 * Enumerates every way an OraSubQueryRestrictionClause node can match a pattern, and renders that
 * pattern as text. MultiMatchCompound checks the node's type first. It then matches the
 * ReadOnlyOrCheckOption choice and, for each binding that yields, the optional ConstraintName. The
 * running binding lastBs is passed from one property to the next, so the later match extends the
 * earlier one. GenerateMatchinePattern writes the same two properties joined by '&'.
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
        public partial class OraSubQueryRestrictionClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Results are produced lazily. A node of another type yields nothing. So does a choice
            /// holding a different kind, or a ConstraintName whose presence disagrees with the
            /// matcher.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var lastBs = currBs;
                if (compound is OraSubQueryRestrictionClause)
                {
                    var __casted_val = (OraSubQueryRestrictionClause) compound;
                    // The choice matches only when the node holds the same alternative as the
                    // matcher. Kind 1 is read from Value1 and Kind 2 from Value2. Any other kind
                    // ends the enumeration with no results.
                    if (__casted_val.ReadOnlyOrCheckOption.Kind == ReadOnlyOrCheckOptionPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> __sequence__ReadOnlyOrCheckOptionPropMatcher;
                        switch (__casted_val.ReadOnlyOrCheckOption.Kind)
                        {
                            case 1:
                                __sequence__ReadOnlyOrCheckOptionPropMatcher = ReadOnlyOrCheckOptionPropMatcher.Matcher.MultiMatchCompound(__casted_val.ReadOnlyOrCheckOption.Value1, lastBs, ctxt);
                                break;
                            case 2:
                                __sequence__ReadOnlyOrCheckOptionPropMatcher = ReadOnlyOrCheckOptionPropMatcher.Matcher.MultiMatchCompound(__casted_val.ReadOnlyOrCheckOption.Value2, lastBs, ctxt);
                                break;
                           default:
                                yield break;
                        }
                        foreach (var bs in __sequence__ReadOnlyOrCheckOptionPropMatcher)
                        {
                            IEnumerable<IMatchResult> __sequence__ConstraintNamePropMatcher;
                            lastBs = bs;
                            // A present value is matched only against a specified matcher. An
                            // absent value matches only an unspecified one, and then the current
                            // binding passes through unchanged as a one-element sequence.
                            if (__casted_val.ConstraintName.HasValue && ConstraintNamePropMatcher.Specified)
                            {
                                __sequence__ConstraintNamePropMatcher = ConstraintNamePropMatcher.Matcher.MultiMatchCompound(__casted_val.ConstraintName.Value, lastBs, ctxt);
                            }
                            else if (!__casted_val.ConstraintName.HasValue && !ConstraintNamePropMatcher.Specified)
                            {
                                __sequence__ConstraintNamePropMatcher = MatchResult.SingleElementSequence(lastBs);
                            }
                            else
                            {
                               // Presence and Specified disagree here. The break leaves the outer
                               // loop and so ends the method. The check does not depend on the
                               // binding, so it fails on the first pass and nothing is yielded.
                               break;
                            }
                            foreach (var bs1 in __sequence__ConstraintNamePropMatcher)
                            {
                                lastBs = bs1;
                                yield return lastBs;
                            }
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With sub-patterns A and B the output is (OraSubQueryRestrictionClause _:
                // ((@`_.ReadOnlyOrCheckOption` :A)&(@`_.ConstraintName` :B))).
                builder.Append("(");
                builder.Append("OraSubQueryRestrictionClause _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.ReadOnlyOrCheckOption` :");
                ReadOnlyOrCheckOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.ConstraintName` :");
                ConstraintNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
