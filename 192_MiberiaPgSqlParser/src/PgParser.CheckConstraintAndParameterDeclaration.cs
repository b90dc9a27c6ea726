/*
 * Grammar rules of a backtracking recursive-descent parser for a PostgreSQL dialect: CHECK
 * constraints with an optional no-inherit suffix, an optional NOT before DEFERRABLE, the several
 * shapes of a routine parameter declaration, and a WINDOW routine clause. Each rule allocates a
 * cursor over the incoming fragment and records its root index as the start. It reads tokens with
 * MoveNext and tests them through ReportTokenMatch, so every token test, passed or failed, is
 * reported to the base class. Nested rules run on a fragment created from the cursor. Each is
 * preceded by Save and followed by Rollback on failure, or by Sync and Commit on success. A
 * failing rule resets the cursor to its start and returns null; a succeeding one calls SyncParent
 * and builds its node with a Create factory.
 */
namespace Miberia.Pg.Sql.Parser
{
    using Ast;
    using global::Miberia.AnsiSql.AST;
    using global::Miberia.AnsiSql.Parser;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers.Coco;
    using FailTestOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    using RuntimeMatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
    using static global::Miberia.AnsiSql.Parser.Tokens;

    public partial class PgParser : SqlParser
    {
        /// <summary>
        /// Parses CHECK, an opening parenthesis, a search condition and a closing parenthesis, then
        /// an optional NoInheritOption. A missing keyword, parenthesis or condition makes the whole
        /// rule return null. The trailing option can only add to the result.
        /// </summary>
        protected override SqlCheckConstraintDefinition CheckConstraintDefinition(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> c = default;
            int start = 0;
            Token? checkKeyword = null;
            Token? leftParen = null;
            SqlSearchCondition? searchCondition = null;
            Token? rightParen = null;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                // When MoveNext returns false the fragment has ended, and the short-circuit skips
                // ReportTokenMatch, so nothing is reported for the absent token.
                if (!c.c.MoveNext() || !ReportTokenMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(_CHECK, this, default)))
                {
                    c.c.Reset(start);
                    return null;
                }
                checkKeyword = c.c.Value;
                if (!c.c.MoveNext() || !ReportTokenMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(_LPAR, this, default)))
                {
                    c.c.Reset(start);
                    return null;
                }
                leftParen = c.c.Value;
                c.c.Save();
                // On failure, Rollback undoes the Save and the cursor is reset to start, so a
                // CHECK whose condition cannot be parsed yields null rather than a partial node.
                var condition = SearchCondition(c.c.CreateFragment());
                if (FailTestOps.MλIsFail(condition))
                {
                    c.c.Rollback();
                    c.c.Reset(start);
                    return null;
                }
                c.c.Sync();
                c.c.Commit();
                searchCondition = condition;
                // The closing parenthesis must come right after the condition; otherwise the rule
                // still returns null, even though the condition was already committed.
                if (!c.c.MoveNext() || !ReportTokenMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(_RPAR, this, default)))
                {
                    c.c.Reset(start);
                    return null;
                }
                rightParen = c.c.Value;
                // There are two Saves. The inner one is consumed by the NoInheritOption attempt
                // through Commit or Rollback. The outer one is what Restore below returns to when
                // the option fails.
                c.c.Save();
                c.c.Save();
                var noInheritOption = NoInheritOption(c.c.CreateFragment());
                if (!FailTestOps.MλIsFail(noInheritOption))
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateCheckConstraintDefinition(checkKeyword, leftParen, searchCondition, rightParen, noInheritOption);
                }
                c.c.Rollback();
            }
            // Reached after the optional suffix failed, so the node is built with a null option.
            // When allocation fails it is also reached, with every token and the condition still
            // null.
            c.c.Restore();
            c.c.SyncParent();
            return CreateCheckConstraintDefinition(checkKeyword, leftParen, searchCondition, rightParen, null);
        }

        /// <summary>
        /// Accepts DEFERRABLE or NOT DEFERRABLE. It tries the NOT form first and, on a miss,
        /// restores to the saved position and re-reads the first token as DEFERRABLE. retried marks
        /// that the NOT-less pass is under way; readDeferrable says whether the loop should read a
        /// token for DEFERRABLE.
        /// </summary>
        protected override SqlDeferrable Deferrable(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> c = default;
            int start = 0;
            Token? notKeyword = null;
            bool retried = false;
            bool readDeferrable = false;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                if (!c.c.MoveNext())
                {
                    // An empty fragment goes straight to the final pass; the MoveNext in the loop
                    // then fails as well and the rule returns null.
                    retried = true;
                    readDeferrable = true;
                }
                else if (ReportTokenMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(_NOT, this, default)))
                {
                    notKeyword = c.c.Value;
                    readDeferrable = true;
                }
            }
            // For NOT DEFERRABLE the first pass returns with the NOT token. For DEFERRABLE the
            // first token fails the NOT test and readDeferrable stays false; the loop restores,
            // and the second pass matches with notKeyword null. For NOT NULL both passes fail and
            // the loop breaks out to the null result.
            while (true)
            {
                if (readDeferrable && c.c.MoveNext() && ReportTokenMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(_DEFERRABLE, this, default)))
                {
                    Token? deferrableKeyword = c.c.Value;
                    c.c.SyncParent();
                    return CreateDeferrable(notKeyword, deferrableKeyword);
                }
                if (retried)
                {
                    break;
                }
                // Restore goes back to the Save taken before the NOT test, so the retry reads the
                // same first token again.
                c.c.Restore();
                retried = true;
                notKeyword = null;
                readDeferrable = true;
            }
            // Both passes failed: Rollback drops the saved position and Reset rewinds to start.
            c.c.Rollback();
            c.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Tries four shapes in a fixed order, rewinding to start between them, and returns the
        /// first that fits. The shapes are: mode then type; a bare built-in type before a
        /// separator; the named form with optional modes around the name; and a lone type. Only the
        /// last shape can make the rule return null, when not even a type can be read. Parts a
        /// shape lacks are passed as null to CreateParameterDeclarationValue.
        /// </summary>
        protected override SqlParameterDeclarationValue ParameterDeclarationValue(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> c = default;
            int start = 0;

            // mode type [default]
            SqlBaseParameterMode? mode = null;
            SqlDataType? dataType = null;
            bool allocated = s.MλAlloc(ref c);
            bool atDefault = false;
            if (allocated)
            {
                start = c.c.RootIndex;
                c.c.Save();
                var parsedMode = ParameterMode(c.c.CreateFragment());
                if (FailTestOps.MλIsFail(parsedMode))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    mode = parsedMode;
                    c.c.Save();
                    var parsedType = Type(c.c.CreateFragment());
                    if (FailTestOps.MλIsFail(parsedType))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        dataType = parsedType;
                        Token? next = null;
                        // atDefault is set only when the token after the type ends a declaration
                        // or starts a default; any other token rejects this shape. For IN a int,
                        // if Type accepts a, the lookahead is int, so the named shape gets its
                        // chance later.
                        atDefault = RuntimeMatcherOps.GetRelativeItem<Token>(ref c.c, 1, ref next) && EndsParameterDeclaration(next);
                    }
                }
            }
            // When allocation fails this block also runs with atDefault false, returning a node
            // whose parts are all null.
            if (!allocated || atDefault)
            {
                if (atDefault)
                {
                    // The default is optional: if ParameterDefaultExpr fails, Restore returns to
                    // the outer Save and the node is built without a default.
                    c.c.Save();
                    c.c.Save();
                    var defaultExpr = ParameterDefaultExpr(c.c.CreateFragment());
                    if (!FailTestOps.MλIsFail(defaultExpr))
                    {
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();
                        return CreateParameterDeclarationValue(mode, null, null, dataType, defaultExpr);
                    }
                    c.c.Rollback();
                }
                c.c.Restore();
                c.c.SyncParent();
                return CreateParameterDeclarationValue(mode, null, null, dataType, null);
            }
            // The mode or type was missing, or the lookahead did not end the declaration, so
            // rewind for the next shape.
            c.c.Reset(start);

            // built-in type followed by ',', ')' or ORDER
            SqlDataType? builtInType = null;
            Token? following = null;
            bool followsBuiltInType = false;
            allocated = s.MλAlloc(ref c);
            // checkOtherFollowers starts true only when allocation fails. After a parsed built-in
            // type it becomes true when the next token is not a comma, so the parenthesis and
            // ORDER are tested only after the comma test misses.
            bool checkOtherFollowers = !allocated;
            if (allocated)
            {
                start = c.c.RootIndex;
                c.c.Save();
                var parsedBuiltInType = BuiltInType(c.c.CreateFragment());
                if (FailTestOps.MλIsFail(parsedBuiltInType))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    builtInType = parsedBuiltInType;
                    // If no following token can be fetched, followsBuiltInType stays false and
                    // this shape is rejected.
                    if (RuntimeMatcherOps.GetRelativeItem<Token>(ref c.c, 1, ref following))
                    {
                        followsBuiltInType = ReportTokenMatch(following, following is not null && following.MλMatch<RObjectType>(_COMMA, this, default));
                        checkOtherFollowers = !followsBuiltInType;
                    }
                }
            }
            if (checkOtherFollowers)
            {
                followsBuiltInType = ReportTokenMatch(following, following is not null && following.MλMatch<RObjectType>(_RPAR, this, default))
                    || ReportTokenMatch(following, following is not null && following.MλMatch<RObjectType>(_ORDER, this, default));
            }
            // This shape never takes a default. For int DEFAULT 1 the follower DEFAULT is not
            // accepted here, so the input is left to a later shape.
            if (followsBuiltInType)
            {
                c.c.SyncParent();
                return CreateParameterDeclarationValue(null, null, null, builtInType, null);
            }
            c.c.Reset(start);

            // [mode] name [mode] type [default]
            SqlBaseParameterMode? leadingMode = null;
            SqlName? parameterName = null;
            SqlBaseParameterMode? afterNameMode = null;
            SqlDataType? parameterType = null;
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                c.c.SyncParent();
                return CreateParameterDeclarationValue(leadingMode, parameterName, afterNameMode, parameterType, null);
            }
            start = c.c.RootIndex;
            // The outer Save marks the point before any leading mode, and the retry without a
            // leading mode restores to it. The inner Save belongs to the ParameterMode attempt.
            c.c.Save();
            bool withoutLeadingMode = false;
            c.c.Save();
            var firstMode = ParameterMode(c.c.CreateFragment());
            if (FailTestOps.MλIsFail(firstMode))
            {
                c.c.Rollback();
                c.c.Restore();
                withoutLeadingMode = true;
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                leadingMode = firstMode;
            }
            // Runs at most twice. The first pass follows a parsed leading mode; if it fails, the
            // second starts from the outer Save with leadingMode null, so a word taken as a mode
            // can be read as the name instead. When no mode parsed, withoutLeadingMode is already
            // true and only one pass is made.
            while (true)
            {
                c.c.Save();
                var name = Name(c.c.CreateFragment());
                if (FailTestOps.MλIsFail(name))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    parameterName = name;
                    c.c.Save();
                    bool withoutAfterNameMode = false;
                    c.c.Save();
                    var secondMode = ParameterMode(c.c.CreateFragment());
                    if (FailTestOps.MλIsFail(secondMode))
                    {
                        c.c.Rollback();
                        c.c.Restore();
                        afterNameMode = null;
                        withoutAfterNameMode = true;
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        afterNameMode = secondMode;
                    }
                    // Mirrors the outer loop for the mode after the name: at most one pass with
                    // that mode and one without, restoring to the Save taken before the mode
                    // attempt.
                    while (true)
                    {
                        c.c.Save();
                        var type = Type(c.c.CreateFragment());
                        if (FailTestOps.MλIsFail(type))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            parameterType = type;
                            Token? next = null;
                            // The type counts only when followed by a comma, closing parenthesis,
                            // DEFAULT, = or ORDER; otherwise the next pass is tried. Once the type
                            // is accepted, a failing default no longer rejects the shape, and the
                            // node is returned without it.
                            if (RuntimeMatcherOps.GetRelativeItem<Token>(ref c.c, 1, ref next) && EndsParameterDeclaration(next))
                            {
                                c.c.Save();
                                c.c.Save();
                                var defaultExpr = ParameterDefaultExpr(c.c.CreateFragment());
                                if (!FailTestOps.MλIsFail(defaultExpr))
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    c.c.SyncParent();
                                    return CreateParameterDeclarationValue(leadingMode, parameterName, afterNameMode, parameterType, defaultExpr);
                                }
                                c.c.Rollback();
                                c.c.Restore();
                                c.c.SyncParent();
                                return CreateParameterDeclarationValue(leadingMode, parameterName, afterNameMode, parameterType, null);
                            }
                        }
                        if (withoutAfterNameMode)
                        {
                            break;
                        }
                        c.c.Restore();
                        afterNameMode = null;
                        withoutAfterNameMode = true;
                    }
                    // Every type attempt failed for this name, so drop the Save taken before the
                    // name.
                    c.c.Rollback();
                }
                if (withoutLeadingMode)
                {
                    break;
                }
                c.c.Restore();
                leadingMode = null;
                withoutLeadingMode = true;
            }
            // Neither pass matched: discard the outer Save and rewind for the last shape.
            c.c.Rollback();
            c.c.Reset(start);

            // type [default]
            SqlDataType? onlyType = null;
            // Last shape: a type is required and a default is tried with no lookahead check. A
            // type failure rejects the whole declaration with null.
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                var type = Type(c.c.CreateFragment());
                if (FailTestOps.MλIsFail(type))
                {
                    c.c.Rollback();
                    c.c.Reset(start);
                    return null;
                }
                c.c.Sync();
                c.c.Commit();
                onlyType = type;
                c.c.Save();
                c.c.Save();
                var defaultExpr = ParameterDefaultExpr(c.c.CreateFragment());
                if (!FailTestOps.MλIsFail(defaultExpr))
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateParameterDeclarationValue(null, null, null, onlyType, defaultExpr);
                }
                c.c.Rollback();
            }
            // No default was found: return to the outer Save and build the node from the type
            // alone.
            c.c.Restore();
            c.c.SyncParent();
            return CreateParameterDeclarationValue(null, null, null, onlyType, null);
        }

        /// <summary>
        /// Matches a single WINDOW keyword and wraps it in a clause node. Any other token, or an
        /// empty fragment, rewinds to start and yields null.
        /// </summary>
        protected virtual PgWindowRoutineClause WindowRoutineClause(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> c = default;
            int start = 0;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                if (c.c.MoveNext() && ReportTokenMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(_WINDOW, this, default)))
                {
                    Token? windowKeyword = c.c.Value;
                    c.c.SyncParent();
                    return CreateWindowRoutineClause(windowKeyword);
                }
            }
            c.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Lets a token test sit inline in a condition while reporting its outcome. A true flag
        /// calls MλMatched and a false one calls MλFailed, both with the same token, which may be
        /// null when none was read.
        /// </summary>
        private bool ReportTokenMatch(Token? token, bool isMatch)
        {
            if (isMatch)
            {
                MλMatched(token);
            }
            else
            {
                MλFailed(token);
            }
            return isMatch;
        }

        /// <summary>
        /// Tests comma, closing parenthesis, DEFAULT, = and ORDER in that order, stopping at the
        /// first hit. Every miss before the hit is reported as a failure, so for = three failures
        /// are reported before the match. A null token reports all five as failures and returns
        /// false.
        /// </summary>
        private bool EndsParameterDeclaration(Token? token)
        {
            return ReportTokenMatch(token, token is not null && token.MλMatch<RObjectType>(_COMMA, this, default))
                || ReportTokenMatch(token, token is not null && token.MλMatch<RObjectType>(_RPAR, this, default))
                || ReportTokenMatch(token, token is not null && token.MλMatch<RObjectType>(_DEFAULT, this, default))
                || ReportTokenMatch(token, token is not null && token.MλMatch<RObjectType>(_EQ, this, default))
                || ReportTokenMatch(token, token is not null && token.MλMatch<RObjectType>(_ORDER, this, default));
        }
    }
}
