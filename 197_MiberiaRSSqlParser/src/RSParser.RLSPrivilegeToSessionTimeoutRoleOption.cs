/*
 * Parses several Redshift-style access-control clauses as a recursive-descent grammar over token
 * fragments: EXPLAIN or _IGNORE_ followed by RLS, RLS POLICY with a name list, and CREATE USER
 * with a password and role options. Every rule follows one cursor protocol: allocate a cursor on
 * the fragment, match tokens with MoveNext and MλMatch, and wrap each sub-rule in
 * Save/CreateFragment followed by either Rollback or Sync+Commit. On success a rule calls
 * SyncParent and builds the node through a Create* factory. On failure it calls Reset(root) and
 * returns null or default, which callers test with FailOps.MλIsFail. CreateUser feeds
 * RSWithRoleOption, which chains UserPasswordOption and a repeated RoleOption, and the RoleOption
 * override tries the RS-only options before deferring to the Pg base grammar.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Parser;
using Miberia.RS.Sql.Ast;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.RS.Sql.Parser;

public partial class RSParser : PgParser
{
    /// <summary>
    /// Accepts a first token of either EXPLAIN or _IGNORE_, followed by RLS, and passes whichever
    /// first token matched to CreateRLSPrivilege. The cursor is saved just after the first token is
    /// read, so a failed EXPLAIN path can be rewound before the _IGNORE_ alternative is tried.
    /// </summary>
    protected virtual ISqlPrivilegesBody RLSPrivilege(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        uint memo = 0;
        var root = 0;
        Token? tExplain = null;
        var matched = false;
        var restore = true;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            // An empty fragment cannot hold either alternative, so it fails at once without
            // entering the retry loop.
            if (!c.c.MoveNext())
            {
                c.c.Reset(root);
                return null!;
            }
            c.c.Save();
            memo &= ~1u;
            restore = false;
            if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._EXPLAIN, this, default(RObjectType)))
            {
                this.MλMatched(c.c.Value);
                matched = true;
            }
            else
            {
                this.MλFailed(c.c.Value);
            }
        }
        // Runs at most twice: once for the EXPLAIN attempt and once for the _IGNORE_ attempt. Bit
        // 1 of memo records that the second alternative has already been tried.
        while (true)
        {
            if (matched)
            {
                // At this point the current token is whichever first token matched, EXPLAIN on the
                // first pass or _IGNORE_ on the second, so tExplain can hold either one.
                tExplain = c.c.Value;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._RLS, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        var tRLS = c.c.Value;
                        c.c.SyncParent();
                        return CreateRLSPrivilege(tExplain, tRLS);
                    }
                    this.MλFailed(c.c.Value);
                }
                // The first token matched but RLS did not follow, so the cursor must go back to
                // the saved position before the other alternative tests the same first token.
                restore = true;
            }
            // When EXPLAIN never matched, restore stays false because the cursor is still on the
            // first token and can be tested directly.
            if (restore)
                c.c.Restore();
            if ((memo & 1u) != 0u)
                break;
            memo |= 1u;
            // The second alternative checks the same first token against _IGNORE_. On a match,
            // continue re-enters the RLS check with matched set. On a miss, both alternatives are
            // exhausted.
            if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IGNORE_, this, default(RObjectType)))
            {
                this.MλMatched(c.c.Value);
                matched = true;
                continue;
            }
            this.MλFailed(c.c.Value);
            break;
        }
        // Rolls back the Save taken after the first token and resets to the fragment root, so the
        // caller sees no tokens consumed.
        c.c.Rollback();
        c.c.Reset(root);
        return null!;
    }
    /// <summary>
    /// Matches RLS POLICY followed by a NameList. A failed name list rolls back its own Save and
    /// the method then resets to root, so the whole clause either matches or consumes nothing.
    /// </summary>
    protected virtual ISqlDataControlRole RLSPolicyClause(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        var root = 0;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._RLS, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    var tRLS = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._POLICY, this, default(RObjectType)))
                        {
                            this.MλMatched(c.c.Value);
                            var tPolicy = c.c.Value;
                            c.c.Save();
                            var fragment = c.c.CreateFragment();
                            var policyName = NameList(in fragment);
                            if (FailOps.MλIsFail(policyName))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                c.c.SyncParent();
                                return CreateRLSPolicyClause(tRLS, tPolicy, policyName);
                            }
                        }
                        else
                        {
                            this.MλFailed(c.c.Value);
                        }
                    }
                }
                else
                {
                    this.MλFailed(c.c.Value);
                }
            }
        }
        c.c.Reset(root);
        return null!;
    }
    /// <summary>
    /// Matches CREATE USER, a Name and the RS WITH role options in that order. Recovery is passed
    /// down only when the statement is not nested, so inner statements leave error recovery to
    /// their enclosing rule.
    /// </summary>
    protected override PgCreateUser CreateUser(in Fragment<Token> s, bool isNested)
    {
        var onFail = false;
        var c = default(CursorForFragment<Token>);
        var root = 0;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CREATE, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    var tCreate = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._USER, this, default(RObjectType)))
                        {
                            this.MλMatched(c.c.Value);
                            var tUser = c.c.Value;
                            // Once CREATE USER has matched, later failures are treated as a
                            // malformed CREATE USER statement rather than a different statement,
                            // which turns on recovery below.
                            onFail = true;
                            c.c.Save();
                            var fragment = c.c.CreateFragment();
                            var name = Name(in fragment);
                            if (FailOps.MλIsFail(name))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                c.c.Save();
                                fragment = c.c.CreateFragment();
                                // Passing !isNested means a nested CREATE USER disables recovery
                                // inside each RoleOption attempt.
                                var passwordOption = RSWithRoleOption(in fragment, !isNested);
                                if (FailOps.MλIsFail(passwordOption))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    c.c.SyncParent();
                                    return CreateCreateUser(tCreate, tUser, name, passwordOption);
                                }
                            }
                        }
                        else
                        {
                            this.MλFailed(c.c.Value);
                        }
                    }
                }
                else
                {
                    this.MλFailed(c.c.Value);
                }
            }
        }
        c.c.Reset(root);
        if (onFail)
        {
            // Re-parses the original fragment with the base recovery rule and
            // PgCreateUser.Factory. A failed recovery still falls through to the plain null
            // failure.
            var result = base.TryRecover<PgCreateUser>(in s, base.CreateUserRecovery, PgCreateUser.Factory);
            if (!FailOps.MλIsFail(result))
                return result;
        }
        return null!;
    }
    /// <summary>
    /// Parses an optional WITH, then a required PASSWORD option, then zero or more role options. It
    /// first tries with WITH consumed. If that fails, it restores to before WITH and tries once
    /// more with tWith null, so input that starts directly with PASSWORD also parses.
    /// </summary>
    protected virtual PgWithRoleOption RSWithRoleOption(in Fragment<Token> s, bool enableRecovery)
    {
        var c = default(CursorForFragment<Token>);
        uint memo = 0;
        var root = 0;
        Token? tWith = null;
        // tWith is still null here, so tWith1 keeps the "no WITH" value that the retry restores.
        var tWith1 = tWith;
        RSUserPasswordOption? password = null;
        IList<IPgRoleOption>? roleOptions = null;
        var tryOptions = false;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            if (!c.c.MoveNext())
            {
                // With no token at all, the retry bit is set up front, so the options are
                // attempted once and their failure ends the rule without a second pass.
                memo |= 1u;
                tryOptions = true;
            }
            else
            {
                memo &= ~1u;
                tWith1 = tWith;
                if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    tWith = c.c.Value;
                    tryOptions = true;
                }
                else
                {
                    // The first token is not WITH, so tryOptions stays false and the loop goes
                    // straight to the retry from the saved position.
                    this.MλFailed(c.c.Value);
                }
            }
        }
        while (true)
        {
            if (tryOptions)
            {
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var passwordOption = UserPasswordOption(in fragment);
                if (FailOps.MλIsFail(passwordOption))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    password = passwordOption;
                    // Tracks how many options have been bound. It starts from 0 when the list does
                    // not exist yet, for example when only a password is given.
                    var count = roleOptions is null ? 0 : roleOptions.Count;
                    while (true)
                    {
                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        // Each role option gets its own Save. The first one that fails is rolled
                        // back and ends the repetition, and the options collected so far are kept.
                        var roleOption = RoleOption(in fragment, enableRecovery);
                        if (FailOps.MλIsFail(roleOption))
                        {
                            c.c.Rollback();
                            break;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        // Appends to the list and creates it on first use. roleOptions stays null
                        // when no role option follows the password.
                        RuntimeOps.AddBinding<IPgRoleOption, IPgRoleOption>(ref roleOptions, roleOption);
                        count = roleOptions is null ? 0 : roleOptions.Count;
                    }
                    // Trims the list to the counted length before it is handed to the node
                    // factory.
                    RuntimeOps.SetLength<IPgRoleOption>(roleOptions, count);
                    c.c.SyncParent();
                    return RSCreateWithRoleOption(tWith, password, roleOptions);
                }
            }
            // The no-WITH attempt has already run, so a second failure is final.
            if ((memo & 1u) != 0u)
                break;
            // Rewinds to the Save taken before the first token. The next pass then reads PASSWORD
            // from the start, with tWith cleared.
            c.c.Restore();
            memo |= 1u;
            tWith = tWith1;
            tryOptions = true;
        }
        c.c.Rollback();
        c.c.Reset(root);
        return null!;
    }
    /// <summary>
    /// Matches PASSWORD followed by either the DISABLE keyword or a literal, and builds the option
    /// only from a choice that actually holds one of the two.
    /// </summary>
    protected virtual RSUserPasswordOption UserPasswordOption(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        var root = 0;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.Pg.Sql.Parser.Tokens._PASSWORD, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    var tPassword = c.c.Value;
                    c.c.Save();
                    var fragment = c.c.CreateFragment();
                    var literal = LiteralOrDisable(in fragment);
                    if (FailOps.MλIsFail(literal))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        // LiteralOrDisable returns default when both of its alternatives fail.
                        // This check means the option is built only when one side of the choice
                        // was actually set.
                        if (literal.HasValue1 || literal.HasValue2)
                        {
                            c.c.SyncParent();
                            return CreateUserPasswordOption(tPassword, literal);
                        }
                    }
                }
                else
                {
                    this.MλFailed(c.c.Value);
                }
            }
        }
        c.c.Reset(root);
        return null!;
    }
    /// <summary>
    /// Tries the DISABLE keyword first and turns it into an RS keyword atom. Otherwise it parses a
    /// general literal expression and accepts it only if the result is a SqlLiteralExpr.
    /// </summary>
    protected virtual Choice<RSKeyword, SqlLiteralExpr> LiteralOrDisable(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        var root = 0;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DISABLE, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    var tDisable = c.c.Value;
                    c.c.SyncParent();
                    return ToAtom(tDisable, Miberia.RS.Sql.Ast.Keyword.Disable);
                }
                this.MλFailed(c.c.Value);
            }
        }
        // Resets before the second alternative, and a fresh cursor is then allocated on the same
        // fragment so the literal parse starts from the first token again.
        c.c.Reset(root);
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            var fragment = c.c.CreateFragment();
            var value = LiteralExpression(in fragment);
            if (FailOps.MλIsFail(value))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                // A successful LiteralExpression whose result is not a SqlLiteralExpr is still a
                // failure here. The Commit above is undone by the Reset(root) that follows.
                if (value is SqlLiteralExpr literal)
                {
                    c.c.SyncParent();
                    return literal;
                }
            }
        }
        c.c.Reset(root);
        // Neither alternative applied, so the caller receives an empty choice.
        return default;
    }
    /// <summary>
    /// Tries the RS-only role options in a fixed order: EXTERNALID, SESSION TIMEOUT, then the
    /// syslog option. Each attempt uses a freshly allocated cursor on the same fragment, and the
    /// first success wins. Only when all three fail does the Pg base grammar get the fragment,
    /// together with the recovery flag.
    /// </summary>
    protected override IPgRoleOption RoleOption(in Fragment<Token> s, bool enableRecovery)
    {
        var c = default(CursorForFragment<Token>);
        var root = 0;
        Fragment<Token> fragment;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var externalId = ExternalIdRoleOption(in fragment);
            if (FailOps.MλIsFail(externalId))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return externalId;
            }
        }
        // Resetting to root before each new allocation keeps a partial match from an earlier
        // alternative from shifting where the next one starts.
        c.c.Reset(root);
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var sessionTimeout = SessionTimeoutRoleOption(in fragment);
            if (FailOps.MλIsFail(sessionTimeout))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return sessionTimeout;
            }
        }
        c.c.Reset(root);
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var syslog = SyslogRoleOption(in fragment);
            if (FailOps.MλIsFail(syslog))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return syslog;
            }
        }
        c.c.Reset(root);
        // The recovery flag is only consulted here, so the RS-specific options themselves never
        // recover.
        return base.RoleOption(in s, enableRecovery);
    }
    /// <summary>
    /// Matches EXTERNALID followed by a single Name, and fails without consuming tokens if the name
    /// is missing.
    /// </summary>
    protected virtual IPgRoleOption ExternalIdRoleOption(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        var root = 0;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._EXTERNALID, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    var tExternalId = c.c.Value;
                    c.c.Save();
                    var fragment = c.c.CreateFragment();
                    var externalId = Name(in fragment);
                    if (FailOps.MλIsFail(externalId))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();
                        return CreateExternalIdRoleOption(tExternalId, externalId);
                    }
                }
                else
                {
                    this.MλFailed(c.c.Value);
                }
            }
        }
        c.c.Reset(root);
        return null!;
    }
    /// <summary>
    /// Matches SESSION TIMEOUT followed by an expression. Both keywords must match before the value
    /// is parsed.
    /// </summary>
    protected virtual IPgRoleOption SessionTimeoutRoleOption(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        var root = 0;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SESSION, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    var tSession = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._TIMEOUT, this, default(RObjectType)))
                        {
                            this.MλMatched(c.c.Value);
                            var tTimeout = c.c.Value;
                            c.c.Save();
                            var fragment = c.c.CreateFragment();
                            // The timeout is parsed as any expression, so no numeric range or type
                            // is enforced at this stage.
                            var time = Expression(in fragment);
                            if (FailOps.MλIsFail(time))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                c.c.SyncParent();
                                return CreateSessionTimeoutRoleOption(tSession, tTimeout, time);
                            }
                        }
                        else
                        {
                            this.MλFailed(c.c.Value);
                        }
                    }
                }
                else
                {
                    this.MλFailed(c.c.Value);
                }
            }
        }
        c.c.Reset(root);
        return null!;
    }
}
