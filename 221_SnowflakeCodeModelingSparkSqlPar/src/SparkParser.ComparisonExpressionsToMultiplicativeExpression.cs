/*
 * Adds grammar rules to the base SqlParser by overriding and extending its rule methods, all built
 * on one backtracking pattern. A rule allocates a cursor on its fragment, records the root index,
 * calls Save and parses a sub-rule in a child fragment. On success it calls Sync, Commit and
 * SyncParent and returns. On failure it calls Rollback and resets to the root index before trying
 * the next alternative. Alternatives run in a fixed order, the first success wins, and when all
 * fail most overrides defer to the base class rule. DataSourceOptions sets the shared IsDataSource
 * flag, and ArgumentRule reads it to decide whether to try BinaryArgument.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Snowflake.CodeModeling.Spark.Sql.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

namespace Snowflake.CodeModeling.Spark.Sql.Parser
{
    public partial class SparkParser : SqlParser
    {
        /// <summary>
        /// Tries operators after the left operand l, each needing a following Expression: first ==,
        /// then ===, then a single token checked against %, RLIKE and IS in turn. For l = a and
        /// input == b, the first block matches ==, parses b and returns CreateDoubleBinaryExpr(a,
        /// ==, b). If no alternative gets a right-hand expression, the base rule receives the same
        /// l and fragment.
        /// </summary>
        protected override SqlExpr ComparisonExpressions(SqlExpr l, in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var rootIndex = 0;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    var oper = cursor.c.Value;
                    if (oper != null && oper.MλMatch<RObjectType>(Tokens._DOUBLEEQUAL, this, default(RObjectType)))
                    {
                        MλMatched(oper);
                        // The checkpoint is taken just after the operator, so a failing right-hand
                        // Expression is undone by the Rollback below.
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        var right = Expression(in fragment);
                        if (!right.MλIsFail())
                        {
                            // On success the child fragment's progress is synced into this cursor
                            // and the checkpoint is dropped. The position is then pushed up to the
                            // parent fragment, so the caller sees both the operator and the right
                            // operand as consumed.
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateDoubleBinaryExpr(l, oper, right);
                        }
                        cursor.c.Rollback();
                    }
                    else
                        MλFailed(oper);
                }
            }
            // Only failed paths reach this reset, because success returns above; it puts the next
            // block back on the same starting token.
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    var oper = cursor.c.Value;
                    if (oper != null && oper.MλMatch<RObjectType>(Tokens._TRIPLEEQUAL, this, default(RObjectType)))
                    {
                        MλMatched(oper);
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        var right = Expression(in fragment);
                        if (!right.MλIsFail())
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            // === builds its node through its own factory, separate from ==, even
                            // though the parsing steps are identical.
                            return CreateTripleBinaryExpr(l, oper, right);
                        }
                        cursor.c.Rollback();
                    }
                    else
                        MλFailed(oper);
                }
            }
            cursor.c.Reset(rootIndex);

            // Operators tried in order: %, RLIKE, IS
            var firstOperator = 0;
            // The last three operators share one token read: the cursor steps once, Save records
            // that position, and the loop tests that same token against each operator.
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // An empty remainder means no operator can follow l, so the base rule decides.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return base.ComparisonExpressions(l, in s);
                }
                cursor.c.Save();
            }
            else
            {
                cursor.c.Reset(rootIndex);
                return base.ComparisonExpressions(l, in s);
            }

            // firstOperator is 0, so all three alternatives are tried; alternative 2 falls to the
            // default arm and tests IS.
            for (var alternative = firstOperator; alternative < 3; alternative++)
            {
                var oper = cursor.c.Value;
                var matched = oper != null && alternative switch
                {
                    0 => oper.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._PERC, this, default(RObjectType)),
                    1 => oper.MλMatch<RObjectType>(Tokens._RLIKE, this, default(RObjectType)),
                    _ => oper.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._IS, this, default(RObjectType))
                };
                // A mismatch reports the token through MλFailed and moves on without moving the
                // cursor, so the next alternative tests the same token.
                if (!matched)
                {
                    MλFailed(oper);
                    continue;
                }
                MλMatched(oper);
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var right = Expression(in fragment);
                if (!right.MλIsFail())
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateBinaryExpression(l, oper, right);
                }
                // Rollback undoes the Save taken after the operator, then Restore is called so the
                // next alternative reads the same token again.
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            // After all three fail, Rollback drops the Save taken after the single step, and Reset
            // returns to the root before deferring to base.
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return base.ComparisonExpressions(l, in s);
        }

        /// <summary>
        /// Tries eight alter-table action rules in a fixed order and returns the first that parses,
        /// otherwise the base rule. Order matters: an earlier rule that succeeds is returned even
        /// if a later one could consume more tokens. InitWithPartition, which needs a leading
        /// PartitionClause, is tried before SetLocation.
        /// </summary>
        protected override SqlAlterTableAction AlterTableAction(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var rootIndex = 0;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var addPartition = AddPartition(in fragment);
                if (!addPartition.MλIsFail())
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return addPartition;
                }
                cursor.c.Rollback();
            }
            // Each failed attempt resets to the same root index, so every alternative starts from
            // the first token of s.
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var dropAction = DropTableAlterAction(in fragment);
                if (!dropAction.MλIsFail())
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return dropAction;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var partitionAction = InitWithPartition(in fragment);
                if (!partitionAction.MλIsFail())
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return partitionAction;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var setLocation = SetLocation(in fragment);
                if (!setLocation.MλIsFail())
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return setLocation;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var recoverPartitions = RecoverPartitions(in fragment);
                if (!recoverPartitions.MλIsFail())
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return recoverPartitions;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var setSerde = SetSerde(in fragment);
                if (!setSerde.MλIsFail())
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return setSerde;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var setRowFilter = SetRowFilter(in fragment);
                if (!setRowFilter.MλIsFail())
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return setRowFilter;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var alterColumn = AlterColumnDefinition(in fragment);
                if (!alterColumn.MλIsFail())
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return alterColumn;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(rootIndex);

            // The base class parses the action only when none of the eight rules match.
            return base.AlterTableAction(in s);
        }

        /// <summary>
        /// Tries DataSourceOptions (a UsingName followed by Options) before the base view
        /// specification. A successful parse also leaves IsDataSource set, as assigned inside
        /// DataSourceOptions.
        /// </summary>
        protected override ISqlViewSpecification ViewSpecification(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var options = DataSourceOptions(in fragment);
                if (!options.MλIsFail())
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return options;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(rootIndex);
            return base.ViewSpecification(in s);
        }

        /// <summary>
        /// Tries BinaryArgument only while IsDataSource is true, which DataSourceOptions sets after
        /// a UsingName parses; when the flag is false or BinaryArgument fails, the base argument
        /// rule runs. This file only ever assigns true to the flag.
        /// </summary>
        protected override SqlArgumentBase ArgumentRule(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var rootIndex = 0;
            if (IsDataSource)
            {
                if (s.MλAlloc(ref cursor))
                {
                    rootIndex = cursor.c.RootIndex;
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    var argument = BinaryArgument(in fragment);
                    if (!argument.MλIsFail())
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return argument;
                    }
                    cursor.c.Rollback();
                }
                cursor.c.Reset(rootIndex);
            }
            return base.ArgumentRule(in s);
        }

        /// <summary>
        /// Parses UsingName and then Options as two separately committed steps and builds the node
        /// from both. When either part fails, it resets to the root index and returns null.
        /// </summary>
        protected virtual SparkDataSourceOptions DataSourceOptions(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var usingName = UsingName(in fragment);
                if (usingName.MλIsFail())
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // The flag is set before Options is parsed, so any ArgumentRule reached while
                    // parsing the options takes the BinaryArgument branch.
                    IsDataSource = true;
                    // A second Save isolates the Options attempt: its Rollback undoes only
                    // Options, and the Reset below then returns to the start, discarding UsingName
                    // as well.
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    var options = Options(in fragment);
                    if (options.MλIsFail())
                        cursor.c.Rollback();
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateDataSourceOptions(usingName, options);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses a NameExpr followed by a name or literal and combines them with
        /// CreateBinaryArgument. Both parts must succeed; otherwise the cursor returns to the root
        /// and null is returned.
        /// </summary>
        protected virtual SqlArgumentBase BinaryArgument(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var name = NameExpr(in fragment);
                if (name.MλIsFail())
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    var value = NameExprOrLiteralExpr(in fragment);
                    if (value.MλIsFail())
                        cursor.c.Rollback();
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateBinaryArgument(name, value);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses a PartitionClause and passes the resulting node into RenameOrSetLocation, which
        /// parses the rest of the action; that action is the result. It returns null if either step
        /// fails.
        /// </summary>
        protected virtual SqlAlterTableAction InitWithPartition(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var partition = PartitionClause(in fragment);
                if (partition.MλIsFail())
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    var action = RenameOrSetLocation(partition, in fragment);
                    if (action.MλIsFail())
                        cursor.c.Rollback();
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return action;
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Folds a chain of DIV operators onto l from left to right. For a DIV b DIV c, the first
        /// pass builds CreateIntegerDivision(a, DIV, b), which becomes l, and the second wraps that
        /// with c. Each right side is a full Expression. If no step completes, the base rule runs
        /// with the unchanged l.
        /// </summary>
        protected override SqlExpr MultiplicativeExpression(SqlExpr l, in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var rootIndex = 0;
            var divided = false;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                while (true)
                {
                    // A checkpoint per iteration lets a step that stops at the operator or its
                    // operand be undone by the Rollback after the loop. This leaves the cursor
                    // just after the last completed division.
                    cursor.c.Save();
                    if (!cursor.c.MoveNext())
                        break;
                    var oper = cursor.c.Value;
                    if (oper == null || !oper.MλMatch<RObjectType>(Tokens._DIV, this, default(RObjectType)))
                    {
                        MλFailed(oper);
                        break;
                    }
                    MλMatched(oper);
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    var right = Expression(in fragment);
                    // With no right operand, the inner Rollback drops the operand attempt, and the
                    // pending loop-top checkpoint later gives back the DIV token too.
                    if (right.MλIsFail())
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    var division = CreateIntegerDivision(l, oper, right);
                    // A failed node build breaks while the loop-top checkpoint is still pending,
                    // so the Rollback after the loop returns to before this DIV.
                    if (division.MλIsFail())
                        break;
                    l = division;
                    divided = true;
                    // This second Commit drops the loop-top checkpoint, so the completed step
                    // survives the final Rollback.
                    cursor.c.Commit();
                }
                cursor.c.Rollback();
                // When at least one division was built, the reached position is pushed to the
                // parent and the folded expression is returned; otherwise the cursor resets and
                // the base rule handles l.
                if (divided)
                {
                    cursor.c.SyncParent();
                    return l;
                }
            }
            cursor.c.Reset(rootIndex);
            return base.MultiplicativeExpression(l, in s);
        }
    }
}
