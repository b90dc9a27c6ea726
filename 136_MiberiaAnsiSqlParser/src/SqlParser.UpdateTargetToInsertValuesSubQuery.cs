/*
 * Recursive-descent rules of the SQL parser for an UPDATE target and for the INSERT statement down
 * to its values clause. Each rule parses a token fragment and returns an AST node, or null on
 * failure. Each rule allocates a cursor from its fragment and records RootIndex. It wraps each
 * sub-rule call in Save, then calls Rollback when MλIsFail reports failure, or Sync and Commit
 * when the sub-rule succeeds. A failing rule calls Reset with the recorded index and returns null;
 * a succeeding one calls SyncParent and returns a Create… result. Alternatives are tried in
 * written order, and optional parts use a bit in a choice word so each is tried present and then
 * absent. The column list and override clause are parsed in InsertIntoValues and handed down as
 * arguments to whichever body rule matches.
 */
namespace Miberia.AnsiSql.Parser
{
    using System.Runtime.CompilerServices;
    using System.Collections.Immutable;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Common.AST;
    using Zenletia.Parsers.Coco;
    
    using Miberia.AnsiSql.AST;

    
    /// <summary>
    /// Class that represents a Parser.
    /// </summary>
    public partial class SqlParser : Zenletia.Common.Tools.Parser.BaseParser<SqlSource>, ISqlParser
    {
        
        /// <summary>
        /// Single-alternative wrapper that passes the UpdateTargetName result through unchanged,
        /// typed as ISqlUpdateTarget, so a failed name means null here.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.ISqlUpdateTarget UpdateTarget(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            // <UpdateTarget>::= <UpdateTargetName>
            { 
            var cursor = (Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>)default; 
            int old_0=0;
            Miberia.AnsiSql.AST.ISqlUpdateTarget __result_0=default(Miberia.AnsiSql.AST.ISqlUpdateTarget);
            Miberia.AnsiSql.AST.ISqlUpdateTarget x=null;
            // MλAlloc binds the cursor to fragment s; when it returns false no sub-rule runs and
            // control reaches the Reset on the failure path.
            if (s.MλAlloc(ref cursor)) {
                // RootIndex is kept so the failure path can Reset the cursor to where this rule
                // began.
                old_0=cursor.c.RootIndex;
                // Marks the point the Rollback below returns to if UpdateTargetName fails.
                cursor.c.Save();
                { Miberia.AnsiSql.AST.ISqlUpdateTarget __result = this.UpdateTargetName(cursor.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__result))
                { cursor.c.Rollback(); }
                else
                { 
                    // Sync then Commit settle the successful sub-match before the jump to L1, so
                    // the success path only needs SyncParent.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    x = __result;
                    __result_0 = x;
                    goto L1; }
                 }
            }
            // All unmatched cases end here, rewinding to old_0 before returning null.
            cursor.c.Reset(old_0);
            goto L2; L1:;
            cursor.c.SyncParent();
            return __result_0; L2:;
            return null; }
        }
        
        /// <summary>
        /// Parses a required Name, then an optional AsCorrelationName; when the correlation part
        /// fails the rule still succeeds and CreateUpdateTargetName gets r as null.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.ISqlUpdateTarget UpdateTargetName(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            // <UpdateTargetName>::= <Name> <AsCorrelationName>
            { 
            var cursor = (Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>)default; 
            // Bit 0 of choice_1 records that the branch without a correlation name has already
            // been taken.
            uint choice_1=0; 
            int old_1=0;
            Miberia.AnsiSql.AST.SqlName x=null;
            Miberia.AnsiSql.AST.SqlName q=null;
            Miberia.AnsiSql.AST.SqlAsCorrelationName e=null;
            Miberia.AnsiSql.AST.SqlAsCorrelationName r=null;
            // t holds the value r had before the optional attempt, so the fallback can put it
            // back.
            Miberia.AnsiSql.AST.SqlAsCorrelationName t=r;
            if (s.MλAlloc(ref cursor)) {
                old_1=cursor.c.RootIndex;
                cursor.c.Save();
                { Miberia.AnsiSql.AST.SqlName __result = this.Name(cursor.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__result))
                { cursor.c.Rollback(); goto L0; }
                cursor.c.Sync();
                cursor.c.Commit();
                x = __result; }
                q = x;
                // This outer Save is the point Restore returns to when the optional part is
                // dropped; the inner Save before the call is consumed by Rollback or Commit.
                cursor.c.Save();
                // 4294967294u has every bit set except bit 0, so this clears bit 0 and the
                // correlation name is tried as present first.
                choice_1 &= 4294967294u;
                t=r;
                cursor.c.Save();
                { Miberia.AnsiSql.AST.SqlAsCorrelationName __result = this.AsCorrelationName(cursor.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__result))
                { cursor.c.Rollback(); }
                else
                { 
                    cursor.c.Sync();
                    cursor.c.Commit();
                    e = __result;
                    r=e;
                    goto L1; }
                  }
            }
            // Reached after AsCorrelationName failed: the first time bit 0 is clear, so it is set,
            // the cursor restored, r reset to t and the rule succeeds without a correlation name;
            // a second arrival falls through to Rollback and Reset.
            if ((choice_1 & 1u) == 0)
            { choice_1|= 1u;
                cursor.c.Restore();
                r=t;
                goto L1; }
            // L0 is also the landing point when Name itself failed.
            cursor.c.Rollback(); L0:;
            cursor.c.Reset(old_1);
            goto L4; L1:;
            cursor.c.SyncParent();
            // Built from the name and either the correlation name or null.
            return CreateUpdateTargetName(q,r); L4:;
            return null; }
        }
        
        /// <summary>
        /// Tries LIMIT followed by an integer constant first; when that pair matches, the rule
        /// returns null and never tries the second alternative, so no correlation-name node is made
        /// from LIMIT n.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlAsCorrelationName AsCorrelationName(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            // <AsCorrelationName>::= <_LIMIT> <_INTCON>
            //                     | [<_AS>]? <Name>
            { 
            var cursor = (Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>)default; 
            // Bit 0 of choice_2 marks that the variant with an AS token has been given up.
            uint choice_2=0; 
            int old_2=0;
            if (s.MλAlloc(ref cursor)) {
                old_2=cursor.c.RootIndex;
                // No token, a mismatch of either token, or a missing integer constant ends at L3,
                // which resets and moves on to the second alternative.
                if (cursor.c.MoveNext())
                { if(!((cursor.c.Value is null)?false:(cursor.c.Value).MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._LIMIT, this)))
                    { this.MλFailed(cursor.c.Value);
                        goto L3; }
                    // MλMatched and MλFailed report each token test to the parser; MλFailed gets
                    // the token that did not match.
                    this.MλMatched(cursor.c.Value);
                    if (cursor.c.MoveNext())
                    { if(!((cursor.c.Value is null)?false:(cursor.c.Value).MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._INTCON, this)))
                        { this.MλFailed(cursor.c.Value);
                            goto L3; }
                        this.MλMatched(cursor.c.Value);
                        goto L0; } }
                L3:;
            }
            cursor.c.Reset(old_2);
            goto L2; L0:;
            // Both tokens matched: SyncParent runs as on any success, but the value returned is
            // null.
            cursor.c.SyncParent();
            return null; L2:;
            // Second alternative: x will hold the AS token if present, while r keeps the prior
            // value of x (null) for the retry without AS.
            Zenletia.Parsers.Coco.Token x=default(Zenletia.Parsers.Coco.Token);
            Miberia.AnsiSql.AST.SqlName q=null;
            Miberia.AnsiSql.AST.SqlName e=null;
            Zenletia.Parsers.Coco.Token r=x;
            if (!s.MλAlloc(ref cursor))
            { goto L4; }
            old_2=cursor.c.RootIndex;
            cursor.c.Save();
            // With no token left there is nothing to test as AS, so bit 0 is set at once and Name
            // is still attempted at L5 with no retry remaining.
            if (!cursor.c.MoveNext())
            { choice_2|= 1u; }
            else
            { 
                // Clearing bit 0 allows one retry without AS if either the AS test or the Name
                // after it fails.
                choice_2 &= 4294967294u;
                r=x;
                if(!((cursor.c.Value is null)?false:(cursor.c.Value).MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._AS, this)))
                { this.MλFailed(cursor.c.Value); goto L4; }
                this.MλMatched(cursor.c.Value);
                x=cursor.c.Value; }
            // Both paths meet here: with AS consumed, or after a restore with x cleared.
            L5:;
            cursor.c.Save();
            { Miberia.AnsiSql.AST.SqlName __result = this.Name(cursor.c.CreateFragment());
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__result))
            { cursor.c.Rollback(); }
            else
            { 
                cursor.c.Sync();
                cursor.c.Commit();
                q = __result;
                e=q;
                goto L6; }
            }
            L4:;
            // First failure, whether of AS or of the Name after it, restores to the Save taken
            // before the AS test and retries Name without AS, so a token consumed as AS is offered
            // to Name.
            if ((choice_2 & 1u) == 0)
            { cursor.c.Restore();
                choice_2|= 1u;
                x=r;
                goto L5; }
            // Second failure: no variant is left, so rewind to old_2 and return null.
            cursor.c.Rollback();
            cursor.c.Reset(old_2);
            goto L7; L6:;
            cursor.c.SyncParent();
            // x is the AS token or null, e the parsed name.
            return CreateAsCorrelationName(x,e); L7:;
            return null; }
        }
        
        /// <summary>
        /// Tries INSERT start plus body first; if that sequence fails, even after the start
        /// matched, it falls back to RecoveryInsert on the same fragment.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlInsertStatement InsertStatement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            // <InsertStatement>::= <InsertStatementStart> <InsertStatementBody>
            //                    | <RecoveryInsert>
            { 
            var cursor = (Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>)default; 
            int old_0=0;
            Miberia.AnsiSql.AST.SqlInsertStatementStart x=null;
            Miberia.AnsiSql.AST.SqlInsertStatementStart q=null;
            Miberia.AnsiSql.AST.SqlInsertStatementBody e=null;
            Miberia.AnsiSql.AST.SqlInsertStatementBody r=null;
            if (s.MλAlloc(ref cursor)) {
                old_0=cursor.c.RootIndex;
                cursor.c.Save();
                { Miberia.AnsiSql.AST.SqlInsertStatementStart __result = this.InsertStatementStart(cursor.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__result))
                { cursor.c.Rollback(); }
                else
                { 
                    cursor.c.Sync();
                    cursor.c.Commit();
                    x = __result;
                    // The body gets its own Save; if it fails, the Reset below rewinds to old_0
                    // even though the start was already committed.
                    cursor.c.Save();
                    q=x;
                    { Miberia.AnsiSql.AST.SqlInsertStatementBody __result_1 = this.InsertStatementBody(cursor.c.CreateFragment());
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__result_1))
                    { cursor.c.Rollback(); }
                    else
                    { 
                        cursor.c.Sync();
                        cursor.c.Commit();
                        e = __result_1;
                        r=e;
                        goto L1; }
                     }
                     }
                 }
            }
            // Either part failed: reset to old_0 so RecoveryInsert begins at the same token.
            cursor.c.Reset(old_0);
            goto L2; L1:;
            cursor.c.SyncParent();
            // Built from the start-keyword node and the body.
            return CreateInsertStatement(q,r); L2:;
            Miberia.AnsiSql.AST.SqlInsertStatement x_2=null;
            Miberia.AnsiSql.AST.SqlInsertStatement q_2=null;
            // The same cursor variable is allocated again from s for the fallback alternative.
            if (s.MλAlloc(ref cursor)) {
                old_0=cursor.c.RootIndex;
                cursor.c.Save();
                { Miberia.AnsiSql.AST.SqlInsertStatement __result = this.RecoveryInsert(cursor.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__result))
                { cursor.c.Rollback(); }
                else
                { 
                    cursor.c.Sync();
                    cursor.c.Commit();
                    x_2 = __result;
                    q_2=x_2;
                    goto L6; }
                 }
            }
            cursor.c.Reset(old_0);
            goto L7; L6:;
            cursor.c.SyncParent();
            // The recovered statement is returned as is, without a Create call.
            return q_2; L7:;
            return null; }
        }
        
        /// <summary>
        /// Uses no cursor: hands the whole fragment to TryRecover with InsertRecovery and
        /// SqlInsertStatement.Factory, and returns what it builds, or null when MλIsFail reports
        /// failure.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlInsertStatement RecoveryInsert(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            Miberia.AnsiSql.AST.SqlInsertStatement x_2=null;
               Miberia.AnsiSql.AST.SqlInsertStatement q_2=null;
               x_2 = this.TryRecover<SqlInsertStatement>(in s, InsertRecovery, SqlInsertStatement.Factory);
               if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(x_2))
               {
                  q_2 = x_2;
                  return q_2;
               }
              return null;
        }
        
        /// <summary>
        /// Requires INTO, an insertion target and the values clause in that order; any failure
        /// resets to old_0 and returns null, and the INTO token itself is passed to
        /// CreateInsertIntoBody.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlInsertIntoBody InsertIntoBody(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            // <InsertIntoBody>::= <_INTO> <InsertionTarget> <InsertIntoValues>
            { 
            var cursor = (Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>)default; 
            int old_0=0;
            Zenletia.Parsers.Coco.Token x=null;
            Miberia.AnsiSql.AST.SqlInsertionTarget q=null;
            Miberia.AnsiSql.AST.SqlInsertionTarget e=null;
            Miberia.AnsiSql.AST.SqlInsertIntoValues r=null;
            Miberia.AnsiSql.AST.SqlInsertIntoValues t=null;
            if (s.MλAlloc(ref cursor)) {
                old_0=cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                { if(!((cursor.c.Value is null)?false:(cursor.c.Value).MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._INTO, this)))
                    { this.MλFailed(cursor.c.Value); }
                    else
                    { 
                    this.MλMatched(cursor.c.Value);
                    x = cursor.c.Value;
                    cursor.c.Save();
                    { Miberia.AnsiSql.AST.SqlInsertionTarget __result = this.InsertionTarget(cursor.c.CreateFragment());
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__result))
                    { cursor.c.Rollback(); }
                    else
                    { 
                        cursor.c.Sync();
                        cursor.c.Commit();
                        q = __result;
                        e=q;
                        // The target is committed before the values clause is tried; a failing
                        // values clause still ends in the Reset to old_0.
                        cursor.c.Save();
                        { Miberia.AnsiSql.AST.SqlInsertIntoValues __result_1 = this.InsertIntoValues(cursor.c.CreateFragment());
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__result_1))
                        { cursor.c.Rollback(); }
                        else
                        { 
                            cursor.c.Sync();
                            cursor.c.Commit();
                            r = __result_1;
                            t=r;
                            goto L1; }
                         }
                         } } } }
            }
            cursor.c.Reset(old_0);
            goto L2; L1:;
            cursor.c.SyncParent();
            return CreateInsertIntoBody(x,e,t); L2:;
            return null; }
        }
        
        /// <summary>
        /// Single-alternative wrapper that returns the InsertionTargetName node typed as
        /// SqlInsertionTarget.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlInsertionTarget InsertionTarget(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            // <InsertionTarget>::= <InsertionTargetName>
            { 
            var cursor = (Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>)default; 
            int old_0=0;
            Miberia.AnsiSql.AST.SqlInsertionTarget __result_0=default(Miberia.AnsiSql.AST.SqlInsertionTarget);
            Miberia.AnsiSql.AST.SqlInsertionTargetName x=null;
            Miberia.AnsiSql.AST.SqlInsertionTargetName q=null;
            if (s.MλAlloc(ref cursor)) {
                old_0=cursor.c.RootIndex;
                cursor.c.Save();
                { Miberia.AnsiSql.AST.SqlInsertionTargetName __result = this.InsertionTargetName(cursor.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__result))
                { cursor.c.Rollback(); }
                else
                { 
                    cursor.c.Sync();
                    cursor.c.Commit();
                    x = __result;
                    q=x;
                    __result_0 = q;
                    goto L1; }
                 }
            }
            cursor.c.Reset(old_0);
            goto L2; L1:;
            cursor.c.SyncParent();
            return __result_0; L2:;
            return null; }
        }
        
        /// <summary>
        /// Wraps a parsed Name with CreateInsertionTargetName; unlike UpdateTargetName, no
        /// correlation name is tried here.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlInsertionTargetName InsertionTargetName(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            // <InsertionTargetName>::= <Name>
            { 
            var cursor = (Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>)default; 
            int old_0=0;
            Miberia.AnsiSql.AST.SqlName q=null;
            Miberia.AnsiSql.AST.SqlName e=null;
            if (s.MλAlloc(ref cursor)) {
                old_0=cursor.c.RootIndex;
                cursor.c.Save();
                { Miberia.AnsiSql.AST.SqlName __result = this.Name(cursor.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__result))
                { cursor.c.Rollback(); }
                else
                { 
                    cursor.c.Sync();
                    cursor.c.Commit();
                    q = __result;
                    e=q;
                    goto L1; }
                 }
            }
            cursor.c.Reset(old_0);
            goto L2; L1:;
            cursor.c.SyncParent();
            return CreateInsertionTargetName(e); L2:;
            return null; }
        }
        
        /// <summary>
        /// Returns the InsertIntoBody node itself as the statement body, with no extra Create call.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlInsertStatementBody InsertStatementBody(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            // <InsertStatementBody>::= <InsertIntoBody>
            { 
            var cursor = (Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>)default; 
            int old_0=0;
            Miberia.AnsiSql.AST.SqlInsertIntoBody x=null;
            Miberia.AnsiSql.AST.SqlInsertIntoBody q=null;
            if (s.MλAlloc(ref cursor)) {
                old_0=cursor.c.RootIndex;
                cursor.c.Save();
                { Miberia.AnsiSql.AST.SqlInsertIntoBody __result = this.InsertIntoBody(cursor.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__result))
                { cursor.c.Rollback(); }
                else
                { 
                    cursor.c.Sync();
                    cursor.c.Commit();
                    x = __result;
                    q=x;
                    goto L1; }
                 }
            }
            cursor.c.Reset(old_0);
            goto L2; L1:;
            cursor.c.SyncParent();
            return q;
            L2:;
            return null; }
        }
        
        /// <summary>
        /// Matches a single INSERT token and wraps it with CreateInsertStartKeyword; an empty
        /// fragment or any other token yields null.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlInsertStatementStart InsertStatementStart(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            // <InsertStatementStart>::= <_INSERT>
            { 
            var cursor = (Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>)default; 
            int old_0=0;
            Zenletia.Parsers.Coco.Token x=null;
            if (s.MλAlloc(ref cursor)) {
                old_0=cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                { if(!((cursor.c.Value is null)?false:(cursor.c.Value).MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._INSERT, this)))
                    { this.MλFailed(cursor.c.Value); }
                    else
                    { 
                    this.MλMatched(cursor.c.Value);
                    x = cursor.c.Value;
                    goto L0; } }
            }
            cursor.c.Reset(old_0);
            goto L2; L0:;
            cursor.c.SyncParent();
            return CreateInsertStartKeyword(x); L2:;
            return null; }
        }
        
        /// <summary>
        /// Tries the default-values form first; failing that, parses an optional column list, an
        /// optional override clause and the constructor or subquery, passing the first two down so
        /// the final node carries them.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlInsertIntoValues InsertIntoValues(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            // <InsertIntoValues>::= <InsertValuesDefaultValues>
            //                     | [<InsertColumnList>]? [<OverrideClause>]? <InsertValuesConstructorOrSubQuery>
            { 
            var cursor = (Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>)default; 
            // Bit 1 of choice_1 belongs to the column list and bit 0 to the override clause; a set
            // bit means that part has been dropped.
            uint choice_1=0; 
            int old_1=0;
            Miberia.AnsiSql.AST.SqlInsertIntoValues __result_1=default(Miberia.AnsiSql.AST.SqlInsertIntoValues);
            Miberia.AnsiSql.AST.SqlInsertValuesDefaultValues x=null;
            Miberia.AnsiSql.AST.SqlInsertValuesDefaultValues q=null;
            if (s.MλAlloc(ref cursor)) {
                old_1=cursor.c.RootIndex;
                cursor.c.Save();
                { Miberia.AnsiSql.AST.SqlInsertValuesDefaultValues __result = this.InsertValuesDefaultValues(cursor.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__result))
                { cursor.c.Rollback(); }
                else
                { 
                    cursor.c.Sync();
                    cursor.c.Commit();
                    x = __result;
                    q=x;
                    __result_1 = q;
                    goto L1; }
                 }
            }
            // Default-values form failed: rewind to old_1 before the second alternative.
            cursor.c.Reset(old_1);
            goto L2; L1:;
            cursor.c.SyncParent();
            return __result_1; L2:;
            Miberia.AnsiSql.AST.SqlInsertColumnList x_2=null;
            Miberia.AnsiSql.AST.SqlInsertColumnList q_2=null;
            Miberia.AnsiSql.AST.SqlOverrideClause e=null;
            Miberia.AnsiSql.AST.SqlOverrideClause r=null;
            Miberia.AnsiSql.AST.SqlInsertIntoValues t=null;
            Miberia.AnsiSql.AST.SqlInsertIntoValues y=null;
            // u and i keep the values r and q_2 had before each optional attempt, for restoring
            // when that part is dropped.
            Miberia.AnsiSql.AST.SqlOverrideClause u=r;
            Miberia.AnsiSql.AST.SqlInsertColumnList i=q_2;
            if (!s.MλAlloc(ref cursor))
            { goto L7; }
            old_1=cursor.c.RootIndex;
            cursor.c.Save();
            // 4294967293u clears only bit 1, so the column list is first tried as present.
            choice_1 &= 4294967293u;
            i=q_2;
            cursor.c.Save();
            { Miberia.AnsiSql.AST.SqlInsertColumnList __result = this.InsertColumnList(cursor.c.CreateFragment());
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__result))
            { cursor.c.Rollback(); goto L8; }
            cursor.c.Sync();
            cursor.c.Commit();
            x_2 = __result; }
            q_2 = x_2;
            L5:;
            cursor.c.Save();
            // Bit 0 is cleared every time L5 is reached, so after the column list is dropped the
            // override clause is tried afresh.
            choice_1 &= 4294967294u;
            u=r;
            cursor.c.Save();
            { Miberia.AnsiSql.AST.SqlOverrideClause __result = this.OverrideClause(cursor.c.CreateFragment());
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__result))
            { cursor.c.Rollback(); goto L7; }
            cursor.c.Sync();
            cursor.c.Commit();
            e = __result; }
            r = e;
            L6:;
            cursor.c.Save();
            { Miberia.AnsiSql.AST.SqlInsertIntoValues __result_2 = this.InsertValuesConstructorOrSubQuery(q_2,r,cursor.c.CreateFragment());
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__result_2))
            { cursor.c.Rollback(); }
            else
            { 
                cursor.c.Sync();
                cursor.c.Commit();
                t = __result_2;
                y=t;
                goto L9; }
            }
            L7:;
            // When the tail fails, first retry it without the override clause, then without the
            // column list; with both present that gives four tries, and choice_1 moves 0, 1, 3,
            // back to 2 at L5, then 3.
            if ((choice_1 & 1u) == 0)
            { choice_1|= 1u;
                cursor.c.Restore();
                r=u;
                goto L6; }
            cursor.c.Rollback();
            L8:;
            // Reached when the column list failed or every override choice with it failed; the
            // first time, the list is dropped and parsing resumes at L5.
            if ((choice_1 & 2u) == 0)
            { choice_1|= 2u;
                cursor.c.Restore();
                q_2=i;
                goto L5; }
            cursor.c.Rollback();
            // Both optional parts exhausted: rewind to old_1 and return null.
            cursor.c.Reset(old_1);
            goto L10; L9:;
            cursor.c.SyncParent();
            return y; L10:;
            return null; }
        }
        
        /// <summary>
        /// Ordered choice: the values constructor is tried first and the subquery only after it
        /// fails and the cursor is reset; both receive the same cl and oc, which may be null.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlInsertIntoValues InsertValuesConstructorOrSubQuery(Miberia.AnsiSql.AST.SqlInsertColumnList cl, Miberia.AnsiSql.AST.SqlOverrideClause oc, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            // <InsertValuesConstructorOrSubQuery>::= <InsertValuesConstructor>
            //                                      | <InsertValuesSubQuery>
            { 
            var cursor = (Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>)default; 
            int old_0=0;
            Miberia.AnsiSql.AST.SqlInsertValuesConstructor x=null;
            Miberia.AnsiSql.AST.SqlInsertValuesConstructor q=null;
            if (s.MλAlloc(ref cursor)) {
                old_0=cursor.c.RootIndex;
                cursor.c.Save();
                { Miberia.AnsiSql.AST.SqlInsertValuesConstructor __result = this.InsertValuesConstructor(cl,oc,cursor.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__result))
                { cursor.c.Rollback(); }
                else
                { 
                    cursor.c.Sync();
                    cursor.c.Commit();
                    x = __result;
                    q=x;
                    goto L1; }
                 }
            }
            cursor.c.Reset(old_0);
            goto L2; L1:;
            cursor.c.SyncParent();
            return q;
            L2:;
            Miberia.AnsiSql.AST.SqlInsertValuesSubQuery x_2=null;
            Miberia.AnsiSql.AST.SqlInsertValuesSubQuery q_2=null;
            // The cursor is allocated again from s so the subquery starts at the same token as the
            // constructor did.
            if (s.MλAlloc(ref cursor)) {
                old_0=cursor.c.RootIndex;
                cursor.c.Save();
                { Miberia.AnsiSql.AST.SqlInsertValuesSubQuery __result = this.InsertValuesSubQuery(cl,oc,cursor.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__result))
                { cursor.c.Rollback(); }
                else
                { 
                    cursor.c.Sync();
                    cursor.c.Commit();
                    x_2 = __result;
                    q_2=x_2;
                    goto L5; }
                 }
            }
            cursor.c.Reset(old_0);
            goto L6; L5:;
            cursor.c.SyncParent();
            return q_2; L6:;
            return null; }
        }
        
        /// <summary>
        /// Requires a QueryExpression, then tries an optional Using clause;
        /// CreateInsertValuesSubQuery receives the passed-in column list and override clause with
        /// the query and the Using node or null.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlInsertValuesSubQuery InsertValuesSubQuery(Miberia.AnsiSql.AST.SqlInsertColumnList cl, Miberia.AnsiSql.AST.SqlOverrideClause oc, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            // <InsertValuesSubQuery>::= <QueryExpression> [<Using>]?
            { 
            var cursor = (Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>)default; 
            uint choice_2=0; 
            int old_2=0;
            Miberia.AnsiSql.AST.ISqlQuery x=null;
            Miberia.AnsiSql.AST.ISqlQuery q=null;
            Miberia.AnsiSql.AST.SqlUsing e=null;
            Miberia.AnsiSql.AST.SqlUsing r=null;
            Miberia.AnsiSql.AST.SqlUsing t=r;
            if (s.MλAlloc(ref cursor)) {
                old_2=cursor.c.RootIndex;
                cursor.c.Save();
                { Miberia.AnsiSql.AST.ISqlQuery __result = this.QueryExpression(cursor.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__result))
                { cursor.c.Rollback(); goto L0; }
                cursor.c.Sync();
                cursor.c.Commit();
                x = __result; }
                q = x;
                cursor.c.Save();
                // Clears bit 0 so Using is tried as present first.
                choice_2 &= 4294967294u;
                t=r;
                cursor.c.Save();
                { Miberia.AnsiSql.AST.SqlUsing __result_1 = this.Using(cursor.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__result_1))
                { cursor.c.Rollback(); }
                else
                { 
                    cursor.c.Sync();
                    cursor.c.Commit();
                    e = __result_1;
                    r=e;
                    goto L1; }
                }
            }
            // Using failed: the first time, restore, set bit 0, put r back to t (null) and succeed
            // without it.
            if ((choice_2 & 1u) == 0)
            { choice_2|= 1u;
                cursor.c.Restore();
                r=t;
                goto L1; }
            cursor.c.Rollback(); L0:;
            cursor.c.Reset(old_2);
            goto L4; L1:;
            cursor.c.SyncParent();
            // Column list and override clause come from the caller, not from this fragment.
            return CreateInsertValuesSubQuery(cl,oc,q,r); L4:;
            return null; }
        }
    }
}
