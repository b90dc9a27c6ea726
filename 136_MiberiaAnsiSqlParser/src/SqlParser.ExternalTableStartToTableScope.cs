/*
 * Recursive-descent rules for CREATE EXTERNAL TABLE statements and the table-contents forms they
 * can carry. CreateExternalTable calls ExternalTableStart for the keyword prefix, then Name,
 * repeated properties, an optional TableContentsSource and repeated table options. Each rule walks
 * its own cursor over the fragment it is given. A sub-rule runs between Save and either Commit
 * (success) or Rollback (failure), and Reset(root) rewinds the whole rule when it fails. An
 * optional element is first tried as present; if a later required step then fails, a bit in b
 * records the retry and Restore re-parses from just before the element with it treated as absent.
 */
#nullable enable
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using SelveDor = Miberia.AnsiSql.AST;
using static Miberia.AnsiSql.Parser.Tokens;
using System.Collections.Generic;

namespace Miberia.AnsiSql.Parser;
public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
{
    /// <summary>
    /// Matches CREATE [OrReplace] EXTERNAL [TableScope] TABLE [IfNotExists] and builds the start
    /// node from the three keyword tokens and the optional parts that were kept, which may be null.
    /// </summary>
    protected virtual ISqlCreateTableStart? ExternalTableStart(/*allowed*/ in Fragment<Token> s) {
        CursorForFragment<Token> a;
        a = default(CursorForFragment<Token>);
        // One retry bit per optional element: 4 for OrReplace, 2 for TableScope, 1 for
        // IfNotExists. A set bit means the element has already been retried as absent, so a second
        // failure falls through to the next outer element.
        uint b = 0u;
        int root = 0;
        Token t2 = null;
        SqlOrReplace? or2 = null;
        SqlOrReplace? or_al = null;
        Token t5 = null;
        SqlTableScope? externalScope = null;
        SqlTableScope? ts_al = null;
        Token t8 = null;
        SqlIfNotExists? ine = null;
        SqlIfNotExists? ine_al = null;
        // Hold each optional's value from before its attempt, so a retry as absent can put the
        // variable back.
        SqlIfNotExists? MλLast7 = ine_al;
        SqlTableScope? MλLast8 = ts_al;
        SqlOrReplace? MλLast9 = or_al;
        if (!s.MλAlloc(ref a)) {
            goto MλL2;
        }
        root = a.c.RootIndex;
        if (!a.c.MoveNext()) {
            goto MλL5;
        }
        if (!(a.c.Value!.MλMatch(Tokens._CREATE, this))) {
            MλFailed(a.c.Value!);
            goto MλL5;
        }
        MλMatched(a.c.Value!);
        t2 = a.c.Value!;
        // This outer Save marks the position just after CREATE. Restore at MλL4 returns here when
        // OrReplace has to be dropped; the inner Save below only guards the OrReplace attempt
        // itself.
        a.c.Save();
        b &=4294967291u;
        MλLast9 = or_al;
        a.c.Save();
        {    var seq=a.c.CreateFragment();or2=OrReplace(in seq);}
        // When OrReplace fails, jumping to MλL4 sets bit 4 and resumes at MλL0 from the position
        // after CREATE, so input without OR REPLACE still parses.
        if (MatcherOps.MλIsFail(or2)) {
            a.c.Rollback();
            goto MλL4;
        }
        a.c.Sync();
        a.c.Commit();
        or_al=or2;
        // Also entered from MλL4 on a retry. EXTERNAL must follow, whether or not OrReplace was
        // kept.
        MλL0:;
        if (!a.c.MoveNext()) {
            goto MλL4;
        }
        if (!(a.c.Value!.MλMatch(Tokens._EXTERNAL, this))) {
            MλFailed(a.c.Value!);
            goto MλL4;
        }
        MλMatched(a.c.Value!);
        t5 = a.c.Value!;
        a.c.Save();
        b &=4294967293u;
        MλLast8 = ts_al;
        a.c.Save();
        {    var seq=a.c.CreateFragment();externalScope=TableScope(in seq);}
        if (MatcherOps.MλIsFail(externalScope)) {
            a.c.Rollback();
            goto MλL3;
        }
        a.c.Sync();
        a.c.Commit();
        ts_al=externalScope;
        MλL1:;
        if (!a.c.MoveNext()) {
            goto MλL3;
        }
        if (!(a.c.Value!.MλMatch(Tokens._TABLE, this))) {
            MλFailed(a.c.Value!);
            goto MλL3;
        }
        MλMatched(a.c.Value!);
        t8 = a.c.Value!;
        a.c.Save();
        b &=4294967294u;
        MλLast7 = ine_al;
        a.c.Save();
        {    var seq=a.c.CreateFragment();ine=IfNotExists(in seq);}
        // IfNotExists is the last element, so both of its outcomes return a node; on failure the
        // retry at MλL2 only restores the position after TABLE and leaves ine_al null.
        if (MatcherOps.MλIsFail(ine)) {
            a.c.Rollback();
        } else {
            a.c.Sync();
            a.c.Commit();
            ine_al=ine;
            goto MλL6;
        }
        MλL2:;
        if ((b &1u)==0u) {
            b|=1u;
            a.c.Restore();
            ine_al = MλLast7;
            goto MλL6;
        }
        a.c.Rollback();
        // Reached when EXTERNAL-scope or TABLE parsing fails. On the first visit it retries from
        // just after EXTERNAL with no scope; on the second it rolls back the outer save and
        // escalates to the OrReplace retry.
        MλL3:;
        if ((b &2u)==0u) {
            b|=2u;
            a.c.Restore();
            ts_al = MλLast8;
            goto MλL1;
        }
        a.c.Rollback();
        // Example: "CREATE OR REPLACE EXTERNAL TABLE" parses straight through. If OrReplace
        // matched but EXTERNAL does not follow, the first visit here retries without OrReplace. A
        // second failure ends with Reset(root) and null.
        MλL4:;
        if ((b &4u)==0u) {
            b|=4u;
            a.c.Restore();
            or_al = MλLast9;
            goto MλL0;
        }
        a.c.Rollback();
        MλL5:;
        a.c.Reset(root);
        goto MλL7;
        MλL6:;
        a.c.SyncParent();
        return CreateExternalTableStart(t2, or_al, t5, ts_al, t8, ine_al);
        MλL7:;
        return null;
    }
    /// <summary>
    /// Top-level rule for a CREATE EXTERNAL TABLE statement. Once the start prefix has matched, any
    /// later failure does not simply return null: it tries error recovery, which can yield a
    /// partial SqlCreateExternalTable.
    /// </summary>
    protected virtual ISqlDdl? CreateExternalTable(/*allowed*/ in Fragment<Token> s, bool isNested) {
        bool canRecover = false;
        CursorForFragment<Token> a;
        a = default(CursorForFragment<Token>);
        uint b = 0u;
        int root = 0, end0 = 0;
        ISqlCreateTableStart? start = null;
        ISqlCreateTableStart? sqlCreateTableStart = null;
        SqlName? name = null;
        SqlName? sqlName = null;
        ISqlCreateTableProperty? option = null;
        System.Collections.Generic.IList<ISqlCreateTableProperty>? options = null;
        Slice<Token> options_al = default(Slice<Token>);
        ISqlTableContentsSource? cs = null;
        ISqlTableContentsSource? cs_al= null;
        ISqlCreateTableOption? option2 = null;
        System.Collections.Generic.IList<ISqlCreateTableOption>? options2 = null;
        int MλCount2 = 0;
        ISqlTableContentsSource? MλLast12 = cs_al;
        int MλCount3 = 0;
        if (!s.MλAlloc(ref a)) {
            goto MλL1;
        }
        root = a.c.RootIndex;
        a.c.Save();
        {    var seq=a.c.CreateFragment();start=ExternalTableStart(in seq);}
        if (MatcherOps.MλIsFail(start)) {
            a.c.Rollback();
            goto MλL2;
        }
        a.c.Sync();
        a.c.Commit();
        sqlCreateTableStart=start;
        // From here on, failures are treated as a malformed external table statement and routed to
        // TryRecover at MλL5. Before this point a failure returns null, so other statement rules
        // can try.
        canRecover = true;
        if (!canRecover) {
            goto MλL2;
        }
        a.c.Save();
        {    var seq=a.c.CreateFragment();name=Name(in seq);}
        if (MatcherOps.MλIsFail(name)) {
            a.c.Rollback();
            goto MλL2;
        }
        a.c.Sync();
        a.c.Commit();
        sqlName=name;
        // Each loop pass adds one matched property. The count is updated only after a successful
        // add, so SetLength at MλL3 trims options back to the entries that fully matched.
        MλCount2 = (options == null ? 0 : options.Count);
        for (;;) {
            a.c.Save();
            {    var seq=a.c.CreateFragment();option=PropertiesOptions(in seq);}
            if (MatcherOps.MλIsFail(option)) {
                a.c.Rollback();
                goto MλL3;
            }
            a.c.Sync();
            a.c.Commit();
            MatcherOps.AddBinding(ref options, option);
            MλCount2 = (options == null ? 0 : options.Count);
        }
        MλL3:;
        MatcherOps.SetLength(options, MλCount2);
        // Marks the root position just past the properties; CreateSlice at MλL0 uses it after the
        // contents source has been tried.
        end0 = a.c.RootIndex + 1;
        a.c.Save();
        b &=4294967294u;
        MλLast12 = cs_al;
        // The contents source is optional. On failure MλL1 sets bit 1, restores the position after
        // the properties and continues at MλL0 with cs_al null.
        a.c.Save();
        {    var seq=a.c.CreateFragment();cs=TableContentsSource(in seq);}
        if (MatcherOps.MλIsFail(cs)) {
            a.c.Rollback();
            goto MλL1;
        }
        a.c.Sync();
        a.c.Commit();
        cs_al=cs;
        MλL0:;
        a.c.CreateSlice(end0, ref options_al);
        // With EnforceExternalTableColumns set, a missing contents source fails the statement.
        // Trace: TableContentsSource fails, MλL1 retries with cs_al null, this test is false, MλL1
        // now finds bit 1 set, and control reaches Reset(root) and TryRecover. With the flag
        // clear, cs_al may stay null.
        if (((this.EnforceExternalTableColumns) && (cs_al != null)) || (!this.EnforceExternalTableColumns)) {
            MλCount3 = (options2 == null ? 0 : options2.Count);
            for (;;) {
                a.c.Save();
                {    var seq=a.c.CreateFragment();option2=CreateTableOptions(in seq, !isNested);}
                if (MatcherOps.MλIsFail(option2)) {
                    a.c.Rollback();
                    break;
                }
                a.c.Sync();
                a.c.Commit();
                MatcherOps.AddBinding(ref options2, option2);
                MλCount3 = (options2 == null ? 0 : options2.Count);
            }
            MatcherOps.SetLength(options2, MλCount3);
            goto MλL4;
        }
        MλL1:;
        if ((b &1u)==0u) {
            b|=1u;
            a.c.Restore();
            cs_al = MλLast12;
            goto MλL0;
        }
        a.c.Rollback();
        MλL2:;
        a.c.Reset(root);
        goto MλL5;
        MλL4:;
        a.c.SyncParent();
        return CreateExternalTable(sqlCreateTableStart, sqlName, options, cs_al, options2);
        MλL5:;
        SqlCreateExternalTable? rcv = null;
        SqlCreateExternalTable? MλLast13 = null;
        // The recovery path is only tried after the start prefix matched. It rescans the original
        // fragment s with CreateExternalTableRecovery. If recovery also fails, the result is null.
        if (canRecover) {
            rcv = TryRecover(in s, CreateExternalTableRecovery, SqlCreateExternalTable.Factory);
            if (!MatcherOps.MλIsFail(rcv)) {
                MλLast13 = rcv;
                return MλLast13;
            }
        }
        return null;
    }
    /// <summary>
    /// Ordered choice between a LIKE clause, an AS subquery clause and a parenthesized element
    /// list. The first alternative that matches is returned, so a LIKE form never reaches the later
    /// rules. Returns null when none match.
    /// </summary>
    protected virtual ISqlTableContentsSource? TableContentsSource(/*allowed*/ in Fragment<Token> s) {
        CursorForFragment<Token> a;
        a = default(CursorForFragment<Token>);
        int root = 0;
        SqlTableLikeClause? like = null;
        SqlTableLikeClause? like_al = null;
        if (s.MλAlloc(ref a)) {
            root = a.c.RootIndex;
            a.c.Save();
            {    var seq=a.c.CreateFragment();like=LikeClause(in seq);}
            if (MatcherOps.MλIsFail(like)) {
                a.c.Rollback();
            } else {
                a.c.Sync();
                a.c.Commit();
                like_al=like;
                goto MλL0;
            }
        }
        a.c.Reset(root);
        goto MλL1;
        MλL0:;
        a.c.SyncParent();
        return like_al;
        MλL1:;
        SqlAsSubqueryClause? subq = null;
        SqlAsSubqueryClause? subq_al = null;
        // Each alternative allocates the cursor afresh from s, so it starts at the fragment's
        // beginning, not where the previous attempt stopped.
        if (s.MλAlloc(ref a)) {
            root = a.c.RootIndex;
            a.c.Save();
            {    var seq=a.c.CreateFragment();subq=AsSubqueryClause(in seq);}
            if (MatcherOps.MλIsFail(subq)) {
                a.c.Rollback();
            } else {
                a.c.Sync();
                a.c.Commit();
                subq_al=subq;
                goto MλL2;
            }
        }
        a.c.Reset(root);
        goto MλL3;
        MλL2:;
        a.c.SyncParent();
        return subq_al;
        MλL3:;
        SqlTableElementList? elements = null;
        SqlTableElementList? elements_al = null;
        if (s.MλAlloc(ref a)) {
            root = a.c.RootIndex;
            a.c.Save();
            {    var seq=a.c.CreateFragment();elements=TableElementList(in seq);}
            if (MatcherOps.MλIsFail(elements)) {
                a.c.Rollback();
            } else {
                a.c.Sync();
                a.c.Commit();
                elements_al=elements;
                goto MλL4;
            }
        }
        a.c.Reset(root);
        goto MλL5;
        MλL4:;
        a.c.SyncParent();
        return elements_al;
        MλL5:;
        return null;
    }
    /// <summary>
    /// Matches "(" element {"," element} ")" and returns the elements together with the comma
    /// tokens collected in seps.
    /// </summary>
    protected virtual SqlTableElementList? TableElementList(/*allowed*/ in Fragment<Token> s) {
        CursorForFragment<Token> a;
        a = default(CursorForFragment<Token>);
        int root = 0;
        Token t10 = null;
        System.Collections.Generic.IList<ISqlTableElement>? elems = null;
        System.Collections.Generic.IList<Token>? seps = null;
        Token t13 = null;
        if (s.MλAlloc(ref a)) {
            root = a.c.RootIndex;
            if (a.c.MoveNext()) {
                if (!(a.c.Value!.MλMatch(Tokens._LPAR, this))) {
                    MλFailed(a.c.Value!);
                } else {
                    MλMatched(a.c.Value!);
                    t10 = a.c.Value!;
                    // Seq requires at least one element (minimum 1, maximum int.MaxValue). Each
                    // element goes through FirstTableElement, which has its own column-definition
                    // recovery.
                    a.c.Save();
                    {    var seq=a.c.CreateFragment();if (MatcherOps.MλIsFail(Seq(
                                this,
                                ref seq,
                                (SqlParser p, Fragment<Token> s2) => p.FirstTableElement(in s2),
                                Tokens._COMMA,
                                ColumnDefinitionRecovery,
                                SqlColumnDefinition.Factory,
                                ref elems,
                                ref seps, false, 1, int.MaxValue))) goto MλL1;}
                    a.c.Sync();
                    // Seq can report success while leaving elems in a failed state; this check
                    // rolls back in that case too.
                    if ((MatcherOps.MλIsFail(elems))) {
                        goto MλL1;
                    }
                    a.c.Commit();
                    // Past the Commit, a missing or wrong closing token falls through to MλL0,
                    // which resets to root without a Rollback, since the element save has already
                    // been committed.
                    if (a.c.MoveNext()) {
                        if (!(a.c.Value!.MλMatch(Tokens._RPAR, this))) {
                            MλFailed(a.c.Value!);
                        } else {
                            MλMatched(a.c.Value!);
                            t13 = a.c.Value!;
                            goto MλL2;
                        }
                    }
                }
            }
        }
        MλL0:;
        a.c.Reset(root);
        goto MλL3;
        MλL1:;
        a.c.Rollback();
        goto MλL0;
        MλL2:;
        a.c.SyncParent();
        return CreateSqlTableElementList(t10, elems, seps, t13);
        MλL3:;
        return null;
    }
    /// <summary>
    /// Parses one table element. If TableElement fails, ColumnDefinitionRecovery is applied to the
    /// original fragment instead, so a malformed entry can still become a SqlColumnDefinition node.
    /// </summary>
    protected virtual ISqlTableElement? FirstTableElement(/*allowed*/ in Fragment<Token> s) {
        CursorForFragment<Token> a;
        a = default(CursorForFragment<Token>);
        int root = 0;
        ISqlTableElement? ste = null;
        ISqlTableElement? ste_al = null;
        if (s.MλAlloc(ref a)) {
            root = a.c.RootIndex;
            a.c.Save();
            {    var seq=a.c.CreateFragment();ste=TableElement(in seq);}
            if (MatcherOps.MλIsFail(ste)) {
                a.c.Rollback();
            } else {
                a.c.Sync();
                a.c.Commit();
                ste_al=ste;
                goto MλL0;
            }
        }
        a.c.Reset(root);
        goto MλL1;
        MλL0:;
        a.c.SyncParent();
        return ste_al;
        MλL1:;
        SqlColumnDefinition? col = null;
        SqlColumnDefinition? col_al = null;
        col = TryRecover(in s, ColumnDefinitionRecovery, SqlColumnDefinition.Factory);
        if (!MatcherOps.MλIsFail(col)) {
            col_al=col;
            return col_al;
        }
        return null;
    }
    /// <summary>
    /// Matches [ColumnNameList] AS SubQuery [DataFillingOption]. The column list is tried first and
    /// dropped on retry if AS or the subquery does not follow.
    /// </summary>
    protected virtual SqlAsSubqueryClause? AsSubqueryClause(/*allowed*/ in Fragment<Token> s) {
        CursorForFragment<Token> a;
        a = default(CursorForFragment<Token>);
        uint b = 0u;
        int root = 0;
        SqlColumnNameList? cn = null;
        SqlColumnNameList? cn_al = null;
        Token t18 = null;
        SqlSubQuery? subquery = null;
        SqlSubQuery? sqlSubQuery = null;
        SqlDataFillingOption? dfo = null;
        SqlDataFillingOption? dfo_al = null;
        SqlDataFillingOption? MλLast14 = dfo_al;
        SqlColumnNameList? MλLast15 = cn_al;
        if (!s.MλAlloc(ref a)) {
            goto MλL1;
        }
        root = a.c.RootIndex;
        a.c.Save();
        // Bit 2 guards the column-list retry and bit 1 guards the data-filling option, with the
        // same retry-once scheme as ExternalTableStart.
        b &=4294967293u;
        MλLast15 = cn_al;
        a.c.Save();
        {    var seq=a.c.CreateFragment();cn=ColumnNameList(in seq);}
        if (MatcherOps.MλIsFail(cn)) {
            a.c.Rollback();
            goto MλL2;
        }
        a.c.Sync();
        a.c.Commit();
        cn_al=cn;
        MλL0:;
        if (!a.c.MoveNext()) {
            goto MλL2;
        }
        if (!(a.c.Value!.MλMatch(Tokens._AS, this))) {
            MλFailed(a.c.Value!);
            goto MλL2;
        }
        MλMatched(a.c.Value!);
        t18 = a.c.Value!;
        a.c.Save();
        {    var seq=a.c.CreateFragment();subquery=SubQuery(in seq);}
        if (MatcherOps.MλIsFail(subquery)) {
            a.c.Rollback();
            goto MλL2;
        }
        a.c.Sync();
        a.c.Commit();
        sqlSubQuery=subquery;
        a.c.Save();
        b &=4294967294u;
        MλLast14 = dfo_al;
        a.c.Save();
        {    var seq=a.c.CreateFragment();dfo=DataFillingOption(in seq);}
        if (MatcherOps.MλIsFail(dfo)) {
            a.c.Rollback();
        } else {
            a.c.Sync();
            a.c.Commit();
            dfo_al=dfo;
            goto MλL3;
        }
        // DataFillingOption is trailing, so its retry at MλL1 only restores the position after the
        // subquery and returns with dfo_al unchanged from before the attempt.
        MλL1:;
        if ((b &1u)==0u) {
            b|=1u;
            a.c.Restore();
            dfo_al = MλLast14;
            goto MλL3;
        }
        a.c.Rollback();
        MλL2:;
        // A failure at the column list, AS or the subquery lands here. The first visit retries
        // from the start with no column list; the second resets to root and returns null.
        if ((b &2u)==0u) {
            b|=2u;
            a.c.Restore();
            cn_al = MλLast15;
            goto MλL0;
        }
        a.c.Rollback();
        a.c.Reset(root);
        goto MλL4;
        MλL3:;
        a.c.SyncParent();
        return CreateAsSubqueryClause(cn_al, t18, sqlSubQuery, dfo_al);
        MλL4:;
        return null;
    }
    /// <summary>
    /// Thin wrapper around WithOrWithoutData that returns its node, or null when there is no match.
    /// </summary>
    protected virtual SqlDataFillingOption? DataFillingOption(/*allowed*/ in Fragment<Token> s) {
        CursorForFragment<Token> a;
        a = default(CursorForFragment<Token>);
        int root = 0;
        SqlWithOrWithoutData? wow = null;
        SqlWithOrWithoutData? wow_al = null;
        if (s.MλAlloc(ref a)) {
            root = a.c.RootIndex;
            a.c.Save();
            {    var seq=a.c.CreateFragment();wow=WithOrWithoutData(in seq);}
            if (MatcherOps.MλIsFail(wow)) {
                a.c.Rollback();
            } else {
                a.c.Sync();
                a.c.Commit();
                wow_al=wow;
                goto MλL0;
            }
        }
        a.c.Reset(root);
        goto MλL1;
        MλL0:;
        a.c.SyncParent();
        return wow_al;
        MλL1:;
        return null;
    }
    /// <summary>
    /// Matches WITH [NO] DATA, for example "WITH DATA" or "WITH NO DATA". t23 holds NO when present
    /// and is null otherwise.
    /// </summary>
    protected virtual SqlWithOrWithoutData? WithOrWithoutData(/*allowed*/ in Fragment<Token> s) {
        CursorForFragment<Token> a;
        a = default(CursorForFragment<Token>);
        uint b = 0u;
        int root = 0;
        Token t22 = null;
        Token t23 = null;
        Token t24 = null;
        Token MλLast16 = t23;
        if (!s.MλAlloc(ref a)) {
            goto MλL1;
        }
        root = a.c.RootIndex;
        if (!a.c.MoveNext()) {
            goto MλL2;
        }
        if (!(a.c.Value!.MλMatch(Tokens._WITH, this))) {
            MλFailed(a.c.Value!);
            goto MλL2;
        }
        MλMatched(a.c.Value!);
        t22 = a.c.Value!;
        a.c.Save();
        // If input ends right after WITH, bit 1 is set so NO is not retried; MλL0 then fails to
        // read DATA, MλL1 rolls back, and the rule returns null.
        if (!a.c.MoveNext()) {
            b |=1u;
        } else {
            b &=4294967294u;
            MλLast16 = t23;
            if (!(a.c.Value!.MλMatch(Tokens._NO, this))) {
                MλFailed(a.c.Value!);
                goto MλL1;
            }
            MλMatched(a.c.Value!);
            t23 = a.c.Value!;
        }
        MλL0:;
        if (a.c.MoveNext()) {
            if (!(a.c.Value!.MλMatch(Tokens._DATA, this))) {
                MλFailed(a.c.Value!);
            } else {
                MλMatched(a.c.Value!);
                t24 = a.c.Value!;
                goto MλL3;
            }
        }
        MλL1:;
        // Example "WITH DATA": DATA fails the NO match, so control comes here with bit 1 clear. It
        // restores to just after WITH, clears t23 and reads DATA at MλL0. For "WITH NO" followed
        // by something other than DATA, the same retry also fails, and the rule resets to root.
        if ((b &1u)==0u) {
            a.c.Restore();
            b|=1u;
            t23 = MλLast16;
            goto MλL0;
        }
        a.c.Rollback();
        MλL2:;
        a.c.Reset(root);
        goto MλL4;
        MλL3:;
        a.c.SyncParent();
        return CreateWithOrWithoutData(t22, t23, t24);
        MλL4:;
        return null;

    }
    /// <summary>
    /// Accepts only a temporary scope. It returns that node, or null so that ExternalTableStart
    /// treats the scope as absent.
    /// </summary>
    protected virtual SqlTableScope? TableScope(/*allowed*/ in Fragment<Token> s) { 
        CursorForFragment<Token> a;
        a = default(CursorForFragment<Token>);
        int root = 0;
        SqlTemporaryScope? ts = null;
        SqlTemporaryScope? ts_al = null;
        if (s.MλAlloc(ref a)) {
            root = a.c.RootIndex;
            a.c.Save();
            {    var seq=a.c.CreateFragment();ts=TemporaryScope(in seq);}
            if (MatcherOps.MλIsFail(ts)) {
                a.c.Rollback();
            } else {
                a.c.Sync();
                a.c.Commit();
                ts_al=ts;
                goto MλL0;
            }
        }
        a.c.Reset(root);
        goto MλL1;
        MλL0:;
        a.c.SyncParent();
        return ts_al;
        MλL1:;
        return null;
    }
}
