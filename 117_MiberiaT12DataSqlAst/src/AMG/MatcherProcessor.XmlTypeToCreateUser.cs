/*
 * Checks syntax-tree nodes against nested property matchers and writes the matching pattern text
 * back out. The node types covered are an XML type, profile options, a collation, a constraint, a
 * cost profile, CREATE PROFILE, CREATE ROLE and CREATE USER. Each Match tests the node's runtime
 * type, then runs one sub-matcher per property in a fixed order. It returns the first failing
 * nested result, and otherwise folds each success into an accumulated result with Combine. Each
 * MultiMatchCompound shown does the same lazily, threading every partial result from one property
 * into the next so it enumerates each combination of alternatives. GenerateMatchinePattern renders
 * the node type and each property's sub-pattern, in that same order, with "&" between clauses.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Text;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdXmlTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A node that is not a TdXmlType fails at once. Otherwise Xml, Length and InLineLength
            /// are checked in that order. The first failing nested result is returned unchanged, so
            /// the caller gets that result rather than the generic MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if(compound is TdXmlType)
                {
                    IMatchResult nestedres;
                    // The cast node is held in "_", the same name the generated pattern text binds
                    // the node to.
                    var _ = ((TdXmlType)compound);
                    res = new MatchResult(true);
                    // Xml is compared as an atom, so it goes through MatchAtom rather than
                    // MatchCompound.
                    nestedres = XmlPropMatcher.MatchAtom(_.Xml);
                    if(!nestedres.Success)
                    {
                        return nestedres;
                    }
                    res = res.Combine(nestedres);
                    // An optional property and its OptionMatcher must agree. A value with a
                    // Specified matcher is delegated, and a missing value with an unspecified
                    // matcher succeeds. Any mix fails: a node whose Length holds a value, checked
                    // against a matcher whose Specified is false, lands in the Fail branch
                    // although nothing was compared.
                    if(_.Length.HasValue && LengthPropMatcher.Specified)
                    {
                        nestedres = LengthPropMatcher.Matcher.MatchCompound(_.Length.Value);
                    }
                    else if(!_.Length.HasValue && !LengthPropMatcher.Specified)
                    {
                        nestedres = new MatchResult(true);
                    }
                    else
                    {
                        nestedres = MatchResult.Fail;
                    }
                    if(!nestedres.Success)
                    {
                        return nestedres;
                    }
                    res = res.Combine(nestedres);
                    // InLineLength follows the same presence rule as Length and is only reached
                    // once Xml and Length have both succeeded.
                    if(_.InLineLength.HasValue && InLineLengthPropMatcher.Specified)
                    {
                        nestedres = InLineLengthPropMatcher.Matcher.MatchCompound(_.InLineLength.Value);
                    }
                    else if(!_.InLineLength.HasValue && !InLineLengthPropMatcher.Specified)
                    {
                        nestedres = new MatchResult(true);
                    }
                    else
                    {
                        nestedres = MatchResult.Fail;
                    }
                    if(!nestedres.Success)
                    {
                        return nestedres;
                    }
                    res = res.Combine(nestedres);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            /// <summary>
            /// Enumerates lazily every way the node can match, starting from the bindings in
            /// currBs. Each result from the Xml matcher becomes the starting point b for the Length
            /// step, and each Length result becomes the start for InLineLength. The output is
            /// therefore the cross product of alternatives along each chain. A node of another type
            /// yields an empty sequence rather than a failure result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var b = currBs;
                if(compound is TdXmlType)
                {
                    var _ = ((TdXmlType)compound);
                    foreach (var xMLPropMatchRes in XmlPropMatcher.MultiMatchAtom(_.Xml, b, ctxt))
                    {
                        IEnumerable<IMatchResult> lengthPropMatchRes;
                        // Reassigning b before the next matcher hands it the state gathered so
                        // far; passing currBs instead would lose what the Xml step produced.
                        b = xMLPropMatchRes;
                        if(_.Length.HasValue && LengthPropMatcher.Specified)
                        {
                            lengthPropMatchRes = LengthPropMatcher.Matcher.MultiMatchCompound(_.Length.Value, b, ctxt);
                        }
                        else if(!_.Length.HasValue && !LengthPropMatcher.Specified)
                        {
                            // With both sides absent there is nothing to bind, so the current
                            // state passes through as a one-element sequence and the inner loop
                            // still runs once.
                            lengthPropMatchRes = MatchResult.SingleElementSequence(b);
                        }
                        else
                        {
                            // The presence test reads only the node and the matcher, never b, so a
                            // mismatch here would repeat for every remaining Xml alternative;
                            // leaving the loop ends the enumeration with nothing further yielded.
                            break;
                        }
                        foreach (var lengthPropMatchRes_1 in lengthPropMatchRes)
                        {
                            IEnumerable<IMatchResult> inLineLengthPropMatchRes;
                            b = lengthPropMatchRes_1;
                            if(_.InLineLength.HasValue && InLineLengthPropMatcher.Specified)
                            {
                                inLineLengthPropMatchRes = InLineLengthPropMatcher.Matcher.MultiMatchCompound(_.InLineLength.Value, b, ctxt);
                            }
                            else if(!_.InLineLength.HasValue && !InLineLengthPropMatcher.Specified)
                            {
                                inLineLengthPropMatchRes = MatchResult.SingleElementSequence(b);
                            }
                            else
                            {
                                // Same mismatch rule for InLineLength; yield break stops the whole
                                // iterator, including any pending Length and Xml alternatives.
                                yield break;
                            }
                            foreach (var inLineLengthPropMatchRes_1 in inLineLengthPropMatchRes)
                            {
                                b = inLineLengthPropMatchRes_1;
                                // Only states that passed all three properties are yielded, each
                                // carrying what every step accumulated.
                                yield return b;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns X, L and I, the output is "(TdXmlType _: ((@`_.Xml`
            /// :X)&amp;(@`_.Length` :L)&amp;(@`_.InLineLength` :I)))". The two closing parentheses
            /// at the end pair with the "(" and ": (" written at the start.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdXmlType _");
                builder.Append(": (");
                builder.Append("(");
                // Each clause opens with the quoted property path followed by the sub-pattern that
                // property's matcher writes.
                builder.Append("@`_.Xml` :");
                XmlPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" goes only between adjacent clauses, never after the last one.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Length` :");
                LengthPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InLineLength` :");
                InLineLengthPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdAsProfileOptions node by running a sequence matcher over its CreateOptions
        /// list.
        /// </summary>
        public class TdAsProfileOptionsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to the whole CreateOptions list, always from start position 0.
            /// </summary>
            private ISeqMatcher<TdOption> CreateOptionsPropMatcher;

            public TdAsProfileOptionsMatcher(ISeqMatcher<TdOption> CreateOptionsPropMatcher)
            {
                this.CreateOptionsPropMatcher = CreateOptionsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if(compound is TdAsProfileOptions)
                {
                    IMatchResult nestedres;
                    var _ = ((TdAsProfileOptions)compound);
                    res = new MatchResult(true);
                    // A failing sequence result is returned as the overall result; a success is
                    // combined into the initial true result.
                    nestedres = CreateOptionsPropMatcher.Match(0, _.CreateOptions);
                    if(!nestedres.Success)
                    {
                        return nestedres;
                    }
                    res = res.Combine(nestedres);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            /// <summary>
            /// Yields one result per way the sequence matcher can match CreateOptions from position
            /// 0, each built on currBs; a node of a different type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var b = currBs;
                if(compound is TdAsProfileOptions)
                {
                    var _ = ((TdAsProfileOptions)compound);
                    foreach (var createOptionsPropMatch in CreateOptionsPropMatcher.MultiMatch(0, _.CreateOptions, b, ctxt))
                    {
                        b = createOptionsPropMatch;
                        yield return b;
                    }
                }
            }

            /// <summary>
            /// Produces "(TdAsProfileOptions _: ((@`_.CreateOptions` :S)))", where S is the
            /// sequence matcher's own pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdAsProfileOptions _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CreateOptions` :");
                CreateOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdCollation node through a single atom-level check of its CollationSequence.
        /// </summary>
        public class TdCollationMatcher : BaseTypeMatcher
        {
            private IMatcher CollationSequencePropMatcher;

            public TdCollationMatcher(IMatcher CollationSequencePropMatcher)
            {
                this.CollationSequencePropMatcher = CollationSequencePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if(compound is TdCollation)
                {
                    IMatchResult nestedres;
                    var _ = ((TdCollation)compound);
                    res = new MatchResult(true);
                    // CollationSequence is treated as an atom, so MatchAtom is used rather than
                    // MatchCompound.
                    nestedres = CollationSequencePropMatcher.MatchAtom(_.CollationSequence);
                    if(!nestedres.Success)
                    {
                        return nestedres;
                    }
                    res = res.Combine(nestedres);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            /// <summary>
            /// Each alternative from MultiMatchAtom is yielded as it comes, extending currBs; with
            /// one property there is nothing further to chain.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var b = currBs;
                if(compound is TdCollation)
                {
                    var _ = ((TdCollation)compound);
                    foreach (var collationSequencePropMatch in CollationSequencePropMatcher.MultiMatchAtom(_.CollationSequence, b, ctxt))
                    {
                        b = collationSequencePropMatch;
                        yield return b;
                    }
                }
            }

            /// <summary>
            /// The pattern has a single clause, so no "&amp;" separator is written.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCollation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CollationSequence` :");
                CollationSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdConstraint by applying a sequence matcher to ConstraintExpression, a
        /// sequence of SqlExpr items.
        /// </summary>
        public class TdConstraintMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<SqlExpr> ConstraintExpressionPropMatcher;

            public TdConstraintMatcher(ISeqMatcher<SqlExpr> ConstraintExpressionPropMatcher)
            {
                this.ConstraintExpressionPropMatcher = ConstraintExpressionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if(compound is TdConstraint)
                {
                    IMatchResult nestedres;
                    var _ = ((TdConstraint)compound);
                    res = new MatchResult(true);
                    // Sequence matching starts at index 0 of ConstraintExpression; a failure is
                    // returned as the overall result.
                    nestedres = ConstraintExpressionPropMatcher.Match(0, _.ConstraintExpression);
                    if(!nestedres.Success)
                    {
                        return nestedres;
                    }
                    res = res.Combine(nestedres);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var b = currBs;
                if(compound is TdConstraint)
                {
                    var _ = ((TdConstraint)compound);
                    // Every alternative of the expression sequence is yielded lazily, in the order
                    // the sequence matcher produces them.
                    foreach (var constraintExpressionPropMatch in ConstraintExpressionPropMatcher.MultiMatch(0, _.ConstraintExpression, b, ctxt))
                    {
                        b = constraintExpressionPropMatch;
                        yield return b;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdConstraint _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ConstraintExpression` :");
                ConstraintExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdCostProfile by delegating its Expression property to a compound matcher.
        /// </summary>
        public class TdCostProfileMatcher : BaseTypeMatcher
        {
            private IMatcher ExpressionPropMatcher;

            public TdCostProfileMatcher(IMatcher ExpressionPropMatcher)
            {
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if(compound is TdCostProfile)
                {
                    IMatchResult nestedres;
                    var _ = ((TdCostProfile)compound);
                    res = new MatchResult(true);
                    // Expression is matched structurally with MatchCompound.
                    nestedres = ExpressionPropMatcher.MatchCompound(_.Expression);
                    if(!nestedres.Success)
                    {
                        return nestedres;
                    }
                    res = res.Combine(nestedres);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            /// <summary>
            /// A TdCostProfile yields exactly the alternatives of its Expression matcher starting
            /// from currBs; other node types yield none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var b = currBs;
                if(compound is TdCostProfile)
                {
                    var _ = ((TdCostProfile)compound);
                    foreach (var expressionPropMatchRes in ExpressionPropMatcher.MultiMatchCompound(_.Expression, b, ctxt))
                    {
                        b = expressionPropMatchRes;
                        yield return b;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCostProfile _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdCreateProfile node: a required Name followed by an optional CreateProfileAs
        /// clause.
        /// </summary>
        public class TdCreateProfileMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            /// <summary>
            /// Carries a Specified flag and an inner Matcher; the inner matcher is used only when
            /// this flag is set and the property has a value.
            /// </summary>
            private OptionMatcher CreateProfileAsPropMatcher;

            public TdCreateProfileMatcher(IMatcher NamePropMatcher, OptionMatcher CreateProfileAsPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.CreateProfileAsPropMatcher = CreateProfileAsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if(compound is TdCreateProfile)
                {
                    IMatchResult nestedres;
                    var _ = ((TdCreateProfile)compound);
                    res = new MatchResult(true);
                    nestedres = NamePropMatcher.MatchCompound(_.Name);
                    if(!nestedres.Success)
                    {
                        return nestedres;
                    }
                    res = res.Combine(nestedres);
                    // Name is checked first, so a wrong name fails before the optional clause is
                    // considered; here the CreateProfileAs value and the matcher's Specified flag
                    // must agree.
                    if(_.CreateProfileAs.HasValue && CreateProfileAsPropMatcher.Specified)
                    {
                        nestedres = CreateProfileAsPropMatcher.Matcher.MatchCompound(_.CreateProfileAs.Value);
                    }
                    else if(!_.CreateProfileAs.HasValue && !CreateProfileAsPropMatcher.Specified)
                    {
                        nestedres = new MatchResult(true);
                    }
                    else
                    {
                        // Covers both mismatches: a value the matcher does not expect, or an
                        // expected value the node lacks; either rejects the node.
                        nestedres = MatchResult.Fail;
                    }
                    if(!nestedres.Success)
                    {
                        return nestedres;
                    }
                    res = res.Combine(nestedres);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            /// <summary>
            /// Each Name alternative seeds the CreateProfileAs step, so one result is yielded per
            /// combined alternative.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var b = currBs;
                if(compound is TdCreateProfile)
                {
                    var _ = ((TdCreateProfile)compound);
                    foreach (var namePropMatchRes in NamePropMatcher.MultiMatchCompound(_.Name, b, ctxt))
                    {
                        IEnumerable<IMatchResult> createProfileAsPropMatchRes;
                        b = namePropMatchRes;
                        if(_.CreateProfileAs.HasValue && CreateProfileAsPropMatcher.Specified)
                        {
                            createProfileAsPropMatchRes = CreateProfileAsPropMatcher.Matcher.MultiMatchCompound(_.CreateProfileAs.Value, b, ctxt);
                        }
                        else if(!_.CreateProfileAs.HasValue && !CreateProfileAsPropMatcher.Specified)
                        {
                            createProfileAsPropMatchRes = MatchResult.SingleElementSequence(b);
                        }
                        else
                        {
                            // The presence mismatch does not depend on the Name alternative in b,
                            // so leaving the loop yields nothing from any later Name alternative.
                            break;
                        }
                        foreach (var createProfileAsPropMatchRes_1 in createProfileAsPropMatchRes)
                        {
                            b = createProfileAsPropMatchRes_1;
                            yield return b;
                        }
                    }
                }
            }

            /// <summary>
            /// Two clauses separated by "&amp;": "(TdCreateProfile _: ((@`_.Name`
            /// :N)&amp;(@`_.CreateProfileAs` :C)))", with C written by the OptionMatcher itself.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCreateProfile _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CreateProfileAs` :");
                CreateProfileAsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdCreateRole node by its RoleName and then its Options sequence.
        /// </summary>
        public class TdCreateRoleMatcher : BaseTypeMatcher
        {
            private IMatcher RoleNamePropMatcher;
            /// <summary>
            /// Sequence matcher applied to the Options list from its first element.
            /// </summary>
            private ISeqMatcher<ISqlCreateRoleOption> OptionsPropMatcher;

            public TdCreateRoleMatcher(IMatcher RoleNamePropMatcher, ISeqMatcher<ISqlCreateRoleOption> OptionsPropMatcher)
            {
                this.RoleNamePropMatcher = RoleNamePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if(compound is TdCreateRole)
                {
                    IMatchResult nestedres;
                    var _ = ((TdCreateRole)compound);
                    res = new MatchResult(true);
                    nestedres = RoleNamePropMatcher.MatchCompound(_.RoleName);
                    if(!nestedres.Success)
                    {
                        return nestedres;
                    }
                    res = res.Combine(nestedres);
                    // Options is matched only after RoleName succeeded; a failure here is returned
                    // directly and the RoleName result is dropped.
                    nestedres = OptionsPropMatcher.Match(0, _.Options);
                    if(!nestedres.Success)
                    {
                        return nestedres;
                    }
                    res = res.Combine(nestedres);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            /// <summary>
            /// Each RoleName alternative is threaded into the Options sequence match and every
            /// successful pairing is yielded. Options has no presence check, so no alternative is
            /// cut short here.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var b = currBs;
                if(compound is TdCreateRole)
                {
                    var _ = ((TdCreateRole)compound);
                    foreach (var roleNamePropMatchRes in RoleNamePropMatcher.MultiMatchCompound(_.RoleName, b, ctxt))
                    {
                        b = roleNamePropMatchRes;
                        foreach (var optionsPropMatchRes in OptionsPropMatcher.MultiMatch(0, _.Options, b, ctxt))
                        {
                            b = optionsPropMatchRes;
                            yield return b;
                        }
                    }
                }
            }

            /// <summary>
            /// Produces "(TdCreateRole _: ((@`_.RoleName` :R)&amp;(@`_.Options` :O)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCreateRole _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RoleName` :");
                RoleNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TdCreateUserMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Holds one sub-matcher per TdCreateUser property. Those typed OptionMatcher belong to
            /// the nullable properties and follow the same presence rule used elsewhere here.
            /// </summary>
            private IMatcher UserNamePropMatcher;
            private OptionMatcher FromDatabasePropMatcher;
            private IMatcher PermanentPropMatcher;
            private OptionMatcher CommaPropMatcher;
            private IMatcher PasswordPropMatcher;
            private OptionMatcher Comma1PropMatcher;
            private OptionMatcher FirstOptionsPropMatcher;
            private OptionMatcher Comma2PropMatcher;
            private OptionMatcher LastOptionsPropMatcher;

            /// <summary>
            /// Parameters come in the order Match checks the properties: UserName, FromDatabase,
            /// Permanent, Comma, Password, Comma1, FirstOptions, Comma2, LastOptions.
            /// </summary>
            public TdCreateUserMatcher(IMatcher UserNamePropMatcher, OptionMatcher FromDatabasePropMatcher, IMatcher PermanentPropMatcher, OptionMatcher CommaPropMatcher, IMatcher PasswordPropMatcher, OptionMatcher Comma1PropMatcher, OptionMatcher FirstOptionsPropMatcher, OptionMatcher Comma2PropMatcher, OptionMatcher LastOptionsPropMatcher)
            {
                this.UserNamePropMatcher = UserNamePropMatcher;
                this.FromDatabasePropMatcher = FromDatabasePropMatcher;
                this.PermanentPropMatcher = PermanentPropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
                this.PasswordPropMatcher = PasswordPropMatcher;
                this.Comma1PropMatcher = Comma1PropMatcher;
                this.FirstOptionsPropMatcher = FirstOptionsPropMatcher;
                this.Comma2PropMatcher = Comma2PropMatcher;
                this.LastOptionsPropMatcher = LastOptionsPropMatcher;
            }

            /// <summary>
            /// Checks the nine properties in that fixed order and stops at the first failure.
            /// UserName, Permanent and Password are always matched, while the other six must agree
            /// in presence with their OptionMatcher. For example, a node with no Comma value,
            /// checked against a CommaPropMatcher whose Specified is true, fails at the Comma step
            /// after UserName, FromDatabase and Permanent have already succeeded.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if(compound is TdCreateUser)
                {
                    IMatchResult nestedres;
                    var _ = ((TdCreateUser)compound);
                    res = new MatchResult(true);
                    nestedres = UserNamePropMatcher.MatchCompound(_.UserName);
                    if(!nestedres.Success)
                    {
                        return nestedres;
                    }
                    res = res.Combine(nestedres);
                    // FromDatabase is the first optional property; a wrong UserName has already
                    // returned before it is looked at.
                    if(_.FromDatabase.HasValue && FromDatabasePropMatcher.Specified)
                    {
                        nestedres = FromDatabasePropMatcher.Matcher.MatchCompound(_.FromDatabase.Value);
                    }
                    else if(!_.FromDatabase.HasValue && !FromDatabasePropMatcher.Specified)
                    {
                        nestedres = new MatchResult(true);
                    }
                    else
                    {
                        nestedres = MatchResult.Fail;
                    }
                    if(!nestedres.Success)
                    {
                        return nestedres;
                    }
                    res = res.Combine(nestedres);
                    // Permanent has no presence check and is matched as a compound on every
                    // TdCreateUser that reaches this point.
                    nestedres = PermanentPropMatcher.MatchCompound(_.Permanent);
                    if(!nestedres.Success)
                    {
                        return nestedres;
                    }
                    res = res.Combine(nestedres);
                    // The comma properties are atoms, so their inner matcher is called through
                    // MatchAtom, unlike FromDatabase and the option properties.
                    if(_.Comma.HasValue && CommaPropMatcher.Specified)
                    {
                        nestedres = CommaPropMatcher.Matcher.MatchAtom(_.Comma.Value);
                    }
                    else if(!_.Comma.HasValue && !CommaPropMatcher.Specified)
                    {
                        nestedres = new MatchResult(true);
                    }
                    else
                    {
                        nestedres = MatchResult.Fail;
                    }
                    if(!nestedres.Success)
                    {
                        return nestedres;
                    }
                    res = res.Combine(nestedres);
                    // Password is matched as a compound, just like UserName.
                    nestedres = PasswordPropMatcher.MatchCompound(_.Password);
                    if(!nestedres.Success)
                    {
                        return nestedres;
                    }
                    res = res.Combine(nestedres);
                    if(_.Comma1.HasValue && Comma1PropMatcher.Specified)
                    {
                        nestedres = Comma1PropMatcher.Matcher.MatchAtom(_.Comma1.Value);
                    }
                    else if(!_.Comma1.HasValue && !Comma1PropMatcher.Specified)
                    {
                        nestedres = new MatchResult(true);
                    }
                    else
                    {
                        nestedres = MatchResult.Fail;
                    }
                    if(!nestedres.Success)
                    {
                        return nestedres;
                    }
                    res = res.Combine(nestedres);
                    // FirstOptions and LastOptions are matched as compounds, each preceded in the
                    // check order by its own comma property.
                    if(_.FirstOptions.HasValue && FirstOptionsPropMatcher.Specified)
                    {
                        nestedres = FirstOptionsPropMatcher.Matcher.MatchCompound(_.FirstOptions.Value);
                    }
                    else if(!_.FirstOptions.HasValue && !FirstOptionsPropMatcher.Specified)
                    {
                        nestedres = new MatchResult(true);
                    }
                    else
                    {
                        nestedres = MatchResult.Fail;
                    }
                    if(!nestedres.Success)
                    {
                        return nestedres;
                    }
                    res = res.Combine(nestedres);
                    if(_.Comma2.HasValue && Comma2PropMatcher.Specified)
                    {
                        nestedres = Comma2PropMatcher.Matcher.MatchAtom(_.Comma2.Value);
                    }
                    else if(!_.Comma2.HasValue && !Comma2PropMatcher.Specified)
                    {
                        nestedres = new MatchResult(true);
                    }
                    else
                    {
                        nestedres = MatchResult.Fail;
                    }
                    if(!nestedres.Success)
                    {
                        return nestedres;
                    }
                    res = res.Combine(nestedres);
                    if(_.LastOptions.HasValue && LastOptionsPropMatcher.Specified)
                    {
                        nestedres = LastOptionsPropMatcher.Matcher.MatchCompound(_.LastOptions.Value);
                    }
                    else if(!_.LastOptions.HasValue && !LastOptionsPropMatcher.Specified)
                    {
                        nestedres = new MatchResult(true);
                    }
                    else
                    {
                        nestedres = MatchResult.Fail;
                    }
                    if(!nestedres.Success)
                    {
                        return nestedres;
                    }
                    // Reached only when all nine checks succeeded; res then holds the combination
                    // of every nested result.
                    res = res.Combine(nestedres);
                }
                else
                {
                    // A node of any other type fails without running any sub-matcher.
                    res = MatchResult.Fail;
                }
                return res;
            }
        }
    }
}
