/*
 * Pattern matchers for a set of T12Data script AST node types, one nested class per node type.
 * Each class is built with one sub-matcher per node property and offers three operations. Match
 * checks the runtime type and then each property in turn, returning the first failing partial
 * result or the combination of all of them. MultiMatchCompound lazily enumerates every result the
 * sub-matchers allow, threading the caller's current result through nested loops in property
 * order. GenerateMatchinePattern writes a textual form of the same pattern into a shared
 * StringBuilder, and property presence and variant rules are applied the same way in all three
 * operations.
 */
namespace Miberia.T12Data.Script.Ast.AMG;

using System.Diagnostics.CodeAnalysis;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Miberia.T12Data.Sql.Ast;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class TdsTptUnitMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Writes "(TdsTptUnit _: ((@`_.Stats` :", then the Stats sub-pattern, then three closing
        /// parens. Every GenerateMatchinePattern in this class uses this layout: an outer paren
        /// around the node pattern, the type name with "_" for the node, ": (" opening the property
        /// list, and one "(@`_.Prop` : ...)" group per property.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdsTptUnit _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Stats` :");
            // The sub-matcher appends into the same builder, so its text lands between the
            // property label and the closing parens. The call order fixes the text order.
            StatsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            // The three closers balance the "(" before the type name, the "(" in ": (" and the "("
            // opening the Stats group.
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a node type whose properties are not inspected, so the outcome depends only on the
    /// runtime type. The constructor takes no sub-matchers.
    /// </summary>
    public class TdsTptUpdateStandaloneMatcher : BaseTypeMatcher
    {
        public TdsTptUpdateStandaloneMatcher()
        {
        }

        /// <summary>
        /// Because the test uses "is", any TdsTptUpdateStandalone, including a derived type,
        /// succeeds with a fresh true result. Any other compound gets the shared MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is TdsTptUpdateStandalone)
            {
                var asCompound = (TdsTptUpdateStandalone)compound;
                result = new MatchResult(true);
            }
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }
        /// <summary>
        /// For a matching node this yields currBs unchanged exactly once, so the caller's
        /// accumulated result passes straight through. For any other node the iterator ends without
        /// yielding anything.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var result = currBs;

            if (compound is TdsTptUpdateStandalone)
            {
                var asCompound = (TdsTptUpdateStandalone)compound;
                yield return result;
                yield break;
            }
        }

        /// <summary>
        /// With no properties there is no ": (...)" list, and the output is just
        /// "(TdsTptUpdateStandalone _)".
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdsTptUpdateStandalone _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a node whose single ColumnNames property holds one of two variants, chosen through a
    /// ChoiceMatcher.
    /// </summary>
    public class TdsTptUseColumnNamesMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Its Kind names the variant the pattern expects, and its Matcher is applied to that
        /// variant's value.
        /// </summary>
        ChoiceMatcher ColumnNamesPropMatcher;

        public TdsTptUseColumnNamesMatcher(ChoiceMatcher ColumnNamesPropMatcher)
        {
            this.ColumnNamesPropMatcher = ColumnNamesPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is TdsTptUseColumnNames)
            {
                var asCompound = (TdsTptUseColumnNames)compound;
                // Matching starts from a successful empty result, and each property's partial
                // result is combined into it.
                result = new MatchResult(true);
                {
                    IMatchResult partialResult;
                    // The variant must agree before any sub-match runs. For example, a node whose
                    // ColumnNames.Kind is 2 checked against a matcher with Kind 1 fails at once,
                    // and the sub-matcher is never called.
                    if (asCompound.ColumnNames.Kind == ColumnNamesPropMatcher.Kind)
                    {
                        // Kind 1 reads Value1 and Kind 2 reads Value2. Any other Kind fails even
                        // when both sides agree on it.
                        if (asCompound.ColumnNames.Kind == 1)
                        {
                            partialResult = ColumnNamesPropMatcher.Matcher.MatchCompound(asCompound.ColumnNames.Value1);
                        }
                        else if (asCompound.ColumnNames.Kind == 2)
                        {
                            partialResult = ColumnNamesPropMatcher.Matcher.MatchCompound(asCompound.ColumnNames.Value2);
                        }
                        else
                        {
                            partialResult = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    // On failure the sub-matcher's own result is returned, not MatchResult.Fail,
                    // so the caller sees exactly what the property match produced.
                    if (!partialResult.Success)
                        return partialResult;
                    result = result.Combine(partialResult);
                }
            }
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }
        /// <summary>
        /// This is an iterator, so none of this runs until the caller enumerates it. It yields
        /// nothing on a type mismatch, a Kind mismatch or a Kind other than 1 or 2.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var result = currBs;

            if (compound is TdsTptUseColumnNames)
            {
                var asCompound = (TdsTptUseColumnNames)compound;
                if (asCompound.ColumnNames.Kind == ColumnNamesPropMatcher.Kind)
                {
                    IEnumerable<IMatchResult> matchingEnumerator;
                    if (asCompound.ColumnNames.Kind == 1)
                    {
                        // currBs is passed down so the sub-matcher extends the caller's existing
                        // result rather than starting a new one.
                        matchingEnumerator = ColumnNamesPropMatcher.Matcher.MultiMatchCompound(asCompound.ColumnNames.Value1, result, ctxt);
                    }
                    else if (asCompound.ColumnNames.Kind == 2)
                    {
                        matchingEnumerator = ColumnNamesPropMatcher.Matcher.MultiMatchCompound(asCompound.ColumnNames.Value2, result, ctxt);
                    }
                    else
                    {
                        yield break;
                    }
                    // Each alternative from the sub-matcher is yielded as it arrives, so this
                    // yields exactly as many results as the sub-matcher does.
                    foreach (var compoundResult in matchingEnumerator)
                    {
                        result = compoundResult;
                        yield return result;
                    }
                }
            }
        }

        /// <summary>
        /// Same layout as the other patterns, with the ChoiceMatcher writing its own text for the
        /// ColumnNames group.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdsTptUseColumnNames _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.ColumnNames` :");
            ColumnNamesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a node with two properties checked in order: the Keyword atom, then the CharsetId
    /// variant chosen through a ChoiceMatcher.
    /// </summary>
    public class TdsTptUsingCharacterMatcher : BaseTypeMatcher
    {
        IMatcher KeywordPropMatcher;

        ChoiceMatcher CharsetIdPropMatcher;

        public TdsTptUsingCharacterMatcher(IMatcher KeywordPropMatcher, ChoiceMatcher CharsetIdPropMatcher)
        {
            this.KeywordPropMatcher = KeywordPropMatcher;
            this.CharsetIdPropMatcher = CharsetIdPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is TdsTptUsingCharacter)
            {
                var asCompound = (TdsTptUsingCharacter)compound;
                result = new MatchResult(true);
                {
                    IMatchResult partialResult;
                    // Keyword is matched as an atom. A failure here returns before CharsetId is
                    // looked at.
                    partialResult = KeywordPropMatcher.MatchAtom(asCompound.Keyword);
                    if (!partialResult.Success)
                        return partialResult;
                    result = result.Combine(partialResult);
                }
                {
                    IMatchResult partialResult;
                    // The CharsetId variant must agree under the same Kind rule as ColumnNames:
                    // Kind 1 reads Value1, Kind 2 reads Value2, and anything else fails.
                    if (asCompound.CharsetId.Kind == CharsetIdPropMatcher.Kind)
                    {
                        if (asCompound.CharsetId.Kind == 1)
                        {
                            partialResult = CharsetIdPropMatcher.Matcher.MatchCompound(asCompound.CharsetId.Value1);
                        }
                        else if (asCompound.CharsetId.Kind == 2)
                        {
                            partialResult = CharsetIdPropMatcher.Matcher.MatchCompound(asCompound.CharsetId.Value2);
                        }
                        else
                        {
                            partialResult = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if (!partialResult.Success)
                        return partialResult;
                    result = result.Combine(partialResult);
                }
            }
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }
        /// <summary>
        /// Produces the cross product of Keyword and CharsetId alternatives, keyword-major. For
        /// example, 2 keyword results each followed by 3 charset results give 6 yields, in the
        /// order k1c1, k1c2, k1c3, k2c1, k2c2, k2c3.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var result = currBs;

            if (compound is TdsTptUsingCharacter)
            {
                var asCompound = (TdsTptUsingCharacter)compound;
                foreach (var result1 in KeywordPropMatcher.MultiMatchAtom(asCompound.Keyword, result, ctxt))
                {
                    // result is reset from the outer loop variable on every keyword alternative.
                    // That way the overwrite inside the inner loop does not carry into the next
                    // alternative.
                    result = result1;
                    // This check reads only the node and the matcher, never result. If it fails
                    // for the first keyword alternative it would fail for all of them, so leaving
                    // the loop loses nothing.
                    if (asCompound.CharsetId.Kind == CharsetIdPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> matchingEnumerator;
                        if (asCompound.CharsetId.Kind == 1)
                        {
                            // The CharsetId sub-matcher starts from the result produced by the
                            // current keyword alternative, so bindings from Keyword are visible to
                            // it.
                            matchingEnumerator = CharsetIdPropMatcher.Matcher.MultiMatchCompound(asCompound.CharsetId.Value1, result, ctxt);
                        }
                        else if (asCompound.CharsetId.Kind == 2)
                        {
                            matchingEnumerator = CharsetIdPropMatcher.Matcher.MultiMatchCompound(asCompound.CharsetId.Value2, result, ctxt);
                        }
                        else
                        {
                            // break leaves the foreach over keyword results, which ends the
                            // iterator just as yield break would, because nothing follows that
                            // loop.
                            break;
                        }
                        foreach (var result2 in matchingEnumerator)
                        {
                            result = result2;
                            yield return result;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The two property groups are joined with "&amp;" inside the property list, in the same
        /// order Match checks them.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdsTptUsingCharacter _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Keyword` :");
            KeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.CharsetId` :");
            CharsetIdPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a node whose single Literal property is a compound checked by one sub-matcher.
    /// </summary>
    public class TdsTptUsingExtensionMatcher : BaseTypeMatcher
    {
        IMatcher LiteralPropMatcher;

        public TdsTptUsingExtensionMatcher(IMatcher LiteralPropMatcher)
        {
            this.LiteralPropMatcher = LiteralPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is TdsTptUsingExtension)
            {
                var asCompound = (TdsTptUsingExtension)compound;
                result = new MatchResult(true);
                {
                    IMatchResult partialResult;
                    // Literal is a compound, so MatchCompound is used rather than MatchAtom.
                    partialResult = LiteralPropMatcher.MatchCompound(asCompound.Literal);
                    if (!partialResult.Success)
                        return partialResult;
                    result = result.Combine(partialResult);
                }
            }
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var result = currBs;

            if (compound is TdsTptUsingExtension)
            {
                var asCompound = (TdsTptUsingExtension)compound;
                // Each Literal alternative, already extended from currBs by the sub-matcher, is
                // yielded in turn.
                foreach (var result1 in LiteralPropMatcher.MultiMatchCompound(asCompound.Literal, result, ctxt))
                {
                    result = result1;
                    yield return result;
                }
            }
        }

        /// <summary>
        /// Writes a single property group for Literal.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdsTptUsingExtension _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Literal` :");
            LiteralPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a node whose single Expression property is a compound checked by one sub-matcher.
    /// </summary>
    public class TdsTptValueExpressionAsMatcher : BaseTypeMatcher
    {
        IMatcher ExpressionPropMatcher;

        public TdsTptValueExpressionAsMatcher(IMatcher ExpressionPropMatcher)
        {
            this.ExpressionPropMatcher = ExpressionPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is TdsTptValueExpressionAs)
            {
                var asCompound = (TdsTptValueExpressionAs)compound;
                result = new MatchResult(true);
                {
                    IMatchResult partialResult;
                    // The node matches exactly when the Expression sub-match succeeds, and the
                    // result carries whatever that sub-match combined in.
                    partialResult = ExpressionPropMatcher.MatchCompound(asCompound.Expression);
                    if (!partialResult.Success)
                        return partialResult;
                    result = result.Combine(partialResult);
                }
            }
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var result = currBs;

            if (compound is TdsTptValueExpressionAs)
            {
                var asCompound = (TdsTptValueExpressionAs)compound;
                // Yields once per Expression alternative, each extending currBs.
                foreach (var result1 in ExpressionPropMatcher.MultiMatchCompound(asCompound.Expression, result, ctxt))
                {
                    result = result1;
                    yield return result;
                }
            }
        }

        /// <summary>
        /// Writes a single property group for Expression.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdsTptValueExpressionAs _");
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
    /// Matches a node with a required AttributeName compound, an optional Equals atom and an
    /// optional Value compound, checked in that order.
    /// </summary>
    public class TdsTptVarcharAttributeDeclarationMatcher : BaseTypeMatcher
    {
        IMatcher AttributeNamePropMatcher;

        /// <summary>
        /// An OptionMatcher's Specified flag says whether the pattern expects the property to be
        /// present. Its Matcher is consulted only when the property is present on both sides.
        /// </summary>
        OptionMatcher EqualsPropMatcher;

        OptionMatcher ValuePropMatcher;

        public TdsTptVarcharAttributeDeclarationMatcher(IMatcher AttributeNamePropMatcher, OptionMatcher EqualsPropMatcher, OptionMatcher ValuePropMatcher)
        {
            this.AttributeNamePropMatcher = AttributeNamePropMatcher;
            this.EqualsPropMatcher = EqualsPropMatcher;
            this.ValuePropMatcher = ValuePropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is TdsTptVarcharAttributeDeclaration)
            {
                var asCompound = (TdsTptVarcharAttributeDeclaration)compound;
                result = new MatchResult(true);
                {
                    IMatchResult partialResult;
                    partialResult = AttributeNamePropMatcher.MatchCompound(asCompound.AttributeName);
                    if (!partialResult.Success)
                        return partialResult;
                    result = result.Combine(partialResult);
                }
                {
                    IMatchResult partialResult;
                    // There are four cases. Present and specified runs the sub-matcher. Absent and
                    // unspecified succeeds. Present but unspecified, or absent but specified,
                    // fails. For example, a node carrying Equals checked against a pattern that
                    // leaves Equals unspecified fails here.
                    if (asCompound.Equals.HasValue && EqualsPropMatcher.Specified)
                    {
                        partialResult = EqualsPropMatcher.Matcher.MatchAtom(asCompound.Equals.Value);
                    }
                    else if (!asCompound.Equals.HasValue && !EqualsPropMatcher.Specified)
                    {
                        // When the property is absent on both sides, it contributes only a plain
                        // true result to the combination.
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if (!partialResult.Success)
                        return partialResult;
                    result = result.Combine(partialResult);
                }
                {
                    IMatchResult partialResult;
                    // Value follows the same four-way presence rule as Equals, with MatchCompound
                    // because Value is a compound.
                    if (asCompound.Value.HasValue && ValuePropMatcher.Specified)
                    {
                        partialResult = ValuePropMatcher.Matcher.MatchCompound(asCompound.Value.Value);
                    }
                    else if (!asCompound.Value.HasValue && !ValuePropMatcher.Specified)
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if (!partialResult.Success)
                        return partialResult;
                    result = result.Combine(partialResult);
                }
            }
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }
        /// <summary>
        /// Three nested levels, one per property in declaration order. Each level starts from the
        /// result produced by the level above and feeds its alternatives to the level below.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var result = currBs;

            if (compound is TdsTptVarcharAttributeDeclaration)
            {
                var asCompound = (TdsTptVarcharAttributeDeclaration)compound;
                foreach (var result1 in AttributeNamePropMatcher.MultiMatchCompound(asCompound.AttributeName, result, ctxt))
                {
                    result = result1;
                    {
                        IEnumerable<IMatchResult> matchingEnumerator1;
                        if (asCompound.Equals.HasValue && EqualsPropMatcher.Specified)
                        {
                            matchingEnumerator1 = EqualsPropMatcher.Matcher.MultiMatchAtom(asCompound.Equals.Value, result, ctxt);
                        }
                        else if (!asCompound.Equals.HasValue && !EqualsPropMatcher.Specified)
                        {
                            // The one-element sequence makes the inner loop run exactly once and
                            // pass the current result on unchanged.
                            matchingEnumerator1 = MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // break leaves the foreach over AttributeName results. The presence
                            // check reads nothing from result, so it fails on the first
                            // alternative, before anything is yielded.
                            break;
                        }
                        foreach (var result1_1 in matchingEnumerator1)
                        {
                            // Resetting result here keeps a Value alternative from one Equals
                            // alternative from leaking into the next.
                            result = result1_1;
                            IEnumerable<IMatchResult> matchingEnumerator;
                            if (asCompound.Value.HasValue && ValuePropMatcher.Specified)
                            {
                                matchingEnumerator = ValuePropMatcher.Matcher.MultiMatchCompound(asCompound.Value.Value, result, ctxt);
                            }
                            else if (!asCompound.Value.HasValue && !ValuePropMatcher.Specified)
                            {
                                matchingEnumerator = MatchResult.SingleElementSequence(result);
                            }
                            else
                            {
                                // yield break ends the whole iterator. Like the Equals check, this
                                // presence check does not depend on result, so it is reached on
                                // the first pass, before any yield.
                                yield break;
                            }
                            foreach (var result2 in matchingEnumerator)
                            {
                                result = result2;
                                yield return result;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Three property groups joined by "&amp;". The OptionMatchers write their own text,
        /// whether or not they are specified.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdsTptVarcharAttributeDeclaration _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.AttributeName` :");
            AttributeNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Equals` :");
            EqualsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Value` :");
            ValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a node whose single OperatorSpec property is a compound checked by one sub-matcher.
    /// </summary>
    public class TdsTptViaOperatorMatcher : BaseTypeMatcher
    {
        IMatcher OperatorSpecPropMatcher;

        public TdsTptViaOperatorMatcher(IMatcher OperatorSpecPropMatcher)
        {
            this.OperatorSpecPropMatcher = OperatorSpecPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is TdsTptViaOperator)
            {
                var asCompound = (TdsTptViaOperator)compound;
                result = new MatchResult(true);
                {
                    IMatchResult partialResult;
                    // The node matches exactly when the OperatorSpec sub-match succeeds, and that
                    // sub-result is combined into the true starting result.
                    partialResult = OperatorSpecPropMatcher.MatchCompound(asCompound.OperatorSpec);
                    if (!partialResult.Success)
                        return partialResult;
                    result = result.Combine(partialResult);
                }
            }
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var result = currBs;

            if (compound is TdsTptViaOperator)
            {
                var asCompound = (TdsTptViaOperator)compound;
                // Yields once per OperatorSpec alternative, each extending currBs.
                foreach (var result1 in OperatorSpecPropMatcher.MultiMatchCompound(asCompound.OperatorSpec, result, ctxt))
                {
                    result = result1;
                    yield return result;
                }
            }
        }

        /// <summary>
        /// Writes a single property group for OperatorSpec.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdsTptViaOperator _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.OperatorSpec` :");
            OperatorSpecPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a node with two required atoms, Exit and Name, followed by an optional compound
    /// Text, checked in that order.
    /// </summary>
    public class TdsTPumpExitMatcher : BaseTypeMatcher
    {
        IMatcher ExitPropMatcher;

        IMatcher NamePropMatcher;

        OptionMatcher TextPropMatcher;

        public TdsTPumpExitMatcher(IMatcher ExitPropMatcher, IMatcher NamePropMatcher, OptionMatcher TextPropMatcher)
        {
            this.ExitPropMatcher = ExitPropMatcher;
            this.NamePropMatcher = NamePropMatcher;
            this.TextPropMatcher = TextPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is TdsTPumpExit)
            {
                var asCompound = (TdsTPumpExit)compound;
                result = new MatchResult(true);
                {
                    IMatchResult partialResult;
                    // Exit and Name are both atoms, so MatchAtom is used for them. A failure on
                    // Exit returns before Name is checked.
                    partialResult = ExitPropMatcher.MatchAtom(asCompound.Exit);
                    if (!partialResult.Success)
                        return partialResult;
                    result = result.Combine(partialResult);
                }
                {
                    IMatchResult partialResult;
                    partialResult = NamePropMatcher.MatchAtom(asCompound.Name);
                    if (!partialResult.Success)
                        return partialResult;
                    result = result.Combine(partialResult);
                }
                {
                    IMatchResult partialResult;
                    // Text uses the OptionMatcher presence rule: present on both sides runs the
                    // sub-matcher, absent on both sides succeeds, and a mismatch fails.
                    if (asCompound.Text.HasValue && TextPropMatcher.Specified)
                    {
                        partialResult = TextPropMatcher.Matcher.MatchCompound(asCompound.Text.Value);
                    }
                    else if (!asCompound.Text.HasValue && !TextPropMatcher.Specified)
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if (!partialResult.Success)
                        return partialResult;
                    result = result.Combine(partialResult);
                }
            }
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var result = currBs;

            if (compound is TdsTPumpExit)
            {
                var asCompound = (TdsTPumpExit)compound;
                // Three nested levels, Exit, then Name, then Text. The number of yields is the
                // product of the alternatives at each level, with Exit alternatives outermost.
                foreach (var result1 in ExitPropMatcher.MultiMatchAtom(asCompound.Exit, result, ctxt))
                {
                    result = result1;
                    foreach (var result2 in NamePropMatcher.MultiMatchAtom(asCompound.Name, result, ctxt))
                    {
                        result = result2;
                        IEnumerable<IMatchResult> matchingEnumerator;
                        if (asCompound.Text.HasValue && TextPropMatcher.Specified)
                        {
                            matchingEnumerator = TextPropMatcher.Matcher.MultiMatchCompound(asCompound.Text.Value, result, ctxt);
                        }
                        else if (!asCompound.Text.HasValue && !TextPropMatcher.Specified)
                        {
                            // With Text absent on both sides, the inner loop runs once and yields
                            // the result from the Name level unchanged.
                            matchingEnumerator = MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // Text presence does not depend on result, so a mismatch is met on the
                            // first Name alternative, before anything is yielded, and ends the
                            // iterator.
                            yield break;
                        }
                        foreach (var result3 in matchingEnumerator)
                        {
                            result = result3;
                            yield return result;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes three property groups, Exit, Name and Text, joined by "&amp;" in the order they
        /// are matched.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdsTPumpExit _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Exit` :");
            ExitPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Text` :");
            TextPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a node whose single Message property is a compound checked by one sub-matcher.
    /// </summary>
    public class TdsTPumpMsgMatcher : BaseTypeMatcher
    {
        IMatcher MessagePropMatcher;

        public TdsTPumpMsgMatcher(IMatcher MessagePropMatcher)
        {
            this.MessagePropMatcher = MessagePropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is TdsTPumpMsg)
            {
                var asCompound = (TdsTPumpMsg)compound;
                result = new MatchResult(true);
                {
                    IMatchResult partialResult;
                    // The node matches exactly when the Message sub-match succeeds, and that
                    // sub-result is combined into the true starting result.
                    partialResult = MessagePropMatcher.MatchCompound(asCompound.Message);
                    if (!partialResult.Success)
                        return partialResult;
                    result = result.Combine(partialResult);
                }
            }
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var result = currBs;

            if (compound is TdsTPumpMsg)
            {
                var asCompound = (TdsTPumpMsg)compound;
                // Yields once per Message alternative, each extending currBs.
                foreach (var result1 in MessagePropMatcher.MultiMatchCompound(asCompound.Message, result, ctxt))
                {
                    result = result1;
                    yield return result;
                }
            }
        }

        /// <summary>
        /// Writes a single property group for Message.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdsTPumpMsg _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Message` :");
            MessagePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    public partial class TdsTPumpNameMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// The optional Point property, governed by the same Specified-versus-present rule as the
        /// other OptionMatchers.
        /// </summary>
        OptionMatcher PointPropMatcher;

        /// <summary>
        /// The JobName property, which the pattern always checks.
        /// </summary>
        IMatcher JobNamePropMatcher;

        /// <summary>
        /// The constructor only stores the two sub-matchers, with Point first, then JobName.
        /// </summary>
        public TdsTPumpNameMatcher(OptionMatcher PointPropMatcher, IMatcher JobNamePropMatcher)
        {
            this.PointPropMatcher = PointPropMatcher;
            this.JobNamePropMatcher = JobNamePropMatcher;
        }
    }
}
