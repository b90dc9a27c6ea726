/*
 * Matchers for Ora syntax-tree nodes (value lists, null-or-literal unions, overflow and partition
 * clauses, range partition descriptions and read-only clauses) test a compound node against
 * sub-matchers held per property. Each Match checks the node's runtime type, then runs the
 * property matchers in declared order. It starts from an empty successful MatchResult, folds each
 * sub-result in with Combine, and returns the first failure unchanged. Each MultiMatchCompound
 * threads the incoming bindings through the properties as nested lazy enumerations, yielding the
 * combinations of alternative sub-matches in order. Each GenerateMatchinePattern appends a textual
 * pattern of the form (Type _: ((@`_.Prop` :sub)&...)) to a shared StringBuilder, recursing into
 * the property matchers.
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using System.Text;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using Miberia.AnsiSql.AST;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        ///<summary>
        ///Matcher que define el match de un nodo 'OraListValuesSpecification'
        ///argumentos del compuesto:
        ///Lpar : OraSingleToken?, Values : OraNullOrLiteral array, Rpar : OraSingleToken?.
        ///</summary>
        public partial class OraListValuesSpecificationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Writes the pattern for the three properties in the order Lpar, Values, Rpar. Each is
            /// wrapped as (@`_.Name` :sub), the three are joined by &amp;, and all sit inside
            /// (OraListValuesSpecification _: (...)). With sub-patterns L, V and R the text is
            /// (OraListValuesSpecification _: ((@`_.Lpar` :L)&amp;(@`_.Values` :V)&amp;(@`_.Rpar`
            /// :R))). Appending is the only effect: the builder is not cleared, so the text follows
            /// whatever the caller already wrote.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The parenthesis opened here is closed by the last Append of the method. The
                // inner brace blocks only mirror this nesting and do not change behaviour, so
                // every Append of "(" must keep its matching ")" when properties are added or
                // removed.
                builder.Append("(");
                {
                    builder.Append("OraListValuesSpecification _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        {
                            builder.Append("@`_.Lpar` :");
                            // Delegates to the Lpar property matcher, so its own pattern text is
                            // spliced in directly after the label.
                            this.LparPropMatcher.GenerateMatchinePattern(builder);
                        }

                        builder.Append(")");
                        // & goes between property clauses only, never after the last one, so a new
                        // property needs both a separator and its own parenthesised clause.
                        builder.Append("&");
                        builder.Append("(");
                        {
                            builder.Append("@`_.Values` :");
                            // The Values matcher writes the pattern for the whole array property.
                            this.ValuesPropMatcher.GenerateMatchinePattern(builder);
                        }

                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        {
                            builder.Append("@`_.Rpar` :");
                            // Rpar is written last, matching the property order in the type
                            // summary.
                            this.RparPropMatcher.GenerateMatchinePattern(builder);
                        }

                        builder.Append(")");
                    }

                    builder.Append(")");
                }

                builder.Append(")");
            }
        }

        ///<summary>
        ///Matcher que define el match de un nodo 'OraNullOrLiteral'.
        ///argumentos del compuesto:
        ///NullOrLiteral : OraNullOrLiteralUnion.
        ///</summary>
        public class OraNullOrLiteralMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Holds the expected union case (Kind) and the matcher for that case. A node whose
            /// union case differs never reaches the inner matcher.
            /// </summary>
            private ChoiceMatcher NullOrLiteralPropMatcher;

            /// <summary>
            /// Stores the choice matcher as given; it is used by Match, MultiMatchCompound and
            /// GenerateMatchinePattern alike.
            /// </summary>
            public OraNullOrLiteralMatcher(ChoiceMatcher NullOrLiteralPropMatcher)
            {
                this.NullOrLiteralPropMatcher = NullOrLiteralPropMatcher;
            }

            /// <summary>
            /// Succeeds only for an OraNullOrLiteral whose union Kind equals the choice matcher's
            /// Kind. Kind 1 carries a compound in Value1 and is tested with MatchCompound. Kind 2
            /// carries an atom in Value2 and is tested with MatchAtom. Any other Kind, or a Kind
            /// mismatch, fails. For example, a node of Kind 2 checked against a ChoiceMatcher of
            /// Kind 1 fails at the first test without calling the inner matcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraNullOrLiteral)
                {
                    OraNullOrLiteral obj = ((OraNullOrLiteral)(compound));
                    // Starts from an empty success so that Combine can add the union's bindings to
                    // it. When no step fails, this accumulated value is what is returned.
                    IMatchResult result = new MatchResult(true);
                    {
                        IMatchResult matchingResult;
                        // The case is checked before dispatch because the inner matcher is built
                        // for one case only and would otherwise receive the wrong kind of value.
                        if ((obj.NullOrLiteral.Kind == NullOrLiteralPropMatcher.Kind))
                        {
                            if ((obj.NullOrLiteral.Kind == 1))
                            {
                                // Value1 is read only in the Kind 1 branch, where it holds the
                                // compound alternative.
                                matchingResult = this.NullOrLiteralPropMatcher.Matcher.MatchCompound(obj.NullOrLiteral.Value1);
                            }

                            else if ((obj.NullOrLiteral.Kind == 2))
                            {
                                // Value2 is an atom, so MatchAtom is used instead of
                                // MatchCompound.
                                matchingResult = this.NullOrLiteralPropMatcher.Matcher.MatchAtom(obj.NullOrLiteral.Value2);
                            }

                            else
                            {
                                // Kinds other than 1 and 2 have no value accessor used here, so
                                // they are treated as a failed match.
                                matchingResult = MatchResult.Fail;
                            }
                        }

                        else
                        {
                            matchingResult = MatchResult.Fail;
                        }

                        // A failure is returned as it is rather than combined, so the caller
                        // receives the inner failure result directly.
                        if ((matchingResult.Success == false))
                        {
                            return matchingResult;
                        }

                        result = result.Combine(matchingResult);
                    }

                    return result;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields each binding set the chosen union case can produce, starting from currBs. It
            /// yields nothing for a wrong node type, a Kind mismatch, or a Kind other than 1 or 2.
            /// Because this is an iterator, nothing runs until the caller enumerates it, and the
            /// inner matcher's alternatives are passed through one at a time in the inner matcher's
            /// own order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Only one property is matched, so each yielded value is simply the inner result.
                // The reassignment just keeps the shape shared with the multi-property matchers.
                IMatchResult currentBindings = currBs;
                if ((compound is OraNullOrLiteral))
                {
                    OraNullOrLiteral obj = ((OraNullOrLiteral)(compound));
                    if ((obj.NullOrLiteral.Kind == NullOrLiteralPropMatcher.Kind))
                    {
                        IEnumerable<IMatchResult> results;
                        if ((obj.NullOrLiteral.Kind == 1))
                        {
                            // currentBindings is passed by value at call time, so the inner
                            // matcher starts from the caller's bindings even though the variable
                            // is reassigned later.
                            results = this.NullOrLiteralPropMatcher.Matcher.MultiMatchCompound(obj.NullOrLiteral.Value1, currentBindings, ctxt);
                        }

                        else if ((obj.NullOrLiteral.Kind == 2))
                        {
                            results = this.NullOrLiteralPropMatcher.Matcher.MultiMatchAtom(obj.NullOrLiteral.Value2, currentBindings, ctxt);
                        }

                        else
                        {
                            // yield break ends the sequence empty, which callers read as no match.
                            yield break;
                        }

                        foreach (IMatchResult matchingResult in results)
                        {
                            currentBindings = matchingResult;
                            yield return currentBindings;
                        }
                    }
                }
            }

            /// <summary>
            /// Produces (OraNullOrLiteral _: ((@`_.NullOrLiteral` :C))), where C is whatever the
            /// choice matcher writes for its case.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("OraNullOrLiteral _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        {
                            builder.Append("@`_.NullOrLiteral` :");
                            this.NullOrLiteralPropMatcher.GenerateMatchinePattern(builder);
                        }

                        builder.Append(")");
                    }

                    builder.Append(")");
                }

                builder.Append(")");
            }
        }

        ///<summary>
        ///Matcher que define el match de un nodo 'OraOverFlow'.
        ///argumentos del compuesto:
        ///SegmentAttributeClause : SqlClause array.
        ///</summary>
        public class OraOverFlowMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher applied to the whole SegmentAttributeClause array at once, not
            /// element by element.
            /// </summary>
            private ISeqMatcher<SqlClause> SegmentAttributeClausePropMatcher;

            public OraOverFlowMatcher(ISeqMatcher<SqlClause> SegmentAttributeClausePropMatcher)
            {
                this.SegmentAttributeClausePropMatcher = SegmentAttributeClausePropMatcher;
            }

            /// <summary>
            /// Matches an OraOverFlow by handing the SegmentAttributeClause array, with a first
            /// argument of 0, to the sequence matcher. The node matches exactly when that sequence
            /// match succeeds, and the sequence matcher's bindings become the result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraOverFlow)
                {
                    OraOverFlow obj = ((OraOverFlow)(compound));
                    IMatchResult result = new MatchResult(true);
                    {
                        IMatchResult matchingResult;
                        // The array is passed as a whole; how many elements must match is decided
                        // by the sequence matcher, not here.
                        matchingResult = this.SegmentAttributeClausePropMatcher.Match(0, obj.SegmentAttributeClause);
                        if ((matchingResult.Success == false))
                        {
                            return matchingResult;
                        }

                        result = result.Combine(matchingResult);
                    }

                    return result;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Streams each binding set that the sequence matcher's MultiMatch yields for the
            /// array, starting from currBs and the same 0 argument. Any other node type gives an
            /// empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentBindings = currBs;
                if ((compound is OraOverFlow))
                {
                    OraOverFlow obj = ((OraOverFlow)(compound));
                    foreach (IMatchResult matchingResult in this.SegmentAttributeClausePropMatcher.MultiMatch(0, obj.SegmentAttributeClause, currentBindings, ctxt))
                    {
                        // Each yielded set already contains currBs plus the sequence bindings, so
                        // it is passed on without further combining.
                        currentBindings = matchingResult;
                        yield return currentBindings;
                    }
                }
            }

            /// <summary>
            /// Produces (OraOverFlow _: ((@`_.SegmentAttributeClause` :S))), with S written by the
            /// sequence matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("OraOverFlow _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        {
                            builder.Append("@`_.SegmentAttributeClause` :");
                            this.SegmentAttributeClausePropMatcher.GenerateMatchinePattern(builder);
                        }

                        builder.Append(")");
                    }

                    builder.Append(")");
                }

                builder.Append(")");
            }
        }

        ///<summary>
        ///Matcher que define el match de un nodo 'OraOverFlowStoreIn'.
        ///argumentos del compuesto:
        ///StoreIn : Miberia.AnsiSql.AST.SqlClause.
        ///</summary>
        public class OraOverFlowStoreInMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the single StoreIn clause, which is always present and tested as a
            /// compound.
            /// </summary>
            private IMatcher StoreInPropMatcher;

            public OraOverFlowStoreInMatcher(IMatcher StoreInPropMatcher)
            {
                this.StoreInPropMatcher = StoreInPropMatcher;
            }

            /// <summary>
            /// Type-checks the node, then succeeds only if StoreInPropMatcher accepts obj.StoreIn.
            /// The sub-result's bindings are merged onto an empty success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraOverFlowStoreIn)
                {
                    OraOverFlowStoreIn obj = ((OraOverFlowStoreIn)(compound));
                    IMatchResult result = new MatchResult(true);
                    {
                        IMatchResult matchingResult;
                        matchingResult = this.StoreInPropMatcher.MatchCompound(obj.StoreIn);
                        if ((matchingResult.Success == false))
                        {
                            return matchingResult;
                        }

                        result = result.Combine(matchingResult);
                    }

                    return result;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Passes currBs to the StoreIn matcher and re-yields each of its binding sets
            /// unchanged. A node of another type yields none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentBindings = currBs;
                if ((compound is OraOverFlowStoreIn))
                {
                    OraOverFlowStoreIn obj = ((OraOverFlowStoreIn)(compound));
                    foreach (IMatchResult matchingResult in this.StoreInPropMatcher.MultiMatchCompound(obj.StoreIn, currentBindings, ctxt))
                    {
                        currentBindings = matchingResult;
                        yield return currentBindings;
                    }
                }
            }

            /// <summary>
            /// Produces (OraOverFlowStoreIn _: ((@`_.StoreIn` :M))), where M is the StoreIn
            /// matcher's pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("OraOverFlowStoreIn _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        {
                            builder.Append("@`_.StoreIn` :");
                            this.StoreInPropMatcher.GenerateMatchinePattern(builder);
                        }

                        builder.Append(")");
                    }

                    builder.Append(")");
                }

                builder.Append(")");
            }
        }

        ///<summary>
        ///Matcher que define el match de un nodo 'OraPartitionByInterval'.
        ///argumentos del compuesto:
        ///Expr : Miberia.AnsiSql.AST.SqlClause, Store : OraOverFlow?.
        ///</summary>
        public class OraPartitionByIntervalMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the required Expr property. There is no absent case, so it is called on
            /// every node of the right type.
            /// </summary>
            private IMatcher ExprPropMatcher;

            /// <summary>
            /// OptionMatcher for the optional Store. Specified says whether the pattern expects a
            /// Store at all, and its Matcher is used only when both sides have one.
            /// </summary>
            private OptionMatcher StorePropMatcher;

            public OraPartitionByIntervalMatcher(IMatcher ExprPropMatcher, OptionMatcher StorePropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.StorePropMatcher = StorePropMatcher;
            }

            /// <summary>
            /// Matches Expr first and stops on its failure, then checks Store under a two-sided
            /// rule. A present Store needs a Specified matcher and is matched against it. An absent
            /// Store needs an unspecified matcher and adds no bindings. A mismatch in either
            /// direction fails. So a node without Store fails against a matcher that specifies one,
            /// and a node with Store fails against one that does not.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPartitionByInterval)
                {
                    OraPartitionByInterval obj = ((OraPartitionByInterval)(compound));
                    IMatchResult result = new MatchResult(true);
                    {
                        IMatchResult matchingResult;
                        // Expr goes first, so a failing Expr is reported without Store ever being
                        // inspected.
                        matchingResult = this.ExprPropMatcher.MatchCompound(obj.Expr);
                        if ((matchingResult.Success == false))
                        {
                            return matchingResult;
                        }

                        result = result.Combine(matchingResult);
                        // Presence is checked on both sides before obj.Store.Value is read. The
                        // value is read only in this branch, where HasValue is true.
                        if (((obj.Store.HasValue == true)
                                    && (this.StorePropMatcher.Specified == true)))
                        {
                            matchingResult = this.StorePropMatcher.Matcher.MatchCompound(obj.Store.Value);
                        }

                        else if (((obj.Store.HasValue == false)
                                    && (this.StorePropMatcher.Specified == false)))
                        {
                            // Both sides absent gives a plain success, so the Combine below leaves
                            // the bindings from Expr as they are.
                            matchingResult = new MatchResult(true);
                        }

                        else
                        {
                            // Covers a node with Store but no Specified matcher, and the reverse.
                            matchingResult = MatchResult.Fail;
                        }

                        if ((matchingResult.Success == false))
                        {
                            return matchingResult;
                        }

                        result = result.Combine(matchingResult);
                    }

                    return result;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Enumerates the Expr matches lazily, extends each binding set through the Store rule,
            /// and yields every resulting set. With two Expr alternatives and one Store result
            /// each, the caller sees two results in Expr order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentBindings = currBs;
                if ((compound is OraPartitionByInterval))
                {
                    OraPartitionByInterval obj = ((OraPartitionByInterval)(compound));
                    foreach (IMatchResult matchingResult in this.ExprPropMatcher.MultiMatchCompound(obj.Expr, currentBindings, ctxt))
                    {
                        // The Store step starts from the bindings this Expr alternative produced,
                        // so names bound in Expr are visible when Store is matched.
                        currentBindings = matchingResult;
                        {
                            IEnumerable<IMatchResult> results;
                            if ((obj.Store.HasValue && (this.StorePropMatcher.Specified == true)))
                            {
                                results = this.StorePropMatcher.Matcher.MultiMatchCompound(obj.Store.Value, currentBindings, ctxt);
                            }

                            else if (((obj.Store.HasValue == false)
                                        && (this.StorePropMatcher.Specified == false)))
                            {
                                // Absent on both sides: the current bindings pass through as a
                                // one-element sequence, so this Expr alternative still yields a
                                // result.
                                results = MatchResult.SingleElementSequence(currentBindings);
                            }

                            else
                            {
                                // The presence test depends only on the node and the matcher, not
                                // on the Expr alternative, so if it fails it fails for every
                                // alternative. break leaves the outer loop and with it ends the
                                // sequence, before anything has been yielded.
                                break;
                            }

                            foreach (IMatchResult storeResult in results)
                            {
                                // Overwriting currentBindings here is harmless: the Store
                                // enumeration received its start bindings when it was created, and
                                // the next Expr alternative resets the variable at the top of the
                                // loop.
                                currentBindings = storeResult;
                                yield return currentBindings;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Produces (OraPartitionByInterval _: ((@`_.Expr` :E)&amp;(@`_.Store` :O))), where O
            /// is the OptionMatcher's own text for a specified or unspecified Store.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("OraPartitionByInterval _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        {
                            builder.Append("@`_.Expr` :");
                            this.ExprPropMatcher.GenerateMatchinePattern(builder);
                        }

                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        {
                            builder.Append("@`_.Store` :");
                            this.StorePropMatcher.GenerateMatchinePattern(builder);
                        }

                        builder.Append(")");
                    }

                    builder.Append(")");
                }

                builder.Append(")");
            }
        }

        ///<summary>
        ///Matcher que define el match de un nodo 'OraPartitionByRange'.
        ///argumentos del compuesto:
        ///Columns : Miberia.AnsiSql.AST.SqlClause, Interval : OraPartitionByInterval?.
        ///</summary>
        public class OraPartitionByRangeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the required Columns property, checked before the optional interval.
            /// </summary>
            private IMatcher ColumnsPropMatcher;

            /// <summary>
            /// OptionMatcher for the optional Interval, read under the same Specified and HasValue
            /// pairing as Store in the interval matcher.
            /// </summary>
            private OptionMatcher IntervalPropMatcher;

            public OraPartitionByRangeMatcher(IMatcher ColumnsPropMatcher, OptionMatcher IntervalPropMatcher)
            {
                this.ColumnsPropMatcher = ColumnsPropMatcher;
                this.IntervalPropMatcher = IntervalPropMatcher;
            }

            /// <summary>
            /// Matches Columns, then applies the two-sided optional rule to Interval: both present
            /// means the interval is matched, both absent means plain success, anything else fails.
            /// For example, a range partition with an interval fails against a matcher whose
            /// Interval part is not Specified, even if Columns matched.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPartitionByRange)
                {
                    OraPartitionByRange obj = ((OraPartitionByRange)(compound));
                    IMatchResult result = new MatchResult(true);
                    {
                        IMatchResult matchingResult;
                        matchingResult = this.ColumnsPropMatcher.MatchCompound(obj.Columns);
                        if ((matchingResult.Success == false))
                        {
                            return matchingResult;
                        }

                        result = result.Combine(matchingResult);
                        // obj.Interval.Value is read only after HasValue has been confirmed true.
                        if (((obj.Interval.HasValue == true)
                                    && (this.IntervalPropMatcher.Specified == true)))
                        {
                            matchingResult = this.IntervalPropMatcher.Matcher.MatchCompound(obj.Interval.Value);
                        }

                        else if (((obj.Interval.HasValue == false)
                                    && (this.IntervalPropMatcher.Specified == false)))
                        {
                            // No interval on either side adds no bindings, so the Columns bindings
                            // are returned as they are.
                            matchingResult = new MatchResult(true);
                        }

                        else
                        {
                            // Node and matcher disagree on whether an interval exists.
                            matchingResult = MatchResult.Fail;
                        }

                        if ((matchingResult.Success == false))
                        {
                            return matchingResult;
                        }

                        result = result.Combine(matchingResult);
                    }

                    return result;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Nests the Interval step inside each Columns alternative and yields every combined
            /// binding set, ordered by Columns alternative first. Any other node type yields
            /// nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentBindings = currBs;
                if ((compound is OraPartitionByRange))
                {
                    OraPartitionByRange obj = ((OraPartitionByRange)(compound));
                    foreach (IMatchResult matchingResult in this.ColumnsPropMatcher.MultiMatchCompound(obj.Columns, currentBindings, ctxt))
                    {
                        // Interval matching must see what this Columns alternative bound, so it
                        // starts from these bindings rather than from currBs.
                        currentBindings = matchingResult;
                        {
                            IEnumerable<IMatchResult> results;
                            if ((obj.Interval.HasValue && (this.IntervalPropMatcher.Specified == true)))
                            {
                                results = this.IntervalPropMatcher.Matcher.MultiMatchCompound(obj.Interval.Value, currentBindings, ctxt);
                            }

                            else if (((obj.Interval.HasValue == false)
                                        && (this.IntervalPropMatcher.Specified == false)))
                            {
                                // Wrapping the bindings in a one-element sequence lets the absent
                                // case share the yielding loop below.
                                results = MatchResult.SingleElementSequence(currentBindings);
                            }

                            else
                            {
                                // The failure cannot depend on the Columns alternative, so break
                                // stops the whole enumeration on the first pass, before any result
                                // is yielded.
                                break;
                            }

                            foreach (IMatchResult intervalResult in results)
                            {
                                currentBindings = intervalResult;
                                // Each yielded set carries the Columns bindings plus those of the
                                // interval, when there is one.
                                yield return currentBindings;
                            }
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("OraPartitionByRange _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        {
                            builder.Append("@`_.Columns` :");
                            this.ColumnsPropMatcher.GenerateMatchinePattern(builder);
                        }

                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        {
                            builder.Append("@`_.Interval` :");
                            this.IntervalPropMatcher.GenerateMatchinePattern(builder);
                        }

                        builder.Append(")");
                    }

                    builder.Append(")");
                }

                builder.Append(")");
            }
        }

        ///<summary>
        ///Matcher que define el match de un nodo 'OraRangePartitionDesc'.
        ///argumentos del compuesto:
        ///PartitionName : OraSingleToken?, RangeValuesClause : OraRangeValuesClause, TablePartitionDesc : OraTablePartitionDesc?, RangePartitionDescOptions : OraPartitionDescOptions?.
        ///</summary>
        public class OraRangePartitionDescMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional PartitionName, governed by Specified against the node's HasValue.
            /// </summary>
            private OptionMatcher PartitionNamePropMatcher;

            /// <summary>
            /// The only required property, always matched against RangeValuesClause.
            /// </summary>
            private IMatcher RangeValuesClausePropMatcher;

            /// <summary>
            /// Optional TablePartitionDesc, following the same presence rule as the name.
            /// </summary>
            private OptionMatcher TablePartitionDescPropMatcher;

            /// <summary>
            /// Optional RangePartitionDescOptions, checked last in both Match and
            /// MultiMatchCompound.
            /// </summary>
            private OptionMatcher RangePartitionDescOptionsPropMatcher;

            /// <summary>
            /// Arguments are taken in the node's property order and stored unchanged.
            /// </summary>
            public OraRangePartitionDescMatcher(OptionMatcher PartitionNamePropMatcher, IMatcher RangeValuesClausePropMatcher, OptionMatcher TablePartitionDescPropMatcher, OptionMatcher RangePartitionDescOptionsPropMatcher)
            {
                this.PartitionNamePropMatcher = PartitionNamePropMatcher;
                this.RangeValuesClausePropMatcher = RangeValuesClausePropMatcher;
                this.TablePartitionDescPropMatcher = TablePartitionDescPropMatcher;
                this.RangePartitionDescOptionsPropMatcher = RangePartitionDescOptionsPropMatcher;
            }

            /// <summary>
            /// Checks the four properties in declared order (PartitionName, RangeValuesClause,
            /// TablePartitionDesc, RangePartitionDescOptions) and returns the first failure.
            /// RangeValuesClause is required; the other three use the two-sided optional rule. For
            /// example, a node with a name, no table description and options matches only a matcher
            /// whose PartitionName and options parts are Specified and whose TablePartitionDesc
            /// part is not.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraRangePartitionDesc)
                {
                    OraRangePartitionDesc obj = ((OraRangePartitionDesc)(compound));
                    IMatchResult result = new MatchResult(true);
                    {
                        IMatchResult matchingResult;
                        // The name is read only when present on the node and expected by the
                        // matcher.
                        if (((obj.PartitionName.HasValue == true)
                                    && (this.PartitionNamePropMatcher.Specified == true)))
                        {
                            matchingResult = this.PartitionNamePropMatcher.Matcher.MatchCompound(obj.PartitionName.Value);
                        }

                        else if (((obj.PartitionName.HasValue == false)
                                    && (this.PartitionNamePropMatcher.Specified == false)))
                        {
                            // A name absent on both sides adds nothing, so the next step continues
                            // from the empty success.
                            matchingResult = new MatchResult(true);
                        }

                        else
                        {
                            matchingResult = MatchResult.Fail;
                        }

                        if ((matchingResult.Success == false))
                        {
                            return matchingResult;
                        }

                        result = result.Combine(matchingResult);
                        // Required property, matched whatever the optional parts before it did, as
                        // long as they did not fail.
                        matchingResult = this.RangeValuesClausePropMatcher.MatchCompound(obj.RangeValuesClause);
                        if ((matchingResult.Success == false))
                        {
                            return matchingResult;
                        }

                        result = result.Combine(matchingResult);
                        // The same presence pairing as for the name, so a node carrying a table
                        // description fails against an unspecified matcher.
                        if (((obj.TablePartitionDesc.HasValue == true)
                                    && (this.TablePartitionDescPropMatcher.Specified == true)))
                        {
                            matchingResult = this.TablePartitionDescPropMatcher.Matcher.MatchCompound(obj.TablePartitionDesc.Value);
                        }

                        else if (((obj.TablePartitionDesc.HasValue == false)
                                    && (this.TablePartitionDescPropMatcher.Specified == false)))
                        {
                            matchingResult = new MatchResult(true);
                        }

                        else
                        {
                            matchingResult = MatchResult.Fail;
                        }

                        if ((matchingResult.Success == false))
                        {
                            return matchingResult;
                        }

                        result = result.Combine(matchingResult);
                        // The options are checked last. A failure here discards the bindings
                        // gathered so far by returning only this failure.
                        if (((obj.RangePartitionDescOptions.HasValue == true)
                                    && (this.RangePartitionDescOptionsPropMatcher.Specified == true)))
                        {
                            matchingResult = this.RangePartitionDescOptionsPropMatcher.Matcher.MatchCompound(obj.RangePartitionDescOptions.Value);
                        }

                        else if (((obj.RangePartitionDescOptions.HasValue == false)
                                    && (this.RangePartitionDescOptionsPropMatcher.Specified == false)))
                        {
                            matchingResult = new MatchResult(true);
                        }

                        else
                        {
                            matchingResult = MatchResult.Fail;
                        }

                        if ((matchingResult.Success == false))
                        {
                            return matchingResult;
                        }

                        result = result.Combine(matchingResult);
                    }

                    return result;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Four nested enumerations, one per property in declared order, each starting from the
            /// bindings of the level that encloses it. Only the innermost loop yields, so results
            /// come out as the cross product of the alternatives. For example, two name
            /// alternatives, three range-value alternatives and one result for each later part give
            /// up to six results, grouped by name first.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentBindings = currBs;
                if ((compound is OraRangePartitionDesc))
                {
                    OraRangePartitionDesc obj = ((OraRangePartitionDesc)(compound));
                    {
                        IEnumerable<IMatchResult> partitionNameResults;
                        if ((obj.PartitionName.HasValue && (this.PartitionNamePropMatcher.Specified == true)))
                        {
                            partitionNameResults = this.PartitionNamePropMatcher.Matcher.MultiMatchCompound(obj.PartitionName.Value, currentBindings, ctxt);
                        }

                        else if (((obj.PartitionName.HasValue == false)
                                    && (this.PartitionNamePropMatcher.Specified == false)))
                        {
                            // With the name absent on both sides, the current bindings stand in as
                            // the single name result so the loops below still run.
                            partitionNameResults = MatchResult.SingleElementSequence(currentBindings);
                        }

                        else
                        {
                            // A name mismatch means nothing can match, so the sequence ends empty
                            // before any other property is tried.
                            yield break;
                        }

                        foreach (IMatchResult partitionNameResult in partitionNameResults)
                        {
                            currentBindings = partitionNameResult;
                            // Runs once per name alternative, with the range values matched
                            // against the bindings that alternative produced.
                            foreach (IMatchResult rangeValuesResult in this.RangeValuesClausePropMatcher.MultiMatchCompound(obj.RangeValuesClause, currentBindings, ctxt))
                            {
                                currentBindings = rangeValuesResult;
                                {
                                    IEnumerable<IMatchResult> tablePartitionDescResults;
                                    if ((obj.TablePartitionDesc.HasValue && (this.TablePartitionDescPropMatcher.Specified == true)))
                                    {
                                        tablePartitionDescResults = this.TablePartitionDescPropMatcher.Matcher.MultiMatchCompound(obj.TablePartitionDesc.Value, currentBindings, ctxt);
                                    }

                                    else if (((obj.TablePartitionDesc.HasValue == false)
                                                && (this.TablePartitionDescPropMatcher.Specified == false)))
                                    {
                                        tablePartitionDescResults = MatchResult.SingleElementSequence(currentBindings);
                                    }

                                    else
                                    {
                                        // The presence test does not depend on outer bindings, so
                                        // it fails on the first pass if at all, before any result
                                        // is yielded. yield break then ends the whole iterator,
                                        // not only this level.
                                        yield break;
                                    }

                                    foreach (IMatchResult tablePartitionDescResult in tablePartitionDescResults)
                                    {
                                        currentBindings = tablePartitionDescResult;
                                        {
                                            IEnumerable<IMatchResult> optionsResults;
                                            if ((obj.RangePartitionDescOptions.HasValue && (this.RangePartitionDescOptionsPropMatcher.Specified == true)))
                                            {
                                                optionsResults = this.RangePartitionDescOptionsPropMatcher.Matcher.MultiMatchCompound(obj.RangePartitionDescOptions.Value, currentBindings, ctxt);
                                            }

                                            else if (((obj.RangePartitionDescOptions.HasValue == false)
                                                        && (this.RangePartitionDescOptionsPropMatcher.Specified == false)))
                                            {
                                                optionsResults = MatchResult.SingleElementSequence(currentBindings);
                                            }

                                            else
                                            {
                                                // As with the table description, the options
                                                // mismatch ends the entire sequence empty.
                                                yield break;
                                            }

                                            foreach (IMatchResult optionsResult in optionsResults)
                                            {
                                                currentBindings = optionsResult;
                                                // A yielded set holds the bindings of all four
                                                // levels, accumulated through currentBindings.
                                                yield return currentBindings;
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
            /// Produces (OraRangePartitionDesc _: ((@`_.PartitionName`
            /// :N)&amp;(@`_.RangeValuesClause` :R)&amp;(@`_.TablePartitionDesc`
            /// :T)&amp;(@`_.RangePartitionDescOptions` :O))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("OraRangePartitionDesc _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        {
                            builder.Append("@`_.PartitionName` :");
                            this.PartitionNamePropMatcher.GenerateMatchinePattern(builder);
                        }

                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        {
                            builder.Append("@`_.RangeValuesClause` :");
                            this.RangeValuesClausePropMatcher.GenerateMatchinePattern(builder);
                        }

                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        {
                            builder.Append("@`_.TablePartitionDesc` :");
                            this.TablePartitionDescPropMatcher.GenerateMatchinePattern(builder);
                        }

                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        {
                            builder.Append("@`_.RangePartitionDescOptions` :");
                            this.RangePartitionDescOptionsPropMatcher.GenerateMatchinePattern(builder);
                        }

                        builder.Append(")");
                    }

                    builder.Append(")");
                }

                builder.Append(")");
            }
        }

        ///<summary>
        ///Matcher que define el match de un nodo 'OraPartitionDescOptions'.
        ///argumentos del compuesto:
        ///RangePartitionDescOptions : OraPartitionDescOptionsUnion.
        ///</summary>
        public class OraPartitionDescOptionsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Expected union case plus the matcher for it, applied to the node's
            /// RangePartitionDescOptions union.
            /// </summary>
            private ChoiceMatcher RangePartitionDescOptionsPropMatcher;

            public OraPartitionDescOptionsMatcher(ChoiceMatcher RangePartitionDescOptionsPropMatcher)
            {
                this.RangePartitionDescOptionsPropMatcher = RangePartitionDescOptionsPropMatcher;
            }

            /// <summary>
            /// Uses the same Kind dispatch as the null-or-literal matcher, except that both cases
            /// hold compounds. Kind 1 in Value1 and Kind 2 in Value2 are both tested with
            /// MatchCompound; any other Kind, or a Kind differing from the choice matcher's, fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPartitionDescOptions)
                {
                    OraPartitionDescOptions obj = ((OraPartitionDescOptions)(compound));
                    IMatchResult result = new MatchResult(true);
                    {
                        IMatchResult matchingResult;
                        // The Kind comparison comes first so the inner matcher only ever sees the
                        // case it was built for.
                        if ((obj.RangePartitionDescOptions.Kind == RangePartitionDescOptionsPropMatcher.Kind))
                        {
                            if ((obj.RangePartitionDescOptions.Kind == 1))
                            {
                                matchingResult = this.RangePartitionDescOptionsPropMatcher.Matcher.MatchCompound(obj.RangePartitionDescOptions.Value1);
                            }

                            else if ((obj.RangePartitionDescOptions.Kind == 2))
                            {
                                matchingResult = this.RangePartitionDescOptionsPropMatcher.Matcher.MatchCompound(obj.RangePartitionDescOptions.Value2);
                            }

                            else
                            {
                                // An unlisted Kind has no value read here and is a failure.
                                matchingResult = MatchResult.Fail;
                            }
                        }

                        else
                        {
                            matchingResult = MatchResult.Fail;
                        }

                        if ((matchingResult.Success == false))
                        {
                            return matchingResult;
                        }

                        result = result.Combine(matchingResult);
                    }

                    return result;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields the inner matcher's binding sets for the selected case, starting from currBs.
            /// A wrong type, a Kind mismatch or an unlisted Kind yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentBindings = currBs;
                if ((compound is OraPartitionDescOptions))
                {
                    OraPartitionDescOptions obj = ((OraPartitionDescOptions)(compound));
                    if ((obj.RangePartitionDescOptions.Kind == RangePartitionDescOptionsPropMatcher.Kind))
                    {
                        IEnumerable<IMatchResult> results;
                        if ((obj.RangePartitionDescOptions.Kind == 1))
                        {
                            results = this.RangePartitionDescOptionsPropMatcher.Matcher.MultiMatchCompound(obj.RangePartitionDescOptions.Value1, currentBindings, ctxt);
                        }

                        else if ((obj.RangePartitionDescOptions.Kind == 2))
                        {
                            results = this.RangePartitionDescOptionsPropMatcher.Matcher.MultiMatchCompound(obj.RangePartitionDescOptions.Value2, currentBindings, ctxt);
                        }

                        else
                        {
                            // Ends the sequence empty for Kinds other than 1 and 2.
                            yield break;
                        }

                        foreach (IMatchResult matchingResult in results)
                        {
                            currentBindings = matchingResult;
                            yield return currentBindings;
                        }
                    }
                }
            }

            /// <summary>
            /// Produces (OraPartitionDescOptions _: ((@`_.RangePartitionDescOptions` :C))), with C
            /// from the choice matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("OraPartitionDescOptions _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        {
                            builder.Append("@`_.RangePartitionDescOptions` :");
                            this.RangePartitionDescOptionsPropMatcher.GenerateMatchinePattern(builder);
                        }

                        builder.Append(")");
                    }

                    builder.Append(")");
                }

                builder.Append(")");
            }
        }

        ///<summary>
        ///Matcher que define el match de un nodo 'OraReadOnlyClause'.
        ///argumentos del compuesto:
        ///OnlyOrWriteKeyword : Atom.
        ///</summary>
        public partial class OraReadOnlyClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the keyword atom of the clause.
            /// </summary>
            private IMatcher OnlyOrWriteKeywordPropMatcher;

            public OraReadOnlyClauseMatcher(IMatcher OnlyOrWriteKeywordPropMatcher)
            {
                this.OnlyOrWriteKeywordPropMatcher = OnlyOrWriteKeywordPropMatcher;
            }

            /// <summary>
            /// Succeeds for an OraReadOnlyClause whose OnlyOrWriteKeyword the keyword matcher
            /// accepts; any other node type fails. The property is an atom, so it is tested with
            /// MatchAtom rather than MatchCompound.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraReadOnlyClause)
                {
                    OraReadOnlyClause obj = ((OraReadOnlyClause)(compound));
                    IMatchResult result = new MatchResult(true);
                    {
                        IMatchResult matchingResult;
                        // The atom's result is the only sub-result, so on success the returned
                        // value is the empty success combined with it.
                        matchingResult = this.OnlyOrWriteKeywordPropMatcher.MatchAtom(obj.OnlyOrWriteKeyword);
                        if ((matchingResult.Success == false))
                        {
                            return matchingResult;
                        }

                        result = result.Combine(matchingResult);
                    }

                    return result;
                }

                return MatchResult.Fail;
            }
        }

    }
}
