/*
 * Matches OraModifyLOBStorageClause nodes by their LobItem and Params properties, both handled as
 * compounds by sub-matchers set in the constructor. Match checks LobItem first and returns its
 * failure without looking at Params; otherwise it combines both successful results.
 * MultiMatchCompound nests the two matchers so each LobItem binding becomes the starting bindings
 * for Params. GenerateMatchinePattern writes the two clauses as text in the same order.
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

            public class OraModifyLOBStorageClauseMatcher : BaseTypeMatcher
            {

                private IMatcher LobItemPropMatcher;
                private IMatcher ParamsPropMatcher;

                public OraModifyLOBStorageClauseMatcher(IMatcher LobItemPropMatcher, IMatcher ParamsPropMatcher)
                {
                    this.LobItemPropMatcher = LobItemPropMatcher;
                    this.ParamsPropMatcher = ParamsPropMatcher;
                }

                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult result;
                    // A node of another type fails outright.
                    if (compound is OraModifyLOBStorageClause)
                    {
                        var modifyLOBStorageClause = (OraModifyLOBStorageClause)compound;
                        result = new MatchResult(true);
                        IMatchResult tmp;
                        tmp = this.LobItemPropMatcher.MatchCompound(modifyLOBStorageClause.LobItem);
                        if (!tmp.Success)
                        {
                            return tmp;
                        }
                        // Combining only after each success means a failed Params result is never
                        // merged with LobItem's bindings.
                        result = result.Combine(tmp);
                        tmp = this.ParamsPropMatcher.MatchCompound(modifyLOBStorageClause.Params);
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
                /// Yields every Params binding for every LobItem binding, in nested order: for
                /// LobItem results A and B, all Params results from A come before any from B.
                /// Nothing is yielded for other node types or when either sub-matcher yields
                /// nothing.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var currentBindings = currBs;
                    if (compound is OraModifyLOBStorageClause)
                    {
                        var modifyLOBStorageClause = (OraModifyLOBStorageClause)compound;
                        foreach (var lobItemBinding in this.LobItemPropMatcher.MultiMatchCompound(modifyLOBStorageClause.LobItem, currentBindings, ctxt))
                        {
                            // Reassigning here, before the inner iterator is built, makes Params
                            // start from this LobItem binding rather than from the last binding
                            // yielded for the previous one.
                            currentBindings = lobItemBinding;
                            foreach (var paramsBinding in this.ParamsPropMatcher.MultiMatchCompound(modifyLOBStorageClause.Params, currentBindings, ctxt))
                            {
                                currentBindings = paramsBinding;
                                yield return currentBindings;
                            }
                        }
                    }
                }


        

                /// <summary>
                /// Emits (OraModifyLOBStorageClause _: ((@`_.LobItem` :L)&amp;(@`_.Params` :P))),
                /// with L and P written by the sub-matchers.
                /// </summary>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraModifyLOBStorageClause _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.LobItem` :");this.LobItemPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Params` :");this.ParamsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }

        // -----------------------------------------------------------------------

    }
}
