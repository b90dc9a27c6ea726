/*
 * Parses parts of a script's load definitions: a comma-separated list of field names, where each
 * field is an identifier with a parenthesised data type and an optional NULLIF clause; a
 * FILE/DDNAME or INMOD assignment; and a BEGIN LOADING clause with a log table, two error tables
 * and optional trailing parts. Every rule follows the same cursor protocol. It allocates a cursor
 * from the incoming fragment and records its root index. Each nested rule call is wrapped in Save,
 * CreateFragment, Rollback on failure, or Sync and Commit on success. On success the rule calls
 * SyncParent and returns a node built by a Create method; on failure it calls Reset to the root
 * index and returns null, which callers detect with FailOps.MλIsFail.
 */
#pragma warning disable 1591

namespace Miberia.T12Data.Script.Parser
{
    using System.Collections.Generic;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers.Coco;
    using Miberia.T12Data.Script.Ast;
    using SnowFlake.Common.Script.Ast;
    using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
{
  /// <summary>
  /// Returns a sequence only if at least one field name parses; later "comma field" pairs are
  /// optional and keep being taken until one is incomplete. The field names and commas are kept in
  /// two parallel lists, so n names come with n-1 commas.
  /// </summary>
  protected TdsFLFieldNameSequence FLoadFieldNameSequence(in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
    int rootIndex = 0;
    TdsFLFieldName firstFieldName = default(TdsFLFieldName);
    IList<Token> commas = default(IList<Token>);
    IList<TdsFLFieldName> fieldNames = default(IList<TdsFLFieldName>);
    TdsFLFieldName fieldName = default(TdsFLFieldName);
    (int fieldNames, int commas) checkpoint = default;
    Fragment<Token> f;
    if (s.MλAlloc(ref cursor))
    {
      rootIndex = cursor.cursor.RootIndex;
      cursor.cursor.Save();
      f = cursor.cursor.CreateFragment();
      firstFieldName = FLoadFieldName(in f);
      if (FailOps.MλIsFail<TdsFLFieldName>(firstFieldName))
      {
        cursor.cursor.Rollback();
      }
      else
      {
        cursor.cursor.Sync();
        cursor.cursor.Commit();
        // Both lists start out null (declared with default), which is why the counts taken in the
        // loop treat a null list as zero.
        MatcherOps.AddBinding<TdsFLFieldName, TdsFLFieldName>(ref fieldNames, firstFieldName);
        bool exhausted = false;
        while (true)
        {
          // This outer Save marks the position before the comma. It is balanced by the second
          // Commit at the end of a full pair, or by the Rollback after the loop when the pair is
          // incomplete.
          cursor.cursor.Save();
          // If input runs out, nothing from this iteration has been bound, so the lists need no
          // trimming.
          if (!cursor.cursor.MoveNext()) { exhausted = true; break; }
          // Records the list sizes before this comma is bound, so a comma whose following field
          // name fails can be removed again.
          checkpoint = (fieldNames == null ? 0 : fieldNames.Count, commas == null ? 0 : commas.Count);
          if (cursor.cursor.Value?.MλMatch<RObjectType>(Tokens._COMMA, this, default(RObjectType)) != true) { this.MλFailed(cursor.cursor.Value); break; }
          this.MλMatched(cursor.cursor.Value);
          var comma = cursor.cursor.Value;
          MatcherOps.AddBinding<Token, Token>(ref commas, comma);
          cursor.cursor.Save();
          f = cursor.cursor.CreateFragment();
          fieldName = FLoadFieldName(in f);
          // The comma has already been added to commas at this point, so breaking here leaves one
          // dangling comma for the trim below to remove.
          if (FailOps.MλIsFail<TdsFLFieldName>(fieldName)) { cursor.cursor.Rollback(); break; }
          cursor.cursor.Sync();
          cursor.cursor.Commit();
          MatcherOps.AddBinding<TdsFLFieldName, TdsFLFieldName>(ref fieldNames, fieldName);
          // Second Commit pairs with the Save at the top of the iteration; the first one pairs
          // with the Save before the fragment was created.
          cursor.cursor.Commit();
        }
        // Trims both lists back to the checkpoint. Example: for "a , b , )" the lists are names
        // [a,b] and commas [, ,] when the third name fails; trimming gives commas [,] again.
        if (!exhausted)
        {
          MatcherOps.SetLength<TdsFLFieldName>(fieldNames, checkpoint.fieldNames);
          MatcherOps.SetLength<Token>(commas, checkpoint.commas);
        }
        // Pops the outstanding outer Save, moving the cursor back before the unconsumed comma so
        // the caller sees it as the next token.
        cursor.cursor.Rollback();
        cursor.cursor.SyncParent();
        return CreateFLoadFieldNameSequence(fieldNames, commas);
      }
    }
    // Reached when no cursor can be allocated or the first field name fails.
    cursor.cursor.Reset(rootIndex);
    return null;
  }

  /// <summary>
  /// Matches IDENT "(" data type, then an optional comma-NULLIF clause, then ")". If ")" does not
  /// follow the optional clause, the parse backtracks and tries ")" directly after the data type.
  /// </summary>
  protected TdsFLFieldName FLoadFieldName(in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
    int rootIndex = 0;
    Token columnIdent = default(Token);
    Token lpar = default(Token);
    SqlDataType dataType = default(SqlDataType);
    SqlDataType sdt = default(SqlDataType);
    TdsFLCommaNullIf commaNull = default(TdsFLCommaNullIf);
    TdsFLCommaNullIf tempnull = default(TdsFLCommaNullIf);
    Token rpar = default(Token);
    TdsFLCommaNullIf cond = tempnull;
    bool retried = false;
    bool tryRpar = false;
    Fragment<Token> f;
    if (s.MλAlloc(ref cursor))
    {
      rootIndex = cursor.cursor.RootIndex;
      if (!cursor.cursor.MoveNext()) { cursor.cursor.Reset(rootIndex); return null; }
      if (cursor.cursor.Value?.MλMatch<RObjectType>(Tokens._IDENT, this, default(RObjectType)) != true) { this.MλFailed(cursor.cursor.Value); cursor.cursor.Reset(rootIndex); return null; }
      this.MλMatched(cursor.cursor.Value);
      columnIdent = cursor.cursor.Value;
      if (!cursor.cursor.MoveNext()) { cursor.cursor.Reset(rootIndex); return null; }
      if (cursor.cursor.Value?.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType)) != true) { this.MλFailed(cursor.cursor.Value); cursor.cursor.Reset(rootIndex); return null; }
      this.MλMatched(cursor.cursor.Value);
      lpar = cursor.cursor.Value;
      // DataType works on this cursor by reference rather than on a child fragment, so its tokens
      // are consumed in place without an extra Save.
      dataType = DataType(ref cursor.cursor);
      if (FailOps.MλIsFail<SqlDataType>(dataType)) { cursor.cursor.Reset(rootIndex); return null; }
      sdt = dataType;
      // Marks the position right after the data type; the retry pass Restores to it when ")" after
      // the optional clause fails.
      cursor.cursor.Save();
      cond = tempnull;
      cursor.cursor.Save();
      f = cursor.cursor.CreateFragment();
      commaNull = FLoadCommaNullIf(in f);
      // When the clause is absent, tryRpar stays false. The first loop pass then skips straight to
      // the retry, which tries ")" at the saved position.
      if (FailOps.MλIsFail<TdsFLCommaNullIf>(commaNull))
      {
        cursor.cursor.Rollback();
      }
      else
      {
        cursor.cursor.Sync();
        cursor.cursor.Commit();
        tempnull = commaNull;
        tryRpar = true;
      }
    }
    // The loop runs at most two attempts at ")": first after the optional clause, if it parsed,
    // and then without it. The retried flag stops any further pass.
    while (true)
    {
      if (tryRpar && cursor.cursor.MoveNext())
      {
        if (cursor.cursor.Value?.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType)) == true)
        {
          this.MλMatched(cursor.cursor.Value);
          rpar = cursor.cursor.Value;
          cursor.cursor.SyncParent();
          return CreateFLoadFieldName(columnIdent, lpar, sdt, tempnull, rpar);
        }
        this.MλFailed(cursor.cursor.Value);
      }
      if (retried) break;
      retried = true;
      // Drops the optional clause: the cursor goes back to the position after the data type and
      // tempnull returns to its null default (cond).
      cursor.cursor.Restore();
      tempnull = cond;
      tryRpar = true;
    }
    // Pops the Save taken after the data type before the whole rule fails.
    cursor.cursor.Rollback();
    cursor.cursor.Reset(rootIndex);
    return null;
  }

  /// <summary>
  /// Matches "," NULLIF, an optional "=", then IDENT. Both "NULLIF = x" and "NULLIF x" are
  /// accepted, and the "=" token is null in the result when it is absent.
  /// </summary>
  protected TdsFLCommaNullIf FLoadCommaNullIf(in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
    int rootIndex = 0;
    Token comma = default(Token);
    Token nullif = default(Token);
    Token tempeq = default(Token);
    Token ident = default(Token);
    Token cond = tempeq;
    bool retried = false;
    bool tryIdent = false;
    if (s.MλAlloc(ref cursor))
    {
      rootIndex = cursor.cursor.RootIndex;
      if (!cursor.cursor.MoveNext()) { cursor.cursor.Reset(rootIndex); return null; }
      if (cursor.cursor.Value?.MλMatch<RObjectType>(Tokens._COMMA, this, default(RObjectType)) != true) { this.MλFailed(cursor.cursor.Value); cursor.cursor.Reset(rootIndex); return null; }
      this.MλMatched(cursor.cursor.Value);
      comma = cursor.cursor.Value;
      if (!cursor.cursor.MoveNext()) { cursor.cursor.Reset(rootIndex); return null; }
      if (cursor.cursor.Value?.MλMatch<RObjectType>(Tokens._NULLIF, this, default(RObjectType)) != true) { this.MλFailed(cursor.cursor.Value); cursor.cursor.Reset(rootIndex); return null; }
      this.MλMatched(cursor.cursor.Value);
      nullif = cursor.cursor.Value;
      // Marks the position after NULLIF so the rule can fall back to reading IDENT there when "="
      // is missing.
      cursor.cursor.Save();
      if (!cursor.cursor.MoveNext())
      {
        // With no token after NULLIF, both flags are set. The loop's MoveNext then fails too, and
        // the rule returns null without a retry.
        retried = true;
        tryIdent = true;
      }
      else
      {
        cond = tempeq;
        // A non-"=" token leaves tryIdent false, so the first loop pass goes directly to the
        // fallback. That pass rereads this same token as the IDENT.
        if (cursor.cursor.Value?.MλMatch<RObjectType>(Tokens._EQ, this, default(RObjectType)) != true)
        {
          this.MλFailed(cursor.cursor.Value);
        }
        else
        {
          this.MλMatched(cursor.cursor.Value);
          var eq = cursor.cursor.Value;
          tempeq = eq;
          tryIdent = true;
        }
      }
    }
    while (true)
    {
      if (tryIdent && cursor.cursor.MoveNext())
      {
        if (cursor.cursor.Value?.MλMatch<RObjectType>(Tokens._IDENT, this, default(RObjectType)) == true)
        {
          this.MλMatched(cursor.cursor.Value);
          ident = cursor.cursor.Value;
          cursor.cursor.SyncParent();
          return CreateFLoadCommaNullIf(comma, nullif, tempeq, ident);
        }
        this.MλFailed(cursor.cursor.Value);
      }
      if (retried) break;
      // Restores to after NULLIF and clears tempeq. Example: ", NULLIF = 5" with a non-IDENT after
      // "=" retries at "=" itself, which is not IDENT, so the rule fails.
      cursor.cursor.Restore();
      retried = true;
      tempeq = cond;
      tryIdent = true;
    }
    cursor.cursor.Rollback();
    cursor.cursor.Reset(rootIndex);
    return null;
  }

  /// <summary>
  /// Ordered choice between two alternatives: a FILE/DDNAME assignment is tried first, and an INMOD
  /// assignment only if that fails. The successful child node is returned as the result.
  /// </summary>
  protected TdsFLDefineAssign FLoadDefineAssign(in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
    int rootIndex = 0;
    TdsFLFileDDnameAssign fLFileDDnameAssign = default(TdsFLFileDDnameAssign);
    TdsFLFileDDnameAssign innerFLFileDDnameAssign = default(TdsFLFileDDnameAssign);
    Fragment<Token> f;
    if (s.MλAlloc(ref cursor))
    {
      rootIndex = cursor.cursor.RootIndex;
      cursor.cursor.Save();
      f = cursor.cursor.CreateFragment();
      fLFileDDnameAssign = FLoadFileDDnameAssign(in f);
      if (FailOps.MλIsFail<TdsFLFileDDnameAssign>(fLFileDDnameAssign))
      {
        cursor.cursor.Rollback();
      }
      else
      {
        cursor.cursor.Sync();
        cursor.cursor.Commit();
        innerFLFileDDnameAssign = fLFileDDnameAssign;
        cursor.cursor.SyncParent();
        return innerFLFileDDnameAssign;
      }
    }
    // Resets to the root index and allocates a fresh cursor from the same fragment, so the second
    // alternative starts at the same token as the first.
    cursor.cursor.Reset(rootIndex);
    TdsFLINMODAssign fLINMODAssign = default(TdsFLINMODAssign);
    TdsFLINMODAssign innerFLINMODAssign = default(TdsFLINMODAssign);
    if (s.MλAlloc(ref cursor))
    {
      rootIndex = cursor.cursor.RootIndex;
      cursor.cursor.Save();
      f = cursor.cursor.CreateFragment();
      fLINMODAssign = FLoadINMODAssign(in f);
      if (FailOps.MλIsFail<TdsFLINMODAssign>(fLINMODAssign))
      {
        cursor.cursor.Rollback();
      }
      else
      {
        cursor.cursor.Sync();
        cursor.cursor.Commit();
        innerFLINMODAssign = fLINMODAssign;
        cursor.cursor.SyncParent();
        return innerFLINMODAssign;
      }
    }
    cursor.cursor.Reset(rootIndex);
    return null;
  }

  /// <summary>
  /// Matches (FILE | DDNAME) "=" file path. The keyword token is stored in fILE whichever keyword
  /// it is, and FILE is tested before DDNAME on the same token.
  /// </summary>
  protected TdsFLFileDDnameAssign FLoadFileDDnameAssign(in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
    int rootIndex = 0;
    Token fILE = default(Token);
    Token eq = default(Token);
    TdsPath filePath = default(TdsPath);
    TdsPath innerFilePath = default(TdsPath);
    bool retried = false;
    bool keywordMatched = false;
    Fragment<Token> f;
    if (s.MλAlloc(ref cursor))
    {
      rootIndex = cursor.cursor.RootIndex;
      if (!cursor.cursor.MoveNext()) { cursor.cursor.Reset(rootIndex); return null; }
      // Saved after MoveNext, so a later Restore makes the keyword token current again instead of
      // the one before it.
      cursor.cursor.Save();
      if (cursor.cursor.Value?.MλMatch<RObjectType>(Tokens._FILE, this, default(RObjectType)) != true)
      {
        this.MλFailed(cursor.cursor.Value);
      }
      else
      {
        this.MλMatched(cursor.cursor.Value);
        keywordMatched = true;
      }
    }
    else
    {
      cursor.cursor.Restore();
    }
    while (true)
    {
      if (keywordMatched)
      {
        // Captures the current token as the keyword. On the second pass this is the DDNAME token
        // that was just matched.
        fILE = cursor.cursor.Value;
        if (cursor.cursor.MoveNext())
        {
          if (cursor.cursor.Value?.MλMatch<RObjectType>(Tokens._EQ, this, default(RObjectType)) != true)
          {
            this.MλFailed(cursor.cursor.Value);
          }
          else
          {
            this.MλMatched(cursor.cursor.Value);
            eq = cursor.cursor.Value;
            cursor.cursor.Save();
            f = cursor.cursor.CreateFragment();
            // The two boolean arguments are passed to FilePath unchanged; their meaning is defined
            // there.
            filePath = this.FilePath(in f, false, true);
            if (FailOps.MλIsFail<TdsPath>(filePath))
            {
              cursor.cursor.Rollback();
            }
            else
            {
              cursor.cursor.Sync();
              cursor.cursor.Commit();
              innerFilePath = filePath;
              cursor.cursor.SyncParent();
              return CreateFLoadFileDDnameAssign(fILE, eq, innerFilePath);
            }
          }
        }
        // Reached when "=" or the path fails; returns to the keyword token so the DDNAME test sees
        // it.
        cursor.cursor.Restore();
      }
      if (retried) break;
      retried = true;
      // Runs once only. If FILE matched but the rest failed, the same token is tested as DDNAME,
      // and that test cannot succeed, so the rule fails.
      if (cursor.cursor.Value?.MλMatch<RObjectType>(Tokens._DDNAME, this, default(RObjectType)) != true)
      {
        this.MλFailed(cursor.cursor.Value);
        break;
      }
      this.MλMatched(cursor.cursor.Value);
      keywordMatched = true;
    }
    cursor.cursor.Rollback();
    cursor.cursor.Reset(rootIndex);
    return null;
  }

  /// <summary>
  /// Matches the fixed sequence INMOD "=" IDENT with no optional parts or backtracking. Any missing
  /// or mismatched token falls through to the single Reset at the end.
  /// </summary>
  protected TdsFLINMODAssign FLoadINMODAssign(in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
    int rootIndex = 0;
    Token iNMOD = default(Token);
    Token eq = default(Token);
    Token ident = default(Token);
    if (s.MλAlloc(ref cursor))
    {
      rootIndex = cursor.cursor.RootIndex;
      if (cursor.cursor.MoveNext())
      {
        if (cursor.cursor.Value?.MλMatch<RObjectType>(Tokens._INMOD, this, default(RObjectType)) != true) { this.MλFailed(cursor.cursor.Value); }
        else
        {
          this.MλMatched(cursor.cursor.Value);
          iNMOD = cursor.cursor.Value;
          if (cursor.cursor.MoveNext())
          {
            if (cursor.cursor.Value?.MλMatch<RObjectType>(Tokens._EQ, this, default(RObjectType)) != true) { this.MλFailed(cursor.cursor.Value); }
            else
            {
              this.MλMatched(cursor.cursor.Value);
              eq = cursor.cursor.Value;
              if (cursor.cursor.MoveNext())
              {
                if (cursor.cursor.Value?.MλMatch<RObjectType>(Tokens._IDENT, this, default(RObjectType)) != true) { this.MλFailed(cursor.cursor.Value); }
                else
                {
                  this.MλMatched(cursor.cursor.Value);
                  ident = cursor.cursor.Value;
                  cursor.cursor.SyncParent();
                  return CreateFLoadINMODAssign(iNMOD, eq, ident);
                }
              }
            }
          }
        }
      }
    }
    cursor.cursor.Reset(rootIndex);
    return null;
  }

  /// <summary>
  /// Matches BEGIN LOADING, a log table, ERRORFILES, two error tables separated by a comma, then an
  /// optional NODROP, an optional checkpoint/indicators clause and an optional data-encryption
  /// clause, in that order. Only the required parts can make the rule fail.
  /// </summary>
  protected TdsFLBeginLoading FLoadBeginLoading(in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
    int rootIndex = 0;
    Token begin = default(Token);
    Token loading = default(Token);
    TdsTableName logTableName = default(TdsTableName);
    TdsTableName innerLogTableName = default(TdsTableName);
    Token errorfiles1 = default(Token);
    TdsTableName errorFileTableName1 = default(TdsTableName);
    TdsTableName innerErrorFileTableName1 = default(TdsTableName);
    Token comma = default(Token);
    TdsTableName errorFileTableName2 = default(TdsTableName);
    TdsTableName innerErrorFileTableName2 = default(TdsTableName);
    Token tempnodrop = default(Token);
    TdsFLCheckPointOrIndicators checkPointOrIndicators = default(TdsFLCheckPointOrIndicators);
    TdsFLCheckPointOrIndicators tempNull = default(TdsFLCheckPointOrIndicators);
    TdsFLDataEncryption dataEncryption = default(TdsFLDataEncryption);
    TdsFLDataEncryption tempNull1 = default(TdsFLDataEncryption);
    TdsFLDataEncryption cond = tempNull1;
    TdsFLCheckPointOrIndicators cond2 = tempNull;
    Token cond3 = tempnodrop;
    Fragment<Token> f;
    if (s.MλAlloc(ref cursor))
    {
      rootIndex = cursor.cursor.RootIndex;
      if (!cursor.cursor.MoveNext()) { cursor.cursor.Reset(rootIndex); return null; }
      if (cursor.cursor.Value?.MλMatch<RObjectType>(Tokens._BEGIN, this, default(RObjectType)) != true) { this.MλFailed(cursor.cursor.Value); cursor.cursor.Reset(rootIndex); return null; }
      this.MλMatched(cursor.cursor.Value);
      begin = cursor.cursor.Value;
      if (!cursor.cursor.MoveNext()) { cursor.cursor.Reset(rootIndex); return null; }
      if (cursor.cursor.Value?.MλMatch<RObjectType>(Tokens._LOADING, this, default(RObjectType)) != true) { this.MλFailed(cursor.cursor.Value); cursor.cursor.Reset(rootIndex); return null; }
      this.MλMatched(cursor.cursor.Value);
      loading = cursor.cursor.Value;
      cursor.cursor.Save();
      f = cursor.cursor.CreateFragment();
      // Each required table name is parsed in a child fragment. A failure rolls back that
      // fragment's Save and abandons the whole rule.
      logTableName = TableName(in f);
      if (FailOps.MλIsFail<TdsTableName>(logTableName)) { cursor.cursor.Rollback(); cursor.cursor.Reset(rootIndex); return null; }
      cursor.cursor.Sync();
      cursor.cursor.Commit();
      innerLogTableName = logTableName;
      if (!cursor.cursor.MoveNext()) { cursor.cursor.Reset(rootIndex); return null; }
      if (cursor.cursor.Value?.MλMatch<RObjectType>(Tokens._ERRORFILES, this, default(RObjectType)) != true) { this.MλFailed(cursor.cursor.Value); cursor.cursor.Reset(rootIndex); return null; }
      this.MλMatched(cursor.cursor.Value);
      errorfiles1 = cursor.cursor.Value;
      cursor.cursor.Save();
      f = cursor.cursor.CreateFragment();
      errorFileTableName1 = TableName(in f);
      if (FailOps.MλIsFail<TdsTableName>(errorFileTableName1)) { cursor.cursor.Rollback(); cursor.cursor.Reset(rootIndex); return null; }
      cursor.cursor.Sync();
      cursor.cursor.Commit();
      innerErrorFileTableName1 = errorFileTableName1;
      if (!cursor.cursor.MoveNext()) { cursor.cursor.Reset(rootIndex); return null; }
      if (cursor.cursor.Value?.MλMatch<RObjectType>(Tokens._COMMA, this, default(RObjectType)) != true) { this.MλFailed(cursor.cursor.Value); cursor.cursor.Reset(rootIndex); return null; }
      this.MλMatched(cursor.cursor.Value);
      comma = cursor.cursor.Value;
      cursor.cursor.Save();
      f = cursor.cursor.CreateFragment();
      errorFileTableName2 = TableName(in f);
      if (FailOps.MλIsFail<TdsTableName>(errorFileTableName2)) { cursor.cursor.Rollback(); cursor.cursor.Reset(rootIndex); return null; }
      cursor.cursor.Sync();
      cursor.cursor.Commit();
      innerErrorFileTableName2 = errorFileTableName2;
      // NODROP is optional: a mismatched token is Restored so the next optional clause starts at
      // it, and tempnodrop returns to null.
      cursor.cursor.Save();
      if (cursor.cursor.MoveNext())
      {
        cond3 = tempnodrop;
        if (cursor.cursor.Value?.MλMatch<RObjectType>(Tokens._NODROP, this, default(RObjectType)) != true)
        {
          this.MλFailed(cursor.cursor.Value);
          cursor.cursor.Restore();
          tempnodrop = cond3;
        }
        else
        {
          this.MλMatched(cursor.cursor.Value);
          var nodrop = cursor.cursor.Value;
          tempnodrop = nodrop;
        }
      }
      // The outer Save is what Restore returns to if the clause fails; the inner Save is the one
      // committed or rolled back around the child fragment.
      cursor.cursor.Save();
      cond2 = tempNull;
      cursor.cursor.Save();
      f = cursor.cursor.CreateFragment();
      checkPointOrIndicators = FLoadCheckPointOrIndicators(in f);
      if (FailOps.MλIsFail<TdsFLCheckPointOrIndicators>(checkPointOrIndicators))
      {
        cursor.cursor.Rollback();
        cursor.cursor.Restore();
        tempNull = cond2;
      }
      else
      {
        cursor.cursor.Sync();
        cursor.cursor.Commit();
        tempNull = checkPointOrIndicators;
      }
      // Uses the same optional pattern as the checkpoint clause, so it is tried whether or not
      // that clause or NODROP was present.
      cursor.cursor.Save();
      cond = tempNull1;
      cursor.cursor.Save();
      f = cursor.cursor.CreateFragment();
      dataEncryption = FLoadDataEncryption(in f);
      if (FailOps.MλIsFail<TdsFLDataEncryption>(dataEncryption))
      {
        cursor.cursor.Rollback();
        cursor.cursor.Restore();
        tempNull1 = cond;
      }
      else
      {
        cursor.cursor.Sync();
        cursor.cursor.Commit();
        tempNull1 = dataEncryption;
      }
    }
    else
    {
      // Reached only when no cursor could be allocated; no begin-loading clause is parsed.
      cursor.cursor.Reset(rootIndex);
      return null;
    }
    cursor.cursor.SyncParent();
    // Any absent optional part is passed as null. Example: "BEGIN LOADING t ERRORFILES e1, e2"
    // yields null for NODROP, checkpoint/indicators and encryption.
    return CreateFLoadBeginLoading(begin, loading, innerLogTableName, errorfiles1, innerErrorFileTableName1, comma, innerErrorFileTableName2, tempnodrop, tempNull, tempNull1);
  }

  /// <summary>
  /// Wraps a successful CommonDataEncryption parse in a load-specific node; if that parse fails,
  /// the rule returns null.
  /// </summary>
  protected TdsFLDataEncryption FLoadDataEncryption(in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
    int rootIndex = 0;
    TdsCommonDataEncryption commonDataEncryption = default(TdsCommonDataEncryption);
    TdsCommonDataEncryption innerCommonDataEncryption = default(TdsCommonDataEncryption);
    Fragment<Token> f;
    if (s.MλAlloc(ref cursor))
    {
      rootIndex = cursor.cursor.RootIndex;
      cursor.cursor.Save();
      f = cursor.cursor.CreateFragment();
      commonDataEncryption = CommonDataEncryption(in f);
      if (FailOps.MλIsFail<TdsCommonDataEncryption>(commonDataEncryption))
      {
        cursor.cursor.Rollback();
      }
      else
      {
        cursor.cursor.Sync();
        cursor.cursor.Commit();
        innerCommonDataEncryption = commonDataEncryption;
        cursor.cursor.SyncParent();
        return CreateFLoadDataEncryption(innerCommonDataEncryption);
      }
    }
    cursor.cursor.Reset(rootIndex);
    return null;
  }
}
}
#pragma warning restore 1591
