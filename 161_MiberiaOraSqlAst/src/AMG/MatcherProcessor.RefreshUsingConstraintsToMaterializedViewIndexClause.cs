/*
 * Matchers that test Oracle SQL syntax-tree nodes for materialized-view refresh, build,
 * rollback-segment, column-alias and index clauses against a pattern. Each nested matcher first
 * checks that the node has its own node type, then hands the node's properties, in a fixed order,
 * to sub-matchers it receives in its constructor. Match gives one combined result and stops at the
 * first property that fails. MultiMatchCompound is a lazy iterator: it passes the incoming result
 * through each property matcher in turn and yields every way the whole node can match.
 * GenerateMatchinePattern writes the same structure out as text, with properties joined by "&".
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
    using Miberia.Ora.Sql.Ast;
    using System.Collections.Generic;
    using System.Linq;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraRefreshUsingConstraintsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields nothing when the node is not an OraRefreshUsingConstraints. Otherwise it
            /// yields each result the atom matcher finds for EnforcedOrTrusted, each one building
            /// on currBs, so an empty sequence means no match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult intermediateResult=currBs;
                if (compound is Miberia.Ora.Sql.Ast.OraRefreshUsingConstraints)
                {
                    var element = (Miberia.Ora.Sql.Ast.OraRefreshUsingConstraints)compound;
                    // The argument is evaluated once, when the call is made. Reassigning
                    // intermediateResult inside the loop therefore does not change what the
                    // property matcher started from. Every yielded result extends currBs.
                    foreach (var propResult in this.EnforcedOrTrustedPropMatcher.MultiMatchAtom(element.EnforcedOrTrusted, intermediateResult, ctxt))
                    {
                        intermediateResult = propResult;
                        yield return intermediateResult;
                    }
                }
            }
            /// <summary>
            /// Writes "(OraRefreshUsingConstraints _: ((@`_.EnforcedOrTrusted` :X)))", where X is
            /// the text the property matcher appends. The three opening and three closing
            /// parentheses stay balanced only if the Append calls keep this order.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraRefreshUsingConstraints _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.EnforcedOrTrusted` :");
                this.EnforcedOrTrustedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OraRefreshUsingRollbackSegments node by handing its RollbackSegments list to
        /// a single sequence matcher.
        /// </summary>
        public class OraRefreshUsingRollbackSegmentsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher over the node's list of OraRollbackSegmentItem, set once by the
            /// constructor.
            /// </summary>
            private ISeqMatcher<OraRollbackSegmentItem> RollbackSegmentsPropMatcher;
            public OraRefreshUsingRollbackSegmentsMatcher(ISeqMatcher<OraRollbackSegmentItem> RollbackSegmentsPropMatcher)
            {
                this.RollbackSegmentsPropMatcher = RollbackSegmentsPropMatcher;
            }
            /// <summary>
            /// Fails at once on a node of any other type. For the right type, the result is the
            /// sequence matcher's result folded into a fresh success.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult mr;
                if (compound is Miberia.Ora.Sql.Ast.OraRefreshUsingRollbackSegments)
                {
                    var element = (Miberia.Ora.Sql.Ast.OraRefreshUsingRollbackSegments)compound;
                    // Starts from success, so Combine can add the sub-match's result on top of it.
                    mr = new MatchResult(true);
                    // The whole RollbackSegments list is matched in one call, with 0 as the first
                    // argument, the same value MultiMatchCompound passes.
                    var matched = this.RollbackSegmentsPropMatcher.Match(0, element.RollbackSegments);
                    if (!matched.Success)
                    {
                        // Returns the sequence matcher's own failure result unchanged rather than
                        // MatchResult.Fail.
                        return matched;
                    }
                    mr = mr.Combine(matched);
                }
                else
                {
                    // A node of another type is a plain failure. No property matcher is called.
                    mr = MatchResult.Fail;
                }
                return mr;
            }
            /// <summary>
            /// Yields every alternative the sequence matcher produces for RollbackSegments, each
            /// extending currBs. A node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult intermediateResult=currBs;
                if (compound is Miberia.Ora.Sql.Ast.OraRefreshUsingRollbackSegments)
                {
                    var element = (Miberia.Ora.Sql.Ast.OraRefreshUsingRollbackSegments)compound;
                    foreach (var propResult in this.RollbackSegmentsPropMatcher.MultiMatch(0, element.RollbackSegments, intermediateResult, ctxt))
                    {
                        intermediateResult = propResult;
                        yield return intermediateResult;
                    }
                }
            }
            /// <summary>
            /// Writes "(OraRefreshUsingRollbackSegments _: ((@`_.RollbackSegments` :X)))", where X
            /// is the sequence matcher's own pattern text.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraRefreshUsingRollbackSegments _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RollbackSegments` :");
                this.RollbackSegmentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OraRefreshWithClause whose PrimaryKeyOrRowid property holds one of two
        /// alternatives, picked by its Kind.
        /// </summary>
        public class OraRefreshWithClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The choice matcher's Kind names the alternative the pattern expects. Its Matcher is
            /// applied to the value of that alternative.
            /// </summary>
            private ChoiceMatcher PrimaryKeyOrRowidPropMatcher;
            public OraRefreshWithClauseMatcher(ChoiceMatcher PrimaryKeyOrRowidPropMatcher)
            {
                this.PrimaryKeyOrRowidPropMatcher = PrimaryKeyOrRowidPropMatcher;
            }
            /// <summary>
            /// Succeeds only when the node type, the alternative Kind and the sub-match all agree.
            /// Any mismatch gives a failure.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult mr;
                if (compound is Miberia.Ora.Sql.Ast.OraRefreshWithClause)
                {
                    var element = (Miberia.Ora.Sql.Ast.OraRefreshWithClause)compound;
                    mr = new MatchResult(true);
                    IMatchResult matched;
                    // The Kinds must be equal before any sub-matcher is called. For example, a
                    // node with Kind 2 against a matcher with Kind 1 fails without inspecting the
                    // value.
                    if ((element.PrimaryKeyOrRowid.Kind == PrimaryKeyOrRowidPropMatcher.Kind))
                    {
                    	// Kind 1 matches Value1 as a compound node, after a cast. Kind 2 matches
                    	// Value2 as an atom. Any other Kind fails even when both sides agree on
                    	// it.
                    	if (element.PrimaryKeyOrRowid.Kind == 1)
                    	{
                            matched = this.PrimaryKeyOrRowidPropMatcher.Matcher.MatchCompound((Zenletia.Common.AST.ICompound)element.PrimaryKeyOrRowid.Value1);
                    	}
                    	else if (element.PrimaryKeyOrRowid.Kind == 2)
                    	{
                            matched = this.PrimaryKeyOrRowidPropMatcher.Matcher.MatchAtom(element.PrimaryKeyOrRowid.Value2);
                    	}
                        else
                            matched = MatchResult.Fail;
                    }
                    else
                    {
                        matched = MatchResult.Fail;
                    }
                    // A failed choice ends the match here, and the sub-matcher's own failure
                    // result is returned.
                    if (!matched.Success)
                    {
                        return matched;
                    }
                    mr = mr.Combine(matched);
                }
                else
                {
                    mr = MatchResult.Fail;
                }
                return mr;
            }
            /// <summary>
            /// Follows the same Kind rules as Match, but lazily. A Kind mismatch, or a shared Kind
            /// other than 1 or 2, yields no results at all.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult intermediateResult=currBs;
                if (compound is Miberia.Ora.Sql.Ast.OraRefreshWithClause)
                {
                    var element = (Miberia.Ora.Sql.Ast.OraRefreshWithClause)compound;
                    if ((element.PrimaryKeyOrRowid.Kind == PrimaryKeyOrRowidPropMatcher.Kind))
                    {
                    	System.Collections.Generic.IEnumerable<IMatchResult> choiceResults;
                    	// Kind 1 passes Value1 without the cast Match uses, because
                    	// MultiMatchCompound takes it as it is. Kind 2 goes to MultiMatchAtom.
                    	if (element.PrimaryKeyOrRowid.Kind == 1)
                    	{
                    		choiceResults = this.PrimaryKeyOrRowidPropMatcher.Matcher.MultiMatchCompound(element.PrimaryKeyOrRowid.Value1, intermediateResult, ctxt);
                    	}
                    	else
                    	{
                    		if (element.PrimaryKeyOrRowid.Kind == 2)
                    		{
                    			choiceResults = this.PrimaryKeyOrRowidPropMatcher.Matcher.MultiMatchAtom(element.PrimaryKeyOrRowid.Value2, intermediateResult, ctxt);
                    		}
                    		else
                    			yield break;
                    	};
                    	// Every alternative from the chosen sub-matcher is yielded in turn, each
                    	// extending currBs.
                    	foreach (var choiceResult in choiceResults)
                    	{
                    		intermediateResult = choiceResult;
                    		yield return intermediateResult;
                    	}
                    }
                }
            }
            /// <summary>
            /// Writes "(OraRefreshWithClause _: ((@`_.PrimaryKeyOrRowid` :X)))". X is whatever the
            /// choice matcher writes for its alternative.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraRefreshWithClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PrimaryKeyOrRowid` :");
                this.PrimaryKeyOrRowidPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OraRollbackSegmentItem through three optional properties, checked in this
        /// order: Default, MasterOrLocalKeyword, RollbackSegmentName.
        /// </summary>
        public class OraRollbackSegmentItemMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Each OptionMatcher's Specified flag says whether the pattern expects the property to
            /// be present. Its Matcher is used only when both the node and the pattern have a
            /// value.
            /// </summary>
            private OptionMatcher DefaultPropMatcher;
            private OptionMatcher MasterOrLocalKeywordPropMatcher;
            private OptionMatcher RollbackSegmentNamePropMatcher;
            public OraRollbackSegmentItemMatcher(OptionMatcher DefaultPropMatcher, OptionMatcher MasterOrLocalKeywordPropMatcher, OptionMatcher RollbackSegmentNamePropMatcher)
            {
                this.DefaultPropMatcher = DefaultPropMatcher;
                this.MasterOrLocalKeywordPropMatcher = MasterOrLocalKeywordPropMatcher;
                this.RollbackSegmentNamePropMatcher = RollbackSegmentNamePropMatcher;
            }
            /// <summary>
            /// Fails on a node of another type. Otherwise it checks the three options in order and
            /// returns at the first one that fails.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult mr;
                if (compound is Miberia.Ora.Sql.Ast.OraRollbackSegmentItem)
                {
                    var element = (Miberia.Ora.Sql.Ast.OraRollbackSegmentItem)compound;
                    mr = new MatchResult(true);
                    IMatchResult matched;
                    // There are four cases for an optional property. If both the node and the
                    // pattern have it, the sub-matcher decides. If neither has it, it is an empty
                    // success. If only one has it, it fails. For example, an item with a Default
                    // value fails against a pattern whose DefaultPropMatcher is not Specified.
                    if ((element.Default.HasValue && this.DefaultPropMatcher.Specified))
                    {
                        matched = this.DefaultPropMatcher.Matcher.MatchAtom(element.Default.Value);
                    }
                    else if (!element.Default.HasValue && !this.DefaultPropMatcher.Specified)
                    {
                        matched = new MatchResult(true);
                    }
                    else
                    {
                        matched = MatchResult.Fail;
                    }
                    // A failure on Default returns at once, so the later properties are never
                    // examined.
                    if (!matched.Success)
                    {
                        return matched;
                    }
                    mr = mr.Combine(matched);
                    // Uses the same four-case rule for MasterOrLocalKeyword. It is reached only if
                    // Default matched.
                    if ((element.MasterOrLocalKeyword.HasValue && this.MasterOrLocalKeywordPropMatcher.Specified))
                    {
                        matched = this.MasterOrLocalKeywordPropMatcher.Matcher.MatchAtom(element.MasterOrLocalKeyword.Value);
                    }
                    else if (!element.MasterOrLocalKeyword.HasValue && !this.MasterOrLocalKeywordPropMatcher.Specified)
                    {
                        matched = new MatchResult(true);
                    }
                    else
                    {
                        matched = MatchResult.Fail;
                    }
                    if (!matched.Success)
                    {
                        return matched;
                    }
                    mr = mr.Combine(matched);
                    // RollbackSegmentName is matched as a compound node, while the first two
                    // options are matched as atoms.
                    if ((element.RollbackSegmentName.HasValue && this.RollbackSegmentNamePropMatcher.Specified))
                    {
                        matched = this.RollbackSegmentNamePropMatcher.Matcher.MatchCompound(element.RollbackSegmentName.Value);
                    }
                    else if (!element.RollbackSegmentName.HasValue && !this.RollbackSegmentNamePropMatcher.Specified)
                    {
                        matched = new MatchResult(true);
                    }
                    else
                    {
                        matched = MatchResult.Fail;
                    }
                    if (!matched.Success)
                    {
                        return matched;
                    }
                    // After all three options succeed, mr holds the start value combined with each
                    // sub-result in order.
                    mr = mr.Combine(matched);
                }
                else
                {
                    mr = MatchResult.Fail;
                }
                return mr;
            }
            /// <summary>
            /// Nests one loop per option, so the results are every combination. For example, 2
            /// Default results, 1 keyword result and 3 name results give up to 6 yields, each built
            /// on the one before it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult intermediateResult=currBs;
                if (compound is Miberia.Ora.Sql.Ast.OraRollbackSegmentItem)
                {
                    var element = (Miberia.Ora.Sql.Ast.OraRollbackSegmentItem)compound;
                    // If Default is present on only one side, the iterator ends with no results
                    // before any loop runs.
                    System.Collections.Generic.IEnumerable<IMatchResult> defaultResults;
                    if ((element.Default.HasValue && this.DefaultPropMatcher.Specified))
                    {
                        defaultResults = this.DefaultPropMatcher.Matcher.MultiMatchAtom(element.Default.Value, intermediateResult, ctxt);
                    }
                    else
                    {
                        if (!element.Default.HasValue && !this.DefaultPropMatcher.Specified)
                        {
                            // When neither side has a Default, the incoming result is passed
                            // through once unchanged. This lets the inner loops still run exactly
                            // once.
                            defaultResults = MatchResult.SingleElementSequence(intermediateResult);
                        }
                        else
                            yield break;
                    }
                    foreach (var defaultResult in defaultResults)
                    {
                        System.Collections.Generic.IEnumerable<IMatchResult> keywordResults;
                        // Resets the running result to this Default alternative before the keyword
                        // matcher starts from it.
                        intermediateResult = defaultResult;
                        if ((element.MasterOrLocalKeyword.HasValue && this.MasterOrLocalKeywordPropMatcher.Specified))
                        {
                            keywordResults = this.MasterOrLocalKeywordPropMatcher.Matcher.MultiMatchAtom(element.MasterOrLocalKeyword.Value, intermediateResult, ctxt);
                        }
                        else
                        {
                            // On a keyword presence mismatch, break leaves the outer loop. Nothing
                            // follows that loop, so this ends the iterator just as yield break
                            // would. The check does not depend on the loop variable, so it fires
                            // on the first pass.
                            if (!element.MasterOrLocalKeyword.HasValue && !this.MasterOrLocalKeywordPropMatcher.Specified)
                            {
                                keywordResults = MatchResult.SingleElementSequence(intermediateResult);
                            }
                            else
                                break;
                        }
                        foreach (var keywordResult in keywordResults)
                        {
                            System.Collections.Generic.IEnumerable<IMatchResult> nameResults;
                            // Each keyword alternative becomes the starting point for matching the
                            // name.
                            intermediateResult = keywordResult;
                            if ((element.RollbackSegmentName.HasValue && this.RollbackSegmentNamePropMatcher.Specified))
                            {
                                nameResults = this.RollbackSegmentNamePropMatcher.Matcher.MultiMatchCompound(element.RollbackSegmentName.Value, intermediateResult, ctxt);
                            }
                            else
                            {
                                // A RollbackSegmentName presence mismatch ends the whole iterator.
                                // Because this test does not depend on earlier results, it stops
                                // everything on the first attempt.
                                if (!element.RollbackSegmentName.HasValue && !this.RollbackSegmentNamePropMatcher.Specified)
                                {
                                    nameResults = MatchResult.SingleElementSequence(intermediateResult);
                                }
                                else
                                    yield break;
                            }
                            // Only fully matched combinations are yielded, each carrying the
                            // bindings from all three properties.
                            foreach (var nameResult in nameResults)
                            {
                                intermediateResult = nameResult;
                                yield return intermediateResult;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes "(OraRollbackSegmentItem _: ((@`_.Default` :A)&amp;(@`_.MasterOrLocalKeyword`
            /// :B)&amp;(@`_.RollbackSegmentName` :C)))", where A, B and C are the option matchers'
            /// texts, in the same order the properties are matched.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraRollbackSegmentItem _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Default` :");
                this.DefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MasterOrLocalKeyword` :");
                this.MasterOrLocalKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RollbackSegmentName` :");
                this.RollbackSegmentNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OraBuildClause through its single ImmediateOrDeferred atom.
        /// </summary>
        public class OraBuildClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A required property, so there is no Specified check. The sub-matcher is always
            /// consulted for a node of the right type.
            /// </summary>
            private IMatcher ImmediateOrDeferredPropMatcher;
            public OraBuildClauseMatcher(IMatcher ImmediateOrDeferredPropMatcher)
            {
                this.ImmediateOrDeferredPropMatcher = ImmediateOrDeferredPropMatcher;
            }
            /// <summary>
            /// Returns the atom matcher's failure unchanged, or a success combining it with a fresh
            /// success.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult mr;
                if (compound is Miberia.Ora.Sql.Ast.OraBuildClause)
                {
                    var element = (Miberia.Ora.Sql.Ast.OraBuildClause)compound;
                    mr = new MatchResult(true);
                    var matched = this.ImmediateOrDeferredPropMatcher.MatchAtom(element.ImmediateOrDeferred);
                    if (!matched.Success)
                    {
                        return matched;
                    }
                    mr = mr.Combine(matched);
                }
                else
                {
                    mr = MatchResult.Fail;
                }
                return mr;
            }
            /// <summary>
            /// Yields each atom-match alternative for ImmediateOrDeferred, built on currBs. A node
            /// of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult intermediateResult=currBs;
                if (compound is Miberia.Ora.Sql.Ast.OraBuildClause)
                {
                    var element = (Miberia.Ora.Sql.Ast.OraBuildClause)compound;
                    foreach (var propResult in this.ImmediateOrDeferredPropMatcher.MultiMatchAtom(element.ImmediateOrDeferred, intermediateResult, ctxt))
                    {
                        intermediateResult = propResult;
                        yield return intermediateResult;
                    }
                }
            }
            /// <summary>
            /// Writes "(OraBuildClause _: ((@`_.ImmediateOrDeferred` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraBuildClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ImmediateOrDeferred` :");
                this.ImmediateOrDeferredPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OraMaterializedViewColumnAlias: a required ColumnAlias compound followed by
        /// an optional Encrypt compound.
        /// </summary>
        public class OraMaterializedViewColumnAliasMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The matcher for the required alias, consulted for every node of the right type.
            /// </summary>
            private IMatcher ColumnAliasPropMatcher;
            /// <summary>
            /// Used under the same presence rule as the rollback-segment options: both present
            /// means a sub-match, both absent means success, otherwise failure.
            /// </summary>
            private OptionMatcher EncryptPropMatcher;
            public OraMaterializedViewColumnAliasMatcher(IMatcher ColumnAliasPropMatcher, OptionMatcher EncryptPropMatcher)
            {
                this.ColumnAliasPropMatcher = ColumnAliasPropMatcher;
                this.EncryptPropMatcher = EncryptPropMatcher;
            }
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult mr;
                if (compound is Miberia.Ora.Sql.Ast.OraMaterializedViewColumnAlias)
                {
                    var element = (Miberia.Ora.Sql.Ast.OraMaterializedViewColumnAlias)compound;
                    mr = new MatchResult(true);
                    // ColumnAlias is cast to ICompound here, while MultiMatchCompound passes it
                    // without a cast.
                    var matched = this.ColumnAliasPropMatcher.MatchCompound((Zenletia.Common.AST.ICompound)element.ColumnAlias);
                    if (!matched.Success)
                    {
                        return matched;
                    }
                    mr = mr.Combine(matched);
                    // Reached only after the alias matched. Encrypt is also matched as a compound
                    // node.
                    if ((element.Encrypt.HasValue && this.EncryptPropMatcher.Specified))
                    {
                        matched = this.EncryptPropMatcher.Matcher.MatchCompound((Zenletia.Common.AST.ICompound)element.Encrypt.Value);
                    }
                    else if (!element.Encrypt.HasValue && !this.EncryptPropMatcher.Specified)
                    {
                        matched = new MatchResult(true);
                    }
                    else
                    {
                        matched = MatchResult.Fail;
                    }
                    if (!matched.Success)
                    {
                        return matched;
                    }
                    mr = mr.Combine(matched);
                }
                else
                {
                    mr = MatchResult.Fail;
                }
                return mr;
            }
            /// <summary>
            /// For each alias alternative, tries Encrypt and yields each combined result. On an
            /// Encrypt presence mismatch nothing is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult intermediateResult=currBs;
                if (compound is Miberia.Ora.Sql.Ast.OraMaterializedViewColumnAlias)
                {
                    var element = (Miberia.Ora.Sql.Ast.OraMaterializedViewColumnAlias)compound;
                    foreach (var aliasResult in this.ColumnAliasPropMatcher.MultiMatchCompound(element.ColumnAlias, intermediateResult, ctxt))
                    {
                        System.Collections.Generic.IEnumerable<IMatchResult> encryptResults;
                        intermediateResult = aliasResult;
                        if ((element.Encrypt.HasValue && this.EncryptPropMatcher.Specified))
                        {
                            encryptResults = this.EncryptPropMatcher.Matcher.MultiMatchCompound(element.Encrypt.Value, intermediateResult, ctxt);
                        }
                        else
                        {
                            // The break on a presence mismatch leaves the alias loop, which ends
                            // the iterator, since no code follows it.
                            if (!element.Encrypt.HasValue && !this.EncryptPropMatcher.Specified)
                            {
                                encryptResults = MatchResult.SingleElementSequence(intermediateResult);
                            }
                            else
                                break;
                        }
                        foreach (var encryptResult in encryptResults)
                        {
                            intermediateResult = encryptResult;
                            yield return intermediateResult;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes "(OraMaterializedViewColumnAlias _: ((@`_.ColumnAlias` :A)&amp;(@`_.Encrypt`
            /// :B)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraMaterializedViewColumnAlias _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnAlias` :");
                this.ColumnAliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Encrypt` :");
                this.EncryptPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OraMaterializedViewColumnElementList by handing its TableElements list to a
        /// sequence matcher.
        /// </summary>
        public class OraMaterializedViewColumnElementListMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher over OraMaterializedViewColumnElement entries, given once at
            /// construction.
            /// </summary>
            private ISeqMatcher<OraMaterializedViewColumnElement> TableElementsPropMatcher;
            public OraMaterializedViewColumnElementListMatcher(ISeqMatcher<OraMaterializedViewColumnElement> TableElementsPropMatcher)
            {
                this.TableElementsPropMatcher = TableElementsPropMatcher;
            }
            /// <summary>
            /// Follows the same shape as the other list matchers: a type test, one sequence match
            /// with 0 as its first argument, then either an early failure return or a combined
            /// success.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult mr;
                if (compound is Miberia.Ora.Sql.Ast.OraMaterializedViewColumnElementList)
                {
                    var element = (Miberia.Ora.Sql.Ast.OraMaterializedViewColumnElementList)compound;
                    mr = new MatchResult(true);
                    var matched = this.TableElementsPropMatcher.Match(0, element.TableElements);
                    if (!matched.Success)
                    {
                        return matched;
                    }
                    mr = mr.Combine(matched);
                }
                else
                {
                    mr = MatchResult.Fail;
                }
                return mr;
            }
            /// <summary>
            /// Yields each way the sequence matcher can match TableElements, each extending currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult intermediateResult=currBs;
                if (compound is Miberia.Ora.Sql.Ast.OraMaterializedViewColumnElementList)
                {
                    var element = (Miberia.Ora.Sql.Ast.OraMaterializedViewColumnElementList)compound;
                    foreach (var propResult in this.TableElementsPropMatcher.MultiMatch(0, element.TableElements, intermediateResult, ctxt))
                    {
                        intermediateResult = propResult;
                        yield return intermediateResult;
                    }
                }
            }
            /// <summary>
            /// Writes "(OraMaterializedViewColumnElementList _: ((@`_.TableElements` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraMaterializedViewColumnElementList _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableElements` :");
                this.TableElementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OraMaterializedViewEnableDisableClause by its EnableDisableClauses list of
        /// SqlClause nodes.
        /// </summary>
        public class OraMaterializedViewEnableDisableClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The element type is the general SqlClause, so the sequence matcher receives the
            /// clauses as that base type.
            /// </summary>
            private ISeqMatcher<Miberia.AnsiSql.AST.SqlClause> EnableDisableClausesPropMatcher;
            public OraMaterializedViewEnableDisableClauseMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlClause> EnableDisableClausesPropMatcher)
            {
                this.EnableDisableClausesPropMatcher = EnableDisableClausesPropMatcher;
            }
            /// <summary>
            /// Fails on any other node type. Otherwise the result depends only on the clause-list
            /// sequence match.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult mr;
                if (compound is Miberia.Ora.Sql.Ast.OraMaterializedViewEnableDisableClause)
                {
                    var element = (Miberia.Ora.Sql.Ast.OraMaterializedViewEnableDisableClause)compound;
                    mr = new MatchResult(true);
                    var matched = this.EnableDisableClausesPropMatcher.Match(0, element.EnableDisableClauses);
                    if (!matched.Success)
                    {
                        return matched;
                    }
                    mr = mr.Combine(matched);
                }
                else
                {
                    mr = MatchResult.Fail;
                }
                return mr;
            }
            /// <summary>
            /// Yields every alternative the sequence matcher gives for EnableDisableClauses, built
            /// on currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult intermediateResult=currBs;
                if (compound is Miberia.Ora.Sql.Ast.OraMaterializedViewEnableDisableClause)
                {
                    var element = (Miberia.Ora.Sql.Ast.OraMaterializedViewEnableDisableClause)compound;
                    foreach (var propResult in this.EnableDisableClausesPropMatcher.MultiMatch(0, element.EnableDisableClauses, intermediateResult, ctxt))
                    {
                        intermediateResult = propResult;
                        yield return intermediateResult;
                    }
                }
            }
            /// <summary>
            /// Writes "(OraMaterializedViewEnableDisableClause _: ((@`_.EnableDisableClauses`
            /// :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraMaterializedViewEnableDisableClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.EnableDisableClauses` :");
                this.EnableDisableClausesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OraMaterializedViewForUpdateClause on its node type alone. It has no property
        /// matchers.
        /// </summary>
        public class OraMaterializedViewForUpdateClauseMatcher : BaseTypeMatcher
        {
            public OraMaterializedViewForUpdateClauseMatcher()
            {
            }
            /// <summary>
            /// Success or failure depends only on the type test. The success carries no bindings
            /// beyond the fresh MatchResult.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult mr;
                if (compound is Miberia.Ora.Sql.Ast.OraMaterializedViewForUpdateClause)
                {
                    var element = (Miberia.Ora.Sql.Ast.OraMaterializedViewForUpdateClause)compound;
                    mr = new MatchResult(true);
                }
                else
                {
                    mr = MatchResult.Fail;
                }
                return mr;
            }
            /// <summary>
            /// For the right type it yields currBs unchanged exactly once. For any other type it
            /// yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult intermediateResult=currBs;
                if (compound is Miberia.Ora.Sql.Ast.OraMaterializedViewForUpdateClause)
                {
                    var element = (Miberia.Ora.Sql.Ast.OraMaterializedViewForUpdateClause)compound;
                    yield return intermediateResult;
                }
            }
            /// <summary>
            /// Writes just "(OraMaterializedViewForUpdateClause _)", with no property section,
            /// since there are no properties to describe.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraMaterializedViewForUpdateClause _");
                builder.Append(")");
            }
        }
        public partial class OraMaterializedViewIndexClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The choice matcher's Kind selects which index alternative the pattern expects. Its
            /// Matcher checks that alternative's value.
            /// </summary>
            private ChoiceMatcher UsingIndexOrUsingNoIndexPropMatcher;
            public OraMaterializedViewIndexClauseMatcher(ChoiceMatcher UsingIndexOrUsingNoIndexPropMatcher)
            {
                this.UsingIndexOrUsingNoIndexPropMatcher = UsingIndexOrUsingNoIndexPropMatcher;
            }
            /// <summary>
            /// Uses the same Kind rule as OraRefreshWithClauseMatcher. The node and the matcher
            /// must share a Kind of 1 or 2, and anything else fails.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult mr;
                if (compound is Miberia.Ora.Sql.Ast.OraMaterializedViewIndexClause)
                {
                    var element = (Miberia.Ora.Sql.Ast.OraMaterializedViewIndexClause)compound;
                    mr = new MatchResult(true);
                    IMatchResult matched;
                    // For example, a node with Kind 1 against a matcher with Kind 2 fails at once,
                    // and no sub-matcher is called.
                    if ((element.UsingIndexOrUsingNoIndex.Kind == UsingIndexOrUsingNoIndexPropMatcher.Kind))
                    {
                    	// Both alternatives are matched as compound nodes with no cast. In the
                    	// refresh-with clause, by contrast, the second alternative is matched as
                    	// an atom.
                    	if (element.UsingIndexOrUsingNoIndex.Kind == 1)
                    	{
                            matched = this.UsingIndexOrUsingNoIndexPropMatcher.Matcher.MatchCompound(element.UsingIndexOrUsingNoIndex.Value1);
                    	}
                    	else if (element.UsingIndexOrUsingNoIndex.Kind == 2)
                    	{
                            matched = this.UsingIndexOrUsingNoIndexPropMatcher.Matcher.MatchCompound(element.UsingIndexOrUsingNoIndex.Value2);
                    	}
                        else
                            matched = MatchResult.Fail;
                    }
                    else
                    {
                        matched = MatchResult.Fail;
                    }
                    // A failed alternative returns its own failure result. A success is combined
                    // into mr and returned.
                    if (!matched.Success)
                    {
                        return matched;
                    }
                    mr = mr.Combine(matched);
                }
                else
                {
                    mr = MatchResult.Fail;
                }
                return mr;
            }
        }
    }
}
