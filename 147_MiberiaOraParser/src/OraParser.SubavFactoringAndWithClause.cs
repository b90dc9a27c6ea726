/*
 * Parses Oracle-specific SQL rules as hand-written recursive-descent methods over a token cursor:
 * analytic view subqueries inside WITH, CYCLE clauses, search-order names, PL/SQL function
 * declarations and the WITH clause itself. Each method allocates a cursor from its fragment and
 * records the start index. It wraps every sub-rule call in Save, then Rollback on failure or Sync
 * and Commit on success. Optional parts are tracked by bits in a local submask, and labels jump
 * back to parse the rest of the rule without a part once it is taken as absent. Any failure resets
 * the cursor to the start and returns default, while success calls SyncParent and builds the node
 * through a Create method.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Parsers.Coco;
using static Miberia.AnsiSql.Parser.Tokens;
using static Miberia.Ora.Parser.Tokens;

namespace Miberia.Ora.Parser;

/// <summary>
/// Oracle's extended SQL parser
/// </summary>
public partial class OraParser : SqlParser
{
    #region SubAvClause

    /*
    subav_clause
        : USING name hierarchies_clause? filter_clauses? add_calcs_clause?
        ;
    */
    protected virtual OraSubAvClause? SubAvClause(in Fragment<Token> s)
    {
        var c = s.MλAlloc();
        var st = c.RootIndex;
        // Bit 0b100 stands for the hierarchies clause, 0b010 for the filter clauses and 0b001 for
        // the calcs clause; each bit is cleared just before its part is tried and set when the
        // parser falls back to parsing without it.
        uint submask = 0b0000;
        OraHierarchiesClause? eHs = default;
        OraFilterClauses? eWh = default;
        OraAddCalcsClause? eCalcs = default;

        // USING is required, so running out of tokens or meeting any other token fails the whole
        // rule with the cursor reset.
        if (!c.MoveNext())
            goto RE;
        if (!MλMatch(c.Value, _USING))
        {
            this.Failed(c.Value);
            goto RE;
        }
        this.Matched(c.Value);
        var tUSING = c.Value;

        c.Save();
        var e = this.Name(c.CreateFragment());
        if (e.IsFail())
        {
            c.Rollback();
            goto RE;
        }
        c.Sync(); c.Commit();
        var eName = e;

        // Two checkpoints are pushed: Rollback discards the inner one when HierarchiesClause
        // fails, and the outer one is the point the nohs fallback restores to.
        c.Save();
        submask &= 0b1111_1011u;
        eHs = default;

        c.Save();
        var hs = this.HierarchiesClause(c.CreateFragment());
        if (hs.IsFail())
        {
            c.Rollback();
            goto nohs;
        }
        c.Sync(); c.Commit();
        eHs = hs;

    // Reached either after a parsed hierarchies clause or from nohs once that clause is taken as
    // absent; the filter clauses use the same two-checkpoint pattern.
    dowhere:
        c.Save();
        submask &= 0b1111_1101u;
        eWh = default;

        c.Save();
        var wh = this.FilterClauses(c.CreateFragment());
        if (wh.IsFail())
        {
            c.Rollback();
            goto nowhere;
        }
        c.Sync(); c.Commit();
        eWh = wh;

    docalcs:
        c.Save();
        submask &= 0b1111_1110u;
        eCalcs = default;

        c.Save();
        var row = this.AddCalcsClause(c.CreateFragment());
        if (row.IsFail())
        {
            c.Rollback();
        }
        else
        {
            c.Sync();
            c.Commit();
            eCalcs = row;
            goto R1;
        }

        // A failed calcs clause still lets the rule succeed: the bit is set, the cursor restored
        // to before the attempt and the node built with null calcs.
        if ((submask & 0b0001u) == 0)
        {
            submask |= 0b0001u;
            c.Restore();
            eCalcs = default;
            goto R1;
        }
        c.Rollback();

    // Filter clauses failed, so mark them absent, restore, and try the calcs clause. Example: for
    // USING, a name and only a calcs clause, hierarchies fail into nohs, filters fail into
    // nowhere, calcs succeed, and the node gets null hierarchies and filters.
    nowhere:
        if ((submask & 0b0010u) == 0)
        {
            submask |= 0b0010u;
            c.Restore();
            eWh = default;
            goto docalcs;
        }
        c.Rollback();

    // Hierarchies clause failed, so mark it absent, restore, and continue with the filter clauses.
    nohs:
        if ((submask & 0b0100u) == 0)
        {
            submask |= 0b0100u;
            c.Restore();
            eHs = default;
            goto dowhere;
        }
        c.Rollback();

    // Rewinding to the start index leaves the caller with no tokens consumed by this rule.
    RE:
        c.Reset(st);
        return default;

    // SyncParent hands the advanced position back to the caller's fragment before the node is
    // built.
    R1:
        c.SyncParent();
        return this.CreateSubAvClause(tUSING, eName, eHs, eWh, eCalcs);
    }

    #endregion SubAvClause

    #region SubavFactoringClause

    /*
    subav_factoring_clause
        : name ANALYTIC VIEW AS LPAR subav_clause RPAR 
        ;
   */
    protected virtual OraSubavFactoringClause? SubavFactoringClause(in Fragment<Token> s)
    {
        // Every element is required and taken in the order name, ANALYTIC, VIEW, AS, left paren,
        // subav clause, right paren; the first mismatch or end of tokens jumps to RE.
        var c = s.MλAlloc();
        var st = c.RootIndex;

        {
            c.Save();
            var e0 = this.Name(c.CreateFragment());
            if (e0.IsFail())
            {
                c.Rollback();
                goto RE;
            }
            c.Sync(); c.Commit();
            var eName = e0;

            if (!c.MoveNext())
                goto RE;
            if (!MλMatch(c.Value, Tokens._ANALYTIC))
            {
                this.Failed(c.Value);
                goto RE;
            }
            this.Matched(c.Value);
            var tCLA = c.Value;

            if (!c.MoveNext())
                goto RE;
            if (!MλMatch(c.Value, _VIEW))
            {
                this.Failed(c.Value);
                goto RE;
            }
            this.Matched(c.Value);
            var tCLV = c.Value;

            if (!c.MoveNext())
                goto RE;
            if (!MλMatch(c.Value, _AS))
            {
                this.Failed(c.Value);
                goto RE;
            }
            this.Matched(c.Value);
            var tAS = c.Value;

            if (!c.MoveNext())
                goto RE;
            if (!MλMatch(c.Value, _LPAR))
            {
                this.Failed(c.Value);
                goto RE;
            }
            this.Matched(c.Value);
            var tLPar = c.Value;

            c.Save();
            // The parenthesised body is parsed by SubAvClause, and here it must succeed even
            // though its own inner parts are optional.
            var e1 = this.SubAvClause(c.CreateFragment());
            if (e1.IsFail())
            {
                c.Rollback();
                goto RE;
            }
            c.Sync(); c.Commit();
            var eAV = e1;

            if (!c.MoveNext())
                goto RE;
            if (!MλMatch(c.Value, _RPAR))
            {
                this.Failed(c.Value);
                goto RE;
            }
            this.Matched(c.Value);
            var tRPar = c.Value;

            c.SyncParent();
            return this.CreateSubavFactoringClause(eName, tCLA, tCLV, tAS, tLPar, eAV, tRPar);
        }
    RE:
        c.Reset(st);
        return default;
    }

    #endregion SubavFactoringClause

    #region CycleClause

    /*
    cycle_clause
        : CYCLE cycle_name_list SET name TO expr DEFAULT expr
        ;
     */
    protected override SqlCycleClause? CycleClause(in Fragment<Token> s)
    {
        var c = s.MλAlloc();
        var st = c.RootIndex;

        {
            if (!c.MoveNext())
                goto RE;
            if (!MλMatch(c.Value, _CYCLE))
            {
                this.Failed(c.Value);
                goto RE;
            }
            this.Matched(c.Value);
            var t0 = c.Value;

            c.Save();
            IList<SqlName>? e1s = default;
            IList<Token>? e1f = default;
            var f1 = c.CreateFragment();
            // Parses names separated by commas, with a minimum of 1 and a maximum of int.MaxValue;
            // names land in e1s and the comma tokens in e1f, and both go to CreateCycleClause.
            if (this.Seq<SqlName, OraParser>(this, ref f1, (p, s2) => p.Name(in s2), _COMMA, ref e1s, ref e1f, false, 1, int.MaxValue).IsFail())
            {
                c.Rollback();
                goto RE;
            }
            c.Sync(); c.Commit();
            var p1s = e1s!;

            if (!c.MoveNext())
                goto RE;
            if (!MλMatch(c.Value, _SET))
            {
                this.Failed(c.Value);
                goto RE;
            }
            this.Matched(c.Value);
            var t2 = c.Value;

            c.Save();
            var e3 = this.Name(c.CreateFragment());
            if (e3.IsFail())
            {
                c.Rollback();
                goto RE;
            }
            c.Sync(); c.Commit();
            var e23 = e3;

            if (!c.MoveNext())
                goto RE;
            // _TO_ is the token matched between the SET name and the first expression.
            if (!MλMatch(c.Value, _TO_))
            {
                this.Failed(c.Value);
                goto RE;
            }
            this.Matched(c.Value);
            var t4 = c.Value;

            c.Save();
            var e5 = this.Expression(c.CreateFragment());
            if (e5.IsFail())
            {
                c.Rollback();
                goto RE;
            }
            c.Sync(); c.Commit();
            var e45 = e5;

            if (!c.MoveNext())
                goto RE;
            if (!MλMatch(c.Value, _DEFAULT))
            {
                this.Failed(c.Value);
                goto RE;
            }
            this.Matched(c.Value);
            var t6 = c.Value;

            c.Save();
            // The DEFAULT value uses the same Expression rule; the keyword tokens t0, t2, t4 and
            // t6 are passed to CreateCycleClause along with the parsed parts.
            var e7 = this.Expression(c.CreateFragment());
            if (e7.IsFail())
            {
                c.Rollback();
                goto RE;
            }
            c.Sync(); c.Commit();
            var e67 = e7;

            c.SyncParent();
            return this.CreateCycleClause(t0, p1s, e1f!, t2, e23, t4, e45, t6, e67);
        }

    RE:
        c.Reset(st);
        return default;
    }

    #endregion CycleClause

    #region SearchOrderName

    /*
    search_order_name: name ( ASC | DESC )? nulls_first_last?
     */
    protected override SqlSearchOderName? SearchOderName(in Fragment<Token> s)
    {
        var c = s.MλAlloc();
        var st = c.RootIndex;
        // Bit 0b100 records that no ordering keyword is taken, 0b010 that DESC has been tried, and
        // 0b001 that the nulls clause is taken as absent.
        uint submask = 0b0000;
        SqlNullsFirstLast? eN = default;
        Token? tO = default;

        c.Save();
        var e = this.Name(c.CreateFragment());
        if (e.IsFail())
        {
            c.Rollback();
            goto RE;
        }
        c.Sync(); c.Commit();
        var qN = e;

        c.Save();

        // With no token left after the name, the rule goes straight to the nulls clause with no
        // ordering keyword.
        if (!c.MoveNext())
        {
            c.Restore();
            submask |= 0b0100u;
            goto foraO;
        }
        submask &= 0b1111_1011u;

        submask &= 0b1111_1101u;
        // ASC is tested first; on a mismatch the same token is tested against DESC at forD without
        // advancing the cursor.
        if (!MλMatch(c.Value, _ASC))
        {
            this.Failed(c.Value);
            goto forD;
        }
        this.Matched(c.Value);
    // Reached directly for ASC or through goto for DESC; either way the matched keyword is kept in
    // tO.
    forO:
        tO = c.Value;
    // The nulls clause is optional: if NullsFirstLast fails, the bit is set, the cursor restored
    // and the element built without it.
    foraO:
        {
            c.Save();
            submask &= 0b1111_1110u;
            eN = default;

            c.Save();
            var n1 = this.NullsFirstLast(c.CreateFragment());
            if (n1.IsFail())
            {
                c.Rollback();
            }
            else
            {
                c.Sync(); c.Commit();
                eN = n1;
                goto E0;
            }

            if ((submask & 0b0000_0001) == 0)
            {
                submask |= 0b0000_0001;
                c.Restore();
                eN = default;
                goto E0;
            }
            c.Rollback();

            if ((submask & 0b0100u) != 0)
            {
                c.Rollback();
                goto RE;
            }
            else
            {
                c.Restore();
            }
        }
    // Example: for "x DESC NULLS LAST", ASC fails, DESC matches here and jumps to forO, then the
    // nulls clause parses and E0 builds the element. If neither keyword matches, bit 0b100 is set,
    // the cursor restored to after the name and tO cleared before the nulls clause is tried.
    forD:
        {
            if ((submask & 0b0010u) == 0)
            {
                submask |= 0b0010u;

                if (MλMatch(c.Value, _DESC))
                {
                    this.Matched(c.Value);
                    goto forO;
                }
                this.Failed(c.Value);
            }

            if ((submask & 0b0100u) == 0)
            {
                submask |= 0b0100u;
                c.Restore();
                tO = null;
                goto foraO;
            }
            c.Rollback();
        }
    RE:
        c.Reset(st);
        return default;

    // tO is null when no ordering keyword was taken, and eN is null when the nulls clause is
    // absent.
    E0:
        c.SyncParent();
        return this.CreateSearchElement(qN, tO, eN);
    }

    #endregion SearchOrderName

    #region PlSqlDeclaration
    /*
    pl_sql_declaration
        : pl_function_definition SCOLON
        ;
     */
    protected virtual OraPlSqlDeclaration? PlSqlDeclaration(in Fragment<Token> s)
    {
        var c = s.MλAlloc();
        var st = c.RootIndex;

        c.Save();
        var e0 = this.PlFunctionDefinition(c.CreateFragment());
        if (e0.IsFail())
        {
            c.Rollback();
            goto RE;
        }
        c.Sync(); c.Commit();
        var fd = e0;

        // The semicolon is required: reaching the end of the tokens right after the function
        // definition falls through to RE and fails the rule.
        if (c.MoveNext())
        {
            if (!MλMatch(c.Value, _SCOLON))
            {
                this.Failed(c.Value);
                goto RE;
            }
            this.Matched(c.Value);
            var tScol = c.Value;

            c.SyncParent();
            return this.CreatePlSqlFunctionDeclaration(fd, tScol);
        }
    RE:
        c.Reset(st);
        return default;
    }

    #endregion PlSqlDeclaration

    #region WithElement

    /// <summary>
    /// Tries the analytic view factoring form first; if it fails, the cursor is reset and the
    /// fragment goes to the base rule, so ordinary WITH elements are still parsed there. The
    /// OraSubavFactoringClause result is returned as a SqlWithElement.
    /// </summary>
    protected override SqlWithElement? WithElementBase(in Fragment<Token> s)
    {
        var c = s.MλAlloc();
        var st = c.RootIndex;
        OraSubavFactoringClause? wfc = default;

        c.Save();
        var e4 = this.SubavFactoringClause(c.CreateFragment());
        if (e4.IsFail())
        {
            c.Rollback();
            goto NS;
        }
        c.Sync(); c.Commit();
        wfc = e4;

        goto R1;
    // base.WithElementBase receives the original fragment s, so it starts from the same position
    // as the failed attempt.
    NS:
        c.Reset(st);
        return base.WithElementBase(s);

    R1:
        c.SyncParent();
        return wfc;
    }

    #endregion WithElement

    #region SqlWithCte
    /*
    with_clause: WITH pl_sql_declaration? with_element<,> dml_or_query
     */

    protected override SqlWithCte? WithClause(in Fragment<Token> s)
    {
        var c = s.MλAlloc();
        var st = c.RootIndex;
        // Bit 0b001 records that the PL/SQL declaration has been dropped and the rest is being
        // parsed without it.
        uint submask = 0b0000;
        OraPlSqlDeclaration? pls = default;
        IList<SqlWithElement>? e1s = default;
        IList<Token>? e1f = default;
        ISqlDml? eDml = default;

        // A missing WITH keyword fails the rule at once through E2, with no retry.
        if (!c.MoveNext())
            goto E2;
        if (!MλMatch(c.Value, _WITH))
        {
            this.Failed(c.Value);
            goto E2;
        }
        this.Matched(c.Value);
        var tWith = c.Value;

        c.Save();
        submask &= 0b1111_1110u;
        pls = default;

        c.Save();
        var e0 = this.PlSqlDeclaration(c.CreateFragment());
        if (e0.IsFail())
        {
            c.Rollback();
            goto E0;
        }
        c.Sync(); c.Commit();
        pls = e0;

    S0:
        c.Save();
        var f1 = c.CreateFragment();
        // The element list is parsed with WithElementBase and passes a minimum count of 0, where
        // the CYCLE name list passes 1.
        if (this.Seq<SqlWithElement, OraParser>(this, ref f1, (p, s2) => p.WithElementBase(in s2), _COMMA, ref e1s, ref e1f, false, 0, int.MaxValue).IsFail())
        {
            c.Rollback();
            goto E0;
        }
        c.Sync(); c.Commit();

        c.Save();
        var e2 = this.DmlOrQuery(c.CreateFragment());
        if (e2.IsFail())
        {
            c.Rollback();
            goto E0;
        }
        c.Sync(); c.Commit();
        eDml = e2;

        goto R2;

    // Any failure after WITH lands here. On the first pass the declaration is discarded, the
    // cursor restored and the elements and query parsed again from S0; a second failure resets to
    // the start. Example: if a declaration parses but the query after it fails, the retry parses
    // from just after WITH as though no declaration were there.
    E0:
        if ((submask & 0b0001u) == 0)
        {
            submask |= 0b0001u;
            c.Restore();
            pls = default;
            goto S0;
        }
        c.Rollback();

    E2:
        c.Reset(st);
        return default;

    R2:
        c.SyncParent();
        // Parts this method does not parse are passed as default to CreateWithClause; e1s and e1f
        // were filled by Seq.
        return this.CreateWithClause(default, tWith, pls, default, e1s!, e1f!, default, eDml);
    }

    #endregion SqlWithCte
}
