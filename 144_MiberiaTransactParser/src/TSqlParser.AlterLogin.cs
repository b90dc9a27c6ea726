/*
 * Parses the ALTER LOGIN statement of T-SQL into AST nodes through a chain of hand-built
 * recursive-descent rules over token fragments. AlterLoginStatement matches _ALTER, _LOGIN and a
 * Name, then hands off to AlterLoginBody. That body choice leads to WithAlterLoginOption, its
 * comma-separated SetOption list, and from there to SetPassword, SetOptionAssign and, via
 * SetPasswordOption, OldPassword. Every rule binds a cursor to its fragment with MλAlloc and
 * stores RootIndex in start_0. Each child rule runs on a fresh CreateFragment between Save and
 * either Rollback or Sync plus Commit. Success ends in SyncParent and a Create* factory; failure
 * resets to start_0 and returns null.
 */
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.Transact.Sql.Ast;
using FailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.Transact.Parser;

/// <summary>
/// T-SQL abstract syntax tree parser.
/// </summary>
public partial class TSqlParser : Miberia.AnsiSql.Parser.SqlParser
{
    /// <summary>
    /// Matches _OLD_PASSWORD, then _EQ, then a LiteralExpression, and builds a TSqlOldPassword from
    /// the two tokens and the literal. Any mismatch, a missing token, or an expression that is not
    /// a SqlLiteralExpr falls through to the shared Reset and returns null.
    /// </summary>
    protected virtual TSqlOldPassword? OldPassword(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
        int start_0 = 0;
        Zenletia.Parsers.Coco.Token? op1 = default;
        Zenletia.Parsers.Coco.Token? op2 = default;
        Miberia.AnsiSql.AST.SqlExpr? expr = default;
        Miberia.AnsiSql.AST.SqlLiteralExpr? literal = default;
        // When MλAlloc returns false, no token is examined and control drops straight to the Reset
        // and null at the end of the method.
        if (s.MλAlloc(ref c))
        {
            // start_0 is the position every failure path resets to, so a failed rule hands the
            // caller the cursor where this rule began.
            start_0 = c.c.RootIndex;

            if (c.c.MoveNext())
            {
                // A null or non-matching token is passed to MλFailed, and the nested ifs then fall
                // through to the common exit instead of returning early.
                if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._OLD_PASSWORD, this, default))) { this.MλFailed(c.c.Value); }
                else
                {
                    this.MλMatched(c.c.Value);
                    op1 = c.c.Value;

                    if (c.c.MoveNext())
                    {
                        if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default))) { this.MλFailed(c.c.Value); }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            op2 = c.c.Value;

                            // This Save pairs with either Rollback when the child rule fails or
                            // Sync then Commit when it succeeds; every nested rule call in this
                            // file uses the same bracket around a CreateFragment child.
                            c.c.Save();
                            var cin = c.c.CreateFragment();
                            expr = this.LiteralExpression(ref cin);
                            if (FailTest.MλIsFail(expr)) { c.c.Rollback(); }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();

                                // LiteralExpression is typed as SqlExpr, so the result is narrowed
                                // here. Only a SqlLiteralExpr produces a node; any other subtype
                                // skips the return and reaches the Reset and null below, even
                                // though the sub-parse was committed.
                                if (expr is Miberia.AnsiSql.AST.SqlLiteralExpr tmp1_2)
                                {
                                    literal = tmp1_2;
                                    c.c.SyncParent();
                                    return CreateOldPassword(op1, op2, literal);
                                }
                            }
                        }
                    }
                }
            }
        }
        // Shared failure exit for allocation failure, a missing token, a keyword or '=' mismatch,
        // a failed literal parse, or a non-literal result.
        c.c.Reset(start_0);
        return null;
    }

    /// <summary>
    /// Matches one of four option keywords, then _EQ, then a Name, and builds a TSqlSetOptionAssign
    /// from the keyword token, the '=' token and the name.
    /// </summary>
    protected virtual TSqlSetOptionAssign? SetOptionAssign(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
        int start_0 = 0;
        Zenletia.Parsers.Coco.Token? op1 = default;
        Zenletia.Parsers.Coco.Token? op2 = default;
        Miberia.AnsiSql.AST.SqlName? name = default;
        // The keywords are tried in array order against the same token, and the first one that
        // leads to a complete keyword '=' Name match wins.
        var keywords = new[] { Tokens._DEFAULT_DATABASE, Tokens._DEFAULT_LANGUAGE, Miberia.AnsiSql.Parser.Tokens._NAME, Tokens._CREDENTIAL };
        int first = 0;
        if (s.MλAlloc(ref c))
        {
            start_0 = c.c.RootIndex;

            // An empty fragment gives no token to test, so the rule fails at once after resetting
            // to start_0.
            if (!c.c.MoveNext())
            {
                c.c.Reset(start_0);
                return null;
            }
            // This Save marks the first token so each keyword attempt can Restore to it and the
            // next keyword is tested against the same token.
            c.c.Save();
        }
        else
        {
            // When allocation fails, no keyword is tried and the method returns null.
            c.c.Reset(start_0);
            return null;
        }

        // choice between the option keywords
        for (int i = first; i < keywords.Length; i++)
        {
            // For a token matching Tokens._NAME, indexes 0 and 1 fail through MλFailed and
            // continue, and index 2 matches and goes on to look for '='.
            if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(keywords[i], this, default)))
            {
                this.MλFailed(c.c.Value);
                continue;
            }
            this.MλMatched(c.c.Value);
            op1 = c.c.Value;

            // If the keyword matched but no further token exists, or '=' or the Name fails,
            // control reaches the Restore below and the loop moves on to the next keyword.
            if (c.c.MoveNext())
            {
                if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default))) { this.MλFailed(c.c.Value); }
                else
                {
                    this.MλMatched(c.c.Value);
                    op2 = c.c.Value;

                    c.c.Save();
                    var cin = c.c.CreateFragment();
                    // Name takes its fragment by ref, unlike the rules in this file that take
                    // theirs with in.
                    name = this.Name(ref cin);
                    if (FailTest.MλIsFail(name)) { c.c.Rollback(); }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();
                        // The successful return leaves the loop, so keywords after the matching
                        // one are never tried.
                        return CreateSetOptionAssign(op1, op2, name);
                    }
                }
            }
            // Restore puts the cursor back on the keyword position saved before the loop, so a
            // partial match does not shift the token the next keyword sees.
            c.c.Restore();
        }
        // Reached only when all four keywords have failed; Rollback closes the Save taken before
        // the loop, and then the cursor is reset to start_0.
        c.c.Rollback();
        c.c.Reset(start_0);
        return null;
    }

    /// <summary>
    /// Ordered choice of OldPassword first, then PasswordOption, returning the first that succeeds.
    /// Each alternative calls MλAlloc on s again, so both start from the same token.
    /// </summary>
    protected virtual TSqlSetPasswordOption? SetPasswordOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
        int start_0 = 0;
        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> cin;
        TSqlOldPassword? oldPassword = default;
        if (s.MλAlloc(ref c))
        {
            start_0 = c.c.RootIndex;

            c.c.Save();
            cin = c.c.CreateFragment();
            // If OldPassword and PasswordOption could both match the same tokens, this order means
            // OldPassword's node is the one returned.
            oldPassword = this.OldPassword(in cin);
            if (FailTest.MλIsFail(oldPassword)) { c.c.Rollback(); }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return oldPassword;
            }
        }
        // The reset between alternatives undoes any cursor movement left by the failed first
        // alternative before the second is tried.
        c.c.Reset(start_0);

        // The PasswordOption result is returned as a TSqlSetPasswordOption, so TSqlPasswordOption
        // must be assignable to that type.
        Miberia.Transact.Sql.Ast.TSqlPasswordOption? passwordOption = default;
        if (s.MλAlloc(ref c))
        {
            start_0 = c.c.RootIndex;

            c.c.Save();
            cin = c.c.CreateFragment();
            passwordOption = this.PasswordOption(in cin);
            if (FailTest.MλIsFail(passwordOption)) { c.c.Rollback(); }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return passwordOption;
            }
        }
        c.c.Reset(start_0);
        return null;
    }

    /// <summary>
    /// Matches _PASSWORD, _EQ and an Expression, then an optional _HASHED token, then an optional
    /// SetPasswordOption. It builds a TSqlSetPassword whose op3 and option stay null when those
    /// optional parts are absent.
    /// </summary>
    protected virtual TSqlSetPassword? SetPassword(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
        int start_0 = 0;
        Zenletia.Parsers.Coco.Token? op1 = default;
        Zenletia.Parsers.Coco.Token? op2 = default;
        Miberia.AnsiSql.AST.SqlExpr? expr = default;
        Miberia.AnsiSql.AST.SqlExpr? expression = default;
        Zenletia.Parsers.Coco.Token? op3 = default;
        Miberia.Transact.Sql.Ast.TSqlSetPasswordOption? optionExp = default;
        Miberia.Transact.Sql.Ast.TSqlSetPasswordOption? option = default;
        // option_1 and op3_1 keep the previous values so a failed optional part can put option and
        // op3 back to them.
        Miberia.Transact.Sql.Ast.TSqlSetPasswordOption? option_1 = option;
        Zenletia.Parsers.Coco.Token? op3_1 = op3;
        // When the fragment cannot allocate, the cursor is reset and null is returned.
        if (!s.MλAlloc(ref c))
        {
            c.c.Reset(start_0);
            return null;
        }

        start_0 = c.c.RootIndex;

        if (c.c.MoveNext())
        {
            if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._PASSWORD, this, default))) { this.MλFailed(c.c.Value); }
            else
            {
                this.MλMatched(c.c.Value);
                op1 = c.c.Value;

                if (c.c.MoveNext())
                {
                    if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default))) { this.MλFailed(c.c.Value); }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        op2 = c.c.Value;

                        c.c.Save();
                        var cin = c.c.CreateFragment();
                        // The password value is parsed with the general Expression rule, so any
                        // expression is accepted here, unlike OldPassword, which requires a
                        // literal.
                        expr = this.Expression(ref cin);
                        if (FailTest.MλIsFail(expr)) { c.c.Rollback(); }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();

                            expression = expr;

                            // optional HASHED
                            c.c.Save();
                            // When the next token is not _HASHED, Restore goes back to the Save
                            // just above so that token is still available to the password option
                            // that follows, and op3 stays null.
                            if (c.c.MoveNext())
                            {
                                op3_1 = op3;
                                if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._HASHED, this, default)))
                                {
                                    this.MλFailed(c.c.Value);
                                    c.c.Restore();
                                    op3 = op3_1;
                                }
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    op3 = c.c.Value;
                                }
                            }

                            // optional password option
                            c.c.Save();
                            option_1 = option;

                            c.c.Save();
                            cin = c.c.CreateFragment();
                            // SetPasswordOption is tried as an optional tail. On failure the
                            // nested Save points are rolled back and restored and option keeps its
                            // earlier value, which is null on this path.
                            optionExp = this.SetPasswordOption(in cin);
                            if (FailTest.MλIsFail(optionExp))
                            {
                                c.c.Rollback();
                                c.c.Restore();
                                option = option_1;
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                option = optionExp;
                            }

                            // The rule succeeds whether or not _HASHED or a password option was
                            // found. For example, PASSWORD = x HASHED yields a node with op3 set
                            // and option null.
                            c.c.SyncParent();
                            return CreateSetPassword(op1, op2, expression, op3, option);
                        }
                    }
                }
            }
        }
        c.c.Reset(start_0);
        return null;
    }

    /// <summary>
    /// Ordered choice among SetPassword, SetOptionAssign, CheckOnOff and NoCredential, returning
    /// the first that succeeds as an ISqlSetOption. Each alternative starts again from s through a
    /// new MλAlloc.
    /// </summary>
    protected virtual Miberia.AnsiSql.AST.ISqlSetOption? SetOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
        int start_0 = 0;
        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> cin;
        Miberia.Transact.Sql.Ast.TSqlSetPassword? setPassword = default;
        if (s.MλAlloc(ref c))
        {
            start_0 = c.c.RootIndex;

            c.c.Save();
            cin = c.c.CreateFragment();
            // SetPassword is tried before SetOptionAssign, so a password clause is claimed by
            // SetPassword before any keyword-assignment form is tested.
            setPassword = this.SetPassword(in cin);
            if (FailTest.MλIsFail(setPassword)) { c.c.Rollback(); }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return setPassword;
            }
        }
        // Resetting to start_0 before each further alternative ensures that tokens consumed by a
        // failed branch are not skipped by the next one.
        c.c.Reset(start_0);

        Miberia.Transact.Sql.Ast.TSqlSetOptionAssign? setOptionAssign = default;
        if (s.MλAlloc(ref c))
        {
            start_0 = c.c.RootIndex;

            c.c.Save();
            cin = c.c.CreateFragment();
            setOptionAssign = this.SetOptionAssign(in cin);
            if (FailTest.MλIsFail(setOptionAssign)) { c.c.Rollback(); }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return setOptionAssign;
            }
        }
        c.c.Reset(start_0);

        Miberia.Transact.Sql.Ast.TSqlCheckOnOff? checkOnOff = default;
        if (s.MλAlloc(ref c))
        {
            start_0 = c.c.RootIndex;

            c.c.Save();
            cin = c.c.CreateFragment();
            checkOnOff = this.CheckOnOff(in cin);
            if (FailTest.MλIsFail(checkOnOff)) { c.c.Rollback(); }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return checkOnOff;
            }
        }
        c.c.Reset(start_0);

        Miberia.Transact.Sql.Ast.TSqlNoCredential? noCredential = default;
        if (s.MλAlloc(ref c))
        {
            start_0 = c.c.RootIndex;

            c.c.Save();
            cin = c.c.CreateFragment();
            noCredential = this.NoCredential(in cin);
            if (FailTest.MλIsFail(noCredential)) { c.c.Rollback(); }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return noCredential;
            }
        }
        // All four alternatives failed, so the cursor is back at its start and null tells the
        // caller that no set option was found.
        c.c.Reset(start_0);
        return null;
    }

    /// <summary>
    /// Matches _WITH followed by a list of SetOption elements separated by _COMMA, and builds a
    /// TSqlWithAlterLoginOption from the WITH token, the option list and the comma tokens.
    /// </summary>
    protected virtual TSqlWithAlterLoginOption? WithAlterLoginOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
        int start_0 = 0;
        Zenletia.Parsers.Coco.Token? op = default;
        System.Collections.Generic.IList<Miberia.AnsiSql.AST.ISqlSetOption>? options = default;
        System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token>? commas = default;
        if (s.MλAlloc(ref c))
        {
            start_0 = c.c.RootIndex;

            if (c.c.MoveNext())
            {
                if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._WITH, this, default))) { this.MλFailed(c.c.Value); }
                else
                {
                    this.MλMatched(c.c.Value);
                    op = c.c.Value;

                    c.c.Save();

                    // sequence
                    Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> cin;

                    cin = c.c.CreateFragment();
                    // Seq parses elements with the lambda that calls SetOption and separates them
                    // with _COMMA. It fills options and commas by ref, requires at least 1 element
                    // and allows up to int.MaxValue, so a bare WITH with no valid option fails
                    // this test.
                    if (!NullableFailTest.MλIsFail(base.Seq<Miberia.AnsiSql.AST.ISqlSetOption, TSqlParser>(this, ref cin, new Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<Miberia.AnsiSql.AST.ISqlSetOption, TSqlParser>((p, s2) => p.SetOption(in s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref options, ref commas, false, 1, int.MaxValue)))
                    {
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();
                        return CreateWithAlterLoginOption(op, options, commas);
                    }
                    // When the sequence fails, the Save taken after WITH is rolled back and the
                    // rule falls through to the reset, so WITH is not consumed.
                    c.c.Rollback();
                }
            }
        }
        c.c.Reset(start_0);
        return null;
    }

    /// <summary>
    /// Ordered choice for what follows the login name: a WITH option list, then StatusOption, then
    /// AddDropCredential. The first success is returned as an ISqlAlterLoginBody, and null is
    /// returned when all three fail.
    /// </summary>
    protected virtual Miberia.AnsiSql.AST.ISqlAlterLoginBody? AlterLoginBody(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
        int start_0 = 0;
        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> cin;
        Miberia.Transact.Sql.Ast.TSqlWithAlterLoginOption? withAlterLoginOption = default;
        if (s.MλAlloc(ref c))
        {
            start_0 = c.c.RootIndex;

            c.c.Save();
            cin = c.c.CreateFragment();
            withAlterLoginOption = this.WithAlterLoginOption(in cin);
            if (FailTest.MλIsFail(withAlterLoginOption)) { c.c.Rollback(); }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return withAlterLoginOption;
            }
        }
        // Reset before the next alternative so StatusOption sees the same first token that
        // WithAlterLoginOption was given.
        c.c.Reset(start_0);

        Miberia.Transact.Sql.Ast.TSqlStatusOption? statusOption = default;
        if (s.MλAlloc(ref c))
        {
            start_0 = c.c.RootIndex;

            c.c.Save();
            cin = c.c.CreateFragment();
            statusOption = this.StatusOption(in cin);
            if (FailTest.MλIsFail(statusOption)) { c.c.Rollback(); }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return statusOption;
            }
        }
        // Same reset before AddDropCredential, the last alternative tried.
        c.c.Reset(start_0);

        Miberia.Transact.Sql.Ast.TSqlAddDropCredential? addDropCredential = default;
        if (s.MλAlloc(ref c))
        {
            start_0 = c.c.RootIndex;

            c.c.Save();
            cin = c.c.CreateFragment();
            addDropCredential = this.AddDropCredential(in cin);
            if (FailTest.MλIsFail(addDropCredential)) { c.c.Rollback(); }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return addDropCredential;
            }
        }
        c.c.Reset(start_0);
        return null;
    }

    /// <summary>
    /// Top rule of this chain: matches _ALTER, then _LOGIN, then a Name, then a required
    /// AlterLoginBody, and builds a TSqlAlterLoginStatement from the two keyword tokens, the name
    /// and the body.
    /// </summary>
    protected virtual TSqlAlterLoginStatement? AlterLoginStatement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
        int start_0 = 0;
        Zenletia.Parsers.Coco.Token? op1 = default;
        Zenletia.Parsers.Coco.Token? op2 = default;
        Miberia.AnsiSql.AST.SqlName? name1 = default;
        Miberia.AnsiSql.AST.SqlName? name2 = default;
        Miberia.AnsiSql.AST.ISqlAlterLoginBody? body1 = default;
        Miberia.AnsiSql.AST.ISqlAlterLoginBody? body2 = default;
        if (s.MλAlloc(ref c))
        {
            start_0 = c.c.RootIndex;

            if (c.c.MoveNext())
            {
                if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ALTER, this, default))) { this.MλFailed(c.c.Value); }
                else
                {
                    this.MλMatched(c.c.Value);
                    op1 = c.c.Value;

                    if (c.c.MoveNext())
                    {
                        if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._LOGIN, this, default))) { this.MλFailed(c.c.Value); }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            op2 = c.c.Value;

                            c.c.Save();
                            var cin = c.c.CreateFragment();
                            // If the login name fails to parse, the Save is rolled back and the
                            // statement fails without trying a body.
                            name1 = this.Name(ref cin);
                            if (FailTest.MλIsFail(name1)) { c.c.Rollback(); }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();

                                name2 = name1;

                                c.c.Save();
                                cin = c.c.CreateFragment();
                                // The body is mandatory; when AlterLoginBody returns a failure,
                                // the statement returns null even though ALTER, LOGIN and the name
                                // matched.
                                body1 = this.AlterLoginBody(in cin);
                                if (FailTest.MλIsFail(body1)) { c.c.Rollback(); }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();

                                    body2 = body1;
                                    c.c.SyncParent();
                                    // name2 and body2 are the copies passed to the factory, and
                                    // SyncParent runs just before it, as on every success path in
                                    // this file.
                                    return CreateAlterLoginStatement(op1, op2, name2, body2);
                                }
                            }
                        }
                    }
                }
            }
        }
        // Every failed step of the statement ends here, resetting to start_0 so the caller can try
        // another statement rule from the same position.
        c.c.Reset(start_0);
        return null;
    }
}
