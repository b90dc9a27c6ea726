/*
 * Matches a BQNameOption node by chaining a matcher for its Name property with one for its
 * ViewOptions property, and renders the same rule as pattern text. Matching is lazy: each Name
 * result becomes the starting state for the ViewOptions matcher, so every combination of
 * alternatives is yielded in turn.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using TSqlAst = Miberia.BQ.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using Miberia.BQ.Sql.Ast;
namespace Miberia.BQ.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class BQNameOptionMatcher : BaseTypeMatcher
        {
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {

                IMatchResult bsResult = currBs;
                // Any other compound type skips to yield break and produces no matches.
                if (compound is BQNameOption)
                {
                    var _ = (BQNameOption)compound;
                    // Results are enumerated Name-outer and ViewOptions-inner, so each yielded
                    // result carries both property bindings.
                    foreach (var ctxt2 in NamePropMatcher.MultiMatchCompound(_.Name, bsResult, ctxt))
                    {
                        bsResult = ctxt2;
                        foreach (var ctxt1 in ViewOptionsPropMatcher.MultiMatchCompound(_.ViewOptions, bsResult, ctxt))
                        {
                            bsResult = ctxt1;
                            yield return bsResult;
                        }
                    }
                }
                yield break;
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append(@"(");
                builder.Append(@"BQNameOption _");
                builder.Append(@": (");
                builder.Append("(");
                // The two sub-patterns are joined with & inside one group, e.g. (BQNameOption _:
                // ((@`_.Name` :N)&(@`_.ViewOptions` :V))).
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ViewOptions` :");
                ViewOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(@")");
                builder.Append(@")");
            }
        }
    }
}
