/*
 * Parses keyword-led clauses from token fragments into syntax nodes: PRIMARY AMP, NO PRIMARY
 * INDEX, an INDEX definition with optional ordering and loading parts, ORDER BY with VALUES or
 * HASH and a parenthesized column name. Each rule opens a cursor on the fragment it gets and
 * matches tokens in sequence. It calls sibling rules (Name, MultipleColumns, Ordering, Loading) on
 * sub-fragments and syncs its cursor past the tokens they use. Optional parts are backtracking
 * points: a bit in the mask m records whether skipping that part has been tried, and a failure
 * walks a chain of labels from the latest optional part back to the earliest. On success the
 * parent cursor is synced and a Create method builds the node; on failure the cursor is reset to
 * its start and null is returned.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using System;
using System.Collections.Immutable;

using Zenletia.Parsers.Coco;

using Zenletia.Common.Tools.Parser;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser:
        SqlParser
    {
        
        /// <summary>
        /// Matches PRIMARY AMP, then an optional INDEX, an optional Name, a required
        /// MultipleColumns and an optional trailing COMMA. In m, bit 2 is INDEX, bit 1 is Name and
        /// bit 0 is COMMA; a clear bit means the variant that skips that part has not been tried
        /// yet.
        /// </summary>
        private global::Miberia.T12Data.Sql.Ast.TdPrimaryAMP PrimaryAMP(in Fragment<Token> s)
        {
            CursorForFragment<Token> b = default(CursorForFragment<Token>);
            uint m = 0;
            int idx = 0;
            Token primaryToken = null;
            Token ampToken = null;
            Token indexToken = null;
            Miberia.AnsiSql.AST.SqlName nameResult = null;
            Miberia.AnsiSql.AST.SqlName name = null;
            Miberia.T12Data.Sql.Ast.TdMultipleColumns columnsResult = null;
            Miberia.T12Data.Sql.Ast.TdMultipleColumns columns = null;
            Token commaToken = null;
            // Each Saved copy holds an optional capture's value from before its attempt, so that
            // taking the skip can put the value back.
            Token commaSaved = commaToken;
            Miberia.AnsiSql.AST.SqlName nameSaved = name;
            Token indexSaved = indexToken;
            if (!s.MλAlloc(ref b)){ goto L2; }
            // Root position kept so that a total failure can Reset the cursor to where this rule
            // began.
            idx = b.Core.RootIndex;
            if (!b.Core.MoveNext()){ goto L5; }
            // A null or non-PRIMARY token goes straight to L5, since no optional part has been
            // passed that could be retried.
            if (object.ReferenceEquals(b.Core.Value, null) || !b.Core.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._PRIMARY, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))){ this.MλFailed(b.Core.Value); goto L5; }else{ this.MλMatched(b.Core.Value); }
            primaryToken = b.Core.Value;
            if (!b.Core.MoveNext()){ goto L5; }
            if (object.ReferenceEquals(b.Core.Value, null) || !b.Core.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Sql.Parser.Tokens._AMP, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))){ this.MλFailed(b.Core.Value); goto L5; }else{ this.MλMatched(b.Core.Value); }
            ampToken = b.Core.Value;
            // Backtrack point for INDEX; the Restore at L4 returns here.
            b.Core.Save();
            // At end of input the INDEX skip is marked as taken without a Restore, so no retry
            // without INDEX will be offered later.
            if(!b.Core.MoveNext()){ m |= (1U << 2); }
            else
            {
                m &= ~(1U << 2);
                indexSaved = indexToken;
                // A token other than INDEX jumps to L4, which restores to before that token and
                // resumes at L0 as if INDEX were absent.
                if (object.ReferenceEquals(b.Core.Value, null) || !b.Core.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._INDEX, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))){ this.MλFailed(b.Core.Value); goto L4; }else{ this.MλMatched(b.Core.Value); }
                indexToken = b.Core.Value;
            }
            // Also entered from L4 after INDEX is dropped; clearing bit 1 here lets Name be tried
            // again in that pass.
            L0:;
            b.Core.Save();
            m &= ~(1U << 1);
            nameSaved = name;
            // Two Saves: the first is the backtrack point for skipping Name, the second belongs to
            // the sub-rule call and is rolled back on failure or committed on success.
            b.Core.Save();
            // The sub-fragment starts at the current cursor position; Name takes it by ref, while
            // the other sub-rules take it by in.
            Fragment<Token> fragment = b.Core.CreateFragment();
            // On success Sync moves this cursor past the tokens Name consumed; on failure L3
            // retries the rule without Name.
            if (MatcherOps.MλIsFail(nameResult = this.Name(ref fragment))){ b.Core.Rollback(); goto L3; }else{ b.Core.Sync(); b.Core.Commit(); }
            name = nameResult;
            L1:;
            b.Core.Save();
            fragment = b.Core.CreateFragment();
            // MultipleColumns is required, so its failure unwinds through L3 and then L4. For
            // example, if INDEX and Name matched but the columns fail, pass two skips Name; pass
            // three restores to before INDEX and tries Name again; pass four skips both. Only then
            // does L5 give up.
            if (MatcherOps.MλIsFail(columnsResult = MultipleColumns(in fragment))){ b.Core.Rollback(); goto L3; }else{ b.Core.Sync(); b.Core.Commit(); }
            columns = columnsResult;
            b.Core.Save();
            // A missing next token counts as no comma, and the rule succeeds at once.
            if(!b.Core.MoveNext()){ m |= (1U << 0); goto L6; }
            m &= ~(1U << 0);
            commaSaved = commaToken;
            // A token that is not a comma is no error: the rule falls to L2, which restores to
            // before that token so the caller reads it next.
            if (object.ReferenceEquals(b.Core.Value, null) || !b.Core.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))){ this.MλFailed(b.Core.Value); }else{ this.MλMatched(b.Core.Value); commaToken = b.Core.Value; goto L6; }
            L2:;
            // Unwinding chain: each label takes the skip for its optional part if that skip is
            // untried; otherwise it discards its save and passes the failure on to the part before
            // it.
            if ((m & (1U << 0)) == 0){ b.Core.Restore(); m |= (1U << 0); commaToken = commaSaved; goto L6; }
            b.Core.Rollback();
            L3:;
            if ((m & (1U << 1)) == 0){ m |= (1U << 1); b.Core.Restore(); name = nameSaved; goto L1; }
            b.Core.Rollback();
            L4:;
            if ((m & (1U << 2)) == 0){ b.Core.Restore(); m |= (1U << 2); indexToken = indexSaved; goto L0; }
            b.Core.Rollback();
            L5:;
            // No variant matched, so the cursor returns to the rule's start and null marks the
            // failure.
            b.Core.Reset(idx);
            goto L7;
            L6:;
            
            // SyncParent passes the consumed position back to the caller's cursor; commaToken
            // comes first and is null when no comma followed.
            b.Core.SyncParent();
            return CreatePrimaryAMP(commaToken, primaryToken, ampToken, indexToken, name, columns);
            L7:;
            return null;
        }
        
        /// <summary>
        /// Matches NO PRIMARY INDEX with an optional trailing COMMA tracked by bit 0 of m. All
        /// three keywords are required, so a mismatch in any of them resets the cursor and returns
        /// null.
        /// </summary>
        private global::Miberia.T12Data.Sql.Ast.TdNoPrimaryIndex NoPrimaryIndex(in Fragment<Token> s)
        {
            CursorForFragment<Token> b = default(CursorForFragment<Token>);
            uint m = 0;
            int idx = 0;
            Token noToken = null;
            Token primaryToken = null;
            Token indexToken = null;
            Token commaToken = null;
            Token commaSaved = commaToken;
            if (s.MλAlloc(ref b))
            {
                idx = b.Core.RootIndex;
                if (!b.Core.MoveNext()){ goto L0; }
                if (object.ReferenceEquals(b.Core.Value, null) || !b.Core.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._NO, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))){ this.MλFailed(b.Core.Value); goto L0; }else{ this.MλMatched(b.Core.Value); }
                noToken = b.Core.Value;
                if (!b.Core.MoveNext()){ goto L0; }
                if (object.ReferenceEquals(b.Core.Value, null) || !b.Core.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._PRIMARY, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))){ this.MλFailed(b.Core.Value); goto L0; }else{ this.MλMatched(b.Core.Value); }
                primaryToken = b.Core.Value;
                if (!b.Core.MoveNext()){ goto L0; }
                if (object.ReferenceEquals(b.Core.Value, null) || !b.Core.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._INDEX, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))){ this.MλFailed(b.Core.Value); goto L0; }else{ this.MλMatched(b.Core.Value); }
                indexToken = b.Core.Value;
                // Backtrack point for the comma; if the input ends here, the rule still succeeds.
                b.Core.Save();
                if(!b.Core.MoveNext()){ m |= (1U << 0); goto L1; }
                m &= ~(1U << 0);
                commaSaved = commaToken;
                if (object.ReferenceEquals(b.Core.Value, null) || !b.Core.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))){ this.MλFailed(b.Core.Value); }else{ this.MλMatched(b.Core.Value); commaToken = b.Core.Value; goto L1; }
            }
            // Reached when the next token is not a comma: the cursor goes back to before it,
            // commaToken returns to its saved null, and the rule succeeds.
            if ((m & (1U << 0)) == 0){ b.Core.Restore(); m |= (1U << 0); commaToken = commaSaved; goto L1; }
            b.Core.Rollback();
            L0:;
            b.Core.Reset(idx);
            goto L2;
            L1:;
            
            b.Core.SyncParent();
            return CreateNoPrimaryIndex(commaToken, noToken, primaryToken, indexToken);
            L2:;
            return null;
        }
        
        /// <summary>
        /// Matches INDEX, an optional Name, an optional ALL, a required MultipleColumns, an
        /// optional Ordering, an optional Loading and an optional COMMA. Mask bits 4 to 0 follow
        /// the optional parts in that order: Name, ALL, Ordering, Loading, COMMA.
        /// </summary>
        private global::Miberia.T12Data.Sql.Ast.TdIndex Index(in Fragment<Token> s)
        {
            CursorForFragment<Token> b = default(CursorForFragment<Token>);
            uint m = 0;
            int idx = 0;
            Token indexToken = null;
            Miberia.AnsiSql.AST.SqlName nameResult = null;
            Miberia.AnsiSql.AST.SqlName name = null;
            Token allToken = null;
            Miberia.T12Data.Sql.Ast.TdMultipleColumns columnsResult = null;
            Miberia.T12Data.Sql.Ast.TdMultipleColumns columns = null;
            Miberia.T12Data.Sql.Ast.TdOrdering orderingResult = null;
            Miberia.T12Data.Sql.Ast.TdOrdering ordering = null;
            Miberia.T12Data.Sql.Ast.TdLoading loadingResult = null;
            Miberia.T12Data.Sql.Ast.TdLoading loading = null;
            Token commaToken = null;
            Token commaSaved = commaToken;
            Miberia.T12Data.Sql.Ast.TdLoading loadingSaved = loading;
            Miberia.T12Data.Sql.Ast.TdOrdering orderingSaved = ordering;
            Token allSaved = allToken;
            Miberia.AnsiSql.AST.SqlName nameSaved = name;
            if (!s.MλAlloc(ref b)){ goto L4; }
            idx = b.Core.RootIndex;
            if (!b.Core.MoveNext()){ goto L9; }
            if (object.ReferenceEquals(b.Core.Value, null) || !b.Core.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._INDEX, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))){ this.MλFailed(b.Core.Value); goto L9; }else{ this.MλMatched(b.Core.Value); }
            indexToken = b.Core.Value;
            // Backtrack point for skipping Name; L8 restores here.
            b.Core.Save();
            m &= ~(1U << 4);
            nameSaved = name;
            b.Core.Save();
            Fragment<Token> fragment = b.Core.CreateFragment();
            if (MatcherOps.MλIsFail(nameResult = this.Name(ref fragment))){ b.Core.Rollback(); goto L8; }else{ b.Core.Sync(); b.Core.Commit(); }
            name = nameResult;
            L0:;
            b.Core.Save();
            // At end of input ALL is marked as skipped without a Restore.
            if(!b.Core.MoveNext()){ m |= (1U << 3); }
            else
            {
                m &= ~(1U << 3);
                allSaved = allToken;
                // A token other than ALL goes to L7, which restores to before it and resumes at L1
                // without ALL.
                if (object.ReferenceEquals(b.Core.Value, null) || !b.Core.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._ALL, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))){ this.MλFailed(b.Core.Value); goto L7; }else{ this.MλMatched(b.Core.Value); }
                allToken = b.Core.Value;
            }
            L1:;
            b.Core.Save();
            fragment = b.Core.CreateFragment();
            // Only a MultipleColumns failure can undo earlier choices. It unwinds to L7 to retry
            // without ALL, then to L8 to retry without Name; L8 resumes at L0, which clears bit 3
            // again so ALL gets another try. After both skips fail, L9 gives up.
            if (MatcherOps.MλIsFail(columnsResult = MultipleColumns(in fragment))){ b.Core.Rollback(); goto L7; }else{ b.Core.Sync(); b.Core.Commit(); }
            columns = columnsResult;
            b.Core.Save();
            m &= ~(1U << 2);
            orderingSaved = ordering;
            b.Core.Save();
            fragment = b.Core.CreateFragment();
            // Ordering and Loading failures never reach earlier parts: their bits were cleared
            // just before each attempt, so L6 and L5 always take the skip and carry on.
            if (MatcherOps.MλIsFail(orderingResult = this.Ordering(in fragment))){ b.Core.Rollback(); goto L6; }else{ b.Core.Sync(); b.Core.Commit(); }
            ordering = orderingResult;
            L2:;
            b.Core.Save();
            m &= ~(1U << 1);
            loadingSaved = loading;
            b.Core.Save();
            fragment = b.Core.CreateFragment();
            if (MatcherOps.MλIsFail(loadingResult = this.Loading(in fragment))){ b.Core.Rollback(); goto L5; }else{ b.Core.Sync(); b.Core.Commit(); }
            loading = loadingResult;
            L3:;
            b.Core.Save();
            // As in the other rules, the comma is optional and every branch from here ends in
            // success.
            if(!b.Core.MoveNext()){ m |= (1U << 0); goto L10; }
            m &= ~(1U << 0);
            commaSaved = commaToken;
            if (object.ReferenceEquals(b.Core.Value, null) || !b.Core.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))){ this.MλFailed(b.Core.Value); }else{ this.MλMatched(b.Core.Value); commaToken = b.Core.Value; goto L10; }
            L4:;
            if ((m & (1U << 0)) == 0){ b.Core.Restore(); m |= (1U << 0); commaToken = commaSaved; goto L10; }
            b.Core.Rollback();
            L5:;
            if ((m & (1U << 1)) == 0){ m |= (1U << 1); b.Core.Restore(); loading = loadingSaved; goto L3; }
            b.Core.Rollback();
            L6:;
            if ((m & (1U << 2)) == 0){ m |= (1U << 2); b.Core.Restore(); ordering = orderingSaved; goto L2; }
            b.Core.Rollback();
            L7:;
            if ((m & (1U << 3)) == 0){ b.Core.Restore(); m |= (1U << 3); allToken = allSaved; goto L1; }
            b.Core.Rollback();
            L8:;
            if ((m & (1U << 4)) == 0){ m |= (1U << 4); b.Core.Restore(); name = nameSaved; goto L0; }
            b.Core.Rollback();
            L9:;
            // Only a missing INDEX, or a MultipleColumns failure after every skip has been tried,
            // ends here.
            b.Core.Reset(idx);
            goto L11;
            L10:;

            b.Core.SyncParent();
            // Any optional part that was skipped is passed as null.
            return CreateIndex(commaToken, indexToken, name, allToken, columns, ordering, loading);
            L11:;
            return null;
        }
        
        /// <summary>
        /// Matches ORDER BY, then an optional ValuesHash (bit 1) and an optional OrderColumnName
        /// (bit 0). ORDER BY on its own is accepted, with null passed for both parts.
        /// </summary>
        private global::Miberia.T12Data.Sql.Ast.TdOrdering Ordering(in Fragment<Token> s)
        {
            CursorForFragment<Token> b = default(CursorForFragment<Token>);
            uint m = 0;
            int idx = 0;
            Token orderToken = null;
            Token byToken = null;
            Miberia.T12Data.Sql.Ast.TdValuesHash valuesHashResult = null;
            Miberia.T12Data.Sql.Ast.TdValuesHash valuesHash = null;
            Miberia.T12Data.Sql.Ast.TdOrderColumnName columnNameResult = null;
            Miberia.T12Data.Sql.Ast.TdOrderColumnName columnName = null;
            Miberia.T12Data.Sql.Ast.TdOrderColumnName columnNameSaved = columnName;
            Miberia.T12Data.Sql.Ast.TdValuesHash valuesHashSaved = valuesHash;
            if (!s.MλAlloc(ref b)){ goto L1; }
            idx = b.Core.RootIndex;
            if (!b.Core.MoveNext()){ goto L3; }
            // A mismatch on ORDER or BY is the only way this rule fails.
            if (object.ReferenceEquals(b.Core.Value, null) || !b.Core.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._ORDER, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))){ this.MλFailed(b.Core.Value); goto L3; }else{ this.MλMatched(b.Core.Value); }
            orderToken = b.Core.Value;
            if (!b.Core.MoveNext()){ goto L3; }
            if (object.ReferenceEquals(b.Core.Value, null) || !b.Core.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._BY, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))){ this.MλFailed(b.Core.Value); goto L3; }else{ this.MλMatched(b.Core.Value); }
            byToken = b.Core.Value;
            b.Core.Save();
            m &= ~(1U << 1);
            valuesHashSaved = valuesHash;
            b.Core.Save();
            Fragment<Token> fragment = b.Core.CreateFragment();
            // A ValuesHash failure goes to L2, which restores the cursor and continues at L0
            // without it.
            if (MatcherOps.MλIsFail(valuesHashResult = this.ValuesHash(in fragment))){ b.Core.Rollback(); goto L2; }else{ b.Core.Sync(); b.Core.Commit(); }
            valuesHash = valuesHashResult;
            L0:;
            b.Core.Save();
            m &= ~(1U << 0);
            columnNameSaved = columnName;
            b.Core.Save();
            fragment = b.Core.CreateFragment();
            // An OrderColumnName failure falls into L1, which restores the cursor and succeeds
            // without it, so once ORDER BY has matched the rule cannot fail.
            if (MatcherOps.MλIsFail(columnNameResult = this.OrderColumnName(in fragment))){ b.Core.Rollback(); }else{ b.Core.Sync(); b.Core.Commit(); columnName = columnNameResult; goto L4; }
            L1:;
            if ((m & (1U << 0)) == 0){ m |= (1U << 0); b.Core.Restore(); columnName = columnNameSaved; goto L4; }
            b.Core.Rollback();
            L2:;
            if ((m & (1U << 1)) == 0){ m |= (1U << 1); b.Core.Restore(); valuesHash = valuesHashSaved; goto L0; }
            b.Core.Rollback();
            L3:;
            b.Core.Reset(idx);
            goto L5;
            L4:;
            
            b.Core.SyncParent();
            return CreateOrdering(orderToken, byToken, valuesHash, columnName);
            L5:;
            return null;
        }
        
        /// <summary>
        /// Matches "(" Name ")" with no optional parts. Any mismatch, including a failed Name or a
        /// missing ")", drops out of the nested ifs to the reset and the null return.
        /// </summary>
        private global::Miberia.T12Data.Sql.Ast.TdOrderColumnName OrderColumnName(in Fragment<Token> s)
        {
            CursorForFragment<Token> b = default(CursorForFragment<Token>);
            int idx = 0;
            Token lparToken = null;
            Miberia.AnsiSql.AST.SqlName nameResult = null;
            Miberia.AnsiSql.AST.SqlName name = null;
            Token rparToken = null;
            if (s.MλAlloc(ref b))
            {
                idx = b.Core.RootIndex;
                if (b.Core.MoveNext())
                {
                    if (object.ReferenceEquals(b.Core.Value, null) || !b.Core.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))){ this.MλFailed(b.Core.Value); }
                    else
                    {
                        this.MλMatched(b.Core.Value);
                        lparToken = b.Core.Value;
                        b.Core.Save();
                        Fragment<Token> fragment = b.Core.CreateFragment();
                        // A Name failure rolls back the sub-rule's save before the whole rule
                        // resets.
                        if (MatcherOps.MλIsFail(nameResult = this.Name(ref fragment))){ b.Core.Rollback(); }
                        else
                        {
                            b.Core.Sync(); b.Core.Commit();
                            name = nameResult;
                            if (b.Core.MoveNext())
                            {
                                // Any token other than ")", or the end of input, leaves the rule
                                // without a match.
                                if (object.ReferenceEquals(b.Core.Value, null) || !b.Core.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))){ this.MλFailed(b.Core.Value); }else{ this.MλMatched(b.Core.Value); rparToken = b.Core.Value; goto L0; }
                            }
                        }
                    }
                }
            }
            b.Core.Reset(idx);
            goto L1;
            L0:;
            
            b.Core.SyncParent();
            return CreateOrderColumnName(lparToken, name, rparToken);
            L1:;
            return null;
        }
        
        /// <summary>
        /// Tries two one-token alternatives in order on the same fragment: VALUES yields
        /// CreateValues, otherwise HASH yields CreateHash, and null is returned when neither
        /// matches.
        /// </summary>
        private global::Miberia.T12Data.Sql.Ast.TdValuesHash ValuesHash(in Fragment<Token> s)
        {
            CursorForFragment<Token> b = default(CursorForFragment<Token>);
            int idx = 0;
            Zenletia.Parsers.Coco.Token t0 = null;
            if (s.MλAlloc(ref b))
            {
                idx = b.Core.RootIndex;
                if (b.Core.MoveNext())
                {
                    if (object.ReferenceEquals(b.Core.Value, null) || !b.Core.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._VALUES, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))){ this.MλFailed(b.Core.Value); }else{ this.MλMatched(b.Core.Value); t0 = b.Core.Value; goto L0; }
                }
            }
            // Resetting to the root position lets the HASH alternative read the same first token
            // that failed VALUES.
            b.Core.Reset(idx);
            goto L1;
            L0:;
            
            b.Core.SyncParent();
            return CreateValues(t0);
            L1:;
            Zenletia.Parsers.Coco.Token t1 = null;
            // The cursor is taken from s again for the second alternative.
            if (s.MλAlloc(ref b))
            {
                idx = b.Core.RootIndex;
                if (b.Core.MoveNext())
                {
                    if (object.ReferenceEquals(b.Core.Value, null) || !b.Core.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._HASH, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))){ this.MλFailed(b.Core.Value); }else{ this.MλMatched(b.Core.Value); t1 = b.Core.Value; goto L2; }
                }
            }
            b.Core.Reset(idx);
            goto L3;
            L2:;
            
            b.Core.SyncParent();
            return CreateHash(t1);
            L3:;
            return null;
        }
    }
}
