/*
 * Parses T-SQL index option clauses: each rule reads tokens from a Fragment through a cursor and
 * either builds an AST node through its Create… factory or returns default. Every rule allocates a
 * cursor and records its root index. It then matches single tokens with MoveNext and MλMatch, or
 * hands a child fragment to a sub-rule such as Name, Expression, LiteralExpression,
 * DataCompression, XMLCompression or FillFactor. Each sub-rule call is bracketed by Save, then
 * Rollback on failure or Sync and Commit on success. A successful rule calls SyncParent just
 * before building its node, while failed branches fall through to Reset(rootIndex), and in this
 * file only FileStreamOn falls back to TryRecover after that.
 */
namespace Miberia.Transact.Parser
{
    using System.Collections.Generic;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers.Coco;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Parser;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Miberia.Transact.Sql.Ast;
    using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
    using ObjectFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

    /// <summary>
    /// This class implements a parser able to not only recognize input
    /// sentences derived from the grammar but also to build the abstract
    /// syntax tree of the input.
    /// </summary>
    public partial class TSqlParser : SqlParser
    {
        /// <summary>
        /// Matches a name, an equals token, an opening parenthesis, a comma-separated list of
        /// expressions and a closing parenthesis, then passes every piece to
        /// CreateIndexOptionValueList. For tokens x = ( 1 , 2 ), name is x, values holds the
        /// expressions 1 and 2, commas holds the single comma token, and both parenthesis tokens
        /// are kept. A missing piece anywhere returns default.
        /// </summary>
        protected virtual TSqlIndexOptionValueList IndexOptionValueList(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            // MλAlloc fills the cursor from the fragment; when it returns false no token is
            // examined and the method skips straight to the default return.
            if (s.MλAlloc(ref c))
            {
                // rootIndex keeps the cursor's starting position so that every failed branch below
                // can rewind to it with a single Reset.
                int rootIndex = 0;
                SqlName nameResult = null;
                SqlName name = null;
                Token equalsToken = null;
                Token openParen = null;
                IList<SqlExpr> values = null;
                IList<Token> commas = null;
                Token closeParen = null;
                rootIndex = c.c.RootIndex;
                // Save marks the position before Name runs on a child fragment, so Rollback can
                // undo whatever Name consumed if it fails.
                c.c.Save();
                {
                    Fragment<Token> f_=c.c.CreateFragment();
                    nameResult = Name(in f_);
                }
                // A failed Name leaves all the captured tokens null, and control drops to the
                // Reset at the end of the method.
                if (ObjectFailTest.MλIsFail<SqlName>(nameResult))
                {
                    c.c.Rollback();
                }
                else
                {
                    // Sync and Commit accept the tokens Name consumed, so the MoveNext that
                    // follows reads the token after the name.
                    c.c.Sync();
                    c.c.Commit();
                    name=nameResult;
                    // MoveNext returning false means no token follows the name, so the rule fails
                    // without calling MλFailed.
                    if (c.c.MoveNext())
                    {
                        // Value is null-checked before the match against the equals token; on a
                        // mismatch the token goes to MλFailed and the method rewinds.
                        bool isEquals = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._EQ, this, default(RObjectType));
                        if (!isEquals)
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            equalsToken = c.c.Value;
                            if (c.c.MoveNext())
                            {
                                bool isOpenParen = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default(RObjectType));
                                if (!isOpenParen)
                                {
                                    MλFailed(c.c.Value);
                                }
                                else
                                {
                                    MλMatched(c.c.Value);
                                    openParen = c.c.Value;
                                    // A second Save brackets the list parse, so a failed list can
                                    // be rolled back to just after the opening parenthesis.
                                    c.c.Save();
                                    Fragment<Token> f_=c.c.CreateFragment();
                                    // Seq parses the list on a child fragment, calling Expression
                                    // for each element with _COMMA as the separator, and returns
                                    // the expressions and separator tokens through the ref
                                    // arguments values and commas. Seq returns a bool, so this
                                    // check uses the nullable fail test instead of the object one
                                    // used for node results.
                                    if (NullableFailTest.MλIsFail<bool>(Seq<SqlExpr, TSqlParser>(this, in f_, new SequenceElementParser<SqlExpr, TSqlParser>((p, f) => p.Expression(in f)), SqlTokens._COMMA, ref values, ref commas, false, 1, int.MaxValue)))
                                    {
                                        c.c.Rollback();
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        // The closing parenthesis must come right after the last
                                        // list element; any other token makes the whole rule fail,
                                        // even though the name and list were already committed.
                                        if (c.c.MoveNext())
                                        {
                                            bool isCloseParen = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default(RObjectType));
                                            if (!isCloseParen)
                                            {
                                                MλFailed(c.c.Value);
                                            }
                                            else
                                            {
                                                MλMatched(c.c.Value);
                                                closeParen = c.c.Value;
                                                // SyncParent is reached only on the success path,
                                                // immediately before the node is built.
                                                c.c.SyncParent();
                                                return CreateIndexOptionValueList( name,  equalsToken,  openParen,  values,  commas,  closeParen);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Every failed branch ends here: rewinding to rootIndex leaves the caller's
                // position where it was before this rule started.
                c.c.Reset(rootIndex);
            }
            return default(TSqlIndexOptionValueList);
        }
        /// <summary>
        /// Same shape as IndexOptionValueList, but a single Expression follows the equals token,
        /// with no parentheses and no list. For x = 5 the node gets name x, the equals token and
        /// the expression 5.
        /// </summary>
        protected virtual TSqlIndexOptionValue IndexOptionValue(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            if (s.MλAlloc(ref c))
            {
                int rootIndex = 0;
                SqlName nameResult = null;
                SqlName name = null;
                Token equalsToken = null;
                SqlExpr expressionResult = null;
                SqlExpr expression = null;
                rootIndex = c.c.RootIndex;
                // Save before Name lets Rollback undo a partial name, just as in the list rule.
                c.c.Save();
                {
                    Fragment<Token> f_=c.c.CreateFragment();
                    nameResult = Name(in f_);
                }
                if (ObjectFailTest.MλIsFail<SqlName>(nameResult))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    name=nameResult;
                    if (c.c.MoveNext())
                    {
                        bool isEquals = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._EQ, this, default(RObjectType));
                        if (!isEquals)
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            equalsToken = c.c.Value;
                            // Save before Expression lets a failed value be rolled back, and any
                            // expression is accepted here, unlike MaxdopIndexOption, which insists
                            // on a literal.
                            c.c.Save();
                            {
                                Fragment<Token> f_=c.c.CreateFragment();
                                expressionResult = Expression(in f_);
                            }
                            // If Expression fails, the name and equals token already committed are
                            // dropped by the final Reset, because the method returns only after a
                            // complete match.
                            if (ObjectFailTest.MλIsFail<SqlExpr>(expressionResult))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                expression=expressionResult;
                                // Success path only: SyncParent runs and then the factory builds
                                // the node from the name, equals token and expression.
                                c.c.SyncParent();
                                return CreateIndexOptionValue( name,  equalsToken,  expression);
                            }
                        }
                    }
                }
                c.c.Reset(rootIndex);
            }
            return default(TSqlIndexOptionValue);
        }
        /// <summary>
        /// Matches the _MAX_DURATION token, an equals token, a literal and an optional _MINUTES
        /// token. The completed flag marks success instead of a return inside the branches, because
        /// both endings (with or without the unit) lead to the same factory call further down.
        /// </summary>
        protected TSqlMaxDurationOption MaxDuration(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            if (s.MλAlloc(ref c))
            {
                int rootIndex = 0;
                bool completed = false;
                Token keyword = null;
                Token equalsToken = null;
                SqlExpr expression = null;
                SqlLiteralExpr literal = null;
                Token unit = null;
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // The keyword comes from this parser's Tokens, while the equals and unit
                    // tokens come from SqlTokens.
                    bool isKeyword = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._MAX_DURATION, this, default(RObjectType));
                    if (!isKeyword)
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        keyword = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            bool isEquals = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._EQ, this, default(RObjectType));
                            if (!isEquals)
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                equalsToken = c.c.Value;
                                // Save lets Rollback undo a partial LiteralExpression parse.
                                c.c.Save();
                                {
                                    Fragment<Token> f_=c.c.CreateFragment();
                                    // LiteralExpression's result is typed SqlExpr, so it passes
                                    // the object fail test first and is narrowed to SqlLiteralExpr
                                    // below.
                                    expression = LiteralExpression(in f_);
                                }
                                if (ObjectFailTest.MλIsFail<SqlExpr>(expression))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    // If the parsed expression is not a SqlLiteralExpr, literal is
                                    // null and completed stays false, so the rule fails even
                                    // though every token matched.
                                    literal = expression as SqlLiteralExpr;
                                    if (literal is not null)
                                    {
                                        // This Save marks the position just after the literal, so
                                        // a token that turns out not to be the unit can be handed
                                        // back.
                                        c.c.Save();
                                        if (c.c.MoveNext())
                                        {
                                            bool isMinutes = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._MINUTES, this, default(RObjectType));
                                            // A token other than _MINUTES is not an error: after
                                            // MλFailed, Restore puts the cursor back so the caller
                                            // still sees that token, and unit stays null.
                                            if (!isMinutes)
                                            {
                                                MλFailed(c.c.Value);
                                                c.c.Restore();
                                            }
                                            else
                                            {
                                                MλMatched(c.c.Value);
                                                unit = c.c.Value;
                                            }
                                        }
                                        // completed is set whether or not a unit was found,
                                        // including when MoveNext finds no token after the
                                        // literal. For keyword, =, 30, _MINUTES the unit is the
                                        // _MINUTES token; for keyword, =, 30 followed by a comma,
                                        // unit is null and the comma is left for the caller.
                                        completed = true;
                                    }
                                }
                            }
                        }
                    }
                }
                // Only a completed match reaches SyncParent and the factory; otherwise control
                // falls through to the Reset.
                if (completed)
                {
                    c.c.SyncParent();
                    return CreateMaxDuration( keyword,  equalsToken,  literal,  unit);
                }
                c.c.Reset(rootIndex);
            }
            return default(TSqlMaxDurationOption);
        }
        /// <summary>
        /// Matches the _MOVE token, the _TO_ token and then any expression, and returns
        /// CreateMoveToIndexOption with both keyword tokens and the expression. It has no equals
        /// token and no optional tail.
        /// </summary>
        protected virtual TSqlMoveToIndexOption MoveToIndexOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            if (s.MλAlloc(ref c))
            {
                int rootIndex = 0;
                Token moveToken = null;
                Token toToken = null;
                SqlExpr expressionResult = null;
                SqlExpr expression = null;
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool isMove = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._MOVE, this, default(RObjectType));
                    if (!isMove)
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        moveToken = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            bool isTo = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._TO_, this, default(RObjectType));
                            if (!isTo)
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                toToken = c.c.Value;
                                // Save before Expression lets Rollback undo a partial expression
                                // after the two keywords.
                                c.c.Save();
                                {
                                    Fragment<Token> f_=c.c.CreateFragment();
                                    expressionResult = Expression(in f_);
                                }
                                // A failed expression leaves moveToken and toToken set in locals,
                                // but they are never used on this path: control goes to the Reset
                                // and default is returned.
                                if (ObjectFailTest.MλIsFail<SqlExpr>(expressionResult))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    expression=expressionResult;
                                    c.c.SyncParent();
                                    return CreateMoveToIndexOption(moveToken, toToken, expression);
                                }
                            }
                        }
                    }
                }
                c.c.Reset(rootIndex);
            }
            return default(TSqlMoveToIndexOption);
        }
        /// <summary>
        /// Matches the _MAXDOP token, an equals token and a literal. There is no unit, so it
        /// returns directly from inside the literal check instead of using a completed flag.
        /// </summary>
        protected virtual TSqlMaxdopIndexOption MaxdopIndexOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            if (s.MλAlloc(ref c))
            {
                int rootIndex = 0;
                Token keyword = null;
                Token equalsToken = null;
                SqlExpr expression = null;
                SqlLiteralExpr literal = null;
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool isKeyword = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._MAXDOP, this, default(RObjectType));
                    if (!isKeyword)
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        keyword = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            bool isEquals = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._EQ, this, default(RObjectType));
                            if (!isEquals)
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                equalsToken = c.c.Value;
                                c.c.Save();
                                {
                                    Fragment<Token> f_=c.c.CreateFragment();
                                    // As in MaxDuration, the value is parsed by LiteralExpression
                                    // and narrowed afterwards.
                                    expression = LiteralExpression(in f_);
                                }
                                if (ObjectFailTest.MλIsFail<SqlExpr>(expression))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    // A non-literal result leaves literal null, skips the return
                                    // and falls through to Reset.
                                    literal = expression as SqlLiteralExpr;
                                    if (literal is not null)
                                    {
                                        c.c.SyncParent();
                                        return CreateMaxdopIndexOption(keyword, equalsToken, literal);
                                    }
                                }
                            }
                        }
                    }
                }
                c.c.Reset(rootIndex);
            }
            return default(TSqlMaxdopIndexOption);
        }
        /// <summary>
        /// Matches the _FILESTREAM_ON token followed directly by any expression, with no equals
        /// token. If normal matching fails, a recovery attempt follows before the rule gives up.
        /// </summary>
        protected virtual TSqlFileStreamOn FileStreamOn(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            if (s.MλAlloc(ref c))
            {
                int rootIndex = 0;
                Token keyword = null;
                SqlExpr expressionResult = null;
                SqlExpr expression = null;
                Fragment<Token> fragment;
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool isKeyword = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._FILESTREAM_ON, this, default(RObjectType));
                    if (!isKeyword)
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        keyword = c.c.Value;
                        // Save before building the child fragment lets Rollback undo a partial
                        // expression; here the fragment is a local declared at the top instead of
                        // inside the block.
                        c.c.Save();
                        fragment=c.c.CreateFragment();
                        {
                            expressionResult = Expression(in fragment);
                        }
                        if (ObjectFailTest.MλIsFail<SqlExpr>(expressionResult))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            // On success the expression is committed and the node returns at once,
                            // so recovery is never attempted.
                            c.c.Sync();
                            c.c.Commit();
                            expression = expressionResult;
                            c.c.SyncParent();
                            return CreateFileStreamOn( keyword,  expression);
                        }
                    }
                }
                // The cursor is reset before recovery, so TryRecover begins from the rule's
                // original position.
                c.c.Reset(rootIndex);
            }
			// Recovery is reached after any failed match and also when MλAlloc produced no cursor
			// at all.
			TSqlFileStreamOn recovered=null;
			TSqlFileStreamOn result=null;
			// TryRecover gets the original fragment s, the FileStreamOnRecovery argument and
			// TSqlFileStreamOn.Factory. A result that passes the fail test is returned as the
			// node; otherwise the method returns default.
			recovered = base.TryRecover<TSqlFileStreamOn>(in s, FileStreamOnRecovery, TSqlFileStreamOn.Factory);
			if(!ObjectFailTest.MλIsFail<TSqlFileStreamOn>(recovered))
			{
				result=recovered;
				return result;
			}
            return default(TSqlFileStreamOn);
        }
        /// <summary>
        /// Matches the _COMPRESSION_DELAY token, an equals token, any expression and an optional
        /// _MINUTES unit. It uses the same completed flag and Save/Restore probe as MaxDuration,
        /// but the value is not narrowed to a literal, so any expression completes the rule.
        /// </summary>
        protected virtual TSqlIndexOptionCompressionDelay IndexOptionCompressionDelay(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            if (s.MλAlloc(ref c))
            {
                int rootIndex = 0;
                bool completed = false;
                Token keyword = null;
                Token equalsToken = null;
                SqlExpr expressionResult = null;
                SqlExpr expression = null;
                Token unit = null;
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool isKeyword = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._COMPRESSION_DELAY, this, default(RObjectType));
                    if (!isKeyword)
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        keyword = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            bool isEquals = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._EQ, this, default(RObjectType));
                            if (!isEquals)
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                equalsToken = c.c.Value;
                                // Save before Expression lets Rollback undo a partial value.
                                c.c.Save();
                                {
                                    Fragment<Token> f_=c.c.CreateFragment();
                                    expressionResult = Expression(in f_);
                                }
                                if (ObjectFailTest.MλIsFail<SqlExpr>(expressionResult))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    expression=expressionResult;
                                    // Marks the position after the value so a non-unit token can
                                    // be given back by Restore.
                                    c.c.Save();
                                    if (c.c.MoveNext())
                                    {
                                        bool isMinutes = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._MINUTES, this, default(RObjectType));
                                        // A token other than _MINUTES is restored for the caller,
                                        // and unit stays null.
                                        if (!isMinutes)
                                        {
                                            MλFailed(c.c.Value);
                                            c.c.Restore();
                                        }
                                        else
                                        {
                                            MλMatched(c.c.Value);
                                            unit = c.c.Value;
                                        }
                                    }
                                    // completed is set once the value is committed, with or
                                    // without a unit. COMPRESSION_DELAY = 5 _MINUTES yields unit
                                    // _MINUTES, and COMPRESSION_DELAY = 5 at the end of input
                                    // yields unit null.
                                    completed = true;
                                }
                            }
                        }
                    }
                }
                // Only a completed match reaches SyncParent and the factory; otherwise control
                // falls through to the Reset.
                if (completed)
                {
                    c.c.SyncParent();
                    return CreateIndexOptionCompressionDelay( keyword,  equalsToken,  expression,  unit);
                }
                c.c.Reset(rootIndex);
            }
            return default(TSqlIndexOptionCompressionDelay);
        }
        /// <summary>
        /// Wraps DataCompression: the sub-rule runs on a child fragment and its node goes to
        /// CreateIndexOptionDataCompression, so this rule consumes exactly the tokens
        /// DataCompression consumed and fails whenever it fails.
        /// </summary>
        protected virtual TSqlIndexOptionDataCompression IndexOptionDataCompression(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            if (s.MλAlloc(ref c))
            {
                int rootIndex = 0;
                TSqlDataCompression compressionResult = null;
                TSqlDataCompression compression = null;
                rootIndex = c.c.RootIndex;
                c.c.Save();
                {
                    Fragment<Token> f_=c.c.CreateFragment();
                    compressionResult = DataCompression(in f_);
                }
                if (ObjectFailTest.MλIsFail<TSqlDataCompression>(compressionResult))
                {
                    // Rollback undoes DataCompression's progress, and the Reset below then returns
                    // the cursor to rootIndex.
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    compression=compressionResult;
                    c.c.SyncParent();
                    return CreateIndexOptionDataCompression( compression);
                }
                c.c.Reset(rootIndex);
            }
            return default(TSqlIndexOptionDataCompression);
        }
        /// <summary>
        /// Wraps XMLCompression the same way: the sub-rule's node goes to
        /// CreateIndexOptionXMLCompression, and any failure rolls back and resets.
        /// </summary>
        protected virtual TSqlIndexOptionXMLCompression IndexOptionXMLCompression(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            if (s.MλAlloc(ref c))
            {
                int rootIndex = 0;
                TSqlXMLCompression compressionResult = null;
                TSqlXMLCompression compression = null;
                rootIndex = c.c.RootIndex;
                c.c.Save();
                {
                    Fragment<Token> f_=c.c.CreateFragment();
                    compressionResult = XMLCompression(in f_);
                }
                if (ObjectFailTest.MλIsFail<TSqlXMLCompression>(compressionResult))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    compression=compressionResult;
                    c.c.SyncParent();
                    return CreateIndexOptionXMLCompression( compression);
                }
                c.c.Reset(rootIndex);
            }
            return default(TSqlIndexOptionXMLCompression);
        }
        /// <summary>
        /// Wraps the FillFactor sub-rule the same way, passing its node to
        /// CreateIndexOptionFillfactor. Success and failure depend entirely on FillFactor.
        /// </summary>
        protected virtual TSqlIndexOptionFillfactor IndexOptionFillfactor(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            if (s.MλAlloc(ref c))
            {
                int rootIndex = 0;
                TSqlFillFactor fillFactorResult = null;
                TSqlFillFactor fillFactor = null;
                rootIndex = c.c.RootIndex;
                c.c.Save();
                {
                    Fragment<Token> f_=c.c.CreateFragment();
                    fillFactorResult = FillFactor(in f_);
                }
                if (ObjectFailTest.MλIsFail<TSqlFillFactor>(fillFactorResult))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    fillFactor=fillFactorResult;
                    c.c.SyncParent();
                    return CreateIndexOptionFillfactor( fillFactor);
                }
                // Reached only after FillFactor failed and was rolled back; rewinding to rootIndex
                // leaves the caller's position as it was.
                c.c.Reset(rootIndex);
            }
            return default(TSqlIndexOptionFillfactor);
        }
    }
}
