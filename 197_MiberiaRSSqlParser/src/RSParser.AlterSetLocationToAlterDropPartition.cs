/*
 * Recursive-descent rules of RSParser for ALTER clauses: SET LOCATION, SET FILE FORMAT, SET TABLE
 * PROPERTIES, ADD PARTITION with locations, PARTITION … SET LOCATION and DROP PARTITION. Each rule
 * takes a token fragment and allocates a cursor over it with MλAlloc. It matches keyword tokens
 * one at a time with MoveNext and MλMatch, and calls each sub-rule on a fragment made at a Save
 * point. A failed sub-rule is undone with Rollback; a successful one is kept with Sync then
 * Commit. On success a rule calls SyncParent and passes the captured tokens and nodes to a Create…
 * factory; on failure it resets the cursor to the root index recorded at entry and returns null.
 */
using System;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using AST = Miberia.RS.Sql.Ast;
using AnsiSqlAST = Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Parser;
namespace Miberia.RS.Sql.Parser;

public partial class RSParser : PgParser
{
    /// <summary>
    /// Matches SET LOCATION followed by a literal, such as SET LOCATION 'path', and returns the
    /// node from CreateAlterSetLocation, or null when any step fails.
    /// </summary>
    protected virtual AST.RSAlterSetLocation AlterSetLocation(in Fragment<Token> s)
    {
        CursorForFragment<Token> ___f = default;
        // _l stays 0 if MλAlloc fails; otherwise it becomes the cursor's root index, the point
        // every failure path resets to.
        var _l = 0; if (!s.MλAlloc(ref ___f)) goto __L2;
        _l = ___f.c.RootIndex;
        Token __ALTER7 = null;
        Token __LOCATION8 = null;
        AnsiSqlAST.SqlLiteralExpr __SqlStringLiteralExpr34 = null;
        if (!___f.c.MoveNext()) goto __L2;
        System.Boolean ___s746;
        // A null cursor value counts as a mismatch without calling MλMatch; the token constant is
        // only evaluated and discarded.
        if (___f.c.Value is null) { _ = Miberia.AnsiSql.Parser.Tokens._SET; ___s746 = false; }
        else ___s746 = ___f.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SET, this, default(RObjectType));
        if (!___s746) { MλFailed(___f.c.Value); goto __L2; }
        MλMatched(___f.c.Value);
        // The matched SET token is kept in __ALTER7 and becomes the first argument of
        // CreateAlterSetLocation.
        __ALTER7 = ___f.c.Value;
        if (!___f.c.MoveNext()) goto __L2;
        System.Boolean ___s747;
        if (___f.c.Value is null) { _ = Miberia.AnsiSql.Parser.Tokens._LOCATION; ___s747 = false; }
        else ___s747 = ___f.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LOCATION, this, default(RObjectType));
        if (!___s747) { MλFailed(___f.c.Value); goto __L2; }
        MλMatched(___f.c.Value);
        __LOCATION8 = ___f.c.Value;
        // The save point lets Rollback undo whatever LiteralExpression consumed if it fails.
        ___f.c.Save();
        var ___r27 = this.LiteralExpression(___f.c.CreateFragment());
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(___r27)) { ___f.c.Rollback(); goto __L2; }
        ___f.c.Sync();
        ___f.c.Commit();
        System.Object ___NativeBase31 = ___r27;
        // The literal is accepted only as an SqlLiteralExpr. Any other result type jumps to the
        // failure path even though the sub-rule was already committed, and Reset(_l) then rewinds
        // the whole rule.
        if (___NativeBase31 is AnsiSqlAST.SqlLiteralExpr ___r29) { __SqlStringLiteralExpr34 = ___r29; goto __L0; } goto __L2;
        __L0:;
        // SyncParent is reached only on the success path, just before the node is built.
        ___f.c.SyncParent();
        return CreateAlterSetLocation(__ALTER7, __LOCATION8, __SqlStringLiteralExpr34);
        __L2:;
        // Every failure in this rule ends here, whether a keyword mismatched, the tokens ran out
        // or the literal failed.
        ___f.c.Reset(_l);
        return null;
    }

    /// <summary>
    /// Matches SET FILE FORMAT followed by whatever DataFileFormat accepts, then builds the node
    /// from the three keyword tokens and the format.
    /// </summary>
    protected virtual AST.RSAlterSetFileFormat AlterSetFileFormat(in Fragment<Token> s)
    {
        CursorForFragment<Token> ___f = default;
        var _l = 0; if (!s.MλAlloc(ref ___f)) goto __L2;
        _l = ___f.c.RootIndex;
        Token __ALTER9 = null;
        Token __FILE10 = null;
        Token __FORMAT11 = null;
        AST.IRSDataFileFormat __fileFormatSpec36 = null;
        if (!___f.c.MoveNext()) goto __L2;
        System.Boolean ___s748;
        if (___f.c.Value is null) { _ = Miberia.AnsiSql.Parser.Tokens._SET; ___s748 = false; }
        else ___s748 = ___f.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SET, this, default(RObjectType));
        if (!___s748) { MλFailed(___f.c.Value); goto __L2; }
        MλMatched(___f.c.Value);
        __ALTER9 = ___f.c.Value;
        if (!___f.c.MoveNext()) goto __L2;
        System.Boolean ___s749;
        if (___f.c.Value is null) { _ = Miberia.AnsiSql.Parser.Tokens._FILE; ___s749 = false; }
        else ___s749 = ___f.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FILE, this, default(RObjectType));
        if (!___s749) { MλFailed(___f.c.Value); goto __L2; }
        MλMatched(___f.c.Value);
        __FILE10 = ___f.c.Value;
        if (!___f.c.MoveNext()) goto __L2;
        System.Boolean ___s750;
        if (___f.c.Value is null) { _ = Miberia.AnsiSql.Parser.Tokens._FORMAT; ___s750 = false; }
        else ___s750 = ___f.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FORMAT, this, default(RObjectType));
        if (!___s750) { MλFailed(___f.c.Value); goto __L2; }
        MλMatched(___f.c.Value);
        __FORMAT11 = ___f.c.Value;
        ___f.c.Save();
        var ___r30 = this.DataFileFormat(___f.c.CreateFragment());
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(___r30)) { ___f.c.Rollback(); goto __L2; }
        ___f.c.Sync();
        ___f.c.Commit();
        // The DataFileFormat result is stored without a type test, unlike the literal and
        // parenthesized sub-rules in this class.
        __fileFormatSpec36 = ___r30;
        goto __L0;
        __L0:;
        ___f.c.SyncParent();
        return CreateAlterSetFileFormat(__ALTER9, __FILE10, __FORMAT11, __fileFormatSpec36);
        __L2:;
        ___f.c.Reset(_l);
        return null;
    }

    /// <summary>
    /// Matches SET TABLE PROPERTIES followed by a parenthesized expression parsed by the base
    /// parser's ParenthesizedValueExpression.
    /// </summary>
    protected virtual AST.RSAlterSetTableProperties AlterSetTableProperties(in Fragment<Token> s)
    {
        CursorForFragment<Token> ___f = default;
        var _l = 0; if (!s.MλAlloc(ref ___f)) goto __L2;
        _l = ___f.c.RootIndex;
        Token __ALTER12 = null;
        Token __TABLE13 = null;
        Token __PROPERTIES14 = null;
        AnsiSqlAST.SqlParenthesizedExpr __sqlExpr39 = null;
        if (!___f.c.MoveNext()) goto __L2;
        System.Boolean ___s751;
        if (___f.c.Value is null) { _ = Miberia.AnsiSql.Parser.Tokens._SET; ___s751 = false; }
        else ___s751 = ___f.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SET, this, default(RObjectType));
        if (!___s751) { MλFailed(___f.c.Value); goto __L2; }
        MλMatched(___f.c.Value);
        __ALTER12 = ___f.c.Value;
        if (!___f.c.MoveNext()) goto __L2;
        System.Boolean ___s752;
        if (___f.c.Value is null) { _ = Miberia.AnsiSql.Parser.Tokens._TABLE; ___s752 = false; }
        else ___s752 = ___f.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType));
        if (!___s752) { MλFailed(___f.c.Value); goto __L2; }
        MλMatched(___f.c.Value);
        __TABLE13 = ___f.c.Value;
        if (!___f.c.MoveNext()) goto __L2;
        System.Boolean ___s753;
        // PROPERTIES comes from the unqualified Tokens class, while the other keywords here come
        // from the AnsiSql Tokens.
        if (___f.c.Value is null) { _ = Tokens._PROPERTIES; ___s753 = false; }
        else ___s753 = ___f.c.Value.MλMatch(Tokens._PROPERTIES, this, default(RObjectType));
        if (!___s753) { MλFailed(___f.c.Value); goto __L2; }
        MλMatched(___f.c.Value);
        __PROPERTIES14 = ___f.c.Value;
        ___f.c.Save();
        var ___r32 = base.ParenthesizedValueExpression(___f.c.CreateFragment());
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(___r32)) { ___f.c.Rollback(); goto __L2; }
        ___f.c.Sync();
        ___f.c.Commit();
        System.Object ___NativeBase35 = ___r32;
        // Only an SqlParenthesizedExpr is accepted; another result type fails the rule and the
        // cursor is reset to the root index.
        if (___NativeBase35 is AnsiSqlAST.SqlParenthesizedExpr ___r33) { __sqlExpr39 = ___r33; goto __L0; } goto __L2;
        __L0:;
        ___f.c.SyncParent();
        return CreateAlterSetTableProperties(__ALTER12, __TABLE13, __PROPERTIES14, __sqlExpr39);
        __L2:;
        ___f.c.Reset(_l);
        return null;
    }

    /// <summary>
    /// Matches PARTITION, a parenthesized expression and then a full SET LOCATION clause, such as
    /// PARTITION (x = 1) SET LOCATION 'path'.
    /// </summary>
    protected virtual AST.RSAlterPartitionSetLocation AlterPartitionSetLocation(in Fragment<Token> s)
    {
        CursorForFragment<Token> ___f = default;
        var _l = 0; if (!s.MλAlloc(ref ___f)) goto __L2;
        _l = ___f.c.RootIndex;
        Token __PARTITION15 = null;
        AnsiSqlAST.SqlParenthesizedExpr __sqlExpr41 = null;
        AST.RSAlterSetLocation ___B33 = null;
        if (!___f.c.MoveNext()) goto __L2;
        System.Boolean ___s754;
        if (___f.c.Value is null) { _ = Miberia.AnsiSql.Parser.Tokens._PARTITION; ___s754 = false; }
        else ___s754 = ___f.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PARTITION, this, default(RObjectType));
        if (!___s754) { MλFailed(___f.c.Value); goto __L2; }
        MλMatched(___f.c.Value);
        __PARTITION15 = ___f.c.Value;
        ___f.c.Save();
        var ___r35 = base.ParenthesizedValueExpression(___f.c.CreateFragment());
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(___r35)) { ___f.c.Rollback(); goto __L2; }
        ___f.c.Sync();
        ___f.c.Commit();
        System.Object ___NativeBase36 = ___r35;
        if (___NativeBase36 is AnsiSqlAST.SqlParenthesizedExpr ___r36) { __sqlExpr41 = ___r36; goto __L0; } goto __L2;
        __L0:;
        ___f.c.Save();
        // AlterSetLocation starts after the closing parenthesis and consumes SET, LOCATION and the
        // literal itself; its node is passed whole to the factory.
        var ___r38 = this.AlterSetLocation(___f.c.CreateFragment());
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(___r38)) { ___f.c.Rollback(); goto __L2; }
        ___f.c.Sync();
        ___f.c.Commit();
        ___B33 = ___r38;
        ___f.c.SyncParent();
        return CreateAlterPartitionSetLocation(__PARTITION15, __sqlExpr41, ___B33);
        __L2:;
        ___f.c.Reset(_l);
        return null;
    }

    /// <summary>
    /// Matches ADD, an optional IF NOT EXISTS and one or more partition locations separated by
    /// commas. It backtracks once: if the clause was taken but the list then fails, the list is
    /// retried from just after ADD without IF NOT EXISTS.
    /// </summary>
    protected virtual AST.RSAlterAddPartition AlterAddPartition(in Fragment<Token> s)
    {
        CursorForFragment<Token> ___f = default;
        // Bit 0 of _b3 records that the retry without IF NOT EXISTS has been used, so it happens
        // at most once.
        uint _b3 = 0u;
        var _l = 0;
        Token __ADD16 = null;
        AnsiSqlAST.SqlIfNotExists __IfNotExists42 = null;
        IList<AST.RSPartitionLocation> __location43 = null;
        IList<Token> __p44 = null;
        // _e42 holds the value put back into __IfNotExists42 on backtracking; here that value is
        // null.
        var _e42 = __IfNotExists42;
        // A failed MλAlloc jumps straight to returning null, skipping the Reset that the other
        // failure paths run.
        if (!s.MλAlloc(ref ___f)) goto __L1;
        _l = ___f.c.RootIndex;
        if (!___f.c.MoveNext()) goto __L2;
        System.Boolean ___s756;
        if (___f.c.Value is null) { _ = Miberia.AnsiSql.Parser.Tokens._ADD; ___s756 = false; }
        else ___s756 = ___f.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ADD, this, default(RObjectType));
        if (!___s756) { MλFailed(___f.c.Value); goto __L2; }
        MλMatched(___f.c.Value);
        __ADD16 = ___f.c.Value;
        // This outer save point, taken before IF NOT EXISTS, is the one Restore returns to when
        // retrying.
        ___f.c.Save();
        _b3 &= ~0x1u;
        _e42 = __IfNotExists42;
        ___f.c.Save();
        var ___r41 = this.IfNotExists(___f.c.CreateFragment());
        // When IfNotExists fails, the list is not tried here; control goes to the retry check,
        // which re-enters at __L3 without the clause.
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(___r41)) { ___f.c.Rollback(); goto __L5; }
        ___f.c.Sync();
        ___f.c.Commit();
        __IfNotExists42 = ___r41;
        __L3:;
        ___f.c.Save();
        // Seq parses PartitionLocation items separated by the comma token, with 1 and int.MaxValue
        // as its bounds. It fills __location43 with the items and __p44 with tokens through ref.
        if (!FailTest.Nullable.MatcherOps.MλIsFail(base.Seq<AST.RSPartitionLocation, RSParser>(this, ___f.c.CreateFragment(), (RSParser p, Fragment<Token> s2) => p.PartitionLocation(in s2), Miberia.AnsiSql.Parser.Tokens._COMMA, ref __location43, ref __p44, false, 1, int.MaxValue)))
        {
            ___f.c.Sync();
            ___f.c.Commit();
            goto __L7;
        }
        // With ADD PARTITION (a) LOCATION 'x', IfNotExists fails first. Bit 0 is still clear at
        // the check below, so the bit is set, the cursor is restored and the list succeeds on the
        // second pass.
        ___f.c.Rollback();
        __L5:;
        // Reached after a failed IfNotExists or a failed list. The first time, the rule retries
        // without the optional clause; the second time, it gives up.
        if ((_b3 & 0x1u) == 0)
        {
            _b3 |= 0x1u;
            ___f.c.Restore();
            __IfNotExists42 = _e42;
            goto __L3;
        }
        // The retry has already been used, so the rule fails and rewinds to the root index.
        ___f.c.Rollback();
        __L2:;
        ___f.c.Reset(_l);
        goto __L1;
        __L7:;
        ___f.c.SyncParent();
        // __IfNotExists42 is null here when the clause was absent or was discarded by the retry.
        return CreateAlterAddPartition(__ADD16, __IfNotExists42, __location43, __p44);
        __L1:;
        return null;
    }

    /// <summary>
    /// Matches one list item for AlterAddPartition: PARTITION, a parenthesized expression, LOCATION
    /// and a literal, such as PARTITION (d = 1) LOCATION 'path'.
    /// </summary>
    protected virtual AST.RSPartitionLocation PartitionLocation(in Fragment<Token> s)
    {
        CursorForFragment<Token> ___f = default;
        var _l = 0; if (!s.MλAlloc(ref ___f)) goto __L2;
        _l = ___f.c.RootIndex;
        Token __PARTITION17 = null;
        AnsiSqlAST.SqlParenthesizedExpr __sqlExpr46 = null;
        Token __LOCATION18 = null;
        AnsiSqlAST.SqlLiteralExpr __SqlStringLiteralExpr48 = null;
        if (!___f.c.MoveNext()) goto __L2;
        System.Boolean ___s757;
        if (___f.c.Value is null) { _ = Miberia.AnsiSql.Parser.Tokens._PARTITION; ___s757 = false; }
        else ___s757 = ___f.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PARTITION, this, default(RObjectType));
        if (!___s757) { MλFailed(___f.c.Value); goto __L2; }
        MλMatched(___f.c.Value);
        __PARTITION17 = ___f.c.Value;
        ___f.c.Save();
        var ___r43 = base.ParenthesizedValueExpression(___f.c.CreateFragment());
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(___r43)) { ___f.c.Rollback(); goto __L2; }
        ___f.c.Sync();
        ___f.c.Commit();
        System.Object ___NativeBase49 = ___r43;
        if (___NativeBase49 is AnsiSqlAST.SqlParenthesizedExpr ___r45) { __sqlExpr46 = ___r45; goto __L0; } goto __L2;
        __L0:;
        // LOCATION is matched only after the parenthesized expression has been committed and its
        // type checked.
        if (!___f.c.MoveNext()) goto __L2;
        System.Boolean ___s758;
        if (___f.c.Value is null) { _ = Miberia.AnsiSql.Parser.Tokens._LOCATION; ___s758 = false; }
        else ___s758 = ___f.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LOCATION, this, default(RObjectType));
        if (!___s758) { MλFailed(___f.c.Value); goto __L2; }
        MλMatched(___f.c.Value);
        __LOCATION18 = ___f.c.Value;
        ___f.c.Save();
        var ___r46 = this.LiteralExpression(___f.c.CreateFragment());
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(___r46)) { ___f.c.Rollback(); goto __L2; }
        ___f.c.Sync();
        ___f.c.Commit();
        System.Object ___NativeBase50 = ___r46;
        // As in AlterSetLocation, only an SqlLiteralExpr is accepted; any other result ends the
        // item with null, which makes the enclosing Seq stop or fail.
        if (___NativeBase50 is AnsiSqlAST.SqlLiteralExpr ___r48) { __SqlStringLiteralExpr48 = ___r48; goto __L3; } goto __L2;
        __L3:;
        ___f.c.SyncParent();
        return CreatePartitionLocation(__PARTITION17, __sqlExpr46, __LOCATION18, __SqlStringLiteralExpr48);
        __L2:;
        ___f.c.Reset(_l);
        return null;
    }

    /// <summary>
    /// Matches DROP PARTITION followed by a parenthesized expression, and builds the node from both
    /// keyword tokens and that expression.
    /// </summary>
    protected virtual AST.RSAlterDropPartition AlterDropPartition(in Fragment<Token> s)
    {
        CursorForFragment<Token> ___f = default;
        var _l = 0; if (!s.MλAlloc(ref ___f)) goto __L2;
        _l = ___f.c.RootIndex;
        Token __DROP19 = null;
        Token __PARTITION20 = null;
        AnsiSqlAST.SqlParenthesizedExpr __sqlExpr52 = null;
        if (!___f.c.MoveNext()) goto __L2;
        System.Boolean ___s759;
        if (___f.c.Value is null) { _ = Miberia.AnsiSql.Parser.Tokens._DROP; ___s759 = false; }
        else ___s759 = ___f.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DROP, this, default(RObjectType));
        if (!___s759) { MλFailed(___f.c.Value); goto __L2; }
        MλMatched(___f.c.Value);
        __DROP19 = ___f.c.Value;
        if (!___f.c.MoveNext()) goto __L2;
        System.Boolean ___s760;
        if (___f.c.Value is null) { _ = Miberia.AnsiSql.Parser.Tokens._PARTITION; ___s760 = false; }
        else ___s760 = ___f.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PARTITION, this, default(RObjectType));
        if (!___s760) { MλFailed(___f.c.Value); goto __L2; }
        MλMatched(___f.c.Value);
        __PARTITION20 = ___f.c.Value;
        ___f.c.Save();
        var ___r49 = base.ParenthesizedValueExpression(___f.c.CreateFragment());
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(___r49)) { ___f.c.Rollback(); goto __L2; }
        ___f.c.Sync();
        ___f.c.Commit();
        System.Object ___NativeBase53 = ___r49;
        // Only an SqlParenthesizedExpr passes; any other result type fails the whole rule.
        if (___NativeBase53 is AnsiSqlAST.SqlParenthesizedExpr ___r51) { __sqlExpr52 = ___r51; goto __L0; } goto __L2;
        __L0:;
        ___f.c.SyncParent();
        return CreateAlterDropPartition(__DROP19, __PARTITION20, __sqlExpr52);
        __L2:;
        ___f.c.Reset(_l);
        return null;
    }

}
