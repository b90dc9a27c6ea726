using System;
using System.Collections;
using System.Collections.Generic;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
namespace Miberia.Transact.Parser;

public partial class TSqlParser : SqlParser
{
#region Actions
  /// <summary>
  /// Tries the alteration actions in a fixed order and returns the first that matches, so order
  /// decides which node wins when two actions could both accept the same leading tokens. Returns
  /// null when none matches, with the cursor reset to where it started.
  /// </summary>
  protected Miberia.AnsiSql.AST.SqlAlterIndexAction  AlterIndexAction(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
  {
  	//Prepare place for result and cursor
  	Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);
	int cmk_AlterIndexAction_0 = 0;
  	Miberia.Transact.Sql.Ast.TSqlAbortAlterAction result_AlterIndexAction_0 = null;
  	Miberia.Transact.Sql.Ast.TSqlDisableAlterAction result_AlterIndexAction_1 = null;
  	Miberia.Transact.Sql.Ast.TSqlPauseAlterAction result_AlterIndexAction_2 = null;
  	Miberia.Transact.Sql.Ast.TSqlRebuildAlterIndexAction result_AlterIndexAction_3 = null;
  	Miberia.Transact.Sql.Ast.TSqlReorganizeAlterAction result_AlterIndexAction_4 = null;
  	Miberia.Transact.Sql.Ast.TSqlResumeAlterAction result_AlterIndexAction_5 = null;
  	Miberia.Transact.Sql.Ast.TSqlSetAlterAction result_AlterIndexAction_6 = null;
  	//Actual matching algorithm
  	if (s.MλAlloc(ref c))
  	{
  		{
  		// The root index is recorded before each alternative so that a failed attempt can be
  		// undone with Reset. Every alternative below starts again from this same position.
  		cmk_AlterIndexAction_0 =
  		c.c.RootIndex; //Prepare rollback possibility
  		// Save marks a rollback point before the sub-rule runs. Rollback then returns to it on
  		// failure, and Commit drops it on success.
  		c.c.Save();
  		var f = c.c.CreateFragment();
  var fres_0 = AbortAlterAction(in f);
  			if (fres_0.MλIsFail()) //If failed, then rollback and try another possible rule
  			{
  				c.c.Rollback();
	
  			}
  			else
  			{
  				// Sync moves this cursor to the end of what the sub-rule consumed. Commit must
  				// come after it, or the consumed tokens would be lost with the save point.
  				c.c.Sync();//Sync cursor position
  				c.c.Commit();
  				result_AlterIndexAction_0 = fres_0;//Move to label L0_AlterIndexAction
  				goto L0_AlterIndexAction;
  			}
		}
  	}
  	// Reached only when this alternative failed. Resetting to the recorded index keeps tokens
  	// consumed by the failed attempt from leaking into the next alternative.
  	c.c.Reset(cmk_AlterIndexAction_0);//Rollback anything on error
  	goto L1_AlterIndexAction;

  	L0_AlterIndexAction: ; //Successful alternative is available
  	// SyncParent passes the consumed position up to the caller's fragment. Without it the caller
  	// would not advance past the matched action.
  	c.c.SyncParent();
  	return result_AlterIndexAction_0;

  	L1_AlterIndexAction: ; //Move to next alternative: Miberia.Transact.Sql.Ast.TSqlDisableAlterAction DisableAlterAction
  	if (s.MλAlloc(ref c))
  	{
  		{
  		cmk_AlterIndexAction_0 =
  		c.c.RootIndex; //Prepare rollback possibility
  		c.c.Save();
  		var f = c.c.CreateFragment();
  var fres_1 = DisableAlterAction(in f);
  			if (fres_1.MλIsFail()) //If failed, then rollback and try another possible rule
  			{
  				c.c.Rollback();
	
  			}
  			else
  			{
  				c.c.Sync();//Sync cursor position
  				c.c.Commit();
  				result_AlterIndexAction_1 = fres_1;//Move to label L2_AlterIndexAction
  				goto L2_AlterIndexAction;
  			}
		}
  	}
  	c.c.Reset(cmk_AlterIndexAction_0);//Rollback anything on error
  	goto L3_AlterIndexAction;

  	L2_AlterIndexAction: ; //Successful alternative is available
  	c.c.SyncParent();
  	return result_AlterIndexAction_1;

  	L3_AlterIndexAction: ; //Move to next alternative: Miberia.Transact.Sql.Ast.TSqlPauseAlterAction PauseAlterAction
  	if (s.MλAlloc(ref c))
  	{
  		{
  		cmk_AlterIndexAction_0 =
  		c.c.RootIndex; //Prepare rollback possibility
  		c.c.Save();
  		var f = c.c.CreateFragment();
  var fres_2 = PauseAlterAction(in f);
  			if (fres_2.MλIsFail()) //If failed, then rollback and try another possible rule
  			{
  				c.c.Rollback();
	
  			}
  			else
  			{
  				c.c.Sync();//Sync cursor position
  				c.c.Commit();
  				result_AlterIndexAction_2 = fres_2;//Move to label L4_AlterIndexAction
  				goto L4_AlterIndexAction;
  			}
		}
  	}
  	c.c.Reset(cmk_AlterIndexAction_0);//Rollback anything on error
  	goto L5_AlterIndexAction;

  	L4_AlterIndexAction: ; //Successful alternative is available
  	c.c.SyncParent();
  	return result_AlterIndexAction_2;

  	L5_AlterIndexAction: ; //Move to next alternative: Miberia.Transact.Sql.Ast.TSqlRebuildAlterIndexAction RebuildAlterIndexAction
  	// Same try, roll back and fall through pattern as the alternatives above, here for the rebuild
  	// action.
  	if (s.MλAlloc(ref c))
  	{
  		{
  		cmk_AlterIndexAction_0 =
  		c.c.RootIndex; //Prepare rollback possibility
  		c.c.Save();
		var __this = this;
  		var f = c.c.CreateFragment();
  var fres_3 = __this.RebuildAlterIndexAction(in f);
  			if (fres_3.MλIsFail()) //If failed, then rollback and try another possible rule
  			{
  				c.c.Rollback();
	
  			}
  			else
  			{
  				c.c.Sync();//Sync cursor position
  				c.c.Commit();
  				result_AlterIndexAction_3 = fres_3;//Move to label L6_AlterIndexAction
  				goto L6_AlterIndexAction;
  			}
		}
  	}
  	c.c.Reset(cmk_AlterIndexAction_0);//Rollback anything on error
  	goto L7_AlterIndexAction;

  	L6_AlterIndexAction: ; //Successful alternative is available
  	c.c.SyncParent();
  	return result_AlterIndexAction_3;

  	L7_AlterIndexAction: ; //Move to next alternative: Miberia.Transact.Sql.Ast.TSqlReorganizeAlterAction ReorganizeAlterAction
  	if (s.MλAlloc(ref c))
  	{
  		{
  		cmk_AlterIndexAction_0 =
  		c.c.RootIndex; //Prepare rollback possibility
  		c.c.Save();
  		var f = c.c.CreateFragment();
  var fres_4 = ReorganizeAlterAction(in f);
  			if (fres_4.MλIsFail()) //If failed, then rollback and try another possible rule
  			{
  				c.c.Rollback();
	
  			}
  			else
  			{
  				c.c.Sync();//Sync cursor position
  				c.c.Commit();
  				result_AlterIndexAction_4 = fres_4;//Move to label L8_AlterIndexAction
  				goto L8_AlterIndexAction;
  			}
		}
  	}
  	c.c.Reset(cmk_AlterIndexAction_0);//Rollback anything on error
  	goto L9_AlterIndexAction;

  	L8_AlterIndexAction: ; //Successful alternative is available
  	c.c.SyncParent();
  	return result_AlterIndexAction_4;

  	L9_AlterIndexAction: ; //Move to next alternative: Miberia.Transact.Sql.Ast.TSqlResumeAlterAction ResumeAlterAction
  	if (s.MλAlloc(ref c))
  	{
  		{
  		cmk_AlterIndexAction_0 =
  		c.c.RootIndex; //Prepare rollback possibility
  		c.c.Save();
  		var f = c.c.CreateFragment();
  var fres_5 = ResumeAlterAction(in f);
  			if (fres_5.MλIsFail()) //If failed, then rollback and try another possible rule
  			{
  				c.c.Rollback();
	
  			}
  			else
  			{
  				c.c.Sync();//Sync cursor position
  				c.c.Commit();
  				result_AlterIndexAction_5 = fres_5;//Move to label L10_AlterIndexAction
  				goto L10_AlterIndexAction;
  			}
		}
  	}
  	c.c.Reset(cmk_AlterIndexAction_0);//Rollback anything on error
  	goto L11_AlterIndexAction;

  	L10_AlterIndexAction: ; //Successful alternative is available
  	c.c.SyncParent();
  	return result_AlterIndexAction_5;

  	L11_AlterIndexAction: ; //Move to next alternative: Miberia.Transact.Sql.Ast.TSqlSetAlterAction SetAlterAction
  	if (s.MλAlloc(ref c))
  	{
  		{
  		cmk_AlterIndexAction_0 =
  		c.c.RootIndex; //Prepare rollback possibility
  		c.c.Save();
  		var f = c.c.CreateFragment();
  var fres_6 = SetAlterAction(in f);
  			if (fres_6.MλIsFail()) //If failed, then rollback and try another possible rule
  			{
  				c.c.Rollback();
	
  			}
  			else
  			{
  				c.c.Sync();//Sync cursor position
  				c.c.Commit();
  				result_AlterIndexAction_6 = fres_6;//Move to label L12_AlterIndexAction
  				goto L12_AlterIndexAction;
  			}
		}
  	}
  	c.c.Reset(cmk_AlterIndexAction_0);//Rollback anything on error
  	goto L13_AlterIndexAction;

  	L12_AlterIndexAction: ; //Successful alternative is available
  	c.c.SyncParent();
  	return result_AlterIndexAction_6;

  	// Every alternative failed, and each one has already reset the cursor, so nothing was
  	// consumed.
  	L13_AlterIndexAction: ; //No more alternative is available
	//Rule rejected
	return null;
  }

  /// <summary>
  /// Matches the single ABORT keyword and builds the node from that token. Returns null if the
  /// fragment is empty or the next token is not ABORT.
  /// </summary>
  protected Miberia.Transact.Sql.Ast.TSqlAbortAlterAction  AbortAlterAction(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
  {
  	//Prepare place for result and cursor
	Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);
	int cmk_AbortAlterAction_0 = 0;
	Token result_AbortAlterAction_0 = null;
	//Actual matching algorithm
	if (s.MλAlloc(ref c))
	{
		{
		cmk_AbortAlterAction_0 =
		c.c.RootIndex; //Prepare rollback possibility
		// MoveNext fails on an exhausted fragment, which counts as a mismatch rather than an
		// error.
		if (c.c.MoveNext())
		{
			if ((c.c.Value is Zenletia.Parsers.Coco.Token) ? c.c.Value.MλMatch(Tokens._ABORT, this, default(RObjectType)) : Tokens._ABORT is Zenletia.Parsers.Coco.Token)
			{
				// MλMatched and MλFailed report each terminal attempt to the base parser before
				// the branch is taken.
				MλMatched(c.c.Value);
				result_AbortAlterAction_0 = c.c.Value;
				goto L0_AbortAlterAction;
			}
			else MλFailed(c.c.Value);
		}
		}
	}
	c.c.Reset(cmk_AbortAlterAction_0);//Rollback anything on error
	goto L1_AbortAlterAction;

	L0_AbortAlterAction: ; //Available match
	c.c.SyncParent();
	return CreateAbortAlterAction(result_AbortAlterAction_0);

	L1_AbortAlterAction: ; //No more alternative is available
	//Rule rejected
	return null;
  }

  /// <summary>
  /// Matches the single DISABLE keyword, taken from the shared ANSI token set rather than the
  /// dialect set.
  /// </summary>
  protected Miberia.Transact.Sql.Ast.TSqlDisableAlterAction  DisableAlterAction(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
  {
  	//Prepare place for result and cursor
	Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);
	int cmk_DisableAlterAction_0 = 0;
	Token result_DisableAlterAction_0 = null;
	//Actual matching algorithm
	if (s.MλAlloc(ref c))
	{
		{
		cmk_DisableAlterAction_0 =
		c.c.RootIndex; //Prepare rollback possibility
		if (c.c.MoveNext())
		{
			if ((c.c.Value is Zenletia.Parsers.Coco.Token) ? c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DISABLE, this, default(RObjectType)) : Miberia.AnsiSql.Parser.Tokens._DISABLE is Zenletia.Parsers.Coco.Token)
			{
				MλMatched(c.c.Value);
				result_DisableAlterAction_0 = c.c.Value;
				goto L0_DisableAlterAction;
			}
			else MλFailed(c.c.Value);
		}
		}
	}
	c.c.Reset(cmk_DisableAlterAction_0);//Rollback anything on error
	goto L1_DisableAlterAction;

	L0_DisableAlterAction: ; //Available match
	c.c.SyncParent();
	return CreateDisableAlterAction(result_DisableAlterAction_0);

	L1_DisableAlterAction: ; //No more alternative is available
	//Rule rejected
	return null;
  }

  /// <summary>
  /// Matches the single PAUSE keyword and builds the node from that token.
  /// </summary>
  protected Miberia.Transact.Sql.Ast.TSqlPauseAlterAction  PauseAlterAction(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
  {
  	//Prepare place for result and cursor
	Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);
	int cmk_PauseAlterAction_0 = 0;
	Token result_PauseAlterAction_0 = null;
	//Actual matching algorithm
	if (s.MλAlloc(ref c))
	{
		{
		cmk_PauseAlterAction_0 =
		c.c.RootIndex; //Prepare rollback possibility
		if (c.c.MoveNext())
		{
			if ((c.c.Value is Zenletia.Parsers.Coco.Token) ? c.c.Value.MλMatch(Tokens._PAUSE, this, default(RObjectType)) : Tokens._PAUSE is Zenletia.Parsers.Coco.Token)
			{
				MλMatched(c.c.Value);
				result_PauseAlterAction_0 = c.c.Value;
				goto L0_PauseAlterAction;
			}
			else MλFailed(c.c.Value);
		}
		}
	}
	c.c.Reset(cmk_PauseAlterAction_0);//Rollback anything on error
	goto L1_PauseAlterAction;

	L0_PauseAlterAction: ; //Available match
	c.c.SyncParent();
	return CreatePauseAlterAction(result_PauseAlterAction_0);

	L1_PauseAlterAction: ; //No more alternative is available
	//Rule rejected
	return null;
  }

  /// <summary>
  /// REBUILD, then an optional partition target, then an optional WITH index option. Bit 2 of
  /// c_flags tracks the partition part and bit 1 tracks the option part. A clear bit means the part
  /// is still being tried, and a set bit means the empty alternative was taken.
  /// </summary>
  protected Miberia.Transact.Sql.Ast.TSqlRebuildAlterCompound  RebuildAlterAction(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
  {
  	//Prepare place for result and cursor
	Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);
	uint c_flags = 0u;
	int cmk_RebuildAlterAction_0 = 0;
	Token result_RebuildAlterAction_0 = null;
	Miberia.Transact.Sql.Ast.TSqlIndexPartition result_RebuildAlterAction_1 = null;
	Miberia.Transact.Sql.Ast.TSqlWithIndexOption result_RebuildAlterAction_2 = null;
	TSqlWithIndexOption result_RebuildAlterAction_2_tmp = result_RebuildAlterAction_2;
	TSqlIndexPartition result_RebuildAlterAction_1_tmp = result_RebuildAlterAction_1;
	//Actual matching algorithm
	if (!s.MλAlloc(ref c))
		goto L1_RebuildAlterAction;
	cmk_RebuildAlterAction_0 =
	c.c.RootIndex; //Prepare rollback possibility
	if (!c.c.MoveNext())
		goto L3_RebuildAlterAction;
	if (!((c.c.Value is Zenletia.Parsers.Coco.Token) ? c.c.Value.MλMatch(Tokens._REBUILD, this, default(RObjectType)) : Tokens._REBUILD is Zenletia.Parsers.Coco.Token))
	{
		MλFailed(c.c.Value);
		goto L3_RebuildAlterAction;
	}
	MλMatched(c.c.Value);
	result_RebuildAlterAction_0 = c.c.Value;
	c.c.Save();
	// Clearing the bit marks the partition part as on its first try, which is the form with the
	// part present.
	c_flags &= ~2u;//Activate first alternative (Index 0)
	// Keeps the previous value so the node can fall back to it if the partition part is skipped.
	result_RebuildAlterAction_1_tmp = result_RebuildAlterAction_1;
	c.c.Save();
	var fres_1 = IndexPartition(c.c.CreateFragment());
	if (fres_1.MλIsFail()) //If failed, then rollback and try another possible rule
	{
		c.c.Rollback();
		// A failed partition is not fatal. L2 switches to the empty alternative and goes on to the
		// option part.
		goto L2_RebuildAlterAction;
	}
	c.c.Sync();
	c.c.Commit();
	result_RebuildAlterAction_1 = fres_1;

	L0_RebuildAlterAction: ; //Computation of lexems alternative [0]
	c.c.Save();
	c_flags &= ~1u;//Activate first alternative (Index 0)
	// Same pattern for the option part. On failure control falls into L1, which accepts REBUILD
	// without options.
	result_RebuildAlterAction_2_tmp = result_RebuildAlterAction_2;
	c.c.Save();
	var fres_2 = WithIndexOption(c.c.CreateFragment());
	if (fres_2.MλIsFail()) //If failed, then rollback and try another possible rule
	{
		c.c.Rollback();
	}
	else
	{
		c.c.Sync();
		c.c.Commit();
		result_RebuildAlterAction_2 = fres_2;
		//Move to label L4_RebuildAlterAction
		goto L4_RebuildAlterAction;
	}

	L1_RebuildAlterAction: ; //Computation of lexems alternative [0]
	// Runs at most once per part, because the bit is set before retrying. This prevents an endless
	// loop between the labels.
	if ((c_flags & 1u) == 0)
	{
		c_flags |= 1u;
		// Restore returns to the save point taken before the part, so the rule resumes right after
		// the tokens already accepted.
		c.c.Restore();
		result_RebuildAlterAction_2 = result_RebuildAlterAction_2_tmp;
		//Activate second alternative (Index 1)
		goto L4_RebuildAlterAction;
	}
	c.c.Rollback();

	L2_RebuildAlterAction: ; //Computation of lexems alternative [0]
	// The partition part was absent. The saved null is restored and matching resumes at the option
	// part.
	if ((c_flags & 2u) == 0)
	{
		c_flags |= 2u;
		c.c.Restore();
		result_RebuildAlterAction_1 = result_RebuildAlterAction_1_tmp;
		//Activate second alternative (Index 1)
		goto L0_RebuildAlterAction;
	}
	c.c.Rollback();

	// Reached when REBUILD itself did not match. The whole rule is undone.
	L3_RebuildAlterAction: ;
	c.c.Reset(cmk_RebuildAlterAction_0);//Rollback anything on error
	goto L5_RebuildAlterAction;

	L4_RebuildAlterAction: ; //Available match
	c.c.SyncParent();
	return CreateRebuildAlterCompound(result_RebuildAlterAction_0, result_RebuildAlterAction_1, result_RebuildAlterAction_2);

	L5_RebuildAlterAction: ; //No more alternative is available
	//Rule rejected
	return null;
  }

  /// <summary>
  /// Same shape as the rebuild rule: REBUILD is replaced by REORGANIZE, followed by an optional
  /// partition and an optional WITH option, and the same c_flags bits are used.
  /// </summary>
  protected Miberia.Transact.Sql.Ast.TSqlReorganizeAlterAction  ReorganizeAlterAction(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
  {
  	//Prepare place for result and cursor
	Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);
	uint c_flags = 0u;
	int cmk_ReorganizeAlterAction_0 = 0;
	Token result_ReorganizeAlterAction_0 = null;
	Miberia.Transact.Sql.Ast.TSqlIndexPartition result_ReorganizeAlterAction_1 = null;
	Miberia.Transact.Sql.Ast.TSqlWithIndexOption result_ReorganizeAlterAction_2 = null;
	TSqlWithIndexOption result_ReorganizeAlterAction_2_tmp = result_ReorganizeAlterAction_2;
	TSqlIndexPartition result_ReorganizeAlterAction_1_tmp = result_ReorganizeAlterAction_1;
	//Actual matching algorithm
	if (!s.MλAlloc(ref c))
		goto L1_ReorganizeAlterAction;
	cmk_ReorganizeAlterAction_0 =
	c.c.RootIndex; //Prepare rollback possibility
	if (!c.c.MoveNext())
		goto L3_ReorganizeAlterAction;
	if (!((c.c.Value is Zenletia.Parsers.Coco.Token) ? c.c.Value.MλMatch(Tokens._REORGANIZE, this, default(RObjectType)) : Tokens._REORGANIZE is Zenletia.Parsers.Coco.Token))
	{
		MλFailed(c.c.Value);
		goto L3_ReorganizeAlterAction;
	}
	MλMatched(c.c.Value);
	result_ReorganizeAlterAction_0 = c.c.Value;
	c.c.Save();
	c_flags &= ~2u;//Activate first alternative (Index 0)
	result_ReorganizeAlterAction_1_tmp = result_ReorganizeAlterAction_1;
	c.c.Save();
	// For example, with "REORGANIZE WITH (...)" the partition attempt fails on WITH, and control
	// continues at L0 with the partition left null.
	var fres_1 = IndexPartition(c.c.CreateFragment());
	if (fres_1.MλIsFail()) //If failed, then rollback and try another possible rule
	{
		c.c.Rollback();
		goto L2_ReorganizeAlterAction;
	}
	c.c.Sync();
	c.c.Commit();
	result_ReorganizeAlterAction_1 = fres_1;

	L0_ReorganizeAlterAction: ; //Computation of lexems alternative [0]
	c.c.Save();
	c_flags &= ~1u;//Activate first alternative (Index 0)
	result_ReorganizeAlterAction_2_tmp = result_ReorganizeAlterAction_2;
	c.c.Save();
	var fres_2 = WithIndexOption(c.c.CreateFragment());
	if (fres_2.MλIsFail()) //If failed, then rollback and try another possible rule
	{
		c.c.Rollback();
	}
	else
	{
		c.c.Sync();
		c.c.Commit();
		result_ReorganizeAlterAction_2 = fres_2;
		//Move to label L4_ReorganizeAlterAction
		goto L4_ReorganizeAlterAction;
	}

	// The option part failed or was absent. REORGANIZE is accepted with any partition already
	// matched and no option.
	L1_ReorganizeAlterAction: ; //Computation of lexems alternative [0]
	if ((c_flags & 1u) == 0)
	{
		c_flags |= 1u;
		c.c.Restore();
		result_ReorganizeAlterAction_2 = result_ReorganizeAlterAction_2_tmp;
		//Activate second alternative (Index 1)
		goto L4_ReorganizeAlterAction;
	}
	c.c.Rollback();

	L2_ReorganizeAlterAction: ; //Computation of lexems alternative [0]
	if ((c_flags & 2u) == 0)
	{
		c_flags |= 2u;
		c.c.Restore();
		result_ReorganizeAlterAction_1 = result_ReorganizeAlterAction_1_tmp;
		//Activate second alternative (Index 1)
		goto L0_ReorganizeAlterAction;
	}
	c.c.Rollback();

	L3_ReorganizeAlterAction: ;
	c.c.Reset(cmk_ReorganizeAlterAction_0);//Rollback anything on error
	goto L5_ReorganizeAlterAction;

	L4_ReorganizeAlterAction: ; //Available match
	c.c.SyncParent();
	return CreateReorganizeAlterAction(result_ReorganizeAlterAction_0, result_ReorganizeAlterAction_1, result_ReorganizeAlterAction_2);

	L5_ReorganizeAlterAction: ; //No more alternative is available
	//Rule rejected
	return null;
  }

  /// <summary>
  /// RESUME followed by an optional WITH option. Bit 1 of c_flags guards the single retry with the
  /// option omitted.
  /// </summary>
  protected Miberia.Transact.Sql.Ast.TSqlResumeAlterAction  ResumeAlterAction(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
  {
  	//Prepare place for result and cursor
	Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);
	uint c_flags = 0u;
	int cmk_ResumeAlterAction_0 = 0;
	Token result_ResumeAlterAction_0 = null;
	Miberia.Transact.Sql.Ast.TSqlWithIndexOption result_ResumeAlterAction_1 = null;
	TSqlWithIndexOption result_ResumeAlterAction_1_tmp = result_ResumeAlterAction_1;
	//Actual matching algorithm
	if (s.MλAlloc(ref c))
	{
		cmk_ResumeAlterAction_0 =
		c.c.RootIndex; //Prepare rollback possibility
		if (!c.c.MoveNext())
			goto L0_ResumeAlterAction;
		if (!((c.c.Value is Zenletia.Parsers.Coco.Token) ? c.c.Value.MλMatch(Tokens._RESUME, this, default(RObjectType)) : Tokens._RESUME is Zenletia.Parsers.Coco.Token))
		{
			MλFailed(c.c.Value);
			goto L0_ResumeAlterAction;
		}
		MλMatched(c.c.Value);
		result_ResumeAlterAction_0 = c.c.Value;
		c.c.Save();
		c_flags &= ~1u;//Activate first alternative (Index 0)
		result_ResumeAlterAction_1_tmp = result_ResumeAlterAction_1;
		c.c.Save();
		var fres_1 = WithIndexOption(c.c.CreateFragment());
		if (fres_1.MλIsFail()) //If failed, then rollback and try another possible rule
		{
			c.c.Rollback();
		}
		else
		{
			c.c.Sync();
			c.c.Commit();
			result_ResumeAlterAction_1 = fres_1;
			//Move to label L1_ResumeAlterAction
			goto L1_ResumeAlterAction;
		}
	}
	// A failed option is retried once as absent, so a bare RESUME still succeeds with a null
	// option.
	if ((c_flags & 1u) == 0)
	{
		c_flags |= 1u;
		c.c.Restore();
		result_ResumeAlterAction_1 = result_ResumeAlterAction_1_tmp;
		//Activate second alternative (Index 1)
		goto L1_ResumeAlterAction;
	}
	c.c.Rollback();

	// Reached only when the RESUME keyword is missing or the fragment is empty.
	L0_ResumeAlterAction: ;
	c.c.Reset(cmk_ResumeAlterAction_0);//Rollback anything on error
	goto L2_ResumeAlterAction;

	L1_ResumeAlterAction: ; //Available match
	c.c.SyncParent();
	return CreateResumeAlterAction(result_ResumeAlterAction_0, result_ResumeAlterAction_1);

	L2_ResumeAlterAction: ; //No more alternative is available
	//Rule rejected
	return null;
  }

  /// <summary>
  /// SET "(" options ")". The options form a comma-separated list, and the separator tokens are
  /// kept so the node can reproduce them.
  /// </summary>
  protected Miberia.Transact.Sql.Ast.TSqlSetAlterAction  SetAlterAction(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
  {
  	//Prepare place for result and cursor
	Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);
	int cmk_SetAlterAction_0 = 0;
	Token result_SetAlterAction_0 = null;
	Token result_SetAlterAction_1 = null;
	System.Collections.Generic.IList<TSqlIndexOption> result_SetAlterAction_2 = null;
	System.Collections.Generic.IList<Token> separatorvalues_SetAlterAction_2 = null;
	Token result_SetAlterAction_3 = null;
	//Actual matching algorithm
	if (s.MλAlloc(ref c))
	{
		{
		cmk_SetAlterAction_0 =
		c.c.RootIndex; //Prepare rollback possibility
		if (c.c.MoveNext())
		{
			if ((c.c.Value is Zenletia.Parsers.Coco.Token) ? c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SET, this, default(RObjectType)) : Miberia.AnsiSql.Parser.Tokens._SET is Zenletia.Parsers.Coco.Token)
			{
				MλMatched(c.c.Value);
				result_SetAlterAction_0 = c.c.Value;
				if (c.c.MoveNext())
				{
					if ((c.c.Value is Zenletia.Parsers.Coco.Token) ? c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)) : Miberia.AnsiSql.Parser.Tokens._LPAR is Zenletia.Parsers.Coco.Token)
					{
						MλMatched(c.c.Value);
						result_SetAlterAction_1 = c.c.Value;
						c.c.Save();
						var f = c.c.CreateFragment();
						// The list is bounded from 0 to int.MaxValue. The returned list and the
						// separator list are filled through the ref arguments.
						var fres_2 = base.Seq(this, ref f, new Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<TSqlIndexOption, TSqlParser>((TSqlParser p, Zenletia.Matchine.Runtime.Collections.Fragment<Token> s2) => p.IndexOption(in s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref result_SetAlterAction_2, ref separatorvalues_SetAlterAction_2, false, 0, int.MaxValue);
						// A failed list undoes the whole rule through L1, not only the list.
						if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(fres_2)) {
							c.c.Rollback();
							goto L1_SetAlterAction;
						}

						c.c.Sync();
						c.c.Commit();
						// The closing parenthesis must follow the last option. If it does not,
						// control falls through to the reset below and the rule fails.
						if (c.c.MoveNext())
						{
							if ((c.c.Value is Zenletia.Parsers.Coco.Token) ? c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)) : Miberia.AnsiSql.Parser.Tokens._RPAR is Zenletia.Parsers.Coco.Token)
							{
								MλMatched(c.c.Value);
								result_SetAlterAction_3 = c.c.Value;
								goto L0_SetAlterAction;
							}
							else MλFailed(c.c.Value);
						}
					}
					else MλFailed(c.c.Value);
				}
			}
			else MλFailed(c.c.Value);
		}
		}
	}
	c.c.Reset(cmk_SetAlterAction_0);//Rollback anything on error
	goto L2_SetAlterAction;

	L0_SetAlterAction: ; //Available match
	c.c.SyncParent();
	return CreateSetAlterAction(result_SetAlterAction_0, result_SetAlterAction_1, result_SetAlterAction_2, separatorvalues_SetAlterAction_2, result_SetAlterAction_3);

	// Reached when the option list failed. The reset restores the position recorded before SET.
	L1_SetAlterAction: ; //Move to next alternative
	c.c.Reset(cmk_SetAlterAction_0);

	L2_SetAlterAction: ; //No more alternative is available
	//Rule rejected
	return null;
  }
#endregion
#region Full Fragment
  /// <summary>Try to match the production IndexPartition. </summary>
  /// <returns>Null if the matching fails. The value <see cref="TSqlIndexPartition"/> otherwise. </returns>
  protected TSqlIndexPartition IndexPartition(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
  {
    //Prepare place for result and cursor
    Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);
    // Records where matching started so that a failed partition clause leaves no tokens consumed.
    int cmk_IndexPartition_0 = 0;

    Token result_IndexPartition_0 = null;
    Token result_IndexPartition_1 = null;
    // Holds either a literal partition number or a partition-all marker. The choice is only kept
    // once PartitionValue commits.
    Zenletia.Common.AST.Choice< Miberia.AnsiSql.AST.SqlLiteralExpr, TSqlPartitionAll> result_IndexPartition_2 = default(Zenletia.Common.AST.Choice< Miberia.AnsiSql.AST.SqlLiteralExpr, TSqlPartitionAll>);


    Zenletia.Common.AST.Choice< Miberia.AnsiSql.AST.SqlLiteralExpr, TSqlPartitionAll> result_IndexPartition_2_2 = default(Zenletia.Common.AST.Choice< Miberia.AnsiSql.AST.SqlLiteralExpr, TSqlPartitionAll>);


    //Actual matching algorithm
    if (s.MλAlloc(ref c))
    {
      {
        cmk_IndexPartition_0 =
            c.c.RootIndex; //Prepare rollback possibility
        if (c.c.MoveNext())
        {
          if ((c.c.Value is Zenletia.Parsers.Coco.Token) ? c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PARTITION, this, default(RObjectType)) : Miberia.AnsiSql.Parser.Tokens._PARTITION is Zenletia.Parsers.Coco.Token)
          {
            MλMatched(c.c.Value);
            result_IndexPartition_0 = c.c.Value;
            if (c.c.MoveNext())
            {
              if ((c.c.Value is Zenletia.Parsers.Coco.Token) ? c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType)) : Miberia.AnsiSql.Parser.Tokens._EQ is Zenletia.Parsers.Coco.Token)
              {
                MλMatched(c.c.Value);
                result_IndexPartition_1 = c.c.Value;
                {
                  // The save point lets a failed PartitionValue be undone while still inside this
                  // rule.
                  c.c.Save();
                  var fres_2 =
                      PartitionValue(c.c.CreateFragment());
                  // The assignment captures the raw result before the fail test, so the committed
                  // branch can copy it.
                  if ((result_IndexPartition_2_2 = fres_2).MλIsFail())
//If failed, then rollback and try another possible rule
                  {
                    c.c.Rollback();
                  }
                  else
                  {
                    c.c.Sync();
                    c.c.Commit();
                    result_IndexPartition_2 = result_IndexPartition_2_2;
//Move to label L0_IndexPartition
                    if (result_IndexPartition_2.HasValue1|| result_IndexPartition_2.HasValue2)
                    {
                      goto L0_IndexPartition;

                    }
                  }
                }
              }
              else MλFailed(c.c.Value);
            }
          }
          else MλFailed(c.c.Value);
        }
      }
    }
    // For example, with "PARTITION = x" where x is neither a literal nor the all form, the
    // PARTITION and "=" tokens are given back here.
    c.c.Reset(cmk_IndexPartition_0);//Rollback anything on error
    goto L1_IndexPartition;

    L0_IndexPartition: ; //Available match
    c.c.SyncParent();
    // The node is built from the PARTITION token, the "=" token and the chosen value.
    return CreatePartitionNumber(result_IndexPartition_0, result_IndexPartition_1, result_IndexPartition_2);

    L1_IndexPartition: ; //No more alternative is available
    //Rule rejected
    return null;
  }


#endregion
#region Filtering

  /// <summary>
  /// Adds an "AS type" post-argument for casts. Any input that does not start with AS, or whose
  /// type does not parse, is handed to the base implementation, so other post-argument forms still
  /// parse.
  /// </summary>
  protected override Miberia.AnsiSql.AST.ISqlPostArgument  PostArgument(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
  {
  	//Prepare place for result and cursor
  	Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);
	int cmk_PostArgument_0 = 0;
  	Token result_PostArgument_0 = null;
  	Miberia.AnsiSql.AST.SqlDataType result_PostArgument_1 = null;
  	//Actual matching algorithm
  	if (s.MλAlloc(ref c))
  	{
  		{
  		cmk_PostArgument_0 =
  		c.c.RootIndex; //Prepare rollback possibility
  		if (c.c.MoveNext())
  		{
  			if ((c.c.Value is Zenletia.Parsers.Coco.Token) ? c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._AS, this, default(RObjectType)) : Miberia.AnsiSql.Parser.Tokens._AS is Zenletia.Parsers.Coco.Token)
  			{
  				MλMatched(c.c.Value);
  				result_PostArgument_0 = c.c.Value;
  				c.c.Save();
				var __this = this;
  				var f = c.c.CreateFragment();
  // The type rule takes the fragment by ref, unlike the other sub-rules here.
  var fres_1= __this.Type(ref f);
  				if (fres_1.MλIsFail()) //If failed, then rollback and try another possible rule
  				{
  					c.c.Rollback();
	
  				}
  				else
  				{
  					c.c.Sync();//Sync cursor position
  					c.c.Commit();
  					result_PostArgument_1 = fres_1;//Move to label L0_PostArgument
  					goto L0_PostArgument;
  				}
  			}
  			else MλFailed(c.c.Value);
  		}
		}
  	}
  	// Resets before the fallback so that the base rule sees the input from the start, including
  	// any AS token.
  	c.c.Reset(cmk_PostArgument_0);//Rollback anything on error
  	goto L1_PostArgument;

  	L0_PostArgument: ; //Available match
  	c.c.SyncParent();
  	return CreateAsDataTypePostArgument(result_PostArgument_0, result_PostArgument_1);

  	L1_PostArgument: ; //No more alternative is available
	//Default behavior
	return base.PostArgument(in s);
  }
#endregion
}
