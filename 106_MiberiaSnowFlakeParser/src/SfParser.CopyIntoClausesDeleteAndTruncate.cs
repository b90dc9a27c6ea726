/*
 * Parses pieces of a COPY INTO statement (subquery source, @-stage path, parenthesised column
 * list, stage name) plus DELETE and TRUNCATE statements from a token fragment. Each method
 * allocates a cursor on its fragment, records the root index and either matches tokens directly or
 * hands a sub-fragment to another rule. On success it calls SyncParent and builds a node with a
 * Create... factory; on failure it resets to the root index and returns null. Optional parts use
 * flag bits: the first failure sets the bit, restores the cursor and backed-up values, and skips
 * the part; a failure with the bit already set propagates outward.
 */
#pragma warning disable 414, 109, 1591
#pragma warning disable CS8019
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;

namespace Miberia.SnowFlake.Parser {
public partial class SfParser: SqlParser {
	 /// <summary>
	 /// Accepts only a subquery as the COPY INTO source; if SubQuery fails, the cursor is rolled
	 /// back, reset to the root index and null is returned.
	 /// </summary>
	 private SfCopyIntoFromClause CopyIntoFromClause(in Fragment<Token> s)
	{
	   var cursor=new CursorForFragment<Token>();
	   var rootIndex = 0;
	   SqlSubQuery subQueryResult;
	   SqlSubQuery subQuery;
	   if(s.MλAlloc(ref cursor))
	   { rootIndex=cursor.c.RootIndex; cursor.c.Save();
	   var parser =this;
	   var fragment = cursor.c.CreateFragment();
	   subQueryResult=parser.SubQuery(ref fragment);
	   if ( subQueryResult.MλIsFail() )
	   { cursor.c.Rollback();
	   }
	   else
	   { cursor.c.Sync(); cursor.c.Commit();
	   subQuery = subQueryResult;
	   goto L0;
	   }

	   }
	   cursor.c.Reset(rootIndex);
	   goto L1;L0:;
	   cursor.c.SyncParent();
	   return  CreateCopyIntoFromClause(subQuery);L1:;
	   return  null;
	}
	 private SfCopyIntoStagePath CopyIntoStagePath(in Fragment<Token> s)
	{
	   var cursor=new CursorForFragment<Token>();
	   var flags = 0U;
	   var rootIndex = 0;
	   SfAtName stageNameResult = null;
	   SfAtName stageName = null;
	   Token  pathStartToken =null;
	   Token fileToken =null;
	   Token extToken =null;
	   Token dotToken =null;
	   // Snapshots of the token variables, copied back when an optional part is dropped so that a
	   // half-matched part leaves nothing behind.
	   var extBackup = new { extToken = extToken, dotToken = dotToken }
	   ;
	   var fileBackup = new { pathStartToken = pathStartToken, fileToken = fileToken }
	   ;
	   if(!s.MλAlloc(ref cursor))goto L3;
	   rootIndex= cursor.c.RootIndex;
	   cursor.c.Save();
	   var fragment = cursor.c.CreateFragment();
	   stageNameResult=StageName(fragment);
	   if ( stageNameResult.MλIsFail() )
	   { cursor.c.Rollback();
	   goto L2;
	   }
	   cursor.c.Sync(); cursor.c.Commit();
	   stageName = stageNameResult;
	   cursor.c.Save();
	   // Bit 0x2 marks the file part as absent; with no token after the stage name the result
	   // holds the stage name only.
	   if(!cursor.c.MoveNext()){cursor.c.Restore();flags|=0x2U;goto L4;}
	   flags &= 4294967293U;
	   fileBackup=new{pathStartToken = pathStartToken,fileToken=fileToken};
	   // A missing slash or file identifier jumps to the file-part fallback, so a lone "/" is
	   // dropped together with the file.
	   if(!(cursor.c.Value!=null && cursor.c.Value.MλMatch(Tokens._SLASH,this)))
	   { MλFailed(cursor.c.Value);goto L1;}
	 MλMatched(cursor.c.Value);
	 pathStartToken=cursor.c.Value;
	 if(!cursor.c.MoveNext())goto L1;
	   if(!(cursor.c.Value!=null && cursor.c.Value.MλMatch(Tokens._IDENT,this)))
	   { MλFailed(cursor.c.Value);goto L1;}
	 MλMatched(cursor.c.Value);
	 fileToken=cursor.c.Value;
	 cursor.c.Save();
	   // Bit 0x1 marks the extension as absent; with no token after the file identifier the path
	   // ends there.
	   if(!cursor.c.MoveNext()){flags|=0x1U;goto L4;}
	   flags &= 4294967294U;
	   extBackup=new{extToken=extToken,dotToken=dotToken};
	   if(!(cursor.c.Value!=null && cursor.c.Value.MλMatch(Tokens._DOT,this)))
	   { MλFailed(cursor.c.Value);goto L0;}
	 MλMatched(cursor.c.Value);
	 dotToken=cursor.c.Value;
	 if(!cursor.c.MoveNext())goto L0;
	   if(!(cursor.c.Value!=null && cursor.c.Value.MλMatch(Tokens._IDENT,this)))
	   { MλFailed(cursor.c.Value);goto L0;}
	 MλMatched(cursor.c.Value);
	 extToken=cursor.c.Value;
	 goto L4;
	L0:;
	// Drops the extension the first time it fails. For example, "@st/data FROM" fails on the dot,
	// restores to just after "data", resets dot and extension to null and still succeeds.
	if((flags&0x1U)==0U){ cursor.c.Restore();flags|=0x1U; extToken = extBackup.extToken;dotToken = extBackup.dotToken;goto L4;}
	   cursor.c.Rollback();
	L1:;
	// Drops the whole file part the first time it fails: file and slash are reset to null and the
	// result carries only the stage name.
	if((flags&0x2U)==0U){flags|=0x2U;cursor.c.Restore();fileToken = fileBackup.fileToken;pathStartToken = fileBackup.pathStartToken;goto L4;}
	   cursor.c.Rollback();
	L2:;
	   cursor.c.Reset(rootIndex);
	   goto L5;L3:;
	if((flags&0x2U)==0U){ cursor.c.Restore();goto L0;}
	   cursor.c.Rollback();
	   goto L2;L4:;
	   cursor.c.SyncParent();
	   return  CreateCopyIntoStagePath(stageName,pathStartToken,fileToken,dotToken,extToken);L5:;
	   return  null;
	}
	 /// <summary>
	 /// Requires "(", a select list and ")" in that order; any missing piece resets to the root
	 /// index and returns null.
	 /// </summary>
	 private SfCopyIntoColNames CopyIntoColNames(in Fragment<Token> s)
	{
	   var cursor=new CursorForFragment<Token>();
	   var rootIndex = 0;
	   Token lparToken;
	   IList<SqlExpr> columns;
	   IList<Token> commas;
	   Token rparToken;
	   if(s.MλAlloc(ref cursor))
	   { rootIndex=cursor.c.RootIndex;
	   if(!cursor.c.MoveNext())goto L0;
	   if(!(cursor.c.Value!=null && cursor.c.Value.MλMatch(Tokens._LPAR,this)))
	   { MλFailed(cursor.c.Value);goto L0;}
	 MλMatched(cursor.c.Value);
	 lparToken=cursor.c.Value;
	 cursor.c.Save();
	   var parser = this ;
	   var fragment= cursor.c.CreateFragment();
	   if( parser.SelectList(ref fragment,out columns,out commas ).MλIsFail())goto L1;cursor.c.Sync();
	   // Both SelectList's result and the returned column list are tested. Either failure rolls
	   // back to the point saved after "(" before resetting.
	   if(columns.MλIsFail())goto L1;
	   cursor.c.Commit();
	   if(!cursor.c.MoveNext())goto L0;
	   if(!(cursor.c.Value!=null && cursor.c.Value.MλMatch(Tokens._RPAR,this)))
	   { MλFailed(cursor.c.Value);goto L0;}
	 MλMatched(cursor.c.Value);
	 rparToken=cursor.c.Value;goto L2; }
	L0:;
	   cursor.c.Reset(rootIndex);
	   goto L3;
	L1:;
	   cursor.c.Rollback();
	   goto L0;L2:;
	   cursor.c.SyncParent();
	   return  CreateCopyIntoColNames(lparToken,columns,commas,rparToken);L3:;
	   return  null;
	}
	 /// <summary>
	 /// Matches exactly one _ATIDENT token; any other token or an empty fragment gives null.
	 /// </summary>
	 private SfAtName StageName(in Fragment<Token> s)
	{
	   var cursor=new CursorForFragment<Token>();
	   var rootIndex = 0;
	   Token nameToken;
	   if(s.MλAlloc(ref cursor))
	   { rootIndex=cursor.c.RootIndex;
	   if(!cursor.c.MoveNext())goto L0;
	   if(!(cursor.c.Value!=null && cursor.c.Value.MλMatch(Tokens._ATIDENT,this)))
	   { MλFailed(cursor.c.Value);goto L0;}
	 MλMatched(cursor.c.Value);
	 nameToken=cursor.c.Value;goto L1; }
	L0:;
	   cursor.c.Reset(rootIndex);
	   goto L2;L1:;
	   cursor.c.SyncParent();
	   return  CreateAtName(nameToken);L2:;
	   return  null;
	}
	/// <summary>
	/// The DELETE keyword has already been matched by the caller and is passed in. FROM is required
	/// here, then an optional USING (bit 0x2) and an optional WHERE (bit 0x1).
	/// </summary>
	protected override ISqlDml Delete(Token deleteToken,in Fragment<Token> s)
	{
	   var cursor=new CursorForFragment<Token>();
	   var flags = 0U;
	   var rootIndex = 0;
	   SqlFromClause fromResult;
	   SqlFromClause fromClause = null;
	   SqlUsing usingResult;
	   SqlUsing usingClause = null;
	   SqlWhereClause whereResult;
	   SqlWhereClause whereClause = null;
	   SqlWhereClause whereBackup = whereClause;
	   SqlUsing usingBackup = usingClause;
	   if(!s.MλAlloc(ref cursor))goto L1;
	   rootIndex= cursor.c.RootIndex;
	   cursor.c.Save();
	   var parser = this ;
	   var fragment = cursor.c.CreateFragment();
	   fromResult=parser.From(ref fragment);
	   if ( fromResult.MλIsFail() )
	   { cursor.c.Rollback();
	   goto L3;
	   }
	   cursor.c.Sync(); cursor.c.Commit();
	   fromClause = fromResult;
	   cursor.c.Save();
	   flags &= 4294967293U;
	   // Two saves are taken: the inner one is closed by the Rollback or Commit around
	   // DeleteUsing, and the outer one is where Restore returns when USING is dropped.
	   usingBackup = usingClause;cursor.c.Save();
	   fragment=cursor.c.CreateFragment();
	   usingResult=DeleteUsing(fragment);
	   if ( usingResult.MλIsFail() )
	   { cursor.c.Rollback();
	   goto L2;
	   }
	   cursor.c.Sync(); cursor.c.Commit();
	   usingClause = usingResult;L0:;
	   cursor.c.Save();
	   flags &= 4294967294U;
	   whereBackup= whereClause;
	   cursor.c.Save();
	   var whereParser  = this;
	   fragment=cursor.c.CreateFragment();
	   whereResult=whereParser.WhereClause(ref fragment);
	   // A failed WHERE falls through to the fallback below, which restores the cursor, keeps
	   // whereClause at its backup (null) and still succeeds.
	   if ( whereResult.MλIsFail() )
	   { cursor.c.Rollback();
	   }
	   else
	   { cursor.c.Sync(); cursor.c.Commit();
	   whereClause = whereResult;
	   goto L4;
	   }

	L1:;
	if((flags&0x1U)==0U){flags|=0x1U;cursor.c.Restore();
	   whereClause = whereBackup;
	   goto L4;}
	   cursor.c.Rollback();
	L2:;
	// A missing USING clause is skipped and parsing continues with WHERE, so "DELETE FROM t WHERE
	// ..." needs no USING.
	if((flags&0x2U)==0U){flags|=0x2U;cursor.c.Restore();usingClause = usingBackup;
	   goto L0;}
	   cursor.c.Rollback();
	L3:;
	   cursor.c.Reset(rootIndex);
	   goto L5;L4:;
	   cursor.c.SyncParent();
	   return  CreateDelete(deleteToken,fromClause,usingClause,whereClause);L5:;
	   return  null;
	}
	 /// <summary>
	 /// Matches USING, an optional "(", at least one comma-separated using item, an optional ")"
	 /// and an optional correlation name. For example, "USING (a, b) x" yields both parentheses,
	 /// items [a, b], one comma and alias x.
	 /// </summary>
	 private SqlUsing DeleteUsing(in Fragment<Token> s)
	{
	   var cursor=new CursorForFragment<Token>();
	   var flags = 0U;
	   var rootIndex = 0;
	   Token usingToken = null;
	   Token  lparToken =null;
	   IList<ISqlUsingItem> items = null;
	   IList<Token> commas = null;
	   Token rparToken = null;
	   SqlAsCorrelationName aliasResult;
	   SqlAsCorrelationName alias = null;
	   SqlAsCorrelationName aliasBackup = alias;
	   Token rparBackup = rparToken;
	   Token lparBackup = lparToken;
	   if(!s.MλAlloc(ref cursor))goto L2;
	   rootIndex= cursor.c.RootIndex;
	   if(!cursor.c.MoveNext())goto L5;
	   if(!(cursor.c.Value!=null && cursor.c.Value.MλMatch(Tokens._USING,this)))
	   { MλFailed(cursor.c.Value);goto L5;}
	 MλMatched(cursor.c.Value);
	 usingToken=cursor.c.Value;
	 cursor.c.Save();
	   // Bit 0x4 tracks the opening parenthesis; with nothing after USING it is treated as absent
	   // and item parsing is tried at once.
	   if(!cursor.c.MoveNext()){flags|=0x4U;goto L0;}
	   flags &= 4294967291U;
	   lparBackup = lparToken;
	   if(!(cursor.c.Value!=null && cursor.c.Value.MλMatch(Tokens._LPAR,this)))
	   { MλFailed(cursor.c.Value);goto L4;}
	 MλMatched(cursor.c.Value);
	 lparToken=cursor.c.Value;
	L0:;
	   cursor.c.Save();
	   var fragment  = cursor.c.CreateFragment();
	   // Seq requires one to int.MaxValue items separated by _COMMA, passing ArgumentRecovery and
	   // SqlUsingItem.Factory through.
	   if( Seq(this,ref fragment,new SequenceElementParser<ISqlUsingItem,SfParser>(( p,s2 ) =>         {
	          return p.UsingItem(ref s2);
	        }),Tokens._COMMA,ArgumentRecovery,SqlUsingItem.Factory,ref items,ref commas,false,1,int.MaxValue).MλIsFail())goto L6;
	   cursor.c.Sync();
	   if(items.MλIsFail())goto L6;
	   cursor.c.Commit();
	   cursor.c.Save();
	   if(!cursor.c.MoveNext()){flags|=0x2U;goto L1;}
	   flags &= 4294967293U;
	   rparBackup = rparToken;
	   // ")" is only tried when "(" was matched; otherwise it is treated as absent and the alias
	   // is tried next.
	   if(lparToken==null)goto L3;
	   if(!(cursor.c.Value!=null && cursor.c.Value.MλMatch(Tokens._RPAR,this)))
	   { MλFailed(cursor.c.Value);goto L3;}
	 MλMatched(cursor.c.Value);
	 rparToken=cursor.c.Value;
	L1:;
	   cursor.c.Save();
	   flags &= 4294967294U;
	   aliasBackup= alias;
	   cursor.c.Save();
	   var parser = this ;
	   fragment=cursor.c.CreateFragment();
	   aliasResult=parser.AsCorrelationName(ref fragment);
	   if ( aliasResult.MλIsFail() )
	   { cursor.c.Rollback();
	   }
	   else
	   { cursor.c.Sync(); cursor.c.Commit();
	   alias = aliasResult;
	   goto L7;
	   }

	L2:;
	if((flags&0x1U)==0U){flags|=0x1U;cursor.c.Restore();alias = aliasBackup;
	   goto L7;}
	   cursor.c.Rollback();
	L3:;
	if((flags&0x2U)==0U){cursor.c.Restore();flags|=0x2U;rparToken=rparBackup;
	   goto L1;}
	   cursor.c.Rollback();
	L4:;
	// If the item list fails after "(", the cursor is restored to before the parenthesis,
	// lparToken is cleared and the list is parsed again, so UsingItem now sees "(". A second
	// failure resets and returns null.
	if((flags&0x4U)==0U){cursor.c.Restore();flags|=0x4U;lparToken = lparBackup;
	   goto L0;}
	   cursor.c.Rollback();
	L5:;
	   cursor.c.Reset(rootIndex);
	   goto L8;
	L6:;
	   cursor.c.Rollback();
	   goto L4;L7:;
	   cursor.c.SyncParent();
	   return  CreateDeleteUsing(usingToken,lparToken,items,commas,rparToken,alias);L8:;
	   return  null;
	}
	/// <summary>
	/// Matches TRUNCATE, an optional TABLE (bit 0x2), an optional IfNotExists clause (bit 0x1), one
	/// or more comma-separated table names and then any number of options.
	/// </summary>
	protected override SqlTruncateTableStatement TruncateTableStatement(in Fragment<Token> s)
	{  
	   var exitLoop1 = false;
	   var cursor=new CursorForFragment<Token>();
	   var flags = 0U;
	   var rootIndex = 0;
	   Token  truncateToken =null;
	   Token tableToken =null;
	   SqlIfNotExists ifNotExistsResult;
	   SqlIfNotExists ifNotExists = null;
	   IList<SqlName> names = null;
	   IList<Token> commas = null;
	   ISqlTruncateTableOption option = null;
	   IList<ISqlTruncateTableOption> options = null;
	   var optionCount = 0;
	   SqlIfNotExists ifNotExistsBackup = ifNotExists;
	   Token tableBackup = tableToken;
	   if(!s.MλAlloc(ref cursor))goto L2;
	   rootIndex= cursor.c.RootIndex;
	   if(!cursor.c.MoveNext())goto L4;
	   if(!(cursor.c.Value!=null && cursor.c.Value.MλMatch(Tokens._TRUNCATE,this)))
	   { MλFailed(cursor.c.Value);goto L4;}
	 MλMatched(cursor.c.Value);
	 truncateToken=cursor.c.Value;
	 // recoverable is the constant 1, so once TRUNCATE is matched every later failure ends in
	 // TryRecover rather than a plain null.
	 var recoverable = 1;
	 exitLoop1 = recoverable!=0;
	 if(recoverable==0)goto L4;
	   cursor.c.Save();
	   if(!cursor.c.MoveNext()){flags|=0x2U;goto L0;}
	   flags &= 4294967293U;
	   tableBackup = tableToken;
	   if(!(cursor.c.Value!=null && cursor.c.Value.MλMatch(Tokens._TABLE,this)))
	   { MλFailed(cursor.c.Value);goto L3;}
	 MλMatched(cursor.c.Value);
	 tableToken=cursor.c.Value;
	L0:;
	   cursor.c.Save();
	   // Bit 0x1 is cleared on every pass here, so after TABLE is dropped the IfNotExists clause
	   // can be dropped again.
	   flags &= 4294967294U;
	   ifNotExistsBackup = ifNotExists;
	   cursor.c.Save();
	   var parser  = this;
	   var fragment= cursor.c.CreateFragment();
	   ifNotExistsResult=parser.IfNotExists(ref fragment);
	   if ( ifNotExistsResult.MλIsFail() )
	   { cursor.c.Rollback();
	   goto L2;
	   }
	   cursor.c.Sync(); cursor.c.Commit();
	   ifNotExists = ifNotExistsResult;
	L1:;
	   cursor.c.Save();
	   fragment = cursor.c.CreateFragment();
	   // The name list must hold at least one TruncateTableName; only when it succeeds are options
	   // parsed.
	   if(!Seq(this,ref fragment,new SequenceElementParser<SqlName,SfParser>(( p,s2 ) =>         {
	          return p.TruncateTableName(ref s2);
	        }),Tokens._COMMA,ref names,ref commas,false,1,int.MaxValue).MλIsFail())
	   { cursor.c.Sync(); cursor.c.Commit();
	   // options is still null here, so the count starts at 0 and is refreshed after each option
	   // is added.
	   optionCount = options == null ? 0 : options.Count;
	while(true)
	   { cursor.c.Save();
	   var optionParser = this;
	   fragment =cursor.c.CreateFragment();
	   // Options are parsed one after another until CreateTruncateTableOptions fails; that failed
	   // attempt is rolled back, so it consumes nothing.
	   option=optionParser.CreateTruncateTableOptions(ref fragment);
	   if ( option.MλIsFail() )
	   { cursor.c.Rollback();
	   break;
	   }
	   cursor.c.Sync(); cursor.c.Commit();
	   Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref options, option);
	   optionCount = options == null ? 0 : options.Count;
	   }
	   // Trims the option list to the counted length.
	   Zenletia.Matchine.Runtime.MatcherOps.SetLength(options, optionCount);
	   
	   goto L5;
	   }

	   cursor.c.Rollback();
	L2:;
	// Retry order on a failed name list: first without IfNotExists, then without TABLE (which also
	// re-enables the IfNotExists retry), then reset. For "TRUNCATE t1, t2", TABLE fails, and
	// IfNotExists fails and is dropped, leaving names [t1, t2].
	if((flags&0x1U)==0U){flags|=0x1U;cursor.c.Restore();ifNotExists = ifNotExistsBackup;
	   goto L1;}
	   cursor.c.Rollback();
	L3:;
	if((flags&0x2U)==0U){cursor.c.Restore();flags|=0x2U;tableToken = tableBackup;
	   goto L0;}
	   cursor.c.Rollback();
	L4:;
	   cursor.c.Reset(rootIndex);
	   goto L6;L5:;
	   cursor.c.SyncParent();
	   return  CreateTruncateTableStatement(truncateToken,tableToken,ifNotExists,names,commas,options);L6:;
	   
	   SfTruncateTableStatement res = null;
	    SfTruncateTableStatement recovered;
	 // exitLoop1 is only true once TRUNCATE has matched. TryRecover is then given the original
	 // fragment, and its result is returned unless it reports failure.
	 if(exitLoop1)
	 {
	   res  = TryRecover(s,TruncateTableStatementRecovery,SfTruncateTableStatement.Factory) ;
	   if(!res.MλIsFail())
	   { recovered =  res ;
	     return recovered ;
	   }
	
	 }
	   return  null;
	}
  }
}
