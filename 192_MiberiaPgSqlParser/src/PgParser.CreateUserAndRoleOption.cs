/*
 * Adds PostgreSQL parsing rules to the partial parser: MATCH or a literal, an optional alias,
 * bracketed or plain identifiers, dotted name sequences, and CREATE USER with an optional WITH
 * list of role options. Each rule allocates a cursor over its token fragment and tries its
 * alternatives in turn, resetting to the recorded root index after a failed one. Sub-rules run on
 * a child fragment from CreateFragment; success is merged back with Sync and Commit, and failure
 * is handled by Rollback. CreateUser calls Name and WithRoleOption, which repeats RoleOption, and
 * NameSeq calls TokenIdent. No match is reported as null or default.
 */
using Zenletia.Matchine.Runtime.FailTest;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Parsers.Coco;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;
using Miberia.Pg.Sql.Ast;
using AnyFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.Pg.Sql.Parser
{

public partial class PgParser : SqlParser
{
 /// <summary>
/// Parses either the MATCH keyword or a literal expression.
/// </summary>
protected virtual  Choice<SqlLiteralExpr,SqlKeyword> GetExprOrMatch( in Fragment<Token> s )
{
	var c = default(CursorForFragment<Token>);
	if (s.MλAlloc(ref c))
	{
		// The root index is kept so a failed attempt can reset the cursor and let the literal
		// alternative start from the same token.
		var x0 = c.c.RootIndex;
		if (c.c.MoveNext())
		{
			if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._MATCH, this, default(RObjectType)))
			{
				MλMatched(c.c.Value);
				var output = c.c.Value;
				c.c.SyncParent();
				// The MATCH token is wrapped as an atom tagged Keyword.Match and returned as the
				// keyword side of the choice.
				return (Choice<SqlLiteralExpr,SqlKeyword>)ToAtom(output, Miberia.AnsiSql.AST.Keyword.Match);
			}
			else
				MλFailed(c.c.Value);
		}
		c.c.Reset(x0);
	}
	if (s.MλAlloc(ref c))
	{
		var x3 = c.c.RootIndex;
		c.c.Save();
		var x4 = LiteralExpression(c.c.CreateFragment());
		if (AnyFail.MλIsFail(x4))
			c.c.Rollback();
		else
		{
			c.c.Sync();
			c.c.Commit();
			// A result that is not a failure but is not an SqlLiteralExpr falls through to the
			// reset and the default return.
			if (x4 is SqlLiteralExpr x5)
			{
				c.c.SyncParent();
				return (Choice<SqlLiteralExpr,SqlKeyword>)x5;
			}
		}
		c.c.Reset(x3);
	}
	// A default Choice means neither MATCH nor a literal was found.
	return default(Choice<SqlLiteralExpr,SqlKeyword>);
}

/// <summary>
/// Pg override: no alias when the next identifier is invalid as an alias;
/// otherwise an optional AS followed by a name.
/// </summary>
protected override SqlAsClause AsClause( in Fragment<Token> s)
{
	var c = default(CursorForFragment<Token>);
	if (s.MλAlloc(ref c))
	{
		var x0 = c.c.RootIndex;
		c.c.Save();
		// When IsInvalidIdentForAlias succeeds, null is returned, which a caller cannot tell apart
		// from there being no alias at all.
		var x4 = IsInvalidIdentForAlias(c.c.CreateFragment());
		if (NullableFail.MλIsFail(x4))
			c.c.Rollback();
		else
		{
			c.c.Sync();
			c.c.Commit();
			c.c.SyncParent();
				return null;
		}
		c.c.Reset(x0);
	}
	Token xf = null;
	SqlName x7 = null;
	if (s.MλAlloc(ref c))
	{
			var x9 = c.c.RootIndex;
			// withoutAs is true when no AS token was consumed. It decides whether the name loop
			// may retry.
			var withoutAs = false;
			c.c.Save();
			if (!c.c.MoveNext())
				withoutAs = true;
			else
			if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._AS, this, default(RObjectType)))
			{
				MλMatched(c.c.Value);
				xf = c.c.Value;
			}
			else
			{
				MλFailed(c.c.Value);
				c.c.Restore();
				withoutAs = true;
				xf = null;
			}
	// The loop runs at most twice. With AS consumed, Name is tried after AS. If that fails,
	// Restore goes back to before AS and Name is retried starting at the AS token itself, with xf
	// cleared.
	while (true)
	{
	c.c.Save();
	var x13 = Name( c.c.CreateFragment(), NamesValidation)
;
	if (AnyFail.MλIsFail(x13))
		c.c.Rollback();
	else
	{
		c.c.Sync();
		c.c.Commit();
		x7 = x13;
		c.c.SyncParent();
		return CreateAsClause( xf, x7 );
	}
	if (withoutAs)
		break;
	c.c.Restore();
	withoutAs = true;
	xf = null;
	}
	// This Rollback matches the Save taken before the optional AS.
	c.c.Rollback();
	c.c.Reset(x9);
	}
	return null;
}

/// <summary>
/// Pg override: an identifier token that is not forbidden, either wrapped in
/// brackets (one or more closing brackets) or standing alone.
/// </summary>
protected virtual  Token TokenIdent( in Fragment<Token> s, HashSet<int> forbidden)
{
	// Alternative 0 to 4 checks IDENT, QUOTEDIDENTIFIER, QUOTEDMULTILINEIDENTIFIER,
	// NAMEREPLACEMENT and DOLLARIDENT in that order. Every check records a matched or failed
	// token.
	bool MatchIdent(Token value, int alternative)
	{
		bool matched;
		switch (alternative)
		{
			case 0:
				matched = value != null && value.MλMatch<RObjectType>(Tokens._IDENT, this, default(RObjectType));
				break;
			case 1:
				matched = value != null && value.MλMatch<RObjectType>(Tokens._QUOTEDIDENTIFIER, this, default(RObjectType));
				break;
			case 2:
				matched = value != null && value.MλMatch<RObjectType>(Tokens._QUOTEDMULTILINEIDENTIFIER, this, default(RObjectType));
				break;
			case 3:
				matched = value != null && value.MλMatch<RObjectType>(Tokens._NAMEREPLACEMENT, this, default(RObjectType));
				break;
			default:
				matched = value != null && value.MλMatch<RObjectType>(Tokens._DOLLARIDENT, this, default(RObjectType));
				break;
		}
		if (matched)
			MλMatched(value);
		else
			MλFailed(value);
		return matched;
	}

	var c12 = default(CursorForFragment<Token>);
	// x11 collects the opening bracket, the identifier and each closing bracket for
	// GetBracketToken.
	IList<Token> x11 = null;
	var x17 = 0;
	if (s.MλAlloc(ref c12))
	{
		var x13 = c12.c.RootIndex;
		if (c12.c.MoveNext())
		{
			if (c12.c.Value != null && c12.c.Value.MλMatch<RObjectType>(Tokens._LBRACK, this, default(RObjectType)))
			{
				MλMatched(c12.c.Value);
				MatcherOps.AddBinding(ref x11, c12.c.Value);
				if (c12.c.MoveNext())
				{
					c12.c.Save();
					// If a token matches a kind but its kind is in the forbidden set, Restore runs
					// and the remaining alternatives are tested against the same token.
					for (var alternative = 0; alternative < 5; alternative++)
					{
						if (!MatchIdent(c12.c.Value, alternative))
							continue;
						if (forbidden == null || !forbidden.Contains(c12.c.Value.kind))
						{
							MatcherOps.AddBinding(ref x11, c12.c.Value);
							var closed = false;
							var moved = true;
							// This loop consumes closing brackets one after another. For "[ id ] ]
							// x", the bindings become LBRACK, id, RBRACK, RBRACK, and the loop
							// stops at x.
							while (true)
							{
								c12.c.Save();
								if (!c12.c.MoveNext())
								{
									moved = false;
									break;
								}
								// x17 is the binding count before each attempt, so SetLength can
								// trim back to the last committed bracket.
								x17 = x11 == null ? 0 : x11.Count;
								if (c12.c.Value != null && c12.c.Value.MλMatch<RObjectType>(Tokens._RBRACK, this, default(RObjectType)))
								{
									MλMatched(c12.c.Value);
									MatcherOps.AddBinding(ref x11, c12.c.Value);
									closed = true;
									c12.c.Commit();
								}
								else
								{
									MλFailed(c12.c.Value);
									break;
								}
							}
							c12.c.Rollback();
							if (moved)
								MatcherOps.SetLength(x11, x17);
							// At least one closing bracket is needed. Without one, the loop goes
							// on to the next alternative.
							if (closed)
							{
								c12.c.SyncParent();
								return GetBracketToken(x11);
							}
						}
						c12.c.Restore();
					}
					c12.c.Rollback();
				}
			}
			else
				MλFailed(c12.c.Value);
		}
		c12.c.Reset(x13);
	}
	// This is the second alternative, a single unbracketed identifier, which is returned as the
	// raw token.
	if (s.MλAlloc(ref c12))
	{
		var x1a = c12.c.RootIndex;
		if (c12.c.MoveNext())
		{
			c12.c.Save();
			for (var alternative = 0; alternative < 5; alternative++)
			{
				if (!MatchIdent(c12.c.Value, alternative))
					continue;
				if (forbidden == null || !forbidden.Contains(c12.c.Value.kind))
				{
					var x1c = c12.c.Value;
					c12.c.SyncParent();
					return x1c;
				}
				c12.c.Restore();
			}
			c12.c.Rollback();
		}
		c12.c.Reset(x1a);
	}
	return null;
}

/// <summary>
/// Pg override: a dot-separated sequence of identifiers.
/// </summary>
protected override bool? NameSeq(in Fragment<Token> s,out IList<Token> names, out IList<Token> dots,HashSet<int> forbidden)
{names = default(IList<Token>);dots = default(IList<Token>);
	var c7 = default(CursorForFragment<Token>);
	Token xb = null;
	if (s.MλAlloc(ref c7))
	{
		var x8 = c7.c.RootIndex;
		c7.c.Save();
		// The forbidden set applies only to the first identifier. Identifiers after a dot are
		// parsed with null, so any kind is accepted.
		var x9 = TokenIdent( c7.c.CreateFragment(), forbidden)
;
		if (AnyFail.MλIsFail(x9))
			c7.c.Rollback();
		else
		{
			c7.c.Sync();
			c7.c.Commit();
			MatcherOps.AddBinding(ref names, x9);
			var xc = (dots: 0, names: 0, dot: (Token)null);
			var restore = false;
			while (true)
			{
				c7.c.Save();
				if (!c7.c.MoveNext())
				{
					restore = false;
					break;
				}
				// Before each dot, the counts of dots and names are taken as a snapshot for the
				// trim after the loop.
				xc = (dots == null ? 0 : dots.Count, names == null ? 0 : names.Count, xb);
				restore = true;
				if (c7.c.Value != null && c7.c.Value.MλMatch<RObjectType>(Tokens._DOT, this, default(RObjectType)))
				{
					MλMatched(c7.c.Value);
					xb = c7.c.Value;
				}
				else
				{
					MλFailed(c7.c.Value);
					break;
				}
				c7.c.Save();
		// For "a.b.c", names ends as a, b, c and dots as two tokens. A trailing dot with no
		// identifier after it is never added, because a dot is bound only after its identifier.
		var x11 = TokenIdent(c7.c.CreateFragment(), null)
;
		if (AnyFail.MλIsFail(x11))
		{
			c7.c.Rollback();
			break;
		}
			c7.c.Sync();
			c7.c.Commit();
			MatcherOps.AddBinding(ref names, x11);
			if (AnyFail.MλIsFail(xb))
				break;
			MatcherOps.AddBinding(ref dots, xb);
			c7.c.Commit();
			}
			if (restore)
			{
				MatcherOps.SetLength(dots, xc.dots);
				MatcherOps.SetLength(names, xc.names);
			}
		c7.c.Rollback();c7.c.SyncParent();
		// The method returns true once the first identifier matched. It returns null otherwise and
		// never returns false.
		return true;
		}
		c7.c.Reset(x8);
	}
	return null;
}

/// <summary>
/// CREATE USER with a name and optional role options.
/// </summary>
protected virtual  PgCreateUser CreateUser( in Fragment<Token> s, bool isNested)
{
	bool continueRecovery = false;
	var c17 = default(CursorForFragment<Token>);
	Token x11 = null;
	Token x12 = null;
	SqlName x13 = null;
	PgWithRoleOption x16 = null;
	if (s.MλAlloc(ref c17))
	{
		var x18 = c17.c.RootIndex;
		if (c17.c.MoveNext())
		{
			if (c17.c.Value != null && c17.c.Value.MλMatch<RObjectType>(Tokens._CREATE, this, default(RObjectType)))
			{
				MλMatched(c17.c.Value);
				x11 = c17.c.Value;
				if (c17.c.MoveNext())
				{
					if (c17.c.Value != null && c17.c.Value.MλMatch<RObjectType>(Tokens._USER, this, default(RObjectType)))
					{
						MλMatched(c17.c.Value);
						x12 = c17.c.Value;
						// From here on, a later failure is not silent: TryRecover with
						// CreateUserRecovery is tried on the whole fragment.
						continueRecovery = true;
							c17.c.Save();
							var x1b = Name( c17.c.CreateFragment())
;
							if (AnyFail.MλIsFail(x1b))
								c17.c.Rollback();
							else
							{
								c17.c.Sync();
								c17.c.Commit();
								x13 = x1b;
								c17.c.Save();
		c17.c.Save();
		// Recovery inside the role options is enabled only when this CREATE USER is not nested.
		var x1e = WithRoleOption( c17.c.CreateFragment(), (!isNested));
		if (AnyFail.MλIsFail(x1e))
		{
			c17.c.Rollback();
			c17.c.Restore();
		}
		else
		{
			c17.c.Sync();
			c17.c.Commit();
			x16 = x1e;
		}
								c17.c.SyncParent();
		// x16 stays null if WithRoleOption failed, so a statement with only a user name still
		// builds a PgCreateUser.
		return CreateCreateUser(x11, x12, x13, x16);
							}
					}
					else
						MλFailed(c17.c.Value);
				}
			}
			else
				MλFailed(c17.c.Value);
		}
		c17.c.Reset(x18);
	}
	PgCreateUser x21 = null;
	if (continueRecovery)
	{
		x21 = TryRecover<PgCreateUser>(s, CreateUserRecovery, PgCreateUser.Factory);
		if (!AnyFail.MλIsFail(x21))
			return x21;
	}
	return null;
}

/// <summary>
/// Optional WITH followed by any number of role options.
/// </summary>
protected virtual  PgWithRoleOption WithRoleOption( in Fragment<Token> s, bool enableRecovery)
{
	var c34 = default(CursorForFragment<Token>);
	Token x32 = null;
	IList<IPgRoleOption> x33 = null;
	if (s.MλAlloc(ref c34))
	{
		// The Save lets a token that is not WITH be restored, so it can be read as the start of a
		// role option.
		c34.c.Save();
		if (c34.c.MoveNext())
		{
			if (c34.c.Value != null && c34.c.Value.MλMatch<RObjectType>(Tokens._WITH, this, default(RObjectType)))
			{
				MλMatched(c34.c.Value);
				x32 = c34.c.Value;
			}
			else
			{
				MλFailed(c34.c.Value);
				c34.c.Restore();
				x32 = null;
			}
		}
		var x38 = x33 == null ? 0 : x33.Count;
		// RoleOption is called until it fails, and each success is appended to x33.
		while (true)
		{
				c34.c.Save();
	var x3a = RoleOption( c34.c.CreateFragment(), enableRecovery)
	;
	if (AnyFail.MλIsFail(x3a))
	{
		c34.c.Rollback();
		break;
	}
		c34.c.Sync();
		c34.c.Commit();
		MatcherOps.AddBinding(ref x33, x3a);
			x38 = x33 == null ? 0 : x33.Count;
		}
		MatcherOps.SetLength(x33, x38);
		c34.c.SyncParent();
		// With no WITH and no options, this still returns a clause built from null and null. Null
		// comes only when the fragment cannot be allocated.
		return CreateWithRoleOption(x32, x33);
	}
	return null;
}
}
}
