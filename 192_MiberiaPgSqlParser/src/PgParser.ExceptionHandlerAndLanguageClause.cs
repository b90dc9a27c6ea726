/*
 * Parses several PostgreSQL grammar rules for a SQL parser: exception handlers (WHEN conditions
 * THEN statements), LANGUAGE clauses and language names, local variable declarations, type
 * attributes, FOR locking clauses and TABLE clauses. Each rule opens a cursor over its input
 * fragment and records RootIndex as a mark. It then hands sub-rules a child fragment from
 * CreateFragment, wrapping each attempt in Save, then Rollback on failure or Sync plus Commit on
 * success. A successful rule calls SyncParent and builds its node through a Create factory. A
 * failed rule calls Reset(mark) and returns null, or defers to the base SqlParser rule where a
 * Pg-specific alternative is tried first.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using ReferenceFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Pg.Sql.Parser;

public partial class PgParser : SqlParser
{
    /// <summary>
    /// Parses WHEN condition[, condition...] THEN followed by any number of statements; WHEN, at
    /// least one condition and THEN are required, while the statement list may be empty.
    /// </summary>
    protected override SqlExceptionHandler ExceptionHandler(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        var mark = 0;
        Token when = default(Token);
        IList<SqlExceptionCondition> exceptionConditions = default(IList<SqlExceptionCondition>);
        IList<Token> commas = default(IList<Token>);
        Token then = default(Token);
        ISqlStatement statements = default(ISqlStatement);
        IList<ISqlStatement> statements1 = default(IList<ISqlStatement>);
        var count = 0;
        // Every required piece is nested inside the one before it, so a failure at any depth falls
        // through to the shared Reset(mark) and null return at the end.
        if (s.MλAlloc(ref cursor))
        {
            mark = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                // A null current token is treated the same as a non-matching one and is reported
                // through MλFailed.
                if (cursor.c.Value == default(Token) || !cursor.c.Value.MλMatch(AnsiTokens._WHEN, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    when = cursor.c.Value;
                    cursor.c.Save();
                    var c = cursor.c.CreateFragment();
                    // Seq collects comma-separated ExceptionCondition results into
                    // exceptionConditions and the separator tokens into commas; if Seq reports
                    // failure, the saved position is rolled back and the handler fails.
                    if (NullableFail.MλIsFail(Seq(this, ref c, (p, s2) => p.ExceptionCondition(s2), AnsiTokens._COMMA,
                            ref exceptionConditions, ref commas, false, 1, int.MaxValue)))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        // Sync and Commit keep the cursor past the conditions that Seq consumed,
                        // so the THEN check reads the token after them.
                        cursor.c.Sync();
                        cursor.c.Commit();
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value == default(Token) || !cursor.c.Value.MλMatch(AnsiTokens._THEN, this, default(RObjectType)))
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                then = cursor.c.Value;
                                // statements1 is still null at this point, so count starts at 0.
                                count = statements1 == default(IList<ISqlStatement>) ? 0 : statements1.Count;
                                // Each pass parses one statement under its own Save; the first
                                // failed statement is rolled back and ends the loop, so the
                                // statements parsed before it are kept. For example, two good
                                // statements followed by a non-statement leave count at 2.
                                while (true)
                                {
                                    cursor.c.Save();
                                    c = cursor.c.CreateFragment();
                                    // Each statement is parsed with SemicolonFollow as its follow
                                    // set.
                                    statements = LanguageStatement(ref c,
                                        SqlParser.SemicolonFollow);
                                    if (ReferenceFail.MλIsFail(statements))
                                    {
                                        cursor.c.Rollback();
                                        break;
                                    }

                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    // AddBinding appends to statements1 through the ref, and count
                                    // is recomputed from the list after every addition.
                                    MatcherOps.AddBinding(ref statements1, statements);
                                    count = statements1 == default(IList<ISqlStatement>) ? 0 : statements1.Count;
                                }

                                // The list is trimmed to the count of statements actually accepted
                                // before it is passed to the factory.
                                MatcherOps.SetLength(statements1, count);
                                // SyncParent runs only on the success path, just before the node
                                // is built.
                                cursor.c.SyncParent();
                                return CreateExceptionHandler(when, exceptionConditions, commas, then, statements1);
                            }
                        }
                    }
                }
            }
        }

        // Reached by every failed path; Reset returns the cursor to the position recorded when the
        // rule started.
        cursor.c.Reset(mark);
        return null;
    }
    
    /// <summary>
    /// Parses LANGUAGE followed by a language name and builds a clause from the keyword token and
    /// the name.
    /// </summary>
    protected override SqlLanguageClause LanguageClause(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        var mark = 0;
        Token language = default(Token);
        SqlLanguageName name = default(SqlLanguageName);
        SqlLanguageName name1 = default(SqlLanguageName);
        if (s.MλAlloc(ref cursor))
        {
            mark = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value == default(Token) || !cursor.c.Value.MλMatch(AnsiTokens._LANGUAGE, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    language = cursor.c.Value;
                    cursor.c.Save();
                    var c = cursor.c.CreateFragment();
                    // SpecificLanguage tries the PostgreSQL language names before the base
                    // grammar's names.
                    name = SpecificLanguage(in c);
                    if (ReferenceFail.MλIsFail(name))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        name1 = name;
                        cursor.c.SyncParent();
                        return CreateLanguageClause(language, name1);
                    }
                }
            }
        }

        cursor.c.Reset(mark);
        return null;
    }
    
    /// <summary>
    /// Tries PgLanguageName first and calls base.SpecificLanguage on the original fragment only if
    /// that fails, so Pg-specific names take priority.
    /// </summary>
    protected virtual SqlLanguageName SpecificLanguage(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        var mark = 0;
        PgLanguageName name = null;
        PgLanguageName name1 = null;
        if (s.MλAlloc(ref cursor))
        {
            mark = cursor.c.RootIndex;
            cursor.c.Save();
            var c = cursor.c.CreateFragment();
            name = PgLanguageName(in c);
            if (ReferenceFail.MλIsFail(name))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                name1 = name;
                cursor.c.SyncParent();
                return name1;
            }
        }

        // The cursor is reset to the mark before falling back, so the base rule starts from the
        // same position.
        cursor.c.Reset(mark);
        return base.SpecificLanguage(in s);
    }

    /// <summary>
    /// Accepts either one of the keywords PLPGSQL, PLPYTHONU or PLPYTHON3U, or a literal
    /// expression; the keyword alternative is tried first.
    /// </summary>
    protected virtual PgLanguageName PgLanguageName(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        var mark = 0;
        Token languageToken = default(Token);
        var allocated = s.MλAlloc(ref cursor);
        if (allocated)
            mark = cursor.c.RootIndex;
        if (!allocated || cursor.c.MoveNext())
        {
            // The three keyword tests inspect the same current token one after another, and each
            // runs only if the one before it failed.
            var matched = false;
            if (allocated)
            {
                cursor.c.Save();
                if (cursor.c.Value == default(Token) || !cursor.c.Value.MλMatch(Tokens._PLPGSQL, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    matched = true;
                }
            }
            else
            {
                cursor.c.Restore();
            }

            if (!matched)
            {
                // Reached only when PLPGSQL did not match. For a plpython3u token, MλFailed is
                // reported twice, for PLPGSQL and PLPYTHONU, before the third test reports
                // MλMatched.
                if (cursor.c.Value == default(Token) || !cursor.c.Value.MλMatch(Tokens._PLPYTHONU, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    matched = true;
                }
            }

            if (!matched)
            {
                if (cursor.c.Value == default(Token) || !cursor.c.Value.MλMatch(Tokens._PLPYTHON3U, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    matched = true;
                }
            }

            // The matched token is still the cursor's current value, so it is read here rather
            // than at each branch.
            if (matched)
            {
                languageToken = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateLanguageKeyword(languageToken);
            }

            // No keyword matched, so the position saved before the tests is rolled back, and the
            // mark reset below prepares the literal alternative.
            cursor.c.Rollback();
        }

        cursor.c.Reset(mark);

        SqlExpr expr = default(SqlExpr);
        SqlLiteralExpr literalExpr = default(SqlLiteralExpr);
        if (s.MλAlloc(ref cursor))
        {
            mark = cursor.c.RootIndex;
            cursor.c.Save();
            var c = cursor.c.CreateFragment();
            // Second alternative: a literal expression such as a quoted language name.
            expr = LiteralExpression(ref c);
            if (ReferenceFail.MλIsFail(expr))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                // A successful LiteralExpression result that is not a SqlLiteralExpr is not
                // accepted, and control reaches the reset and null return.
                if (expr is SqlLiteralExpr literal)
                {
                    literalExpr = literal;
                    cursor.c.SyncParent();
                    return CreateLanguageLiteral(literalExpr);
                }
            }
        }

        cursor.c.Reset(mark);
        return null;
    }

    /// <summary>
    /// Tries four declaration forms in order: a cursor declaration, an alias parameter, a full
    /// typed declaration, and names with only an assignment. Each failed form resets the cursor to
    /// the mark before the next form is tried.
    /// </summary>
    protected override ISqlDeclarationItem LocalVariableDeclare(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        var mark = 0;
        Fragment<Token> fragment;
        if (s.MλAlloc(ref cursor))
        {
            mark = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            // A cursor declaration is returned only when its result also implements
            // ISqlDeclarationItem.
            var cursorDeclaration = CursorDeclare(ref fragment);
            if (ReferenceFail.MλIsFail(cursorDeclaration))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                if (cursorDeclaration is ISqlDeclarationItem actual)
                {
                    cursor.c.SyncParent();
                    return actual;
                }
            }
        }

        cursor.c.Reset(mark);

        if (s.MλAlloc(ref cursor))
        {
            mark = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var alias = AliasParameter(in fragment);
            if (ReferenceFail.MλIsFail(alias))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return alias;
            }
        }

        cursor.c.Reset(mark);

        SqlNameList nameList1 = null;
        Token constant = null;
        SqlTypeAttribute typeAttrbute1 = null;
        SqlCollate collate1 = null;
        SqlNotNullClause notNullClause1 = null;
        SqlLocalVariableAssignExpression localVariableAssignExpression = null;
        if (!s.MλAlloc(ref cursor))
        {
            cursor.c.Restore();
            cursor.c.SyncParent();
            return CreateLocalVariableDeclare(nameList1, constant, typeAttrbute1, collate1, notNullClause1,
                localVariableAssignExpression);
        }

        mark = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        // Third form: names (excluding InvalidVariablesNames), optional CONSTANT, a required type
        // attribute, then optional COLLATE, NOT NULL and assignment, in that order.
        var nameList = NameList(ref fragment, InvalidVariablesNames);
        if (ReferenceFail.MλIsFail(nameList))
        {
            cursor.c.Rollback();
        }
        else
        {
            cursor.c.Sync();
            cursor.c.Commit();
            nameList1 = nameList;
            cursor.c.Save();
            // Running out of tokens means no CONSTANT keyword; the position saved just before is
            // what the later rollback and restore calls rely on.
            var withoutConstant = !cursor.c.MoveNext();
            if (!withoutConstant)
            {
                if (cursor.c.Value == default(Token) || !cursor.c.Value.MλMatch(Tokens._CONSTANT, this, default(RObjectType)))
                {
                    // A token other than CONSTANT is put back with Restore so that the type
                    // attribute parse starts on it.
                    MλFailed(cursor.c.Value);
                    cursor.c.Restore();
                    withoutConstant = true;
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    constant = cursor.c.Value;
                }
            }

            var typed = false;
            // Runs at most twice. If CONSTANT was taken but no type follows, Restore moves back
            // before CONSTANT and the type attribute is retried from that token with constant
            // cleared. For example, with x constant integer the type is integer on the first pass.
            while (true)
            {
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var typeAttrbute = TypeAttribute(in fragment);
                if (!ReferenceFail.MλIsFail(typeAttrbute))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    typeAttrbute1 = typeAttrbute;
                    typed = true;
                    break;
                }

                cursor.c.Rollback();
                // With no CONSTANT left to give back, a failed type ends this form untyped, and
                // control reaches the reset and the fourth form.
                if (withoutConstant)
                {
                    cursor.c.Rollback();
                    break;
                }

                cursor.c.Restore();
                withoutConstant = true;
                constant = null;
            }

            // Without a type attribute this form fails; with one, the three trailing parts are
            // each optional.
            if (typed)
            {
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // Each optional part uses two Saves so that a failure can both Rollback and
                // Restore, leaving the cursor where it was before the part.
                var collate = Collate(ref fragment);
                if (ReferenceFail.MλIsFail(collate))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    collate1 = collate;
                }

                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // NOT NULL is tried only after COLLATE, so a COLLATE written after NOT NULL is not
                // consumed by this rule.
                var notNullClause = NotNullClause(ref fragment);
                if (ReferenceFail.MλIsFail(notNullClause))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    notNullClause1 = notNullClause;
                }

                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // An assignment, if present, comes last in the typed form.
                var localAssignExpression = LocalVariableAssignExpression(ref fragment);
                if (ReferenceFail.MλIsFail(localAssignExpression))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    localVariableAssignExpression = localAssignExpression;
                }

                // The declaration is built with null for any optional part that was absent,
                // including constant.
                cursor.c.SyncParent();
                return CreateLocalVariableDeclare(nameList1, constant, typeAttrbute1, collate1, notNullClause1,
                    localVariableAssignExpression);
            }
        }

        cursor.c.Reset(mark);

        SqlNameList names1 = null;
        SqlLocalVariableAssignExpression assignExpression1 = null;
        if (s.MλAlloc(ref cursor))
        {
            mark = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            // Fourth form: a name list followed by a required assignment, built with the
            // two-argument factory.
            var names = NameList(ref fragment, InvalidVariablesNames);
            if (ReferenceFail.MλIsFail(names))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                names1 = names;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var assignExpression = LocalVariableAssignExpression(ref fragment);
                if (ReferenceFail.MλIsFail(assignExpression))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    assignExpression1 = assignExpression;
                    cursor.c.SyncParent();
                    return CreateLocalVariableDeclare(names1, assignExpression1);
                }
            }
        }

        cursor.c.Reset(mark);
        return null;
    }
    
    /// <summary>
    /// Tries the Pg-specific PercRowtypeOrTypeAttribute first and falls back to base.TypeAttribute
    /// on the original fragment after resetting to the mark.
    /// </summary>
    protected override SqlTypeAttribute TypeAttribute(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        var mark = 0;
        SqlTypeAttribute typeAttribute = default(SqlTypeAttribute);
        SqlTypeAttribute typeAttribute1 = default(SqlTypeAttribute);
        if (s.MλAlloc(ref cursor))
        {
            mark = cursor.c.RootIndex;
            cursor.c.Save();
            var c = cursor.c.CreateFragment();
            typeAttribute = PercRowtypeOrTypeAttribute(in c);
            if (ReferenceFail.MλIsFail(typeAttribute))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                typeAttribute1 = typeAttribute;
                cursor.c.SyncParent();
                return typeAttribute1;
            }
        }

        cursor.c.Reset(mark);
        return base.TypeAttribute(in s);
    }

    /// <summary>
    /// Parses FOR, a required lock strength, an optional OF name list and an optional wait option;
    /// a missing FOR or lock strength makes the rule fail with null.
    /// </summary>
    protected override SqlForUpdate ForUpdate(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        var mark = 0;
        Token forToken = default(Token);
        SqlLockStrengthBase locking = default(SqlLockStrengthBase);
        SqlLockStrengthBase lockStrength = default(SqlLockStrengthBase);
        Token ofToken = default(Token);
        IList<SqlName> items = default(IList<SqlName>);
        IList<Token> commas = default(IList<Token>);
        PgWaitOption pgWaitOption = default(PgWaitOption);
        PgWaitOption pgWaitOption1 = default(PgWaitOption);
        if (!s.MλAlloc(ref cursor))
        {
            cursor.c.Restore();
            cursor.c.SyncParent();
            return CreateForLockingClause(forToken, lockStrength, ofToken, items, commas, pgWaitOption1);
        }

        mark = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
            if (cursor.c.Value == default(Token) || !cursor.c.Value.MλMatch(AnsiTokens._FOR, this, default(RObjectType)))
            {
                MλFailed(cursor.c.Value);
            }
            else
            {
                MλMatched(cursor.c.Value);
                forToken = cursor.c.Value;
                cursor.c.Save();
                var c1 = cursor.c.CreateFragment();
                // The lock strength is required; if it fails, control reaches the reset and null
                // return.
                locking = LockStrengthOption(ref c1);
                if (ReferenceFail.MλIsFail(locking))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    lockStrength = locking;
                    cursor.c.Save();
                    // The OF part is attempted only if another token exists.
                    if (cursor.c.MoveNext())
                    {
                        var ofMatched = false;
                        if (cursor.c.Value == default(Token) || !cursor.c.Value.MλMatch(AnsiTokens._OF, this, default(RObjectType)))
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            ofToken = cursor.c.Value;
                            cursor.c.Save();
                            c1 = cursor.c.CreateFragment();
                            // After OF, one or more comma-separated names are collected into items
                            // and commas.
                            if (NullableFail.MλIsFail(Seq(this, ref c1, (p, s2) => p.Name(s2), AnsiTokens._COMMA,
                                    ref items, ref commas, false, 1, int.MaxValue)))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                ofMatched = true;
                            }
                        }

                        // When OF or its name list does not match, the cursor is restored and all
                        // three OF bindings are cleared, so no partial list from a failed Seq
                        // reaches the node.
                        if (!ofMatched)
                        {
                            cursor.c.Restore();
                            commas = null;
                            items = null;
                            ofToken = null;
                        }
                    }

                    // The wait option is optional; on failure Rollback and Restore leave the
                    // cursor after the lock strength or OF list.
                    cursor.c.Save();
                    cursor.c.Save();
                    c1 = cursor.c.CreateFragment();
                    pgWaitOption = WaitingOption(in c1);
                    if (ReferenceFail.MλIsFail(pgWaitOption))
                    {
                        cursor.c.Rollback();
                        cursor.c.Restore();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        pgWaitOption1 = pgWaitOption;
                    }

                    // The node is built even when ofToken, items, commas and the wait option are
                    // null.
                    cursor.c.SyncParent();
                    return CreateForLockingClause(forToken, lockStrength, ofToken, items, commas, pgWaitOption1);
                }
            }
        }

        cursor.c.Reset(mark);
        return null;
    }
    
    /// <summary>
    /// Parses TABLE followed by a required table argument; if either is missing, the cursor is
    /// reset and null is returned.
    /// </summary>
    protected virtual PgTableClause TableClause(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        var mark = 0;
        Token tableToken = default(Token);
        PgOnlyTableClause pgOnlyTableClause = default(PgOnlyTableClause);
        PgOnlyTableClause pgOnlyTableClause1 = default(PgOnlyTableClause);
        if (s.MλAlloc(ref cursor))
        {
            mark = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value == default(Token) || !cursor.c.Value.MλMatch(AnsiTokens._TABLE, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    tableToken = cursor.c.Value;
                    cursor.c.Save();
                    var c = cursor.c.CreateFragment();
                    // The parsed argument is passed with the TABLE token to CreateTableClause.
                    pgOnlyTableClause = TableArgument(in c);
                    if (ReferenceFail.MλIsFail(pgOnlyTableClause))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        pgOnlyTableClause1 = pgOnlyTableClause;
                        cursor.c.SyncParent();
                        return CreateTableClause(tableToken, pgOnlyTableClause1);
                    }
                }
            }
        }

        cursor.c.Reset(mark);
        return null;
    }
}
