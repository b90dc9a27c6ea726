/*
 * Type matchers for several AST node types (view query, replace-view start, after-journal values,
 * create database and a few keyword nodes). Each matcher first checks the node's runtime type and
 * then checks its properties against sub-matchers supplied to its constructor. Match returns one
 * combined result and stops at the first property that fails. MultiMatchCompound lazily lists
 * every way the properties can match, passing the result built so far from one property matcher
 * into the next. GenerateMatchinePattern writes a textual pattern of the same shape, with the
 * properties in the same fixed order that both match methods use.
 */
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;


namespace Miberia.T12Data.Sql.Ast.AMG 
{

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdReplaceViewStartMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Starts from currBs and yields each result of matching the optional Recursive value.
            /// When the node is not a TdReplaceViewStart, the sequence is empty.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult _soFar = currBs;
                if (compound is TdReplaceViewStart)
                {
                    TdReplaceViewStart _cast = ((TdReplaceViewStart)(compound));
                    System.Collections.Generic.IEnumerable<IMatchResult> res;
                    // An optional property matches only when the node has a value and the pattern
                    // specifies a sub-matcher, or when both are absent. Any mix of the two fails.
                    if (_cast.Recursive.HasValue && RecursivePropMatcher.Specified)
                    {
                        res = RecursivePropMatcher.Matcher.MultiMatchAtom(_cast.Recursive.Value, _soFar, ctxt);
                    }
                    else if ((_cast.Recursive.HasValue || RecursivePropMatcher.Specified))
                    {
                        // Only one side is present here, so no match is possible and the sequence
                        // ends empty. The check does not depend on any earlier result, so no
                        // partial result has been yielded.
                        yield break;
                    }
                    else {
                        // Both sides are absent, so the property adds nothing. The incoming result
                        // passes through as the single alternative.
                        res = MatchResult.SingleElementSequence(_soFar);
                    }

                    // Recursive is the only property checked, so each alternative it produces is
                    // already a complete match and is yielded as is.
                    foreach (IMatchResult _carry in res)
                    {
                        _soFar = (_carry);
                        yield return _soFar;
                    }
                }
            }

            /// <summary>
            /// Emits "(TdReplaceViewStart _: ((@`_.Recursive` :" followed by whatever
            /// RecursivePropMatcher writes, then the three closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdReplaceViewStart _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Recursive` :");
                RecursivePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdViewQuery nodes property by property in this order: Lpar, Locking,
        /// TemporalQualifier, AsOf, Lpar2, QueryExpression, ViewWith, OrderBy, Rpar, Rpar2. Match,
        /// MultiMatchCompound and the pattern text all use this order.
        /// </summary>
        public class TdViewQueryMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The OptionMatcher fields guard node properties that may be absent. Specified says
            /// whether the pattern constrains the property, and Matcher is the sub-matcher used
            /// when both the value and the constraint exist.
            /// </summary>
            private OptionMatcher LparPropMatcher;
            /// <summary>
            /// Locking is a sequence on the node and is matched by a sequence matcher starting at
            /// position 0.
            /// </summary>
            private ISeqMatcher<TdLocking> LockingPropMatcher;
            private OptionMatcher TemporalQualifierPropMatcher;
            private OptionMatcher AsOfPropMatcher;
            private OptionMatcher Lpar2PropMatcher;
            /// <summary>
            /// QueryExpression is not optional. Its matcher is applied directly to the node's
            /// value, with no presence check.
            /// </summary>
            private IMatcher QueryExpressionPropMatcher;
            private OptionMatcher ViewWithPropMatcher;
            private OptionMatcher OrderByPropMatcher;
            private OptionMatcher RparPropMatcher;
            private OptionMatcher Rpar2PropMatcher;

            /// <summary>
            /// Stores the ten sub-matchers with no checks. A null argument only shows up as an
            /// exception when a method first uses that field.
            /// </summary>
            public TdViewQueryMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<TdLocking> LockingPropMatcher, OptionMatcher TemporalQualifierPropMatcher, OptionMatcher AsOfPropMatcher, OptionMatcher Lpar2PropMatcher, IMatcher QueryExpressionPropMatcher, OptionMatcher ViewWithPropMatcher, OptionMatcher OrderByPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher Rpar2PropMatcher)
            {
                this.LparPropMatcher = LparPropMatcher;
                this.LockingPropMatcher = LockingPropMatcher;
                this.TemporalQualifierPropMatcher = TemporalQualifierPropMatcher;
                this.AsOfPropMatcher = AsOfPropMatcher;
                this.Lpar2PropMatcher = Lpar2PropMatcher;
                this.QueryExpressionPropMatcher = QueryExpressionPropMatcher;
                this.ViewWithPropMatcher = ViewWithPropMatcher;
                this.OrderByPropMatcher = OrderByPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
                this.Rpar2PropMatcher = Rpar2PropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for any other node type. For a TdViewQuery, it checks each
            /// property in order, merges every success into one result, and returns the first
            /// failing result unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound) 
            {
                if (compound is TdViewQuery) 
                {
                    TdViewQuery _cast = ((TdViewQuery)(compound));
                    // Accumulation starts from an empty success so that each property's result can
                    // be merged with Combine.
                    IMatchResult builder = new MatchResult(true);

                    IMatchResult res;
                    // Example: if the node has an Lpar but LparPropMatcher.Specified is false, the
                    // final branch sets res to Fail. The method then returns it before any later
                    // property is examined.
                    if (_cast.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        res = LparPropMatcher.Matcher.MatchAtom(_cast.Lpar.Value);
                    }
                    else if ((!_cast.Lpar.HasValue && !LparPropMatcher.Specified))
                    {
                        res = new MatchResult(true);
                    }
                    else {
                        res = MatchResult.Fail;
                    }

                    // This early exit keeps later sub-matchers from running once the node has
                    // already been rejected.
                    if (!res.Success)
                        return res;
                    builder = builder.Combine(res);
                    // The whole Locking sequence is handed to the sequence matcher from index 0.
                    // How it treats an empty sequence is up to that matcher.
                    res = LockingPropMatcher.Match(0, _cast.Locking);
                    if (!res.Success)
                        return res;
                    builder = builder.Combine(res);
                    // TemporalQualifier follows the same three-way optional rule. Unlike the
                    // parenthesis tokens, its value is matched with MatchCompound rather than
                    // MatchAtom.
                    if (_cast.TemporalQualifier.HasValue && TemporalQualifierPropMatcher.Specified)
                    {
                        res = TemporalQualifierPropMatcher.Matcher.MatchCompound(_cast.TemporalQualifier.Value);
                    }
                    else if ((!_cast.TemporalQualifier.HasValue && !TemporalQualifierPropMatcher.Specified))
                    {
                        res = new MatchResult(true);
                    }
                    else {
                        res = MatchResult.Fail;
                    }

                    if (!res.Success)
                        return res;
                    builder = builder.Combine(res);
                    // AsOf uses the same optional rule and is matched as a compound.
                    if (_cast.AsOf.HasValue && AsOfPropMatcher.Specified)
                    {
                        res = AsOfPropMatcher.Matcher.MatchCompound(_cast.AsOf.Value);
                    }
                    else if ((!_cast.AsOf.HasValue && !AsOfPropMatcher.Specified))
                    {
                        res = new MatchResult(true);
                    }
                    else {
                        res = MatchResult.Fail;
                    }

                    if (!res.Success)
                        return res;
                    builder = builder.Combine(res);
                    // Lpar2 is a second optional token that, like Lpar, is matched with MatchAtom.
                    if (_cast.Lpar2.HasValue && Lpar2PropMatcher.Specified)
                    {
                        res = Lpar2PropMatcher.Matcher.MatchAtom(_cast.Lpar2.Value);
                    }
                    else if ((!_cast.Lpar2.HasValue && !Lpar2PropMatcher.Specified))
                    {
                        res = new MatchResult(true);
                    }
                    else {
                        res = MatchResult.Fail;
                    }

                    if (!res.Success)
                        return res;
                    builder = builder.Combine(res);
                    // QueryExpression is required, so its result decides the match directly, with
                    // no presence branches.
                    res = QueryExpressionPropMatcher.MatchCompound(_cast.QueryExpression);
                    if (!res.Success)
                        return res;
                    builder = builder.Combine(res);
                    // ViewWith is optional and matched as a compound.
                    if (_cast.ViewWith.HasValue && ViewWithPropMatcher.Specified)
                    {
                        res = ViewWithPropMatcher.Matcher.MatchCompound(_cast.ViewWith.Value);
                    }
                    else if ((!_cast.ViewWith.HasValue && !ViewWithPropMatcher.Specified))
                    {
                        res = new MatchResult(true);
                    }
                    else {
                        res = MatchResult.Fail;
                    }

                    if (!res.Success)
                        return res;
                    builder = builder.Combine(res);
                    // OrderBy is optional and matched as a compound.
                    if (_cast.OrderBy.HasValue && OrderByPropMatcher.Specified)
                    {
                        res = OrderByPropMatcher.Matcher.MatchCompound(_cast.OrderBy.Value);
                    }
                    else if ((!_cast.OrderBy.HasValue && !OrderByPropMatcher.Specified))
                    {
                        res = new MatchResult(true);
                    }
                    else {
                        res = MatchResult.Fail;
                    }

                    if (!res.Success)
                        return res;
                    builder = builder.Combine(res);
                    // Rpar and Rpar2 follow, both optional atoms checked with the same rule as
                    // Lpar and Lpar2.
                    if (_cast.Rpar.HasValue && RparPropMatcher.Specified)
                    {
                        res = RparPropMatcher.Matcher.MatchAtom(_cast.Rpar.Value);
                    }
                    else if ((!_cast.Rpar.HasValue && !RparPropMatcher.Specified))
                    {
                        res = new MatchResult(true);
                    }
                    else {
                        res = MatchResult.Fail;
                    }

                    if (!res.Success)
                        return res;
                    builder = builder.Combine(res);
                    if (_cast.Rpar2.HasValue && Rpar2PropMatcher.Specified)
                    {
                        res = Rpar2PropMatcher.Matcher.MatchAtom(_cast.Rpar2.Value);
                    }
                    else if ((!_cast.Rpar2.HasValue && !Rpar2PropMatcher.Specified))
                    {
                        res = new MatchResult(true);
                    }
                    else {
                        res = MatchResult.Fail;
                    }

                    if (!res.Success)
                        return res;
                    builder = builder.Combine(res);
                    // Reaching this point means all ten properties passed. The result holds
                    // everything merged from their matchers.
                    return builder;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Lazily yields every combination of alternatives across the ten properties, each step
            /// starting from the result reached by the one before. Example: if QueryExpression
            /// gives 2 alternatives and OrderBy gives 3 for each input, with all other properties
            /// giving one, then 6 results are yielded. A wrong node type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                // _soFar carries the result built so far. Each loop resets it to its own current
                // alternative before going deeper, so every branch starts from the right state.
                IMatchResult _soFar = currBs;
                if (compound is TdViewQuery) {
                    TdViewQuery _cast = ((TdViewQuery)(compound));
                    System.Collections.Generic.IEnumerable<IMatchResult> res;
                    // When both sides are present, the sub-matcher continues from _soFar and may
                    // produce several alternatives.
                    if (_cast.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        res = LparPropMatcher.Matcher.MultiMatchAtom(_cast.Lpar.Value, _soFar, ctxt);
                    }
                    else if ((_cast.Lpar.HasValue || LparPropMatcher.Specified))
                    {
                        // A presence mismatch ends the whole enumeration, not only the current
                        // branch. That is harmless here: the condition depends only on the node
                        // and the matcher, so it fails on the first pass, before anything has been
                        // yielded.
                        yield break;
                    }
                    else {
                        // When both sides are absent, the current result is wrapped as a
                        // one-element sequence so that the next loop runs exactly once.
                        res = MatchResult.SingleElementSequence(_soFar);
                    }

                    foreach (IMatchResult _carry in res) {
                        _soFar = (_carry);
                        // The Locking sequence matcher starts at index 0 and continues each
                        // alternative from the Lpar step.
                        foreach (IMatchResult _carry_2 in LockingPropMatcher.MultiMatch(0, _cast.Locking, _soFar, ctxt)) {
                            _soFar = (_carry_2);
                            System.Collections.Generic.IEnumerable<IMatchResult> res_4;
                            if (_cast.TemporalQualifier.HasValue && TemporalQualifierPropMatcher.Specified)
                            {
                                res_4 = TemporalQualifierPropMatcher.Matcher.MultiMatchCompound(_cast.TemporalQualifier.Value, _soFar, ctxt);
                            }
                            else if ((_cast.TemporalQualifier.HasValue || TemporalQualifierPropMatcher.Specified))
                            {
                                // Same reasoning as for Lpar: this branch can only be reached
                                // before any result is yielded, so it ends the sequence empty.
                                yield break;
                            }
                            else {
                                res_4 = MatchResult.SingleElementSequence(_soFar);
                            }

                            foreach (IMatchResult _carry_4 in res_4) {
                                _soFar = (_carry_4);
                                System.Collections.Generic.IEnumerable<IMatchResult> res_6;
                                if (_cast.AsOf.HasValue && AsOfPropMatcher.Specified)
                                {
                                    res_6 = AsOfPropMatcher.Matcher.MultiMatchCompound(_cast.AsOf.Value, _soFar, ctxt);
                                }
                                else if ((_cast.AsOf.HasValue || AsOfPropMatcher.Specified))
                                {
                                    yield break;
                                }
                                else {
                                    res_6 = MatchResult.SingleElementSequence(_soFar);
                                }

                                foreach (IMatchResult _carry_6 in res_6) {
                                    _soFar = (_carry_6);
                                    System.Collections.Generic.IEnumerable<IMatchResult> res_8;
                                    if (_cast.Lpar2.HasValue && Lpar2PropMatcher.Specified)
                                    {
                                        res_8 = Lpar2PropMatcher.Matcher.MultiMatchAtom(_cast.Lpar2.Value, _soFar, ctxt);
                                    }
                                    else if ((_cast.Lpar2.HasValue || Lpar2PropMatcher.Specified))
                                    {
                                        yield break;
                                    }
                                    else {
                                        res_8 = MatchResult.SingleElementSequence(_soFar);
                                    }

                                    foreach (IMatchResult _carry_8 in res_8) {
                                        _soFar = (_carry_8);
                                        // The required QueryExpression is matched once for each
                                        // alternative from the earlier properties, always
                                        // continuing from the current _soFar.
                                        foreach (IMatchResult _carry_10 in QueryExpressionPropMatcher.MultiMatchCompound(_cast.QueryExpression, _soFar, ctxt)) {
                                            _soFar = (_carry_10);
                                            System.Collections.Generic.IEnumerable<IMatchResult> res_12;
                                            if (_cast.ViewWith.HasValue && ViewWithPropMatcher.Specified)
                                            {
                                                res_12 = ViewWithPropMatcher.Matcher.MultiMatchCompound(_cast.ViewWith.Value, _soFar, ctxt);
                                            }
                                            else if ((_cast.ViewWith.HasValue || ViewWithPropMatcher.Specified))
                                            {
                                                yield break;
                                            }
                                            else {
                                                res_12 = MatchResult.SingleElementSequence(_soFar);
                                            }

                                            foreach (IMatchResult _carry_12 in res_12) {
                                                _soFar = (_carry_12);
                                                System.Collections.Generic.IEnumerable<IMatchResult> res_14;
                                                if (_cast.OrderBy.HasValue && OrderByPropMatcher.Specified)
                                                {
                                                    res_14 = OrderByPropMatcher.Matcher.MultiMatchCompound(_cast.OrderBy.Value, _soFar, ctxt);
                                                }
                                                else if ((_cast.OrderBy.HasValue || OrderByPropMatcher.Specified))
                                                {
                                                    yield break;
                                                }
                                                else {
                                                    res_14 = MatchResult.SingleElementSequence(_soFar);
                                                }

                                                foreach (IMatchResult _carry_14 in res_14) {
                                                    _soFar = (_carry_14);
                                                    System.Collections.Generic.IEnumerable<IMatchResult> res_16;
                                                    if (_cast.Rpar.HasValue && RparPropMatcher.Specified)
                                                    {
                                                        res_16 = RparPropMatcher.Matcher.MultiMatchAtom(_cast.Rpar.Value, _soFar, ctxt);
                                                    }
                                                    else if ((_cast.Rpar.HasValue || RparPropMatcher.Specified))
                                                    {
                                                        yield break;
                                                    }
                                                    else {
                                                        res_16 = MatchResult.SingleElementSequence(_soFar);
                                                    }

                                                    foreach (IMatchResult _carry_16 in res_16) {
                                                        _soFar = (_carry_16);
                                                        System.Collections.Generic.IEnumerable<IMatchResult> res_18;
                                                        // Rpar2 is the last property. Its alternatives are
                                                        // the complete matches for the node.
                                                        if (_cast.Rpar2.HasValue && Rpar2PropMatcher.Specified)
                                                        {
                                                            res_18 = Rpar2PropMatcher.Matcher.MultiMatchAtom(_cast.Rpar2.Value, _soFar, ctxt);
                                                        }
                                                        else if ((_cast.Rpar2.HasValue || Rpar2PropMatcher.Specified))
                                                        {
                                                            yield break;
                                                        }
                                                        else {
                                                            res_18 = MatchResult.SingleElementSequence(_soFar);
                                                        }

                                                        foreach (IMatchResult _carry_18 in res_18) {
                                                            _soFar = (_carry_18);
                                                            // Results are yielded only from the innermost loop,
                                                            // so every result has passed all ten properties.
                                                            yield return _soFar;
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
                }
            }

            /// <summary>
            /// Writes "(TdViewQuery _: (" followed by one "(@`_.Prop` :&lt;sub&gt;)" clause for
            /// each property, joined by "&amp;", and closes with "))". Each &lt;sub&gt; is whatever
            /// that property's matcher writes.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdViewQuery _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" joins the property clauses so that the pattern requires all of them
                // together.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Locking` :");
                LockingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TemporalQualifier` :");
                TemporalQualifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsOf` :");
                AsOfPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar2` :");
                Lpar2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.QueryExpression` :");
                QueryExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ViewWith` :");
                ViewWithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OrderBy` :");
                OrderByPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar2` :");
                Rpar2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The two closing parentheses match the "(" and ": (" written at the start.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdAfterJournalValuesEnums nodes by their single AfterJournalEnums value.
        /// </summary>
        public class TdAfterJournalValuesEnumsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A required matcher applied to an atom, with no optional handling.
            /// </summary>
            private IMatcher AfterJournalEnumsPropMatcher;

            public TdAfterJournalValuesEnumsMatcher(IMatcher AfterJournalEnumsPropMatcher)
            {
                this.AfterJournalEnumsPropMatcher = AfterJournalEnumsPropMatcher;
            }
            /// <summary>
            /// Returns Fail for other node types. Otherwise the result is the atom match merged
            /// into an empty success, or the failing result itself.
            /// </summary>
            public override IMatchResult Match(ICompound compound) 
            {
                if (compound is TdAfterJournalValuesEnums) 
                {
                    TdAfterJournalValuesEnums _cast = ((TdAfterJournalValuesEnums)(compound));
                    IMatchResult builder = new MatchResult(true);

                    IMatchResult res;
                    // AfterJournalEnums is matched with MatchAtom, as a leaf value rather than a
                    // nested node.
                    res = AfterJournalEnumsPropMatcher.MatchAtom(_cast.AfterJournalEnums);
                    if (!res.Success)
                        return res;
                    builder = builder.Combine(res);
                    return builder;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields each alternative that the AfterJournalEnums matcher produces from currBs. A
            /// wrong node type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult _soFar = currBs;
                if (compound is TdAfterJournalValuesEnums) {
                    TdAfterJournalValuesEnums _cast = ((TdAfterJournalValuesEnums)(compound));
                    foreach (IMatchResult _carry in AfterJournalEnumsPropMatcher.MultiMatchAtom(_cast.AfterJournalEnums, _soFar, ctxt)) {
                        _soFar = (_carry);
                        yield return _soFar;
                    }
                }
            }

            /// <summary>
            /// Produces "(TdAfterJournalValuesEnums _: ((@`_.AfterJournalEnums` :&lt;sub&gt;)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdAfterJournalValuesEnums _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AfterJournalEnums` :");
                AfterJournalEnumsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdAfterJournalValuesNotLocal nodes on type alone, since no property is checked.
        /// </summary>
        public class TdAfterJournalValuesNotLocalMatcher : BaseTypeMatcher
        {

            public TdAfterJournalValuesNotLocalMatcher()
            {
            }
            /// <summary>
            /// Any TdAfterJournalValuesNotLocal gives a fresh success, and any other node gives
            /// Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound) 
            {
                if (compound is TdAfterJournalValuesNotLocal) 
                {
                    TdAfterJournalValuesNotLocal _cast = ((TdAfterJournalValuesNotLocal)(compound));
                    var builder = new MatchResult(true);

                    return builder;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields currBs unchanged exactly once for a matching type, and nothing otherwise.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult _soFar = currBs;
                if (compound is TdAfterJournalValuesNotLocal) {
                    TdAfterJournalValuesNotLocal _cast = ((TdAfterJournalValuesNotLocal)(compound));
                    yield return _soFar;
                }
            }

            /// <summary>
            /// There are no property clauses, so the pattern is just "(TdAfterJournalValuesNotLocal
            /// _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdAfterJournalValuesNotLocal _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdCDKeyword nodes on type alone.
        /// </summary>
        public class TdCDKeywordMatcher : BaseTypeMatcher
        {

            public TdCDKeywordMatcher()
            {
            }
            /// <summary>
            /// Success depends only on the runtime type. Nothing from the node is added to the
            /// result.
            /// </summary>
            public override IMatchResult Match(ICompound compound) 
            {
                if (compound is TdCDKeyword) 
                {
                    TdCDKeyword _cast = ((TdCDKeyword)(compound));
                    var builder = new MatchResult(true);

                    return builder;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Passes currBs through once when the type matches, so it does not widen or narrow the
            /// set of alternatives.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult _soFar = currBs;
                if (compound is TdCDKeyword) {
                    TdCDKeyword _cast = ((TdCDKeyword)(compound));
                    yield return _soFar;
                }
            }

            /// <summary>
            /// The pattern is just "(TdCDKeyword _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdCDKeyword _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdCreateDatabase nodes in this order: CreateDatabase, Name, the optional From,
        /// then the CreateOptions sequence. The same order is used in Match, MultiMatchCompound and
        /// the pattern.
        /// </summary>
        public class TdCreateDatabaseMatcher : BaseTypeMatcher
        {
            private IMatcher CreateDatabasePropMatcher;
            private IMatcher NamePropMatcher;
            /// <summary>
            /// From may be absent on the node, and this matcher may be unspecified. The two must
            /// agree for a match.
            /// </summary>
            private OptionMatcher FromPropMatcher;
            /// <summary>
            /// CreateOptions is a sequence matched from index 0.
            /// </summary>
            private ISeqMatcher<TdOption> CreateOptionsPropMatcher;

            public TdCreateDatabaseMatcher(IMatcher CreateDatabasePropMatcher, IMatcher NamePropMatcher, OptionMatcher FromPropMatcher, ISeqMatcher<TdOption> CreateOptionsPropMatcher)
            {
                this.CreateDatabasePropMatcher = CreateDatabasePropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.FromPropMatcher = FromPropMatcher;
                this.CreateOptionsPropMatcher = CreateOptionsPropMatcher;
            }
            /// <summary>
            /// Returns Fail for other node types. Otherwise it merges each property's success in
            /// order and returns the first failing result as is.
            /// </summary>
            public override IMatchResult Match(ICompound compound) 
            {
                if (compound is TdCreateDatabase) 
                {
                    TdCreateDatabase _cast = ((TdCreateDatabase)(compound));
                    IMatchResult builder = new MatchResult(true);

                    IMatchResult res;
                    // CreateDatabase and Name are required compounds, matched without presence
                    // checks.
                    res = CreateDatabasePropMatcher.MatchCompound(_cast.CreateDatabase);
                    if (!res.Success)
                        return res;
                    builder = builder.Combine(res);
                    res = NamePropMatcher.MatchCompound(_cast.Name);
                    if (!res.Success)
                        return res;
                    builder = builder.Combine(res);
                    // Example: if there is no From value but FromPropMatcher is specified, res
                    // becomes Fail and CreateOptions is never examined.
                    if (_cast.From.HasValue && FromPropMatcher.Specified)
                    {
                        res = FromPropMatcher.Matcher.MatchCompound(_cast.From.Value);
                    }
                    else if ((!_cast.From.HasValue && !FromPropMatcher.Specified))
                    {
                        res = new MatchResult(true);
                    }
                    else {
                        res = MatchResult.Fail;
                    }

                    if (!res.Success)
                        return res;
                    builder = builder.Combine(res);
                    // The option sequence is matched from position 0 against the whole
                    // CreateOptions list.
                    res = CreateOptionsPropMatcher.Match(0, _cast.CreateOptions);
                    if (!res.Success)
                        return res;
                    builder = builder.Combine(res);
                    return builder;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Lazily yields every combination of alternatives, threading each result from
            /// CreateDatabase through Name and From into CreateOptions. Only fully matched results
            /// are yielded.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult _soFar = currBs;
                if (compound is TdCreateDatabase) {
                    TdCreateDatabase _cast = ((TdCreateDatabase)(compound));
                    foreach (IMatchResult _carry in CreateDatabasePropMatcher.MultiMatchCompound(_cast.CreateDatabase, _soFar, ctxt)) {
                        _soFar = (_carry);
                        foreach (IMatchResult _carry_2 in NamePropMatcher.MultiMatchCompound(_cast.Name, _soFar, ctxt)) {
                            _soFar = (_carry_2);
                            System.Collections.Generic.IEnumerable<IMatchResult> res;
                            // Both the From value and its matcher are present, so matching
                            // continues from the current result.
                            if (_cast.From.HasValue && FromPropMatcher.Specified)
                            {
                                res = FromPropMatcher.Matcher.MultiMatchCompound(_cast.From.Value, _soFar, ctxt);
                            }
                            else if ((_cast.From.HasValue || FromPropMatcher.Specified))
                            {
                                // A From presence mismatch depends only on the node and the
                                // matcher. It ends the sequence before anything has been yielded.
                                yield break;
                            }
                            else {
                                // No From on either side, so the result from Name passes through
                                // as the single alternative.
                                res = MatchResult.SingleElementSequence(_soFar);
                            }

                            foreach (IMatchResult _carry_4 in res) {
                                _soFar = (_carry_4);
                                // Every alternative the option-sequence matcher yields is a
                                // complete match for the node.
                                foreach (IMatchResult _carry_6 in CreateOptionsPropMatcher.MultiMatch(0, _cast.CreateOptions, _soFar, ctxt)) {
                                    _soFar = (_carry_6);
                                    yield return _soFar;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(TdCreateDatabase _: (" and then four "(@`_.Prop` :&lt;sub&gt;)" clauses
            /// joined by "&amp;", in the same order as matching, and closes with "))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdCreateDatabase _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CreateDatabase` :");
                CreateDatabasePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.From` :");
                FromPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CreateOptions` :");
                CreateOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TdCreateDatabaseKeywordMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// No sub-matchers are needed, because only the node type is tested.
            /// </summary>
            public TdCreateDatabaseKeywordMatcher()
            {
            }
            /// <summary>
            /// Returns a fresh success for a TdCreateDatabaseKeyword and Fail for anything else.
            /// </summary>
            public override IMatchResult Match(ICompound compound) 
            {
                if (compound is TdCreateDatabaseKeyword) 
                {
                    TdCreateDatabaseKeyword _cast = ((TdCreateDatabaseKeyword)(compound));
                    var builder = new MatchResult(true);

                    return builder;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields currBs unchanged once when the type matches. Otherwise the sequence is empty.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult _soFar = currBs;
                if (compound is TdCreateDatabaseKeyword) {
                    TdCreateDatabaseKeyword _cast = ((TdCreateDatabaseKeyword)(compound));
                    yield return _soFar;
                }
            }
        }
    }
}
