/*
 * Matches SqlExecuteBodyArgumentList nodes by type and then checks their ArgumentList property
 * with one injected sub-matcher. Match returns one result, built by combining the sub-matcher's
 * outcome into a fresh successful result. MultiMatchCompound yields each binding the sub-matcher
 * finds from the incoming bindings, lazily. GenerateMatchinePattern writes the corresponding text
 * pattern.
 */
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST.AMG {
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor {
        public class SqlExecuteBodyArgumentListMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
                                                {
            /// <summary>
            /// Sub-matcher for ArgumentList; set once by the constructor and used by all three
            /// methods.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher ArgumentListPropMatcher;
            
            public SqlExecuteBodyArgumentListMatcher(
                    Zenletia.Common.Tools.Matching.IMatcher ArgumentListPropMatcher) {
                this.ArgumentListPropMatcher = ArgumentListPropMatcher;
            }
            
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(
                    Zenletia.Common.AST.ICompound compound) {
                // Other types, and null, fail with the shared Fail value.
                if (compound is SqlExecuteBodyArgumentList) {
                    var theCompound = (SqlExecuteBodyArgumentList)compound;
                    var bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // test ArgumentList prop matching
                    var argumentListMatchResult = ArgumentListPropMatcher.MatchCompound(theCompound.ArgumentList);
                    // The sub-matcher's failure is returned unchanged, so its result object is
                    // what the caller inspects.
                    if (!argumentListMatchResult.Success) {
                        return argumentListMatchResult;
                    }
                    bs = bs.Combine(argumentListMatchResult);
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
                // A compound of another type makes the iterator finish without yielding.
                if (compound is SqlExecuteBodyArgumentList){
                    SqlExecuteBodyArgumentList theCompound = (SqlExecuteBodyArgumentList)compound;
                    // test ArgumentList prop matching
                    foreach(var ArgumentListMatchResult in ArgumentListPropMatcher.MultiMatchCompound(theCompound.ArgumentList, theCurrBs, ctxt)) {
                        {
                            theCurrBs = ArgumentListMatchResult;
                            yield return theCurrBs;
                        }
                    }
                }
            }
            
            
            /// <summary>
            /// Example: sub-pattern P produces (SqlExecuteBodyArgumentList _: ((@`_.ArgumentList`
            /// :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlExecuteBodyArgumentList _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ArgumentList` :");
                ArgumentListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
