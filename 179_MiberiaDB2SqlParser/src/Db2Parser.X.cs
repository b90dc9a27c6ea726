/*
 * Parses several DB2 SQL grammar rules (the rule is in the comment above each method) from a token
 * fragment, using a cursor and goto-based backtracking. Each method records the root index,
 * matches keywords in order, and calls other rule methods on sub-fragments bracketed by Save with
 * Commit or Rollback. Optional parts and choices are tried with the part present, or the first
 * choice, first. Bits in the local l mark that the variant without it, or the second choice, has
 * been taken, so a retry cannot loop. On success a method calls SyncParent and passes the
 * collected tokens and nodes to a Create method; on failure it resets the cursor to the start and
 * returns null. AsCorrelationName and AsClause hand the alias to AsNameValue, passing the AS token
 * so AsNameValue can decide whether a second AS may serve as the name.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using static Miberia.AnsiSql.Parser.Tokens;
using static Miberia.DB2.Sql.Parser.Tokens;
namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser 
    {
    #pragma warning disable CS0219, CS0162, CS0164
        /**
            _FEDERATED _SQLSTATE [ _VALUE ] <Expression> [ _SQLCODE <Expression> [ _COMMA <Expression> ]... ]
            NonRecursive
        */
        protected virtual Db2SpecificContinueValue SpecificContinueValue(in Fragment<Token> s)
        {
            // r keeps the starting root index that read_fail resets to; bit 2 of l belongs to the
            // optional VALUE keyword and bit 1 to the optional SQLCODE tail.
            var c = default(CursorForFragment<Token>);
            uint l = default;
            int r = default;
            Token t = default;
            Token w = default;
            Token as_ = default;
            SqlExpr by = default;
            SqlExpr cd = default;
            Token ch = default;
            IList<SqlExpr> do_ = default;
            IList<Token> en = default;
            var fd = new { commas=en, exprs=do_, tksqlcode=ch };
            var fl = as_;
            // If no cursor can be allocated from s, the rule fails without moving anything.
            if (!s.MλAlloc(ref c)) goto read_choice_option;
            r = c.c.RootIndex;
            if (!c.c.MoveNext()) goto read_fail;
            if (!(c.c.Value?.MλMatch<RObjectType>(_FEDERATED, this) ?? false)) {{this.MλFailed(c.c.Value);} goto read_fail;}
            this.MλMatched(c.c.Value);
            t = c.c.Value;
            if (!c.c.MoveNext()) goto read_fail;
            if (!(c.c.Value?.MλMatch<RObjectType>(_SQLSTATE, this) ?? false)) {{this.MλFailed(c.c.Value);} goto read_fail;}
            this.MλMatched(c.c.Value);
            w = c.c.Value;
            // The saved point after SQLSTATE is what match_option_fail restores to. At end of
            // input, bit 2 is set at once, so VALUE counts as already skipped and is never
            // retried.
            c.c.Save();
            if (!c.c.MoveNext()) l |= 2u;
            else {
                l &= ~2u;
                // fl snapshots as_ so that the pass without VALUE can clear any VALUE token
                // matched on the first pass.
                fl=as_;
                // For FEDERATED SQLSTATE 'x' SQLCODE 5, 6, VALUE misses on 'x'; bit 2 is still
                // clear, so match_option_fail restores and parses 'x' as the expression.
                if (!(c.c.Value?.MλMatch<RObjectType>(_VALUE, this) ?? false)) {{
                this.MλFailed(c.c.Value);
                goto match_option_fail;}}
                this.MλMatched(c.c.Value);
                as_ = c.c.Value;
            }
        // Reached after VALUE or with VALUE skipped. A failing Expression after a matched VALUE
        // also goes to match_option_fail, so the input is reparsed with VALUE treated as absent.
        match_option:
            c.c.Save();
            by = this.Expression(c.c.CreateFragment());
            if (by.MλIsFail()) {{
                c.c.Rollback();
                goto match_option_fail;}}
            c.c.Sync();
            c.c.Commit();
            cd = by;
            c.c.Save();
            // If the expression ends the input, the node is built with no SQLCODE part.
            if (!c.c.MoveNext()) {{
                l |= 1u;
                goto opt_2;}}
            else {
                l &= ~1u;
                // fd snapshots commas, expressions and the SQLCODE token before the tail is tried,
                // so plus_option can undo partial results.
                fd = new{commas=en, exprs=do_, tksqlcode=ch};
                if (!(c.c.Value?.MλMatch<RObjectType>(_SQLCODE, this) ?? false)) {{
                this.MλFailed(c.c.Value);
                goto plus_option;}}
                this.MλMatched(c.c.Value);
                ch = c.c.Value;
                c.c.Save();
                // Seq gathers COMMA-separated Expressions into do_ and separators into en, with
                // bounds 1 and int.MaxValue, so SQLCODE must be followed by at least one
                // expression.
                if (!base.Seq<SqlExpr, Db2Parser>(this, c.c.CreateFragment(), (p, f) => p.Expression(in f), _COMMA, ref do_, ref en, false, 1, int.MaxValue).MλIsFail()) {{
                    c.c.Sync();
                    c.c.Commit();
                    goto opt_2;}}
                c.c.Rollback();
            }
            plus_option:
            if ((l & 1u) == 0u) {{
                c.c.Restore();
                l |= 1u;
                en = fd.commas;
                do_ = fd.exprs;
                ch = fd.tksqlcode;
                goto opt_2;}}
            c.c.Rollback();
            match_option_fail:
            if ((l & 2u) == 0) {{
                c.c.Restore();
                l |= 2u;
                as_ = fl;
                goto match_option;}}
            c.c.Rollback();
            read_fail:
            c.c.Reset(r);
            return null;
        opt_2:
            c.c.SyncParent();
            // Arguments are FEDERATED, SQLSTATE, the VALUE token or null, the expression, and the
            // SQLCODE token with its expression and comma lists, which are null when absent.
            return CreateSpecificContinueValue(t, w, as_, cd, ch, do_, en);
        read_choice_option:
            return null;
        }
        /**
            _LATERAL [ <ContinueHandler> ] <SubQuery> <SeqTableFactorOption>
            NonRecursive
        */
        protected override SqlLateralTableFactor LateralTableFactor(in Fragment<Token> s)
        {
            // Bit 1 of l marks the pass without ContinueHandler; do_ holds the as_ value to put
            // back for that pass.
            var c = default(CursorForFragment<Token>);
            uint l = default;
            int r = default;
            Token t = default;
            Db2ContinueHandler w = default;
            Db2ContinueHandler as_ = default;
            SqlSubQuery by = default;
            SqlSubQuery cd = default;
            IList<ISqlTableFactorOption> ch = default;
            var do_ = as_;
            if (!s.MλAlloc(ref c)) goto read_choice_option;
            r = c.c.RootIndex;
            if (!c.c.MoveNext()) goto read_fail;
            if (!(c.c.Value?.MλMatch<RObjectType>(_LATERAL, this) ?? false)) {{this.MλFailed(c.c.Value);} goto read_fail;}
            this.MλMatched(c.c.Value);
            t = c.c.Value;
            // The outer Save is the point match_option_fail restores to for the retry; the inner
            // Save brackets the ContinueHandler call.
            c.c.Save();
            l &= ~1u;
            do_=as_;
            c.c.Save();
            w = this.ContinueHandler(c.c.CreateFragment());
            // A missing handler goes straight to the retry, which parses the subquery right after
            // LATERAL.
            if (w.MλIsFail()) {{
                c.c.Rollback();
                goto match_option_fail;}}
            c.c.Sync();
            c.c.Commit();
            as_ = w;
        // SubQuery and then SeqTableFactorOption must both match. If either fails, even after a
        // handler matched, control goes to match_option_fail, which retries once without the
        // handler.
        opt_1:
            c.c.Save();
            by = this.SubQuery(c.c.CreateFragment());
            if (by.MλIsFail()) c.c.Rollback();
            else {
                c.c.Sync();
                c.c.Commit();
                cd = by;
                c.c.Save();
                if (!this.SeqTableFactorOption(c.c.CreateFragment(), out ch).MλIsFail()) {{
                    c.c.Sync();
                    c.c.Commit();
                    goto opt_2;}}
                c.c.Rollback();
            }
        match_option_fail:
            if ((l & 1u) == 0) {{
                l |= 1u;
                c.c.Restore();
                as_ = do_;
                goto opt_1;}}
            c.c.Rollback();
        read_fail:
            c.c.Reset(r);
            return null;
        opt_2:
            c.c.SyncParent();
            // as_ is null when the handler was skipped; ch holds the table-factor options from
            // SeqTableFactorOption.
            return CreateLateralTableFactor(t, as_, cd, ch);
        read_choice_option:
            return null;
        }
        /**
            _ROW _CHANGE ( _TIMESTAMP | _TOKEN ) _FOR <Name>
            NonRecursive
        */
        protected virtual Db2RowChangeExpression RowChangeExpression(in Fragment<Token> s)
        {
            // Bit 1 of l records that the TOKEN choice has been tried after TIMESTAMP.
            var c = default(CursorForFragment<Token>);
            uint l = default;
            int r = default;
            Token t = default;
            Token w = default;
            Token as_ = default;
            Token by = default;
            SqlName cd = default;
            SqlName ch = default;
            if (!s.MλAlloc(ref c)) goto read_choice_option;
            r = c.c.RootIndex;
            if (!c.c.MoveNext()) goto read_fail;
            if (!(c.c.Value?.MλMatch<RObjectType>(_ROW, this) ?? false)) {{this.MλFailed(c.c.Value);} goto read_fail;}
            this.MλMatched(c.c.Value);
            t = c.c.Value;
            if (!c.c.MoveNext()) goto read_fail;
            if (!(c.c.Value?.MλMatch<RObjectType>(_CHANGE, this) ?? false)) {{this.MλFailed(c.c.Value);} goto read_fail;}
            this.MλMatched(c.c.Value);
            w = c.c.Value;
            if (!c.c.MoveNext()) goto read_fail;
            // The Save marks the keyword after CHANGE. A TIMESTAMP miss jumps straight to the
            // TOKEN check on the same token.
            c.c.Save();
            l &= ~1u;
            if (!(c.c.Value?.MλMatch<RObjectType>(_TIMESTAMP, this) ?? false)) {{this.MλFailed(c.c.Value);} goto opt_2;}
            this.MλMatched(c.c.Value);
        // Shared tail for both choices: by keeps whichever keyword matched, and FOR and a Name
        // must follow.
        match_option:
            by = c.c.Value;
            if (c.c.MoveNext()) {
            if (!(c.c.Value?.MλMatch<RObjectType>(_FOR, this) ?? false)) this.MλFailed(c.c.Value);
            else {
                this.MλMatched(c.c.Value);
                as_ = c.c.Value;
                c.c.Save();
                cd = this.Name(c.c.CreateFragment());
                if (cd.MλIsFail()) c.c.Rollback();
                else {
                    c.c.Sync();
                    c.c.Commit();
                    ch = cd;
                    goto opt_4;}}}
            // A FOR or Name failure restores to the saved keyword position and tries TOKEN. After
            // a matched TIMESTAMP that check misses too, and the rule fails.
            c.c.Restore();
        opt_2:
            if ((l & 1u) == 0) {{
                l |= 1u;
                if (!(c.c.Value?.MλMatch<RObjectType>(_TOKEN, this) ?? false)) this.MλFailed(c.c.Value);
                else {
                this.MλMatched(c.c.Value);
                goto match_option;}}}
            c.c.Rollback();
            read_fail:
            c.c.Reset(r);
            return null;
        opt_4:
            c.c.SyncParent();
            // For ROW CHANGE TOKEN FOR x: t=ROW, w=CHANGE, by=TOKEN, as_=FOR, and ch is the name
            // x.
            return CreateRowChangeExpression(t, w, by, as_, ch);
        read_choice_option:
            return null;
        }
        /**
            [ _AS ] <AsNameValue> [ <ColumnList> ]
            NonRecursive
        */
        protected override SqlAsCorrelationName AsCorrelationName(in Fragment<Token> s)
        {
            // Bit 2 of l covers the optional AS and bit 1 the optional column list. do_ and ch
            // keep the earlier t and by values to put back on the passes without them.
            var c = default(CursorForFragment<Token>);
            uint l = default;
            int r = default;
            Token t = default;
            SqlName w = default;
            SqlName as_ = default;
            Db2ColumnList by = default;
            Db2ColumnList cd = default;
            var ch = by;
            var do_ = t;
            // Allocation failure returns null without resetting anything.
            if (!s.MλAlloc(ref c)) goto opt_4;
            r = c.c.RootIndex;
            c.c.Save();
            // At end of input, bit 2 is set so no retry without AS happens.
            if (!c.c.MoveNext()) l |= 2u;
            else {
                l &= ~2u;
                do_=t;
                if (!(c.c.Value?.MλMatch<RObjectType>(_AS, this) ?? false)) {{this.MλFailed(c.c.Value);} goto opt_2;}
                this.MλMatched(c.c.Value);
                t = c.c.Value;
            }
        match_option:
            c.c.Save();
            // AsNameValue gets the AS token, or null on the pass without AS, and that decides
            // whether a following AS may be the alias.
            w = this.AsNameValue(t, c.c.CreateFragment());
            if (w.MλIsFail()) {{
                c.c.Rollback();
                goto opt_2;}}
            c.c.Sync();
            c.c.Commit();
            as_ = w;
            c.c.Save();
            // The column list is optional. When it is absent, the already parsed alias is still
            // kept.
            l &= ~1u;
            ch=by;
            c.c.Save();
            cd = this.ColumnList(c.c.CreateFragment());
            if (cd.MλIsFail()) c.c.Rollback();
            else {{
                c.c.Sync();
                c.c.Commit();
                by = cd;
                goto opt_L2;}}
            // Reached when the column list is absent; this path restores and jumps to build the
            // node without it.
            read_simple_option:
            if ((l & 1u) == 0) {{
                l |= 1u;
                c.c.Restore();
                by=ch;
                goto opt_L2;}}
            c.c.Rollback();
            opt_2:
            if ((l & 2u) == 0) {{
                c.c.Restore();
                l |= 2u;
                t = do_;
                goto match_option;}}
            c.c.Rollback();
            c.c.Reset(r);
            goto opt_4;
        opt_L2:
            c.c.SyncParent();
            // t is null when no AS was used, and by is null when there was no column list.
            return CreateAsCorrelationName(t, as_, by);
        opt_4:
            return null;
        }
        /**
            [ _AS ] <AsNameValue>
            NonRecursive
        */
        protected override SqlAsClause AsClause(in Fragment<Token> s)
        {
            // Same AS-then-alias backtracking as AsCorrelationName, without a column list; by
            // holds the value t is put back to on the pass without AS.
            var c = default(CursorForFragment<Token>);
            uint l = default;
            int r = default;
            Token t = default;
            SqlName w = default;
            SqlName as_ = default;
            var by = t;
            if (!s.MλAlloc(ref c)) goto read_choice_option;
            r = c.c.RootIndex;
            c.c.Save();
            if (!c.c.MoveNext()) l |= 1u;
            else {
                l &= ~1u;
                by=t;
                if (!(c.c.Value?.MλMatch<RObjectType>(_AS, this) ?? false)) {{this.MλFailed(c.c.Value);} goto opt_1;}
                this.MλMatched(c.c.Value);
                t = c.c.Value;
            }
        match_option:
            c.c.Save();
            w = this.AsNameValue(t, c.c.CreateFragment());
            // A failed alias falls to opt_1, which retries once without AS, or resets to r and
            // fails once that pass is used.
            if (w.MλIsFail()) c.c.Rollback();
            else {{
                c.c.Sync();
                c.c.Commit();
                as_ = w;
                goto opt_2;}}
        opt_1:
            if ((l & 1u) == 0) {{
                c.c.Restore();
                l |= 1u;
                t = by;
                goto match_option;}}
            c.c.Rollback();
            c.c.Reset(r);
            return null;
        opt_2:
            c.c.SyncParent();
            return CreateAsClause(t, as_);
        read_choice_option:
            return null;
        }
        /**
            _GROUP _BY                     : no name
            _OFFSET ? ( _ROW | _ROWS )     : no name
            _AS (after a preceding _AS)    : the second _AS is the name
            <Name>
        */
        protected virtual SqlName AsNameValue(Token tkas, in Fragment<Token> s)
        {
            // Tries four alternatives in order. Each allocates a fresh cursor from s and resets to
            // r on a miss. The first three return at once, and only the last parses an ordinary
            // name.
            var c = default(CursorForFragment<Token>);
            uint l = default;
            int r = default;
            Token t = default;
            Token w = default;
            Token as_ = default;
            SqlName by = default;
            SqlName cd = default;
            if (s.MλAlloc(ref c)) {
                r = c.c.RootIndex;
                if (c.c.MoveNext()) {
                if (!(c.c.Value?.MλMatch<RObjectType>(_GROUP, this) ?? false)) this.MλFailed(c.c.Value);
                else {
                    this.MλMatched(c.c.Value);
                    // The item at relative offset 1 after GROUP must be BY. The result is null,
                    // the same value a miss gives, so GROUP BY is never taken as an alias.
                    if (c.c.GetRelativeItem(1, ref t)) {
                    if (!(t?.MλMatch<RObjectType>(_BY, this) ?? false)) this.MλFailed(t);
                    else {
                        this.MλMatched(t);
                        goto group_by;}}}}}
            c.c.Reset(r);
            goto offset_option;
        group_by:
            c.c.SyncParent();
            return null;
        offset_option:
            if (!s.MλAlloc(ref c)) goto offset_fail;
            r = c.c.RootIndex;
            if (!c.c.MoveNext()) goto offset_fail;
            c.c.Save();
            if (!(c.c.Value?.MλMatch<RObjectType>(_OFFSET, this) ?? false)) {{this.MλFailed(c.c.Value);} goto offset_rollback;}
            this.MλMatched(c.c.Value);
            // The item at relative offset 2 is checked, skipping the one token after OFFSET: in
            // OFFSET 10 ROWS, w is ROWS. Too few items goes to offset_rollback.
            if (!c.c.GetRelativeItem(2, ref w)) goto offset_rollback;
            l &= ~1u;
            if (!(w?.MλMatch<RObjectType>(_ROW, this) ?? false)) this.MλFailed(w);
            else {{
                this.MλMatched(w);
                goto offset_rows;}}
            // ROWS is tried when ROW did not match; a match of either returns null, so the OFFSET
            // clause is not read as an alias.
            if ((l & 1u) == 0) {{
                l |= 1u;
                if (!(w?.MλMatch<RObjectType>(_ROWS, this) ?? false)) this.MλFailed(w);
                else {
                this.MλMatched(w);
                goto offset_rows;}}}
        offset_rollback:
            c.c.Rollback();
        offset_fail:
            c.c.Reset(r);
            goto as_option;
        offset_rows:
            c.c.SyncParent();
            return null;
        as_option:
            if (s.MλAlloc(ref c)) {
                r = c.c.RootIndex;
                if (c.c.MoveNext()) {
                if (!(c.c.Value?.MλMatch<RObjectType>(_AS, this) ?? false)) this.MλFailed(c.c.Value);
                else {
                    this.MλMatched(c.c.Value);
                    as_ = c.c.Value;
                    // AS is the name only when the caller already matched an AS (tkas not null):
                    // in x AS AS, the second AS becomes a simple name. Otherwise control falls
                    // through to the Name parse.
                    if (tkas is not null) goto as_name;}}}
            c.c.Reset(r);
            goto name_option;
        as_name:
            c.c.SyncParent();
            return CreateSimpleName(as_);
        name_option:
            if (s.MλAlloc(ref c)) {
                r = c.c.RootIndex;
                c.c.Save();
                by = this.Name(c.c.CreateFragment(), NamesValidation);
                if (by.MλIsFail()) c.c.Rollback();
                else {
                    c.c.Sync();
                    c.c.Commit();
                    cd = by;
                    goto name_value;}}
            // No alternative matched, so the cursor is reset and null is returned.
            c.c.Reset(r);
            return null;
        name_value:
            c.c.SyncParent();
            return cd;
        }
    #pragma warning restore
    }
}
