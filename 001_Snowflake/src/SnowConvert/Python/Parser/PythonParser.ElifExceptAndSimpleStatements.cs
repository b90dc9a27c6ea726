/*
 * Recursive-descent rules for the Python parser: elif/else chains, except and except* clauses, the
 * optional "as" name suffix, and the one-keyword break, continue and pass statements. Each rule
 * gets a cursor from its token fragment and matches tokens with MλMatch. Before a sub-rule it
 * calls Save and passes on a fresh fragment; a failed sub-rule is undone with Rollback, and a
 * successful one is kept with Sync and Commit. Optional parts take a second Save so Restore can
 * return to before them and the rule still succeeds. Success ends with SyncParent and a Create
 * call; failure ends with Reset to the root index and null.
 */
using System;
using Art=Zenletia.Parsers;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.Tools.Parser;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using AST=Snowflake.SnowConvert.Python.AST;
using AnyTypeOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;


namespace Snowflake.SnowConvert.Python.Parser
{
public partial class PythonParser : BaseParser<AST.PySource>
{

	#region ElseOrElif

	/// <summary>
	/// Parses 'elif' NamedExpr ':' Block and hands the rest to ElifStatElifOrElseRemaning, which
	/// decides whether another elif or an else follows. For "elif x: ... else: ..." this rule
	/// consumes elif, x, the colon and the block, and the tail call handles the else. A mismatch at
	/// any step falls through to Reset and null.
	/// </summary>
	private AST.PyElifStat ElifStatElifOrElse(in Fragment<Art.Coco.Token> s)
	{
		var c=default(CursorForFragment<Art.Coco.Token>);
		var rootIndex=0;

		if(s.MλAlloc(ref c))
		{
			rootIndex=c.c.RootIndex;
			if(c.c.MoveNext())
			{
				var isElif=c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._ELIF,this,default(RObjectType));
				if(!isElif)
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					var elif=c.c.Value;
					// Saving before the sub-rule lets Rollback undo whatever NamedExpr consumed if
					// it fails.
					c.c.Save();
					var fragment=c.c.CreateFragment();
					var namedExpr=NamedExpr(in fragment);
					if(AnyTypeOps.MλIsFail(namedExpr))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						if(c.c.MoveNext())
						{
							var isColon=c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._COLON,this,default(RObjectType));
							if(!isColon)
							{
								MλFailed(c.c.Value);
							}
							else
							{
								MλMatched(c.c.Value);
								var colon=c.c.Value;
								c.c.Save();
								fragment=c.c.CreateFragment();
								var block=Block(in fragment);
								if(AnyTypeOps.MλIsFail(block))
								{
									c.c.Rollback();
								}
								else
								{
									c.c.Sync();
									c.c.Commit();
									c.c.Save();
									fragment=c.c.CreateFragment();
									// The parts already read are passed down so the tail builds
									// the whole node; this rule only returns what the tail built.
									var remaining=ElifStatElifOrElseRemaning(in fragment,elif,namedExpr,colon,block);
									if(AnyTypeOps.MλIsFail(remaining))
									{
										c.c.Rollback();
									}
									else
									{
										c.c.Sync();
										c.c.Commit();
										c.c.SyncParent();
										return remaining;
									}
								}
							}
						}
					}
				}
			}
		}

		c.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Tries two alternatives in order: first a nested ElifStat, which yields an elif node chained
	/// to it, then an optional Else. If neither matches, the rule still succeeds with a null else
	/// block, so a lone elif clause is accepted.
	/// </summary>
	private AST.PyElifStat ElifStatElifOrElseRemaning(in Fragment<Art.Coco.Token> s, Art.Coco.Token elif,AST.PyNamedExpr namedExpr,Art.Coco.Token colon,AST.PyBlock block)
	{
		var c=default(CursorForFragment<Art.Coco.Token>);
		var rootIndex=0;

		if(s.MλAlloc(ref c))
		{
			rootIndex=c.c.RootIndex;
			c.c.Save();
			var fragment=c.c.CreateFragment();
			var nextElif=ElifStat(in fragment);
			if(AnyTypeOps.MλIsFail(nextElif))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return CreateElifStatElif(elif,namedExpr,colon,block,nextElif);
			}
		}

		// Rewinds after a failed nested elif so the else attempt starts from the same token.
		c.c.Reset(rootIndex);

		AST.PyElse elseBlock=null;
		if(s.MλAlloc(ref c))
		{
			// Two save points: Rollback takes the inner one if Else fails, and Restore below takes
			// the outer one.
			c.c.Save();
			c.c.Save();
			var fragment=c.c.CreateFragment();
			var parsedElse=Else(in fragment);
			if(AnyTypeOps.MλIsFail(parsedElse))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				elseBlock=parsedElse;
				c.c.SyncParent();
				return CreateElifStatElse(elif,namedExpr,colon,block,elseBlock);
			}
		}

		// Reached only when no else matched: Restore returns to before the else attempt, and the
		// node is built with elseBlock still null.
		c.c.Restore();
		c.c.SyncParent();
		return CreateElifStatElse(elif,namedExpr,colon,block,elseBlock);
	}

	#endregion


	#region Else

	/// <summary>
	/// Matches 'else' ':' Block only after MatchIndentation accepts GetCurrentIndentation() at the
	/// cursor; any mismatch resets the cursor.
	/// </summary>
	private AST.PyElse Else(in Fragment<Art.Coco.Token> s)
	{
		var c=default(CursorForFragment<Art.Coco.Token>);
		var rootIndex=0;

		if(s.MλAlloc(ref c))
		{
			rootIndex=c.c.RootIndex;
			if(!NullableOps.MλIsFail<bool>(MatchIndentation(ref c.c,GetCurrentIndentation())) && c.c.MoveNext())
			{
				var isElse=c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._ELSE,this,default(RObjectType));
				if(!isElse)
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					var elseKeyword=c.c.Value;
					if(c.c.MoveNext())
					{
						var isColon=c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._COLON,this,default(RObjectType));
						if(!isColon)
						{
							MλFailed(c.c.Value);
						}
						else
						{
							MλMatched(c.c.Value);
							var colon=c.c.Value;
							c.c.Save();
							var fragment=c.c.CreateFragment();
							var block=Block(in fragment);
							if(AnyTypeOps.MλIsFail(block))
							{
								c.c.Rollback();
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								c.c.SyncParent();
								return CreateElse(elseKeyword,colon,block);
							}
						}
					}
				}
			}
		}

		c.c.Reset(rootIndex);
		return null;
	}

	#endregion


	#region Except

	/// <summary>
	/// Parses 'except' [ExprAsName] ':' Block with one retry. If ExprAsName succeeds but the colon
	/// or block after it fails, the loop restores to just after 'except' and tries again with no
	/// name. For "except: pass" ExprAsName fails first, so readColon stays false, the first pass
	/// skips the colon, and the retry reads it. A second failure returns null.
	/// </summary>
	private AST.PyExcept Except(in Fragment<Art.Coco.Token> s)
	{
		var c=default(CursorForFragment<Art.Coco.Token>);
		var rootIndex=0;
		var nameRetried=false;
		var readColon=false;
		Art.Coco.Token exceptKeyword=null;
		AST.PyExprAsName exprAsName=null;

		if(s.MλAlloc(ref c))
		{
			rootIndex=c.c.RootIndex;
			// Fails at once if the indentation check or the first MoveNext fails, since nothing
			// has been consumed that could be retried.
			if(NullableOps.MλIsFail<bool>(MatchIndentation(ref c.c,GetCurrentIndentation())) || !c.c.MoveNext())
			{
				c.c.Reset(rootIndex);
				return null;
			}

			var isExcept=c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._EXCEPT,this,default(RObjectType));
			if(!isExcept)
			{
				MλFailed(c.c.Value);
				c.c.Reset(rootIndex);
				return null;
			}

			MλMatched(c.c.Value);
			exceptKeyword=c.c.Value;
			// The outer save point is the target of Restore on the retry; the inner one covers the
			// ExprAsName attempt.
			c.c.Save();
			c.c.Save();
			var fragment=c.c.CreateFragment();
			var parsedName=ExprAsName(in fragment);
			if(AnyTypeOps.MλIsFail(parsedName))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				exprAsName=parsedName;
				readColon=true;
			}
		}

		while(true)
		{
			if(readColon && c.c.MoveNext())
			{
				var isColon=c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._COLON,this,default(RObjectType));
				if(!isColon)
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					var colon=c.c.Value;
					c.c.Save();
					var fragment=c.c.CreateFragment();
					var block=Block(in fragment);
					if(AnyTypeOps.MλIsFail(block))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return CreateExcept(exceptKeyword,exprAsName,colon,block);
					}
				}
			}

			// nameRetried limits the loop to two passes: first with the name, then without it.
			if(nameRetried)
				break;

			nameRetried=true;
			c.c.Restore();
			// Clearing exprAsName means the retry builds an except node with no target expression.
			exprAsName=null;
			readColon=true;
		}

		c.c.Rollback();
		c.c.Reset(rootIndex);
		return null;
	}

	#endregion


	#region ExceptStarBlock

	/// <summary>
	/// Matches 'except' '*' ExprAsName ':' Block at the current indentation. Unlike Except, the
	/// expression is required, so there is no retry path: any mismatch resets to the start and
	/// returns null.
	/// </summary>
	private AST.PyExceptStarBlock ExceptStarBlock(in Fragment<Art.Coco.Token> s)
	{
		var c=default(CursorForFragment<Art.Coco.Token>);
		var rootIndex=0;

		if(s.MλAlloc(ref c))
		{
			rootIndex=c.c.RootIndex;
			if(!NullableOps.MλIsFail<bool>(MatchIndentation(ref c.c,GetCurrentIndentation())) && c.c.MoveNext())
			{
				var isExcept=c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._EXCEPT,this,default(RObjectType));
				if(!isExcept)
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					var exceptKeyword=c.c.Value;
					if(c.c.MoveNext())
					{
						var isStar=c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._STAR,this,default(RObjectType));
						if(!isStar)
						{
							MλFailed(c.c.Value);
						}
						else
						{
							MλMatched(c.c.Value);
							var star=c.c.Value;
							c.c.Save();
							var fragment=c.c.CreateFragment();
							var exprAsName=ExprAsName(in fragment);
							if(AnyTypeOps.MλIsFail(exprAsName))
							{
								c.c.Rollback();
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								if(c.c.MoveNext())
								{
									var isColon=c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._COLON,this,default(RObjectType));
									if(!isColon)
									{
										MλFailed(c.c.Value);
									}
									else
									{
										MλMatched(c.c.Value);
										var colon=c.c.Value;
										c.c.Save();
										fragment=c.c.CreateFragment();
										var block=Block(in fragment);
										if(AnyTypeOps.MλIsFail(block))
										{
											c.c.Rollback();
										}
										else
										{
											c.c.Sync();
											c.c.Commit();
											c.c.SyncParent();
											return CreateExceptStarBlock(exceptKeyword,star,exprAsName,colon,block);
										}
									}
								}
							}
						}
					}
				}
			}
		}

		c.c.Reset(rootIndex);
		return null;
	}

	#endregion


	#region ExprAsName

	/// <summary>
	/// A required Expr followed by an optional AsName. If Expr fails, the rule fails. If only
	/// AsName fails, Restore returns to just after the expression and the node is built with a null
	/// name, so both "E" and "E as n" succeed.
	/// </summary>
	private AST.PyExprAsName ExprAsName(in Fragment<Art.Coco.Token> s)
	{
		var c=default(CursorForFragment<Art.Coco.Token>);
		var rootIndex=0;
		AST.PyExpr expr=null;

		if(s.MλAlloc(ref c))
		{
			rootIndex=c.c.RootIndex;
			c.c.Save();
			var fragment=c.c.CreateFragment();
			var parsedExpr=Expr(in fragment);
			if(AnyTypeOps.MλIsFail(parsedExpr))
			{
				c.c.Rollback();
				c.c.Reset(rootIndex);
				return null;
			}

			c.c.Sync();
			c.c.Commit();
			expr=parsedExpr;
			c.c.Save();
			c.c.Save();
			fragment=c.c.CreateFragment();
			var asName=AsName(in fragment);
			if(AnyTypeOps.MλIsFail(asName))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return CreateExprAsName(expr,asName);
			}
		}

		c.c.Restore();
		c.c.SyncParent();
		return CreateExprAsName(expr,null);
	}

	#endregion


	#region AsName

	/// <summary>
	/// Public entry point that succeeds only when AsName uses up the whole sequence: after AsName
	/// matches, a further MoveNext must find no token, or the result is dropped and null returned.
	/// </summary>
	public AST.PyAsName ParseAsName(IEnumerable<Art.Coco.Token> s)
	{
		var c=default(CursorForEnum<Art.Coco.Token>);
		var rootIndex=0;

		if(AllocOps.MλAlloc(s,ref c))
		{
			rootIndex=c.c.RootIndex;
			c.c.Save();
			var fragment=c.c.CreateFragment();
			var asName=AsName(in fragment);
			if(AnyTypeOps.MλIsFail(asName))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				if(!c.c.MoveNext())
				{
					c.c.SyncParent();
					return asName;
				}
			}
		}

		c.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Matches [BackSlash] 'as' [BackSlash] Name with two nested retry levels. If Name fails, the
	/// inner loop restores to just after 'as' and tries Name without the trailing BackSlash. If
	/// that also fails, the outer loop restores to the start and runs again without the leading
	/// BackSlash. Each level retries once, so Name is tried at most four times.
	/// </summary>
	private AST.PyAsName AsName(in Fragment<Art.Coco.Token> s)
	{
		var c=default(CursorForFragment<Art.Coco.Token>);
		var rootIndex=0;
		var leadingRetried=false;
		var trailingRetried=false;
		var readAs=false;
		var readName=false;
		var inTrailing=false;
		Art.Coco.Token leadingBackSlash=null;
		Art.Coco.Token asKeyword=null;
		Art.Coco.Token trailingBackSlash=null;

		if(s.MλAlloc(ref c))
		{
			rootIndex=c.c.RootIndex;
			// If BackSlash fails, readAs stays false, so the first pass reads nothing and the
			// outer retry is what tries 'as' from the start.
			c.c.Save();
			c.c.Save();
			var fragment=c.c.CreateFragment();
			var backSlash=BackSlash(in fragment);
			if(AnyTypeOps.MλIsFail(backSlash))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				leadingBackSlash=backSlash;
				readAs=true;
			}
		}
		else
		{
			inTrailing=true;
		}

		while(true)
		{
			if(readAs && c.c.MoveNext())
			{
				var isAs=c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._AS,this,default(RObjectType));
				if(!isAs)
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					asKeyword=c.c.Value;
					c.c.Save();
					// Reset each time 'as' matches, so the trailing fallback is open again on the
					// second outer pass.
					trailingRetried=false;
					c.c.Save();
					var fragment=c.c.CreateFragment();
					var backSlash=BackSlash(in fragment);
					if(AnyTypeOps.MλIsFail(backSlash))
					{
						c.c.Rollback();
						readName=false;
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						trailingBackSlash=backSlash;
						readName=true;
					}
					inTrailing=true;
				}
			}

			if(inTrailing)
			{
				while(true)
				{
					if(readName)
					{
						c.c.Save();
						var fragment=c.c.CreateFragment();
						var name=Name(in fragment);
						if(AnyTypeOps.MλIsFail(name))
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							c.c.SyncParent();
							return CreateAsName(leadingBackSlash,asKeyword,trailingBackSlash,name);
						}
					}

					// Second Name failure in this pass: roll back and leave the inner loop for the
					// outer retry.
					if(trailingRetried)
					{
						c.c.Rollback();
						break;
					}

					trailingRetried=true;
					c.c.Restore();
					trailingBackSlash=null;
					readName=true;
				}
			}

			if(leadingRetried)
			{
				c.c.Rollback();
				c.c.Reset(rootIndex);
				return null;
			}

			leadingRetried=true;
			// Clears the leading backslash and the per-pass flags, so the next pass runs as if no
			// backslash came before 'as'.
			c.c.Restore();
			leadingBackSlash=null;
			readAs=true;
			inTrailing=false;
			readName=false;
		}
	}

	#endregion


	#region Break
	/// <summary>
	/// Matches the single 'break' token; with no sub-rule there is no save point, only SyncParent
	/// on success or Reset on failure.
	/// </summary>
	private AST.PyBreak Break(in Fragment<Art.Coco.Token> s)
	{
		var c=default(CursorForFragment<Art.Coco.Token>);
		var rootIndex=0;

		if(s.MλAlloc(ref c))
		{
			rootIndex=c.c.RootIndex;
			if(c.c.MoveNext())
			{
				var isBreak=c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._BREAK,this,default(RObjectType));
				if(!isBreak)
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					var breakKeyword=c.c.Value;
					c.c.SyncParent();
					return CreateBreak(breakKeyword);
				}
			}
		}

		c.c.Reset(rootIndex);
		return null;
	}

	#endregion


	#region Continue

	/// <summary>
	/// Same one-token pattern as Break, for 'continue'.
	/// </summary>
	private AST.PyContinue Continue(in Fragment<Art.Coco.Token> s)
	{
		var c=default(CursorForFragment<Art.Coco.Token>);
		var rootIndex=0;

		if(s.MλAlloc(ref c))
		{
			rootIndex=c.c.RootIndex;
			if(c.c.MoveNext())
			{
				var isContinue=c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._CONTINUE,this,default(RObjectType));
				if(!isContinue)
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					var continueKeyword=c.c.Value;
					c.c.SyncParent();
					return CreateContinue(continueKeyword);
				}
			}
		}

		c.c.Reset(rootIndex);
		return null;
	}

	#endregion


	#region Pass
	/// <summary>
	/// Same one-token pattern as Break, for 'pass'.
	/// </summary>
	private AST.PyPass Pass(in Fragment<Art.Coco.Token> s)
	{
		var c=default(CursorForFragment<Art.Coco.Token>);
		var rootIndex=0;

		if(s.MλAlloc(ref c))
		{
			rootIndex=c.c.RootIndex;
			if(c.c.MoveNext())
			{
				var isPass=c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._PASS,this,default(RObjectType));
				if(!isPass)
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					var passKeyword=c.c.Value;
					c.c.SyncParent();
					return CreatePass(passKeyword);
				}
			}
		}

		c.c.Reset(rootIndex);
		return null;
	}

	#endregion
}

}
