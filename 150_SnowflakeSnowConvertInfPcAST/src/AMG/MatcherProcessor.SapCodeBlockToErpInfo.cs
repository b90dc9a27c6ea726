/*
 * Structural matchers for several InfPc AST node types check whether a node of one exact type has
 * properties that satisfy a matcher supplied for each property. Each matcher class receives its
 * property matchers through its constructor and uses them in up to three ways. Match returns one
 * result and stops at the first failing property. MultiMatchCompound yields every combination of
 * results by nesting one loop per property and passing the running result inward.
 * GenerateMatchinePattern appends a textual pattern to a caller-supplied StringBuilder. Optional
 * node properties are paired with an OptionMatcher, which passes only when the node value's
 * presence agrees with whether the pattern specified one.
 */
using System.Diagnostics.CodeAnalysis;
namespace Snowflake.SnowConvert.InfPc.AST.AMG;

[ExcludeFromCodeCoverage]
public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
    /// <summary>
    /// Matcher for InfPcSapCodeBlock
    /// </summary>
    public class InfPcSapCodeBlockMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// Name is checked first in both Match and MultiMatchCompound, so a Name failure means no
        /// other property matcher is called.
        /// </summary>
        private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
        /// <summary>
        /// Specified tells whether the pattern gave a Description; the inner Matcher is consulted
        /// only when that holds and the node also has a Description.
        /// </summary>
        private Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher;
        /// <summary>
        /// Follows the same presence-and-value rule as DescriptionPropMatcher, applied to
        /// CodeBlockContent.
        /// </summary>
        private Zenletia.Common.Tools.Matching.OptionMatcher CodeBlockContentPropMatcher;
        /// <summary>
        /// This is checked last, so in MultiMatchCompound its results are the values the method
        /// yields.
        /// </summary>
        private Zenletia.Common.Tools.Matching.IMatcher DsqInstNamePropMatcher;

        /// <summary>
        /// The four matchers are stored as given and none is checked for null here. A null argument
        /// throws only when a matching method dereferences it.
        /// </summary>
        public InfPcSapCodeBlockMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CodeBlockContentPropMatcher, Zenletia.Common.Tools.Matching.IMatcher DsqInstNamePropMatcher)
        {
            this.NamePropMatcher = NamePropMatcher;
            this.DescriptionPropMatcher = DescriptionPropMatcher;
            this.CodeBlockContentPropMatcher = CodeBlockContentPropMatcher;
            this.DsqInstNamePropMatcher = DsqInstNamePropMatcher;
        }

        /// <summary>
        /// A node that is not an InfPcSapCodeBlock fails at once. Otherwise the method starts from
        /// a successful result and folds each property result in with Combine. The first failing
        /// property result is returned unchanged, so later properties are never examined and the
        /// combined result so far is discarded. Example: Name succeeds, but the node has a
        /// Description while DescriptionPropMatcher is not Specified. The Fail result is returned,
        /// and the CodeBlockContent and DsqInstName matchers are never called.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult rslt;
            if (compound is Snowflake.SnowConvert.InfPc.AST.InfPcSapCodeBlock)
            {
                Snowflake.SnowConvert.InfPc.AST.InfPcSapCodeBlock Val1 = ((Snowflake.SnowConvert.InfPc.AST.InfPcSapCodeBlock)compound);
                Zenletia.Common.Tools.Matching.IMatchResult rslt2;
                // Starting from success makes Combine accumulate, so a full match returns what
                // every property matcher contributed.
                rslt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                // matching Name
                rslt2 = NamePropMatcher.MatchCompound(Val1.Name);
                // Callers receive the failing sub-result itself, not the partially combined rslt.
                if ((!rslt2.Success))
                {
                    return rslt2;
                }
                rslt = rslt.Combine(rslt2);
                // matching Value of required property Description
                if (Val1.Description.HasValue && DescriptionPropMatcher.Specified)
                {
                    // When both sides are present, the decision is delegated to the wrapped
                    // matcher on the unwrapped value.
                    rslt2 = DescriptionPropMatcher.Matcher.MatchCompound(Val1.Description.Value);
                }
                else if (!Val1.Description.HasValue && !DescriptionPropMatcher.Specified)
                {
                    // When neither side is present, the property counts as matched. An example is
                    // a node without a Description checked against a pattern that leaves
                    // Description unspecified.
                    rslt2 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    // When exactly one side is present, the match fails. This covers a node value
                    // the pattern does not mention and a pattern value the node lacks.
                    rslt2 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if ((!rslt2.Success))
                {
                    return rslt2;
                }
                rslt = rslt.Combine(rslt2);
                // matching Value of required property CodeBlockContent
                if (Val1.CodeBlockContent.HasValue && CodeBlockContentPropMatcher.Specified)
                {
                    // CodeBlockContent uses the same three-way presence rule as Description.
                    rslt2 = CodeBlockContentPropMatcher.Matcher.MatchCompound(Val1.CodeBlockContent.Value);
                }
                else if (!Val1.CodeBlockContent.HasValue && !CodeBlockContentPropMatcher.Specified)
                {
                    rslt2 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    rslt2 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if ((!rslt2.Success))
                {
                    return rslt2;
                }
                rslt = rslt.Combine(rslt2);
                // matching DsqInstName
                rslt2 = DsqInstNamePropMatcher.MatchCompound(Val1.DsqInstName);
                if ((!rslt2.Success))
                {
                    return rslt2;
                }
                // Execution gets here only when all four properties matched.
                rslt = rslt.Combine(rslt2);
            }
            else
            {
                // Any other node type fails before any property matcher runs.
                rslt = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            return rslt;
        }

        /// <summary>
        /// Produces every way the node can match, continuing from currBs, the result the caller has
        /// built so far. Each property gets a nested foreach over its matcher's results, and the
        /// current outer element is passed into the next matcher. Each yielded value is therefore
        /// one consistent path through all four properties. Example: if Name yields 2 results and
        /// each later property yields 1 per input, two results come out, one per Name result.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            // rslt carries the running state inward. Each loop overwrites it with its own element
            // before calling the next matcher.
            Zenletia.Common.Tools.Matching.IMatchResult rslt = currBs;
            if (compound is Snowflake.SnowConvert.InfPc.AST.InfPcSapCodeBlock)
            {
                Snowflake.SnowConvert.InfPc.AST.InfPcSapCodeBlock Val1 = ((Snowflake.SnowConvert.InfPc.AST.InfPcSapCodeBlock)compound);
                // matching Name
                foreach (Zenletia.Common.Tools.Matching.IMatchResult rslt3 in NamePropMatcher.MultiMatchCompound(Val1.Name, rslt, ctxt))
                {
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> descriptionResults;
                    // Reassigning rslt first makes the Description matcher continue from this Name
                    // result, not from a value an inner loop left behind.
                    rslt = rslt3;
                    // matching Value of required property Description
                    if (Val1.Description.HasValue && DescriptionPropMatcher.Specified)
                    {
                        // The nested result sequence is built from this path's state, so
                        // alternatives found under Description stay tied to this Name result.
                        descriptionResults = DescriptionPropMatcher.Matcher.MultiMatchCompound(Val1.Description.Value, rslt, ctxt);
                    }
                    else if (!Val1.Description.HasValue && !DescriptionPropMatcher.Specified)
                    {
                        // When both sides are absent, the current result passes through as a
                        // one-element sequence, so the nesting below is unchanged.
                        descriptionResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(rslt);
                    }
                    else
                    {
                        // A presence mismatch leaves the Name loop, which ends the sequence. The
                        // condition does not depend on the Name result, so it triggers on the
                        // first iteration and nothing is yielded.
                        break;
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult rslt4 in descriptionResults)
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> codeBlockContentResults;
                        // Each Description alternative restarts the CodeBlockContent step from its
                        // own state.
                        rslt = rslt4;
                        // matching Value of required property CodeBlockContent
                        if (Val1.CodeBlockContent.HasValue && CodeBlockContentPropMatcher.Specified)
                        {
                            codeBlockContentResults = CodeBlockContentPropMatcher.Matcher.MultiMatchCompound(Val1.CodeBlockContent.Value, rslt, ctxt);
                        }
                        else if (!Val1.CodeBlockContent.HasValue && !CodeBlockContentPropMatcher.Specified)
                        {
                            // When both sides are absent, the state passes through unchanged, as
                            // it does for Description.
                            codeBlockContentResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(rslt);
                        }
                        else
                        {
                            // This ends the whole enumeration, not just this loop. Because the
                            // mismatch is the same for every Description result, nothing has been
                            // yielded when it runs.
                            yield break;
                        }
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult rslt5 in codeBlockContentResults)
                        {
                            rslt = rslt5;
                            // matching DsqInstName
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult rslt2 in DsqInstNamePropMatcher.MultiMatchCompound(Val1.DsqInstName, rslt, ctxt))
                            {
                                rslt = rslt2;
                                // Results come out in nested-loop order, with Name alternatives
                                // outermost and DsqInstName alternatives innermost.
                                yield return rslt;
                            }
                        }
                    }
                }
            }
            else
            {
                // A node of the wrong type yields an empty sequence.
                yield break;
            }
        }

        /// <summary>
        /// Appends to the builder and never clears it, so the text can be embedded in a larger
        /// pattern. If the four matchers write N, D, C and I, the output is (InfPcSapCodeBlock _:
        /// ((@`_.Name` :N)&amp;(@`_.Description` :D)&amp;(@`_.CodeBlockContent`
        /// :C)&amp;(@`_.DsqInstName` :I))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfPcSapCodeBlock _");
            // This opens the group that holds all property clauses; it is closed just before the
            // outer parenthesis at the end.
            builder.Append(": (");
            // matching Name
            builder.Append("(");
            builder.Append("@`_.Name` :");
            NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // Clauses are joined by an ampersand placed between groups only, so the DsqInstName
            // group has no trailing one.
            builder.Append("&");
            // matching Description
            builder.Append("(");
            builder.Append("@`_.Description` :");
            // The OptionMatcher itself is asked for its text rather than its inner Matcher, so
            // this clause is emitted whether or not the option was specified.
            DescriptionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            // matching CodeBlockContent
            builder.Append("(");
            builder.Append("@`_.CodeBlockContent` :");
            CodeBlockContentPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            // matching DsqInstName
            builder.Append("(");
            builder.Append("@`_.DsqInstName` :");
            DsqInstNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // The two final closers end the clause group opened after the colon and then the outer
            // parenthesis.
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matcher for InfPcSapFuncInstanceParam
    /// </summary>
    public class InfPcSapFuncInstanceParamMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
        private Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher;
        private Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher;
        private Zenletia.Common.Tools.Matching.IMatcher ValueTypePropMatcher;
        /// <summary>
        /// This is a sequence matcher over the FuncInstanceParamFlds list, called with a start
        /// index plus the whole list rather than with a single compound.
        /// </summary>
        private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapFuncInstanceParamFld> FuncInstanceParamFldsPropMatcher;

        /// <summary>
        /// The five matchers are stored unchecked; Value is the only optional property.
        /// </summary>
        public InfPcSapFuncInstanceParamMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ValueTypePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapFuncInstanceParamFld> FuncInstanceParamFldsPropMatcher)
        {
            this.NamePropMatcher = NamePropMatcher;
            this.TypePropMatcher = TypePropMatcher;
            this.ValuePropMatcher = ValuePropMatcher;
            this.ValueTypePropMatcher = ValueTypePropMatcher;
            this.FuncInstanceParamFldsPropMatcher = FuncInstanceParamFldsPropMatcher;
        }

        /// <summary>
        /// Follows the same fail-fast scheme as the code-block matcher, over Name, Type, Value,
        /// ValueType and FuncInstanceParamFlds in that order. Value uses the presence rule, and the
        /// fields list is matched as a sequence. Example: a node with no Value, checked against an
        /// unspecified ValuePropMatcher, passes that step and goes on to ValueType.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult rslt;
            if (compound is Snowflake.SnowConvert.InfPc.AST.InfPcSapFuncInstanceParam)
            {
                Snowflake.SnowConvert.InfPc.AST.InfPcSapFuncInstanceParam Val1 = ((Snowflake.SnowConvert.InfPc.AST.InfPcSapFuncInstanceParam)compound);
                Zenletia.Common.Tools.Matching.IMatchResult rslt2;
                rslt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                // matching Name
                rslt2 = NamePropMatcher.MatchCompound(Val1.Name);
                if ((!rslt2.Success))
                {
                    return rslt2;
                }
                rslt = rslt.Combine(rslt2);
                // matching Type
                rslt2 = TypePropMatcher.MatchCompound(Val1.Type);
                if ((!rslt2.Success))
                {
                    return rslt2;
                }
                rslt = rslt.Combine(rslt2);
                // matching Value of required property Value
                if (Val1.Value.HasValue && ValuePropMatcher.Specified)
                {
                    // When both the node value and the pattern are present, the wrapped matcher
                    // decides on the unwrapped Value.
                    rslt2 = ValuePropMatcher.Matcher.MatchCompound(Val1.Value.Value);
                }
                else if (!Val1.Value.HasValue && !ValuePropMatcher.Specified)
                {
                    // When both are absent, the step succeeds without calling any matcher.
                    rslt2 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    // When only one side has a Value, the step fails and later properties are
                    // skipped.
                    rslt2 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if ((!rslt2.Success))
                {
                    return rslt2;
                }
                rslt = rslt.Combine(rslt2);
                // matching ValueType
                rslt2 = ValueTypePropMatcher.MatchCompound(Val1.ValueType);
                if ((!rslt2.Success))
                {
                    return rslt2;
                }
                rslt = rslt.Combine(rslt2);
                // matching FuncInstanceParamFlds
                rslt2 = FuncInstanceParamFldsPropMatcher.Match(0, Val1.FuncInstanceParamFlds);
                if ((!rslt2.Success))
                {
                    return rslt2;
                }
                rslt = rslt.Combine(rslt2);
            }
            else
            {
                rslt = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            return rslt;
        }

        /// <summary>
        /// Nests five loops, one per property, and passes the running result from each level into
        /// the next. The number of yielded results is the sum, over all paths, of the products of
        /// alternatives at each level. Example: Name gives 1, Type gives 2, Value and ValueType
        /// give 1 each, and the list gives 3 per input, so 6 results are yielded.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult rslt = currBs;
            if (compound is Snowflake.SnowConvert.InfPc.AST.InfPcSapFuncInstanceParam)
            {
                Snowflake.SnowConvert.InfPc.AST.InfPcSapFuncInstanceParam Val1 = ((Snowflake.SnowConvert.InfPc.AST.InfPcSapFuncInstanceParam)compound);
                // matching Name
                foreach (Zenletia.Common.Tools.Matching.IMatchResult rslt3 in NamePropMatcher.MultiMatchCompound(Val1.Name, rslt, ctxt))
                {
                    // Setting rslt first keeps each Name alternative independent of values left by
                    // inner loops.
                    rslt = rslt3;
                    // matching Type
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult rslt4 in TypePropMatcher.MultiMatchCompound(Val1.Type, rslt, ctxt))
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> valueResults;
                        rslt = rslt4;
                        // matching Value of required property Value
                        if (Val1.Value.HasValue && ValuePropMatcher.Specified)
                        {
                            valueResults = ValuePropMatcher.Matcher.MultiMatchCompound(Val1.Value.Value, rslt, ctxt);
                        }
                        else if (!Val1.Value.HasValue && !ValuePropMatcher.Specified)
                        {
                            // When both sides are absent, a single pass-through element keeps the
                            // ValueType and list loops running on the unchanged state.
                            valueResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(rslt);
                        }
                        else
                        {
                            // Here the Value mismatch is detected two loops deep and ends the
                            // whole iterator. The condition is the same on every path, so nothing
                            // is yielded first.
                            yield break;
                        }
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult rslt5 in valueResults)
                        {
                            rslt = rslt5;
                            // matching ValueType
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult rslt6 in ValueTypePropMatcher.MultiMatchCompound(Val1.ValueType, rslt, ctxt))
                            {
                                rslt = rslt6;
                                // matching FuncInstanceParamFlds
                                foreach (Zenletia.Common.Tools.Matching.IMatchResult rslt2 in FuncInstanceParamFldsPropMatcher.MultiMatch(0, Val1.FuncInstanceParamFlds, rslt, ctxt))
                                {
                                    rslt = rslt2;
                                    // Each yielded value carries the state after all five
                                    // properties matched along one path.
                                    yield return rslt;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // A node of any other type yields nothing.
                yield break;
            }
        }

        /// <summary>
        /// Appends five clauses with the same layout as the other patterns. If the matchers write
        /// N, T, V, VT and F, the output is (InfPcSapFuncInstanceParam _: ((@`_.Name`
        /// :N)&amp;(@`_.Type` :T)&amp;(@`_.Value` :V)&amp;(@`_.ValueType`
        /// :VT)&amp;(@`_.FuncInstanceParamFlds` :F))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfPcSapFuncInstanceParam _");
            builder.Append(": (");
            // matching Name
            builder.Append("(");
            builder.Append("@`_.Name` :");
            NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            // matching Type
            builder.Append("(");
            builder.Append("@`_.Type` :");
            TypePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            // matching Value
            builder.Append("(");
            builder.Append("@`_.Value` :");
            // As with the other optional properties, the OptionMatcher renders itself, so the
            // Value clause is always present in the text.
            ValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            // matching ValueType
            builder.Append("(");
            builder.Append("@`_.ValueType` :");
            ValueTypePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            // matching FuncInstanceParamFlds
            builder.Append("(");
            builder.Append("@`_.FuncInstanceParamFlds` :");
            // The sequence matcher writes its own text for the list, inside the
            // FuncInstanceParamFlds clause.
            FuncInstanceParamFldsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matcher for InfPcSapFuncInstanceParamFld
    /// </summary>
    public class InfPcSapFuncInstanceParamFldMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// The first of three property matchers; Value in between is the only optional one.
        /// </summary>
        private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
        private Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher;
        private Zenletia.Common.Tools.Matching.IMatcher ValueTypePropMatcher;

        /// <summary>
        /// The three matchers are stored as given without null checks.
        /// </summary>
        public InfPcSapFuncInstanceParamFldMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ValueTypePropMatcher)
        {
            this.NamePropMatcher = NamePropMatcher;
            this.ValuePropMatcher = ValuePropMatcher;
            this.ValueTypePropMatcher = ValueTypePropMatcher;
        }

        /// <summary>
        /// Checks Name, then Value under the presence rule, then ValueType, and returns the first
        /// failing sub-result unchanged. Example: the pattern specifies a Value but the node has
        /// none, so Fail is returned and the ValueType matcher is never called.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult rslt;
            if (compound is Snowflake.SnowConvert.InfPc.AST.InfPcSapFuncInstanceParamFld)
            {
                Snowflake.SnowConvert.InfPc.AST.InfPcSapFuncInstanceParamFld Val1 = ((Snowflake.SnowConvert.InfPc.AST.InfPcSapFuncInstanceParamFld)compound);
                Zenletia.Common.Tools.Matching.IMatchResult rslt2;
                rslt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                // matching Name
                rslt2 = NamePropMatcher.MatchCompound(Val1.Name);
                if ((!rslt2.Success))
                {
                    return rslt2;
                }
                rslt = rslt.Combine(rslt2);
                // matching Value of required property Value
                if (Val1.Value.HasValue && ValuePropMatcher.Specified)
                {
                    // When both sides are present, the wrapped matcher compares the unwrapped
                    // Value.
                    rslt2 = ValuePropMatcher.Matcher.MatchCompound(Val1.Value.Value);
                }
                else if (!Val1.Value.HasValue && !ValuePropMatcher.Specified)
                {
                    // When both sides are absent, the step succeeds.
                    rslt2 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    // When only one side is present, the match fails.
                    rslt2 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if ((!rslt2.Success))
                {
                    return rslt2;
                }
                rslt = rslt.Combine(rslt2);
                // matching ValueType
                rslt2 = ValueTypePropMatcher.MatchCompound(Val1.ValueType);
                if ((!rslt2.Success))
                {
                    return rslt2;
                }
                // Reached only when all three properties matched, so rslt holds their combined
                // contributions.
                rslt = rslt.Combine(rslt2);
            }
            else
            {
                rslt = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            return rslt;
        }

        /// <summary>
        /// Produces every match path through Name, Value and ValueType, continuing from currBs.
        /// Each Name alternative is carried into Value and then ValueType, and one result is
        /// yielded per complete path.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult rslt = currBs;
            if (compound is Snowflake.SnowConvert.InfPc.AST.InfPcSapFuncInstanceParamFld)
            {
                Snowflake.SnowConvert.InfPc.AST.InfPcSapFuncInstanceParamFld Val1 = ((Snowflake.SnowConvert.InfPc.AST.InfPcSapFuncInstanceParamFld)compound);
                // matching Name
                foreach (Zenletia.Common.Tools.Matching.IMatchResult rslt3 in NamePropMatcher.MultiMatchCompound(Val1.Name, rslt, ctxt))
                {
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> valueResults;
                    // rslt is reset to this Name alternative before the Value step, so paths do
                    // not leak state into each other.
                    rslt = rslt3;
                    // matching Value of required property Value
                    if (Val1.Value.HasValue && ValuePropMatcher.Specified)
                    {
                        valueResults = ValuePropMatcher.Matcher.MultiMatchCompound(Val1.Value.Value, rslt, ctxt);
                    }
                    else if (!Val1.Value.HasValue && !ValuePropMatcher.Specified)
                    {
                        // When both sides are absent, the unchanged state is wrapped as a
                        // one-element sequence so the ValueType loop still runs once.
                        valueResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(rslt);
                    }
                    else
                    {
                        // A presence mismatch leaves the Name loop, and the method then ends.
                        // Because the mismatch is the same for every Name result, the sequence is
                        // empty.
                        break;
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult rslt4 in valueResults)
                    {
                        rslt = rslt4;
                        // matching ValueType
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult rslt2 in ValueTypePropMatcher.MultiMatchCompound(Val1.ValueType, rslt, ctxt))
                        {
                            rslt = rslt2;
                            // Yielded in nested order, with Name alternatives outermost.
                            yield return rslt;
                        }
                    }
                }
            }
            else
            {
                // A node of the wrong type yields an empty sequence.
                yield break;
            }
        }

        /// <summary>
        /// If the matchers write N, V and VT, this appends (InfPcSapFuncInstanceParamFld _:
        /// ((@`_.Name` :N)&amp;(@`_.Value` :V)&amp;(@`_.ValueType` :VT))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfPcSapFuncInstanceParamFld _");
            builder.Append(": (");
            // matching Name
            builder.Append("(");
            builder.Append("@`_.Name` :");
            NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            // matching Value
            builder.Append("(");
            builder.Append("@`_.Value` :");
            ValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            // matching ValueType
            builder.Append("(");
            builder.Append("@`_.ValueType` :");
            ValueTypePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matcher for InfPcSapFuncParam
    /// </summary>
    public partial class InfPcSapFuncParamMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
        private Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher;
        /// <summary>
        /// One of eight OptionMatcher fields in this class; Name, Type and SubType use plain
        /// matchers.
        /// </summary>
        private Zenletia.Common.Tools.Matching.OptionMatcher IsReferencePropMatcher;
        private Zenletia.Common.Tools.Matching.IMatcher SubTypePropMatcher;
        private Zenletia.Common.Tools.Matching.OptionMatcher DefPropMatcher;
        private Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher;
        private Zenletia.Common.Tools.Matching.OptionMatcher PrecisionPropMatcher;
        private Zenletia.Common.Tools.Matching.OptionMatcher ScalePropMatcher;
        private Zenletia.Common.Tools.Matching.OptionMatcher IsOptionalPropMatcher;
        private Zenletia.Common.Tools.Matching.OptionMatcher DefaultValuePropMatcher;
        private Zenletia.Common.Tools.Matching.OptionMatcher OrderPropMatcher;

        /// <summary>
        /// Stores all eleven matchers as given, with no null checks. Name, Type and SubType take
        /// plain matchers, and the other eight take OptionMatcher.
        /// </summary>
        public InfPcSapFuncParamMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsReferencePropMatcher, Zenletia.Common.Tools.Matching.IMatcher SubTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DefPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PrecisionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ScalePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsOptionalPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DefaultValuePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OrderPropMatcher)
        {
            this.NamePropMatcher = NamePropMatcher;
            this.TypePropMatcher = TypePropMatcher;
            this.IsReferencePropMatcher = IsReferencePropMatcher;
            this.SubTypePropMatcher = SubTypePropMatcher;
            this.DefPropMatcher = DefPropMatcher;
            this.DataTypePropMatcher = DataTypePropMatcher;
            this.PrecisionPropMatcher = PrecisionPropMatcher;
            this.ScalePropMatcher = ScalePropMatcher;
            this.IsOptionalPropMatcher = IsOptionalPropMatcher;
            this.DefaultValuePropMatcher = DefaultValuePropMatcher;
            this.OrderPropMatcher = OrderPropMatcher;
        }
    }

    /// <summary>
    /// Matcher for InfPcErpInfo
    /// </summary>
    public partial class InfPcErpInfoMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// Receives six sequence matchers, one for each list property of the node, and stores them
        /// unchecked.
        /// </summary>
        public InfPcErpInfoMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapFunction> SapFunctionsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapStructure> SapStructuresPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapProgram> SapProgramsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapOutputPort> SapOutputPortsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapVariable> SapVariablesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapProgramFlowObject> SapProgramFlowObjectsPropMatcher)
        {
            this.SapFunctionsPropMatcher = SapFunctionsPropMatcher;
            this.SapStructuresPropMatcher = SapStructuresPropMatcher;
            this.SapProgramsPropMatcher = SapProgramsPropMatcher;
            this.SapOutputPortsPropMatcher = SapOutputPortsPropMatcher;
            this.SapVariablesPropMatcher = SapVariablesPropMatcher;
            this.SapProgramFlowObjectsPropMatcher = SapProgramFlowObjectsPropMatcher;
        }

        /// <summary>
        /// Matches six list properties in order, each from index 0, and returns the first failing
        /// sub-result unchanged. There is no optional property here, so no presence rule applies.
        /// Example: if SapStructures fails, Fail comes back without SapPrograms or any later list
        /// being checked.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult rslt;
            if (compound is Snowflake.SnowConvert.InfPc.AST.InfPcErpInfo)
            {
                Snowflake.SnowConvert.InfPc.AST.InfPcErpInfo Val1 = ((Snowflake.SnowConvert.InfPc.AST.InfPcErpInfo)compound);
                Zenletia.Common.Tools.Matching.IMatchResult rslt2;
                rslt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                // matching SapFunctions
                rslt2 = SapFunctionsPropMatcher.Match(0, Val1.SapFunctions);
                if ((!rslt2.Success))
                {
                    return rslt2;
                }
                rslt = rslt.Combine(rslt2);
                // matching SapStructures
                rslt2 = SapStructuresPropMatcher.Match(0, Val1.SapStructures);
                if ((!rslt2.Success))
                {
                    return rslt2;
                }
                rslt = rslt.Combine(rslt2);
                // matching SapPrograms
                rslt2 = SapProgramsPropMatcher.Match(0, Val1.SapPrograms);
                if ((!rslt2.Success))
                {
                    return rslt2;
                }
                rslt = rslt.Combine(rslt2);
                // matching SapOutputPorts
                rslt2 = SapOutputPortsPropMatcher.Match(0, Val1.SapOutputPorts);
                if ((!rslt2.Success))
                {
                    return rslt2;
                }
                rslt = rslt.Combine(rslt2);
                // matching SapVariables
                rslt2 = SapVariablesPropMatcher.Match(0, Val1.SapVariables);
                if ((!rslt2.Success))
                {
                    return rslt2;
                }
                rslt = rslt.Combine(rslt2);
                // matching SapProgramFlowObjects
                rslt2 = SapProgramFlowObjectsPropMatcher.Match(0, Val1.SapProgramFlowObjects);
                if ((!rslt2.Success))
                {
                    return rslt2;
                }
                // Reached only when all six lists matched.
                rslt = rslt.Combine(rslt2);
            }
            else
            {
                // A node of any other type fails before any sequence matcher runs.
                rslt = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            return rslt;
        }

        /// <summary>
        /// Nests six loops, one per list, and passes each alternative's state into the next list's
        /// matcher. Each yield is one complete path through all six lists. This method has no else
        /// branch: for a node of another type the body is skipped and the iterator finishes empty,
        /// as the explicit yield break does in the other matchers.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult rslt = currBs;
            if (compound is Snowflake.SnowConvert.InfPc.AST.InfPcErpInfo)
            {
                Snowflake.SnowConvert.InfPc.AST.InfPcErpInfo Val1 = ((Snowflake.SnowConvert.InfPc.AST.InfPcErpInfo)compound);
                // matching SapFunctions
                foreach (Zenletia.Common.Tools.Matching.IMatchResult rslt3 in SapFunctionsPropMatcher.MultiMatch(0, Val1.SapFunctions, rslt, ctxt))
                {
                    // rslt is reset from this SapFunctions alternative before SapStructures is
                    // tried, so sibling paths stay separate.
                    rslt = rslt3;
                    // matching SapStructures
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult rslt4 in SapStructuresPropMatcher.MultiMatch(0, Val1.SapStructures, rslt, ctxt))
                    {
                        rslt = rslt4;
                        // matching SapPrograms
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult rslt7 in SapProgramsPropMatcher.MultiMatch(0, Val1.SapPrograms, rslt, ctxt))
                        {
                            // From here, SapPrograms alternatives continue from the state built by
                            // the two earlier lists.
                            rslt = rslt7;
                            // matching SapOutputPorts
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult rslt8 in SapOutputPortsPropMatcher.MultiMatch(0, Val1.SapOutputPorts, rslt, ctxt))
                            {
                                rslt = rslt8;
                                // matching SapVariables
                                foreach (Zenletia.Common.Tools.Matching.IMatchResult rslt9 in SapVariablesPropMatcher.MultiMatch(0, Val1.SapVariables, rslt, ctxt))
                                {
                                    rslt = rslt9;
                                    // matching SapProgramFlowObjects
                                    foreach (Zenletia.Common.Tools.Matching.IMatchResult rslt2 in SapProgramFlowObjectsPropMatcher.MultiMatch(0, Val1.SapProgramFlowObjects, rslt, ctxt))
                                    {
                                        rslt = rslt2;
                                        // The innermost loop is over SapProgramFlowObjects, so its
                                        // alternatives vary fastest in the output.
                                        yield return rslt;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// If the six sequence matchers write F, S, P, O, V and W, this appends (InfPcErpInfo _:
        /// ((@`_.SapFunctions` :F)&amp;(@`_.SapStructures` :S)&amp;(@`_.SapPrograms`
        /// :P)&amp;(@`_.SapOutputPorts` :O)&amp;(@`_.SapVariables`
        /// :V)&amp;(@`_.SapProgramFlowObjects` :W))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfPcErpInfo _");
            builder.Append(": (");
            // matching SapFunctions
            builder.Append("(");
            builder.Append("@`_.SapFunctions` :");
            SapFunctionsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            // matching SapStructures
            builder.Append("(");
            builder.Append("@`_.SapStructures` :");
            SapStructuresPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            // matching SapPrograms
            builder.Append("(");
            builder.Append("@`_.SapPrograms` :");
            SapProgramsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            // matching SapOutputPorts
            builder.Append("(");
            builder.Append("@`_.SapOutputPorts` :");
            SapOutputPortsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            // matching SapVariables
            builder.Append("(");
            builder.Append("@`_.SapVariables` :");
            SapVariablesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            // matching SapProgramFlowObjects
            builder.Append("(");
            builder.Append("@`_.SapProgramFlowObjects` :");
            SapProgramFlowObjectsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // These two closers end the clause group and then the outer parenthesis opened first.
            builder.Append(")");
            builder.Append(")");
        }
    }
}
