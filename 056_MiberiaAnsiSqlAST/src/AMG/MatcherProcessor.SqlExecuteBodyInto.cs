/*
 * Matches SqlExecuteBodyInto nodes: the type must fit, then the Into property is tested by one
 * injected sub-matcher. Match returns a single combined result. MultiMatchCompound lazily yields
 * every binding the sub-matcher extends from the caller's bindings. GenerateMatchinePattern writes
 * the pattern text. The sub-matcher, stored by the constructor, is the only field.
 */
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST.AMG {
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor {
        public class SqlExecuteBodyIntoMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
                                                {
            /// <summary>
            /// Sub-matcher applied to the Into property.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher IntoPropMatcher;
            
            public SqlExecuteBodyIntoMatcher(
                    Zenletia.Common.Tools.Matching.IMatcher IntoPropMatcher) {
                this.IntoPropMatcher = IntoPropMatcher;
            }
            
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(
                    Zenletia.Common.AST.ICompound compound) {
                // Other compound types, and null, return Fail without checking Into.
                if (compound is SqlExecuteBodyInto) {
                    var theCompound = (SqlExecuteBodyInto)compound;
                    var bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // test Into prop matching
                    var intoMatchResult = IntoPropMatcher.MatchCompound(theCompound.Into);
                    // A failing Into result goes back unchanged instead of Fail.
                    if (!intoMatchResult.Success) {
                        return intoMatchResult;
                    }
                    bs = bs.Combine(intoMatchResult);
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
                // The enumeration is empty when the type does not match.
                if (compound is SqlExecuteBodyInto){
                    SqlExecuteBodyInto theCompound = (SqlExecuteBodyInto)compound;
                    // test Into prop matching
                    foreach(var IntoMatchResult in IntoPropMatcher.MultiMatchCompound(theCompound.Into, theCurrBs, ctxt)) {
                        {
                            theCurrBs = IntoMatchResult;
                            yield return theCurrBs;
                        }
                    }
                }
            }
            
            
            /// <summary>
            /// Example: sub-pattern P yields (SqlExecuteBodyInto _: ((@`_.Into` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlExecuteBodyInto _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Into` :");
                IntoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
