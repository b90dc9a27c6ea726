/*
 * Matches an OraPlCDeclarationParametersClause node by running a sequence matcher over its
 * ParametersList, whose items are OraPlCDeclarationExternalParameter nodes. Both matching methods
 * start the sequence matcher at position 0. GenerateMatchinePattern renders the pattern text.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraPlCDeclarationParametersClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the parameter list, fixed at construction and typed to the item
            /// node type.
            /// </summary>
            private ISeqMatcher<OraPlCDeclarationExternalParameter> ParametersListPropMatcher;
            public OraPlCDeclarationParametersClauseMatcher(ISeqMatcher<OraPlCDeclarationExternalParameter> ParametersListPropMatcher)
            {
                this.ParametersListPropMatcher = ParametersListPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPlCDeclarationParametersClause)
                {
                    var c = (OraPlCDeclarationParametersClause)compound;
                    var r = new MatchResult(true);
                    {
                        // Match casts ParametersList to ISequence of the item type before passing
                        // it, while MultiMatch passes the list as it is. A failing result is
                        // returned unchanged.
                        var r1 = ParametersListPropMatcher.Match(0, (ISequence<OraPlCDeclarationExternalParameter>)c.ParametersList);
                        if (!r1.Success)
                            return r1;
                        r = r.Combine(r1);
                    }
                    return r;
                }
                else
                    return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult acc = currBs;
                if (compound is OraPlCDeclarationParametersClause)
                {
                    var c = (OraPlCDeclarationParametersClause)compound;
                    // Each result from the sequence matcher, seeded with currBs, is yielded in
                    // order. Another node type yields nothing.
                    foreach (var r1 in ParametersListPropMatcher.MultiMatch(0, c.ParametersList, acc, ctxt))
                    {
                        acc = r1;
                        yield return acc;
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With list pattern L, the output is (OraPlCDeclarationParametersClause _:
                // ((@`_.ParametersList` :L))).
                builder.Append("(");
                builder.Append("OraPlCDeclarationParametersClause ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ParametersList` :");
                this.ParametersListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
