/*
 * Nested matcher classes test whether a SQL syntax-tree node has one particular node type and
 * whether each of its properties satisfies a sub-matcher passed in through the constructor. A
 * matcher offers up to three operations. Match returns one combined result and stops at the first
 * property that fails. MultiMatchCompound lazily yields every combination of bindings, with one
 * nested foreach per property in a fixed order, and passes the current result into the next
 * property's matcher. GenerateMatchinePattern writes a textual pattern over the same properties in
 * the same order. Optional properties go through an OptionMatcher: a present value needs a
 * specified sub-pattern, an absent value needs an unspecified one, and any other pairing fails.
 */
using System.Collections.Immutable;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        
        
        public partial class SqlLocalVariableDeclareMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            
            /// <summary>
            /// Yields nothing when compound is not a SqlLocalVariableDeclare. Otherwise every
            /// VariablesNames binding is extended by DataType and then by AssignExpression, so the
            /// number of results multiplies across levels. For example, two VariablesNames
            /// bindings, each giving one DataType binding and then three AssignExpression bindings,
            /// produce six results. The method is an iterator, so no matching happens until the
            /// caller enumerates it.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                IMatchResult bs;
                // bs holds the bindings gathered so far on the current branch; each loop level
                // overwrites it with its own item before passing it on, so deeper properties build
                // on the branch being explored.
                bs = currBs;
                if (compound is SqlLocalVariableDeclare)
                {
                    SqlLocalVariableDeclare c;
                    c = (SqlLocalVariableDeclare)compound;
                    // VariablesNames is matched directly, with no presence check, unlike the two
                    // optional properties that follow.
                    foreach (IMatchResult bs_1 in this.VariablesNamesPropMatcher.MultiMatchCompound(c.VariablesNames, bs, ctxt))
                    {
                        bs = bs_1;
                        IEnumerable<IMatchResult> bs_2;
                        // Present value with a specified sub-pattern: the inner Matcher of the
                        // OptionMatcher decides and may yield several bindings.
                        if ((c.DataType.HasValue && this.DataTypePropMatcher.Specified))
                        {
                            bs_2 = this.DataTypePropMatcher.Matcher.MultiMatchCompound(c.DataType.Value, bs, ctxt);
                        }
                        else
                        {
                            // Absent value with no sub-pattern adds no bindings, so the current
                            // result passes through as a one-item sequence and the loop below
                            // keeps the same shape.
                            if (((c.DataType.HasValue == false) 
                                        && (this.DataTypePropMatcher.Specified == false)))
                            {
                                bs_2 = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // Present without a sub-pattern, or absent with one, cannot match.
                                // yield break ends the whole enumeration, not just this branch;
                                // because the test reads only the node and the pattern and never
                                // bs, every other branch would fail here too, so no result is
                                // lost.
                                yield break;
                            }
                        }
                        // Each DataType binding is extended by AssignExpression under the same
                        // option rule.
                        foreach (IMatchResult bs_3 in bs_2)
                        {
                            IEnumerable<IMatchResult> bs_4;
                            bs = bs_3;
                            if ((c.AssignExpression.HasValue && this.AssignExpressionPropMatcher.Specified))
                            {
                                bs_4 = this.AssignExpressionPropMatcher.Matcher.MultiMatchCompound(c.AssignExpression.Value, bs, ctxt);
                            }
                            else
                            {
                                // Same pairing rule as for DataType: both absent and unspecified
                                // lets the binding through unchanged.
                                if (((c.AssignExpression.HasValue == false) 
                                            && (this.AssignExpressionPropMatcher.Specified == false)))
                                {
                                    bs_4 = MatchResult.SingleElementSequence(bs);
                                }
                                else
                                {
                                    // A mismatched AssignExpression ends the sequence; the test
                                    // does not depend on bs, so the outcome is the same for every
                                    // branch.
                                    yield break;
                                }
                            }
                            // Only bindings that every property has accepted reach the caller.
                            foreach (IMatchResult bs_5 in bs_4)
                            {
                                bs = bs_5;
                                yield return bs;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes one parenthesized group: the node type with the placeholder _, then one group
            /// per property in the form @`_.Name` : sub-pattern, joined by &amp;. With sub-patterns
            /// A, B and C the output is (SqlLocalVariableDeclare _: ((@`_.VariablesNames`
            /// :A)&amp;(@`_.DataType` :B)&amp;(@`_.AssignExpression` :C))). Properties appear in
            /// the order MultiMatchCompound tests them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlLocalVariableDeclare _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.VariablesNames` :");
                this.VariablesNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                this.DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AssignExpression` :");
                this.AssignExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the group opened by ": (".
                builder.Append(")");
                // Closes the outermost "(" written first.
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a SqlAdvancedFunctionValueOption by its Alias alone. Alias goes to the atom
        /// entry points MatchAtom and MultiMatchAtom, while the other single-property matchers in
        /// this class use the compound ones.
        /// </summary>
        public class SqlAdvancedFunctionValueOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            
            
            /// <summary>
            /// Set once by the constructor; it receives Alias as an atom.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher AliasPropMatcher;
            
            public SqlAdvancedFunctionValueOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher AliasPropMatcher)
            {
                this.AliasPropMatcher = AliasPropMatcher;
            }
            
            /// <summary>
            /// Any other node type gives MatchResult.Fail. For the right type it starts from an
            /// empty successful result and combines the Alias result into it; a failed Alias result
            /// is returned as it is, so the caller sees that object rather than MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult bsResult;
                if (compound is SqlAdvancedFunctionValueOption)
                {
                    IMatchResult c_Result;
                    SqlAdvancedFunctionValueOption t;
                    t = (SqlAdvancedFunctionValueOption)compound;
                    // A successful result with no bindings is the neutral start that Combine adds
                    // to.
                    bsResult = new MatchResult(true);
                    c_Result = this.AliasPropMatcher.MatchAtom(t.Alias);
                    if ((c_Result.Success == false))
                    {
                        return c_Result;
                    }
                    // Combine folds the Alias bindings into the running result.
                    bsResult = bsResult.Combine(c_Result);
                }
                else
                {
                    bsResult = MatchResult.Fail;
                }
                return bsResult;
            }
            
            /// <summary>
            /// Yields nothing for another node type; otherwise yields one result for each way the
            /// Alias atom matches, each one starting from currBs.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                IMatchResult bs;
                bs = currBs;
                if (compound is SqlAdvancedFunctionValueOption)
                {
                    SqlAdvancedFunctionValueOption t;
                    t = (SqlAdvancedFunctionValueOption)compound;
                    foreach (IMatchResult bs_2 in this.AliasPropMatcher.MultiMatchAtom(t.Alias, bs, ctxt))
                    {
                        bs = bs_2;
                        yield return bs;
                    }
                }
            }
            
            /// <summary>
            /// With X as the Alias sub-pattern the output is (SqlAdvancedFunctionValueOption _:
            /// ((@`_.Alias` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAdvancedFunctionValueOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Alias` :");
                this.AliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Has the same structure as the matcher above, but treats Alias as a compound node: Match
        /// and MultiMatchCompound call MatchCompound and MultiMatchCompound on the Alias
        /// sub-matcher.
        /// </summary>
        public class SqlDefaultAdvancedFunctionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            
            
            /// <summary>
            /// Set once by the constructor; it receives Alias as a compound node.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher AliasPropMatcher;
            
            public SqlDefaultAdvancedFunctionMatcher(Zenletia.Common.Tools.Matching.IMatcher AliasPropMatcher)
            {
                this.AliasPropMatcher = AliasPropMatcher;
            }
            
            /// <summary>
            /// Wrong node type gives MatchResult.Fail. Otherwise the Alias result decides: on
            /// failure its own result object comes back unchanged, and on success it is combined
            /// into an empty successful result.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult bsResult;
                if (compound is SqlDefaultAdvancedFunction)
                {
                    IMatchResult c_Result;
                    SqlDefaultAdvancedFunction t;
                    t = (SqlDefaultAdvancedFunction)compound;
                    bsResult = new MatchResult(true);
                    c_Result = this.AliasPropMatcher.MatchCompound(t.Alias);
                    if ((c_Result.Success == false))
                    {
                        return c_Result;
                    }
                    bsResult = bsResult.Combine(c_Result);
                }
                else
                {
                    bsResult = MatchResult.Fail;
                }
                return bsResult;
            }
            
            /// <summary>
            /// One result per Alias binding, each built on currBs; nothing is yielded for another
            /// node type.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                IMatchResult bs;
                bs = currBs;
                if (compound is SqlDefaultAdvancedFunction)
                {
                    SqlDefaultAdvancedFunction t;
                    t = (SqlDefaultAdvancedFunction)compound;
                    foreach (IMatchResult bs_2 in this.AliasPropMatcher.MultiMatchCompound(t.Alias, bs, ctxt))
                    {
                        bs = bs_2;
                        yield return bs;
                    }
                }
            }
            
            /// <summary>
            /// With X as the Alias sub-pattern the output is (SqlDefaultAdvancedFunction _:
            /// ((@`_.Alias` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDefaultAdvancedFunction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Alias` :");
                this.AliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a SqlDefaultClause on its single optional property, DefaultOption. The
        /// sub-matcher is an OptionMatcher whose Specified flag says whether the pattern expects a
        /// value.
        /// </summary>
        public class SqlDefaultClauseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            
            
            /// <summary>
            /// Read for both its Specified flag and its inner Matcher.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher DefaultOptionPropMatcher;
            
            public SqlDefaultClauseMatcher(Zenletia.Common.Tools.Matching.OptionMatcher DefaultOptionPropMatcher)
            {
                this.DefaultOptionPropMatcher = DefaultOptionPropMatcher;
            }
            
            /// <summary>
            /// Outcomes for DefaultOption: present and Specified gives the inner Matcher's result;
            /// absent and not Specified gives success with no bindings; the two mixed cases give
            /// Fail. For example, a node whose DefaultOption is empty, matched against a pattern
            /// that specifies one, fails.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult bsResult;
                if (compound is SqlDefaultClause)
                {
                    IMatchResult c_Result;
                    SqlDefaultClause t;
                    t = (SqlDefaultClause)compound;
                    bsResult = new MatchResult(true);
                    // The outer test admits only the two pairings that agree; the inner test then
                    // picks which of them applies.
                    if (((t.DefaultOption.HasValue 
                                && this.DefaultOptionPropMatcher.Specified) 
                                || ((t.DefaultOption.HasValue == false) 
                                && (this.DefaultOptionPropMatcher.Specified == false))))
                    {
                        if ((t.DefaultOption.HasValue && this.DefaultOptionPropMatcher.Specified))
                        {
                            // Value is read only after HasValue has been checked.
                            c_Result = this.DefaultOptionPropMatcher.Matcher.MatchCompound(t.DefaultOption.Value);
                        }
                        else
                        {
                            if (((t.DefaultOption.HasValue == false) 
                                        && (this.DefaultOptionPropMatcher.Specified == false)))
                            {
                                // No value and no sub-pattern: success, adding no bindings.
                                c_Result = new MatchResult(true);
                            }
                            else
                            {
                                c_Result = MatchResult.Fail;
                            }
                        }
                    }
                    else
                    {
                        // Mixed presence: the clause cannot match.
                        c_Result = MatchResult.Fail;
                    }
                    // Any failure is returned at once, before Combine.
                    if ((c_Result.Success == false))
                    {
                        return c_Result;
                    }
                    bsResult = bsResult.Combine(c_Result);
                }
                else
                {
                    bsResult = MatchResult.Fail;
                }
                return bsResult;
            }
            
            /// <summary>
            /// Lazy version of Match using the same pairing rule: yields the inner matcher's
            /// bindings, passes currBs through once when both sides are absent, and yields nothing
            /// on a mismatch.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                IMatchResult bs;
                bs = currBs;
                if (compound is SqlDefaultClause)
                {
                    SqlDefaultClause t;
                    t = (SqlDefaultClause)compound;
                    IEnumerable<IMatchResult> bs_2;
                    if (((t.DefaultOption.HasValue 
                                && this.DefaultOptionPropMatcher.Specified) 
                                || ((t.DefaultOption.HasValue == false) 
                                && (this.DefaultOptionPropMatcher.Specified == false))))
                    {
                        if ((t.DefaultOption.HasValue && this.DefaultOptionPropMatcher.Specified))
                        {
                            bs_2 = this.DefaultOptionPropMatcher.Matcher.MultiMatchCompound(t.DefaultOption.Value, bs, ctxt);
                        }
                        else
                        {
                            if (((t.DefaultOption.HasValue == false) 
                                        && (this.DefaultOptionPropMatcher.Specified == false)))
                            {
                                // Wraps the unchanged binding so the loop below handles both
                                // agreeing cases the same way.
                                bs_2 = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                yield break;
                            }
                        }
                    }
                    else
                    {
                        // Mismatched presence ends the sequence with no results.
                        yield break;
                    }
                    // Each surviving binding goes straight to the caller.
                    foreach (IMatchResult bs_3 in bs_2)
                    {
                        bs = bs_3;
                        yield return bs;
                    }
                }
            }
            
            /// <summary>
            /// With X as the DefaultOption pattern text the output is (SqlDefaultClause _:
            /// ((@`_.DefaultOption` :X))); the OptionMatcher writes its own part.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDefaultClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DefaultOption` :");
                this.DefaultOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a SqlDefaultOptionDateTimeValueFunction through its one compound property,
        /// DateTimeValueFunction.
        /// </summary>
        public class SqlDefaultOptionDateTimeValueFunctionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            
            
            /// <summary>
            /// Set once by the constructor and used by all three operations.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher DateTimeValueFunctionPropMatcher;
            
            public SqlDefaultOptionDateTimeValueFunctionMatcher(Zenletia.Common.Tools.Matching.IMatcher DateTimeValueFunctionPropMatcher)
            {
                this.DateTimeValueFunctionPropMatcher = DateTimeValueFunctionPropMatcher;
            }
            
            /// <summary>
            /// Wrong node type gives MatchResult.Fail; otherwise the single property decides, and
            /// its failure object is returned unchanged.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult bsResult;
                if (compound is SqlDefaultOptionDateTimeValueFunction)
                {
                    IMatchResult c_Result;
                    SqlDefaultOptionDateTimeValueFunction t;
                    t = (SqlDefaultOptionDateTimeValueFunction)compound;
                    bsResult = new MatchResult(true);
                    c_Result = this.DateTimeValueFunctionPropMatcher.MatchCompound(t.DateTimeValueFunction);
                    if ((c_Result.Success == false))
                    {
                        return c_Result;
                    }
                    bsResult = bsResult.Combine(c_Result);
                }
                else
                {
                    bsResult = MatchResult.Fail;
                }
                return bsResult;
            }
            
            /// <summary>
            /// Yields one result per DateTimeValueFunction binding, each starting from currBs;
            /// nothing for another node type.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                IMatchResult bs;
                bs = currBs;
                if (compound is SqlDefaultOptionDateTimeValueFunction)
                {
                    SqlDefaultOptionDateTimeValueFunction t;
                    t = (SqlDefaultOptionDateTimeValueFunction)compound;
                    foreach (IMatchResult bs_2 in this.DateTimeValueFunctionPropMatcher.MultiMatchCompound(t.DateTimeValueFunction, bs, ctxt))
                    {
                        bs = bs_2;
                        yield return bs;
                    }
                }
            }
            
            /// <summary>
            /// With X as the sub-pattern the output is (SqlDefaultOptionDateTimeValueFunction _:
            /// ((@`_.DateTimeValueFunction` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDefaultOptionDateTimeValueFunction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DateTimeValueFunction` :");
                this.DateTimeValueFunctionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a SqlDefaultOptionExpression through its one compound property, ValueExpression.
        /// </summary>
        public class SqlDefaultOptionExpressionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            
            
            /// <summary>
            /// Set once by the constructor and used by all three operations.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher ValueExpressionPropMatcher;
            
            public SqlDefaultOptionExpressionMatcher(Zenletia.Common.Tools.Matching.IMatcher ValueExpressionPropMatcher)
            {
                this.ValueExpressionPropMatcher = ValueExpressionPropMatcher;
            }
            
            /// <summary>
            /// Wrong node type gives MatchResult.Fail; otherwise the ValueExpression result
            /// decides, with a failure passed back unchanged.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult bsResult;
                if (compound is SqlDefaultOptionExpression)
                {
                    IMatchResult c_Result;
                    SqlDefaultOptionExpression t;
                    t = (SqlDefaultOptionExpression)compound;
                    bsResult = new MatchResult(true);
                    c_Result = this.ValueExpressionPropMatcher.MatchCompound(t.ValueExpression);
                    if ((c_Result.Success == false))
                    {
                        return c_Result;
                    }
                    bsResult = bsResult.Combine(c_Result);
                }
                else
                {
                    bsResult = MatchResult.Fail;
                }
                return bsResult;
            }
            
            /// <summary>
            /// One result per ValueExpression binding, each starting from currBs; nothing for
            /// another node type.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                IMatchResult bs;
                bs = currBs;
                if (compound is SqlDefaultOptionExpression)
                {
                    SqlDefaultOptionExpression t;
                    t = (SqlDefaultOptionExpression)compound;
                    foreach (IMatchResult bs_2 in this.ValueExpressionPropMatcher.MultiMatchCompound(t.ValueExpression, bs, ctxt))
                    {
                        bs = bs_2;
                        yield return bs;
                    }
                }
            }
            
            /// <summary>
            /// With X as the sub-pattern the output is (SqlDefaultOptionExpression _:
            /// ((@`_.ValueExpression` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDefaultOptionExpression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ValueExpression` :");
                this.ValueExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a SqlCreateFunction over seven properties in a fixed order: FunctionStart and
        /// SchemaQualifiedRoutineName with plain sub-matchers, ParameterList and ReturnsClause as
        /// options, Specs as a sequence, then DispathClause and Body as options. Match,
        /// MultiMatchCompound and GenerateMatchinePattern all visit them in that order.
        /// </summary>
        public class SqlCreateFunctionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            
            
            /// <summary>
            /// Required property, matched as a compound node.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher FunctionStartPropMatcher;
            
            /// <summary>
            /// Required property, matched as a compound node.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher SchemaQualifiedRoutineNamePropMatcher;
            
            /// <summary>
            /// Optional property; Specified must agree with whether ParameterList has a value.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher ParameterListPropMatcher;
            
            /// <summary>
            /// Optional property under the same presence rule.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher ReturnsClausePropMatcher;
            
            /// <summary>
            /// Matches the Specs list of ISqlRoutineCharacteristic items; it takes a start index
            /// together with the list.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlRoutineCharacteristic> SpecsPropMatcher;
            
            /// <summary>
            /// Optional property under the same presence rule.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher DispathClausePropMatcher;
            
            /// <summary>
            /// Optional property under the same presence rule; it is checked last.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher BodyPropMatcher;
            
            /// <summary>
            /// Stores each sub-matcher in the field of the same name, with no checks; none of the
            /// fields is reassigned in the methods here.
            /// </summary>
            public SqlCreateFunctionMatcher(Zenletia.Common.Tools.Matching.IMatcher FunctionStartPropMatcher, Zenletia.Common.Tools.Matching.IMatcher SchemaQualifiedRoutineNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ParameterListPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ReturnsClausePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlRoutineCharacteristic> SpecsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DispathClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher BodyPropMatcher)
            {
                this.FunctionStartPropMatcher = FunctionStartPropMatcher;
                this.SchemaQualifiedRoutineNamePropMatcher = SchemaQualifiedRoutineNamePropMatcher;
                this.ParameterListPropMatcher = ParameterListPropMatcher;
                this.ReturnsClausePropMatcher = ReturnsClausePropMatcher;
                this.SpecsPropMatcher = SpecsPropMatcher;
                this.DispathClausePropMatcher = DispathClausePropMatcher;
                this.BodyPropMatcher = BodyPropMatcher;
            }
            
            /// <summary>
            /// Checks the properties in order and returns at the first failure, so later properties
            /// are not examined. For example, if ReturnsClause fails, Specs, DispathClause and Body
            /// are never matched. Each success is combined into bsResult, so a full match returns
            /// one result holding the bindings of all seven properties. Another node type gives
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult bsResult;
                if (compound is SqlCreateFunction)
                {
                    IMatchResult c_Result;
                    SqlCreateFunction t;
                    t = (SqlCreateFunction)compound;
                    // Empty successful start; each property's bindings are combined into it in
                    // turn.
                    bsResult = new MatchResult(true);
                    c_Result = this.FunctionStartPropMatcher.MatchCompound(t.FunctionStart);
                    if ((c_Result.Success == false))
                    {
                        return c_Result;
                    }
                    bsResult = bsResult.Combine(c_Result);
                    c_Result = this.SchemaQualifiedRoutineNamePropMatcher.MatchCompound(t.SchemaQualifiedRoutineName);
                    if ((c_Result.Success == false))
                    {
                        return c_Result;
                    }
                    bsResult = bsResult.Combine(c_Result);
                    // ParameterList: both present and specified, or both absent and unspecified,
                    // pass this outer test; mixed presence fails below.
                    if (((t.ParameterList.HasValue 
                                && this.ParameterListPropMatcher.Specified) 
                                || ((t.ParameterList.HasValue == false) 
                                && (this.ParameterListPropMatcher.Specified == false))))
                    {
                        if ((t.ParameterList.HasValue && this.ParameterListPropMatcher.Specified))
                        {
                            c_Result = this.ParameterListPropMatcher.Matcher.MatchCompound(t.ParameterList.Value);
                        }
                        else
                        {
                            if (((t.ParameterList.HasValue == false) 
                                        && (this.ParameterListPropMatcher.Specified == false)))
                            {
                                c_Result = new MatchResult(true);
                            }
                            else
                            {
                                c_Result = MatchResult.Fail;
                            }
                        }
                    }
                    else
                    {
                        c_Result = MatchResult.Fail;
                    }
                    // A failure from ParameterList, either the inner result or Fail, is returned
                    // without touching bsResult.
                    if ((c_Result.Success == false))
                    {
                        return c_Result;
                    }
                    bsResult = bsResult.Combine(c_Result);
                    // ReturnsClause follows the same presence rule as ParameterList.
                    if (((t.ReturnsClause.HasValue 
                                && this.ReturnsClausePropMatcher.Specified) 
                                || ((t.ReturnsClause.HasValue == false) 
                                && (this.ReturnsClausePropMatcher.Specified == false))))
                    {
                        if ((t.ReturnsClause.HasValue && this.ReturnsClausePropMatcher.Specified))
                        {
                            c_Result = this.ReturnsClausePropMatcher.Matcher.MatchCompound(t.ReturnsClause.Value);
                        }
                        else
                        {
                            if (((t.ReturnsClause.HasValue == false) 
                                        && (this.ReturnsClausePropMatcher.Specified == false)))
                            {
                                c_Result = new MatchResult(true);
                            }
                            else
                            {
                                c_Result = MatchResult.Fail;
                            }
                        }
                    }
                    else
                    {
                        c_Result = MatchResult.Fail;
                    }
                    if ((c_Result.Success == false))
                    {
                        return c_Result;
                    }
                    bsResult = bsResult.Combine(c_Result);
                    // Specs is matched from index 0, so the sequence matcher sees the list from
                    // its first item.
                    c_Result = this.SpecsPropMatcher.Match(0, t.Specs);
                    if ((c_Result.Success == false))
                    {
                        return c_Result;
                    }
                    bsResult = bsResult.Combine(c_Result);
                    // DispathClause follows the same presence rule.
                    if (((t.DispathClause.HasValue 
                                && this.DispathClausePropMatcher.Specified) 
                                || ((t.DispathClause.HasValue == false) 
                                && (this.DispathClausePropMatcher.Specified == false))))
                    {
                        if ((t.DispathClause.HasValue && this.DispathClausePropMatcher.Specified))
                        {
                            c_Result = this.DispathClausePropMatcher.Matcher.MatchCompound(t.DispathClause.Value);
                        }
                        else
                        {
                            if (((t.DispathClause.HasValue == false) 
                                        && (this.DispathClausePropMatcher.Specified == false)))
                            {
                                c_Result = new MatchResult(true);
                            }
                            else
                            {
                                c_Result = MatchResult.Fail;
                            }
                        }
                    }
                    else
                    {
                        c_Result = MatchResult.Fail;
                    }
                    if ((c_Result.Success == false))
                    {
                        return c_Result;
                    }
                    bsResult = bsResult.Combine(c_Result);
                    // Body is the last property checked; a mismatch here discards everything
                    // combined so far by returning the failure.
                    if (((t.Body.HasValue 
                                && this.BodyPropMatcher.Specified) 
                                || ((t.Body.HasValue == false) 
                                && (this.BodyPropMatcher.Specified == false))))
                    {
                        if ((t.Body.HasValue && this.BodyPropMatcher.Specified))
                        {
                            c_Result = this.BodyPropMatcher.Matcher.MatchCompound(t.Body.Value);
                        }
                        else
                        {
                            if (((t.Body.HasValue == false) 
                                        && (this.BodyPropMatcher.Specified == false)))
                            {
                                c_Result = new MatchResult(true);
                            }
                            else
                            {
                                c_Result = MatchResult.Fail;
                            }
                        }
                    }
                    else
                    {
                        c_Result = MatchResult.Fail;
                    }
                    if ((c_Result.Success == false))
                    {
                        return c_Result;
                    }
                    // All seven checks passed; bsResult now carries their combined bindings.
                    bsResult = bsResult.Combine(c_Result);
                }
                else
                {
                    bsResult = MatchResult.Fail;
                }
                return bsResult;
            }
            
            /// <summary>
            /// Seven nested loops, one per property, in the same order as Match. Each level starts
            /// from the binding yielded by the level above, so every later sub-matcher works on top
            /// of the bindings made so far. A result is yielded only from the innermost loop, after
            /// Body accepts, and the total count is the product of the branch counts along each
            /// path.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                IMatchResult bs;
                bs = currBs;
                if (compound is SqlCreateFunction)
                {
                    SqlCreateFunction t;
                    t = (SqlCreateFunction)compound;
                    // Each FunctionStart binding opens one branch for the remaining six
                    // properties.
                    foreach (IMatchResult bs_2 in this.FunctionStartPropMatcher.MultiMatchCompound(t.FunctionStart, bs, ctxt))
                    {
                        bs = bs_2;
                        foreach (IMatchResult bs_3 in this.SchemaQualifiedRoutineNamePropMatcher.MultiMatchCompound(t.SchemaQualifiedRoutineName, bs, ctxt))
                        {
                            IEnumerable<IMatchResult> bs_4;
                            bs = bs_3;
                            // ParameterList pairing: present and specified uses the inner matcher,
                            // absent and unspecified passes bs through, and mixed presence ends
                            // the sequence.
                            if (((t.ParameterList.HasValue 
                                        && this.ParameterListPropMatcher.Specified) 
                                        || ((t.ParameterList.HasValue == false) 
                                        && (this.ParameterListPropMatcher.Specified == false))))
                            {
                                if ((t.ParameterList.HasValue && this.ParameterListPropMatcher.Specified))
                                {
                                    bs_4 = this.ParameterListPropMatcher.Matcher.MultiMatchCompound(t.ParameterList.Value, bs, ctxt);
                                }
                                else
                                {
                                    if (((t.ParameterList.HasValue == false) 
                                                && (this.ParameterListPropMatcher.Specified == false)))
                                    {
                                        bs_4 = MatchResult.SingleElementSequence(bs);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                }
                            }
                            else
                            {
                                // Ending the whole enumeration is enough here: the test reads only
                                // t and the pattern, so every other branch would stop at the same
                                // point.
                                yield break;
                            }
                            foreach (IMatchResult bs_5 in bs_4)
                            {
                                IEnumerable<IMatchResult> bs_6;
                                bs = bs_5;
                                // ReturnsClause uses the same pairing, now applied inside each
                                // ParameterList branch.
                                if (((t.ReturnsClause.HasValue 
                                            && this.ReturnsClausePropMatcher.Specified) 
                                            || ((t.ReturnsClause.HasValue == false) 
                                            && (this.ReturnsClausePropMatcher.Specified == false))))
                                {
                                    if ((t.ReturnsClause.HasValue && this.ReturnsClausePropMatcher.Specified))
                                    {
                                        bs_6 = this.ReturnsClausePropMatcher.Matcher.MultiMatchCompound(t.ReturnsClause.Value, bs, ctxt);
                                    }
                                    else
                                    {
                                        if (((t.ReturnsClause.HasValue == false) 
                                                    && (this.ReturnsClausePropMatcher.Specified == false)))
                                        {
                                            bs_6 = MatchResult.SingleElementSequence(bs);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                    }
                                }
                                else
                                {
                                    // Mixed ReturnsClause presence ends the sequence; no branch
                                    // could pass it.
                                    yield break;
                                }
                                foreach (IMatchResult bs_7 in bs_6)
                                {
                                    bs = bs_7;
                                    // The sequence matcher may yield several ways to match Specs
                                    // from index 0; each one is explored in turn through the
                                    // remaining options.
                                    foreach (IMatchResult bs_8 in this.SpecsPropMatcher.MultiMatch(0, t.Specs, bs, ctxt))
                                    {
                                        IEnumerable<IMatchResult> bs_9;
                                        bs = bs_8;
                                        // DispathClause pairing, same rule as the other options.
                                        if (((t.DispathClause.HasValue 
                                                    && this.DispathClausePropMatcher.Specified) 
                                                    || ((t.DispathClause.HasValue == false) 
                                                    && (this.DispathClausePropMatcher.Specified == false))))
                                        {
                                            if ((t.DispathClause.HasValue && this.DispathClausePropMatcher.Specified))
                                            {
                                                bs_9 = this.DispathClausePropMatcher.Matcher.MultiMatchCompound(t.DispathClause.Value, bs, ctxt);
                                            }
                                            else
                                            {
                                                if (((t.DispathClause.HasValue == false) 
                                                            && (this.DispathClausePropMatcher.Specified == false)))
                                                {
                                                    bs_9 = MatchResult.SingleElementSequence(bs);
                                                }
                                                else
                                                {
                                                    yield break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Mixed DispathClause presence ends the sequence for
                                            // every branch.
                                            yield break;
                                        }
                                        foreach (IMatchResult bs_10 in bs_9)
                                        {
                                            bs = bs_10;
                                            IEnumerable<IMatchResult> bs_11;
                                            // Body pairing, the last option checked before a
                                            // result is yielded.
                                            if (((t.Body.HasValue 
                                                        && this.BodyPropMatcher.Specified) 
                                                        || ((t.Body.HasValue == false) 
                                                        && (this.BodyPropMatcher.Specified == false))))
                                            {
                                                if ((t.Body.HasValue && this.BodyPropMatcher.Specified))
                                                {
                                                    bs_11 = this.BodyPropMatcher.Matcher.MultiMatchCompound(t.Body.Value, bs, ctxt);
                                                }
                                                else
                                                {
                                                    if (((t.Body.HasValue == false) 
                                                                && (this.BodyPropMatcher.Specified == false)))
                                                    {
                                                        bs_11 = MatchResult.SingleElementSequence(bs);
                                                    }
                                                    else
                                                    {
                                                        yield break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Mixed Body presence ends the sequence, so no
                                                // result is yielded.
                                                yield break;
                                            }
                                            foreach (IMatchResult bs_12 in bs_11)
                                            {
                                                bs = bs_12;
                                                // Reached only when all seven properties have
                                                // accepted this branch.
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
            
            /// <summary>
            /// Writes the seven property groups joined by &amp;, in the order used for matching.
            /// With sub-patterns A to G the output is (SqlCreateFunction _: ((@`_.FunctionStart`
            /// :A)&amp;(@`_.SchemaQualifiedRoutineName` :B)&amp;…&amp;(@`_.Body` :G))), where the
            /// elided middle follows the same form for ParameterList, ReturnsClause, Specs and
            /// DispathClause.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCreateFunction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FunctionStart` :");
                this.FunctionStartPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SchemaQualifiedRoutineName` :");
                this.SchemaQualifiedRoutineNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ParameterList` :");
                this.ParameterListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ReturnsClause` :");
                this.ReturnsClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Specs` :");
                this.SpecsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DispathClause` :");
                this.DispathClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Body` :");
                this.BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class SqlCreateFunctionStartMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            
            
            /// <summary>
            /// Sequence matcher for the Options list of SqlStartOption items, given a start index
            /// and the list.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<SqlStartOption> OptionsPropMatcher;
            
            /// <summary>
            /// Optional property; its Specified flag must agree with whether IfNotExists has a
            /// value.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher IfNotExistsPropMatcher;
            
            /// <summary>
            /// Stores both sub-matchers in the fields of the same name, with no checks.
            /// </summary>
            public SqlCreateFunctionStartMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SqlStartOption> OptionsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IfNotExistsPropMatcher)
            {
                this.OptionsPropMatcher = OptionsPropMatcher;
                this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
            }
            
            /// <summary>
            /// Options is checked first, from index 0; if it fails, that result is returned and
            /// IfNotExists is not looked at. IfNotExists then follows the option rule: present and
            /// specified uses the inner matcher, absent and unspecified succeeds with no bindings,
            /// and mixed presence fails. Another node type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult bsResult;
                if (compound is SqlCreateFunctionStart)
                {
                    IMatchResult c_Result;
                    SqlCreateFunctionStart t;
                    t = (SqlCreateFunctionStart)compound;
                    // Empty successful start for combining the two property results.
                    bsResult = new MatchResult(true);
                    c_Result = this.OptionsPropMatcher.Match(0, t.Options);
                    if ((c_Result.Success == false))
                    {
                        return c_Result;
                    }
                    bsResult = bsResult.Combine(c_Result);
                    // The outer test admits only the two agreeing pairings of IfNotExists and
                    // Specified.
                    if (((t.IfNotExists.HasValue 
                                && this.IfNotExistsPropMatcher.Specified) 
                                || ((t.IfNotExists.HasValue == false) 
                                && (this.IfNotExistsPropMatcher.Specified == false))))
                    {
                        if ((t.IfNotExists.HasValue && this.IfNotExistsPropMatcher.Specified))
                        {
                            c_Result = this.IfNotExistsPropMatcher.Matcher.MatchCompound(t.IfNotExists.Value);
                        }
                        else
                        {
                            if (((t.IfNotExists.HasValue == false) 
                                        && (this.IfNotExistsPropMatcher.Specified == false)))
                            {
                                c_Result = new MatchResult(true);
                            }
                            else
                            {
                                c_Result = MatchResult.Fail;
                            }
                        }
                    }
                    else
                    {
                        c_Result = MatchResult.Fail;
                    }
                    // An IfNotExists failure is returned before it can be combined.
                    if ((c_Result.Success == false))
                    {
                        return c_Result;
                    }
                    bsResult = bsResult.Combine(c_Result);
                }
                else
                {
                    bsResult = MatchResult.Fail;
                }
                // On success this holds the Options bindings combined with any IfNotExists
                // bindings.
                return bsResult;
            }
        }
    }
}
