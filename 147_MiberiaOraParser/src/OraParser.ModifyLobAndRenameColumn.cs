/*
 * Parses several column-related ALTER clauses as recursive-descent rules over a token fragment:
 * the MODIFY LOB storage clause with its parameter list, MODIFY NESTED_ TABLE with a RETURN AS
 * retrieval choice, RENAME COLUMN, and sequences of column actions. Each rule allocates a cursor
 * from its fragment, matches keyword tokens in order through AcceptToken, and enters a sub-rule on
 * a child fragment made right after Save, which CommitRule then commits or rolls back. On success
 * a rule calls SyncParent and builds its node. On any failure it resets to the root index it
 * recorded and returns null. Where a rule has alternatives, they are tried in a fixed order and
 * the first that matches wins.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.Parser;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser;


public partial class OraParser : SqlParser
{
    // Reports the outcome of a token match to the parser and hands back the token on success.
    private bool AcceptToken(Token value, bool matched, out Token token)
    {
        if (matched)
            this.MλMatched(value);
        else
            this.MλFailed(value);
        // A failed match leaves the out token null, and the false return stops the caller's &&
        // chain at this point.
        token = matched ? value : null;
        return matched;
    }

    // Commits the cursor after a successful sub-rule, or rolls it back when the sub-rule failed.
    private static bool CommitRule<T>(ref CursorForFragment<Token> c, T result) where T : class
    {
        // Failure is judged by MλIsFail rather than a plain null check; Rollback returns the
        // cursor to the Save made just before the sub-rule's fragment was created.
        if (FailOps.MλIsFail<T>(result)) {
            c.c.Rollback();
            return false;
        }
        // Sync is called before Commit; the caller then reads its next token with MoveNext from
        // this same cursor.
        c.c.Sync();
        c.c.Commit();
        return true;
    }

/// <summary>
/// Matches MODIFY LOB ( name ) and then a parenthesized parameter list, e.g. MODIFY, LOB, (, a
/// name, ), then the ModifyLOBParameters rule; it returns null if any of these pieces is missing.
/// </summary>
protected virtual OraModifyLOBStorageClause ModifyLOBStorageClause(in Fragment<Token> s) {
  CursorForFragment<Token> c = default;
  // r0 holds the root index that the failure path resets to; it stays 0 when MλAlloc fails.
  int r0 = 0;
  Token modifyToken = null;
  Token lobToken = null;
  Token lparToken = null;
  SqlName lobItem = null;
  Token rparToken = null;
  OraModifyLOBParameters parameters = null;

  if (s.MλAlloc(ref c)) {
    r0 = c.c.RootIndex;
    // Each step needs MoveNext to succeed and the token to match; a null Value counts as no match
    // and is still reported as a failure through AcceptToken.
    if (c.c.MoveNext() && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._MODIFY, this, default(RObjectType)), out modifyToken) &&
        c.c.MoveNext() && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._LOB, this, default(RObjectType)), out lobToken) &&
        c.c.MoveNext() && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType)), out lparToken)) {
      // Save marks the position before Name, so CommitRule can roll back to it if no name is
      // found.
      c.c.Save();
      Fragment<Token> fragment = c.c.CreateFragment();
      lobItem = Name(ref fragment);
      if (CommitRule(ref c, lobItem) &&
          c.c.MoveNext() && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType)), out rparToken)) {
        c.c.Save();
        fragment = c.c.CreateFragment();
        parameters = ModifyLOBParameters(in fragment);
        if (CommitRule(ref c, parameters)) {
          // SyncParent passes the final position up to the caller's fragment before the node is
          // built.
          c.c.SyncParent();
          return CreateModifyLOBStorageClause(modifyToken, lobToken, lparToken, lobItem, rparToken, parameters);
        }
      }
    }
  }

  // Reached on every failure path, including a failed MλAlloc.
  c.c.Reset(r0);
  return null;
}

/// <summary>
/// Matches ( item item … ) with at least one item and no separator between items.
/// </summary>
protected virtual OraModifyLOBParameters ModifyLOBParameters(in Fragment<Token> s) {
  CursorForFragment<Token> c = default;
  uint rlop = 0;
  int r0 = 0;
  Token lparToken = null;
  OraModifyLOBParameterItem item = null;
  IList<OraModifyLOBParameterItem> items = null;
  Token rparToken = null;
  int count = 0;

  if (s.MλAlloc(ref c)) {
    r0 = c.c.RootIndex;
    if (c.c.MoveNext() && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType)), out lparToken)) {
      // Bit 0 of rlop records whether the loop matched at least one item; it is cleared before the
      // loop starts.
      rlop &= ~1u;
      // items starts null, so count starts at 0.
      count = items == null ? 0 : items.Count;
      while (true) {
        c.c.Save();
        Fragment<Token> fragment = c.c.CreateFragment();
        item = ModifyLOBParametersItem(in fragment);
        // The loop ends at the first item that fails; that item's rollback leaves the cursor just
        // after the last good item.
        if (!CommitRule(ref c, item))
          break;
        // items is passed by ref because it starts out null.
        Zenletia.Matchine.Runtime.MatcherOps.AddBinding<OraModifyLOBParameterItem, OraModifyLOBParameterItem>(ref items, item);
        rlop |= 1u;
        count = items == null ? 0 : items.Count;
      }
      // An empty list fails the rule: for ( ) no item matches, bit 0 stays clear, and the rule
      // resets and returns null.
      if ((rlop & 1u) != 0) {
        // SetLength sets the list's length to count, the number of items gathered.
        Zenletia.Matchine.Runtime.MatcherOps.SetLength<OraModifyLOBParameterItem>(items, count);
        if (c.c.MoveNext() && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType)), out rparToken)) {
          c.c.SyncParent();
          return CreateModifyLOBParameters(lparToken, items, rparToken);
        }
      }
    }
  }

  c.c.Reset(r0);
  return null;
}

/// <summary>
/// Ordered choice between a LOB parameter item and a storage clause; the first alternative that
/// commits wins.
/// </summary>
protected virtual OraModifyLOBParameterItem ModifyLOBParametersItem(in Fragment<Token> s) {
  CursorForFragment<Token> c = default;
  int r0 = 0;
  Fragment<Token> fragment;

  OraLobParametersItem lobParametersItem = null;
  if (s.MλAlloc(ref c)) {
    r0 = c.c.RootIndex;
    c.c.Save();
    fragment = c.c.CreateFragment();
    lobParametersItem = LobParametersItem(in fragment);
    if (CommitRule(ref c, lobParametersItem)) {
      c.c.SyncParent();
      return new OraModifyLobParametersItem(lobParametersItem);
    }
  }
  // The cursor is reset so that StorageClause starts at the same token as the first attempt.
  c.c.Reset(r0);

  OraStorageClause storageClause = null;
  if (s.MλAlloc(ref c)) {
    r0 = c.c.RootIndex;
    c.c.Save();
    fragment = c.c.CreateFragment();
    storageClause = StorageClause(in fragment);
    if (CommitRule(ref c, storageClause)) {
      c.c.SyncParent();
      return new OraLOBParametersItemStorageClause(storageClause);
    }
  }
  c.c.Reset(r0);

  return null;
}

/// <summary>
/// Matches MODIFY NESTED_ TABLE name RETURN AS, followed by either LOCATOR or VALUE.
/// </summary>
protected virtual OraModifyCollectionRetrieval ModifyCollectionRetrieval(in Fragment<Token> s) {
  CursorForFragment<Token> c = default;
  int r0 = 0;
  Token modifyToken = null;
  Token nestedToken = null;
  Token tableToken = null;
  SqlName collectionItem = null;
  Token returnToken = null;
  Token asToken = null;
  Token retrievalToken = null;

  if (s.MλAlloc(ref c)) {
    r0 = c.c.RootIndex;
    if (c.c.MoveNext() && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._MODIFY, this, default(RObjectType)), out modifyToken) &&
        c.c.MoveNext() && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._NESTED_, this, default(RObjectType)), out nestedToken) &&
        c.c.MoveNext() && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._TABLE, this, default(RObjectType)), out tableToken)) {
      c.c.Save();
      Fragment<Token> fragment = c.c.CreateFragment();
      collectionItem = Name(ref fragment);
      if (CommitRule(ref c, collectionItem) &&
          c.c.MoveNext() && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._RETURN, this, default(RObjectType)), out returnToken) &&
          c.c.MoveNext() && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._AS, this, default(RObjectType)), out asToken) &&
          c.c.MoveNext()) {
        // The single token fetched by the last MoveNext is saved so both alternatives test that
        // same token.
        c.c.Save();
        // LOCATOR is tested before VALUE on the same token. VALUE is tried, after a Restore,
        // only when LOCATOR fails.
        if (AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._LOCATOR, this, default(RObjectType)), out retrievalToken)) {
          c.c.SyncParent();
          return CreateModifyCollectionRetrieval(modifyToken, nestedToken, tableToken, collectionItem, returnToken, asToken, retrievalToken);
        }
        c.c.Restore();
        if (AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._VALUE, this, default(RObjectType)), out retrievalToken)) {
          c.c.SyncParent();
          return CreateModifyCollectionRetrieval(modifyToken, nestedToken, tableToken, collectionItem, returnToken, asToken, retrievalToken);
        }
        // Neither keyword matched, so the Save is undone before the shared reset below.
        c.c.Rollback();
      }
    }
  }

  c.c.Reset(r0);
  return null;
}

/// <summary>
/// Matches RENAME COLUMN old TO new; each name is parsed by Name on its own fragment.
/// </summary>
protected virtual OraRenameColumnClause RenameColumnClause(in Fragment<Token> s) {
  CursorForFragment<Token> c = default;
  int r0 = 0;
  Token renameToken = null;
  Token columnToken = null;
  SqlName oldName = null;
  Token toToken = null;
  SqlName newName = null;

  if (s.MλAlloc(ref c)) {
    r0 = c.c.RootIndex;
    if (c.c.MoveNext() && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._RENAME, this, default(RObjectType)), out renameToken) &&
        c.c.MoveNext() && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._COLUMN, this, default(RObjectType)), out columnToken)) {
      c.c.Save();
      Fragment<Token> fragment = c.c.CreateFragment();
      oldName = Name(ref fragment);
      if (CommitRule(ref c, oldName) &&
          c.c.MoveNext() && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._TO_, this, default(RObjectType)), out toToken)) {
        // A fresh Save and fragment are made for the second name, so its failure rolls back only
        // to the point after TO.
        c.c.Save();
        fragment = c.c.CreateFragment();
        newName = Name(ref fragment);
        if (CommitRule(ref c, newName)) {
          c.c.SyncParent();
          return CreateRenameColumnClause(renameToken, columnToken, oldName, toToken, newName);
        }
      }
    }
  }

  c.c.Reset(r0);
  return null;
}

/// <summary>
/// Matches one or more column action items in a row, with no separator, and wraps them in a
/// sequence node.
/// </summary>
protected virtual OraColumnClausesActionSequence ColumnClausesActionSequence(in Fragment<Token> s) {
  CursorForFragment<Token> c = default;
  uint rlop = 0;
  int r0 = 0;
  OraColumnClausesActionSequenceItem item = null;
  IList<OraColumnClausesActionSequenceItem> items = null;
  int count = 0;

  if (s.MλAlloc(ref c)) {
    r0 = c.c.RootIndex;
    rlop &= ~1u;
    count = items == null ? 0 : items.Count;
    while (true) {
      c.c.Save();
      Fragment<Token> fragment = c.c.CreateFragment();
      item = ColumnClausesActionSequenceItem(in fragment);
      // The first item that fails ends the loop; the items already taken are kept.
      if (!CommitRule(ref c, item))
        break;
      Zenletia.Matchine.Runtime.MatcherOps.AddBinding<OraColumnClausesActionSequenceItem, OraColumnClausesActionSequenceItem>(ref items, item);
      rlop |= 1u;
      count = items == null ? 0 : items.Count;
    }
    // Empty input, or a first item that fails, leaves bit 0 clear and the rule returns null.
    if ((rlop & 1u) != 0) {
      Zenletia.Matchine.Runtime.MatcherOps.SetLength<OraColumnClausesActionSequenceItem>(items, count);
      c.c.SyncParent();
      // ToSeq turns the gathered list into the sequence stored in the node.
      return new OraColumnClausesActionSequence(Zenletia.Common.AST.SequenceExt.ToSeq<OraColumnClausesActionSequenceItem>(items));
    }
  }

  c.c.Reset(r0);
  return null;
}

/// <summary>
/// Tries the add, modify, drop-column and drop-period clauses in that order and returns the first
/// one that commits; each failed try resets the cursor so the next one starts from the same token.
/// </summary>
protected virtual OraColumnClausesActionSequenceItem ColumnClausesActionSequenceItem(in Fragment<Token> s) {
  CursorForFragment<Token> c = default;
  int r0 = 0;
  Fragment<Token> fragment;

  OraAddColumnClause addColumnClause = null;
  if (s.MλAlloc(ref c)) {
    r0 = c.c.RootIndex;
    c.c.Save();
    fragment = c.c.CreateFragment();
    addColumnClause = AddColumnClause(in fragment);
    if (CommitRule(ref c, addColumnClause)) {
      c.c.SyncParent();
      return addColumnClause;
    }
  }
  c.c.Reset(r0);

  OraModifyColumnClauses modifyColumnClauses = null;
  if (s.MλAlloc(ref c)) {
    r0 = c.c.RootIndex;
    c.c.Save();
    fragment = c.c.CreateFragment();
    modifyColumnClauses = ModifyColumnClauses(in fragment);
    if (CommitRule(ref c, modifyColumnClauses)) {
      c.c.SyncParent();
      return modifyColumnClauses;
    }
  }
  c.c.Reset(r0);

  OraDropColumnClause dropColumnClause = null;
  if (s.MλAlloc(ref c)) {
    r0 = c.c.RootIndex;
    c.c.Save();
    fragment = c.c.CreateFragment();
    dropColumnClause = DropColumnClauses(in fragment);
    if (CommitRule(ref c, dropColumnClause)) {
      c.c.SyncParent();
      return dropColumnClause;
    }
  }
  c.c.Reset(r0);

  OraDropPeriodClause dropPeriodClause = null;
  if (s.MλAlloc(ref c)) {
    r0 = c.c.RootIndex;
    c.c.Save();
    fragment = c.c.CreateFragment();
    dropPeriodClause = DropPeriodClause(in fragment);
    if (CommitRule(ref c, dropPeriodClause)) {
      c.c.SyncParent();
      return dropPeriodClause;
    }
  }
  c.c.Reset(r0);

  // All four alternatives failed, and the cursor has already been reset to r0.
  return null;
}
} // end of class OraParser
