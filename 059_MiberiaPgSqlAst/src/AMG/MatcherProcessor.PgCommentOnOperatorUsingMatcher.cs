/*
 * Matches PgCommentOnOperatorUsing nodes using three property matchers given to the constructor:
 * Keyword as an atom, and ObjectName and IndexMethod as compounds. Match gives one combined result
 * and stops at the first failing property. MultiMatchCompound enumerates every binding set,
 * passing each property's result on as the starting state for the next. GenerateMatchinePattern
 * writes the same checks as text. All three methods use the order Keyword, ObjectName,
 * IndexMethod.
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
        /// Tipo matcher for PgCommentOnOperatorUsing
        /// </summary>
        public class PgCommentOnOperatorUsingMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Base matcher for prop Keyword of type Atom
            /// </summary>
            private IMatcher KeywordPropMatcher;
            /// <summary>
            /// Base matcher for prop ObjectName of type ICompound
            /// </summary>
            private IMatcher ObjectNamePropMatcher;
            /// <summary>
            /// Base matcher for prop IndexMethod of type ICompound
            /// </summary>
            private IMatcher IndexMethodPropMatcher;

            public PgCommentOnOperatorUsingMatcher(IMatcher KeywordPropMatcher, IMatcher ObjectNamePropMatcher, IMatcher IndexMethodPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.ObjectNamePropMatcher = ObjectNamePropMatcher;
                this.IndexMethodPropMatcher = IndexMethodPropMatcher;
            }

            /// <summary>
            /// Any node that is not a PgCommentOnOperatorUsing gives MatchResult.Fail; otherwise
            /// the result starts as success and each property result is merged in with Combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retVal;

                if (compound is PgCommentOnOperatorUsing)
                {
                    var c = (PgCommentOnOperatorUsing)compound;
                    retVal = new MatchResult(true);

                    // A failed property result is returned as is, so later properties are never
                    // tried and the result combined so far is dropped.
                    var partialResult = KeywordPropMatcher.MatchAtom(c.Keyword);
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    retVal = retVal.Combine(partialResult);

                    partialResult = ObjectNamePropMatcher.MatchCompound(c.ObjectName);
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    retVal = retVal.Combine(partialResult);

                    partialResult = IndexMethodPropMatcher.MatchCompound(c.IndexMethod);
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
            /// Lazy enumeration of every successful binding set; a node of another type yields an
            /// empty sequence rather than a failure result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is PgCommentOnOperatorUsing)
                {
                    var c = (PgCommentOnOperatorUsing)compound;

                    // The nested loops form a backtracking search; for example 2 Keyword bindings,
                    // each allowing 3 ObjectName bindings that each allow 1 IndexMethod binding,
                    // yield 6 results.
                    foreach (var Keyword__Res in KeywordPropMatcher.MultiMatchAtom(c.Keyword, bs, ctxt))
                    {
                        bs = Keyword__Res;

                        foreach (var ObjectName__Res in ObjectNamePropMatcher.MultiMatchCompound(c.ObjectName, bs, ctxt))
                        {
                            bs = ObjectName__Res;

                            foreach (var IndexMethod__Res in IndexMethodPropMatcher.MultiMatchCompound(c.IndexMethod, bs, ctxt))
                            {
                                bs = IndexMethod__Res;

                                // Each yielded result holds bindings from all three properties; bs
                                // is reassigned in every loop, so an outer loop's next pass starts
                                // from that loop's own next result.
                                yield return bs;
                            }
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgCommentOnOperatorUsing _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.ObjectName` :");
                ObjectNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.IndexMethod` :");
                IndexMethodPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }

        }
    }
}
