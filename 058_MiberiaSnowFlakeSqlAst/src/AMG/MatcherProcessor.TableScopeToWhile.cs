/*
 * Structural matchers for eight syntax tree node types: table scope, unpivot, use statement, using
 * clause, template table source, variable declaration specification, when-into statement and while
 * loop. Each matcher is built with one sub-matcher per node property and tests a candidate node
 * against them. Match checks the runtime type, then runs the sub-matchers in a fixed property
 * order, returning the first failing result unchanged or the combination of all successes.
 * MultiMatchCompound does the same lazily with nested enumerations, handing each property's result
 * to the next property's matcher so that every consistent combination is yielded.
 * GenerateMatchinePattern writes a textual pattern naming the node type and each property's
 * sub-pattern.
 */
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Matches a SfTableScope on its one optional property, Scope, so whether a match is
        /// possible at all depends on the OptionMatcher agreeing with the node about Scope being
        /// present.
        /// </summary>
        public class SfTableScopeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// When Specified is set, Scope must be present and is tested with the wrapped Matcher;
            /// when it is not set, Scope must be absent.
            /// </summary>
            private OptionMatcher ScopePropMatcher;

            public SfTableScopeMatcher(OptionMatcher ScopePropMatcher)
            {
                this.ScopePropMatcher = ScopePropMatcher;
            }

            /// <summary>
            /// Any compound that is not a SfTableScope fails at once. For a SfTableScope there are
            /// three cases: Scope present and option specified delegates to the inner matcher; both
            /// absent is a plain success; and a presence mismatch in either direction fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfTableScope)
                {
                    var node = (SfTableScope)compound;
                    // The accumulator starts as a bare success, so a node whose property check
                    // succeeds returns that success combined with the property result.
                    IMatchResult result = new MatchResult(true);
                    IMatchResult propResult;
                    if (node.Scope.HasValue && ScopePropMatcher.Specified)
                    {
                        propResult = ScopePropMatcher.Matcher.MatchCompound(node.Scope.Value);
                    }
                    else if (!node.Scope.HasValue && !ScopePropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }

                    // A failing property result is handed back as it is rather than the bare Fail,
                    // so the caller sees the sub-matcher's own failure.
                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Lazy counterpart of Match that extends currBs instead of starting fresh. A compound
            /// of another type falls through to the final yield break and yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // prevBs holds the running result that is passed into each property matcher and
                // then replaced by what that matcher yields.
                var prevBs = currBs;

                if (compound is SfTableScope)
                {
                    var node = (SfTableScope)compound;

                    IEnumerable<IMatchResult> ScopeResults;
                    if (node.Scope.HasValue && ScopePropMatcher.Specified)
                    {
                        ScopeResults = ScopePropMatcher.Matcher.MultiMatchCompound(node.Scope.Value, prevBs, ctxt);
                    }
                    else if (!node.Scope.HasValue && !ScopePropMatcher.Specified)
                    {
                        // When Scope is absent and not required, the incoming result passes
                        // through as a one-element sequence, so the node still yields exactly
                        // once.
                        ScopeResults = MatchResult.SingleElementSequence(prevBs);
                    }
                    else
                    {
                        // A presence mismatch ends the sequence with no results, the lazy
                        // equivalent of returning Fail from Match.
                        yield break;
                    }

                    foreach (var ScopeResult in ScopeResults)
                    {
                        prevBs = ScopeResult;
                        yield return prevBs;
                    }
                }
                yield break;
            }

            /// <summary>
            /// For an option whose own pattern is P, this appends "(SfTableScope _: ((@`_.Scope`
            /// :P)))". With a single property, no &amp; separator is written.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SfTableScope _");

                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Scope` :");
                ScopePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");

                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SfUnpivot through four properties, all of them required compounds, tested in
        /// the order RelatedQuery, ValueColumn, NameColumn, ColumnNamesList. Both Match and
        /// MultiMatchCompound keep this order.
        /// </summary>
        public class SfUnpivotMatcher : BaseTypeMatcher
        {
            private IMatcher RelatedQueryPropMatcher;

            private IMatcher ValueColumnPropMatcher;

            private IMatcher NameColumnPropMatcher;

            private IMatcher ColumnNamesListPropMatcher;

            public SfUnpivotMatcher(
IMatcher RelatedQueryPropMatcher,
IMatcher ValueColumnPropMatcher,
IMatcher NameColumnPropMatcher,
IMatcher ColumnNamesListPropMatcher)
            {
                this.RelatedQueryPropMatcher = RelatedQueryPropMatcher;
                this.ValueColumnPropMatcher = ValueColumnPropMatcher;
                this.NameColumnPropMatcher = NameColumnPropMatcher;
                this.ColumnNamesListPropMatcher = ColumnNamesListPropMatcher;
            }

            /// <summary>
            /// Evaluation stops at the first failing property. If ValueColumn fails, for example,
            /// the NameColumn and ColumnNamesList matchers are never called and the ValueColumn
            /// failure is returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfUnpivot)
                {
                    var node = (SfUnpivot)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult propResult;
                    propResult = RelatedQueryPropMatcher.MatchCompound(node.RelatedQuery);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    // Each success is folded into the accumulator before the next property is
                    // tried, so the final result carries the contributions of all four properties.
                    result = result.Combine(propResult);

                    propResult = ValueColumnPropMatcher.MatchCompound(node.ValueColumn);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    propResult = NameColumnPropMatcher.MatchCompound(node.NameColumn);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    propResult = ColumnNamesListPropMatcher.MatchCompound(node.ColumnNamesList);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// The nested loops enumerate combinations in which each inner matcher starts from the
            /// result its enclosing loop just produced. If RelatedQuery yields 2 results and each
            /// leads to 1 ValueColumn, 1 NameColumn and 3 ColumnNamesList results, 6 results are
            /// yielded. A property with no results prunes only its own branch.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevBs = currBs;

                if (compound is SfUnpivot)
                {
                    var node = (SfUnpivot)compound;

                    foreach (var RelatedQueryResult in RelatedQueryPropMatcher.MultiMatchCompound(node.RelatedQuery, prevBs, ctxt))
                    {
                        // The inner call is made with the value prevBs has at that moment, so each
                        // inner enumeration is anchored to this outer result. The next outer
                        // iteration overwrites prevBs again, so values left by a finished inner
                        // branch are not carried over.
                        prevBs = RelatedQueryResult;

                        foreach (var ValueColumnResult in ValueColumnPropMatcher.MultiMatchCompound(node.ValueColumn, prevBs, ctxt))
                        {
                            prevBs = ValueColumnResult;

                            foreach (var NameColumnResult in NameColumnPropMatcher.MultiMatchCompound(node.NameColumn, prevBs, ctxt))
                            {
                                prevBs = NameColumnResult;

                                foreach (var ColumnNamesListResult in ColumnNamesListPropMatcher.MultiMatchCompound(node.ColumnNamesList, prevBs, ctxt))
                                {
                                    prevBs = ColumnNamesListResult;
                                    // Results are yielded one at a time from the innermost loop,
                                    // so a consumer that stops early never runs the remaining
                                    // combinations.
                                    yield return prevBs;
                                }
                            }
                        }
                    }
                }
                yield break;
            }

            /// <summary>
            /// For sub-patterns A, B, C and D, this appends "(SfUnpivot _: ((@`_.RelatedQuery`
            /// :A)&amp;(@`_.ValueColumn` :B)&amp;(@`_.NameColumn` :C)&amp;(@`_.ColumnNamesList`
            /// :D)))", one parenthesised group per property joined by &amp;.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SfUnpivot _");

                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.RelatedQuery` :");
                RelatedQueryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.ValueColumn` :");
                ValueColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.NameColumn` :");
                NameColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.ColumnNamesList` :");
                ColumnNamesListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");

                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SfUseStatement on StorageKind and then Name. StorageKind is tested as an atom
        /// and Name as a compound.
        /// </summary>
        public class SfUseStatementMatcher : BaseTypeMatcher
        {
            private IMatcher StorageKindPropMatcher;

            private IMatcher NamePropMatcher;

            public SfUseStatementMatcher(
IMatcher StorageKindPropMatcher,
IMatcher NamePropMatcher)
            {
                this.StorageKindPropMatcher = StorageKindPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfUseStatement)
                {
                    var node = (SfUseStatement)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult propResult;
                    // StorageKind goes through MatchAtom rather than MatchCompound, and
                    // MultiMatchCompound uses MultiMatchAtom in the same way, so the sub-matcher
                    // passed in must handle atom values.
                    propResult = StorageKindPropMatcher.MatchAtom(node.StorageKind);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    propResult = NamePropMatcher.MatchCompound(node.Name);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Two nested levels: each StorageKind result seeds the Name matcher, and every Name
            /// result reached that way is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevBs = currBs;

                if (compound is SfUseStatement)
                {
                    var node = (SfUseStatement)compound;

                    foreach (var StorageKindResult in StorageKindPropMatcher.MultiMatchAtom(node.StorageKind, prevBs, ctxt))
                    {
                        prevBs = StorageKindResult;

                        foreach (var NameResult in NamePropMatcher.MultiMatchCompound(node.Name, prevBs, ctxt))
                        {
                            prevBs = NameResult;
                            yield return prevBs;
                        }
                    }
                }
                yield break;
            }

            /// <summary>
            /// For sub-patterns K and N, this appends "(SfUseStatement _: ((@`_.StorageKind`
            /// :K)&amp;(@`_.Name` :N)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SfUseStatement _");

                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.StorageKind` :");
                StorageKindPropMatcher.GenerateMatchinePattern(builder);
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
        /// <summary>
        /// Matches a SfUsing clause with three optional parts (Lpar, Rpar and Alias) and one
        /// sequence part (Arguments). The order is Lpar, Arguments, Rpar, Alias in all three
        /// methods.
        /// </summary>
        public class SfUsingMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Lpar and Rpar are atoms, so when they are specified the wrapped matcher is applied
            /// with MatchAtom or MultiMatchAtom. Alias is matched as a compound.
            /// </summary>
            private OptionMatcher LparPropMatcher;

            /// <summary>
            /// Sequence matcher over the Arguments items. It is always started at position 0
            /// against the whole Arguments list.
            /// </summary>
            private ISeqMatcher<ISqlUsingItem> ArgumentsPropMatcher;

            private OptionMatcher RparPropMatcher;

            private OptionMatcher AliasPropMatcher;

            public SfUsingMatcher(
OptionMatcher LparPropMatcher,
ISeqMatcher<ISqlUsingItem> ArgumentsPropMatcher,
OptionMatcher RparPropMatcher,
OptionMatcher AliasPropMatcher)
            {
                this.LparPropMatcher = LparPropMatcher;
                this.ArgumentsPropMatcher = ArgumentsPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
            }

            /// <summary>
            /// Each optional part uses the same presence rule as SfTableScopeMatcher: present and
            /// specified delegates, absent and unspecified succeeds, and any mismatch fails. A node
            /// with parentheses but an unspecified Lpar option therefore fails even if everything
            /// else matches.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfUsing)
                {
                    var node = (SfUsing)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult propResult;
                    if (node.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        propResult = LparPropMatcher.Matcher.MatchAtom(node.Lpar.Value);
                    }
                    else if (!node.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }

                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    // Arguments has no presence check and is always handed to the sequence
                    // matcher, starting at index 0.
                    propResult = ArgumentsPropMatcher.Match(0, node.Arguments);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    if (node.Rpar.HasValue && RparPropMatcher.Specified)
                    {
                        propResult = RparPropMatcher.Matcher.MatchAtom(node.Rpar.Value);
                    }
                    else if (!node.Rpar.HasValue && !RparPropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }

                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    if (node.Alias.HasValue && AliasPropMatcher.Specified)
                    {
                        propResult = AliasPropMatcher.Matcher.MatchCompound(node.Alias.Value);
                    }
                    else if (!node.Alias.HasValue && !AliasPropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }

                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Four nested levels thread the running result through Lpar, Arguments, Rpar and Alias
            /// in turn, and each full path through them yields one result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevBs = currBs;

                if (compound is SfUsing)
                {
                    var node = (SfUsing)compound;

                    IEnumerable<IMatchResult> LparResults;
                    if (node.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        LparResults = LparPropMatcher.Matcher.MultiMatchAtom(node.Lpar.Value, prevBs, ctxt);
                    }
                    else if (!node.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        // An absent and unrequired Lpar contributes the incoming result unchanged,
                        // so the Arguments matcher starts from currBs.
                        LparResults = MatchResult.SingleElementSequence(prevBs);
                    }
                    else
                    {
                        // A Lpar presence mismatch ends the enumeration before anything is
                        // yielded.
                        yield break;
                    }

                    foreach (var LparResult in LparResults)
                    {
                        prevBs = LparResult;

                        foreach (var ArgumentsResult in ArgumentsPropMatcher.MultiMatch(0, node.Arguments, prevBs, ctxt))
                        {
                            prevBs = ArgumentsResult;

                            IEnumerable<IMatchResult> RparResults;
                            if (node.Rpar.HasValue && RparPropMatcher.Specified)
                            {
                                RparResults = RparPropMatcher.Matcher.MultiMatchAtom(node.Rpar.Value, prevBs, ctxt);
                            }
                            else if (!node.Rpar.HasValue && !RparPropMatcher.Specified)
                            {
                                RparResults = MatchResult.SingleElementSequence(prevBs);
                            }
                            else
                            {
                                // This yield break ends the whole iterator, not only the current
                                // branch. Rpar presence and the option's Specified flag are the
                                // same on every iteration, and this check first runs before any
                                // result has been yielded. A mismatch therefore always leaves the
                                // sequence empty, just as Match returns Fail.
                                yield break;
                            }

                            foreach (var RparResult in RparResults)
                            {
                                prevBs = RparResult;

                                IEnumerable<IMatchResult> AliasResults;
                                if (node.Alias.HasValue && AliasPropMatcher.Specified)
                                {
                                    AliasResults = AliasPropMatcher.Matcher.MultiMatchCompound(node.Alias.Value, prevBs, ctxt);
                                }
                                else if (!node.Alias.HasValue && !AliasPropMatcher.Specified)
                                {
                                    AliasResults = MatchResult.SingleElementSequence(prevBs);
                                }
                                else
                                {
                                    // The same reasoning applies to Alias: the check first runs
                                    // before the first yield, so a mismatch ends the enumeration
                                    // with no results.
                                    yield break;
                                }

                                foreach (var AliasResult in AliasResults)
                                {
                                    prevBs = AliasResult;
                                    // Only a path that gets through all four parts reaches this
                                    // yield. Several Arguments results, for instance, each give
                                    // their own Rpar and Alias branches.
                                    yield return prevBs;
                                }
                            }
                        }
                    }
                }
                yield break;
            }

            /// <summary>
            /// Appends "(SfUsing _: ((@`_.Lpar` :L)&amp;(@`_.Arguments` :A)&amp;(@`_.Rpar`
            /// :R)&amp;(@`_.Alias` :S)))". Each optional part writes whatever pattern its
            /// OptionMatcher produces.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SfUsing _");

                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.Arguments` :");
                ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.Alias` :");
                AliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");

                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SfUsingTemplateTableSource on its single required compound, Query.
        /// </summary>
        public class SfUsingTemplateTableSourceMatcher : BaseTypeMatcher
        {
            private IMatcher QueryPropMatcher;

            public SfUsingTemplateTableSourceMatcher(IMatcher QueryPropMatcher)
            {
                this.QueryPropMatcher = QueryPropMatcher;
            }

            /// <summary>
            /// Non-matching types fail. Otherwise the Query result decides the outcome: its failure
            /// is returned as it is, and a success is combined with the initial success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfUsingTemplateTableSource)
                {
                    var node = (SfUsingTemplateTableSource)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult propResult;
                    propResult = QueryPropMatcher.MatchCompound(node.Query);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// One level of enumeration: each Query result reached from currBs is yielded directly.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevBs = currBs;

                if (compound is SfUsingTemplateTableSource)
                {
                    var node = (SfUsingTemplateTableSource)compound;

                    foreach (var QueryResult in QueryPropMatcher.MultiMatchCompound(node.Query, prevBs, ctxt))
                    {
                        prevBs = QueryResult;
                        yield return prevBs;
                    }
                }
                yield break;
            }

            /// <summary>
            /// Appends "(SfUsingTemplateTableSource _: ((@`_.Query` :Q)))" with no &amp; separator.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SfUsingTemplateTableSource _");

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
        /// Matches a SfVariableDeclarationSpecification on Mode and then Expr, both treated as
        /// required compounds.
        /// </summary>
        public class SfVariableDeclarationSpecificationMatcher : BaseTypeMatcher
        {
            private IMatcher ModePropMatcher;

            private IMatcher ExprPropMatcher;

            public SfVariableDeclarationSpecificationMatcher(
IMatcher ModePropMatcher,
IMatcher ExprPropMatcher)
            {
                this.ModePropMatcher = ModePropMatcher;
                this.ExprPropMatcher = ExprPropMatcher;
            }

            /// <summary>
            /// If Mode fails, Expr is never tested and the Mode failure is what the caller
            /// receives.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfVariableDeclarationSpecification)
                {
                    var node = (SfVariableDeclarationSpecification)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult propResult;
                    propResult = ModePropMatcher.MatchCompound(node.Mode);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    propResult = ExprPropMatcher.MatchCompound(node.Expr);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Each Mode result seeds the Expr matcher. Two Mode results with one Expr result each
            /// give two yielded results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevBs = currBs;

                if (compound is SfVariableDeclarationSpecification)
                {
                    var node = (SfVariableDeclarationSpecification)compound;

                    foreach (var ModeResult in ModePropMatcher.MultiMatchCompound(node.Mode, prevBs, ctxt))
                    {
                        prevBs = ModeResult;

                        foreach (var ExprResult in ExprPropMatcher.MultiMatchCompound(node.Expr, prevBs, ctxt))
                        {
                            prevBs = ExprResult;
                            yield return prevBs;
                        }
                    }
                }
                yield break;
            }

            /// <summary>
            /// Appends "(SfVariableDeclarationSpecification _: ((@`_.Mode` :M)&amp;(@`_.Expr`
            /// :E)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SfVariableDeclarationSpecification _");

                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Mode` :");
                ModePropMatcher.GenerateMatchinePattern(builder);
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
        /// Matches a SfWhenIntoStatement on a compound Condition and a sequence of insert-into
        /// bodies.
        /// </summary>
        public class SfWhenIntoStatementMatcher : BaseTypeMatcher
        {
            private IMatcher ConditionPropMatcher;

            /// <summary>
            /// The sequence matcher is always applied from position 0 over the whole
            /// InsertIntoValues list, in both Match and MultiMatch.
            /// </summary>
            private ISeqMatcher<SqlInsertIntoBody> InsertIntoValuesPropMatcher;

            public SfWhenIntoStatementMatcher(
IMatcher ConditionPropMatcher,
ISeqMatcher<SqlInsertIntoBody> InsertIntoValuesPropMatcher)
            {
                this.ConditionPropMatcher = ConditionPropMatcher;
                this.InsertIntoValuesPropMatcher = InsertIntoValuesPropMatcher;
            }

            /// <summary>
            /// Condition is checked first, so a failing condition skips the sequence matcher
            /// entirely.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfWhenIntoStatement)
                {
                    var node = (SfWhenIntoStatement)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult propResult;
                    propResult = ConditionPropMatcher.MatchCompound(node.Condition);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    propResult = InsertIntoValuesPropMatcher.Match(0, node.InsertIntoValues);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Each Condition result becomes the starting result for the sequence matcher. Each way
            /// the sequence can match from that start is yielded separately.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevBs = currBs;

                if (compound is SfWhenIntoStatement)
                {
                    var node = (SfWhenIntoStatement)compound;

                    foreach (var ConditionResult in ConditionPropMatcher.MultiMatchCompound(node.Condition, prevBs, ctxt))
                    {
                        prevBs = ConditionResult;

                        foreach (var InsertIntoValuesResult in InsertIntoValuesPropMatcher.MultiMatch(0, node.InsertIntoValues, prevBs, ctxt))
                        {
                            prevBs = InsertIntoValuesResult;
                            yield return prevBs;
                        }
                    }
                }
                yield break;
            }

            /// <summary>
            /// Appends "(SfWhenIntoStatement _: ((@`_.Condition` :C)&amp;(@`_.InsertIntoValues`
            /// :V)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SfWhenIntoStatement _");

                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Condition` :");
                ConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.InsertIntoValues` :");
                InsertIntoValuesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");

                builder.Append(")");
            }
        }
        public partial class SfWhileMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required compound matcher for the loop condition.
            /// </summary>
            private IMatcher ConditionPropMatcher;

            /// <summary>
            /// Required compound matcher for the loop body.
            /// </summary>
            private IMatcher BodyPropMatcher;

            public SfWhileMatcher(
IMatcher ConditionPropMatcher,
IMatcher BodyPropMatcher)
            {
                this.ConditionPropMatcher = ConditionPropMatcher;
                this.BodyPropMatcher = BodyPropMatcher;
            }

            /// <summary>
            /// Checks that the node is a SfWhile, then tests Condition before Body. The first
            /// failure is returned unchanged; otherwise both results are combined into the initial
            /// success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfWhile)
                {
                    var node = (SfWhile)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult propResult;
                    propResult = ConditionPropMatcher.MatchCompound(node.Condition);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    propResult = BodyPropMatcher.MatchCompound(node.Body);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        }
    }
}
