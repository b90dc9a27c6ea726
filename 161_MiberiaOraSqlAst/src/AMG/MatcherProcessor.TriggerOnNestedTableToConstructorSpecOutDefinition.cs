/*
 * Matches syntax-tree nodes for trigger edition clauses, nested-table and pluggable-database
 * trigger targets, trigger ordering clauses, constructor specifications and constructor
 * out-definitions against patterns built from per-property child matchers. Each matcher tests the
 * node's runtime type and then checks the node's properties in a fixed order, handing each
 * property to the child matcher it received at construction. Match returns one combined result and
 * stops at the first property that fails. MultiMatchCompound lazily enumerates every way the
 * properties can match, passing the bindings from each property into the next through nested
 * loops. Optional properties go through an OptionMatcher and succeed only when the node value and
 * the pattern agree on presence, while GenerateMatchinePattern writes the same pattern as text.
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class OraTriggerEditionClauseMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Yields one result for each way the ForwardReverse value can match, each result
            /// extending currBs. A compound of any other runtime type, null included, yields
            /// nothing, so the caller sees an empty sequence rather than a failure object.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // Local copy of the incoming bindings. The foreach below evaluates its source
                // once, so reassigning this variable inside the loop does not change what the
                // child enumeration started from.
                global::Zenletia.Common.Tools.Matching.IMatchResult currBs1 = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraTriggerEditionClause q)
                {
                    // ForwardReverse is matched as an atom rather than a compound, and each result
                    // the child produces is passed on unchanged.
                    foreach (var match1 in ForwardReversePropMatcher.MultiMatchAtom(q.ForwardReverse, currBs1, ctxt))
                    {
                        currBs1 = match1;
                        // Because this method is an iterator, nothing runs until the caller
                        // enumerates. If the caller stops early, the child matcher's enumeration
                        // stops as well.
                        yield return currBs1;
                    }
                }
            }
            /// <summary>
            /// Writes the pattern as text: the type name bound to _, then a parenthesised group of
            /// property clauses, here a single ForwardReverse clause whose right side the child
            /// matcher writes. If the child writes X, the output is (OraTriggerEditionClause _:
            /// ((@`_.ForwardReverse` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraTriggerEditionClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ForwardReverse` :");
                ForwardReversePropMatcher.GenerateMatchinePattern(builder);
                // Three closers balance the clause, the property group and the outer group opened
                // above. If a clause is added, the opening and closing counts must stay equal.
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }


        /// <summary>
        /// Matches a nested-table trigger target by its NestedTableClause and TableOrViewName
        /// children. Both are matched as compounds with no presence check.
        /// </summary>
        public class OraTriggerOnNestedTableMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// The child matchers are set once in the constructor and shared by Match,
            /// MultiMatchCompound and GenerateMatchinePattern.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher NestedTableClausePropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher TableOrViewNamePropMatcher;
            /// <summary>
            /// Takes the child matchers in the same order in which the properties are matched and
            /// written.
            /// </summary>
            public OraTriggerOnNestedTableMatcher(
                        global::Zenletia.Common.Tools.Matching.IMatcher NestedTableClausePropMatcher,
                        global::Zenletia.Common.Tools.Matching.IMatcher TableOrViewNamePropMatcher)
            {
                this.NestedTableClausePropMatcher = NestedTableClausePropMatcher;
                this.TableOrViewNamePropMatcher = TableOrViewNamePropMatcher;
            }
            /// <summary>
            /// Returns a single result. NestedTableClause is checked first and TableOrViewName
            /// second. If the first check fails, that failure is returned at once and the second
            /// matcher is never called. On success, both results are folded into a starting success
            /// through Combine.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                if (compound is global::Miberia.Ora.Sql.Ast.OraTriggerOnNestedTable q)
                {
                    var result = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    var matchRes = NestedTableClausePropMatcher.MatchCompound(q.NestedTableClause);
                    if (!matchRes.Success)
                    {
                        // The child's own failure object is returned, not MatchResult.Fail, so
                        // whatever that failure carries reaches the caller.
                        return matchRes;
                    }
                    // The value Combine returns is kept, so the accumulated result is always
                    // Combine's output rather than the original object.
                    result = result.Combine(matchRes);
                    matchRes = TableOrViewNamePropMatcher.MatchCompound(q.TableOrViewName);
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    return result;
                }
                // Any other runtime type fails, and so does null, because a type pattern never
                // matches null.
                return global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            /// <summary>
            /// Enumerates every pairing of NestedTableClause and TableOrViewName matches. For each
            /// binding set from the first child, the second child starts from that set, and each of
            /// its results is yielded. If the first child yields 2 results and the second yields 3
            /// for each, 6 results come out. If either child yields none, nothing comes out.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var match = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraTriggerOnNestedTable q)
                {
                    foreach (var match1 in NestedTableClausePropMatcher.MultiMatchCompound(q.NestedTableClause, match, ctxt))
                    {
                        match = match1;
                        // At this point match holds match1, so the second property sees the
                        // bindings made by the first. On the next outer pass, match is overwritten
                        // with the next match1 before this call, so bindings from one branch do
                        // not carry into another.
                        foreach (var match2 in TableOrViewNamePropMatcher.MultiMatchCompound(q.TableOrViewName, match, ctxt))
                        {
                            match = match2;
                            yield return match;
                        }
                    }
                }
            }
            /// <summary>
            /// If the children write A and B, the output is (OraTriggerOnNestedTable _:
            /// ((@`_.NestedTableClause` :A)&amp;(@`_.TableOrViewName` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraTriggerOnNestedTable _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NestedTableClause` :");
                NestedTableClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The ampersand joins property clauses, and the clauses are written in the same
                // order in which the properties are matched.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableOrViewName` :");
                TableOrViewNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }


        /// <summary>
        /// Matches a pluggable-database trigger target on its one optional Pluggable property.
        /// </summary>
        public class OraTriggerOnPluggableDatabaseMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// An OptionMatcher. Specified says whether the pattern expects a value, and Matcher is
            /// the inner matcher, which is consulted only when a value is both expected and
            /// present.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.OptionMatcher PluggablePropMatcher;
            public OraTriggerOnPluggableDatabaseMatcher(
                        global::Zenletia.Common.Tools.Matching.OptionMatcher PluggablePropMatcher)
            {
                this.PluggablePropMatcher = PluggablePropMatcher;
            }
            /// <summary>
            /// Returns a single result for the Pluggable property, or Fail for any other node type.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                if (compound is global::Miberia.Ora.Sql.Ast.OraTriggerOnPluggableDatabase q)
                {
                    var result = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    // There are four cases. If the value is present and the pattern is specified,
                    // the inner atom matcher decides. If the value is absent and the pattern is
                    // unspecified, the result is a plain success. In the two mixed cases, the
                    // result is Fail. So a pattern that leaves Pluggable out matches only nodes
                    // that also leave it out.
                    var matchRes = ((q.Pluggable.HasValue && PluggablePropMatcher.Specified)) ? PluggablePropMatcher.Matcher.MatchAtom(q.Pluggable.Value) : ((!q.Pluggable.HasValue && !PluggablePropMatcher.Specified)) ? new global::Zenletia.Common.Tools.Matching.MatchResult(true) : global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    return result;
                }
                return global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            /// <summary>
            /// Lazy form of Match. It yields every result the Pluggable check allows, starting from
            /// currBs.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var match = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraTriggerOnPluggableDatabase q)
                {
                    // Applies the same four cases as Match, in sequence form: the inner matcher's
                    // results, a one-element sequence holding the unchanged bindings, or an empty
                    // sequence, in which case the loop below yields nothing.
                    var opt1 = ((q.Pluggable.HasValue && PluggablePropMatcher.Specified)) ? PluggablePropMatcher.Matcher.MultiMatchAtom(q.Pluggable.Value, match, ctxt) : ((!q.Pluggable.HasValue && !PluggablePropMatcher.Specified)) ? global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(match) : global::System.Linq.Enumerable.Empty<global::Zenletia.Common.Tools.Matching.MatchResult>();
                    foreach (var match1 in opt1)
                    {
                        match = match1;
                        yield return match;
                    }
                }
            }
            /// <summary>
            /// The OptionMatcher itself, not its inner Matcher, writes the right side of the
            /// Pluggable clause.
            /// </summary>
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraTriggerOnPluggableDatabase _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Pluggable` :");
                this.PluggablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }


        /// <summary>
        /// Matches a trigger ordering clause by its FollowsPrecedes atom and its TriggerNameList
        /// compound, in that order.
        /// </summary>
        public class OraTriggerOrderingClauseMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher FollowsPrecedesPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher TriggerNameListPropMatcher;
            /// <summary>
            /// Parameter order follows the matching order: FollowsPrecedes, then TriggerNameList.
            /// </summary>
            public OraTriggerOrderingClauseMatcher(
                        global::Zenletia.Common.Tools.Matching.IMatcher FollowsPrecedesPropMatcher,
                        global::Zenletia.Common.Tools.Matching.IMatcher TriggerNameListPropMatcher)
            {
                this.FollowsPrecedesPropMatcher = FollowsPrecedesPropMatcher;
                this.TriggerNameListPropMatcher = TriggerNameListPropMatcher;
            }
            /// <summary>
            /// Returns a combined success only when both properties match. If FollowsPrecedes
            /// fails, TriggerNameListPropMatcher is never called.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                if (compound is global::Miberia.Ora.Sql.Ast.OraTriggerOrderingClause q)
                {
                    var result = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    // FollowsPrecedes goes through MatchAtom, while TriggerNameList below goes
                    // through MatchCompound, matching how each property is used on the node.
                    var matchRes = FollowsPrecedesPropMatcher.MatchAtom(q.FollowsPrecedes);
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    matchRes = TriggerNameListPropMatcher.MatchCompound(q.TriggerNameList);
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    return result;
                }
                return global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            /// <summary>
            /// Enumerates every pairing of FollowsPrecedes and TriggerNameList matches. Each
            /// trigger-name-list enumeration starts from the bindings of one FollowsPrecedes
            /// result.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var match = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraTriggerOrderingClause q)
                {
                    foreach (var match1 in FollowsPrecedesPropMatcher.MultiMatchAtom(q.FollowsPrecedes, match, ctxt))
                    {
                        match = match1;
                        // The second child starts from match1's bindings. An empty sequence here
                        // drops only this branch, and the outer loop moves on to its next
                        // FollowsPrecedes result.
                        foreach (var match2 in TriggerNameListPropMatcher.MultiMatchCompound(q.TriggerNameList, match, ctxt))
                        {
                            match = match2;
                            yield return match;
                        }
                    }
                }
            }
            /// <summary>
            /// If the children write F and T, the output is (OraTriggerOrderingClause _:
            /// ((@`_.FollowsPrecedes` :F)&amp;(@`_.TriggerNameList` :T))).
            /// </summary>
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraTriggerOrderingClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FollowsPrecedes` :");
                FollowsPrecedesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TriggerNameList` :");
                TriggerNameListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }


        /// <summary>
        /// Matches a constructor specification over six properties. DataType is required, and
        /// Final, Instantiable, OutDefinition, IsAs and Body are optional.
        /// </summary>
        public class OraConstructorSpecMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Five of the six child matchers are OptionMatchers, for properties whose presence
            /// must agree with the pattern. DataTypePropMatcher is a plain matcher, so DataType is
            /// matched without a presence check.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.OptionMatcher FinalPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher InstantiablePropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher OutDefinitionPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher IsAsPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher BodyPropMatcher;
            /// <summary>
            /// Parameter order matches the order in which properties are checked: Final,
            /// Instantiable, DataType, OutDefinition, IsAs, Body.
            /// </summary>
            public OraConstructorSpecMatcher(
                        global::Zenletia.Common.Tools.Matching.OptionMatcher FinalPropMatcher,
                        global::Zenletia.Common.Tools.Matching.OptionMatcher InstantiablePropMatcher,
                        global::Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher,
                        global::Zenletia.Common.Tools.Matching.OptionMatcher OutDefinitionPropMatcher,
                        global::Zenletia.Common.Tools.Matching.OptionMatcher IsAsPropMatcher,
                        global::Zenletia.Common.Tools.Matching.OptionMatcher BodyPropMatcher)
            {
                this.FinalPropMatcher = FinalPropMatcher;
                this.InstantiablePropMatcher = InstantiablePropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.OutDefinitionPropMatcher = OutDefinitionPropMatcher;
                this.IsAsPropMatcher = IsAsPropMatcher;
                this.BodyPropMatcher = BodyPropMatcher;
            }
            /// <summary>
            /// Checks Final, Instantiable, DataType, OutDefinition, IsAs and Body in that order,
            /// combining each success into result. The first failing property's result is returned,
            /// and no later matcher is called.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                if (compound is global::Miberia.Ora.Sql.Ast.OraConstructorSpec q)
                {
                    var result = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    // For Final, Instantiable and IsAs, the inner matcher uses MatchAtom.
                    // OutDefinition and Body are compound values, so they use MatchCompound.
                    var matchRes = ((q.Final.HasValue && FinalPropMatcher.Specified)) ? FinalPropMatcher.Matcher.MatchAtom(q.Final.Value) : ((!q.Final.HasValue && !FinalPropMatcher.Specified)) ? new global::Zenletia.Common.Tools.Matching.MatchResult(true) : global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    matchRes = ((q.Instantiable.HasValue && InstantiablePropMatcher.Specified)) ? InstantiablePropMatcher.Matcher.MatchAtom(q.Instantiable.Value) : ((!q.Instantiable.HasValue && !InstantiablePropMatcher.Specified)) ? new global::Zenletia.Common.Tools.Matching.MatchResult(true) : global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    // DataType has no presence check and always goes to its matcher.
                    matchRes = DataTypePropMatcher.MatchCompound(q.DataType);
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    matchRes = ((q.OutDefinition.HasValue && OutDefinitionPropMatcher.Specified)) ? OutDefinitionPropMatcher.Matcher.MatchCompound(q.OutDefinition.Value) : ((!q.OutDefinition.HasValue && !OutDefinitionPropMatcher.Specified)) ? new global::Zenletia.Common.Tools.Matching.MatchResult(true) : global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    matchRes = ((q.IsAs.HasValue && IsAsPropMatcher.Specified)) ? IsAsPropMatcher.Matcher.MatchAtom(q.IsAs.Value) : ((!q.IsAs.HasValue && !IsAsPropMatcher.Specified)) ? new global::Zenletia.Common.Tools.Matching.MatchResult(true) : global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    // For example, take a node with Final and Body set but no Instantiable,
                    // OutDefinition or IsAs. It matches only a pattern that specifies Final and
                    // Body and leaves the other three unspecified, and only if the Final, DataType
                    // and Body sub-matchers all succeed.
                    matchRes = ((q.Body.HasValue && BodyPropMatcher.Specified)) ? BodyPropMatcher.Matcher.MatchCompound(q.Body.Value) : ((!q.Body.HasValue && !BodyPropMatcher.Specified)) ? new global::Zenletia.Common.Tools.Matching.MatchResult(true) : global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    return result;
                }
                return global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            /// <summary>
            /// Lazy counterpart of Match, built as six nested loops in the same property order.
            /// Each loop starts from the bindings produced by the loops around it.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var match = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraConstructorSpec q)
                {
                    // opt1 is built once per call. Each later optN is rebuilt inside its enclosing
                    // loop from the current match, so every level starts from the bindings of the
                    // levels above.
                    var opt1 = ((q.Final.HasValue && FinalPropMatcher.Specified)) ? FinalPropMatcher.Matcher.MultiMatchAtom(q.Final.Value, match, ctxt) : ((!q.Final.HasValue && !FinalPropMatcher.Specified)) ? global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(match) : global::System.Linq.Enumerable.Empty<global::Zenletia.Common.Tools.Matching.MatchResult>();
                    foreach (var match1 in opt1)
                    {
                        match = match1;
                        var opt2 = ((q.Instantiable.HasValue && InstantiablePropMatcher.Specified)) ? InstantiablePropMatcher.Matcher.MultiMatchAtom(q.Instantiable.Value, match, ctxt) : ((!q.Instantiable.HasValue && !InstantiablePropMatcher.Specified)) ? global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(match) : global::System.Linq.Enumerable.Empty<global::Zenletia.Common.Tools.Matching.MatchResult>();
                        foreach (var match2 in opt2)
                        {
                            match = match2;
                            // DataType is required here as well, so it goes straight to
                            // MultiMatchCompound with no presence check.
                            foreach (var match3 in DataTypePropMatcher.MultiMatchCompound(q.DataType, match, ctxt))
                            {
                                match = match3;
                                var opt3 = ((q.OutDefinition.HasValue && OutDefinitionPropMatcher.Specified)) ? OutDefinitionPropMatcher.Matcher.MultiMatchCompound(q.OutDefinition.Value, match, ctxt) : ((!q.OutDefinition.HasValue && !OutDefinitionPropMatcher.Specified)) ? global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(match) : global::System.Linq.Enumerable.Empty<global::Zenletia.Common.Tools.Matching.MatchResult>();
                                foreach (var match4 in opt3)
                                {
                                    match = match4;
                                    var opt4 = ((q.IsAs.HasValue && IsAsPropMatcher.Specified)) ? IsAsPropMatcher.Matcher.MultiMatchAtom(q.IsAs.Value, match, ctxt) : ((!q.IsAs.HasValue && !IsAsPropMatcher.Specified)) ? global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(match) : global::System.Linq.Enumerable.Empty<global::Zenletia.Common.Tools.Matching.MatchResult>();
                                    foreach (var match5 in opt4)
                                    {
                                        match = match5;
                                        // If a presence mismatch at any level gives an empty
                                        // sequence, that branch yields nothing, but the enclosing
                                        // loops go on to their next candidates.
                                        var opt5 = ((q.Body.HasValue && BodyPropMatcher.Specified)) ? BodyPropMatcher.Matcher.MultiMatchCompound(q.Body.Value, match, ctxt) : ((!q.Body.HasValue && !BodyPropMatcher.Specified)) ? global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(match) : global::System.Linq.Enumerable.Empty<global::Zenletia.Common.Tools.Matching.MatchResult>();
                                        foreach (var match6 in opt5)
                                        {
                                            match = match6;
                                            // Each yielded result carries the bindings of all six
                                            // levels. On each path, the number of results is the
                                            // product of the counts at each level. For example, 2
                                            // Final results and 1 result at every other level give
                                            // 2 results.
                                            yield return match;
                                        }

                                    }

                                }

                            }

                        }

                    }

                }

            }
            /// <summary>
            /// Writes six clauses joined by ampersands, in matching order. Optional properties are
            /// rendered by their OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                // If the children write a through f, the output is (OraConstructorSpec _:
                // ((@`_.Final` :a)&(@`_.Instantiable` :b)&(@`_.DataType` :c)&(@`_.OutDefinition`
                // :d)&(@`_.IsAs` :e)&(@`_.Body` :f))).
                builder.Append("(");
                builder.Append("OraConstructorSpec _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Final` :");
                this.FinalPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Instantiable` :");
                this.InstantiablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OutDefinition` :");
                this.OutDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IsAs` :");
                this.IsAsPropMatcher.GenerateMatchinePattern(builder);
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


        public partial class OraConstructorSpecOutDefinitionMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Self, In, Out, DataType and Comma are optional properties, each behind an
            /// OptionMatcher. ParameterList uses a plain matcher and is required.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.OptionMatcher SelfPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher InPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher OutPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher ParameterListPropMatcher;
            /// <summary>
            /// Parameter order matches the checking order, with ParameterList last.
            /// </summary>
            public OraConstructorSpecOutDefinitionMatcher(
                        global::Zenletia.Common.Tools.Matching.OptionMatcher SelfPropMatcher,
                        global::Zenletia.Common.Tools.Matching.OptionMatcher InPropMatcher,
                        global::Zenletia.Common.Tools.Matching.OptionMatcher OutPropMatcher,
                        global::Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher,
                        global::Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher,
                        global::Zenletia.Common.Tools.Matching.IMatcher ParameterListPropMatcher)
            {
                this.SelfPropMatcher = SelfPropMatcher;
                this.InPropMatcher = InPropMatcher;
                this.OutPropMatcher = OutPropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
                this.ParameterListPropMatcher = ParameterListPropMatcher;
            }
            /// <summary>
            /// Checks Self, In, Out, DataType, Comma and ParameterList in that order. It stops at
            /// the first failing property and returns that property's result.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                if (compound is global::Miberia.Ora.Sql.Ast.OraConstructorSpecOutDefinition q)
                {
                    var result = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Self, In, Out and Comma are matched as atoms, while DataType below is
                    // matched as a compound.
                    var matchRes = ((q.Self.HasValue && SelfPropMatcher.Specified)) ? SelfPropMatcher.Matcher.MatchAtom(q.Self.Value) : ((!q.Self.HasValue && !SelfPropMatcher.Specified)) ? new global::Zenletia.Common.Tools.Matching.MatchResult(true) : global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    matchRes = ((q.In.HasValue && InPropMatcher.Specified)) ? InPropMatcher.Matcher.MatchAtom(q.In.Value) : ((!q.In.HasValue && !InPropMatcher.Specified)) ? new global::Zenletia.Common.Tools.Matching.MatchResult(true) : global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    matchRes = ((q.Out.HasValue && OutPropMatcher.Specified)) ? OutPropMatcher.Matcher.MatchAtom(q.Out.Value) : ((!q.Out.HasValue && !OutPropMatcher.Specified)) ? new global::Zenletia.Common.Tools.Matching.MatchResult(true) : global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    // Here DataType is optional and guarded by a presence check, unlike in
                    // OraConstructorSpecMatcher, where it is required.
                    matchRes = ((q.DataType.HasValue && DataTypePropMatcher.Specified)) ? DataTypePropMatcher.Matcher.MatchCompound(q.DataType.Value) : ((!q.DataType.HasValue && !DataTypePropMatcher.Specified)) ? new global::Zenletia.Common.Tools.Matching.MatchResult(true) : global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    matchRes = ((q.Comma.HasValue && CommaPropMatcher.Specified)) ? CommaPropMatcher.Matcher.MatchAtom(q.Comma.Value) : ((!q.Comma.HasValue && !CommaPropMatcher.Specified)) ? new global::Zenletia.Common.Tools.Matching.MatchResult(true) : global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    // ParameterList is checked last and without a presence check. It is reached
                    // only when all five optional properties have matched.
                    matchRes = ParameterListPropMatcher.MatchCompound(q.ParameterList);
                    if (!matchRes.Success)
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    return result;
                }
                // Any other runtime type, and null, fails.
                return global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
        }
    }

}
