/*
 * Matchers for several Hive SQL AST node types that test whether a node fits a pattern built from
 * one sub-matcher per property. Each matcher checks the node's runtime type, then visits its
 * properties in a fixed order. Required properties go straight to their sub-matcher, while
 * optional ones pass through an OptionMatcher, which succeeds only when the value's presence
 * agrees with whether a sub-pattern was specified. Match returns a single combined result;
 * MultiMatchCompound lazily yields every binding state reachable by threading the incoming state
 * through the property matchers in that same order. GenerateMatchinePattern writes the equivalent
 * textual pattern.
 */
namespace Miberia.Hv.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class HvCursorDeclareMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Single-result match for a cursor declaration: eight properties are checked in
            /// declaration order, starting from a successful seed, and each property's success is
            /// folded in with Combine, so the first failing property stops the walk.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // A node of any other type is rejected outright with the shared Fail result,
                // without consulting any property matcher.
                if (compound is HvCursorDeclare c)
                {
                    // Seed result: with every property passing, the returned value is this seed
                    // combined with each property result in turn.
                    var result = new Zenletia.Common.Tools.Matching.MatchResult(true);

                    Zenletia.Common.Tools.Matching.IMatchResult tmpResult;

                    // Option rule: value present and pattern specified means delegate to the
                    // sub-matcher, both absent means pass, and any other mix fails. For example,
                    // Declare absent but DeclarePropMatcher.Specified true lands in the else
                    // branch and yields Fail.
                    if (c.Declare.HasValue && DeclarePropMatcher.Specified)
                        tmpResult = DeclarePropMatcher.Matcher.MatchAtom(c.Declare.Value);
                    else if (!c.Declare.HasValue && !DeclarePropMatcher.Specified)
                        tmpResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        tmpResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    // The failing result is returned as it is, not merged into the partial result,
                    // so callers see exactly what the failing property produced.
                    if (!tmpResult.Success)
                        return tmpResult;

                    result = result.Combine(tmpResult);
                    // CursorName is not optional here, so it is matched unconditionally as a
                    // compound with no presence check.
                    tmpResult = CursorNamePropMatcher.MatchCompound(c.CursorName);
                    if (!tmpResult.Success)
                        return tmpResult;

                    result = result.Combine(tmpResult);

                    // CursorProperties follows the same presence-agreement rule as Declare, but
                    // its value is a compound and so goes through MatchCompound rather than
                    // MatchAtom.
                    if (c.CursorProperties.HasValue && CursorPropertiesPropMatcher.Specified)
                        tmpResult = CursorPropertiesPropMatcher.Matcher.MatchCompound(c.CursorProperties.Value);
                    else if (!c.CursorProperties.HasValue && !CursorPropertiesPropMatcher.Specified)
                        tmpResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        tmpResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!tmpResult.Success)
                        return tmpResult;

                    result = result.Combine(tmpResult);

                    // For and AsOrIs hold atom values, so they are matched with MatchAtom;
                    // SetQueryOrName, Expr and UpdatabilityClause below hold compounds.
                    if (c.For.HasValue && ForPropMatcher.Specified)
                        tmpResult = ForPropMatcher.Matcher.MatchAtom(c.For.Value);
                    else if (!c.For.HasValue && !ForPropMatcher.Specified)
                        tmpResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        tmpResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!tmpResult.Success)
                        return tmpResult;

                    result = result.Combine(tmpResult);

                    if (c.AsOrIs.HasValue && AsOrIsPropMatcher.Specified)
                        tmpResult = AsOrIsPropMatcher.Matcher.MatchAtom(c.AsOrIs.Value);
                    else if (!c.AsOrIs.HasValue && !AsOrIsPropMatcher.Specified)
                        tmpResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        tmpResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!tmpResult.Success)
                        return tmpResult;

                    result = result.Combine(tmpResult);


                    if (c.SetQueryOrName.HasValue && SetQueryOrNamePropMatcher.Specified)
                        tmpResult = SetQueryOrNamePropMatcher.Matcher.MatchCompound(c.SetQueryOrName.Value);
                    else if (!c.SetQueryOrName.HasValue && !SetQueryOrNamePropMatcher.Specified)
                        tmpResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        tmpResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!tmpResult.Success)
                        return tmpResult;

                    result = result.Combine(tmpResult);


                    if (c.Expr.HasValue && ExprPropMatcher.Specified)
                        tmpResult = ExprPropMatcher.Matcher.MatchCompound(c.Expr.Value);
                    else if (!c.Expr.HasValue && !ExprPropMatcher.Specified)
                        tmpResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        tmpResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!tmpResult.Success)
                        return tmpResult;

                    result = result.Combine(tmpResult);

                    if (c.UpdatabilityClause.HasValue && UpdatabilityClausePropMatcher.Specified)
                        tmpResult = UpdatabilityClausePropMatcher.Matcher.MatchCompound(c.UpdatabilityClause.Value);
                    else if (!c.UpdatabilityClause.HasValue && !UpdatabilityClausePropMatcher.Specified)
                        tmpResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        tmpResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!tmpResult.Success)
                        return tmpResult;

                    result = result.Combine(tmpResult);
                    // Reached only when all eight property checks succeeded, so result carries the
                    // combination of every property's outcome.
                    return result;
                }
                else return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }

            /// <summary>
            /// Backtracking match: each property matcher can return several binding states for its
            /// input state, and the nested loops try every combination in property order, yielding
            /// each complete state as soon as the last property accepts it. Because this is an
            /// iterator, no matching runs until the caller enumerates the sequence. A node of
            /// another type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // The caller's current binding state is the starting point that the first property
                // matcher extends.
                var result = currBs;
                if (compound is HvCursorDeclare c)
                {
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> tmpResults;

                    // A presence mismatch ends the whole sequence, and because it depends only on
                    // the node and the matcher setup, it never varies between branches.
                    if (c.Declare.HasValue && DeclarePropMatcher.Specified)
                        tmpResults = DeclarePropMatcher.Matcher.MultiMatchAtom(c.Declare.Value, result, ctxt);
                    else if (!c.Declare.HasValue && !DeclarePropMatcher.Specified)
                        tmpResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                    else
                        yield break;

                    // foreach obtains its enumerator once at loop entry, so reassigning tmpResults
                    // inside the body for later properties leaves this loop's iteration
                    // unaffected.
                    foreach (var bs0 in tmpResults)
                    {
                        // result is reset from the loop variable on every iteration so that deeper
                        // assignments from an earlier branch do not leak into the next
                        // alternative.
                        result = bs0;
                        foreach (var bs1 in CursorNamePropMatcher.MultiMatchCompound(c.CursorName, result, ctxt))
                        {
                            result = bs1;

                            // Every presence check is a constant for this node and matcher, so if
                            // one of them fails, the failure is reached on the first pass through
                            // the enclosing loops, before anything has been yielded. The result is
                            // an empty sequence rather than a partial one.
                            if (c.CursorProperties.HasValue && CursorPropertiesPropMatcher.Specified)
                                tmpResults = CursorPropertiesPropMatcher.Matcher.MultiMatchCompound(c.CursorProperties.Value, result, ctxt);
                            else if (!c.CursorProperties.HasValue && !CursorPropertiesPropMatcher.Specified)
                                tmpResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                            else
                                yield break;

                            foreach (var bs6 in tmpResults)
                            {
                                result = bs6;

                                if (c.For.HasValue && ForPropMatcher.Specified)
                                    tmpResults = ForPropMatcher.Matcher.MultiMatchAtom(c.For.Value, result, ctxt);
                                else if (!c.For.HasValue && !ForPropMatcher.Specified)
                                    tmpResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                                else
                                    yield break;

                                foreach (var bs7 in tmpResults)
                                {
                                    result = bs7;

                                    if (c.AsOrIs.HasValue && AsOrIsPropMatcher.Specified)
                                        tmpResults = AsOrIsPropMatcher.Matcher.MultiMatchAtom(c.AsOrIs.Value, result, ctxt);
                                    else if (!c.AsOrIs.HasValue && !AsOrIsPropMatcher.Specified)
                                        tmpResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                                    else
                                        yield break;

                                    foreach (var bs9 in tmpResults)
                                    {
                                        result = bs9;

                                        if (c.SetQueryOrName.HasValue && SetQueryOrNamePropMatcher.Specified)
                                            tmpResults = SetQueryOrNamePropMatcher.Matcher.MultiMatchCompound(c.SetQueryOrName.Value, result, ctxt);
                                        else if (!c.SetQueryOrName.HasValue && !SetQueryOrNamePropMatcher.Specified)
                                            tmpResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                                        else
                                            yield break;

                                        foreach (var bs10 in tmpResults)
                                        {
                                            result = bs10;

                                            if (c.Expr.HasValue && ExprPropMatcher.Specified)
                                                tmpResults = ExprPropMatcher.Matcher.MultiMatchCompound(c.Expr.Value, result, ctxt);
                                            else if (!c.Expr.HasValue && !ExprPropMatcher.Specified)
                                                tmpResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                                            else
                                                yield break;

                                            foreach (var bs11 in tmpResults)
                                            {
                                                result = bs11;

                                                if (
                                                    c.UpdatabilityClause.HasValue && UpdatabilityClausePropMatcher.Specified)
                                                    tmpResults = UpdatabilityClausePropMatcher.Matcher.MultiMatchCompound(
                                                        c.UpdatabilityClause.Value, result, ctxt);
                                                else if (!c.UpdatabilityClause.HasValue &&
                                                         !UpdatabilityClausePropMatcher.Specified)
                                                    tmpResults = Zenletia.Common.Tools.Matching.MatchResult
                                                        .SingleElementSequence(result);
                                                else
                                                    yield break;

                                                // Each state that survives UpdatabilityClause has
                                                // passed all eight properties and is handed out at
                                                // once, so a caller can stop after the first
                                                // complete match.
                                                foreach (var bs12 in tmpResults)
                                                {
                                                    result = bs12;
                                                    yield return result;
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
            /// Serialises this matcher as text. It writes the type name, binds the node to "_", and
            /// then adds one "(@`_.Prop` :sub-pattern)" group per property, joined with "&amp;" in
            /// the same order that Match uses. Each sub-matcher appends its own pattern in place,
            /// so nested matchers produce nested text.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("HvCursorDeclare _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Declare` :");
                DeclarePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                // "&" joins property groups, so the whole pattern reads as a conjunction of all
                // eight property constraints.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CursorName` :");
                CursorNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CursorProperties` :");
                CursorPropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.For` :");
                ForPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsOrIs` :");
                AsOrIsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SetQueryOrName` :");
                SetQueryOrNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UpdatabilityClause` :");
                UpdatabilityClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                // The two closing parentheses balance the "(" at the start and the "(" opened by
                // ": (".
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an HvExpression node by delegating its single Expression property to one
        /// required sub-matcher.
        /// </summary>
        public class HvExpressionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher;

            /// <summary>
            /// The sub-matcher is supplied from outside and kept for the lifetime of this matcher;
            /// nothing here replaces it.
            /// </summary>
            public HvExpressionMatcher(Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher)
            {
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }

            /// <summary>
            /// With a single property, the result is the successful seed combined with the
            /// Expression result, or that result unchanged if it failed.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is HvExpression c)
                {
                    var result = new Zenletia.Common.Tools.Matching.MatchResult(true);

                    Zenletia.Common.Tools.Matching.IMatchResult tmpResult;
                    tmpResult = ExpressionPropMatcher.MatchCompound(c.Expression);
                    if (!tmpResult.Success)
                        return tmpResult;

                    result = result.Combine(tmpResult);
                    return result;
                }
                else return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }

            /// <summary>
            /// Every binding state produced by the Expression sub-matcher from currBs is passed
            /// straight through, so this yields as many results as that sub-matcher does. It yields
            /// none for a node of another type.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is HvExpression c)
                {
                    foreach (var bs0 in ExpressionPropMatcher.MultiMatchCompound(c.Expression, result, ctxt))
                    {
                        result = bs0;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Given a sub-pattern X, this writes "(HvExpression _: ((@`_.Expression` :X)))", with
            /// no "&amp;" because there is only one property.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("HvExpression _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Expression` :");
                ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an HvOpenStatement through two required properties, CursorName and QueryOrExpr,
        /// followed by an optional Using property.
        /// </summary>
        public class HvOpenStatementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher CursorNamePropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher QueryOrExprPropMatcher;
            /// <summary>
            /// Using is the only optional property here, so it is the only one whose sub-matcher is
            /// reached through OptionMatcher.Specified and OptionMatcher.Matcher.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher UsingPropMatcher;

            public HvOpenStatementMatcher(
                  Zenletia.Common.Tools.Matching.IMatcher CursorNamePropMatcher,
                  Zenletia.Common.Tools.Matching.IMatcher QueryOrExprPropMatcher,
                  Zenletia.Common.Tools.Matching.OptionMatcher UsingPropMatcher)
            {
                this.CursorNamePropMatcher = CursorNamePropMatcher;
                this.QueryOrExprPropMatcher = QueryOrExprPropMatcher;
                this.UsingPropMatcher = UsingPropMatcher;
            }

            /// <summary>
            /// Checks CursorName, then QueryOrExpr, then Using, and stops at the first failure, so
            /// later properties are not examined once an earlier one fails.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is HvOpenStatement c)
                {
                    var result = new Zenletia.Common.Tools.Matching.MatchResult(true);

                    Zenletia.Common.Tools.Matching.IMatchResult tmpResult;
                    tmpResult = CursorNamePropMatcher.MatchCompound(c.CursorName);
                    if (!tmpResult.Success)
                        return tmpResult;

                    result = result.Combine(tmpResult);
                    tmpResult = QueryOrExprPropMatcher.MatchCompound(c.QueryOrExpr);
                    if (!tmpResult.Success)
                        return tmpResult;

                    result = result.Combine(tmpResult);

                    // When a Using value exists and a pattern was specified, the two are matched;
                    // when both are absent, the check passes; a value with no pattern, or a
                    // pattern with no value, fails.
                    if (c.Using.HasValue && UsingPropMatcher.Specified)
                        tmpResult = UsingPropMatcher.Matcher.MatchCompound(c.Using.Value);
                    else if (!c.Using.HasValue && !UsingPropMatcher.Specified)
                        tmpResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        tmpResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!tmpResult.Success)
                        return tmpResult;

                    result = result.Combine(tmpResult);
                    return result;
                }
                else return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }

            /// <summary>
            /// All CursorName alternatives are tried first, then QueryOrExpr alternatives for each
            /// of them, and the Using check last for every pair. The output is the cross product of
            /// these alternatives, restricted to combinations each sub-matcher accepts.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is HvOpenStatement c)
                {
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> tmpResults;

                    foreach (var bs0 in CursorNamePropMatcher.MultiMatchCompound(c.CursorName, result, ctxt))
                    {
                        result = bs0;

                        foreach (var bs1 in QueryOrExprPropMatcher.MultiMatchCompound(c.QueryOrExpr, result, ctxt))
                        {
                            result = bs1;

                            // The Using presence check runs inside both loops but gives the same
                            // outcome every time, so a mismatch ends the sequence on the first
                            // pass, before any yield.
                            if (c.Using.HasValue && UsingPropMatcher.Specified)
                                tmpResults = UsingPropMatcher.Matcher.MultiMatchCompound(c.Using.Value, result, ctxt);
                            else if (!c.Using.HasValue && !UsingPropMatcher.Specified)
                                tmpResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                            else
                                yield break;

                            foreach (var bs2 in tmpResults)
                            {
                                result = bs2;
                                yield return result;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Given sub-patterns A, B and U, this writes "(HvOpenStatement _: ((@`_.CursorName`
            /// :A)&amp;(@`_.QueryOrExpr` :B)&amp;(@`_.Using` :U)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("HvOpenStatement _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.CursorName` :");
                CursorNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.QueryOrExpr` :");
                QueryOrExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Using` :");
                UsingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an HvQuery node by delegating its single Query property to one required
        /// sub-matcher.
        /// </summary>
        public class HvQueryMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher QueryPropMatcher;

            public HvQueryMatcher(Zenletia.Common.Tools.Matching.IMatcher QueryPropMatcher)
            {
                this.QueryPropMatcher = QueryPropMatcher;
            }

            /// <summary>
            /// Returns Fail for any other node type; otherwise the Query sub-matcher's failure is
            /// returned as it is, or its success is combined into the seed.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is HvQuery c)
                {
                    var result = new Zenletia.Common.Tools.Matching.MatchResult(true);

                    Zenletia.Common.Tools.Matching.IMatchResult tmpResult;
                    tmpResult = QueryPropMatcher.MatchCompound(c.Query);
                    if (!tmpResult.Success)
                        return tmpResult;

                    result = result.Combine(tmpResult);
                    return result;
                }
                else return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }

            /// <summary>
            /// Passes each state yielded by the Query sub-matcher through unchanged, so the number
            /// and order of results are exactly those of the sub-matcher.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is HvQuery c)
                {
                    foreach (var bs0 in QueryPropMatcher.MultiMatchCompound(c.Query, result, ctxt))
                    {
                        result = bs0;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Given a sub-pattern Q, this writes "(HvQuery _: ((@`_.Query` :Q)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("HvQuery _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Query` :");
                QueryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an HvDescribeDatabase node by checking a required atom Object, an optional atom
        /// Extended, and a required compound Name, in that order.
        /// </summary>
        public class HvDescribeDatabaseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher ObjectPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher ExtendedPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;

            public HvDescribeDatabaseMatcher(
                  Zenletia.Common.Tools.Matching.IMatcher ObjectPropMatcher,
                  Zenletia.Common.Tools.Matching.OptionMatcher ExtendedPropMatcher,
                  Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher)
            {
                this.ObjectPropMatcher = ObjectPropMatcher;
                this.ExtendedPropMatcher = ExtendedPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is HvDescribeDatabase c)
                {
                    var result = new Zenletia.Common.Tools.Matching.MatchResult(true);

                    Zenletia.Common.Tools.Matching.IMatchResult tmpResult;
                    // Object holds an atom value, so it is matched with MatchAtom rather than
                    // MatchCompound.
                    tmpResult = ObjectPropMatcher.MatchAtom(c.Object);
                    if (!tmpResult.Success)
                        return tmpResult;

                    result = result.Combine(tmpResult);

                    // Extended follows the presence-agreement rule: if either the value or the
                    // specified pattern is missing but not both, the result is Fail and the
                    // function returns immediately.
                    if (c.Extended.HasValue && ExtendedPropMatcher.Specified)
                        tmpResult = ExtendedPropMatcher.Matcher.MatchAtom(c.Extended.Value);
                    else if (!c.Extended.HasValue && !ExtendedPropMatcher.Specified)
                        tmpResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        tmpResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!tmpResult.Success)
                        return tmpResult;

                    result = result.Combine(tmpResult);
                    tmpResult = NamePropMatcher.MatchCompound(c.Name);
                    if (!tmpResult.Success)
                        return tmpResult;

                    result = result.Combine(tmpResult);
                    return result;
                }
                else return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }

            /// <summary>
            /// Threads currBs through the Object alternatives, then the Extended alternatives, then
            /// the Name alternatives, yielding each complete state. Enumeration is lazy, and a node
            /// of another type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is HvDescribeDatabase c)
                {
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> tmpResults;

                    foreach (var bs0 in ObjectPropMatcher.MultiMatchAtom(c.Object, result, ctxt))
                    {
                        result = bs0;

                        // Here a presence mismatch uses break instead of yield break. Because it
                        // leaves the outer Object loop and nothing follows that loop, the sequence
                        // ends just as it does in the other matchers.
                        if (c.Extended.HasValue && ExtendedPropMatcher.Specified)
                            tmpResults = ExtendedPropMatcher.Matcher.MultiMatchAtom(c.Extended.Value, result, ctxt);
                        else if (!c.Extended.HasValue && !ExtendedPropMatcher.Specified)
                            tmpResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                        else
                            break;

                        foreach (var bs1 in tmpResults)
                        {
                            result = bs1;

                            // Name is matched last, as a compound, against each state that
                            // survived Object and Extended.
                            foreach (var bs2 in NamePropMatcher.MultiMatchCompound(c.Name, result, ctxt))
                            {
                                result = bs2;
                                yield return result;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Given sub-patterns O, E and N, this writes "(HvDescribeDatabase _: ((@`_.Object`
            /// :O)&amp;(@`_.Extended` :E)&amp;(@`_.Name` :N)))", following the property order of
            /// Match.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("HvDescribeDatabase _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Object` :");
                ObjectPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Extended` :");
                ExtendedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class HvDescribeTableMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Three of these four property matchers are OptionMatcher instances, so
            /// SpecifiedPropMatcher, PartitionClausePropMatcher and ColumnNamePropMatcher can be
            /// left without a pattern, while TableNamePropMatcher is a plain required matcher.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher SpecifiedPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher PartitionClausePropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher ColumnNamePropMatcher;

            public HvDescribeTableMatcher(
                  Zenletia.Common.Tools.Matching.OptionMatcher SpecifiedPropMatcher,
                  Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher,
                  Zenletia.Common.Tools.Matching.OptionMatcher PartitionClausePropMatcher,
                  Zenletia.Common.Tools.Matching.OptionMatcher ColumnNamePropMatcher)
            {
                // The constructor only stores the four supplied matchers; it does not validate
                // them and does not build any pattern.
                this.SpecifiedPropMatcher = SpecifiedPropMatcher;
                this.TableNamePropMatcher = TableNamePropMatcher;
                this.PartitionClausePropMatcher = PartitionClausePropMatcher;
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
            }
        }
    }
}
