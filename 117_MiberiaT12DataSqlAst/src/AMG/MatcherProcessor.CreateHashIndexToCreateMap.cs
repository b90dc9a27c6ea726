/*
 * Tests whether a parsed node has a given type and whether each of its properties satisfies a
 * supplied sub-matcher. It covers hash index, index, join index, macro and macro-start nodes, and
 * declares the property matchers of a map node. Each matcher gives three views of one pattern.
 * Match returns a single pass or fail result. MultiMatchCompound lazily enumerates every binding
 * state the sub-matchers can produce, passing the state through the properties in a fixed order.
 * GenerateMatchinePattern writes the pattern as text. Optional properties pair a value that may be
 * absent with an OptionMatcher, and pass only when both are present or both are absent.
 */
namespace Miberia.T12Data.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;
    using System.Collections.Generic;
    
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
    
        public partial class TdCreateHashIndexMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks the six properties in a fixed order and stops at the first one that fails. It
            /// returns that sub-result as it is, not a generic Fail, so later matchers are never
            /// called. Each success is folded into the running result with Combine, and the
            /// combined result is returned only after Ordering passes too.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdCreateHashIndex t)
                {
                    // Starts as a plain success, so a node whose sub-matchers all succeed returns
                    // this value combined with every sub-result in property order.
                    var matchResult = new MatchResult(true);
                    var result = HashIndexNamePropMatcher.MatchCompound(t.HashIndexName);
                    if (!result.Success)
                        return result;
                    matchResult = matchResult.Combine(result);
                    // Presence rule for an optional property. If the node has a value and the
                    // matcher is specified, the inner Matcher decides. If both are absent, the
                    // property passes without calling any matcher. A value with an unspecified
                    // matcher, or a specified matcher with no value, fails. Example:
                    // HashIndexOptions absent and the matcher specified goes to the else branch,
                    // so Match returns Fail before IndexColumns is looked at.
                    if (t.HashIndexOptions.HasValue && HashIndexOptionsPropMatcher.Specified)
                        result = HashIndexOptionsPropMatcher.Matcher.MatchCompound(t.HashIndexOptions.Value);
                    else if (!t.HashIndexOptions.HasValue && !HashIndexOptionsPropMatcher.Specified)
                        result = new MatchResult(true);
                    else
                        result = MatchResult.Fail;
                    if (!result.Success)
                        return result;
                    matchResult = matchResult.Combine(result);
                    result = IndexColumnsPropMatcher.MatchCompound(t.IndexColumns);
                    if (!result.Success)
                        return result;
                    matchResult = matchResult.Combine(result);
                    result = TableNamePropMatcher.MatchCompound(t.TableName);
                    if (!result.Success)
                        return result;
                    matchResult = matchResult.Combine(result);
                    // Same presence rule as HashIndexOptions, applied to ByColumns.
                    if (t.ByColumns.HasValue && ByColumnsPropMatcher.Specified)
                        result = ByColumnsPropMatcher.Matcher.MatchCompound(t.ByColumns.Value);
                    else if (!t.ByColumns.HasValue && !ByColumnsPropMatcher.Specified)
                        result = new MatchResult(true);
                    else
                        result = MatchResult.Fail;
                    if (!result.Success)
                        return result;
                    matchResult = matchResult.Combine(result);
                    // Same presence rule again, for Ordering, the last property checked.
                    if (t.Ordering.HasValue && OrderingPropMatcher.Specified)
                        result = OrderingPropMatcher.Matcher.MatchCompound(t.Ordering.Value);
                    else if (!t.Ordering.HasValue && !OrderingPropMatcher.Specified)
                        result = new MatchResult(true);
                    else
                        result = MatchResult.Fail;
                    if (!result.Success)
                        return result;
                    matchResult = matchResult.Combine(result);
                    return matchResult;
                }
                // Any other node type fails, and so does null, because the type pattern never
                // matches null.
                return MatchResult.Fail;
            }

            /// <summary>
            /// Enumerates every binding state under which all six properties match. Each nested
            /// loop passes the state from the previous property's matcher into the next one, so a
            /// state yielded at the bottom has passed every property in order. Results multiply. If
            /// HashIndexName yields two states and each later matcher yields one, two states come
            /// out, one per branch. A node of another type yields an empty sequence rather than
            /// Fail, and nothing runs until the caller enumerates.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Holds the running state. Each level overwrites it with its own loop item before
                // calling the next matcher, so every call receives the state of the enclosing
                // loop's current item.
                var returnBs = currBs;
                if (compound is TdCreateHashIndex t)
                {
                    foreach (var res1 in HashIndexNamePropMatcher.MultiMatchCompound(t.HashIndexName, returnBs, ctxt))
                    {
                        returnBs = res1;
                        IEnumerable<IMatchResult> iRes2;
                        // On a presence mismatch, break leaves the HashIndexName loop, and since
                        // nothing follows that loop the sequence ends. The test depends only on
                        // the node and the matcher, so this happens on the first pass, before
                        // anything is yielded.
                        if (t.HashIndexOptions.HasValue && HashIndexOptionsPropMatcher.Specified)
                            iRes2 = HashIndexOptionsPropMatcher.Matcher.MultiMatchCompound(t.HashIndexOptions.Value, returnBs, ctxt);
                        else if (!t.HashIndexOptions.HasValue && !HashIndexOptionsPropMatcher.Specified)
                            iRes2 = MatchResult.SingleElementSequence(returnBs);
                        else
                            break;
                        foreach (var res2 in iRes2)
                        {
                            returnBs = res2;
                            foreach (var res3 in IndexColumnsPropMatcher.MultiMatchCompound(t.IndexColumns, returnBs, ctxt))
                            {
                                returnBs = res3;
                                foreach (var res4 in TableNamePropMatcher.MultiMatchCompound(t.TableName, returnBs, ctxt))
                                {
                                    returnBs = res4;
                                    System.Collections.Generic.IEnumerable<IMatchResult> iRes5;
                                    // yield break ends the whole enumeration, not just this level.
                                    // As the condition does not depend on earlier states, it fires
                                    // on the first arrival here, before any result is produced.
                                    if (t.ByColumns.HasValue && ByColumnsPropMatcher.Specified)
                                        iRes5 = ByColumnsPropMatcher.Matcher.MultiMatchCompound(t.ByColumns.Value, returnBs, ctxt);
                                    else if (!t.ByColumns.HasValue && !ByColumnsPropMatcher.Specified)
                                        iRes5 = MatchResult.SingleElementSequence(returnBs);
                                    else
                                        yield break;
                                    foreach (var res5 in iRes5)
                                    {
                                        returnBs = res5;
                                        System.Collections.Generic.IEnumerable<IMatchResult> iRes6;
                                        // Same presence rule for Ordering. When both are absent,
                                        // the state from ByColumns is yielded as it is.
                                        if (t.Ordering.HasValue && OrderingPropMatcher.Specified)
                                            iRes6 = OrderingPropMatcher.Matcher.MultiMatchCompound(t.Ordering.Value, returnBs, ctxt);
                                        else if (!t.Ordering.HasValue && !OrderingPropMatcher.Specified)
                                            iRes6 = MatchResult.SingleElementSequence(returnBs);
                                        else
                                            yield break;
                                        foreach (var res6 in iRes6)
                                        {
                                            returnBs = res6;
                                            yield return returnBs;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the pattern as text. It starts with the type name and the placeholder _, then
            /// writes one parenthesised clause per property, each "@`_.Name` :" followed by that
            /// property's sub-pattern. The clauses are joined with &amp; in the order Match checks
            /// them. With sub-patterns A to F the output starts "(TdCreateHashIndex _:
            /// ((@`_.HashIndexName` :A)&amp;" and ends "&amp;(@`_.Ordering` :F)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCreateHashIndex _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.HashIndexName` :");
                HashIndexNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.HashIndexOptions` :");
                // Optional properties are written by the OptionMatcher itself, not by its inner
                // Matcher, so the Specified flag is not consulted here.
                HashIndexOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexColumns` :");
                IndexColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableName` :");
                TableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ByColumns` :");
                ByColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Ordering` :");
                OrderingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The first closing parenthesis closes the group of property clauses and the
                // second closes the whole pattern opened at the start.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches index nodes through two properties: the IndexDefinitions list and OnTemporary.
        /// Neither is optional, so no presence rule applies.
        /// </summary>
        public class TdCreateIndexMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matches the whole IndexDefinitions list of TdIndex elements, not a single element.
            /// </summary>
            private ISeqMatcher<TdIndex> IndexDefinitionsPropMatcher;
            private IMatcher OnTemporaryPropMatcher;

            /// <summary>
            /// Stores both sub-matchers as given, with no null checks, so a null one fails only
            /// when Match or MultiMatchCompound reaches it.
            /// </summary>
            public TdCreateIndexMatcher(ISeqMatcher<TdIndex> IndexDefinitionsPropMatcher, IMatcher OnTemporaryPropMatcher)
            {
                this.IndexDefinitionsPropMatcher = IndexDefinitionsPropMatcher;
                this.OnTemporaryPropMatcher = OnTemporaryPropMatcher;
            }

            /// <summary>
            /// Checks IndexDefinitions before OnTemporary and returns the first failing sub-result.
            /// On success it returns both results combined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdCreateIndex t)
                {
                    var matchResult = new MatchResult(true);
                    // The sequence matcher is called with 0 together with the full list. All
                    // sequence matchers in this code are called the same way.
                    var result = IndexDefinitionsPropMatcher.Match(0, t.IndexDefinitions);
                    if (!result.Success)
                        return result;
                    matchResult = matchResult.Combine(result);
                    result = OnTemporaryPropMatcher.MatchCompound(t.OnTemporary);
                    if (!result.Success)
                        return result;
                    matchResult = matchResult.Combine(result);
                    return matchResult;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields one state for each pair of an IndexDefinitions state and an OnTemporary state
            /// built on it. Two list states that each allow one OnTemporary state give two results.
            /// A node of another type gives none.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var returnBs = currBs;
                if (compound is TdCreateIndex t)
                {
                    foreach (var res1 in IndexDefinitionsPropMatcher.MultiMatch(0, t.IndexDefinitions, returnBs, ctxt))
                    {
                        returnBs = res1;
                        foreach (var res2 in OnTemporaryPropMatcher.MultiMatchCompound(t.OnTemporary, returnBs, ctxt))
                        {
                            returnBs = res2;
                            yield return returnBs;
                        }
                    }
                }
            }

            /// <summary>
            /// Produces "(TdCreateIndex _: ((@`_.IndexDefinitions` :X)&amp;(@`_.OnTemporary`
            /// :Y)))", where X and Y are the two sub-patterns.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCreateIndex _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IndexDefinitions` :");
                IndexDefinitionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OnTemporary` :");
                OnTemporaryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches join index nodes through six properties, three of them optional. Their order,
        /// from System_Defined to Indexes, is the same in Match, MultiMatchCompound and the
        /// generated pattern.
        /// </summary>
        public class TdCreateJoinIndexMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// System_Defined is the only property in this code whose value is matched as an atom
            /// instead of a compound.
            /// </summary>
            private OptionMatcher System_DefinedPropMatcher;
            private IMatcher JoinIndexNamePropMatcher;
            private OptionMatcher JoinIndexOptionsPropMatcher;
            private OptionMatcher TemporalQualifierPropMatcher;
            private IMatcher SelectQueryPropMatcher;
            /// <summary>
            /// Matches the whole Indexes list, whose elements are TdIndexDefinitionOrPartition
            /// values.
            /// </summary>
            private ISeqMatcher<TdIndexDefinitionOrPartition> IndexesPropMatcher;

            public TdCreateJoinIndexMatcher(OptionMatcher System_DefinedPropMatcher, IMatcher JoinIndexNamePropMatcher, OptionMatcher JoinIndexOptionsPropMatcher, OptionMatcher TemporalQualifierPropMatcher, IMatcher SelectQueryPropMatcher, ISeqMatcher<TdIndexDefinitionOrPartition> IndexesPropMatcher)
            {
                this.System_DefinedPropMatcher = System_DefinedPropMatcher;
                this.JoinIndexNamePropMatcher = JoinIndexNamePropMatcher;
                this.JoinIndexOptionsPropMatcher = JoinIndexOptionsPropMatcher;
                this.TemporalQualifierPropMatcher = TemporalQualifierPropMatcher;
                this.SelectQueryPropMatcher = SelectQueryPropMatcher;
                this.IndexesPropMatcher = IndexesPropMatcher;
            }

            /// <summary>
            /// Applies the presence rule to System_Defined, JoinIndexOptions and TemporalQualifier.
            /// It then matches the name, query and index list directly, returning the first failing
            /// sub-result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdCreateJoinIndex t)
                {
                    var matchResult = new MatchResult(true);
                    IMatchResult result;
                    // MatchAtom is used here because System_Defined holds an atom value. The other
                    // optional properties go through MatchCompound.
                    if (t.System_Defined.HasValue && System_DefinedPropMatcher.Specified)
                        result = System_DefinedPropMatcher.Matcher.MatchAtom(t.System_Defined.Value);
                    else if (!t.System_Defined.HasValue && !System_DefinedPropMatcher.Specified)
                        result = new MatchResult(true);
                    else
                        result = MatchResult.Fail;
                    if (!result.Success)
                        return result;
                    matchResult = matchResult.Combine(result);
                    result = JoinIndexNamePropMatcher.MatchCompound(t.JoinIndexName);
                    if (!result.Success)
                        return result;
                    matchResult = matchResult.Combine(result);
                    if (t.JoinIndexOptions.HasValue && JoinIndexOptionsPropMatcher.Specified)
                        result = JoinIndexOptionsPropMatcher.Matcher.MatchCompound(t.JoinIndexOptions.Value);
                    else if (!t.JoinIndexOptions.HasValue && !JoinIndexOptionsPropMatcher.Specified)
                        result = new MatchResult(true);
                    else
                        result = MatchResult.Fail;
                    if (!result.Success)
                        return result;
                    matchResult = matchResult.Combine(result);
                    if (t.TemporalQualifier.HasValue && TemporalQualifierPropMatcher.Specified)
                        result = TemporalQualifierPropMatcher.Matcher.MatchCompound(t.TemporalQualifier.Value);
                    else if (!t.TemporalQualifier.HasValue && !TemporalQualifierPropMatcher.Specified)
                        result = new MatchResult(true);
                    else
                        result = MatchResult.Fail;
                    if (!result.Success)
                        return result;
                    matchResult = matchResult.Combine(result);
                    // SelectQuery is required, so its matcher is always called once the earlier
                    // properties pass.
                    result = SelectQueryPropMatcher.MatchCompound(t.SelectQuery);
                    if (!result.Success)
                        return result;
                    matchResult = matchResult.Combine(result);
                    // Indexes is checked last, so a failing index list is reported only after
                    // every other property has passed.
                    result = IndexesPropMatcher.Match(0, t.Indexes);
                    if (!result.Success)
                        return result;
                    matchResult = matchResult.Combine(result);
                    return matchResult;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Six nested levels, one per property. Each level passes its state to the next, and
            /// only states that clear all six are yielded.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var returnBs = currBs;
                if (compound is TdCreateJoinIndex t)
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> iRes1;
                    // This presence check runs before any loop. A mismatch ends the sequence with
                    // no results and no matcher called. A match on both sides gives a one-element
                    // sequence holding the incoming state.
                    if (t.System_Defined.HasValue && System_DefinedPropMatcher.Specified)
                        iRes1 = System_DefinedPropMatcher.Matcher.MultiMatchAtom(t.System_Defined.Value, returnBs, ctxt);
                    else if (!t.System_Defined.HasValue && !System_DefinedPropMatcher.Specified)
                        iRes1 = MatchResult.SingleElementSequence(returnBs);
                    else
                        yield break;
                    foreach (var res1 in iRes1)
                    {
                        returnBs = res1;
                        foreach (var res2 in JoinIndexNamePropMatcher.MultiMatchCompound(t.JoinIndexName, returnBs, ctxt))
                        {
                            returnBs = res2;
                            System.Collections.Generic.IEnumerable<IMatchResult> iRes3;
                            // A mismatch here ends the whole enumeration through yield break. As
                            // it depends only on the node and the matcher, that happens before any
                            // state is yielded.
                            if (t.JoinIndexOptions.HasValue && JoinIndexOptionsPropMatcher.Specified)
                                iRes3 = JoinIndexOptionsPropMatcher.Matcher.MultiMatchCompound(t.JoinIndexOptions.Value, returnBs, ctxt);
                            else if (!t.JoinIndexOptions.HasValue && !JoinIndexOptionsPropMatcher.Specified)
                                iRes3 = MatchResult.SingleElementSequence(returnBs);
                            else
                                yield break;
                            foreach (var res3 in iRes3)
                            {
                                returnBs = res3;
                                System.Collections.Generic.IEnumerable<IMatchResult> iRes4;
                                // Same presence rule for TemporalQualifier. When both are absent,
                                // the state from JoinIndexOptions passes through unchanged.
                                if (t.TemporalQualifier.HasValue && TemporalQualifierPropMatcher.Specified)
                                    iRes4 = TemporalQualifierPropMatcher.Matcher.MultiMatchCompound(t.TemporalQualifier.Value, returnBs, ctxt);
                                else if (!t.TemporalQualifier.HasValue && !TemporalQualifierPropMatcher.Specified)
                                    iRes4 = MatchResult.SingleElementSequence(returnBs);
                                else
                                    yield break;
                                foreach (var res4 in iRes4)
                                {
                                    returnBs = res4;
                                    foreach (var res5 in SelectQueryPropMatcher.MultiMatchCompound(t.SelectQuery, returnBs, ctxt))
                                    {
                                        returnBs = res5;
                                        // The index list is matched last, so each yielded state
                                        // includes the bindings of all five earlier properties.
                                        foreach (var res6 in IndexesPropMatcher.MultiMatch(0, t.Indexes, returnBs, ctxt))
                                        {
                                            returnBs = res6;
                                            yield return returnBs;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the six property clauses in the same order Match uses. System_Defined comes
            /// first even though its value is an atom.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCreateJoinIndex _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.System_Defined` :");
                System_DefinedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.JoinIndexName` :");
                JoinIndexNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.JoinIndexOptions` :");
                JoinIndexOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TemporalQualifier` :");
                TemporalQualifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SelectQuery` :");
                SelectQueryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Indexes` :");
                IndexesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches macro nodes through five properties: MacroStart, MacroName, optional
        /// MacroColumns, optional UsingRequestModifier and the SqlStatement list.
        /// </summary>
        public class TdCreateMacroMatcher : BaseTypeMatcher
        {
            private IMatcher MacroStartPropMatcher;
            private IMatcher MacroNamePropMatcher;
            private OptionMatcher MacroColumnsPropMatcher;
            private OptionMatcher UsingRequestModifierPropMatcher;
            /// <summary>
            /// Matches the macro's list of SQL statements as a whole, with element type
            /// ISqlStatement.
            /// </summary>
            private ISeqMatcher<Miberia.AnsiSql.AST.ISqlStatement> SqlStatementPropMatcher;

            public TdCreateMacroMatcher(IMatcher MacroStartPropMatcher, IMatcher MacroNamePropMatcher, OptionMatcher MacroColumnsPropMatcher, OptionMatcher UsingRequestModifierPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.ISqlStatement> SqlStatementPropMatcher)
            {
                this.MacroStartPropMatcher = MacroStartPropMatcher;
                this.MacroNamePropMatcher = MacroNamePropMatcher;
                this.MacroColumnsPropMatcher = MacroColumnsPropMatcher;
                this.UsingRequestModifierPropMatcher = UsingRequestModifierPropMatcher;
                this.SqlStatementPropMatcher = SqlStatementPropMatcher;
            }

            /// <summary>
            /// Checks MacroStart and MacroName directly, then applies the presence rule to the two
            /// optional properties, then matches the statement list. It returns the first failing
            /// sub-result, or the combination of all five.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdCreateMacro t)
                {
                    var matchResult = new MatchResult(true);
                    var result = MacroStartPropMatcher.MatchCompound(t.MacroStart);
                    if (!result.Success)
                        return result;
                    matchResult = matchResult.Combine(result);
                    result = MacroNamePropMatcher.MatchCompound(t.MacroName);
                    if (!result.Success)
                        return result;
                    matchResult = matchResult.Combine(result);
                    // MacroColumns passes when both the value and the matcher are absent, or when
                    // both are present and the inner matcher succeeds. Any other case fails.
                    if (t.MacroColumns.HasValue && MacroColumnsPropMatcher.Specified)
                        result = MacroColumnsPropMatcher.Matcher.MatchCompound(t.MacroColumns.Value);
                    else if (!t.MacroColumns.HasValue && !MacroColumnsPropMatcher.Specified)
                        result = new MatchResult(true);
                    else
                        result = MatchResult.Fail;
                    if (!result.Success)
                        return result;
                    matchResult = matchResult.Combine(result);
                    // Same rule for UsingRequestModifier. It is checked only after MacroColumns
                    // has passed.
                    if (t.UsingRequestModifier.HasValue && UsingRequestModifierPropMatcher.Specified)
                        result = UsingRequestModifierPropMatcher.Matcher.MatchCompound(t.UsingRequestModifier.Value);
                    else if (!t.UsingRequestModifier.HasValue && !UsingRequestModifierPropMatcher.Specified)
                        result = new MatchResult(true);
                    else
                        result = MatchResult.Fail;
                    if (!result.Success)
                        return result;
                    matchResult = matchResult.Combine(result);
                    // The statement list is matched last, with 0 and the full list.
                    result = SqlStatementPropMatcher.Match(0, t.SqlStatement);
                    if (!result.Success)
                        return result;
                    matchResult = matchResult.Combine(result);
                    return matchResult;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Threads the state through MacroStart, MacroName, the two optional properties and the
            /// statement list. Each combination of states that clears all five is yielded. A
            /// presence mismatch on either optional property ends the enumeration with nothing
            /// yielded.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var returnBs = currBs;
                if (compound is TdCreateMacro t)
                {
                    foreach (var res1 in MacroStartPropMatcher.MultiMatchCompound(t.MacroStart, returnBs, ctxt))
                    {
                        returnBs = res1;
                        foreach (var res2 in MacroNamePropMatcher.MultiMatchCompound(t.MacroName, returnBs, ctxt))
                        {
                            returnBs = res2;
                            System.Collections.Generic.IEnumerable<IMatchResult> iRes3;
                            // When both MacroColumns and its matcher are absent, the state from
                            // MacroName is passed on unchanged as a single element.
                            if (t.MacroColumns.HasValue && MacroColumnsPropMatcher.Specified)
                                iRes3 = MacroColumnsPropMatcher.Matcher.MultiMatchCompound(t.MacroColumns.Value, returnBs, ctxt);
                            else if (!t.MacroColumns.HasValue && !MacroColumnsPropMatcher.Specified)
                                iRes3 = MatchResult.SingleElementSequence(returnBs);
                            else
                                yield break;
                            foreach (var res3 in iRes3)
                            {
                                returnBs = res3;
                                System.Collections.Generic.IEnumerable<IMatchResult> iRes4;
                                if (t.UsingRequestModifier.HasValue && UsingRequestModifierPropMatcher.Specified)
                                    iRes4 = UsingRequestModifierPropMatcher.Matcher.MultiMatchCompound(t.UsingRequestModifier.Value, returnBs, ctxt);
                                else if (!t.UsingRequestModifier.HasValue && !UsingRequestModifierPropMatcher.Specified)
                                    iRes4 = MatchResult.SingleElementSequence(returnBs);
                                else
                                    yield break;
                                foreach (var res4 in iRes4)
                                {
                                    returnBs = res4;
                                    foreach (var res5 in SqlStatementPropMatcher.MultiMatch(0, t.SqlStatement, returnBs, ctxt))
                                    {
                                        returnBs = res5;
                                        yield return returnBs;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes five clauses joined with &amp;. Example: "(TdCreateMacro _: ((@`_.MacroStart`
            /// :P)&amp;" continues through "(@`_.SqlStatement` :Q)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCreateMacro _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.MacroStart` :");
                MacroStartPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MacroName` :");
                MacroNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MacroColumns` :");
                MacroColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UsingRequestModifier` :");
                UsingRequestModifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SqlStatement` :");
                SqlStatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches macro-start nodes by type alone, since it has no property matchers.
        /// </summary>
        public class TdCreateMacroStartMatcher : BaseTypeMatcher
        {
            public TdCreateMacroStartMatcher()
            {
            }

            /// <summary>
            /// Any TdCreateMacroStart node succeeds with a plain success result, and any other
            /// node, or null, gives Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdCreateMacroStart t)
                {
                    var matchResult = new MatchResult(true);
                    return matchResult;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// For a TdCreateMacroStart node, yields the incoming state once, unchanged. For any
            /// other node it yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var returnBs = currBs;
                if (compound is TdCreateMacroStart t)
                {
                    yield return returnBs;
                }
            }

            /// <summary>
            /// With no properties, the pattern is just "(TdCreateMacroStart _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCreateMacroStart _");
                builder.Append(")");
            }
        }

        public partial class TdCreateMapMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// These are plain IMatcher fields, so unlike the OptionMatcher fields above they carry
            /// no Specified flag and no presence rule applies to them.
            /// </summary>
            private IMatcher SparseMapNamePropMatcher;
            private IMatcher ContiguousMapNamePropMatcher;
            private IMatcher AmpMapPropMatcher;
        }
    }
}
