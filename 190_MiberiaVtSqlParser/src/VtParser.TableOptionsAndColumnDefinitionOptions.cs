/*
 * Extends the base SQL parser with dialect rules for CREATE TABLE starts, table options, column
 * definition options and constraint characteristics, plus the keyword rules they try. Each rule
 * allocates a cursor over its token fragment and matches tokens. On failure it rolls back and
 * resets to its root index, so the caller's position is unchanged. The overriding rules are
 * ordered choices: each dialect alternative runs in a saved sub-fragment, and the first that does
 * not fail is committed and synced to the parent cursor. Only when every alternative fails does
 * the call go to the base class rule. Optional trailing parts are handled by restoring the context
 * saved after the leading keyword and building the node with that part null.
 */
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.Parser;
using Miberia.Vt.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Vt.Sql.Parser {
  public partial class VtParser : SqlParser {

    #region forked rules and terminal symbols
    /// <summary>
    /// Matches CREATE [MANAGED] EXTERNAL TABLE [IF NOT EXISTS]. For CREATE EXTERNAL TABLE t, the
    /// first pass tries EXTERNAL as MANAGED and fails, then restores to just after CREATE and
    /// retries with MANAGED absent. For CREATE MANAGED EXTERNAL TABLE t, the first pass succeeds.
    /// </summary>
    protected override ISqlCreateTableStart ExternalTableStart(in Fragment<Token> s) {
      CursorForFragment<Token> Λctx = default;
      Token _create = null, _managed = null, _external = null, _table = null;
      SqlIfNotExists f = null;
      if ( s.MλAlloc(ref Λctx) ) {
        var p = Λctx.RootIndex;
        // The context saved here after CREATE is what Restore returns to when the MANAGED-less
        // retry starts.
        if ( !Λctx.MoveNext() || !MλMatchedAndSaveContext(Λctx.Value, AnsiTokens._CREATE, out _create, ref Λctx) ) {
          Λctx.Reset(p);
          return null;
        }
        // MANAGED is optional: a failed attempt with it is retried without it
        bool managedTried = !Λctx.MoveNext();
        // When no token follows CREATE, managedTried starts true, so the loop makes only the
        // MANAGED-less pass, which then fails at EXTERNAL and returns null.
        bool managedOk = managedTried || MλMatched(Λctx.Value, Tokens._MANAGED, out _managed);
        while ( !managedOk
            || !Λctx.MoveNext() || !MλMatched(Λctx.Value, AnsiTokens._EXTERNAL, out _external)
            || !Λctx.MoveNext() || !MλMatchedAndSaveContext(Λctx.Value, AnsiTokens._TABLE, out _table, ref Λctx) ) {
          // A second failure means neither form matched, so the rule undoes its saves and resets
          // to the root.
          if ( managedTried ) {
            Λctx.Rollback();
            Λctx.Reset(p);
            return null;
          }
          // Returning to the context saved after CREATE and clearing _managed makes the next loop
          // test read EXTERNAL from the token after CREATE.
          Λctx.Restore();
          managedTried = true;
          managedOk = true;
          _managed = null;
        }
        Λctx.Save();
        var fragment = Λctx.CreateFragment();
        // TABLE saved the context, so if IfNotExists fails, control falls through to Restore below
        // and the node is built without it.
        f = IfNotExists(ref fragment);
        if ( FailOps.MλIsFail(f) ) { Λctx.Rollback(); } else { Λctx.Sync(); Λctx.Commit(); Λctx.SyncParent(); return CreateExternalTableStart(_create, _managed, _external, _table, f); }
      }
      // IF NOT EXISTS is optional
      Λctx.Restore();
      // Reached when IF NOT EXISTS is absent; f is cleared so a value that failed the check is not
      // passed on to CreateExternalTableStart.
      f = null;
      Λctx.SyncParent();
      return CreateExternalTableStart(_create, _managed, _external, _table, f);
    }
    /// <summary>
    /// Ordered choice over dialect table options. The first alternative that does not fail is
    /// committed and returned, so an earlier alternative wins over any later one that could match
    /// the same tokens. enableRecovery is only forwarded to the base rule.
    /// </summary>
    protected override ISqlCreateTableOption CreateTableOptions(in Fragment<Token> s, bool enableRecovery) {
      CursorForFragment<Token> Λctx = default;
      int root = 0;
      if ( s.MλAlloc(ref Λctx) ) {
        root = Λctx.RootIndex;
        Λctx.Save();
        var fragment = Λctx.CreateFragment();
        SqlOrderBy below = OrderBy(ref fragment);
        if ( FailOps.MλIsFail(below) ) { Λctx.Rollback(); } else { Λctx.Sync(); Λctx.Commit(); Λctx.SyncParent(); return below; }
      }
      // A failed alternative is rolled back and the cursor reset to the root index, so the next
      // one starts from the same token.
      Λctx.Reset(root);
      if ( s.MλAlloc(ref Λctx) ) {
        root = Λctx.RootIndex;
        Λctx.Save();
        var fragment = Λctx.CreateFragment();
        VtKsafeOption below = KsafeOption(fragment);
        if ( FailOps.MλIsFail(below) ) { Λctx.Rollback(); } else { Λctx.Sync(); Λctx.Commit(); Λctx.SyncParent(); return below; }
      }
      Λctx.Reset(root);
      if ( s.MλAlloc(ref Λctx) ) {
        root = Λctx.RootIndex;
        Λctx.Save();
        var fragment = Λctx.CreateFragment();
        VtInheritedPrivilegesOption below = InheritedPrivilegesOption(fragment);
        if ( FailOps.MλIsFail(below) ) { Λctx.Rollback(); } else { Λctx.Sync(); Λctx.Commit(); Λctx.SyncParent(); return below; }
      }
      Λctx.Reset(root);
      if ( s.MλAlloc(ref Λctx) ) {
        root = Λctx.RootIndex;
        Λctx.Save();
        var fragment = Λctx.CreateFragment();
        VtPartitionClauseOption below = PartitionClauseOption(fragment);
        if ( FailOps.MλIsFail(below) ) { Λctx.Rollback(); } else { Λctx.Sync(); Λctx.Commit(); Λctx.SyncParent(); return below; }
      }
      Λctx.Reset(root);
      if ( s.MλAlloc(ref Λctx) ) {
        root = Λctx.RootIndex;
        Λctx.Save();
        var fragment = Λctx.CreateFragment();
        VtSegmentationSpecOption below = SegmentationSpecOption(fragment);
        if ( FailOps.MλIsFail(below) ) { Λctx.Rollback(); } else { Λctx.Sync(); Λctx.Commit(); Λctx.SyncParent(); return below; }
      }
      Λctx.Reset(root);
      if ( s.MλAlloc(ref Λctx) ) {
        root = Λctx.RootIndex;
        Λctx.Save();
        var fragment = Λctx.CreateFragment();
        VtNoProjection below = NoProjection(fragment);
        if ( FailOps.MλIsFail(below) ) { Λctx.Rollback(); } else { Λctx.Sync(); Λctx.Commit(); Λctx.SyncParent(); return below; }
      }
      Λctx.Reset(root);
      if ( s.MλAlloc(ref Λctx) ) {
        root = Λctx.RootIndex;
        Λctx.Save();
        var fragment = Λctx.CreateFragment();
        VtAsCopyFrom below = AsCopyFrom(fragment);
        if ( FailOps.MλIsFail(below) ) { Λctx.Rollback(); } else { Λctx.Sync(); Λctx.Commit(); Λctx.SyncParent(); return below; }
      }
      Λctx.Reset(root);
      // Reached only after all seven dialect alternatives have failed.
      return base.CreateTableOptions(in s, enableRecovery);
    }
    /// <summary>
    /// Tries the dialect column options in this order, AUTO_INCREMENT first, then falls back to the
    /// base rule; each attempt follows the same save, try, rollback-or-commit pattern as
    /// CreateTableOptions.
    /// </summary>
    protected override ISqlColumnDefinitionOption ColumnDefinitionOption(in Fragment<Token> s) {
      CursorForFragment<Token> Λctx = default;
      int root = 0;
      if ( s.MλAlloc(ref Λctx) ) {
        root = Λctx.RootIndex;
        Λctx.Save();
        var fragment = Λctx.CreateFragment();
        VtAutoIncrementSequence below = AutoIncrementSequence(fragment);
        if ( FailOps.MλIsFail(below) ) { Λctx.Rollback(); } else { Λctx.Sync(); Λctx.Commit(); Λctx.SyncParent(); return below; }
      }
      Λctx.Reset(root);
      if ( s.MλAlloc(ref Λctx) ) {
        root = Λctx.RootIndex;
        Λctx.Save();
        var fragment = Λctx.CreateFragment();
        VtAccessrankClause below = AccessrankClause(fragment);
        if ( FailOps.MλIsFail(below) ) { Λctx.Rollback(); } else { Λctx.Sync(); Λctx.Commit(); Λctx.SyncParent(); return below; }
      }
      Λctx.Reset(root);
      if ( s.MλAlloc(ref Λctx) ) {
        root = Λctx.RootIndex;
        Λctx.Save();
        var fragment = Λctx.CreateFragment();
        VtEncodingClause below = EncodingClause(fragment);
        if ( FailOps.MλIsFail(below) ) { Λctx.Rollback(); } else { Λctx.Sync(); Λctx.Commit(); Λctx.SyncParent(); return below; }
      }
      Λctx.Reset(root);
      if ( s.MλAlloc(ref Λctx) ) {
        root = Λctx.RootIndex;
        Λctx.Save();
        var fragment = Λctx.CreateFragment();
        VtProjectionsOption below = ProjectionsOption(fragment);
        if ( FailOps.MλIsFail(below) ) { Λctx.Rollback(); } else { Λctx.Sync(); Λctx.Commit(); Λctx.SyncParent(); return below; }
      }
      Λctx.Reset(root);
      if ( s.MλAlloc(ref Λctx) ) {
        root = Λctx.RootIndex;
        Λctx.Save();
        var fragment = Λctx.CreateFragment();
        VtEnabledDisabledConstraintOption below = EnabledDisabledConstraintOption(fragment);
        if ( FailOps.MλIsFail(below) ) { Λctx.Rollback(); } else { Λctx.Sync(); Λctx.Commit(); Λctx.SyncParent(); return below; }
      }
      Λctx.Reset(root);
      return base.ColumnDefinitionOption(in s);
    }
    /// <summary>
    /// The same EnabledDisabledConstraintOption rule that ColumnDefinitionOption tries is tried
    /// here, ahead of the base constraint characteristics.
    /// </summary>
    protected override ISqlConstraintCharacteristics ConstraintCharacteristics(in Fragment<Token> s) {
      CursorForFragment<Token> Λctx = default;
      int root = 0;
      if ( s.MλAlloc(ref Λctx) ) {
        root = Λctx.RootIndex;
        Λctx.Save();
        var fragment = Λctx.CreateFragment();
        VtEnabledDisabledConstraintOption below = EnabledDisabledConstraintOption(fragment);
        if ( FailOps.MλIsFail(below) ) { Λctx.Rollback(); } else { Λctx.Sync(); Λctx.Commit(); Λctx.SyncParent(); return below; }
      }
      Λctx.Reset(root);
      return base.ConstraintCharacteristics(in s);
    }
    #endregion

    /// <summary>
    /// Matches KSAFE with an optional signed number, so KSAFE alone yields a node whose Number is
    /// null. It returns null, with the cursor reset, only when KSAFE itself is missing.
    /// </summary>
    protected virtual VtKsafeOption KsafeOption(in Fragment<Token> s) {
      CursorForFragment<Token> Λctx = default;
      Token _ksafe = null;
      SqlSignedNumericLiteral Number = null;
      if ( s.MλAlloc(ref Λctx) ) {
        var p = Λctx.RootIndex;
        if ( !Λctx.MoveNext() || !MλMatchedAndSaveContext(Λctx.Value, Tokens._KSAFE, out _ksafe, ref Λctx) ) {
          Λctx.Reset(p);
          return null;
        }
        Λctx.Save();
        var fragment = Λctx.CreateFragment();
        Number = SignedNumericLiteral(ref fragment);
        if ( FailOps.MλIsFail(Number) ) { Λctx.Rollback(); } else { Λctx.Sync(); Λctx.Commit(); Λctx.SyncParent(); return CreateKsafeOption(_ksafe, Number); }
      }
      // the number is optional
      Λctx.Restore();
      // Restore goes back to the context saved after KSAFE, so a failed number attempt consumes no
      // tokens.
      Number = null;
      Λctx.SyncParent();
      return CreateKsafeOption(_ksafe, Number);
    }
    /// <summary>
    /// Wraps a successful InheritedPrivileges result in an option node; on failure it resets and
    /// returns null.
    /// </summary>
    protected virtual VtInheritedPrivilegesOption InheritedPrivilegesOption(in Fragment<Token> s) {
      CursorForFragment<Token> Λctx = default;
      int p = 0;
      if ( s.MλAlloc(ref Λctx) ) {
        p = Λctx.RootIndex;
        Λctx.Save();
        var fragment = Λctx.CreateFragment();
        VtInheritedPrivileges below = InheritedPrivileges(fragment);
        if ( FailOps.MλIsFail(below) ) { Λctx.Rollback(); } else { Λctx.Sync(); Λctx.Commit(); Λctx.SyncParent(); return CreateInheritedPrivilegesOption(below); }
      }
      Λctx.Reset(p);
      return null;
    }
    /// <summary>
    /// Matches AUTO_INCREMENT with an optional parenthesized value; it returns null only when the
    /// keyword is missing.
    /// </summary>
    protected virtual VtAutoIncrementSequence AutoIncrementSequence(in Fragment<Token> s) {
      CursorForFragment<Token> Λctx = default;
      Token _auto_increment = null;
      SqlParenthesizedExpr parens = null;
      if ( s.MλAlloc(ref Λctx) ) {
        var p = Λctx.RootIndex;
        if ( !Λctx.MoveNext() || !MλMatchedAndSaveContext(Λctx.Value, Tokens._AUTO_INCREMENT, out _auto_increment, ref Λctx) ) {
          Λctx.Reset(p);
          return null;
        }
        Λctx.Save();
        var fragment = Λctx.CreateFragment();
        SqlExpr parenExpr = ParenthesizedValueExpressionRule(ref fragment);
        if ( FailOps.MλIsFail(parenExpr) ) { Λctx.Rollback(); }
        else {
          Λctx.Sync(); Λctx.Commit();
          // A result that parses but is not a SqlParenthesizedExpr is discarded. parens stays
          // null, so control drops to the Restore below and the node is built from the keyword
          // alone.
          parens = parenExpr as SqlParenthesizedExpr;
          if ( parens != null ) { Λctx.SyncParent(); return CreateAutoIncrementSequence(_auto_increment, parens); }
        }
      }
      // the parenthesized value is optional
      Λctx.Restore();
      parens = null;
      Λctx.SyncParent();
      return CreateAutoIncrementSequence(_auto_increment, parens);
    }
    /// <summary>
    /// Matches the two keywords NO PROJECTION with no optional part, so no context is saved; any
    /// mismatch resets to the root and returns null.
    /// </summary>
    protected virtual VtNoProjection NoProjection(in Fragment<Token> s) {
      CursorForFragment<Token> Λctx = default;
      int p = 0;
      if ( s.MλAlloc(ref Λctx) ) {
        p = Λctx.RootIndex;
        Token _no, _projection;
        if ( Λctx.MoveNext() && MλMatched(Λctx.Value, AnsiTokens._NO, out _no)
            && Λctx.MoveNext() && MλMatched(Λctx.Value, Tokens._PROJECTION, out _projection) ) {
          Λctx.SyncParent(); return CreateNoProjection(_no, _projection);
        }
      }
      Λctx.Reset(p);
      return null;
    }
    /// <summary>
    /// Matches SET USING followed by a required expression. Unlike the optional parts above, a
    /// failed expression fails the whole rule and resets the cursor.
    /// </summary>
    protected virtual VtSetUsingClause SetUsingClause(in Fragment<Token> s) {
      CursorForFragment<Token> Λctx = default;
      int p = 0;
      if ( s.MλAlloc(ref Λctx) ) {
        p = Λctx.RootIndex;
        Token _set, _using;
        if ( Λctx.MoveNext() && MλMatched(Λctx.Value, AnsiTokens._SET, out _set)
            && Λctx.MoveNext() && MλMatched(Λctx.Value, AnsiTokens._USING, out _using) ) {
          Λctx.Save();
          var fragment = Λctx.CreateFragment();
          SqlExpr e = Expression(ref fragment);
          if ( FailOps.MλIsFail(e) ) { Λctx.Rollback(); } else { Λctx.Sync(); Λctx.Commit(); Λctx.SyncParent(); return CreateUsingClause(_set, _using, e); }
        }
      }
      Λctx.Reset(p);
      return null;
    }
  }
}
