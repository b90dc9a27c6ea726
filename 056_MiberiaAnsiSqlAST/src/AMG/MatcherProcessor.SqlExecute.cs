/*
 * Matches SqlExecute nodes by checking the type and then two properties in order: ExecuteStart,
 * then ExecuteBody. Each property has its own injected single-node matcher. Match requires both to
 * succeed and stops at the first failure. MultiMatchCompound threads bindings through both
 * properties with nested enumerations, so every result it yields satisfies ExecuteStart and
 * ExecuteBody together. GenerateMatchinePattern renders the two property clauses joined by an
 * ampersand.
 */
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST.AMG {
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor {
        public class SqlExecuteMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
                                                {
            /// <summary>
            /// Matcher for ExecuteStart, always consulted before the body.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher ExecuteStartPropMatcher;
            /// <summary>
            /// Matcher for ExecuteBody, reached only after ExecuteStart succeeds.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher ExecuteBodyPropMatcher;
            
            public SqlExecuteMatcher(
                    Zenletia.Common.Tools.Matching.IMatcher ExecuteStartPropMatcher,
                    Zenletia.Common.Tools.Matching.IMatcher ExecuteBodyPropMatcher) {
                this.ExecuteStartPropMatcher = ExecuteStartPropMatcher;
                this.ExecuteBodyPropMatcher = ExecuteBodyPropMatcher;
            }
            
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(
                    Zenletia.Common.AST.ICompound compound) {
                // Any non-SqlExecute compound, null included, returns Fail with neither property
                // checked.
                if (compound is SqlExecute) {
                    var theCompound = (SqlExecute)compound;
                    var bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // test ExecuteStart prop matching
                    var executeStartMatchResult = ExecuteStartPropMatcher.MatchCompound(theCompound.ExecuteStart);
                    // A failing ExecuteStart result is returned as is, and ExecuteBody is skipped.
                    if (!executeStartMatchResult.Success) {
                        return executeStartMatchResult;
                    }
                    bs = bs.Combine(executeStartMatchResult);
                    // test ExecuteBody prop matching
                    var executeBodyMatchResult = ExecuteBodyPropMatcher.MatchCompound(theCompound.ExecuteBody);
                    // A failure in ExecuteBody also returns that property's own result, and the
                    // ExecuteStart match already combined into bs is dropped.
                    if (!executeBodyMatchResult.Success) {
                        return executeBodyMatchResult;
                    }
                    // bs now reflects the true start combined with ExecuteStart and then
                    // ExecuteBody.
                    bs = bs.Combine(executeBodyMatchResult);
                    return bs;
                } else {
                     return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
                    Zenletia.Common.AST.ICompound compound,
                    Zenletia.Common.Tools.Matching.IMatchResult currBs,
                    Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                Zenletia.Common.Tools.Matching.IMatchResult theCurrBs = currBs;
                // A wrong type yields no results at all.
                if (compound is SqlExecute){
                    SqlExecute theCompound = (SqlExecute)compound;
                    // test ExecuteStart prop matching
                    foreach(var ExecuteStartMatchResult in ExecuteStartPropMatcher.MultiMatchCompound(theCompound.ExecuteStart, theCurrBs, ctxt)) {
                        {
                            // The current ExecuteStart binding seeds the ExecuteBody search below.
                            // For example, two start bindings with one body binding each give two
                            // yields.
                            theCurrBs = ExecuteStartMatchResult;
                            // test ExecuteBody prop matching
                            foreach(var ExecuteBodyMatchResult in ExecuteBodyPropMatcher.MultiMatchCompound(theCompound.ExecuteBody, theCurrBs, ctxt)) {
                                {
                                    // Only bindings that also pass ExecuteBody reach the caller; a
                                    // start binding with no body match yields nothing.
                                    theCurrBs = ExecuteBodyMatchResult;
                                    yield return theCurrBs;
                                }
                            }
                        }
                    }
                }
            }
            
            
            /// <summary>
            /// Example: with sub-patterns A and B this writes (SqlExecute _: ((@`_.ExecuteStart`
            /// :A)&amp;(@`_.ExecuteBody` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlExecute _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ExecuteStart` :");
                ExecuteStartPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ExecuteBody` :");
                ExecuteBodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
