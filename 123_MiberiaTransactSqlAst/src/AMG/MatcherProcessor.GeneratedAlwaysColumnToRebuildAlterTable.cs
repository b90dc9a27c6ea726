/*
 * Type-specific matchers for several T-SQL syntax tree nodes: generated-always column constraints,
 * column data and values, name sequences, and the partition and rebuild clauses of ALTER TABLE.
 * Each matcher compares a node's properties against sub-matchers, one per property. Match gives a
 * single answer: it checks the node's runtime type, then each property in declaration order, stops
 * at the first failure and folds successes together with Combine. MultiMatchCompound is the
 * backtracking variant, where every result one property yields becomes the starting state for the
 * next and each complete combination is yielded. GenerateMatchinePattern writes a textual pattern
 * in the same property order, joining property clauses with ampersands, and OptionMatcher's
 * Specified flag must agree with whether an optional value is present.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Tools.Matching;
using System.Text;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor: BaseMatcherProcessor
    {
        public partial class TSqlGeneratedAlwaysColumnConstraintsMatcher
        :
            BaseTypeMatcher
        {

            /// <summary>
            /// Stores the four option matchers unchanged. A matcher whose Specified flag is false
            /// demands that its property be absent, so passing an unspecified matcher means "must
            /// be missing", not "match anything".
            /// </summary>
            public TSqlGeneratedAlwaysColumnConstraintsMatcher(
                    OptionMatcher HiddenPropMatcher
                    ,
                    OptionMatcher NullColumnConstraintPropMatcher
                    ,
                    OptionMatcher ConstraintPropMatcher
                    ,
                    OptionMatcher ConstraintNamePropMatcher
                )
            {
                this.HiddenPropMatcher = HiddenPropMatcher;

                this.NullColumnConstraintPropMatcher = NullColumnConstraintPropMatcher;

                this.ConstraintPropMatcher = ConstraintPropMatcher;

                this.ConstraintNamePropMatcher = ConstraintNamePropMatcher;
            }
            
            /// <summary>
            /// Returns a single result. It gives Fail when the node is of another type, the first
            /// failing property result as it is, or the accumulated combination when all four
            /// properties pass. Properties are checked in the order Hidden, NullColumnConstraint,
            /// Constraint, ConstraintName, so an earlier failure hides any later one.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // Starts null and is set on both branches below before being returned, so callers
                // never receive null.
                IMatchResult _ = null;

                if (compound is TSqlGeneratedAlwaysColumnConstraints)
                {
                    var c = (TSqlGeneratedAlwaysColumnConstraints)compound;
                // Seeds the accumulator with a plain success so the first Combine has something to
                // fold into.
                _ = new MatchResult(true);


                    IMatchResult __tmp;


                    // Optional-property rule, repeated for each property: a present value with a
                    // specified matcher goes to the inner matcher, both absent succeeds, and any
                    // mismatch fails. For example, a node with Hidden set but an unspecified
                    // HiddenPropMatcher fails here without consulting any inner matcher.
                    if (c.Hidden.HasValue && HiddenPropMatcher.Specified)
                    {
                        // Hidden is an atom, so it is checked with MatchAtom rather than
                        // MatchCompound.
                        __tmp = HiddenPropMatcher.Matcher.MatchAtom(c.Hidden.Value);
                    }
                    else if
                     (!c.Hidden.HasValue && !HiddenPropMatcher.Specified)
                    {
                        __tmp = new MatchResult(true);
                    }
                    else
                    {
                        __tmp = MatchResult.Fail;
                    }

                    // The inner matcher's own failing result object is returned directly instead
                    // of MatchResult.Fail, and no later property is examined.
                    if (!__tmp.Success)
                    {
                        return __tmp;
                    }
                    
                    // Combine's return value replaces the accumulator, so the returned result
                    // reflects every property checked so far.
                    _ = _.Combine(__tmp);


                    if (c.NullColumnConstraint.HasValue && NullColumnConstraintPropMatcher.Specified)
                    {
                        // NullColumnConstraint is matched as a compound, unlike Hidden and
                        // Constraint, which go through MatchAtom.
                        __tmp = NullColumnConstraintPropMatcher.Matcher.MatchCompound(c.NullColumnConstraint.Value);
                    }
                    else if
                     (!c.NullColumnConstraint.HasValue && !NullColumnConstraintPropMatcher.Specified)
                    {
                        __tmp = new MatchResult(true);
                    }
                    else
                    {
                        __tmp = MatchResult.Fail;
                    }

                    if (!__tmp.Success)
                    {
                        return __tmp;
                    }
                    
                    _ = _.Combine(__tmp);


                    // Constraint is an atom under the same presence rule. A failure here discards
                    // the combined result of Hidden and NullColumnConstraint and returns only this
                    // failure.
                    if (c.Constraint.HasValue && ConstraintPropMatcher.Specified)
                    {
                        __tmp = ConstraintPropMatcher.Matcher.MatchAtom(c.Constraint.Value);
                    }
                    else if
                     (!c.Constraint.HasValue && !ConstraintPropMatcher.Specified)
                    {
                        __tmp = new MatchResult(true);
                    }
                    else
                    {
                        __tmp = MatchResult.Fail;
                    }

                    if (!__tmp.Success)
                    {
                        return __tmp;
                    }
                    
                    _ = _.Combine(__tmp);


                    if (c.ConstraintName.HasValue && ConstraintNamePropMatcher.Specified)
                    {
                        // ConstraintName's value is cast explicitly to ICompound before it is
                        // handed to MatchCompound.
                        __tmp = ConstraintNamePropMatcher.Matcher.MatchCompound((Zenletia.Common.AST.ICompound)c.ConstraintName.Value);
                    }
                    else if
                     (!c.ConstraintName.HasValue && !ConstraintNamePropMatcher.Specified)
                    {
                        __tmp = new MatchResult(true);
                    }
                    else
                    {
                        __tmp = MatchResult.Fail;
                    }

                    if (!__tmp.Success)
                    {
                        return __tmp;
                    }
                    
                    _ = _.Combine(__tmp);


                }
                else
                {
                    // Any other node type, including a null compound, for which the is-test is
                    // false, fails the whole match.
                    _ = MatchResult.Fail;
                }


                return _;
            }


            /// <summary>
            /// Lazy iterator: nothing, not even the type check, runs until the caller starts
            /// enumerating. currBs is the incoming state, and each nested loop takes every result
            /// from one property's sequence as the state for the next property. A node of another
            /// type produces an empty sequence rather than a failure result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                
                // _ carries the current state downward and is overwritten at each level before
                // being passed to the next property matcher.
                var _ = currBs;


                if (compound is TSqlGeneratedAlwaysColumnConstraints)
                {
                    var c = (TSqlGeneratedAlwaysColumnConstraints)compound;
                    IEnumerable<IMatchResult> __seq984;
                

                    // Hidden present with a specified matcher fans out into all of the inner
                    // matcher's results for that atom.
                    if (c.Hidden.HasValue && HiddenPropMatcher.Specified)
                    {
                        __seq984 = HiddenPropMatcher.Matcher.MultiMatchAtom(c.Hidden.Value, _, ctxt);
                    }
                    else
                    {    
                        // Reaching this branch means the value and the matcher are not both
                        // present. If either one is, they disagree, and the sequence ends with no
                        // results.
                        if (
                            c.Hidden.HasValue || HiddenPropMatcher.Specified)
                        {
                            yield break;
                        }

                        // Both absent: the incoming state passes on unchanged as the only
                        // candidate, so a missing optional property neither adds nor removes
                        // branches.
                        __seq984 = MatchResult.SingleElementSequence(_);
                    }

                    // Worked count: if Hidden yields 2 states and each of them leads to 3
                    // NullColumnConstraint states, up to 6 states reach the Constraint step. Only
                    // those that also pass Constraint and ConstraintName are yielded.
                    foreach (IMatchResult __tmp985 in __seq984)
                    {
                        IEnumerable<IMatchResult> __seq986;
                        // Reassigning from the loop variable restores the state for this branch,
                        // so a value left behind by an inner loop never leaks into the next
                        // branch.
                        _ = __tmp985;
                        

                        if (c.NullColumnConstraint.HasValue && NullColumnConstraintPropMatcher.Specified)
                        {
                            __seq986 = NullColumnConstraintPropMatcher.Matcher.MultiMatchCompound(c.NullColumnConstraint.Value, _, ctxt);
                        }
                        else if
                            (!c.NullColumnConstraint.HasValue && !NullColumnConstraintPropMatcher.Specified)
                        {
                            __seq986 = MatchResult.SingleElementSequence(_);
                        }
                        else
                        {
                            // A presence mismatch leaves the outer loop, and since nothing follows
                            // that loop, the sequence simply ends. The test depends only on the
                            // node and the matcher, so it fires on the first Hidden state, before
                            // anything is yielded, or never.
                            break;
                        }

                        foreach (IMatchResult __tmp987 in __seq986)
                        {
                            IEnumerable<IMatchResult> __seq988;
                            _ = __tmp987;
                            

                            if (c.Constraint.HasValue && ConstraintPropMatcher.Specified)
                            {
                                __seq988 = ConstraintPropMatcher.Matcher.MultiMatchAtom(c.Constraint.Value, _, ctxt);
                            }
                            else if
                                (!c.Constraint.HasValue && !ConstraintPropMatcher.Specified)
                            {
                                __seq988 = MatchResult.SingleElementSequence(_);
                            }
                            else
                            {
                                // A Constraint mismatch ends the whole sequence. The test is the
                                // same for every state, so no result can have been yielded before
                                // it fires.
                                yield break;
                            }

                            foreach (IMatchResult __tmp989 in __seq988)
                            {
                                IEnumerable<IMatchResult> __seq990;
                                _ = __tmp989;
                                

                                if (c.ConstraintName.HasValue && ConstraintNamePropMatcher.Specified)
                                {
                                    // ConstraintName is matched as a compound, with each surviving
                                    // Constraint state fed in as the starting state.
                                    __seq990 = ConstraintNamePropMatcher.Matcher.MultiMatchCompound(c.ConstraintName.Value, _, ctxt);
                                }
                                else if
                                    (!c.ConstraintName.HasValue && !ConstraintNamePropMatcher.Specified)
                                {
                                    __seq990 = MatchResult.SingleElementSequence(_);
                                }
                                else
                                {
                                    yield break;
                                }

                                foreach (IMatchResult __tmp991 in __seq990)
                                {
                                    _ = __tmp991;
                                    // Each complete combination is yielded as soon as it is found,
                                    // so a caller that stops enumerating early avoids exploring
                                    // the remaining branches.
                                    yield return _;
                                }
                            }
                        }
                    }

                }
            }


            /// <summary>
            /// Writes "(TSqlGeneratedAlwaysColumnConstraints _: (", then one "(@`_.Prop` :sub)"
            /// clause per property joined by "&amp;", then "))". Each OptionMatcher appends its own
            /// part, and the clause order matches the order Match checks properties.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("TSqlGeneratedAlwaysColumnConstraints _");

                // The "(" here pairs with the ")" just before the final one and brackets the
                // conjunction; the very first "(" pairs with the last ")".
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Hidden` :");
                HiddenPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NullColumnConstraint` :");
                NullColumnConstraintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Constraint` :");
                ConstraintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ConstraintName` :");
                ConstraintNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");


                builder.Append(")");


            }
        }
        /// <summary>
        /// Matches a TSqlGeneratedAlwaysColumnData node whose four properties are all mandatory, so
        /// each is sent directly to a plain IMatcher with no presence test.
        /// </summary>
        public class TSqlGeneratedAlwaysColumnDataMatcher
        :
            BaseTypeMatcher
        {

            private IMatcher ColumnNamePropMatcher;

            private IMatcher DataTypePropMatcher;

            /// <summary>
            /// The two keyword matchers receive atom values through MatchAtom and MultiMatchAtom,
            /// while ColumnName and DataType go through the compound entry points.
            /// </summary>
            private IMatcher GeneratedAlwaysAssKeywordPropMatcher;

            private IMatcher StartEndKeywordPropMatcher;


            /// <summary>
            /// Stores the four sub-matchers. There is no Specified flag here, so every property is
            /// always handed to its matcher.
            /// </summary>
            public TSqlGeneratedAlwaysColumnDataMatcher(
                    IMatcher ColumnNamePropMatcher
                    ,
                    IMatcher DataTypePropMatcher
                    ,
                    IMatcher GeneratedAlwaysAssKeywordPropMatcher
                    ,
                    IMatcher StartEndKeywordPropMatcher
                )
            {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;

                this.DataTypePropMatcher = DataTypePropMatcher;

                this.GeneratedAlwaysAssKeywordPropMatcher = GeneratedAlwaysAssKeywordPropMatcher;

                this.StartEndKeywordPropMatcher = StartEndKeywordPropMatcher;
            }
            
            /// <summary>
            /// Checks ColumnName, DataType, GeneratedAlwaysAssKeyword and StartEndKeyword in that
            /// order and returns the first failing result unchanged. If all four pass, their
            /// successes are combined onto an initial success, and a node of another type gives
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _ = null;

                if (compound is TSqlGeneratedAlwaysColumnData)
                {
                    var c = (TSqlGeneratedAlwaysColumnData)compound;
                _ = new MatchResult(true);


                    IMatchResult __tmp;


                    // There is no HasValue test: the property value goes straight to the
                    // sub-matcher, which alone decides whether it matches.
                    __tmp = ColumnNamePropMatcher.MatchCompound(c.ColumnName);

                    if (!__tmp.Success)
                    {
                        return __tmp;
                    }
                    
                    _ = _.Combine(__tmp);


                    __tmp = DataTypePropMatcher.MatchCompound(c.DataType);

                    if (!__tmp.Success)
                    {
                        return __tmp;
                    }
                    
                    _ = _.Combine(__tmp);


                    __tmp = GeneratedAlwaysAssKeywordPropMatcher.MatchAtom(c.GeneratedAlwaysAssKeyword);

                    if (!__tmp.Success)
                    {
                        return __tmp;
                    }
                    
                    _ = _.Combine(__tmp);


                    __tmp = StartEndKeywordPropMatcher.MatchAtom(c.StartEndKeyword);

                    if (!__tmp.Success)
                    {
                        return __tmp;
                    }
                    
                    _ = _.Combine(__tmp);


                }
                else
                {
                    _ = MatchResult.Fail;
                }


                return _;
            }


            /// <summary>
            /// Same nested backtracking as the optional-property matchers but without presence
            /// checks, so a branch dies only when a sub-matcher returns an empty sequence. Example:
            /// if each state produces 1, 2, 1 and 2 results at the four levels, 1×2×1×2 = 4 states
            /// are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                
                var _ = currBs;


                if (compound is TSqlGeneratedAlwaysColumnData)
                {
                    var c = (TSqlGeneratedAlwaysColumnData)compound;
                    // The four sequence variables are declared once and reassigned before each
                    // foreach, which evaluates its sequence once when it begins.
                    IEnumerable<IMatchResult> __seq992, __seq993, __seq994, __seq995;
                

                    __seq992 = ColumnNamePropMatcher.MultiMatchCompound(c.ColumnName, _, ctxt);
                    

                    foreach (IMatchResult __tmp996 in __seq992)
                    {
                        
                        _ = __tmp996;
                        

                        __seq993 = DataTypePropMatcher.MultiMatchCompound(c.DataType, _, ctxt);
                        

                        foreach (IMatchResult __tmp997 in __seq993)
                        {
                            
                            _ = __tmp997;
                            

                            __seq994 = GeneratedAlwaysAssKeywordPropMatcher.MultiMatchAtom(c.GeneratedAlwaysAssKeyword, _, ctxt);
                            

                            foreach (IMatchResult __tmp998 in __seq994)
                            {
                                
                                _ = __tmp998;
                                

                                __seq995 = StartEndKeywordPropMatcher.MultiMatchAtom(c.StartEndKeyword, _, ctxt);
                                

                                foreach (IMatchResult __tmp999 in __seq995)
                                {
                                    _ = __tmp999;
                                    yield return _;
                                }
                            }
                        }
                    }

                }
            }


            /// <summary>
            /// Emits "(TSqlGeneratedAlwaysColumnData _: ((@`_.ColumnName` :A)&amp;(@`_.DataType`
            /// :B)&amp;(@`_.GeneratedAlwaysAssKeyword` :C)&amp;(@`_.StartEndKeyword` :D)))", where
            /// A to D are whatever the sub-matchers append.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("TSqlGeneratedAlwaysColumnData _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.GeneratedAlwaysAssKeyword` :");
                GeneratedAlwaysAssKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.StartEndKeyword` :");
                StartEndKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");


                builder.Append(")");


            }
        }
        /// <summary>
        /// Matches a TSqlGeneratedAlwaysColumnValues node: a mandatory ConstantExpression compound
        /// followed by two optional atoms, With and Values, each governed by an OptionMatcher.
        /// </summary>
        public class TSqlGeneratedAlwaysColumnValuesMatcher
        :
            BaseTypeMatcher
        {

            private IMatcher ConstantExpressionPropMatcher;

            private OptionMatcher WithPropMatcher;

            private OptionMatcher ValuesPropMatcher;


            /// <summary>
            /// Takes one plain matcher for the mandatory expression and two OptionMatchers for the
            /// optional atoms.
            /// </summary>
            public TSqlGeneratedAlwaysColumnValuesMatcher(
                    IMatcher ConstantExpressionPropMatcher
                    ,
                    OptionMatcher WithPropMatcher
                    ,
                    OptionMatcher ValuesPropMatcher
                )
            {
                this.ConstantExpressionPropMatcher = ConstantExpressionPropMatcher;

                this.WithPropMatcher = WithPropMatcher;

                this.ValuesPropMatcher = ValuesPropMatcher;
            }
            
            /// <summary>
            /// Checks ConstantExpression first, then With, then Values, and returns the first
            /// failure unchanged. For the optional ones, presence must agree with Specified: a node
            /// without Values and with a specified ValuesPropMatcher fails even if everything else
            /// matched.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _ = null;

                if (compound is TSqlGeneratedAlwaysColumnValues)
                {
                    var c = (TSqlGeneratedAlwaysColumnValues)compound;
                _ = new MatchResult(true);


                    IMatchResult __tmp;


                    __tmp = ConstantExpressionPropMatcher.MatchCompound(c.ConstantExpression);

                    if (!__tmp.Success)
                    {
                        return __tmp;
                    }
                    
                    _ = _.Combine(__tmp);


                    // With is an optional atom. If the node lacks it, WithPropMatcher must be
                    // unspecified for the match to continue.
                    if (c.With.HasValue && WithPropMatcher.Specified)
                    {
                        __tmp = WithPropMatcher.Matcher.MatchAtom(c.With.Value);
                    }
                    else if
                     (!c.With.HasValue && !WithPropMatcher.Specified)
                    {
                        __tmp = new MatchResult(true);
                    }
                    else
                    {
                        __tmp = MatchResult.Fail;
                    }

                    if (!__tmp.Success)
                    {
                        return __tmp;
                    }
                    
                    _ = _.Combine(__tmp);


                    if (c.Values.HasValue && ValuesPropMatcher.Specified)
                    {
                        __tmp = ValuesPropMatcher.Matcher.MatchAtom(c.Values.Value);
                    }
                    else if
                     (!c.Values.HasValue && !ValuesPropMatcher.Specified)
                    {
                        __tmp = new MatchResult(true);
                    }
                    else
                    {
                        __tmp = MatchResult.Fail;
                    }

                    if (!__tmp.Success)
                    {
                        return __tmp;
                    }
                    
                    _ = _.Combine(__tmp);


                }
                else
                {
                    _ = MatchResult.Fail;
                }


                return _;
            }


            /// <summary>
            /// ConstantExpression can produce several states. For each one, With and then Values
            /// are tried, and every state surviving all three is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                
                var _ = currBs;


                if (compound is TSqlGeneratedAlwaysColumnValues)
                {
                    var c = (TSqlGeneratedAlwaysColumnValues)compound;
                    IEnumerable<IMatchResult> __seq1000;
                

                    __seq1000 = ConstantExpressionPropMatcher.MultiMatchCompound(c.ConstantExpression, _, ctxt);
                    

                    foreach (IMatchResult __tmp1001 in __seq1000)
                    {
                        IEnumerable<IMatchResult> __seq1002, __seq1003;
                        _ = __tmp1001;
                        

                        if (c.With.HasValue && WithPropMatcher.Specified)
                        {
                            __seq1002 = WithPropMatcher.Matcher.MultiMatchAtom(c.With.Value, _, ctxt);
                        }
                        else if
                            (!c.With.HasValue && !WithPropMatcher.Specified)
                        {
                            __seq1002 = MatchResult.SingleElementSequence(_);
                        }
                        else
                        {
                            // A With mismatch leaves the outer loop, which ends the sequence
                            // because no code follows it. The test depends only on the node and
                            // WithPropMatcher, so it fires on the first ConstantExpression state,
                            // if there is one.
                            break;
                        }

                        foreach (IMatchResult __tmp1004 in __seq1002)
                        {
                            _ = __tmp1004;
                            

                            if (c.Values.HasValue && ValuesPropMatcher.Specified)
                            {
                                __seq1003 = ValuesPropMatcher.Matcher.MultiMatchAtom(c.Values.Value, _, ctxt);
                            }
                            else if
                                (!c.Values.HasValue && !ValuesPropMatcher.Specified)
                            {
                                __seq1003 = MatchResult.SingleElementSequence(_);
                            }
                            else
                            {
                                // A Values mismatch stops the iterator outright, even when other
                                // With states remain; they would fail the same test.
                                yield break;
                            }

                            foreach (IMatchResult __tmp1005 in __seq1003)
                            {
                                _ = __tmp1005;
                                yield return _;
                            }
                        }
                    }

                }
            }


            /// <summary>
            /// Produces "(TSqlGeneratedAlwaysColumnValues _: ((@`_.ConstantExpression`
            /// :A)&amp;(@`_.With` :B)&amp;(@`_.Values` :C)))", with A to C appended by the
            /// sub-matchers in matching order.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("TSqlGeneratedAlwaysColumnValues _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ConstantExpression` :");
                ConstantExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.With` :");
                WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Values` :");
                ValuesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");


                builder.Append(")");


            }
        }
        /// <summary>
        /// Matches a TSqlNameSequence node by handing its Names list to a sequence matcher over
        /// SqlName elements.
        /// </summary>
        public class TSqlNameSequenceMatcher
        :
            BaseTypeMatcher
        {

            /// <summary>
            /// Sequence matcher typed to SqlName. It receives the whole Names list together with 0
            /// as its first argument, not one element at a time.
            /// </summary>
            private ISeqMatcher<Miberia.AnsiSql.AST.SqlName> NamesPropMatcher;


            public TSqlNameSequenceMatcher(
                    ISeqMatcher<Miberia.AnsiSql.AST.SqlName> NamesPropMatcher
                )
            {
                this.NamesPropMatcher = NamesPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _ = null;

                if (compound is TSqlNameSequence)
                {
                    var c = (TSqlNameSequence)compound;
                _ = new MatchResult(true);


                    IMatchResult __tmp;


                    // The sequence matcher is given 0 and the whole Names list. A failure is
                    // returned as it is; a success is combined onto the initial success.
                    __tmp = NamesPropMatcher.Match(0, c.Names);

                    if (!__tmp.Success)
                    {
                        return __tmp;
                    }
                    
                    _ = _.Combine(__tmp);


                }
                else
                {
                    _ = MatchResult.Fail;
                }


                return _;
            }


            /// <summary>
            /// Delegates to the sequence matcher's MultiMatch with the same 0 argument, Names and
            /// current state, and re-yields every result it produces. Another node type gives an
            /// empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                
                IMatchResult _ = currBs;


                if (compound is TSqlNameSequence)
                {
                    var c = (TSqlNameSequence)compound;
                    IEnumerable<IMatchResult> __seq1006;
                

                    __seq1006 = NamesPropMatcher.MultiMatch(0, c.Names, _, ctxt);
                    

                    foreach (IMatchResult __tmp1007 in __seq1006)
                    {
                        _ = __tmp1007;
                        yield return _;
                    }

                }
            }


            /// <summary>
            /// Writes "(TSqlNameSequence _: ((@`_.Names` :P)))", where P is whatever
            /// NamesPropMatcher appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("TSqlNameSequence _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Names` :");
                NamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");


                builder.Append(")");


            }
        }
        /// <summary>
        /// Matches a TSqlPartitionAlterTableClause node on its single mandatory PartitionNumber
        /// property.
        /// </summary>
        public class TSqlPartitionAlterTableClauseMatcher
        :
            BaseTypeMatcher
        {

            private IMatcher PartitionNumberPropMatcher;


            public TSqlPartitionAlterTableClauseMatcher(
                    IMatcher PartitionNumberPropMatcher
                )
            {
                this.PartitionNumberPropMatcher = PartitionNumberPropMatcher;
            }
            
            /// <summary>
            /// With one property, the result is Fail for other node types, the sub-matcher's own
            /// failure, or its success combined onto an initial success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _ = null;

                if (compound is TSqlPartitionAlterTableClause)
                {
                    var c = (TSqlPartitionAlterTableClause)compound;
                _ = new MatchResult(true);


                    IMatchResult __tmp;


                    __tmp = PartitionNumberPropMatcher.MatchCompound(c.PartitionNumber);

                    if (!__tmp.Success)
                    {
                        return __tmp;
                    }
                    
                    _ = _.Combine(__tmp);


                }
                else
                {
                    _ = MatchResult.Fail;
                }


                return _;
            }


            /// <summary>
            /// Passes currBs straight to the PartitionNumber matcher and forwards all of its
            /// results unchanged.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                
                IMatchResult _ = currBs;


                if (compound is TSqlPartitionAlterTableClause)
                {
                    var c = (TSqlPartitionAlterTableClause)compound;
                    IEnumerable<IMatchResult> __seq1008;
                

                    __seq1008 = PartitionNumberPropMatcher.MultiMatchCompound(c.PartitionNumber, _, ctxt);
                    

                    foreach (IMatchResult __tmp1009 in __seq1008)
                    {
                        _ = __tmp1009;
                        yield return _;
                    }

                }
            }


            /// <summary>
            /// Writes "(TSqlPartitionAlterTableClause _: ((@`_.PartitionNumber` :P)))", with P
            /// appended by the sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("TSqlPartitionAlterTableClause _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PartitionNumber` :");
                PartitionNumberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");


                builder.Append(")");


            }
        }
        /// <summary>
        /// Matches a TSqlRebuildAlterCompound node on two optional compound properties, Partition
        /// and With.
        /// </summary>
        public class TSqlRebuildAlterCompoundMatcher
        :
            BaseTypeMatcher
        {

            private OptionMatcher PartitionPropMatcher;

            private OptionMatcher WithPropMatcher;


            public TSqlRebuildAlterCompoundMatcher(
                    OptionMatcher PartitionPropMatcher
                    ,
                    OptionMatcher WithPropMatcher
                )
            {
                this.PartitionPropMatcher = PartitionPropMatcher;

                this.WithPropMatcher = WithPropMatcher;
            }
            
            /// <summary>
            /// Partition is checked before With. A present value needs a specified matcher and an
            /// absent one needs an unspecified matcher, otherwise the result is Fail. Example:
            /// Partition absent with a specified PartitionPropMatcher fails at Partition, and With
            /// is never examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _ = null;

                if (compound is TSqlRebuildAlterCompound)
                {
                    var c = (TSqlRebuildAlterCompound)compound;
                _ = new MatchResult(true);


                    IMatchResult __tmp;


                    // Partition is a compound inside an optional wrapper, so it goes to
                    // MatchCompound only when both the value and the matcher are present.
                    if (c.Partition.HasValue && PartitionPropMatcher.Specified)
                    {
                        __tmp = PartitionPropMatcher.Matcher.MatchCompound(c.Partition.Value);
                    }
                    else if
                     (!c.Partition.HasValue && !PartitionPropMatcher.Specified)
                    {
                        __tmp = new MatchResult(true);
                    }
                    else
                    {
                        __tmp = MatchResult.Fail;
                    }

                    if (!__tmp.Success)
                    {
                        return __tmp;
                    }
                    
                    _ = _.Combine(__tmp);


                    if (c.With.HasValue && WithPropMatcher.Specified)
                    {
                        __tmp = WithPropMatcher.Matcher.MatchCompound(c.With.Value);
                    }
                    else if
                     (!c.With.HasValue && !WithPropMatcher.Specified)
                    {
                        __tmp = new MatchResult(true);
                    }
                    else
                    {
                        __tmp = MatchResult.Fail;
                    }

                    if (!__tmp.Success)
                    {
                        return __tmp;
                    }
                    
                    _ = _.Combine(__tmp);


                }
                else
                {
                    _ = MatchResult.Fail;
                }


                return _;
            }


            /// <summary>
            /// Backtracking form: Partition's results, or currBs alone when both sides are absent,
            /// each feed the With check, and every result that check produces is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                
                var _ = currBs;


                if (compound is TSqlRebuildAlterCompound)
                {
                    var c = (TSqlRebuildAlterCompound)compound;
                    IEnumerable<IMatchResult> __seq1010;
                

                    if (c.Partition.HasValue && PartitionPropMatcher.Specified)
                    {
                        __seq1010 = PartitionPropMatcher.Matcher.MultiMatchCompound(c.Partition.Value, _, ctxt);
                    }
                    else
                    {    
                        // If either side is present here, the two disagree, so the iterator ends
                        // before yielding anything.
                        if (
                            c.Partition.HasValue || PartitionPropMatcher.Specified)
                        {
                            yield break;
                        }

                        __seq1010 = MatchResult.SingleElementSequence(_);
                    }

                    foreach (IMatchResult __tmp1011 in __seq1010)
                    {
                        IEnumerable<IMatchResult> __seq1012;
                        _ = __tmp1011;
                        

                        if (c.With.HasValue && WithPropMatcher.Specified)
                        {
                            __seq1012 = WithPropMatcher.Matcher.MultiMatchCompound(c.With.Value, _, ctxt);
                        }
                        else if
                            (!c.With.HasValue && !WithPropMatcher.Specified)
                        {
                            __seq1012 = MatchResult.SingleElementSequence(_);
                        }
                        else
                        {
                            // A With mismatch leaves the loop, and since nothing follows it the
                            // sequence ends. The test fires on the first Partition state, before
                            // any yield.
                            break;
                        }

                        foreach (IMatchResult __tmp1013 in __seq1012)
                        {
                            _ = __tmp1013;
                            yield return _;
                        }
                    }

                }
            }


            /// <summary>
            /// Emits "(TSqlRebuildAlterCompound _: ((@`_.Partition` :A)&amp;(@`_.With` :B)))",
            /// where A and B come from the two OptionMatchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("TSqlRebuildAlterCompound _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Partition` :");
                PartitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.With` :");
                WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");


                builder.Append(")");


            }
        }
        public partial class TSqlRebuildAlterTableActionMatcher
        :
            BaseTypeMatcher
        {

            /// <summary>
            /// Matcher for the single mandatory RebuildAlterAction property, which is passed to it
            /// as a compound.
            /// </summary>
            private IMatcher RebuildAlterActionPropMatcher;


            public TSqlRebuildAlterTableActionMatcher(
                    IMatcher RebuildAlterActionPropMatcher
                )
            {
                this.RebuildAlterActionPropMatcher = RebuildAlterActionPropMatcher;
            }
            
            /// <summary>
            /// Fails for any other node type. Otherwise it returns the sub-matcher's failure as it
            /// is, or its success combined onto an initial success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _ = null;

                if (compound is TSqlRebuildAlterTableAction)
                {
                    var c = (TSqlRebuildAlterTableAction)compound;
                _ = new MatchResult(true);


                    IMatchResult __tmp;


                    __tmp = RebuildAlterActionPropMatcher.MatchCompound(c.RebuildAlterAction);

                    if (!__tmp.Success)
                    {
                        return __tmp;
                    }
                    
                    _ = _.Combine(__tmp);


                }
                else
                {
                    _ = MatchResult.Fail;
                }


                return _;
            }

        }
    }
}
