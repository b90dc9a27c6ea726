/*
 * Implements type-specific matchers for several BigQuery AST node kinds. Each matcher first checks
 * a node's runtime type, then tests the node's properties against child matchers supplied to its
 * constructor. Match returns one combined result and stops at the first property that fails.
 * MultiMatchCompound lazily enumerates every binding set, passing the set produced for one
 * property into the matcher for the next, so earlier bindings constrain later ones.
 * GenerateMatchinePattern writes the same property structure as pattern text, and within each
 * matcher all three methods visit the properties in the same order.
 */
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;


namespace Miberia.BQ.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class BQNamedParameterMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks the node's type, then matches its Name through NamePropMatcher. A node of any
            /// other type yields MatchResult.Fail. A failing Name match is returned unchanged
            /// rather than replaced by the generic failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is BQNamedParameter) {
                    BQNamedParameter c = (BQNamedParameter)compound;
                    // The accumulator starts as an empty success so that Combine can fold each
                    // property's result into it. With one property, a successful match returns
                    // this success combined with the Name result.
                    IMatchResult resCollection = new MatchResult(true);
                    IMatchResult currRes;

                    // Name is tested with MatchAtom rather than MatchCompound, so NamePropMatcher
                    // receives the property value as an atom and not as a child node.
                    currRes = NamePropMatcher.MatchAtom(c.Name);
                    // Short-circuit: on failure the partly built resCollection is discarded and
                    // the property's own failing result goes back to the caller.
                    if (!currRes.Success)
                        return currRes;
                    resCollection = resCollection.Combine(currRes);
                
                    return resCollection;
                }
                else {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Yields one binding set for each way NamePropMatcher can match Name, starting from
            /// currBs. A node of another type produces an empty sequence instead of a failure
            /// result, so for callers "no match" means "no elements".
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is BQNamedParameter) {
                    BQNamedParameter c = (BQNamedParameter)compound;               
                    // The sequence is lazy: NamePropMatcher is only consulted as the caller
                    // enumerates. The yielded sets are exactly those the atom matcher produces
                    // from bs.
                    foreach (IMatchResult localBs in NamePropMatcher.MultiMatchAtom(c.Name, bs, ctxt)) {
                        bs = localBs;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Writes "(BQNamedParameter _: ((@`_.Name` :" followed by the Name matcher's own
            /// pattern and then ")))". The three closing appends balance the three parentheses
            /// opened before the sub-pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("BQNamedParameter _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a BQRawBytesLiteralExpr by testing its single LiteralValue property, as an atom,
        /// against the matcher passed to the constructor.
        /// </summary>
        public class BQRawBytesLiteralExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matcher for LiteralValue. It is set once in the constructor and shared by
            /// Match, MultiMatchCompound and GenerateMatchinePattern.
            /// </summary>
            IMatcher LiteralValuePropMatcher;

            public BQRawBytesLiteralExprMatcher(IMatcher LiteralValuePropMatcher)
            {
                this.LiteralValuePropMatcher = LiteralValuePropMatcher;
            }

            /// <summary>
            /// A node of another type gives MatchResult.Fail. Otherwise the result is the
            /// LiteralValue atom match, either its own failure or that match combined into an
            /// initial success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is BQRawBytesLiteralExpr) {
                    BQRawBytesLiteralExpr c = (BQRawBytesLiteralExpr)compound;
                    IMatchResult resCollection = new MatchResult(true);
                    IMatchResult currRes;

                    // LiteralValue goes through MatchAtom, so the child matcher compares the
                    // property's atomic value instead of descending into a node.
                    currRes = LiteralValuePropMatcher.MatchAtom(c.LiteralValue);
                    if (!currRes.Success)
                        return currRes;
                    resCollection = resCollection.Combine(currRes);
                
                    return resCollection;
                }
                else {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Yields nothing for a node of another type. Otherwise it forwards every binding set
            /// that MultiMatchAtom produces for LiteralValue when extended from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is BQRawBytesLiteralExpr) {
                    BQRawBytesLiteralExpr c = (BQRawBytesLiteralExpr)compound;               
                    foreach (IMatchResult localBs in LiteralValuePropMatcher.MultiMatchAtom(c.LiteralValue, bs, ctxt)) {
                        bs = localBs;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// For a child pattern P, produces "(BQRawBytesLiteralExpr _: ((@`_.LiteralValue`
            /// :P)))". The property path text must stay in step with the property that Match
            /// actually tests.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("BQRawBytesLiteralExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LiteralValue` :");
                LiteralValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a BQRawStringLiteralExpr in the same one-property way as the bytes literal
        /// matcher, treating LiteralValue as an atom.
        /// </summary>
        public class BQRawStringLiteralExprMatcher : BaseTypeMatcher
        {
            IMatcher LiteralValuePropMatcher;

            public BQRawStringLiteralExprMatcher(IMatcher LiteralValuePropMatcher)
            {
                this.LiteralValuePropMatcher = LiteralValuePropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail for other node types. A failing LiteralValue result is
            /// passed through as is, and a success is combined into the initial empty success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is BQRawStringLiteralExpr) {
                    BQRawStringLiteralExpr c = (BQRawStringLiteralExpr)compound;
                    IMatchResult resCollection = new MatchResult(true);
                    IMatchResult currRes;

                    // The atom form of matching applies here too, so the child matcher decides how
                    // the raw string value is compared.
                    currRes = LiteralValuePropMatcher.MatchAtom(c.LiteralValue);
                    if (!currRes.Success)
                        return currRes;
                    resCollection = resCollection.Combine(currRes);
                
                    return resCollection;
                }
                else {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Binding sets come straight from the LiteralValue atom matcher, with currBs as the
            /// starting set. A node of another type ends the sequence immediately with no elements.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is BQRawStringLiteralExpr) {
                    BQRawStringLiteralExpr c = (BQRawStringLiteralExpr)compound;               
                    foreach (IMatchResult localBs in LiteralValuePropMatcher.MultiMatchAtom(c.LiteralValue, bs, ctxt)) {
                        bs = localBs;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Emits "(BQRawStringLiteralExpr _: ((@`_.LiteralValue` :P)))", where P is whatever
            /// the child matcher writes into the same builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("BQRawStringLiteralExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LiteralValue` :");
                LiteralValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a BQExceptReplaceNameExpr through its ExceptReplace property, which is tested as
        /// an atom rather than as a child node.
        /// </summary>
        public class BQExceptReplaceNameExprMatcher : BaseTypeMatcher
        {
            IMatcher ExceptReplacePropMatcher;

            public BQExceptReplaceNameExprMatcher(IMatcher ExceptReplacePropMatcher)
            {
                this.ExceptReplacePropMatcher = ExceptReplacePropMatcher;
            }

            /// <summary>
            /// Same single-property flow as the other one-property matchers: type check, atom match
            /// of ExceptReplace, then either that failure or the combined success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is BQExceptReplaceNameExpr) {
                    BQExceptReplaceNameExpr c = (BQExceptReplaceNameExpr)compound;
                    IMatchResult resCollection = new MatchResult(true);
                    IMatchResult currRes;

                    // ExceptReplace goes through MatchAtom. Switching it to MatchCompound would
                    // change what kind of value the child matcher receives.
                    currRes = ExceptReplacePropMatcher.MatchAtom(c.ExceptReplace);
                    if (!currRes.Success)
                        return currRes;
                    resCollection = resCollection.Combine(currRes);
                
                    return resCollection;
                }
                else {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Forwards each binding set from MultiMatchAtom on ExceptReplace, extended from
            /// currBs. There are no results when the node is not a BQExceptReplaceNameExpr.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is BQExceptReplaceNameExpr) {
                    BQExceptReplaceNameExpr c = (BQExceptReplaceNameExpr)compound;               
                    foreach (IMatchResult localBs in ExceptReplacePropMatcher.MultiMatchAtom(c.ExceptReplace, bs, ctxt)) {
                        bs = localBs;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Produces "(BQExceptReplaceNameExpr _: ((@`_.ExceptReplace` :P)))" with the child
            /// pattern written in place by ExceptReplacePropMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("BQExceptReplaceNameExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ExceptReplace` :");
                ExceptReplacePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a BQExceptReplaceOperator through two child-node properties, QualifiedExpr and
        /// then ExceptReplaceFunction, each handled by its own matcher.
        /// </summary>
        public class BQExceptReplaceOperatorMatcher : BaseTypeMatcher
        {
            IMatcher QualifiedExprPropMatcher;
            IMatcher ExceptReplaceFunctionPropMatcher;

            public BQExceptReplaceOperatorMatcher(IMatcher QualifiedExprPropMatcher, IMatcher ExceptReplaceFunctionPropMatcher)
            {
                this.QualifiedExprPropMatcher = QualifiedExprPropMatcher;
                this.ExceptReplaceFunctionPropMatcher = ExceptReplaceFunctionPropMatcher;
            }

            /// <summary>
            /// Tests QualifiedExpr first and ExceptReplaceFunction second. If QualifiedExpr fails,
            /// the second matcher is never called and the first failure is returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is BQExceptReplaceOperator) {
                    BQExceptReplaceOperator c = (BQExceptReplaceOperator)compound;
                    IMatchResult resCollection = new MatchResult(true);
                    IMatchResult currRes;

                    currRes = QualifiedExprPropMatcher.MatchCompound(c.QualifiedExpr);
                    if (!currRes.Success)
                        return currRes;
                    resCollection = resCollection.Combine(currRes);
                
                    // Reached only after QualifiedExpr succeeded. Its result is combined onto the
                    // accumulator that already holds the QualifiedExpr result.
                    currRes = ExceptReplaceFunctionPropMatcher.MatchCompound(c.ExceptReplaceFunction);
                    if (!currRes.Success)
                        return currRes;
                    resCollection = resCollection.Combine(currRes);
                
                    return resCollection;
                }
                else {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Backtracking enumeration: for each binding set from QualifiedExpr,
            /// ExceptReplaceFunction is matched starting from that set. For example, 2 sets from
            /// the first property and 3 from the second for each give 6 results, grouped by the
            /// first property's set.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is BQExceptReplaceOperator) {
                    BQExceptReplaceOperator c = (BQExceptReplaceOperator)compound;               
                    foreach (IMatchResult currBs1 in QualifiedExprPropMatcher.MultiMatchCompound(c.QualifiedExpr, bs, ctxt)) {
                        // bs is reset to each outer result before the inner matcher runs, so
                        // bindings left from an earlier inner iteration never leak into the next
                        // branch.
                        bs = currBs1;
                        foreach (IMatchResult localBs in ExceptReplaceFunctionPropMatcher.MultiMatchCompound(c.ExceptReplaceFunction, bs, ctxt)) {
                            bs = localBs;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// For child patterns A and B, writes "(BQExceptReplaceOperator _: ((@`_.QualifiedExpr`
            /// :A)&amp;(@`_.ExceptReplaceFunction` :B)))". The "&amp;" joins the two property
            /// sub-patterns in the same order Match tests them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("BQExceptReplaceOperator _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.QualifiedExpr` :");
                QualifiedExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ExceptReplaceFunction` :");
                ExceptReplaceFunctionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a BQPercent by its Number property. Number is tested as a child node through
        /// MatchCompound, unlike the atom-valued literal properties above.
        /// </summary>
        public class BQPercentMatcher : BaseTypeMatcher
        {
            IMatcher NumberPropMatcher;

            public BQPercentMatcher(IMatcher NumberPropMatcher)
            {
                this.NumberPropMatcher = NumberPropMatcher;
            }

            /// <summary>
            /// A node of another type gives MatchResult.Fail. Otherwise Number is matched as a
            /// compound, and either its failure or the combined success is returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is BQPercent) {
                    BQPercent c = (BQPercent)compound;
                    IMatchResult resCollection = new MatchResult(true);
                    IMatchResult currRes;

                    currRes = NumberPropMatcher.MatchCompound(c.Number);
                    if (!currRes.Success)
                        return currRes;
                    resCollection = resCollection.Combine(currRes);
                
                    return resCollection;
                }
                else {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Yields each binding set the Number matcher produces from currBs, and none when the
            /// node is not a BQPercent.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is BQPercent) {
                    BQPercent c = (BQPercent)compound;               
                    foreach (IMatchResult localBs in NumberPropMatcher.MultiMatchCompound(c.Number, bs, ctxt)) {
                        bs = localBs;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Emits "(BQPercent _: ((@`_.Number` :P)))", where P comes from NumberPropMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("BQPercent _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Number` :");
                NumberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a BQStructBody through six properties in a fixed order. DataType is required and
        /// uses a plain matcher. The other five are optional on the node and held by OptionMatcher,
        /// which carries whether the pattern specified them (Specified) and the matcher to use
        /// (Matcher).
        /// </summary>
        public class BQStructBodyMatcher : BaseTypeMatcher
        {
            OptionMatcher FieldNamePropMatcher;
            OptionMatcher ColonPropMatcher;
            IMatcher DataTypePropMatcher;
            OptionMatcher NotNullPropMatcher;
            OptionMatcher OptionsPropMatcher;
            OptionMatcher CommentPropMatcher;

            /// <summary>
            /// Takes the six property matchers in the same order in which Match, MultiMatchCompound
            /// and GenerateMatchinePattern visit them.
            /// </summary>
            public BQStructBodyMatcher(OptionMatcher FieldNamePropMatcher, OptionMatcher ColonPropMatcher, IMatcher DataTypePropMatcher, OptionMatcher NotNullPropMatcher, OptionMatcher OptionsPropMatcher, OptionMatcher CommentPropMatcher)
            {
                this.FieldNamePropMatcher = FieldNamePropMatcher;
                this.ColonPropMatcher = ColonPropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.NotNullPropMatcher = NotNullPropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
                this.CommentPropMatcher = CommentPropMatcher;
            }

            /// <summary>
            /// Optional properties follow a presence rule. A value on the node plus a specified
            /// option delegates to the option's matcher, and both absent counts as success with
            /// nothing bound. Otherwise the match fails: for example, a node with a Comment against
            /// a pattern that leaves Comment unspecified fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is BQStructBody) {
                    BQStructBody c = (BQStructBody)compound;
                    IMatchResult resCollection = new MatchResult(true);
                    IMatchResult currRes;

                    // FieldName is a child node, so the specified matcher uses MatchCompound on
                    // the unwrapped value.
                    if (c.FieldName.HasValue && FieldNamePropMatcher.Specified)
                        currRes = FieldNamePropMatcher.Matcher.MatchCompound(c.FieldName.Value);
                    else if (!c.FieldName.HasValue && !FieldNamePropMatcher.Specified)
                        currRes = new MatchResult(true);
                    else
                        currRes = MatchResult.Fail;
                    if (!currRes.Success)
                        return currRes;
                    resCollection = resCollection.Combine(currRes);

                    // Colon is the one optional property matched as an atom. The same presence
                    // rule decides whether its matcher runs at all.
                    if (c.Colon.HasValue && ColonPropMatcher.Specified)
                        currRes = ColonPropMatcher.Matcher.MatchAtom(c.Colon.Value);
                    else if (!c.Colon.HasValue && !ColonPropMatcher.Specified)
                        currRes = new MatchResult(true);
                    else
                        currRes = MatchResult.Fail;
                    if (!currRes.Success)
                        return currRes;
                    resCollection = resCollection.Combine(currRes);
                
                    // DataType has no presence check: it is always present on the node and always
                    // tested by its matcher.
                    currRes = DataTypePropMatcher.MatchCompound(c.DataType);
                    if (!currRes.Success)
                        return currRes;
                    resCollection = resCollection.Combine(currRes);
                
                    // NotNull, Options and Comment below repeat the FieldName rule exactly, each
                    // with its own OptionMatcher.
                    if (c.NotNull.HasValue && NotNullPropMatcher.Specified)
                        currRes = NotNullPropMatcher.Matcher.MatchCompound(c.NotNull.Value);
                    else if (!c.NotNull.HasValue && !NotNullPropMatcher.Specified)
                        currRes = new MatchResult(true);
                    else
                        currRes = MatchResult.Fail;
                    if (!currRes.Success)
                        return currRes;
                    resCollection = resCollection.Combine(currRes);

                    if (c.Options.HasValue && OptionsPropMatcher.Specified)
                        currRes = OptionsPropMatcher.Matcher.MatchCompound(c.Options.Value);
                    else if (!c.Options.HasValue && !OptionsPropMatcher.Specified)
                        currRes = new MatchResult(true);
                    else
                        currRes = MatchResult.Fail;
                    if (!currRes.Success)
                        return currRes;
                    resCollection = resCollection.Combine(currRes);

                    if (c.Comment.HasValue && CommentPropMatcher.Specified)
                        currRes = CommentPropMatcher.Matcher.MatchCompound(c.Comment.Value);
                    else if (!c.Comment.HasValue && !CommentPropMatcher.Specified)
                        currRes = new MatchResult(true);
                    else
                        currRes = MatchResult.Fail;
                    if (!currRes.Success)
                        return currRes;
                    resCollection = resCollection.Combine(currRes);
                
                    // Reached only if all six checks succeeded. The result combines every property
                    // result in field order.
                    return resCollection;
                }
                else {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Threads binding sets through six levels of nested loops, one per property, and
            /// yields only from the innermost loop. A level whose presence rule does not hold
            /// contributes a single pass-through of bs via MatchResult.SingleElementSequence, so
            /// the nesting depth never changes.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is BQStructBody) {
                    BQStructBody c = (BQStructBody)compound;               
                    IEnumerable<IMatchResult> childMatchs;

                    // A presence mismatch uses yield break, which ends the whole sequence, not
                    // just the current branch. Every presence check runs before any yield, so a
                    // mismatch always means zero results.
                    if (c.FieldName.HasValue && FieldNamePropMatcher.Specified)
                        childMatchs = FieldNamePropMatcher.Matcher.MultiMatchCompound(c.FieldName.Value, bs, ctxt);
                    else if (!c.FieldName.HasValue && !FieldNamePropMatcher.Specified)
                        childMatchs = MatchResult.SingleElementSequence(bs);
                    else
                        yield break;
                    
                    // foreach evaluates childMatchs once, so later assignments to childMatchs
                    // inside the loop body do not affect this loop's enumeration.
                    foreach (IMatchResult currBs1 in childMatchs) {
                        bs = currBs1;

                        // The condition depends only on the node and the matcher, never on bs. It
                        // therefore gives the same outcome on every iteration and can end the
                        // sequence only on the first pass.
                        if (c.Colon.HasValue && ColonPropMatcher.Specified)
                            childMatchs = ColonPropMatcher.Matcher.MultiMatchAtom(c.Colon.Value, bs, ctxt);
                        else if (!c.Colon.HasValue && !ColonPropMatcher.Specified)
                            childMatchs = MatchResult.SingleElementSequence(bs);
                        else
                            yield break;

                        foreach (IMatchResult currBs1a in childMatchs) {
                            bs = currBs1a;
                            // DataType is required, so its matcher's sequence is used directly
                            // with no pass-through or early exit.
                            foreach (IMatchResult currBs2 in DataTypePropMatcher.MultiMatchCompound(c.DataType, bs, ctxt)) {
                                bs = currBs2;
                                
                                // Each nested level starts from the binding set chosen by the
                                // level above, so bindings made for FieldName, Colon and DataType
                                // constrain how NotNull may match.
                                if (c.NotNull.HasValue && NotNullPropMatcher.Specified)
                                    childMatchs = NotNullPropMatcher.Matcher.MultiMatchCompound(c.NotNull.Value, bs, ctxt);
                                else if (!c.NotNull.HasValue && !NotNullPropMatcher.Specified)
                                    childMatchs = MatchResult.SingleElementSequence(bs);
                                else
                                    yield break;
                                
                                foreach (IMatchResult currBs2a in childMatchs) {
                                    bs = currBs2a;

                                    if (c.Options.HasValue && OptionsPropMatcher.Specified)
                                        childMatchs = OptionsPropMatcher.Matcher.MultiMatchCompound(c.Options.Value, bs, ctxt);
                                    else if (!c.Options.HasValue && !OptionsPropMatcher.Specified)
                                        childMatchs = MatchResult.SingleElementSequence(bs);
                                    else
                                        yield break;

                                    // With one binding set per level, each result corresponds to
                                    // one combination of choices across all six properties.
                                    foreach (IMatchResult currBs2b in childMatchs) {
                                        bs = currBs2b;

                                        if (c.Comment.HasValue && CommentPropMatcher.Specified)
                                            childMatchs = CommentPropMatcher.Matcher.MultiMatchCompound(c.Comment.Value, bs, ctxt);
                                        else if (!c.Comment.HasValue && !CommentPropMatcher.Specified)
                                            childMatchs = MatchResult.SingleElementSequence(bs);
                                        else
                                            yield break;

                                        // Only complete combinations reach this yield. Each
                                        // element has passed all six property checks, in the same
                                        // order as Match.
                                        foreach (IMatchResult localBs in childMatchs) {
                                            bs = localBs;
                                            yield return bs;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(BQStructBody _: ((@`_.FieldName` :…)&amp;(@`_.Colon` :…)&amp;(@`_.DataType`
            /// :…)&amp;(@`_.NotNull` :…)&amp;(@`_.Options` :…)&amp;(@`_.Comment` :…)))". For
            /// optional properties, the OptionMatcher itself writes the sub-pattern, so its own
            /// method decides how an unspecified option appears.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("BQStructBody _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FieldName` :");
                FieldNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Each "&" separates consecutive property sub-patterns. Adding or removing a
                // property means adjusting these separators as well as the blocks.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Colon` :");
                ColonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NotNull` :");
                NotNullPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comment` :");
                CommentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a BQHavingMaxMin through MaxOrMin, tested as an atom, and then Expr, tested as a
        /// child node.
        /// </summary>
        public class BQHavingMaxMinMatcher : BaseTypeMatcher
        {
            IMatcher MaxOrMinPropMatcher;
            IMatcher ExprPropMatcher;

            public BQHavingMaxMinMatcher(IMatcher MaxOrMinPropMatcher, IMatcher ExprPropMatcher)
            {
                this.MaxOrMinPropMatcher = MaxOrMinPropMatcher;
                this.ExprPropMatcher = ExprPropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail for other node types. Otherwise it checks MaxOrMin before
            /// Expr and stops at the first failure, returning that property's own result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is BQHavingMaxMin) {
                    BQHavingMaxMin c = (BQHavingMaxMin)compound;
                    IMatchResult resCollection = new MatchResult(true);
                    IMatchResult currRes;

                    currRes = MaxOrMinPropMatcher.MatchAtom(c.MaxOrMin);
                    if (!currRes.Success)
                        return currRes;
                    resCollection = resCollection.Combine(currRes);
                
                    // Runs only after MaxOrMin matched. Its result is combined onto the
                    // accumulator that already includes the MaxOrMin result.
                    currRes = ExprPropMatcher.MatchCompound(c.Expr);
                    if (!currRes.Success)
                        return currRes;
                    resCollection = resCollection.Combine(currRes);
                
                    return resCollection;
                }
                else {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// For each binding set from the MaxOrMin atom matcher, matches Expr starting from that
            /// set and yields every resulting set. An Expr pattern can therefore depend on what
            /// MaxOrMin bound.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is BQHavingMaxMin) {
                    BQHavingMaxMin c = (BQHavingMaxMin)compound;               
                    foreach (IMatchResult currBs1 in MaxOrMinPropMatcher.MultiMatchAtom(c.MaxOrMin, bs, ctxt)) {
                        bs = currBs1;
                        foreach (IMatchResult localBs in ExprPropMatcher.MultiMatchCompound(c.Expr, bs, ctxt)) {
                            bs = localBs;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// For child patterns A and B, produces "(BQHavingMaxMin _: ((@`_.MaxOrMin`
            /// :A)&amp;(@`_.Expr` :B)))", listing the properties in the same order as Match.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("BQHavingMaxMin _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.MaxOrMin` :");
                MaxOrMinPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
