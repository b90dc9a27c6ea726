/*
 * Parses several SQL statement pieces by backtracking over a token fragment: a GROUP BY / ORDER BY
 * check, RENAME clauses, BEGIN/START and END TRANSACTION, flow interruption keywords with an
 * optional label and WHEN condition, and OWNER TO. Each rule opens a cursor on the incoming
 * fragment with MλAlloc and records its RootIndex. Each token is tested with MλMatch and reported
 * through MλMatched or MλFailed, and each sub-rule is called on a fragment from CreateFragment
 * after a Save, followed by Rollback on a fail result or Sync and Commit to adopt its progress. On
 * success SyncParent passes the consumed position to the caller and a Create factory builds the
 * node; on failure Reset(rootIndex) rewinds and the rule returns null. Rules with optional parts
 * record the alternatives they have used up as bit flags in triedAlternatives.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.Tools;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.Tools.Parser;
using Ops = Zenletia.Matchine.Runtime.MatcherOps;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Miberia.AnsiSql.AST;
namespace Miberia.AnsiSql.Parser
{
public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
{
/// <summary>
/// Returns true if the fragment opens with GROUP BY or ORDER BY; otherwise it rewinds and returns
/// null, never false. The BY token is read with GetRelativeItem at offset 1 from the cursor rather
/// than with MoveNext. Example: for ORDER BY x the GROUP test fails, the cursor is reset to
/// rootIndex, a fresh cursor is allocated, and then ORDER and BY both match, giving true.
/// </summary>
protected virtual bool? IsInvalidIdentForAlias(in Fragment<Zenletia.Parsers.Coco.Token> s)
{
    CursorForFragment<Zenletia.Parsers.Coco.Token> cursor; // capture the state of the cursor
    cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
    int rootIndex = 0;
    Zenletia.Parsers.Coco.Token groupByToken = null;
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
            if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._GROUP, this, default(RObjectType)))) this.MλFailed(cursor.c.Value); else
            {
                this.MλMatched(cursor.c.Value);
                if (Ops.GetRelativeItem<Zenletia.Parsers.Coco.Token>(ref cursor.c, 1, ref groupByToken))
                {
                    if (!(groupByToken != null && groupByToken.MλMatch<RObjectType>(Tokens._BY, this, default(RObjectType)))) this.MλFailed(groupByToken); else
                    {
                        this.MλMatched(groupByToken);
                        cursor.c.SyncParent();
                        return true;
                    }
                }
            }
        }
    }
    // Rewind so the ORDER BY attempt starts from the same token the GROUP BY attempt started from.
    cursor.c.Reset(rootIndex);
    Zenletia.Parsers.Coco.Token orderByToken = null;
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
            if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._ORDER, this, default(RObjectType)))) this.MλFailed(cursor.c.Value); else
            {
                this.MλMatched(cursor.c.Value);
                if (Ops.GetRelativeItem<Zenletia.Parsers.Coco.Token>(ref cursor.c, 1, ref orderByToken))
                {
                    if (!(orderByToken != null && orderByToken.MλMatch<RObjectType>(Tokens._BY, this, default(RObjectType)))) this.MλFailed(orderByToken); else
                    {
                        this.MλMatched(orderByToken);
                        cursor.c.SyncParent();
                        return true;
                    }
                }
            }
        }
    }
    cursor.c.Reset(rootIndex);
    return null;
}

/// <summary>
/// Parses an AlterRename and wraps it with CreateAlterTableRename; a fail result from AlterRename
/// makes this rule rewind and return null as well.
/// </summary>
protected virtual SqlAlterTableRename AlterTableRename(in Fragment<Zenletia.Parsers.Coco.Token> s)
{
    CursorForFragment<Zenletia.Parsers.Coco.Token> cursor; // capture the state of the cursor
    cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
    int rootIndex = 0;
    SqlAlterRename renameResult = null;
    SqlAlterRename rename = null;
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        // Save marks the position so a failing sub-rule can be rolled back, and CreateFragment
        // gives the sub-rule a view that starts here.
        cursor.c.Save();
        Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
        renameResult = this.AlterRename(in fragment);
        if (FailOps.MλIsFail(renameResult))
            cursor.c.Rollback();
        else
        {
            // Sync takes over the sub-rule's position, Commit drops the saved mark, and SyncParent
            // passes the consumed length up to the caller.
            cursor.c.Sync();
            cursor.c.Commit();
            rename = renameResult;
            cursor.c.SyncParent();
            return CreateAlterTableRename(rename);
        }
    }
    cursor.c.Reset(rootIndex);
    return null;
}

/// <summary>
/// Parses RENAME [COLUMN] [old name] TO new name, backtracking so that COLUMN or the first name can
/// be left out. Bit 2 of triedAlternatives means the COLUMN option is used up, and bit 1 means the
/// old-name option is. Example: for RENAME a TO b, COLUMN fails on a and the cursor is restored,
/// then Name reads a, TO matches and Name reads b. For RENAME TO b, Name either fails or consumes
/// TO, so the TO test fails; the old name is then dropped and TO b is read directly.
/// </summary>
protected virtual SqlAlterRename AlterRename(in Fragment<Zenletia.Parsers.Coco.Token> s)
{
    CursorForFragment<Zenletia.Parsers.Coco.Token> cursor; // capture the state of the cursor
    cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
    uint triedAlternatives = 0u;
    int rootIndex = 0;
    Zenletia.Parsers.Coco.Token renameToken = null;
    Zenletia.Parsers.Coco.Token columnToken = null;
    SqlName oldNameResult = null;
    SqlName oldName = null;
    Zenletia.Parsers.Coco.Token toToken = null;
    SqlName newNameResult = null;
    SqlName newName = null;
    SqlName savedOldName = oldName;
    Zenletia.Parsers.Coco.Token savedColumnToken = columnToken;
    bool allocated = s.MλAlloc(ref cursor);
    bool reachedNames = !allocated;
    bool skipOldName = !allocated;
    if (allocated)
    {
        rootIndex = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
            if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._RENAME, this, default(RObjectType)))) this.MλFailed(cursor.c.Value); else
            {
                this.MλMatched(cursor.c.Value);
                renameToken = cursor.c.Value;
                // Save point before the optional COLUMN. Restore returns here when COLUMN is
                // missing, or when the whole tail has to be retried without it.
                cursor.c.Save();
                // No token follows RENAME, so COLUMN counts as tried and absent.
                if (!cursor.c.MoveNext())
                    triedAlternatives |= 2u;
                else
                {
                    triedAlternatives &= ~2u;
                    savedColumnToken = columnToken;
                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._COLUMN, this, default(RObjectType))))
                    {
                        this.MλFailed(cursor.c.Value);
                        // The token is not COLUMN: step back so it can be read as the old name,
                        // and mark the COLUMN option as used up.
                        cursor.c.Restore();
                        triedAlternatives |= 2u;
                        columnToken = savedColumnToken;
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        columnToken = cursor.c.Value;
                    }
                }
                reachedNames = true;
            }
        }
    }
    while (reachedNames)
    {
        bool tryTarget = !skipOldName;
        if (skipOldName)
            skipOldName = false;
        else
        {
            // This outer save point, taken before the old name, is used to retry the tail with the
            // old name left out; the inner Save guards only the Name call.
            cursor.c.Save();
            triedAlternatives &= ~1u;
            savedOldName = oldName;
            cursor.c.Save();
            Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
            oldNameResult = this.Name(in fragment);
            if (FailOps.MλIsFail(oldNameResult))
            {
                cursor.c.Rollback();
                // Without an old name the TO test is skipped on this pass; the fallback below
                // retries from before the name.
                tryTarget = false;
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                oldName = oldNameResult;
            }
        }
        while (true)
        {
            // TO must come next: MoveNext reads the token after the old name, or after RENAME or
            // COLUMN when the name was left out.
            if (tryTarget && cursor.c.MoveNext())
            {
                if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._TO_, this, default(RObjectType)))) this.MλFailed(cursor.c.Value); else
                {
                    this.MλMatched(cursor.c.Value);
                    toToken = cursor.c.Value;
                    cursor.c.Save();
                    Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                    newNameResult = this.Name(in fragment);
                    if (FailOps.MλIsFail(newNameResult))
                        cursor.c.Rollback();
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        newName = newNameResult;
                        cursor.c.SyncParent();
                        // Every required piece is present; columnToken and oldName may be null
                        // when those options were skipped.
                        return CreateAlterRename(renameToken, columnToken, oldName, toToken, newName);
                    }
                }
            }
            // The first failure of the TO part retries once with the old name left out, restoring
            // to the save point taken before it.
            tryTarget = true;
            if ((triedAlternatives & 1u) == 0u)
            {
                triedAlternatives |= 1u;
                cursor.c.Restore();
                oldName = savedOldName;
                continue;
            }
            // Both old-name options failed, so drop the save point and fall back to the COLUMN
            // choice.
            cursor.c.Rollback();
            break;
        }
        // If COLUMN had matched, retry the names from before COLUMN, so that COLUMN counts as
        // absent and its token is offered to Name instead.
        if ((triedAlternatives & 2u) == 0u)
        {
            cursor.c.Restore();
            triedAlternatives |= 2u;
            columnToken = savedColumnToken;
            continue;
        }
        // Every combination failed; the final Reset rewinds to where the rule began.
        cursor.c.Rollback();
        break;
    }
    cursor.c.Reset(rootIndex);
    return null;
}

/// <summary>
/// Tries BeginTransaction and then EndTransaction from the same starting token, and returns the
/// first node that parses; a failed BEGIN attempt is rolled back and rewound before END is tried.
/// </summary>
protected virtual SqlTransaction Transaction(in Fragment<Zenletia.Parsers.Coco.Token> s)
{
    CursorForFragment<Zenletia.Parsers.Coco.Token> cursor; // capture the state of the cursor
    cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
    int rootIndex = 0;
    SqlTransaction beginResult = null;
    SqlTransaction begin = null;
    Fragment<Zenletia.Parsers.Coco.Token> fragment;
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        beginResult = this.BeginTransaction(in fragment);
        if (FailOps.MλIsFail(beginResult))
            cursor.c.Rollback();
        else
        {
            cursor.c.Sync();
            cursor.c.Commit();
            begin = beginResult;
            cursor.c.SyncParent();
            return begin;
        }
    }
    // Rewind so the END attempt reads from the first token again.
    cursor.c.Reset(rootIndex);
    SqlTransaction endResult = null;
    SqlTransaction end = null;
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        endResult = this.EndTransaction(in fragment);
        if (FailOps.MλIsFail(endResult))
            cursor.c.Rollback();
        else
        {
            cursor.c.Sync();
            cursor.c.Commit();
            end = endResult;
            cursor.c.SyncParent();
            return end;
        }
    }
    cursor.c.Reset(rootIndex);
    return null;
}

/// <summary>
/// Matches exactly END followed by TRANSACTION and passes both tokens to CreateEndTransaction.
/// </summary>
protected virtual SqlTransaction EndTransaction(in Fragment<Zenletia.Parsers.Coco.Token> s)
{
    CursorForFragment<Zenletia.Parsers.Coco.Token> cursor; // capture the state of the cursor
    cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
    int rootIndex = 0;
    Zenletia.Parsers.Coco.Token endToken = null;
    Zenletia.Parsers.Coco.Token transactionToken = null;
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
            if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._END_, this, default(RObjectType)))) this.MλFailed(cursor.c.Value); else
            {
                this.MλMatched(cursor.c.Value);
                endToken = cursor.c.Value;
                if (cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._TRANSACTION, this, default(RObjectType)))) this.MλFailed(cursor.c.Value); else
                    {
                        this.MλMatched(cursor.c.Value);
                        transactionToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateEndTransaction(endToken, transactionToken);
                    }
                }
            }
        }
    }
    cursor.c.Reset(rootIndex);
    return null;
}

/// <summary>
/// Parses BEGIN or START, then TRANSACTION, then zero or more TransactionMode items. The save point
/// sits on the first token, so after BEGIN fails, START is tested on that same token without moving
/// the cursor. If BEGIN matches but TRANSACTION does not, restoreFirst returns the cursor to the
/// first token before START is tried; bit 1 records that the START option has been used. Example:
/// for START TRANSACTION, BEGIN fails, START matches on the same token, and then TRANSACTION is
/// read.
/// </summary>
protected virtual SqlTransaction BeginTransaction(in Fragment<Zenletia.Parsers.Coco.Token> s)
{
    CursorForFragment<Zenletia.Parsers.Coco.Token> cursor; // capture the state of the cursor
    cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
    uint triedAlternatives = 0u;
    int rootIndex = 0;
    Zenletia.Parsers.Coco.Token startToken = null;
    Zenletia.Parsers.Coco.Token transactionToken = null;
    SqlTransactionMode mode = null;
    IList<SqlTransactionMode> modes = null;
    int modeCount = 0;
    bool allocated = s.MλAlloc(ref cursor);
    bool tryAlternatives = !allocated;
    bool restoreFirst = !allocated;
    bool keywordMatched = false;
    if (allocated)
    {
        rootIndex = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
            cursor.c.Save();
            triedAlternatives &= ~1u;
            tryAlternatives = true;
            if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._BEGIN, this, default(RObjectType)))) this.MλFailed(cursor.c.Value); else
            {
                this.MλMatched(cursor.c.Value);
                keywordMatched = true;
            }
        }
    }
    while (tryAlternatives)
    {
        if (keywordMatched)
        {
            // The keyword is still the cursor's current value here, whichever of BEGIN or START
            // matched.
            startToken = cursor.c.Value;
            if (cursor.c.MoveNext())
            {
                if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._TRANSACTION, this, default(RObjectType)))) this.MλFailed(cursor.c.Value); else
                {
                    this.MλMatched(cursor.c.Value);
                    transactionToken = cursor.c.Value;
                    // modes is only ever set through AddBinding, so when no mode parses it stays
                    // null and that null is passed to CreateBeginTransaction.
                    modeCount = modes == null ? 0 : modes.Count;
                    // Collects modes greedily until TransactionMode fails; each failure rolls back
                    // only its own attempt.
                    while (true)
                    {
                        cursor.c.Save();
                        Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                        mode = this.TransactionMode(in fragment);
                        if (FailOps.MλIsFail(mode))
                        {
                            cursor.c.Rollback();
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        Ops.AddBinding<SqlTransactionMode, SqlTransactionMode>(ref modes, mode);
                        modeCount = modes == null ? 0 : modes.Count;
                    }
                    // Trims modes to the count recorded after the last successful addition.
                    Ops.SetLength(modes, modeCount);
                    cursor.c.SyncParent();
                    return CreateBeginTransaction(startToken, transactionToken, modes);
                }
            }
            // TRANSACTION did not follow, so go back to the first token for the START alternative.
            restoreFirst = true;
        }
        if (restoreFirst)
            cursor.c.Restore();
        restoreFirst = false;
        keywordMatched = false;
        if ((triedAlternatives & 1u) == 0u)
        {
            triedAlternatives |= 1u;
            // There is no MoveNext here, so START is tested on the same token BEGIN was tested on.
            if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._START, this, default(RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                keywordMatched = true;
                continue;
            }
            this.MλFailed(cursor.c.Value);
        }
        // Neither keyword led to a full match, so discard the save point.
        cursor.c.Rollback();
        break;
    }
    cursor.c.Reset(rootIndex);
    return null;
}

/// <summary>
/// Matches one keyword: BREAK, CONTINUE, EXIT, ITERATE or LEAVE. All five are tested against the
/// same current token, and the cursor does not move after the first MoveNext. BREAK is tried first;
/// bits 1, 2, 4 and 8 mark CONTINUE, EXIT, ITERATE and LEAVE as tried, and each later test runs
/// only while nothing has matched. Example: for LEAVE, BREAK, CONTINUE, EXIT and ITERATE each
/// report MλFailed before LEAVE matches, and that token goes to CreateFlowInterruptionAction.
/// </summary>
protected virtual SqlFlowInterruptionAction FlowInterruptionAction(in Fragment<Zenletia.Parsers.Coco.Token> s)
{
    CursorForFragment<Zenletia.Parsers.Coco.Token> cursor; // capture the state of the cursor
    cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
    uint triedAlternatives = 0u;
    int rootIndex = 0;
    Zenletia.Parsers.Coco.Token actionToken = null;
    bool matched = false;
    bool tryOthers = false;
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        // With no token at all, neither matched nor tryOthers is set, so the rule rewinds and
        // returns null.
        if (cursor.c.MoveNext())
        {
            cursor.c.Save();
            triedAlternatives &= ~8u;
            triedAlternatives &= ~4u;
            triedAlternatives &= ~2u;
            triedAlternatives &= ~1u;
            if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._BREAK, this, default(RObjectType))))
            {
                this.MλFailed(cursor.c.Value);
                tryOthers = true;
            }
            else
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
            }
        }
    }
    else
    {
        cursor.c.Restore();
        tryOthers = true;
    }
    if (tryOthers)
    {
        if ((triedAlternatives & 1u) == 0u)
        {
            triedAlternatives |= 1u;
            if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._CONTINUE, this, default(RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
            }
            else
                this.MλFailed(cursor.c.Value);
        }
        if (!matched && (triedAlternatives & 2u) == 0u)
        {
            triedAlternatives |= 2u;
            if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._EXIT, this, default(RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
            }
            else
                this.MλFailed(cursor.c.Value);
        }
        if (!matched && (triedAlternatives & 4u) == 0u)
        {
            triedAlternatives |= 4u;
            if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._ITERATE, this, default(RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
            }
            else
                this.MλFailed(cursor.c.Value);
        }
        if (!matched && (triedAlternatives & 8u) == 0u)
        {
            triedAlternatives |= 8u;
            if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._LEAVE, this, default(RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
            }
            else
                this.MλFailed(cursor.c.Value);
        }
        // No keyword matched, so drop the save point taken before BREAK.
        if (!matched)
            cursor.c.Rollback();
    }
    if (matched)
    {
        // The cursor still rests on the matched keyword, so its current value is the action token.
        actionToken = cursor.c.Value;
        cursor.c.SyncParent();
        return CreateFlowInterruptionAction(actionToken);
    }
    cursor.c.Reset(rootIndex);
    return null;
}

/// <summary>
/// Parses an action, then an optional label name, then an optional WHEN condition. Once the action
/// parses, every path through the loop ends with succeeded set, because a missing or failing label
/// or WHEN part falls back to being absent. If the label fails, bit 2 restores to before it and
/// tries WHEN right after the action. If WHEN or its expression fails, bit 1 restores to before
/// WHEN and keeps what was already parsed. When a label has parsed, a failing WHEN never causes a
/// retry without the label. Example: for LEAVE lbl at the end of input, the label parses, MoveNext
/// finds no token, and the statement succeeds without WHEN.
/// </summary>
protected virtual SqlFlowInterruptionStatement FlowInterruptionStatement(in Fragment<Zenletia.Parsers.Coco.Token> s)
{
    CursorForFragment<Zenletia.Parsers.Coco.Token> cursor; // capture the state of the cursor
    cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
    uint triedAlternatives = 0u;
    int rootIndex = 0;
    SqlFlowInterruptionAction actionResult = null;
    SqlFlowInterruptionAction action = null;
    SqlName labelResult = null;
    SqlName label = null;
    Zenletia.Parsers.Coco.Token whenToken = null;
    SqlExpr conditionResult = null;
    SqlExpr condition = null;
    // whenBackup keeps condition and whenToken from before a WHEN attempt so that a failed attempt
    // can put them back.
    bq<SqlExpr, Zenletia.Parsers.Coco.Token> whenBackup = null;
    SqlName savedLabel = label;
    bool allocated = s.MλAlloc(ref cursor);
    bool reachedOptionals = !allocated;
    bool tryWhen = false;
    bool succeeded = false;
    if (allocated)
    {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
        actionResult = this.FlowInterruptionAction(in fragment);
        if (FailOps.MλIsFail(actionResult))
            cursor.c.Rollback();
        else
        {
            cursor.c.Sync();
            cursor.c.Commit();
            action = actionResult;
            // Save point before the optional label, used when the label is abandoned.
            cursor.c.Save();
            triedAlternatives &= ~2u;
            savedLabel = label;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            labelResult = this.Name(in fragment);
            if (FailOps.MλIsFail(labelResult))
                cursor.c.Rollback();
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                label = labelResult;
                // tryWhen is set only when a label was read; otherwise the first pass goes
                // straight to the bit 2 fallback.
                tryWhen = true;
            }
            reachedOptionals = true;
        }
    }
    while (reachedOptionals)
    {
        if (tryWhen)
        {
            cursor.c.Save();
            // Input ends after the action or label, so the statement is complete without WHEN.
            if (!cursor.c.MoveNext())
            {
                triedAlternatives |= 1u;
                succeeded = true;
                break;
            }
            triedAlternatives &= ~1u;
            whenBackup = new bq<SqlExpr, Zenletia.Parsers.Coco.Token>(condition, whenToken);
            if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._WHEN, this, default(RObjectType)))) this.MλFailed(cursor.c.Value); else
            {
                this.MλMatched(cursor.c.Value);
                whenToken = cursor.c.Value;
                cursor.c.Save();
                Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                conditionResult = this.Expression(in fragment);
                if (FailOps.MλIsFail(conditionResult))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    condition = conditionResult;
                    succeeded = true;
                    break;
                }
            }
        }
        // WHEN or its expression failed: restore to before WHEN and accept the statement without
        // it. Bit 1 was cleared just before the WHEN test, so this branch is the one taken.
        if (tryWhen || !allocated)
        {
            if ((triedAlternatives & 1u) == 0u)
            {
                cursor.c.Restore();
                triedAlternatives |= 1u;
                condition = whenBackup.condition;
                whenToken = whenBackup.when;
                succeeded = true;
                break;
            }
            cursor.c.Rollback();
        }
        // Reached only when no label was read: restore to before the label and try WHEN directly
        // after the action.
        if ((triedAlternatives & 2u) == 0u)
        {
            triedAlternatives |= 2u;
            cursor.c.Restore();
            label = savedLabel;
            tryWhen = true;
            continue;
        }
        cursor.c.Rollback();
        break;
    }
    if (succeeded)
    {
        cursor.c.SyncParent();
        return CreateFlowInterruptionStatement(action, label, whenToken, condition);
    }
    cursor.c.Reset(rootIndex);
    return null;
}

/// <summary>
/// Matches OWNER, then TO, then a Name, and builds the node with CreateOwnerTo; a failing Name
/// rolls back its own attempt, and the whole rule rewinds to rootIndex.
/// </summary>
protected virtual SqlOwnerTo OwnerTo(in Fragment<Zenletia.Parsers.Coco.Token> s)
{
    CursorForFragment<Zenletia.Parsers.Coco.Token> cursor; // capture the state of the cursor
    cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
    int rootIndex = 0;
    Zenletia.Parsers.Coco.Token ownerToken = null;
    Zenletia.Parsers.Coco.Token toToken = null;
    SqlName ownerResult = null;
    SqlName owner = null;
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
            if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._OWNER, this, default(RObjectType)))) this.MλFailed(cursor.c.Value); else
            {
                this.MλMatched(cursor.c.Value);
                ownerToken = cursor.c.Value;
                if (cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._TO_, this, default(RObjectType)))) this.MλFailed(cursor.c.Value); else
                    {
                        this.MλMatched(cursor.c.Value);
                        toToken = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                        ownerResult = this.Name(in fragment);
                        if (FailOps.MλIsFail(ownerResult))
                            cursor.c.Rollback();
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            owner = ownerResult;
                            cursor.c.SyncParent();
                            return CreateOwnerTo(ownerToken, toToken, owner);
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
