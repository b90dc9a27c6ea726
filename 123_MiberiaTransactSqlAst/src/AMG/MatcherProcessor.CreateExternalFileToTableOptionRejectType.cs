namespace Miberia.Transact.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Text;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// The MatcherProcessor class.
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// The TSqlCreateExternalFileFormatMatcher class.
        /// </summary>
        public partial class TSqlCreateExternalFileFormatMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks if the current AST node matches the AMG pattern for the instance.
            /// </summary>
            /// <param name="compound">The AST node to check.</param>
            /// <returns>Returns the result of the Match operation.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TSqlCreateExternalFileFormat)
                {
                    // Only TSqlCreateExternalFileFormat nodes reach this branch, so the cast
                    // cannot throw; any other node type falls through to MatchResult.Fail.
                    var c = (TSqlCreateExternalFileFormat)compound;
                    // Starts from an empty successful result so each property's bindings can be
                    // merged into it with Combine in pattern order.
                    var res = new MatchResult(true);
                    // Match `@`_.Name``
                    var tmpRes = this.NamePropMatcher.MatchCompound(
                        c.Name);
                    // Returns the failing sub-result as is, so the Options matcher never runs once
                    // the Name does not match.
                    if (!tmpRes.Success)
                    {
                        return tmpRes;
                    }

                    // Combine keeps the bindings from Name; the merged result is what the caller
                    // sees if every property matches.
                    res = res.Combine(tmpRes);
                    // Match `@`_.Options``
                    tmpRes = this.OptionsPropMatcher.Match(0, c.Options);
                    if (!tmpRes.Success)
                    {
                        return tmpRes;
                    }

                    // Options bindings are merged after Name bindings, following the order the
                    // pattern lists the properties in.
                    res = res.Combine(tmpRes);
                    return res;
                }

                // A node of any other type, including null, fails without touching the property
                // matchers.
                return MatchResult.Fail;
            }

            /// <summary>
            /// Multi matches the current AST node againt the AMG pattern for the instance.
            /// </summary>
            /// <param name="compound">The AST node to check.</param>
            /// <param name="currBs">The current match result bindings.</param>
            /// <param name="ctxt">The match context.</param>
            /// <returns>Returns an enumerator for all the match results.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Holds the bindings built so far; each nested loop moves it forward with the
                // bindings from the level above.
                var b = currBs;
                // For a node of another type the iterator yields nothing, which is how this method
                // reports no match.
                if (compound is TSqlCreateExternalFileFormat)
                {
                    var c = (TSqlCreateExternalFileFormat)compound;
                    // Each binding Name produces is used as the starting binding for Options, so
                    // the results are the cross product: two Name matches with three Options
                    // matches each give six results.
                    foreach (var tmpb1 in this.NamePropMatcher.MultiMatchCompound(
                        c.Name, b, ctxt))
                    {
                        // Options must start from this Name binding and not from currBs, or
                        // variables bound while matching Name would be lost.
                        b = tmpb1;
                        // Match `@`_.Options``
                        foreach (var tmpb2 in this.OptionsPropMatcher.MultiMatch(0,
                            c.Options, b, ctxt))
                        {
                            b = tmpb2;
                            // Results are yielded lazily, so a caller that stops after the first
                            // match never enumerates the remaining combinations.
                            yield return b;
                        }
                    }
                }
            }

            /// <summary>
            /// Generates the AMG string for the instance.
            /// </summary>
            /// <param name="builder">The builder used to append the string.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Prints the pattern as "(TSqlCreateExternalFileFormat _: ((@`_.Name`
                // :...)&(@`_.Options` :...)))"; the parentheses must stay balanced with the ones
                // closed at the end.
                builder.Append("(");
                builder.Append("TSqlCreateExternalFileFormat _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The "&" separator shows that both property patterns must hold together, matching
                // the short-circuit order in Match.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the property group opened by ": (".
                builder.Append(")");
                // Closes the outer parenthesis opened at the start of the pattern.
                builder.Append(")");
            }
        }

        /// <summary>
        /// The TSqlExternalDataSourceCredentialMatcher class.
        /// </summary>
        public partial class TSqlExternalDataSourceCredentialMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the Value property; the constructor stores it without a null check, so a
            /// null here only fails once matching runs.
            /// </summary>
            private IMatcher ValuePropMatcher;

            /// <summary>
            /// Initializes a new instance of the <see cref='TSqlExternalDataSourceCredentialMatcher'/> class.
            /// </summary>
            /// <param name="ValuePropMatcher">The ValuePropMatcher value for the constructor. Valid values are of type <see cref='IMatcher'/>.</param>
            public TSqlExternalDataSourceCredentialMatcher(
                IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// Checks if the current AST node matches the AMG pattern for the instance.
            /// </summary>
            /// <param name="compound">The AST node to check.</param>
            /// <returns>Returns the result of the Match operation.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TSqlExternalDataSourceCredential)
                {
                    // The type test above guarantees the cast succeeds.
                    var c = (TSqlExternalDataSourceCredential)compound;
                    var res = new MatchResult(true);
                    // Match `@`_.Value``
                    var tmpRes = this.ValuePropMatcher.MatchCompound(
                        c.Value);
                    // The sub-matcher's failure result is returned directly so its details reach
                    // the caller.
                    if (!tmpRes.Success)
                    {
                        return tmpRes;
                    }

                    res = res.Combine(tmpRes);
                    return res;
                }

                // Non-credential nodes, null included, fail here.
                return MatchResult.Fail;
            }

            /// <summary>
            /// Multi matches the current AST node againt the AMG pattern for the instance.
            /// </summary>
            /// <param name="compound">The AST node to check.</param>
            /// <param name="currBs">The current match result bindings.</param>
            /// <param name="ctxt">The match context.</param>
            /// <returns>Returns an enumerator for all the match results.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var b = currBs;
                // No results are yielded unless the node is a TSqlExternalDataSourceCredential.
                if (compound is TSqlExternalDataSourceCredential)
                {
                    var c = (TSqlExternalDataSourceCredential)compound;
                    // Match `@`_.Value``
                    foreach (var tmpb1 in this.ValuePropMatcher.MultiMatchCompound(
                        c.Value, b, ctxt))
                    {
                        // Each Value binding extends currBs and is yielded as one complete match.
                        b = tmpb1;
                        yield return b;
                    }
                }
            }

            /// <summary>
            /// Generates the AMG string for the instance.
            /// </summary>
            /// <param name="builder">The builder used to append the string.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Prints "(TSqlExternalDataSourceCredential _: ((@`_.Value` :...)))" with the
                // Value sub-pattern placed inline.
                builder.Append("(");
                builder.Append("TSqlExternalDataSourceCredential _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// The TSqlExternalDataSourceLocationMatcher class.
        /// </summary>
        public partial class TSqlExternalDataSourceLocationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher applied to the Value property of a TSqlExternalDataSourceLocation node.
            /// </summary>
            private IMatcher ValuePropMatcher;

            /// <summary>
            /// Initializes a new instance of the <see cref='TSqlExternalDataSourceLocationMatcher'/> class.
            /// </summary>
            /// <param name="ValuePropMatcher">The ValuePropMatcher value for the constructor. Valid values are of type <see cref='IMatcher'/>.</param>
            public TSqlExternalDataSourceLocationMatcher(
                IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// Checks if the current AST node matches the AMG pattern for the instance.
            /// </summary>
            /// <param name="compound">The AST node to check.</param>
            /// <returns>Returns the result of the Match operation.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TSqlExternalDataSourceLocation)
                {
                    // The cast only runs after the type test, so it cannot throw.
                    var c = (TSqlExternalDataSourceLocation)compound;
                    var res = new MatchResult(true);
                    // Match `@`_.Value``
                    var tmpRes = this.ValuePropMatcher.MatchCompound(
                        c.Value);
                    // A failed Value match ends matching and hands back the sub-matcher's own
                    // result.
                    if (!tmpRes.Success)
                    {
                        return tmpRes;
                    }

                    res = res.Combine(tmpRes);
                    return res;
                }

                // Nodes of any other type fail without running the Value matcher.
                return MatchResult.Fail;
            }

            /// <summary>
            /// Multi matches the current AST node againt the AMG pattern for the instance.
            /// </summary>
            /// <param name="compound">The AST node to check.</param>
            /// <param name="currBs">The current match result bindings.</param>
            /// <param name="ctxt">The match context.</param>
            /// <returns>Returns an enumerator for all the match results.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var b = currBs;
                // Nodes of any other type yield an empty sequence rather than a failed result.
                if (compound is TSqlExternalDataSourceLocation)
                {
                    var c = (TSqlExternalDataSourceLocation)compound;
                    // Match `@`_.Value``
                    foreach (var tmpb1 in this.ValuePropMatcher.MultiMatchCompound(
                        c.Value, b, ctxt))
                    {
                        // Each binding from the Value matcher is one full match for this
                        // single-property pattern.
                        b = tmpb1;
                        yield return b;
                    }
                }
            }

            /// <summary>
            /// Generates the AMG string for the instance.
            /// </summary>
            /// <param name="builder">The builder used to append the string.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Prints "(TSqlExternalDataSourceLocation _: ((@`_.Value` :...)))".
                builder.Append("(");
                builder.Append("TSqlExternalDataSourceLocation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// The TSqlExternalDataSourcePushdownMatcher class.
        /// </summary>
        public partial class TSqlExternalDataSourcePushdownMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// OnOff is matched as an atom, not a compound, so this matcher is called through its
            /// MatchAtom path.
            /// </summary>
            private IMatcher OnOffPropMatcher;

            /// <summary>
            /// Initializes a new instance of the <see cref='TSqlExternalDataSourcePushdownMatcher'/> class.
            /// </summary>
            /// <param name="OnOffPropMatcher">The OnOffPropMatcher value for the constructor. Valid values are of type <see cref='IMatcher'/>.</param>
            public TSqlExternalDataSourcePushdownMatcher(
                IMatcher OnOffPropMatcher)
            {
                this.OnOffPropMatcher = OnOffPropMatcher;
            }

            /// <summary>
            /// Checks if the current AST node matches the AMG pattern for the instance.
            /// </summary>
            /// <param name="compound">The AST node to check.</param>
            /// <returns>Returns the result of the Match operation.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TSqlExternalDataSourcePushdown)
                {
                    // The cast is guarded by the type test above.
                    var c = (TSqlExternalDataSourcePushdown)compound;
                    var res = new MatchResult(true);
                    // Match `@`_.OnOff``
                    var tmpRes = this.OnOffPropMatcher.MatchAtom(
                        c.OnOff);
                    // Returns the atom matcher's failure unchanged.
                    if (!tmpRes.Success)
                    {
                        return tmpRes;
                    }

                    res = res.Combine(tmpRes);
                    return res;
                }

                // Nodes of any other type fail here.
                return MatchResult.Fail;
            }

            /// <summary>
            /// Multi matches the current AST node againt the AMG pattern for the instance.
            /// </summary>
            /// <param name="compound">The AST node to check.</param>
            /// <param name="currBs">The current match result bindings.</param>
            /// <param name="ctxt">The match context.</param>
            /// <returns>Returns an enumerator for all the match results.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var b = currBs;
                // Nodes of any other type yield nothing.
                if (compound is TSqlExternalDataSourcePushdown)
                {
                    var c = (TSqlExternalDataSourcePushdown)compound;
                    // Match `@`_.OnOff``
                    foreach (var tmpb1 in this.OnOffPropMatcher.MultiMatchAtom(
                        c.OnOff, b, ctxt))
                    {
                        b = tmpb1;
                        yield return b;
                    }
                }
            }

            /// <summary>
            /// Generates the AMG string for the instance.
            /// </summary>
            /// <param name="builder">The builder used to append the string.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Prints "(TSqlExternalDataSourcePushdown _: ((@`_.OnOff` :...)))".
                builder.Append("(");
                builder.Append("TSqlExternalDataSourcePushdown _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OnOff` :");
                this.OnOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// The TSqlExternalDataSourceTypeMatcher class.
        /// </summary>
        public partial class TSqlExternalDataSourceTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher applied to the Value property of a TSqlExternalDataSourceType node.
            /// </summary>
            private IMatcher ValuePropMatcher;

            /// <summary>
            /// Initializes a new instance of the <see cref='TSqlExternalDataSourceTypeMatcher'/> class.
            /// </summary>
            /// <param name="ValuePropMatcher">The ValuePropMatcher value for the constructor. Valid values are of type <see cref='IMatcher'/>.</param>
            public TSqlExternalDataSourceTypeMatcher(
                IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// Checks if the current AST node matches the AMG pattern for the instance.
            /// </summary>
            /// <param name="compound">The AST node to check.</param>
            /// <returns>Returns the result of the Match operation.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TSqlExternalDataSourceType)
                {
                    // The cast is guarded by the type test above.
                    var c = (TSqlExternalDataSourceType)compound;
                    var res = new MatchResult(true);
                    // Match `@`_.Value``
                    var tmpRes = this.ValuePropMatcher.MatchCompound(
                        c.Value);
                    // Returns the sub-matcher's failure as is, keeping its details.
                    if (!tmpRes.Success)
                    {
                        return tmpRes;
                    }

                    res = res.Combine(tmpRes);
                    return res;
                }

                // Nodes of any other type, or null, fail here.
                return MatchResult.Fail;
            }

            /// <summary>
            /// Multi matches the current AST node againt the AMG pattern for the instance.
            /// </summary>
            /// <param name="compound">The AST node to check.</param>
            /// <param name="currBs">The current match result bindings.</param>
            /// <param name="ctxt">The match context.</param>
            /// <returns>Returns an enumerator for all the match results.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var b = currBs;
                // Nodes of any other type yield an empty sequence.
                if (compound is TSqlExternalDataSourceType)
                {
                    var c = (TSqlExternalDataSourceType)compound;
                    // Match `@`_.Value``
                    foreach (var tmpb1 in this.ValuePropMatcher.MultiMatchCompound(
                        c.Value, b, ctxt))
                    {
                        // Each Value binding is passed on as a full match.
                        b = tmpb1;
                        yield return b;
                    }
                }
            }

            /// <summary>
            /// Generates the AMG string for the instance.
            /// </summary>
            /// <param name="builder">The builder used to append the string.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Prints "(TSqlExternalDataSourceType _: ((@`_.Value` :...)))".
                builder.Append("(");
                builder.Append("TSqlExternalDataSourceType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// The TSqlExternalFileFormatOptionsMatcher class.
        /// </summary>
        public partial class TSqlExternalFileFormatOptionsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the Items list; it is typed to TSqlFileFormatOptionItem
            /// elements.
            /// </summary>
            private ISeqMatcher<TSqlFileFormatOptionItem> ItemsPropMatcher;

            /// <summary>
            /// Initializes a new instance of the <see cref='TSqlExternalFileFormatOptionsMatcher'/> class.
            /// </summary>
            /// <param name="ItemsPropMatcher">The ItemsPropMatcher value for the constructor. Valid values are of type <see cref='ISeqMatcher<TSqlFileFormatOptionItem>'/>.</param>
            public TSqlExternalFileFormatOptionsMatcher(
                ISeqMatcher<TSqlFileFormatOptionItem> ItemsPropMatcher)
            {
                this.ItemsPropMatcher = ItemsPropMatcher;
            }

            /// <summary>
            /// Checks if the current AST node matches the AMG pattern for the instance.
            /// </summary>
            /// <param name="compound">The AST node to check.</param>
            /// <returns>Returns the result of the Match operation.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TSqlExternalFileFormatOptions)
                {
                    // The cast is guarded by the type test above.
                    var c = (TSqlExternalFileFormatOptions)compound;
                    var res = new MatchResult(true);
                    // Match `@`_.Items``
                    var tmpRes = this.ItemsPropMatcher.Match(0, c.Items);
                    // A failed sequence match is returned directly.
                    if (!tmpRes.Success)
                    {
                        return tmpRes;
                    }

                    res = res.Combine(tmpRes);
                    return res;
                }

                // Nodes of any other type fail here.
                return MatchResult.Fail;
            }

            /// <summary>
            /// Multi matches the current AST node againt the AMG pattern for the instance.
            /// </summary>
            /// <param name="compound">The AST node to check.</param>
            /// <param name="currBs">The current match result bindings.</param>
            /// <param name="ctxt">The match context.</param>
            /// <returns>Returns an enumerator for all the match results.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var b = currBs;
                // Nodes of any other type yield nothing.
                if (compound is TSqlExternalFileFormatOptions)
                {
                    var c = (TSqlExternalFileFormatOptions)compound;
                    // Match `@`_.Items``
                    foreach (var tmpb1 in this.ItemsPropMatcher.MultiMatch(0,
                        c.Items, b, ctxt))
                    {
                        b = tmpb1;
                        yield return b;
                    }
                }
            }

            /// <summary>
            /// Generates the AMG string for the instance.
            /// </summary>
            /// <param name="builder">The builder used to append the string.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Prints "(TSqlExternalFileFormatOptions _: ((@`_.Items` :...)))".
                builder.Append("(");
                builder.Append("TSqlExternalFileFormatOptions _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Items` :");
                this.ItemsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// The TSqlExternalFileFormatTypeMatcher class.
        /// </summary>
        public partial class TSqlExternalFileFormatTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A ChoiceMatcher carries both a Kind and an inner Matcher, because Value can be
            /// either an atom or a compound.
            /// </summary>
            private ChoiceMatcher ValuePropMatcher;

            /// <summary>
            /// Initializes a new instance of the <see cref='TSqlExternalFileFormatTypeMatcher'/> class.
            /// </summary>
            /// <param name="ValuePropMatcher">The ValuePropMatcher value for the constructor. Valid values are of type <see cref='ChoiceMatcher'/>.</param>
            public TSqlExternalFileFormatTypeMatcher(
                ChoiceMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// Checks if the current AST node matches the AMG pattern for the instance.
            /// </summary>
            /// <param name="compound">The AST node to check.</param>
            /// <returns>Returns the result of the Match operation.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TSqlExternalFileFormatType)
                {
                    // The cast is guarded by the type test above.
                    var c = (TSqlExternalFileFormatType)compound;
                    var res = new MatchResult(true);
                    // Match `@`_.Value``
                    IMatchResult tmpRes;
                    // The node's choice kind must equal the kind the pattern expects; an atom
                    // value never matches a compound pattern and the other way round.
                    if (c.Value.Kind == this.ValuePropMatcher.Kind)
                    {
                        // An Atom choice stores its payload in Value1, so it is matched through
                        // MatchAtom.
                        if (c.Value.Kind == ChoiceKind.Value1)
                        {
                            tmpRes = this.ValuePropMatcher.Matcher.MatchAtom(
                                c.Value.Value1);
                        }
                        else if (c.Value.Kind == ChoiceKind.Value2)
                        {
                            tmpRes = this.ValuePropMatcher.Matcher.MatchCompound(
                                c.Value.Value2);
                        }
                        else
                        {
                            // A kind that is neither Atom nor Compound fails even when both sides
                            // agree on it.
                            tmpRes = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        // Fails here when the node and the pattern expect different choice kinds.
                        tmpRes = MatchResult.Fail;
                    }

                    // Every failure above, from a kind mismatch or from the inner matcher, leaves
                    // through this single check.
                    if (!tmpRes.Success)
                    {
                        return tmpRes;
                    }

                    res = res.Combine(tmpRes);
                    return res;
                }

                // Nodes of any other type fail here.
                return MatchResult.Fail;
            }

            /// <summary>
            /// Multi matches the current AST node againt the AMG pattern for the instance.
            /// </summary>
            /// <param name="compound">The AST node to check.</param>
            /// <param name="currBs">The current match result bindings.</param>
            /// <param name="ctxt">The match context.</param>
            /// <returns>Returns an enumerator for all the match results.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var b = currBs;
                if (compound is TSqlExternalFileFormatType)
                {
                    var c = (TSqlExternalFileFormatType)compound;
                    // Match `@`_.Value``
                    if (c.Value.Kind == this.ValuePropMatcher.Kind)
                    {
                        // Atom values are read from Value1, the same as in Match.
                        if (c.Value.Kind == ChoiceKind.Value1)
                        {
                            foreach (var tmpb1 in this.ValuePropMatcher.Matcher.MultiMatchAtom(
                                c.Value.Value1, b, ctxt))
                            {
                                b = tmpb1;
                                yield return b;
                            }
                        }
                        else if (c.Value.Kind == ChoiceKind.Value2)
                        {
                            foreach (var tmpb1 in this.ValuePropMatcher.Matcher.MultiMatchCompound(
                                c.Value.Value2, b, ctxt))
                            {
                                b = tmpb1;
                                yield return b;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Generates the AMG string for the instance.
            /// </summary>
            /// <param name="builder">The builder used to append the string.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Prints "(TSqlExternalFileFormatType _: ((@`_.Value` :...)))", where the choice
                // matcher prints its own sub-pattern.
                builder.Append("(");
                builder.Append("TSqlExternalFileFormatType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// The TSqlFileFormatOptionItemMatcher class.
        /// </summary>
        public partial class TSqlFileFormatOptionItemMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the option's Name; it is checked before Value.
            /// </summary>
            private IMatcher NamePropMatcher;

            /// <summary>
            /// Matcher for the option's Value; it only runs once Name has matched.
            /// </summary>
            private IMatcher ValuePropMatcher;

            /// <summary>
            /// Initializes a new instance of the <see cref='TSqlFileFormatOptionItemMatcher'/> class.
            /// </summary>
            /// <param name="NamePropMatcher">The NamePropMatcher value for the constructor. Valid values are of type <see cref='IMatcher'/>.</param>
            /// <param name="ValuePropMatcher">The ValuePropMatcher value for the constructor. Valid values are of type <see cref='IMatcher'/>.</param>
            public TSqlFileFormatOptionItemMatcher(
                IMatcher NamePropMatcher,
                IMatcher ValuePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// Checks if the current AST node matches the AMG pattern for the instance.
            /// </summary>
            /// <param name="compound">The AST node to check.</param>
            /// <returns>Returns the result of the Match operation.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TSqlFileFormatOptionItem)
                {
                    // The cast is guarded by the type test above.
                    var c = (TSqlFileFormatOptionItem)compound;
                    var res = new MatchResult(true);
                    // Match `@`_.Name``
                    var tmpRes = this.NamePropMatcher.MatchCompound(
                        c.Name);
                    // When Name fails, the result is returned right away and Value is never
                    // matched.
                    if (!tmpRes.Success)
                    {
                        return tmpRes;
                    }

                    // Name bindings are merged first so the final result holds both properties'
                    // bindings in pattern order.
                    res = res.Combine(tmpRes);
                    // Match `@`_.Value``
                    tmpRes = this.ValuePropMatcher.MatchCompound(
                        c.Value);
                    // A Value failure drops the Name bindings gathered so far and returns only
                    // this failure.
                    if (!tmpRes.Success)
                    {
                        return tmpRes;
                    }

                    res = res.Combine(tmpRes);
                    return res;
                }

                // Nodes of any other type fail here.
                return MatchResult.Fail;
            }

            /// <summary>
            /// Multi matches the current AST node againt the AMG pattern for the instance.
            /// </summary>
            /// <param name="compound">The AST node to check.</param>
            /// <param name="currBs">The current match result bindings.</param>
            /// <param name="ctxt">The match context.</param>
            /// <returns>Returns an enumerator for all the match results.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var b = currBs;
                // Nodes of any other type yield nothing.
                if (compound is TSqlFileFormatOptionItem)
                {
                    var c = (TSqlFileFormatOptionItem)compound;
                    // Nested enumeration: every Name binding is combined with every Value binding
                    // that extends it.
                    foreach (var tmpb1 in this.NamePropMatcher.MultiMatchCompound(
                        c.Name, b, ctxt))
                    {
                        // Value matching starts from this Name binding so variables bound by Name
                        // stay visible.
                        b = tmpb1;
                        // Match `@`_.Value``
                        foreach (var tmpb2 in this.ValuePropMatcher.MultiMatchCompound(
                            c.Value, b, ctxt))
                        {
                            b = tmpb2;
                            yield return b;
                        }
                    }
                }
            }

            /// <summary>
            /// Generates the AMG string for the instance.
            /// </summary>
            /// <param name="builder">The builder used to append the string.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Prints "(TSqlFileFormatOptionItem _: ((@`_.Name` :...)&(@`_.Value` :...)))".
                builder.Append("(");
                builder.Append("TSqlFileFormatOptionItem _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" joins the two property patterns, and both must match.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// The TSqlTableOptionDataSourceMatcher class.
        /// </summary>
        public partial class TSqlTableOptionDataSourceMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher applied to the Value property of a TSqlTableOptionDataSource node.
            /// </summary>
            private IMatcher ValuePropMatcher;

            /// <summary>
            /// Initializes a new instance of the <see cref='TSqlTableOptionDataSourceMatcher'/> class.
            /// </summary>
            /// <param name="ValuePropMatcher">The ValuePropMatcher value for the constructor. Valid values are of type <see cref='IMatcher'/>.</param>
            public TSqlTableOptionDataSourceMatcher(
                IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// Checks if the current AST node matches the AMG pattern for the instance.
            /// </summary>
            /// <param name="compound">The AST node to check.</param>
            /// <returns>Returns the result of the Match operation.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TSqlTableOptionDataSource)
                {
                    // The cast is guarded by the type test above.
                    var c = (TSqlTableOptionDataSource)compound;
                    var res = new MatchResult(true);
                    // Match `@`_.Value``
                    var tmpRes = this.ValuePropMatcher.MatchCompound(
                        c.Value);
                    // Returns the sub-matcher's failure as is.
                    if (!tmpRes.Success)
                    {
                        return tmpRes;
                    }

                    res = res.Combine(tmpRes);
                    return res;
                }

                // Nodes of any other type fail here.
                return MatchResult.Fail;
            }

            /// <summary>
            /// Multi matches the current AST node againt the AMG pattern for the instance.
            /// </summary>
            /// <param name="compound">The AST node to check.</param>
            /// <param name="currBs">The current match result bindings.</param>
            /// <param name="ctxt">The match context.</param>
            /// <returns>Returns an enumerator for all the match results.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var b = currBs;
                // Nodes of any other type yield nothing.
                if (compound is TSqlTableOptionDataSource)
                {
                    var c = (TSqlTableOptionDataSource)compound;
                    // Match `@`_.Value``
                    foreach (var tmpb1 in this.ValuePropMatcher.MultiMatchCompound(
                        c.Value, b, ctxt))
                    {
                        // Each Value binding is one full match.
                        b = tmpb1;
                        yield return b;
                    }
                }
            }

            /// <summary>
            /// Generates the AMG string for the instance.
            /// </summary>
            /// <param name="builder">The builder used to append the string.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Prints "(TSqlTableOptionDataSource _: ((@`_.Value` :...)))".
                builder.Append("(");
                builder.Append("TSqlTableOptionDataSource _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// The TSqlTableOptionExternalLocationMatcher class.
        /// </summary>
        public partial class TSqlTableOptionExternalLocationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher applied to the Value property of a TSqlTableOptionExternalLocation node.
            /// </summary>
            private IMatcher ValuePropMatcher;

            /// <summary>
            /// Initializes a new instance of the <see cref='TSqlTableOptionExternalLocationMatcher'/> class.
            /// </summary>
            /// <param name="ValuePropMatcher">The ValuePropMatcher value for the constructor. Valid values are of type <see cref='IMatcher'/>.</param>
            public TSqlTableOptionExternalLocationMatcher(
                IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// Checks if the current AST node matches the AMG pattern for the instance.
            /// </summary>
            /// <param name="compound">The AST node to check.</param>
            /// <returns>Returns the result of the Match operation.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TSqlTableOptionExternalLocation)
                {
                    // The cast is guarded by the type test above.
                    var c = (TSqlTableOptionExternalLocation)compound;
                    var res = new MatchResult(true);
                    // Match `@`_.Value``
                    var tmpRes = this.ValuePropMatcher.MatchCompound(
                        c.Value);
                    // Returns the sub-matcher's failure as is.
                    if (!tmpRes.Success)
                    {
                        return tmpRes;
                    }

                    res = res.Combine(tmpRes);
                    return res;
                }

                // Nodes of any other type fail here.
                return MatchResult.Fail;
            }

            /// <summary>
            /// Multi matches the current AST node againt the AMG pattern for the instance.
            /// </summary>
            /// <param name="compound">The AST node to check.</param>
            /// <param name="currBs">The current match result bindings.</param>
            /// <param name="ctxt">The match context.</param>
            /// <returns>Returns an enumerator for all the match results.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var b = currBs;
                // Nodes of any other type yield nothing.
                if (compound is TSqlTableOptionExternalLocation)
                {
                    var c = (TSqlTableOptionExternalLocation)compound;
                    // Match `@`_.Value``
                    foreach (var tmpb1 in this.ValuePropMatcher.MultiMatchCompound(
                        c.Value, b, ctxt))
                    {
                        // Each Value binding is one full match.
                        b = tmpb1;
                        yield return b;
                    }
                }
            }

            /// <summary>
            /// Generates the AMG string for the instance.
            /// </summary>
            /// <param name="builder">The builder used to append the string.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Prints "(TSqlTableOptionExternalLocation _: ((@`_.Value` :...)))".
                builder.Append("(");
                builder.Append("TSqlTableOptionExternalLocation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// The TSqlTableOptionFileFormatMatcher class.
        /// </summary>
        public partial class TSqlTableOptionFileFormatMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher applied to the Value property of a TSqlTableOptionFileFormat node.
            /// </summary>
            private IMatcher ValuePropMatcher;

            /// <summary>
            /// Initializes a new instance of the <see cref='TSqlTableOptionFileFormatMatcher'/> class.
            /// </summary>
            /// <param name="ValuePropMatcher">The ValuePropMatcher value for the constructor. Valid values are of type <see cref='IMatcher'/>.</param>
            public TSqlTableOptionFileFormatMatcher(
                IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// Checks if the current AST node matches the AMG pattern for the instance.
            /// </summary>
            /// <param name="compound">The AST node to check.</param>
            /// <returns>Returns the result of the Match operation.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TSqlTableOptionFileFormat)
                {
                    // The cast is guarded by the type test above.
                    var c = (TSqlTableOptionFileFormat)compound;
                    var res = new MatchResult(true);
                    // Match `@`_.Value``
                    var tmpRes = this.ValuePropMatcher.MatchCompound(
                        c.Value);
                    // Returns the sub-matcher's failure as is.
                    if (!tmpRes.Success)
                    {
                        return tmpRes;
                    }

                    res = res.Combine(tmpRes);
                    return res;
                }

                // Nodes of any other type fail here.
                return MatchResult.Fail;
            }

            /// <summary>
            /// Multi matches the current AST node againt the AMG pattern for the instance.
            /// </summary>
            /// <param name="compound">The AST node to check.</param>
            /// <param name="currBs">The current match result bindings.</param>
            /// <param name="ctxt">The match context.</param>
            /// <returns>Returns an enumerator for all the match results.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var b = currBs;
                // Nodes of any other type yield nothing.
                if (compound is TSqlTableOptionFileFormat)
                {
                    var c = (TSqlTableOptionFileFormat)compound;
                    // Match `@`_.Value``
                    foreach (var tmpb1 in this.ValuePropMatcher.MultiMatchCompound(
                        c.Value, b, ctxt))
                    {
                        // Each Value binding is one full match.
                        b = tmpb1;
                        yield return b;
                    }
                }
            }

            /// <summary>
            /// Generates the AMG string for the instance.
            /// </summary>
            /// <param name="builder">The builder used to append the string.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Prints "(TSqlTableOptionFileFormat _: ((@`_.Value` :...)))".
                builder.Append("(");
                builder.Append("TSqlTableOptionFileFormat _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// The TSqlTableOptionRejectTypeMatcher class.
        /// </summary>
        public partial class TSqlTableOptionRejectTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher applied to the Value property of a TSqlTableOptionRejectType node.
            /// </summary>
            private IMatcher ValuePropMatcher;

            /// <summary>
            /// Initializes a new instance of the <see cref='TSqlTableOptionRejectTypeMatcher'/> class.
            /// </summary>
            /// <param name="ValuePropMatcher">The ValuePropMatcher value for the constructor. Valid values are of type <see cref='IMatcher'/>.</param>
            public TSqlTableOptionRejectTypeMatcher(
                IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// Checks if the current AST node matches the AMG pattern for the instance.
            /// </summary>
            /// <param name="compound">The AST node to check.</param>
            /// <returns>Returns the result of the Match operation.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TSqlTableOptionRejectType)
                {
                    // The cast is guarded by the type test above.
                    var c = (TSqlTableOptionRejectType)compound;
                    var res = new MatchResult(true);
                    // Match `@`_.Value``
                    var tmpRes = this.ValuePropMatcher.MatchCompound(
                        c.Value);
                    // Returns the sub-matcher's failure as is.
                    if (!tmpRes.Success)
                    {
                        return tmpRes;
                    }

                    res = res.Combine(tmpRes);
                    return res;
                }

                // Nodes of any other type fail here.
                return MatchResult.Fail;
            }
        }
    }
}
