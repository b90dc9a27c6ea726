/*
 * Matches PgAllSchemaPrivilegesObject nodes by checking the node type and then handing the node's
 * Object value to ObjectPropMatcher as an atom. It also writes the text pattern for that shape.
 * MultiMatchCompound threads the running match result through ObjectPropMatcher.
 * GenerateMatchinePattern nests that matcher's own pattern inside the node pattern.
 */
namespace Miberia.Pg.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Text;
    using static Miberia.Pg.Sql.Ast.AMG.MatcherProcessor;

    public abstract partial class MatcherProcessor
    {
        public partial class PgAllSchemaPrivilegesObjectMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// For a compound of another type the iterator ends without a yield, so the sequence is
            /// empty. For a PgAllSchemaPrivilegesObject it yields each result ObjectPropMatcher
            /// produces from currBs, in that matcher's order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult ret = currBs;
                if (compound is PgAllSchemaPrivilegesObject derivedCompound)
                {
                    foreach (var tempRes in ObjectPropMatcher.MultiMatchAtom(derivedCompound.Object, ret, ctxt))
                    {
                        ret = tempRes;
                        yield return ret;
                    }
                    yield break;
                }

            }

            /// <summary>
            /// Example: if ObjectPropMatcher writes X, the output is (PgAllSchemaPrivilegesObject
            /// _: ((@`_.Object` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append('(');
                builder.Append("PgAllSchemaPrivilegesObject _");
                builder.Append(": (");
                builder.Append('(');
                builder.Append("@`_.Object` :");
                ObjectPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(')');
                builder.Append(')');
                builder.Append(')');
            }
        }
    }
}
