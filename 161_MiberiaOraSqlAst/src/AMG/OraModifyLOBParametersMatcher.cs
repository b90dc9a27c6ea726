/*
 * Holds two matchers. One matches OraModifyLOBParameters nodes and hands their whole Parameters
 * sequence to a sequence matcher; the other matches OraModifyLobParametersItem nodes and passes
 * their single Item property to a compound matcher. Each offers a single-result Match that returns
 * the first failure or the combined successes. Each also has a MultiMatchCompound that lazily
 * yields every binding set its sub-matcher produces from the caller's bindings, and a
 * GenerateMatchinePattern that writes the node type and property clause as text.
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

            public class OraModifyLOBParametersMatcher : BaseTypeMatcher
            {

                /// <summary>
                /// The sequence matcher receives the whole Parameters sequence, not element by
                /// element.
                /// </summary>
                private ISeqMatcher<OraModifyLOBParameterItem> ParametersPropMatcher;

                public OraModifyLOBParametersMatcher(ISeqMatcher<OraModifyLOBParameterItem> ParametersPropMatcher)
                {
                    this.ParametersPropMatcher = ParametersPropMatcher;
                }

                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult result;
                    // Any other node type fails without consulting the sequence matcher.
                    if (compound is OraModifyLOBParameters)
                    {
                        var modifyLOBParameters = (OraModifyLOBParameters)compound;
                        result = new MatchResult(true);
                        IMatchResult tmp;
                        // The 0 passed here is also passed to MultiMatch below, so both paths call
                        // the sequence matcher the same way.
                        tmp = this.ParametersPropMatcher.Match(0, modifyLOBParameters.Parameters);
                        if (!tmp.Success)
                        {
                            return tmp;
                        }
                        // With one property, the combined result is the success start value joined
                        // with the sequence matcher's result.
                        result = result.Combine(tmp);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    return result;
                }

                /// <summary>
                /// Yields each binding set the sequence matcher produces for Parameters, in its
                /// order. A node of another type yields nothing, and if the sequence matcher yields
                /// nothing, neither does this.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var currentBindings = currBs;
                    if (compound is OraModifyLOBParameters)
                    {
                        var modifyLOBParameters = (OraModifyLOBParameters)compound;
                        foreach (var parametersBinding in this.ParametersPropMatcher.MultiMatch(0, modifyLOBParameters.Parameters, currentBindings, ctxt))
                        {
                            currentBindings = parametersBinding;
                            yield return currentBindings;
                        }
                    }
                }


        

                /// <summary>
                /// Writes (OraModifyLOBParameters _: ((@`_.Parameters` :S))), where S is the
                /// sequence matcher's pattern.
                /// </summary>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraModifyLOBParameters _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Parameters` :");this.ParametersPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }

        // -----------------------------------------------------------------------

            public class OraModifyLobParametersItemMatcher : BaseTypeMatcher
            {

                /// <summary>
                /// Sub-matcher for the Item property, matched as a compound.
                /// </summary>
                private IMatcher ItemPropMatcher;

                public OraModifyLobParametersItemMatcher(IMatcher ItemPropMatcher)
                {
                    this.ItemPropMatcher = ItemPropMatcher;
                }

                /// <summary>
                /// Succeeds only for OraModifyLobParametersItem nodes whose Item the sub-matcher
                /// accepts; a failing Item result is returned unchanged.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult result;
                    if (compound is OraModifyLobParametersItem)
                    {
                        var modifyLobParametersItem = (OraModifyLobParametersItem)compound;
                        result = new MatchResult(true);
                        IMatchResult tmp;
                        tmp = this.ItemPropMatcher.MatchCompound(modifyLobParametersItem.Item);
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
                /// Passes the caller's bindings and context straight to the Item matcher and
                /// re-yields what it produces; other node types yield nothing.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var currentBindings = currBs;
                    if (compound is OraModifyLobParametersItem)
                    {
                        var modifyLobParametersItem = (OraModifyLobParametersItem)compound;
                        foreach (var itemBinding in this.ItemPropMatcher.MultiMatchCompound(modifyLobParametersItem.Item, currentBindings, ctxt))
                        {
                            currentBindings = itemBinding;
                            yield return currentBindings;
                        }
                    }
                }


        

                /// <summary>
                /// Same shape as the pattern above, with the type OraModifyLobParametersItem and
                /// the single property Item.
                /// </summary>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraModifyLobParametersItem _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Item` :");this.ItemPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }

        // -----------------------------------------------------------------------

    }
}
