/*
 * Matches several SQL syntax-tree node types by structure. Each matcher checks a node's runtime
 * type, then hands its child properties, in a fixed order, to sub-matchers supplied at
 * construction. Match gives a single result: it starts from an empty success, folds in each
 * child's result with Combine, and stops at the first failing child. MultiMatchCompound instead
 * passes a running result (currBs) through nested loops, so each result of one child's matcher
 * seeds the next child's matcher, and every complete combination is yielded lazily. Optional
 * children go through OptionMatcher and match only when the node value's presence agrees with
 * whether that option was specified. GenerateMatchinePattern writes the same structure out as
 * text.
 */
namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class SqlSetQuantifierDistinctMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// The node has no child properties, so a SqlSetQuantifierDistinct yields the incoming
            /// result once, unchanged, and adds no bindings. Any other node type yields an empty
            /// sequence, which is how this method reports no match.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var tmpB0 = currBs;
                if (compound is SqlSetQuantifierDistinct)
                {
                    SqlSetQuantifierDistinct val = (SqlSetQuantifierDistinct)compound;
                    yield return tmpB0;
                }
                yield break;
            }
            /// <summary>
            /// Appends "(SqlSetQuantifierDistinct _)" with no property section, since the node type
            /// alone decides the match.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSetQuantifierDistinct _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SqlSubQuery through three children in a fixed order: the optional Lpar atom,
        /// the required QueryExpression compound and the optional Rpar atom. Match and
        /// MultiMatchCompound check them in that order, and GenerateMatchinePattern writes them in
        /// that order.
        /// </summary>
        public class SqlSubQueryMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// For each OptionMatcher, Specified states whether the pattern expects the node's
            /// value to be present, and Matcher is consulted only when both the option and the
            /// value are present.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher QueryExpressionPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher;
            /// <summary>
            /// The three child matchers are stored as given, without checks. The same instances
            /// serve single matching, multi-matching and pattern text, so the pattern always
            /// describes exactly what is matched.
            /// </summary>
            public SqlSubQueryMatcher(Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher, Zenletia.Common.Tools.Matching.IMatcher QueryExpressionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher)
            : base()
            {
                this.LparPropMatcher = LparPropMatcher;
                this.QueryExpressionPropMatcher = QueryExpressionPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // Begins from a fresh successful result instead of any outside state, so Match
                // does not depend on earlier bindings. Each child that passes is combined into
                // this accumulator in turn.
                var tmpB1 = new Zenletia.Common.Tools.Matching.MatchResult(true) as Zenletia.Common.Tools.Matching.IMatchResult;
                Zenletia.Common.Tools.Matching.IMatchResult tmpB2 = null;
                Zenletia.Common.Tools.Matching.IMatchResult tmpB3 = null;
                if (compound is SqlSubQuery)
                {
                    SqlSubQuery val = (SqlSubQuery)compound;
                    // There are four presence cases. If the value is present and the option is
                    // specified, the sub-matcher decides. If the value is absent and the option is
                    // unspecified, the result is a plain success. Otherwise the result is Fail.
                    // For example, a subquery without Lpar checked against a pattern that
                    // specified one fails here.
                    if (val.Lpar.HasValue && LparPropMatcher.Specified)
                        tmpB3 = LparPropMatcher.Matcher.MatchAtom(val.Lpar.Value);
                    else if (!val.Lpar.HasValue && !LparPropMatcher.Specified)
                        tmpB3 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        tmpB3 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    // A failing child result is returned as it is, not replaced by the generic
                    // Fail. The caller sees that child's own failure object, and the later
                    // children are never examined.
                    if (!tmpB3.Success)
                        return tmpB3;
                    else
                        tmpB1 = tmpB1.Combine(tmpB3);
                    // QueryExpression is required, so it goes straight to its matcher with no
                    // presence check.
                    tmpB2 = QueryExpressionPropMatcher.MatchCompound(val.QueryExpression);
                    if (!tmpB2.Success)
                        return tmpB2;
                    else
                        tmpB1 = tmpB1.Combine(tmpB2);
                    // Applies the same four-way presence rule as for Lpar, now to Rpar. The
                    // scratch variable can be reused because the Lpar result has already been
                    // combined or returned.
                    if (val.Rpar.HasValue && RparPropMatcher.Specified)
                        tmpB3 = RparPropMatcher.Matcher.MatchAtom(val.Rpar.Value);
                    else if (!val.Rpar.HasValue && !RparPropMatcher.Specified)
                        tmpB3 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        tmpB3 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!tmpB3.Success)
                        return tmpB3;
                    else
                        tmpB1 = tmpB1.Combine(tmpB3);
                    // Reached only when all three children passed. The accumulator then holds
                    // their combined results in Lpar, QueryExpression, Rpar order.
                    return tmpB1;
                }
                // Any node that is not a SqlSubQuery fails without consulting any child matcher.
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            /// <summary>
            /// Enumerates every way the three children can match, continuing from currBs. The
            /// nested loops form a backtracking search: each Lpar result feeds the QueryExpression
            /// matcher, and each of its results feeds the Rpar matcher.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // tmpB4 holds the running result. Each loop level overwrites it with its current
                // element before going deeper, so an inner matcher starts from the result of the
                // enclosing level rather than from a value left over by an earlier branch.
                var tmpB4 = currBs;
                if (compound is SqlSubQuery)
                {
                    SqlSubQuery val = (SqlSubQuery)compound;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> tmpB5;
                    // A presence mismatch ends the enumeration with no results. When both the node
                    // and the pattern lack Lpar, the running result is wrapped as a one-element
                    // sequence, so the loop below runs exactly once.
                    if (val.Lpar.HasValue && LparPropMatcher.Specified)
                        tmpB5 = LparPropMatcher.Matcher.MultiMatchAtom(val.Lpar.Value, tmpB4, ctxt);
                    else if (!val.Lpar.HasValue && !LparPropMatcher.Specified)
                        tmpB5 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(tmpB4);
                    else
                        yield break;
                    // Each Lpar result is tried as a separate branch. If the Lpar matcher yields
                    // nothing, the QueryExpression matcher is never called and no result is
                    // produced.
                    foreach (var tmpB6 in tmpB5)
                    {
                        tmpB4 = tmpB6;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> tmpB7;
                        // QueryExpression is matched against the running result of the current
                        // Lpar branch, so bindings made for Lpar are visible to it.
                        foreach (var tmpB8 in QueryExpressionPropMatcher.MultiMatchCompound(val.QueryExpression, tmpB4, ctxt))
                        {
                            tmpB4 = tmpB8;
                            // The Rpar presence check depends only on the node and the option
                            // matcher, not on the running result, so a mismatch is the same on
                            // every pass. This yield break therefore fires on the first pass,
                            // before anything is yielded, and the sequence ends empty.
                            if (val.Rpar.HasValue && RparPropMatcher.Specified)
                                tmpB7 = RparPropMatcher.Matcher.MultiMatchAtom(val.Rpar.Value, tmpB4, ctxt);
                            else if (!val.Rpar.HasValue && !RparPropMatcher.Specified)
                                tmpB7 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(tmpB4);
                            else
                                yield break;
                            // Each Rpar result is a complete match of the node and is yielded at
                            // once. Evaluation is lazy, so a caller that stops after the first
                            // result never runs the remaining branches.
                            foreach (var tmpB9 in tmpB7)
                            {
                                tmpB4 = tmpB9;
                                yield return tmpB4;
                            }
                        }
                    }
                }
                yield break;
            }
            /// <summary>
            /// Writes "(SqlSubQuery _: ((@`_.Lpar` :L)&amp;(@`_.QueryExpression` :Q)&amp;(@`_.Rpar`
            /// :R)))", where L, Q and R are whatever the child matchers append. The ampersands join
            /// the property clauses in the same order the match methods check them.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSubQuery _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.QueryExpression` :");
                QueryExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SqlWhereClause through its single required Condition child. With only one
        /// child, a node of the right type matches exactly when its condition matches.
        /// </summary>
        public class SqlWhereClauseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher ConditionPropMatcher;
            public SqlWhereClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher ConditionPropMatcher)
            : base()
            {
                this.ConditionPropMatcher = ConditionPropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                var tmpB10 = new Zenletia.Common.Tools.Matching.MatchResult(true) as Zenletia.Common.Tools.Matching.IMatchResult;
                Zenletia.Common.Tools.Matching.IMatchResult tmpB11 = null;
                if (compound is SqlWhereClause)
                {
                    SqlWhereClause val = (SqlWhereClause)compound;
                    tmpB11 = ConditionPropMatcher.MatchCompound(val.Condition);
                    // A failed Condition result is returned directly. On success, it is combined
                    // into the initial empty success and returned.
                    if (!tmpB11.Success)
                        return tmpB11;
                    else
                        tmpB10 = tmpB10.Combine(tmpB11);
                    return tmpB10;
                }
                // Only a SqlWhereClause can match; any other type fails here without touching the
                // Condition matcher.
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            /// <summary>
            /// Yields one result per result of the Condition matcher started from currBs, so the
            /// number of matches equals that matcher's count. Zero results mean no match.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var tmpB12 = currBs;
                if (compound is SqlWhereClause)
                {
                    SqlWhereClause val = (SqlWhereClause)compound;
                    foreach (var tmpB13 in ConditionPropMatcher.MultiMatchCompound(val.Condition, tmpB12, ctxt))
                    {
                        tmpB12 = tmpB13;
                        yield return tmpB12;
                    }
                }
                yield break;
            }
            /// <summary>
            /// Produces "(SqlWhereClause _: ((@`_.Condition` :C)))". With a single property, no
            /// ampersand is written.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWhereClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Condition` :");
                ConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SqlAllFieldsReference by its required ValueExpressionPrimary child first, then
        /// its optional AsAllFieldColumn compound.
        /// </summary>
        public class SqlAllFieldsReferenceMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher ValueExpressionPrimaryPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher AsAllFieldColumnPropMatcher;
            public SqlAllFieldsReferenceMatcher(Zenletia.Common.Tools.Matching.IMatcher ValueExpressionPrimaryPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AsAllFieldColumnPropMatcher)
            : base()
            {
                this.ValueExpressionPrimaryPropMatcher = ValueExpressionPrimaryPropMatcher;
                this.AsAllFieldColumnPropMatcher = AsAllFieldColumnPropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                var tmpB14 = new Zenletia.Common.Tools.Matching.MatchResult(true) as Zenletia.Common.Tools.Matching.IMatchResult;
                Zenletia.Common.Tools.Matching.IMatchResult tmpB15 = null;
                Zenletia.Common.Tools.Matching.IMatchResult tmpB16 = null;
                if (compound is SqlAllFieldsReference)
                {
                    SqlAllFieldsReference val = (SqlAllFieldsReference)compound;
                    // The required child is checked first. If it fails, its result is returned
                    // before the optional column is inspected.
                    tmpB15 = ValueExpressionPrimaryPropMatcher.MatchCompound(val.ValueExpressionPrimary);
                    if (!tmpB15.Success)
                        return tmpB15;
                    else
                        tmpB14 = tmpB14.Combine(tmpB15);
                    // AsAllFieldColumn is a compound, so it goes through MatchCompound rather than
                    // MatchAtom. It follows the same presence rule: present and specified goes to
                    // the sub-matcher, absent and unspecified succeeds, and any other combination
                    // fails.
                    if (val.AsAllFieldColumn.HasValue && AsAllFieldColumnPropMatcher.Specified)
                        tmpB16 = AsAllFieldColumnPropMatcher.Matcher.MatchCompound(val.AsAllFieldColumn.Value);
                    else if (!val.AsAllFieldColumn.HasValue && !AsAllFieldColumnPropMatcher.Specified)
                        tmpB16 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        tmpB16 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!tmpB16.Success)
                        return tmpB16;
                    else
                        tmpB14 = tmpB14.Combine(tmpB16);
                    return tmpB14;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var tmpB17 = currBs;
                if (compound is SqlAllFieldsReference)
                {
                    SqlAllFieldsReference val = (SqlAllFieldsReference)compound;
                    // For each result of the primary-expression matcher, the optional column is
                    // checked starting from that branch's running result.
                    foreach (var tmpB18 in ValueExpressionPrimaryPropMatcher.MultiMatchCompound(val.ValueExpressionPrimary, tmpB17, ctxt))
                    {
                        tmpB17 = tmpB18;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> tmpB19;
                        // A presence mismatch leaves the outer loop with break rather than yield
                        // break, which gives the same outcome. The mismatch does not depend on the
                        // running result, so it happens on the first pass before any yield, and
                        // control falls through to the final yield break with an empty sequence.
                        if (val.AsAllFieldColumn.HasValue && AsAllFieldColumnPropMatcher.Specified)
                            tmpB19 = AsAllFieldColumnPropMatcher.Matcher.MultiMatchCompound(val.AsAllFieldColumn.Value, tmpB17, ctxt);
                        else if (!val.AsAllFieldColumn.HasValue && !AsAllFieldColumnPropMatcher.Specified)
                            tmpB19 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(tmpB17);
                        else
                            break;
                        // Every column result under the current primary-expression branch is a
                        // full match and is yielded in turn.
                        foreach (var tmpB20 in tmpB19)
                        {
                            tmpB17 = tmpB20;
                            yield return tmpB17;
                        }
                    }
                }
                yield break;
            }
            /// <summary>
            /// Writes "(SqlAllFieldsReference _: ((@`_.ValueExpressionPrimary`
            /// :V)&amp;(@`_.AsAllFieldColumn` :A)))". A comes from the option matcher's own
            /// GenerateMatchinePattern, so OptionMatcher decides how an unspecified option is
            /// written.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAllFieldsReference _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ValueExpressionPrimary` :");
                ValueExpressionPrimaryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsAllFieldColumn` :");
                AsAllFieldColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SqlAlterRole through two required compound children, RoleName then Body, with
        /// no optional parts.
        /// </summary>
        public class SqlAlterRoleMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher RoleNamePropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher BodyPropMatcher;
            public SqlAlterRoleMatcher(Zenletia.Common.Tools.Matching.IMatcher RoleNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher BodyPropMatcher)
            : base()
            {
                this.RoleNamePropMatcher = RoleNamePropMatcher;
                this.BodyPropMatcher = BodyPropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                var tmpB21 = new Zenletia.Common.Tools.Matching.MatchResult(true) as Zenletia.Common.Tools.Matching.IMatchResult;
                // One scratch variable serves both children, because each result is combined or
                // returned before the next child is matched.
                Zenletia.Common.Tools.Matching.IMatchResult tmpB22 = null;
                if (compound is SqlAlterRole)
                {
                    SqlAlterRole val = (SqlAlterRole)compound;
                    tmpB22 = RoleNamePropMatcher.MatchCompound(val.RoleName);
                    if (!tmpB22.Success)
                        return tmpB22;
                    else
                        tmpB21 = tmpB21.Combine(tmpB22);
                    // Body is matched only after RoleName succeeded. A failing Body returns its
                    // own result and discards the RoleName combination built so far.
                    tmpB22 = BodyPropMatcher.MatchCompound(val.Body);
                    if (!tmpB22.Success)
                        return tmpB22;
                    else
                        tmpB21 = tmpB21.Combine(tmpB22);
                    return tmpB21;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var tmpB23 = currBs;
                if (compound is SqlAlterRole)
                {
                    SqlAlterRole val = (SqlAlterRole)compound;
                    // Yields the cross product in RoleName-major order. For example, if the
                    // RoleName matcher yields 2 results and the Body matcher yields 3 for each, 6
                    // results are produced: all 3 Body results for the first RoleName result, then
                    // all 3 for the second.
                    foreach (var tmpB24 in RoleNamePropMatcher.MultiMatchCompound(val.RoleName, tmpB23, ctxt))
                    {
                        tmpB23 = tmpB24;
                        foreach (var tmpB25 in BodyPropMatcher.MultiMatchCompound(val.Body, tmpB23, ctxt))
                        {
                            tmpB23 = tmpB25;
                            yield return tmpB23;
                        }
                    }
                }
                yield break;
            }
            /// <summary>
            /// Writes "(SqlAlterRole _: ((@`_.RoleName` :N)&amp;(@`_.Body` :B)))", with the clauses
            /// in matching order.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAlterRole _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RoleName` :");
                RoleNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Body` :");
                BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Both children are optional: the With atom, then the RestartValue compound. A node with
        /// neither value checked against a pattern that specifies neither succeeds trivially.
        /// </summary>
        public class SqlAlterSequenceGeneratorRestartOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.OptionMatcher WithPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher RestartValuePropMatcher;
            public SqlAlterSequenceGeneratorRestartOptionMatcher(Zenletia.Common.Tools.Matching.OptionMatcher WithPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RestartValuePropMatcher)
            : base()
            {
                this.WithPropMatcher = WithPropMatcher;
                this.RestartValuePropMatcher = RestartValuePropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                var tmpB26 = new Zenletia.Common.Tools.Matching.MatchResult(true) as Zenletia.Common.Tools.Matching.IMatchResult;
                Zenletia.Common.Tools.Matching.IMatchResult tmpB27 = null;
                Zenletia.Common.Tools.Matching.IMatchResult tmpB28 = null;
                if (compound is SqlAlterSequenceGeneratorRestartOption)
                {
                    SqlAlterSequenceGeneratorRestartOption val = (SqlAlterSequenceGeneratorRestartOption)compound;
                    // Example: if the node has With but the pattern left it unspecified, the
                    // result is Fail, which is returned at once, and RestartValue is never looked
                    // at.
                    if (val.With.HasValue && WithPropMatcher.Specified)
                        tmpB28 = WithPropMatcher.Matcher.MatchAtom(val.With.Value);
                    else if (!val.With.HasValue && !WithPropMatcher.Specified)
                        tmpB28 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        tmpB28 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!tmpB28.Success)
                        return tmpB28;
                    else
                        tmpB26 = tmpB26.Combine(tmpB28);
                    // The same scratch variable is reused for RestartValue, which goes through
                    // MatchCompound because it is a compound rather than an atom.
                    if (val.RestartValue.HasValue && RestartValuePropMatcher.Specified)
                        tmpB28 = RestartValuePropMatcher.Matcher.MatchCompound(val.RestartValue.Value);
                    else if (!val.RestartValue.HasValue && !RestartValuePropMatcher.Specified)
                        tmpB28 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        tmpB28 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!tmpB28.Success)
                        return tmpB28;
                    else
                        tmpB26 = tmpB26.Combine(tmpB28);
                    return tmpB26;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var tmpB29 = currBs;
                if (compound is SqlAlterSequenceGeneratorRestartOption)
                {
                    SqlAlterSequenceGeneratorRestartOption val = (SqlAlterSequenceGeneratorRestartOption)compound;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> tmpB30;
                    // A With presence mismatch ends the enumeration before any result. A double
                    // absence passes the incoming result through as a one-element sequence.
                    if (val.With.HasValue && WithPropMatcher.Specified)
                        tmpB30 = WithPropMatcher.Matcher.MultiMatchAtom(val.With.Value, tmpB29, ctxt);
                    else if (!val.With.HasValue && !WithPropMatcher.Specified)
                        tmpB30 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(tmpB29);
                    else
                        yield break;
                    foreach (var tmpB31 in tmpB30)
                    {
                        tmpB29 = tmpB31;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> tmpB32;
                        // The RestartValue presence rule is checked again for each With result. A
                        // mismatch gives the same outcome every time, so break leaves on the first
                        // pass without yielding anything.
                        if (val.RestartValue.HasValue && RestartValuePropMatcher.Specified)
                            tmpB32 = RestartValuePropMatcher.Matcher.MultiMatchCompound(val.RestartValue.Value, tmpB29, ctxt);
                        else if (!val.RestartValue.HasValue && !RestartValuePropMatcher.Specified)
                            tmpB32 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(tmpB29);
                        else
                            break;
                        // Each RestartValue result, continued from the current With branch, is a
                        // complete match and is yielded.
                        foreach (var tmpB33 in tmpB32)
                        {
                            tmpB29 = tmpB33;
                            yield return tmpB29;
                        }
                    }
                }
                yield break;
            }
            /// <summary>
            /// Writes "(SqlAlterSequenceGeneratorRestartOption _: ((@`_.With`
            /// :W)&amp;(@`_.RestartValue` :R)))". Both clauses are always written, whether or not
            /// the options are specified.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAlterSequenceGeneratorRestartOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.With` :");
                WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RestartValue` :");
                RestartValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SqlArgument through an optional Colon atom followed by a required Expr
        /// compound.
        /// </summary>
        public class SqlArgumentMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.OptionMatcher ColonPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher;
            public SqlArgumentMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ColonPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
            : base()
            {
                this.ColonPropMatcher = ColonPropMatcher;
                this.ExprPropMatcher = ExprPropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                var tmpB34 = new Zenletia.Common.Tools.Matching.MatchResult(true) as Zenletia.Common.Tools.Matching.IMatchResult;
                Zenletia.Common.Tools.Matching.IMatchResult tmpB35 = null;
                Zenletia.Common.Tools.Matching.IMatchResult tmpB36 = null;
                if (compound is SqlArgument)
                {
                    SqlArgument val = (SqlArgument)compound;
                    // Colon follows the four-way presence rule. A node with a colon matches only a
                    // pattern whose option is specified and whose atom matcher accepts that colon
                    // value.
                    if (val.Colon.HasValue && ColonPropMatcher.Specified)
                        tmpB36 = ColonPropMatcher.Matcher.MatchAtom(val.Colon.Value);
                    else if (!val.Colon.HasValue && !ColonPropMatcher.Specified)
                        tmpB36 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        tmpB36 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!tmpB36.Success)
                        return tmpB36;
                    else
                        tmpB34 = tmpB34.Combine(tmpB36);
                    // Expr is reached only after Colon passed or was absent on both sides. Its
                    // result decides the rest of the match.
                    tmpB35 = ExprPropMatcher.MatchCompound(val.Expr);
                    if (!tmpB35.Success)
                        return tmpB35;
                    else
                        tmpB34 = tmpB34.Combine(tmpB35);
                    return tmpB34;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var tmpB37 = currBs;
                if (compound is SqlArgument)
                {
                    SqlArgument val = (SqlArgument)compound;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> tmpB38;
                    // A Colon mismatch ends the enumeration immediately. A double absence passes
                    // currBs through unchanged as a single branch.
                    if (val.Colon.HasValue && ColonPropMatcher.Specified)
                        tmpB38 = ColonPropMatcher.Matcher.MultiMatchAtom(val.Colon.Value, tmpB37, ctxt);
                    else if (!val.Colon.HasValue && !ColonPropMatcher.Specified)
                        tmpB38 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(tmpB37);
                    else
                        yield break;
                    foreach (var tmpB39 in tmpB38)
                    {
                        tmpB37 = tmpB39;
                        // Expr is matched from the running result of each Colon branch, and each
                        // result is yielded as a full match of the argument.
                        foreach (var tmpB40 in ExprPropMatcher.MultiMatchCompound(val.Expr, tmpB37, ctxt))
                        {
                            tmpB37 = tmpB40;
                            yield return tmpB37;
                        }
                    }
                }
                yield break;
            }
            /// <summary>
            /// Writes "(SqlArgument _: ((@`_.Colon` :C)&amp;(@`_.Expr` :E)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlArgument _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Colon` :");
                ColonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SqlArgumentList by handing its Arguments collection to a sequence matcher
        /// typed on SqlArgumentBase. The sequence matcher, not this class, decides how the elements
        /// line up.
        /// </summary>
        public class SqlArgumentListMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.ISeqMatcher<SqlArgumentBase> ArgumentsPropMatcher;
            public SqlArgumentListMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SqlArgumentBase> ArgumentsPropMatcher)
            : base()
            {
                this.ArgumentsPropMatcher = ArgumentsPropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                var tmpB41 = new Zenletia.Common.Tools.Matching.MatchResult(true) as Zenletia.Common.Tools.Matching.IMatchResult;
                Zenletia.Common.Tools.Matching.IMatchResult tmpB42 = null;
                if (compound is SqlArgumentList)
                {
                    SqlArgumentList val = (SqlArgumentList)compound;
                    // Starts the sequence match at index 0, the first argument. Whether every
                    // element must be consumed is left to the sequence matcher.
                    tmpB42 = ArgumentsPropMatcher.Match(0, val.Arguments);
                    if (!tmpB42.Success)
                        return tmpB42;
                    else
                        tmpB41 = tmpB41.Combine(tmpB42);
                    return tmpB41;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var tmpB43 = currBs;
                if (compound is SqlArgumentList)
                {
                    SqlArgumentList val = (SqlArgumentList)compound;
                    // Multi-matching also starts at index 0 and continues from currBs. Every
                    // sequence alignment the sequence matcher reports becomes one yielded result.
                    foreach (var tmpB44 in ArgumentsPropMatcher.MultiMatch(0, val.Arguments, tmpB43, ctxt))
                    {
                        tmpB43 = tmpB44;
                        yield return tmpB43;
                    }
                }
                yield break;
            }
            /// <summary>
            /// Writes "(SqlArgumentList _: ((@`_.Arguments` :S)))", where S is the sequence
            /// matcher's own pattern text.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlArgumentList _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Arguments` :");
                ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SqlArrayAccess through two required compounds, Expr then DimsExpr, in that
        /// order.
        /// </summary>
        public class SqlArrayAccessMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher DimsExprPropMatcher;
            public SqlArrayAccessMatcher(Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher, Zenletia.Common.Tools.Matching.IMatcher DimsExprPropMatcher)
            : base()
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.DimsExprPropMatcher = DimsExprPropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                var tmpB45 = new Zenletia.Common.Tools.Matching.MatchResult(true) as Zenletia.Common.Tools.Matching.IMatchResult;
                Zenletia.Common.Tools.Matching.IMatchResult tmpB46 = null;
                if (compound is SqlArrayAccess)
                {
                    SqlArrayAccess val = (SqlArrayAccess)compound;
                    // Expr is checked first. A failure returns its own result before DimsExpr is
                    // evaluated.
                    tmpB46 = ExprPropMatcher.MatchCompound(val.Expr);
                    if (!tmpB46.Success)
                        return tmpB46;
                    else
                        tmpB45 = tmpB45.Combine(tmpB46);
                    // DimsExpr is matched only after Expr succeeded. Its result is combined into
                    // the same accumulator, giving the Expr-then-DimsExpr order.
                    tmpB46 = DimsExprPropMatcher.MatchCompound(val.DimsExpr);
                    if (!tmpB46.Success)
                        return tmpB46;
                    else
                        tmpB45 = tmpB45.Combine(tmpB46);
                    return tmpB45;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var tmpB47 = currBs;
                if (compound is SqlArrayAccess)
                {
                    SqlArrayAccess val = (SqlArrayAccess)compound;
                    // Each Expr result becomes the starting state for matching DimsExpr, so
                    // bindings made for Expr reach DimsExpr.
                    foreach (var tmpB48 in ExprPropMatcher.MultiMatchCompound(val.Expr, tmpB47, ctxt))
                    {
                        tmpB47 = tmpB48;
                        // Yields one result per DimsExpr match under each Expr branch. For
                        // example, 1 Expr result with 2 DimsExpr results yields 2 matches.
                        foreach (var tmpB49 in DimsExprPropMatcher.MultiMatchCompound(val.DimsExpr, tmpB47, ctxt))
                        {
                            tmpB47 = tmpB49;
                            yield return tmpB47;
                        }
                    }
                }
                yield break;
            }
            /// <summary>
            /// Writes "(SqlArrayAccess _: ((@`_.Expr` :X)&amp;(@`_.DimsExpr` :D)))", joining the
            /// two required property clauses with an ampersand.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlArrayAccess _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DimsExpr` :");
                DimsExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
