#pragma warning disable 1591

namespace Miberia.T12Data.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Runtime.CompilerServices;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using SnowFlake.Common.Script.Ast;
    using Snowflake.SnowConvert.Testbed.Contracts;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdXmlParseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Enumerates lazily and depth-first every way the three properties of a TdXmlParse
            /// node can match. Each result from one property's matcher becomes the starting state
            /// for the next property's matcher, and only results that get through all three levels
            /// are yielded. For example, 2 DocumentContent results, 3 Expr results for each of them
            /// and 1 PreserveOrStrip result for each of those give 2 × 3 × 1 = 6 yielded results. A
            /// branch where any level yields nothing contributes no results, and a node of any
            /// other type yields an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // prevBs carries the accumulated state down the nesting. Each loop overwrites it
                // with its current result before calling the next matcher, so deeper matchers
                // start from the outer choices made so far. When an outer loop advances, its own
                // assignment resets prevBs for the new branch.
                var prevBs = currBs;
                // A node of another type skips the whole body, so the iterator ends without
                // yielding.
                if (compound is TdXmlParse)
                {
                    var casted = (TdXmlParse)compound;
                    // DocumentContent is matched as an atom through MultiMatchAtom, while Expr and
                    // PreserveOrStrip below are matched as compounds; the first call starts from
                    // currBs unchanged.
                    foreach (var _DocumentContentPropMatchResult in this.DocumentContentPropMatcher.MultiMatchAtom(casted.DocumentContent, prevBs, ctxt))
                    {
                        prevBs = _DocumentContentPropMatchResult;
                        // This matcher is called again for each DocumentContent result, each time
                        // starting from that result rather than from currBs.
                        foreach (var _ExprPropMatchResult in this.ExprPropMatcher.MultiMatchCompound(casted.Expr, prevBs, ctxt))
                        {
                            prevBs = _ExprPropMatchResult;
                            foreach (var _PreserveOrStripPropMatchResult in this.PreserveOrStripPropMatcher.MultiMatchCompound(casted.PreserveOrStrip, prevBs, ctxt))
                            {
                                prevBs = _PreserveOrStripPropMatchResult;
                                // The innermost result already holds the choices of all three
                                // levels, so it is what gets yielded; resuming the enumeration
                                // moves on to the next combination.
                                yield return prevBs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Appends text of the form (TdXmlParse _: ((@`_.DocumentContent` :P1)&amp;(@`_.Expr`
            /// :P2)&amp;(@`_.PreserveOrStrip` :P3))). Each P is written into the same builder by
            /// the corresponding property matcher. The underscore stands for the node itself, and
            /// its properties are referred to as _.Name.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdXmlParse");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                ///<summary>
                ///Property DocumentContent
                ///</summary>
                builder.Append("@`_.DocumentContent` :");
                // The sub-matcher writes its own pattern inline at this point, so nested property
                // matchers produce nested groups and the whole output stays one expression.
                this.DocumentContentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // & joins the property groups, one group per property, in the same order that
                // MultiMatchCompound visits them.
                builder.Append("&");
                builder.Append("(");
                ///<summary>
                ///Property Expr
                ///</summary>
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                ///<summary>
                ///Property PreserveOrStrip
                ///</summary>
                builder.Append("@`_.PreserveOrStrip` :");
                this.PreserveOrStripPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closing parentheses balance the ": (" written after the node name and
                // the "(" that opened the pattern; adding or dropping an Append without its
                // partner leaves the text unbalanced.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdXmlQuery nodes. XQueryExpression is a required compound property, and
        /// PassingClause, Returning and OnEmpty are optional properties, each paired with an
        /// OptionMatcher.
        /// </summary>
        public class TdXmlQueryMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required sub-matcher; it is applied to XQueryExpression whenever the node has the
            /// right type.
            /// </summary>
            private IMatcher XQueryExpressionPropMatcher;
            /// <summary>
            /// For each optional property, Specified says whether the pattern expects the property
            /// at all. Matcher is consulted only when both the pattern and the node have the
            /// property.
            /// </summary>
            private OptionMatcher PassingClausePropMatcher;
            private OptionMatcher ReturningPropMatcher;
            private OptionMatcher OnEmptyPropMatcher;

            /// <summary>
            /// Stores the four sub-matchers as given, without checks; every later call to Match,
            /// MultiMatchCompound or GenerateMatchinePattern uses these same instances.
            /// </summary>
            public TdXmlQueryMatcher(IMatcher XQueryExpressionPropMatcher, OptionMatcher PassingClausePropMatcher, OptionMatcher ReturningPropMatcher, OptionMatcher OnEmptyPropMatcher)
            {
                this.XQueryExpressionPropMatcher = XQueryExpressionPropMatcher;
                this.PassingClausePropMatcher = PassingClausePropMatcher;
                this.ReturningPropMatcher = ReturningPropMatcher;
                this.OnEmptyPropMatcher = OnEmptyPropMatcher;
            }

            /// <summary>
            /// Checks a single node without backtracking. Properties are tested in declaration
            /// order, and the first failing test ends the method by returning that failing result.
            /// Each success is folded into matchResult with Combine, and a node that is not a
            /// TdXmlQuery fails at once.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdXmlQuery)
                {
                    var casted = (TdXmlQuery)compound;
                    // Starts from a successful result so that Combine has something to accumulate
                    // each property's result onto.
                    var matchResult = new MatchResult(true);
                    var partialMatchResult = this.XQueryExpressionPropMatcher.MatchCompound(casted.XQueryExpression);
                    if (!partialMatchResult.Success)
                    {
                        // Returns the partial result itself rather than a fresh failure, so the
                        // caller gets whatever the failing sub-matcher reported; the later
                        // properties are not examined.
                        return partialMatchResult;
                    }
                    // Combine is used only after a success check, so matchResult only ever absorbs
                    // successful partial results.
                    matchResult = matchResult.Combine(partialMatchResult);
                    // Presence must agree. If the node has a PassingClause and the matcher
                    // specifies one, the sub-matcher decides; if neither has one, the property
                    // counts as matched with nothing added. If exactly one side has it, the match
                    // fails, so a node whose PassingClause has no value never matches a pattern
                    // that specifies one, and the reverse also holds.
                    if (casted.PassingClause.HasValue && PassingClausePropMatcher.Specified)
                    {
                        partialMatchResult = PassingClausePropMatcher.Matcher.MatchCompound(casted.PassingClause.Value);
                    }
                    else if (!casted.PassingClause.HasValue && !PassingClausePropMatcher.Specified)
                    {
                        partialMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        // One side has the property and the other does not, so there is nothing to
                        // compare.
                        partialMatchResult = MatchResult.Fail;
                    }
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
                    matchResult = matchResult.Combine(partialMatchResult);
                    if (casted.Returning.HasValue && ReturningPropMatcher.Specified)
                    {
                        partialMatchResult = ReturningPropMatcher.Matcher.MatchCompound(casted.Returning.Value);
                    }
                    else if (!casted.Returning.HasValue && !ReturningPropMatcher.Specified)
                    {
                        partialMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        partialMatchResult = MatchResult.Fail;
                    }
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
                    matchResult = matchResult.Combine(partialMatchResult);
                    if (casted.OnEmpty.HasValue && OnEmptyPropMatcher.Specified)
                    {
                        partialMatchResult = OnEmptyPropMatcher.Matcher.MatchCompound(casted.OnEmpty.Value);
                    }
                    else if (!casted.OnEmpty.HasValue && !OnEmptyPropMatcher.Specified)
                    {
                        partialMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        partialMatchResult = MatchResult.Fail;
                    }
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
                    matchResult = matchResult.Combine(partialMatchResult);
                    return matchResult;
                }
                // A node of the wrong type has no properties to compare, so the match fails.
                return MatchResult.Fail;
            }

            /// <summary>
            /// Backtracking counterpart of Match. It yields every combination of results from the
            /// four property matchers, nesting them in declaration order and threading prevBs from
            /// each level into the next. Optional properties follow the same presence rule as
            /// Match, but a mismatch ends the enumeration instead of returning a failure.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevBs = currBs;
                if (compound is TdXmlQuery)
                {
                    var casted = (TdXmlQuery)compound;
                    foreach (var _XQueryExpressionPropMatchResult in this.XQueryExpressionPropMatcher.MultiMatchCompound(casted.XQueryExpression, prevBs, ctxt))
                    {
                        prevBs = _XQueryExpressionPropMatchResult;
                        // Each optional level first picks which sequence to iterate, then loops
                        // over it, so all three optional cases share one loop body.
                        IEnumerable<IMatchResult> _PassingClausePropMatchResultEnum;
                        if (casted.PassingClause.HasValue && PassingClausePropMatcher.Specified)
                        {
                            _PassingClausePropMatchResultEnum = PassingClausePropMatcher.Matcher.MultiMatchCompound(casted.PassingClause.Value, prevBs, ctxt);
                        }
                        else if (!casted.PassingClause.HasValue && !PassingClausePropMatcher.Specified)
                        {
                            // When neither side has the property, the current state passes through
                            // unchanged as a one-element sequence. The nesting keeps its shape,
                            // and the number of combinations is multiplied by 1.
                            _PassingClausePropMatchResultEnum = MatchResult.SingleElementSequence(prevBs);
                        }
                        else
                        {
                            // yield break ends the whole enumeration, not only this branch.
                            // Presence depends only on the node and the matcher, never on prevBs,
                            // so a mismatch is found on the first pass through this level and
                            // every path through it ends here. As a result no result is ever
                            // yielded.
                            yield break;
                        }
                        foreach (var _PassingClausePropMatchResult in _PassingClausePropMatchResultEnum)
                        {
                            prevBs = _PassingClausePropMatchResult;
                            IEnumerable<IMatchResult> _ReturningPropMatchResultEnum;
                            if (casted.Returning.HasValue && ReturningPropMatcher.Specified)
                            {
                                _ReturningPropMatchResultEnum = ReturningPropMatcher.Matcher.MultiMatchCompound(casted.Returning.Value, prevBs, ctxt);
                            }
                            else if (!casted.Returning.HasValue && !ReturningPropMatcher.Specified)
                            {
                                _ReturningPropMatchResultEnum = MatchResult.SingleElementSequence(prevBs);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (var _ReturningPropMatchResult in _ReturningPropMatchResultEnum)
                            {
                                prevBs = _ReturningPropMatchResult;
                                IEnumerable<IMatchResult> _OnEmptyPropMatchResultEnum;
                                if (casted.OnEmpty.HasValue && OnEmptyPropMatcher.Specified)
                                {
                                    _OnEmptyPropMatchResultEnum = OnEmptyPropMatcher.Matcher.MultiMatchCompound(casted.OnEmpty.Value, prevBs, ctxt);
                                }
                                else if (!casted.OnEmpty.HasValue && !OnEmptyPropMatcher.Specified)
                                {
                                    _OnEmptyPropMatchResultEnum = MatchResult.SingleElementSequence(prevBs);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (var _OnEmptyPropMatchResult in _OnEmptyPropMatchResultEnum)
                                {
                                    prevBs = _OnEmptyPropMatchResult;
                                    // prevBs at this point has passed through all four levels and
                                    // carries every choice made for this combination.
                                    yield return prevBs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the TdXmlQuery pattern with four &amp;-joined property groups in declaration
            /// order. The optional groups are written by calling GenerateMatchinePattern on the
            /// OptionMatcher itself, not on its inner Matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdXmlQuery");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                ///<summary>
                ///Property XQueryExpression
                ///</summary>
                builder.Append("@`_.XQueryExpression` :");
                this.XQueryExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                ///<summary>
                ///Property PassingClause
                ///</summary>
                builder.Append("@`_.PassingClause` :");
                // The OptionMatcher renders its own part, so the Specified distinction is left to
                // it rather than being tested here.
                this.PassingClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                ///<summary>
                ///Property Returning
                ///</summary>
                builder.Append("@`_.Returning` :");
                this.ReturningPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                ///<summary>
                ///Property OnEmpty
                ///</summary>
                builder.Append("@`_.OnEmpty` :");
                this.OnEmptyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdXmlSerialize nodes against eight sub-matchers: DocumentContent as an atom,
        /// Expr as a compound, and six optional compound properties under the presence rule used
        /// throughout this file.
        /// </summary>
        public class TdXmlSerializeMatcher : BaseTypeMatcher
        {
            private IMatcher DocumentContentPropMatcher;
            private IMatcher ExprPropMatcher;
            private OptionMatcher AsDataTypePropMatcher;
            private OptionMatcher EncodingXmlPropMatcher;
            private OptionMatcher WithNoBomPropMatcher;
            private OptionMatcher VersionCharPropMatcher;
            private OptionMatcher XmlDeclarationPropMatcher;
            private OptionMatcher IndentPropMatcher;

            /// <summary>
            /// Stores the eight sub-matchers in parameter order, which is also the order in which
            /// Match, MultiMatchCompound and GenerateMatchinePattern visit the properties.
            /// </summary>
            public TdXmlSerializeMatcher(IMatcher DocumentContentPropMatcher, IMatcher ExprPropMatcher, OptionMatcher AsDataTypePropMatcher, OptionMatcher EncodingXmlPropMatcher, OptionMatcher WithNoBomPropMatcher, OptionMatcher VersionCharPropMatcher, OptionMatcher XmlDeclarationPropMatcher, OptionMatcher IndentPropMatcher)
            {
                this.DocumentContentPropMatcher = DocumentContentPropMatcher;
                this.ExprPropMatcher = ExprPropMatcher;
                this.AsDataTypePropMatcher = AsDataTypePropMatcher;
                this.EncodingXmlPropMatcher = EncodingXmlPropMatcher;
                this.WithNoBomPropMatcher = WithNoBomPropMatcher;
                this.VersionCharPropMatcher = VersionCharPropMatcher;
                this.XmlDeclarationPropMatcher = XmlDeclarationPropMatcher;
                this.IndentPropMatcher = IndentPropMatcher;
            }

            /// <summary>
            /// Same fail-fast sequence as TdXmlQueryMatcher.Match, over eight properties. For
            /// example, if the node's AsDataType has a value but AsDataTypePropMatcher is not
            /// Specified, the method returns MatchResult.Fail at that step, and the EncodingXml,
            /// WithNoBom, VersionChar, XmlDeclaration and Indent checks are never reached.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdXmlSerialize)
                {
                    var casted = (TdXmlSerialize)compound;
                    var matchResult = new MatchResult(true);
                    // DocumentContent goes through MatchAtom rather than MatchCompound, in line
                    // with the MultiMatchAtom call in the enumeration below.
                    var partialMatchResult = this.DocumentContentPropMatcher.MatchAtom(casted.DocumentContent);
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
                    matchResult = matchResult.Combine(partialMatchResult);
                    // Expr is required, so there is no presence test; its sub-matcher alone
                    // decides.
                    partialMatchResult = this.ExprPropMatcher.MatchCompound(casted.Expr);
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
                    matchResult = matchResult.Combine(partialMatchResult);
                    // Presence rule: both present delegates to the sub-matcher, both absent
                    // succeeds, and exactly one present fails.
                    if (casted.AsDataType.HasValue && AsDataTypePropMatcher.Specified)
                    {
                        partialMatchResult = AsDataTypePropMatcher.Matcher.MatchCompound(casted.AsDataType.Value);
                    }
                    else if (!casted.AsDataType.HasValue && !AsDataTypePropMatcher.Specified)
                    {
                        partialMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        partialMatchResult = MatchResult.Fail;
                    }
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
                    matchResult = matchResult.Combine(partialMatchResult);
                    if (casted.EncodingXml.HasValue && EncodingXmlPropMatcher.Specified)
                    {
                        partialMatchResult = EncodingXmlPropMatcher.Matcher.MatchCompound(casted.EncodingXml.Value);
                    }
                    else if (!casted.EncodingXml.HasValue && !EncodingXmlPropMatcher.Specified)
                    {
                        partialMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        partialMatchResult = MatchResult.Fail;
                    }
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
                    matchResult = matchResult.Combine(partialMatchResult);
                    if (casted.WithNoBom.HasValue && WithNoBomPropMatcher.Specified)
                    {
                        partialMatchResult = WithNoBomPropMatcher.Matcher.MatchCompound(casted.WithNoBom.Value);
                    }
                    else if (!casted.WithNoBom.HasValue && !WithNoBomPropMatcher.Specified)
                    {
                        partialMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        partialMatchResult = MatchResult.Fail;
                    }
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
                    matchResult = matchResult.Combine(partialMatchResult);
                    if (casted.VersionChar.HasValue && VersionCharPropMatcher.Specified)
                    {
                        partialMatchResult = VersionCharPropMatcher.Matcher.MatchCompound(casted.VersionChar.Value);
                    }
                    else if (!casted.VersionChar.HasValue && !VersionCharPropMatcher.Specified)
                    {
                        partialMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        partialMatchResult = MatchResult.Fail;
                    }
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
                    matchResult = matchResult.Combine(partialMatchResult);
                    if (casted.XmlDeclaration.HasValue && XmlDeclarationPropMatcher.Specified)
                    {
                        partialMatchResult = XmlDeclarationPropMatcher.Matcher.MatchCompound(casted.XmlDeclaration.Value);
                    }
                    else if (!casted.XmlDeclaration.HasValue && !XmlDeclarationPropMatcher.Specified)
                    {
                        partialMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        partialMatchResult = MatchResult.Fail;
                    }
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
                    matchResult = matchResult.Combine(partialMatchResult);
                    if (casted.Indent.HasValue && IndentPropMatcher.Specified)
                    {
                        partialMatchResult = IndentPropMatcher.Matcher.MatchCompound(casted.Indent.Value);
                    }
                    else if (!casted.Indent.HasValue && !IndentPropMatcher.Specified)
                    {
                        partialMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        partialMatchResult = MatchResult.Fail;
                    }
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
                    matchResult = matchResult.Combine(partialMatchResult);
                    // Reached only when all eight checks have passed; matchResult then holds the
                    // combination of all their results.
                    return matchResult;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Eight nested levels, one per property in declaration order. Result counts multiply
            /// across the levels, so 2 DocumentContent results and 2 Expr results, with a single
            /// result at every optional level, yield 2 × 2 = 4 combinations.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevBs = currBs;
                if (compound is TdXmlSerialize)
                {
                    var casted = (TdXmlSerialize)compound;
                    // The enumeration starts from currBs through prevBs; DocumentContent is an
                    // atom, so MultiMatchAtom is used here.
                    foreach (var _DocumentContentPropMatchResult in this.DocumentContentPropMatcher.MultiMatchAtom(casted.DocumentContent, prevBs, ctxt))
                    {
                        prevBs = _DocumentContentPropMatchResult;
                        foreach (var _ExprPropMatchResult in this.ExprPropMatcher.MultiMatchCompound(casted.Expr, prevBs, ctxt))
                        {
                            prevBs = _ExprPropMatchResult;
                            IEnumerable<IMatchResult> _AsDataTypePropMatchResultEnum;
                            if (casted.AsDataType.HasValue && AsDataTypePropMatcher.Specified)
                            {
                                _AsDataTypePropMatchResultEnum = AsDataTypePropMatcher.Matcher.MultiMatchCompound(casted.AsDataType.Value, prevBs, ctxt);
                            }
                            else if (!casted.AsDataType.HasValue && !AsDataTypePropMatcher.Specified)
                            {
                                _AsDataTypePropMatchResultEnum = MatchResult.SingleElementSequence(prevBs);
                            }
                            else
                            {
                                // As in TdXmlQueryMatcher, a presence mismatch at any optional
                                // level is fixed by the node and the matcher, so it ends the whole
                                // enumeration before any result is yielded.
                                yield break;
                            }
                            foreach (var _AsDataTypePropMatchResult in _AsDataTypePropMatchResultEnum)
                            {
                                prevBs = _AsDataTypePropMatchResult;
                                IEnumerable<IMatchResult> _EncodingXmlPropMatchResultEnum;
                                if (casted.EncodingXml.HasValue && EncodingXmlPropMatcher.Specified)
                                {
                                    _EncodingXmlPropMatchResultEnum = EncodingXmlPropMatcher.Matcher.MultiMatchCompound(casted.EncodingXml.Value, prevBs, ctxt);
                                }
                                else if (!casted.EncodingXml.HasValue && !EncodingXmlPropMatcher.Specified)
                                {
                                    _EncodingXmlPropMatchResultEnum = MatchResult.SingleElementSequence(prevBs);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (var _EncodingXmlPropMatchResult in _EncodingXmlPropMatchResultEnum)
                                {
                                    prevBs = _EncodingXmlPropMatchResult;
                                    IEnumerable<IMatchResult> _WithNoBomPropMatchResultEnum;
                                    if (casted.WithNoBom.HasValue && WithNoBomPropMatcher.Specified)
                                    {
                                        _WithNoBomPropMatchResultEnum = WithNoBomPropMatcher.Matcher.MultiMatchCompound(casted.WithNoBom.Value, prevBs, ctxt);
                                    }
                                    else if (!casted.WithNoBom.HasValue && !WithNoBomPropMatcher.Specified)
                                    {
                                        _WithNoBomPropMatchResultEnum = MatchResult.SingleElementSequence(prevBs);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (var _WithNoBomPropMatchResult in _WithNoBomPropMatchResultEnum)
                                    {
                                        prevBs = _WithNoBomPropMatchResult;
                                        IEnumerable<IMatchResult> _VersionCharPropMatchResultEnum;
                                        if (casted.VersionChar.HasValue && VersionCharPropMatcher.Specified)
                                        {
                                            _VersionCharPropMatchResultEnum = VersionCharPropMatcher.Matcher.MultiMatchCompound(casted.VersionChar.Value, prevBs, ctxt);
                                        }
                                        else if (!casted.VersionChar.HasValue && !VersionCharPropMatcher.Specified)
                                        {
                                            _VersionCharPropMatchResultEnum = MatchResult.SingleElementSequence(prevBs);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach (var _VersionCharPropMatchResult in _VersionCharPropMatchResultEnum)
                                        {
                                            prevBs = _VersionCharPropMatchResult;
                                            IEnumerable<IMatchResult> _XmlDeclarationPropMatchResultEnum;
                                            if (casted.XmlDeclaration.HasValue && XmlDeclarationPropMatcher.Specified)
                                            {
                                                _XmlDeclarationPropMatchResultEnum = XmlDeclarationPropMatcher.Matcher.MultiMatchCompound(casted.XmlDeclaration.Value, prevBs, ctxt);
                                            }
                                            else if (!casted.XmlDeclaration.HasValue && !XmlDeclarationPropMatcher.Specified)
                                            {
                                                _XmlDeclarationPropMatchResultEnum = MatchResult.SingleElementSequence(prevBs);
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                            foreach (var _XmlDeclarationPropMatchResult in _XmlDeclarationPropMatchResultEnum)
                                            {
                                                prevBs = _XmlDeclarationPropMatchResult;
                                                IEnumerable<IMatchResult> _IndentPropMatchResultEnum;
                                                if (casted.Indent.HasValue && IndentPropMatcher.Specified)
                                                {
                                                    _IndentPropMatchResultEnum = IndentPropMatcher.Matcher.MultiMatchCompound(casted.Indent.Value, prevBs, ctxt);
                                                }
                                                else if (!casted.Indent.HasValue && !IndentPropMatcher.Specified)
                                                {
                                                    _IndentPropMatchResultEnum = MatchResult.SingleElementSequence(prevBs);
                                                }
                                                else
                                                {
                                                    yield break;
                                                }
                                                foreach (var _IndentPropMatchResult in _IndentPropMatchResultEnum)
                                                {
                                                    prevBs = _IndentPropMatchResult;
                                                    // Only combinations that made it through all eight
                                                    // levels are yielded, each one carrying the state
                                                    // built up along its path.
                                                    yield return prevBs;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Emits eight &amp;-joined groups in the same order as the checks in Match, so the
            /// text lists the properties in the order they are tested.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdXmlSerialize");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                ///<summary>
                ///Property DocumentContent
                ///</summary>
                builder.Append("@`_.DocumentContent` :");
                this.DocumentContentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                ///<summary>
                ///Property Expr
                ///</summary>
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                ///<summary>
                ///Property AsDataType
                ///</summary>
                builder.Append("@`_.AsDataType` :");
                this.AsDataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                ///<summary>
                ///Property EncodingXml
                ///</summary>
                builder.Append("@`_.EncodingXml` :");
                this.EncodingXmlPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                ///<summary>
                ///Property WithNoBom
                ///</summary>
                builder.Append("@`_.WithNoBom` :");
                this.WithNoBomPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                ///<summary>
                ///Property VersionChar
                ///</summary>
                builder.Append("@`_.VersionChar` :");
                this.VersionCharPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                ///<summary>
                ///Property XmlDeclaration
                ///</summary>
                builder.Append("@`_.XmlDeclaration` :");
                this.XmlDeclarationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                ///<summary>
                ///Property Indent
                ///</summary>
                builder.Append("@`_.Indent` :");
                this.IndentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TdXmlValidateMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Keyword is matched by kind: the node's Keyword.Kind must equal this matcher's Kind
            /// before any value is compared.
            /// </summary>
            private ChoiceMatcher KeywordPropMatcher;
            private IMatcher XmlValueExprPropMatcher;
            private IMatcher XmlValueExpr2PropMatcher;
            /// <summary>
            /// Optional properties. NamespaceValue and XmlValidName are matched as compounds and
            /// Element as an atom, each under the presence rule.
            /// </summary>
            private OptionMatcher NamespaceValuePropMatcher;
            private OptionMatcher ElementPropMatcher;
            private OptionMatcher XmlValidNamePropMatcher;

            /// <summary>
            /// Stores the six sub-matchers in the order that Match checks them: the keyword, the
            /// two required values, and then the three optional ones.
            /// </summary>
            public TdXmlValidateMatcher(ChoiceMatcher KeywordPropMatcher, IMatcher XmlValueExprPropMatcher, IMatcher XmlValueExpr2PropMatcher, OptionMatcher NamespaceValuePropMatcher, OptionMatcher ElementPropMatcher, OptionMatcher XmlValidNamePropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.XmlValueExprPropMatcher = XmlValueExprPropMatcher;
                this.XmlValueExpr2PropMatcher = XmlValueExpr2PropMatcher;
                this.NamespaceValuePropMatcher = NamespaceValuePropMatcher;
                this.ElementPropMatcher = ElementPropMatcher;
                this.XmlValidNamePropMatcher = XmlValidNamePropMatcher;
            }

            /// <summary>
            /// Checks a TdXmlValidate node and fails fast. The Keyword is checked first, then
            /// XmlValueExpr and XmlValueExpr2 as required compounds, then three optional properties
            /// under the presence rule. Each success is combined into matchResult, and the first
            /// failure is returned as is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdXmlValidate)
                {
                    var casted = (TdXmlValidate)compound;
                    var matchResult = new MatchResult(true);
                    IMatchResult partialMatchResult;
                    // Kind tells which of the keyword's two values applies. With matcher Kind 2
                    // and node Kind 2, Value2 is checked with MatchAtom; with node Kind 1 against
                    // matcher Kind 2, this test fails and so does the match. The same inner
                    // Matcher is used for whichever value is selected.
                    if (casted.Keyword.Kind == this.KeywordPropMatcher.Kind)
                    {
                        if (casted.Keyword.Kind == 1)
                        {
                            partialMatchResult = KeywordPropMatcher.Matcher.MatchAtom(casted.Keyword.Value1);
                        }
                        else if (casted.Keyword.Kind == 2)
                        {
                            partialMatchResult = KeywordPropMatcher.Matcher.MatchAtom(casted.Keyword.Value2);
                        }
                        else
                        {
                            // A kind other than 1 or 2 cannot be compared, so it fails even when
                            // both sides agree on it.
                            partialMatchResult = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        // The kinds differ, so the values are not looked at.
                        partialMatchResult = MatchResult.Fail;
                    }
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
                    matchResult = matchResult.Combine(partialMatchResult);
                    // XmlValueExpr and XmlValueExpr2 are both required and each has its own
                    // sub-matcher, so the two values are matched independently of each other.
                    partialMatchResult = this.XmlValueExprPropMatcher.MatchCompound(casted.XmlValueExpr);
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
                    matchResult = matchResult.Combine(partialMatchResult);
                    partialMatchResult = this.XmlValueExpr2PropMatcher.MatchCompound(casted.XmlValueExpr2);
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
                    matchResult = matchResult.Combine(partialMatchResult);
                    if (casted.NamespaceValue.HasValue && NamespaceValuePropMatcher.Specified)
                    {
                        partialMatchResult = NamespaceValuePropMatcher.Matcher.MatchCompound(casted.NamespaceValue.Value);
                    }
                    else if (!casted.NamespaceValue.HasValue && !NamespaceValuePropMatcher.Specified)
                    {
                        partialMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        partialMatchResult = MatchResult.Fail;
                    }
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
                    matchResult = matchResult.Combine(partialMatchResult);
                    if (casted.Element.HasValue && ElementPropMatcher.Specified)
                    {
                        // Element is an atom, so its value goes through MatchAtom; the other
                        // optional properties in this method are compounds.
                        partialMatchResult = ElementPropMatcher.Matcher.MatchAtom(casted.Element.Value);
                    }
                    else if (!casted.Element.HasValue && !ElementPropMatcher.Specified)
                    {
                        partialMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        partialMatchResult = MatchResult.Fail;
                    }
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
                    matchResult = matchResult.Combine(partialMatchResult);
                    if (casted.XmlValidName.HasValue && XmlValidNamePropMatcher.Specified)
                    {
                        partialMatchResult = XmlValidNamePropMatcher.Matcher.MatchCompound(casted.XmlValidName.Value);
                    }
                    else if (!casted.XmlValidName.HasValue && !XmlValidNamePropMatcher.Specified)
                    {
                        partialMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        partialMatchResult = MatchResult.Fail;
                    }
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
                    matchResult = matchResult.Combine(partialMatchResult);
                    // Reached only after all six properties have passed.
                    return matchResult;
                }
                // A node that is not a TdXmlValidate fails without any property being examined.
                return MatchResult.Fail;
            }
        }
    }
}
