/*
 * Parses the actions an alter-view option can take, plus a FOREACH loop over an array, by
 * recursive descent over Token fragments, and builds AST nodes through the Create... factory
 * methods. Every method follows the same protocol. It obtains a cursor from its input fragment
 * with MλAlloc and records RootIndex in i. Before each sub-rule it calls Save and hands the
 * sub-rule a fresh fragment from CreateFragment, then tests the result with MλIsFail: a failure is
 * followed by Rollback, a success by Sync and Commit. When nothing matches, the method calls
 * Reset(i) and returns null. AlterViewAlterColumn and ForeachLoop handle optional elements by
 * first parsing with the element, then restoring to a saved point and retrying without it, with
 * bits in a local flags word so each retry happens at most once.
 */
namespace Miberia.Pg.Sql.Parser
{
    using Miberia.Pg.Sql.Ast;
    using Miberia.AnsiSql.Parser;
    using Miberia.AnsiSql.AST;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers.Coco;
    using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

    public partial class PgParser : SqlParser
    {
        /// <summary>
        /// Ordered choice over five alternatives: alter column, owner, rename, set schema and
        /// set/reset. The first alternative that does not fail is returned, so input that two
        /// alternatives could both accept always goes to the earlier one. Reordering these blocks
        /// changes which node such input produces.
        /// </summary>
        protected virtual ISqlAlterViewOption AlterViewOptions(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int i = 0;
            Fragment<Token> r;
            // A fresh cursor is allocated from s for each alternative, and Reset(i) between
            // alternatives uses the RootIndex captured for the previous attempt, so each
            // alternative is started against the same index.
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                // This Save brackets only the sub-rule call: Rollback undoes it on failure, and
                // Commit accepts it on success.
                c.c.Save();
                r = c.c.CreateFragment();
                PgAlterViewAlterColumn alterColumn = AlterViewAlterColumn(in r);
                if (MatcherOps.MλIsFail(alterColumn))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // Every successful return in this class calls SyncParent immediately before
                    // returning a node. No failure path calls it.
                    c.c.SyncParent();
                    return alterColumn;
                }
            }
            c.c.Reset(i);
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                r = c.c.CreateFragment();
                PgAlterViewOwnerTo ownerTo = AlterViewOwnerTo(in r);
                if (MatcherOps.MλIsFail(ownerTo))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return ownerTo;
                }
            }
            c.c.Reset(i);
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                r = c.c.CreateFragment();
                PgAlterViewRename rename = AlterViewRename(in r);
                if (MatcherOps.MλIsFail(rename))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return rename;
                }
            }
            c.c.Reset(i);
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                r = c.c.CreateFragment();
                PgAlterViewSetSchema setSchema = AlterViewSetSchema(in r);
                if (MatcherOps.MλIsFail(setSchema))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return setSchema;
                }
            }
            c.c.Reset(i);
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                r = c.c.CreateFragment();
                PgAlterViewSetResetExpression setReset = AlterViewSetResetExpr(in r);
                if (MatcherOps.MλIsFail(setReset))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return setReset;
                }
            }
            c.c.Reset(i);
            // Null covers both the case where all five alternatives failed and the case where
            // MλAlloc never produced a cursor.
            return null;
        }

        /// <summary>
        /// Matches ALTER, an optional COLUMN, a Name and then a set-or-drop clause. The body loop
        /// runs at most twice: once with the COLUMN token if one was seen, and once re-reading from
        /// just after ALTER with column left null.
        /// </summary>
        protected virtual PgAlterViewAlterColumn AlterViewAlterColumn(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            // Bit 1 of flags means the retry without COLUMN is no longer available, either because
            // it has been used or because the input ended right after ALTER.
            uint flags = 0u;
            int i = 0;
            Token alter = null, column = null;
            SqlName name = null;
            PgAlterViewAlterColumnSetOrDrop setOrDrop = null;
            // savedColumn is captured while column is still null, so restoring it on the retry
            // yields a node with no COLUMN token.
            Token savedColumn = column;
            bool tryBody = false;
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                // An empty fragment fails before flags or any Save is touched, so only Reset(i) is
                // needed.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(i);
                    return null;
                }
                bool isAlter = c.c.Value is not null
                    && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALTER, this, default(RObjectType));
                if (!isAlter)
                {
                    MλFailed(c.c.Value);
                    c.c.Reset(i);
                    return null;
                }
                MλMatched(c.c.Value);
                alter = c.c.Value;
                // This Save, taken just after ALTER, is the point that the retry restores to and
                // that the final Rollback discards.
                c.c.Save();
                if (!c.c.MoveNext())
                {
                    // With nothing after ALTER, the bit is set so no retry is attempted, and the
                    // body is still tried once from the end of input.
                    flags |= 1u;
                    tryBody = true;
                }
                else
                {
                    flags &= ~1u;
                    savedColumn = column;
                    bool isColumn = c.c.Value is not null
                        && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COLUMN, this, default(RObjectType));
                    // When the token is not COLUMN, tryBody stays false, so the first loop pass
                    // skips the body and goes straight to the retry. For example, in ALTER c ...,
                    // the token c is then re-read as the start of Name.
                    if (!isColumn)
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        column = c.c.Value;
                        tryBody = true;
                    }
                }
            }
            while (true)
            {
                if (tryBody)
                {
                    c.c.Save();
                    Fragment<Token> fragment = c.c.CreateFragment();
                    // Name takes its fragment by ref, unlike the in-parameter sub-rules in this
                    // class.
                    SqlName parsedName = Name(ref fragment);
                    if (MatcherOps.MλIsFail(parsedName))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        name = parsedName;
                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        PgAlterViewAlterColumnSetOrDrop parsedSetOrDrop = AlterViewSetOrDrop(in fragment);
                        if (MatcherOps.MλIsFail(parsedSetOrDrop))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            setOrDrop = parsedSetOrDrop;
                            c.c.SyncParent();
                            // Column is null here whenever the result came from the retry pass or
                            // COLUMN was absent.
                            return CreateAlterViewAlterColumn(alter, column, name, setOrDrop);
                        }
                    }
                }
                // First failure with the bit clear: Restore returns to just after ALTER, and the
                // body is parsed again with column cleared. Any token previously taken as COLUMN
                // is now offered to Name.
                if ((flags & 1u) == 0u)
                {
                    c.c.Restore();
                    flags |= 1u;
                    column = savedColumn;
                    tryBody = true;
                    continue;
                }
                // Second failure, or no retry allowed: the saved point is discarded, and the
                // method resets to its entry index.
                c.c.Rollback();
                c.c.Reset(i);
                return null;
            }
        }

        /// <summary>
        /// Ordered choice: the drop-default clause is tried before the set-default clause. The
        /// first that does not fail is returned, otherwise null.
        /// </summary>
        protected virtual PgAlterViewAlterColumnSetOrDrop AlterViewSetOrDrop(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int i = 0;
            Fragment<Token> r;
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                r = c.c.CreateFragment();
                PgAlterViewAlterColumnDrop drop = ViewDropColumnDefaultClause(in r);
                if (MatcherOps.MλIsFail(drop))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return drop;
                }
            }
            c.c.Reset(i);
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                r = c.c.CreateFragment();
                PgAlterViewAlterColumnSet set = ViewSetColumnDefaultClause(in r);
                if (MatcherOps.MλIsFail(set))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return set;
                }
            }
            c.c.Reset(i);
            return null;
        }

        /// <summary>
        /// Runs the shared DropColumnDefaultClause rule on a sub-fragment and wraps its
        /// SqlAlterDropColumnDefaultClause in the view-specific node. Nothing is consumed beyond
        /// what that rule accepts.
        /// </summary>
        protected virtual PgAlterViewAlterColumnDrop ViewDropColumnDefaultClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int i = 0;
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> r = c.c.CreateFragment();
                SqlAlterDropColumnDefaultClause clause = DropColumnDefaultClause(ref r);
                if (MatcherOps.MλIsFail(clause))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateViewDropColumnDefaultClause(clause);
                }
            }
            c.c.Reset(i);
            return null;
        }

        /// <summary>
        /// Same wrapping as the drop case, but around SetColumnDefaultClause and its
        /// SqlSetColumnDefaultClause result.
        /// </summary>
        protected virtual PgAlterViewAlterColumnSet ViewSetColumnDefaultClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int i = 0;
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> r = c.c.CreateFragment();
                SqlSetColumnDefaultClause clause = SetColumnDefaultClause(ref r);
                if (MatcherOps.MλIsFail(clause))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateViewSetColumnDefaultClause(clause);
                }
            }
            c.c.Reset(i);
            return null;
        }

        /// <summary>
        /// Delegates entirely to OwnerTo and wraps the resulting PgOwnerTo. A failing OwnerTo
        /// yields null after Reset(i).
        /// </summary>
        protected virtual PgAlterViewOwnerTo AlterViewOwnerTo(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int i = 0;
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> r = c.c.CreateFragment();
                PgOwnerTo ownerTo = OwnerTo(in r);
                if (MatcherOps.MλIsFail(ownerTo))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateViewOwnerTo(ownerTo);
                }
            }
            c.c.Reset(i);
            return null;
        }

        /// <summary>
        /// Delegates to the shared AlterRename rule and wraps its SqlAlterRename in the view node.
        /// </summary>
        protected virtual PgAlterViewRename AlterViewRename(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int i = 0;
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> r = c.c.CreateFragment();
                SqlAlterRename rename = AlterRename(in r);
                if (MatcherOps.MλIsFail(rename))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateViewRename(rename);
                }
            }
            c.c.Reset(i);
            return null;
        }

        /// <summary>
        /// Delegates to SetSchema and wraps the PgSetSchema result in the alter-view node.
        /// </summary>
        protected virtual PgAlterViewSetSchema AlterViewSetSchema(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int i = 0;
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> r = c.c.CreateFragment();
                PgSetSchema setSchema = SetSchema(in r);
                if (MatcherOps.MλIsFail(setSchema))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateAlterViewSetSchema(setSchema);
                }
            }
            c.c.Reset(i);
            return null;
        }

        /// <summary>
        /// Matches SLICE followed by a literal expression. A missing token, a token other than
        /// SLICE, or a failing literal all end in Reset(i) and null.
        /// </summary>
        protected virtual PgSliceClause SliceClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int i = 0;
            Token slice = null;
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool isSlice = c.c.Value is not null
                        && c.c.Value.MλMatch(Tokens._SLICE, this, default(RObjectType));
                    if (!isSlice)
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        slice = c.c.Value;
                        c.c.Save();
                        Fragment<Token> fragment = c.c.CreateFragment();
                        SqlExpr expression = LiteralExpression(ref fragment);
                        if (MatcherOps.MλIsFail(expression))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            // Only an SqlLiteralExpr is accepted. A non-failing result of any
                            // other type also falls through to Reset(i) and null, so the clause
                            // does not match.
                            if (expression is SqlLiteralExpr literal)
                            {
                                c.c.SyncParent();
                                return CreateSliceClause(slice, literal);
                            }
                        }
                    }
                }
            }
            c.c.Reset(i);
            return null;
        }

        /// <summary>
        /// Matches an optional label Name, FOREACH, a variable Name, an optional SliceClause, IN,
        /// ARRAY, an Expression and a Loop. Each optional part is tried present first and then
        /// absent, so one call makes at most two header passes with up to two tail attempts each,
        /// four tail attempts in all.
        /// </summary>
        protected virtual PgForeach ForeachLoop(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            // Bit 2 marks the no-label retry as used, and bit 1 marks the no-slice retry as used
            // within the current header pass.
            uint flags = 0u;
            int i = 0;
            SqlName label = null;
            Token foreachToken = null;
            SqlName variable = null;
            PgSliceClause slice = null;
            Token inToken = null;
            Token arrayToken = null;
            SqlExpr expression = null;
            SqlLoop loop = null;
            // Both saved values are captured as null, so restoring them on a retry produces a node
            // without a slice or without a label.
            PgSliceClause savedSlice = slice;
            SqlName savedLabel = label;
            Fragment<Token> fragment;
            // tryHeader gates parsing from FOREACH through the variable. reachedSlice means the
            // variable has been parsed and the tail may run. tryTail gates the IN ARRAY ... Loop
            // tail.
            bool tryHeader = false;
            bool reachedSlice = false;
            bool tryTail = false;
            if (!s.MλAlloc(ref c))
            {
                reachedSlice = true;
            }
            else
            {
                i = c.c.RootIndex;
                // The outer Save is the point the no-label retry restores to. The second Save
                // brackets only the label attempt.
                c.c.Save();
                flags &= ~2u;
                savedLabel = label;
                c.c.Save();
                fragment = c.c.CreateFragment();
                SqlName parsedLabel = Name(ref fragment);
                // A failing label leaves tryHeader false, so the first loop pass skips the header
                // and falls straight into the no-label retry.
                if (MatcherOps.MλIsFail(parsedLabel))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    label = parsedLabel;
                    tryHeader = true;
                }
            }
            while (true)
            {
                if (tryHeader)
                {
                    // reachedSlice is cleared so that a header that fails before the variable
                    // skips the tail and moves on to the label fallback.
                    reachedSlice = false;
                    if (c.c.MoveNext())
                    {
                        bool isForeach = c.c.Value is not null
                            && c.c.Value.MλMatch(Tokens._FOREACH, this, default(RObjectType));
                        if (!isForeach)
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            foreachToken = c.c.Value;
                            c.c.Save();
                            fragment = c.c.CreateFragment();
                            SqlName parsedVariable = Name(ref fragment);
                            if (MatcherOps.MλIsFail(parsedVariable))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                variable = parsedVariable;
                                // This Save, taken right after the variable, is where the no-slice
                                // retry restores to. Bit 1 is cleared on every header pass, so
                                // each header pass gets its own slice retry.
                                c.c.Save();
                                flags &= ~1u;
                                savedSlice = slice;
                                c.c.Save();
                                fragment = c.c.CreateFragment();
                                PgSliceClause parsedSlice = SliceClause(in fragment);
                                if (MatcherOps.MλIsFail(parsedSlice))
                                {
                                    c.c.Rollback();
                                    // A failed slice leaves tryTail false, so the first inner pass
                                    // skips the tail and immediately retries without a slice from
                                    // just after the variable.
                                    tryTail = false;
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    slice = parsedSlice;
                                    tryTail = true;
                                }
                                // The tail becomes reachable once the variable has parsed, whether
                                // or not a slice was found.
                                reachedSlice = true;
                            }
                        }
                    }
                }
                if (reachedSlice)
                {
                    // Runs at most twice: once with any parsed slice, then once with slice reset
                    // to null.
                    while (true)
                    {
                        if (tryTail && c.c.MoveNext())
                        {
                            bool isIn = c.c.Value is not null
                                && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IN, this, default(RObjectType));
                            if (!isIn)
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                inToken = c.c.Value;
                                if (c.c.MoveNext())
                                {
                                    bool isArray = c.c.Value is not null
                                        && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ARRAY, this, default(RObjectType));
                                    if (!isArray)
                                    {
                                        MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(c.c.Value);
                                        arrayToken = c.c.Value;
                                        c.c.Save();
                                        fragment = c.c.CreateFragment();
                                        SqlExpr parsedExpression = Expression(ref fragment);
                                        if (MatcherOps.MλIsFail(parsedExpression))
                                        {
                                            c.c.Rollback();
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            expression = parsedExpression;
                                            c.c.Save();
                                            fragment = c.c.CreateFragment();
                                            SqlLoop parsedLoop = Loop(ref fragment);
                                            if (MatcherOps.MλIsFail(parsedLoop))
                                            {
                                                c.c.Rollback();
                                            }
                                            else
                                            {
                                                c.c.Sync();
                                                c.c.Commit();
                                                loop = parsedLoop;
                                                c.c.SyncParent();
                                                // Example: lbl FOREACH x IN ARRAY arr followed by a
                                                // loop body. Name takes lbl, then FOREACH and x
                                                // match. SliceClause fails on IN, so tryTail is
                                                // false and the inner loop restores to after x. IN,
                                                // ARRAY, arr and Loop then succeed, and the node has
                                                // label lbl and a null slice.
                                                return CreateForeachLoop(label, foreachToken, variable, slice, inToken, arrayToken, expression, loop);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // First tail failure in this header pass: restore to just after the
                        // variable, drop any slice, and rerun the tail.
                        if ((flags & 1u) == 0u)
                        {
                            flags |= 1u;
                            c.c.Restore();
                            slice = savedSlice;
                            tryTail = true;
                            continue;
                        }
                        // Both tail attempts failed. The slice save point is discarded, and
                        // control moves to the label fallback.
                        c.c.Rollback();
                        break;
                    }
                }
                // First header failure: Restore goes back to the entry position, the label is
                // dropped, and the whole header is parsed again, with FOREACH expected as the
                // first token.
                if ((flags & 2u) == 0u)
                {
                    flags |= 2u;
                    c.c.Restore();
                    label = savedLabel;
                    tryHeader = true;
                    reachedSlice = false;
                    continue;
                }
                // Both the labelled and unlabelled passes failed. The outer save point is
                // discarded, and the method resets to its entry index.
                c.c.Rollback();
                c.c.Reset(i);
                return null;
            }
        }

        /// <summary>
        /// Delegates to SetResetExpression and wraps its PgSetResetExpression in the alter-view
        /// node. This is the last alternative AlterViewOptions tries.
        /// </summary>
        protected virtual PgAlterViewSetResetExpression AlterViewSetResetExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int i = 0;
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> r = c.c.CreateFragment();
                PgSetResetExpression setReset = SetResetExpression(in r);
                if (MatcherOps.MλIsFail(setReset))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateAlterViewSetReset(setReset);
                }
            }
            c.c.Reset(i);
            return null;
        }
    }
}
