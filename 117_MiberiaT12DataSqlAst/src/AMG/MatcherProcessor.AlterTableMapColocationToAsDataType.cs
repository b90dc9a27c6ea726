/*
 * Matches syntax-tree nodes of several ALTER TABLE, ALTER ZONE, AS clause and AS data type kinds,
 * with one nested matcher class per node type and one sub-matcher per node property. Match gives a
 * single result by checking the properties in a fixed order and returning the first failing
 * property's result. MultiMatchCompound passes an incoming result through nested loops over each
 * property's result stream and yields every combination that reaches the innermost loop.
 * GenerateMatchinePattern writes a textual pattern that embeds each sub-matcher's own pattern.
 * Optional properties use OptionMatcher wrappers and match only when the node's HasValue agrees
 * with the wrapper's Specified flag.
 */
namespace Miberia.T12Data.Sql.Ast.AMG
{
    #region Usings

    using Miberia.T12Data.Sql.Ast;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using Options = Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>;
    using System.Diagnostics.CodeAnalysis;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    #endregion
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        
        #region TdAlterTableMapColocation
        
                        public partial class TdAlterTableMapColocationMatcher : BaseTypeMatcher
                        {
            /// <summary>
            /// Checks Name first and MapOption second, folding each success into the running result
            /// with Combine. When a property fails, its own result is returned unchanged, so
            /// MapOption is not examined after Name fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // A node of any other type fails at once and none of the property matchers is
                // called.
                if(compound is TdAlterTableMapColocation)
                {
                    TdAlterTableMapColocation typedCompound = (TdAlterTableMapColocation)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult propResult = this.NamePropMatcher.MatchCompound(typedCompound.Name);
                    if (!propResult.Success) return propResult;

                    // The running result starts as a plain success, so after both properties pass
                    // the returned value is that success combined with the Name result and then
                    // the MapOption result.
                    result = result.Combine(propResult);
                    propResult = this.MapOptionPropMatcher.MatchCompound(typedCompound.MapOption);
                    if (!propResult.Success) return propResult;

                    result = result.Combine(propResult);
                    return result;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Enumerates every way the node can match, starting from currBs. Each result from the
            /// Name stream starts a MapOption enumeration, and every MapOption result is yielded.
            /// For example, two Name results that each allow three MapOption results give six
            /// yielded results. A node of another type yields an empty sequence rather than a
            /// failure result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if(compound is TdAlterTableMapColocation)
                {
                    TdAlterTableMapColocation typedCompound = (TdAlterTableMapColocation)compound;
                    foreach(IMatchResult newBs1 in this.NamePropMatcher.MultiMatchCompound(typedCompound.Name, result, ctxt))
                    {
                        // result is reset from the Name stream on each outer pass, so every
                        // MapOption enumeration starts from the current Name result.
                        result = newBs1;
                        foreach(IMatchResult newBs2 in this.MapOptionPropMatcher.MultiMatchCompound(typedCompound.MapOption, result, ctxt))
                        {
                            result = newBs2;
                            yield return result;
                        }
                    }
                }
            }

                            /// <summary>
                            /// Appends the pattern in property order, joining the parts with &amp;.
                            /// With sub-patterns N and M it produces (TdAlterTableMapColocation _:
                            /// ((@`_.Name` :N)&amp;(@`_.MapOption` :M))).
                            /// </summary>
                            public override void GenerateMatchinePattern(StringBuilder builder)
                            {
                                builder.Append("(");
                                builder.Append("TdAlterTableMapColocation _");
                                builder.Append(": (");
                                builder.Append("(");
                                builder.Append("@`_.Name` :");
                                NamePropMatcher.GenerateMatchinePattern(builder);
                                builder.Append(")");
                                builder.Append("&");
                                builder.Append("(");
                                builder.Append("@`_.MapOption` :");
                                MapOptionPropMatcher.GenerateMatchinePattern(builder);
                                builder.Append(")");
                                builder.Append(")");
                                builder.Append(")");
                            }
                        }

        #endregion


        #region TdAlterTableToCurrent
        
                        /// <summary>
                        /// Matches a TdAlterTableToCurrent node with a required Name compound, an
                        /// optional With atom and an optional WithValue compound, in that order.
                        /// </summary>
                        public class TdAlterTableToCurrentMatcher : BaseTypeMatcher
                        {
                            private IMatcher NamePropMatcher;
                            /// <summary>
                            /// Wrapper for the optional With property. Its Specified flag must
                            /// agree with whether the node has a With value, and its inner Matcher
                            /// is used only when both are present.
                            /// </summary>
                            private OptionMatcher WithPropMatcher;
                            private OptionMatcher WithValuePropMatcher;

                            public TdAlterTableToCurrentMatcher(IMatcher NamePropMatcher, OptionMatcher WithPropMatcher, OptionMatcher WithValuePropMatcher)
                            {
                                this.NamePropMatcher = NamePropMatcher;
                                this.WithPropMatcher = WithPropMatcher;
                                this.WithValuePropMatcher = WithValuePropMatcher;
                            }

            /// <summary>
            /// Runs the three property checks in order and stops at the first failure. For example,
            /// when Name matches but With fails, the With result is returned and WithValue is never
            /// examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is TdAlterTableToCurrent)
                {
                    TdAlterTableToCurrent typedCompound = (TdAlterTableToCurrent)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult propResult = this.NamePropMatcher.MatchCompound(typedCompound.Name);
                    if (!propResult.Success) return propResult;

                    result = result.Combine(propResult);
                    // Presence rule for an optional property. A present value under a Specified
                    // wrapper goes to the inner matcher, and an absent value under an unspecified
                    // wrapper is a plain success. Any mismatch fails, so a node without With that
                    // is checked by a Specified wrapper fails here even though Name matched.
                    if (typedCompound.With.HasValue && this.WithPropMatcher.Specified)
                        propResult = this.WithPropMatcher.Matcher.MatchAtom(typedCompound.With.Value);
                    else if (!typedCompound.With.HasValue && !this.WithPropMatcher.Specified)
                        propResult = new MatchResult(true);
                    else propResult = MatchResult.Fail;
                    if (!propResult.Success) return propResult;

                    result = result.Combine(propResult);
                    // Same presence rule for WithValue, but the value is a compound, so
                    // MatchCompound is used instead of MatchAtom.
                    if (typedCompound.WithValue.HasValue && this.WithValuePropMatcher.Specified)
                        propResult = this.WithValuePropMatcher.Matcher.MatchCompound(typedCompound.WithValue.Value);
                    else if (!typedCompound.WithValue.HasValue && !this.WithValuePropMatcher.Specified)
                        propResult = new MatchResult(true);
                    else propResult = MatchResult.Fail;
                    if (!propResult.Success) return propResult;

                    result = result.Combine(propResult);
                    return result;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Uses three nested stages: the Name stream, then the With stream, then the WithValue
            /// stream. An absent optional value under an unspecified wrapper contributes a
            /// one-element sequence holding the current result, so it passes that result through
            /// unchanged. Every result that reaches the innermost loop is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if(compound is TdAlterTableToCurrent)
                {
                    TdAlterTableToCurrent typedCompound = (TdAlterTableToCurrent)compound;
                    foreach(IMatchResult newBs1 in this.NamePropMatcher.MultiMatchCompound(typedCompound.Name, result, ctxt))
                    {
                        result = newBs1;
                        IEnumerable<IMatchResult> newBStream2;
                        // The presence check depends only on the node and the wrapper, not on the
                        // Name result. On a mismatch, break therefore leaves the Name loop, and
                        // the enumeration ends without yielding anything.
                        if (typedCompound.With.HasValue && this.WithPropMatcher.Specified)
                            newBStream2 = this.WithPropMatcher.Matcher.MultiMatchAtom(typedCompound.With.Value, result, ctxt);
                        else if (!typedCompound.With.HasValue && !this.WithPropMatcher.Specified)
                            newBStream2 = MatchResult.SingleElementSequence(result);
                        else break;
                        foreach(IMatchResult newBs2 in newBStream2)
                        {
                            result = newBs2;
                            IEnumerable<IMatchResult> newBStream3;
                            // A WithValue mismatch ends the whole enumeration with yield break.
                            // This check also ignores the earlier results, so no later Name or
                            // With result could pass it.
                            if (typedCompound.WithValue.HasValue && this.WithValuePropMatcher.Specified)
                                newBStream3 = this.WithValuePropMatcher.Matcher.MultiMatchCompound(typedCompound.WithValue.Value, result, ctxt);
                            else if (!typedCompound.WithValue.HasValue && !this.WithValuePropMatcher.Specified)
                                newBStream3 = MatchResult.SingleElementSequence(result);
                            else yield break;
                            foreach(IMatchResult newBs3 in newBStream3)
                            {
                                result = newBs3;
                                yield return result;
                            }
                        }
                    }
                }
            }

                            /// <summary>
                            /// Writes all three properties, optional ones included. The
                            /// OptionMatcher wrappers produce their own text for the With and
                            /// WithValue parts, between the @`_.With` and @`_.WithValue` labels.
                            /// </summary>
                            public override void GenerateMatchinePattern(StringBuilder builder)
                            {
                                builder.Append("(");
                                builder.Append("TdAlterTableToCurrent _");
                                builder.Append(": (");
                                builder.Append("(");
                                builder.Append("@`_.Name` :");
                                NamePropMatcher.GenerateMatchinePattern(builder);
                                builder.Append(")");
                                builder.Append("&");
                                builder.Append("(");
                                builder.Append("@`_.With` :");
                                WithPropMatcher.GenerateMatchinePattern(builder);
                                builder.Append(")");
                                builder.Append("&");
                                builder.Append("(");
                                builder.Append("@`_.WithValue` :");
                                WithValuePropMatcher.GenerateMatchinePattern(builder);
                                builder.Append(")");
                                builder.Append(")");
                                builder.Append(")");
                            }
                        }

        #endregion


        #region TdAlterTableWithDelete
        
                        /// <summary>
                        /// Matches a TdAlterTableWithDelete node by its type alone; it holds no
                        /// property sub-matchers.
                        /// </summary>
                        public class TdAlterTableWithDeleteMatcher : BaseTypeMatcher
                        {
                            public TdAlterTableWithDeleteMatcher()
                            {
                            }

            /// <summary>
            /// Any TdAlterTableWithDelete gives a new successful result, and every other type gives
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is TdAlterTableWithDelete)
                {
                    TdAlterTableWithDelete typedCompound = (TdAlterTableWithDelete)compound;
                    IMatchResult result = new MatchResult(true);
                    return result;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// For this node type, yields currBs unchanged exactly once, so the node passes the
            /// incoming result through without adding to it. Any other type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if(compound is TdAlterTableWithDelete)
                {
                    TdAlterTableWithDelete typedCompound = (TdAlterTableWithDelete)compound;
                    yield return result;
                }
            }

                            /// <summary>
                            /// The pattern has no property part and is just (TdAlterTableWithDelete
                            /// _).
                            /// </summary>
                            public override void GenerateMatchinePattern(StringBuilder builder)
                            {
                                builder.Append("(");
                                builder.Append("TdAlterTableWithDelete _");
                                builder.Append(")");
                            }
                        }

        #endregion


        #region TdAlterTableWithInsert
        
                        /// <summary>
                        /// Matches a TdAlterTableWithInsert node with an optional Into atom
                        /// followed by a required SaveTableName compound.
                        /// </summary>
                        public class TdAlterTableWithInsertMatcher : BaseTypeMatcher
                        {
                            private OptionMatcher IntoPropMatcher;
                            private IMatcher SaveTableNamePropMatcher;

                            public TdAlterTableWithInsertMatcher(OptionMatcher IntoPropMatcher, IMatcher SaveTableNamePropMatcher)
                            {
                                this.IntoPropMatcher = IntoPropMatcher;
                                this.SaveTableNamePropMatcher = SaveTableNamePropMatcher;
                            }

            /// <summary>
            /// Checks the optional Into first, so a presence mismatch there returns
            /// MatchResult.Fail before SaveTableName is looked at.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is TdAlterTableWithInsert)
                {
                    TdAlterTableWithInsert typedCompound = (TdAlterTableWithInsert)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult propResult;
                    // propResult is declared without a value because the first property is
                    // optional; each of the three branches below assigns it.
                    if (typedCompound.Into.HasValue && this.IntoPropMatcher.Specified)
                        propResult = this.IntoPropMatcher.Matcher.MatchAtom(typedCompound.Into.Value);
                    else if (!typedCompound.Into.HasValue && !this.IntoPropMatcher.Specified)
                        propResult = new MatchResult(true);
                    else propResult = MatchResult.Fail;
                    if (!propResult.Success) return propResult;

                    result = result.Combine(propResult);
                    propResult = this.SaveTableNamePropMatcher.MatchCompound(typedCompound.SaveTableName);
                    if (!propResult.Success) return propResult;

                    result = result.Combine(propResult);
                    return result;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// The Into stage comes first. Its stream is either the inner matcher's MultiMatchAtom
            /// output or a one-element sequence holding currBs, and each of its results starts a
            /// SaveTableName enumeration.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if(compound is TdAlterTableWithInsert)
                {
                    TdAlterTableWithInsert typedCompound = (TdAlterTableWithInsert)compound;
                    IEnumerable<IMatchResult> newBStream1;
                    // On a presence mismatch, yield break ends the sequence before any sub-matcher
                    // is enumerated, so the caller receives an empty sequence.
                    if (typedCompound.Into.HasValue && this.IntoPropMatcher.Specified)
                        newBStream1 = this.IntoPropMatcher.Matcher.MultiMatchAtom(typedCompound.Into.Value, result, ctxt);
                    else if (!typedCompound.Into.HasValue && !this.IntoPropMatcher.Specified)
                        newBStream1 = MatchResult.SingleElementSequence(result);
                    else yield break;
                    foreach(IMatchResult newBs1 in newBStream1)
                    {
                        result = newBs1;
                        foreach(IMatchResult newBs2 in this.SaveTableNamePropMatcher.MultiMatchCompound(typedCompound.SaveTableName, result, ctxt))
                        {
                            result = newBs2;
                            yield return result;
                        }
                    }
                }
            }

                            public override void GenerateMatchinePattern(StringBuilder builder)
                            {
                                builder.Append("(");
                                builder.Append("TdAlterTableWithInsert _");
                                builder.Append(": (");
                                builder.Append("(");
                                builder.Append("@`_.Into` :");
                                IntoPropMatcher.GenerateMatchinePattern(builder);
                                builder.Append(")");
                                builder.Append("&");
                                builder.Append("(");
                                builder.Append("@`_.SaveTableName` :");
                                SaveTableNamePropMatcher.GenerateMatchinePattern(builder);
                                builder.Append(")");
                                builder.Append(")");
                                builder.Append(")");
                            }
                        }

        #endregion


        #region TdAlterZone
        
                        /// <summary>
                        /// Matches a TdAlterZone node with a required Name compound and an optional
                        /// AlterAction compound.
                        /// </summary>
                        public class TdAlterZoneMatcher : BaseTypeMatcher
                        {
                            private IMatcher NamePropMatcher;
                            private OptionMatcher AlterActionPropMatcher;

                            public TdAlterZoneMatcher(IMatcher NamePropMatcher, OptionMatcher AlterActionPropMatcher)
                            {
                                this.NamePropMatcher = NamePropMatcher;
                                this.AlterActionPropMatcher = AlterActionPropMatcher;
                            }

            /// <summary>
            /// Name is checked first. A failed Name result is returned unchanged, and AlterAction
            /// is examined only after Name succeeds.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is TdAlterZone)
                {
                    TdAlterZone typedCompound = (TdAlterZone)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult propResult = this.NamePropMatcher.MatchCompound(typedCompound.Name);
                    if (!propResult.Success) return propResult;

                    result = result.Combine(propResult);
                    // A present AlterAction needs a Specified wrapper and is matched as a
                    // compound. An absent AlterAction needs an unspecified wrapper and counts as
                    // success. Both other combinations fail.
                    if (typedCompound.AlterAction.HasValue && this.AlterActionPropMatcher.Specified)
                        propResult = this.AlterActionPropMatcher.Matcher.MatchCompound(typedCompound.AlterAction.Value);
                    else if (!typedCompound.AlterAction.HasValue && !this.AlterActionPropMatcher.Specified)
                        propResult = new MatchResult(true);
                    else propResult = MatchResult.Fail;
                    if (!propResult.Success) return propResult;

                    result = result.Combine(propResult);
                    return result;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Each Name result is paired with the AlterAction stream, or with a one-element
            /// sequence holding that Name result when AlterAction is absent and unspecified. Every
            /// pair that completes is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if(compound is TdAlterZone)
                {
                    TdAlterZone typedCompound = (TdAlterZone)compound;
                    foreach(IMatchResult newBs1 in this.NamePropMatcher.MultiMatchCompound(typedCompound.Name, result, ctxt))
                    {
                        result = newBs1;
                        IEnumerable<IMatchResult> newBStream2;
                        // On a mismatch, break leaves the Name loop after its first result.
                        // Because the test does not depend on that result, the sequence ends
                        // empty.
                        if (typedCompound.AlterAction.HasValue && this.AlterActionPropMatcher.Specified)
                            newBStream2 = this.AlterActionPropMatcher.Matcher.MultiMatchCompound(typedCompound.AlterAction.Value, result, ctxt);
                        else if (!typedCompound.AlterAction.HasValue && !this.AlterActionPropMatcher.Specified)
                            newBStream2 = MatchResult.SingleElementSequence(result);
                        else break;
                        foreach(IMatchResult newBs2 in newBStream2)
                        {
                            result = newBs2;
                            yield return result;
                        }
                    }
                }
            }

                            /// <summary>
                            /// With sub-patterns N and A it produces (TdAlterZone _: ((@`_.Name`
                            /// :N)&amp;(@`_.AlterAction` :A))).
                            /// </summary>
                            public override void GenerateMatchinePattern(StringBuilder builder)
                            {
                                builder.Append("(");
                                builder.Append("TdAlterZone _");
                                builder.Append(": (");
                                builder.Append("(");
                                builder.Append("@`_.Name` :");
                                NamePropMatcher.GenerateMatchinePattern(builder);
                                builder.Append(")");
                                builder.Append("&");
                                builder.Append("(");
                                builder.Append("@`_.AlterAction` :");
                                AlterActionPropMatcher.GenerateMatchinePattern(builder);
                                builder.Append(")");
                                builder.Append(")");
                                builder.Append(")");
                            }
                        }

        #endregion


        #region TdAlterZoneAction
        
                        /// <summary>
                        /// Matches a TdAlterZoneAction node with two required properties: Action,
                        /// matched as an atom, and ZoneRoot, matched as a compound.
                        /// </summary>
                        public class TdAlterZoneActionMatcher : BaseTypeMatcher
                        {
                            private IMatcher ActionPropMatcher;
                            private IMatcher ZoneRootPropMatcher;

                            public TdAlterZoneActionMatcher(IMatcher ActionPropMatcher, IMatcher ZoneRootPropMatcher)
                            {
                                this.ActionPropMatcher = ActionPropMatcher;
                                this.ZoneRootPropMatcher = ZoneRootPropMatcher;
                            }

            /// <summary>
            /// Action is tested with MatchAtom and ZoneRoot with MatchCompound, in that order. The
            /// first failing property's result is returned unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is TdAlterZoneAction)
                {
                    TdAlterZoneAction typedCompound = (TdAlterZoneAction)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult propResult = this.ActionPropMatcher.MatchAtom(typedCompound.Action);
                    if (!propResult.Success) return propResult;

                    result = result.Combine(propResult);
                    propResult = this.ZoneRootPropMatcher.MatchCompound(typedCompound.ZoneRoot);
                    if (!propResult.Success) return propResult;

                    result = result.Combine(propResult);
                    return result;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Nests ZoneRoot inside Action with no optional branches. With one Action result and
            /// four ZoneRoot results it yields four results, and with no Action results it yields
            /// none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if(compound is TdAlterZoneAction)
                {
                    TdAlterZoneAction typedCompound = (TdAlterZoneAction)compound;
                    foreach(IMatchResult newBs1 in this.ActionPropMatcher.MultiMatchAtom(typedCompound.Action, result, ctxt))
                    {
                        // The ZoneRoot enumeration is seeded with the current Action result, so
                        // every yielded result is built on top of one specific Action result.
                        result = newBs1;
                        foreach(IMatchResult newBs2 in this.ZoneRootPropMatcher.MultiMatchCompound(typedCompound.ZoneRoot, result, ctxt))
                        {
                            result = newBs2;
                            yield return result;
                        }
                    }
                }
            }

                            /// <summary>
                            /// With sub-patterns A and Z it produces (TdAlterZoneAction _:
                            /// ((@`_.Action` :A)&amp;(@`_.ZoneRoot` :Z))).
                            /// </summary>
                            public override void GenerateMatchinePattern(StringBuilder builder)
                            {
                                builder.Append("(");
                                builder.Append("TdAlterZoneAction _");
                                builder.Append(": (");
                                builder.Append("(");
                                builder.Append("@`_.Action` :");
                                ActionPropMatcher.GenerateMatchinePattern(builder);
                                builder.Append(")");
                                builder.Append("&");
                                builder.Append("(");
                                builder.Append("@`_.ZoneRoot` :");
                                ZoneRootPropMatcher.GenerateMatchinePattern(builder);
                                builder.Append(")");
                                builder.Append(")");
                                builder.Append(")");
                            }
                        }

        #endregion


        #region TdAsClause
        
                        /// <summary>
                        /// Matches a TdAsClause node with an optional Aas atom, a required Name
                        /// compound and an optional ColumnNameList compound, checked in that order.
                        /// </summary>
                        public class TdAsClauseMatcher : BaseTypeMatcher
                        {
                            private OptionMatcher AasPropMatcher;
                            private IMatcher NamePropMatcher;
                            private OptionMatcher ColumnNameListPropMatcher;

                            public TdAsClauseMatcher(OptionMatcher AasPropMatcher, IMatcher NamePropMatcher, OptionMatcher ColumnNameListPropMatcher)
                            {
                                this.AasPropMatcher = AasPropMatcher;
                                this.NamePropMatcher = NamePropMatcher;
                                this.ColumnNameListPropMatcher = ColumnNameListPropMatcher;
                            }

            /// <summary>
            /// The optional Aas is checked before Name. A clause that has Aas but is checked by an
            /// unspecified wrapper fails here without Name being matched.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is TdAsClause)
                {
                    TdAsClause typedCompound = (TdAsClause)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult propResult;
                    // Both presence states must agree: HasValue with Specified delegates to
                    // MatchAtom, and neither present nor Specified is a plain success.
                    if (typedCompound.Aas.HasValue && this.AasPropMatcher.Specified)
                        propResult = this.AasPropMatcher.Matcher.MatchAtom(typedCompound.Aas.Value);
                    else if (!typedCompound.Aas.HasValue && !this.AasPropMatcher.Specified)
                        propResult = new MatchResult(true);
                    else propResult = MatchResult.Fail;
                    if (!propResult.Success) return propResult;

                    result = result.Combine(propResult);
                    propResult = this.NamePropMatcher.MatchCompound(typedCompound.Name);
                    if (!propResult.Success) return propResult;

                    result = result.Combine(propResult);
                    // ColumnNameList follows the same rule as a compound. For example, a clause
                    // without a column list fails here when the wrapper is Specified, even though
                    // Aas and Name already matched.
                    if (typedCompound.ColumnNameList.HasValue && this.ColumnNameListPropMatcher.Specified)
                        propResult = this.ColumnNameListPropMatcher.Matcher.MatchCompound(typedCompound.ColumnNameList.Value);
                    else if (!typedCompound.ColumnNameList.HasValue && !this.ColumnNameListPropMatcher.Specified)
                        propResult = new MatchResult(true);
                    else propResult = MatchResult.Fail;
                    if (!propResult.Success) return propResult;

                    result = result.Combine(propResult);
                    return result;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Uses three nested stages: Aas, then Name, then ColumnNameList. An optional stage
            /// whose value is absent and whose wrapper is unspecified passes the current result
            /// through as a one-element sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if(compound is TdAsClause)
                {
                    TdAsClause typedCompound = (TdAsClause)compound;
                    IEnumerable<IMatchResult> newBStream1;
                    // A presence mismatch on Aas ends the sequence before Name is enumerated.
                    if (typedCompound.Aas.HasValue && this.AasPropMatcher.Specified)
                        newBStream1 = this.AasPropMatcher.Matcher.MultiMatchAtom(typedCompound.Aas.Value, result, ctxt);
                    else if (!typedCompound.Aas.HasValue && !this.AasPropMatcher.Specified)
                        newBStream1 = MatchResult.SingleElementSequence(result);
                    else yield break;
                    foreach(IMatchResult newBs1 in newBStream1)
                    {
                        result = newBs1;
                        foreach(IMatchResult newBs2 in this.NamePropMatcher.MultiMatchCompound(typedCompound.Name, result, ctxt))
                        {
                            result = newBs2;
                            IEnumerable<IMatchResult> newBStream3;
                            // A presence mismatch on ColumnNameList ends the whole enumeration
                            // with yield break. The test depends only on the node and the wrapper,
                            // so no other Aas or Name result could change the outcome.
                            if (typedCompound.ColumnNameList.HasValue && this.ColumnNameListPropMatcher.Specified)
                                newBStream3 = this.ColumnNameListPropMatcher.Matcher.MultiMatchCompound(typedCompound.ColumnNameList.Value, result, ctxt);
                            else if (!typedCompound.ColumnNameList.HasValue && !this.ColumnNameListPropMatcher.Specified)
                                newBStream3 = MatchResult.SingleElementSequence(result);
                            else yield break;
                            foreach(IMatchResult newBs3 in newBStream3)
                            {
                                result = newBs3;
                                yield return result;
                            }
                        }
                    }
                }
            }

                            /// <summary>
                            /// Writes three parts joined by &amp;. The Aas and ColumnNameList parts
                            /// come from the OptionMatcher wrappers, and the Name part from
                            /// NamePropMatcher.
                            /// </summary>
                            public override void GenerateMatchinePattern(StringBuilder builder)
                            {
                                builder.Append("(");
                                builder.Append("TdAsClause _");
                                builder.Append(": (");
                                builder.Append("(");
                                builder.Append("@`_.Aas` :");
                                AasPropMatcher.GenerateMatchinePattern(builder);
                                builder.Append(")");
                                builder.Append("&");
                                builder.Append("(");
                                builder.Append("@`_.Name` :");
                                NamePropMatcher.GenerateMatchinePattern(builder);
                                builder.Append(")");
                                builder.Append("&");
                                builder.Append("(");
                                builder.Append("@`_.ColumnNameList` :");
                                ColumnNameListPropMatcher.GenerateMatchinePattern(builder);
                                builder.Append(")");
                                builder.Append(")");
                                builder.Append(")");
                            }
                        }

        #endregion


        #region TdAsDataType
        
                        public partial class TdAsDataTypeMatcher : BaseTypeMatcher
                        {
                            /// <summary>
                            /// DataTypePropMatcher is applied to the required DataType compound.
                            /// DataTypeAttributePropMatcher wraps the optional DataTypeAttribute
                            /// compound and applies the same presence rule as the other optional
                            /// properties.
                            /// </summary>
                            private IMatcher DataTypePropMatcher;
                            private OptionMatcher DataTypeAttributePropMatcher;

                            public TdAsDataTypeMatcher(IMatcher DataTypePropMatcher, OptionMatcher DataTypeAttributePropMatcher)
                            {
                                this.DataTypePropMatcher = DataTypePropMatcher;
                                this.DataTypeAttributePropMatcher = DataTypeAttributePropMatcher;
                            }

            /// <summary>
            /// DataType is checked first. A failed DataType result is returned unchanged, and
            /// DataTypeAttribute is examined only after DataType succeeds.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is TdAsDataType)
                {
                    TdAsDataType typedCompound = (TdAsDataType)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult propResult = this.DataTypePropMatcher.MatchCompound(typedCompound.DataType);
                    if (!propResult.Success) return propResult;

                    result = result.Combine(propResult);
                    // A present attribute goes to the inner matcher only when the wrapper is
                    // Specified. An absent attribute succeeds only when the wrapper is
                    // unspecified.
                    if (typedCompound.DataTypeAttribute.HasValue && this.DataTypeAttributePropMatcher.Specified)
                        propResult = this.DataTypeAttributePropMatcher.Matcher.MatchCompound(typedCompound.DataTypeAttribute.Value);
                    else if (!typedCompound.DataTypeAttribute.HasValue && !this.DataTypeAttributePropMatcher.Specified)
                        propResult = new MatchResult(true);
                    else propResult = MatchResult.Fail;
                    if (!propResult.Success) return propResult;

                    result = result.Combine(propResult);
                    return result;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Pairs each DataType result with the DataTypeAttribute stream, or with a one-element
            /// sequence holding that DataType result when the attribute is absent and unspecified,
            /// and yields every pair that completes.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if(compound is TdAsDataType)
                {
                    TdAsDataType typedCompound = (TdAsDataType)compound;
                    foreach(IMatchResult newBs1 in this.DataTypePropMatcher.MultiMatchCompound(typedCompound.DataType, result, ctxt))
                    {
                        result = newBs1;
                        IEnumerable<IMatchResult> newBStream2;
                        // On a mismatch, break leaves the DataType loop. The test does not depend
                        // on the DataType result, so the sequence ends with nothing yielded.
                        if (typedCompound.DataTypeAttribute.HasValue && this.DataTypeAttributePropMatcher.Specified)
                            newBStream2 = this.DataTypeAttributePropMatcher.Matcher.MultiMatchCompound(typedCompound.DataTypeAttribute.Value, result, ctxt);
                        else if (!typedCompound.DataTypeAttribute.HasValue && !this.DataTypeAttributePropMatcher.Specified)
                            newBStream2 = MatchResult.SingleElementSequence(result);
                        else break;
                        foreach(IMatchResult newBs2 in newBStream2)
                        {
                            result = newBs2;
                            yield return result;
                        }
                    }
                }
            }
        }

        #endregion
    }
}
