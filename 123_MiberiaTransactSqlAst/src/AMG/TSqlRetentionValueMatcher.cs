/*
 * Matches a TSqlRetentionValue node by its two required properties, Number as a compound and
 * Keyword as an atom, and writes the matching textual pattern. Match stops at the first failing
 * property. MultiMatchCompound nests the two multi-matches so that each Keyword result is built on
 * one Number result. GenerateMatchinePattern joins the two property clauses with &.
 */
#nullable disable

#pragma warning disable CheckNamespace
#pragma warning disable CS0659
#pragma warning disable CS0693 
#pragma warning disable CS1591

using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using Miberia.AnsiSql.AST;

using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Sql.Ast.AMG {
    public abstract partial class MatcherProcessor {
        public class TSqlRetentionValueMatcher : BaseTypeMatcher {
            private IMatcher NumberPropMatcher;
            private IMatcher KeywordPropMatcher;

            public TSqlRetentionValueMatcher(IMatcher NumberPropMatcher, IMatcher KeywordPropMatcher) {
                this.NumberPropMatcher = NumberPropMatcher;
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            /// <summary>
            /// Neither property is optional here, so there is no presence check: the Number result
            /// is tested first and, if it fails, returned without looking at Keyword; otherwise
            /// both are combined into a result that started as success.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult ret;
                if(compound is TSqlRetentionValue) {
                    IMatchResult ret1;
                    TSqlRetentionValue node = (TSqlRetentionValue)compound;
                    ret = new MatchResult(true);
                    ret1 = NumberPropMatcher.MatchCompound(node.Number);
                    if (!ret1.Success) {
                        return ret1;
                    }
                    ret = ret.Combine(ret1);
                    ret1 = KeywordPropMatcher.MatchAtom(node.Keyword);
                    if (!ret1.Success) {
                        return ret1;
                    }
                    ret = ret.Combine(ret1);
                } else {
                    ret = MatchResult.Fail;
                }
                return ret;
            }

            /// <summary>
            /// Yields the cross product of the two properties' results: with two Number results and
            /// one Keyword result for each, two results are yielded. A node of another type yields
            /// nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if(compound is TSqlRetentionValue) {
                    TSqlRetentionValue node = (TSqlRetentionValue)compound;
                    foreach(var r0 in NumberPropMatcher.MultiMatchCompound(node.Number, bs, ctxt)) {
                        bs = r0;
                        foreach(var r1 in KeywordPropMatcher.MultiMatchAtom(node.Keyword, bs, ctxt)) {
                            bs = r1;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the type name bound to _, then clauses labelled _.Number and _.Keyword joined
            /// by &amp;, each filled in by that property's matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlRetentionValue _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Number` :");
                NumberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
