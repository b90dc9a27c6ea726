/*
 * Matchers for several Snowflake SQL syntax-tree node types, each able to test one node against a
 * pattern and to print that pattern as text. Every matcher first checks the node's runtime type
 * and casts it, then checks its properties in a fixed order with sub-matchers supplied by the
 * constructor or held as fields. Match stops at the first failing property and otherwise folds
 * each sub-result into one accumulated result. MultiMatchCompound instead threads a binding state
 * through nested foreach loops and lazily yields every combination the sub-matchers accept, so
 * failure there is an empty sequence. GenerateMatchinePattern writes the same property order into
 * a StringBuilder as a parenthesised, '&'-joined pattern.
 */
using System.Collections.Generic;
using System.Text;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class SfAlterColumnDefinitionElementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Tests one node and returns a single result, checking Column, then ColumnName, then
            /// AlterColumnAction; the first failing check is returned as is and no later property
            /// is examined.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(
                Zenletia.Common.AST.ICompound compound)
            {
                // Any node of another type fails at once, so the cast below cannot throw.
                if (!(compound is Miberia.SnowFlake.Sql.Ast.SfAlterColumnDefinitionElement))
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;

                // Compound check
                Miberia.SnowFlake.Sql.Ast.SfAlterColumnDefinitionElement compoundCasted = (Miberia.SnowFlake.Sql.Ast.SfAlterColumnDefinitionElement)compound;
                // The accumulator starts as a plain success, so with no sub-results folded in the
                // overall answer would still be success.
                Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                // For the optional Column atom below there are three cases: value present and
                // matcher specified delegates to MatchAtom; value absent and matcher unspecified
                // counts as success; a present value with no matcher, or a matcher with no value,
                // is a failure.
                Zenletia.Common.Tools.Matching.IMatchResult tempResult;

                // Match and mark Atom
                if (compoundCasted.Column.HasValue
                    && this.ColumnPropMatcher.Specified) tempResult = this.ColumnPropMatcher.Matcher.MatchAtom(compoundCasted.Column.Value);
                else if (!compoundCasted.Column.HasValue
                    && !this.ColumnPropMatcher.Specified) tempResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                else tempResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                // The failing sub-result itself is returned, not the generic Fail, so the caller
                // sees what the sub-matcher reported.
                if (!tempResult.Success)
                    return tempResult;

                // Each successful sub-result is folded into the accumulator in property order; the
                // same pattern follows for every later property.
                result = result.Combine(tempResult);

                // Match Compound
                tempResult = this.ColumnNamePropMatcher.MatchCompound(compoundCasted.ColumnName);
                // ColumnName is not optional here, so its matcher is always consulted once Column
                // has passed.
                if (!tempResult.Success)
                    return tempResult;

                result = result.Combine(tempResult);

                // Match Compound
                tempResult = this.AlterColumnActionPropMatcher.MatchCompound(compoundCasted.AlterColumnAction);
                // AlterColumnAction is checked last; a failure here discards what Column and
                // ColumnName contributed.
                if (!tempResult.Success)
                    return tempResult;

                result = result.Combine(tempResult);
                // Reached only when all three properties succeeded.
                return result;
            }

            /// <summary>
            /// Enumerates every way this node can match, starting from the binding state currBs;
            /// each yielded value is a binding state with all three properties matched, and the
            /// sequence is produced lazily as the caller iterates.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is Miberia.SnowFlake.Sql.Ast.SfAlterColumnDefinitionElement))
                {
                    // In this enumerating form a type mismatch is signalled by yielding nothing
                    // rather than by a Fail value.
                    yield break;
                }

                // Compound check
                Miberia.SnowFlake.Sql.Ast.SfAlterColumnDefinitionElement compoundCasted = (Miberia.SnowFlake.Sql.Ast.SfAlterColumnDefinitionElement)compound;
                // newBs carries the binding state down the nested loops; each level overwrites it
                // with the state produced by the level above.
                IMatchResult newBs = currBs;

                // Match and mark Atom
                IEnumerable<IMatchResult> childIterator;
                // Same three-way rule as in Match: present value with specified matcher enumerates
                // MultiMatchAtom, both absent passes the incoming state through unchanged as a
                // one-element sequence, and any mismatch ends the enumeration with no results.
                if (compoundCasted.Column.HasValue
                    && this.ColumnPropMatcher.Specified) childIterator = this.ColumnPropMatcher.Matcher.MultiMatchAtom(compoundCasted.Column.Value, newBs, ctxt);
                else if (!compoundCasted.Column.HasValue
                    && !this.ColumnPropMatcher.Specified) childIterator = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(newBs);
                else yield break;
                // Each Column alternative opens a fresh search over ColumnName and
                // AlterColumnAction, giving backtracking: for example two Column states times one
                // ColumnName state times two action states yields four results.
                foreach (IMatchResult childResult in childIterator)
                {
                    // The inner iterator is created from this value, so each inner search begins
                    // from the outer alternative's state, not from whatever the previous inner
                    // pass left in newBs.
                    newBs = childResult;

                    // Match Compound
                    foreach (IMatchResult childResult1 in this.ColumnNamePropMatcher.MultiMatchCompound(compoundCasted.ColumnName, newBs, ctxt))
                    {
                        // Likewise reset per ColumnName alternative before the AlterColumnAction
                        // search is started.
                        newBs = childResult1;

                        // Match Compound
                        foreach (IMatchResult childResult2 in this.AlterColumnActionPropMatcher.MultiMatchCompound(compoundCasted.AlterColumnAction, newBs, ctxt))
                        {
                            // The innermost state already includes the bindings contributed by all
                            // three properties.
                            newBs = childResult2;

                            // Yielded one at a time; the caller may stop early, in which case the
                            // remaining alternatives are never computed.
                            yield return newBs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the pattern in the same property order as matching; with sub-patterns X, Y
            /// and Z it produces "(SfAlterColumnDefinitionElement _: ((@`_.Column`
            /// :X)&amp;(@`_.ColumnName` :Y)&amp;(@`_.AlterColumnAction` :Z)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfAlterColumnDefinitionElement _");
                builder.Append(": (");
                builder.Append("(");
                // Each property is written as "@`_.Name` :" followed by the sub-matcher's own
                // pattern text, which it appends directly into the shared builder.
                builder.Append("@`_.Column` :");
                this.ColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // '&' separates property clauses and is written only between them, never after the
                // last.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AlterColumnAction` :");
                this.AlterColumnActionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                // Closes the outer group opened by the first Append; the bracket counts must stay
                // balanced if a property is added or removed.
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a drop-column node whose only checked property is its Columns sequence.
        /// </summary>
        public class SfAlterTableDropColumnMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher applied to the whole Columns list starting at index 0.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> ColumnsPropMatcher;

            /// <summary>
            /// The matcher is stored as given; no null check is made, so a null argument fails only
            /// when matching is attempted.
            /// </summary>
            public SfAlterTableDropColumnMatcher(
                Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> ColumnsPropMatcher
            ) : base()
            {
                this.ColumnsPropMatcher = ColumnsPropMatcher;
            }

            /// <summary>
            /// Returns a single result for the Columns sequence, or the failing sub-result
            /// unchanged.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(
                Zenletia.Common.AST.ICompound compound)
            {
                if (!(compound is Miberia.SnowFlake.Sql.Ast.SfAlterTableDropColumn))
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;

                // Compound check
                Miberia.SnowFlake.Sql.Ast.SfAlterTableDropColumn compoundCasted = (Miberia.SnowFlake.Sql.Ast.SfAlterTableDropColumn)compound;
                Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult tempResult;
                
                // Match seq
                tempResult = this.ColumnsPropMatcher.Match(0, compoundCasted.Columns);
                // Match(0, ...) asks the sequence matcher to start at the first element of
                // Columns; whether it must consume the whole list is decided by the sequence
                // matcher, not here.
                if (!tempResult.Success)
                    return tempResult;
                result = result.Combine(tempResult);

                // With one property, the result is the initial success combined with the Columns
                // result.
                return result;
            }

            /// <summary>
            /// Yields every binding state the sequence matcher accepts for Columns from index 0,
            /// starting from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is Miberia.SnowFlake.Sql.Ast.SfAlterTableDropColumn))
                {
                    yield break;
                }

                // Compound check
                Miberia.SnowFlake.Sql.Ast.SfAlterTableDropColumn compoundCasted = (Miberia.SnowFlake.Sql.Ast.SfAlterTableDropColumn)compound;
                // No optional property precedes the sequence, so the incoming state is handed
                // straight to the sequence matcher.
                IMatchResult newBs = currBs;

                // Match seq
                foreach (IMatchResult childResult in this.ColumnsPropMatcher.MultiMatch(0, compoundCasted.Columns, newBs, ctxt))
                {
                    newBs = childResult;
                    // Each alternative from the sequence matcher is passed through unchanged; an
                    // empty sequence from it means this node does not match.
                    yield return newBs;
                }
            }

            /// <summary>
            /// With sub-pattern S this writes "(SfAlterTableDropColumn _: ((@`_.Columns` :S)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfAlterTableDropColumn _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                this.ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a rename node by IfExists, TableName, AlterTableAction and NewTableName, in that
        /// order for matching, enumeration and pattern text.
        /// </summary>
        public class SfAlterTableRenameMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Optional matcher: its Specified flag must agree with whether the node's IfExists has
            /// a value.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher;
            /// <summary>
            /// Sequence matcher for the table name parts, started at index 0.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> TableNamePropMatcher;
            /// <summary>
            /// Sequence matcher for the action list, started at index 0.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlAlterTableAction> AlterTableActionPropMatcher;
            /// <summary>
            /// Plain compound matcher for the new name; it is always consulted.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher NewTableNamePropMatcher;

            /// <summary>
            /// Stores the four matchers; their order here mirrors the property check order.
            /// </summary>
            public SfAlterTableRenameMatcher(
                Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher,
                Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> TableNamePropMatcher,
                Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlAlterTableAction> AlterTableActionPropMatcher,
                Zenletia.Common.Tools.Matching.IMatcher NewTableNamePropMatcher
            ) : base()
            {
                this.IfExistsPropMatcher = IfExistsPropMatcher;
                this.TableNamePropMatcher = TableNamePropMatcher;
                this.AlterTableActionPropMatcher = AlterTableActionPropMatcher;
                this.NewTableNamePropMatcher = NewTableNamePropMatcher;
            }

            /// <summary>
            /// Checks the four properties in order and returns the first failing sub-result or the
            /// combined success.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(
                Zenletia.Common.AST.ICompound compound)
            {
                if (!(compound is Miberia.SnowFlake.Sql.Ast.SfAlterTableRename))
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;

                // Compound check
                Miberia.SnowFlake.Sql.Ast.SfAlterTableRename compoundCasted = (Miberia.SnowFlake.Sql.Ast.SfAlterTableRename)compound;
                Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult tempResult;

                // Match compound Option Prop
                if(compoundCasted.IfExists.HasValue && this.IfExistsPropMatcher.Specified) tempResult = this.IfExistsPropMatcher.Matcher.MatchCompound(compoundCasted.IfExists.Value);
                else if(!compoundCasted.IfExists.HasValue && !this.IfExistsPropMatcher.Specified) tempResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                else tempResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                // Applies the present/specified agreement rule: for example a node with IfExists
                // set checked by an unspecified matcher takes the Fail branch and returns here.
                if (!tempResult.Success) return tempResult;
                    // Runs only when the option check passed, folding it into the accumulator.
                    result = result.Combine(tempResult);

                // Match seq
                tempResult = this.TableNamePropMatcher.Match(0, compoundCasted.TableName);
                // TableName is matched from index 0 of its sequence.
                if (!tempResult.Success)
                    return tempResult;
                result = result.Combine(tempResult);

                // Match seq
                tempResult = this.AlterTableActionPropMatcher.Match(0, compoundCasted.AlterTableAction);
                // AlterTableAction is matched from index 0 after the table name has passed.
                if (!tempResult.Success)
                    return tempResult;
                result = result.Combine(tempResult);

                // Match compound
                tempResult = this.NewTableNamePropMatcher.MatchCompound(compoundCasted.NewTableName);
                // NewTableName is the last property and is matched as a single compound.
                if (!tempResult.Success)
                    return tempResult;
                result = result.Combine(tempResult);

                // Carries the combined results of all four checks.
                return result;
            }

            /// <summary>
            /// Enumerates all matches by nesting four levels: the IfExists option, the TableName
            /// sequence, the AlterTableAction sequence, then NewTableName.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is Miberia.SnowFlake.Sql.Ast.SfAlterTableRename))
                {
                    yield break;
                }

                // Compound check
                Miberia.SnowFlake.Sql.Ast.SfAlterTableRename compoundCasted = (Miberia.SnowFlake.Sql.Ast.SfAlterTableRename)compound;
                IMatchResult newBs = currBs;

                // Match compound Option Prop
                IEnumerable<IMatchResult> childIterator;
                // A present/specified mismatch ends the enumeration before any sequence is tried;
                // both absent passes currBs through as a single alternative.
                if (compoundCasted.IfExists.HasValue && this.IfExistsPropMatcher.Specified) childIterator = this.IfExistsPropMatcher.Matcher.MultiMatchCompound(compoundCasted.IfExists.Value, newBs, ctxt);
                else if (!compoundCasted.IfExists.HasValue && !this.IfExistsPropMatcher.Specified) childIterator = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(newBs);
                else yield break;
                // Each IfExists alternative restarts the three deeper searches.
                foreach (IMatchResult childResult in childIterator)
                    {
                    // Resetting newBs here makes the TableName search start from this
                    // alternative's state.
                    newBs = childResult;

                    // Match seq
                    foreach (IMatchResult childResult1 in this.TableNamePropMatcher.MultiMatch(0, compoundCasted.TableName, newBs, ctxt))
                    {
                        // Each TableName alternative restarts the action and new-name searches
                        // from its own state.
                        newBs = childResult1;

                        // Match seq
                        foreach (IMatchResult childResult2 in this.AlterTableActionPropMatcher.MultiMatch(0, compoundCasted.AlterTableAction, newBs, ctxt))
                        {
                            // Each action-list alternative starts its own NewTableName search.
                            newBs = childResult2;

                            // Match Compound
                            foreach (IMatchResult childResult3 in this.NewTableNamePropMatcher.MultiMatchCompound(compoundCasted.NewTableName, newBs, ctxt))
                            {
                                newBs = childResult3;
                                // Every full combination that reaches this point is yielded, so
                                // the number of results is the sum over all branches of the
                                // innermost counts.
                                yield return newBs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(SfAlterTableRename _: ((@`_.IfExists` :A)&amp;(@`_.TableName`
            /// :B)&amp;(@`_.AlterTableAction` :C)&amp;(@`_.NewTableName` :D)))" for sub-patterns A
            /// to D; the option matcher writes its own text for the IfExists clause.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfAlterTableRename _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IfExists` :");
                this.IfExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableName` :");
                this.TableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AlterTableAction` :");
                this.AlterTableActionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NewTableName` :");
                this.NewTableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an alter-table statement node by IfExists, TableName and AlterTableAction, the
        /// same first three checks the rename matcher makes.
        /// </summary>
        public class SfAlterTableStatementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Optional matcher whose Specified flag must agree with the node's IfExists having a
            /// value.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher;
            /// <summary>
            /// Sequence matcher for the table name, applied from index 0.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> TableNamePropMatcher;
            /// <summary>
            /// Sequence matcher for the action list, applied from index 0.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlAlterTableAction> AlterTableActionPropMatcher;

            /// <summary>
            /// Stores the three matchers as given.
            /// </summary>
            public SfAlterTableStatementMatcher(
                Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher,
                Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> TableNamePropMatcher,
                Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlAlterTableAction> AlterTableActionPropMatcher
            ) : base()
            {
                this.IfExistsPropMatcher = IfExistsPropMatcher;
                this.TableNamePropMatcher = TableNamePropMatcher;
                this.AlterTableActionPropMatcher = AlterTableActionPropMatcher;
            }

            /// <summary>
            /// Returns the first failing sub-result, or the combination of the option, table-name
            /// and action results.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(
                Zenletia.Common.AST.ICompound compound)
            {
                if (!(compound is Miberia.SnowFlake.Sql.Ast.SfAlterTableStatement))
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;

                // Compound check
                Miberia.SnowFlake.Sql.Ast.SfAlterTableStatement compoundCasted = (Miberia.SnowFlake.Sql.Ast.SfAlterTableStatement)compound;
                Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult tempResult;

                // Match compound Option Prop
                if(compoundCasted.IfExists.HasValue && this.IfExistsPropMatcher.Specified) tempResult = this.IfExistsPropMatcher.Matcher.MatchCompound(compoundCasted.IfExists.Value);
                else if(!compoundCasted.IfExists.HasValue && !this.IfExistsPropMatcher.Specified) tempResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                else tempResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                // A disagreement between the node's optional IfExists and the matcher's Specified
                // flag fails here before either sequence is examined.
                if (!tempResult.Success) return tempResult;
                    result = result.Combine(tempResult);

                // Match seq
                tempResult = this.TableNamePropMatcher.Match(0, compoundCasted.TableName);
                if (!tempResult.Success)
                    return tempResult;
                result = result.Combine(tempResult);

                // Match seq
                tempResult = this.AlterTableActionPropMatcher.Match(0, compoundCasted.AlterTableAction);
                if (!tempResult.Success)
                    return tempResult;
                result = result.Combine(tempResult);

                return result;
            }

            /// <summary>
            /// Enumerates every state in which the option, the table name and the action list all
            /// match, starting from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is Miberia.SnowFlake.Sql.Ast.SfAlterTableStatement))
                {
                    yield break;
                }

                // Compound check
                Miberia.SnowFlake.Sql.Ast.SfAlterTableStatement compoundCasted = (Miberia.SnowFlake.Sql.Ast.SfAlterTableStatement)compound;
                IMatchResult newBs = currBs;

                // Match compound Option Prop
                IEnumerable<IMatchResult> childIterator;
                // Both absent passes currBs through as one alternative; a present/specified
                // mismatch yields nothing at all.
                if (compoundCasted.IfExists.HasValue && this.IfExistsPropMatcher.Specified) childIterator = this.IfExistsPropMatcher.Matcher.MultiMatchCompound(compoundCasted.IfExists.Value, newBs, ctxt);
                else if (!compoundCasted.IfExists.HasValue && !this.IfExistsPropMatcher.Specified) childIterator = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(newBs);
                else yield break;
                foreach (IMatchResult childResult in childIterator)
                    {
                    newBs = childResult;

                    // Match seq
                    foreach (IMatchResult childResult1 in this.TableNamePropMatcher.MultiMatch(0, compoundCasted.TableName, newBs, ctxt))
                    {
                        newBs = childResult1;

                        // Match seq
                        foreach (IMatchResult childResult2 in this.AlterTableActionPropMatcher.MultiMatch(0, compoundCasted.AlterTableAction, newBs, ctxt))
                        {
                            newBs = childResult2;
                            // Each combination of the three nested searches is yielded as soon as
                            // it is found.
                            yield return newBs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(SfAlterTableStatement _: ((@`_.IfExists` :A)&amp;(@`_.TableName`
            /// :B)&amp;(@`_.AlterTableAction` :C)))" for sub-patterns A, B and C.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfAlterTableStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IfExists` :");
                this.IfExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableName` :");
                this.TableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AlterTableAction` :");
                this.AlterTableActionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a swap action node by its single OtherTableName property.
        /// </summary>
        public class SfAlterTableSwapActionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Compound matcher applied to OtherTableName; it is always consulted.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher OtherTableNamePropMatcher;

            public SfAlterTableSwapActionMatcher(
                Zenletia.Common.Tools.Matching.IMatcher OtherTableNamePropMatcher
            ) : base()
            {
                this.OtherTableNamePropMatcher = OtherTableNamePropMatcher;
            }

            /// <summary>
            /// Succeeds only when the node has the swap type and its OtherTableName matches.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(
                Zenletia.Common.AST.ICompound compound)
            {
                if (!(compound is Miberia.SnowFlake.Sql.Ast.SfAlterTableSwapAction))
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;

                // Compound check
                Miberia.SnowFlake.Sql.Ast.SfAlterTableSwapAction compoundCasted = (Miberia.SnowFlake.Sql.Ast.SfAlterTableSwapAction)compound;
                Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult tempResult;
                
                // Match compound
                tempResult = this.OtherTableNamePropMatcher.MatchCompound(compoundCasted.OtherTableName);
                // The sub-matcher's failure is returned unchanged.
                if (!tempResult.Success)
                    return tempResult;
                result = result.Combine(tempResult);

                return result;
            }

            /// <summary>
            /// Yields each binding state in which OtherTableName matches, starting from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is Miberia.SnowFlake.Sql.Ast.SfAlterTableSwapAction))
                {
                    yield break;
                }

                // Compound check
                Miberia.SnowFlake.Sql.Ast.SfAlterTableSwapAction compoundCasted = (Miberia.SnowFlake.Sql.Ast.SfAlterTableSwapAction)compound;
                // With only one property the incoming state goes straight to the sub-matcher.
                IMatchResult newBs = currBs;
                
                // Match Compound
                foreach (IMatchResult childResult in this.OtherTableNamePropMatcher.MultiMatchCompound(compoundCasted.OtherTableName, newBs, ctxt))
                {
                    newBs = childResult;
                    // Each alternative from the sub-matcher is yielded as is.
                    yield return newBs;
                }
            }

            /// <summary>
            /// With sub-pattern N this writes "(SfAlterTableSwapAction _: ((@`_.OtherTableName`
            /// :N)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfAlterTableSwapAction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OtherTableName` :");
                this.OtherTableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a time-travel clause node by its Keyword atom followed by its TimeTravelOption
        /// compound.
        /// </summary>
        public class SfAtBeforeTimeTravelMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Atom matcher for Keyword; unlike the optional matchers above it has no Specified
            /// flag and is always applied.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;
            /// <summary>
            /// Compound matcher for the time-travel option, applied after the keyword.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher TimeTravelOptionPropMatcher;

            /// <summary>
            /// Stores both matchers in the order they are checked.
            /// </summary>
            public SfAtBeforeTimeTravelMatcher(
                Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher,
                Zenletia.Common.Tools.Matching.IMatcher TimeTravelOptionPropMatcher
            ) : base()
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.TimeTravelOptionPropMatcher = TimeTravelOptionPropMatcher;
            }

            /// <summary>
            /// Checks Keyword with MatchAtom, then TimeTravelOption with MatchCompound, stopping at
            /// the first failure.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(
                Zenletia.Common.AST.ICompound compound)
            {
                if (!(compound is Miberia.SnowFlake.Sql.Ast.SfAtBeforeTimeTravel))
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;

                // Compound check
                Miberia.SnowFlake.Sql.Ast.SfAtBeforeTimeTravel compoundCasted = (Miberia.SnowFlake.Sql.Ast.SfAtBeforeTimeTravel)compound;
                Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult tempResult;

                // Match and mark Atom
                tempResult = this.KeywordPropMatcher.MatchAtom(compoundCasted.Keyword);
                // A failed keyword check returns here, so the option is never examined.
                if (!tempResult.Success)
                    return tempResult;

                result = result.Combine(tempResult);

                // Match Compound
                tempResult = this.TimeTravelOptionPropMatcher.MatchCompound(compoundCasted.TimeTravelOption);
                // The option check runs only after the keyword has succeeded.
                if (!tempResult.Success)
                    return tempResult;

                result = result.Combine(tempResult);
                return result;
            }

            /// <summary>
            /// Enumerates each keyword alternative and, within it, each option alternative,
            /// starting from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is Miberia.SnowFlake.Sql.Ast.SfAtBeforeTimeTravel))
                {
                    yield break;
                }

                // Compound check
                Miberia.SnowFlake.Sql.Ast.SfAtBeforeTimeTravel compoundCasted = (Miberia.SnowFlake.Sql.Ast.SfAtBeforeTimeTravel)compound;
                // Keyword is matched through MultiMatchAtom because it is an atom, not a compound
                // node.
                IMatchResult newBs = currBs;

                // Match and mark Atom
                foreach (IMatchResult childResult in this.KeywordPropMatcher.MultiMatchAtom(compoundCasted.Keyword, newBs, ctxt))
                    {
                    // Each keyword alternative becomes the starting state for the option search.
                    newBs = childResult;

                    // Match Compound
                    foreach (IMatchResult childResult1 in this.TimeTravelOptionPropMatcher.MultiMatchCompound(compoundCasted.TimeTravelOption, newBs, ctxt))
                    {
                        newBs = childResult1;
                        // Yields states where both properties matched; if either search yields
                        // nothing, nothing is yielded for that branch.
                        yield return newBs;
                    }
                }
            }

            /// <summary>
            /// Writes "(SfAtBeforeTimeTravel _: ((@`_.Keyword` :K)&amp;(@`_.TimeTravelOption`
            /// :T)))" for sub-patterns K and T.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfAtBeforeTimeTravel _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TimeTravelOption` :");
                this.TimeTravelOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an autoincrement column option node whose two properties, Expr and OrderOption,
        /// are both optional.
        /// </summary>
        public class SfAutoincrementColumnOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Optional matcher for Expr; its Specified flag must agree with whether Expr has a
            /// value.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher ExprPropMatcher;
            /// <summary>
            /// Optional matcher for OrderOption under the same agreement rule.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher OrderOptionPropMatcher;

            /// <summary>
            /// Stores both option matchers as given.
            /// </summary>
            public SfAutoincrementColumnOptionMatcher(
                Zenletia.Common.Tools.Matching.OptionMatcher ExprPropMatcher,
                Zenletia.Common.Tools.Matching.OptionMatcher OrderOptionPropMatcher
            ) : base()
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.OrderOptionPropMatcher = OrderOptionPropMatcher;
            }

            /// <summary>
            /// Applies the present/specified rule to Expr, then to OrderOption; for example a node
            /// with neither value checked by two unspecified matchers succeeds without calling any
            /// sub-matcher.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(
                Zenletia.Common.AST.ICompound compound)
            {
                if (!(compound is Miberia.SnowFlake.Sql.Ast.SfAutoincrementColumnOption))
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;

                // Compound check
                Miberia.SnowFlake.Sql.Ast.SfAutoincrementColumnOption compoundCasted = (Miberia.SnowFlake.Sql.Ast.SfAutoincrementColumnOption)compound;
                Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult tempResult;

                // Match compound Option Prop
                if(compoundCasted.Expr.HasValue && this.ExprPropMatcher.Specified) tempResult = this.ExprPropMatcher.Matcher.MatchCompound(compoundCasted.Expr.Value);
                else if(!compoundCasted.Expr.HasValue && !this.ExprPropMatcher.Specified) tempResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                else tempResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                // An Expr disagreement returns here, before OrderOption is considered.
                if (!tempResult.Success) return tempResult;
                    result = result.Combine(tempResult);

                // Match compound Option Prop
                if(compoundCasted.OrderOption.HasValue && this.OrderOptionPropMatcher.Specified) tempResult = this.OrderOptionPropMatcher.Matcher.MatchCompound(compoundCasted.OrderOption.Value);
                else if(!compoundCasted.OrderOption.HasValue && !this.OrderOptionPropMatcher.Specified) tempResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                else tempResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                // Same handling for OrderOption; both options must pass for the combined success.
                if (!tempResult.Success) return tempResult;
                    result = result.Combine(tempResult);

                return result;
            }

            /// <summary>
            /// Enumerates matches over two nested optional properties, starting from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is Miberia.SnowFlake.Sql.Ast.SfAutoincrementColumnOption))
                {
                    yield break;
                }

                // Compound check
                Miberia.SnowFlake.Sql.Ast.SfAutoincrementColumnOption compoundCasted = (Miberia.SnowFlake.Sql.Ast.SfAutoincrementColumnOption)compound;
                IMatchResult newBs = currBs;

                // Match compound Option Prop
                IEnumerable<IMatchResult> childIterator;
                // Expr mismatch ends the enumeration with no results; both absent passes currBs
                // through once.
                if (compoundCasted.Expr.HasValue && this.ExprPropMatcher.Specified) childIterator = this.ExprPropMatcher.Matcher.MultiMatchCompound(compoundCasted.Expr.Value, newBs, ctxt);
                else if (!compoundCasted.Expr.HasValue && !this.ExprPropMatcher.Specified) childIterator = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(newBs);
                else yield break;
                foreach (IMatchResult childResult in childIterator)
                {
                    newBs = childResult;

                    // Match compound Option Prop
                    IEnumerable<IMatchResult> childIterator1;
                    // The OrderOption agreement check does not depend on the Expr alternative, so
                    // a mismatch here ends the whole enumeration on the first Expr alternative.
                    if (compoundCasted.OrderOption.HasValue && this.OrderOptionPropMatcher.Specified) childIterator1 = this.OrderOptionPropMatcher.Matcher.MultiMatchCompound(compoundCasted.OrderOption.Value, newBs, ctxt);
                    else if (!compoundCasted.OrderOption.HasValue && !this.OrderOptionPropMatcher.Specified) childIterator1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(newBs);
                    else yield break;
                    // Each OrderOption alternative continues from the state of the current Expr
                    // alternative.
                    foreach (IMatchResult childResult1 in childIterator1)
                    {
                        newBs = childResult1;
                        // Yields states in which both options matched; with both options absent
                        // this is exactly currBs once.
                        yield return newBs;
                    }
                }
            }

            /// <summary>
            /// Writes "(SfAutoincrementColumnOption _: ((@`_.Expr` :E)&amp;(@`_.OrderOption`
            /// :O)))", with each option matcher writing its own clause text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfAutoincrementColumnOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OrderOption` :");
                this.OrderOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class SfCloneTableSourceMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Compound matcher for the node's CloneStatement property.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher CloneStatementPropMatcher;

            /// <summary>
            /// Stores the CloneStatement matcher as given.
            /// </summary>
            public SfCloneTableSourceMatcher(
                Zenletia.Common.Tools.Matching.IMatcher CloneStatementPropMatcher
            ) : base()
            {
                this.CloneStatementPropMatcher = CloneStatementPropMatcher;
            }

            /// <summary>
            /// Succeeds only for a clone table source node whose CloneStatement matches the stored
            /// matcher.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(
                Zenletia.Common.AST.ICompound compound)
            {
                if (!(compound is Miberia.SnowFlake.Sql.Ast.SfCloneTableSource))
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;

                // Compound check
                Miberia.SnowFlake.Sql.Ast.SfCloneTableSource compoundCasted = (Miberia.SnowFlake.Sql.Ast.SfCloneTableSource)compound;
                Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult tempResult;
                
                // Match compound
                tempResult = this.CloneStatementPropMatcher.MatchCompound(compoundCasted.CloneStatement);
                // The sub-matcher's failure is returned unchanged, otherwise it is folded into the
                // initial success.
                if (!tempResult.Success)
                    return tempResult;
                result = result.Combine(tempResult);

                // Carries the single CloneStatement result combined with the initial success.
                return result;
            }

        }

    }
}
