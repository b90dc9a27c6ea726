namespace Miberia.Ora.Parser
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using Zenletia.Parsers.Coco;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Parser;
    using Miberia.AnsiSql.Parser;
    using Miberia.AnsiSql.AST;
    using Miberia.Ora.Sql.Ast;
    using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
    
    /// <summary>
    /// Class for the Oracle parser.
    /// </summary>
    public partial class OraParser : SqlParser
    {
        protected virtual OraJsonValueOnErrorEmptyClause JsonValueOnErrorClause(in Fragment<Token> s)
        {
            const int KeywordStep = 0;
            const int TailStep = 1;
            const int RetryStep = 2;
            const int AlternativeStep = 3;

            var c = default(CursorForFragment<Token>);
            uint r = 0;
            var root0 = 0;
            Token keyword = null!;
            SqlLiteral literal = null!;
            SqlLiteral savedLiteral = literal;
            Token onToken = null!;
            Token errorToken = null!;
            int step;

            if (!s.MλAlloc(ref c))
            {
                step = RetryStep;
            }
            else
            {
                root0 = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(root0);
                    return null;
                }

                c.c.Save();
                if ((object)(c.c.Value) != null && c.c.Value.MλMatch(SqlTokens._ERROR, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    step = KeywordStep;
                }
                else
                {
                    this.MλFailed(c.c.Value);
                    step = AlternativeStep;
                }
            }

            while (true)
            {
                switch (step)
                {
                    case KeywordStep:
                        keyword = c.c.Value;
                        c.c.Save();
                        r &= ~1u;
                        savedLiteral = literal;
                        c.c.Save();
                        var literalFragment = c.c.CreateFragment();
                        var parsedLiteral = Literal(ref literalFragment);
                        if (parsedLiteral.MλIsFail())
                        {
                            c.c.Rollback();
                            step = RetryStep;
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            literal = parsedLiteral;
                            step = TailStep;
                        }
                        break;

                    case TailStep:
                        if (c.c.MoveNext())
                        {
                            if ((object)(c.c.Value) == null || !c.c.Value.MλMatch(SqlTokens._ON, this, default(RObjectType)))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                onToken = c.c.Value;
                                if (c.c.MoveNext())
                                {
                                    if ((object)(c.c.Value) == null || !c.c.Value.MλMatch(SqlTokens._ERROR, this, default(RObjectType)))
                                    {
                                        this.MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(c.c.Value);
                                        errorToken = c.c.Value;
                                        c.c.SyncParent();
                                        return CreateJsonValueOnErrorClause(keyword, literal, onToken, errorToken);
                                    }
                                }
                            }
                        }

                        step = RetryStep;
                        break;

                    case RetryStep:
                        if ((r & 1u) == 0u)
                        {
                            r |= 1u;
                            c.c.Restore();
                            literal = savedLiteral;
                            step = TailStep;
                        }
                        else
                        {
                            c.c.Rollback();
                            c.c.Restore();
                            step = AlternativeStep;
                        }
                        break;

                    case AlternativeStep:
                        if ((r & 2u) == 0u)
                        {
                            r |= 2u;
                            if ((object)(c.c.Value) != null && c.c.Value.MλMatch(SqlTokens._NULL, this, default(RObjectType)))
                            {
                                this.MλMatched(c.c.Value);
                                step = KeywordStep;
                                break;
                            }

                            this.MλFailed(c.c.Value);
                        }

                        if ((r & 4u) == 0u)
                        {
                            r |= 4u;
                            if ((object)(c.c.Value) != null && c.c.Value.MλMatch(SqlTokens._DEFAULT, this, default(RObjectType)))
                            {
                                this.MλMatched(c.c.Value);
                                step = KeywordStep;
                                break;
                            }

                            this.MλFailed(c.c.Value);
                        }

                        c.c.Rollback();
                        c.c.Reset(root0);
                        return null;
                }
            }
        }
        
        protected virtual OraJsonValueOnErrorEmptyClause JsonValueOnEmptyClause(in Fragment<Token> s)
        {
            const int KeywordStep = 0;
            const int TailStep = 1;
            const int RetryStep = 2;
            const int AlternativeStep = 3;

            var c = default(CursorForFragment<Token>);
            uint r = 0;
            var root0 = 0;
            Token keyword = null!;
            SqlLiteral literal = null!;
            SqlLiteral savedLiteral = literal;
            Token onToken = null!;
            Token emptyToken = null!;
            int step;

            if (!s.MλAlloc(ref c))
            {
                step = RetryStep;
            }
            else
            {
                root0 = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(root0);
                    return null;
                }

                c.c.Save();
                if ((object)(c.c.Value) != null && c.c.Value.MλMatch(SqlTokens._ERROR, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    step = KeywordStep;
                }
                else
                {
                    this.MλFailed(c.c.Value);
                    step = AlternativeStep;
                }
            }

            while (true)
            {
                switch (step)
                {
                    case KeywordStep:
                        keyword = c.c.Value;
                        c.c.Save();
                        r &= ~1u;
                        savedLiteral = literal;
                        c.c.Save();
                        var literalFragment = c.c.CreateFragment();
                        var parsedLiteral = Literal(ref literalFragment);
                        if (parsedLiteral.MλIsFail())
                        {
                            c.c.Rollback();
                            step = RetryStep;
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            literal = parsedLiteral;
                            step = TailStep;
                        }
                        break;

                    case TailStep:
                        if (c.c.MoveNext())
                        {
                            if ((object)(c.c.Value) == null || !c.c.Value.MλMatch(SqlTokens._ON, this, default(RObjectType)))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                onToken = c.c.Value;
                                if (c.c.MoveNext())
                                {
                                    if ((object)(c.c.Value) == null || !c.c.Value.MλMatch(SqlTokens._EMPTY, this, default(RObjectType)))
                                    {
                                        this.MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(c.c.Value);
                                        emptyToken = c.c.Value;
                                        c.c.SyncParent();
                                        return CreateJsonValueOnEmptyClause(keyword, literal, onToken, emptyToken);
                                    }
                                }
                            }
                        }

                        step = RetryStep;
                        break;

                    case RetryStep:
                        if ((r & 1u) == 0u)
                        {
                            r |= 1u;
                            c.c.Restore();
                            literal = savedLiteral;
                            step = TailStep;
                        }
                        else
                        {
                            c.c.Rollback();
                            c.c.Restore();
                            step = AlternativeStep;
                        }
                        break;

                    case AlternativeStep:
                        if ((r & 2u) == 0u)
                        {
                            r |= 2u;
                            if ((object)(c.c.Value) != null && c.c.Value.MλMatch(SqlTokens._NULL, this, default(RObjectType)))
                            {
                                this.MλMatched(c.c.Value);
                                step = KeywordStep;
                                break;
                            }

                            this.MλFailed(c.c.Value);
                        }

                        if ((r & 4u) == 0u)
                        {
                            r |= 4u;
                            if ((object)(c.c.Value) != null && c.c.Value.MλMatch(SqlTokens._DEFAULT, this, default(RObjectType)))
                            {
                                this.MλMatched(c.c.Value);
                                step = KeywordStep;
                                break;
                            }

                            this.MλFailed(c.c.Value);
                        }

                        c.c.Rollback();
                        c.c.Reset(root0);
                        return null;
                }
            }
        }
        
        protected virtual OraJsonValueOnMismatchClause JsonValueOnMismatchClause(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            uint r = 0;
            var root0 = 0;
            Token keyword = null!;
            Token onToken = null!;
            Token mismatchToken = null!;
            OraJsonValueOnMismatchValues values = null!;

            if (!s.MλAlloc(ref c))
            {
                c.c.Reset(root0);
                return null;
            }

            root0 = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                c.c.Reset(root0);
                return null;
            }

            c.c.Save();
            var keywordMatched = (object)(c.c.Value) != null && c.c.Value.MλMatch(SqlTokens._IGNORE_, this, default(RObjectType));
            if (keywordMatched)
            {
                this.MλMatched(c.c.Value);
            }
            else
            {
                this.MλFailed(c.c.Value);
            }

            while (true)
            {
                if (keywordMatched)
                {
                    keyword = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if ((object)(c.c.Value) == null || !c.c.Value.MλMatch(SqlTokens._ON, this, default(RObjectType)))
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            onToken = c.c.Value;
                            if (c.c.MoveNext())
                            {
                                if ((object)(c.c.Value) == null || !c.c.Value.MλMatch(Tokens._MISMATCH, this, default(RObjectType)))
                                {
                                    this.MλFailed(c.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    mismatchToken = c.c.Value;
                                    c.c.Save();
                                    c.c.Save();
                                    var valuesFragment = c.c.CreateFragment();
                                    var parsedValues = JsonValueOnMismatchValues(in valuesFragment);
                                    if (parsedValues.MλIsFail())
                                    {
                                        c.c.Rollback();
                                        c.c.Restore();
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        values = parsedValues;
                                    }

                                    c.c.SyncParent();
                                    return CreateJsonValueOnMismatchClause(keyword, onToken, mismatchToken, values);
                                }
                            }
                        }
                    }

                    c.c.Restore();
                    keywordMatched = false;
                }

                if ((r & 2u) == 0u)
                {
                    r |= 2u;
                    if ((object)(c.c.Value) != null && c.c.Value.MλMatch(SqlTokens._ERROR, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        keywordMatched = true;
                        continue;
                    }

                    this.MλFailed(c.c.Value);
                }

                if ((r & 4u) == 0u)
                {
                    r |= 4u;
                    if ((object)(c.c.Value) != null && c.c.Value.MλMatch(SqlTokens._NULL, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        keywordMatched = true;
                        continue;
                    }

                    this.MλFailed(c.c.Value);
                }

                c.c.Rollback();
                c.c.Reset(root0);
                return null;
            }
        }
        
        protected virtual OraJsonValueOnMismatchValues JsonValueOnMismatchValues(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var root0 = 0;
            Token leftParen = null!;
            IList<OraOnMismatchValue> values = null!;
            IList<Token> separators = null!;
            Token rightParen = null!;

            if (s.MλAlloc(ref c))
            {
                root0 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if ((object)(c.c.Value) == null || !c.c.Value.MλMatch(SqlTokens._LPAR, this, default(RObjectType)))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        leftParen = c.c.Value;
                        c.c.Save();
                        var listFragment = c.c.CreateFragment();
                        if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq<OraOnMismatchValue, OraParser>(
                            this,
                            ref listFragment,
                            new SequenceElementParser<OraOnMismatchValue, OraParser>((p, s) => p.OnMismatchValue(s)),
                            SqlTokens._COMMA,
                            ref values,
                            ref separators,
                            false,
                            1,
                            int.MaxValue)))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            if (c.c.MoveNext())
                            {
                                if ((object)(c.c.Value) == null || !c.c.Value.MλMatch(SqlTokens._RPAR, this, default(RObjectType)))
                                {
                                    this.MλFailed(c.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    rightParen = c.c.Value;
                                    c.c.SyncParent();
                                    return CreateJsonValueOnMismatchValues(leftParen, values, separators, rightParen);
                                }
                            }
                        }
                    }
                }
            }

            c.c.Reset(root0);
            return null;
        }
        
        protected virtual OraOnMismatchValue OnMismatchValue(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var root0 = 0;
            Token missingToken = null!;
            Token missingDataToken = null!;

            if (s.MλAlloc(ref c))
            {
                root0 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if ((object)(c.c.Value) == null || !c.c.Value.MλMatch(Tokens._MISSING, this, default(RObjectType)))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        missingToken = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if ((object)(c.c.Value) == null || !c.c.Value.MλMatch(SqlTokens._DATA, this, default(RObjectType)))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                missingDataToken = c.c.Value;
                                c.c.SyncParent();
                                return CreateMissingData(missingToken, missingDataToken);
                            }
                        }
                    }
                }
            }

            c.c.Reset(root0);

            Token extraToken = null!;
            Token extraDataToken = null!;
            if (s.MλAlloc(ref c))
            {
                root0 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if ((object)(c.c.Value) == null || !c.c.Value.MλMatch(Tokens._EXTRA, this, default(RObjectType)))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        extraToken = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if ((object)(c.c.Value) == null || !c.c.Value.MλMatch(SqlTokens._DATA, this, default(RObjectType)))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                extraDataToken = c.c.Value;
                                c.c.SyncParent();
                                return CreateExtraData(extraToken, extraDataToken);
                            }
                        }
                    }
                }
            }

            c.c.Reset(root0);

            Token typeToken = null!;
            Token errorToken = null!;
            if (s.MλAlloc(ref c))
            {
                root0 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if ((object)(c.c.Value) == null || !c.c.Value.MλMatch(SqlTokens._TYPE, this, default(RObjectType)))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        typeToken = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if ((object)(c.c.Value) == null || !c.c.Value.MλMatch(SqlTokens._ERROR, this, default(RObjectType)))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                errorToken = c.c.Value;
                                c.c.SyncParent();
                                return CreateTypeError(typeToken, errorToken);
                            }
                        }
                    }
                }
            }

            c.c.Reset(root0);
            return null;
        }
        
        protected virtual Choice<SqlMinMaxValueKeyword, SqlExpr> VersionsClauseValue(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var root0 = 0;

            if (s.MλAlloc(ref c))
            {
                root0 = c.c.RootIndex;
                c.c.Save();
                var keywordFragment = c.c.CreateFragment();
                var keyword = MinMaxValueKeyword(ref keywordFragment);
                if (keyword.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return (Choice<SqlMinMaxValueKeyword, SqlExpr>)keyword;
                }
            }

            c.c.Reset(root0);

            if (s.MλAlloc(ref c))
            {
                root0 = c.c.RootIndex;
                c.c.Save();
                var expressionFragment = c.c.CreateFragment();
                var expression = Expression(ref expressionFragment);
                if (expression.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return (Choice<SqlMinMaxValueKeyword, SqlExpr>)expression;
                }
            }

            c.c.Reset(root0);
            return default;
        }
    }
}
