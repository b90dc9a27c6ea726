/*
 * Overrides and adds parser rules for this SQL dialect's table and column ALTER statements, each
 * working on a token fragment through a cursor it allocates. Every rule records the cursor's
 * RootIndex, matches keywords with MλMatch and calls sub-rules on fragments made by
 * CreateFragment. Each sub-rule call is bracketed with Save, then Sync and Commit on success or
 * Rollback on failure. Optional parts are tried first; if a later step fails, a bit in mask marks
 * the part as given up and the rule restores and reruns without it. A failing rule calls Reset
 * with the stored index and either returns null or passes the fragment to the base rule.
 */
#pragma warning disable CS1591

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.BQ.Sql.Ast;

namespace Miberia.BQ.Sql.Parser {
  partial class BQParser {

    /// <summary>
    /// Matches ALTER, an optional COLUMN, an optional IfNotExists, then Name and AlterColumnAction.
    /// Bit 1 of mask marks IfNotExists as given up and bit 2 marks COLUMN as given up. Bit 2 is set
    /// only once, but bit 1 is cleared again at R1. Up to four shapes are therefore tried: both
    /// parts, COLUMN only, IfNotExists only, and neither.
    /// </summary>
    protected override SqlAlterColumnDefinition AlterColumnDefinition(in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      uint mask = 0;
      int stack = 0;
      Token _alter = null;
      Token _column = null;
      SqlIfNotExists ine = null;
      SqlIfNotExists n2 = null;
      SqlName n = null;
      SqlName name = null;
      SqlAlterColumnAction a = null;
      SqlAlterColumnAction a2 = null;
      // _2 and _1 keep the values of n2 and _column from before their optional parts, so a retry
      // can put them back.
      SqlIfNotExists _2 = n2;
      Token _1 = _column;
      if (!s.MλAlloc(ref c)) goto R2;
      stack = c.c.RootIndex;
      if (!c.c.MoveNext()) goto R0;
      if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._ALTER, this, default) ?? false)) {
        MλFailed(c.c.Value);
        goto R0;
      }
      MλMatched(c.c.Value);
      _alter = c.c.Value;
      c.c.Save();
      // When no token follows ALTER, COLUMN is marked as given up and parsing goes on at R1.
      if (!c.c.MoveNext()) mask |= 2;
      else {
        // -3 is all ones except bit 2, so this clears the COLUMN bit and keeps the COLUMN retry
        // available.
        mask &= unchecked((uint)-3);
        _1 = _column;
        if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._COLUMN, this, default) ?? false)) {
          MλFailed(c.c.Value);
          // A token other than COLUMN goes to R3, which restores and reparses from R1 without
          // COLUMN. For ALTER x SET OPTIONS(...), x is not COLUMN, so the second pass runs with
          // _column back to its earlier null.
          goto R3;
        }
        MλMatched(c.c.Value);
        _column = c.c.Value;
      }
    R1:
      c.c.Save();
      // Bit 1 is cleared on every pass through R1, so after COLUMN is dropped, IfNotExists gets
      // another try.
      mask &= unchecked((uint)-2);
      _2 = n2;
      c.c.Save();
      {
        var s2 = c.c.CreateFragment();
        ine = IfNotExists(ref s2);
      }
      if (ine.MλIsFail()) {
        c.c.Rollback();
        // If IfNotExists does not match, R2 gives it up and jumps to R4 to read the name directly.
        goto R2;
      }
      c.c.Sync();
      c.c.Commit();
      n2 = ine;
    R4:
      c.c.Save();
      {
        var s2 = c.c.CreateFragment();
        n = Name(ref s2);
      }
      // A failing Name or action falls through to R2. Example: for ALTER COLUMN x SET
      // OPTIONS(...), IfNotExists fails on x, R2 sets bit 1, and the retry at R4 reads x as the
      // name and the rest as the action.
      if (n.MλIsFail()) c.c.Rollback();
      else {
        c.c.Sync();
        c.c.Commit();
        name = n;
        c.c.Save();
        {
          var s2 = c.c.CreateFragment();
          a = AlterColumnAction(ref s2);
        }
        if (a.MλIsFail()) c.c.Rollback();
        else {
          c.c.Sync();
          c.c.Commit();
          a2 = a;
          goto E;
        }
      }
    // Backtracking runs innermost first: R2 drops IfNotExists, R3 drops COLUMN, and R0 resets the
    // cursor to the stored root index so the rule returns null.
    R2:
      if ((mask & 1) == 0) {
        mask |= 1;
        c.c.Restore();
        // n2 goes back to its value from before the IfNotExists attempt.
        n2 = _2;
        goto R4;
      }
      c.c.Rollback();
    R3:
      if ((mask & 2) == 0) {
        c.c.Restore();
        mask |= 2;
        _column = _1;
        goto R1;
      }
      c.c.Rollback();
    R0:
      c.c.Reset(stack);
      goto end;
    // SyncParent runs before the node is built; _column and n2 stay null when those parts were
    // skipped.
    E: c.c.SyncParent();
      return CreateAlterColumnDefinition(_alter, _column, n2, name, a2);
    end:
      return null;
    }

    /// <summary>
    /// Ordered choice over the dialect's table actions, in which the first alternative to succeed
    /// wins. The fragment goes to base.AlterTableAction only when all five fail. Each alternative
    /// allocates the cursor from s again and, on failure, resets it to that attempt's root index
    /// before the next one runs.
    /// </summary>
    protected override SqlAlterTableAction AlterTableAction(in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      int stack = 0;
      BQAlterTableSetDefaultCollate dc = null;
      BQAlterTableSetDefaultCollate n = null;
      Fragment<Token> s2;
      if (s.MλAlloc(ref c)) {
        stack = c.c.RootIndex;
        c.c.Save();
        s2 = c.c.CreateFragment();
        dc = AlterTableSetDefaultCollate(in s2);
        if (dc.MλIsFail()) c.c.Rollback();
        else {
          c.c.Sync();
          c.c.Commit();
          n = dc;
          goto e;
        }
      }
      // Reached when allocation fails or the alternative fails; control moves on to the next
      // alternative.
      c.c.Reset(stack);
      goto f;

    e:
      c.c.SyncParent();
      return n;
    f:
      BQAlterTableDropPrimaryKey pk = null;
      BQAlterTableDropPrimaryKey pk2 = null;
      if (s.MλAlloc(ref c)) {
        stack = c.c.RootIndex;
        c.c.Save();
        s2 = c.c.CreateFragment();
        pk = AlterTableDropPrimaryKey(in s2);
        if (pk.MλIsFail()) c.c.Rollback();
        else {
          c.c.Sync();
          c.c.Commit();
          pk2 = pk;
          goto e2;
        }
      }
      c.c.Reset(stack);
      goto f2;

    e2:
      c.c.SyncParent();
      return pk2;
    f2:
      BQAlterTableDropConstraint dc2 = null;
      BQAlterTableDropConstraint dc3 = null;
      if (s.MλAlloc(ref c)) {
        stack = c.c.RootIndex;
        c.c.Save();
        s2 = c.c.CreateFragment();
        dc2 = AlterTableDropConstraint(in s2);
        if (dc2.MλIsFail()) c.c.Rollback();
        else {
          c.c.Sync();
          c.c.Commit();
          dc3 = dc2;
          goto e3;
        }
      }
      c.c.Reset(stack);
      goto f3;

    e3:
      c.c.SyncParent();
      return dc3;
    f3:
      BQAlterTableDropColumn dcol = null;
      BQAlterTableDropColumn dcol2 = null;
      if (s.MλAlloc(ref c)) {
        stack = c.c.RootIndex;
        c.c.Save();
        s2 = c.c.CreateFragment();
        dcol = AlterTableDropColumn(in s2);
        if (dcol.MλIsFail()) c.c.Rollback();
        else {
          c.c.Sync();
          c.c.Commit();
          dcol2 = dcol;
          goto e4;
        }
      }
      c.c.Reset(stack);
      goto f4;

    e4:
      c.c.SyncParent();
      return dcol2;
    f4:
      BQAlterTableSetOptions opt = null;
      BQAlterTableSetOptions opt2 = null;
      if (s.MλAlloc(ref c)) {
        stack = c.c.RootIndex;
        c.c.Save();
        s2 = c.c.CreateFragment();
        opt = AlterTableSetOptions(in s2);
        if (opt.MλIsFail()) c.c.Rollback();
        else {
          c.c.Sync();
          c.c.Commit();
          opt2 = opt;
          goto e5;
        }
      }
      c.c.Reset(stack);
      goto f5;

    e5:
      c.c.SyncParent();
      return opt2;
    // Any action not matched above is parsed by the base rule on the same fragment.
    f5:
      return base.AlterTableAction(in s);
    }

    /// <summary>
    /// Tries the dialect's column SET OPTIONS form first and falls back to base.AlterColumnAction
    /// on the whole fragment when it fails.
    /// </summary>
    protected override SqlAlterColumnAction AlterColumnAction(in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      int stack = 0;
      BQAlterColumnSetOptions dc = null;
      BQAlterColumnSetOptions n = null;
      if (s.MλAlloc(ref c)) {
        stack = c.c.RootIndex;
        c.c.Save();
        {
          var s2 = c.c.CreateFragment();
          dc = AlterColumnSetOptions(s2);
        }
        if (dc.MλIsFail()) c.c.Rollback();
        else {
          c.c.Sync();
          c.c.Commit();
          n = dc;
          goto e;
        }
      }
      c.c.Reset(stack);
      goto f;

    e:
      c.c.SyncParent();
      return n;
    f:
      return base.AlterColumnAction(in s);
    }

    /// <summary>
    /// Matches SET followed by DefaultCollate. A missing or different first token, or a failing
    /// DefaultCollate, resets the cursor and yields null.
    /// </summary>
    protected virtual BQAlterTableSetDefaultCollate AlterTableSetDefaultCollate(in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      int stack = 0;
      Token _set = null;
      BQDefaultCollate n = null;
      BQDefaultCollate n2 = null;
      if (s.MλAlloc(ref c)) {
        stack = c.c.RootIndex;
        if (c.c.MoveNext()) {
          if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._SET, this, default) ?? false)) MλFailed(c.c.Value);
          else {
            MλMatched(c.c.Value);
            _set = c.c.Value;
            c.c.Save();
            {
              var s2 = c.c.CreateFragment();
              n2 = DefaultCollate(s2);
            }
            if (n2.MλIsFail()) c.c.Rollback();
            else {
              c.c.Sync();
              c.c.Commit();
              n = n2;
              goto e;
            }
          }
        }
      }
      c.c.Reset(stack);
      goto ex;

    e:
      c.c.SyncParent();
      // _set is the matched SET token and n the committed DefaultCollate result.
      return CreateAlterTableSetDefaultCollate(_set, n);
    ex:
      return null;
    }
    /// <summary>
    /// Matches DROP PRIMARY KEY followed by an optional IfNotExists. When IfNotExists fails, bit 1
    /// is still clear, so the rule restores, sets n back to its prior value (null) and succeeds
    /// without that part.
    /// </summary>
    protected virtual BQAlterTableDropPrimaryKey AlterTableDropPrimaryKey(in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      uint mask = 0;
      int stack = 0;
      Token _drop = null;
      Token _primary = null;
      Token _key = null;
      SqlIfNotExists e = null;
      SqlIfNotExists n = null;
      SqlIfNotExists n2 = n;
      if (s.MλAlloc(ref c)) {
        stack = c.c.RootIndex;

        // Each of the three keywords needs a next token; running out or a mismatch goes to R0,
        // which resets the cursor and returns null.
        if (!c.c.MoveNext()) goto R0;
        if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._DROP, this, default) ?? false)) {
          MλFailed(c.c.Value);
          goto R0;
        }
        MλMatched(c.c.Value);
        _drop = c.c.Value;

        if (!c.c.MoveNext()) goto R0;
        if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._PRIMARY, this, default) ?? false)) {
          MλFailed(c.c.Value);
          goto R0;
        }
        MλMatched(c.c.Value);
        _primary = c.c.Value;

        if (!c.c.MoveNext()) goto R0;
        if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._KEY, this, default) ?? false)) {
          MλFailed(c.c.Value);
          goto R0;
        }
        MλMatched(c.c.Value);
        _key = c.c.Value;

        c.c.Save();
        mask &= unchecked((uint)-2);
        n2 = n;
        c.c.Save();
        {
          var s2 = c.c.CreateFragment();
          e = IfNotExists(ref s2);
        }
        if (e.MλIsFail()) c.c.Rollback();
        else {
          c.c.Sync();
          c.c.Commit();
          n = e;
          goto E;
        }
      }
      if ((mask & 1) == 0) {
        mask |= 1;
        c.c.Restore();
        n = n2;
        goto E;
      }
      c.c.Rollback();
    R0:
      c.c.Reset(stack);
      goto end;
    E: c.c.SyncParent();
      // n is null when IfNotExists was absent.
      return CreateAlterTableDropPrimaryKey(_drop, _primary, _key, n);
    end:
      return null;
    }
    /// <summary>
    /// Matches DROP CONSTRAINT, an optional IfNotExists and a required Name. If IfNotExists fails,
    /// or Name fails after it, R1 sets bit 1, restores and reads the name again without
    /// IfNotExists. A second Name failure resets the cursor and returns null.
    /// </summary>
    protected virtual BQAlterTableDropConstraint AlterTableDropConstraint(in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      uint mask = 0;
      int stack = 0;
      Token _drop = null;
      Token _constraint = null;
      SqlIfNotExists e = null;
      SqlIfNotExists n = null;
      SqlName name = null;
      SqlName n2 = null;
      SqlIfNotExists n3 = n;
      if (!s.MλAlloc(ref c)) goto R1;
      stack = c.c.RootIndex;

      if (!c.c.MoveNext()) goto R2;

      if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._DROP, this, default) ?? false)) {
        MλFailed(c.c.Value);
        goto R2;
      }
      MλMatched(c.c.Value);
      _drop = c.c.Value;

      if (!c.c.MoveNext()) goto R2;

      if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._CONSTRAINT, this, default) ?? false)) {
        MλFailed(c.c.Value);
        goto R2;
      }
      MλMatched(c.c.Value);
      _constraint = c.c.Value;

      // The outer save is kept for the retry at R1, and the inner one brackets the IfNotExists
      // call.
      c.c.Save();
      mask &= unchecked((uint)-2);
      n3 = n;
      c.c.Save();
      {
        var s2 = c.c.CreateFragment();
        e = IfNotExists(ref s2);
      }
      if (e.MλIsFail()) {
        c.c.Rollback();
        goto R1;
      }
      c.c.Sync();
      c.c.Commit();
      n = e;

    R0:
      c.c.Save();
      {
        var s2 = c.c.CreateFragment();
        name = Name(ref s2);
      }
      if (name.MλIsFail()) c.c.Rollback();
      else {
        c.c.Sync();
        c.c.Commit();
        n2 = name;
        goto E;
      }

    // Entered after an IfNotExists or Name failure, or when allocation fails; the bit ensures the
    // retry happens once.
    R1:
      if ((mask & 1) == 0) {
        mask |= 1;
        c.c.Restore();
        n = n3;
        goto R0;
      }
      c.c.Rollback();
    R2:
      c.c.Reset(stack);
      goto end;
    E: c.c.SyncParent();
      // n is null when IfNotExists was skipped, and n2 is the committed name.
      return CreateAlterTableDropConstraint(_drop, _constraint, n, n2);
    end:
      return null;
    }

    /// <summary>
    /// Same shape as AlterTableDropConstraint with COLUMN as the second keyword. Example: for DROP
    /// COLUMN a, IfNotExists fails on a, R1 restores, and Name then reads a.
    /// </summary>
    protected virtual BQAlterTableDropColumn AlterTableDropColumn(in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      uint mask = 0;
      int stack = 0;
      Token _drop = null;
      Token _column = null;
      SqlIfNotExists e = null;
      SqlIfNotExists n = null;
      SqlName name = null;
      SqlName n2 = null;
      SqlIfNotExists n3 = n;
      if (!s.MλAlloc(ref c)) goto R1;
      stack = c.c.RootIndex;

      if (!c.c.MoveNext()) goto R2;

      if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._DROP, this, default) ?? false)) {
        MλFailed(c.c.Value);
        goto R2;
      }
      MλMatched(c.c.Value);
      _drop = c.c.Value;

      if (!c.c.MoveNext()) goto R2;

      if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._COLUMN, this, default) ?? false)) {
        MλFailed(c.c.Value);
        goto R2;
      }
      MλMatched(c.c.Value);
      _column = c.c.Value;

      c.c.Save();
      mask &= unchecked((uint)-2);
      n3 = n;
      c.c.Save();
      {
        var s2 = c.c.CreateFragment();
        e = IfNotExists(ref s2);
      }
      if (e.MλIsFail()) {
        c.c.Rollback();
        goto R1;
      }
      c.c.Sync();
      c.c.Commit();
      n = e;

    R0:
      c.c.Save();
      {
        var s2 = c.c.CreateFragment();
        name = Name(ref s2);
      }
      if (name.MλIsFail()) c.c.Rollback();
      else {
        c.c.Sync();
        c.c.Commit();
        n2 = name;
        goto E;
      }

    R1:
      if ((mask & 1) == 0) {
        mask |= 1;
        c.c.Restore();
        n = n3;
        goto R0;
      }
      c.c.Rollback();
    R2:
      c.c.Reset(stack);
      goto end;
    E: c.c.SyncParent();
      return CreateAlterTableDropColumn(_drop, _column, n, n2);
    end:
      return null;
    }
    /// <summary>
    /// Matches RENAME COLUMN, an optional IfNotExists, the old Name, TO and the new Name. Unlike
    /// the sibling rules, failure does not return null: after the reset the fragment is passed to
    /// base.AlterRename, so other rename forms are handled by the base grammar.
    /// </summary>
    protected override SqlAlterRename AlterRename(in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      uint mask = 0;
      int stack = 0;
      Token _rename = null;
      Token _column = null;
      SqlIfNotExists e = null;
      SqlIfNotExists n = null;
      SqlName name = null;
      SqlName n2 = null;
      Token _to = null;
      SqlName name2 = null;
      SqlName n3 = null;
      SqlIfNotExists n4 = n;
      if (!s.MλAlloc(ref c)) goto R1;
      stack = c.c.RootIndex;

      if (!c.c.MoveNext()) goto R2;

      if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._RENAME, this, default) ?? false)) {
        MλFailed(c.c.Value);
        goto R2;
      }
      MλMatched(c.c.Value);
      _rename = c.c.Value;

      if (!c.c.MoveNext()) goto R2;

      if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._COLUMN, this, default) ?? false)) {
        MλFailed(c.c.Value);
        goto R2;
      }
      MλMatched(c.c.Value);
      _column = c.c.Value;

      c.c.Save();
      mask &= unchecked((uint)-2);
      n4 = n;
      c.c.Save();
      {
        var s2 = c.c.CreateFragment();
        e = IfNotExists(ref s2);
      }
      if (e.MλIsFail()) {
        c.c.Rollback();
        goto R1;
      }
      c.c.Sync();
      c.c.Commit();
      n = e;

    R0:
      c.c.Save();
      {
        var s2 = c.c.CreateFragment();
        name = Name(ref s2);
      }
      if (name.MλIsFail()) c.c.Rollback();
      else {
        c.c.Sync();
        c.c.Commit();
        n2 = name;
        // TO and the second name are read only after the first name is committed. A missing TO or
        // a failing second name falls to R1, which retries once without IfNotExists.
        if (c.c.MoveNext()) {
          if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._TO_, this, default) ?? false)) MλFailed(c.c.Value);
          else {
            MλMatched(c.c.Value);
            _to = c.c.Value;
            c.c.Save();
            {
              var s2 = c.c.CreateFragment();
              name2 = Name(ref s2);
            }
            if (name2.MλIsFail()) c.c.Rollback();
            else {
              c.c.Sync();
              c.c.Commit();
              n3 = name2;
              goto E;
            }
          }
        }
      }

    R1:
      if ((mask & 1) == 0) {
        mask |= 1;
        c.c.Restore();
        n = n4;
        goto R0;
      }
      c.c.Rollback();
    R2:
      c.c.Reset(stack);
      goto end;
    E: c.c.SyncParent();
      // _to and n3 are set only on this success path, so both are non-null here.
      return CreateAlterRename(_rename, _column, n, n2, _to, n3);
    end:
      return base.AlterRename(in s);
    }



  }
}
