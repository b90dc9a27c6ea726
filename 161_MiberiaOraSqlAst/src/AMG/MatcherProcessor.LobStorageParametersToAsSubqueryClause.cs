/*
 * Nested matchers here each decide whether an AST node is a given Ora type with the expected
 * shape. Each checks the node's runtime type, then hands every property to a child matcher
 * supplied in its constructor. Match gives one verdict: it starts from a successful MatchResult,
 * combines the property results in declaration order, and returns the first failing property
 * result at once. MultiMatchCompound is a lazy iterator that passes the caller's running result
 * through nested child enumerations and yields one result per surviving combination.
 * GenerateMatchinePattern writes a matching textual pattern, one "@`_.Property` :" group per
 * property.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        # region Binders

        # region OraLobStorageClauseOrVarrayColPropertiesMatcher
        public partial class OraLobStorageClauseOrVarrayColPropertiesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Write a pattern for this Matcher structure
            /// </summary>
            /// <param name="builder">Instance of StringBuilder where the pattern will be written</param>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // The output is "(OraLobStorageClauseOrVarrayColProperties _: ((@`_.Item` :"
                // followed by the child pattern and then three closing parentheses. Each "("
                // appended here has a matching ")" below, so the child pattern sits inside a
                // balanced property group.
                builder.Append("(");
                builder.Append("OraLobStorageClauseOrVarrayColProperties _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Item` :");
                this.ItemPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }
        #endregion





        # region OraLobStorageParametersMatcher
        /// <summary>
        /// Matches an OraLobStorageParameters node whose Parameter choice is on the same
        /// alternative as ParameterPropMatcher, and whose value on that alternative satisfies the
        /// choice's inner matcher.
        /// </summary>
        public class OraLobStorageParametersMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The choice matcher's Kind picks which alternative must be present. Only Kind 1
            /// (Value1) and Kind 2 (Value2) can succeed; any other Kind fails, even when node and
            /// matcher agree on it.
            /// </summary>
            private ChoiceMatcher ParameterPropMatcher;
            #region Constructor
            public OraLobStorageParametersMatcher(ChoiceMatcher ParameterPropMatcher)
            {
                this.ParameterPropMatcher = ParameterPropMatcher;
            }
            #endregion

            #region  Match Methods
            /// <summary>
            /// matching
            /// </summary>
            /// <param name="compound"></param>
            /// <returns></returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                // The type test comes first, so a node of any other type fails without its
                // properties being read. A null compound also fails here, because "is" is false
                // for null.
                if (compound is OraLobStorageParameters)
                {
                    IMatchResult r;

                    OraLobStorageParameters temp_compound = (OraLobStorageParameters)compound;
                    // The seed is a plain success so the single property result can be combined
                    // into it. With one property, the final result is that property's result
                    // merged with an empty success.
                    res = new MatchResult(true);

                    // Example: node Kind 2 and matcher Kind 2 sends Value2 to MatchCompound. Node
                    // Kind 1 with matcher Kind 2 gives Fail without calling the inner matcher at
                    // all.
                    if (temp_compound.Parameter.Kind == this.ParameterPropMatcher.Kind)
                    {
                        if (temp_compound.Parameter.Kind == 1)
                        {
                            r = this.ParameterPropMatcher.Matcher.MatchCompound(temp_compound.Parameter.Value1);
                        }
                        else if (temp_compound.Parameter.Kind == 2)
                        {
                            r = this.ParameterPropMatcher.Matcher.MatchCompound(temp_compound.Parameter.Value2);
                        }
                        else
                        {
                            r = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        r = MatchResult.Fail;
                    }

                    // On failure, the child's own result is returned, not the seed. Callers
                    // therefore see the failing result exactly as the child produced it.
                    if (!r.Success)
                    {
                        return r;
                    }
                    res = res.Combine(r);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            /// <summary>
            /// Lazy version of Match. The caller's currBs is the starting state handed to the inner
            /// matcher, and each inner result is yielded as it comes. The sequence is empty when
            /// the type differs, the Kinds differ, or the Kind is outside 1 and 2.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;

                if (compound is OraLobStorageParameters)
                {
                    OraLobStorageParameters temp_compound = (OraLobStorageParameters)compound;
                    if (temp_compound.Parameter.Kind == this.ParameterPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> r_set;
                        if (temp_compound.Parameter.Kind == 1)
                        {
                            r_set = this.ParameterPropMatcher.Matcher.MultiMatchCompound(temp_compound.Parameter.Value1, res, ctxt);
                        }
                        else if (temp_compound.Parameter.Kind == 2)
                        {
                            r_set = this.ParameterPropMatcher.Matcher.MultiMatchCompound(temp_compound.Parameter.Value2, res, ctxt);
                        }
                        else
                        {
                            // Ends the enumeration with no results. This is the iterator
                            // counterpart of returning MatchResult.Fail in Match.
                            yield break;
                        }
                        foreach (IMatchResult r in r_set)
                        {
                            // No Combine happens here, unlike Match. The child received res as its
                            // starting state, so its results are passed on unchanged.
                            res = r;
                            yield return res;
                        }
                    }
                }
            }
            #endregion
            /// <summary>
            /// Write a pattern for this Matcher structure
            /// </summary>
            /// <param name="builder">Instance of StringBuilder where the pattern will be written</param>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // The output is "(OraLobStorageParameters _: ((@`_.Parameter` :<choice
                // pattern>)))". The choice matcher writes its own part between the property prefix
                // and the closing parentheses.
                builder.Append("(");
                builder.Append("OraLobStorageParameters _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Parameter` :");
                this.ParameterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }
        #endregion


        # region OraLobSubpartitionMatcher
        /// <summary>
        /// Matches an OraLobSubpartition node by its SubpartitionName, a single compound, and its
        /// Items list, a sequence. Both must succeed, and the name is always tried first.
        /// </summary>
        public class OraLobSubpartitionMatcher : BaseTypeMatcher
        {
            private IMatcher SubpartitionNamePropMatcher;
            /// <summary>
            /// Sequence matcher over the Items list. Both Match and MultiMatch start it at index 0,
            /// so the match begins with the first element.
            /// </summary>
            private ISeqMatcher<OraLobPartitioningStorageOrVarrayColProperties> ItemsPropMatcher;
            #region Constructor
            public OraLobSubpartitionMatcher(IMatcher SubpartitionNamePropMatcher, ISeqMatcher<OraLobPartitioningStorageOrVarrayColProperties> ItemsPropMatcher)
            {
                this.SubpartitionNamePropMatcher = SubpartitionNamePropMatcher;
                this.ItemsPropMatcher = ItemsPropMatcher;
            }
            #endregion

            #region  Match Methods
            /// <summary>
            /// matching
            /// </summary>
            /// <param name="compound"></param>
            /// <returns></returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is OraLobSubpartition)
                {
                    IMatchResult r;

                    OraLobSubpartition temp_compound = (OraLobSubpartition)compound;
                    res = new MatchResult(true);

                    // The name is checked before the items. If the name fails, its result is
                    // returned and ItemsPropMatcher is never invoked.
                    r = this.SubpartitionNamePropMatcher.MatchCompound(temp_compound.SubpartitionName);
                    if (!r.Success)
                    {
                        return r;
                    }
                    res = res.Combine(r);

                    // The 0 is the start position in Items. The sequence result is then combined
                    // after the name result, keeping property order.
                    r = this.ItemsPropMatcher.Match(0, temp_compound.Items);
                    if (!r.Success)
                    {
                        return r;
                    }
                    res = res.Combine(r);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            /// <summary>
            /// Depth-first cross product: each name result seeds a separate enumeration of the item
            /// matcher. Example: 2 name results with 3 item results each yields up to 6 results,
            /// all three for the first name before any for the second. Nothing is yielded when the
            /// type differs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;

                if (compound is OraLobSubpartition)
                {
                    OraLobSubpartition temp_compound = (OraLobSubpartition)compound;
                    {
                        // The outer running state begins at the caller's currBs. It is replaced by
                        // each name result in turn.
                        IMatchResult prevRes = currBs;
                        foreach (IMatchResult r in this.SubpartitionNamePropMatcher.MultiMatchCompound(temp_compound.SubpartitionName, prevRes, ctxt))
                        {
                            prevRes = r;
                            {
                                // A separate variable seeds the inner chain from the current name
                                // result. Reassigning it in the inner loop leaves prevRes
                                // untouched for the next outer step.
                                IMatchResult prevRes1 = prevRes;
                                foreach (IMatchResult r1 in this.ItemsPropMatcher.MultiMatch(0, temp_compound.Items, prevRes1, ctxt))
                                {
                                    prevRes1 = r1;
                                    // Each yielded result comes straight from the item matcher,
                                    // which was started from the name result. That way both
                                    // properties' contributions reach the caller.
                                    res = prevRes1;
                                    yield return res;
                                }
                            }
                        }
                    }
                }
            }
            #endregion
            /// <summary>
            /// Write a pattern for this Matcher structure
            /// </summary>
            /// <param name="builder">Instance of StringBuilder where the pattern will be written</param>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // The output is "(OraLobSubpartition _: ((@`_.SubpartitionName`
                // :<name>)&(@`_.Items` :<items>)))". The "&" between the two property groups
                // mirrors Match, where both properties must succeed.
                builder.Append("(");
                builder.Append("OraLobSubpartition _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SubpartitionName` :");
                this.SubpartitionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Items` :");
                this.ItemsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }
        #endregion


        # region OraAccessParametersMatcher
        /// <summary>
        /// Matches an OraAccessParameters node by its AccessOption list alone. A sequence matcher
        /// over the option items does the work.
        /// </summary>
        public class OraAccessParametersMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<IOraAccessParametersOption> AccessOptionPropMatcher;
            #region Constructor
            public OraAccessParametersMatcher(ISeqMatcher<IOraAccessParametersOption> AccessOptionPropMatcher)
            {
                this.AccessOptionPropMatcher = AccessOptionPropMatcher;
            }
            #endregion

            #region  Match Methods
            /// <summary>
            /// matching
            /// </summary>
            /// <param name="compound"></param>
            /// <returns></returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is OraAccessParameters)
                {
                    IMatchResult r;

                    OraAccessParameters temp_compound = (OraAccessParameters)compound;
                    res = new MatchResult(true);

                    // The sequence matcher starts at index 0 over AccessOption. Its failure is
                    // returned directly, and its success is combined into the seed.
                    r = this.AccessOptionPropMatcher.Match(0, temp_compound.AccessOption);
                    if (!r.Success)
                    {
                        return r;
                    }
                    res = res.Combine(r);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            /// <summary>
            /// Yields every result the sequence matcher produces from the caller's currBs, in its
            /// order. The sequence is empty when the node is of another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;

                if (compound is OraAccessParameters)
                {
                    OraAccessParameters temp_compound = (OraAccessParameters)compound;
                    {
                        IMatchResult prevRes = currBs;
                        foreach (IMatchResult r in this.AccessOptionPropMatcher.MultiMatch(0, temp_compound.AccessOption, prevRes, ctxt))
                        {
                            prevRes = r;
                            res = prevRes;
                            yield return res;
                        }
                    }
                }
            }
            #endregion
            /// <summary>
            /// Write a pattern for this Matcher structure
            /// </summary>
            /// <param name="builder">Instance of StringBuilder where the pattern will be written</param>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // The output is "(OraAccessParameters _: ((@`_.AccessOption` :<sequence
                // pattern>)))".
                builder.Append("(");
                builder.Append("OraAccessParameters _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AccessOption` :");
                this.AccessOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }
        #endregion


        # region OraAllPrimaryUniqueForeignItemMatcher
        /// <summary>
        /// Matches an OraAllPrimaryUniqueForeignItem node by its choice property. Alternative 1
        /// holds an atom and alternative 2 a compound, so each is sent to a different matcher entry
        /// point.
        /// </summary>
        public class OraAllPrimaryUniqueForeignItemMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The choice matcher's Kind must equal the node's Kind. Only Kinds 1 and 2 can then
            /// succeed.
            /// </summary>
            private ChoiceMatcher AllPrimaryUniqueForeignItemPropMatcher;
            #region Constructor
            public OraAllPrimaryUniqueForeignItemMatcher(ChoiceMatcher AllPrimaryUniqueForeignItemPropMatcher)
            {
                this.AllPrimaryUniqueForeignItemPropMatcher = AllPrimaryUniqueForeignItemPropMatcher;
            }
            #endregion

            #region  Match Methods
            /// <summary>
            /// matching
            /// </summary>
            /// <param name="compound"></param>
            /// <returns></returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is OraAllPrimaryUniqueForeignItem)
                {
                    IMatchResult r;

                    OraAllPrimaryUniqueForeignItem temp_compound = (OraAllPrimaryUniqueForeignItem)compound;
                    res = new MatchResult(true);

                    // Example: node Kind 1 and matcher Kind 1 sends Value1 to MatchAtom. Matching
                    // Kind 2 sends Value2 to MatchCompound. Differing Kinds give Fail without
                    // calling the inner matcher.
                    if (temp_compound.AllPrimaryUniqueForeignItem.Kind == this.AllPrimaryUniqueForeignItemPropMatcher.Kind)
                    {
                        if (temp_compound.AllPrimaryUniqueForeignItem.Kind == 1)
                        {
                            // Value1 goes through MatchAtom, not MatchCompound, because this
                            // alternative is matched as an atom.
                            r = this.AllPrimaryUniqueForeignItemPropMatcher.Matcher.MatchAtom(temp_compound.AllPrimaryUniqueForeignItem.Value1);
                        }
                        else if (temp_compound.AllPrimaryUniqueForeignItem.Kind == 2)
                        {
                            r = this.AllPrimaryUniqueForeignItemPropMatcher.Matcher.MatchCompound(temp_compound.AllPrimaryUniqueForeignItem.Value2);
                        }
                        else
                        {
                            r = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        r = MatchResult.Fail;
                    }

                    // Only the one alternative's result decides the outcome. A failing result is
                    // returned as-is.
                    if (!r.Success)
                    {
                        return r;
                    }
                    res = res.Combine(r);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            /// <summary>
            /// Lazy counterpart of Match. It seeds the chosen alternative with currBs and yields
            /// each of its results. It yields nothing for a wrong type, differing Kinds, or a Kind
            /// outside 1 and 2.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;

                if (compound is OraAllPrimaryUniqueForeignItem)
                {
                    OraAllPrimaryUniqueForeignItem temp_compound = (OraAllPrimaryUniqueForeignItem)compound;
                    if (temp_compound.AllPrimaryUniqueForeignItem.Kind == this.AllPrimaryUniqueForeignItemPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> r_set;
                        if (temp_compound.AllPrimaryUniqueForeignItem.Kind == 1)
                        {
                            // Alternative 1 uses the atom form of multi-matching, matching the
                            // MatchAtom call in Match.
                            r_set = this.AllPrimaryUniqueForeignItemPropMatcher.Matcher.MultiMatchAtom(temp_compound.AllPrimaryUniqueForeignItem.Value1, res, ctxt);
                        }
                        else if (temp_compound.AllPrimaryUniqueForeignItem.Kind == 2)
                        {
                            r_set = this.AllPrimaryUniqueForeignItemPropMatcher.Matcher.MultiMatchCompound(temp_compound.AllPrimaryUniqueForeignItem.Value2, res, ctxt);
                        }
                        else
                        {
                            // An unhandled Kind ends the enumeration empty, the same outcome as
                            // differing Kinds.
                            yield break;
                        }
                        foreach (IMatchResult r in r_set)
                        {
                            res = r;
                            yield return res;
                        }
                    }
                }
            }
            #endregion
            /// <summary>
            /// Write a pattern for this Matcher structure
            /// </summary>
            /// <param name="builder">Instance of StringBuilder where the pattern will be written</param>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // The output is "(OraAllPrimaryUniqueForeignItem _:
                // ((@`_.AllPrimaryUniqueForeignItem` :<choice pattern>)))".
                builder.Append("(");
                builder.Append("OraAllPrimaryUniqueForeignItem _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AllPrimaryUniqueForeignItem` :");
                this.AllPrimaryUniqueForeignItemPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }
        #endregion



        # region OraAsExpressionColumnOptionMatcher
        /// <summary>
        /// Matches an OraAsExpressionColumnOption node by its one compound property,
        /// ColumnExpression.
        /// </summary>
        public class OraAsExpressionColumnOptionMatcher : BaseTypeMatcher
        {
            private IMatcher ColumnExpressionPropMatcher;
            #region Constructor
            public OraAsExpressionColumnOptionMatcher(IMatcher ColumnExpressionPropMatcher)
            {
                this.ColumnExpressionPropMatcher = ColumnExpressionPropMatcher;
            }
            #endregion

            #region  Match Methods
            /// <summary>
            /// matching
            /// </summary>
            /// <param name="compound"></param>
            /// <returns></returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is OraAsExpressionColumnOption)
                {
                    IMatchResult r;

                    OraAsExpressionColumnOption temp_compound = (OraAsExpressionColumnOption)compound;
                    res = new MatchResult(true);

                    // The column expression is the only check. This matcher succeeds exactly when
                    // the type test and this call both succeed.
                    r = this.ColumnExpressionPropMatcher.MatchCompound(temp_compound.ColumnExpression);
                    if (!r.Success)
                    {
                        return r;
                    }
                    res = res.Combine(r);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            /// <summary>
            /// Passes currBs to the child matcher and yields each of its results in order. It
            /// yields nothing for another node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;

                if (compound is OraAsExpressionColumnOption)
                {
                    OraAsExpressionColumnOption temp_compound = (OraAsExpressionColumnOption)compound;
                    {
                        IMatchResult prevRes = currBs;
                        foreach (IMatchResult r in this.ColumnExpressionPropMatcher.MultiMatchCompound(temp_compound.ColumnExpression, prevRes, ctxt))
                        {
                            prevRes = r;
                            res = prevRes;
                            yield return res;
                        }
                    }
                }
            }
            #endregion
            /// <summary>
            /// Write a pattern for this Matcher structure
            /// </summary>
            /// <param name="builder">Instance of StringBuilder where the pattern will be written</param>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // The output is "(OraAsExpressionColumnOption _: ((@`_.ColumnExpression` :<child
                // pattern>)))".
                builder.Append("(");
                builder.Append("OraAsExpressionColumnOption _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnExpression` :");
                this.ColumnExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }
        #endregion








        # region OraAsSubqueryClauseMatcher
        public partial class OraAsSubqueryClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Every optional property of the clause has an OptionMatcher. Its Specified flag says
            /// whether the pattern expects that property to be present, and its Matcher checks the
            /// value when it is.
            /// </summary>
            private OptionMatcher ColumnNameListPropMatcher;
            private OptionMatcher BlockchainClausePropMatcher;
            private OptionMatcher DefaultCollationPropMatcher;
            private OptionMatcher OnCommitDefinitionPropMatcher;
            private OptionMatcher OnCommitRowsPropMatcher;
            private OptionMatcher UsageQueuePropMatcher;
            private OptionMatcher PropertiesPropMatcher;
            private OptionMatcher AasPropMatcher;
            /// <summary>
            /// TableSubquery has a plain IMatcher, not an OptionMatcher. Match reads the property
            /// without a HasValue test, so it is treated as always present.
            /// </summary>
            private IMatcher TableSubqueryPropMatcher;
            private OptionMatcher WithOrWithoutDataPropMatcher;
            #region Constructor
            /// <summary>
            /// The parameters come in the same order in which Match checks the properties, ending
            /// with TableSubquery and then WithOrWithoutData.
            /// </summary>
            public OraAsSubqueryClauseMatcher(OptionMatcher ColumnNameListPropMatcher, OptionMatcher BlockchainClausePropMatcher, OptionMatcher DefaultCollationPropMatcher, OptionMatcher OnCommitDefinitionPropMatcher, OptionMatcher OnCommitRowsPropMatcher, OptionMatcher UsageQueuePropMatcher, OptionMatcher PropertiesPropMatcher, OptionMatcher AasPropMatcher, IMatcher TableSubqueryPropMatcher, OptionMatcher WithOrWithoutDataPropMatcher)
            {
                this.ColumnNameListPropMatcher = ColumnNameListPropMatcher;
                this.BlockchainClausePropMatcher = BlockchainClausePropMatcher;
                this.DefaultCollationPropMatcher = DefaultCollationPropMatcher;
                this.OnCommitDefinitionPropMatcher = OnCommitDefinitionPropMatcher;
                this.OnCommitRowsPropMatcher = OnCommitRowsPropMatcher;
                this.UsageQueuePropMatcher = UsageQueuePropMatcher;
                this.PropertiesPropMatcher = PropertiesPropMatcher;
                this.AasPropMatcher = AasPropMatcher;
                this.TableSubqueryPropMatcher = TableSubqueryPropMatcher;
                this.WithOrWithoutDataPropMatcher = WithOrWithoutDataPropMatcher;
            }
            #endregion

            #region  Match Methods
            /// <summary>
            /// matching
            /// </summary>
            /// <param name="compound"></param>
            /// <returns></returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                // A node of any other type fails at once, before any property is read.
                if (compound is OraAsSubqueryClause)
                {
                    IMatchResult r;

                    OraAsSubqueryClause temp_compound = (OraAsSubqueryClause)compound;
                    res = new MatchResult(true);

                    // Every optional property follows the same rule. If both are present, the
                    // inner matcher decides; if both are absent, it succeeds; a mismatch fails.
                    // Example: no ColumnNameList and Specified false succeeds, but a
                    // ColumnNameList with Specified false fails without inspecting the list.
                    if (temp_compound.ColumnNameList.HasValue && this.ColumnNameListPropMatcher.Specified)
                    {
                        r = this.ColumnNameListPropMatcher.Matcher.MatchCompound(temp_compound.ColumnNameList.Value);
                    }
                    else if (!temp_compound.ColumnNameList.HasValue && !this.ColumnNameListPropMatcher.Specified)
                    {
                        r = new MatchResult(true);
                    }
                    else
                    {
                        r = MatchResult.Fail;
                    }
                    // The first failing property stops the walk and is returned unchanged, so
                    // later properties are never matched.
                    if (!r.Success)
                    {
                        return r;
                    }
                    // Successful results pile up in property order, so the final result holds
                    // every property's contribution.
                    res = res.Combine(r);

                    // BlockchainClause uses the presence rule above, so its Specified flag must
                    // agree with whether the clause has one.
                    if (temp_compound.BlockchainClause.HasValue && this.BlockchainClausePropMatcher.Specified)
                    {
                        r = this.BlockchainClausePropMatcher.Matcher.MatchCompound(temp_compound.BlockchainClause.Value);
                    }
                    else if (!temp_compound.BlockchainClause.HasValue && !this.BlockchainClausePropMatcher.Specified)
                    {
                        r = new MatchResult(true);
                    }
                    else
                    {
                        r = MatchResult.Fail;
                    }
                    if (!r.Success)
                    {
                        return r;
                    }
                    res = res.Combine(r);

                    // DefaultCollation uses the same rule: present on both sides means an inner
                    // compound match, absent on both sides means success.
                    if (temp_compound.DefaultCollation.HasValue && this.DefaultCollationPropMatcher.Specified)
                    {
                        r = this.DefaultCollationPropMatcher.Matcher.MatchCompound(temp_compound.DefaultCollation.Value);
                    }
                    else if (!temp_compound.DefaultCollation.HasValue && !this.DefaultCollationPropMatcher.Specified)
                    {
                        r = new MatchResult(true);
                    }
                    else
                    {
                        r = MatchResult.Fail;
                    }
                    if (!r.Success)
                    {
                        return r;
                    }
                    res = res.Combine(r);

                    // OnCommitDefinition is checked separately from OnCommitRows below. Each has
                    // its own OptionMatcher and Specified flag.
                    if (temp_compound.OnCommitDefinition.HasValue && this.OnCommitDefinitionPropMatcher.Specified)
                    {
                        r = this.OnCommitDefinitionPropMatcher.Matcher.MatchCompound(temp_compound.OnCommitDefinition.Value);
                    }
                    else if (!temp_compound.OnCommitDefinition.HasValue && !this.OnCommitDefinitionPropMatcher.Specified)
                    {
                        r = new MatchResult(true);
                    }
                    else
                    {
                        r = MatchResult.Fail;
                    }
                    if (!r.Success)
                    {
                        return r;
                    }
                    res = res.Combine(r);

                    // OnCommitRows uses the same presence rule, independent of whether
                    // OnCommitDefinition matched as present or absent.
                    if (temp_compound.OnCommitRows.HasValue && this.OnCommitRowsPropMatcher.Specified)
                    {
                        r = this.OnCommitRowsPropMatcher.Matcher.MatchCompound(temp_compound.OnCommitRows.Value);
                    }
                    else if (!temp_compound.OnCommitRows.HasValue && !this.OnCommitRowsPropMatcher.Specified)
                    {
                        r = new MatchResult(true);
                    }
                    else
                    {
                        r = MatchResult.Fail;
                    }
                    if (!r.Success)
                    {
                        return r;
                    }
                    res = res.Combine(r);

                    // UsageQueue uses the same presence rule, with its value matched as a
                    // compound.
                    if (temp_compound.UsageQueue.HasValue && this.UsageQueuePropMatcher.Specified)
                    {
                        r = this.UsageQueuePropMatcher.Matcher.MatchCompound(temp_compound.UsageQueue.Value);
                    }
                    else if (!temp_compound.UsageQueue.HasValue && !this.UsageQueuePropMatcher.Specified)
                    {
                        r = new MatchResult(true);
                    }
                    else
                    {
                        r = MatchResult.Fail;
                    }
                    if (!r.Success)
                    {
                        return r;
                    }
                    res = res.Combine(r);

                    // Properties uses the same presence rule. When both are present, its value
                    // goes to the inner MatchCompound.
                    if (temp_compound.Properties.HasValue && this.PropertiesPropMatcher.Specified)
                    {
                        r = this.PropertiesPropMatcher.Matcher.MatchCompound(temp_compound.Properties.Value);
                    }
                    else if (!temp_compound.Properties.HasValue && !this.PropertiesPropMatcher.Specified)
                    {
                        r = new MatchResult(true);
                    }
                    else
                    {
                        r = MatchResult.Fail;
                    }
                    if (!r.Success)
                    {
                        return r;
                    }
                    res = res.Combine(r);

                    // Aas is the only optional property here matched through MatchAtom. The
                    // presence rule is otherwise the same.
                    if (temp_compound.Aas.HasValue && this.AasPropMatcher.Specified)
                    {
                        r = this.AasPropMatcher.Matcher.MatchAtom(temp_compound.Aas.Value);
                    }
                    else if (!temp_compound.Aas.HasValue && !this.AasPropMatcher.Specified)
                    {
                        r = new MatchResult(true);
                    }
                    else
                    {
                        r = MatchResult.Fail;
                    }
                    if (!r.Success)
                    {
                        return r;
                    }
                    res = res.Combine(r);

                    // The subquery is matched with no presence check. Whatever the property holds
                    // is handed to MatchCompound.
                    r = this.TableSubqueryPropMatcher.MatchCompound(temp_compound.TableSubquery);
                    if (!r.Success)
                    {
                        return r;
                    }
                    res = res.Combine(r);

                    // WithOrWithoutData is checked last, after the subquery. It uses the same
                    // presence rule as the other optional properties.
                    if (temp_compound.WithOrWithoutData.HasValue && this.WithOrWithoutDataPropMatcher.Specified)
                    {
                        r = this.WithOrWithoutDataPropMatcher.Matcher.MatchCompound(temp_compound.WithOrWithoutData.Value);
                    }
                    else if (!temp_compound.WithOrWithoutData.HasValue && !this.WithOrWithoutDataPropMatcher.Specified)
                    {
                        r = new MatchResult(true);
                    }
                    else
                    {
                        r = MatchResult.Fail;
                    }
                    if (!r.Success)
                    {
                        return r;
                    }
                    res = res.Combine(r);
                }
                else
                {
                    // Reached only for a node of another type. Every failure found during the
                    // property walk is returned earlier.
                    res = MatchResult.Fail;
                }
                // The result is the fully combined success when all ten properties passed, or Fail
                // from the type test.
                return res;
            }
            #endregion
        }
        #endregion


        # endregion
    }
}
