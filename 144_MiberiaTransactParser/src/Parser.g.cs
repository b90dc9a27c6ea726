using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using TSqlTokens = Miberia.AnsiSql.Parser.Tokens;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {
        protected Choice<SqlLiteralExpr, TSqlPartitionAll> PartitionValue(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var expression = this.LiteralExpression(ref fragment);
                if (MatcherOps.MλIsFail(expression))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    if (expression is SqlLiteralExpr literal)
                    {
                        cursor.c.SyncParent();
                        return (Choice<SqlLiteralExpr, TSqlPartitionAll>)literal;
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch(TSqlTokens._ALL, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        var allToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        return (Choice<SqlLiteralExpr, TSqlPartitionAll>)CreatePartitionAll(allToken);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return default(Choice<SqlLiteralExpr, TSqlPartitionAll>);
        }

        protected virtual TSqlParenthesizedSelect ParenthesizedSelect(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch(TSqlTokens._LPAR, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        var leftParen = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch(TSqlTokens._SELECT, this, default(RObjectType)))
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                var selectToken = cursor.c.Value;
                                cursor.c.Save();
                                var fragment = cursor.c.CreateFragment();
                                var query = this.Select(selectToken, ref fragment);
                                if (MatcherOps.MλIsFail(query))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    if (query is SqlSetQuery setQuery)
                                    {
                                        cursor.c.Save();
                                        fragment = cursor.c.CreateFragment();
                                        var operatorQuery = this.SetOperatorQueryExpression((ISqlSetQuery)setQuery, ref fragment);
                                        if (MatcherOps.MλIsFail(operatorQuery))
                                        {
                                            cursor.c.Rollback();
                                        }
                                        else
                                        {
                                            cursor.c.Sync();
                                            cursor.c.Commit();
                                            if (cursor.c.MoveNext())
                                            {
                                                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(TSqlTokens._RPAR, this, default(RObjectType)))
                                                {
                                                    this.MλFailed(cursor.c.Value);
                                                }
                                                else
                                                {
                                                    this.MλMatched(cursor.c.Value);
                                                    var rightParen = cursor.c.Value;

                                                    cursor.c.Save();
                                                    cursor.c.Save();
                                                    fragment = cursor.c.CreateFragment();
                                                    var orderBy = this.OrderBy(ref fragment);
                                                    if (MatcherOps.MλIsFail(orderBy))
                                                    {
                                                        cursor.c.Rollback();
                                                        cursor.c.Restore();
                                                        orderBy = null;
                                                    }
                                                    else
                                                    {
                                                        cursor.c.Sync();
                                                        cursor.c.Commit();
                                                    }

                                                    cursor.c.Save();
                                                    cursor.c.Save();
                                                    fragment = cursor.c.CreateFragment();
                                                    var offset = this.ResultOffsetClause(ref fragment);
                                                    if (MatcherOps.MλIsFail(offset))
                                                    {
                                                        cursor.c.Rollback();
                                                        cursor.c.Restore();
                                                        offset = null;
                                                    }
                                                    else
                                                    {
                                                        cursor.c.Sync();
                                                        cursor.c.Commit();
                                                    }

                                                    cursor.c.Save();
                                                    cursor.c.Save();
                                                    fragment = cursor.c.CreateFragment();
                                                    var fetch = this.FetchFirstClause(ref fragment);
                                                    if (MatcherOps.MλIsFail(fetch))
                                                    {
                                                        cursor.c.Rollback();
                                                        cursor.c.Restore();
                                                        fetch = null;
                                                    }
                                                    else
                                                    {
                                                        cursor.c.Sync();
                                                        cursor.c.Commit();
                                                    }

                                                    cursor.c.SyncParent();
                                                    return CreateParenthesizedSelect(leftParen, operatorQuery, rightParen, orderBy, offset, fetch);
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
            cursor.c.Reset(rootIndex);
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch(TSqlTokens._LPAR, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        var leftParen = cursor.c.Value;
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        var innerSelect = this.ParenthesizedSelect(in fragment);
                        if (MatcherOps.MλIsFail(innerSelect))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            var operatorQuery = this.SetOperatorQueryExpression((ISqlSetQuery)innerSelect, ref fragment);
                            if (MatcherOps.MλIsFail(operatorQuery))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                if (cursor.c.MoveNext())
                                {
                                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch(TSqlTokens._RPAR, this, default(RObjectType)))
                                    {
                                        this.MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(cursor.c.Value);
                                        var rightParen = cursor.c.Value;

                                        cursor.c.Save();
                                        cursor.c.Save();
                                        fragment = cursor.c.CreateFragment();
                                        var orderBy = this.OrderBy(ref fragment);
                                        if (MatcherOps.MλIsFail(orderBy))
                                        {
                                            cursor.c.Rollback();
                                            cursor.c.Restore();
                                            orderBy = null;
                                        }
                                        else
                                        {
                                            cursor.c.Sync();
                                            cursor.c.Commit();
                                        }

                                        cursor.c.Save();
                                        cursor.c.Save();
                                        fragment = cursor.c.CreateFragment();
                                        var offset = this.ResultOffsetClause(ref fragment);
                                        if (MatcherOps.MλIsFail(offset))
                                        {
                                            cursor.c.Rollback();
                                            cursor.c.Restore();
                                            offset = null;
                                        }
                                        else
                                        {
                                            cursor.c.Sync();
                                            cursor.c.Commit();
                                        }

                                        cursor.c.Save();
                                        cursor.c.Save();
                                        fragment = cursor.c.CreateFragment();
                                        var fetch = this.FetchFirstClause(ref fragment);
                                        if (MatcherOps.MλIsFail(fetch))
                                        {
                                            cursor.c.Rollback();
                                            cursor.c.Restore();
                                            fetch = null;
                                        }
                                        else
                                        {
                                            cursor.c.Sync();
                                            cursor.c.Commit();
                                        }

                                        cursor.c.SyncParent();
                                        return CreateParenthesizedSelect(leftParen, operatorQuery, rightParen, orderBy, offset, fetch);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        protected TSqlCreateStatisticsStatement CreateStatisticsStatement(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch(TSqlTokens._CREATE, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        var createToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch(TSqlTokens._STATISTICS, this, default(RObjectType)))
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                var statisticsToken = cursor.c.Value;
                                cursor.c.Save();
                                var fragment = cursor.c.CreateFragment();
                                var statisticsName = this.Name(ref fragment);
                                if (MatcherOps.MλIsFail(statisticsName))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    if (cursor.c.MoveNext())
                                    {
                                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch(TSqlTokens._ON, this, default(RObjectType)))
                                        {
                                            this.MλFailed(cursor.c.Value);
                                        }
                                        else
                                        {
                                            this.MλMatched(cursor.c.Value);
                                            var onToken = cursor.c.Value;
                                            cursor.c.Save();
                                            fragment = cursor.c.CreateFragment();
                                            var tableName = this.Name(ref fragment);
                                            if (MatcherOps.MλIsFail(tableName))
                                            {
                                                cursor.c.Rollback();
                                            }
                                            else
                                            {
                                                cursor.c.Sync();
                                                cursor.c.Commit();
                                                cursor.c.Save();
                                                fragment = cursor.c.CreateFragment();
                                                var columns = this.ColumnNameList(ref fragment);
                                                if (MatcherOps.MλIsFail(columns))
                                                {
                                                    cursor.c.Rollback();
                                                }
                                                else
                                                {
                                                    cursor.c.Sync();
                                                    cursor.c.Commit();

                                                    cursor.c.Save();
                                                    cursor.c.Save();
                                                    fragment = cursor.c.CreateFragment();
                                                    var where = this.WhereClause(ref fragment);
                                                    if (MatcherOps.MλIsFail(where))
                                                    {
                                                        cursor.c.Rollback();
                                                        cursor.c.Restore();
                                                        where = null;
                                                    }
                                                    else
                                                    {
                                                        cursor.c.Sync();
                                                        cursor.c.Commit();
                                                    }

                                                    cursor.c.Save();
                                                    cursor.c.Save();
                                                    fragment = cursor.c.CreateFragment();
                                                    var with = this.UpdateStatisticsWith(in fragment);
                                                    if (MatcherOps.MλIsFail(with))
                                                    {
                                                        cursor.c.Rollback();
                                                        cursor.c.Restore();
                                                        with = null;
                                                    }
                                                    else
                                                    {
                                                        cursor.c.Sync();
                                                        cursor.c.Commit();
                                                    }

                                                    cursor.c.SyncParent();
                                                    return CreateCreateStatisticsStatement(createToken, statisticsToken, statisticsName, onToken, tableName, columns, where, with);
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
            cursor.c.Reset(rootIndex);
            return null;
        }
    }
}
