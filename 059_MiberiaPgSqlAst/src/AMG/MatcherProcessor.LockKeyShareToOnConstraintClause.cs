/*
 * Matchers for PostgreSQL AST node types decide whether a node has an expected type and whether
 * its properties satisfy per-property sub-matchers. Every matcher first tests the node's runtime
 * type. Match then returns one combined result and stops at the first property that fails.
 * MultiMatchCompound instead lazily enumerates every binding state under which all properties
 * match, passing each binding into the next property's matcher in declaration order. Optional
 * properties use an OptionMatcher: both value and matcher present runs the matcher, both absent
 * succeeds, and any mismatch fails. GenerateMatchinePattern writes the equivalent textual pattern,
 * joining property sub-patterns with "&".
 */
#pragma warning disable
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Text;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class PgLocalVariableDeclareMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks the properties in a fixed order: VariablesNames, Constant, DataType, Collate,
            /// NotNull, AssignExpression. On the first failure it returns that failing sub-result
            /// itself, not MatchResult.Fail. For example, if VariablesNames matches but DataType is
            /// set while DataTypePropMatcher is unspecified, the Fail from the DataType step is
            /// returned and Collate, NotNull and AssignExpression are never examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // Any other node type fails immediately, so no property matcher runs against a
                // node of the wrong shape.
                if (compound is PgLocalVariableDeclare)
                {
                    IMatchResult componentsResult;
                    var castedObj = (PgLocalVariableDeclare)compound;
                    // Seeds a successful result that each passing property's result is folded into
                    // through Combine, so the final value carries contributions from all six
                    // checks.
                    result = new MatchResult(true);
                    // VariablesNames has no HasValue guard, so its matcher always runs and the
                    // property is treated as required.
                    componentsResult = VariablesNamesPropMatcher.MatchCompound(castedObj.VariablesNames);
                    // Returning here skips every later property, so later sub-matchers may never
                    // be invoked for a node that fails early.
                    if (!componentsResult.Success)
                        return componentsResult;
                    result = result.Combine(componentsResult);
                    // Constant is matched with MatchAtom rather than MatchCompound, so its value
                    // is handed to the sub-matcher as an atom. The optional rule has three cases:
                    // value present with matcher specified delegates; value absent with matcher
                    // unspecified succeeds without a call; either one-sided case, such as a
                    // Constant present while the pattern leaves it unspecified, fails.
                    if (castedObj.Constant.HasValue && ConstantPropMatcher.Specified)
                        componentsResult = ConstantPropMatcher.Matcher.MatchAtom(castedObj.Constant.Value);
                    else if (!castedObj.Constant.HasValue && !ConstantPropMatcher.Specified)
                        componentsResult = new MatchResult(true);
                    else
                        componentsResult = MatchResult.Fail;
                    // Same early exit as above: a Constant mismatch ends the match before DataType
                    // is looked at.
                    if (!componentsResult.Success)
                        return componentsResult;
                    result = result.Combine(componentsResult);
                    // DataType follows the same three-way optional rule as Constant but is matched
                    // as a compound.
                    if (
                        castedObj.DataType.HasValue &&
                        DataTypePropMatcher.Specified
                    )
                        componentsResult = DataTypePropMatcher.Matcher.MatchCompound(castedObj.DataType.Value);
                    else if (
                        !castedObj.DataType.HasValue &&
                        !DataTypePropMatcher.Specified
                    )
                        componentsResult = new MatchResult(true);
                    else
                        componentsResult = MatchResult.Fail;
                    // A DataType failure is returned directly, leaving Collate and the remaining
                    // properties unchecked.
                    if (!componentsResult.Success)
                        return componentsResult;
                    result = result.Combine(componentsResult);
                    // Collate uses the same present/specified pairing; a Collate on the node with
                    // no Collate pattern, or the reverse, is a failure.
                    if (castedObj.Collate.HasValue && CollatePropMatcher.Specified)
                        componentsResult = CollatePropMatcher.Matcher.MatchCompound(castedObj.Collate.Value);
                    else if (!castedObj.Collate.HasValue && !CollatePropMatcher.Specified)
                        componentsResult = new MatchResult(true);
                    else
                        componentsResult = MatchResult.Fail;
                    if (!componentsResult.Success)
                        return componentsResult;
                    result = result.Combine(componentsResult);
                    // NotNull is also optional and compound-valued, with the same three cases.
                    if (castedObj.NotNull.HasValue && NotNullPropMatcher.Specified)
                        componentsResult = NotNullPropMatcher.Matcher.MatchCompound(castedObj.NotNull.Value);
                    else if (!castedObj.NotNull.HasValue && !NotNullPropMatcher.Specified)
                        componentsResult = new MatchResult(true);
                    else
                        componentsResult = MatchResult.Fail;
                    if (!componentsResult.Success)
                        return componentsResult;
                    result = result.Combine(componentsResult);
                    // AssignExpression is the last optional property. Once it passes, the
                    // accumulated result holds every property's contribution.
                    if (
                        castedObj.AssignExpression.HasValue &&
                        AssignExpressionPropMatcher.Specified
                    )
                        componentsResult = AssignExpressionPropMatcher.Matcher.MatchCompound(castedObj.AssignExpression.Value);
                    else if (
                        !castedObj.AssignExpression.HasValue &&
                        !AssignExpressionPropMatcher.Specified
                    )
                        componentsResult = new MatchResult(true);
                    else
                        componentsResult = MatchResult.Fail;
                    if (!componentsResult.Success)
                        return componentsResult;
                    result = result.Combine(componentsResult);
                }
                else
                {
                    // A node that is not a PgLocalVariableDeclare produces the shared Fail result.
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Returns a lazy sequence of every binding state under which all six properties match.
            /// Each property's results feed the next property's matcher as its starting binding
            /// through nested loops. The output size is the product of the per-property counts. For
            /// example, 2 bindings from VariablesNames times 3 from DataType, with one each
            /// elsewhere, yields 6 results. Nothing runs until the caller enumerates.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // resultBs starts as the caller's binding and is overwritten at every nesting
                // level before it is passed down, so each inner matcher sees the binding chosen by
                // the enclosing loop.
                IMatchResult resultBs = currBs;
                if (compound is PgLocalVariableDeclare)
                {
                    var castedObj = (PgLocalVariableDeclare)compound;
                    // VariablesNames is required, so its matcher is enumerated directly. If it
                    // yields no bindings, the whole sequence is empty.
                    foreach (var componentsResult_1 in VariablesNamesPropMatcher.MultiMatchCompound(castedObj.VariablesNames, resultBs, ctxt))
                    {
                        IEnumerable<IMatchResult> componentsResult_2;
                        // Adopts the current VariablesNames binding as the starting point for the
                        // Constant step.
                        resultBs = componentsResult_1;
                        // The optional case where nothing is compared uses SingleElementSequence,
                        // which passes the current binding through unchanged as a one-item
                        // sequence. A one-sided mismatch executes yield break, which ends the
                        // entire enumeration and not just this branch. Because that mismatch
                        // depends only on the node and the matcher configuration, not on the
                        // binding, it would occur on the first pass anyway.
                        if (castedObj.Constant.HasValue && ConstantPropMatcher.Specified)
                            componentsResult_2 = ConstantPropMatcher.Matcher.MultiMatchAtom(castedObj.Constant.Value, resultBs, ctxt);
                        else if (!castedObj.Constant.HasValue && !ConstantPropMatcher.Specified)
                            componentsResult_2 = MatchResult.SingleElementSequence(resultBs);
                        else
                            yield break;
                        // Each Constant binding is extended independently by the later properties.
                        foreach (var componentsResult_3 in componentsResult_2)
                        {
                            IEnumerable<IMatchResult> componentsResult_4;
                            resultBs = componentsResult_3;
                            // DataType uses the same three cases: delegate, pass through, or end
                            // the sequence.
                            if (
                                castedObj.DataType.HasValue &&
                                DataTypePropMatcher.Specified
                            )
                                componentsResult_4 = DataTypePropMatcher.Matcher.MultiMatchCompound(castedObj.DataType.Value, resultBs, ctxt);
                            else if (
                                !castedObj.DataType.HasValue &&
                                !DataTypePropMatcher.Specified
                            )
                                componentsResult_4 = MatchResult.SingleElementSequence(resultBs);
                            else
                                yield break;
                            // Iterates DataType bindings; each becomes the base for the Collate
                            // step.
                            foreach (var componentsResult_5 in componentsResult_4)
                            {
                                IEnumerable<IMatchResult> componentsResult_6;
                                resultBs = componentsResult_5;
                                // Collate applies the same optional pairing, with a one-sided
                                // mismatch ending the enumeration.
                                if (castedObj.Collate.HasValue && CollatePropMatcher.Specified)
                                    componentsResult_6 = CollatePropMatcher.Matcher.MultiMatchCompound(castedObj.Collate.Value, resultBs, ctxt);
                                else if (!castedObj.Collate.HasValue && !CollatePropMatcher.Specified)
                                    componentsResult_6 = MatchResult.SingleElementSequence(resultBs);
                                else
                                    yield break;
                                // Each Collate binding is carried into the NotNull step.
                                foreach (var componentsResult_7 in componentsResult_6)
                                {
                                    IEnumerable<IMatchResult> componentsResult_8;
                                    resultBs = componentsResult_7;
                                    // NotNull follows the same rule; when both sides are absent,
                                    // the binding flows through untouched.
                                    if (castedObj.NotNull.HasValue && NotNullPropMatcher.Specified)
                                        componentsResult_8 = NotNullPropMatcher.Matcher.MultiMatchCompound(castedObj.NotNull.Value, resultBs, ctxt);
                                    else if (!castedObj.NotNull.HasValue && !NotNullPropMatcher.Specified)
                                        componentsResult_8 = MatchResult.SingleElementSequence(resultBs);
                                    else
                                        yield break;
                                    // Each NotNull binding is carried into the final
                                    // AssignExpression step.
                                    foreach (var componentsResult_9 in componentsResult_8)
                                    {
                                        IEnumerable<IMatchResult> componentsResult_10;
                                        resultBs = componentsResult_9;
                                        // AssignExpression is the innermost check, so any binding
                                        // it produces or passes through is a complete match of all
                                        // six properties.
                                        if (
                                            castedObj.AssignExpression.HasValue &&
                                            AssignExpressionPropMatcher.Specified
                                        )
                                            componentsResult_10 = AssignExpressionPropMatcher.Matcher.MultiMatchCompound(castedObj.AssignExpression.Value, resultBs, ctxt);
                                        else if (
                                            !castedObj.AssignExpression.HasValue &&
                                            !AssignExpressionPropMatcher.Specified
                                        )
                                            componentsResult_10 = MatchResult.SingleElementSequence(resultBs);
                                        else
                                            yield break;
                                        // Every binding that survives all six levels is emitted.
                                        // Duplicates are emitted as-is if sub-matchers produce
                                        // them.
                                        foreach (var componentsResult_11 in componentsResult_10)
                                        {
                                            resultBs = componentsResult_11;
                                            // Yields one complete binding, then resumes the
                                            // innermost loop to look for the next alternative.
                                            yield return resultBs;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A node of another type yields an empty sequence rather than a failure
                    // result.
                    yield break;
                }
                yield break;
            }

            /// <summary>
            /// Appends a pattern of the form "(PgLocalVariableDeclare _: ((@`_.VariablesNames`
            /// :&lt;sub&gt;)&amp;(@`_.Constant` :&lt;sub&gt;)&amp;...))". Each property matcher
            /// writes its own sub-pattern in place, in the same order Match checks them, and the
            /// parentheses balance around each property and around the whole node.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgLocalVariableDeclare _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.VariablesNames` :");
                // The property matcher appends directly into the shared builder, so the output
                // depends on the matchers in the order they are called.
                VariablesNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" separates consecutive property patterns. The last property,
                // AssignExpression, is not followed by one.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Constant` :");
                ConstantPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Collate` :");
                CollatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NotNull` :");
                NotNullPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AssignExpression` :");
                AssignExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The two closing parentheses close the property group and the outer node group
                // opened at the start.
                builder.Append(")");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Matches PgLockKeyShare nodes by type alone. Having no properties to check, it needs no
        /// constructor arguments.
        /// </summary>
        public class PgLockKeyShareMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Succeeds exactly when the node is a PgLockKeyShare; there is nothing further to
            /// compare.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgLockKeyShare)
                {
                    var castedObj = (PgLockKeyShare)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// For a PgLockKeyShare this yields the incoming binding once, unchanged; for any other
            /// node it yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult resultBs = currBs;
                if (compound is PgLockKeyShare)
                {
                    var castedObj = (PgLockKeyShare)compound;
                    yield return resultBs;
                }
                else
                {
                    yield break;
                }
                yield break;
            }

            /// <summary>
            /// Writes "(PgLockKeyShare _)", a type-only pattern with no property section.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgLockKeyShare _");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Type-only matcher for PgLockNoKeyUpdate nodes, structured the same as the PgLockKeyShare
        /// matcher.
        /// </summary>
        public class PgLockNoKeyUpdateMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Success depends only on the node being a PgLockNoKeyUpdate.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgLockNoKeyUpdate)
                {
                    var castedObj = (PgLockNoKeyUpdate)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Passes the caller's binding through once for a matching type; a non-matching type
            /// yields an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult resultBs = currBs;
                if (compound is PgLockNoKeyUpdate)
                {
                    var castedObj = (PgLockNoKeyUpdate)compound;
                    yield return resultBs;
                }
                else
                {
                    yield break;
                }
                yield break;
            }

            /// <summary>
            /// Emits "(PgLockNoKeyUpdate _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgLockNoKeyUpdate _");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Type-only matcher for PgLockShare nodes.
        /// </summary>
        public class PgLockShareMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Returns success for a PgLockShare and Fail for anything else.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgLockShare)
                {
                    var castedObj = (PgLockShare)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields currBs unchanged exactly once when the type matches.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult resultBs = currBs;
                if (compound is PgLockShare)
                {
                    var castedObj = (PgLockShare)compound;
                    yield return resultBs;
                }
                else
                {
                    yield break;
                }
                yield break;
            }

            /// <summary>
            /// Emits "(PgLockShare _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgLockShare _");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Matches PgMaterializedStatement nodes whose optional Not value satisfies the supplied
        /// OptionMatcher.
        /// </summary>
        public class PgMaterializedStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Holds the matcher for the optional Not property. Its Specified flag must agree with
            /// whether the node has a Not value.
            /// </summary>
            private OptionMatcher NotPropMatcher;
            /// <summary>
            /// The caller supplies the Not matcher. It is stored as given and used by all three
            /// operations.
            /// </summary>
            public PgMaterializedStatementMatcher(
                OptionMatcher NotPropMatcher
            )
            {
                this.NotPropMatcher = NotPropMatcher;
            }

            /// <summary>
            /// Type check first, then the single optional Not comparison; the result is either the
            /// combined success or the failing sub-result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgMaterializedStatement)
                {
                    IMatchResult componentsResult;
                    var castedObj = (PgMaterializedStatement)compound;
                    result = new MatchResult(true);
                    // Not is matched as an atom. With both Not and the matcher present, it
                    // delegates; with both absent, it succeeds; a node with Not against an
                    // unspecified matcher, or the reverse, fails.
                    if (castedObj.Not.HasValue && NotPropMatcher.Specified)
                        componentsResult = NotPropMatcher.Matcher.MatchAtom(castedObj.Not.Value);
                    else if (!castedObj.Not.HasValue && !NotPropMatcher.Specified)
                        componentsResult = new MatchResult(true);
                    else
                        componentsResult = MatchResult.Fail;
                    // A failed Not comparison is returned as-is rather than replaced with
                    // MatchResult.Fail.
                    if (!componentsResult.Success)
                        return componentsResult;
                    result = result.Combine(componentsResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Enumerates the bindings under which Not matches. With no Not on either side, the
            /// single result is the caller's binding.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult resultBs = currBs;
                if (compound is PgMaterializedStatement)
                {
                    var castedObj = (PgMaterializedStatement)compound;
                    IEnumerable<IMatchResult> componentsResult_1;
                    // A one-sided Not mismatch ends the enumeration with no results.
                    if (castedObj.Not.HasValue && NotPropMatcher.Specified)
                        componentsResult_1 = NotPropMatcher.Matcher.MultiMatchAtom(castedObj.Not.Value, resultBs, ctxt);
                    else if (!castedObj.Not.HasValue && !NotPropMatcher.Specified)
                        componentsResult_1 = MatchResult.SingleElementSequence(resultBs);
                    else
                        yield break;
                    // Each binding from the Not step is a complete match, since there is no other
                    // property.
                    foreach (var componentsResult_2 in componentsResult_1)
                    {
                        resultBs = componentsResult_2;
                        yield return resultBs;
                    }
                }
            }

            /// <summary>
            /// Emits "(PgMaterializedStatement _: ((@`_.Not` :&lt;sub&gt;)))", with the Not matcher
            /// writing its sub-pattern in the middle.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgMaterializedStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Not` :");
                NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Type-only matcher for PgNotNullStatement nodes.
        /// </summary>
        public class PgNotNullStatementMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Succeeds for any PgNotNullStatement; there are no properties to examine.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgNotNullStatement)
                {
                    var castedObj = (PgNotNullStatement)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields the incoming binding once for a matching node and nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult resultBs = currBs;
                if (compound is PgNotNullStatement)
                {
                    var castedObj = (PgNotNullStatement)compound;
                    yield return resultBs;
                }
                else
                {
                    yield break;
                }
                yield break;
            }

            /// <summary>
            /// Emits "(PgNotNullStatement _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgNotNullStatement _");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Type-only matcher for PgNotValid nodes.
        /// </summary>
        public class PgNotValidMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Success depends only on the node being a PgNotValid.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgNotValid)
                {
                    var castedObj = (PgNotValid)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// One pass-through result for a PgNotValid; an empty sequence for any other node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult resultBs = currBs;
                if (compound is PgNotValid)
                {
                    var castedObj = (PgNotValid)compound;
                    yield return resultBs;
                }
                else
                {
                    yield break;
                }
                yield break;
            }

            /// <summary>
            /// Emits "(PgNotValid _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgNotValid _");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Type-only matcher for PgNoWait nodes.
        /// </summary>
        public class PgNoWaitMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Returns success for a PgNoWait and Fail for anything else.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgNoWait)
                {
                    var castedObj = (PgNoWait)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields currBs unchanged once when the type matches.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult resultBs = currBs;
                if (compound is PgNoWait)
                {
                    var castedObj = (PgNoWait)compound;
                    yield return resultBs;
                }
                else
                {
                    yield break;
                }
                yield break;
            }

            /// <summary>
            /// Emits "(PgNoWait _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgNoWait _");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Matches PgNullPredicateIsOrNotNull nodes by their required PredicateIsOrNot value.
        /// </summary>
        public class PgNullPredicateIsOrNotNullMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A plain IMatcher rather than an OptionMatcher, because the property is always
            /// compared.
            /// </summary>
            private IMatcher PredicateIsOrNotPropMatcher;
            public PgNullPredicateIsOrNotNullMatcher(
                IMatcher PredicateIsOrNotPropMatcher
            )
            {
                this.PredicateIsOrNotPropMatcher = PredicateIsOrNotPropMatcher;
            }

            /// <summary>
            /// Type check followed by one required atom comparison.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgNullPredicateIsOrNotNull)
                {
                    IMatchResult componentsResult;
                    var castedObj = (PgNullPredicateIsOrNotNull)compound;
                    result = new MatchResult(true);
                    // PredicateIsOrNot is passed to MatchAtom with no presence check, unlike the
                    // optional properties elsewhere in this class.
                    componentsResult = PredicateIsOrNotPropMatcher.MatchAtom(castedObj.PredicateIsOrNot);
                    // A failing comparison is returned directly as the overall result.
                    if (!componentsResult.Success)
                        return componentsResult;
                    result = result.Combine(componentsResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields exactly the bindings produced by the PredicateIsOrNot matcher. If it produces
            /// none, the node does not match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult resultBs = currBs;
                if (compound is PgNullPredicateIsOrNotNull)
                {
                    var castedObj = (PgNullPredicateIsOrNotNull)compound;
                    // The caller's binding is the starting state for the atom matcher.
                    foreach (var componentsResult_1 in PredicateIsOrNotPropMatcher.MultiMatchAtom(castedObj.PredicateIsOrNot, resultBs, ctxt))
                    {
                        resultBs = componentsResult_1;
                        yield return resultBs;
                    }
                }
            }

            /// <summary>
            /// Emits "(PgNullPredicateIsOrNotNull _: ((@`_.PredicateIsOrNot` :&lt;sub&gt;)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgNullPredicateIsOrNotNull _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PredicateIsOrNot` :");
                PredicateIsOrNotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Matches PgOnConflictClause nodes on an optional ConflictTarget followed by a required
        /// ConflictAction.
        /// </summary>
        public class PgOnConflictClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional-property matcher for ConflictTarget. Its Specified flag is paired with the
            /// node's HasValue.
            /// </summary>
            private OptionMatcher ConflictTargetPropMatcher;
            /// <summary>
            /// Required-property matcher for ConflictAction, always invoked when the type matches.
            /// </summary>
            private IMatcher ConflictActionPropMatcher;
            /// <summary>
            /// Both property matchers come from the caller and are stored unchanged.
            /// </summary>
            public PgOnConflictClauseMatcher(
                OptionMatcher ConflictTargetPropMatcher,
                IMatcher ConflictActionPropMatcher
            )
            {
                this.ConflictTargetPropMatcher = ConflictTargetPropMatcher;
                this.ConflictActionPropMatcher = ConflictActionPropMatcher;
            }

            /// <summary>
            /// Checks ConflictTarget and then ConflictAction, returning the first failing
            /// sub-result or the combined success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgOnConflictClause)
                {
                    IMatchResult componentsResult;
                    var castedObj = (PgOnConflictClause)compound;
                    result = new MatchResult(true);
                    // ConflictTarget follows the three-way optional rule and is matched as a
                    // compound when both sides are present.
                    if (
                        castedObj.ConflictTarget.HasValue &&
                        ConflictTargetPropMatcher.Specified
                    )
                        componentsResult = ConflictTargetPropMatcher.Matcher.MatchCompound(castedObj.ConflictTarget.Value);
                    else if (
                        !castedObj.ConflictTarget.HasValue &&
                        !ConflictTargetPropMatcher.Specified
                    )
                        componentsResult = new MatchResult(true);
                    else
                        componentsResult = MatchResult.Fail;
                    // A ConflictTarget failure stops before ConflictAction is examined.
                    if (!componentsResult.Success)
                        return componentsResult;
                    result = result.Combine(componentsResult);
                    // ConflictAction has no presence guard and is always compared.
                    componentsResult = ConflictActionPropMatcher.MatchCompound(castedObj.ConflictAction);
                    if (!componentsResult.Success)
                        return componentsResult;
                    result = result.Combine(componentsResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Enumerates combinations: each ConflictTarget binding, or the caller's binding when
            /// both sides are absent, seeds the ConflictAction matcher. Every resulting binding is
            /// yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult resultBs = currBs;
                if (compound is PgOnConflictClause)
                {
                    var castedObj = (PgOnConflictClause)compound;
                    IEnumerable<IMatchResult> componentsResult_1;
                    // A one-sided ConflictTarget mismatch ends the sequence before ConflictAction
                    // is tried.
                    if (
                        castedObj.ConflictTarget.HasValue &&
                        ConflictTargetPropMatcher.Specified
                    )
                        componentsResult_1 = ConflictTargetPropMatcher.Matcher.MultiMatchCompound(castedObj.ConflictTarget.Value, resultBs, ctxt);
                    else if (
                        !castedObj.ConflictTarget.HasValue &&
                        !ConflictTargetPropMatcher.Specified
                    )
                        componentsResult_1 = MatchResult.SingleElementSequence(resultBs);
                    else
                        yield break;
                    // Each ConflictTarget alternative is extended separately, so 2 target bindings
                    // with 2 action bindings each give 4 results.
                    foreach (var componentsResult_2 in componentsResult_1)
                    {
                        resultBs = componentsResult_2;
                        // ConflictAction starts from the binding chosen by the enclosing loop.
                        foreach (var componentsResult_3 in ConflictActionPropMatcher.MultiMatchCompound(castedObj.ConflictAction, resultBs, ctxt))
                        {
                            resultBs = componentsResult_3;
                            yield return resultBs;
                        }
                    }
                }
            }

            /// <summary>
            /// Emits "(PgOnConflictClause _: ((@`_.ConflictTarget`
            /// :&lt;sub&gt;)&amp;(@`_.ConflictAction` :&lt;sub&gt;)))", with the properties in
            /// match order.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgOnConflictClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ConflictTarget` :");
                ConflictTargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ConflictAction` :");
                ConflictActionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        public partial class PgOnConstraintClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the required ConstraintName property, compared as a compound.
            /// </summary>
            private IMatcher ConstraintNamePropMatcher;
            /// <summary>
            /// The ConstraintName matcher is supplied by the caller and stored unchanged.
            /// </summary>
            public PgOnConstraintClauseMatcher(
                IMatcher ConstraintNamePropMatcher
            )
            {
                this.ConstraintNamePropMatcher = ConstraintNamePropMatcher;
            }

            /// <summary>
            /// Succeeds when the node is a PgOnConstraintClause whose ConstraintName matches. The
            /// failing sub-result is returned otherwise.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgOnConstraintClause)
                {
                    IMatchResult componentsResult;
                    var castedObj = (PgOnConstraintClause)compound;
                    result = new MatchResult(true);
                    // ConstraintName is always compared; there is no optional pairing for it.
                    componentsResult = ConstraintNamePropMatcher.MatchCompound(castedObj.ConstraintName);
                    if (!componentsResult.Success)
                        return componentsResult;
                    result = result.Combine(componentsResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields every binding the ConstraintName matcher produces from the caller's starting
            /// binding, or nothing if the type differs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult resultBs = currBs;
                if (compound is PgOnConstraintClause)
                {
                    var castedObj = (PgOnConstraintClause)compound;
                    // Each ConstraintName binding is a full match because it is the only property
                    // checked.
                    foreach (var componentsResult_1 in ConstraintNamePropMatcher.MultiMatchCompound(castedObj.ConstraintName, resultBs, ctxt))
                    {
                        resultBs = componentsResult_1;
                        yield return resultBs;
                    }
                }
            }

        }

    }
}
