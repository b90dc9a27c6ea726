/*
 * Recursive-descent rules for procedural-language constructs over a token fragment: C-declaration
 * properties, RETURN or a parameter name, BY REFERENCE, BEGIN…END bodies with optional exception
 * handlers, DECLARE statements and items, procedure property clauses and ACCESSIBLE BY lists. Each
 * rule allocates a cursor over its fragment, records its start, walks tokens with MoveNext and
 * reports each keyword test through MλMatched or MλFailed. Nested rules run on a sub-fragment from
 * CreateFragment, bracketed by Save and then either Rollback on failure or Sync plus Commit on
 * success. A rule that succeeds calls SyncParent and returns the node from a Create… factory; one
 * that fails calls Reset(start) and returns null or a default Choice, so callers can try another
 * alternative from the same position.
 */
namespace Miberia.Ora.Parser
{
    using System.Collections.Generic;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Miberia.Ora.Sql.Ast;
    using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
    using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
    using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;

    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Parses one C-declaration property in two alternatives: INDICATOR with an optional TDO or
        /// STRUCT kind, or a single keyword from CHARSETFORM, CHARSETID, DURATION, LENGTH and
        /// MAXLEN. The first alternative fills the indicator and kind arguments of
        /// CreatePlCDeclarationProperty, the second only the property argument; null means neither
        /// matched.
        /// </summary>
        protected virtual OraPlCDeclarationProperty PlCDeclarationProperty(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            // Holds the cursor's RootIndex once allocated so each failed alternative can Reset
            // back to it; it stays 0 if allocation does not succeed.
            int start = 0;
            Token indicator = null;
            Token kind = null;
            // Marks that the first alternative succeeded, which is true even when no TDO or STRUCT
            // followed INDICATOR.
            bool found = false;

            // INDICATOR [ TDO | STRUCT ]
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // INDICATOR is the only required token of the first alternative; any other
                    // first token falls through to the keyword alternative below.
                    bool isIndicator = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._INDICATOR, this, default(RObjectType));
                    if (!isIndicator)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        indicator = cursor.c.Value;
                        // Saving here lets the optional kind be dropped: if no token or no
                        // matching kind follows, Restore puts the cursor back just after
                        // INDICATOR, so "INDICATOR" alone still yields a property whose kind is
                        // null.
                        cursor.c.Save();
                        if (!cursor.c.MoveNext())
                        {
                            cursor.c.Restore();
                        }
                        else
                        {
                            // TDO is tried before STRUCT on the same token, and the TDO miss is
                            // reported through MλFailed before STRUCT is tested.
                            bool isTdo = cursor.c.Value is not null
                                && cursor.c.Value.MλMatch<RObjectType>(Tokens._TDO, this, default(RObjectType));
                            if (isTdo)
                            {
                                MλMatched(cursor.c.Value);
                                kind = cursor.c.Value;
                            }
                            else
                            {
                                MλFailed(cursor.c.Value);
                                bool isStruct = cursor.c.Value is not null
                                    && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._STRUCT, this, default(RObjectType));
                                if (isStruct)
                                {
                                    MλMatched(cursor.c.Value);
                                    kind = cursor.c.Value;
                                }
                                else
                                {
                                    MλFailed(cursor.c.Value);
                                    cursor.c.Restore();
                                }
                            }
                        }
                        // Reached whether or not a kind was found, because only INDICATOR is
                        // required.
                        found = true;
                    }
                }
            }
            else
            {
                cursor.c.Restore();
                bool isStruct = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._STRUCT, this, default(RObjectType));
                if (isStruct)
                {
                    MλMatched(cursor.c.Value);
                    kind = cursor.c.Value;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Restore();
                }
                found = true;
            }

            if (found)
            {
                cursor.c.SyncParent();
                return CreatePlCDeclarationProperty(indicator, kind, null);
            }
            // The first alternative failed, so the cursor rewinds to start before the keyword
            // alternative reads the same first token again.
            cursor.c.Reset(start);

            // CHARSETFORM | CHARSETID | DURATION | LENGTH | MAXLEN
            Token property = null;
            // True only when a token was available to test; without one the keyword chain below is
            // skipped and the method returns null.
            bool hasCandidate = false;
            bool isProperty = false;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    hasCandidate = true;
                    // Marks the position before the token so the Rollback below can discard it
                    // when none of the five keywords match.
                    cursor.c.Save();
                    isProperty = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(Tokens._CHARSETFORM, this, default(RObjectType));
                    if (isProperty)
                        MλMatched(cursor.c.Value);
                    else
                        MλFailed(cursor.c.Value);
                }
            }
            else
            {
                hasCandidate = true;
                cursor.c.Restore();
            }

            // The remaining keywords are tested against the same token read above, with no
            // MoveNext between them, so exactly one token is consumed on success. For LENGTH, the
            // CHARSETFORM, CHARSETID and DURATION tests each report MλFailed before the LENGTH
            // test matches.
            if (hasCandidate && !isProperty)
            {
                isProperty = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._CHARSETID, this, default(RObjectType));
                if (isProperty)
                    MλMatched(cursor.c.Value);
                else
                    MλFailed(cursor.c.Value);

                if (!isProperty)
                {
                    isProperty = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(Tokens._DURATION, this, default(RObjectType));
                    if (isProperty)
                        MλMatched(cursor.c.Value);
                    else
                        MλFailed(cursor.c.Value);
                }

                if (!isProperty)
                {
                    isProperty = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._LENGTH, this, default(RObjectType));
                    if (isProperty)
                        MλMatched(cursor.c.Value);
                    else
                        MλFailed(cursor.c.Value);
                }

                if (!isProperty)
                {
                    isProperty = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(Tokens._MAXLEN, this, default(RObjectType));
                    if (isProperty)
                        MλMatched(cursor.c.Value);
                    else
                        MλFailed(cursor.c.Value);
                }

                // None of the five keywords matched, so the token read above is given back before
                // the final reset.
                if (!isProperty)
                    cursor.c.Rollback();
            }

            // property is the matched keyword token itself; indicator and kind are passed as null
            // so the node records which alternative was taken.
            if (isProperty)
            {
                property = cursor.c.Value;
                cursor.c.SyncParent();
                return CreatePlCDeclarationProperty(null, null, property);
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Parses either the RETURN keyword, returned as a SqlKeyword atom built by ToAtom with
        /// Keyword.Return, or else a name from Name, returned as the SqlName side of the Choice.
        /// RETURN is tested first, so that token becomes the keyword and is not handed to Name.
        /// When both fail the result is default(Choice&lt;SqlKeyword, SqlName&gt;).
        /// </summary>
        protected virtual Choice<SqlKeyword, SqlName> ReturnOrParameterName(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int start = 0;

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool isReturn = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._RETURN, this, default(RObjectType));
                    if (!isReturn)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        Token returnToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        return (Choice<SqlKeyword, SqlName>)this.ToAtom(returnToken, Miberia.AnsiSql.AST.Keyword.Return);
                    }
                }
            }
            // The RETURN test consumed a token, so the cursor rewinds before Name is tried from
            // the same start.
            cursor.c.Reset(start);

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                // Name runs on a sub-fragment created after Save; a failure detected by
                // FailOps.MλIsFail is undone by Rollback, while success runs Sync and Commit
                // before SyncParent, the same sequence used for each sub-rule in this file.
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                SqlName name = Name(ref fragment);
                if (FailOps.MλIsFail<SqlName>(name))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return (Choice<SqlKeyword, SqlName>)name;
                }
            }
            cursor.c.Reset(start);
            return default(Choice<SqlKeyword, SqlName>);
        }

        /// <summary>
        /// Matches the two-token sequence BY REFERENCE and builds a node from both tokens; if
        /// either is missing or different, the cursor resets to start and null is returned, so a
        /// lone BY is not consumed.
        /// </summary>
        protected virtual OraByReference ByReference(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int start = 0;
            Token by = null;
            Token reference = null;

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool isBy = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._BY, this, default(RObjectType));
                    if (!isBy)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        by = cursor.c.Value;
                        // REFERENCE must come directly after BY; nothing in this rule is optional.
                        if (cursor.c.MoveNext())
                        {
                            bool isReference = cursor.c.Value is not null
                                && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._REFERENCE, this, default(RObjectType));
                            if (!isReference)
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                reference = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateByReference(by, reference);
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Parses BEGIN, one or more statements, an optional exception handler section, END and an
        /// optional trailing name; for BEGIN s1; s2; EXCEPTION ... END p it collects two
        /// statements, the handler section, the END token and the name p. Null is returned when
        /// BEGIN is absent, no statement parses or END cannot be found.
        /// </summary>
        protected virtual OraPlBody PlBody(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int start = 0;
            Token begin = null;
            IList<ISqlStatement> statements = null;
            SqlExceptionHandlerSection handlers = null;
            Token end = null;
            SqlName endName = null;
            // Tracks how many statements have been collected and is passed to SetLength after the
            // loop.
            int count = 0;
            bool matched = false;

            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                matched = true;
            }
            else
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // BEGIN is required; any other first token leaves matched false and the method
                    // resets.
                    bool isBegin = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._BEGIN, this, default(RObjectType));
                    if (!isBegin)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        begin = cursor.c.Value;
                        bool hasStatement = false;
                        // statements is still null at this point, so count starts at 0.
                        count = statements == null ? 0 : statements.Count;
                        Fragment<Token> fragment;
                        // Statements are parsed until the first failure; each attempt is bracketed
                        // by Save and Rollback, so the failing attempt leaves the cursor right
                        // after the last statement that parsed.
                        while (true)
                        {
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            ISqlStatement statement = LanguageStatement(ref fragment, EndBlockFollow + SqlParser.SemicolonFollow);
                            if (FailOps.MλIsFail<ISqlStatement>(statement))
                            {
                                cursor.c.Rollback();
                                break;
                            }
                            cursor.c.Sync();
                            cursor.c.Commit();
                            // AddBinding takes statements by ref, so the list is created on the
                            // first statement; count is then refreshed from it.
                            BindingOps.AddBinding<ISqlStatement, ISqlStatement>(ref statements, statement);
                            hasStatement = true;
                            count = statements == null ? 0 : statements.Count;
                        }

                        // At least one statement is required; a body with none leaves matched
                        // false and the method resets to start.
                        if (hasStatement)
                        {
                            BindingOps.SetLength<ISqlStatement>(statements, count);
                            // Two saves: the outer one marks the position right after the
                            // statements so a parsed handler section can be dropped later, and the
                            // inner one brackets the ExceptionHandlerSection attempt itself.
                            cursor.c.Save();
                            bool handlersTried = false;
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            SqlExceptionHandlerSection section = ExceptionHandlerSection(ref fragment);
                            if (FailOps.MλIsFail<SqlExceptionHandlerSection>(section))
                            {
                                // With no handler section there is nothing to retry, so
                                // handlersTried is set and the cursor is restored to the point
                                // after the statements.
                                cursor.c.Rollback();
                                handlersTried = true;
                                cursor.c.Restore();
                                handlers = null;
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                handlers = section;
                            }

                            bool isEnd = false;
                            // At most two passes look for END. If a handler section parsed but END
                            // does not follow it, the second pass restores to just after the
                            // statements, drops the handlers and looks for END there. If END is
                            // missing on a pass where handlers were already tried, Rollback runs
                            // and isEnd stays false, so the body fails.
                            while (true)
                            {
                                if (cursor.c.MoveNext())
                                {
                                    isEnd = cursor.c.Value is not null
                                        && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._END_, this, default(RObjectType));
                                    if (isEnd)
                                        MλMatched(cursor.c.Value);
                                    else
                                        MλFailed(cursor.c.Value);
                                }
                                // When MoveNext finds no token, isEnd stays false and the pass
                                // counts as a miss.
                                if (isEnd)
                                    break;
                                if (handlersTried)
                                {
                                    cursor.c.Rollback();
                                    break;
                                }
                                handlersTried = true;
                                cursor.c.Restore();
                                handlers = null;
                            }

                            if (isEnd)
                            {
                                // The trailing name after END is optional and is parsed between
                                // two saves, so a failed Name attempt is rolled back and the
                                // cursor restored to just after END.
                                end = cursor.c.Value;
                                cursor.c.Save();
                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                SqlName name = Name(ref fragment);
                                if (FailOps.MλIsFail<SqlName>(name))
                                {
                                    cursor.c.Rollback();
                                    cursor.c.Restore();
                                    endName = null;
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    endName = name;
                                }
                                // Set whether or not a trailing name was found, since only END is
                                // required here.
                                matched = true;
                            }
                        }
                    }
                }
            }

            if (matched)
            {
                cursor.c.SyncParent();
                // handlers and endName are null when their optional parts were absent; statements
                // holds at least one entry.
                return CreatePlProcedureBody(begin, statements, handlers, end, endName);
            }
            // Reached for every failure path above, so any tokens read after start are given back.
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// DECLARE followed by an optional declaration item list. If DeclarationItemList fails, the
        /// statement still matches with items null and only the DECLARE token consumed; without
        /// DECLARE the method returns null.
        /// </summary>
        protected override SqlDeclareStatement DeclareStatement(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int start = 0;
            Token declare = null;
            SqlDeclareStatementBody items = null;
            bool matched = false;

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool isDeclare = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._DECLARE, this, default(RObjectType));
                    if (!isDeclare)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        declare = cursor.c.Value;
                        // The outer Save marks the position just after DECLARE for Restore, and
                        // the inner one brackets the list attempt for Rollback.
                        cursor.c.Save();
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        SqlDeclareStatementBody body = DeclarationItemList(ref fragment);
                        if (FailOps.MλIsFail<SqlDeclareStatementBody>(body))
                        {
                            cursor.c.Rollback();
                            cursor.c.Restore();
                            items = null;
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            items = body;
                        }
                        matched = true;
                    }
                }
            }
            else
            {
                cursor.c.Restore();
                matched = true;
            }

            if (matched)
            {
                cursor.c.SyncParent();
                // items may be null here when the list was absent.
                return CreateDeclareStatement(declare, items);
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Each declaration item is parsed by DeclarationStatement on a sub-fragment; on failure
        /// the cursor resets to start and null is returned.
        /// </summary>
        protected override ISqlDeclarationItem DeclareItem(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int start = 0;

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                ISqlDeclarationItem item = DeclarationStatement(in fragment);
                if (FailOps.MλIsFail<ISqlDeclarationItem>(item))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return item;
                }
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Tries three clause rules in a fixed order, invoker rights, ACCESSIBLE BY, then default
        /// collation, and returns the first that succeeds as an OraPlPropertyClause. Each
        /// alternative reallocates the cursor from the same position; null means none matched.
        /// </summary>
        protected virtual OraPlPropertyClause PlProcedureProperties(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int start = 0;
            Fragment<Token> fragment;

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                OraPlInvokerRightsClause invokerRights = PlInvokerRightsClause(in fragment);
                if (FailOps.MλIsFail<OraPlInvokerRightsClause>(invokerRights))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return invokerRights;
                }
            }
            // Resetting before each later alternative makes PlAccessibleByClause start where
            // PlInvokerRightsClause began, not where it stopped.
            cursor.c.Reset(start);

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                OraPlAccessibleByClause accessibleBy = PlAccessibleByClause(in fragment);
                if (FailOps.MλIsFail<OraPlAccessibleByClause>(accessibleBy))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return accessibleBy;
                }
            }
            cursor.c.Reset(start);

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                OraPlDefaultCollationClause defaultCollation = PlDefaultCollationClause(in fragment);
                if (FailOps.MλIsFail<OraPlDefaultCollationClause>(defaultCollation))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return defaultCollation;
                }
            }
            cursor.c.Reset(start);
            // No clause matched, so the caller sees the fragment unchanged.
            return null;
        }

        /// <summary>
        /// Parses ACCESSIBLE BY ( accessor, accessor, ... ) and keeps all parts, including each
        /// separator comma, for CreateOraPlAccessibleByClause. Any missing keyword or parenthesis,
        /// or a failed accessor list, resets to start and returns null.
        /// </summary>
        protected virtual OraPlAccessibleByClause PlAccessibleByClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int start = 0;
            Token accessible = null;
            Token by = null;
            Token openPar = null;
            IList<OraPlAccessor> accessors = null;
            IList<Token> commas = null;
            Token closePar = null;

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool isAccessible = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(Tokens._ACCESSIBLE, this, default(RObjectType));
                    if (!isAccessible)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        accessible = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            bool isBy = cursor.c.Value is not null
                                && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._BY, this, default(RObjectType));
                            if (!isBy)
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                by = cursor.c.Value;
                                if (cursor.c.MoveNext())
                                {
                                    bool isOpenPar = cursor.c.Value is not null
                                        && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default(RObjectType));
                                    if (!isOpenPar)
                                    {
                                        MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(cursor.c.Value);
                                        openPar = cursor.c.Value;
                                        // Save brackets the accessor list so a failed list is
                                        // rolled back to just after the opening parenthesis before
                                        // the method resets.
                                        cursor.c.Save();
                                        Fragment<Token> listFragment = cursor.c.CreateFragment();
                                        // Seq calls PlAccessor through the lambda for each item
                                        // with COMMA as separator, filling accessors and commas
                                        // through their ref arguments. Its result is tested with
                                        // NullableFailOps on bool rather than the FailOps checks
                                        // used for rules that return nodes.
                                        bool listFailed = NullableFailOps.MλIsFail<bool>(base.Seq<OraPlAccessor, OraParser>(
                                            this,
                                            ref listFragment,
                                            new BaseParser.SequenceElementParser<OraPlAccessor, OraParser>((OraParser parser, Fragment<Token> itemFragment) =>
                                            {
                                                return parser.PlAccessor(in itemFragment);
                                            }),
                                            SqlTokens._COMMA,
                                            ref accessors,
                                            ref commas,
                                            false,
                                            0,
                                            int.MaxValue));
                                        if (listFailed)
                                        {
                                            cursor.c.Rollback();
                                        }
                                        else
                                        {
                                            cursor.c.Sync();
                                            cursor.c.Commit();
                                            // The closing parenthesis must follow the list
                                            // directly; if RPAR is missing, control falls through
                                            // to Reset(start) and null is returned even though the
                                            // list was committed.
                                            if (cursor.c.MoveNext())
                                            {
                                                bool isClosePar = cursor.c.Value is not null
                                                    && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default(RObjectType));
                                                if (!isClosePar)
                                                {
                                                    MλFailed(cursor.c.Value);
                                                }
                                                else
                                                {
                                                    MλMatched(cursor.c.Value);
                                                    closePar = cursor.c.Value;
                                                    cursor.c.SyncParent();
                                                    return CreateOraPlAccessibleByClause(accessible, by, openPar, accessors, commas, closePar);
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
            // Every failure path of this rule ends here, rewinding past ACCESSIBLE, BY, the
            // parenthesis and any accessors read.
            cursor.c.Reset(start);
            return null;
        }
    }
}
