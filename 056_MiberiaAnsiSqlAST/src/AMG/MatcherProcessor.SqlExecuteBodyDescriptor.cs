/*
 * Matches SqlExecuteBodyDescriptor nodes: type check first, then the Descriptor property is given
 * to one injected sub-matcher. Match gives a single outcome. MultiMatchCompound streams every
 * binding the sub-matcher yields from the supplied bindings. GenerateMatchinePattern emits the
 * same pattern as text. The sub-matcher is held in the one field, set by the constructor.
 */
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST.AMG {
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor {
        public class SqlExecuteBodyDescriptorMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
                                                {
            /// <summary>
            /// Sub-matcher that the Descriptor property must pass.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher DescriptorPropMatcher;
            
            public SqlExecuteBodyDescriptorMatcher(
                    Zenletia.Common.Tools.Matching.IMatcher DescriptorPropMatcher) {
                this.DescriptorPropMatcher = DescriptorPropMatcher;
            }
            
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(
                    Zenletia.Common.AST.ICompound compound) {
                // Any other compound type, null included, ends in Fail before Descriptor is read.
                if (compound is SqlExecuteBodyDescriptor) {
                    var theCompound = (SqlExecuteBodyDescriptor)compound;
                    var bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // test Descriptor prop matching
                    var descriptorMatchResult = DescriptorPropMatcher.MatchCompound(theCompound.Descriptor);
                    // A failing Descriptor result is handed back directly instead of Fail.
                    if (!descriptorMatchResult.Success) {
                        return descriptorMatchResult;
                    }
                    bs = bs.Combine(descriptorMatchResult);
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
                // Nothing is yielded for a node of the wrong type.
                if (compound is SqlExecuteBodyDescriptor){
                    SqlExecuteBodyDescriptor theCompound = (SqlExecuteBodyDescriptor)compound;
                    // test Descriptor prop matching
                    foreach(var DescriptorMatchResult in DescriptorPropMatcher.MultiMatchCompound(theCompound.Descriptor, theCurrBs, ctxt)) {
                        {
                            theCurrBs = DescriptorMatchResult;
                            yield return theCurrBs;
                        }
                    }
                }
            }
            
            
            /// <summary>
            /// Example: for sub-pattern P the builder gets (SqlExecuteBodyDescriptor _:
            /// ((@`_.Descriptor` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlExecuteBodyDescriptor _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Descriptor` :");
                DescriptorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
