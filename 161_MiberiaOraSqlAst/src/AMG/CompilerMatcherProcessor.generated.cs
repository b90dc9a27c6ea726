/*
 * Pattern matchers for nodes of the Oracle SQL syntax tree, one nested class per node type, each
 * built from child matchers for that node's properties. Match tests a compound in one pass: it
 * checks the runtime type, runs each property's child matcher in declaration order, stops at the
 * first failing child and returns that child's failure, and otherwise combines every partial
 * result into one success. MultiMatchCompound searches lazily for all solutions, threading the
 * incoming result through nested loops so that each yielded result comes from one combination of
 * child results. GenerateMatchinePattern writes a textual pattern for the matcher tree by
 * recursing into the child matchers. Optional properties go through OptionMatcher and two-way
 * alternatives through ChoiceMatcher, and the node's presence or kind must agree with the pattern
 * before any child matcher runs.
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Text;
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;

    using Miberia.Ora.Sql.Ast;

    public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class OraCheckOptionMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Matches on type alone, because OraCheckOption has no property matchers: any instance
            /// succeeds with a fresh success result. Anything else fails, null included, since an
            /// is test is false for null.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // A new MatchResult is built on each success, while failure reuses the shared
                // MatchResult.Fail.
                return  compound is Miberia.Ora.Sql.Ast.OraCheckOption?
                    new MatchResult(true) :
                    MatchResult.Fail;

            }
            /// <summary>
            /// Yields the incoming result unchanged exactly once for an OraCheckOption and nothing
            /// otherwise. An empty sequence is how the multi-match methods report failure, in place
            /// of MatchResult.Fail.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult remainingResult = currBs;
                if(compound is Miberia.Ora.Sql.Ast.OraCheckOption)
                {
                    // No property is consumed, so the solution is currBs itself.
                    yield return remainingResult;
                }
            }
            /// <summary>
            /// Writes the fixed text (OraCheckOption _), the form with no property section because
            /// there are no child matchers to recurse into.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraCheckOption _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches OraCollate nodes by handing their CollationName compound to a single child
        /// matcher.
        /// </summary>
        public class OraCollateMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Child matcher for CollationName, set once in the constructor and read by all three
            /// methods.
            /// </summary>
            private IMatcher CollationNamePropMatcher;
            public OraCollateMatcher(IMatcher CollationNamePropMatcher)
            {
                this.CollationNamePropMatcher = CollationNamePropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for any other node type, the child's own failure when
            /// CollationName does not match, and otherwise a success combined with the child's
            /// result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is Miberia.Ora.Sql.Ast.OraCollate)
                {
                    var castedCompound = (Miberia.Ora.Sql.Ast.OraCollate)compound;
                    IMatchResult result = new MatchResult(true);
                    // CollationName is a nested node, so it goes through MatchCompound rather than
                    // MatchAtom.
                    var partialResult = CollationNamePropMatcher.MatchCompound(castedCompound.CollationName);
                    // On failure the child's own result is returned, not MatchResult.Fail, so
                    // whatever the child recorded about the failure reaches the caller.
                    if(!partialResult.Success) { return partialResult; }
                    // Combine merges the child's result into the running success; with one
                    // property this is the only merge.
                    result = result.Combine(partialResult);
                    return result;
                }
                return MatchResult.Fail;

            }
            /// <summary>
            /// Every result the child yields for CollationName, each starting from currBs, is
            /// passed through as one solution. A compound of another type yields none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult remainingResult = currBs;
                if(compound is Miberia.Ora.Sql.Ast.OraCollate)
                {
                    var castedCompound = (Miberia.Ora.Sql.Ast.OraCollate)compound;
                    // The child receives remainingResult as its starting point, so its results
                    // build on what the caller had already matched.
                    foreach (var collationNameMatchResult in CollationNamePropMatcher.MultiMatchCompound(castedCompound.CollationName, remainingResult, ctxt))
                    {
                        remainingResult = collationNameMatchResult;
                        yield return remainingResult;
                    }
                }
            }
            /// <summary>
            /// Produces (OraCollate _: ((@`_.CollationName` :P))), where P is the child's own
            /// pattern text, written into the same builder by the recursive call.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraCollate _");
                builder.Append(": (");
                builder.Append("(");
                // The backquoted label names the property whose sub-pattern follows.
                builder.Append("@`_.CollationName` :");
                this.CollationNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Same shape as OraCollateMatcher, applied to OraCollation nodes and their CollationName
        /// compound.
        /// </summary>
        public class OraCollationMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private IMatcher CollationNamePropMatcher;
            public OraCollationMatcher(IMatcher CollationNamePropMatcher)
            {
                this.CollationNamePropMatcher = CollationNamePropMatcher;
            }
            /// <summary>
            /// A node of another type fails at once; otherwise the result is decided by the
            /// CollationName child matcher alone.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is Miberia.Ora.Sql.Ast.OraCollation)
                {
                    var castedCompound = (Miberia.Ora.Sql.Ast.OraCollation)compound;
                    IMatchResult result = new MatchResult(true);
                    var partialResult = CollationNamePropMatcher.MatchCompound(castedCompound.CollationName);
                    if(!partialResult.Success) { return partialResult; }
                    result = result.Combine(partialResult);
                    return result;
                }
                return MatchResult.Fail;

            }
            /// <summary>
            /// Passes through each CollationName result computed from currBs, or yields nothing
            /// when the compound is not an OraCollation.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult remainingResult = currBs;
                if(compound is Miberia.Ora.Sql.Ast.OraCollation)
                {
                    var castedCompound = (Miberia.Ora.Sql.Ast.OraCollation)compound;
                    foreach (var collationNameMatchResult in CollationNamePropMatcher.MultiMatchCompound(castedCompound.CollationName, remainingResult, ctxt))
                    {
                        remainingResult = collationNameMatchResult;
                        yield return remainingResult;
                    }
                }
            }
            /// <summary>
            /// Writes (OraCollation _: ((@`_.CollationName` :P))), with P the child's pattern text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraCollation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CollationName` :");
                this.CollationNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches OraColumnCompressForType, which has a required keyword atom followed by an
        /// optional HighOrLowKeyw atom whose presence must agree with the option matcher.
        /// </summary>
        public class OraColumnCompressForTypeMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private IMatcher ForCompressKeywordCKeywordPropMatcher;
            /// <summary>
            /// OptionMatcher carries Specified, which tells whether the pattern expects the
            /// property, and Matcher, which is used only when both the node and the pattern have a
            /// value.
            /// </summary>
            private OptionMatcher HighOrLowKeywPropMatcher;
            public OraColumnCompressForTypeMatcher(IMatcher ForCompressKeywordCKeywordPropMatcher, OptionMatcher HighOrLowKeywPropMatcher)
            {
                this.ForCompressKeywordCKeywordPropMatcher = ForCompressKeywordCKeywordPropMatcher;
                this.HighOrLowKeywPropMatcher = HighOrLowKeywPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is Miberia.Ora.Sql.Ast.OraColumnCompressForType)
                {
                    var castedCompound = (Miberia.Ora.Sql.Ast.OraColumnCompressForType)compound;
                    IMatchResult result = new MatchResult(true);
                    // The keyword is an atom, so MatchAtom is used. It is checked first, and a
                    // failure here returns before the optional property is looked at.
                    var partialResult = ForCompressKeywordCKeywordPropMatcher.MatchAtom(castedCompound.ForCompressKeywordCKeyword);
                    if(!partialResult.Success) { return partialResult; }
                    result = result.Combine(partialResult);
                    // Tri-state rule for optional properties: a present value with a specified
                    // pattern goes to the inner matcher, an absent value with an unspecified
                    // pattern succeeds, and any mismatch fails. For example, a node with
                    // HighOrLowKeyw set against a pattern that leaves it unspecified falls to the
                    // final branch and fails.
                    if(castedCompound.HighOrLowKeyw.HasValue && HighOrLowKeywPropMatcher.Specified)
                    {
                        partialResult = HighOrLowKeywPropMatcher.Matcher.MatchAtom(castedCompound.HighOrLowKeyw.Value);
                    }
                    else if(!castedCompound.HighOrLowKeyw.HasValue && !HighOrLowKeywPropMatcher.Specified)
                    {
                        // Absent on both sides counts as a match that contributes nothing but
                        // success to the combined result.
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        // Present on only one side fails without calling the inner matcher.
                        partialResult = MatchResult.Fail;
                    }
                    // The same early-return rule as for the required property applies here.
                    if(!partialResult.Success) { return partialResult; }
                    result = result.Combine(partialResult);
                    return result;
                }
                return MatchResult.Fail;

            }
            /// <summary>
            /// Nested enumeration: for every result of the keyword matcher, the optional property
            /// is tried starting from that result, and each pairing yields one solution. Two
            /// keyword results with one HighOrLowKeyw result each give two yields.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult remainingResult = currBs;
                if(compound is Miberia.Ora.Sql.Ast.OraColumnCompressForType)
                {
                    var castedCompound = (Miberia.Ora.Sql.Ast.OraColumnCompressForType)compound;
                    // The keyword matcher starts from currBs, and its lazily produced results
                    // drive the outer loop.
                    foreach (var forCompressKeywordCKeywordMatchResult in ForCompressKeywordCKeywordPropMatcher.MultiMatchAtom(castedCompound.ForCompressKeywordCKeyword, remainingResult, ctxt))
                    {
                        remainingResult = forCompressKeywordCKeywordMatchResult;
                        IEnumerable<IMatchResult> internalMatchResult;
                        // The option test does not depend on the keyword result, so the same
                        // branch is taken on every pass of the outer loop.
                        if(castedCompound.HighOrLowKeyw.HasValue && HighOrLowKeywPropMatcher.Specified)
                        {
                            internalMatchResult = HighOrLowKeywPropMatcher.Matcher.MultiMatchAtom(castedCompound.HighOrLowKeyw.Value, remainingResult, ctxt);
                        }
                        else if(!castedCompound.HighOrLowKeyw.HasValue && !HighOrLowKeywPropMatcher.Specified)
                        {
                            // Wraps the current result in a one-item sequence so that the
                            // absent-on-both-sides case flows through the same inner loop
                            // unchanged.
                            internalMatchResult = MatchResult.SingleElementSequence(remainingResult);
                        }
                        else
                        {
                            // yield break ends the whole method, not just this pass. A mismatch is
                            // seen on the first pass, before anything has been yielded, so the
                            // sequence comes out empty.
                            yield break;
                        }
                        foreach (var highOrLowKeywMatchResult in internalMatchResult)
                        {
                            // remainingResult is overwritten here but reset from the outer loop
                            // variable at the start of the next outer pass, so each solution
                            // starts from its own keyword result.
                            remainingResult = highOrLowKeywMatchResult;
                            yield return remainingResult;
                        }
                    }
                }
            }
            /// <summary>
            /// Property sections inside the parentheses are joined with &amp;, in the same order
            /// that Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraColumnCompressForType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ForCompressKeywordCKeyword` :");
                this.ForCompressKeywordCKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.HighOrLowKeyw` :");
                // The OptionMatcher writes its own text here, so an unspecified option still
                // produces some pattern after the label.
                this.HighOrLowKeywPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches OraColumnCompressRowLevelLocking, whose only property, No, is optional.
        /// </summary>
        public class OraColumnCompressRowLevelLockingMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private OptionMatcher NoPropMatcher;
            public OraColumnCompressRowLevelLockingMatcher(OptionMatcher NoPropMatcher)
            {
                this.NoPropMatcher = NoPropMatcher;
            }
            /// <summary>
            /// With no required property, the tri-state option rule alone decides the match once
            /// the type check passes.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is Miberia.Ora.Sql.Ast.OraColumnCompressRowLevelLocking)
                {
                    var castedCompound = (Miberia.Ora.Sql.Ast.OraColumnCompressRowLevelLocking)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult partialResult;
                    // A present No with a specified pattern is matched as an atom; absent on both
                    // sides succeeds; a mismatch fails.
                    if(castedCompound.No.HasValue && NoPropMatcher.Specified)
                    {
                        partialResult = NoPropMatcher.Matcher.MatchAtom(castedCompound.No.Value);
                    }
                    else if(!castedCompound.No.HasValue && !NoPropMatcher.Specified)
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if(!partialResult.Success) { return partialResult; }
                    result = result.Combine(partialResult);
                    return result;
                }
                return MatchResult.Fail;

            }
            /// <summary>
            /// With a single optional property there is no outer loop: the option branch picks one
            /// sequence, and each of its results is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult remainingResult = currBs;
                if(compound is Miberia.Ora.Sql.Ast.OraColumnCompressRowLevelLocking)
                {
                    var castedCompound = (Miberia.Ora.Sql.Ast.OraColumnCompressRowLevelLocking)compound;
                    IEnumerable<IMatchResult> internalMatchResult;
                    if(castedCompound.No.HasValue && NoPropMatcher.Specified)
                    {
                        internalMatchResult = NoPropMatcher.Matcher.MultiMatchAtom(castedCompound.No.Value, remainingResult, ctxt);
                    }
                    else if(!castedCompound.No.HasValue && !NoPropMatcher.Specified)
                    {
                        // Absent on both sides yields currBs once, unchanged.
                        internalMatchResult = MatchResult.SingleElementSequence(remainingResult);
                    }
                    else
                    {
                        // A mismatch between the node's value and the pattern's Specified flag
                        // yields no results.
                        yield break;
                    }
                    foreach (var noMatchResult in internalMatchResult)
                    {
                        remainingResult = noMatchResult;
                        yield return remainingResult;
                    }
                }
            }
            /// <summary>
            /// Writes (OraColumnCompressRowLevelLocking _: ((@`_.No` :P))), with P produced by the
            /// option matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraColumnCompressRowLevelLocking _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.No` :");
                this.NoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches OraCommentClause nodes by their Literal property.
        /// </summary>
        public class OraCommentClauseMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private IMatcher LiteralPropMatcher;
            public OraCommentClauseMatcher(IMatcher LiteralPropMatcher)
            {
                this.LiteralPropMatcher = LiteralPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is Miberia.Ora.Sql.Ast.OraCommentClause)
                {
                    var castedCompound = (Miberia.Ora.Sql.Ast.OraCommentClause)compound;
                    IMatchResult result = new MatchResult(true);
                    // Literal is compared as an atom through MatchAtom, not as a nested node.
                    var partialResult = LiteralPropMatcher.MatchAtom(castedCompound.Literal);
                    if(!partialResult.Success) { return partialResult; }
                    result = result.Combine(partialResult);
                    return result;
                }
                return MatchResult.Fail;

            }
            /// <summary>
            /// Yields each Literal result that the child produces starting from currBs; a node of
            /// another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult remainingResult = currBs;
                if(compound is Miberia.Ora.Sql.Ast.OraCommentClause)
                {
                    var castedCompound = (Miberia.Ora.Sql.Ast.OraCommentClause)compound;
                    foreach (var literalMatchResult in LiteralPropMatcher.MultiMatchAtom(castedCompound.Literal, remainingResult, ctxt))
                    {
                        remainingResult = literalMatchResult;
                        yield return remainingResult;
                    }
                }
            }
            /// <summary>
            /// Writes (OraCommentClause _: ((@`_.Literal` :P))), with P the child's pattern text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraCommentClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                this.LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches OraCommit, whose three properties are all optional: WorkTransaction is an atom,
        /// while AndChain and Body are nested nodes.
        /// </summary>
        public class OraCommitMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private OptionMatcher WorkTransactionPropMatcher;
            private OptionMatcher AndChainPropMatcher;
            private OptionMatcher BodyPropMatcher;
            public OraCommitMatcher(OptionMatcher WorkTransactionPropMatcher, OptionMatcher AndChainPropMatcher, OptionMatcher BodyPropMatcher)
            {
                this.WorkTransactionPropMatcher = WorkTransactionPropMatcher;
                this.AndChainPropMatcher = AndChainPropMatcher;
                this.BodyPropMatcher = BodyPropMatcher;
            }
            /// <summary>
            /// Checks WorkTransaction, AndChain and Body in that order with the tri-state option
            /// rule and returns at the first failure. A node with all three absent matches a
            /// pattern with all three unspecified and yields a plain success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is Miberia.Ora.Sql.Ast.OraCommit)
                {
                    var castedCompound = (Miberia.Ora.Sql.Ast.OraCommit)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult partialResult;
                    if(castedCompound.WorkTransaction.HasValue && WorkTransactionPropMatcher.Specified)
                    {
                        partialResult = WorkTransactionPropMatcher.Matcher.MatchAtom(castedCompound.WorkTransaction.Value);
                    }
                    else if(!castedCompound.WorkTransaction.HasValue && !WorkTransactionPropMatcher.Specified)
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if(!partialResult.Success) { return partialResult; }
                    result = result.Combine(partialResult);
                    // partialResult is reused for each property; it has already been merged or
                    // returned before being overwritten.
                    if(castedCompound.AndChain.HasValue && AndChainPropMatcher.Specified)
                    {
                        // AndChain holds a compound, so the inner matcher's MatchCompound is used,
                        // unlike the atom call for WorkTransaction.
                        partialResult = AndChainPropMatcher.Matcher.MatchCompound(castedCompound.AndChain.Value);
                    }
                    else if(!castedCompound.AndChain.HasValue && !AndChainPropMatcher.Specified)
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if(!partialResult.Success) { return partialResult; }
                    result = result.Combine(partialResult);
                    // Body is the last property checked, so a Body mismatch is reported only after
                    // both earlier properties have matched.
                    if(castedCompound.Body.HasValue && BodyPropMatcher.Specified)
                    {
                        partialResult = BodyPropMatcher.Matcher.MatchCompound(castedCompound.Body.Value);
                    }
                    else if(!castedCompound.Body.HasValue && !BodyPropMatcher.Specified)
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if(!partialResult.Success) { return partialResult; }
                    result = result.Combine(partialResult);
                    return result;
                }
                return MatchResult.Fail;

            }
            /// <summary>
            /// Three nested loops, one per property, give every combination of child results. With
            /// two WorkTransaction results, one AndChain result and three Body results, six
            /// solutions are yielded, each reached from currBs through one result of each level.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult remainingResult = currBs;
                if(compound is Miberia.Ora.Sql.Ast.OraCommit)
                {
                    var castedCompound = (Miberia.Ora.Sql.Ast.OraCommit)compound;
                    // The first property picks its sequence outside any loop, so a mismatch here
                    // ends the method before anything is enumerated.
                    IEnumerable<IMatchResult> output_WorkTransaction;
                    if(castedCompound.WorkTransaction.HasValue && WorkTransactionPropMatcher.Specified)
                    {
                        output_WorkTransaction = WorkTransactionPropMatcher.Matcher.MultiMatchAtom(castedCompound.WorkTransaction.Value, remainingResult, ctxt);
                    }
                    else if(!castedCompound.WorkTransaction.HasValue && !WorkTransactionPropMatcher.Specified)
                    {
                        output_WorkTransaction = MatchResult.SingleElementSequence(remainingResult);
                    }
                    else
                    {
                        yield break;
                    }
                    // Each WorkTransaction result becomes the starting point for the AndChain
                    // matcher.
                    foreach (var output_WorkTransaction_i in output_WorkTransaction)
                    {
                        remainingResult = output_WorkTransaction_i;
                        IEnumerable<IMatchResult> internalMatchResult;
                        // An option mismatch at a deeper level is found on the first outer pass,
                        // before any yield, so the yield break leaves the whole sequence empty.
                        if(castedCompound.AndChain.HasValue && AndChainPropMatcher.Specified)
                        {
                            internalMatchResult = AndChainPropMatcher.Matcher.MultiMatchCompound(castedCompound.AndChain.Value, remainingResult, ctxt);
                        }
                        else if(!castedCompound.AndChain.HasValue && !AndChainPropMatcher.Specified)
                        {
                            internalMatchResult = MatchResult.SingleElementSequence(remainingResult);
                        }
                        else
                        {
                            yield break;
                        }
                        foreach (var output_AndChain_i in internalMatchResult)
                        {
                            remainingResult = output_AndChain_i;
                            // A new variable name is needed here because C# does not allow
                            // internalMatchResult to be redeclared in the nested scope.
                            IEnumerable<IMatchResult> internalMatchResult2;
                            if(castedCompound.Body.HasValue && BodyPropMatcher.Specified)
                            {
                                internalMatchResult2 = BodyPropMatcher.Matcher.MultiMatchCompound(castedCompound.Body.Value, remainingResult, ctxt);
                            }
                            else if(!castedCompound.Body.HasValue && !BodyPropMatcher.Specified)
                            {
                                internalMatchResult2 = MatchResult.SingleElementSequence(remainingResult);
                            }
                            else
                            {
                                yield break;
                            }
                            // Every Body result, computed from the current AndChain result, is one
                            // complete solution.
                            foreach (var output_Body_i in internalMatchResult2)
                            {
                                remainingResult = output_Body_i;
                                yield return remainingResult;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Emits the three property sections joined by &amp;, in the same order as the
            /// constructor arguments and the checks.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraCommit _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.WorkTransaction` :");
                this.WorkTransactionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AndChain` :");
                this.AndChainPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Body` :");
                this.BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches OraCommitBody, whose Clause is a two-way choice between nested nodes.
        /// </summary>
        public class OraCommitBodyMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// ChoiceMatcher carries the Kind the pattern expects and one Matcher that is applied
            /// to whichever value that kind selects.
            /// </summary>
            private ChoiceMatcher ClausePropMatcher;
            public OraCommitBodyMatcher(ChoiceMatcher ClausePropMatcher)
            {
                this.ClausePropMatcher = ClausePropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is Miberia.Ora.Sql.Ast.OraCommitBody)
                {
                    var castedCompound = (Miberia.Ora.Sql.Ast.OraCommitBody)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult partialResult;
                    // The kinds must agree before anything else: a Clause of kind 2 against a
                    // pattern of kind 1 fails without calling the child matcher.
                    if(castedCompound.Clause.Kind == this.ClausePropMatcher.Kind)
                    {
                        // Kind 1 reads Value1 and kind 2 reads Value2. Both go through the same
                        // Matcher, as compounds.
                        if(castedCompound.Clause.Kind == 1)
                        {
                            partialResult = ClausePropMatcher.Matcher.MatchCompound(castedCompound.Clause.Value1);
                        }
                        else if(castedCompound.Clause.Kind == 2)
                        {
                            partialResult = ClausePropMatcher.Matcher.MatchCompound(castedCompound.Clause.Value2);
                        }
                        else
                        {
                            // A kind other than 1 or 2 fails even when the node and the pattern
                            // agree on it.
                            partialResult = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        // A kind mismatch reaches the shared early return below with
                        // MatchResult.Fail.
                        partialResult = MatchResult.Fail;
                    }
                    if(!partialResult.Success) { return partialResult; }
                    result = result.Combine(partialResult);
                    return result;
                }
                return MatchResult.Fail;

            }
            /// <summary>
            /// Yields nothing when the kinds differ or fall outside 1 and 2. Otherwise it passes
            /// through every result of the child matcher for the selected value, each starting from
            /// currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult remainingResult = currBs;
                if(compound is Miberia.Ora.Sql.Ast.OraCommitBody)
                {
                    var castedCompound = (Miberia.Ora.Sql.Ast.OraCommitBody)compound;
                    // When the kinds differ, the method falls off the end and the sequence is
                    // empty, with no explicit yield break needed.
                    if(castedCompound.Clause.Kind == this.ClausePropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> internalMatchResult;
                        if(castedCompound.Clause.Kind == 1)
                        {
                            internalMatchResult = ClausePropMatcher.Matcher.MultiMatchCompound(castedCompound.Clause.Value1, remainingResult, ctxt);
                        }
                        else if(castedCompound.Clause.Kind == 2)
                        {
                            internalMatchResult = ClausePropMatcher.Matcher.MultiMatchCompound(castedCompound.Clause.Value2, remainingResult, ctxt);
                        }
                        else
                        {
                            yield break;
                        }
                        foreach (var internalCompMatchResult in internalMatchResult)
                        {
                            remainingResult = internalCompMatchResult;
                            yield return remainingResult;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes (OraCommitBody _: ((@`_.Clause` :P))), where P is the choice matcher's own
            /// pattern text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraCommitBody _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Clause` :");
                this.ClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OraCommitCommentWriteClauseMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Both properties are optional nested nodes, matched in the order Comment then Write
            /// by both match methods.
            /// </summary>
            private OptionMatcher CommentPropMatcher;
            private OptionMatcher WritePropMatcher;
            public OraCommitCommentWriteClauseMatcher(OptionMatcher CommentPropMatcher, OptionMatcher WritePropMatcher)
            {
                this.CommentPropMatcher = CommentPropMatcher;
                this.WritePropMatcher = WritePropMatcher;
            }
            /// <summary>
            /// Applies the tri-state option rule to each property in turn. A Comment mismatch
            /// returns before Write is looked at.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is Miberia.Ora.Sql.Ast.OraCommitCommentWriteClause)
                {
                    var castedCompound = (Miberia.Ora.Sql.Ast.OraCommitCommentWriteClause)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult partialResult;
                    // A present Comment with a specified pattern is matched as a compound by the
                    // inner matcher.
                    if(castedCompound.Comment.HasValue && CommentPropMatcher.Specified)
                    {
                        partialResult = CommentPropMatcher.Matcher.MatchCompound(castedCompound.Comment.Value);
                    }
                    else if(!castedCompound.Comment.HasValue && !CommentPropMatcher.Specified)
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if(!partialResult.Success) { return partialResult; }
                    result = result.Combine(partialResult);
                    // Write is checked only after Comment has succeeded and been combined into the
                    // result.
                    if(castedCompound.Write.HasValue && WritePropMatcher.Specified)
                    {
                        partialResult = WritePropMatcher.Matcher.MatchCompound(castedCompound.Write.Value);
                    }
                    else if(!castedCompound.Write.HasValue && !WritePropMatcher.Specified)
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if(!partialResult.Success) { return partialResult; }
                    result = result.Combine(partialResult);
                    return result;
                }
                return MatchResult.Fail;

            }
            /// <summary>
            /// Two nested loops give every pairing of a Comment result with a Write result. With no
            /// values and nothing specified, exactly one solution, currBs itself, comes out.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult remainingResult = currBs;
                if(compound is Miberia.Ora.Sql.Ast.OraCommitCommentWriteClause)
                {
                    var castedCompound = (Miberia.Ora.Sql.Ast.OraCommitCommentWriteClause)compound;
                    IEnumerable<IMatchResult> output_Comment;
                    if(castedCompound.Comment.HasValue && CommentPropMatcher.Specified)
                    {
                        output_Comment = CommentPropMatcher.Matcher.MultiMatchCompound(castedCompound.Comment.Value, remainingResult, ctxt);
                    }
                    else if(!castedCompound.Comment.HasValue && !CommentPropMatcher.Specified)
                    {
                        output_Comment = MatchResult.SingleElementSequence(remainingResult);
                    }
                    else
                    {
                        // A Comment mismatch ends the method before either loop runs.
                        yield break;
                    }
                    foreach (var output_Comment_i in output_Comment)
                    {
                        remainingResult = output_Comment_i;
                        IEnumerable<IMatchResult> internalMatchResult;
                        if(castedCompound.Write.HasValue && WritePropMatcher.Specified)
                        {
                            internalMatchResult = WritePropMatcher.Matcher.MultiMatchCompound(castedCompound.Write.Value, remainingResult, ctxt);
                        }
                        else if(!castedCompound.Write.HasValue && !WritePropMatcher.Specified)
                        {
                            internalMatchResult = MatchResult.SingleElementSequence(remainingResult);
                        }
                        else
                        {
                            // A Write mismatch is found on the first outer pass, before any yield,
                            // so the sequence is empty.
                            yield break;
                        }
                        foreach (var output_Write_i in internalMatchResult)
                        {
                            // Each solution is a Write result computed from the Comment result of
                            // the current outer pass.
                            remainingResult = output_Write_i;
                            yield return remainingResult;
                        }
                    }
                }
            }
        }
    }
}
