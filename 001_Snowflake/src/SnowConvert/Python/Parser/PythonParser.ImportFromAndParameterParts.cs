/*
 * Recursive-descent rules for Python-style from-import statements and for parameter pieces (slash
 * markers, defaults, annotations, double-star parameters), each building its AST node through a
 * Create... factory. Every rule opens a cursor over its input fragment, matches single tokens with
 * MλMatch, and calls sub-rules on a fragment created at the current cursor position. Each sub-rule
 * call is bracketed the same way: Save before it, then Rollback on failure, or Sync followed by
 * Commit on success. On any failure a rule resets its cursor to the index recorded at entry and
 * returns null, so a caller can try another alternative. The public Parse... entry points wrap a
 * token sequence, run one rule, and accept the result only when no token is left over.
 */
using Snowflake.SnowConvert.Python.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime;
using System;
using FailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Snowflake.SnowConvert.Python.Parser
{
    public partial class PythonParser :
        BaseParser<PySource>
    {
        /// <summary>
        /// Matches the from-token, one or more DotOrEllipsis items, the import-token and
        /// ImportFromTargets, strictly in that order. Any failing step drops to the Reset at the
        /// end and the method yields null.
        /// </summary>
        private PyImportFromDot ImportFromDot(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            // Entry index of the cursor. The closing Reset returns to it on every failure path,
            // and it stays 0 when allocation fails.
            int MλBeginMark0 = 0;
            Token w = default;
            PyDotOrEllipsis x = default;
            IList<PyDotOrEllipsis> xs = default;
            PyDotOrEllipsis y = default;
            // as_ ends up holding the token matched as Tokens._IMPORT, and it is passed in that
            // slot to CreateImportFromDot.
            Token as_ = default;
            PyImportFromTargets from = default;
            PyImportFromTargets import9 = default;
            Int32 MλCount9 = default;
            // MλAlloc fills c from s. When it returns false no token is read, and control goes
            // straight to the Reset and null.
            if (s.MλAlloc(ref c))
            {
                MλBeginMark0 = c.c.RootIndex;
                if (c.c.MoveNext())
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._FROM_, this, default(RObjectType)))
                        MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        w = c.c.Value;
                        // The first DotOrEllipsis is mandatory. If it fails, the save point is
                        // rolled back and the whole rule fails, because nothing else is tried on
                        // this branch.
                        c.c.Save();
                        var little3 = c.c.CreateFragment();
                        x = DotOrEllipsis(little3);
                        if (FailTest.MλIsFail(x))
                            c.c.Rollback();
                        else
                        {
                            // On success Sync is called before Commit, the same order used after
                            // every successful sub-rule call in this file.
                            c.c.Sync();
                            c.c.Commit();
                            // AddBinding takes xs by ref, so it can set the list while xs is still
                            // null. MλCount9 records the length after each accepted item.
                            MatcherOps.AddBinding(ref xs, x);
                            MλCount9 = xs == null ? 0 : xs.Count;
                            // Greedy loop that takes further DotOrEllipsis items until one fails.
                            // The failed attempt is rolled back, so the next MoveNext reads the
                            // token after the last accepted item, which must be the import token.
                            while (true)
                            {
                                c.c.Save();
                                little3 = c.c.CreateFragment();
                                y = DotOrEllipsis(little3);
                                if (FailTest.MλIsFail(y))
                                {
                                    c.c.Rollback();
                                    break;
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    MatcherOps.AddBinding(ref xs, y);
                                    MλCount9 = xs == null ? 0 : xs.Count;
                                }
                            }
                            // Sets xs to the length counted after the last accepted item.
                            MatcherOps.SetLength(xs, MλCount9);
                            if (c.c.MoveNext())
                                if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._IMPORT, this, default(RObjectType)))
                                    MλFailed(c.c.Value);
                                else
                                {
                                    MλMatched(c.c.Value);
                                    as_ = c.c.Value;
                                    c.c.Save();
                                    little3 = c.c.CreateFragment();
                                    from = ImportFromTargets(little3);
                                    if (FailTest.MλIsFail(from))
                                        c.c.Rollback();
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        import9 = from;
                                        // SyncParent comes right before every successful return in
                                        // this file. Failure paths call Reset instead.
                                        c.c.SyncParent();
                                        return CreateImportFromDot(w, xs, as_, import9);
                                    }
                                }
                        }
                    }
            }
            // Every failure path ends here: the cursor is reset to the entry index before null is
            // returned.
            c.c.Reset(MλBeginMark0);
            return null;
        }

        /// <summary>
        /// Like ImportFromDot, except the dots are optional, a DottedName is required, and an
        /// optional Tokens._BACKSLASH token may sit between the name and the import token. The
        /// optional token is handled in at most two passes: first with it, then, after Restore,
        /// without it. CreateImportFromDotName receives that optional token as as_, which is null
        /// when it was absent.
        /// </summary>
        private PyImportFromDotName ImportFromDotName(in Fragment<Token> s)
        {
            // Bit 0 of MλMask0 set means no retry is left. It is set when no token follows the
            // dotted name, or once the loop has restored for the pass without the optional token.
            CursorForFragment<Token> c = default(CursorForFragment<Token>); uint MλMask0 = default; Int32 MλBeginMark0 = default;
            Token a = default;
            IList<PyDotOrEllipsis> xs = default;
            PyDotOrEllipsis w = default;
            PyDottedName x = default(PyDottedName), y_ = default(PyDottedName);
            Token as_ = default, z = default;
            PyImportFromTargets import8 = default, import9 = default(PyImportFromTargets);
            // MλBeginMark11 keeps the value as_ had before the optional token was tried, so a
            // retry can put it back. At that point it is still the default.
            Token MλBeginMark11 = as_;
            Int32 MλCount12 = default;
            Fragment<Token> little3 = default;
            // prefixMatched gates the import loop and becomes true only after the from-token and
            // DottedName have matched. skipImport makes the loop's first pass skip the import
            // match, either because allocation failed or because the token just read was not the
            // optional one and must be reread after Restore.
            bool prefixMatched = false, skipImport = false;
            if (!s.MλAlloc(ref c))
            {
                prefixMatched = false;
                skipImport = true;
            }
            else
            {
                MλBeginMark0 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._FROM_, this, default(RObjectType)))
                        MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        a = c.c.Value;
                        // xs is still null, so the count starts at 0. Unlike ImportFromDot, zero
                        // dots are accepted here.
                        MλCount12 = xs == null ? 0 : xs.Count;
                        while (true)
                        {
                            // Greedy loop over DotOrEllipsis. The attempt that fails is rolled
                            // back, so DottedName starts right after the last accepted item.
                            c.c.Save();
                            little3 = c.c.CreateFragment();
                            w = DotOrEllipsis(little3);
                            if (FailTest.MλIsFail(w))
                            {
                                c.c.Rollback();
                                break;
                            }
                            c.c.Sync();
                            c.c.Commit();
                            MatcherOps.AddBinding(ref xs, w);
                            MλCount12 = xs == null ? 0 : xs.Count;
                        }
                        MatcherOps.SetLength(xs, MλCount12);
                        c.c.Save();
                        little3 = c.c.CreateFragment();
                        // The dotted name is required. Without it the rule fails through the Reset
                        // below, since prefixMatched stays false.
                        x = DottedName(little3);
                        if (FailTest.MλIsFail(x))
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            y_ = x;
                            // Save point before the optional token. The retry loop's Restore
                            // returns here, and its Rollback discards it.
                            c.c.Save();
                            prefixMatched = true;
                            if (!c.c.MoveNext())
                                MλMask0 |= 1u;
                            else
                            {
                                // 4294967294u has every bit set except bit 0, so this clears bit 0
                                // and leaves one retry without the optional token.
                                MλMask0 &= 4294967294u;
                                MλBeginMark11 = as_;
                                // A non-matching token was already consumed by MoveNext.
                                // skipImport stops the first loop pass from treating the next
                                // token as the import token; the Restore below makes that token
                                // the next one read again.
                                if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._BACKSLASH, this, default(RObjectType)))
                                {
                                    MλFailed(c.c.Value);
                                    skipImport = true;
                                }
                                else
                                {
                                    MλMatched(c.c.Value);
                                    as_ = c.c.Value;
                                }
                            }
                        }
                    }
                }
            }
            if (prefixMatched)
            {
                // Runs at most two passes. For tokens from, a, import, b: the import token fails
                // as the optional token, so pass one skips, restores, sets bit 0 and resets as_.
                // Pass two then rereads that token as the import token and returns with as_ unset.
                // When the optional token is present, pass one reads the import token directly and
                // returns with as_ holding it.
                while (true)
                {
                    if (!skipImport && c.c.MoveNext())
                    {
                        if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._IMPORT, this, default(RObjectType)))
                            MλFailed(c.c.Value);
                        else
                        {
                            MλMatched(c.c.Value);
                            z = c.c.Value;
                            c.c.Save();
                            little3 = c.c.CreateFragment();
                            import8 = ImportFromTargets(little3);
                            if (FailTest.MλIsFail(import8))
                                c.c.Rollback();
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                import9 = import8;
                                c.c.SyncParent();
                                return CreateImportFromDotName(a, xs, y_, as_, z, import9);
                            }
                        }
                    }
                    // Only the first pass can be skipped. Any later pass reads the import token
                    // normally.
                    skipImport = false;
                    // Bit 0 set means the pass without the optional token has already run, or no
                    // token followed the dotted name. The save point is dropped and the rule
                    // fails.
                    if ((MλMask0 & 1u) != 0u)
                    {
                        c.c.Rollback();
                        break;
                    }
                    // Returns to the save taken after DottedName. as_ is reset from MλBeginMark11
                    // so a token seen in the failed pass is not handed to CreateImportFromDotName.
                    c.c.Restore();
                    MλMask0 |= 1u;
                    as_ = MλBeginMark11;
                }
            }
            // Failure path. When MλAlloc failed, MλBeginMark0 is still its default of 0.
            c.c.Reset(MλBeginMark0);
            return null;
        }

        /// <summary>
        /// Public entry: wraps s through AllocOps.MλAlloc, runs SlashCommaOrSlash, and returns the
        /// node only if MoveNext then finds no further token. Trailing tokens make the whole call
        /// return null.
        /// </summary>
        public PySlashCommaOrSlash ParseSlashCommaOrSlash(IEnumerable<Token> s)
        {
            CursorForEnum<Token> c = default(CursorForEnum<Token>); Int32 MλBeginMark0 = default;
            PySlashCommaOrSlash x = default(PySlashCommaOrSlash), y = default(PySlashCommaOrSlash);
            if (AllocOps.MλAlloc(s, ref c))
            {
                MλBeginMark0 = c.c.RootIndex;
                c.c.Save();
                var little3 = c.c.CreateFragment();
                x = SlashCommaOrSlash(little3);
                if (FailTest.MλIsFail(x))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    y = x;
                    // End-of-input check. A leftover token, such as one after a complete
                    // Tokens._SLASH and Tokens._COMMA pair, makes this method fail even though the
                    // rule itself matched.
                    if (!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return y;
                    }
                }
            }
            c.c.Reset(MλBeginMark0);
            return null;
        }

        /// <summary>
        /// Ordered choice. SlashComma is tried first because a lone Tokens._SLASH token is a prefix
        /// of it. In the reverse order, SlashLARPar would succeed on the slash alone and leave the
        /// comma unread.
        /// </summary>
        private PySlashCommaOrSlash SlashCommaOrSlash(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>); Int32 MλBeginMark0 = default; Fragment<Token> little3 = default;
            PySlashComma x = default(PySlashComma), y = default(PySlashComma);
            if (s.MλAlloc(ref c))
            {
                MλBeginMark0 = c.c.RootIndex;
                c.c.Save();
                little3 = c.c.CreateFragment();
                x = SlashComma(little3);
                if (FailTest.MλIsFail(x))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    y = x;
                    c.c.SyncParent();
                    return y;
                }
            }
            // Resets and reallocates from s so the second alternative starts at the same first
            // token as the first one did.
            c.c.Reset(MλBeginMark0);
            PySlashLARPar a = default(PySlashLARPar), b = default(PySlashLARPar);
            if (s.MλAlloc(ref c))
            {
                MλBeginMark0 = c.c.RootIndex;
                c.c.Save();
                little3 = c.c.CreateFragment();
                a = SlashLARPar(little3);
                if (FailTest.MλIsFail(a))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    b = a;
                    c.c.SyncParent();
                    return b;
                }
            }
            c.c.Reset(MλBeginMark0);
            return null;
        }

        /// <summary>
        /// Matches Tokens._SLASH followed by Tokens._COMMA and builds the node from both tokens. If
        /// only the slash matches, the Reset undoes it and null is returned.
        /// </summary>
        private PySlashComma SlashComma(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>); Int32 MλBeginMark0 = default;
            Token x = default(Token), y = default(Token);
            if (s.MλAlloc(ref c))
            {
                MλBeginMark0 = c.c.RootIndex;
                if (c.c.MoveNext())
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._SLASH, this, default(RObjectType)))
                        MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        x = c.c.Value;
                        if (c.c.MoveNext())
                            if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType)))
                                MλFailed(c.c.Value);
                            else
                            {
                                MλMatched(c.c.Value);
                                y = c.c.Value;
                                c.c.SyncParent();
                                return CreateSlashComma(x, y);
                            }
                    }
            }
            c.c.Reset(MλBeginMark0);
            return null;
        }

        /// <summary>
        /// Single-token rule for Tokens._SLASH that does not inspect what follows. Whether extra
        /// tokens are allowed is decided by the caller's ordering and end checks.
        /// </summary>
        private PySlashLARPar SlashLARPar(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>); Int32 MλBeginMark0 = default;
            Token x = default(Token);
            if (s.MλAlloc(ref c))
            {
                MλBeginMark0 = c.c.RootIndex;
                if (c.c.MoveNext())
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._SLASH, this, default(RObjectType)))
                        MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        x = c.c.Value;
                        c.c.SyncParent();
                        return CreateSlashLARPar(x);
                    }
            }
            c.c.Reset(MλBeginMark0);
            return null;
        }

        /// <summary>
        /// Same entry pattern as ParseSlashCommaOrSlash, over Default. It returns null unless the
        /// rule matches and consumes all of s.
        /// </summary>
        public PyDefault ParseDefault(IEnumerable<Token> s)
        {
            CursorForEnum<Token> c = default(CursorForEnum<Token>); Int32 MλBeginMark0 = default;
            PyDefault x = default(PyDefault), y = default(PyDefault);
            if (AllocOps.MλAlloc(s, ref c))
            {
                MλBeginMark0 = c.c.RootIndex;
                c.c.Save();
                var little3 = c.c.CreateFragment();
                x = Default(little3);
                if (FailTest.MλIsFail(x))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    y = x;
                    if (!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return y;
                    }
                }
            }
            c.c.Reset(MλBeginMark0);
            return null;
        }

        /// <summary>
        /// Matches Tokens._EQUAL and then an Expr, and passes both to CreateDefault. The expression
        /// is required, so the equals token alone yields null.
        /// </summary>
        private PyDefault Default(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>); Int32 MλBeginMark0 = default;
            Token x = default(Token);
            PyExpr y = default(PyExpr), z = default(PyExpr);
            if (s.MλAlloc(ref c))
            {
                MλBeginMark0 = c.c.RootIndex;
                if (c.c.MoveNext())
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._EQUAL, this, default(RObjectType)))
                        MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        x = c.c.Value;
                        c.c.Save();
                        var little3 = c.c.CreateFragment();
                        y = Expr(little3);
                        if (FailTest.MλIsFail(y))
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            z = y;
                            c.c.SyncParent();
                            return CreateDefault(x, z);
                        }
                    }
            }
            c.c.Reset(MλBeginMark0);
            return null;
        }

        /// <summary>
        /// Same entry pattern, over Annotation. A successful annotation followed by any extra token
        /// still yields null.
        /// </summary>
        public PyAnnotation ParseAnnotation(IEnumerable<Token> s)
        {
            CursorForEnum<Token> c = default(CursorForEnum<Token>); Int32 MλBeginMark0 = default;
            PyAnnotation x = default(PyAnnotation), y = default(PyAnnotation);
            if (AllocOps.MλAlloc(s, ref c))
            {
                MλBeginMark0 = c.c.RootIndex;
                c.c.Save();
                var little3 = c.c.CreateFragment();
                x = Annotation(little3);
                if (FailTest.MλIsFail(x))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    y = x;
                    if (!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return y;
                    }
                }
            }
            c.c.Reset(MλBeginMark0);
            return null;
        }

        /// <summary>
        /// Matches Tokens._COLON and then a TypeHint; CreateAnnotation receives the colon token and
        /// the hint node.
        /// </summary>
        private PyAnnotation Annotation(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>); Int32 MλBeginMark0 = default;
            Token x = default(Token);
            PyTypeHint y = default(PyTypeHint), z = default(PyTypeHint);
            if (s.MλAlloc(ref c))
            {
                MλBeginMark0 = c.c.RootIndex;
                if (c.c.MoveNext())
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._COLON, this, default(RObjectType)))
                        MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        x = c.c.Value;
                        c.c.Save();
                        var little3 = c.c.CreateFragment();
                        y = TypeHint(little3);
                        if (FailTest.MλIsFail(y))
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            z = y;
                            c.c.SyncParent();
                            return CreateAnnotation(x, z);
                        }
                    }
            }
            c.c.Reset(MλBeginMark0);
            return null;
        }

        /// <summary>
        /// Same entry pattern, over Kwds. The whole sequence must be consumed.
        /// </summary>
        public PyKwds ParseKwds(IEnumerable<Token> s)
        {
            CursorForEnum<Token> c = default(CursorForEnum<Token>); Int32 MλBeginMark0 = default;
            PyKwds x = default(PyKwds), y = default(PyKwds);
            if (AllocOps.MλAlloc(s, ref c))
            {
                MλBeginMark0 = c.c.RootIndex;
                c.c.Save();
                var little3 = c.c.CreateFragment();
                x = Kwds(little3);
                if (FailTest.MλIsFail(x))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    y = x;
                    if (!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return y;
                    }
                }
            }
            c.c.Reset(MλBeginMark0);
            return null;
        }

        /// <summary>
        /// Matches Tokens._DOUBLE_STAR and then ParamNoDefault, and builds the node from the marker
        /// token and the parameter. A failed parameter rolls back its save point and the rule
        /// fails.
        /// </summary>
        private PyKwds Kwds(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>); Int32 MλBeginMark0 = default;
            Token x = default(Token);
            PyParamNoDefault y = default(PyParamNoDefault), z = default(PyParamNoDefault);
            if (s.MλAlloc(ref c))
            {
                MλBeginMark0 = c.c.RootIndex;
                if (c.c.MoveNext())
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._DOUBLE_STAR, this, default(RObjectType)))
                        MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        x = c.c.Value;
                        c.c.Save();
                        var little3 = c.c.CreateFragment();
                        y = ParamNoDefault(little3);
                        if (FailTest.MλIsFail(y))
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            z = y;
                            c.c.SyncParent();
                            return CreateKwds(x, z);
                        }
                    }
            }
            c.c.Reset(MλBeginMark0);
            return null;
        }

        /// <summary>
        /// Same entry pattern, over StarEtc. It returns null unless StarEtc succeeds and no token
        /// remains.
        /// </summary>
        public PyStarEtc ParseStarEtc(IEnumerable<Token> s)
        {
            CursorForEnum<Token> c = default(CursorForEnum<Token>); Int32 MλBeginMark0 = default;
            PyStarEtc x = default(PyStarEtc), y = default(PyStarEtc);
            if (AllocOps.MλAlloc(s, ref c))
            {
                MλBeginMark0 = c.c.RootIndex;
                c.c.Save();
                var little3 = c.c.CreateFragment();
                x = StarEtc(little3);
                if (FailTest.MλIsFail(x))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    y = x;
                    if (!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return y;
                    }
                }
            }
            c.c.Reset(MλBeginMark0);
            return null;
        }
    }
}
