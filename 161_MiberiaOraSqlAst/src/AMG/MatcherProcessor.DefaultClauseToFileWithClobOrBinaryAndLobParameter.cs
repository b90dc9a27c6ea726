/*
 * Matchers for Oracle SQL AST nodes. Each one checks that a compound has the expected node type,
 * then tests that node's properties in a fixed order against sub-matchers supplied for them. An
 * optional property is paired with an OptionMatcher, and the node value and the matcher must be
 * both present or both absent; an alternative-typed property is paired with a ChoiceMatcher whose
 * Kind must equal the node's Kind. Match returns one combined result and stops at the first
 * property that fails. MultiMatchCompound passes the current result through nested loops and
 * lazily yields every combination of alternatives. GenerateMatchinePattern writes a text pattern
 * that lists the same properties in the same order, joined by &.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;


namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraDefaultClauseMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Matches a compound without an incoming result or context: first the type test, then
            /// OnNull, then DefaultOption. The first property that fails is returned as is, so the
            /// caller sees that sub-matcher's own failure rather than a new one. Each success is
            /// folded into the running result with Combine.
            /// </summary>
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // Any other node type, and a null compound (for which the is test is false), goes
                // to the final branch and gets MatchResult.Fail.
                if (compound is global::Miberia.Ora.Sql.Ast.OraDefaultClause)
                {
                    global::Miberia.Ora.Sql.Ast.OraDefaultClause node = (global::Miberia.Ora.Sql.Ast.OraDefaultClause) compound;
                    // Starting from a plain success lets Combine treat every property the same
                    // way, including the first one.
                    result = new MatchResult(true);
                    IMatchResult bRes;
                    // Presence rule for every optional property. If the node holds a value and the
                    // matcher was specified, the sub-matcher decides. If neither has one, the
                    // property counts as matched. Any mix fails, for example an OnNull on the node
                    // while the pattern left OnNull unspecified.
                    if (node.OnNull.HasValue && OnNullPropMatcher.Specified)
                        bRes = OnNullPropMatcher.Matcher.MatchCompound(node.OnNull.Value);
                    else if (!node.OnNull.HasValue && !OnNullPropMatcher.Specified)
                        bRes = new MatchResult(true);
                    else
                        bRes = MatchResult.Fail;
                    if(!bRes.Success)
                        return bRes;
                    // Combine runs only after the success check, so the accumulated result never
                    // contains a failed part.
                    result = result.Combine(bRes);
                    // DefaultOption is tested only after OnNull has passed, so this order decides
                    // which failure is reported when both would fail.
                    if (node.DefaultOption.HasValue && DefaultOptionPropMatcher.Specified)
                        bRes = DefaultOptionPropMatcher.Matcher.MatchCompound(node.DefaultOption.Value);
                    else if (!node.DefaultOption.HasValue && !DefaultOptionPropMatcher.Specified)
                        bRes = new MatchResult(true);
                    else
                        bRes = MatchResult.Fail;
                    if(!bRes.Success)
                        return bRes;
                    result = result.Combine(bRes);
                } else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Lazily enumerates every way the node can match, starting from currBs so that results
            /// from earlier matching by the caller are passed into each sub-matcher. A wrong node
            /// type ends the sequence without yielding anything, whereas Match returns Fail in that
            /// case.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, 
                                                                    IMatchResult currBs, IMatchContext ctxt)
            {
                // resMatchResult is the running result, and each loop level overwrites it as it
                // moves to its next alternative.
                global::Zenletia.Common.Tools.Matching.IMatchResult resMatchResult = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraDefaultClause)
                {
                    global::Miberia.Ora.Sql.Ast.OraDefaultClause node = (global::Miberia.Ora.Sql.Ast.OraDefaultClause) compound;
                    IEnumerable<IMatchResult> onull;
                    // When node and pattern disagree on presence, yield break runs before anything
                    // has been yielded, so the whole sequence is empty.
                    if (node.OnNull.HasValue && OnNullPropMatcher.Specified)
                        // Multimatching because in some cases the matching is optional
                        onull = OnNullPropMatcher.Matcher.MultiMatchCompound(node.OnNull.Value, resMatchResult, ctxt);
                    else if (!node.OnNull.HasValue && !OnNullPropMatcher.Specified)
                        onull = MatchResult.SingleElementSequence(resMatchResult);
                    else
                        yield break;
                    // Each OnNull alternative becomes the starting result for DefaultOption. With
                    // 2 OnNull results and 3 DefaultOption results for each of them, 6 results are
                    // yielded in nested order.
                    foreach (IMatchResult onullRes in onull)
                    {
                        // Reassigning here resets the running result to this alternative,
                        // discarding the value the inner loop left from the previous one; without
                        // it, that value would become the start of the next branch.
                        resMatchResult = onullRes;
                        IEnumerable<IMatchResult> defOpt;
                        // This presence check depends only on the node and the matcher, not on the
                        // current result. If it fails, it fails on the first outer pass, again
                        // before anything has been yielded.
                        if (node.DefaultOption.HasValue && DefaultOptionPropMatcher.Specified)
                            // Multimatching because in some cases the matching is optional
                            defOpt = DefaultOptionPropMatcher.Matcher.MultiMatchCompound(node.DefaultOption.Value, resMatchResult, ctxt);
                        else if (!node.DefaultOption.HasValue && !DefaultOptionPropMatcher.Specified)
                            defOpt = MatchResult.SingleElementSequence(resMatchResult);
                        else
                            yield break;
                        foreach (IMatchResult defOptRes in defOpt)
                        {
                            resMatchResult = defOptRes;
                            // Only this innermost loop yields, so a result reaches the caller only
                            // after both properties have been matched, starting from the result of
                            // the level above.
                            yield return resMatchResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Appends (OraDefaultClause _: ((@`_.OnNull` :X)&amp;(@`_.DefaultOption` :Y))), where
            /// the property matchers write X and Y themselves. The properties appear in the order
            /// Match tests them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraDefaultClause _"); builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OnNull` :"); OnNullPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&"); builder.Append("(");
                builder.Append("@`_.DefaultOption` :"); DefaultOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closers balance the ": (" and the leading "(" opened at the start.
                builder.Append(")");
                builder.Append(")");

            }
        } // class OraDefaultClauseMatcher
        /// <summary>
        /// Matches an OraEnableDisableClause by six properties in a fixed order: a keyword that is
        /// matched with no presence check, then ValidateNoValidate, Constraint as a two-way choice,
        /// UsingIndex, ExceptionsClause and Cascade.
        /// </summary>
        public class OraEnableDisableClauseMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// A plain IMatcher rather than an OptionMatcher, because the keyword is matched on
            /// every node without a presence check.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher EnableDisableKeywordPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ValidateNoValidatePropMatcher;
            /// <summary>
            /// The Kind of this choice matcher names which of the node's two Constraint
            /// alternatives the pattern expects.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.ChoiceMatcher ConstraintPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher UsingIndexPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ExceptionsClausePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher CascadePropMatcher;

            /// <summary>
            /// Stores one sub-matcher per property. The fields are assigned only here and are read
            /// by Match, MultiMatchCompound and GenerateMatchinePattern.
            /// </summary>
            public OraEnableDisableClauseMatcher(global::Zenletia.Common.Tools.Matching.IMatcher EnableDisableKeywordPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ValidateNoValidatePropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher ConstraintPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher UsingIndexPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ExceptionsClausePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher CascadePropMatcher)
            {
                this.EnableDisableKeywordPropMatcher = EnableDisableKeywordPropMatcher;
                this.ValidateNoValidatePropMatcher = ValidateNoValidatePropMatcher;
                this.ConstraintPropMatcher = ConstraintPropMatcher;
                this.UsingIndexPropMatcher = UsingIndexPropMatcher;
                this.ExceptionsClausePropMatcher = ExceptionsClausePropMatcher;
                this.CascadePropMatcher = CascadePropMatcher;
            }
            
            /// <summary>
            /// Tests the six properties in order and returns the first failing sub-result. A
            /// success is the Combine of all six results.
            /// </summary>
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is global::Miberia.Ora.Sql.Ast.OraEnableDisableClause)
                {
                    global::Miberia.Ora.Sql.Ast.OraEnableDisableClause node = (global::Miberia.Ora.Sql.Ast.OraEnableDisableClause) compound;
                    result = new MatchResult(true);
                    IMatchResult bRes;
                    // The keyword has no presence check, so MatchAtom is called for every node of
                    // this type, after casting the keyword to Atom.
                    bRes = EnableDisableKeywordPropMatcher.MatchAtom((Atom)node.EnableDisableKeyword);
                    if(!bRes.Success)
                        return bRes;
                    result = result.Combine(bRes);
                    if (node.ValidateNoValidate.HasValue && ValidateNoValidatePropMatcher.Specified)
                        bRes = ValidateNoValidatePropMatcher.Matcher.MatchAtom((Atom)node.ValidateNoValidate.Value);
                    else if (!node.ValidateNoValidate.HasValue && !ValidateNoValidatePropMatcher.Specified)
                        bRes = new MatchResult(true);
                    else
                        bRes = MatchResult.Fail;
                    if(!bRes.Success)
                        return bRes;
                    result = result.Combine(bRes);
                    // Choice rule: the node's Kind must equal the matcher's Kind. For example, a
                    // node of Kind 2 against a matcher of Kind 1 fails here without calling any
                    // sub-matcher. A Kind other than 1 or 2 fails even when both sides agree.
                    if (node.Constraint.Kind == ConstraintPropMatcher.Kind)
                    {
                        // Both Constraint alternatives go to MatchCompound; only the value
                        // selected by Kind is read.
                        if (node.Constraint.Kind == 1)
                            bRes = ConstraintPropMatcher.Matcher.MatchCompound(node.Constraint.Value1);
                        else if (node.Constraint.Kind == 2)
                            bRes = ConstraintPropMatcher.Matcher.MatchCompound(node.Constraint.Value2);
                        else
                            bRes = MatchResult.Fail;
                    }
                    else
                        bRes = MatchResult.Fail;
                    if(!bRes.Success)
                        return bRes;
                    result = result.Combine(bRes);
                    // UsingIndex and ExceptionsClause are compounds, but their presence check is
                    // the same as for the atom-valued properties.
                    if (node.UsingIndex.HasValue && UsingIndexPropMatcher.Specified)
                        bRes = UsingIndexPropMatcher.Matcher.MatchCompound(node.UsingIndex.Value);
                    else if (!node.UsingIndex.HasValue && !UsingIndexPropMatcher.Specified)
                        bRes = new MatchResult(true);
                    else
                        bRes = MatchResult.Fail;
                    if(!bRes.Success)
                        return bRes;
                    result = result.Combine(bRes);
                    if (node.ExceptionsClause.HasValue && ExceptionsClausePropMatcher.Specified)
                        bRes = ExceptionsClausePropMatcher.Matcher.MatchCompound(node.ExceptionsClause.Value);
                    else if (!node.ExceptionsClause.HasValue && !ExceptionsClausePropMatcher.Specified)
                        bRes = new MatchResult(true);
                    else
                        bRes = MatchResult.Fail;
                    if(!bRes.Success)
                        return bRes;
                    result = result.Combine(bRes);
                    if (node.Cascade.HasValue && CascadePropMatcher.Specified)
                        bRes = CascadePropMatcher.Matcher.MatchAtom(node.Cascade.Value);
                    else if (!node.Cascade.HasValue && !CascadePropMatcher.Specified)
                        bRes = new MatchResult(true);
                    else
                        bRes = MatchResult.Fail;
                    if(!bRes.Success)
                        return bRes;
                    result = result.Combine(bRes);
                } else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Works like Match but yields every combination, nested six levels deep. Each
            /// property's alternatives start from the current result of the level above, and only
            /// the innermost loop yields.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, 
                                                                    IMatchResult currBs, IMatchContext ctxt)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult resMatchResult = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraEnableDisableClause)
                {
                    global::Miberia.Ora.Sql.Ast.OraEnableDisableClause node = (global::Miberia.Ora.Sql.Ast.OraEnableDisableClause) compound;
                    // Because the keyword has no presence check, this outermost loop runs for
                    // every OraEnableDisableClause, using the results from MultiMatchAtom.
                    foreach(IMatchResult enableDisableKeywordRes in EnableDisableKeywordPropMatcher.MultiMatchAtom(node.EnableDisableKeyword, resMatchResult, ctxt))
                    {
                        // Atom matchers currently never match multiple results
                        resMatchResult = enableDisableKeywordRes;
                        IEnumerable<IMatchResult> validateNoValidateResIt;
                        if (node.ValidateNoValidate.HasValue && ValidateNoValidatePropMatcher.Specified)
                            // Atom matchers currently never match multiple results
                            validateNoValidateResIt = ValidateNoValidatePropMatcher.Matcher.MultiMatchAtom(node.ValidateNoValidate.Value, resMatchResult, ctxt);
                        else if (!node.ValidateNoValidate.HasValue && !ValidateNoValidatePropMatcher.Specified)
                            validateNoValidateResIt = MatchResult.SingleElementSequence(resMatchResult);
                        else
                            yield break;
                        foreach (IMatchResult validateNoValidateRes in validateNoValidateResIt)
                        {
                            // Atom matchers currently never match multiple results
                            resMatchResult = validateNoValidateRes;
                            IEnumerable<IMatchResult> constraintResIt;
                            // A Kind mismatch, or a Kind other than 1 or 2, ends the whole
                            // sequence. Like the option checks, this depends only on the node and
                            // the matcher, so it happens before the first yield.
                            if (node.Constraint.Kind == ConstraintPropMatcher.Kind)
                            {
                                if (node.Constraint.Kind == 1)
                                    constraintResIt = ConstraintPropMatcher.Matcher.MultiMatchCompound(node.Constraint.Value1, resMatchResult, ctxt);
                                else if (node.Constraint.Kind == 2)
                                    constraintResIt = ConstraintPropMatcher.Matcher.MultiMatchCompound(node.Constraint.Value2, resMatchResult, ctxt);
                                else
                                    yield break;
                            }
                            else
                                yield break;
                            foreach (IMatchResult constraintRes in constraintResIt)
                            {
                                // Resetting to the current constraint alternative keeps results
                                // left by an earlier UsingIndex branch, or a deeper one, out of
                                // this branch.
                                resMatchResult = constraintRes;
                                IEnumerable<IMatchResult> usingIndexResIt;
                                if (node.UsingIndex.HasValue && UsingIndexPropMatcher.Specified)
                                    // Multimatching because in some cases the matching is optional
                                    usingIndexResIt = UsingIndexPropMatcher.Matcher.MultiMatchCompound(node.UsingIndex.Value, resMatchResult, ctxt);
                                else if (!node.UsingIndex.HasValue && !UsingIndexPropMatcher.Specified)
                                    usingIndexResIt = MatchResult.SingleElementSequence(resMatchResult);
                                else
                                    yield break;
                                foreach (IMatchResult usingIndexRes in usingIndexResIt)
                                {
                                    // Each level reassigns the running result first, before it
                                    // starts its own sub-matcher.
                                    resMatchResult = usingIndexRes;
                                    IEnumerable<IMatchResult> exceptionsClauseResIt;
                                    if (node.ExceptionsClause.HasValue && ExceptionsClausePropMatcher.Specified)
                                        // Multimatching because in some cases the matching is optional
                                        exceptionsClauseResIt = ExceptionsClausePropMatcher.Matcher.MultiMatchCompound(node.ExceptionsClause.Value, resMatchResult, ctxt);
                                    else if (!node.ExceptionsClause.HasValue && !ExceptionsClausePropMatcher.Specified)
                                        exceptionsClauseResIt = MatchResult.SingleElementSequence(resMatchResult);
                                    else
                                        yield break;
                                    foreach (IMatchResult exceptionsClauseRes in exceptionsClauseResIt)
                                    {
                                        resMatchResult = exceptionsClauseRes;
                                        IEnumerable<IMatchResult> cascadeResIt;
                                        if (node.Cascade.HasValue && CascadePropMatcher.Specified)
                                            // Atom matchers currently never match multiple results
                                            cascadeResIt = CascadePropMatcher.Matcher.MultiMatchAtom(node.Cascade.Value, resMatchResult, ctxt);
                                        else if (!node.Cascade.HasValue && !CascadePropMatcher.Specified)
                                            cascadeResIt = MatchResult.SingleElementSequence(resMatchResult);
                                        else
                                            yield break;
                                        foreach (IMatchResult cascadeRes in cascadeResIt)
                                        {
                                            resMatchResult = cascadeRes;
                                            // The number of results is the product of the
                                            // alternatives at each level. When every level gives
                                            // one result, exactly one is yielded, and an
                                            // absent-on-both-sides property always gives one.
                                            yield return resMatchResult;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the six properties as parenthesized "@`_.Name` :" entries joined by &amp;, in
            /// the order Match tests them, inside (OraEnableDisableClause _: ( ... )).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraEnableDisableClause _"); builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.EnableDisableKeyword` :"); EnableDisableKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&"); builder.Append("(");
                builder.Append("@`_.ValidateNoValidate` :"); ValidateNoValidatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&"); builder.Append("(");
                // The ChoiceMatcher writes its own sub-pattern, as the option matchers do for
                // theirs.
                builder.Append("@`_.Constraint` :"); ConstraintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&"); builder.Append("(");
                builder.Append("@`_.UsingIndex` :"); UsingIndexPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&"); builder.Append("(");
                builder.Append("@`_.ExceptionsClause` :"); ExceptionsClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&"); builder.Append("(");
                builder.Append("@`_.Cascade` :"); CascadePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");

            }
        } // class OraEnableDisableClauseMatcher
        /// <summary>
        /// Matches an OraEncryptionSpec whose five properties are all optional. A node with none of
        /// them matches a pattern that specifies none of them, and no sub-matcher is called.
        /// </summary>
        public class OraEncryptionSpecMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// One OptionMatcher per property. Using, EncryptAlgorithm and IntegrityAlgorithm are
            /// matched as atoms, while IdentifiedByPassword and SaltOrNoSalt are matched as
            /// compounds.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.OptionMatcher UsingPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher EncryptAlgorithmPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher IdentifiedByPasswordPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher IntegrityAlgorithmPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher SaltOrNoSaltPropMatcher;
            
            /// <summary>
            /// Takes the five option matchers in property order and stores each in its field.
            /// </summary>
            public OraEncryptionSpecMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher UsingPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher EncryptAlgorithmPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher IdentifiedByPasswordPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher IntegrityAlgorithmPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SaltOrNoSaltPropMatcher)
            {
                this.UsingPropMatcher = UsingPropMatcher;
                this.EncryptAlgorithmPropMatcher = EncryptAlgorithmPropMatcher;
                this.IdentifiedByPasswordPropMatcher = IdentifiedByPasswordPropMatcher;
                this.IntegrityAlgorithmPropMatcher = IntegrityAlgorithmPropMatcher;
                this.SaltOrNoSaltPropMatcher = SaltOrNoSaltPropMatcher;
            }

            /// <summary>
            /// Applies the presence rule to the five properties in order and returns the first
            /// failing result. For a pattern that specifies only Using, a node with Using and
            /// EncryptAlgorithm fails at EncryptAlgorithm, after Using has matched.
            /// </summary>
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is global::Miberia.Ora.Sql.Ast.OraEncryptionSpec)
                {
                    global::Miberia.Ora.Sql.Ast.OraEncryptionSpec node = (global::Miberia.Ora.Sql.Ast.OraEncryptionSpec) compound;
                    result = new MatchResult(true);
                    IMatchResult bRes;
                    if (node.Using.HasValue && UsingPropMatcher.Specified)
                        bRes = UsingPropMatcher.Matcher.MatchAtom(node.Using.Value);
                    else if (!node.Using.HasValue && !UsingPropMatcher.Specified)
                        bRes = new MatchResult(true);
                    else
                        bRes = MatchResult.Fail;
                    if(!bRes.Success)
                        return bRes;
                    result = result.Combine(bRes);
                    if (node.EncryptAlgorithm.HasValue && EncryptAlgorithmPropMatcher.Specified)
                        bRes = EncryptAlgorithmPropMatcher.Matcher.MatchAtom(node.EncryptAlgorithm.Value);
                    else if (!node.EncryptAlgorithm.HasValue && !EncryptAlgorithmPropMatcher.Specified)
                        bRes = new MatchResult(true);
                    else
                        bRes = MatchResult.Fail;
                    if(!bRes.Success)
                        return bRes;
                    result = result.Combine(bRes);
                    // IdentifiedByPassword is a compound, so it goes through MatchCompound, unlike
                    // the atom-valued properties around it.
                    if (node.IdentifiedByPassword.HasValue && IdentifiedByPasswordPropMatcher.Specified)
                        bRes = IdentifiedByPasswordPropMatcher.Matcher.MatchCompound(node.IdentifiedByPassword.Value);
                    else if (!node.IdentifiedByPassword.HasValue && !IdentifiedByPasswordPropMatcher.Specified)
                        bRes = new MatchResult(true);
                    else
                        bRes = MatchResult.Fail;
                    if(!bRes.Success)
                        return bRes;
                    result = result.Combine(bRes);
                    if (node.IntegrityAlgorithm.HasValue && IntegrityAlgorithmPropMatcher.Specified)
                        bRes = IntegrityAlgorithmPropMatcher.Matcher.MatchAtom(node.IntegrityAlgorithm.Value);
                    else if (!node.IntegrityAlgorithm.HasValue && !IntegrityAlgorithmPropMatcher.Specified)
                        bRes = new MatchResult(true);
                    else
                        bRes = MatchResult.Fail;
                    if(!bRes.Success)
                        return bRes;
                    result = result.Combine(bRes);
                    if (node.SaltOrNoSalt.HasValue && SaltOrNoSaltPropMatcher.Specified)
                        bRes = SaltOrNoSaltPropMatcher.Matcher.MatchCompound(node.SaltOrNoSalt.Value);
                    else if (!node.SaltOrNoSalt.HasValue && !SaltOrNoSaltPropMatcher.Specified)
                        bRes = new MatchResult(true);
                    else
                        bRes = MatchResult.Fail;
                    if(!bRes.Success)
                        return bRes;
                    result = result.Combine(bRes);
                } else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Five nested levels, one per property. Where a property is absent on both sides, its
            /// level passes the current result through unchanged as a one-element sequence, so it
            /// adds no branching.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, 
                                                                    IMatchResult currBs, IMatchContext ctxt)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult resMatchResult = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraEncryptionSpec)
                {
                    global::Miberia.Ora.Sql.Ast.OraEncryptionSpec node = (global::Miberia.Ora.Sql.Ast.OraEncryptionSpec) compound;
                    IEnumerable<IMatchResult> usingResIt;
                    if (node.Using.HasValue && UsingPropMatcher.Specified)
                        // Atom matchers currently never match multiple results
                        usingResIt = UsingPropMatcher.Matcher.MultiMatchAtom(node.Using.Value, resMatchResult, ctxt);
                    else if (!node.Using.HasValue && !UsingPropMatcher.Specified)
                        usingResIt = MatchResult.SingleElementSequence(resMatchResult);
                    else
                        yield break;
                    foreach (IMatchResult usingRes in usingResIt)
                    {
                        // Atom matchers currently never match multiple results
                        resMatchResult = usingRes;
                        IEnumerable<IMatchResult> encryptAlgorithmResIt;
                        if (node.EncryptAlgorithm.HasValue && EncryptAlgorithmPropMatcher.Specified)
                            // Atom matchers currently never match multiple results
                            encryptAlgorithmResIt = EncryptAlgorithmPropMatcher.Matcher.MultiMatchAtom(node.EncryptAlgorithm.Value, resMatchResult, ctxt);
                        else if (!node.EncryptAlgorithm.HasValue && !EncryptAlgorithmPropMatcher.Specified)
                            encryptAlgorithmResIt = MatchResult.SingleElementSequence(resMatchResult);
                        else
                            yield break;
                        // Each EncryptAlgorithm result becomes the starting result for
                        // IdentifiedByPassword and all deeper levels.
                        foreach (IMatchResult encryptAlgorithmRes in encryptAlgorithmResIt)
                        {
                            resMatchResult = encryptAlgorithmRes;
                            IEnumerable<IMatchResult> identifiedByPasswordResIt;
                            // A presence mismatch at any level ends the sequence. Because the
                            // check never depends on the running result, this happens before any
                            // result is yielded.
                            if (node.IdentifiedByPassword.HasValue && IdentifiedByPasswordPropMatcher.Specified)
                                // Multimatching because in some cases the matching is optional
                                identifiedByPasswordResIt = IdentifiedByPasswordPropMatcher.Matcher.MultiMatchCompound(node.IdentifiedByPassword.Value, resMatchResult, ctxt);
                            else if (!node.IdentifiedByPassword.HasValue && !IdentifiedByPasswordPropMatcher.Specified)
                                identifiedByPasswordResIt = MatchResult.SingleElementSequence(resMatchResult);
                            else
                                yield break;
                            foreach (IMatchResult identifiedByPasswordRes in identifiedByPasswordResIt)
                            {
                                resMatchResult = identifiedByPasswordRes;
                                IEnumerable<IMatchResult> integrityAlgorithmResIt;
                                if (node.IntegrityAlgorithm.HasValue && IntegrityAlgorithmPropMatcher.Specified)
                                    // Atom matchers currently never match multiple results
                                    integrityAlgorithmResIt = IntegrityAlgorithmPropMatcher.Matcher.MultiMatchAtom(node.IntegrityAlgorithm.Value, resMatchResult, ctxt);
                                else if (!node.IntegrityAlgorithm.HasValue && !IntegrityAlgorithmPropMatcher.Specified)
                                    integrityAlgorithmResIt = MatchResult.SingleElementSequence(resMatchResult);
                                else
                                    yield break;
                                foreach (IMatchResult integrityAlgorithmRes in integrityAlgorithmResIt)
                                {
                                    resMatchResult = integrityAlgorithmRes;
                                    IEnumerable<IMatchResult> saltOrNoSaltResIt;
                                    if (node.SaltOrNoSalt.HasValue && SaltOrNoSaltPropMatcher.Specified)
                                        // Multimatching because in some cases the matching is optional
                                        saltOrNoSaltResIt = SaltOrNoSaltPropMatcher.Matcher.MultiMatchCompound(node.SaltOrNoSalt.Value, resMatchResult, ctxt);
                                    else if (!node.SaltOrNoSalt.HasValue && !SaltOrNoSaltPropMatcher.Specified)
                                        saltOrNoSaltResIt = MatchResult.SingleElementSequence(resMatchResult);
                                    else
                                        yield break;
                                    foreach (IMatchResult saltOrNoSaltRes in saltOrNoSaltResIt)
                                    {
                                        resMatchResult = saltOrNoSaltRes;
                                        // A result reaches the caller only after all five
                                        // properties have matched in sequence, each one started
                                        // from the result of the one before.
                                        yield return resMatchResult;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (OraEncryptionSpec _: ((@`_.Using` :..)&amp;...&amp;(@`_.SaltOrNoSalt` :..)))
            /// with the properties in the order Match uses them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraEncryptionSpec _"); builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Using` :"); UsingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&"); builder.Append("(");
                builder.Append("@`_.EncryptAlgorithm` :"); EncryptAlgorithmPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&"); builder.Append("(");
                builder.Append("@`_.IdentifiedByPassword` :"); IdentifiedByPasswordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&"); builder.Append("(");
                builder.Append("@`_.IntegrityAlgorithm` :"); IntegrityAlgorithmPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&"); builder.Append("(");
                builder.Append("@`_.SaltOrNoSalt` :"); SaltOrNoSaltPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");

            }
        } // class OraEncryptionSpecMatcher
        public partial class OraFileWithClobOrBinaryAndLobParameterMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// An optional keyword, a two-way choice between an atom and a compound, and an
            /// optional compound clause, in the order Match tests them.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.OptionMatcher FileKeywPropMatcher;
            private global::Zenletia.Common.Tools.Matching.ChoiceMatcher ClobOrBinaryXmlPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher LobClausePropMatcher;

            /// <summary>
            /// Stores the three sub-matchers; Match reads them in the same order as the constructor
            /// parameters.
            /// </summary>
            public OraFileWithClobOrBinaryAndLobParameterMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher FileKeywPropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher ClobOrBinaryXmlPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher LobClausePropMatcher)
            {
                this.FileKeywPropMatcher = FileKeywPropMatcher;
                this.ClobOrBinaryXmlPropMatcher = ClobOrBinaryXmlPropMatcher;
                this.LobClausePropMatcher = LobClausePropMatcher;
            }
            
            /// <summary>
            /// Tests FileKeyw, ClobOrBinaryXml and LobClause in turn and stops at the first
            /// failure, returning that sub-result.
            /// </summary>
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is global::Miberia.Ora.Sql.Ast.OraFileWithClobOrBinaryAndLobParameter)
                {
                    global::Miberia.Ora.Sql.Ast.OraFileWithClobOrBinaryAndLobParameter node = (global::Miberia.Ora.Sql.Ast.OraFileWithClobOrBinaryAndLobParameter) compound;
                    result = new MatchResult(true);
                    IMatchResult bRes;
                    if (node.FileKeyw.HasValue && FileKeywPropMatcher.Specified)
                        bRes = FileKeywPropMatcher.Matcher.MatchAtom(node.FileKeyw.Value);
                    else if (!node.FileKeyw.HasValue && !FileKeywPropMatcher.Specified)
                        bRes = new MatchResult(true);
                    else
                        bRes = MatchResult.Fail;
                    if(!bRes.Success)
                        return bRes;
                    result = result.Combine(bRes);
                    // The two alternatives here have different shapes: Kind 1 is matched as an
                    // atom and Kind 2 as a compound, so the agreed Kind selects both the value and
                    // the matching call. A mismatched or other Kind fails.
                    if (node.ClobOrBinaryXml.Kind == ClobOrBinaryXmlPropMatcher.Kind)
                    {
                        if (node.ClobOrBinaryXml.Kind == 1)
                            bRes = ClobOrBinaryXmlPropMatcher.Matcher.MatchAtom(node.ClobOrBinaryXml.Value1);
                        else if (node.ClobOrBinaryXml.Kind == 2)
                            bRes = ClobOrBinaryXmlPropMatcher.Matcher.MatchCompound(node.ClobOrBinaryXml.Value2);
                        else
                            bRes = MatchResult.Fail;
                    }
                    else
                        bRes = MatchResult.Fail;
                    if(!bRes.Success)
                        return bRes;
                    result = result.Combine(bRes);
                    // When FileKeyw and LobClause are both absent on the node and in the pattern,
                    // the result depends on ClobOrBinaryXml alone.
                    if (node.LobClause.HasValue && LobClausePropMatcher.Specified)
                        bRes = LobClausePropMatcher.Matcher.MatchCompound(node.LobClause.Value);
                    else if (!node.LobClause.HasValue && !LobClausePropMatcher.Specified)
                        bRes = new MatchResult(true);
                    else
                        bRes = MatchResult.Fail;
                    if(!bRes.Success)
                        return bRes;
                    result = result.Combine(bRes);
                } else
                {
                    // Any other node type fails, and so does a null compound.
                    result = MatchResult.Fail;
                }
                return result;
            }
        } // class OraFileWithClobOrBinaryAndLobParameterMatcher
    }
}
