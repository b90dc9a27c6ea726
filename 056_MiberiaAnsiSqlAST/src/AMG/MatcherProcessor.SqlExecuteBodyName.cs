/*
 * Matches SqlExecuteBodyName nodes on two properties, in a fixed order. Name is tested by a
 * single-node matcher, then ExecuteOptions by a sequence matcher from position 0. Match succeeds
 * only when both do and returns the first failing result otherwise. MultiMatchCompound nests the
 * enumerations so that every Name binding seeds a separate ExecuteOptions search.
 * GenerateMatchinePattern renders both clauses joined by an ampersand. Both sub-matchers are fixed
 * in the constructor.
 */
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST.AMG {
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor {
        public class SqlExecuteBodyNameMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
                                                {
            /// <summary>
            /// Matcher for the Name node, always tried before the options.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            /// <summary>
            /// Sequence matcher over the ExecuteOptions list of SqlExecuteBodyOption items.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher;
            
            public SqlExecuteBodyNameMatcher(
                    Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher,
                    Zenletia.Common.Tools.Matching.ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher) {
                this.NamePropMatcher = NamePropMatcher;
                this.ExecuteOptionsPropMatcher = ExecuteOptionsPropMatcher;
            }
            
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(
                    Zenletia.Common.AST.ICompound compound) {
                if (compound is SqlExecuteBodyName) {
                    var theCompound = (SqlExecuteBodyName)compound;
                    var bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // test Name prop matching
                    var nameMatchResult = NamePropMatcher.MatchCompound(theCompound.Name);
                    // A failing Name result is returned directly, and ExecuteOptions is skipped.
                    if (!nameMatchResult.Success) {
                        return nameMatchResult;
                    }
                    bs = bs.Combine(nameMatchResult);
                    // test ExecuteOptions prop matching
                    var executeOptionsMatchResult = ExecuteOptionsPropMatcher.Match(0, theCompound.ExecuteOptions);
                    // Options are matched from index 0. A failure returns that result, and the
                    // Name match already combined into bs is discarded.
                    if (!executeOptionsMatchResult.Success) {
                        return executeOptionsMatchResult;
                    }
                    // bs now combines the true starting result with Name and then ExecuteOptions.
                    bs = bs.Combine(executeOptionsMatchResult);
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
                // A node of another type yields nothing.
                if (compound is SqlExecuteBodyName){
                    SqlExecuteBodyName theCompound = (SqlExecuteBodyName)compound;
                    // test Name prop matching
                    foreach(var NameMatchResult in NamePropMatcher.MultiMatchCompound(theCompound.Name, theCurrBs, ctxt)) {
                        {
                            // Each Name binding starts its own ExecuteOptions enumeration. For
                            // example, two Name bindings each allowing two options matches give
                            // four yields.
                            theCurrBs = NameMatchResult;
                            // test ExecuteOptions prop matching
                            foreach(var ExecuteOptionsMatchResult in ExecuteOptionsPropMatcher.MultiMatch(0, theCompound.ExecuteOptions, theCurrBs, ctxt)) {
                                {
                                    // Only bindings that pass both properties are yielded; a Name
                                    // binding with no options match contributes nothing.
                                    theCurrBs = ExecuteOptionsMatchResult;
                                    yield return theCurrBs;
                                }
                            }
                        }
                    }
                }
            }
            
            
            /// <summary>
            /// Example: sub-patterns A and B produce (SqlExecuteBodyName _: ((@`_.Name`
            /// :A)&amp;(@`_.ExecuteOptions` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlExecuteBodyName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ExecuteOptions` :");
                ExecuteOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
