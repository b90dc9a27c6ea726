/*
 * Pattern matchers for a group of T-SQL syntax nodes, one matcher class per node type, each
 * holding one sub-matcher per node property. Match checks the node type, then tests each property
 * in a fixed order, returns the first failing sub-result and otherwise folds every success into
 * one result. MultiMatchCompound lists every way all properties can match together: nested loops
 * pass the running result from one property to the next and yield only complete matches. Optional
 * properties use OptionMatcher and choice properties use ChoiceMatcher, and they match only when
 * node and matcher agree on presence or kind. GenerateMatchinePattern writes a textual pattern
 * that lists the properties in the same order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Transact.Sql.Ast.AMG {
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {
        public partial class TSqlUniqueIndexConstraintDefinitionMatcher : BaseTypeMatcher {
            /// <summary>
            /// Yields one result per way all six properties can match together, searching depth
            /// first in the order Unique, Lpar, ColumnList, OverlapsSpecification, Rpar,
            /// BucketClause. Each loop starts its property from the result of the loop around it,
            /// so a yielded result carries the outcome of every property. A node of another type
            /// yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // context holds the running result, and each loop overwrites it before calling the
                // next property matcher. As a result, an inner matcher always starts from the
                // current candidate of the loop that encloses it, not from a sibling branch.
                IMatchResult context = currBs;
                if (compound is TSqlUniqueIndexConstraintDefinition) {
                    TSqlUniqueIndexConstraintDefinition n = (TSqlUniqueIndexConstraintDefinition) compound;
                    // Unique is always matched through its own matcher; each result it yields
                    // opens a new branch of the search for the later properties.
                    foreach (IMatchResult uniqueExort in this.UniquePropMatcher.MultiMatchCompound(n.Unique, context, ctxt)) {
                        context = uniqueExort;
                        IEnumerable<IMatchResult> lparExort;
                        // Lpar is optional on both sides. The wrapped matcher is called only when
                        // the node has it and the matcher is Specified. When both lack it, the
                        // branch continues unchanged as one result. When exactly one side has it,
                        // no combination can match and the enumeration ends.
                        if (n.Lpar.HasValue && this.LparPropMatcher.Specified) {
                            lparExort = this.LparPropMatcher.Matcher.MultiMatchAtom(n.Lpar.Value, context, ctxt);
                        } else if (!n.Lpar.HasValue && !this.LparPropMatcher.Specified) {
                            lparExort = MatchResult.SingleElementSequence(context);
                        } else break;
                        foreach (IMatchResult lparResult in lparExort) {
                            context = lparResult;
                            // ColumnList has no presence check here and goes through its matcher's
                            // MultiMatch. That call may yield several alternatives for each
                            // incoming Lpar result, each explored in turn.
                            foreach (IMatchResult columnListResult in this.ColumnListPropMatcher.MultiMatch(0, n.ColumnList, context, ctxt)) {
                                context = columnListResult;
                                IEnumerable<IMatchResult> skipExort;
                                // The presence test for OverlapsSpecification does not read
                                // context, so a mismatch would fail for every outer candidate
                                // alike. yield break therefore ends the whole sequence instead of
                                // retrying with the next outer candidate.
                                if (n.OverlapsSpecification.HasValue && this.OverlapsSpecificationPropMatcher.Specified) {
                                    skipExort = this.OverlapsSpecificationPropMatcher.Matcher.MultiMatchCompound(n.OverlapsSpecification.Value, context, ctxt);
                                } else if (!n.OverlapsSpecification.HasValue && !this.OverlapsSpecificationPropMatcher.Specified) {
                                    // With neither side having the clause, the current result is
                                    // wrapped as a one-item sequence so the loop below still runs
                                    // exactly once.
                                    skipExort = MatchResult.SingleElementSequence(context);
                                } else yield break;
                                foreach (IMatchResult overlapsSpecificationExort in skipExort) {
                                    context = overlapsSpecificationExort;
                                    IEnumerable<IMatchResult> rparExort;
                                    // Rpar follows the same presence rule as Lpar: both present
                                    // delegates to the atom matcher, both absent passes through,
                                    // and any other pairing ends the enumeration.
                                    if (n.Rpar.HasValue && this.RparPropMatcher.Specified) {
                                        rparExort = this.RparPropMatcher.Matcher.MultiMatchAtom(n.Rpar.Value, context, ctxt);
                                    } else if (!n.Rpar.HasValue && !this.RparPropMatcher.Specified) {
                                        rparExort = MatchResult.SingleElementSequence(context);
                                    } else yield break;
                                    foreach (IMatchResult rparResult in rparExort) {
                                        context = rparResult;
                                        // BucketClause is the last property, so every result its
                                        // matcher yields is a complete match of the node and is
                                        // handed out as it is.
                                        foreach (IMatchResult bucketClauseResult in this.BucketClausePropMatcher.MultiMatchCompound(n.BucketClause, context, ctxt)) {
                                            context = bucketClauseResult;
                                            yield return context;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes a header that binds the node to _, then one section per property in the form
            /// (@`_.Prop` :sub), joined by &amp;, in the same order MultiMatchCompound visits them.
            /// For example, with sub-patterns U and L for the first two properties, the output
            /// begins "(TSqlUniqueIndexConstraintDefinition _: ((@`_.Unique` :U)&amp;(@`_.Lpar`
            /// :L)&amp;" and ends with two closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlUniqueIndexConstraintDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Unique` :");
                this.UniquePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // & only separates sections, so none appears before the first property or after
                // the last.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                this.LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnList` :");
                this.ColumnListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OverlapsSpecification` :");
                this.OverlapsSpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                this.RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.BucketClause` :");
                this.BucketClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two close the group opened by ": (" and the outer "(" that started the
                // pattern.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TSqlCreateTypeFromBody nodes on a required compound Type and an optional
        /// NotNullClause.
        /// </summary>
        public class TSqlCreateTypeFromBodyMatcher : BaseTypeMatcher {
            /// <summary>
            /// Sub-matcher for Type, which the code always reads from the node without a presence
            /// check.
            /// </summary>
            private IMatcher TypePropMatcher;
            /// <summary>
            /// Its Specified flag says whether the pattern expects a NotNullClause; the wrapped
            /// Matcher is used only when both the flag and the node's HasValue are true.
            /// </summary>
            private OptionMatcher NotNullClausePropMatcher;
            /// <summary>
            /// Stores the property matchers as given; nothing here checks them.
            /// </summary>
            public TSqlCreateTypeFromBodyMatcher(IMatcher TypePropMatcher, OptionMatcher NotNullClausePropMatcher) {
                this.TypePropMatcher = TypePropMatcher;
                this.NotNullClausePropMatcher = NotNullClausePropMatcher;
            }

            /// <summary>
            /// Returns the first failing sub-result unchanged, so the caller gets the failure of
            /// the property that stopped the match. On success it returns MatchResult(true)
            /// combined with the Type result and then the NotNullClause result. A node of another
            /// type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult retVal;
                if (compound is TSqlCreateTypeFromBody) {
                    IMatchResult subS;
                    TSqlCreateTypeFromBody n = (TSqlCreateTypeFromBody) compound;
                    // Starts from an empty successful result so that Combine can fold in each
                    // property's result in order.
                    retVal = new MatchResult(true);
                    subS = this.TypePropMatcher.MatchCompound(n.Type);
                    // Stops early: NotNullClause is never examined once Type fails.
                    if (!subS.Success) {
                        return subS;
                    }
                    retVal = retVal.Combine(subS);
                    // Presence must agree. Present on both sides delegates to the wrapped matcher,
                    // and absent on both counts as success. For example, a node carrying the
                    // clause against an option that is not Specified gives MatchResult.Fail.
                    if (n.NotNullClause.HasValue && this.NotNullClausePropMatcher.Specified) {
                        subS = this.NotNullClausePropMatcher.Matcher.MatchCompound(n.NotNullClause.Value);
                    } else if (!n.NotNullClause.HasValue && !this.NotNullClausePropMatcher.Specified) {
                        subS = new MatchResult(true);
                    } else {
                        subS = MatchResult.Fail;
                    }
                    if (!subS.Success) {
                        return subS;
                    }
                    retVal = retVal.Combine(subS);
                } else {
                    retVal = MatchResult.Fail;
                }
                return retVal;
            }

            /// <summary>
            /// Performs the same two checks as Match, but yields every combination: each Type
            /// result becomes the starting point for matching NotNullClause. A node of another type
            /// yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult context = currBs;
                if (compound is TSqlCreateTypeFromBody) {
                    TSqlCreateTypeFromBody n = (TSqlCreateTypeFromBody) compound;
                    foreach (IMatchResult typeExort in this.TypePropMatcher.MultiMatchCompound(n.Type, context, ctxt)) {
                        context = typeExort;
                        IEnumerable<IMatchResult> notNullClauseExort;
                        // A presence mismatch ends the whole sequence, because the check gives the
                        // same answer for every Type result.
                        if (n.NotNullClause.HasValue && this.NotNullClausePropMatcher.Specified) {
                            notNullClauseExort = this.NotNullClausePropMatcher.Matcher.MultiMatchCompound(n.NotNullClause.Value, context, ctxt);
                        } else if (!n.NotNullClause.HasValue && !this.NotNullClausePropMatcher.Specified) {
                            // When both sides lack the clause, the current Type result passes
                            // through as a one-item sequence, so it is yielded once.
                            notNullClauseExort = MatchResult.SingleElementSequence(context);
                        } else yield break;
                        foreach (IMatchResult notNullClauseResult in notNullClauseExort) {
                            context = notNullClauseResult;
                            yield return context;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(TSqlCreateTypeFromBody _: ((@`_.Type` :T)&amp;(@`_.NotNullClause` :N)))",
            /// where T and N are whatever the two sub-matchers append.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlCreateTypeFromBody _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Type` :");
                this.TypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NotNullClause` :");
                this.NotNullClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TSqlAllowEncryptedValue nodes on their single property OnOrOff, which is matched
        /// as an atom.
        /// </summary>
        public class TSqlAllowEncryptedValueMatcher : BaseTypeMatcher {
            /// <summary>
            /// Applied through MatchAtom and MultiMatchAtom, because OnOrOff is read as an atom
            /// rather than a compound.
            /// </summary>
            private IMatcher OnOrOffPropMatcher;
            public TSqlAllowEncryptedValueMatcher(IMatcher OnOrOffPropMatcher) {
                this.OnOrOffPropMatcher = OnOrOffPropMatcher;
            }

            /// <summary>
            /// The result is either the OnOrOff failure itself or MatchResult(true) combined with
            /// the OnOrOff result. A node of another type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult retVal;
                if (compound is TSqlAllowEncryptedValue) {
                    IMatchResult subS;
                    TSqlAllowEncryptedValue n = (TSqlAllowEncryptedValue) compound;
                    retVal = new MatchResult(true);
                    subS = this.OnOrOffPropMatcher.MatchAtom(n.OnOrOff);
                    if (!subS.Success) {
                        return subS;
                    }
                    retVal = retVal.Combine(subS);
                } else {
                    retVal = MatchResult.Fail;
                }
                return retVal;
            }

            /// <summary>
            /// With only one property, every OnOrOff result is already a complete match and is
            /// yielded as it is, starting from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult context = currBs;
                if (compound is TSqlAllowEncryptedValue) {
                    TSqlAllowEncryptedValue n = (TSqlAllowEncryptedValue) compound;
                    foreach (IMatchResult onOrOffExort in this.OnOrOffPropMatcher.MultiMatchAtom(n.OnOrOff, context, ctxt)) {
                        context = onOrOffExort;
                        yield return context;
                    }
                }
            }

            /// <summary>
            /// Writes "(TSqlAllowEncryptedValue _: ((@`_.OnOrOff` :X)))", where X is what the
            /// OnOrOff matcher appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlAllowEncryptedValue _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OnOrOff` :");
                this.OnOrOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TSqlCreateUser nodes on a required UserName followed by four optional clauses.
        /// Each optional clause is wrapped in an OptionMatcher whose Specified flag must agree with
        /// the node's HasValue.
        /// </summary>
        public class TSqlCreateUserMatcher : BaseTypeMatcher {
            private IMatcher UserNamePropMatcher;
            private OptionMatcher ForOrFromLoginPropMatcher;
            private OptionMatcher ExternalProviderPropMatcher;
            private OptionMatcher WithoutLoginPropMatcher;
            private OptionMatcher WithLimitedOptionsListPropMatcher;
            /// <summary>
            /// Takes the five property matchers in the order they are checked and stores them
            /// unchanged.
            /// </summary>
            public TSqlCreateUserMatcher(IMatcher UserNamePropMatcher, OptionMatcher ForOrFromLoginPropMatcher, OptionMatcher ExternalProviderPropMatcher, OptionMatcher WithoutLoginPropMatcher, OptionMatcher WithLimitedOptionsListPropMatcher) {
                this.UserNamePropMatcher = UserNamePropMatcher;
                this.ForOrFromLoginPropMatcher = ForOrFromLoginPropMatcher;
                this.ExternalProviderPropMatcher = ExternalProviderPropMatcher;
                this.WithoutLoginPropMatcher = WithoutLoginPropMatcher;
                this.WithLimitedOptionsListPropMatcher = WithLimitedOptionsListPropMatcher;
            }

            /// <summary>
            /// Checks UserName and then ForOrFromLogin, ExternalProvider, WithoutLogin and
            /// WithLimitedOptionsList, returning the first failing sub-result. For example, if
            /// ForOrFromLogin is present on the node but the option is not Specified, the method
            /// returns MatchResult.Fail and never looks at ExternalProvider.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult retVal;
                if (compound is TSqlCreateUser) {
                    IMatchResult subS;
                    TSqlCreateUser n = (TSqlCreateUser) compound;
                    retVal = new MatchResult(true);
                    subS = this.UserNamePropMatcher.MatchCompound(n.UserName);
                    if (!subS.Success) {
                        return subS;
                    }
                    retVal = retVal.Combine(subS);
                    // Each of the four optional clauses uses the same rule: present on both sides
                    // delegates, absent on both succeeds, and any other pairing fails.
                    if (n.ForOrFromLogin.HasValue && this.ForOrFromLoginPropMatcher.Specified) {
                        subS = this.ForOrFromLoginPropMatcher.Matcher.MatchCompound(n.ForOrFromLogin.Value);
                    } else if (!n.ForOrFromLogin.HasValue && !this.ForOrFromLoginPropMatcher.Specified) {
                        subS = new MatchResult(true);
                    } else {
                        subS = MatchResult.Fail;
                    }
                    if (!subS.Success) {
                        return subS;
                    }
                    retVal = retVal.Combine(subS);
                    if (n.ExternalProvider.HasValue && this.ExternalProviderPropMatcher.Specified) {
                        subS = this.ExternalProviderPropMatcher.Matcher.MatchCompound(n.ExternalProvider.Value);
                    } else if (!n.ExternalProvider.HasValue && !this.ExternalProviderPropMatcher.Specified) {
                        subS = new MatchResult(true);
                    } else {
                        subS = MatchResult.Fail;
                    }
                    if (!subS.Success) {
                        return subS;
                    }
                    retVal = retVal.Combine(subS);
                    if (n.WithoutLogin.HasValue && this.WithoutLoginPropMatcher.Specified) {
                        subS = this.WithoutLoginPropMatcher.Matcher.MatchCompound(n.WithoutLogin.Value);
                    } else if (!n.WithoutLogin.HasValue && !this.WithoutLoginPropMatcher.Specified) {
                        subS = new MatchResult(true);
                    } else {
                        subS = MatchResult.Fail;
                    }
                    if (!subS.Success) {
                        return subS;
                    }
                    retVal = retVal.Combine(subS);
                    if (n.WithLimitedOptionsList.HasValue && this.WithLimitedOptionsListPropMatcher.Specified) {
                        subS = this.WithLimitedOptionsListPropMatcher.Matcher.MatchCompound(n.WithLimitedOptionsList.Value);
                    } else if (!n.WithLimitedOptionsList.HasValue && !this.WithLimitedOptionsListPropMatcher.Specified) {
                        subS = new MatchResult(true);
                    } else {
                        subS = MatchResult.Fail;
                    }
                    if (!subS.Success) {
                        return subS;
                    }
                    // Reached only when all five checks have succeeded, so retVal then holds all
                    // five results combined in order.
                    retVal = retVal.Combine(subS);
                } else {
                    // Any other node type fails without touching the sub-matchers.
                    retVal = MatchResult.Fail;
                }
                return retVal;
            }

            /// <summary>
            /// Nests one loop per property in the same order as Match, so each yielded result
            /// extends one UserName result through all four options. For example, two UserName
            /// results with each later step yielding one result per input give two final results. A
            /// node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult context = currBs;
                if (compound is TSqlCreateUser) {
                    TSqlCreateUser n = (TSqlCreateUser) compound;
                    foreach (IMatchResult userNameExort in this.UserNamePropMatcher.MultiMatchCompound(n.UserName, context, ctxt)) {
                        context = userNameExort;
                        IEnumerable<IMatchResult> forOrFromLoginExort;
                        // A presence mismatch stops the enumeration at once, because it would
                        // repeat for every UserName result.
                        if (n.ForOrFromLogin.HasValue && this.ForOrFromLoginPropMatcher.Specified) {
                            forOrFromLoginExort = this.ForOrFromLoginPropMatcher.Matcher.MultiMatchCompound(n.ForOrFromLogin.Value, context, ctxt);
                        } else if (!n.ForOrFromLogin.HasValue && !this.ForOrFromLoginPropMatcher.Specified) {
                            // Absent on both sides passes the current result through unchanged as
                            // a one-item sequence.
                            forOrFromLoginExort = MatchResult.SingleElementSequence(context);
                        } else break;
                        foreach (IMatchResult forOrFromLoginResult in forOrFromLoginExort) {
                            context = forOrFromLoginResult;
                            IEnumerable<IMatchResult> externalProviderExort;
                            // Each optional step from here on ends the whole sequence on a
                            // presence mismatch, since the outcome does not depend on context.
                            if (n.ExternalProvider.HasValue && this.ExternalProviderPropMatcher.Specified) {
                                externalProviderExort = this.ExternalProviderPropMatcher.Matcher.MultiMatchCompound(n.ExternalProvider.Value, context, ctxt);
                            } else if (!n.ExternalProvider.HasValue && !this.ExternalProviderPropMatcher.Specified) {
                                externalProviderExort = MatchResult.SingleElementSequence(context);
                            } else yield break;
                            foreach (IMatchResult externalProviderResult in externalProviderExort) {
                                context = externalProviderResult;
                                IEnumerable<IMatchResult> withoutLoginExort;
                                if (n.WithoutLogin.HasValue && this.WithoutLoginPropMatcher.Specified) {
                                    withoutLoginExort = this.WithoutLoginPropMatcher.Matcher.MultiMatchCompound(n.WithoutLogin.Value, context, ctxt);
                                } else if (!n.WithoutLogin.HasValue && !this.WithoutLoginPropMatcher.Specified) {
                                    withoutLoginExort = MatchResult.SingleElementSequence(context);
                                } else yield break;
                                foreach (IMatchResult withoutLoginResult in withoutLoginExort) {
                                    context = withoutLoginResult;
                                    IEnumerable<IMatchResult> withLimitedOptionsListExort;
                                    if (n.WithLimitedOptionsList.HasValue && this.WithLimitedOptionsListPropMatcher.Specified) {
                                        withLimitedOptionsListExort = this.WithLimitedOptionsListPropMatcher.Matcher.MultiMatchCompound(n.WithLimitedOptionsList.Value, context, ctxt);
                                    } else if (!n.WithLimitedOptionsList.HasValue && !this.WithLimitedOptionsListPropMatcher.Specified) {
                                        withLimitedOptionsListExort = MatchResult.SingleElementSequence(context);
                                    } else yield break;
                                    // WithLimitedOptionsList is the last property, so each result
                                    // here is a complete TSqlCreateUser match.
                                    foreach (IMatchResult withLimitedOptionsListResult in withLimitedOptionsListExort) {
                                        context = withLimitedOptionsListResult;
                                        yield return context;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes five (@`_.Prop` :sub) sections joined by &amp;, in the same order the match
            /// methods check them, inside "(TSqlCreateUser _: (" and two closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlCreateUser _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.UserName` :");
                this.UserNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ForOrFromLogin` :");
                this.ForOrFromLoginPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ExternalProvider` :");
                this.ExternalProviderPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithoutLogin` :");
                this.WithoutLoginPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithLimitedOptionsList` :");
                this.WithLimitedOptionsListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TSqlDefaultLanguage nodes whose NoneOrLanguageName is a two-way choice: Kind 1
        /// holds an atom in Value1, and Kind 2 holds a compound in Value2.
        /// </summary>
        public class TSqlDefaultLanguageMatcher : BaseTypeMatcher {
            /// <summary>
            /// Its Kind is the alternative the pattern expects; its Matcher is applied to the
            /// node's value of that same kind.
            /// </summary>
            private ChoiceMatcher NoneOrLanguageNamePropMatcher;
            public TSqlDefaultLanguageMatcher(ChoiceMatcher NoneOrLanguageNamePropMatcher) {
                this.NoneOrLanguageNamePropMatcher = NoneOrLanguageNamePropMatcher;
            }

            /// <summary>
            /// The node's Kind must equal the matcher's Kind, and the value is then matched as an
            /// atom for Kind 1 or a compound for Kind 2. A mismatch or any other Kind fails. For
            /// example, a node with Kind 2 against a matcher with Kind 1 returns MatchResult.Fail
            /// without calling the sub-matcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult retVal;
                if (compound is TSqlDefaultLanguage) {
                    TSqlDefaultLanguage n = (TSqlDefaultLanguage) compound;
                    retVal = new MatchResult(true);
                    IMatchResult subS;
                    if (n.NoneOrLanguageName.Kind == this.NoneOrLanguageNamePropMatcher.Kind) {
                        if (n.NoneOrLanguageName.Kind == 1) {
                            subS = this.NoneOrLanguageNamePropMatcher.Matcher.MatchAtom(n.NoneOrLanguageName.Value1);
                        } else if (n.NoneOrLanguageName.Kind == 2) {
                            subS = this.NoneOrLanguageNamePropMatcher.Matcher.MatchCompound(n.NoneOrLanguageName.Value2);
                        } else {
                            subS = MatchResult.Fail;
                        }
                    } else {
                        subS = MatchResult.Fail;
                    }
                    if (!subS.Success) {
                        return subS;
                    }
                    retVal = retVal.Combine(subS);
                } else {
                    retVal = MatchResult.Fail;
                }
                return retVal;
            }

            /// <summary>
            /// Yields nothing when the kinds differ or the Kind is neither 1 nor 2. Otherwise it
            /// yields every result the sub-matcher produces for the selected value, starting from
            /// currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult context = currBs;
                if (compound is TSqlDefaultLanguage) {
                    TSqlDefaultLanguage n = (TSqlDefaultLanguage) compound;
                    if (n.NoneOrLanguageName.Kind == this.NoneOrLanguageNamePropMatcher.Kind) {
                        IEnumerable<IMatchResult> language;
                        if (n.NoneOrLanguageName.Kind == 1) {
                            language = this.NoneOrLanguageNamePropMatcher.Matcher.MultiMatchAtom(n.NoneOrLanguageName.Value1, context, ctxt);
                        } else if (n.NoneOrLanguageName.Kind == 2) {
                            language = this.NoneOrLanguageNamePropMatcher.Matcher.MultiMatchCompound(n.NoneOrLanguageName.Value2, context, ctxt);
                        } else yield break;
                        foreach (IMatchResult languageResult in language) {
                            context = languageResult;
                            yield return context;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(TSqlDefaultLanguage _: ((@`_.NoneOrLanguageName` :C)))", where C is what
            /// the choice matcher appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlDefaultLanguage _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NoneOrLanguageName` :");
                this.NoneOrLanguageNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TSqlDefaultSchemaName nodes on their single compound property SchemaName.
        /// </summary>
        public class TSqlDefaultSchemaNameMatcher : BaseTypeMatcher {
            private IMatcher SchemaNamePropMatcher;
            public TSqlDefaultSchemaNameMatcher(IMatcher SchemaNamePropMatcher) {
                this.SchemaNamePropMatcher = SchemaNamePropMatcher;
            }

            /// <summary>
            /// Returns the SchemaName failure unchanged, or MatchResult(true) combined with the
            /// SchemaName result. A node of another type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult retVal;
                if (compound is TSqlDefaultSchemaName) {
                    IMatchResult subS;
                    TSqlDefaultSchemaName n = (TSqlDefaultSchemaName) compound;
                    retVal = new MatchResult(true);
                    subS = this.SchemaNamePropMatcher.MatchCompound(n.SchemaName);
                    if (!subS.Success) {
                        return subS;
                    }
                    retVal = retVal.Combine(subS);
                } else {
                    retVal = MatchResult.Fail;
                }
                return retVal;
            }

            /// <summary>
            /// Every SchemaName result is a complete match, so each is yielded as it is.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult context = currBs;
                if (compound is TSqlDefaultSchemaName) {
                    TSqlDefaultSchemaName n = (TSqlDefaultSchemaName) compound;
                    foreach (IMatchResult schemaNameExort in this.SchemaNamePropMatcher.MultiMatchCompound(n.SchemaName, context, ctxt)) {
                        context = schemaNameExort;
                        yield return context;
                    }
                }
            }

            /// <summary>
            /// Writes "(TSqlDefaultSchemaName _: ((@`_.SchemaName` :S)))", where S comes from the
            /// SchemaName matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlDefaultSchemaName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SchemaName` :");
                this.SchemaNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TSqlExternalProvider nodes on their single property ForOrFrom, which is matched
        /// as an atom.
        /// </summary>
        public class TSqlExternalProviderMatcher : BaseTypeMatcher {
            private IMatcher ForOrFromPropMatcher;
            public TSqlExternalProviderMatcher(IMatcher ForOrFromPropMatcher) {
                this.ForOrFromPropMatcher = ForOrFromPropMatcher;
            }

            /// <summary>
            /// Returns the ForOrFrom failure unchanged, or MatchResult(true) combined with the
            /// ForOrFrom result. A node of another type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult retVal;
                if (compound is TSqlExternalProvider) {
                    IMatchResult subS;
                    TSqlExternalProvider n = (TSqlExternalProvider) compound;
                    retVal = new MatchResult(true);
                    subS = this.ForOrFromPropMatcher.MatchAtom(n.ForOrFrom);
                    if (!subS.Success) {
                        return subS;
                    }
                    retVal = retVal.Combine(subS);
                } else {
                    retVal = MatchResult.Fail;
                }
                return retVal;
            }

            /// <summary>
            /// Yields each ForOrFrom result from MultiMatchAtom unchanged, since no further
            /// property follows.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult context = currBs;
                if (compound is TSqlExternalProvider) {
                    TSqlExternalProvider n = (TSqlExternalProvider) compound;
                    foreach (IMatchResult forOrFromExort in this.ForOrFromPropMatcher.MultiMatchAtom(n.ForOrFrom, context, ctxt)) {
                        context = forOrFromExort;
                        yield return context;
                    }
                }
            }

            /// <summary>
            /// Writes "(TSqlExternalProvider _: ((@`_.ForOrFrom` :F)))", where F is what the
            /// ForOrFrom matcher appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlExternalProvider _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ForOrFrom` :");
                this.ForOrFromPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
