/*
 * Parses the Oracle XML functions XMLSERIALIZE, XMLELEMENT and XMLPI, plus the indent clause of
 * XMLSERIALIZE, from a token fragment into Ora AST nodes. Each rule allocates a cursor over its
 * input fragment and matches fixed tokens in order. It hands sub-fragments to other rules
 * (Expression, Type, Name, Seq, XmlSerializeIndentClause) and accepts their results only when
 * MλIsFail reports no failure. Optional parts and keyword alternatives are tried with the element
 * present first; if the rest does not match, the cursor is restored, the affected variables get
 * their saved copies back, and one retry runs without it, with a bit in the local dirty mask
 * marking that the retry was used. On success a rule calls SyncParent and builds its node through
 * a Create method from the matched tokens; on failure it resets the cursor to its root index and
 * returns null.
 */
using System.Collections.Generic;

using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using BaseParser = Zenletia.Common.Tools.Parser.BaseParser;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

using __intl = Zenletia.Matchine.Runtime;
using __matcher = Zenletia.Matchine.Runtime.Matcher;
using __fragment = Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>;
using __cursor = Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>;
using __Fail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
namespace Miberia.Ora.Parser;
/// <summary> Parser rules for Oracle SQL. </summary>
public partial class OraParser: Miberia.AnsiSql.Parser.SqlParser
{
	/// <summary>
	/// Accepts XMLSERIALIZE ( CONTENT|DOCUMENT expr [AS type] [indent clause] ). Three bits of
	/// dirty act as one-shot retry flags: bit 4 for switching from CONTENT to DOCUMENT, bit 2 for
	/// dropping the AS type, and bit 1 for dropping the indent clause.
	/// </summary>
	protected virtual Miberia.Ora.Sql.Ast.OraXmlSerialize XmlSerializeFunction(in __fragment s)
	{
		__cursor   c = default;
		uint       dirty = 0u;
		int        restore_point;
		__fragment fragment;
		Token      tk01 = default;
		Token      tk02 = default;
		Token      tkcontent = default;
		SqlExpr    e01 = default;
		SqlExpr    e = default;
		Token      tkEnc = default;
		SqlDataType t01 = default;
		SqlDataType t = default;
		OraXmlSerializeIndent xmlSerializeIndentClause = default;
		OraXmlSerializeIndent xmlSerializeIndent = default;
		Token      tkEnd = default;
		OraXmlSerializeIndent savedIndent = xmlSerializeIndent;
		SqlDataType savedType = default;
		Token      savedAs = default;
		bool       matched;
		
		// Returns null at once when no cursor can be allocated for s; restore_point is the root
		// index that every later failure path resets to.
		if(!s.MλAlloc(ref c)) return null;
		restore_point = c.c.RootIndex;
		if(!c.c.MoveNext())
		{
			c.c.Reset(restore_point);
			return null;
		}
		if(c.c.Value is not null && c.c.Value.MλMatch(Tokens._XMLSERIALIZE, this, default(__matcher.RObjectType)))
		{
			MλMatched(c.c.Value);
			tk01 = c.c.Value;
		}
		else
		{
			MλFailed(c.c.Value);
			c.c.Reset(restore_point);
			return null;
		}
		if(!c.c.MoveNext())
		{
			c.c.Reset(restore_point);
			return null;
		}
		if(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._LPAR, this, default(__matcher.RObjectType)))
		{
			MλMatched(c.c.Value);
			tk02 = c.c.Value;
		}
		else
		{
			MλFailed(c.c.Value);
			c.c.Reset(restore_point);
			return null;
		}
		if(!c.c.MoveNext())
		{
			c.c.Reset(restore_point);
			return null;
		}
		// Marks the keyword position so the DOCUMENT alternative can be tested on the same token
		// after Restore; 4294967291u is ~4u, clearing the DOCUMENT-tried flag.
		c.c.Save();
		dirty &= 4294967291u;
		matched = c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._CONTENT, this, default(__matcher.RObjectType));
		if(matched) MλMatched(c.c.Value);
		else MλFailed(c.c.Value);
		while(true)
		{
			if(matched)
			{
				// Holds whichever keyword matched, CONTENT or DOCUMENT, so the same field serves
				// both alternatives.
				tkcontent = c.c.Value;
				c.c.Save();
				fragment = c.c.CreateFragment();
				e01 = Expression(ref fragment);
				if(!__Fail.MatcherOps.MλIsFail(e01))
				{
					c.c.Sync();
					c.c.Commit();
					e = e01;
					c.c.Save();
					bool typed;
					// With no token after the expression there is nothing to try for AS, so bit 2
					// is preset and the single pass runs as the no-type case.
					if(!c.c.MoveNext())
					{
						dirty |= 2u;
						typed = true;
					}
					else
					{
						dirty &= 4294967293u;
						// t and tkEnc are saved before AS is tried so the retry without a type can
						// put their prior values back.
						savedType = t;
						savedAs = tkEnc;
						typed = false;
						if(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._AS, this, default(__matcher.RObjectType)))
						{
							MλMatched(c.c.Value);
							tkEnc = c.c.Value;
							c.c.Save();
							fragment = c.c.CreateFragment();
							// A type that fails to parse rolls back its mark and leaves typed
							// false, which sends the loop straight to the retry without a type.
							t01 = Type(ref fragment);
							if(!__Fail.MatcherOps.MλIsFail(t01))
							{
								c.c.Sync();
								c.c.Commit();
								t = t01;
								typed = true;
							}
							else c.c.Rollback();
						}
						else MλFailed(c.c.Value);
					}
					while(true)
					{
						if(typed)
						{
							c.c.Save();
							// Clearing bit 1 for each type alternative re-arms the indent retry
							// after the AS retry.
							dirty &= 4294967294u;
							savedIndent = xmlSerializeIndent;
							c.c.Save();
							fragment = c.c.CreateFragment();
							xmlSerializeIndentClause = XmlSerializeIndentClause(in fragment);
							bool closing = !__Fail.MatcherOps.MλIsFail(xmlSerializeIndentClause);
							if(closing)
							{
								c.c.Sync();
								c.c.Commit();
								xmlSerializeIndent = xmlSerializeIndentClause;
							}
							else c.c.Rollback();
							while(true)
							{
								// On the first pass ')' is looked for only after a successful
								// indent clause; the retry forces closing true so ')' is checked
								// right after the expression or type. Example: in
								// XMLSERIALIZE(CONTENT x AS CLOB) the indent clause fails on ')',
								// and the retry then matches ')'.
								if(closing && c.c.MoveNext())
								{
									if(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._RPAR, this, default(__matcher.RObjectType)))
									{
										MλMatched(c.c.Value);
										tkEnd = c.c.Value;
										c.c.SyncParent();
										return CreateOraXmlSerialize(tk01 , tk02 , tkcontent , e , tkEnc , t , xmlSerializeIndent , tkEnd );
									}
									MλFailed(c.c.Value);
								}
								if((dirty & 1u) != 0u) break;
								dirty |= 1u;
								c.c.Restore();
								xmlSerializeIndent = savedIndent;
								closing = true;
							}
							c.c.Rollback();
						}
						// Once both the typed and untyped attempts have failed, control falls
						// through to roll back and restore for the DOCUMENT alternative.
						if((dirty & 2u) != 0u) break;
						c.c.Restore();
						dirty |= 2u;
						t = savedType;
						tkEnc = savedAs;
						typed = true;
					}
					c.c.Rollback();
				}
				else c.c.Rollback();
				// Rewinds to the mark saved at the keyword, so the DOCUMENT test below reads the
				// same token that CONTENT was tested against.
				c.c.Restore();
			}
			if((dirty & 4u) != 0u) break;
			dirty |= 4u;
			// If CONTENT never matched, the first pass skips straight here; a token that is
			// neither keyword ends the loop and the rule returns null.
			matched = c.c.Value is not null && c.c.Value.MλMatch(Tokens._DOCUMENT, this, default(__matcher.RObjectType));
			if(matched) MλMatched(c.c.Value);
			else
			{
				MλFailed(c.c.Value);
				break;
			}
		}
		// Pops the mark taken at the keyword and resets to restore_point before reporting failure.
		c.c.Rollback();
		c.c.Reset(restore_point);
		return null;
	}
	
	/// <summary>
	/// Accepts [NO] INDENT [SIZE = expr]. Bit 2 records the retry without NO, and bit 1 the
	/// fallback without SIZE. Once INDENT matches, the clause always succeeds.
	/// </summary>
	protected virtual Miberia.Ora.Sql.Ast.OraXmlSerializeIndent XmlSerializeIndentClause(in __fragment s)
	{
		__cursor   c = default;
		uint       dirty = 0u;
		int        restore_point;
		__fragment fragment;
		Token      tkNo = default;
		Token      tkIndent = default;
		Token      tkSize = default;
		Token      tkEq = default;
		SqlExpr    e01 = default;
		SqlExpr    sizeExpr = default;
		Token      savedNo = tkNo;
		bool       matched;
		
		if(!s.MλAlloc(ref c)) return null;
		restore_point = c.c.RootIndex;
		c.c.Save();
		if(!c.c.MoveNext())
		{
			// With no token at all, bit 2 is preset, so the loop makes one attempt that fails at
			// MoveNext and returns null.
			dirty |= 2u;
			matched = true;
		}
		else
		{
			dirty &= 4294967293u;
			savedNo = tkNo;
			matched = c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._NO, this, default(__matcher.RObjectType));
			if(matched)
			{
				MλMatched(c.c.Value);
				tkNo = c.c.Value;
			}
			else MλFailed(c.c.Value);
		}
		// Example: for INDENT SIZE = 2 the NO test fails on INDENT; the loop restores to the mark
		// above, puts savedNo back into tkNo and reads INDENT as the first token.
		while(true)
		{
			if(matched && c.c.MoveNext())
			{
				if(c.c.Value is not null && c.c.Value.MλMatch(Tokens._INDENT, this, default(__matcher.RObjectType)))
				{
					MλMatched(c.c.Value);
					tkIndent = c.c.Value;
					c.c.Save();
					if(!c.c.MoveNext()) dirty |= 1u;
					else
					{
						dirty &= 4294967294u;
						// Copies taken before SIZE, so a partial match such as SIZE = without a
						// valid expression can be undone.
						var savedSizeExpr = sizeExpr;
						var savedEq = tkEq;
						var savedSize = tkSize;
						bool sized = false;
						if(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._SIZE, this, default(__matcher.RObjectType)))
						{
							MλMatched(c.c.Value);
							tkSize = c.c.Value;
							if(c.c.MoveNext())
							{
								if(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._EQ, this, default(__matcher.RObjectType)))
								{
									MλMatched(c.c.Value);
									tkEq = c.c.Value;
									c.c.Save();
									fragment = c.c.CreateFragment();
									e01 = Expression(ref fragment);
									if(!__Fail.MatcherOps.MλIsFail(e01))
									{
										c.c.Sync();
										c.c.Commit();
										sizeExpr = e01;
										sized = true;
									}
									else c.c.Rollback();
								}
								else MλFailed(c.c.Value);
							}
						}
						else MλFailed(c.c.Value);
						// An unfinished SIZE part is dropped instead of failing the clause: the
						// cursor returns to the mark after INDENT and the size fields get their
						// saved values back, leaving the trailing tokens to the caller.
						if(!sized)
						{
							c.c.Restore();
							dirty |= 1u;
							sizeExpr = savedSizeExpr;
							tkEq = savedEq;
							tkSize = savedSize;
						}
					}
					c.c.SyncParent();
					return CreateOraXmlSerializeIndent(tkNo , tkIndent , tkSize , tkEq , sizeExpr );
				}
				MλFailed(c.c.Value);
			}
			if((dirty & 2u) != 0u) break;
			c.c.Restore();
			dirty |= 2u;
			tkNo = savedNo;
			matched = true;
		}
		c.c.Rollback();
		c.c.Reset(restore_point);
		return null;
	}
	
	/// <summary>
	/// Accepts XMLELEMENT ( NAME|EVALNAME expr [, expr, ...] ); a form with neither keyword returns
	/// null. Bit 2 switches from NAME to EVALNAME, and bit 1 marks the retry without the content
	/// list.
	/// </summary>
	protected virtual Miberia.Ora.Sql.Ast.OraXmlElement XmlElementForm(in __fragment s)
	{
		__cursor   c = default;
		uint       dirty = 0u;
		int        restore_point;
		__fragment fragment;
		Token      tk01 = default;
		Token      tk02 = default;
		Token      tkName = default;
		SqlExpr    e01 = default;
		SqlExpr    e = default;
		Token      tkCm = default;
		IList<SqlExpr> contents = default;
		IList<Token> commas = default;
		Token      tkEnd = default;
		IList<SqlExpr> savedContents = default;
		IList<Token> savedCommas = default;
		Token      savedComma = default;
		bool       matched;
		
		if(!s.MλAlloc(ref c)) return null;
		restore_point = c.c.RootIndex;
		if(!c.c.MoveNext())
		{
			c.c.Reset(restore_point);
			return null;
		}
		if(c.c.Value is not null && c.c.Value.MλMatch(Tokens._XMLELEMENT, this, default(__matcher.RObjectType)))
		{
			MλMatched(c.c.Value);
			tk01 = c.c.Value;
		}
		else
		{
			MλFailed(c.c.Value);
			c.c.Reset(restore_point);
			return null;
		}
		if(!c.c.MoveNext())
		{
			c.c.Reset(restore_point);
			return null;
		}
		if(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._LPAR, this, default(__matcher.RObjectType)))
		{
			MλMatched(c.c.Value);
			tk02 = c.c.Value;
		}
		else
		{
			MλFailed(c.c.Value);
			c.c.Reset(restore_point);
			return null;
		}
		if(!c.c.MoveNext())
		{
			c.c.Reset(restore_point);
			return null;
		}
		// Marks the keyword token for the EVALNAME retry; clearing bit 2 (4294967293u is ~2u) arms
		// that retry.
		c.c.Save();
		dirty &= 4294967293u;
		matched = c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._NAME, this, default(__matcher.RObjectType));
		if(matched) MλMatched(c.c.Value);
		else MλFailed(c.c.Value);
		while(true)
		{
			if(matched)
			{
				// tkName holds whichever keyword matched, NAME or EVALNAME, and e the expression
				// after it.
				tkName = c.c.Value;
				c.c.Save();
				fragment = c.c.CreateFragment();
				e01 = Expression(ref fragment);
				if(!__Fail.MatcherOps.MλIsFail(e01))
				{
					c.c.Sync();
					c.c.Commit();
					e = e01;
					c.c.Save();
					bool closing;
					if(!c.c.MoveNext())
					{
						dirty |= 1u;
						closing = true;
					}
					else
					{
						dirty &= 4294967294u;
						// The list variables are saved before Seq fills them, so the retry without
						// a list hands CreateOraXmlElement the values held before this attempt.
						savedCommas = commas;
						savedContents = contents;
						savedComma = tkCm;
						closing = false;
						if(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._COMMA, this, default(__matcher.RObjectType)))
						{
							MλMatched(c.c.Value);
							tkCm = c.c.Value;
							c.c.Save();
							fragment = c.c.CreateFragment();
							// tkCm keeps the comma after the name expression, while Seq puts the
							// following expressions into contents and the commas between them into
							// commas. Example: for NAME a, b, c, e is a, contents is b and c, and
							// commas holds the second comma. If Seq fails, closing stays false, so
							// only the no-list retry can reach ')'.
							if(__intl.FailTest.Nullable.MatcherOps.MλIsFail(base.Seq<SqlExpr, OraParser>(this, ref fragment, new BaseParser.SequenceElementParser<SqlExpr, OraParser>((p, s2)=>p.Expression(ref s2)), SqlTokens._COMMA, ref contents, ref commas, false, 1, int.MaxValue)))
							{
								c.c.Rollback();
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								closing = true;
							}
						}
						else MλFailed(c.c.Value);
					}
					while(true)
					{
						if(closing && c.c.MoveNext())
						{
							if(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._RPAR, this, default(__matcher.RObjectType)))
							{
								MλMatched(c.c.Value);
								tkEnd = c.c.Value;
								c.c.SyncParent();
								return CreateOraXmlElement(tk01 , tk02 , tkName , e , tkCm , contents , commas , tkEnd );
							}
							MλFailed(c.c.Value);
						}
						// The retry without a list runs once; a second miss on ')' falls to the
						// rollback and the EVALNAME test.
						if((dirty & 1u) != 0u) break;
						c.c.Restore();
						dirty |= 1u;
						commas = savedCommas;
						contents = savedContents;
						tkCm = savedComma;
						closing = true;
					}
					c.c.Rollback();
				}
				else c.c.Rollback();
				// Rewinds to the keyword mark so EVALNAME is tested on the same token as NAME.
				c.c.Restore();
			}
			if((dirty & 2u) != 0u) break;
			dirty |= 2u;
			matched = c.c.Value is not null && c.c.Value.MλMatch(Tokens._EVALNAME, this, default(__matcher.RObjectType));
			if(matched) MλMatched(c.c.Value);
			else
			{
				MλFailed(c.c.Value);
				break;
			}
		}
		c.c.Rollback();
		c.c.Reset(restore_point);
		return null;
	}
	
	/// <summary>
	/// Accepts XMLPI ( NAME name [, expr] ). The NAME keyword and the Name rule are both required,
	/// and only the comma-value pair is optional, under bit 1.
	/// </summary>
	protected virtual Miberia.Ora.Sql.Ast.OraXmlPi XmlPiFunction(in __fragment s)
	{
		__cursor  c = default;
		uint      dirty = 0u;
		int       restore_point;
		__fragment fragment;
		Token     tk01 = default;
		Token     tkLpar = default;
		Token     tkName = default;
		SqlName   n01 = default;
		SqlName   n = default;
		Token     tkComma = default;
		SqlExpr   e01 = default;
		SqlExpr   e = default;
		Token     tkRpar = default;
		SqlExpr   savedValue = default;
		Token     savedComma = default;
		bool      closing;
		
		if(!s.MλAlloc(ref c)) return null;
		restore_point = c.c.RootIndex;
		if(!c.c.MoveNext())
		{
			c.c.Reset(restore_point);
			return null;
		}
		if(c.c.Value is not null && c.c.Value.MλMatch(Tokens._XMLPI, this, default(__matcher.RObjectType)))
		{
			MλMatched(c.c.Value);
			tk01 = c.c.Value;
		}
		else
		{
			MλFailed(c.c.Value);
			c.c.Reset(restore_point);
			return null;
		}
		if(!c.c.MoveNext())
		{
			c.c.Reset(restore_point);
			return null;
		}
		if(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._LPAR, this, default(__matcher.RObjectType)))
		{
			MλMatched(c.c.Value);
			tkLpar = c.c.Value;
		}
		else
		{
			MλFailed(c.c.Value);
			c.c.Reset(restore_point);
			return null;
		}
		if(!c.c.MoveNext())
		{
			c.c.Reset(restore_point);
			return null;
		}
		if(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._NAME, this, default(__matcher.RObjectType)))
		{
			MλMatched(c.c.Value);
			tkName = c.c.Value;
		}
		else
		{
			MλFailed(c.c.Value);
			c.c.Reset(restore_point);
			return null;
		}
		// The Name rule runs on a sub-fragment after the NAME token; its failure rolls back the
		// mark and aborts the whole rule, since this part has no alternative.
		c.c.Save();
		fragment = c.c.CreateFragment();
		n01 = Name(ref fragment);
		if(!__Fail.MatcherOps.MλIsFail(n01))
		{
			c.c.Sync();
			c.c.Commit();
		}
		else
		{
			c.c.Rollback();
			c.c.Reset(restore_point);
			return null;
		}
		n = n01;
		// Marks the position after the name so a comma without a parseable value can be undone.
		// With no further tokens, bit 1 is preset, which limits the loop to one ')' check that
		// fails at end of input.
		c.c.Save();
		if(!c.c.MoveNext())
		{
			dirty |= 1u;
			closing = true;
		}
		else
		{
			dirty &= 4294967294u;
			savedValue = e;
			savedComma = tkComma;
			closing = false;
			if(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._COMMA, this, default(__matcher.RObjectType)))
			{
				MλMatched(c.c.Value);
				tkComma = c.c.Value;
				c.c.Save();
				fragment = c.c.CreateFragment();
				e01 = Expression(ref fragment);
				if(!__Fail.MatcherOps.MλIsFail(e01))
				{
					c.c.Sync();
					c.c.Commit();
					e = e01;
					closing = true;
				}
				else c.c.Rollback();
			}
			else MλFailed(c.c.Value);
		}
		while(true)
		{
			// Example: in XMLPI(NAME x) the first pass finds ')' where a comma was expected and
			// leaves closing false. The retry restores to the mark after the name and matches ')',
			// with e and tkComma back at their saved values.
			if(closing && c.c.MoveNext())
			{
				if(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._RPAR, this, default(__matcher.RObjectType)))
				{
					MλMatched(c.c.Value);
					tkRpar = c.c.Value;
					c.c.SyncParent();
					return CreateOraXmlPi(tk01 , tkLpar , tkName , n , tkComma , e , tkRpar );
				}
				MλFailed(c.c.Value);
			}
			if((dirty & 1u) != 0u) break;
			c.c.Restore();
			dirty |= 1u;
			e = savedValue;
			tkComma = savedComma;
			closing = true;
		}
		// Failure path: pops the mark after the name and resets to the root index, so no partial
		// match survives.
		c.c.Rollback();
		c.c.Reset(restore_point);
		return null;
	}
}
