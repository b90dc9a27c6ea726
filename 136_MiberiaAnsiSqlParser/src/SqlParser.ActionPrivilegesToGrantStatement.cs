/*
 * Builds the parse tree for SQL GRANT and REVOKE privilege clauses by recursive descent over a
 * token fragment, one method per grammar rule. Every rule follows the same cursor protocol: it
 * allocates a cursor over its input fragment and records the root index. Before each sub-rule it
 * saves the position and opens a child fragment. On success it syncs and commits that save; on
 * failure it rolls it back. A rule that fully matches calls SyncParent to pass its consumed
 * position up to the caller. Otherwise it resets to the recorded index and returns default, so the
 * caller sees no tokens consumed. Alternatives are ordered, and the first rule that succeeds wins.
 */
namespace Miberia.AnsiSql.Parser;

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Immutable;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;

using static Tokens;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using static System.String;

using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using ReferenceFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;


public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
{

    #region DATA CONTROL

    /// <summary>
    /// Parses one or more Action items separated by commas, through the base class Seq helper with
    /// a minimum of 1 and no practical maximum. The actions and the comma tokens are collected in
    /// two separate lists and passed to CreateActionPrivileges.
    /// </summary>
    protected virtual SqlActionPrivileges? ActionPrivileges(in Fragment<Token> s)
    {
        var seq0 = default(CursorForFragment<Token>);
        var rep0 = 0;
        IList<ISqlAction>? rOne0 = default;
        IList<Token>? rTwo0 = default;
        // If no cursor can be allocated from the fragment, rep0 stays 0 and the method falls
        // through to the reset and returns default.
        if (s.MλAlloc(ref seq0))
        {
            // The root index is recorded before anything is consumed, so the Reset at the end can
            // rewind the caller's view to this point whatever partial matching happened.
            rep0 = seq0.c.RootIndex;
            seq0.c.Save();
            var frag = seq0.c.CreateFragment();
            // Seq fills rOne0 with the parsed actions and rTwo0 with the separating comma tokens.
            // The result is tested with the nullable fail check rather than the reference one.
            if (!NullableFail.MλIsFail<bool>(base.Seq<ISqlAction, SqlParser>(this, ref frag,
                    new BaseParser.SequenceElementParser<ISqlAction, SqlParser>((p, s2) => p.Action(in s2)),
                    Tokens._COMMA, ref rOne0, ref rTwo0, false, 1, int.MaxValue)))
            {
                // Sync, Commit and then SyncParent run in this order on every success path in this
                // file. The child fragment's progress is folded into this cursor, the save is
                // dropped, and then the position is published to the caller.
                seq0.c.Sync();
                seq0.c.Commit();
                seq0.c.SyncParent();
                // rOne0 is non-null here because a successful Seq with a minimum count of 1 has
                // bound at least one action.
                return CreateActionPrivileges(rOne0!, rTwo0);
            }
            // Undoes the Save made before the child fragment was created, leaving the cursor where
            // it was before the list.
            seq0.c.Rollback();
        }
        seq0.c.Reset(rep0);
        return default;
    }

    /// <summary>
    /// Ordered choice between AllPrivileges and ActionPrivileges. The first alternative that
    /// succeeds is returned unchanged, and later alternatives are never tried.
    /// </summary>
    protected virtual ISqlObjectPrivileges? ObjectPrivileges(in Fragment<Token> s)
    {
        var seq0 = default(CursorForFragment<Token>);
        var rep0 = 0;
        Fragment<Token> frag;
        if (s.MλAlloc(ref seq0))
        {
            rep0 = seq0.c.RootIndex;
            seq0.c.Save();
            frag = seq0.c.CreateFragment();
            var oneZero = this.AllPrivileges(in frag);
            if (ReferenceFail.MλIsFail(oneZero))
            {
                seq0.c.Rollback();
            }
            else
            {
                seq0.c.Sync();
                seq0.c.Commit();
                seq0.c.SyncParent();
                return oneZero;
            }
        }
        // Rewinding to rep0 before the second alternative means ActionPrivileges starts from the
        // same token that AllPrivileges was given.
        seq0.c.Reset(rep0);

        if (s.MλAlloc(ref seq0))
        {
            rep0 = seq0.c.RootIndex;
            seq0.c.Save();
            frag = seq0.c.CreateFragment();
            var oneOne = this.ActionPrivileges(in frag);
            if (ReferenceFail.MλIsFail(oneOne))
            {
                seq0.c.Rollback();
            }
            else
            {
                seq0.c.Sync();
                seq0.c.Commit();
                seq0.c.SyncParent();
                return oneOne;
            }
        }
        seq0.c.Reset(rep0);
        return default;
    }

    /// <summary>
    /// Matches ObjectPrivileges, then the ON keyword, then ObjectNamePrivileges, and combines the
    /// three parts with CreatePrivileges. A failure at any step leads to the reset below, so
    /// nothing is consumed.
    /// </summary>
    protected virtual SqlPrivileges? Privileges(in Fragment<Token> s)
    {
        var seq0 = default(CursorForFragment<Token>);
        var rep0 = 0;
        ISqlObjectPrivileges? rOne0 = default;
        Token? rTwo0 = default;
        ISqlObjectNamePrivileges? rThree0 = default;
        if (s.MλAlloc(ref seq0))
        {
            rep0 = seq0.c.RootIndex;
            seq0.c.Save();
            var frag = seq0.c.CreateFragment();
            var objectPrivileges = this.ObjectPrivileges(in frag);
            if (ReferenceFail.MλIsFail(objectPrivileges))
            {
                seq0.c.Rollback();
            }
            else
            {
                seq0.c.Sync();
                seq0.c.Commit();
                rOne0 = objectPrivileges;
                // If there is no token after the privileges, the rule fails, because ON is
                // required.
                if (seq0.c.MoveNext())
                {
                    var tokenOn = seq0.c.Value;
                    // A null token is treated the same as a token that is not ON, and the failure
                    // is reported through MλFailed.
                    if (tokenOn is null || !tokenOn.MλMatch<RObjectType>(Tokens._ON, this, default))
                    {
                        this.MλFailed(tokenOn);
                    }
                    else
                    {
                        this.MλMatched(tokenOn);
                        rTwo0 = tokenOn;
                        seq0.c.Save();
                        frag = seq0.c.CreateFragment();
                        // The object name part is parsed in its own saved child fragment, so a
                        // failure here rolls back only that attempt before the whole rule resets.
                        var namePrivileges = this.ObjectNamePrivileges(in frag);
                        if (ReferenceFail.MλIsFail(namePrivileges))
                        {
                            seq0.c.Rollback();
                        }
                        else
                        {
                            seq0.c.Sync();
                            seq0.c.Commit();
                            rThree0 = namePrivileges;
                            seq0.c.SyncParent();
                            return CreatePrivileges(rOne0, rTwo0, rThree0);
                        }
                    }
                }
            }
        }
        // Every failure in this method ends here. The reset to rep0 also discards the already
        // committed ObjectPrivileges and ON tokens from the caller's point of view.
        seq0.c.Reset(rep0);
        return default;
    }

    /// <summary>
    /// Ordered choice of four forms. Privileges must come first because it starts with
    /// AllPrivileges or ActionPrivileges. If either of those ran first, it would succeed on the
    /// prefix and return without the ON clause.
    /// </summary>
    protected virtual ISqlPrivilegesBody? PrivilegesBody(in Fragment<Token> s)
    {
        var seq0 = default(CursorForFragment<Token>);
        var rep0 = 0;
        Fragment<Token> frag;
        if (s.MλAlloc(ref seq0))
        {
            rep0 = seq0.c.RootIndex;
            seq0.c.Save();
            frag = seq0.c.CreateFragment();
            var oneZero = this.Privileges(in frag);
            if (ReferenceFail.MλIsFail(oneZero))
            {
                seq0.c.Rollback();
            }
            else
            {
                seq0.c.Sync();
                seq0.c.Commit();
                seq0.c.SyncParent();
                return oneZero;
            }
        }
        seq0.c.Reset(rep0);

        if (s.MλAlloc(ref seq0))
        {
            rep0 = seq0.c.RootIndex;
            seq0.c.Save();
            frag = seq0.c.CreateFragment();
            // Reached only when no ON clause follows, so a bare AllPrivileges body is accepted
            // here.
            var oneOne = this.AllPrivileges(in frag);
            if (ReferenceFail.MλIsFail(oneOne))
            {
                seq0.c.Rollback();
            }
            else
            {
                seq0.c.Sync();
                seq0.c.Commit();
                seq0.c.SyncParent();
                return oneOne;
            }
        }
        seq0.c.Reset(rep0);

        if (s.MλAlloc(ref seq0))
        {
            rep0 = seq0.c.RootIndex;
            seq0.c.Save();
            frag = seq0.c.CreateFragment();
            var oneTwo = this.ActionPrivileges(in frag);
            if (ReferenceFail.MλIsFail(oneTwo))
            {
                seq0.c.Rollback();
            }
            else
            {
                seq0.c.Sync();
                seq0.c.Commit();
                seq0.c.SyncParent();
                return oneTwo;
            }
        }
        seq0.c.Reset(rep0);

        if (s.MλAlloc(ref seq0))
        {
            rep0 = seq0.c.RootIndex;
            seq0.c.Save();
            frag = seq0.c.CreateFragment();
            // RolePrivileges is the last resort, tried after every privilege form has failed at
            // the same starting token.
            var oneThree = this.RolePrivileges(in frag);
            if (ReferenceFail.MλIsFail(oneThree))
            {
                seq0.c.Rollback();
            }
            else
            {
                seq0.c.Sync();
                seq0.c.Commit();
                seq0.c.SyncParent();
                return oneThree;
            }
        }
        seq0.c.Reset(rep0);
        return default;
    }

    /// <summary>
    /// Parses a name list and wraps it with CreateRolePrivileges.
    /// </summary>
    protected virtual SqlRolePrivileges? RolePrivileges(in Fragment<Token> s)
    {
        var seq0 = default(CursorForFragment<Token>);
        var rep0 = 0;
        if (s.MλAlloc(ref seq0))
        {
            rep0 = seq0.c.RootIndex;
            seq0.c.Save();
            var frag = seq0.c.CreateFragment();
            // NamesValidation is passed through to NameList, which decides which names are
            // accepted.
            var oneZero = this.NameList(in frag, NamesValidation);
            if (ReferenceFail.MλIsFail(oneZero))
            {
                seq0.c.Rollback();
            }
            else
            {
                seq0.c.Sync();
                seq0.c.Commit();
                seq0.c.SyncParent();
                return CreateRolePrivileges(oneZero);
            }
        }
        seq0.c.Reset(rep0);
        return default;
    }

    /// <summary>
    /// Matches the sequence ALL, an AllSchemaPrivilegesObject, IN, SCHEMA, in that exact order, and
    /// builds the node from all four parts.
    /// </summary>
    protected virtual SqlAllSchemaPrivileges? AllSchemaPrivileges(in Fragment<Token> s)
    {
        var seq0 = default(CursorForFragment<Token>);
        var rep0 = 0;
        Token? rOne0 = default;
        SqlAllSchemaPrivilegesObject? rTwo0 = default;
        Token? rThree0 = default;
        Token? rFour0 = default;
        if (s.MλAlloc(ref seq0))
        {
            rep0 = seq0.c.RootIndex;
            // Plain keyword tokens are read straight off the cursor without a Save. If one of them
            // fails, the Reset to rep0 at the end undoes the consumption.
            if (seq0.c.MoveNext())
            {
                var tokenAll = seq0.c.Value;
                if (tokenAll is null || !tokenAll.MλMatch<RObjectType>(Tokens._ALL, this, default))
                {
                    this.MλFailed(tokenAll);
                }
                else
                {
                    this.MλMatched(tokenAll);
                    rOne0 = tokenAll;
                    // Only the sub-rule call gets a saved child fragment, because it may consume
                    // any number of tokens.
                    seq0.c.Save();
                    var frag = seq0.c.CreateFragment();
                    var privilegesObject = this.AllSchemaPrivilegesObject(in frag);
                    if (ReferenceFail.MλIsFail(privilegesObject))
                    {
                        seq0.c.Rollback();
                    }
                    else
                    {
                        seq0.c.Sync();
                        seq0.c.Commit();
                        rTwo0 = privilegesObject;
                        if (seq0.c.MoveNext())
                        {
                            var tokenIn = seq0.c.Value;
                            if (tokenIn is null || !tokenIn.MλMatch<RObjectType>(Tokens._IN, this, default))
                            {
                                this.MλFailed(tokenIn);
                            }
                            else
                            {
                                this.MλMatched(tokenIn);
                                rThree0 = tokenIn;
                                if (seq0.c.MoveNext())
                                {
                                    var tokenSchema = seq0.c.Value;
                                    if (tokenSchema is null || !tokenSchema.MλMatch<RObjectType>(Tokens._SCHEMA, this, default))
                                    {
                                        this.MλFailed(tokenSchema);
                                    }
                                    else
                                    {
                                        this.MλMatched(tokenSchema);
                                        rFour0 = tokenSchema;
                                        // SyncParent is called only after SCHEMA matches, so a
                                        // partial ALL ... IN sequence never advances the caller.
                                        seq0.c.SyncParent();
                                        return CreateAllSchemaPrivileges(rOne0, rTwo0, rThree0, rFour0);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Every failed step, including a missing token at end of input, falls through to this
        // single reset.
        seq0.c.Reset(rep0);
        return default;
    }

    /// <summary>
    /// Accepts only the TABLES keyword as the object kind and builds a table privileges node from
    /// that one token.
    /// </summary>
    protected virtual SqlAllSchemaPrivilegesObject? AllSchemaPrivilegesObject(in Fragment<Token> s)
    {
        var seq0 = default(CursorForFragment<Token>);
        var rep0 = 0;
        if (s.MλAlloc(ref seq0))
        {
            rep0 = seq0.c.RootIndex;
            if (seq0.c.MoveNext())
            {
                var tokenZero0 = seq0.c.Value;
                // Any other token, or no token, makes the rule fail and reset to rep0.
                if (tokenZero0 is null || !tokenZero0.MλMatch<RObjectType>(Tokens._TABLES, this, default))
                {
                    this.MλFailed(tokenZero0);
                }
                else
                {
                    this.MλMatched(tokenZero0);
                    seq0.c.SyncParent();
                    return CreateTablePrivileges(tokenZero0);
                }
            }
        }
        seq0.c.Reset(rep0);
        return default;
    }

    /// <summary>
    /// Top-level choice for data control statements: GrantStatement is tried first, then
    /// RevokeStatement from the same starting token.
    /// </summary>
    protected virtual SqlDataControlPrivileges? DataControlStatements(in Fragment<Token> s)
    {
        var seq0 = default(CursorForFragment<Token>);
        var rep0 = 0;
        Fragment<Token> frag;
        if (s.MλAlloc(ref seq0))
        {
            rep0 = seq0.c.RootIndex;
            seq0.c.Save();
            frag = seq0.c.CreateFragment();
            // If GrantStatement fails after its GRANT keyword has matched, it may still return a
            // recovered node. That result counts as success here, and RevokeStatement is not
            // tried.
            var oneZero = this.GrantStatement(in frag);
            if (ReferenceFail.MλIsFail(oneZero))
            {
                seq0.c.Rollback();
            }
            else
            {
                seq0.c.Sync();
                seq0.c.Commit();
                seq0.c.SyncParent();
                return oneZero;
            }
        }
        seq0.c.Reset(rep0);

        if (s.MλAlloc(ref seq0))
        {
            rep0 = seq0.c.RootIndex;
            seq0.c.Save();
            frag = seq0.c.CreateFragment();
            // Tried only after a grant parse, including any recovery, has failed and the cursor
            // has been rewound to rep0.
            var oneOne = this.RevokeStatement(in frag);
            if (ReferenceFail.MλIsFail(oneOne))
            {
                seq0.c.Rollback();
            }
            else
            {
                seq0.c.Sync();
                seq0.c.Commit();
                seq0.c.SyncParent();
                return oneOne;
            }
        }
        seq0.c.Reset(rep0);
        return default;
    }

    /// <summary>
    /// Parses GRANT, a privileges body, TO, one or more comma-separated DataControlRole items, and
    /// then zero or more DataControlStatementOption items. If anything fails after the GRANT
    /// keyword has matched, it tries error recovery instead of just failing.
    /// </summary>
    protected virtual SqlGrantStatement? GrantStatement(in Fragment<Token> s)
    {
        // kon is set once GRANT matches. It gates recovery so that input not starting with GRANT
        // fails quietly, and the caller can try other statement kinds.
        var kon = false;
        var seq0 = default(CursorForFragment<Token>);
        var rep0 = 0;
        Token? rOne0 = default;
        ISqlPrivilegesBody? rTwo0 = default;
        Token? rThree0 = default;
        IList<ISqlDataControlRole>? rFive0 = default;
        IList<Token>? rSix0 = default;
        IList<ISqlDataControlStatementOption>? rEight0 = default;
        (int role, int commas)? marks = null;
        if (s.MλAlloc(ref seq0))
        {
            rep0 = seq0.c.RootIndex;
            if (seq0.c.MoveNext())
            {
                var tokenGrant = seq0.c.Value;
                if (tokenGrant is null || !tokenGrant.MλMatch<RObjectType>(Tokens._GRANT, this, default))
                {
                    this.MλFailed(tokenGrant);
                }
                else
                {
                    this.MλMatched(tokenGrant);
                    rOne0 = tokenGrant;
                    // From this point, a failure will lead to a TryRecover attempt rather than a
                    // plain default result.
                    kon = true;
                    seq0.c.Save();
                    var frag = seq0.c.CreateFragment();
                    var body = this.PrivilegesBody(in frag);
                    if (ReferenceFail.MλIsFail(body))
                    {
                        seq0.c.Rollback();
                    }
                    else
                    {
                        seq0.c.Sync();
                        seq0.c.Commit();
                        rTwo0 = body;
                        if (seq0.c.MoveNext())
                        {
                            var tokenTo = seq0.c.Value;
                            if (tokenTo is null || !tokenTo.MλMatch<RObjectType>(Tokens._TO_, this, default))
                            {
                                this.MλFailed(tokenTo);
                            }
                            else
                            {
                                this.MλMatched(tokenTo);
                                rThree0 = tokenTo;
                                seq0.c.Save();
                                frag = seq0.c.CreateFragment();
                                // At least one role is required after TO. If the first role fails,
                                // the whole statement fails.
                                var firstRole = this.DataControlRole(in frag);
                                if (ReferenceFail.MλIsFail(firstRole))
                                {
                                    seq0.c.Rollback();
                                }
                                else
                                {
                                    seq0.c.Sync();
                                    seq0.c.Commit();
                                    RuntimeOps.AddBinding<ISqlDataControlRole, ISqlDataControlRole>(ref rFive0, firstRole);

                                    // Each loop iteration opens an outer Save before reading the
                                    // comma. Every exit path leaves exactly one outstanding save,
                                    // which the Rollback after the loop undoes. That leaves the
                                    // cursor just after the last complete role.
                                    while (true)
                                    {
                                        seq0.c.Save();
                                        // At end of input, marks is cleared, so the lists are not
                                        // trimmed. Only the outer save is rolled back.
                                        if (!seq0.c.MoveNext())
                                        {
                                            marks = null;
                                            break;
                                        }
                                        // Snapshot of list sizes before this iteration's comma is
                                        // bound. For example, with roles [a, b] and one comma,
                                        // marks is (2, 1).
                                        marks = (rFive0 == null ? 0 : rFive0.Count, rSix0 == null ? 0 : rSix0.Count);
                                        var tokenComma = seq0.c.Value;
                                        if (tokenComma is null || !tokenComma.MλMatch<RObjectType>(Tokens._COMMA, this, default))
                                        {
                                            this.MλFailed(tokenComma);
                                            break;
                                        }
                                        this.MλMatched(tokenComma);
                                        // The comma is bound before its role is parsed. If the
                                        // role then fails, the SetLength below removes this
                                        // dangling comma.
                                        RuntimeOps.AddBinding<Token, Token>(ref rSix0, tokenComma);
                                        seq0.c.Save();
                                        frag = seq0.c.CreateFragment();
                                        var nextRole = this.DataControlRole(in frag);
                                        if (ReferenceFail.MλIsFail(nextRole))
                                        {
                                            // Rolls back the inner fragment save. The break then
                                            // leaves the outer save for the post-loop Rollback,
                                            // which also un-consumes the comma.
                                            seq0.c.Rollback();
                                            break;
                                        }
                                        seq0.c.Sync();
                                        seq0.c.Commit();
                                        RuntimeOps.AddBinding<ISqlDataControlRole, ISqlDataControlRole>(ref rFive0, nextRole);
                                        // The second Commit drops the outer loop-iteration save,
                                        // because the comma and role both matched and are now
                                        // kept.
                                        seq0.c.Commit();
                                    }
                                    // Trims the lists back to the snapshot. For "TO a, b, WITH",
                                    // the second iteration records (2, 1) and binds a comma, then
                                    // the role fails, so the commas are cut back from 2 to 1 and
                                    // the roles stay at 2.
                                    if (marks is { } mark)
                                    {
                                        RuntimeOps.SetLength<ISqlDataControlRole>(rFive0, mark.role);
                                        RuntimeOps.SetLength<Token>(rSix0, mark.commas);
                                    }
                                    // Rewinds the cursor to the outer save of the final,
                                    // incomplete iteration, so the next parse starts at the token
                                    // after the last role.
                                    seq0.c.Rollback();

                                    // optrc0 tracks the option count after each successful option.
                                    // It is used to set the final length of the option list once
                                    // the loop ends.
                                    var optrc0 = rEight0 == null ? 0 : rEight0.Count;
                                    while (true)
                                    {
                                        seq0.c.Save();
                                        frag = seq0.c.CreateFragment();
                                        var option = this.DataControlStatementOption(in frag);
                                        if (ReferenceFail.MλIsFail(option))
                                        {
                                            seq0.c.Rollback();
                                            break;
                                        }
                                        seq0.c.Sync();
                                        seq0.c.Commit();
                                        RuntimeOps.AddBinding<ISqlDataControlStatementOption, ISqlDataControlStatementOption>(ref rEight0, option);
                                        optrc0 = rEight0 == null ? 0 : rEight0.Count;
                                    }
                                    // The options loop has no minimum, so a grant without options
                                    // still succeeds here.
                                    RuntimeOps.SetLength<ISqlDataControlStatementOption>(rEight0, optrc0);

                                    seq0.c.SyncParent();
                                    return CreateGrantStatement(rOne0, rTwo0, rThree0, rFive0, rSix0, rEight0);
                                }
                            }
                        }
                    }
                }
            }
        }
        // Rewinds to the starting position before any recovery, so TryRecover receives the
        // original fragment s.
        seq0.c.Reset(rep0);
        if (kon)
        {
            // TryRecover uses GrantStatementRecovery and SqlGrantStatement.Factory to try to
            // produce a statement node from input that began with GRANT but did not parse fully.
            // If recovery also fails, default is returned.
            var recovered = this.TryRecover(s, GrantStatementRecovery, SqlGrantStatement.Factory);
            if (!ReferenceFail.MλIsFail(recovered))
            {
                return recovered;
            }
        }
        return default;
    }

    #endregion
}
