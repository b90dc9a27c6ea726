/*
 * Matches SQL referential-constraint and table-constraint syntax nodes against per-property
 * sub-matchers, with one matcher class per node type. Each class gives three views of the same
 * pattern. Match checks a node once and folds every property's result into one. MultiMatchCompound
 * lazily enumerates every combination of alternative results, passing an accumulated result
 * through nested loops over the sub-matchers. GenerateMatchinePattern writes the pattern as text.
 * In each class all three methods visit the properties in the same fixed order, and an optional
 * property succeeds only when the node's value and the matcher's Specified flag agree.
 */
using System.Collections.Generic;
using System.Text;

using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using MethodImpl = System.Runtime.CompilerServices.MethodImplAttribute;

namespace Miberia.AnsiSql.AST.AMG {
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {
        public partial class SqlReferentialConstraintDefinitionMatcher : BaseTypeMatcher {        
            /// <summary>
            /// Checks ReferencingColumnList, Comma, ReferencingPeriodSpecification and
            /// ReferencesSpecification in that order. It returns the first failing sub-result as it
            /// is rather than a fresh Fail, so the caller gets the failure produced by the property
            /// that rejected. The combined result is returned only when all four succeed.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // Any node of another type fails at once, before any sub-matcher runs.
                if(compound is SqlReferentialConstraintDefinition) {
                    var _compound = (SqlReferentialConstraintDefinition)compound;
                    // Starts from an empty success so that Combine can fold in each property's
                    // result. When every property succeeds, the return value holds all four
                    // results combined.
                    var bs = new MatchResult(true);
                    IMatchResult tmp;
                    tmp = this.ReferencingColumnListPropMatcher.MatchCompound(_compound.ReferencingColumnList);
                    if(!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                    // Comma is optional on the node and its matcher is an OptionMatcher. If both
                    // are present, the inner matcher checks the value as an atom. If both are
                    // absent, the step succeeds without checking anything. A mismatch, such as a
                    // comma on the node while the pattern leaves it unspecified, fails the whole
                    // match.
                    if(_compound.Comma.HasValue && CommaPropMatcher.Specified)
                        tmp = this.CommaPropMatcher.Matcher.MatchAtom(_compound.Comma.Value);
                    else if(!_compound.Comma.HasValue && !CommaPropMatcher.Specified)
                        tmp = new MatchResult(true);
                    else tmp = MatchResult.Fail;
                    // The failing result is returned before Combine, so the partly combined bs is
                    // dropped and never reaches the caller.
                    if(!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                    // Uses the same presence rule as Comma. The period specification is a compound
                    // node, so the inner matcher's MatchCompound is called instead of MatchAtom.
                    if(_compound.ReferencingPeriodSpecification.HasValue && ReferencingPeriodSpecificationPropMatcher.Specified)
                        tmp = this.ReferencingPeriodSpecificationPropMatcher.Matcher.MatchCompound(_compound.ReferencingPeriodSpecification.Value);
                    else if(!_compound.ReferencingPeriodSpecification.HasValue && !ReferencingPeriodSpecificationPropMatcher.Specified)
                        tmp = new MatchResult(true);
                    else tmp = MatchResult.Fail;
                    if(!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                    // ReferencesSpecification is required on the node, so it goes straight to its
                    // matcher with no presence check.
                    tmp = this.ReferencesSpecificationPropMatcher.MatchCompound(_compound.ReferencesSpecification);
                    if(!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                    return bs;
                } else return MatchResult.Fail;
            }
            
            /// <summary>
            /// Yields every way the node can match, starting from the caller's accumulated result
            /// currBs. Each property's matcher receives the result produced by the previous one, so
            /// the alternative taken for ReferencingColumnList shapes what later matchers may
            /// yield. For example, two alternatives from ReferencingColumnList and one from each of
            /// the others give two results, in the order of the outer alternatives.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt) {
                var bs = currBs;
                // A node of another type yields no results rather than a failed result.
                if(compound is SqlReferentialConstraintDefinition) {
                    var _compound = (SqlReferentialConstraintDefinition)compound;
                    foreach(var mr18 in this.ReferencingColumnListPropMatcher.MultiMatchCompound(_compound.ReferencingColumnList, bs, ctxt)) {
                        // bs is reassigned at the top of every loop body, so each inner matcher
                        // sees exactly the result of the alternative chosen just outside it, even
                        // after deeper loops have overwritten bs.
                        bs = mr18;
                        IEnumerable<IMatchResult> tmp;
                        // A presence mismatch ends the entire enumeration through yield break, not
                        // just this branch. The check depends only on the node and the matcher, so
                        // it would come out the same for every outer alternative.
                        if(_compound.Comma.HasValue && CommaPropMatcher.Specified)
                            tmp = this.CommaPropMatcher.Matcher.MultiMatchAtom(_compound.Comma.Value, bs, ctxt);
                        else if(!_compound.Comma.HasValue && !CommaPropMatcher.Specified)
                            tmp = MatchResult.SingleElementSequence(bs);
                        else yield break;
                        foreach(var mr19 in tmp) {
                            bs = mr19;
                            IEnumerable<IMatchResult> tmp0;
                            // Uses the same three-way presence check as the comma, here delegating
                            // to the option's inner matcher as a compound.
                            if(_compound.ReferencingPeriodSpecification.HasValue && ReferencingPeriodSpecificationPropMatcher.Specified)
                                tmp0 = this.ReferencingPeriodSpecificationPropMatcher.Matcher.MultiMatchCompound(_compound.ReferencingPeriodSpecification.Value, bs, ctxt);
                            else if(!_compound.ReferencingPeriodSpecification.HasValue && !ReferencingPeriodSpecificationPropMatcher.Specified)
                                tmp0 = MatchResult.SingleElementSequence(bs);
                            else yield break;
                            foreach(var mr20 in tmp0) {
                                bs = mr20;
                                // Only results that pass all four property matchers reach the
                                // caller. They are produced lazily, so a caller can stop after the
                                // first.
                                foreach(var mr21 in this.ReferencesSpecificationPropMatcher.MultiMatchCompound(_compound.ReferencesSpecification, bs, ctxt)) {
                                    bs = mr21;
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes text of the form (SqlReferentialConstraintDefinition _:
            /// ((@`_.ReferencingColumnList` :A)&amp;(@`_.Comma`
            /// :B)&amp;(@`_.ReferencingPeriodSpecification` :C)&amp;(@`_.ReferencesSpecification`
            /// :D))), where A to D are whatever the sub-matchers append. The property groups appear
            /// in the same order as Match visits them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlReferentialConstraintDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ReferencingColumnList` :");
                ReferencingColumnListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Each & separates two property groups. Every group is fully closed before the
                // next separator, which keeps the parentheses balanced.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comma` :");
                CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ReferencingPeriodSpecification` :");
                ReferencingPeriodSpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ReferencesSpecification` :");
                ReferencesSpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closing parentheses match the one opened after the colon and the one
                // opened at the very start.
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a SqlReferentialTriggeredAction node by a required ActionRule followed by an
        /// optional OptionalActionRule. The constructor only stores both sub-matchers, and every
        /// method calls through them, so both must be non-null.
        /// </summary>
        public class SqlReferentialTriggeredActionMatcher : BaseTypeMatcher {        
            private IMatcher ActionRulePropMatcher;
            
            /// <summary>
            /// OptionMatcher carries a Specified flag beside its inner Matcher, so this field also
            /// encodes whether the pattern expects the optional rule at all.
            /// </summary>
            private OptionMatcher OptionalActionRulePropMatcher;
            
            public SqlReferentialTriggeredActionMatcher( IMatcher ActionRulePropMatcher ,  OptionMatcher OptionalActionRulePropMatcher) {
                this.ActionRulePropMatcher = ActionRulePropMatcher;
                this.OptionalActionRulePropMatcher = OptionalActionRulePropMatcher;
            }
            
            /// <summary>
            /// Fails at once for any other node type. Otherwise ActionRule is checked first, then
            /// the optional rule: a value with Specified true delegates, no value with Specified
            /// false succeeds, and any mix fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if(compound is SqlReferentialTriggeredAction) {
                    var _compound = (SqlReferentialTriggeredAction)compound;
                    var bs = new MatchResult(true);
                    IMatchResult tmp;
                    tmp = this.ActionRulePropMatcher.MatchCompound(_compound.ActionRule);
                    if(!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                    // Example: a node with an OptionalActionRule checked against a matcher whose
                    // Specified is false skips both branches and takes MatchResult.Fail.
                    if(_compound.OptionalActionRule.HasValue && OptionalActionRulePropMatcher.Specified)
                        tmp = this.OptionalActionRulePropMatcher.Matcher.MatchCompound(_compound.OptionalActionRule.Value);
                    else if(!_compound.OptionalActionRule.HasValue && !OptionalActionRulePropMatcher.Specified)
                        tmp = new MatchResult(true);
                    else tmp = MatchResult.Fail;
                    if(!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                    return bs;
                } else return MatchResult.Fail;
            }
            
            /// <summary>
            /// If ActionRule yields n alternatives and the optional rule yields m for each, up to
            /// n×m results come out. Each is built on the ActionRule result chosen before it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt) {
                var bs = currBs;
                if(compound is SqlReferentialTriggeredAction) {
                    var _compound = (SqlReferentialTriggeredAction)compound;
                    foreach(var mr9 in this.ActionRulePropMatcher.MultiMatchCompound(_compound.ActionRule, bs, ctxt)) {
                        bs = mr9;
                        IEnumerable<IMatchResult> tmp;
                        // On a presence disagreement, yield break stops the iterator during the
                        // first ActionRule alternative, before any result has been yielded.
                        if(_compound.OptionalActionRule.HasValue && OptionalActionRulePropMatcher.Specified)
                            tmp = this.OptionalActionRulePropMatcher.Matcher.MultiMatchCompound(_compound.OptionalActionRule.Value, bs, ctxt);
                        else if(!_compound.OptionalActionRule.HasValue && !OptionalActionRulePropMatcher.Specified)
                            tmp = MatchResult.SingleElementSequence(bs);
                        else yield break;
                        foreach(var mr10 in tmp) {
                            bs = mr10;
                            yield return bs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Produces (SqlReferentialTriggeredAction _: ((@`_.ActionRule`
            /// :A)&amp;(@`_.OptionalActionRule` :B))), where B is whatever the option matcher
            /// writes for itself.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlReferentialTriggeredAction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ActionRule` :");
                ActionRulePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OptionalActionRule` :");
                OptionalActionRulePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a SqlUpdateDeleteRule node by its UpdateDeleteAlias and ReferentialAction
        /// properties. Both are required, so no presence checks appear in this class.
        /// </summary>
        public class SqlUpdateDeleteRuleMatcher : BaseTypeMatcher {        
            private IMatcher UpdateDeleteAliasPropMatcher;
            
            private IMatcher ReferentialActionPropMatcher;
            
            public SqlUpdateDeleteRuleMatcher( IMatcher UpdateDeleteAliasPropMatcher ,  IMatcher ReferentialActionPropMatcher) {
                this.UpdateDeleteAliasPropMatcher = UpdateDeleteAliasPropMatcher;
                this.ReferentialActionPropMatcher = ReferentialActionPropMatcher;
            }
            
            /// <summary>
            /// The two properties use different entry points: MatchAtom for the UpdateDeleteAlias
            /// atom and MatchCompound for the ReferentialAction node. The alias is checked first,
            /// and a failure there is returned without touching the action.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if(compound is SqlUpdateDeleteRule) {
                    var _compound = (SqlUpdateDeleteRule)compound;
                    var bs = new MatchResult(true);
                    IMatchResult tmp;
                    tmp = this.UpdateDeleteAliasPropMatcher.MatchAtom(_compound.UpdateDeleteAlias);
                    if(!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                    tmp = this.ReferentialActionPropMatcher.MatchCompound(_compound.ReferentialAction);
                    if(!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                    return bs;
                } else return MatchResult.Fail;
            }
            
            /// <summary>
            /// Enumerates alias alternatives first and, for each one, the action alternatives
            /// seeded with that result. The output order therefore follows the alias matcher's
            /// order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt) {
                var bs = currBs;
                if(compound is SqlUpdateDeleteRule) {
                    var _compound = (SqlUpdateDeleteRule)compound;
                    // MultiMatchAtom is the enumerating counterpart of the MatchAtom call used in
                    // Match.
                    foreach(var mr24 in this.UpdateDeleteAliasPropMatcher.MultiMatchAtom(_compound.UpdateDeleteAlias, bs, ctxt)) {
                        bs = mr24;
                        foreach(var mr25 in this.ReferentialActionPropMatcher.MultiMatchCompound(_compound.ReferentialAction, bs, ctxt)) {
                            bs = mr25;
                            yield return bs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes (SqlUpdateDeleteRule _: ((@`_.UpdateDeleteAlias`
            /// :A)&amp;(@`_.ReferentialAction` :B))), with A and B appended by the sub-matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlUpdateDeleteRule _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.UpdateDeleteAlias` :");
                UpdateDeleteAliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ReferentialAction` :");
                ReferentialActionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a SqlCheckConstraintDefinition node, whose only checked property is the optional
        /// SearchCondition. When the condition is absent and the option is unspecified, the node
        /// matches without consulting any sub-matcher.
        /// </summary>
        public class SqlCheckConstraintDefinitionMatcher : BaseTypeMatcher {        
            private OptionMatcher SearchConditionPropMatcher;
            
            public SqlCheckConstraintDefinitionMatcher( OptionMatcher SearchConditionPropMatcher) {
                this.SearchConditionPropMatcher = SearchConditionPropMatcher;
            }
            
            /// <summary>
            /// The result is the empty success combined with the SearchCondition result, or the
            /// failing result itself when the condition does not match.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if(compound is SqlCheckConstraintDefinition) {
                    var _compound = (SqlCheckConstraintDefinition)compound;
                    var bs = new MatchResult(true);
                    IMatchResult tmp;
                    if(_compound.SearchCondition.HasValue && SearchConditionPropMatcher.Specified)
                        tmp = this.SearchConditionPropMatcher.Matcher.MatchCompound(_compound.SearchCondition.Value);
                    else if(!_compound.SearchCondition.HasValue && !SearchConditionPropMatcher.Specified)
                        tmp = new MatchResult(true);
                    else tmp = MatchResult.Fail;
                    if(!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                    return bs;
                } else return MatchResult.Fail;
            }
            
            /// <summary>
            /// Yields nothing for other node types or on a presence mismatch. Otherwise it yields
            /// each alternative of the inner matcher, or currBs once when both the node and the
            /// pattern lack the condition.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt) {
                var bs = currBs;
                if(compound is SqlCheckConstraintDefinition) {
                    var _compound = (SqlCheckConstraintDefinition)compound;
                    IEnumerable<IMatchResult> tmp;
                    if(_compound.SearchCondition.HasValue && SearchConditionPropMatcher.Specified)
                        tmp = this.SearchConditionPropMatcher.Matcher.MultiMatchCompound(_compound.SearchCondition.Value, bs, ctxt);
                    else if(!_compound.SearchCondition.HasValue && !SearchConditionPropMatcher.Specified)
                        tmp = MatchResult.SingleElementSequence(bs);
                    else yield break;
                    foreach(var mr1 in tmp) {
                        bs = mr1;
                        yield return bs;
                    }
                }
            }
            
            /// <summary>
            /// Writes (SqlCheckConstraintDefinition _: ((@`_.SearchCondition` :A))), where A comes
            /// from the option matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlCheckConstraintDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SearchCondition` :");
                SearchConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Wraps a single required ColumnName sub-matcher. A node matches exactly when it is a
        /// SqlColumnNameElement and its ColumnName matches.
        /// </summary>
        public class SqlColumnNameElementMatcher : BaseTypeMatcher {        
            private IMatcher ColumnNamePropMatcher;
            
            public SqlColumnNameElementMatcher( IMatcher ColumnNamePropMatcher) {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound) {
                if(compound is SqlColumnNameElement) {
                    var _compound = (SqlColumnNameElement)compound;
                    var bs = new MatchResult(true);
                    IMatchResult tmp;
                    // The ColumnName is a compound, so it goes through MatchCompound, and its
                    // result becomes the only part combined into bs.
                    tmp = this.ColumnNamePropMatcher.MatchCompound(_compound.ColumnName);
                    if(!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                    return bs;
                } else return MatchResult.Fail;
            }
            
            /// <summary>
            /// Passes each alternative of the column-name matcher straight through, so it yields as
            /// many results as that matcher does for the given currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt) {
                var bs = currBs;
                if(compound is SqlColumnNameElement) {
                    var _compound = (SqlColumnNameElement)compound;
                    foreach(var mr6 in this.ColumnNamePropMatcher.MultiMatchCompound(_compound.ColumnName, bs, ctxt)) {
                        bs = mr6;
                        yield return bs;
                    }
                }
            }
            
            /// <summary>
            /// Writes (SqlColumnNameElement _: ((@`_.ColumnName` :A))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlColumnNameElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches on the optional Not part only. A pattern with Not unspecified matches only nodes
        /// without Not. A specified one matches only nodes that have Not, and only after its inner
        /// matcher accepts them.
        /// </summary>
        public class SqlEnforcedKeywordMatcher : BaseTypeMatcher {        
            private OptionMatcher NotPropMatcher;
            
            public SqlEnforcedKeywordMatcher( OptionMatcher NotPropMatcher) {
                this.NotPropMatcher = NotPropMatcher;
            }
            
            /// <summary>
            /// Example: a node whose Not has a value, checked by a matcher whose
            /// NotPropMatcher.Specified is false, falls to the final else and fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if(compound is SqlEnforcedKeyword) {
                    var _compound = (SqlEnforcedKeyword)compound;
                    var bs = new MatchResult(true);
                    IMatchResult tmp;
                    if(_compound.Not.HasValue && NotPropMatcher.Specified)
                        tmp = this.NotPropMatcher.Matcher.MatchCompound(_compound.Not.Value);
                    else if(!_compound.Not.HasValue && !NotPropMatcher.Specified)
                        tmp = new MatchResult(true);
                    else tmp = MatchResult.Fail;
                    if(!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                    return bs;
                } else return MatchResult.Fail;
            }
            
            /// <summary>
            /// The same three cases as in Match decide between delegating, passing currBs through
            /// once, or stopping with no results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt) {
                var bs = currBs;
                if(compound is SqlEnforcedKeyword) {
                    var _compound = (SqlEnforcedKeyword)compound;
                    IEnumerable<IMatchResult> tmp;
                    if(_compound.Not.HasValue && NotPropMatcher.Specified)
                        tmp = this.NotPropMatcher.Matcher.MultiMatchCompound(_compound.Not.Value, bs, ctxt);
                    else if(!_compound.Not.HasValue && !NotPropMatcher.Specified)
                        tmp = MatchResult.SingleElementSequence(bs);
                    else yield break;
                    foreach(var mr4 in tmp) {
                        bs = mr4;
                        yield return bs;
                    }
                }
            }
            
            /// <summary>
            /// Writes (SqlEnforcedKeyword _: ((@`_.Not` :A))), with A from the option matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlEnforcedKeyword _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Not` :");
                NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches the node by its Keyword, which is an atom and so goes through MatchAtom and
        /// MultiMatchAtom rather than the compound entry points.
        /// </summary>
        public class SqlInitiallyDeferredImmediateMatcher : BaseTypeMatcher {        
            private IMatcher KeywordPropMatcher;
            
            public SqlInitiallyDeferredImmediateMatcher( IMatcher KeywordPropMatcher) {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }
            
            /// <summary>
            /// A Keyword that fails is returned as the result itself. A Keyword that succeeds is
            /// combined into the empty success.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if(compound is SqlInitiallyDeferredImmediate) {
                    var _compound = (SqlInitiallyDeferredImmediate)compound;
                    var bs = new MatchResult(true);
                    IMatchResult tmp;
                    tmp = this.KeywordPropMatcher.MatchAtom(_compound.Keyword);
                    if(!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                    return bs;
                } else return MatchResult.Fail;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt) {
                var bs = currBs;
                if(compound is SqlInitiallyDeferredImmediate) {
                    var _compound = (SqlInitiallyDeferredImmediate)compound;
                    // Each keyword alternative is yielded as a complete match, because Keyword is
                    // the only property checked.
                    foreach(var mr3 in this.KeywordPropMatcher.MultiMatchAtom(_compound.Keyword, bs, ctxt)) {
                        bs = mr3;
                        yield return bs;
                    }
                }
            }
            
            /// <summary>
            /// Writes (SqlInitiallyDeferredImmediate _: ((@`_.Keyword` :A))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlInitiallyDeferredImmediate _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a SqlTableConstraintDefinition node through three kinds of sub-matcher. An
        /// OptionMatcher handles the optional ConstraintNameDefinition, a plain matcher the
        /// required TableConstraint, and a sequence matcher the ConstraintCharacteristics
        /// collection.
        /// </summary>
        public class SqlTableConstraintDefinitionMatcher : BaseTypeMatcher {        
            private OptionMatcher ConstraintNameDefinitionPropMatcher;
            
            private IMatcher TableConstraintPropMatcher;
            
            /// <summary>
            /// Typed over ISqlConstraintCharacteristics, this matcher takes the whole
            /// characteristics collection in one call rather than one element at a time.
            /// </summary>
            private ISeqMatcher<ISqlConstraintCharacteristics> ConstraintCharacteristicsPropMatcher;
            
            public SqlTableConstraintDefinitionMatcher( OptionMatcher ConstraintNameDefinitionPropMatcher ,  IMatcher TableConstraintPropMatcher ,  ISeqMatcher<ISqlConstraintCharacteristics> ConstraintCharacteristicsPropMatcher) {
                this.ConstraintNameDefinitionPropMatcher = ConstraintNameDefinitionPropMatcher;
                this.TableConstraintPropMatcher = TableConstraintPropMatcher;
                this.ConstraintCharacteristicsPropMatcher = ConstraintCharacteristicsPropMatcher;
            }
            
            /// <summary>
            /// The order is name, then constraint, then characteristics. The first failing result
            /// is returned unchanged, so later properties are not checked once one fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if(compound is SqlTableConstraintDefinition) {
                    var _compound = (SqlTableConstraintDefinition)compound;
                    var bs = new MatchResult(true);
                    IMatchResult tmp;
                    if(_compound.ConstraintNameDefinition.HasValue && ConstraintNameDefinitionPropMatcher.Specified)
                        tmp = this.ConstraintNameDefinitionPropMatcher.Matcher.MatchCompound(_compound.ConstraintNameDefinition.Value);
                    else if(!_compound.ConstraintNameDefinition.HasValue && !ConstraintNameDefinitionPropMatcher.Specified)
                        tmp = new MatchResult(true);
                    else tmp = MatchResult.Fail;
                    if(!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                    tmp = this.TableConstraintPropMatcher.MatchCompound(_compound.TableConstraint);
                    if(!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                    // The sequence matcher is called with 0 and the full ConstraintCharacteristics
                    // collection. Whether an empty collection matches is left to that matcher.
                    tmp = this.ConstraintCharacteristicsPropMatcher.Match(0, _compound.ConstraintCharacteristics);
                    if(!tmp.Success) return tmp;
                    bs = bs.Combine(tmp);
                    return bs;
                } else return MatchResult.Fail;
            }
            
            /// <summary>
            /// Nests three loops: option alternatives for the name, then constraint alternatives,
            /// then sequence alternatives from MultiMatch with the same 0 argument. Each level is
            /// seeded with the result chosen one level up. A presence mismatch on the name hits
            /// yield break before any loop runs, so no results come out at all.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt) {
                var bs = currBs;
                if(compound is SqlTableConstraintDefinition) {
                    var _compound = (SqlTableConstraintDefinition)compound;
                    IEnumerable<IMatchResult> tmp;
                    if(_compound.ConstraintNameDefinition.HasValue && ConstraintNameDefinitionPropMatcher.Specified)
                        tmp = this.ConstraintNameDefinitionPropMatcher.Matcher.MultiMatchCompound(_compound.ConstraintNameDefinition.Value, bs, ctxt);
                    else if(!_compound.ConstraintNameDefinition.HasValue && !ConstraintNameDefinitionPropMatcher.Specified)
                        tmp = MatchResult.SingleElementSequence(bs);
                    else yield break;
                    foreach(var mr36 in tmp) {
                        bs = mr36;
                        foreach(var mr37 in this.TableConstraintPropMatcher.MultiMatchCompound(_compound.TableConstraint, bs, ctxt)) {
                            bs = mr37;
                            // Each alternative the sequence matcher returns for the collection is
                            // yielded as a separate complete match.
                            foreach(var mr38 in this.ConstraintCharacteristicsPropMatcher.MultiMatch(0, _compound.ConstraintCharacteristics, bs, ctxt)) {
                                bs = mr38;
                                yield return bs;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes (SqlTableConstraintDefinition _: ((@`_.ConstraintNameDefinition`
            /// :A)&amp;(@`_.TableConstraint` :B)&amp;(@`_.ConstraintCharacteristics` :C))), where C
            /// is whatever the sequence matcher appends for the collection pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlTableConstraintDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ConstraintNameDefinition` :");
                ConstraintNameDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableConstraint` :");
                TableConstraintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ConstraintCharacteristics` :");
                ConstraintCharacteristicsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
    }
}
