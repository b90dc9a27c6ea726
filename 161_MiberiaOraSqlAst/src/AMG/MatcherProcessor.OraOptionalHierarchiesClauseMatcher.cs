/*
 * Matches OraOptionalHierarchiesClause nodes by handing their single Hierarchies property to one
 * child matcher supplied at construction. GenerateMatchinePattern places the child's pattern text
 * inside a wrapper that names the node type. Match returns one combined pass or fail result.
 * MultiMatchCompound yields each alternative result the child produces, starting from the result
 * passed in.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace Miberia.Ora.Sql.Ast.AMG
{
    #pragma warning disable RCS1018, RCS1102
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class OraOptionalHierarchiesClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matcher for the Hierarchies property. It is set only by the constructor and is
            /// read by all three overrides.
            /// </summary>
            IMatcher HierarchiesPropMatcher;
            public OraOptionalHierarchiesClauseMatcher(IMatcher HierarchiesPropMatcher)
            {
                this.HierarchiesPropMatcher = HierarchiesPropMatcher;
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Emits "(OraOptionalHierarchiesClause _: ((@`_.Hierarchies` :", then the child's
                // pattern, then three closing parentheses, so the child text sits in a labelled
                // slot.
                builder.Append("(");
                builder.Append("OraOptionalHierarchiesClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Hierarchies` :");
                HierarchiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult Bs;
                if (compound is OraOptionalHierarchiesClause)
                {
                    var target = (OraOptionalHierarchiesClause)compound;
                    Bs = new MatchResult(true);
                    IMatchResult currBs = HierarchiesPropMatcher.MatchCompound(target.Hierarchies);
                    // A failing child result is returned as it is rather than combined, so the
                    // caller sees the child's own failure.
                    if (!currBs.Success) return currBs;
                    Bs = Bs.Combine(currBs);
                    
                }
                else Bs = MatchResult.Fail;
                return Bs;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBs1 = currBs;
                if (compound is OraOptionalHierarchiesClause)
                {
                    var target = (OraOptionalHierarchiesClause)compound;
                    // Each result the child yields for Hierarchies is passed on unchanged. A node
                    // of another type yields nothing at all, not a failed result.
                    foreach (var HierarchiesResult in HierarchiesPropMatcher.MultiMatchCompound(target.Hierarchies, currBs1, ctxt))
                    {
                        currBs1 = HierarchiesResult;
                        yield return currBs1;
                        
                    }
                    
                }
            }
        }
    }
}
