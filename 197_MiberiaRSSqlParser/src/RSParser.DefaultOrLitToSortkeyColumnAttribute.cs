/*
 * Parses RS-specific column options as ordered alternatives over a token fragment: default values
 * (the DEFAULT keyword, a literal, a name, an expression or CURRENT_USER()), generated identity
 * bodies, ENCODE with an optional encoding, and the DISTKEY and SORTKEY attributes. Each rule
 * allocates a cursor on the incoming fragment with MλAlloc and remembers its root index. It then
 * either consumes tokens and calls SyncParent before returning a node, or calls Reset back to that
 * index and returns null or default. Nested rules run on a child fragment bracketed by Save, with
 * Commit on success and Rollback on failure. The overrides of DefaultOption and
 * CommonSequenceGeneratorOption try the RS form first and fall back to the PgParser version.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Parser;
using Miberia.RS.Sql.Ast;
using AnsiSqlTokens = Miberia.AnsiSql.Parser.Tokens;
using AnsiSqlBaseParser = Miberia.AnsiSql.Parser.SqlParser;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using RSKeyword = Miberia.RS.Sql.Ast.Keyword;
using AnyFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using RuntimeMatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.RS.Sql.Parser
{
    public partial class RSParser : PgParser
	{
        /// <summary>
        /// Ordered choice: the DEFAULT keyword is tried before a literal, and a literal before a
        /// name. The first alternative that succeeds is returned, so a token that could match
        /// several is classified by this order.
        /// </summary>
        protected virtual Choice<SqlKeyword, SqlLiteral, SqlName> DefaultOrLit(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var start = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    var token = cursor.c.Value;
                    if (token is not null && token.MλMatch<RObjectType>(AnsiSqlTokens._DEFAULT, this, default(RObjectType)))
                    {
                        MλMatched(token);
                        cursor.c.SyncParent();
                        // A single token is matched directly rather than through a sub-rule, so no
                        // Save or Rollback is needed. The token becomes an atom carrying
                        // AnsiKeyword.Default.
                        return (Choice<SqlKeyword, SqlLiteral, SqlName>)ToAtom(token, AnsiKeyword.Default);
                    }
                    MλFailed(token);
                }
            }
            // Rewinds to the starting root index so the literal alternative sees the same first
            // token that the DEFAULT check looked at.
            cursor.c.Reset(start);

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                // Save marks a point the cursor can go back to if Literal fails partway through
                // its child fragment.
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var literal = Literal(ref fragment);
                if (!AnyFail.MλIsFail(literal))
                {
                    // On success the cursor runs Sync, Commit and SyncParent in that order before
                    // returning. Every sub-rule call in this file uses the same sequence.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return (Choice<SqlKeyword, SqlLiteral, SqlName>)literal;
                }
                // Rollback returns to the saved point, so a failed Literal leaves no partial
                // progress before the Name alternative is tried.
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var name = Name(ref fragment);
                if (!AnyFail.MλIsFail(name))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return (Choice<SqlKeyword, SqlLiteral, SqlName>)name;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);
            // All three alternatives failed; the default Choice value signals no match, and the
            // cursor is already back at its start.
            return default;
        }

        /// <summary>
        /// Parses a full expression as the default value and wraps it with
        /// CreateDefaultOptionExpression. When Expression fails, the start position is restored and
        /// null is returned.
        /// </summary>
        protected override SqlDefaultOptionExpression DefaultOptionExpression(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var start = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                SqlExpr expression = Expression(ref fragment);
                if (!AnyFail.MλIsFail(expression))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateDefaultOptionExpression(expression);
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Tries the CURRENT_USER() form first. Only if it fails does the PgParser rule run, and
        /// that rule receives the original fragment s, so it starts from the same token. Example:
        /// for CURRENT_USER() the RS branch returns at once; for a plain literal it fails on the
        /// first token and the base rule handles it.
        /// </summary>
        protected override SqlDefaultOption DefaultOption(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var start = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var option = DefaultAdvancedFunctionExpr(in fragment);
                if (!AnyFail.MλIsFail(option))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return option;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);
            return base.DefaultOption(in s);
        }

        /// <summary>
        /// Adapts AdvancedFunctionExprOption to the default-option node type by wrapping the parsed
        /// function call in CreateDefaultOptionExpression.
        /// </summary>
        protected virtual SqlDefaultOptionExpression DefaultAdvancedFunctionExpr(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var start = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var function = AdvancedFunctionExprOption(in fragment);
                if (!AnyFail.MλIsFail(function))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateDefaultOptionExpression(function);
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Matches exactly three tokens in order: CURRENT_USER, a left parenthesis and a right
        /// parenthesis, with no arguments allowed between them. A mismatch at any step falls
        /// through to the single Reset at the end and returns null, so a partial match consumes
        /// nothing.
        /// </summary>
        protected virtual SqlFunctionExpr AdvancedFunctionExprOption(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var start = 0;
            IList<Token> nameParts = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    var currentUser = cursor.c.Value;
                    if (currentUser is not null && currentUser.MλMatch<RObjectType>(AnsiSqlTokens._CURRENT_USER, this, default(RObjectType)))
                    {
                        MλMatched(currentUser);
                        // nameParts starts null, and AddBinding collects the token into it.
                        // CreateQualifiedNameExpr therefore gets a one-part name with no separator
                        // list.
                        RuntimeMatcherOps.AddBinding<Token, Token>(ref nameParts, currentUser);
                        SqlExpr name = CreateQualifiedNameExpr(nameParts, default(IList<Token>));
                        if (!AnyFail.MλIsFail(name) && cursor.c.MoveNext())
                        {
                            var leftParen = cursor.c.Value;
                            if (leftParen is not null && leftParen.MλMatch<RObjectType>(AnsiSqlTokens._LPAR, this, default(RObjectType)))
                            {
                                MλMatched(leftParen);
                                if (cursor.c.MoveNext())
                                {
                                    var rightParen = cursor.c.Value;
                                    if (rightParen is not null && rightParen.MλMatch<RObjectType>(AnsiSqlTokens._RPAR, this, default(RObjectType)))
                                    {
                                        MλMatched(rightParen);
                                        // The argument list is built from the two parentheses
                                        // alone, with no arguments and no separators, giving an
                                        // empty call such as CURRENT_USER().
                                        SqlArgumentList arguments = CreateArgumentList(leftParen, default(IList<SqlArgumentBase>), default(IList<Token>), rightParen);
                                        if (!AnyFail.MλIsFail(arguments))
                                        {
                                            cursor.c.SyncParent();
                                            return CreateFunctionExpr(name, arguments);
                                        }
                                    }
                                    else
                                    {
                                        MλFailed(rightParen);
                                    }
                                }
                            }
                            else
                            {
                                MλFailed(leftParen);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(currentUser);
                    }
                }
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Tries the RS identity body first. When it fails, the PgParser sequence-generator option
        /// runs on the original fragment.
        /// </summary>
        protected override ISqlCommonSequenceGeneratorOption CommonSequenceGeneratorOption(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var start = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var body = GeneratedAsIdentityBody(in fragment);
                if (!AnyFail.MλIsFail(body))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return body;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);
            return base.CommonSequenceGeneratorOption(in s);
        }

        /// <summary>
        /// Parses a comma-separated sequence of literal expressions. The values and the comma
        /// tokens go into separate lists, and CreateGeneratedAsIdentityBody receives both together.
        /// </summary>
        protected virtual RSGeneratedAsIdentityBody GeneratedAsIdentityBody(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var start = 0;
            IList<SqlExpr> values = null;
            IList<Token> separators = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                // The element parser is a lambda that takes the parser instance explicitly, so Seq
                // can call LiteralExpression on each element's own fragment.
                var elementParser = new BaseParser.SequenceElementParser<SqlExpr, RSParser>(
                    (RSParser parser, Fragment<Token> element) => parser.LiteralExpression(ref element));
                // Seq fills values and separators by reference. Its bool result is checked with
                // the Nullable fail test rather than AnyFail, and the trailing false, 0 and 2 are
                // handed to Seq as they stand.
                if (!NullableFail.MλIsFail<bool>(base.Seq<SqlExpr, RSParser>(this, ref fragment, elementParser, AnsiSqlTokens._COMMA, ref values, ref separators, false, 0, 2)))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateGeneratedAsIdentityBody(values, separators);
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Parses ENCODE followed by an optional encoding name taken from a fixed token list. Null
        /// is returned only when ENCODE itself is missing. Once ENCODE matches, the result is
        /// always an encode option, with encoding left null when the next token is absent or not in
        /// the list.
        /// </summary>
        protected virtual RSEncodeColumnAttribute EncodeOption(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var start = 0;
            Token encode = null;
            Token encoding = null;
            // The accepted encodings: DELTA comes from the ANSI token set, and the rest are RS
            // tokens. A match on any entry ends the search, so the order only affects how many
            // MλFailed calls come before the match.
            var encodings = new[]
            {
                Tokens._AZ64,
                Tokens._BYTEDICT,
                AnsiSqlTokens._DELTA,
                Tokens._DELTA32K,
                Tokens._LZO,
                Tokens._MOSTLY8,
                Tokens._MOSTLY16,
                Tokens._MOSTLY32,
                Tokens._RAW,
                Tokens._RUNLENGTH,
                Tokens._TEXT255,
                Tokens._TEXT32K,
                Tokens._ZSTD
            };
            // Always 0 here, so the loop checks every entry of encodings.
            var firstEncoding = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(start);
                    return null;
                }
                encode = cursor.c.Value;
                if (encode is null || !encode.MλMatch<RObjectType>(Tokens._ENCODE, this, default(RObjectType)))
                {
                    MλFailed(encode);
                    cursor.c.Reset(start);
                    return null;
                }
                MλMatched(encode);
                // Save marks the position just after ENCODE, so a missing or unknown encoding can
                // be undone with Restore without losing ENCODE.
                cursor.c.Save();
                if (!cursor.c.MoveNext())
                {
                    // Input ends right after ENCODE: the cursor is restored to just after ENCODE,
                    // and the option is returned with encoding still null.
                    cursor.c.Restore();
                    cursor.c.SyncParent();
                    return CreateEncodeOption(encode, encoding);
                }
            }
            else
            {
                cursor.c.Reset(start);
                return null;
            }

            for (var i = firstEncoding; i < encodings.Length; i++)
            {
                // The cursor does not advance inside the loop, so each iteration tests the same
                // token against a different encoding, and each mismatch is reported to MλFailed.
                // Example: for ENCODE ZSTD the first twelve candidates fail and the thirteenth
                // matches.
                var candidate = cursor.c.Value;
                if (candidate is not null && candidate.MλMatch<RObjectType>(encodings[i], this, default(RObjectType)))
                {
                    MλMatched(candidate);
                    encoding = candidate;
                    cursor.c.SyncParent();
                    return CreateEncodeOption(encode, encoding);
                }
                MλFailed(candidate);
            }

            // The encoding name is optional: ENCODE alone is accepted.
            cursor.c.Restore();
            // Restore has rewound past the unmatched token, so that token stays available for the
            // caller to parse as something else.
            cursor.c.SyncParent();
            return CreateEncodeOption(encode, encoding);
        }

        /// <summary>
        /// Matches the single DISTKEY keyword and wraps it as an atom with RSKeyword.Distkey. On
        /// any other token, or at the end of input, the cursor is reset and null is returned.
        /// </summary>
        protected virtual RSDistkeyColumnAttribute DistkeyColumnAttribute(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var start = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    var token = cursor.c.Value;
                    if (token is not null && token.MλMatch<RObjectType>(Tokens._DISTKEY, this, default(RObjectType)))
                    {
                        MλMatched(token);
                        cursor.c.SyncParent();
                        return new RSDistkeyColumnAttribute(ToAtom(token, RSKeyword.Distkey));
                    }
                    MλFailed(token);
                }
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Same shape as DistkeyColumnAttribute, but it matches the SORTKEY keyword and builds the
        /// atom with RSKeyword.Sortkey.
        /// </summary>
        protected virtual RSSortkeyColumnAttribute SortkeyColumnAttribute(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var start = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    var token = cursor.c.Value;
                    if (token is not null && token.MλMatch<RObjectType>(Tokens._SORTKEY, this, default(RObjectType)))
                    {
                        MλMatched(token);
                        cursor.c.SyncParent();
                        return new RSSortkeyColumnAttribute(ToAtom(token, RSKeyword.Sortkey));
                    }
                    MλFailed(token);
                }
            }
            cursor.c.Reset(start);
            return null;
        }
    }
}
