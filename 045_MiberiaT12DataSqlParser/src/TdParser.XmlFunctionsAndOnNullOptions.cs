/*
 * Recursive-descent rules of the TdParser partial class for XML function calls, XMLATTRIBUTES
 * lists and OPTION … ON NULL / ON NO CONTENT clauses. Each rule takes a token Fragment and returns
 * an AST node or null. Every rule allocates its own cursor from the fragment, records its root
 * index and matches tokens in sequence. On success it calls SyncParent and a Create factory; on
 * failure it resets the cursor to the recorded index and returns null. Backtracking inside a rule
 * uses the cursor's Save, Restore, Commit and Rollback around sub-rule fragments, and OptionOnNull
 * tries five option rules in a fixed order and returns the first that succeeds.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using System.Collections.Immutable;

using Zenletia.Parsers.Coco;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser;

partial class TdParser
{
 #pragma warning disable 0219
/// <summary>
/// Grammar: one of XMLCOMMENT, XMLDOCUMENT, XMLTEXT, XMLCONCAT or XMLPI, then '(', an optional
/// NAME, one or more comma-separated Expressions, an optional Returning, then ')'. Whichever
/// keyword matched is held in _XMLCOMMENT and passed as the first Create argument.
/// </summary>
protected virtual SqlExpr XmlCommonFunctions(in Fragment<Token> s)
{
	CursorForFragment<Token> c = default;

    var s_ = s.MλAlloc(out c);
    int savePoint = 0;

	 Token _XMLCOMMENT = default, _LPAR = default,  _NAME = default, _RPAR = default;
	// Bit meanings: 1 = retry without Returning used, 2 = retry without NAME used, 4/8/16/32 =
	// XMLDOCUMENT/XMLTEXT/XMLCONCAT/XMLPI tried. A set bit means that option is spent, so each
	// retry or alternative runs at most once.
	uint failed = 0;
	IList<SqlExpr> Args5=default;
	IList<Token> Args5_sep=default;
	 // option3 keeps the Returning value from before the attempt so the retry without Returning
	 // can put it back.
	 SqlReturning? option2=default,option2_ = default,option3 = option2;
	 // _RPAR0 keeps the value _NAME had before the NAME attempt; the skip-NAME retry writes it
	 // back so a name from a failed try never reaches the factory.
	 Token _RPAR0=_NAME;
	 Fragment<Token> _=default;

	if(!s_)
	{
		c.c.Reset(savePoint);
		return null;
	}
	savePoint = c.c.RootIndex; 
	if(!c.c.MoveNext())
	{
		c.c.Reset(savePoint);
		return null;
	}
	// Marks the keyword token; the Restore at 152 returns here so the next keyword alternative is
	// tested against the same token.
	c.c.Save();
	failed &=~32U;
	failed &=~16U;
	failed &=~8U;
	failed &=~4U;
	// Example "XMLTEXT(...)": this test fails, control drops to 154, XMLDOCUMENT fails and sets
	// bit 4, XMLTEXT matches and sets bit 8, and the loop reruns the body with _XMLCOMMENT holding
	// the XMLTEXT token.
	bool keywordMatched = c.c.Value is not null && c.c.Value.MλMatch(Tokens._XMLCOMMENT,this);
	if(keywordMatched) MλMatched(c.c.Value);
	else MλFailed(c.c.Value);
	while(true)
	{
		if(keywordMatched)
		{
			_XMLCOMMENT = c.c.Value; 
			bool lparMatched = false;
			if(c.c.MoveNext())
			{
				lparMatched = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR,this);
				if(lparMatched) MλMatched(c.c.Value);
				else MλFailed(c.c.Value);
			}
			if(lparMatched)
			{
				_LPAR=c.c.Value;
				c.c.Save();
				bool nameStepPassed;
				// With no token after '(', the NAME retry is marked spent and the argument list is
				// attempted with no name.
				if(!c.c.MoveNext())
				{
					failed |=2U;
					nameStepPassed = true;
				}
				else
				{
					failed &=~2U;
					_RPAR0 = _NAME;
					// NAME is tried first, so an identifier right after '(' is taken as the name;
					// if the rest then fails, the block at 140 restores to the Save at 69 and
					// retries with the identifier left for the expression list.
					nameStepPassed = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NAME,this);
					if(nameStepPassed)
					{MλMatched(c.c.Value);_NAME=c.c.Value;}
					else
					{MλFailed(c.c.Value);}
				}
				while(true)
				{
					if(nameStepPassed)
					{
						c.c.Save();
						var _2 = c.c.CreateFragment();
						// Seq with minimum 1 requires at least one Expression; items land in Args5
						// and separators in Args5_sep through the ref parameters. A failed list
						// rolls back to the Save just before it.
						if(Seq<SqlExpr, TdParser>(this,_2,(TdParser p,Fragment<Token> s2) => p.Expression(s2),Miberia.AnsiSql.Parser.Tokens._COMMA,ref Args5,ref Args5_sep,false,1,int.MaxValue).MλIsFail())
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync(); c.c.Commit();
							c.c.Save();
							failed &=~1U;
							option3 = option2;
							c.c.Save();
							_ = c.c.CreateFragment();
							// Returning runs on its own fragment; if it fails the cursor is rolled
							// back and rparAllowed stays false, so the first pass below goes
							// straight to the retry.
							option2_ = this.Returning(in _);
							bool rparAllowed = !option2_.MλIsFail();
							if(rparAllowed)
							{
								c.c.Sync(); c.c.Commit();
								option2 = option2_;
							}
							else
							{
								c.c.Rollback();
							}
							while(true)
							{
								if(rparAllowed && c.c.MoveNext())
								{
									if(c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR,this))
									{
										MλMatched(c.c.Value);_RPAR=c.c.Value;
										c.c.SyncParent();
										return CreateXmlCommonFunctions(_XMLCOMMENT,_LPAR,_NAME,Args5,Args5_sep,option2,_RPAR);
									}
									MλFailed(c.c.Value);
								}
								// Second pass without Returning: restore to the Save at 99, put
								// option2 back from option3 and look for ')' directly. This covers
								// both a failed Returning and one that parsed but was not followed
								// by ')'.
								if((failed&1U)==0U)
								{
									failed |=1U;
									c.c.Restore();
									option2 = option3;
									rparAllowed = true;
									continue;
								}
								// Both passes failed, so this NAME choice is abandoned.
								c.c.Rollback();
								break;
							}
						}
					}
					// Retry once with the NAME step treated as passed but nothing taken, so the
					// following token starts the expression list.
					if((failed&2U)==0U)
					{
						c.c.Restore();
						failed |=2U;
						_NAME = _RPAR0;
						nameStepPassed = true;
						continue;
					}
					c.c.Rollback();
					break;
				}
			}
			// Reached after every failure under a matched keyword; returns to the keyword token
			// before the remaining keywords are tested.
			c.c.Restore();
		}
		// Remaining keywords are tested in order, each only while its bit is clear; a match reruns
		// the whole '(' … ')' sequence with that keyword.
		keywordMatched = false;
		if((failed&4U)==0U){failed  |=4U;
			keywordMatched = c.c.Value is not null && c.c.Value.MλMatch(Tokens._XMLDOCUMENT,this);
			if(keywordMatched) MλMatched(c.c.Value);
			else MλFailed(c.c.Value);
		}
		if(!keywordMatched && (failed&8U)==0U){failed  |=8U;
			keywordMatched = c.c.Value is not null && c.c.Value.MλMatch(Tokens._XMLTEXT,this);
			if(keywordMatched) MλMatched(c.c.Value);
			else MλFailed(c.c.Value);
		}
		if(!keywordMatched && (failed&16U)==0U){failed  |=16U;
			keywordMatched = c.c.Value is not null && c.c.Value.MλMatch(Tokens._XMLCONCAT,this);
			if(keywordMatched) MλMatched(c.c.Value);
			else MλFailed(c.c.Value);
		}
		if(!keywordMatched && (failed&32U)==0U){failed  |=32U;
			keywordMatched = c.c.Value is not null && c.c.Value.MλMatch(Tokens._XMLPI,this);
			if(keywordMatched) MλMatched(c.c.Value);
			else MλFailed(c.c.Value);
		}
		// All five keywords tried or none matched.
		if(!keywordMatched) break;
	}
	// On total failure the cursor goes back to the root index saved at 40, so the caller sees
	// nothing consumed.
	c.c.Rollback();
	c.c.Reset(savePoint);
	return null;
}


/// <summary>
/// Grammar: XMLATTRIBUTES '(' zero or more comma-separated ExpressionWithOptionalAsClause items
/// ')'.
/// </summary>
protected virtual TdXmlAttributes XmlAttributes(in Fragment<Token> s)
{
	CursorForFragment<Token> c = default;

    var s_ = s.MλAlloc(out c);
    int savePoint = 0;

	 Token _XMLATTRIBUTES = default, _LPAR= default, _RPAR = default;
	IList<SqlExpr> Args6=default;
	IList<Token> Args6_sep=default;

	// matched chains the steps: each runs only if the previous one succeeded and advances the
	// cursor after its token, so the first failing step skips the rest and ends at the Reset.
	bool matched = s_;
	if(matched)
	{
		savePoint = c.c.RootIndex; 
		matched = c.c.MoveNext();
	}
	if(matched)
	{
		matched = c.c.Value is not null && c.c.Value.MλMatch(Tokens._XMLATTRIBUTES,this);
		if(matched)
		{MλMatched(c.c.Value);_XMLATTRIBUTES=c.c.Value;matched = c.c.MoveNext();}
		else
		{MλFailed(c.c.Value);}
	}
	if(matched)
	{
		matched = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR,this);
		if(matched)
		{
			MλMatched(c.c.Value);_LPAR=c.c.Value;
			c.c.Save();
			var _ = c.c.CreateFragment();
			// Minimum 0 lets "XMLATTRIBUTES()" match with an empty Args6; on failure the Save at
			// 214 is rolled back.
			matched = !Seq<SqlExpr, TdParser>(this,_,(TdParser p,Fragment<Token> s2) => p.ExpressionWithOptionalAsClause(s2,false),Miberia.AnsiSql.Parser.Tokens._COMMA,ref Args6,ref Args6_sep,false,0,int.MaxValue).MλIsFail();
			if(matched)
			{
				c.c.Sync(); c.c.Commit();
				matched = c.c.MoveNext();
			}
			else
			{
				c.c.Rollback();
			}
		}
		else
		{MλFailed(c.c.Value);}
	}
	if(matched)
	{
		if(c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR,this))
		{
			MλMatched(c.c.Value);_RPAR=c.c.Value;
			c.c.SyncParent();
			return CreateXmlAttributes(_XMLATTRIBUTES,_LPAR,Args6,Args6_sep,_RPAR);
		}
		MλFailed(c.c.Value);
	}
	c.c.Reset(savePoint);
	return null;
}


/// <summary>
/// Each alternative gets a fresh cursor from s and is tried in the order NullOnNull, NilOnNull,
/// NilOnNoContent, EmptyOnNull, AbsentOnNull. The first success is returned typed as
/// TdOptionOnNull; if all five fail the result is null.
/// </summary>
protected virtual TdOptionOnNull OptionOnNull(in Fragment<Token> s)
{
	CursorForFragment<Token> c = default;
	int savePoint = 0;
	Fragment<Token> fragment;
//(option OptionNullOnNull) | (option OptionNilOnNull) | (option OptionNilOnNoContent) | (option OptionEmptyOnNull) | (option OptionAbsentOnNull)
   
   //(option OptionNullOnNull) 
   TdOptionNullOnNull option4 = default,option4_ = default;
   if (s.MλAlloc(out c))
   {
		savePoint = c.c.RootIndex;c.c.Save();
		fragment = c.c.CreateFragment();
		// Success commits the sub-fragment, syncs the parent and returns at once; failure rolls
		// back, and the Reset below lets the next alternative start from the same token.
		if((option4_ = this.OptionNullOnNull(in fragment)).MλIsFail())
		{
			c.c.Rollback();
		}
		else
		{
			c.c.Sync(); c.c.Commit();
			option4=option4_;
			c.c.SyncParent();
			return option4;
		}
   }
   c.c.Reset(savePoint);
   
   //(option OptionNilOnNull) 
   TdOptionNilOnNull option5 = default,option5_ = default;
   // NilOnNull and NilOnNoContent share the prefix OPTION NIL ON and differ at the fourth token
   // (NULL versus NO), so at most one of them can match a given input.
   if (s.MλAlloc(out c))
   {
		savePoint = c.c.RootIndex;c.c.Save();
		fragment = c.c.CreateFragment();
		if((option5_ = this.OptionNilOnNull(in fragment)).MλIsFail())
		{
			c.c.Rollback();
		}
		else
		{
			c.c.Sync(); c.c.Commit();
			option5=option5_;
			c.c.SyncParent();
			return option5;
		}
   }
   c.c.Reset(savePoint);
   
   //(option OptionNilOnNoContent) 
   TdOptionNilOnNoContent option6 = default,option6_ = default;
   if (s.MλAlloc(out c))
   {
		savePoint = c.c.RootIndex;c.c.Save();
		fragment = c.c.CreateFragment();
		if((option6_ = this.OptionNilOnNoContent(in fragment)).MλIsFail())
		{
			c.c.Rollback();
		}
		else
		{
			c.c.Sync(); c.c.Commit();
			option6=option6_;
			c.c.SyncParent();
			return option6;
		}
   }
   c.c.Reset(savePoint);
   
   //(option OptionEmptyOnNull) 
   TdOptionEmptyOnNull option7 = default,option7_ = default;
   if (s.MλAlloc(out c))
   {
		savePoint = c.c.RootIndex;c.c.Save();
		fragment = c.c.CreateFragment();
		if((option7_ = this.OptionEmptyOnNull(in fragment)).MλIsFail())
		{
			c.c.Rollback();
		}
		else
		{
			c.c.Sync(); c.c.Commit();
			option7=option7_;
			c.c.SyncParent();
			return option7;
		}
   }
   c.c.Reset(savePoint);
   
   //(option OptionAbsentOnNull) 
   TdOptionAbsentOnNull option8 = default,option8_ = default;
   if (s.MλAlloc(out c))
   {
		savePoint = c.c.RootIndex;c.c.Save();
		fragment = c.c.CreateFragment();
		if((option8_ = this.OptionAbsentOnNull(in fragment)).MλIsFail())
		{
			c.c.Rollback();
		}
		else
		{
			c.c.Sync(); c.c.Commit();
			option8=option8_;
			c.c.SyncParent();
			return option8;
		}
   }
   c.c.Reset(savePoint);
	return null;
}


/// <summary>
/// Grammar: OPTION NULL ON NULL; _NULL0 holds the first NULL and _NULL the last.
/// </summary>
protected virtual TdOptionNullOnNull OptionNullOnNull(in Fragment<Token> s)
{
	CursorForFragment<Token> c = default;

    var s_ = s.MλAlloc(out c);
    int savePoint = 0;

	 Token _OPTION = default,_NULL0 = default,_ON = default,_NULL=default;

	bool matched = s_;
	if(matched)
	{
		savePoint = c.c.RootIndex; 
		matched = c.c.MoveNext();
	}
	if(matched)
	{
		matched = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OPTION,this);
		if(matched)
		{MλMatched(c.c.Value);_OPTION=c.c.Value;matched = c.c.MoveNext();}
		else
		{MλFailed(c.c.Value);}
	}
	if(matched)
	{
		matched = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NULL,this);
		if(matched)
		{MλMatched(c.c.Value);_NULL0=c.c.Value;matched = c.c.MoveNext();}
		else
		{MλFailed(c.c.Value);}
	}
	if(matched)
	{
		matched = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ON,this);
		if(matched)
		{MλMatched(c.c.Value);_ON=c.c.Value;matched = c.c.MoveNext();}
		else
		{MλFailed(c.c.Value);}
	}
	if(matched)
	{
		// The last token does not advance the cursor; SyncParent is called only on this success
		// path before the node is built.
		if(c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NULL,this))
		{
			MλMatched(c.c.Value);_NULL=c.c.Value;
			c.c.SyncParent();
			return CreateOptionNullOnNUll(_OPTION,_NULL0,_ON,_NULL);
		}
		MλFailed(c.c.Value);
	}
	c.c.Reset(savePoint);
	return null;
}

/// <summary>
/// Grammar: OPTION NIL ON NULL. NIL comes from this parser's Tokens, while the other tokens come
/// from the AnsiSql token set.
/// </summary>
protected virtual TdOptionNilOnNull OptionNilOnNull(in Fragment<Token> s)
{
	CursorForFragment<Token> c = default;

    var s_ = s.MλAlloc(out c);
    int savePoint = 0;

	 Token _OPTION = default,_NIL0 = default,_ON = default,_NULL=default;

	bool matched = s_;
	if(matched)
	{
		savePoint = c.c.RootIndex; 
		matched = c.c.MoveNext();
	}
	if(matched)
	{
		matched = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OPTION,this);
		if(matched)
		{MλMatched(c.c.Value);_OPTION=c.c.Value;matched = c.c.MoveNext();}
		else
		{MλFailed(c.c.Value);}
	}
	if(matched)
	{
		matched = c.c.Value is not null && c.c.Value.MλMatch(Tokens._NIL,this);
		if(matched)
		{MλMatched(c.c.Value);_NIL0=c.c.Value;matched = c.c.MoveNext();}
		else
		{MλFailed(c.c.Value);}
	}
	if(matched)
	{
		matched = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ON,this);
		if(matched)
		{MλMatched(c.c.Value);_ON=c.c.Value;matched = c.c.MoveNext();}
		else
		{MλFailed(c.c.Value);}
	}
	if(matched)
	{
		if(c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NULL,this))
		{
			MλMatched(c.c.Value);_NULL=c.c.Value;
			c.c.SyncParent();
			return CreateOptionNilOnNull(_OPTION,_NIL0,_ON,_NULL);
		}
		MλFailed(c.c.Value);
	}
	c.c.Reset(savePoint);
	return null;
}

/// <summary>
/// Grammar: OPTION NIL ON NO CONTENT; the five tokens go to CreateOptionNilOnNoContent in source
/// order.
/// </summary>
protected virtual TdOptionNilOnNoContent OptionNilOnNoContent(in Fragment<Token> s)
{
	CursorForFragment<Token> c = default;

    var s_ = s.MλAlloc(out c);
    int savePoint = 0;

	 Token _OPTION = default,_NIL0 = default,_ON = default,_NO= default,_CONTENT=default;

	bool matched = s_;
	if(matched)
	{
		savePoint = c.c.RootIndex; 
		matched = c.c.MoveNext();
	}
	if(matched)
	{
		matched = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OPTION,this);
		if(matched)
		{MλMatched(c.c.Value);_OPTION=c.c.Value;matched = c.c.MoveNext();}
		else
		{MλFailed(c.c.Value);}
	}
	if(matched)
	{
		matched = c.c.Value is not null && c.c.Value.MλMatch(Tokens._NIL,this);
		if(matched)
		{MλMatched(c.c.Value);_NIL0=c.c.Value;matched = c.c.MoveNext();}
		else
		{MλFailed(c.c.Value);}
	}
	if(matched)
	{
		matched = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ON,this);
		if(matched)
		{MλMatched(c.c.Value);_ON=c.c.Value;matched = c.c.MoveNext();}
		else
		{MλFailed(c.c.Value);}
	}
	if(matched)
	{
		matched = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NO,this);
		if(matched)
		{MλMatched(c.c.Value);_NO=c.c.Value;matched = c.c.MoveNext();}
		else
		{MλFailed(c.c.Value);}
	}
	if(matched)
	{
		if(c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CONTENT,this))
		{
			MλMatched(c.c.Value);_CONTENT=c.c.Value;
			c.c.SyncParent();
			return CreateOptionNilOnNoContent(_OPTION,_NIL0,_ON,_NO,_CONTENT);
		}
		MλFailed(c.c.Value);
	}
	// Any failed step lands here, resetting to the root index so the caller's position is
	// unchanged.
	c.c.Reset(savePoint);
	return null;
}

 #pragma warning restore
}
