/*
 * Matches a TSqlTableOptionDataCompression node by its single DataCompression property, a compound
 * handed to one inner matcher, and writes the matching textual pattern. Match and
 * MultiMatchCompound both reject other node types: the first returns MatchResult.Fail and the
 * second yields nothing.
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
        public class TSqlTableOptionDataCompressionMatcher : BaseTypeMatcher {
            private IMatcher DataCompressionPropMatcher;

            public TSqlTableOptionDataCompressionMatcher(IMatcher DataCompressionPropMatcher) {
                this.DataCompressionPropMatcher = DataCompressionPropMatcher;
            }

            /// <summary>
            /// A failing inner result is returned directly; on success it is combined into a result
            /// that starts as success, and that combination is returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult ret;
                if(compound is TSqlTableOptionDataCompression) {
                    IMatchResult ret1;
                    TSqlTableOptionDataCompression node = (TSqlTableOptionDataCompression)compound;
                    ret = new MatchResult(true);
                    ret1 = DataCompressionPropMatcher.MatchCompound(node.DataCompression);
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
            /// Each result the inner multi-match returns for the incoming bs is yielded as is, so
            /// an inner matcher with three results gives three results here.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if(compound is TSqlTableOptionDataCompression) {
                    TSqlTableOptionDataCompression node = (TSqlTableOptionDataCompression)compound;
                    foreach(var r0 in DataCompressionPropMatcher.MultiMatchCompound(node.DataCompression, bs, ctxt)) {
                        bs = r0;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Writes the type name bound to _, then one clause labelled _.DataCompression whose
            /// pattern comes from the inner matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlTableOptionDataCompression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DataCompression` :");
                DataCompressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
