/*
 * Parses macro-related statements from a token fragment: a full CREATE or REPLACE MACRO
 * definition, the macro header on its own, CREATE AVRO or CSV SCHEMA dataset definitions, and the
 * remainder of a RENAME MACRO. Each method allocates a cursor over the incoming fragment and
 * matches tokens and sub-rules in order. When the whole sequence matches, it passes the captured
 * tokens and nodes to a CreateXxx builder; otherwise it returns null. Every sub-rule call is
 * preceded by Save and followed by Rollback on a fail result or by Sync and Commit on success, and
 * a failed attempt is undone with Reset to the cursor's root index. CreateMacro builds on
 * MacroStart, Name, MacroColumns, UsingRequestModifier and LanguageStatement, and both CreateMacro
 * and RenameMacro fall back to base.TryRecover with MacroRecovery once their leading keyword has
 * matched.
 */
namespace Miberia.T12Data.Sql.Parser
{
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Zenletia.Parsers.Coco;
    using System.Collections.Generic;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using Zenletia.Common.Tools.Parser;
    using Miberia.AnsiSql.Parser;
    public partial class TdParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Matches a macro header, a Name, optional MacroColumns, AS, LPAR, an optional
        /// UsingRequestModifier, one or more LanguageStatement results and RPAR, then builds the
        /// node with CreateCreateMacro. If the header matched but the rest did not, three recovery
        /// paths are tried in turn. If the header did not match, or every path fails, the result is
        /// null.
        /// </summary>
        protected virtual Miberia.T12Data.Sql.Ast.TdCreateMacro CreateMacro(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            {
                // Set only after MacroStart succeeds, so the recovery paths below run only for
                // input that began with a macro header and never when the header itself failed.
                bool __recovered = false;
                Fragment<Zenletia.Parsers.Coco.Token> fragment;

                /* check first sequence */
                CursorForFragment<Zenletia.Parsers.Coco.Token> c0 = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
                // When MλAlloc returns false the main sequence is skipped; __recovered then stays
                // false and the method ends with null.
                if (s.MλAlloc(ref c0))
                {
                    // Root position of this cursor, which Reset uses at the end to undo everything
                    // the main attempt consumed.
                    int _r0 = c0.c.RootIndex;

                    {
                        // Bit flags for the backtracking below. Bit 4 marks that the retry without
                        // MacroColumns has been used, bit 2 that the retry without
                        // UsingRequestModifier has been used, and bit 1 that at least one
                        // statement was parsed in the current pass.
                        uint st2 = 0u;

                        // The _t variables hold each sub-rule's raw result and the _b variables
                        // hold the values handed to CreateCreateMacro; any part that was not
                        // matched stays null.
                        Miberia.T12Data.Sql.Ast.TdMacroStart _b0 = null, _tmacroStartIdx4 = null;
                        Miberia.AnsiSql.AST.SqlName _b2 = null, _tnameIdx10 = null;
                        Miberia.T12Data.Sql.Ast.TdMacroColumns _b4 = null, _tcolumnsIdx19 = null;
                        Zenletia.Parsers.Coco.Token _tasIdx24 = null;
                        Zenletia.Parsers.Coco.Token _tlparIdx25 = null;
                        Miberia.T12Data.Sql.Ast.TdUsingRequestModifier _b6 = null, _tusingRequestModifierIdx27 = null;
                        IList<Miberia.AnsiSql.AST.ISqlStatement> _bRight30 = null;
                        Zenletia.Parsers.Coco.Token _trparIdx39 = null;
                        // _bc and _b17 keep the values _b6 and _b4 had before their optional parts
                        // were tried, so a retry that skips an optional part can put that earlier
                        // null back.
                        Miberia.T12Data.Sql.Ast.TdUsingRequestModifier _bc;
                        
                        _bc = _b6;
                        Miberia.T12Data.Sql.Ast.TdMacroColumns _b17;
                        
                        _b17 = _b4;

                        // Mark taken before MacroStart; a fail result rolls back to it and nothing
                        // else in the main sequence runs.
                        c0.c.Save();

                        /* rule reference */
                        fragment = c0.c.CreateFragment();
                        _tmacroStartIdx4 = this.MacroStart(in fragment);

                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_tmacroStartIdx4))
                            c0.c.Rollback();
                        else
                        {
                            c0.c.Sync(); c0.c.Commit(); _b0 = _tmacroStartIdx4;
                            // From here on the input counts as a macro, so any later failure leads
                            // to the recovery paths instead of a plain null.
                            __recovered = true;
                            c0.c.Save();

                            /* rule reference */
                            fragment = c0.c.CreateFragment();
                            _tnameIdx10 = this.Name(ref fragment);

                            // A failed Name rolls back and skips the rest of this block, so
                            // control goes straight to Reset and then recovery.
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_tnameIdx10))
                                c0.c.Rollback();
                            else
                            {
                                c0.c.Sync(); c0.c.Commit(); _b2 = _tnameIdx10;

                                /* sub action */
                                c0.c.Save();

                                // 4294967291u is ~4u. This clears the retry flag for the optional
                                // MacroColumns before the first pass.
                                st2 &= 4294967291u;
                                _b17 = _b4;
                                // Two marks are now pending. The one above is the position Restore
                                // returns to when the pass is retried without MacroColumns, and
                                // this one is rolled back or committed around the MacroColumns
                                // call.
                                c0.c.Save();

                                /* rule reference */
                                fragment = c0.c.CreateFragment();
                                // A fail result here is not an error because the column list is
                                // optional; the loop below handles both outcomes.
                                _tcolumnsIdx19 = this.MacroColumns(in fragment);

                                // tryAs tells the loop whether the current pass should continue
                                // with AS. It starts false when MacroColumns failed, so the first
                                // pass goes directly to the retry that skips the columns.
                                bool tryAs;
                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_tcolumnsIdx19))
                                {
                                    c0.c.Rollback();
                                    tryAs = false;
                                }
                                else
                                {
                                    c0.c.Sync(); c0.c.Commit(); _b4 = _tcolumnsIdx19;
                                    tryAs = true;
                                }

                                // Runs at most two passes, one with the MacroColumns result and
                                // one without it, chosen by bit 4 of st2. Example: with no column
                                // list, MacroColumns fails and tryAs is false. st2 becomes 4, the
                                // cursor is restored, and the second pass matches AS from the same
                                // position with _b4 null.
                                while (true)
                                {
                                    // MoveNext returning false is treated like a token mismatch
                                    // and falls through to the retry check below.
                                    if (tryAs && c0.c.MoveNext())
                                    {
                                        /* check real match */
                                        if (!(c0.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._AS, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType())) ?? true)
                                        {
                                            // A null Value makes the ?. call yield null, and ??
                                            // true turns that into a mismatch, so this branch also
                                            // handles a missing token.
                                            this.MλFailed(c0.c.Value);
                                        }
                                        else
                                        {
                                            this.MλMatched(c0.c.Value);
                                            _tasIdx24 = c0.c.Value;

                                            if (c0.c.MoveNext())
                                            {
                                                /* check real match */
                                                if (!(c0.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType())) ?? true)
                                                {
                                                    this.MλFailed(c0.c.Value);
                                                }
                                                else
                                                {
                                                    this.MλMatched(c0.c.Value);
                                                    _tlparIdx25 = c0.c.Value;
                                                    /* sub action */
                                                    c0.c.Save();
                                                    
                                                    // 4294967293u is ~2u. Clearing it here gives each
                                                    // outer pass its own retry without
                                                    // UsingRequestModifier.
                                                    st2 &= 4294967293u;
                                                    _bc = _b6;
                                                    c0.c.Save();

                                                    /* rule reference */
                                                    fragment = c0.c.CreateFragment();
                                                    // Also optional; whether it matched only decides how
                                                    // the first inner pass starts.
                                                    _tusingRequestModifierIdx27 = this.UsingRequestModifier(in fragment);

                                                    // tryStatements plays the same role as tryAs. It is
                                                    // false when the modifier failed, so the first inner
                                                    // pass goes straight to the retry without the
                                                    // modifier.
                                                    bool tryStatements;
                                                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_tusingRequestModifierIdx27))
                                                    {
                                                        c0.c.Rollback();
                                                        tryStatements = false;
                                                    }
                                                    else
                                                    {
                                                        c0.c.Sync(); c0.c.Commit(); _b6 = _tusingRequestModifierIdx27;
                                                        tryStatements = true;
                                                    }

                                                    // At most two inner passes, with and without the
                                                    // UsingRequestModifier result, chosen by bit 2 of
                                                    // st2. When both fail, control returns to the outer
                                                    // loop, which decides whether to retry without
                                                    // MacroColumns.
                                                    while (true)
                                                    {
                                                        if (tryStatements)
                                                        {
                                                            /* iteration plus code */
                                                            st2 &= 4294967294u;
                                                            // Each pass clears bit 1 and starts a fresh
                                                            // statement list, so statements from a failed pass
                                                            // are never carried into the next one.
                                                            _bRight30 = null;
                                                            // cc29 is the list size after the latest add; it is
                                                            // 0 while the list is still null.
                                                            int cc29 = _bRight30 == null ? 0 : _bRight30.Count;
                                                            Miberia.AnsiSql.AST.ISqlStatement _tRight30Idx30i;    /* $tRight30Idx30@i */
                                                            // Collects LanguageStatement results until one
                                                            // fails, passing MacroFollow to each call.
                                                            while (true)
                                                            {
                                                                c0.c.Save();

                                                                /* rule reference */
                                                                fragment = c0.c.CreateFragment();
                                                                _tRight30Idx30i = this.LanguageStatement(ref fragment, MacroFollow);

                                                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_tRight30Idx30i))
                                                                {
                                                                    // The failed statement's tokens are rolled back, so
                                                                    // the cursor stays right after the last good
                                                                    // statement, where RPAR is expected.
                                                                    c0.c.Rollback();
                                                                    break;
                                                                }
                                                                c0.c.Sync(); c0.c.Commit();
                                                                // AddBinding takes the list by ref, so it can
                                                                // replace the null list; setting bit 1 then records
                                                                // that at least one statement was added.
                                                                Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.AnsiSql.AST.ISqlStatement, Miberia.AnsiSql.AST.ISqlStatement>(ref _bRight30, _tRight30Idx30i);
                                                                st2 |= 1u;
                                                                cc29 = _bRight30 == null ? 0 : _bRight30.Count;
                                                            }

                                                            /* if code */
                                                            if ((st2 & 1u) != 0u)
                                                            {
                                                                // Runs only if at least one statement was parsed, so
                                                                // an empty body between the parentheses never
                                                                // completes the main sequence. SetLength receives
                                                                // the last counted size.
                                                                Zenletia.Matchine.Runtime.MatcherOps.SetLength<Miberia.AnsiSql.AST.ISqlStatement>(_bRight30, cc29);
                                                                // RPAR must be the very next token after the last
                                                                // statement; anything else falls through to the
                                                                // inner retry.
                                                                if (c0.c.MoveNext())
                                                                {
                                                                    /* check element match */
                                                                    if (!(c0.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType())) ?? true)
                                                                    {
                                                                        this.MλFailed(c0.c.Value);
                                                                    }
                                                                    else
                                                                    {
                                                                        this.MλMatched(c0.c.Value);
                                                                        _trparIdx39 = c0.c.Value;
                                                                        // Every successful return in this code calls
                                                                        // SyncParent first; failed paths use Reset instead.
                                                                        c0.c.SyncParent();
                                                                        // _b4 and _b6 are null on passes that skipped those
                                                                        // optional parts; the statement list is passed
                                                                        // exactly as it was built.
                                                                        return CreateCreateMacro(_b0, _b2, _b4, _tasIdx24, _tlparIdx25, _b6, _bRight30, _trparIdx39);
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        /* if code */
                                                        if ((st2 & 2u) == 0u)
                                                        {
                                                            // First inner failure: bit 2 is set so this happens
                                                            // only once. The cursor returns to the position
                                                            // saved after LPAR, the modifier result is dropped,
                                                            // and statements are tried directly after LPAR.
                                                            st2 |= 2u;
                                                            c0.c.Restore();
                                                            _b6 = _bc; /* restore state */
                                                            tryStatements = true;
                                                            continue;
                                                        }
                                                        // Both inner passes failed, so control falls back to
                                                        // the outer loop's retry check.
                                                        c0.c.Rollback();
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    /* if code */
                                    if ((st2 & 4u) == 0u)
                                    {
                                        // Second outer pass, run at most once because bit 4 is now
                                        // set. The cursor returns to the position saved after
                                        // Name, and _b4 gets back its value from before
                                        // MacroColumns, which is null.
                                        st2 |= 4u;
                                        c0.c.Restore();
                                        _b4 = _b17; /* restore state */
                                        tryAs = true;
                                        continue;
                                    }
                                    // Both outer passes failed, so the main sequence is abandoned
                                    // and Reset below rewinds to _r0.
                                    c0.c.Rollback();
                                    break;
                                }
                            }
                        }

                        /* undo reset */
                        c0.c.Reset(_r0);
                    }
                }

                // Recovery path 1, tried only if MacroStart matched. A fresh cursor must start
                // with CREATE, and that token is given to TryRecover along with the fragment,
                // MacroRecovery and TdCreateMacro.Factory.
                Zenletia.Parsers.Coco.Token _tcreateIdx110 = null;
                Miberia.T12Data.Sql.Ast.TdCreateMacro _b102 = null, _tsynErrorIdx113 = null;

                /* recovery idx */
                if (__recovered)
                {
                    /* check first sequence */
                    CursorForFragment<Zenletia.Parsers.Coco.Token> c5 = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
                    // Each recovery path allocates its own cursor from s after Reset has rewound
                    // the main attempt, so it reads from the same starting tokens as the main
                    // sequence.
                    if (s.MλAlloc(ref c5))
                    {
                        int _r5 = c5.c.RootIndex;
                        
                        /* check first sequence */
                        if (c5.c.MoveNext())
                        {
                            /* check real match */
                            if (!(c5.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._CREATE, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType())) ?? true)
                            {
                                this.MλFailed(c5.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c5.c.Value);
                                _tcreateIdx110 = c5.c.Value;
                                /* sub action */
                                c5.c.Save();

                                /* rule reference */
                                fragment = c5.c.CreateFragment();
                                // A non-fail result is returned directly as the TdCreateMacro; a
                                // fail result rolls back, and Reset lets the next path try.
                                _tsynErrorIdx113 = base.TryRecover<Miberia.T12Data.Sql.Ast.TdCreateMacro>(_tcreateIdx110, ref fragment, MacroRecovery, Miberia.T12Data.Sql.Ast.TdCreateMacro.Factory);

                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_tsynErrorIdx113))
                                    c5.c.Rollback();
                                else
                                {
                                    c5.c.Sync(); c5.c.Commit(); _b102 = _tsynErrorIdx113;
                                    c5.c.SyncParent();
                                    return _b102;
                                }
                            }
                        }
                        
                        /* undo reset */
                        c5.c.Reset(_r5);
                    }
                }

                // Recovery path 2 works like path 1 but needs REPLACE as the first token. For
                // example, after a REPLACE MACRO header, path 1 fails on its CREATE check and this
                // path runs.
                Zenletia.Parsers.Coco.Token _treplaceIdx115 = null;
                Miberia.T12Data.Sql.Ast.TdCreateMacro _b127 = null, _tsynErrorIdx118 = null;

                /* recovery idx */
                if (__recovered)
                {
                    /* check first sequence */
                    CursorForFragment<Zenletia.Parsers.Coco.Token> c8 = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
                    if (s.MλAlloc(ref c8))
                    {
                        int _r8 = c8.c.RootIndex;
                        
                        /* check first sequence */
                        if (c8.c.MoveNext())
                        {
                            /* check real match */
                            if (!(c8.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._REPLACE, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType())) ?? true)
                            {
                                this.MλFailed(c8.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c8.c.Value);
                                _treplaceIdx115 = c8.c.Value;
                                /* sub action */
                                c8.c.Save();

                                /* rule reference */
                                fragment = c8.c.CreateFragment();
                                _tsynErrorIdx118 = base.TryRecover<Miberia.T12Data.Sql.Ast.TdCreateMacro>(_treplaceIdx115, ref fragment, MacroRecovery, Miberia.T12Data.Sql.Ast.TdCreateMacro.Factory);

                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_tsynErrorIdx118))
                                    c8.c.Rollback();
                                else
                                {
                                    c8.c.Sync(); c8.c.Commit(); _b127 = _tsynErrorIdx118;
                                    c8.c.SyncParent();
                                    return _b127;
                                }
                            }
                        }
                        
                        /* undo reset */
                        c8.c.Reset(_r8);
                    }
                }

                // Recovery path 3 checks no leading token and calls TryRecover without a keyword.
                // It is the path left when neither CREATE nor REPLACE is the first token.
                Miberia.T12Data.Sql.Ast.TdCreateMacro _b143 = null, _tsynErrorIdx130 = null;

                /* recovery idx */
                if (__recovered)
                {
                    /* check first sequence */
                    CursorForFragment<Zenletia.Parsers.Coco.Token> c11 = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
                    if (s.MλAlloc(ref c11))
                    {
                        int _r11 = c11.c.RootIndex;
                        
                        /* sub action */
                        c11.c.Save();

                        /* rule reference */
                        fragment = c11.c.CreateFragment();
                        // Unlike the first two paths, this TryRecover overload receives no keyword
                        // token, only the fragment, MacroRecovery and the factory.
                        _tsynErrorIdx130 = base.TryRecover<Miberia.T12Data.Sql.Ast.TdCreateMacro>(ref fragment, MacroRecovery, Miberia.T12Data.Sql.Ast.TdCreateMacro.Factory);

                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_tsynErrorIdx130))
                            c11.c.Rollback();
                        else
                        {
                            c11.c.Sync(); c11.c.Commit(); _b143 = _tsynErrorIdx130;
                            c11.c.SyncParent();
                            return _b143;
                        }
                        
                        /* undo reset */
                        c11.c.Reset(_r11);
                    }
                }
                // Reached when MacroStart failed, or when the main sequence and all three recovery
                // paths failed.
                return null;
            }
        }

        /// <summary>
        /// Matches CREATE, a format keyword (AVRO or CSV), SCHEMA, a Name, AS and a Literal, then
        /// builds the node with CreateCreateDatasetSchema. It has no recovery path and returns null
        /// on any mismatch.
        /// </summary>
        protected virtual Miberia.T12Data.Sql.Ast.TdCreateDatasetSchema CreateDatasetSchema(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            {
                /* check first sequence */
                CursorForFragment<Zenletia.Parsers.Coco.Token> c0 = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
                if (s.MλAlloc(ref c0))
                {
                    int _r0 = c0.c.RootIndex;
                    // Bit 1 records that the CSV alternative has been tried, which limits the
                    // choice loop below to two passes.
                    uint st1 = 0u;
                    if (c0.c.MoveNext())
                    {
                        /* check real match */
                        if (!(c0.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._CREATE, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType())) ?? true)
                        {
                            this.MλFailed(c0.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c0.c.Value);
                            Zenletia.Parsers.Coco.Token _tcreateIdx5 = c0.c.Value;
                            if (c0.c.MoveNext())
                            {
                                // The mark is taken while the cursor sits on the format token, so
                                // after a failed AVRO pass Restore puts it back on that same token
                                // for the CSV check.
                                c0.c.Save();
                                st1 &= 4294967294u;

                                /* choice alternative 0*/
                                bool formatMatched;
                                // An AVRO mismatch needs no Restore because the cursor has not
                                // moved; the loop checks CSV on the same token.
                                if (!(c0.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._AVRO, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType())) ?? true)
                                {
                                    this.MλFailed(c0.c.Value);
                                    formatMatched = false;
                                }
                                else
                                {
                                    this.MλMatched(c0.c.Value);
                                    formatMatched = true;
                                }

                                // Example: with CSV as the format, AVRO fails and formatMatched is
                                // false. The loop checks CSV, sets st1 to 1 and continues with the
                                // rest of the sequence; a second failure ends in Rollback and
                                // null.
                                while (true)
                                {
                                    if (formatMatched)
                                    {
                                        // Value is still the format token here, since each pass
                                        // enters right after the AVRO or CSV check; it becomes the
                                        // format argument of the node.
                                        Zenletia.Parsers.Coco.Token _tformatIdx9 = c0.c.Value;
                                        if (c0.c.MoveNext())
                                        {
                                            /* check real match */
                                            if (!(c0.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._SCHEMA, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType())) ?? true)
                                            {
                                                this.MλFailed(c0.c.Value);
                                            }
                                            else
                                            {
                                                this.MλMatched(c0.c.Value);
                                                Zenletia.Parsers.Coco.Token _tschemaIdx17 = c0.c.Value;
                                                c0.c.Save();

                                                /* rule reference */
                                                Fragment<Zenletia.Parsers.Coco.Token> fragment = c0.c.CreateFragment();
                                                // Schema name; a fail result rolls back and ends
                                                // this pass at Restore.
                                                Miberia.AnsiSql.AST.SqlName _tnameIdx22 = this.Name(ref fragment);

                                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_tnameIdx22))
                                                    c0.c.Rollback();
                                                else
                                                {
                                                    c0.c.Sync(); c0.c.Commit();
                                                    Miberia.AnsiSql.AST.SqlName _b1 = _tnameIdx22;

                                                    if (c0.c.MoveNext())
                                                    {
                                                        /* check real match */
                                                        if (!(c0.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._AS, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType())) ?? true)
                                                        {
                                                            this.MλFailed(c0.c.Value);
                                                        }
                                                        else
                                                        {
                                                            this.MλMatched(c0.c.Value);
                                                            Zenletia.Parsers.Coco.Token _tasIdx34 = c0.c.Value;
                                                            c0.c.Save();

                                                            /* rule reference */
                                                            fragment = c0.c.CreateFragment();
                                                            // Location literal after AS; it is the last part of
                                                            // the sequence, so success returns immediately.
                                                            Miberia.AnsiSql.AST.SqlLiteral _tlocationIdx37 = this.Literal(ref fragment);

                                                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_tlocationIdx37))
                                                                c0.c.Rollback();
                                                            else
                                                            {
                                                                c0.c.Sync(); c0.c.Commit(); Miberia.AnsiSql.AST.SqlLiteral _b3 = _tlocationIdx37;
                                                                c0.c.SyncParent();
                                                                // Arguments follow source order: CREATE, format,
                                                                // SCHEMA, name, AS, literal.
                                                                return CreateCreateDatasetSchema(_tcreateIdx5, _tformatIdx9, _tschemaIdx17, _b1, _tasIdx34, _b3);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Every failure after the format keyword lands here;
                                        // Restore rewinds to the format token before the CSV
                                        // alternative is tried.
                                        c0.c.Restore();
                                    }

                                    /* choice alternative 1*/
                                    if ((st1 & 1u) == 0u)
                                    {
                                        st1 |= 1u;
                                        // Checks CSV against the token AVRO was checked against,
                                        // since the cursor is back on the format token.
                                        if (!(c0.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._CSV, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType())) ?? true)
                                        {
                                            this.MλFailed(c0.c.Value);
                                        }
                                        else
                                        {
                                            this.MλMatched(c0.c.Value);
                                            formatMatched = true;
                                            continue;
                                        }
                                    }
                                    // Reached when CSV did not match or its pass failed later; the
                                    // choice is abandoned and Reset rewinds to _r0.
                                    c0.c.Rollback();
                                    break;
                                }
                            }
                        }
                    }

                    /* undo reset */
                    c0.c.Reset(_r0);
                }
                return null;
            }
        }

        /// <summary>
        /// Tries three macro headers in order, each with its own cursor from s: CREATE MACRO,
        /// REPLACE MACRO, or a single CM token. They are built by CreateCreateMacroStart,
        /// CreateReplaceMacroStart and CreateCMStart. The first full match wins, and null results
        /// when none matches.
        /// </summary>
        protected virtual Miberia.T12Data.Sql.Ast.TdMacroStart MacroStart(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            {
                /* check first sequence */
                CursorForFragment<Zenletia.Parsers.Coco.Token> c0 = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
                if (s.MλAlloc(ref c0))
                {
                    // Root of this alternative's cursor; Reset rewinds to it if CREATE or MACRO is
                    // missing.
                    int _r0 = c0.c.RootIndex;
                    if (c0.c.MoveNext())
                    {
                        /* check real match */
                        if (!(c0.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._CREATE, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType())) ?? true)
                        {
                            this.MλFailed(c0.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c0.c.Value);
                            Zenletia.Parsers.Coco.Token _tcreateIdx4 = c0.c.Value;
                            // MACRO is compared through the unqualified Tokens, while CREATE and
                            // REPLACE use Miberia.AnsiSql.Parser.Tokens.
                            if (c0.c.MoveNext())
                            {
                                /* check real match */
                                if (!(c0.c.Value?.MλMatch(Tokens._MACRO, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType())) ?? true)
                                {
                                    this.MλFailed(c0.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(c0.c.Value);
                                    Zenletia.Parsers.Coco.Token _tmacroIdx8 = c0.c.Value;
                                    c0.c.SyncParent();
                                    // Both tokens are kept in the node, not just the fact that a
                                    // header matched.
                                    return CreateCreateMacroStart(_tcreateIdx4, _tmacroIdx8);
                                }
                            }
                        }
                    }
                        
                    /* undo reset */
                    c0.c.Reset(_r0);
                }

                /* check first sequence */
                CursorForFragment<Zenletia.Parsers.Coco.Token> c1 = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
                // Second alternative; it runs after the first was reset, so it reads from the same
                // starting tokens.
                if (s.MλAlloc(ref c1))
                {
                    int _r1 = c1.c.RootIndex;
                    if (c1.c.MoveNext())
                    {
                        /* check real match */
                        if (!(c1.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._REPLACE, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType())) ?? true)
                        {
                            this.MλFailed(c1.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c1.c.Value);
                            Zenletia.Parsers.Coco.Token _treplaceIdx12 = c1.c.Value;
                            if (c1.c.MoveNext())
                            {
                                /* check real match */
                                if (!(c1.c.Value?.MλMatch(Tokens._MACRO, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType())) ?? true)
                                {
                                    this.MλFailed(c1.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(c1.c.Value);
                                    Zenletia.Parsers.Coco.Token _tmacroIdx16 = c1.c.Value;
                                    c1.c.SyncParent();
                                    return CreateReplaceMacroStart(_treplaceIdx12, _tmacroIdx16);
                                }
                            }
                        }
                    }
                        
                    /* undo reset */
                    c1.c.Reset(_r1);
                }

                /* check first sequence */
                CursorForFragment<Zenletia.Parsers.Coco.Token> c2 = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
                // Third alternative: it consumes exactly one token and checks nothing after it,
                // leaving whatever follows the CM token to the caller.
                if (s.MλAlloc(ref c2))
                {
                    int _r2 = c2.c.RootIndex;
                    if (c2.c.MoveNext())
                    {
                        /* check real match */
                        if (!(c2.c.Value?.MλMatch(Tokens._CM, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType())) ?? true)
                        {
                            this.MλFailed(c2.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c2.c.Value);
                            Zenletia.Parsers.Coco.Token _tprefixIdx20 = c2.c.Value;
                            c2.c.SyncParent();
                            return CreateCMStart(_tprefixIdx20);
                        }
                    }
                        
                    /* undo reset */
                    c2.c.Reset(_r2);
                }
                // None of the three headers matched.
                return null;
            }
        }

        /// <summary>
        /// Parses MACRO, the old Name, AS or TO_, and the new Name, then builds the node with
        /// CreateRenameMacro, using the token received from the caller as rename. Once MACRO has
        /// matched, a failure falls back to TryRecover with that same rename token; otherwise the
        /// result is null.
        /// </summary>
        protected virtual Miberia.T12Data.Sql.Ast.TdRenameMacro RenameMacro(Zenletia.Parsers.Coco.Token rename, in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            {
                // Set as soon as MACRO matches, so recovery runs for any later failure but not
                // when MACRO itself is missing.
                bool __recovered = false;
                Fragment<Zenletia.Parsers.Coco.Token> fragment;

                /* check first sequence */
                CursorForFragment<Zenletia.Parsers.Coco.Token> c0 = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
                if (s.MλAlloc(ref c0))
                {
                    int _r0 = c0.c.RootIndex;
                    // Bit 1 marks that the TO_ alternative has been tried.
                    uint st1 = 0u;
                    if (c0.c.MoveNext())
                    {
                        /* check real match */
                        if (!(c0.c.Value?.MλMatch(Tokens._MACRO, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType())) ?? true)
                        {
                            this.MλFailed(c0.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c0.c.Value);
                            Zenletia.Parsers.Coco.Token _tmacroIdx4 = c0.c.Value;
                            __recovered = true;

                            /* action code */
                            {
                                c0.c.Save();

                                /* rule reference */
                                fragment = c0.c.CreateFragment();
                                // Name of the macro being renamed; a failure here rolls back and
                                // leads straight to recovery.
                                Miberia.AnsiSql.AST.SqlName _tfromIdx9 = this.Name(ref fragment);

                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_tfromIdx9))
                                    c0.c.Rollback();
                                else
                                {
                                    c0.c.Sync(); c0.c.Commit();
                                    Miberia.AnsiSql.AST.SqlName _b2 = _tfromIdx9;
                                    if (c0.c.MoveNext())
                                    {
                                        // The mark is taken with the cursor on the AS or TO_
                                        // token, so after a failed AS pass Restore lets TO_ be
                                        // checked on the same token.
                                        c0.c.Save();
                                        st1 &= 4294967294u;

                                        /* choice alternative 0*/
                                        bool keywordMatched;
                                        if (!(c0.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._AS, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType())) ?? true)
                                        {
                                            this.MλFailed(c0.c.Value);
                                            keywordMatched = false;
                                        }
                                        else
                                        {
                                            this.MλMatched(c0.c.Value);
                                            keywordMatched = true;
                                        }

                                        // At most two passes, AS first and then TO_. Example: with
                                        // TO_ as the keyword, AS fails and keywordMatched is
                                        // false. TO_ matches, st1 becomes 1, and the next pass
                                        // parses the new name and returns.
                                        while (true)
                                        {
                                            if (keywordMatched)
                                            {
                                                // Holds whichever keyword matched, AS or TO_;
                                                // CreateRenameMacro receives it as a single
                                                // argument.
                                                Zenletia.Parsers.Coco.Token _tasIdx19 = c0.c.Value;
                                                c0.c.Save();

                                                /* rule reference */
                                                fragment = c0.c.CreateFragment();
                                                Miberia.AnsiSql.AST.SqlName _tintoIdx27 = this.Name(ref fragment);

                                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_tintoIdx27))
                                                    c0.c.Rollback();
                                                else
                                                {
                                                    c0.c.Sync(); c0.c.Commit(); Miberia.AnsiSql.AST.SqlName _b12 = _tintoIdx27;
                                                    c0.c.SyncParent();
                                                    // The caller's rename token is passed through
                                                    // unchanged as the first argument.
                                                    return CreateRenameMacro(rename,_tmacroIdx4,_b2,_tasIdx19,_b12);
                                                }
                                                // Reached when the new Name failed; the cursor
                                                // rewinds to the keyword so TO_ can still be
                                                // checked.
                                                c0.c.Restore();
                                            }

                                            /* choice alternative 1*/
                                            if ((st1 & 1u) == 0u)
                                            {
                                                st1 |= 1u;
                                                if (!(c0.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._TO_, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType())) ?? true)
                                                {
                                                    this.MλFailed(c0.c.Value);
                                                }
                                                else
                                                {
                                                    this.MλMatched(c0.c.Value);
                                                    keywordMatched = true;
                                                    continue;
                                                }
                                            }
                                            // Both keywords were tried, or TO_ did not match; the
                                            // choice is abandoned and Reset rewinds to _r0.
                                            c0.c.Rollback();
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                        
                    /* undo reset */
                    c0.c.Reset(_r0);
                }

                // Only recovery path. It runs when MACRO matched but the rest did not, and passes
                // the caller's rename token to TryRecover with MacroRecovery and
                // TdRenameMacro.Factory.
                Miberia.T12Data.Sql.Ast.TdRenameMacro _b14 = null, _tsynErrorIdx30 = null;

                /* recovery idx */
                if (__recovered)
                {
                    /* check first sequence */
                    CursorForFragment<Zenletia.Parsers.Coco.Token> c3 = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
                    // A fresh cursor from s, so recovery reads from the same starting tokens as
                    // the main attempt.
                    if (s.MλAlloc(ref c3))
                    {
                        int _r3 = c3.c.RootIndex;
                        
                        /* sub action */
                        c3.c.Save();

                        /* rule reference */
                        fragment = c3.c.CreateFragment();
                        _tsynErrorIdx30 = base.TryRecover<Miberia.T12Data.Sql.Ast.TdRenameMacro>(rename, ref fragment, MacroRecovery, Miberia.T12Data.Sql.Ast.TdRenameMacro.Factory);

                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_tsynErrorIdx30))
                            c3.c.Rollback();
                        else
                        {
                            c3.c.Sync(); c3.c.Commit(); _b14 = _tsynErrorIdx30;
                            c3.c.SyncParent();
                            return _b14;
                        }
                        
                        /* undo reset */
                        c3.c.Reset(_r3);
                    }
                }
                // Reached when MACRO was missing or recovery returned a fail result.
                return null;
            }
        }
    }
}
