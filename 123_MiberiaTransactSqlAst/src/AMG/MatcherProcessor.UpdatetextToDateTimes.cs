/*
 * Matchers that test T-SQL syntax-tree nodes against patterns made of one sub-matcher per node
 * property. Each matcher class receives its sub-matchers through its constructor and keeps them in
 * fields. Match checks the node's runtime type, then checks each property in declaration order,
 * combining the successful results and returning at the first failure. MultiMatchCompound is a
 * lazy iterator that threads a running result, Bs, through nested loops, one loop per property,
 * and yields every combination that satisfies all properties. GenerateMatchinePattern writes the
 * same structure as pattern text. Optional properties pass only when the node value and the
 * matcher's Specified flag agree.
 */
namespace Miberia.Transact.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using System.Text;

    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;


    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TSqlUpdatetextMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields every way the Updatetext node can satisfy all six property matchers together.
            /// Each property's alternatives are nested inside the previous property's loop, so the
            /// number of results is the product of the per-property counts. Any empty level ends
            /// that branch.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Bs holds the bindings gathered so far. Each level overwrites it with its current
                // alternative before calling the next property's matcher, so later properties
                // build on earlier bindings.
                IMatchResult Bs = currBs;
                // A compound of any other type skips this block, and the iterator yields nothing.
                if (compound is TSqlUpdatetext)
                {
                    TSqlUpdatetext c = (TSqlUpdatetext)compound;
                    IEnumerable<IMatchResult> _BulkResult;
                    // Optional-property rule: a present value with a specified matcher is
                    // delegated; an absent value with an unspecified matcher passes Bs through;
                    // any mismatch between the two yields no results at all.
                    if (c.Bulk.HasValue && BulkPropMatcher.Specified)
                    {
                        // Bulk is matched as an atom, not a compound.
                        _BulkResult = BulkPropMatcher.Matcher.MultiMatchAtom(c.Bulk.Value, Bs, ctxt);
                    }
                    else if (!c.Bulk.HasValue && !BulkPropMatcher.Specified)
                    {
                        // A one-element sequence holding Bs unchanged, so the loop below runs
                        // exactly once without adding bindings.
                        _BulkResult = MatchResult.SingleElementSequence(Bs);
                    }
                    else
                    {
                        yield break;
                    }
                    // Each Bulk alternative restarts the rest of the chain from its own bindings.
                    foreach (IMatchResult _BulkElement in _BulkResult)
                    {
                        Bs = _BulkElement;
                        // ColumnPointer is required and always matched as a compound; if it
                        // produces no results, this Bulk alternative contributes nothing.
                        foreach (IMatchResult __ColumnPointer in ColumnPointerPropMatcher.MultiMatchCompound(c.ColumnPointer, Bs, ctxt))
                        {
                            Bs = __ColumnPointer;
                            IEnumerable<IMatchResult> __InsertOffsetResult;
                            // InsertOffset holds one of two kinds of value. The node's Kind must
                            // equal the Kind the matcher was built for; otherwise this branch ends
                            // with no results.
                            if (c.InsertOffset.Kind == InsertOffsetPropMatcher.Kind)
                            {
                                // Kind 1 stores an atom in Value1.
                                if (c.InsertOffset.Kind == 1)
                                {
                                    __InsertOffsetResult = InsertOffsetPropMatcher.Matcher.MultiMatchAtom(c.InsertOffset.Value1, Bs, ctxt);
                                }
                                else if (c.InsertOffset.Kind == 2)
                                {
                                    // Kind 2 stores a compound in Value2. Any other Kind ends the
                                    // iterator.
                                    __InsertOffsetResult = InsertOffsetPropMatcher.Matcher.MultiMatchCompound(c.InsertOffset.Value2, Bs, ctxt);
                                }
                                else
                                    yield break;
                            }
                            else
                                yield break;
                            // Each InsertOffset alternative carries its bindings forward into
                            // DeleteLength.
                            foreach (IMatchResult __InsertOffsetElement in __InsertOffsetResult)
                            {
                                Bs = __InsertOffsetElement;
                                IEnumerable<IMatchResult> __DeleteLengthResult;
                                // Same two-kind rule as InsertOffset: the kinds must agree, 1
                                // means an atom and 2 means a compound, and anything else stops.
                                if (c.DeleteLength.Kind == DeleteLengthPropMatcher.Kind)
                                {
                                    if (c.DeleteLength.Kind == 1)
                                    {
                                        __DeleteLengthResult = DeleteLengthPropMatcher.Matcher.MultiMatchAtom(c.DeleteLength.Value1, Bs, ctxt);
                                    }
                                    else if (c.DeleteLength.Kind == 2)
                                    {
                                        __DeleteLengthResult = DeleteLengthPropMatcher.Matcher.MultiMatchCompound(c.DeleteLength.Value2, Bs, ctxt);
                                    }
                                    else
                                        yield break;
                                }
                                else
                                    yield break;
                                // Each DeleteLength alternative continues into the optional
                                // WithLog property.
                                foreach (IMatchResult __DeleteLengthElement in __DeleteLengthResult)
                                {
                                    Bs = __DeleteLengthElement;
                                    IEnumerable<IMatchResult> __WithLogResult;
                                    // WithLog is optional and matched as a compound when both
                                    // sides have it.
                                    if (c.WithLog.HasValue && WithLogPropMatcher.Specified)
                                    {
                                        __WithLogResult = WithLogPropMatcher.Matcher.MultiMatchCompound(c.WithLog.Value, Bs, ctxt);
                                    }
                                    else if (!c.WithLog.HasValue && !WithLogPropMatcher.Specified)
                                    {
                                        __WithLogResult = MatchResult.SingleElementSequence(Bs);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (IMatchResult __WithLogElement in __WithLogResult)
                                    {
                                        Bs = __WithLogElement;
                                        IEnumerable<IMatchResult> __DataResult;
                                        // Data is the last optional property and follows the same
                                        // present-and-specified rule.
                                        if (c.Data.HasValue && DataPropMatcher.Specified)
                                        {
                                            __DataResult = DataPropMatcher.Matcher.MultiMatchCompound(c.Data.Value, Bs, ctxt);
                                        }
                                        else if (!c.Data.HasValue && !DataPropMatcher.Specified)
                                        {
                                            __DataResult = MatchResult.SingleElementSequence(Bs);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach (IMatchResult __DataElement in __DataResult)
                                        {
                                            Bs = __DataElement;
                                            // A result is yielded only after all six properties
                                            // have matched. For example, with 1 Bulk result, 2
                                            // ColumnPointer results, 3 InsertOffset results and 1
                                            // result from each of the rest, 1 × 2 × 3 × 1 × 1 × 1
                                            // = 6 results are yielded.
                                            yield return Bs;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes "(TSqlUpdatetext _: (" followed by six "(@`_.Prop` :…)" clauses joined by
            /// "&amp;", then "))". Each sub-matcher appends its own pattern text in its place.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlUpdatetext _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Bulk` :");
                BulkPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" joins the property clauses, so the pattern requires every property to match.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnPointer` :");
                ColumnPointerPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InsertOffset` :");
                InsertOffsetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DeleteLength` :");
                DeleteLengthPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithLog` :");
                WithLogPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Data` :");
                DataPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TSqlUseStatement by delegating its only property, Name, to a single compound
        /// matcher.
        /// </summary>
        public class TSqlUseStatementMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            public TSqlUseStatementMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// Single-result match. A wrong type gives MatchResult.Fail; otherwise the result is
            /// the success seed combined with the Name result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult Result;
                if (compound is TSqlUseStatement)
                {
                    TSqlUseStatement c = (TSqlUseStatement)compound;
                    Result = new MatchResult(true);
                    IMatchResult _CollectedMatch;
                    // Name is required and is always matched as a compound.
                    _CollectedMatch = NamePropMatcher.MatchCompound(c.Name);
                    // On failure, the sub-matcher's own failing result is returned rather than
                    // MatchResult.Fail, so the caller sees that result.
                    if (!_CollectedMatch.Success)
                        return _CollectedMatch;
                    // Combine merges the Name result into the running success result.
                    Result = Result.Combine(_CollectedMatch);
                }
                else
                    Result = MatchResult.Fail;
                return Result;
            }

            /// <summary>
            /// Yields one result per Name alternative, each built on currBs. A wrong node type
            /// yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult Bs = currBs;
                if (compound is TSqlUseStatement)
                {
                    TSqlUseStatement c = (TSqlUseStatement)compound;
                    foreach (IMatchResult __Name in NamePropMatcher.MultiMatchCompound(c.Name, Bs, ctxt))
                    {
                        Bs = __Name;
                        yield return Bs;
                    }
                }
            }
            /// <summary>
            /// For example, this produces "(TSqlUseStatement _: ((@`_.Name` :" followed by the Name
            /// pattern and then ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlUseStatement _");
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
        /// Matches a TSqlVariableFactor through three properties: a required Variable, an optional
        /// ArgumentList and an Options sequence.
        /// </summary>
        public class TSqlVariableFactorMatcher : BaseTypeMatcher
        {
            private IMatcher VariablePropMatcher;
            /// <summary>
            /// Optional-property matcher: Specified tells whether a value is expected, and Matcher
            /// is used only when it is.
            /// </summary>
            private OptionMatcher ArgumentListPropMatcher;
            /// <summary>
            /// Matches the Options sequence of table-factor options as a whole.
            /// </summary>
            private ISeqMatcher<Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher;
            public TSqlVariableFactorMatcher(IMatcher VariablePropMatcher, OptionMatcher ArgumentListPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher)
            {
                this.VariablePropMatcher = VariablePropMatcher;
                this.ArgumentListPropMatcher = ArgumentListPropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            /// <summary>
            /// Checks Variable, then ArgumentList, then Options, and stops at the first failing
            /// step.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult Result;
                if (compound is TSqlVariableFactor)
                {
                    TSqlVariableFactor c = (TSqlVariableFactor)compound;
                    Result = new MatchResult(true);
                    IMatchResult _CollectedMatch;
                    _CollectedMatch = VariablePropMatcher.MatchCompound(c.Variable);
                    if (!_CollectedMatch.Success)
                        return _CollectedMatch;
                    Result = Result.Combine(_CollectedMatch);
                    // ArgumentList passes only when the node value's presence agrees with
                    // Specified. If both are absent, the step succeeds with nothing added.
                    if (c.ArgumentList.HasValue && ArgumentListPropMatcher.Specified)
                    {
                        _CollectedMatch = ArgumentListPropMatcher.Matcher.MatchCompound(c.ArgumentList.Value);
                    }
                    else if (!c.ArgumentList.HasValue && !ArgumentListPropMatcher.Specified)
                    {
                        _CollectedMatch = new MatchResult(true);
                    }
                    else
                        _CollectedMatch = MatchResult.Fail;
                    if (!_CollectedMatch.Success)
                        return _CollectedMatch;
                    Result = Result.Combine(_CollectedMatch);
                    // The sequence matcher is called with 0 as its first argument and the whole
                    // Options sequence.
                    _CollectedMatch = OptionsPropMatcher.Match(0, c.Options);
                    if (!_CollectedMatch.Success)
                        return _CollectedMatch;
                    Result = Result.Combine(_CollectedMatch);
                }
                else
                    Result = MatchResult.Fail;
                return Result;
            }

            /// <summary>
            /// Yields each combination of Variable, ArgumentList and Options results, nesting the
            /// loops in that order and threading Bs through them.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult Bs = currBs;
                if (compound is TSqlVariableFactor)
                {
                    TSqlVariableFactor c = (TSqlVariableFactor)compound;
                    foreach (IMatchResult __Variable in VariablePropMatcher.MultiMatchCompound(c.Variable, Bs, ctxt))
                    {
                        Bs = __Variable;
                        IEnumerable<IMatchResult> __ArgumentListResult;
                        // Uses the same present-and-specified rule as Match. On a mismatch, the
                        // break below leaves the Variable loop, and because nothing follows it,
                        // the iterator ends with no further results.
                        if (c.ArgumentList.HasValue && ArgumentListPropMatcher.Specified)
                        {
                            __ArgumentListResult = ArgumentListPropMatcher.Matcher.MultiMatchCompound(c.ArgumentList.Value, Bs, ctxt);
                        }
                        else if (!c.ArgumentList.HasValue && !ArgumentListPropMatcher.Specified)
                        {
                            __ArgumentListResult = MatchResult.SingleElementSequence(Bs);
                        }
                        else
                            break;
                        foreach (IMatchResult __ArgumentListElement in __ArgumentListResult)
                        {
                            Bs = __ArgumentListElement;
                            // Each Options alternative, built on the current bindings, completes a
                            // full result.
                            foreach (IMatchResult __Options in OptionsPropMatcher.MultiMatch(0, c.Options, Bs, ctxt))
                            {
                                Bs = __Options;
                                yield return Bs;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes three property clauses, for Variable, ArgumentList and Options, joined by
            /// "&amp;" inside "(TSqlVariableFactor _: (" and "))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlVariableFactor _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Variable` :");
                VariablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ArgumentList` :");
                ArgumentListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TSqlWithExprSequence by handing its expression sequence to a sequence matcher.
        /// </summary>
        public class TSqlWithExprSequenceMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ExprSequencePropMatcher;
            public TSqlWithExprSequenceMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ExprSequencePropMatcher)
            {
                this.ExprSequencePropMatcher = ExprSequencePropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult Result;
                if (compound is TSqlWithExprSequence)
                {
                    TSqlWithExprSequence c = (TSqlWithExprSequence)compound;
                    Result = new MatchResult(true);
                    IMatchResult _CollectedMatch;
                    // The whole ExprSequence is matched with 0 as the first argument; a failure is
                    // returned as is.
                    _CollectedMatch = ExprSequencePropMatcher.Match(0, c.ExprSequence);
                    if (!_CollectedMatch.Success)
                        return _CollectedMatch;
                    Result = Result.Combine(_CollectedMatch);
                }
                else
                    Result = MatchResult.Fail;
                return Result;
            }

            /// <summary>
            /// Yields one result for each way the sequence matcher fits ExprSequence starting from
            /// currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult Bs = currBs;
                if (compound is TSqlWithExprSequence)
                {
                    TSqlWithExprSequence c = (TSqlWithExprSequence)compound;
                    foreach (IMatchResult __ExprSequence in ExprSequencePropMatcher.MultiMatch(0, c.ExprSequence, Bs, ctxt))
                    {
                        Bs = __ExprSequence;
                        yield return Bs;
                    }
                }
            }
            /// <summary>
            /// Produces a single "@`_.ExprSequence`" clause wrapped in the type header.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlWithExprSequence _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ExprSequence` :");
                ExprSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TSqlWithLog node by type alone, because the node has no properties to check.
        /// </summary>
        public class TSqlWithLogMatcher : BaseTypeMatcher
        {
            public TSqlWithLogMatcher()
            {
            }
            /// <summary>
            /// Succeeds exactly when the compound is a TSqlWithLog; no sub-results are combined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult Result;
                if (compound is TSqlWithLog)
                {
                    TSqlWithLog c = (TSqlWithLog)compound;
                    Result = new MatchResult(true);
                }
                else
                    Result = MatchResult.Fail;
                return Result;
            }

            /// <summary>
            /// Yields currBs unchanged exactly once for a TSqlWithLog, and nothing for any other
            /// type, so it adds no bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult Bs = currBs;
                if (compound is TSqlWithLog)
                {
                    TSqlWithLog c = (TSqlWithLog)compound;
                    yield return Bs;
                }
                else
                    yield break;
            }
            /// <summary>
            /// The pattern has no property clauses, only "(TSqlWithLog _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlWithLog _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TSqlWithMergeHint by delegating its single MergeHint property to a compound
        /// matcher.
        /// </summary>
        public class TSqlWithMergeHintMatcher : BaseTypeMatcher
        {
            private IMatcher MergeHintPropMatcher;
            public TSqlWithMergeHintMatcher(IMatcher MergeHintPropMatcher)
            {
                this.MergeHintPropMatcher = MergeHintPropMatcher;
            }
            /// <summary>
            /// Type check, then MergeHint; a failing MergeHint result is returned directly.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult Result;
                if (compound is TSqlWithMergeHint)
                {
                    TSqlWithMergeHint c = (TSqlWithMergeHint)compound;
                    Result = new MatchResult(true);
                    IMatchResult _CollectedMatch;
                    _CollectedMatch = MergeHintPropMatcher.MatchCompound(c.MergeHint);
                    if (!_CollectedMatch.Success)
                        return _CollectedMatch;
                    Result = Result.Combine(_CollectedMatch);
                }
                else
                    Result = MatchResult.Fail;
                return Result;
            }

            /// <summary>
            /// Yields one result per MergeHint alternative.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult Bs = currBs;
                if (compound is TSqlWithMergeHint)
                {
                    TSqlWithMergeHint c = (TSqlWithMergeHint)compound;
                    foreach (IMatchResult __MergeHint in MergeHintPropMatcher.MultiMatchCompound(c.MergeHint, Bs, ctxt))
                    {
                        Bs = __MergeHint;
                        yield return Bs;
                    }
                }
            }
            /// <summary>
            /// Produces "(TSqlWithMergeHint _: ((@`_.MergeHint` :" followed by the sub-pattern and
            /// ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlWithMergeHint _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.MergeHint` :");
                MergeHintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Like TSqlWithLogMatcher, matches a TSqlWithNoDependents node by type alone, with no
        /// properties.
        /// </summary>
        public class TSqlWithNoDependentsMatcher : BaseTypeMatcher
        {
            public TSqlWithNoDependentsMatcher()
            {
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult Result;
                if (compound is TSqlWithNoDependents)
                {
                    TSqlWithNoDependents c = (TSqlWithNoDependents)compound;
                    Result = new MatchResult(true);
                }
                else
                    Result = MatchResult.Fail;
                return Result;
            }

            /// <summary>
            /// Passes currBs through once on a type match and yields nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult Bs = currBs;
                if (compound is TSqlWithNoDependents)
                {
                    TSqlWithNoDependents c = (TSqlWithNoDependents)compound;
                    yield return Bs;
                }
                else
                    yield break;
            }
            /// <summary>
            /// The pattern is just "(TSqlWithNoDependents _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlWithNoDependents _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TSqlWithPartitionsClause by running a sequence matcher over its
        /// TSqlPartitionsItem sequence.
        /// </summary>
        public class TSqlWithPartitionsClauseMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<TSqlPartitionsItem> ExpressionSequencePropMatcher;
            public TSqlWithPartitionsClauseMatcher(ISeqMatcher<TSqlPartitionsItem> ExpressionSequencePropMatcher)
            {
                this.ExpressionSequencePropMatcher = ExpressionSequencePropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult Result;
                if (compound is TSqlWithPartitionsClause)
                {
                    TSqlWithPartitionsClause c = (TSqlWithPartitionsClause)compound;
                    Result = new MatchResult(true);
                    IMatchResult _CollectedMatch;
                    // ExpressionSequence is matched as a whole with 0 as the first argument.
                    _CollectedMatch = ExpressionSequencePropMatcher.Match(0, c.ExpressionSequence);
                    if (!_CollectedMatch.Success)
                        return _CollectedMatch;
                    Result = Result.Combine(_CollectedMatch);
                }
                else
                    Result = MatchResult.Fail;
                return Result;
            }

            /// <summary>
            /// Yields each result of the sequence matcher, built on currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult Bs = currBs;
                if (compound is TSqlWithPartitionsClause)
                {
                    TSqlWithPartitionsClause c = (TSqlWithPartitionsClause)compound;
                    foreach (IMatchResult __ExpressionSequence in ExpressionSequencePropMatcher.MultiMatch(0, c.ExpressionSequence, Bs, ctxt))
                    {
                        Bs = __ExpressionSequence;
                        yield return Bs;
                    }
                }
            }
            /// <summary>
            /// Produces a single "@`_.ExpressionSequence`" clause inside the type header.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlWithPartitionsClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ExpressionSequence` :");
                ExpressionSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TSqlXmlNameSpaceCTE through its single required XmlNamespacesDeclaration
        /// property.
        /// </summary>
        public class TSqlXmlNameSpaceCTEMatcher : BaseTypeMatcher
        {
            private IMatcher XmlNamespacesDeclarationPropMatcher;
            public TSqlXmlNameSpaceCTEMatcher(IMatcher XmlNamespacesDeclarationPropMatcher)
            {
                this.XmlNamespacesDeclarationPropMatcher = XmlNamespacesDeclarationPropMatcher;
            }
            /// <summary>
            /// Type check, then the declaration as a compound; on failure, that sub-result is
            /// returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult Result;
                if (compound is TSqlXmlNameSpaceCTE)
                {
                    TSqlXmlNameSpaceCTE c = (TSqlXmlNameSpaceCTE)compound;
                    Result = new MatchResult(true);
                    IMatchResult _CollectedMatch;
                    _CollectedMatch = XmlNamespacesDeclarationPropMatcher.MatchCompound(c.XmlNamespacesDeclaration);
                    if (!_CollectedMatch.Success)
                        return _CollectedMatch;
                    Result = Result.Combine(_CollectedMatch);
                }
                else
                    Result = MatchResult.Fail;
                return Result;
            }

            /// <summary>
            /// Yields one result per alternative the declaration matcher produces.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult Bs = currBs;
                if (compound is TSqlXmlNameSpaceCTE)
                {
                    TSqlXmlNameSpaceCTE c = (TSqlXmlNameSpaceCTE)compound;
                    foreach (IMatchResult __XmlNamespacesDeclaration in XmlNamespacesDeclarationPropMatcher.MultiMatchCompound(c.XmlNamespacesDeclaration, Bs, ctxt))
                    {
                        Bs = __XmlNamespacesDeclaration;
                        yield return Bs;
                    }
                }
            }
            /// <summary>
            /// Produces one "@`_.XmlNamespacesDeclaration`" clause wrapped in "(TSqlXmlNameSpaceCTE
            /// _: (" and "))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlXmlNameSpaceCTE _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.XmlNamespacesDeclaration` :");
                XmlNamespacesDeclarationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class TSqlDateTimesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The bracket and Offset matchers are optional-property matchers; only Alias is
            /// required.
            /// </summary>
            private OptionMatcher LbracketPropMatcher;
            private IMatcher AliasPropMatcher;
            private OptionMatcher RbracketPropMatcher;
            private OptionMatcher OffsetPropMatcher;
            public TSqlDateTimesMatcher(OptionMatcher LbracketPropMatcher, IMatcher AliasPropMatcher, OptionMatcher RbracketPropMatcher, OptionMatcher OffsetPropMatcher)
            {
                this.LbracketPropMatcher = LbracketPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
                this.RbracketPropMatcher = RbracketPropMatcher;
                this.OffsetPropMatcher = OffsetPropMatcher;
            }
            /// <summary>
            /// Checks four properties in order: the optional Lbracket atom, the required Alias
            /// atom, the optional Rbracket atom and the optional Offset compound, returning at the
            /// first failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult Result;
                if (compound is TSqlDateTimes)
                {
                    TSqlDateTimes c = (TSqlDateTimes)compound;
                    Result = new MatchResult(true);
                    IMatchResult _CollectedMatch;
                    // Lbracket passes when the node value's presence agrees with Specified, and is
                    // matched as an atom when present.
                    if (c.Lbracket.HasValue && LbracketPropMatcher.Specified)
                    {
                        _CollectedMatch = LbracketPropMatcher.Matcher.MatchAtom(c.Lbracket.Value);
                    }
                    else if (!c.Lbracket.HasValue && !LbracketPropMatcher.Specified)
                    {
                        _CollectedMatch = new MatchResult(true);
                    }
                    else
                        _CollectedMatch = MatchResult.Fail;
                    if (!_CollectedMatch.Success)
                        return _CollectedMatch;
                    Result = Result.Combine(_CollectedMatch);
                    // Alias is required and matched as an atom, unlike Offset, which is a
                    // compound.
                    _CollectedMatch = AliasPropMatcher.MatchAtom(c.Alias);
                    if (!_CollectedMatch.Success)
                        return _CollectedMatch;
                    Result = Result.Combine(_CollectedMatch);
                    // Rbracket uses the same rule as Lbracket. For example, a node with a right
                    // bracket checked by a matcher whose Rbracket is not specified fails here.
                    if (c.Rbracket.HasValue && RbracketPropMatcher.Specified)
                    {
                        _CollectedMatch = RbracketPropMatcher.Matcher.MatchAtom(c.Rbracket.Value);
                    }
                    else if (!c.Rbracket.HasValue && !RbracketPropMatcher.Specified)
                    {
                        _CollectedMatch = new MatchResult(true);
                    }
                    else
                        _CollectedMatch = MatchResult.Fail;
                    if (!_CollectedMatch.Success)
                        return _CollectedMatch;
                    Result = Result.Combine(_CollectedMatch);
                    // Offset is optional and matched as a compound when present on both sides.
                    if (c.Offset.HasValue && OffsetPropMatcher.Specified)
                    {
                        _CollectedMatch = OffsetPropMatcher.Matcher.MatchCompound(c.Offset.Value);
                    }
                    else if (!c.Offset.HasValue && !OffsetPropMatcher.Specified)
                    {
                        _CollectedMatch = new MatchResult(true);
                    }
                    else
                        _CollectedMatch = MatchResult.Fail;
                    if (!_CollectedMatch.Success)
                        return _CollectedMatch;
                    Result = Result.Combine(_CollectedMatch);
                }
                else
                    Result = MatchResult.Fail;
                // Reached only if all four checks passed or the type did not match; in the latter
                // case it holds MatchResult.Fail.
                return Result;
            }
        }
    }
}
