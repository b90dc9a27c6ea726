/*
 * Enumerates matches of a PgAlterTableReplicaIdentity node, whose Value is a two-way choice tagged
 * by Kind, and writes its pattern text. A match requires the node and ValuePropMatcher to agree on
 * Kind. The value of that kind is then handed to the inner matcher, and its results pass through
 * unchanged.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public partial class PgAlterTableReplicaIdentityMatcher : BaseTypeMatcher
        {
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is PgAlterTableReplicaIdentity)
                {
                    var node = compound as PgAlterTableReplicaIdentity;
                    // A Kind mismatch yields nothing. Kind 1 carries a compound in Value1 and Kind
                    // 2 an atom in Value2, so each goes to the corresponding MultiMatch method.
                    if (node.Value.Kind == ValuePropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> rs;
                        if (node.Value.Kind == 1)
                        {
                            rs = ValuePropMatcher.Matcher.MultiMatchCompound(node.Value.Value1, bs, ctxt);
                        }
                        else if (node.Value.Kind == 2)
                        {
                            rs = ValuePropMatcher.Matcher.MultiMatchAtom(node.Value.Value2, bs, ctxt);
                        }
                        else
                        {
                            // Any Kind other than 1 or 2 yields nothing, even when both sides
                            // agree on it.
                            yield break;
                        }
                        foreach (var r1 in rs)
                        {
                            bs = r1;
                            yield return bs;
                        }
                    }
                }
            }
            /// <summary>
            /// Produces '(PgAlterTableReplicaIdentity _: ((@`_.Value` :X)))', where X is written by
            /// ValuePropMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAlterTableReplicaIdentity _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
