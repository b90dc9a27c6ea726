/*
 * Pattern matchers for PostgreSQL table-definition AST nodes, one nested class per node type, each
 * deriving from BaseTypeMatcher. A matcher accepts a compound only when it is an instance of its
 * node type, then checks that node's properties in declaration order with sub-matchers passed to
 * its constructor. Match gives one result: it merges each property's result into a running result
 * with Combine and returns the first failing property result as soon as one fails.
 * MultiMatchCompound lazily yields every successful combination by nesting one loop per property,
 * feeding each property's result into the next property's matcher. GenerateMatchinePattern writes
 * the same structure as text, placing each sub-matcher's pattern under an @`_.Property` label and
 * joining properties with &.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public partial class PgGeneratedAsStoredMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields nothing when the compound is not a PgGeneratedAsStored; otherwise yields,
            /// unchanged, each result that ExprPropMatcher produces for Expr, starting from currBs.
            /// As an iterator, none of this runs until the caller enumerates it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if(compound is PgGeneratedAsStored )
                {
                    PgGeneratedAsStored target = (PgGeneratedAsStored)(compound);
                    // If Expr is not an ICompound, the explicit cast throws InvalidCastException,
                    // and it does so only once enumeration reaches this point.
                    foreach (IMatchResult item in ExprPropMatcher.MultiMatchCompound((ICompound)target.Expr, result, ctxt))
                    {
                        result = item;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Produces "(PgGeneratedAsStored _: ((@`_.Expr` :" followed by the Expr sub-matcher's
            /// own pattern, then ")))". The three closing parentheses balance the group opened
            /// first, the ": (" and the property group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgGeneratedAsStored _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node type that carries no properties to check, so the type test alone decides
        /// the result.
        /// </summary>
        public class PgNoInheritOptionMatcher : BaseTypeMatcher
        {

            public PgNoInheritOptionMatcher()
            {
            }

            /// <summary>
            /// Any PgNoInheritOption succeeds with a fresh successful MatchResult, and every other
            /// compound gets the shared MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgNoInheritOption)
                {
                    PgNoInheritOption target = (PgNoInheritOption)(compound);
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// On a type match, yields the incoming currBs exactly once and unchanged, so chaining
            /// this matcher neither adds to nor splits the caller's result. On a mismatch the
            /// sequence is empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if(compound is PgNoInheritOption)
                {
                    PgNoInheritOption target = (PgNoInheritOption)(compound);
                    yield return result;
                }
                yield break;
            }

            /// <summary>
            /// With no properties, the pattern is only "(PgNoInheritOption _)", without the ":
            /// (...)" property section that the other matchers write.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgNoInheritOption _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Checks a unique column constraint through three sub-matchers. NameDefinition and
        /// IndexParameter are optional node properties, so they are paired with OptionMatcher;
        /// Unique is always checked with a plain IMatcher.
        /// </summary>
        public class PgUniqueColumnConstraintMatcher : BaseTypeMatcher
        {
            public PgUniqueColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, IMatcher UniquePropMatcher, OptionMatcher IndexParameterPropMatcher)
            {
                this.NameDefinitionPropMatcher = NameDefinitionPropMatcher;
                this.UniquePropMatcher = UniquePropMatcher;
                this.IndexParameterPropMatcher = IndexParameterPropMatcher;
            }

            /// <summary>
            /// Whether this OptionMatcher is Specified must agree with whether NameDefinition has a
            /// value. Only when both are true is its Matcher consulted.
            /// </summary>
            private OptionMatcher NameDefinitionPropMatcher;

            private IMatcher UniquePropMatcher;

            private OptionMatcher IndexParameterPropMatcher;

            /// <summary>
            /// Checks NameDefinition, then Unique, then IndexParameter, and stops at the first
            /// failure. A success is the combination of a fresh success with all three property
            /// results.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is PgUniqueColumnConstraint)
                {
                    PgUniqueColumnConstraint target = (PgUniqueColumnConstraint)(compound);
                    result = new MatchResult(true);
                    IMatchResult NameDefinitionMatchResult;
                    // Optional-property rule, traced: name present and matcher specified means the
                    // name is matched; name absent and matcher unspecified means success with
                    // nothing checked; name present but unspecified, or absent but specified,
                    // means Fail.
                    if (target.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified)
                    {
                        NameDefinitionMatchResult = NameDefinitionPropMatcher.Matcher.MatchCompound(target.NameDefinition.Value);
                    }
                    else if (!target.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified)
                    {
                        NameDefinitionMatchResult = new MatchResult(true);
                    }
                    else NameDefinitionMatchResult = MatchResult.Fail;
                    // Returns the sub-matcher's own failing result rather than MatchResult.Fail,
                    // so whatever the property matcher reported reaches the caller, and the
                    // remaining properties are not checked.
                    if (!NameDefinitionMatchResult.Success)
                    {
                        return NameDefinitionMatchResult;
                    }

                    // Combine merges the property result into the running result. Its exact merge
                    // semantics belong to IMatchResult.
                    result = result.Combine(NameDefinitionMatchResult);
                    // Unique is always matched, with no presence test, because it is held by a
                    // plain IMatcher rather than an OptionMatcher.
                    IMatchResult UniqueMatchResult = UniquePropMatcher.MatchCompound(target.Unique);
                    if (!UniqueMatchResult.Success)
                    {
                        return UniqueMatchResult;
                    }

                    result = result.Combine(UniqueMatchResult);
                    IMatchResult IndexParameterMatchResult;
                    // Same presence/specification agreement rule as NameDefinition, applied to
                    // IndexParameter.
                    if (target.IndexParameter.HasValue && IndexParameterPropMatcher.Specified)
                    {
                        IndexParameterMatchResult = IndexParameterPropMatcher.Matcher.MatchCompound(target.IndexParameter.Value);
                    }
                    else if (!target.IndexParameter.HasValue && !IndexParameterPropMatcher.Specified)
                    {
                        IndexParameterMatchResult = new MatchResult(true);
                    }
                    else IndexParameterMatchResult = MatchResult.Fail;
                    if (!IndexParameterMatchResult.Success)
                    {
                        return IndexParameterMatchResult;
                    }

                    result = result.Combine(IndexParameterMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Enumerates every way all three properties can match together, as a product of nested
            /// loops. For example, two NameDefinition results, each followed by one Unique result
            /// and three IndexParameter results, yield 2 × 1 × 3 = 6 results, each built on the one
            /// before it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is PgUniqueColumnConstraint)
                {
                    PgUniqueColumnConstraint target = (PgUniqueColumnConstraint)(compound);
                    IEnumerable<IMatchResult> NameDefinitionIterator;
                    if (target.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified)
                    {
                        NameDefinitionIterator = NameDefinitionPropMatcher.Matcher.MultiMatchCompound(target.NameDefinition.Value, result, ctxt);
                    }
                    else if (!target.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified)
                    {
                        // When the name is absent and unspecified, a one-element array makes the
                        // loop below run once with the incoming result, so this property passes it
                        // through unchanged.
                        NameDefinitionIterator = new IMatchResult[] {result};
                    }
                    else
                    {
                        // A presence/specification mismatch ends the sequence before anything is
                        // yielded.
                        yield break;
                    }
                    foreach (IMatchResult NameDefinitionBo in NameDefinitionIterator)
                    {
                        result = NameDefinitionBo;
                        // Each inner enumerator receives the value of result at the moment it is
                        // created. Reassigning result later inside the loop does not change what
                        // an enumerator already started with.
                        foreach (IMatchResult UniqueBo in UniquePropMatcher.MultiMatchCompound(target.Unique, result, ctxt))
                        {
                            result = UniqueBo;
                            IEnumerable<IMatchResult> IndexParameterIterator;
                            if (target.IndexParameter.HasValue && IndexParameterPropMatcher.Specified)
                            {
                                IndexParameterIterator = IndexParameterPropMatcher.Matcher.MultiMatchCompound(target.IndexParameter.Value, result, ctxt);
                            }
                            else if (!target.IndexParameter.HasValue && !IndexParameterPropMatcher.Specified)
                            {
                                // Passes the current result through once when IndexParameter is
                                // absent and unspecified, as is done for NameDefinition.
                                IndexParameterIterator = new IMatchResult[] {result};
                            }
                            else
                            {
                                // The presence test here does not depend on the loop variables. A
                                // mismatch is therefore hit on the first pass, before any result
                                // is yielded, and ends the whole sequence empty.
                                yield break;
                            }
                            foreach (IMatchResult IndexParameterBo in IndexParameterIterator)
                            {
                                result = IndexParameterBo;
                                yield return result;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(PgUniqueColumnConstraint _: ((@`_.NameDefinition` :…)&amp;(@`_.Unique`
            /// :…)&amp;(@`_.IndexParameter` :…)))", with each … filled by the corresponding
            /// sub-matcher. The OptionMatchers write their own representation for the unspecified
            /// case.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgUniqueColumnConstraint _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NameDefinition` :");
                this.NameDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Unique` :");
                this.UniquePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexParameter` :");
                this.IndexParameterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Another property-less matcher: membership in the PgDropCommitAction type is the only
        /// test.
        /// </summary>
        public class PgDropCommitActionMatcher : BaseTypeMatcher
        {

            public PgDropCommitActionMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // Succeeds for any PgDropCommitAction and returns MatchResult.Fail for anything
                // else.
                if (compound is PgDropCommitAction)
                {
                    PgDropCommitAction target = (PgDropCommitAction)(compound);
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Passes currBs through exactly once on a type match and yields nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if(compound is PgDropCommitAction)
                {
                    PgDropCommitAction target = (PgDropCommitAction)(compound);
                    yield return result;
                }
                yield break;
            }

            /// <summary>
            /// Emits just "(PgDropCommitAction _)", since there are no properties to describe.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgDropCommitAction _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PgInherits node by applying a sequence matcher to its list of SqlName table
        /// names.
        /// </summary>
        public class PgInheritsMatcher : BaseTypeMatcher
        {
            public PgInheritsMatcher(ISeqMatcher<SqlName> TableNamesPropMatcher)
            {
                this.TableNamesPropMatcher = TableNamesPropMatcher;
            }

            private ISeqMatcher<SqlName> TableNamesPropMatcher;

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is PgInherits)
                {
                    PgInherits target = (PgInherits)(compound);
                    result = new MatchResult(true);
                    // Sequence matching starts at index 0 of TableNames. How much of the list has
                    // to match is decided by the ISeqMatcher.
                    IMatchResult TableNamesMatchResult = TableNamesPropMatcher.Match(0, target.TableNames);
                    if (!TableNamesMatchResult.Success)
                    {
                        return TableNamesMatchResult;
                    }

                    result = result.Combine(TableNamesMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if(compound is PgInherits)
                {
                    PgInherits target = (PgInherits)(compound);
                    // Each alternative way the sequence matcher can consume TableNames from index
                    // 0 becomes one yielded result, seeded with the incoming result.
                    foreach (IMatchResult TableNamesBo in TableNamesPropMatcher.MultiMatch(0, target.TableNames, result, ctxt))
                    {
                        result = TableNamesBo;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Wraps the sequence matcher's own pattern as the single @`_.TableNames` property of
            /// "(PgInherits _: (...))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgInherits _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableNames` :");
                this.TableNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Checks a PgPartitionBy node through two properties: the ByOption value and the list of
        /// partition elements.
        /// </summary>
        public class PgPartitionByMatcher : BaseTypeMatcher
        {
            public PgPartitionByMatcher(IMatcher ByOptionPropMatcher, ISeqMatcher<ISqlPartitionByElement> ElementsPropMatcher)
            {
                this.ByOptionPropMatcher = ByOptionPropMatcher;
                this.ElementsPropMatcher = ElementsPropMatcher;
            }

            private IMatcher ByOptionPropMatcher;

            private ISeqMatcher<ISqlPartitionByElement> ElementsPropMatcher;

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is PgPartitionBy)
                {
                    PgPartitionBy target = (PgPartitionBy)(compound);
                    result = new MatchResult(true);
                    // ByOption goes through MatchAtom rather than MatchCompound, so it is compared
                    // as an atomic value and not descended into as a node.
                    IMatchResult ByOptionMatchResult = ByOptionPropMatcher.MatchAtom(target.ByOption);
                    if (!ByOptionMatchResult.Success)
                    {
                        return ByOptionMatchResult;
                    }

                    result = result.Combine(ByOptionMatchResult);
                    // Only reached if ByOption succeeded; Elements is then matched as a sequence
                    // from index 0.
                    IMatchResult ElementsMatchResult = ElementsPropMatcher.Match(0, target.Elements);
                    if (!ElementsMatchResult.Success)
                    {
                        return ElementsMatchResult;
                    }

                    result = result.Combine(ElementsMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if(compound is PgPartitionBy)
                {
                    PgPartitionBy target = (PgPartitionBy)(compound);
                    // For each way ByOption matches, every way Elements matches from index 0 is
                    // tried with that result. One ByOption result and two Elements results, for
                    // instance, give two yielded results.
                    foreach (IMatchResult ByOptionBo in ByOptionPropMatcher.MultiMatchAtom(target.ByOption, result, ctxt))
                    {
                        result = ByOptionBo;
                        foreach (IMatchResult ElementsBo in ElementsPropMatcher.MultiMatch(0, target.Elements, result, ctxt))
                        {
                            result = ElementsBo;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Emits "(PgPartitionBy _: ((@`_.ByOption` :…)&amp;(@`_.Elements` :…)))", filled with
            /// the two sub-matchers' patterns in property order.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgPartitionBy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ByOption` :");
                this.ByOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Elements` :");
                this.ElementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Checks a partition element: Expr is always matched, while Collate and OpClass are
        /// optional and follow the OptionMatcher agreement rule.
        /// </summary>
        public class PgPartitionByElementMatcher : BaseTypeMatcher
        {
            public PgPartitionByElementMatcher(IMatcher ExprPropMatcher, OptionMatcher CollatePropMatcher, OptionMatcher OpClassPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.CollatePropMatcher = CollatePropMatcher;
                this.OpClassPropMatcher = OpClassPropMatcher;
            }

            private IMatcher ExprPropMatcher;

            private OptionMatcher CollatePropMatcher;

            private OptionMatcher OpClassPropMatcher;

            /// <summary>
            /// Checks Expr, Collate and OpClass in that order, returning the first failing property
            /// result or the combination of all three.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is PgPartitionByElement)
                {
                    PgPartitionByElement target = (PgPartitionByElement)(compound);
                    result = new MatchResult(true);
                    IMatchResult ExprMatchResult = ExprPropMatcher.MatchCompound(target.Expr);
                    if (!ExprMatchResult.Success)
                    {
                        return ExprMatchResult;
                    }

                    result = result.Combine(ExprMatchResult);
                    IMatchResult CollateMatchResult;
                    // For example, a Collate value paired with an unspecified CollatePropMatcher
                    // fails here even if Expr matched.
                    if (target.Collate.HasValue && CollatePropMatcher.Specified)
                    {
                        CollateMatchResult = CollatePropMatcher.Matcher.MatchCompound(target.Collate.Value);
                    }
                    else if (!target.Collate.HasValue && !CollatePropMatcher.Specified)
                    {
                        CollateMatchResult = new MatchResult(true);
                    }
                    else CollateMatchResult = MatchResult.Fail;
                    if (!CollateMatchResult.Success)
                    {
                        return CollateMatchResult;
                    }

                    result = result.Combine(CollateMatchResult);
                    IMatchResult OpClassMatchResult;
                    if (target.OpClass.HasValue && OpClassPropMatcher.Specified)
                    {
                        OpClassMatchResult = OpClassPropMatcher.Matcher.MatchCompound(target.OpClass.Value);
                    }
                    else if (!target.OpClass.HasValue && !OpClassPropMatcher.Specified)
                    {
                        OpClassMatchResult = new MatchResult(true);
                    }
                    else OpClassMatchResult = MatchResult.Fail;
                    if (!OpClassMatchResult.Success)
                    {
                        return OpClassMatchResult;
                    }

                    result = result.Combine(OpClassMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Nested enumeration over Expr, then Collate, then OpClass results. Each level starts
            /// from the result produced by the level above.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if(compound is PgPartitionByElement)
                {
                    PgPartitionByElement target = (PgPartitionByElement)(compound);
                    foreach (IMatchResult ExprBo in ExprPropMatcher.MultiMatchCompound(target.Expr, result, ctxt))
                    {
                        result = ExprBo;
                        IEnumerable<IMatchResult> CollateIterator;
                        if (target.Collate.HasValue && CollatePropMatcher.Specified)
                        {
                            CollateIterator = CollatePropMatcher.Matcher.MultiMatchCompound(target.Collate.Value, result, ctxt);
                        }
                        else if (!target.Collate.HasValue && !CollatePropMatcher.Specified)
                        {
                            // Absent and unspecified Collate contributes one pass-through of the
                            // current result.
                            CollateIterator = new IMatchResult[] {result};
                        }
                        else
                        {
                            // break leaves the Expr loop. Because nothing follows that loop, the
                            // sequence ends there, and since the mismatch is found on the first
                            // Expr result, nothing has been yielded yet.
                            break;
                        }
                        foreach (IMatchResult CollateBo in CollateIterator)
                        {
                            result = CollateBo;
                            IEnumerable<IMatchResult> OpClassIterator;
                            if (target.OpClass.HasValue && OpClassPropMatcher.Specified)
                            {
                                OpClassIterator = OpClassPropMatcher.Matcher.MultiMatchCompound(target.OpClass.Value, result, ctxt);
                            }
                            else if (!target.OpClass.HasValue && !OpClassPropMatcher.Specified)
                            {
                                OpClassIterator = new IMatchResult[] {result};
                            }
                            else
                            {
                                // yield break ends the whole sequence on an OpClass
                                // presence/specification mismatch. As with Collate, this happens
                                // before the first yield.
                                yield break;
                            }
                            foreach (IMatchResult OpClassBo in OpClassIterator)
                            {
                                result = OpClassBo;
                                yield return result;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Produces the three-property pattern for Expr, Collate and OpClass, joined with &amp;
            /// inside "(PgPartitionByElement _: (...))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgPartitionByElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Collate` :");
                this.CollatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OpClass` :");
                this.OpClassPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PgTableSpace node by delegating its single required property, TablespaceName,
        /// to one sub-matcher.
        /// </summary>
        public class PgTableSpaceMatcher : BaseTypeMatcher
        {
            public PgTableSpaceMatcher(IMatcher TablespaceNamePropMatcher)
            {
                this.TablespaceNamePropMatcher = TablespaceNamePropMatcher;
            }

            private IMatcher TablespaceNamePropMatcher;

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is PgTableSpace)
                {
                    PgTableSpace target = (PgTableSpace)(compound);
                    result = new MatchResult(true);
                    // TablespaceName is matched as a compound, and its result is returned directly
                    // on failure.
                    IMatchResult TablespaceNameMatchResult = TablespaceNamePropMatcher.MatchCompound(target.TablespaceName);
                    if (!TablespaceNameMatchResult.Success)
                    {
                        return TablespaceNameMatchResult;
                    }

                    result = result.Combine(TablespaceNameMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if(compound is PgTableSpace)
                {
                    PgTableSpace target = (PgTableSpace)(compound);
                    // Yields each TablespaceName match result, seeded with the incoming result,
                    // and nothing for other node types.
                    foreach (IMatchResult TablespaceNameBo in TablespaceNamePropMatcher.MultiMatchCompound(target.TablespaceName, result, ctxt))
                    {
                        result = TablespaceNameBo;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Emits the single-property pattern "(PgTableSpace _: ((@`_.TablespaceName` :…)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgTableSpace _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TablespaceName` :");
                this.TablespaceNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PgUsing node by checking its Method property with one sub-matcher.
        /// </summary>
        public class PgUsingMatcher : BaseTypeMatcher
        {
            public PgUsingMatcher(IMatcher MethodPropMatcher)
            {
                this.MethodPropMatcher = MethodPropMatcher;
            }

            private IMatcher MethodPropMatcher;

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is PgUsing)
                {
                    PgUsing target = (PgUsing)(compound);
                    result = new MatchResult(true);
                    // Method is matched as a compound, and a failure is returned unchanged to the
                    // caller.
                    IMatchResult MethodMatchResult = MethodPropMatcher.MatchCompound(target.Method);
                    if (!MethodMatchResult.Success)
                    {
                        return MethodMatchResult;
                    }

                    result = result.Combine(MethodMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if(compound is PgUsing)
                {
                    PgUsing target = (PgUsing)(compound);
                    // Yields one result per way Method matches, starting from currBs.
                    foreach (IMatchResult MethodBo in MethodPropMatcher.MultiMatchCompound(target.Method, result, ctxt))
                    {
                        result = MethodBo;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Emits "(PgUsing _: ((@`_.Method` :…)))" with the Method sub-matcher's pattern
            /// inside.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgUsing _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Method` :");
                this.MethodPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PgWithClause by running a sequence matcher over its list of SqlNameExprValue
        /// storage parameters.
        /// </summary>
        public class PgWithClauseMatcher : BaseTypeMatcher
        {
            public PgWithClauseMatcher(ISeqMatcher<SqlNameExprValue> StorageParametersPropMatcher)
            {
                this.StorageParametersPropMatcher = StorageParametersPropMatcher;
            }

            private ISeqMatcher<SqlNameExprValue> StorageParametersPropMatcher;

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is PgWithClause)
                {
                    PgWithClause target = (PgWithClause)(compound);
                    result = new MatchResult(true);
                    // The storage-parameter list is matched from index 0.
                    IMatchResult StorageParametersMatchResult = StorageParametersPropMatcher.Match(0, target.StorageParameters);
                    if (!StorageParametersMatchResult.Success)
                    {
                        return StorageParametersMatchResult;
                    }

                    result = result.Combine(StorageParametersMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if(compound is PgWithClause)
                {
                    PgWithClause target = (PgWithClause)(compound);
                    // Each alternative sequence match of StorageParameters from index 0 is yielded
                    // as a separate result.
                    foreach (IMatchResult StorageParametersBo in StorageParametersPropMatcher.MultiMatch(0, target.StorageParameters, result, ctxt))
                    {
                        result = StorageParametersBo;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Wraps the sequence matcher's pattern as the @`_.StorageParameters` property of
            /// "(PgWithClause _: (...))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgWithClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StorageParameters` :");
                this.StorageParametersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class PgWithOutClauseMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Takes no sub-matchers, because PgWithOutClause is matched by its type alone.
            /// </summary>
            public PgWithOutClauseMatcher()
            {
            }

            /// <summary>
            /// Succeeds for any PgWithOutClause and returns MatchResult.Fail for every other
            /// compound.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgWithOutClause)
                {
                    PgWithOutClause target = (PgWithOutClause)(compound);
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields currBs once, unchanged, for a PgWithOutClause, and yields nothing for any
            /// other compound.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if(compound is PgWithOutClause)
                {
                    PgWithOutClause target = (PgWithOutClause)(compound);
                    yield return result;
                }
                yield break;
            }

        }
    }
}
