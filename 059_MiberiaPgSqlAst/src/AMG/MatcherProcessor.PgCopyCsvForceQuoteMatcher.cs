/*
 * Matches PgCopyCsvForceQuote nodes whose ColumnList is a choice value: Kind 1 holds an atom in
 * Value1 and Kind 2 a compound in Value2. The choice matcher from the constructor fixes one Kind
 * and one inner matcher. A node matches only when its Kind equals that Kind and the inner matcher
 * accepts the selected value. Match gives a single result, MultiMatchCompound yields every
 * binding, and GenerateMatchinePattern leaves the choice's text to the choice matcher.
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
        /// Tipo matcher for PgCopyCsvForceQuote
        /// </summary>
        public class PgCopyCsvForceQuoteMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Choice matcher for prop ColumnList of type CopyFullColumnOption
            /// </summary>
            private Zenletia.Common.Tools.Matching.ChoiceMatcher ColumnListPropMatcher;

            public PgCopyCsvForceQuoteMatcher(ChoiceMatcher ColumnListPropMatcher)
            {
                this.ColumnListPropMatcher = ColumnListPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retVal;

                if (compound is PgCopyCsvForceQuote)
                {
                    var c = (PgCopyCsvForceQuote)compound;
                    retVal = new MatchResult(true);

                    IMatchResult partialResult;
                    // Kinds must agree before any inner matching, so a Kind 2 node never reaches a
                    // matcher set up for Kind 1, and vice versa.
                    if (c.ColumnList.Kind == ColumnListPropMatcher.Kind)
                    {
                        if (c.ColumnList.Kind == 1)
                        {
                            partialResult = ColumnListPropMatcher.Matcher.MatchAtom(c.ColumnList.Value1);
                        }
                        else if (c.ColumnList.Kind == 2)
                        {
                            partialResult = ColumnListPropMatcher.Matcher.MatchCompound(c.ColumnList.Value2);
                        }
                        else
                        {
                            // A Kind other than 1 or 2 fails even when node and matcher agree on
                            // it.
                            partialResult = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }

                    // Failures from a kind mismatch or from the inner matcher are returned
                    // directly; only a success is combined.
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

            /// <summary>
            /// Yields nothing for other node types or when the node's Kind differs from the
            /// matcher's Kind.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is PgCopyCsvForceQuote)
                {
                    var c = (PgCopyCsvForceQuote)compound;

                    //Check if it is the same kind
                    if (c.ColumnList.Kind == ColumnListPropMatcher.Kind)
                    {
                        // The iterator is chosen by Kind so that one loop below serves both the
                        // atom and the compound case.
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> BaseIterator;

                        if (c.ColumnList.Kind == 1)
                        {
                            BaseIterator = ColumnListPropMatcher.Matcher.MultiMatchAtom(c.ColumnList.Value1, bs, ctxt);
                        }
                        else
                        {
                            if (c.ColumnList.Kind == 2)
                            {
                                BaseIterator = ColumnListPropMatcher.Matcher.MultiMatchCompound(c.ColumnList.Value2, bs, ctxt);
                            }
                            else
                            {
                                //Unknown choice kind
                                yield break;
                            }
                        }

                        // Inner bindings are yielded as they come; for example Kind 2 with three
                        // compound bindings yields three results.
                        foreach (var ColumnList__Res in BaseIterator)
                        {
                            bs = ColumnList__Res;

                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (PgCopyCsvForceQuote _: ((@`_.ColumnList` :C))), where C is whatever the
            /// choice matcher appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgCopyCsvForceQuote _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.ColumnList` :");
                ColumnListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }

        }
    }
}
