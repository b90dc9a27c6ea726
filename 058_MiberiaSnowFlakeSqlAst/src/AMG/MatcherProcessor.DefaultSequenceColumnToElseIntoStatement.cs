/*
 * Type matchers for several Snowflake SQL AST node kinds. Each one checks that a compound node has
 * the expected runtime type, then checks its properties with the per-property matchers held in its
 * fields. Match gives one combined result: it starts from success, checks each property in a fixed
 * order, merges each success with Combine, and returns the first failing property result at once.
 * MultiMatchCompound is the backtracking form: it threads currBs through nested loops, one level
 * per property, and yields every combination the property matchers allow. Optional properties
 * follow one rule: a value must be present exactly when its OptionMatcher is Specified.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Miberia.SnowFlake.Sql.Ast.AMG;
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class SfDefaultSequenceColumnOptionMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Checks the node type, then SequenceName, then OriginalSpecification, stopping at the
        /// first failure. Because the type test comes first, a node of any other type fails without
        /// touching either property matcher.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;
            if (compound is Miberia.SnowFlake.Sql.Ast.SfDefaultSequenceColumnOption)
            {
                var term = ((Miberia.SnowFlake.Sql.Ast.SfDefaultSequenceColumnOption)compound);
                res = new MatchResult(true);
                IMatchResult propRs;
                propRs = SequenceNamePropMatcher.MatchCompound(term.SequenceName);
                if (!propRs.Success)
                {
                    // Returns the property's own failed result rather than MatchResult.Fail, so
                    // the caller sees the result the sub-matcher produced.
                    return propRs;
                }

                res = res.Combine(propRs);
                // The optional property is matched only when the node has a value and the
                // OptionMatcher is Specified. For example, a node with OriginalSpecification set
                // matched against an unspecified OptionMatcher falls through to the final branch
                // and fails.
                if (term.OriginalSpecification.HasValue && OriginalSpecificationPropMatcher.Specified)
                {
                    propRs = OriginalSpecificationPropMatcher.Matcher.MatchCompound(term.OriginalSpecification.Value);
                }
                else if (!term.OriginalSpecification.HasValue && !OriginalSpecificationPropMatcher.Specified)
                {
                    // Both sides agree the value is absent, so this property counts as a plain
                    // success and adds nothing to res.
                    propRs = new MatchResult(true);
                }
                else
                {
                    // Presence and Specified disagree here, such as a value on the node with no
                    // matcher specified, or the reverse; either case rejects the node.
                    propRs = MatchResult.Fail;
                }

                if (!propRs.Success)
                {
                    return propRs;
                }

                res = res.Combine(propRs);
            }
            else
            {
                // A node of the wrong type is rejected outright, with no property checked.
                res = MatchResult.Fail;
            }

            return res;
        }

        /// <summary>
        /// Lazy iterator: nothing runs, not even the type test, until the caller enumerates it. A
        /// wrong node type yields an empty sequence instead of a failed result. Each SequenceName
        /// alternative is extended by the OriginalSpecification alternatives, in depth-first order.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currBs_ = currBs;
            if (compound is Miberia.SnowFlake.Sql.Ast.SfDefaultSequenceColumnOption)
            {
                var term = (Miberia.SnowFlake.Sql.Ast.SfDefaultSequenceColumnOption)compound;
                foreach (var propRs in SequenceNamePropMatcher.MultiMatchCompound(term.SequenceName, currBs_, ctxt))
                {
                    // currBs_ is reset to the current outer alternative before the inner step is
                    // built, so results from an earlier inner pass do not leak into the next
                    // alternative.
                    currBs_ = propRs;
                    IEnumerable<IMatchResult> propRs_;
                    if (term.OriginalSpecification.HasValue && OriginalSpecificationPropMatcher.Specified)
                    {
                        propRs_ = OriginalSpecificationPropMatcher.Matcher.MultiMatchCompound(term.OriginalSpecification.Value, currBs_, ctxt);
                    }
                    else if (!term.OriginalSpecification.HasValue && !OriginalSpecificationPropMatcher.Specified)
                    {
                        // Absent on both sides: the state passes through unchanged as a
                        // one-element sequence, so the inner loop yields it exactly once.
                        propRs_ = MatchResult.SingleElementSequence(currBs_);
                    }
                    else
                    {
                        // The presence test does not depend on the loop variable, so leaving the
                        // loop here gives the same outcome for every alternative: the iterator
                        // yields nothing.
                        break;
                    }

                    foreach (var propRs__ in propRs_)
                    {
                        currBs_ = propRs__;
                        yield return currBs_;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the nested pattern text: the type name with the `_` binder, then each property
        /// path with its sub-pattern, joined by &amp;. The optional property uses the
        /// OptionMatcher's own pattern, so absence is expressed inside that part.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SfDefaultSequenceColumnOption _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.SequenceName` :");
            this.SequenceNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.OriginalSpecification` :");
            this.OriginalSpecificationPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matcher for a node type with no checked properties, so only the runtime type decides the
    /// outcome.
    /// </summary>
    public class SfDollarCharacterExpressionMatcher : BaseTypeMatcher
    {
        public SfDollarCharacterExpressionMatcher()
        {
        }

        /// <summary>
        /// Succeeds for any SfDollarCharacterExpression node and fails for every other compound.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;
            if (compound is Miberia.SnowFlake.Sql.Ast.SfDollarCharacterExpression)
            {
                var term = ((Miberia.SnowFlake.Sql.Ast.SfDollarCharacterExpression)compound);
                res = new MatchResult(true);
            }
            else
            {
                res = MatchResult.Fail;
            }

            return res;
        }

        /// <summary>
        /// Yields the incoming currBs unchanged exactly once for a matching type, and an empty
        /// sequence otherwise; this matcher adds no bindings of its own.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currBs_ = currBs;
            if (compound is Miberia.SnowFlake.Sql.Ast.SfDollarCharacterExpression)
            {
                var term = (Miberia.SnowFlake.Sql.Ast.SfDollarCharacterExpression)compound;
                yield return currBs_;
            }
            else
            {
                yield break;
            }
        }

        /// <summary>
        /// With no properties, the pattern is only the type and binder, giving
        /// "(SfDollarCharacterExpression _)".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SfDollarCharacterExpression _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a dollar-delimited body by its statement list only.
    /// </summary>
    public class SfDoubleDollarSignBodyMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Sequence matcher applied to the whole Stats list, starting from index 0.
        /// </summary>
        private ISeqMatcher<ISqlStatement> StatsPropMatcher;
        public SfDoubleDollarSignBodyMatcher(ISeqMatcher<ISqlStatement> StatsPropMatcher)
        {
            this.StatsPropMatcher = StatsPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;
            if (compound is Miberia.SnowFlake.Sql.Ast.SfDoubleDollarSignBody)
            {
                var term = ((Miberia.SnowFlake.Sql.Ast.SfDoubleDollarSignBody)compound);
                res = new MatchResult(true);
                IMatchResult propRs;
                // The sequence matcher gets start index 0 and the full Stats list; whatever
                // success it reports becomes the body's success.
                propRs = StatsPropMatcher.Match(0, term.Stats);
                if (!propRs.Success)
                {
                    return propRs;
                }

                res = res.Combine(propRs);
            }
            else
            {
                res = MatchResult.Fail;
            }

            return res;
        }

        /// <summary>
        /// Yields one result for each way the sequence matcher can match Stats from index 0,
        /// starting from the caller's currBs.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currBs_ = currBs;
            if (compound is Miberia.SnowFlake.Sql.Ast.SfDoubleDollarSignBody)
            {
                var term = (Miberia.SnowFlake.Sql.Ast.SfDoubleDollarSignBody)compound;
                foreach (var propRs in StatsPropMatcher.MultiMatch(0, term.Stats, currBs_, ctxt))
                {
                    currBs_ = propRs;
                    yield return currBs_;
                }
            }
        }

        /// <summary>
        /// The single property is wrapped as "(@`_.Stats` : …)" inside the type header, with no
        /// &amp; separator because there is nothing to join.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SfDoubleDollarSignBody _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Stats` :");
            this.StatsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a drop-function node by its optional IfExists flag, its name list and its datatype
    /// list, checked in that order.
    /// </summary>
    public class SfDropFunctionMatcher : BaseTypeMatcher
    {
        private OptionMatcher IfExistsPropMatcher;
        private ISeqMatcher<SqlName> FunctionNamesPropMatcher;
        private ISeqMatcher<SqlDataType> DatatypesPropMatcher;
        public SfDropFunctionMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> FunctionNamesPropMatcher, ISeqMatcher<SqlDataType> DatatypesPropMatcher)
        {
            this.IfExistsPropMatcher = IfExistsPropMatcher;
            this.FunctionNamesPropMatcher = FunctionNamesPropMatcher;
            this.DatatypesPropMatcher = DatatypesPropMatcher;
        }

        /// <summary>
        /// The optional IfExists check runs first, so a presence mismatch fails before either list
        /// matcher is called.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;
            if (compound is Miberia.SnowFlake.Sql.Ast.SfDropFunction)
            {
                var term = ((Miberia.SnowFlake.Sql.Ast.SfDropFunction)compound);
                res = new MatchResult(true);
                IMatchResult propRs;
                if (term.IfExists.HasValue && IfExistsPropMatcher.Specified)
                {
                    propRs = IfExistsPropMatcher.Matcher.MatchCompound(term.IfExists.Value);
                }
                else if (!term.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                {
                    propRs = new MatchResult(true);
                }
                else
                {
                    propRs = MatchResult.Fail;
                }

                if (!propRs.Success)
                {
                    return propRs;
                }

                res = res.Combine(propRs);
                // Each list is matched from index 0. Combine merges its result into res only when
                // it succeeds; otherwise that failure is returned unchanged.
                propRs = FunctionNamesPropMatcher.Match(0, term.FunctionNames);
                if (!propRs.Success)
                {
                    return propRs;
                }

                res = res.Combine(propRs);
                propRs = DatatypesPropMatcher.Match(0, term.Datatypes);
                if (!propRs.Success)
                {
                    return propRs;
                }

                res = res.Combine(propRs);
            }
            else
            {
                res = MatchResult.Fail;
            }

            return res;
        }

        /// <summary>
        /// Backtracking is three levels deep: IfExists alternatives, then FunctionNames, then
        /// Datatypes. For example, one IfExists result, two FunctionNames results and three
        /// Datatypes results for each gives 1 × 2 × 3 = 6 yielded results.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currBs_ = currBs;
            if (compound is Miberia.SnowFlake.Sql.Ast.SfDropFunction)
            {
                var term = (Miberia.SnowFlake.Sql.Ast.SfDropFunction)compound;
                IEnumerable<IMatchResult> propRs_;
                if (term.IfExists.HasValue && IfExistsPropMatcher.Specified)
                {
                    propRs_ = IfExistsPropMatcher.Matcher.MultiMatchCompound(term.IfExists.Value, currBs_, ctxt);
                }
                else if (!term.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                {
                    propRs_ = MatchResult.SingleElementSequence(currBs_);
                }
                else
                {
                    // This sits outside any loop, so a presence mismatch ends the iterator before
                    // any list matcher runs.
                    yield break;
                }

                foreach (var propRs in propRs_)
                {
                    currBs_ = propRs;
                    // Built from the currBs_ just set by the IfExists level, so the name matcher
                    // sees whatever that level bound.
                    foreach (var propRs_2 in FunctionNamesPropMatcher.MultiMatch(0, term.FunctionNames, currBs_, ctxt))
                    {
                        currBs_ = propRs_2;
                        // The innermost level. Each Datatypes result becomes currBs_ and is
                        // yielded directly, so the caller receives complete results only.
                        foreach (var propRs_3 in DatatypesPropMatcher.MultiMatch(0, term.Datatypes, currBs_, ctxt))
                        {
                            currBs_ = propRs_3;
                            yield return currBs_;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Emits the three property parts in the same order Match checks them, separated by &amp;.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SfDropFunction _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.IfExists` :");
            this.IfExistsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.FunctionNames` :");
            this.FunctionNamesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Datatypes` :");
            this.DatatypesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Like the drop-function matcher, but with a required ProcedureStart compound checked before
    /// IfExists.
    /// </summary>
    public class SfDropProcedureMatcher : BaseTypeMatcher
    {
        private IMatcher ProcedureStartPropMatcher;
        private OptionMatcher IfExistsPropMatcher;
        private ISeqMatcher<SqlName> ProcedureNamesPropMatcher;
        private ISeqMatcher<SqlDataType> DatatypesPropMatcher;
        public SfDropProcedureMatcher(IMatcher ProcedureStartPropMatcher, OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> ProcedureNamesPropMatcher, ISeqMatcher<SqlDataType> DatatypesPropMatcher)
        {
            this.ProcedureStartPropMatcher = ProcedureStartPropMatcher;
            this.IfExistsPropMatcher = IfExistsPropMatcher;
            this.ProcedureNamesPropMatcher = ProcedureNamesPropMatcher;
            this.DatatypesPropMatcher = DatatypesPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;
            if (compound is Miberia.SnowFlake.Sql.Ast.SfDropProcedure)
            {
                var term = ((Miberia.SnowFlake.Sql.Ast.SfDropProcedure)compound);
                res = new MatchResult(true);
                IMatchResult propRs;
                // ProcedureStart is a required compound and is always matched, with no presence
                // test, unlike IfExists.
                propRs = ProcedureStartPropMatcher.MatchCompound(term.ProcedureStart);
                if (!propRs.Success)
                {
                    return propRs;
                }

                res = res.Combine(propRs);
                if (term.IfExists.HasValue && IfExistsPropMatcher.Specified)
                {
                    propRs = IfExistsPropMatcher.Matcher.MatchCompound(term.IfExists.Value);
                }
                else if (!term.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                {
                    propRs = new MatchResult(true);
                }
                else
                {
                    propRs = MatchResult.Fail;
                }

                if (!propRs.Success)
                {
                    return propRs;
                }

                res = res.Combine(propRs);
                // ProcedureNames and Datatypes are each matched from index 0, and the first
                // failure is returned as is.
                propRs = ProcedureNamesPropMatcher.Match(0, term.ProcedureNames);
                if (!propRs.Success)
                {
                    return propRs;
                }

                res = res.Combine(propRs);
                propRs = DatatypesPropMatcher.Match(0, term.Datatypes);
                if (!propRs.Success)
                {
                    return propRs;
                }

                res = res.Combine(propRs);
            }
            else
            {
                res = MatchResult.Fail;
            }

            return res;
        }

        /// <summary>
        /// Four levels of backtracking in property order. The ProcedureStart alternatives are the
        /// outermost loop, so every later level is tried once for each of them.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currBs_ = currBs;
            if (compound is Miberia.SnowFlake.Sql.Ast.SfDropProcedure)
            {
                var term = (Miberia.SnowFlake.Sql.Ast.SfDropProcedure)compound;
                foreach (var propRs in ProcedureStartPropMatcher.MultiMatchCompound(term.ProcedureStart, currBs_, ctxt))
                {
                    currBs_ = propRs;
                    IEnumerable<IMatchResult> propRs_;
                    if (term.IfExists.HasValue && IfExistsPropMatcher.Specified)
                    {
                        propRs_ = IfExistsPropMatcher.Matcher.MultiMatchCompound(term.IfExists.Value, currBs_, ctxt);
                    }
                    else if (!term.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                    {
                        propRs_ = MatchResult.SingleElementSequence(currBs_);
                    }
                    else
                    {
                        // The presence test inside the loop ignores the current ProcedureStart
                        // alternative, so exiting the outer loop here yields nothing at all.
                        break;
                    }

                    foreach (var propRs2 in propRs_)
                    {
                        currBs_ = propRs2;
                        foreach (var propRs_2 in ProcedureNamesPropMatcher.MultiMatch(0, term.ProcedureNames, currBs_, ctxt))
                        {
                            currBs_ = propRs_2;
                            foreach (var propRs_3 in DatatypesPropMatcher.MultiMatch(0, term.Datatypes, currBs_, ctxt))
                            {
                                currBs_ = propRs_3;
                                yield return currBs_;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the four property patterns in the order Match checks them, each as "(@`_.Name` :
        /// …)" joined by &amp;.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SfDropProcedure _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.ProcedureStart` :");
            this.ProcedureStartPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.IfExists` :");
            this.IfExistsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ProcedureNames` :");
            this.ProcedureNamesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Datatypes` :");
            this.DatatypesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Type-only matcher: the node's runtime type is the whole test.
    /// </summary>
    public class SfDummyColumnDefinitionMatcher : BaseTypeMatcher
    {
        public SfDummyColumnDefinitionMatcher()
        {
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;
            if (compound is Miberia.SnowFlake.Sql.Ast.SfDummyColumnDefinition)
            {
                var term = ((Miberia.SnowFlake.Sql.Ast.SfDummyColumnDefinition)compound);
                res = new MatchResult(true);
            }
            else
            {
                res = MatchResult.Fail;
            }

            return res;
        }

        /// <summary>
        /// Passes currBs through once for the right type and yields nothing otherwise.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currBs_ = currBs;
            if (compound is Miberia.SnowFlake.Sql.Ast.SfDummyColumnDefinition)
            {
                var term = (Miberia.SnowFlake.Sql.Ast.SfDummyColumnDefinition)compound;
                yield return currBs_;
            }
            else
            {
                yield break;
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SfDummyColumnDefinition _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches an ELSEIF branch by its start token node, its condition, an optional Then value and
    /// its statement list.
    /// </summary>
    public class SfElseIfMatcher : BaseTypeMatcher
    {
        private IMatcher ElseIfStartPropMatcher;
        private IMatcher ConditionalExpressionPropMatcher;
        private OptionMatcher ThenPropMatcher;
        private ISeqMatcher<ISqlStatement> StatementsPropMatcher;
        public SfElseIfMatcher(IMatcher ElseIfStartPropMatcher, IMatcher ConditionalExpressionPropMatcher, OptionMatcher ThenPropMatcher, ISeqMatcher<ISqlStatement> StatementsPropMatcher)
        {
            this.ElseIfStartPropMatcher = ElseIfStartPropMatcher;
            this.ConditionalExpressionPropMatcher = ConditionalExpressionPropMatcher;
            this.ThenPropMatcher = ThenPropMatcher;
            this.StatementsPropMatcher = StatementsPropMatcher;
        }

        /// <summary>
        /// The required compounds are checked before the optional Then, and the statement list is
        /// checked last. A failing condition therefore stops the match before the Then presence
        /// rule is tested.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;
            if (compound is Miberia.SnowFlake.Sql.Ast.SfElseIf)
            {
                var term = ((Miberia.SnowFlake.Sql.Ast.SfElseIf)compound);
                res = new MatchResult(true);
                IMatchResult propRs;
                propRs = ElseIfStartPropMatcher.MatchCompound(term.ElseIfStart);
                if (!propRs.Success)
                {
                    return propRs;
                }

                res = res.Combine(propRs);
                propRs = ConditionalExpressionPropMatcher.MatchCompound(term.ConditionalExpression);
                if (!propRs.Success)
                {
                    return propRs;
                }

                res = res.Combine(propRs);
                if (term.Then.HasValue && ThenPropMatcher.Specified)
                {
                    // Then is matched with MatchAtom, not MatchCompound, so its value is handed to
                    // the atom path of the option's matcher.
                    propRs = ThenPropMatcher.Matcher.MatchAtom(term.Then.Value);
                }
                else if (!term.Then.HasValue && !ThenPropMatcher.Specified)
                {
                    propRs = new MatchResult(true);
                }
                else
                {
                    propRs = MatchResult.Fail;
                }

                if (!propRs.Success)
                {
                    return propRs;
                }

                res = res.Combine(propRs);
                // The statement list is matched from index 0, the same way as in the dollar-body
                // matcher.
                propRs = StatementsPropMatcher.Match(0, term.Statements);
                if (!propRs.Success)
                {
                    return propRs;
                }

                res = res.Combine(propRs);
            }
            else
            {
                res = MatchResult.Fail;
            }

            return res;
        }

        /// <summary>
        /// Nests ElseIfStart, ConditionalExpression, Then and Statements in that order. Each level
        /// is extended from the currBs_ that the level outside it just produced.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currBs_ = currBs;
            if (compound is Miberia.SnowFlake.Sql.Ast.SfElseIf)
            {
                var term = (Miberia.SnowFlake.Sql.Ast.SfElseIf)compound;
                foreach (var propRs in ElseIfStartPropMatcher.MultiMatchCompound(term.ElseIfStart, currBs_, ctxt))
                {
                    currBs_ = propRs;
                    foreach (var propRs_2 in ConditionalExpressionPropMatcher.MultiMatchCompound(term.ConditionalExpression, currBs_, ctxt))
                    {
                        currBs_ = propRs_2;
                        IEnumerable<IMatchResult> propRs_3;
                        if (term.Then.HasValue && ThenPropMatcher.Specified)
                        {
                            // MultiMatchAtom mirrors the MatchAtom call in Match, so Then is
                            // handled as an atom here too.
                            propRs_3 = ThenPropMatcher.Matcher.MultiMatchAtom(term.Then.Value, currBs_, ctxt);
                        }
                        else if (!term.Then.HasValue && !ThenPropMatcher.Specified)
                        {
                            propRs_3 = MatchResult.SingleElementSequence(currBs_);
                        }
                        else
                        {
                            // Ends the whole iterator from inside the two outer loops, so no
                            // further ElseIfStart or condition alternatives are tried after a Then
                            // presence mismatch.
                            yield break;
                        }

                        foreach (var propRs2 in propRs_3)
                        {
                            currBs_ = propRs2;
                            foreach (var propRs_4 in StatementsPropMatcher.MultiMatch(0, term.Statements, currBs_, ctxt))
                            {
                                currBs_ = propRs_4;
                                yield return currBs_;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes all four properties joined by &amp;, in the same order they are matched.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SfElseIf _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.ElseIfStart` :");
            this.ElseIfStartPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ConditionalExpression` :");
            this.ConditionalExpressionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Then` :");
            this.ThenPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Statements` :");
            this.StatementsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    public partial class SfElseIntoStatementMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// The only property matcher this class holds, applied to the InsertIntoValues list from
        /// index 0.
        /// </summary>
        private ISeqMatcher<SqlInsertIntoBody> InsertIntoValuesPropMatcher;
        public SfElseIntoStatementMatcher(ISeqMatcher<SqlInsertIntoBody> InsertIntoValuesPropMatcher)
        {
            this.InsertIntoValuesPropMatcher = InsertIntoValuesPropMatcher;
        }

        /// <summary>
        /// Succeeds when the node is an SfElseIntoStatement and its InsertIntoValues list matches
        /// from index 0; the sequence failure is returned as is otherwise.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;
            if (compound is Miberia.SnowFlake.Sql.Ast.SfElseIntoStatement)
            {
                var term = ((Miberia.SnowFlake.Sql.Ast.SfElseIntoStatement)compound);
                res = new MatchResult(true);
                IMatchResult propRs;
                propRs = InsertIntoValuesPropMatcher.Match(0, term.InsertIntoValues);
                if (!propRs.Success)
                {
                    return propRs;
                }

                res = res.Combine(propRs);
            }
            else
            {
                res = MatchResult.Fail;
            }

            return res;
        }

        /// <summary>
        /// Yields one result for each way InsertIntoValues matches from index 0, threaded from the
        /// caller's currBs. A node of another type yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currBs_ = currBs;
            if (compound is Miberia.SnowFlake.Sql.Ast.SfElseIntoStatement)
            {
                var term = (Miberia.SnowFlake.Sql.Ast.SfElseIntoStatement)compound;
                foreach (var propRs in InsertIntoValuesPropMatcher.MultiMatch(0, term.InsertIntoValues, currBs_, ctxt))
                {
                    currBs_ = propRs;
                    yield return currBs_;
                }
            }
        }
    }
}
