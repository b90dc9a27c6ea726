/*
 * Matches PgCopyWithDelimiter nodes on an optional Aas atom and a required DelimiterExpr compound.
 * Aas follows a presence rule: the node's value and the option matcher's Specified flag must be
 * both present or both absent. Only when both are present does the inner matcher run on the value.
 * Match returns one result and stops at the first failure. MultiMatchCompound enumerates bindings,
 * with Aas feeding DelimiterExpr, and GenerateMatchinePattern writes both checks as text.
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
        /// Tipo matcher for PgCopyWithDelimiter
        /// </summary>
        public class PgCopyWithDelimiterMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Option matcher for prop Aas of type Option<CopyDelimiterOption>
            /// </summary>
            private OptionMatcher AasPropMatcher;
            /// <summary>
            /// Base matcher for prop DelimiterExpr of type ICompound
            /// </summary>
            private IMatcher DelimiterExprPropMatcher;

            public PgCopyWithDelimiterMatcher(OptionMatcher AasPropMatcher, IMatcher DelimiterExprPropMatcher)
            {
                this.AasPropMatcher = AasPropMatcher;
                this.DelimiterExprPropMatcher = DelimiterExprPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retVal;

                if (compound is PgCopyWithDelimiter)
                {
                    var c = (PgCopyWithDelimiter)compound;
                    retVal = new MatchResult(true);

                    IMatchResult partialResult;
                    // There are four cases. A present value with a specified matcher runs the
                    // inner matcher, and both absent succeeds with no bindings. A present value
                    // with an unspecified matcher fails, and so does an absent value with a
                    // specified one.
                    if (c.Aas.HasValue && AasPropMatcher.Specified)
                    {
                        partialResult = AasPropMatcher.Matcher.MatchAtom((Zenletia.Common.AST.Atom) c.Aas.Value);
                    }
                    else if (!c.Aas.HasValue && !AasPropMatcher.Specified)
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }

                    // A failed Aas result is returned before DelimiterExpr is checked.
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    retVal = retVal.Combine(partialResult);

                    // DelimiterExpr is required and always goes through its matcher, whatever the
                    // Aas case was.
                    partialResult = DelimiterExprPropMatcher.MatchCompound(c.DelimiterExpr);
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

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is PgCopyWithDelimiter)
                {
                    var c = (PgCopyWithDelimiter)compound;

                    // The iterator is either the inner matcher's bindings or a one-element
                    // sequence, so both accepted Aas cases share the DelimiterExpr loop below.
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> BaseIterator;
                    if (c.Aas.HasValue && AasPropMatcher.Specified)
                    {
                        BaseIterator = AasPropMatcher.Matcher.MultiMatchAtom(c.Aas.Value, bs, ctxt);
                    }
                    else
                    {
                        // A presence mismatch ends the enumeration with no results rather than a
                        // failure result.
                        if (!(!c.Aas.HasValue && !AasPropMatcher.Specified))
                        {
                            //Both needs to include the property or, both should not include it
                            yield break;
                        }
                        // When both sides lack Aas, the incoming result is passed on once
                        // unchanged, so DelimiterExpr starts from currBs.
                        BaseIterator = MatchResult.SingleElementSequence(bs);
                    }

                    // For example two Aas bindings, each allowing two DelimiterExpr bindings,
                    // yield four results.
                    foreach (var Aas__Res in BaseIterator)
                    {
                        bs = Aas__Res;

                        foreach (var DelimiterExpr__Res in DelimiterExprPropMatcher.MultiMatchCompound(c.DelimiterExpr, bs, ctxt))
                        {
                            bs = DelimiterExpr__Res;

                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Output is (PgCopyWithDelimiter _: ((@`_.Aas` :A)&amp;(@`_.DelimiterExpr` :D))), with
            /// A from the option matcher and D from the DelimiterExpr matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgCopyWithDelimiter _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Aas` :");
                AasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.DelimiterExpr` :");
                DelimiterExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }

        }
    }
}
