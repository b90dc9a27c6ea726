/*
 * Parses one top-level statement of the script by trying a fixed list of rules in order over a
 * token fragment and returning the first node that succeeds. Each attempt gets a cursor from the
 * incoming fragment and records its root index. A successful sub-rule has its tokens committed and
 * synced back to the parent. A failed one is rolled back and reset, so the next alternative starts
 * from the same token. TPDmlLabel requires DML, LABEL and an identifier, and takes an optional
 * action from TPDmlLabelAction, another ordered choice. One branch of that choice,
 * TPDmlLabelDoInsert, reads a keyword sequence with an optional MISSING UPDATE pair before ROWS.
 * If no rule matches, TPumpStatement accepts a lone semicolon and then falls back to error
 * recovery.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using SnowFlake.Common.Script.Ast;
using Zenletia.Parsers.Coco;
using Miberia.T12Data.Script.Ast;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using System.Runtime.CompilerServices;
using Miberia.T12Data.Sql.Parser;
namespace Miberia.T12Data.Script.Parser
{
    public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
    {
        /// <summary>
        /// Returns the first alternative that parses at the current position. Order matters: an
        /// earlier rule wins whenever two rules accept the same tokens, so reordering changes which
        /// node is built. Most branches run their sub-rule on a fresh child fragment. If all fail,
        /// a single semicolon yields an empty statement, then TryRecover is attempted. Null is
        /// returned only when recovery also fails. point is passed through to the sub-rules that
        /// take it.
        /// </summary>
        protected IScriptTopLevelElement TPumpStatement(in Fragment<Token> s, Token point)
        {
            // One cursor is reused by every alternative; MλAlloc fills it from s again for each
            // attempt.
            var a = default(CursorForFragment<Token>);
            // Start index of the current attempt; Reset rewinds to it after a failed alternative
            // so every rule begins at the same token.
            int rootIndex = 0;
            Fragment<Token> fragment;

            // Save marks the position before the child fragment is made so Rollback can return to
            // it on failure; on success Sync and Commit keep the consumed tokens and SyncParent
            // passes the new position back to s.
            if (s.MλAlloc(ref a))
            {
                rootIndex = a.c.RootIndex;
                a.c.Save();
                fragment = a.c.CreateFragment();
                var dmlLabel = this.TPDmlLabel(in fragment, point);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<ITdsScriptTopLevelStatement>(dmlLabel))
                {
                    a.c.Rollback();
                }
                else
                {
                    a.c.Sync();
                    a.c.Commit();
                    a.c.SyncParent();
                    return dmlLabel;
                }
            }
            // Rewinds after the label attempt so TPLogOn starts at the same token TPDmlLabel
            // started at.
            a.c.Reset(rootIndex);

            if (s.MλAlloc(ref a))
            {
                rootIndex = a.c.RootIndex;
                a.c.Save();
                // This and each later alternative repeat the same Save, child fragment, Rollback
                // or Commit sequence; only the called rule and the type checked by MλIsFail
                // differ.
                fragment = a.c.CreateFragment();
                var logOn = this.TPLogOn(in fragment, point);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTPumpLogOn>(logOn))
                {
                    a.c.Rollback();
                }
                else
                {
                    a.c.Sync();
                    a.c.Commit();
                    a.c.SyncParent();
                    return logOn;
                }
            }
            a.c.Reset(rootIndex);

            if (s.MλAlloc(ref a))
            {
                rootIndex = a.c.RootIndex;
                a.c.Save();
                fragment = a.c.CreateFragment();
                var logTable = this.TPLogTable(in fragment, point);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTPumpLogTable>(logTable))
                {
                    a.c.Rollback();
                }
                else
                {
                    a.c.Sync();
                    a.c.Commit();
                    a.c.SyncParent();
                    return logTable;
                }
            }
            a.c.Reset(rootIndex);

            if (s.MλAlloc(ref a))
            {
                rootIndex = a.c.RootIndex;
                a.c.Save();
                fragment = a.c.CreateFragment();
                var name = this.TPName(in fragment, point);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTPumpName>(name))
                {
                    a.c.Rollback();
                }
                else
                {
                    a.c.Sync();
                    a.c.Commit();
                    a.c.SyncParent();
                    return name;
                }
            }
            a.c.Reset(rootIndex);

            if (s.MλAlloc(ref a))
            {
                rootIndex = a.c.RootIndex;
                a.c.Save();
                fragment = a.c.CreateFragment();
                var endLoad = this.TPEndLoad(in fragment, point);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTPumpEndLoad>(endLoad))
                {
                    a.c.Rollback();
                }
                else
                {
                    a.c.Sync();
                    a.c.Commit();
                    a.c.SyncParent();
                    return endLoad;
                }
            }
            a.c.Reset(rootIndex);

            if (s.MλAlloc(ref a))
            {
                rootIndex = a.c.RootIndex;
                a.c.Save();
                fragment = a.c.CreateFragment();
                var field = this.TPField(in fragment, point);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTPumpField>(field))
                {
                    a.c.Rollback();
                }
                else
                {
                    a.c.Sync();
                    a.c.Commit();
                    a.c.SyncParent();
                    return field;
                }
            }
            a.c.Reset(rootIndex);

            if (s.MλAlloc(ref a))
            {
                rootIndex = a.c.RootIndex;
                a.c.Save();
                fragment = a.c.CreateFragment();
                var filler = this.TPFiller(in fragment, point);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTPumpFiller>(filler))
                {
                    a.c.Rollback();
                }
                else
                {
                    a.c.Sync();
                    a.c.Commit();
                    a.c.SyncParent();
                    return filler;
                }
            }
            a.c.Reset(rootIndex);

            if (s.MλAlloc(ref a))
            {
                rootIndex = a.c.RootIndex;
                a.c.Save();
                fragment = a.c.CreateFragment();
                var layout = this.TPLayout(in fragment, point);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTPumpLayout>(layout))
                {
                    a.c.Rollback();
                }
                else
                {
                    a.c.Sync();
                    a.c.Commit();
                    a.c.SyncParent();
                    return layout;
                }
            }
            a.c.Reset(rootIndex);

            if (s.MλAlloc(ref a))
            {
                rootIndex = a.c.RootIndex;
                a.c.Save();
                fragment = a.c.CreateFragment();
                var import = this.TPImport(in fragment, point);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTPImport>(import))
                {
                    a.c.Rollback();
                }
                else
                {
                    a.c.Sync();
                    a.c.Commit();
                    a.c.SyncParent();
                    return import;
                }
            }
            a.c.Reset(rootIndex);

            if (s.MλAlloc(ref a))
            {
                rootIndex = a.c.RootIndex;
                a.c.Save();
                fragment = a.c.CreateFragment();
                var beginLoad = this.TPBeginLoad(in fragment, point);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTPumpBeginLoad>(beginLoad))
                {
                    a.c.Rollback();
                }
                else
                {
                    a.c.Sync();
                    a.c.Commit();
                    a.c.SyncParent();
                    return beginLoad;
                }
            }
            a.c.Reset(rootIndex);

            if (s.MλAlloc(ref a))
            {
                rootIndex = a.c.RootIndex;
                a.c.Save();
                fragment = a.c.CreateFragment();
                var logOff = this.TPLogOff(in fragment, point);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTPumpLogOff>(logOff))
                {
                    a.c.Rollback();
                }
                else
                {
                    a.c.Sync();
                    a.c.Commit();
                    a.c.SyncParent();
                    return logOff;
                }
            }
            a.c.Reset(rootIndex);

            // SqlStat takes the cursor itself by reference rather than a child fragment, so there
            // is no Save or Rollback around it; on failure only the Reset below rewinds, and on
            // success SyncParent alone publishes the position.
            if (s.MλAlloc(ref a))
            {
                rootIndex = a.c.RootIndex;
                var sqlStatement = this.SqlStat(ref a.c);
                if (!AnyTypeButStructMatch.MatcherOps.MλIsFail<IScriptTopLevelElement>(sqlStatement))
                {
                    a.c.SyncParent();
                    return sqlStatement;
                }
            }
            a.c.Reset(rootIndex);

            if (s.MλAlloc(ref a))
            {
                rootIndex = a.c.RootIndex;
                a.c.Save();
                fragment = a.c.CreateFragment();
                // EnvVariableCall is the only alternative here called without point.
                var envVariableCall = this.EnvVariableCall(in fragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<ITdsScriptTopLevelStatement>(envVariableCall))
                {
                    a.c.Rollback();
                }
                else
                {
                    a.c.Sync();
                    a.c.Commit();
                    a.c.SyncParent();
                    return envVariableCall;
                }
            }
            a.c.Reset(rootIndex);

            if (s.MλAlloc(ref a))
            {
                rootIndex = a.c.RootIndex;
                a.c.Save();
                fragment = a.c.CreateFragment();
                var runWithIgnore = this.TPRunWithIgnore(in fragment, point);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsRunWithIgnore>(runWithIgnore))
                {
                    a.c.Rollback();
                }
                else
                {
                    a.c.Sync();
                    a.c.Commit();
                    a.c.SyncParent();
                    return runWithIgnore;
                }
            }
            a.c.Reset(rootIndex);

            // Last ordinary alternative: it consumes exactly one token and succeeds only if that
            // token is a semicolon.
            if (s.MλAlloc(ref a))
            {
                rootIndex = a.c.RootIndex;
                if (a.c.MoveNext())
                {
                    bool isSemicolon = a.c.Value is not null
                        && a.c.Value.MλMatch<RObjectType>(Tokens._SEMICOLON, this, default(RObjectType));
                    if (!isSemicolon)
                    {
                        // The mismatch is reported through MλFailed and control falls through to
                        // the Reset below and then to recovery.
                        this.MλFailed(a.c.Value);
                    }
                    else
                    {
                        this.MλMatched(a.c.Value);
                        var semicolon = a.c.Value;
                        a.c.SyncParent();
                        // The first argument is null, so the empty statement carries only the
                        // semicolon token.
                        return CreateEmptyStat(null, semicolon);
                    }
                }
            }
            a.c.Reset(rootIndex);

            // Reached only when every alternative failed; recovery starts from point using
            // StatRecovery and builds its node through TdsEmptyStat.Factory, and if it fails too
            // the method returns null.
            var recovered = base.TryRecover<TdsEmptyStat>(point, in s, StatRecovery, TdsEmptyStat.Factory);
            if (!AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsEmptyStat>(recovered))
            {
                return recovered;
            }
            return null;
        }

        /// <summary>
        /// DML, LABEL and an identifier are all required; a missing token or a mismatch rewinds to
        /// rootIndex and returns null. The trailing action is optional. For tokens DML LABEL x
        /// followed by something TPDmlLabelAction rejects, the node still gets labelName x, action
        /// stays null, and the cursor is restored to just after x.
        /// </summary>
        protected ITdsScriptTopLevelStatement TPDmlLabel(in Fragment<Token> s, Token point)
        {
            var a = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token dmlToken = null;
            Token labelToken = null;
            Token labelName = null;
            // Stays null unless TPDmlLabelAction succeeds.
            TdsTPumpDmlLabelAction action = null;

            if (s.MλAlloc(ref a))
            {
                rootIndex = a.c.RootIndex;
                // Running out of tokens before DML is a failure, not an empty label.
                if (!a.c.MoveNext())
                {
                    a.c.Reset(rootIndex);
                    return null;
                }
                bool isDml = a.c.Value is not null
                    && a.c.Value.MλMatch<RObjectType>(Tokens._DML, this, default(RObjectType));
                if (!isDml)
                {
                    this.MλFailed(a.c.Value);
                    a.c.Reset(rootIndex);
                    return null;
                }
                this.MλMatched(a.c.Value);
                dmlToken = a.c.Value;

                if (!a.c.MoveNext())
                {
                    a.c.Reset(rootIndex);
                    return null;
                }
                bool isLabel = a.c.Value is not null
                    && a.c.Value.MλMatch<RObjectType>(Tokens._LABEL, this, default(RObjectType));
                if (!isLabel)
                {
                    this.MλFailed(a.c.Value);
                    a.c.Reset(rootIndex);
                    return null;
                }
                this.MλMatched(a.c.Value);
                labelToken = a.c.Value;

                // The identifier is parsed on a child fragment so its tokens are committed only
                // when Identifier succeeds.
                a.c.Save();
                var fragment = a.c.CreateFragment();
                var identifier = this.Identifier(in fragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<Token>(identifier))
                {
                    a.c.Rollback();
                    a.c.Reset(rootIndex);
                    return null;
                }
                a.c.Sync();
                a.c.Commit();
                labelName = identifier;

                // Two saves: the inner one is closed by Rollback or Commit around
                // TPDmlLabelAction, and the outer one is the point Restore returns to below, right
                // after the identifier.
                a.c.Save();
                a.c.Save();
                fragment = a.c.CreateFragment();
                var parsedAction = this.TPDmlLabelAction(in fragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTPumpDmlLabelAction>(parsedAction))
                {
                    a.c.Rollback();
                }
                else
                {
                    a.c.Sync();
                    a.c.Commit();
                    action = parsedAction;
                    a.c.SyncParent();
                    return CreateTPDmlLabel(point, dmlToken, labelToken, labelName, action);
                }
            }

            // Reached when no action parsed; Restore discards whatever TPDmlLabelAction examined
            // so the label ends at its identifier.
            a.c.Restore();
            a.c.SyncParent();
            return CreateTPDmlLabel(point, dmlToken, labelToken, labelName, action);
        }

        /// <summary>
        /// Ordered choice over five action rules; the first that succeeds is returned. Null means
        /// none matched, which TPDmlLabel treats as an absent action rather than an error. Each
        /// failed attempt rewinds to rootIndex so every rule starts at the token after the label
        /// name.
        /// </summary>
        protected TdsTPumpDmlLabelAction TPDmlLabelAction(in Fragment<Token> s)
        {
            var a = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Fragment<Token> fragment;

            if (s.MλAlloc(ref a))
            {
                rootIndex = a.c.RootIndex;
                a.c.Save();
                fragment = a.c.CreateFragment();
                var doInsert = this.TPDmlLabelDoInsert(in fragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTPumpDmlLabelDoInsert>(doInsert))
                {
                    a.c.Rollback();
                }
                else
                {
                    a.c.Sync();
                    a.c.Commit();
                    a.c.SyncParent();
                    return doInsert;
                }
            }
            a.c.Reset(rootIndex);

            if (s.MλAlloc(ref a))
            {
                rootIndex = a.c.RootIndex;
                a.c.Save();
                fragment = a.c.CreateFragment();
                var markIgnore = this.TPDmlLabelMarkIgnore(in fragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTPumpDmlLabelMarkIgnore>(markIgnore))
                {
                    a.c.Rollback();
                }
                else
                {
                    a.c.Sync();
                    a.c.Commit();
                    a.c.SyncParent();
                    return markIgnore;
                }
            }
            a.c.Reset(rootIndex);

            if (s.MλAlloc(ref a))
            {
                rootIndex = a.c.RootIndex;
                a.c.Save();
                fragment = a.c.CreateFragment();
                var serializeOn = this.TPDmlLabelSerializeOn(in fragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTPumpDmlLabelSerializeOn>(serializeOn))
                {
                    a.c.Rollback();
                }
                else
                {
                    a.c.Sync();
                    a.c.Commit();
                    a.c.SyncParent();
                    return serializeOn;
                }
            }
            a.c.Reset(rootIndex);

            if (s.MλAlloc(ref a))
            {
                rootIndex = a.c.RootIndex;
                a.c.Save();
                fragment = a.c.CreateFragment();
                var use = this.TPDmlLabelUse(in fragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTPumpDmlLabelUse>(use))
                {
                    a.c.Rollback();
                }
                else
                {
                    a.c.Sync();
                    a.c.Commit();
                    a.c.SyncParent();
                    return use;
                }
            }
            a.c.Reset(rootIndex);

            if (s.MλAlloc(ref a))
            {
                rootIndex = a.c.RootIndex;
                a.c.Save();
                fragment = a.c.CreateFragment();
                var partition = this.TPDmlLabelPartition(in fragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTPumpDmlLabelPartition>(partition))
                {
                    a.c.Rollback();
                }
                else
                {
                    a.c.Sync();
                    a.c.Commit();
                    a.c.SyncParent();
                    return partition;
                }
            }
            a.c.Reset(rootIndex);

            return null;
        }

        /// <summary>
        /// Parses DO INSERT FOR, then either MISSING UPDATE ROWS or ROWS. The optional pair is
        /// tried first; if that path does not end in ROWS, the cursor is restored to just after FOR
        /// and ROWS is tried there once. For DO INSERT FOR ROWS, MISSING fails on ROWS, the loop
        /// retries and ROWS matches with missing and update null. For DO INSERT FOR MISSING ROWS,
        /// UPDATE fails, the retry sees MISSING instead of ROWS, and null is returned.
        /// </summary>
        protected TdsTPumpDmlLabelDoInsert TPDmlLabelDoInsert(in Fragment<Token> s)
        {
            var a = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token doToken = null;
            Token insertToken = null;
            Token forToken = null;
            Token missingToken = null;
            Token updateToken = null;
            Token rowsToken = null;
            // Option token values from before MISSING UPDATE was tried, put back on the retry so a
            // partly matched pair does not reach the node.
            Token savedMissing = null;
            Token savedUpdate = null;
            // True while the retry without MISSING UPDATE is still available; it is cleared before
            // the retry runs, so the loop executes at most twice.
            bool retryWithoutOption = true;
            // Set only when the cursor sits where ROWS may follow: after a full MISSING UPDATE
            // pair, or on the retry.
            bool tryRows = false;

            if (s.MλAlloc(ref a))
            {
                rootIndex = a.c.RootIndex;
                if (!a.c.MoveNext())
                {
                    a.c.Reset(rootIndex);
                    return null;
                }
                // DO, INSERT and FOR are each required; a mismatch or end of input rewinds to
                // rootIndex and returns null.
                bool isDo = a.c.Value is not null
                    && a.c.Value.MλMatch<RObjectType>(Tokens._DO, this, default(RObjectType));
                if (!isDo)
                {
                    this.MλFailed(a.c.Value);
                    a.c.Reset(rootIndex);
                    return null;
                }
                this.MλMatched(a.c.Value);
                doToken = a.c.Value;

                if (!a.c.MoveNext())
                {
                    a.c.Reset(rootIndex);
                    return null;
                }
                bool isInsert = a.c.Value is not null
                    && a.c.Value.MλMatch<RObjectType>(Tokens._INSERT, this, default(RObjectType));
                if (!isInsert)
                {
                    this.MλFailed(a.c.Value);
                    a.c.Reset(rootIndex);
                    return null;
                }
                this.MλMatched(a.c.Value);
                insertToken = a.c.Value;

                if (!a.c.MoveNext())
                {
                    a.c.Reset(rootIndex);
                    return null;
                }
                bool isFor = a.c.Value is not null
                    && a.c.Value.MλMatch<RObjectType>(Tokens._FOR, this, default(RObjectType));
                if (!isFor)
                {
                    this.MλFailed(a.c.Value);
                    a.c.Reset(rootIndex);
                    return null;
                }
                this.MλMatched(a.c.Value);
                forToken = a.c.Value;

                // Marks the position after FOR; Restore in the loop returns here.
                a.c.Save();
                if (!a.c.MoveNext())
                {
                    // No token after FOR: the retry is disabled, and the single ROWS attempt in
                    // the loop finds no token, so the method returns null.
                    retryWithoutOption = false;
                    tryRows = true;
                }
                else
                {
                    retryWithoutOption = true;
                    savedUpdate = updateToken;
                    savedMissing = missingToken;
                    bool isMissing = a.c.Value is not null
                        && a.c.Value.MλMatch<RObjectType>(Tokens._MISSING, this, default(RObjectType));
                    if (!isMissing)
                    {
                        // Not MISSING: tryRows stays false, so the loop goes straight to the
                        // retry, which checks this same token for ROWS.
                        this.MλFailed(a.c.Value);
                    }
                    else
                    {
                        this.MλMatched(a.c.Value);
                        missingToken = a.c.Value;
                        if (a.c.MoveNext())
                        {
                            bool isUpdate = a.c.Value is not null
                                && a.c.Value.MλMatch<RObjectType>(Tokens._UPDATE, this, default(RObjectType));
                            if (!isUpdate)
                            {
                                // MISSING without UPDATE leaves tryRows false and also leads to
                                // the retry.
                                this.MλFailed(a.c.Value);
                            }
                            else
                            {
                                this.MλMatched(a.c.Value);
                                updateToken = a.c.Value;
                                tryRows = true;
                            }
                        }
                    }
                }
            }

            // The first pass follows the MISSING UPDATE path; the second pass, after Restore,
            // tries ROWS directly after FOR.
            while (true)
            {
                if (tryRows && a.c.MoveNext())
                {
                    bool isRows = a.c.Value is not null
                        && a.c.Value.MλMatch<RObjectType>(Tokens._ROWS, this, default(RObjectType));
                    if (!isRows)
                    {
                        // On the first pass this means MISSING UPDATE was followed by something
                        // other than ROWS; the retry then checks the token after FOR.
                        this.MλFailed(a.c.Value);
                    }
                    else
                    {
                        this.MλMatched(a.c.Value);
                        rowsToken = a.c.Value;
                        a.c.SyncParent();
                        return CreateTPDmlLabelDoInsert(doToken, insertToken, forToken, missingToken, updateToken, rowsToken);
                    }
                }
                // Stops after the second failed pass, or at once when there was no token after
                // FOR.
                if (!retryWithoutOption)
                {
                    break;
                }
                // Returns to just after FOR; the option tokens revert to their saved null values
                // so a node built on the retry has no MISSING or UPDATE.
                a.c.Restore();
                retryWithoutOption = false;
                updateToken = savedUpdate;
                missingToken = savedMissing;
                tryRows = true;
            }

            // Rollback closes the Save made after FOR, and Reset rewinds to rootIndex so
            // TPDmlLabelAction can try its next rule from the same token.
            a.c.Rollback();
            a.c.Reset(rootIndex);
            return null;
        }
    }
}
