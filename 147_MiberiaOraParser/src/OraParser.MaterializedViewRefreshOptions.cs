/*
 * Recursive-descent routines that recognise the refresh-related options of an Oracle materialized
 * view: START WITH and NEXT expressions, WITH PRIMARY KEY or ROWID, USING rollback segments or
 * ENFORCED/TRUSTED CONSTRAINTS, NEVER REFRESH and FOR UPDATE. The routines allocate a cursor over
 * the fragment they are given, remember its root index, and then either test keywords token by
 * token or hand a child fragment to another routine. A successful alternative ends with SyncParent
 * and returns a node built by a Create method. A failed one calls Reset with the remembered index
 * and returns null, or a default Choice; callers test sub-results with FailOps.MλIsFail.
 * Alternatives are tried in order, and the first success wins.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using System.Collections.Generic;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.Tools.Parser;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Ora.Parser {
    /// <summary>
    /// Parser class that parses Oracle Sql sentences.
    /// </summary>
    public partial class OraParser : SqlParser {
        /// <summary>
        /// Parses StartWithNextElement nonterminals.
        /// </summary>
        protected virtual OraStartWithNextElement StartWithNextElement(in Fragment<Token> s) {
            CursorForFragment<Token> c;
            int i;
            OraRefreshStartWith v;
            OraRefreshNext v2;
            c = default;
            i = 0;
            // First alternative is START WITH. The cursor's root index is kept in i so that a
            // failed attempt can be undone by Reset before the next alternative starts.
            if (s.MλAlloc( ref c )) {
                i = c.c.RootIndex;
                // The Save taken here is closed by Rollback if the sub-parse fails, and by Sync
                // and Commit if it succeeds. The same bracket surrounds every delegated sub-parse
                // in this file.
                c.c.Save();
                v = RefreshStartWith(c.c.CreateFragment());
                if (FailOps.MλIsFail(v)) {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return v;
                }
            }
            // Resetting to the remembered root index makes the NEXT alternative start from the
            // same token the START WITH attempt started from.
            c.c.Reset( i );
            if (s.MλAlloc( ref c )) {
                i = c.c.RootIndex;
                c.c.Save();
                v2 = RefreshNext(c.c.CreateFragment());
                if (FailOps.MλIsFail(v2)) {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return v2;
                }
            }
            c.c.Reset( i );
            // Neither START WITH nor NEXT matched, so null reports the failure to the caller.
            return null;
        }
        /// <summary>
        /// Parses RefreshStartWith nonterminals.
        /// </summary>
        protected virtual OraRefreshStartWith RefreshStartWith(in Fragment<Token> s) {
            CursorForFragment<Token> c;
            int i;
            Token startKeyword;
            Token withKeyword;
            Fragment<Token> fragment;
            SqlExpr v;
            c = default;
            i = 0;
            if (s.MλAlloc( ref c )) {
                i = c.c.RootIndex;
                // Expected shape is START WITH expression. A missing token, or a token other than
                // START, falls through to the Reset at the end.
                if (c.c.MoveNext()) {
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>( SqlTokens._START, this, default(RObjectType) ))) {
                        this.MλFailed( c.c.Value );
                    }
                    else {
                        this.MλMatched( c.c.Value );
                        startKeyword = c.c.Value;
                        if (c.c.MoveNext()) {
                            if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>( SqlTokens._WITH, this, default(RObjectType) ))) {
                                this.MλFailed( c.c.Value );
                            }
                            else {
                                this.MλMatched( c.c.Value );
                                withKeyword = c.c.Value;
                                c.c.Save();
                                // Expression takes its fragment by ref, and a ref argument must be
                                // a variable. The fragment is therefore stored in a local instead
                                // of being passed directly as the CreateFragment result.
                                fragment = c.c.CreateFragment();
                                v = this.Expression(ref fragment);
                                if (FailOps.MλIsFail(v)) {
                                    c.c.Rollback();
                                }
                                else {
                                    c.c.Sync();
                                    c.c.Commit();
                                    c.c.SyncParent();
                                    // Both keyword tokens are passed on with the expression. For
                                    // example, START WITH x yields a node holding the START token,
                                    // the WITH token and the expression parsed from x.
                                    return CreateRefreshStartWith( startKeyword, withKeyword, v );
                                }
                            }
                        }
                    }
                }
            }
            // Any failed step ends here. The cursor goes back to the root index recorded at
            // allocation, and null is returned.
            c.c.Reset( i );
            return null;
        }
        /// <summary>
        /// Parses RefreshNext nonterminals.
        /// </summary>
        protected virtual OraRefreshNext RefreshNext(in Fragment<Token> s) {
            CursorForFragment<Token> c;
            int i;
            Token nextKeyword;
            Fragment<Token> fragment;
            SqlExpr v;
            c = default;
            i = 0;
            if (s.MλAlloc( ref c )) {
                i = c.c.RootIndex;
                // Expected shape is NEXT expression. It has the same keyword-then-Expression
                // structure as RefreshStartWith, but with only one keyword.
                if (c.c.MoveNext()) {
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>( SqlTokens._NEXT, this, default(RObjectType) ))) {
                        this.MλFailed( c.c.Value );
                    }
                    else {
                        this.MλMatched( c.c.Value );
                        nextKeyword = c.c.Value;
                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        // The fragment sits in a local because Expression needs a ref argument.
                        v = this.Expression(ref fragment);
                        if (FailOps.MλIsFail(v)) {
                            c.c.Rollback();
                        }
                        else {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            return CreateRefreshNext( nextKeyword, v );
                        }
                    }
                }
            }
            // Reached when NEXT is missing or the expression fails. The cursor is reset, and null
            // is returned.
            c.c.Reset( i );
            return null;
        }
        /// <summary>
        /// Parses RefreshWithClause nonterminals.
        /// </summary>
        protected virtual OraRefreshWithClause RefreshWithClause(in Fragment<Token> s) {
            CursorForFragment<Token> c;
            int i;
            Token withKeyword;
            Choice<SqlPrimaryKey, OraKeyword> kep;
            c = default;
            i = 0;
            if (s.MλAlloc( ref c )) {
                i = c.c.RootIndex;
                // Expected shape is WITH followed by a PrimaryKeyOrRowid choice. Both parts must
                // succeed for a node to be built.
                if (c.c.MoveNext()) {
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>( SqlTokens._WITH, this, default(RObjectType) ))) {
                        this.MλFailed( c.c.Value );
                    }
                    else {
                        this.MλMatched( c.c.Value );
                        withKeyword = c.c.Value;
                        c.c.Save();
                        kep = this.PrimaryKeyOrRowid(c.c.CreateFragment());
                        // PrimaryKeyOrRowid returns default(Choice) on failure. That result is
                        // tested with the same FailOps.MλIsFail used for node results elsewhere.
                        if (FailOps.MλIsFail(kep)) {
                            c.c.Rollback();
                        }
                        else {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            return CreateRefreshWithClause( withKeyword, kep );
                        }
                    }
                }
            }
            c.c.Reset( i );
            return null;
        }
        /// <summary>
        /// Parses PrimaryKeyOrRowid nonterminals.
        /// </summary>
        protected virtual Choice<SqlPrimaryKey, OraKeyword> PrimaryKeyOrRowid(in Fragment<Token> s) {
            CursorForFragment<Token> c;
            int i;
            Fragment<Token> fragment;
            SqlPrimaryKey v;
            Token rowidKeyword;
            c = default;
            i = 0;
            if (s.MλAlloc( ref c )) {
                i = c.c.RootIndex;
                // The first alternative delegates to PrimaryKey, and the explicit cast converts a
                // match into the Choice.
                c.c.Save();
                fragment = c.c.CreateFragment();
                v = this.PrimaryKey(ref fragment);
                if (FailOps.MλIsFail(v)) {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return (Choice<SqlPrimaryKey, OraKeyword>) v;
                }
            }
            c.c.Reset( i );
            // The second alternative is a single ROWID token. The constant is read from Tokens,
            // not from the SqlTokens alias used for the other keywords in this file.
            if (s.MλAlloc( ref c )) {
                i = c.c.RootIndex;
                if (c.c.MoveNext()) {
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>( Tokens._ROWID, this, default(RObjectType) ))) {
                        this.MλFailed( c.c.Value );
                    }
                    else {
                        this.MλMatched( c.c.Value );
                        rowidKeyword = c.c.Value;
                        c.c.SyncParent();
                        // ToAtom turns the ROWID token into an atom paired with Keyword.Rowid, and
                        // the result is then cast to the Choice.
                        return (Choice<SqlPrimaryKey, OraKeyword>) ToAtom( rowidKeyword, Miberia.Ora.Sql.Ast.Keyword.Rowid );
                    }
                }
            }
            c.c.Reset( i );
            // With neither alternative matching, the default Choice value is the failure result.
            return default(Choice<SqlPrimaryKey, OraKeyword>);
        }
        /// <summary>
        /// Parses RefreshUsing nonterminals.
        /// </summary>
        protected virtual OraRefreshElement RefreshUsing(Token usingKeyword, in Fragment<Token> s) {
            CursorForFragment<Token> c;
            int i;
            int count;
            bool found;
            bool trustedTried;
            bool keywordMatched;
            bool restorePending;
            OraRollbackSegmentItem v;
            IList<OraRollbackSegmentItem> segments;
            Token enforcedKeyword;
            Token constraintsKeyword;
            // USING is not matched here. Its token arrives as usingKeyword and is only passed on
            // to the node factories. The result is either a rollback-segment node or a constraints
            // node.
            c = default;
            i = 0;
            found = false;
            segments = null;
            if (s.MλAlloc( ref c )) {
                i = c.c.RootIndex;
                found = false;
                // count tracks the list length. segments starts null, so count is 0 before the
                // first item.
                count = segments == null ? 0 : segments.Count;
                // The first alternative is one or more RollbackSegmentItem entries in a row. The
                // loop stops at the first item that fails, and that failed attempt is rolled back.
                while (true) {
                    c.c.Save();
                    v = RollbackSegmentItem(c.c.CreateFragment());
                    if (FailOps.MλIsFail(v)) {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    // segments is passed by ref because it is still null before the first item.
                    // count is re-read after every add.
                    BindingOps.AddBinding<OraRollbackSegmentItem, OraRollbackSegmentItem>(ref segments, v);
                    found = true;
                    count = segments == null ? 0 : segments.Count;
                }
                if (found) {
                    // SetLength receives the count from the last successful add. For example, if
                    // items A and B parse and a third attempt fails, count is 2 and the node gets
                    // two segments.
                    BindingOps.SetLength<OraRollbackSegmentItem>(segments, count);
                    c.c.SyncParent();
                    return CreateRefreshUsingRollbackSegments( usingKeyword, segments );
                }
            }
            // The second alternative is ENFORCED CONSTRAINTS or TRUSTED CONSTRAINTS.
            // keywordMatched, trustedTried and restorePending drive the loop below, which tests
            // the first token as TRUSTED once ENFORCED has failed.
            c.c.Reset( i );
            enforcedKeyword = null;
            constraintsKeyword = null;
            trustedTried = false;
            keywordMatched = false;
            restorePending = false;
            if (!s.MλAlloc( ref c )) {
                restorePending = true;
            }
            else {
                i = c.c.RootIndex;
                // With no token to read, this alternative cannot match, so the cursor is reset and
                // null is returned at once.
                if (!c.c.MoveNext()) {
                    c.c.Reset( i );
                    return null;
                }
                // This Save is the point Restore goes back to before TRUSTED is tested. It is also
                // the save point dropped by the final Rollback.
                c.c.Save();
                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>( SqlTokens._ENFORCED, this, default(RObjectType) )) {
                    this.MλMatched( c.c.Value );
                    keywordMatched = true;
                }
                else {
                    this.MλFailed( c.c.Value );
                }
            }
            // On each pass, if a leading keyword matched, CONSTRAINTS is tried after it.
            // Otherwise, or when CONSTRAINTS is missing, TRUSTED is tried once. Failing again
            // leaves the loop.
            while (true) {
                if (keywordMatched) {
                    // enforcedKeyword takes whichever leading keyword matched, so for TRUSTED
                    // CONSTRAINTS it holds the TRUSTED token.
                    enforcedKeyword = c.c.Value;
                    if (c.c.MoveNext()) {
                        if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>( SqlTokens._CONSTRAINTS, this, default(RObjectType) )) {
                            this.MλMatched( c.c.Value );
                            constraintsKeyword = c.c.Value;
                            c.c.SyncParent();
                            return CreateRefreshUsingConstraints( usingKeyword, enforcedKeyword, constraintsKeyword );
                        }
                        this.MλFailed( c.c.Value );
                    }
                    // CONSTRAINTS did not follow, so Restore runs before the TRUSTED test.
                    restorePending = true;
                }
                if (restorePending) {
                    c.c.Restore();
                }
                // TRUSTED is tried at most once. For example, in TRUSTED CONSTRAINTS the first
                // token fails ENFORCED, matches TRUSTED here, and the continue goes back to look
                // for CONSTRAINTS.
                if (!trustedTried) {
                    trustedTried = true;
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>( SqlTokens._TRUSTED, this, default(RObjectType) )) {
                        this.MλMatched( c.c.Value );
                        keywordMatched = true;
                        continue;
                    }
                    this.MλFailed( c.c.Value );
                }
                // Neither leading keyword led to CONSTRAINTS, so the save point is rolled back and
                // null is returned.
                c.c.Rollback();
                break;
            }
            c.c.Reset( i );
            return null;
        }
        /// <summary>
        /// Parses RollbackSegmentItem nonterminals.
        /// </summary>
        protected virtual OraRollbackSegmentItem RollbackSegmentItem(in Fragment<Token> s) {
            CursorForFragment<Token> c;
            int i;
            bool defaultTried;
            bool localTried;
            bool groupSkipped;
            bool runGroup;
            bool runTail;
            Token defaultKW;
            Token masterKeyword;
            Token rollbackKeyword;
            Token segmentKeyword;
            SqlName v;
            SqlName name;
            Fragment<Token> fragment;
            Token savedDefaultKW;
            Token savedMasterKeyword;
            SqlName savedName;
            // Handles an optional DEFAULT, then an optional MASTER or LOCAL, then ROLLBACK SEGMENT
            // and an optional name. Each optional part is first tried as present; if the rest
            // fails, it is retried as absent by restoring. The saved variables put the token
            // fields back as they were before the attempt.
            c = default;
            i = 0;
            localTried = false;
            groupSkipped = false;
            defaultKW = null;
            masterKeyword = null;
            rollbackKeyword = null;
            segmentKeyword = null;
            name = null;
            // These snapshots all start null, so undoing a rejected DEFAULT or MASTER/LOCAL sets
            // that field back to null.
            savedName = name;
            savedMasterKeyword = masterKeyword;
            savedDefaultKW = defaultKW;
            // When no cursor can be allocated, the item fails and null is returned.
            if (!s.MλAlloc( ref c )) {
                return null;
            }
            i = c.c.RootIndex;
            c.c.Save();
            // With no token at all, the DEFAULT attempt counts as done and the group still runs.
            // Its own MoveNext then fails too, so the item fails.
            if (!c.c.MoveNext()) {
                defaultTried = true;
                runGroup = true;
            }
            else {
                defaultTried = false;
                savedDefaultKW = defaultKW;
                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>( SqlTokens._DEFAULT, this, default(RObjectType) )) {
                    this.MλMatched( c.c.Value );
                    defaultKW = c.c.Value;
                    runGroup = true;
                }
                else {
                    this.MλFailed( c.c.Value );
                    // When the first token is not DEFAULT, the group is skipped on this pass. The
                    // outer loop then restores and reruns it without DEFAULT.
                    runGroup = false;
                }
            }
            while (true) {
                // The group is the optional MASTER or LOCAL before ROLLBACK SEGMENT. runTail says
                // whether the ROLLBACK SEGMENT tail is attempted from the current position.
                if (runGroup) {
                    c.c.Save();
                    if (!c.c.MoveNext()) {
                        // There is no token for MASTER or LOCAL, so the group is marked absent and
                        // control goes straight to the tail.
                        c.c.Restore();
                        groupSkipped = true;
                        runTail = true;
                    }
                    else {
                        groupSkipped = false;
                        savedMasterKeyword = masterKeyword;
                        localTried = false;
                        if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>( SqlTokens._MASTER, this, default(RObjectType) )) {
                            this.MλMatched( c.c.Value );
                            masterKeyword = c.c.Value;
                            runTail = true;
                        }
                        else {
                            this.MλFailed( c.c.Value );
                            runTail = false;
                        }
                    }
                    // The inner loop tries, in order: the tail after MASTER, then LOCAL on the
                    // same token, then the tail with no MASTER or LOCAL, then gives up.
                    while (true) {
                        if (runTail) {
                            if (c.c.MoveNext()) {
                                if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>( SqlTokens._ROLLBACK, this, default(RObjectType) ))) {
                                    this.MλFailed( c.c.Value );
                                }
                                else {
                                    this.MλMatched( c.c.Value );
                                    rollbackKeyword = c.c.Value;
                                    if (c.c.MoveNext()) {
                                        if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>( Tokens._SEGMENT, this, default(RObjectType) ))) {
                                            this.MλFailed( c.c.Value );
                                        }
                                        else {
                                            this.MλMatched( c.c.Value );
                                            segmentKeyword = c.c.Value;
                                            // After SEGMENT the item can no longer fail, because
                                            // the name is optional. A failed name parse rolls
                                            // back, restores, and keeps name as it was.
                                            c.c.Save();
                                            savedName = name;
                                            c.c.Save();
                                            fragment = c.c.CreateFragment();
                                            // defaultKW is passed so that RollbackSegmentName can
                                            // apply its extra check when DEFAULT was read.
                                            v = this.RollbackSegmentName(defaultKW, in fragment);
                                            if (FailOps.MλIsFail(v)) {
                                                c.c.Rollback();
                                                c.c.Restore();
                                                name = savedName;
                                            }
                                            else {
                                                c.c.Sync();
                                                c.c.Commit();
                                                name = v;
                                            }
                                            c.c.SyncParent();
                                            // Example: for LOCAL ROLLBACK SEGMENT r1, DEFAULT
                                            // fails and the cursor is restored, then MASTER fails,
                                            // LOCAL matches, and ROLLBACK and SEGMENT match. The
                                            // item has a null DEFAULT, LOCAL in the master slot,
                                            // and the name from r1 if Name parses it.
                                            return CreateRollbackSegmentItem( defaultKW, masterKeyword, rollbackKeyword, segmentKeyword, name );
                                        }
                                    }
                                }
                            }
                            // If the group was already dropped, a failed tail means the item fails
                            // under the current DEFAULT choice.
                            if (groupSkipped) {
                                c.c.Rollback();
                                break;
                            }
                            c.c.Restore();
                        }
                        if (!localTried) {
                            localTried = true;
                            // LOCAL is stored in masterKeyword, so MASTER and LOCAL share one
                            // field of the node.
                            if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>( SqlTokens._LOCAL, this, default(RObjectType) )) {
                                this.MλMatched( c.c.Value );
                                masterKeyword = c.c.Value;
                                runTail = true;
                                continue;
                            }
                            this.MλFailed( c.c.Value );
                        }
                        // The last group option treats MASTER or LOCAL as absent. It restores,
                        // resets masterKeyword to its snapshot, and reruns the tail.
                        if (!groupSkipped) {
                            groupSkipped = true;
                            c.c.Restore();
                            masterKeyword = savedMasterKeyword;
                            runTail = true;
                            continue;
                        }
                        c.c.Rollback();
                        break;
                    }
                }
                // DEFAULT was read but nothing after it led to a match. The whole item is retried
                // without DEFAULT, with defaultKW set back to its saved null.
                if (!defaultTried) {
                    c.c.Restore();
                    defaultTried = true;
                    defaultKW = savedDefaultKW;
                    runGroup = true;
                    continue;
                }
                // Every combination of DEFAULT and MASTER/LOCAL failed, so the cursor is rolled
                // back, reset, and null is returned.
                c.c.Rollback();
                c.c.Reset( i );
                return null;
            }
        }
        /// <summary>
        /// Parses RollbackSegmentName nonterminals.
        /// </summary>
        protected virtual SqlName RollbackSegmentName(Token defaultKeyword, in Fragment<Token> s) {
            CursorForFragment<Token> c;
            int i;
            Fragment<Token> fragment;
            SqlName v;
            c = default;
            i = 0;
            // When a DEFAULT token was read, the name is parsed only if MatchOps.MλMatch accepts
            // that token with null as its second argument. With no DEFAULT, the check passes.
            if ((defaultKeyword is not null ? MatchOps.MλMatch( defaultKeyword, null, this, default(RObjectType) ) : true)) {
                this.MλMatched( defaultKeyword );
                if (s.MλAlloc( ref c )) {
                    i = c.c.RootIndex;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    // Name takes its fragment by ref, hence the local fragment variable.
                    v = this.Name(ref fragment);
                    if (FailOps.MλIsFail(v)) {
                        c.c.Rollback();
                    }
                    else {
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();
                        return v;
                    }
                }
                // The name did not parse, so the cursor is reset. The caller then keeps its
                // earlier name value.
                c.c.Reset( i );
                return null;
            }
            // The DEFAULT check failed. Returning null makes RollbackSegmentItem keep name as it
            // was.
            this.MλFailed( defaultKeyword );
            return null;
        }
        /// <summary>
        /// Parses NeverRefresh nonterminals.
        /// </summary>
        protected virtual OraNeverRefresh NeverRefresh(in Fragment<Token> s) {
            CursorForFragment<Token> c;
            int i;
            Token neverKW;
            Token refreshKW;
            c = default;
            i = 0;
            if (s.MλAlloc( ref c )) {
                i = c.c.RootIndex;
                // Expected shape is NEVER REFRESH, two keywords and nothing else. There is no
                // sub-parse, so no Save is taken, and success goes straight to SyncParent.
                if (c.c.MoveNext()) {
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>( SqlTokens._NEVER, this, default(RObjectType) ))) {
                        this.MλFailed( c.c.Value );
                    }
                    else {
                        this.MλMatched( c.c.Value );
                        neverKW = c.c.Value;
                        if (c.c.MoveNext()) {
                            if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>( SqlTokens._REFRESH, this, default(RObjectType) ))) {
                                this.MλFailed( c.c.Value );
                            }
                            else {
                                this.MλMatched( c.c.Value );
                                refreshKW = c.c.Value;
                                c.c.SyncParent();
                                return CreateNeverRefresh( neverKW, refreshKW );
                            }
                        }
                    }
                }
            }
            // Either keyword was missing, so the cursor returns to the root index and null is
            // returned.
            c.c.Reset( i );
            return null;
        }
        /// <summary>
        /// Parses MaterializedViewForUpdateClause nonterminals.
        /// </summary>
        protected virtual OraMaterializedViewForUpdateClause MaterializedViewForUpdateClause(in Fragment<Token> s) {
            CursorForFragment<Token> c;
            int i;
            Token forKW;
            Token updateKW;
            c = default;
            i = 0;
            if (s.MλAlloc( ref c )) {
                i = c.c.RootIndex;
                // Expected shape is FOR UPDATE, matched the same way as NEVER REFRESH from two
                // keyword tokens with no delegated sub-parse.
                if (c.c.MoveNext()) {
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>( SqlTokens._FOR, this, default(RObjectType) ))) {
                        this.MλFailed( c.c.Value );
                    }
                    else {
                        this.MλMatched( c.c.Value );
                        forKW = c.c.Value;
                        if (c.c.MoveNext()) {
                            if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>( SqlTokens._UPDATE, this, default(RObjectType) ))) {
                                this.MλFailed( c.c.Value );
                            }
                            else {
                                this.MλMatched( c.c.Value );
                                updateKW = c.c.Value;
                                c.c.SyncParent();
                                return CreateMaterializedViewForUpdateClause( forKW, updateKW );
                            }
                        }
                    }
                }
            }
            // FOR or UPDATE did not match, so the cursor is reset and null is returned.
            c.c.Reset( i );
            return null;
        }
    }
}
