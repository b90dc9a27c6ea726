/*
 * Matches OraModifyColVisibility nodes by checking the node type, then delegating to one
 * sub-matcher for Name and one for VisibleOrInvisible. Match gives a single result: it stops at
 * the first property that fails and otherwise combines the successful results. MultiMatchCompound
 * instead enumerates every way both properties can match, feeding each Name binding into the
 * VisibleOrInvisible matcher. GenerateMatchinePattern writes the same structure as text.
 */
#pragma warning disable 1591
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using SqlSeq = Zenletia.Common.AST.ISequence<Miberia.AnsiSql.AST.SqlClause>;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        // -----------------------------------------------------------------------

            public class OraModifyColVisibilityMatcher : BaseTypeMatcher
            {

                /// <summary>
                /// Sub-matchers set by the constructor; Name is matched as a compound and
                /// VisibleOrInvisible as an atom.
                /// </summary>
                private IMatcher NamePropMatcher;
                private IMatcher VisibleOrInvisiblePropMatcher;

                public OraModifyColVisibilityMatcher(IMatcher NamePropMatcher, IMatcher VisibleOrInvisiblePropMatcher)
                {
                    this.NamePropMatcher = NamePropMatcher;
                    this.VisibleOrInvisiblePropMatcher = VisibleOrInvisiblePropMatcher;
                }

                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult result;
                    // A node of any other type fails at once without touching the sub-matchers.
                    if (compound is OraModifyColVisibility)
                    {
                        var modifyColVisibility = (OraModifyColVisibility)compound;
                        result = new MatchResult(true);
                        IMatchResult tmp;
                        tmp = this.NamePropMatcher.MatchCompound(modifyColVisibility.Name);
                        if (!tmp.Success)
                        {
                            // The failing result is returned as it is, so VisibleOrInvisible is
                            // not tried when Name already fails.
                            return tmp;
                        }
                        result = result.Combine(tmp);
                        tmp = this.VisibleOrInvisiblePropMatcher.MatchAtom(modifyColVisibility.VisibleOrInvisible);
                        if (!tmp.Success)
                        {
                            return tmp;
                        }
                        result = result.Combine(tmp);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    return result;
                }

                /// <summary>
                /// Lazily yields every combined binding set: for each Name binding, every
                /// VisibleOrInvisible binding built on top of it. With two Name bindings and three
                /// visibility bindings for each, six results come out; a node of another type
                /// yields none.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var currentBindings = currBs;
                    if (compound is OraModifyColVisibility)
                    {
                        var modifyColVisibility = (OraModifyColVisibility)compound;
                        foreach (var nameBinding in this.NamePropMatcher.MultiMatchCompound(modifyColVisibility.Name, currentBindings, ctxt))
                        {
                            // currentBindings is reset from the outer loop before the inner
                            // iterator is created, so bindings left from the previous inner pass
                            // never reach the next Name alternative.
                            currentBindings = nameBinding;
                            foreach (var visibleOrInvisibleBinding in this.VisibleOrInvisiblePropMatcher.MultiMatchAtom(modifyColVisibility.VisibleOrInvisible, currentBindings, ctxt))
                            {
                                currentBindings = visibleOrInvisibleBinding;
                                yield return currentBindings;
                            }
                        }
                    }
                }


        

                /// <summary>
                /// Output shape is (OraModifyColVisibility _: ((@`_.Name`
                /// :N)&amp;(@`_.VisibleOrInvisible` :V))), where N and V are the nested patterns.
                /// </summary>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraModifyColVisibility _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Name` :");this.NamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.VisibleOrInvisible` :");this.VisibleOrInvisiblePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }

        // -----------------------------------------------------------------------

    }
}
