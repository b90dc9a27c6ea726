/*
 * Recursive-descent rules that match Python comprehensions, key/value pairs, set and list
 * displays, and comma-led tuple sequences against a token stream. Each private rule gets a cursor
 * over its Fragment and matches fixed tokens in order. For each sub-rule (NamedExpr, ForIfClauses,
 * Expr, StarNamedExpr, StarNamedExprs) it calls Save and CreateFragment, then calls Sync and
 * Commit on success or Rollback on failure. A full match calls SyncParent and hands the collected
 * tokens and nodes to a Create* factory; a mismatch resets the cursor to its root index r and
 * returns null. The public Parse* wrappers run one rule over a whole IEnumerable and also require
 * that no token is left after it.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.Python.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
namespace Snowflake.SnowConvert.Python.Parser
{
    /// <summary>
    /// Partial parser with generated rules for comprehensions, key/value pairs, sets, lists and tuple sequences.
    /// </summary>
    public partial class PythonParser : Zenletia.Common.Tools.Parser.BaseParser<Snowflake.SnowConvert.Python.AST.PySource> 
    {
        /// <summary>
        /// Matches "{" NamedExpr ForIfClauses "}" in that fixed order, e.g. the tokens of {x for x
        /// in y}. Each step sits in the success branch of the one before, so the first mismatch
        /// drops through every enclosing block to the reset at the bottom. On success,
        /// CreateSetComp receives both brace tokens plus the item and clause nodes.
        /// </summary>
        private Snowflake.SnowConvert.Python.AST.PySetComp SetComp(in Fragment<Token> s) {
            var cursor = new CursorForFragment<Token>();
            // r keeps the cursor's root index so every failure path can return the cursor to where
            // this rule began before the caller tries an alternative.
            var r = 0;
            Token t0=default;
            Snowflake.SnowConvert.Python.AST.PyNamedExpr t1=default;
            Snowflake.SnowConvert.Python.AST.PyNamedExpr t2=default;
            Snowflake.SnowConvert.Python.AST.PyForIfClauses t3=default;
            Snowflake.SnowConvert.Python.AST.PyForIfClauses t4=default;
            Token t5=default;
            if (s.MλAlloc(ref cursor)) {
                r = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    // A null current token counts as a mismatch and is reported through MλFailed,
                    // just like a token of the wrong kind.
                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Snowflake.SnowConvert.Python.Parser.Tokens._LBRACE, this, default(RObjectType)))) {
                        this.MλFailed(cursor.c.Value);
                    }
                    else {
                        this.MλMatched(cursor.c.Value);
                        t0 = cursor.c.Value;
                        // The same Save, fresh fragment, call, then Sync/Commit or Rollback
                        // sequence wraps every sub-rule call in this file, so a failed sub-rule's
                        // Rollback pairs with its own Save before this rule gives up.
                        cursor.c.Save();
                        Fragment<Token> f0;
                        f0 = cursor.c.CreateFragment();
                        t1 = NamedExpr(f0);
                        if (MatcherOps.MλIsFail(t1)) {
                            cursor.c.Rollback();
                        }
                        else {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            // t2 is assigned only after the sub-rule is committed, and t2, not t1,
                            // is what reaches the factory.
                            t2 = t1;
                            cursor.c.Save();
                            f0 = cursor.c.CreateFragment();
                            t3 = ForIfClauses(f0);
                            if (MatcherOps.MλIsFail(t3)) {
                                cursor.c.Rollback();
                            }
                            else {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                t4 = t3;
                                // If the tokens run out after the clauses, the rule fails here
                                // without calling MλFailed, because there is no token to report.
                                if (cursor.c.MoveNext()) {
                                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Snowflake.SnowConvert.Python.Parser.Tokens._RBRACE, this, default(RObjectType)))) {
                                        this.MλFailed(cursor.c.Value);
                                    }
                                    else {
                                        this.MλMatched(cursor.c.Value);
                                        t5 = cursor.c.Value;
                                        // SyncParent is called just before each successful return
                                        // in this file and on none of the null paths.
                                        cursor.c.SyncParent();
                                        return CreateSetComp(t0, t2, t4, t5);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Every failing branch ends here, so any partly matched item or clause is dropped and
            // the caller sees only null.
            cursor.c.Reset(r);
            return null;
        }


        /// <summary>
        /// Parses a whole token sequence as a list comprehension; returns null when it does not match or tokens remain.
        /// </summary>
        public Snowflake.SnowConvert.Python.AST.PyListComp ParseListComp(IEnumerable<Token> s)
        {
            // Unlike the private rules, which walk a Fragment, the wrapper builds its cursor
            // straight from the raw enumerable.
            var cursor = new CursorForEnum<Token>();
            var r = 0;
            Snowflake.SnowConvert.Python.AST.PyListComp t0=default;
            Snowflake.SnowConvert.Python.AST.PyListComp t1=default;
            // If allocation fails, nothing has been saved and control goes directly to Reset with
            // r still 0.
            if (AllocOps.MλAlloc(s, ref cursor)) 
            {
                r = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> f0;
                f0 = cursor.c.CreateFragment();
                t0 = ListComp(f0);
                if (MatcherOps.MλIsFail(t0)) 
                {
                    cursor.c.Rollback();
                }
                else 
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    t1 = t0;
                    // ListComp has already matched, but a further token makes the whole call fail.
                    // For example, a stray comma after the closing bracket turns a valid
                    // comprehension into null.
                    if (!cursor.c.MoveNext()) 
                    {
                        cursor.c.SyncParent();
                        return t1;
                    }
                }
            }
            cursor.c.Reset(r);
            return null;
        }


        /// <summary>
        /// Same shape as SetComp but bracketed by "[" and "]", e.g. [n * 2 for n in xs]. NamedExpr
        /// must match before ForIfClauses is even tried, and the closing bracket is checked only
        /// after both have been committed.
        /// </summary>
        private Snowflake.SnowConvert.Python.AST.PyListComp ListComp(in Fragment<Token> s) {
            var cursor = new CursorForFragment<Token>();
            var r = 0;
            Token t0=default;
            Snowflake.SnowConvert.Python.AST.PyNamedExpr t1=default;
            Snowflake.SnowConvert.Python.AST.PyNamedExpr t2=default;
            Snowflake.SnowConvert.Python.AST.PyForIfClauses t3=default;
            Snowflake.SnowConvert.Python.AST.PyForIfClauses t4=default;
            Token t5=default;
            if (s.MλAlloc(ref cursor)) {
                r = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    // The opening token decides early: anything other than "[" fails before any
                    // sub-rule runs, so no Save is left pending.
                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Snowflake.SnowConvert.Python.Parser.Tokens._LBRACKET, this, default(RObjectType)))) {
                        this.MλFailed(cursor.c.Value);
                    }
                    else {
                        this.MλMatched(cursor.c.Value);
                        t0 = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> f0;
                        f0 = cursor.c.CreateFragment();
                        t1 = NamedExpr(f0);
                        if (MatcherOps.MλIsFail(t1)) {
                            cursor.c.Rollback();
                        }
                        else {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            t2 = t1;
                            cursor.c.Save();
                            f0 = cursor.c.CreateFragment();
                            t3 = ForIfClauses(f0);
                            if (MatcherOps.MλIsFail(t3)) {
                                cursor.c.Rollback();
                            }
                            else {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                t4 = t3;
                                // Running out of tokens after the clauses fails quietly, while a
                                // wrong token here is passed to MλFailed first.
                                if (cursor.c.MoveNext()) {
                                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Snowflake.SnowConvert.Python.Parser.Tokens._RBRACKET, this, default(RObjectType)))) {
                                        this.MλFailed(cursor.c.Value);
                                    }
                                    else {
                                        this.MλMatched(cursor.c.Value);
                                        t5 = cursor.c.Value;
                                        cursor.c.SyncParent();
                                        return CreateListComp(t0, t2, t4, t5);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(r);
            return null;
        }


        /// <summary>
        /// Parses a whole token sequence as a key/value pair; returns null when it does not match or tokens remain.
        /// </summary>
        public Snowflake.SnowConvert.Python.AST.PyKvpair ParseKvpair(IEnumerable<Token> s)
        {
            // The wrapper's end-of-input check matters most here, because Kvpair has no closing
            // token of its own; any token left after the value is caught only by the MoveNext test
            // below.
            var cursor = new CursorForEnum<Token>();
            var r = 0;
            Snowflake.SnowConvert.Python.AST.PyKvpair t0=default;
            Snowflake.SnowConvert.Python.AST.PyKvpair t1=default;
            if (AllocOps.MλAlloc(s, ref cursor)) 
            {
                r = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> f0;
                f0 = cursor.c.CreateFragment();
                t0 = Kvpair(f0);
                if (MatcherOps.MλIsFail(t0)) 
                {
                    cursor.c.Rollback();
                }
                else 
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    t1 = t0;
                    if (!cursor.c.MoveNext()) 
                    {
                        cursor.c.SyncParent();
                        return t1;
                    }
                }
            }
            cursor.c.Reset(r);
            return null;
        }


        /// <summary>
        /// Matches Expr ":" Expr with no surrounding delimiters; e.g. the tokens for a: 1 give key
        /// a, the colon token and value 1, in that order, to CreateKvpair. Because the first step
        /// is a sub-rule rather than a token, there is no opening-token test, and whatever follows
        /// the value is left for the caller.
        /// </summary>
        private Snowflake.SnowConvert.Python.AST.PyKvpair Kvpair(in Fragment<Token> s) {
            var cursor = new CursorForFragment<Token>();
            var r = 0;
            Snowflake.SnowConvert.Python.AST.PyExpr t0=default;
            Snowflake.SnowConvert.Python.AST.PyExpr t1=default;
            Token t2=default;
            Snowflake.SnowConvert.Python.AST.PyExpr t3=default;
            Snowflake.SnowConvert.Python.AST.PyExpr t4=default;
            if (s.MλAlloc(ref cursor)) {
                r = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> f0;
                f0 = cursor.c.CreateFragment();
                t0 = Expr(f0);
                if (MatcherOps.MλIsFail(t0)) {
                    cursor.c.Rollback();
                }
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    t1 = t0;
                    // If the input ends right after the key, the rule fails without reporting a
                    // token.
                    if (cursor.c.MoveNext()) {
                        if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Snowflake.SnowConvert.Python.Parser.Tokens._COLON, this, default(RObjectType)))) {
                            this.MλFailed(cursor.c.Value);
                        }
                        else {
                            this.MλMatched(cursor.c.Value);
                            t2 = cursor.c.Value;
                            // The value gets its own Save and fragment from the position just
                            // after the colon, so a failed value rolls back only its own attempt
                            // before the reset to r.
                            cursor.c.Save();
                            f0 = cursor.c.CreateFragment();
                            t3 = Expr(f0);
                            if (MatcherOps.MλIsFail(t3)) {
                                cursor.c.Rollback();
                            }
                            else {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                t4 = t3;
                                // No token check follows the value, which lets DictComp continue
                                // straight into ForIfClauses after it.
                                cursor.c.SyncParent();
                                return CreateKvpair(t1, t2, t4);
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(r);
            return null;
        }


        /// <summary>
        /// Parses a whole token sequence as a dictionary comprehension; returns null when it does not match or tokens remain.
        /// </summary>
        public Snowflake.SnowConvert.Python.AST.PyDictComp ParseDictComp(IEnumerable<Token> s)
        {
            // Each wrapper tries exactly one rule; there is no fallback between the rules that
            // share an opening brace.
            var cursor = new CursorForEnum<Token>();
            var r = 0;
            Snowflake.SnowConvert.Python.AST.PyDictComp t0=default;
            Snowflake.SnowConvert.Python.AST.PyDictComp t1=default;
            if (AllocOps.MλAlloc(s, ref cursor)) 
            {
                r = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> f0;
                f0 = cursor.c.CreateFragment();
                t0 = DictComp(f0);
                if (MatcherOps.MλIsFail(t0)) 
                {
                    cursor.c.Rollback();
                }
                else 
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    t1 = t0;
                    if (!cursor.c.MoveNext()) 
                    {
                        cursor.c.SyncParent();
                        return t1;
                    }
                }
            }
            cursor.c.Reset(r);
            return null;
        }


        /// <summary>
        /// Matches "{" Kvpair ForIfClauses "}", e.g. {k: v for k, v in items}. It differs from
        /// SetComp only in taking a Kvpair as its first element. SetComp, DictComp and Set all
        /// begin with "{", so a caller trying them in turn depends on each one resetting to r when
        /// it fails.
        /// </summary>
        private Snowflake.SnowConvert.Python.AST.PyDictComp DictComp(in Fragment<Token> s) {
            var cursor = new CursorForFragment<Token>();
            var r = 0;
            Token t0=default;
            Snowflake.SnowConvert.Python.AST.PyKvpair t1=default;
            Snowflake.SnowConvert.Python.AST.PyKvpair t2=default;
            Snowflake.SnowConvert.Python.AST.PyForIfClauses t3=default;
            Snowflake.SnowConvert.Python.AST.PyForIfClauses t4=default;
            Token t5=default;
            if (s.MλAlloc(ref cursor)) {
                r = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Snowflake.SnowConvert.Python.Parser.Tokens._LBRACE, this, default(RObjectType)))) {
                        this.MλFailed(cursor.c.Value);
                    }
                    else {
                        this.MλMatched(cursor.c.Value);
                        t0 = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> f0;
                        f0 = cursor.c.CreateFragment();
                        // The key/value pair is parsed as a sub-rule in its own fragment, so
                        // Kvpair's colon test is what separates this shape from the NamedExpr item
                        // SetComp expects.
                        t1 = Kvpair(f0);
                        if (MatcherOps.MλIsFail(t1)) {
                            cursor.c.Rollback();
                        }
                        else {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            t2 = t1;
                            cursor.c.Save();
                            f0 = cursor.c.CreateFragment();
                            t3 = ForIfClauses(f0);
                            if (MatcherOps.MλIsFail(t3)) {
                                cursor.c.Rollback();
                            }
                            else {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                t4 = t3;
                                // The closing brace is read only after ForIfClauses has been
                                // committed, so the clauses cannot swallow it as long as they stop
                                // before it.
                                if (cursor.c.MoveNext()) {
                                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Snowflake.SnowConvert.Python.Parser.Tokens._RBRACE, this, default(RObjectType)))) {
                                        this.MλFailed(cursor.c.Value);
                                    }
                                    else {
                                        this.MλMatched(cursor.c.Value);
                                        t5 = cursor.c.Value;
                                        cursor.c.SyncParent();
                                        return CreateDictComp(t0, t2, t4, t5);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(r);
            return null;
        }


        /// <summary>
        /// Parses a whole token sequence as a set display; returns null when it does not match or tokens remain.
        /// </summary>
        public Snowflake.SnowConvert.Python.AST.PySet ParseSet(IEnumerable<Token> s)
        {
            // Same wrapper shape: one Save around the rule, then an end-of-input test before
            // SyncParent.
            var cursor = new CursorForEnum<Token>();
            var r = 0;
            Snowflake.SnowConvert.Python.AST.PySet t0=default;
            Snowflake.SnowConvert.Python.AST.PySet t1=default;
            if (AllocOps.MλAlloc(s, ref cursor)) 
            {
                r = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> f0;
                f0 = cursor.c.CreateFragment();
                t0 = Set(f0);
                if (MatcherOps.MλIsFail(t0)) 
                {
                    cursor.c.Rollback();
                }
                else 
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    t1 = t0;
                    if (!cursor.c.MoveNext()) 
                    {
                        cursor.c.SyncParent();
                        return t1;
                    }
                }
            }
            cursor.c.Reset(r);
            return null;
        }


        /// <summary>
        /// Matches "{" StarNamedExprs "}" with no comprehension clause, e.g. {a, b}. There is no
        /// optional branch here, unlike List, so StarNamedExprs has to succeed for CreateSet to
        /// receive the open brace, items and close brace.
        /// </summary>
        private Snowflake.SnowConvert.Python.AST.PySet Set(in Fragment<Token> s) {
            var cursor = new CursorForFragment<Token>();
            var r = 0;
            Token t0=default;
            Snowflake.SnowConvert.Python.AST.PyStarNamedExprs t1=default;
            Snowflake.SnowConvert.Python.AST.PyStarNamedExprs t2=default;
            Token t3=default;
            if (s.MλAlloc(ref cursor)) {
                r = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Snowflake.SnowConvert.Python.Parser.Tokens._LBRACE, this, default(RObjectType)))) {
                        this.MλFailed(cursor.c.Value);
                    }
                    else {
                        this.MλMatched(cursor.c.Value);
                        t0 = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> f0;
                        f0 = cursor.c.CreateFragment();
                        t1 = StarNamedExprs(f0);
                        if (MatcherOps.MλIsFail(t1)) {
                            cursor.c.Rollback();
                        }
                        else {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            t2 = t1;
                            // Tokens ending after the items fail quietly; a token other than "}"
                            // is reported through MλFailed before the reset.
                            if (cursor.c.MoveNext()) {
                                if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Snowflake.SnowConvert.Python.Parser.Tokens._RBRACE, this, default(RObjectType)))) {
                                    this.MλFailed(cursor.c.Value);
                                }
                                else {
                                    this.MλMatched(cursor.c.Value);
                                    t3 = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    return CreateSet(t0, t2, t3);
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(r);
            return null;
        }


        /// <summary>
        /// Parses a whole token sequence as a list display; returns null when it does not match or tokens remain.
        /// </summary>
        public Snowflake.SnowConvert.Python.AST.PyList ParseList(IEnumerable<Token> s)
        {
            // The end-of-input test below is applied after List returns, so a list followed by
            // anything yields null.
            var cursor = new CursorForEnum<Token>();
            var r = 0;
            Snowflake.SnowConvert.Python.AST.PyList t0=default;
            Snowflake.SnowConvert.Python.AST.PyList t1=default;
            if (AllocOps.MλAlloc(s, ref cursor)) 
            {
                r = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> f0;
                f0 = cursor.c.CreateFragment();
                t0 = List(f0);
                if (MatcherOps.MλIsFail(t0)) 
                {
                    cursor.c.Rollback();
                }
                else 
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    t1 = t0;
                    if (!cursor.c.MoveNext()) 
                    {
                        cursor.c.SyncParent();
                        return t1;
                    }
                }
            }
            cursor.c.Reset(r);
            return null;
        }


        /// <summary>
        /// Matches "[" followed by optional StarNamedExprs and then "]". The items are tried first;
        /// if they don't match, or no "]" follows them, a second pass goes back to just after "["
        /// and expects "]" at once with the items set to their default. Early failures return
        /// inside the first block, and later ones leave through the loop's break.
        /// </summary>
        private Snowflake.SnowConvert.Python.AST.PyList List(in Fragment<Token> s) {
            var cursor = new CursorForFragment<Token>();
            // Bit 1 of state records that the no-items pass has been taken, which limits the loop
            // below to two passes.
            uint state = 0u;
            var r = 0;
            Token t0=default;
            Snowflake.SnowConvert.Python.AST.PyStarNamedExprs t1=default;
            Snowflake.SnowConvert.Python.AST.PyStarNamedExprs t2=default;
            Token t3=default;
            // itemsDefault holds the value t2 falls back to on the no-items pass; it is captured
            // before any items are matched.
            Snowflake.SnowConvert.Python.AST.PyStarNamedExprs itemsDefault=t2;
            // closeExpected gates the "]" test: it stays false when StarNamedExprs fails, so the
            // first loop pass skips straight to the retry.
            var closeExpected = false;
            if (s.MλAlloc(ref cursor)) {
                r = cursor.c.RootIndex;
                // These early exits come before any Save, so only Reset is needed to undo them.
                if (!cursor.c.MoveNext()) {
                    cursor.c.Reset(r);
                    return null;
                }
                if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Snowflake.SnowConvert.Python.Parser.Tokens._LBRACKET, this, default(RObjectType)))) {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(r);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                t0 = cursor.c.Value;
                // The first Save marks the point just after "[" that Restore returns to on the
                // retry, and the second brackets the StarNamedExprs attempt. The final Rollback,
                // after the break, pairs with the first one.
                cursor.c.Save();
                state = state & (~1u);
                // Reassigning here keeps itemsDefault equal to t2's value before the item attempt,
                // so the retry never carries items from a match that was not closed.
                itemsDefault=t2;
                cursor.c.Save();
                Fragment<Token> f0;
                f0 = cursor.c.CreateFragment();
                t1 = StarNamedExprs(f0);
                if (MatcherOps.MλIsFail(t1)) {
                    cursor.c.Rollback();
                }
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    t2 = t1;
                    closeExpected = true;
                }
            }
            else {
                // A failed allocation returns null straight away, without the Reset used on the
                // later failure paths.
                return null;
            }
            // Trace: for [a, b] the first pass reads "]" and returns with the items. For [a b] the
            // items stop before b, b is not "]", the second pass finds a rather than "]" after
            // "[", and the loop breaks. For [], the second pass, if it is reached, builds the list
            // with the default items.
            while (true) {
                if (closeExpected && cursor.c.MoveNext()) {
                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Snowflake.SnowConvert.Python.Parser.Tokens._RBRACKET, this, default(RObjectType)))) {
                        this.MλFailed(cursor.c.Value);
                    }
                    else {
                        this.MλMatched(cursor.c.Value);
                        t3 = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateList(t0, t2, t3);
                    }
                }
                // This block runs only once: it sets the bit, restores to just after "[", drops
                // any partial items and forces the "]" test on the next pass.
                if ((state & 1) == 0) {
                    state = state | 1u;
                    cursor.c.Restore();
                    t2=itemsDefault;
                    closeExpected = true;
                }
                else {
                    // Second failure: undo the outer Save and leave the loop so the cursor can be
                    // reset to r.
                    cursor.c.Rollback();
                    break;
                }
            }
            cursor.c.Reset(r);
            return null;
        }


        /// <summary>
        /// Parses a whole token sequence as a tuple expression sequence; returns null when it does not match or tokens remain.
        /// </summary>
        public Snowflake.SnowConvert.Python.AST.PyTupleExprSeq ParseTupleExprSeq(IEnumerable<Token> s)
        {
            // Same wrapper shape; the trailing-token test also rejects input that continues past
            // the last item TupleExprSeq consumed.
            var cursor = new CursorForEnum<Token>();
            var r = 0;
            Snowflake.SnowConvert.Python.AST.PyTupleExprSeq t0=default;
            Snowflake.SnowConvert.Python.AST.PyTupleExprSeq t1=default;
            if (AllocOps.MλAlloc(s, ref cursor)) 
            {
                r = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> f0;
                f0 = cursor.c.CreateFragment();
                t0 = TupleExprSeq(f0);
                if (MatcherOps.MλIsFail(t0)) 
                {
                    cursor.c.Rollback();
                }
                else 
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    t1 = t0;
                    if (!cursor.c.MoveNext()) 
                    {
                        cursor.c.SyncParent();
                        return t1;
                    }
                }
            }
            cursor.c.Reset(r);
            return null;
        }


        /// <summary>
        /// Matches StarNamedExpr "," and then optional StarNamedExprs, e.g. a, or a, b, c. The
        /// first item and the comma are required; the remaining items are tried once. If they fail,
        /// the tuple is built from just the first item and the comma, with no loop like the one in
        /// List.
        /// </summary>
        private Snowflake.SnowConvert.Python.AST.PyTupleExprSeq TupleExprSeq(in Fragment<Token> s) {
            var cursor = new CursorForFragment<Token>();
            uint state = 0u;
            var r = 0;
            Snowflake.SnowConvert.Python.AST.PyStarNamedExpr t0=default;
            Snowflake.SnowConvert.Python.AST.PyStarNamedExpr t1=default;
            Token t2=default;
            Snowflake.SnowConvert.Python.AST.PyStarNamedExprs t3=default;
            Snowflake.SnowConvert.Python.AST.PyStarNamedExprs t4=default;
            // itemsDefault captures t4's default value before any match, for use when the trailing
            // items are absent.
            Snowflake.SnowConvert.Python.AST.PyStarNamedExprs itemsDefault=t4;
            if (s.MλAlloc(ref cursor)) {
                r = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> f0;
                f0 = cursor.c.CreateFragment();
                t0 = StarNamedExpr(f0);
                if (MatcherOps.MλIsFail(t0)) {
                    cursor.c.Rollback();
                    cursor.c.Reset(r);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                t1 = t0;
                // A lone item with no comma, such as just a, fails here, so this rule only accepts
                // sequences that contain the comma.
                if (!cursor.c.MoveNext()) {
                    cursor.c.Reset(r);
                    return null;
                }
                if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Snowflake.SnowConvert.Python.Parser.Tokens._COMMA, this, default(RObjectType)))) {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(r);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                t2 = cursor.c.Value;
                // This Save marks the position right after the comma that Restore goes back to if
                // the trailing items fail, and the next Save brackets the item attempt itself.
                cursor.c.Save();
                state = state & (~1u);
                itemsDefault=t4;
                cursor.c.Save();
                f0 = cursor.c.CreateFragment();
                t3 = StarNamedExprs(f0);
                // When the trailing items match, the tuple is returned at once with them, and the
                // fallback below is skipped.
                if (!MatcherOps.MλIsFail(t3)) {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    t4 = t3;
                    cursor.c.SyncParent();
                    return CreateTupleExprSeq(t1, t2, t4);
                }
                // The failed item attempt is undone, and control falls out of the block to the
                // no-items fallback.
                cursor.c.Rollback();
            }
            else {
                return null;
            }
            // Reached only when the items after the comma failed. The cursor is restored to just
            // after the comma and the default items are used, so a, becomes CreateTupleExprSeq(a,
            // comma token, default items), with any following tokens left to the caller.
            if ((state & 1) == 0) {
                state = state | 1u;
                cursor.c.Restore();
                t4=itemsDefault;
                cursor.c.SyncParent();
                return CreateTupleExprSeq(t1, t2, t4);
            }
            cursor.c.Rollback();
            cursor.c.Reset(r);
            return null;
        }
    }
}
