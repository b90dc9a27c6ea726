/*
 * Parses one top-level script statement by trying rules in a fixed order over a token fragment and
 * keeping the first that does not fail. Each attempt goes through TryAlternative, which allocates
 * a cursor, saves its position, hands a child fragment to the rule, and then either commits the
 * consumed tokens to the parent or rolls back and resets. If every named rule fails, a semicolon
 * becomes an empty statement, and after that recovery may yield a TdsStatementSColon; otherwise
 * null is returned.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.T12Data.Sql.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Script.Parser
{
 public 

partial
 class TdsParser : Zenletia.Common.Tools.Parser.BaseParser<TdsSource>, SnowFlake.Common.Script.Ast.IScriptParser
{
  /// <summary>
  /// Common shape of the rules passed to TryAlternative: each reads the given fragment, receives
  /// the caller's point token unchanged, and returns a value that MλIsFail tests.
  /// </summary>
  private delegate T StatementRule<T>
    ( in Fragment<Zenletia.Parsers.Coco.Token>  s
    , Zenletia.Parsers.Coco.Token  point
    );

  /// <summary>
  /// Runs one rule as an all-or-nothing attempt and returns true only when its result is not a
  /// failure. rootIndex is passed by ref, so if allocation fails the reset goes back to the index
  /// recorded by the last successful allocation, or 0 on the first call.
  /// </summary>
  private bool TryAlternative<T>
    ( in Fragment<Zenletia.Parsers.Coco.Token>  s
    , ref CursorForFragment<Zenletia.Parsers.Coco.Token>  cursor
    , ref int  rootIndex
    , StatementRule<T>  rule
    , Zenletia.Parsers.Coco.Token  point
    , out T  result
    ) where T : class
  {
    result = null;
    if (s.MλAlloc(ref cursor))
    {
      rootIndex = cursor.c.RootIndex;
      cursor.c.Save();
      var fragment = cursor.c.CreateFragment();
      var parsed = rule(in fragment, point);
      if (MatcherOps.MλIsFail(parsed))
      {
        cursor.c.Rollback();
      }
      else
      {
        // The sync, commit and parent sync, in this order, move the parent cursor past the matched
        // tokens so that parsing continues after them.
        cursor.c.Sync();
        cursor.c.Commit();
        cursor.c.SyncParent();
        result = parsed;
        return true;
      }
    }
    // Reached when the rule failed or no cursor was allocated, so the shared cursor is back at
    // rootIndex before the caller tries its next alternative.
    cursor.c.Reset(rootIndex);
    return false;
  }

  private
    ITdsScriptTopLevelStatement
  
    BTeqStatement
    ( in Fragment<Zenletia.Parsers.Coco.Token>  s
    , Zenletia.Parsers.Coco.Token  point
    )
  {
    var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
    int rootIndex = 0;

    // Ordered choice: later rules are never tried once one succeeds, so reordering changes which
    // rule claims input that several could match. For example, the three specific SHOW rules run
    // before ShowStatement.
    if (TryAlternative(in s, ref cursor, ref rootIndex, IfStatement, point, out var ifStatement)) return ifStatement;
    if (TryAlternative(in s, ref cursor, ref rootIndex, SequenceControlsStatement, point, out var sequenceControls)) return sequenceControls;
    if (TryAlternative(in s, ref cursor, ref rootIndex, LogOffStatement, point, out var logOff)) return logOff;
    if (TryAlternative(in s, ref cursor, ref rootIndex, LabelStatement, point, out var label)) return label;
    if (TryAlternative(in s, ref cursor, ref rootIndex, SetStatement, point, out var set)) return set;
    if (TryAlternative(in s, ref cursor, ref rootIndex, OsStatement, point, out var os)) return os;
    if (TryAlternative(in s, ref cursor, ref rootIndex, TsoStatement, point, out var tso)) return tso;
    if (TryAlternative(in s, ref cursor, ref rootIndex, LogOnStatement, point, out var logOn)) return logOn;
    if (TryAlternative(in s, ref cursor, ref rootIndex, RunStatement, point, out var run)) return run;
    if (TryAlternative(in s, ref cursor, ref rootIndex, HelpStatement, point, out var help)) return help;
    if (TryAlternative(in s, ref cursor, ref rootIndex, TmsmmsgStatement, point, out var tmsmmsg)) return tmsmmsg;
    if (TryAlternative(in s, ref cursor, ref rootIndex, ShowErrorMapStatement, point, out var showErrorMap)) return showErrorMap;
    if (TryAlternative(in s, ref cursor, ref rootIndex, ShowVersionsStatement, point, out var showVersions)) return showVersions;
    if (TryAlternative(in s, ref cursor, ref rootIndex, ShowControlsStatement, point, out var showControls)) return showControls;
    if (TryAlternative(in s, ref cursor, ref rootIndex, ShowStatement, point, out var show)) return show;
    if (TryAlternative(in s, ref cursor, ref rootIndex, RepeatStatement, point, out var repeat)) return repeat;
    if (TryAlternative(in s, ref cursor, ref rootIndex, HangStatement, point, out var hang)) return hang;
    if (TryAlternative(in s, ref cursor, ref rootIndex, LogmechStatement, point, out var logmech)) return logmech;
    if (TryAlternative(in s, ref cursor, ref rootIndex, LogdataStatement, point, out var logdata)) return logdata;
    if (TryAlternative(in s, ref cursor, ref rootIndex, RemarkStatement, point, out var remark)) return remark;
    if (TryAlternative(in s, ref cursor, ref rootIndex, MessageOutStatement, point, out var messageOut)) return messageOut;
    if (TryAlternative(in s, ref cursor, ref rootIndex, CompileStatement, point, out var compile)) return compile;
    if (TryAlternative(in s, ref cursor, ref rootIndex, ExportStatement, point, out var export)) return export;
    if (TryAlternative(in s, ref cursor, ref rootIndex, ImportStatement, point, out var import)) return import;
    if (TryAlternative(in s, ref cursor, ref rootIndex, MLReleaseMLoad, point, out var mlRelease)) return mlRelease;

	  Zenletia.Parsers.Coco.Token  stat_empty=null;
    // Fallback when no named rule matched: the next token must be a semicolon, and only that token
    // is taken and passed with point to CreateEmptyStat.
    if (s.MλAlloc(ref cursor))
    {
      rootIndex = cursor.c.RootIndex;
      if (cursor.c.MoveNext())
      {
        var value = cursor.c.Value;
        bool matched = value is not null && value.MλMatch(Tokens._SEMICOLON, this, default(RObjectType));
        if (!matched)
        {
          MλFailed(value);
        }
        else
        {
          MλMatched(value);
          stat_empty = value;
          cursor.c.SyncParent();
          return CreateEmptyStat(point, stat_empty);
        }
      }
    }
    // Resets whether the token was missing or was not a semicolon, so recovery starts from the
    // same position as the alternatives.
    cursor.c.Reset(rootIndex);

       RecoverySetup stat_recovery = null;
       TdsStatementSColon stat_3 = null;
		var 
	   stat_recovery_a= ModifyRecoverySettings(in s, StatRecovery, point);
		if(!MatcherOps.MλIsFail(stat_recovery_a))
		{
		 stat_recovery=stat_recovery_a;
		stat_3 = TryRecover<TdsStatementSColon >(in s,stat_recovery,TdsStatementSColon.Factory);
		if(!MatcherOps.MλIsFail(stat_3))
		{
		return stat_3; 
		}
	  	}

	   return null;			  
    }

  /// <summary>
  /// Narrower entry that accepts only a log-off or an MLReleaseMLoad statement, in that order.
  /// Anything else, including a bare semicolon, gives null without a recovery attempt.
  /// </summary>
  private
    ITdsScriptTopLevelStatement
  
    BTeqStatementWithPoint
    ( in Fragment<Zenletia.Parsers.Coco.Token>  s
    , Zenletia.Parsers.Coco.Token  point
    )
  {
    var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
    int rootIndex = 0;

    if (TryAlternative(in s, ref cursor, ref rootIndex, LogOffStatement, point, out var logOff)) return logOff;
    if (TryAlternative(in s, ref cursor, ref rootIndex, MLReleaseMLoad, point, out var mlRelease)) return mlRelease;
    
    return null;
   }	  

  /// <summary>
  /// Matches the IMPORT keyword, then parses the remainder in a child fragment through the overload
  /// that also receives the keyword token. If the keyword is absent or the remainder fails, the
  /// cursor is reset and null is returned, so BTeqStatement goes on to MLReleaseMLoad.
  /// </summary>
  private
      ITdsScriptTopLevelStatement
  
    ImportStatement
    ( in Fragment<Zenletia.Parsers.Coco.Token>  s
    ,  Zenletia.Parsers.Coco.Token  point
    )
  {
    var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
    int rootIndex = 0;

	Zenletia.Parsers.Coco.Token  first_1=null;
    if (s.MλAlloc(ref cursor))
    {
      rootIndex = cursor.c.RootIndex;
      if (cursor.c.MoveNext())
      {
        var value = cursor.c.Value;
        bool matched = value is not null && value.MλMatch(Tokens._IMPORT, this, default(RObjectType));
        if (!matched)
        {
          MλFailed(value);
        }
        else
        {
          MλMatched(value);
          first_1 = value;
          cursor.c.Save();
          var fragment = cursor.c.CreateFragment();
          // The saved position lets a failed remainder roll back, so the IMPORT token is not left
          // consumed.
          var second_3 = ImportStatement(in fragment, point, first_1);
          if (MatcherOps.MλIsFail(second_3))
          {
            cursor.c.Rollback();
          }
          else
          {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return second_3;
          }
        }
      }
    }
    cursor.c.Reset(rootIndex);

	    return null;				
   }
} 	
}	
