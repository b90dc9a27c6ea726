/*
 * Nested matcher classes that test SQL syntax-tree nodes against patterns, one class per node
 * type. Each class has three entry points. Match gives a single pass/fail answer with the property
 * results combined. MultiMatchCompound lazily yields every binding state reachable by matching the
 * node's properties in order, passing each state from one property matcher into the next.
 * GenerateMatchinePattern writes a textual form of the pattern. Optional properties follow one
 * rule throughout: a value on the node needs a specified option matcher, and an absent value needs
 * an unspecified one.
 */
namespace Miberia.T12Data.Sql.Ast.AMG
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;
    using System.Collections.Generic;
    using Miberia.AnsiSql.AST;
    using System.Text;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public partial class TdUnpivotInItemMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks the node type, then Columns, then AsLiteral, in that order. It returns the
            /// first failing property result unchanged, and otherwise returns the Combine of every
            /// property result onto an initial success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdUnpivotInItem)
                {
                    var node = (TdUnpivotInItem)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult matchRes = null;
                    // Columns holds one of two alternatives selected by Kind. The matcher only
                    // accepts the alternative it was built for, so a node whose Kind differs from
                    // ColumnsPropMatcher.Kind fails without looking at either value.
                    if (node.Columns.Kind == ColumnsPropMatcher.Kind)
                    {
                        // Kind 1 means Value1 holds the alternative and Kind 2 means Value2 holds
                        // it. The same sub-matcher handles both through MatchCompound.
                        if (node.Columns.Kind == 1)
                        {
                            matchRes = ColumnsPropMatcher.Matcher.MatchCompound(node.Columns.Value1);
                        }
                        else if (node.Columns.Kind == 2)
                        {
                            matchRes = ColumnsPropMatcher.Matcher.MatchCompound(node.Columns.Value2);
                        }
                        else
                        {
                            // Reached when the node and the matcher agree on a Kind other than 1
                            // or 2, which neither branch can read.
                            matchRes = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        matchRes = MatchResult.Fail;
                    }
                    // Returning here skips the AsLiteral check, so the failure result of the first
                    // failing property is what reaches the caller.
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    // Present value with a specified matcher delegates to that matcher. Absent
                    // value with an unspecified matcher succeeds trivially. Either mismatch, such
                    // as an AS literal on the node with no literal in the pattern, fails.
                    if (node.AsLiteral.HasValue && AsLiteralPropMatcher.Specified)
                    {
                        matchRes = AsLiteralPropMatcher.Matcher.MatchCompound(node.AsLiteral.Value);
                    }
                    else if (!node.AsLiteral.HasValue && !AsLiteralPropMatcher.Specified)
                    {
                        matchRes = new MatchResult(true);
                    }
                    else
                    {
                        matchRes = MatchResult.Fail;
                    }
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Enumerates binding states instead of a single result. Each Columns result becomes
            /// the input state for the AsLiteral step, and every state that survives both steps is
            /// yielded. A node of another type yields an empty sequence rather than a failure
            /// value.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is TdUnpivotInItem)
                {
                    var node = (TdUnpivotInItem)compound;
                    // A Kind mismatch skips the whole body, so the enumeration ends with no
                    // results, just like a failed Match.
                    if (node.Columns.Kind == ColumnsPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> resultForColumns;
                        if (node.Columns.Kind == 1)
                        {
                            resultForColumns = ColumnsPropMatcher.Matcher.MultiMatchCompound(node.Columns.Value1, bs, ctxt);
                        }
                        else if (node.Columns.Kind == 2)
                        {
                            resultForColumns = ColumnsPropMatcher.Matcher.MultiMatchCompound(node.Columns.Value2, bs, ctxt);
                        }
                        else
                        {
                            // Both Kind values agree but are neither 1 nor 2, so no alternative
                            // can be matched and the sequence stays empty.
                            yield break;
                        }
                        // bs is overwritten with each Columns state before the AsLiteral step
                        // runs. The AsLiteral matcher therefore sees bindings made while matching
                        // Columns.
                        foreach (var itemForColumns in resultForColumns)
        {
            bs = itemForColumns;
            {
                IEnumerable<IMatchResult> resultForAsLiteral;
                // The same option rule as in Match. Here a trivial success passes the incoming
                // state through unchanged instead of returning a fresh success.
                if (node.AsLiteral.HasValue && AsLiteralPropMatcher.Specified)
                {
                    resultForAsLiteral = AsLiteralPropMatcher.Matcher.MultiMatchCompound(node.AsLiteral.Value, bs, ctxt);
                }
                else if (!node.AsLiteral.HasValue && !AsLiteralPropMatcher.Specified)
                {
                    // Wraps the current state as a one-item sequence so the loop below yields it
                    // exactly once.
                    resultForAsLiteral = MatchResult.SingleElementSequence(bs);
                }
                else
                {
                    // The mismatch depends only on the node and the matcher, not on bs. It
                    // therefore triggers on the first Columns state before anything is yielded,
                    // which ends the whole sequence empty.
                    yield break;
                }
                foreach (var itemForAsLiteral in resultForAsLiteral)
                {
        bs = itemForAsLiteral;
        yield return bs;
                }
            }
        }
            }
        }
            }

            /// <summary>
            /// Writes the type name with the placeholder "_", then each property as "@`_.Name` :"
            /// followed by its sub-pattern, joined with "&amp;". For example, sub-patterns C and A
            /// give "(TdUnpivotInItem _: ((@`_.Columns` :C)&amp;(@`_.AsLiteral` :A)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdUnpivotInItem _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                this.ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsLiteral` :");
                this.AsLiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Matches a node whose only checked property is the UsingSpecs list, using a sequence
        /// matcher.
        /// </summary>
        public class TdUsingNameValuesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the whole UsingSpecs list, set once through the constructor.
            /// </summary>
            private ISeqMatcher<TdUsingSpec> UsingSpecsPropMatcher;
            public TdUsingNameValuesMatcher(ISeqMatcher<TdUsingSpec> UsingSpecsPropMatcher)
            {
                this.UsingSpecsPropMatcher = UsingSpecsPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdUsingNameValues)
                {
                    var node = (TdUsingNameValues)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult matchRes = null;
                    // Matching starts at index 0, so the sequence matcher is applied to the list
                    // from its first element.
                    matchRes = UsingSpecsPropMatcher.Match(0, node.UsingSpecs);
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields each state the sequence matcher produces for the list, starting from the
            /// incoming state. If the sequence matcher yields nothing, or the node is of another
            /// type, the result is empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is TdUsingNameValues)
                {
                    var node = (TdUsingNameValues)compound;
                    foreach (var item in UsingSpecsPropMatcher.MultiMatch(0, node.UsingSpecs, bs, ctxt))
        {
                       bs = item;
		              yield return bs;
                    }
                }
            }

            /// <summary>
            /// With sub-pattern S this writes "(TdUsingNameValues _: ((@`_.UsingSpecs` :S)))". The
            /// double parentheses appear because the property group is wrapped even when there is
            /// only one property.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdUsingNameValues _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.UsingSpecs` :");
                this.UsingSpecsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Matches a node with an optional left parenthesis, a column list, an optional right
        /// parenthesis and a statement list. The properties are checked in that order.
        /// </summary>
        public class TdUsingRequestModifierMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The parenthesis matchers are options and are matched as atoms. The two lists use
            /// sequence matchers that start at index 0.
            /// </summary>
            OptionMatcher LparPropMatcher;
            ISeqMatcher<TdUsingRequestModifierColumn> ColumnElementsPropMatcher;
            OptionMatcher RparPropMatcher;
            ISeqMatcher<ISqlStatement> StatementRequestPropMatcher;
            public TdUsingRequestModifierMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<TdUsingRequestModifierColumn> ColumnElementsPropMatcher, OptionMatcher RparPropMatcher, ISeqMatcher<ISqlStatement> StatementRequestPropMatcher)
            {
                this.LparPropMatcher = LparPropMatcher;
                this.ColumnElementsPropMatcher = ColumnElementsPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
                this.StatementRequestPropMatcher = StatementRequestPropMatcher;
            }
            /// <summary>
            /// Short-circuits on the first failing property. For example, with Lpar present but no
            /// Lpar matcher specified, it fails before the column list is examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdUsingRequestModifier)
                {
                    var node = (TdUsingRequestModifier)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult matchRes = null;
                    // Lpar is compared with MatchAtom instead of MatchCompound, so the parenthesis
                    // value is treated as a leaf token.
                    if (node.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        matchRes = LparPropMatcher.Matcher.MatchAtom(node.Lpar.Value);
                    }
                    else if (!node.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        matchRes = new MatchResult(true);
                    }
                    else
                    {
                        matchRes = MatchResult.Fail;
                    }
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    // The column list is checked from index 0. Its result is combined only if it
                    // succeeds.
                    matchRes = ColumnElementsPropMatcher.Match(0, node.ColumnElements);
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    if (node.Rpar.HasValue && RparPropMatcher.Specified)
                    {
                        matchRes = RparPropMatcher.Matcher.MatchAtom(node.Rpar.Value);
                    }
                    else if (!node.Rpar.HasValue && !RparPropMatcher.Specified)
                    {
                        matchRes = new MatchResult(true);
                    }
                    else
                    {
                        matchRes = MatchResult.Fail;
                    }
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    // The statement list is last. It is reached only after both parenthesis checks
                    // and the column list have passed.
                    matchRes = StatementRequestPropMatcher.Match(0, node.StatementRequest);
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Nests one loop per property in declaration order, so the results are the cross
            /// product of each property's alternatives. For example, one Lpar state, two
            /// column-list states and three statement-list states give up to six yielded states.
            /// Each inner matcher receives the state produced by the loop around it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is TdUsingRequestModifier)
                {
                    var node = (TdUsingRequestModifier)compound;
                    IEnumerable<IMatchResult> resultForLpar;
                    if (node.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        resultForLpar = LparPropMatcher.Matcher.MultiMatchAtom(node.Lpar.Value, bs, ctxt);
                    }
                    else if (!node.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        resultForLpar = MatchResult.SingleElementSequence(bs);
                    }
                    else
                    {
                        // An option mismatch on Lpar ends the sequence before any loop runs.
                        yield break;
                    }
                    foreach (var itemForLpar in resultForLpar)
        {
            bs = itemForLpar;
            // Each Lpar state is fed into the column-list matcher, and bs then takes each
            // column-list state in turn.
            foreach (var itemForColumnElements in ColumnElementsPropMatcher.MultiMatch(0, node.ColumnElements, bs, ctxt))
        {
                       bs = itemForColumnElements;
                    {
            IEnumerable<IMatchResult> resultForRpar;
                        if (node.Rpar.HasValue && RparPropMatcher.Specified)
                        {
                            resultForRpar = RparPropMatcher.Matcher.MultiMatchAtom(node.Rpar.Value, bs, ctxt);
                        }
                        else if (!node.Rpar.HasValue && !RparPropMatcher.Specified)
                        {
                            resultForRpar = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // This check sits inside two loops, but it reads only the node and the
                            // matcher. On a mismatch it fires on the first pass and the whole
                            // enumeration ends, not just the current branch.
                            yield break;
                        }
                        foreach (var itemForRpar in resultForRpar)
            {
                bs = itemForRpar;
                // The statement list is matched last from index 0. Every state it yields is a
                // complete match of the node and is yielded immediately.
                foreach (var itemForStatementRequest in StatementRequestPropMatcher.MultiMatch(0, node.StatementRequest, bs, ctxt))
                {
                        bs = itemForStatementRequest;
            yield return bs;
                }
            }
                    }
        }
        }
            }
            }

            /// <summary>
            /// Writes four "&amp;"-joined property groups for Lpar, ColumnElements, Rpar and
            /// StatementRequest, in the same order the Match method checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdUsingRequestModifier _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                this.LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnElements` :");
                this.ColumnElementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                this.RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.StatementRequest` :");
                this.StatementRequestPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches one column entry: name, optional left parenthesis, data type, optional right
        /// parenthesis, attribute list and an optional locator clause, in that order.
        /// </summary>
        public class TdUsingRequestModifierColumnMatcher : BaseTypeMatcher
        {
            IMatcher NamePropMatcher;
            OptionMatcher LparPropMatcher;
            IMatcher DataTypePropMatcher;
            OptionMatcher RparPropMatcher;
            ISeqMatcher<TdDataTypeAttribute> AttributesPropMatcher;
            OptionMatcher AsDefferredLocatorPropMatcher;
            public TdUsingRequestModifierColumnMatcher(IMatcher NamePropMatcher, OptionMatcher LparPropMatcher, IMatcher DataTypePropMatcher, OptionMatcher RparPropMatcher, ISeqMatcher<TdDataTypeAttribute> AttributesPropMatcher, OptionMatcher AsDefferredLocatorPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.RparPropMatcher = RparPropMatcher;
                this.AttributesPropMatcher = AttributesPropMatcher;
                this.AsDefferredLocatorPropMatcher = AsDefferredLocatorPropMatcher;
            }
            /// <summary>
            /// Name and DataType are required compound properties, so their matchers are always
            /// consulted. The three options use the presence rule, and the attribute list is
            /// checked from index 0. The first failure is returned as is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdUsingRequestModifierColumn)
                {
                    var node = (TdUsingRequestModifierColumn)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult matchRes = null;
                    // Name comes first, so a name mismatch stops matching before any other
                    // property is examined.
                    matchRes = NamePropMatcher.MatchCompound(node.Name);
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    if (node.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        matchRes = LparPropMatcher.Matcher.MatchAtom(node.Lpar.Value);
                    }
                    else if (!node.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        matchRes = new MatchResult(true);
                    }
                    else
                    {
                        matchRes = MatchResult.Fail;
                    }
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    // DataType is matched as a compound between the two parenthesis options, in
                    // the same order as the node's properties.
                    matchRes = DataTypePropMatcher.MatchCompound(node.DataType);
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    if (node.Rpar.HasValue && RparPropMatcher.Specified)
                    {
                        matchRes = RparPropMatcher.Matcher.MatchAtom(node.Rpar.Value);
                    }
                    else if (!node.Rpar.HasValue && !RparPropMatcher.Specified)
                    {
                        matchRes = new MatchResult(true);
                    }
                    else
                    {
                        matchRes = MatchResult.Fail;
                    }
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    // Attributes may hold several items. The sequence matcher decides whether the
                    // whole list, starting at index 0, fits.
                    matchRes = AttributesPropMatcher.Match(0, node.Attributes);
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    // The locator clause is an optional compound, so its value is handed to
                    // MatchCompound, unlike the parentheses, which are handled by MatchAtom.
                    if (node.AsDefferredLocator.HasValue && AsDefferredLocatorPropMatcher.Specified)
                    {
                        matchRes = AsDefferredLocatorPropMatcher.Matcher.MatchCompound(node.AsDefferredLocator.Value);
                    }
                    else if (!node.AsDefferredLocator.HasValue && !AsDefferredLocatorPropMatcher.Specified)
                    {
                        matchRes = new MatchResult(true);
                    }
                    else
                    {
                        matchRes = MatchResult.Fail;
                    }
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Six nested loops, one per property, thread the binding state from Name through
            /// AsDefferredLocator. Only states that pass all six steps are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is TdUsingRequestModifierColumn)
                {
                    var node = (TdUsingRequestModifierColumn)compound;
                    // Every alternative binding of the name starts its own branch through the
                    // remaining properties.
                    foreach (var itemForName in NamePropMatcher.MultiMatchCompound(node.Name, bs, ctxt))
                    {
                        bs = itemForName;
                        IEnumerable<IMatchResult> resultForLpar;
                        if (node.Lpar.HasValue && LparPropMatcher.Specified)
                        {
                            resultForLpar = LparPropMatcher.Matcher.MultiMatchAtom(node.Lpar.Value, bs, ctxt);
                        }
                        else if (!node.Lpar.HasValue && !LparPropMatcher.Specified)
                        {
                            resultForLpar = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // A presence mismatch on Lpar stops everything. Since it does not
                            // depend on bs, it happens on the first name state, before any yield.
                            yield break;
                        }
                        foreach (var itemForLpar in resultForLpar)
        {
            bs = itemForLpar;
            foreach (var itemForDataType in DataTypePropMatcher.MultiMatchCompound(node.DataType, bs, ctxt))
            {
                        bs = itemForDataType;
                    {
            IEnumerable<IMatchResult> resultForRpar;
                        if (node.Rpar.HasValue && RparPropMatcher.Specified)
                        {
                            resultForRpar = RparPropMatcher.Matcher.MultiMatchAtom(node.Rpar.Value, bs, ctxt);
                        }
                        else if (!node.Rpar.HasValue && !RparPropMatcher.Specified)
                        {
                            resultForRpar = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // As with Lpar, an Rpar mismatch ends the whole sequence on its first
                            // evaluation rather than skipping one branch.
                            yield break;
                        }
                        foreach (var itemForRpar in resultForRpar)
            {
                bs = itemForRpar;
                foreach (var itemForAttributes in AttributesPropMatcher.MultiMatch(0, node.Attributes, bs, ctxt))
                {
                        bs = itemForAttributes;
                        {
                IEnumerable<IMatchResult> resultForAsDefferredLocator;
                            if (node.AsDefferredLocator.HasValue && AsDefferredLocatorPropMatcher.Specified)
                            {
                                resultForAsDefferredLocator = AsDefferredLocatorPropMatcher.Matcher.MultiMatchCompound(node.AsDefferredLocator.Value, bs, ctxt);
                            }
                            else if (!node.AsDefferredLocator.HasValue && !AsDefferredLocatorPropMatcher.Specified)
                            {
                                resultForAsDefferredLocator = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // The last option mismatch also ends the enumeration on its first
                                // evaluation, before any state has been yielded.
                                yield break;
                            }
                            foreach (var itemForAsDefferredLocator in resultForAsDefferredLocator)
                {
                    bs = itemForAsDefferredLocator;
                    yield return bs;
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
            /// Writes six "&amp;"-joined groups, naming each property with "@`_.Prop` :" followed
            /// by its sub-pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdUsingRequestModifierColumn _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                this.LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                this.DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                this.RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Attributes` :");
                this.AttributesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsDefferredLocator` :");
                this.AsDefferredLocatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a named entry carrying an expression list: a required name compound followed by
        /// a sequence of expressions.
        /// </summary>
        public class TdUsingSpecMatcher : BaseTypeMatcher
        {
            IMatcher NamePropMatcher;
            ISeqMatcher<SqlExpr> ExpressionListPropMatcher;
            public TdUsingSpecMatcher(IMatcher NamePropMatcher, ISeqMatcher<SqlExpr> ExpressionListPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.ExpressionListPropMatcher = ExpressionListPropMatcher;
            }
            /// <summary>
            /// Checks Name first, then the expression list from index 0. The first failure is
            /// returned unchanged, and otherwise the two results are combined onto an initial
            /// success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdUsingSpec)
                {
                    var node = (TdUsingSpec)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult matchRes = null;
                    matchRes = NamePropMatcher.MatchCompound(node.Name);
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    // The expression list is reached only after the name has matched.
                    matchRes = ExpressionListPropMatcher.Match(0, node.ExpressionList);
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// For each name state, yields every state the expression-list matcher produces from
            /// it. The total count is the sum over the name states of their expression-list
            /// results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is TdUsingSpec)
                {
                    var node = (TdUsingSpec)compound;
                    foreach (var itemForName in NamePropMatcher.MultiMatchCompound(node.Name, bs, ctxt))
                    {
                        bs = itemForName;
                        // The current name state is the starting state for the expression list, so
                        // the list matcher can rely on bindings made for the name.
                        foreach (var itemForExpressionList in ExpressionListPropMatcher.MultiMatch(0, node.ExpressionList, bs, ctxt))
                        {
                        bs = itemForExpressionList;
                    yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns N and E this writes "(TdUsingSpec _: ((@`_.Name`
            /// :N)&amp;(@`_.ExpressionList` :E)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdUsingSpec _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ExpressionList` :");
                this.ExpressionListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }




        /// <summary>
        /// Matches on node type alone. No properties are examined, so any node of this type
        /// succeeds.
        /// </summary>
        public class TdValidTimeMatcher : BaseTypeMatcher
        {
            public TdValidTimeMatcher()
            {
            }

            /// <summary>
            /// A type test is the entire check. The result carries no property bindings.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdValidTime)
                {
                    var node = (TdValidTime)compound;
                    return new MatchResult(true);
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields the incoming state exactly once for a node of the right type, and nothing
            /// otherwise. No bindings are added.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is TdValidTime)
                {
                    var node = (TdValidTime)compound;
                    yield return bs;
                }
            }

            /// <summary>
            /// With no properties, the pattern has no ": (...)" part and is written as just
            /// "(TdValidTime _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdValidTime _");
                builder.Append(")");
            }
        }




        /// <summary>
        /// A type-only matcher. It succeeds for any node of this type and adds no bindings.
        /// </summary>
        public class TdTransactionTimeMatcher : BaseTypeMatcher
        {
            public TdTransactionTimeMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdTransactionTime)
                {
                    var node = (TdTransactionTime)compound;
                    return new MatchResult(true);
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Passes the incoming state through once on a type match. Any other node type gives an
            /// empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is TdTransactionTime)
                {
                    var node = (TdTransactionTime)compound;
                    yield return bs;
                }
            }

            /// <summary>
            /// Writes "(TdTransactionTime _)", with no property groups.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdTransactionTime _");
                builder.Append(")");
            }
        }




        /// <summary>
        /// A type-only matcher with the same behavior as the two above, applied to its own node
        /// type.
        /// </summary>
        public class TdSystemTimeMatcher : BaseTypeMatcher
        {
            public TdSystemTimeMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdSystemTime)
                {
                    var node = (TdSystemTime)compound;
                    return new MatchResult(true);
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// One unchanged state on a type match and none otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is TdSystemTime)
                {
                    var node = (TdSystemTime)compound;
                    yield return bs;
                }
            }

            /// <summary>
            /// Writes "(TdSystemTime _)", with no property groups.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdSystemTime _");
                builder.Append(")");
            }
        }


        public partial class TdValuesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A parameterless constructor. This part of the class declares no properties or
            /// matching members.
            /// </summary>
            public TdValuesMatcher()
            {
            }

        }



    }
}
