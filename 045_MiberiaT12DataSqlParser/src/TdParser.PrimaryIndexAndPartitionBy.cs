/*
 * Parses index and partitioning clauses from a token fragment: [UNIQUE] PRIMARY INDEX, UNIQUE
 * INDEX with an optional WITH [NO] LOAD IDENTITY suffix, a parenthesised column-name list, and
 * PARTITION BY in bare or parenthesised form. Each method allocates a cursor over its input
 * fragment, matches keyword tokens one at a time, and hands child fragments to the next parser
 * (Name, MultipleColumns, Loading, PartitioningLevel) inside Save/Rollback/Commit brackets, so a
 * failed sub-parse can be undone. Optional parts are tried first; when a later step fails, the
 * method rewinds once and tries again without them. On success a method calls SyncParent and
 * builds its node through a Create… factory. On failure it resets to the root index taken at the
 * start and returns null. PrimaryIndex, UniqueIndex and PartitionBy also take one trailing comma,
 * which they keep as its own token.
 */
using System;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using ObjectFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser: SqlParser
    {
        /// <summary>
        /// Matches UNIQUE INDEX, an optional name, a required column list, an optional Loading
        /// clause and an optional trailing comma, then builds the node with CreateUniqueIndex.
        /// UNIQUE and INDEX are mandatory, and so is the column list. Any failure up to and
        /// including the column list breaks out to the Reset at the end, which returns null.
        /// </summary>
        private TdIndex UniqueIndex(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int cpRoot = 0;
            bool nameSkipped = false;
            Zenletia.Parsers.Coco.Token uniqueToken = null;
            Zenletia.Parsers.Coco.Token indexToken = null;
            Miberia.AnsiSql.AST.SqlName parsedName = null;
            Miberia.AnsiSql.AST.SqlName indexName = null;
            Miberia.T12Data.Sql.Ast.TdMultipleColumns parsedColumns = null;
            Miberia.T12Data.Sql.Ast.TdMultipleColumns columns = null;
            Miberia.T12Data.Sql.Ast.TdLoading parsedLoading = null;
            Miberia.T12Data.Sql.Ast.TdLoading loading = null;
            Zenletia.Parsers.Coco.Token commaToken = null;
            // The saved* copies hold a field's value from before an optional part was tried.
            // Undoing that part means restoring the cursor and putting these values back into the
            // fields.
            Zenletia.Parsers.Coco.Token savedCommaToken = commaToken;
            Miberia.T12Data.Sql.Ast.TdLoading savedLoading = loading;
            Miberia.AnsiSql.AST.SqlName savedName = indexName;
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                commaToken = savedCommaToken;
                cursor.c.SyncParent();
                return this.CreateUniqueIndex(commaToken, uniqueToken, indexToken, indexName, columns, loading);
            }
            // cpRoot records where this cursor started; the Reset at the bottom hands that
            // position back when the clause fails.
            cpRoot = cursor.c.RootIndex;
            // do/while(false) gives one exit path: every break is a parse failure that lands on
            // the Reset below, and success returns from inside the block.
            do
            {
                if (!cursor.c.MoveNext())
                    break;
                bool isUnique = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._UNIQUE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                if (!isUnique)
                {
                    this.MλFailed(cursor.c.Value);
                    break;
                }
                this.MλMatched(cursor.c.Value);
                uniqueToken = cursor.c.Value;
                if (!cursor.c.MoveNext())
                    break;
                bool isIndex = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._INDEX, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                if (!isIndex)
                {
                    this.MλFailed(cursor.c.Value);
                    break;
                }
                this.MλMatched(cursor.c.Value);
                indexToken = cursor.c.Value;
                // Two checkpoints are pushed here. The first lets the whole name be skipped later
                // through Restore. The second brackets the Name call itself and is closed by
                // Commit or Rollback just below.
                cursor.c.Save();
                savedName = indexName;
                cursor.c.Save();
                // Name works on a child fragment taken at the current position; only when it
                // succeeds does Sync take over the child's position before Commit.
                Fragment<Zenletia.Parsers.Coco.Token> sub = cursor.c.CreateFragment();
                parsedName = this.Name(ref sub);
                bool parsed = !ObjectFailTest.MλIsFail<Miberia.AnsiSql.AST.SqlName>(parsedName);
                if (parsed)
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    indexName = parsedName;
                }
                else
                {
                    cursor.c.Rollback();
                }
                // Tries the column list at most twice. First it tries right after the name, if one
                // parsed. If that fails, or no name parsed, it restores to just after INDEX, puts
                // indexName back to savedName, and tries once more. For example, if a name parses
                // but no column list follows it, the second pass reads the columns from the token
                // where the name started. A second failure leaves parsed false.
                while (true)
                {
                    if (!parsed)
                    {
                        if (nameSkipped)
                            break;
                        nameSkipped = true;
                        cursor.c.Restore();
                        indexName = savedName;
                    }
                    cursor.c.Save();
                    sub = cursor.c.CreateFragment();
                    parsedColumns = this.MultipleColumns(in sub);
                    parsed = !ObjectFailTest.MλIsFail<Miberia.T12Data.Sql.Ast.TdMultipleColumns>(parsedColumns);
                    if (parsed)
                        break;
                    cursor.c.Rollback();
                }
                // The columns failed both with and without the name; unwind the remaining name
                // checkpoint and fail the whole clause.
                if (!parsed)
                {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                columns = parsedColumns;
                // Loading is optional. On failure both checkpoints pushed here are unwound,
                // loading reverts to savedLoading, and parsing goes on right after the column
                // list.
                cursor.c.Save();
                savedLoading = loading;
                cursor.c.Save();
                sub = cursor.c.CreateFragment();
                parsedLoading = this.Loading(in sub);
                if (ObjectFailTest.MλIsFail<Miberia.T12Data.Sql.Ast.TdLoading>(parsedLoading))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                    loading = savedLoading;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    loading = parsedLoading;
                }
                // Optional trailing comma: a non-comma token is put back with Restore and
                // commaToken keeps its old value. When there is no next token at all, the comma
                // stays null.
                cursor.c.Save();
                if (cursor.c.MoveNext())
                {
                    savedCommaToken = commaToken;
                    bool isComma = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._COMMA, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!isComma)
                    {
                        this.MλFailed(cursor.c.Value);
                        cursor.c.Restore();
                        commaToken = savedCommaToken;
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        commaToken = cursor.c.Value;
                    }
                }
                // SyncParent passes this cursor's final position up to the caller's fragment
                // before the node is built.
                cursor.c.SyncParent();
                return this.CreateUniqueIndex(commaToken, uniqueToken, indexToken, indexName, columns, loading);
            } while (false);
            cursor.c.Reset(cpRoot);
            return null;
        }
        /// <summary>
        /// Matches WITH [NO] LOAD IDENTITY. WITH, LOAD and IDENTITY are required; only NO is
        /// optional. For example, with "WITH LOAD IDENTITY", LOAD fails the NO test. The loop then
        /// rewinds to just after WITH, reads LOAD, then IDENTITY, and builds CreateLoading(with,
        /// null, load, identity). "WITH NO LOAD IDENTITY" succeeds on the first pass.
        /// </summary>
        private TdLoading Loading(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int cpRoot = 0;
            bool noSkipped = false;
            bool tryLoad = false;
            Zenletia.Parsers.Coco.Token withToken = null;
            Zenletia.Parsers.Coco.Token noToken = null;
            Zenletia.Parsers.Coco.Token loadToken = null;
            Zenletia.Parsers.Coco.Token identityToken = null;
            Zenletia.Parsers.Coco.Token savedNoToken = noToken;
            if (s.MλAlloc(ref cursor))
            {
                cpRoot = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(cpRoot);
                    return null;
                }
                bool isWith = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._WITH, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                if (!isWith)
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(cpRoot);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                withToken = cursor.c.Value;
                // This checkpoint sits right after WITH; the retry in the loop restores to it so
                // the same token can be read again as LOAD.
                cursor.c.Save();
                // No token after WITH: NO is marked as already skipped, so the loop makes one LOAD
                // attempt with no retry after it.
                if (!cursor.c.MoveNext())
                {
                    noSkipped = true;
                    tryLoad = true;
                }
                else
                {
                    savedNoToken = noToken;
                    bool isNo = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._NO, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    // Not NO: tryLoad stays false, so the first loop pass skips straight to the
                    // retry. The retry rewinds to just after WITH and reads this token again as
                    // LOAD.
                    if (!isNo)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        noToken = cursor.c.Value;
                        tryLoad = true;
                    }
                }
            }
            // Runs at most two passes: one with NO (when it matched) and one without it. noSkipped
            // marks that the second pass has already happened.
            while (true)
            {
                if (tryLoad && cursor.c.MoveNext())
                {
                    // LOAD is matched against Tokens._LOAD, not the AnsiTokens set that the other
                    // keywords here use.
                    bool isLoad = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._LOAD, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!isLoad)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        loadToken = cursor.c.Value;
                        // IDENTITY is required. LOAD without it, or with nothing after it, counts
                        // as a failed pass and falls through to the retry check.
                        if (cursor.c.MoveNext())
                        {
                            bool isIdentity = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._IDENTITY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                            if (!isIdentity)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                identityToken = cursor.c.Value;
                                cursor.c.SyncParent();
                                return this.CreateLoading(withToken, noToken, loadToken, identityToken);
                            }
                        }
                    }
                }
                // Second failure: drop the checkpoint taken after WITH, return the cursor to where
                // it started, and report no match.
                if (noSkipped)
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(cpRoot);
                    return null;
                }
                // First failure: rewind to just after WITH, forget any NO token, and force the
                // next pass to try LOAD at that position.
                cursor.c.Restore();
                noSkipped = true;
                noToken = savedNoToken;
                tryLoad = true;
            }
        }
        /// <summary>
        /// Matches [UNIQUE] PRIMARY INDEX, an optional name, a required column list and an optional
        /// trailing comma, then builds the node with CreatePrimaryIndex. UNIQUE is tried first. Any
        /// later failure rewinds to before it and runs the whole match once more without it. For
        /// "PRIMARY INDEX (a)", the first token fails as UNIQUE, and the rewind lets PRIMARY match
        /// at that same token.
        /// </summary>
        private TdPrimaryIndex PrimaryIndex(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int cpRoot = 0;
            bool uniqueSkipped = false;
            bool retry;
            Zenletia.Parsers.Coco.Token uniqueToken = null;
            Zenletia.Parsers.Coco.Token primaryToken = null;
            Zenletia.Parsers.Coco.Token indexToken = null;
            Miberia.AnsiSql.AST.SqlName parsedName = null;
            Miberia.AnsiSql.AST.SqlName indexName = null;
            Miberia.T12Data.Sql.Ast.TdMultipleColumns parsedColumns = null;
            Miberia.T12Data.Sql.Ast.TdMultipleColumns columns = null;
            Zenletia.Parsers.Coco.Token commaToken = null;
            Zenletia.Parsers.Coco.Token savedCommaToken = commaToken;
            Miberia.AnsiSql.AST.SqlName savedName = indexName;
            Zenletia.Parsers.Coco.Token savedUniqueToken = uniqueToken;
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                commaToken = savedCommaToken;
                cursor.c.SyncParent();
                return this.CreatePrimaryIndex(commaToken, uniqueToken, primaryToken, indexToken, indexName, columns);
            }
            cpRoot = cursor.c.RootIndex;
            // Checkpoint before the optional UNIQUE; the retry at the top of the loop restores to
            // it.
            cursor.c.Save();
            // Empty input: treat UNIQUE as already skipped and run one pass. That pass fails on
            // PRIMARY, and the method returns null with no further retry.
            if (!cursor.c.MoveNext())
            {
                uniqueSkipped = true;
                retry = false;
            }
            else
            {
                savedUniqueToken = uniqueToken;
                bool isUnique = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._UNIQUE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                if (!isUnique)
                {
                    this.MλFailed(cursor.c.Value);
                    retry = true;
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    uniqueToken = cursor.c.Value;
                    retry = false;
                }
            }
            // Each pass tries PRIMARY INDEX and what follows. retry set on entry means the last
            // pass, or the UNIQUE test, failed. It then either gives up, if UNIQUE was already
            // dropped, or rewinds and drops UNIQUE. If UNIQUE had matched, the second pass reads
            // that UNIQUE token as PRIMARY.
            while (true)
            {
                if (retry)
                {
                    if (uniqueSkipped)
                    {
                        cursor.c.Rollback();
                        cursor.c.Reset(cpRoot);
                        return null;
                    }
                    cursor.c.Restore();
                    uniqueSkipped = true;
                    uniqueToken = savedUniqueToken;
                }
                // From here on every continue is a failure of this pass, so retry is set before
                // any of the checks.
                retry = true;
                if (!cursor.c.MoveNext())
                    continue;
                bool isPrimary = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._PRIMARY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                if (!isPrimary)
                {
                    this.MλFailed(cursor.c.Value);
                    continue;
                }
                this.MλMatched(cursor.c.Value);
                primaryToken = cursor.c.Value;
                if (!cursor.c.MoveNext())
                    continue;
                bool isIndex = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._INDEX, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                if (!isIndex)
                {
                    this.MλFailed(cursor.c.Value);
                    continue;
                }
                this.MλMatched(cursor.c.Value);
                indexToken = cursor.c.Value;
                cursor.c.Save();
                // nameSkipped is declared inside the pass, so the name gets its own skip attempt
                // again after a UNIQUE retry.
                bool nameSkipped = false;
                savedName = indexName;
                cursor.c.Save();
                Fragment<Zenletia.Parsers.Coco.Token> sub = cursor.c.CreateFragment();
                parsedName = this.Name(ref sub);
                bool parsed = !ObjectFailTest.MλIsFail<Miberia.AnsiSql.AST.SqlName>(parsedName);
                if (parsed)
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    indexName = parsedName;
                }
                else
                {
                    cursor.c.Rollback();
                }
                // Same two-attempt column search as in UniqueIndex: first right after the name,
                // then from just after INDEX with indexName put back to savedName.
                while (true)
                {
                    if (!parsed)
                    {
                        if (nameSkipped)
                            break;
                        nameSkipped = true;
                        cursor.c.Restore();
                        indexName = savedName;
                    }
                    cursor.c.Save();
                    sub = cursor.c.CreateFragment();
                    parsedColumns = this.MultipleColumns(in sub);
                    parsed = !ObjectFailTest.MλIsFail<Miberia.T12Data.Sql.Ast.TdMultipleColumns>(parsedColumns);
                    if (parsed)
                        break;
                    cursor.c.Rollback();
                }
                // The columns failed both ways. Unwind the name checkpoint and continue, which
                // sends control to the UNIQUE retry or to the null return.
                if (!parsed)
                {
                    cursor.c.Rollback();
                    continue;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                columns = parsedColumns;
                cursor.c.Save();
                if (cursor.c.MoveNext())
                {
                    savedCommaToken = commaToken;
                    bool isComma = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._COMMA, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!isComma)
                    {
                        this.MλFailed(cursor.c.Value);
                        cursor.c.Restore();
                        commaToken = savedCommaToken;
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        commaToken = cursor.c.Value;
                    }
                }
                cursor.c.SyncParent();
                return this.CreatePrimaryIndex(commaToken, uniqueToken, primaryToken, indexToken, indexName, columns);
            }
        }
        /// <summary>
        /// Matches "(", one or more comma-separated names, and ")". It returns
        /// CreateMultipleColumns with the names and the commas between them kept in separate lists.
        /// For example, "(a, b)" gives names [a, b] and commaTokens [","]. A missing token, a wrong
        /// token or a failed list all fall to the Reset at the end and return null.
        /// </summary>
        private TdMultipleColumns MultipleColumns(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int cpRoot = 0;
            Zenletia.Parsers.Coco.Token leftParenToken = null;
            System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlName> names = null;
            System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commaTokens = null;
            Zenletia.Parsers.Coco.Token rightParenToken = null;
            if (s.MλAlloc(ref cursor))
            {
                cpRoot = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool isLeftParen = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._LPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!isLeftParen)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        leftParenToken = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Zenletia.Parsers.Coco.Token> sub = cursor.c.CreateFragment();
                        // Seq applies Name repeatedly on a child fragment, using COMMA as the
                        // separator and the bounds 1 and int.MaxValue. It fills names and
                        // commaTokens through the ref arguments. Its nullable bool result is
                        // checked with the nullable fail test.
                        bool namesParsed = !NullableFailTest.MλIsFail<bool>(base.Seq<Miberia.AnsiSql.AST.SqlName, TdParser>(this, ref sub, (TdParser pr, Fragment<Zenletia.Parsers.Coco.Token> s2) => pr.Name(ref s2), AnsiTokens._COMMA, ref names, ref commaTokens, false, 1, int.MaxValue));
                        if (namesParsed)
                        {
                            cursor.c.Sync();
                            // Seq reporting success is not enough: the names list itself must also
                            // pass the object fail test before it is accepted.
                            namesParsed = !ObjectFailTest.MλIsFail<System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlName>>(names);
                        }
                        if (!namesParsed)
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Commit();
                            // The closing parenthesis is required; without it the names already
                            // committed are discarded by the Reset below.
                            if (cursor.c.MoveNext())
                            {
                                bool isRightParen = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._RPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                                if (!isRightParen)
                                {
                                    this.MλFailed(cursor.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(cursor.c.Value);
                                    rightParenToken = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    return this.CreateMultipleColumns(leftParenToken, names, commaTokens, rightParenToken);
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(cpRoot);
            return null;
        }
        /// <summary>
        /// Tries two forms in turn: PARTITION BY followed by levels, then PARTITION BY ( levels ).
        /// Either form may end with one trailing comma. Order matters: the bare form is returned
        /// whenever its level list parses, so the parenthesised form runs only after the bare form
        /// fails. The bare form passes null for both parenthesis tokens to CreatePartitionBy.
        /// </summary>
        private TdPartitionBy PartitionBy(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int cpRoot = 0;
            Zenletia.Parsers.Coco.Token partitionToken = null;
            Zenletia.Parsers.Coco.Token byToken = null;
            System.Collections.Generic.IList<Miberia.T12Data.Sql.Ast.TdPartitioningLevel> levels = null;
            System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> levelCommas = null;
            Zenletia.Parsers.Coco.Token commaToken = null;
            Zenletia.Parsers.Coco.Token savedCommaToken = commaToken;
            Fragment<Zenletia.Parsers.Coco.Token> fragment;
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                commaToken = savedCommaToken;
                cursor.c.SyncParent();
                return this.CreatePartitionBy(commaToken, partitionToken, byToken, null, levels, levelCommas, null);
            }
            cpRoot = cursor.c.RootIndex;
            do
            {
                if (!cursor.c.MoveNext())
                    break;
                bool isPartition = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._PARTITION, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                if (!isPartition)
                {
                    this.MλFailed(cursor.c.Value);
                    break;
                }
                this.MλMatched(cursor.c.Value);
                partitionToken = cursor.c.Value;
                if (!cursor.c.MoveNext())
                    break;
                bool isBy = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._BY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                if (!isBy)
                {
                    this.MλFailed(cursor.c.Value);
                    break;
                }
                this.MλMatched(cursor.c.Value);
                byToken = cursor.c.Value;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // Parses one or more PartitioningLevel entries separated by COMMA through Seq. The
                // levels go into levels and the commas between them into levelCommas; a comma
                // after the list is left for the trailing-comma check below.
                bool levelsParsed = !NullableFailTest.MλIsFail<bool>(base.Seq<Miberia.T12Data.Sql.Ast.TdPartitioningLevel, TdParser>(this, ref fragment, (TdParser pr, Fragment<Zenletia.Parsers.Coco.Token> s2) => pr.PartitioningLevel(in s2), AnsiTokens._COMMA, ref levels, ref levelCommas, false, 1, int.MaxValue));
                if (levelsParsed)
                {
                    cursor.c.Sync();
                    levelsParsed = !ObjectFailTest.MλIsFail<System.Collections.Generic.IList<Miberia.T12Data.Sql.Ast.TdPartitioningLevel>>(levels);
                }
                if (!levelsParsed)
                {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Commit();
                // Optional trailing comma after the level list; a non-comma token is put back with
                // Restore and commaToken is left unchanged.
                cursor.c.Save();
                if (cursor.c.MoveNext())
                {
                    savedCommaToken = commaToken;
                    bool isComma = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._COMMA, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!isComma)
                    {
                        this.MλFailed(cursor.c.Value);
                        cursor.c.Restore();
                        commaToken = savedCommaToken;
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        commaToken = cursor.c.Value;
                    }
                }
                cursor.c.SyncParent();
                return this.CreatePartitionBy(commaToken, partitionToken, byToken, null, levels, levelCommas, null);
            } while (false);
            // The bare form failed: rewind it, then allocate a fresh cursor on the same input s
            // for the parenthesised form. That form has its own set of locals, so nothing from the
            // failed attempt reaches its result.
            cursor.c.Reset(cpRoot);

            Zenletia.Parsers.Coco.Token parenPartitionToken = null;
            Zenletia.Parsers.Coco.Token parenByToken = null;
            Zenletia.Parsers.Coco.Token leftParenToken = null;
            System.Collections.Generic.IList<Miberia.T12Data.Sql.Ast.TdPartitioningLevel> parenLevels = null;
            System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> parenLevelCommas = null;
            Zenletia.Parsers.Coco.Token rightParenToken = null;
            Zenletia.Parsers.Coco.Token parenCommaToken = null;
            Zenletia.Parsers.Coco.Token savedParenCommaToken = parenCommaToken;
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                parenCommaToken = savedParenCommaToken;
                cursor.c.SyncParent();
                return this.CreatePartitionBy(parenCommaToken, parenPartitionToken, parenByToken, leftParenToken, parenLevels, parenLevelCommas, rightParenToken);
            }
            cpRoot = cursor.c.RootIndex;
            do
            {
                if (!cursor.c.MoveNext())
                    break;
                bool isPartition = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._PARTITION, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                if (!isPartition)
                {
                    this.MλFailed(cursor.c.Value);
                    break;
                }
                this.MλMatched(cursor.c.Value);
                parenPartitionToken = cursor.c.Value;
                if (!cursor.c.MoveNext())
                    break;
                bool isBy = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._BY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                if (!isBy)
                {
                    this.MλFailed(cursor.c.Value);
                    break;
                }
                this.MλMatched(cursor.c.Value);
                parenByToken = cursor.c.Value;
                // In this form PARTITION BY must be followed directly by "(". Running out of
                // tokens or finding any other token ends this form.
                if (!cursor.c.MoveNext())
                    break;
                bool isLeftParen = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._LPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                if (!isLeftParen)
                {
                    this.MλFailed(cursor.c.Value);
                    break;
                }
                this.MλMatched(cursor.c.Value);
                leftParenToken = cursor.c.Value;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                bool levelsParsed = !NullableFailTest.MλIsFail<bool>(base.Seq<Miberia.T12Data.Sql.Ast.TdPartitioningLevel, TdParser>(this, ref fragment, (TdParser pr, Fragment<Zenletia.Parsers.Coco.Token> s2) => pr.PartitioningLevel(in s2), AnsiTokens._COMMA, ref parenLevels, ref parenLevelCommas, false, 1, int.MaxValue));
                if (levelsParsed)
                {
                    cursor.c.Sync();
                    levelsParsed = !ObjectFailTest.MλIsFail<System.Collections.Generic.IList<Miberia.T12Data.Sql.Ast.TdPartitioningLevel>>(parenLevels);
                }
                if (!levelsParsed)
                {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Commit();
                // The closing parenthesis is required after the level list; its absence fails this
                // form even though the levels were committed.
                if (!cursor.c.MoveNext())
                    break;
                bool isRightParen = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._RPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                if (!isRightParen)
                {
                    this.MλFailed(cursor.c.Value);
                    break;
                }
                this.MλMatched(cursor.c.Value);
                rightParenToken = cursor.c.Value;
                // Optional trailing comma after ")", kept separately from the commas between
                // levels.
                cursor.c.Save();
                if (cursor.c.MoveNext())
                {
                    savedParenCommaToken = parenCommaToken;
                    bool isComma = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._COMMA, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!isComma)
                    {
                        this.MλFailed(cursor.c.Value);
                        cursor.c.Restore();
                        parenCommaToken = savedParenCommaToken;
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        parenCommaToken = cursor.c.Value;
                    }
                }
                cursor.c.SyncParent();
                return this.CreatePartitionBy(parenCommaToken, parenPartitionToken, parenByToken, leftParenToken, parenLevels, parenLevelCommas, rightParenToken);
            } while (false);
            // Both forms failed: return the cursor to where the second attempt started and report
            // no match.
            cursor.c.Reset(cpRoot);
            return null;
        }
    }
}
