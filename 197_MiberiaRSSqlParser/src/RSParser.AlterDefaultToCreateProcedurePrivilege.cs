/*
 * Matches fixed keyword sequences at the start of a token fragment, such as ALTER DEFAULT
 * PRIVILEGES or CREATE OR REPLACE PROCEDURE, and passes the matched tokens to a matching Create…
 * method that builds the privilege object. Every method follows one pattern: it allocates a cursor
 * over the fragment, saves its root index, then advances and matches each keyword in turn inside
 * one short-circuiting condition. On a full match it calls SyncParent and returns the built
 * object. On any miss it resets the cursor to the saved index and returns null, so a caller can
 * try another alternative from the same starting point. Keywords are drawn from the AnsiSql, Pg
 * and RS token tables.
 */
#nullable disable

namespace Miberia.RS.Sql.Parser;

using System;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Parser;
using Miberia.RS.Sql.Ast;
using Miberia.AnsiSql.AST;

	using _LITERAL = System.String;

public partial class RSParser : PgParser
{
	/// <summary>
	/// Matches exactly ALTER, DEFAULT, PRIVILEGES in that order. For "ALTER DEFAULT ROLE" the third
	/// match fails after two tokens were consumed, so the cursor is reset and null is returned.
	/// </summary>
	protected virtual ISqlObjectPrivileges AlterDefaultPrivilege (in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
	{
		{
			// Starts as a default value and is only usable after MλAlloc fills it through the ref
			// argument in the condition below.
			var @c = default(Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			// Holds the cursor's root index before any MoveNext, so the failure branch can rewind
			// to exactly where matching began.
			var @l = 0;

			// The token holders stay null unless the condition reaches their assignment. They are
			// only read on the success path, where all of them have matched.
			global::Zenletia.Parsers.Coco.Token @p = default(global::Zenletia.Parsers.Coco.Token);
			global::Zenletia.Parsers.Coco.Token @t = default(global::Zenletia.Parsers.Coco.Token);
			global::Zenletia.Parsers.Coco.Token @x = default(global::Zenletia.Parsers.Coco.Token);

			// Order matters because && stops at the first false term. A MoveNext that finds no
			// further token ends the test before Value is read, and each null check runs before
			// MλMatch is called on that token.
			if

			(

				    s.MλAlloc (ref @c)
				&&   (@l = @c.RootIndex) >= 0
				&& @c.MoveNext ()
				&& (@p = @c.Value) != null && @p.MλMatch (Miberia.AnsiSql.Parser.Tokens.@_ALTER, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
				&& @c.MoveNext ()
				&& (@t = @c.Value) != null && @t.MλMatch (Miberia.AnsiSql.Parser.Tokens.@_DEFAULT, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
				&& @c.MoveNext ()
				&& (@x = @c.Value) != null && @x.MλMatch (Miberia.AnsiSql.Parser.Tokens.@_PRIVILEGES, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
			)

			{
				// Commits the tokens consumed by the match only once every keyword has succeeded,
				// never on a partial prefix.
				@c.SyncParent ();
				// The factory receives the three keyword tokens in source order, so the built
				// object can refer back to the actual tokens that were read.
				return this.CreateAlterDefaultPrivilege( @p, @t, @x );
			}

			{
				// MoveNext may already have advanced past some tokens before a mismatch. Without
				// this rewind, a following alternative would start mid-sequence instead of at the
				// first keyword.
				@c.Reset(@l);
				return null;
			}
		}
	}

	/// <summary>
	/// Two-token form, ALTER then TABLE. Shorter fragments fail at the second MoveNext and take the
	/// reset branch.
	/// </summary>
	protected virtual ISqlObjectPrivileges AlterTablePrivilege (in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
	{
		{
			var @c = default(Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			var @l = 0;

			global::Zenletia.Parsers.Coco.Token @p = default(global::Zenletia.Parsers.Coco.Token);
			global::Zenletia.Parsers.Coco.Token @t = default(global::Zenletia.Parsers.Coco.Token);

			if

			(

				    s.MλAlloc (ref @c)
				&&   (@l = @c.RootIndex) >= 0
				&& @c.MoveNext ()
				&& (@p = @c.Value) != null && @p.MλMatch (Miberia.AnsiSql.Parser.Tokens.@_ALTER, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
				&& @c.MoveNext ()
				&& (@t = @c.Value) != null && @t.MλMatch (Miberia.AnsiSql.Parser.Tokens.@_TABLE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
			)

			{
				// Runs only after both ALTER and TABLE have matched.
				@c.SyncParent ();
				return this.CreateAlterTablePrivilege( @p, @t );
			}

			{
				@c.Reset(@l);
				return null;
			}
		}
	}

	/// <summary>
	/// Same shape as the ALTER TABLE matcher, with USER as the second keyword.
	/// </summary>
	protected virtual ISqlObjectPrivileges AlterUserPrivilege (in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
	{
		{
			var @c = default(Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			var @l = 0;

			global::Zenletia.Parsers.Coco.Token @p = default(global::Zenletia.Parsers.Coco.Token);
			global::Zenletia.Parsers.Coco.Token @t = default(global::Zenletia.Parsers.Coco.Token);

			if

			(

				    s.MλAlloc (ref @c)
				&&   (@l = @c.RootIndex) >= 0
				&& @c.MoveNext ()
				&& (@p = @c.Value) != null && @p.MλMatch (Miberia.AnsiSql.Parser.Tokens.@_ALTER, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
				&& @c.MoveNext ()
				&& (@t = @c.Value) != null && @t.MλMatch (Miberia.AnsiSql.Parser.Tokens.@_USER, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
			)

			{
				@c.SyncParent ();
				return this.CreateAlterUserPrivilege( @p, @t );
			}

			{
				@c.Reset(@l);
				return null;
			}
		}
	}

	/// <summary>
	/// A single keyword, ANALYZE, is enough, so only one MoveNext and one match are needed before
	/// success.
	/// </summary>
	protected virtual ISqlObjectPrivileges AnalyzePrivilege (in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
	{
		{
			var @c = default(Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			var @l = 0;

			global::Zenletia.Parsers.Coco.Token @p = default(global::Zenletia.Parsers.Coco.Token);

			if

			(

				    s.MλAlloc (ref @c)
				&&   (@l = @c.RootIndex) >= 0
				&& @c.MoveNext ()
				&& (@p = @c.Value) != null && @p.MλMatch (Miberia.AnsiSql.Parser.Tokens.@_ANALYZE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
			)

			{
				@c.SyncParent ();
				return this.CreateAnalyzePrivilege( @p );
			}

			{
				@c.Reset(@l);
				return null;
			}
		}
	}

	/// <summary>
	/// Unlike most keywords here, CANCEL comes from the RS token table rather than the AnsiSql one.
	/// </summary>
	protected virtual ISqlObjectPrivileges CancelPrivilege (in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
	{
		{
			var @c = default(Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			var @l = 0;

			global::Zenletia.Parsers.Coco.Token @p = default(global::Zenletia.Parsers.Coco.Token);

			if

			(

				    s.MλAlloc (ref @c)
				&&   (@l = @c.RootIndex) >= 0
				&& @c.MoveNext ()
				&& (@p = @c.Value) != null && @p.MλMatch (Miberia.RS.Sql.Parser.Tokens.@_CANCEL, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
			)

			{
				// With one token there is no partial match to undo, yet a failure still passes
				// through the reset below.
				@c.SyncParent ();
				return this.CreateCancelPrivilege( @p );
			}

			{
				@c.Reset(@l);
				return null;
			}
		}
	}

	/// <summary>
	/// CREATE comes from the AnsiSql table and DATASHARE from the RS table, so a single sequence
	/// mixes both vocabularies.
	/// </summary>
	protected virtual ISqlObjectPrivileges CreateDataSharePrivilege (in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
	{
		{
			var @c = default(Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			var @l = 0;

			global::Zenletia.Parsers.Coco.Token @p = default(global::Zenletia.Parsers.Coco.Token);
			global::Zenletia.Parsers.Coco.Token @t = default(global::Zenletia.Parsers.Coco.Token);

			if

			(

				    s.MλAlloc (ref @c)
				&&   (@l = @c.RootIndex) >= 0
				&& @c.MoveNext ()
				&& (@p = @c.Value) != null && @p.MλMatch (Miberia.AnsiSql.Parser.Tokens.@_CREATE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
				&& @c.MoveNext ()
				&& (@t = @c.Value) != null && @t.MλMatch (Miberia.RS.Sql.Parser.Tokens.@_DATASHARE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
			)

			{
				@c.SyncParent ();
				return this.CreateCreateDataSharePrivilege( @p, @t );
			}

			{
				@c.Reset(@l);
				return null;
			}
		}
	}

	/// <summary>
	/// Five tokens: CREATE OR REPLACE EXTERNAL FUNCTION. This shares its first three keywords with
	/// the function and procedure matchers and differs only at the fourth, so none of the three can
	/// match the same input.
	/// </summary>
	protected virtual ISqlObjectPrivileges CreateExternalFunctionPrivilege (in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
	{
		{
			var @c = default(Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			var @l = 0;

			global::Zenletia.Parsers.Coco.Token @p = default(global::Zenletia.Parsers.Coco.Token);
			global::Zenletia.Parsers.Coco.Token @t = default(global::Zenletia.Parsers.Coco.Token);
			global::Zenletia.Parsers.Coco.Token @x = default(global::Zenletia.Parsers.Coco.Token);
			// The @ prefix lets the C# keyword as serve as a local name.
			global::Zenletia.Parsers.Coco.Token @as = default(global::Zenletia.Parsers.Coco.Token);
			global::Zenletia.Parsers.Coco.Token @at = default(global::Zenletia.Parsers.Coco.Token);

			if

			(

				    s.MλAlloc (ref @c)
				&&   (@l = @c.RootIndex) >= 0
				&& @c.MoveNext ()
				&& (@p = @c.Value) != null && @p.MλMatch (Miberia.AnsiSql.Parser.Tokens.@_CREATE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
				&& @c.MoveNext ()
				&& (@t = @c.Value) != null && @t.MλMatch (Miberia.AnsiSql.Parser.Tokens.@_OR, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
				&& @c.MoveNext ()
				&& (@x = @c.Value) != null && @x.MλMatch (Miberia.AnsiSql.Parser.Tokens.@_REPLACE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
				&& @c.MoveNext ()
				&& (@as = @c.Value) != null && @as.MλMatch (Miberia.AnsiSql.Parser.Tokens.@_EXTERNAL, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
				&& @c.MoveNext ()
				&& (@at = @c.Value) != null && @at.MλMatch (Miberia.AnsiSql.Parser.Tokens.@_FUNCTION, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
			)

			{
				// Success requires all five tokens. "CREATE OR REPLACE FUNCTION" fails here at
				// EXTERNAL and rewinds.
				@c.SyncParent ();
				return this.CreateCreateExternalFunctionPrivilege( @p, @t, @x, @as, @at );
			}

			{
				@c.Reset(@l);
				return null;
			}
		}
	}

	/// <summary>
	/// Requires the full CREATE OR REPLACE prefix, so plain "CREATE FUNCTION" fails at the OR check
	/// and returns null.
	/// </summary>
	protected virtual ISqlObjectPrivileges CreateFunctionPrivilege (in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
	{
		{
			var @c = default(Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			var @l = 0;

			global::Zenletia.Parsers.Coco.Token @p = default(global::Zenletia.Parsers.Coco.Token);
			global::Zenletia.Parsers.Coco.Token @t = default(global::Zenletia.Parsers.Coco.Token);
			global::Zenletia.Parsers.Coco.Token @x = default(global::Zenletia.Parsers.Coco.Token);
			global::Zenletia.Parsers.Coco.Token @as = default(global::Zenletia.Parsers.Coco.Token);

			if

			(

				    s.MλAlloc (ref @c)
				&&   (@l = @c.RootIndex) >= 0
				&& @c.MoveNext ()
				&& (@p = @c.Value) != null && @p.MλMatch (Miberia.AnsiSql.Parser.Tokens.@_CREATE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
				&& @c.MoveNext ()
				&& (@t = @c.Value) != null && @t.MλMatch (Miberia.AnsiSql.Parser.Tokens.@_OR, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
				&& @c.MoveNext ()
				&& (@x = @c.Value) != null && @x.MλMatch (Miberia.AnsiSql.Parser.Tokens.@_REPLACE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
				&& @c.MoveNext ()
				&& (@as = @c.Value) != null && @as.MλMatch (Miberia.AnsiSql.Parser.Tokens.@_FUNCTION, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
			)

			{
				@c.SyncParent ();
				return this.CreateCreateFunctionPrivilege( @p, @t, @x, @as );
			}

			{
				@c.Reset(@l);
				return null;
			}
		}
	}

	/// <summary>
	/// LIBRARY is taken from the Pg token table, while CREATE comes from the AnsiSql one.
	/// </summary>
	protected virtual ISqlObjectPrivileges CreateLibraryPrivilege (in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
	{
		{
			var @c = default(Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			var @l = 0;

			global::Zenletia.Parsers.Coco.Token @p = default(global::Zenletia.Parsers.Coco.Token);
			global::Zenletia.Parsers.Coco.Token @t = default(global::Zenletia.Parsers.Coco.Token);

			if

			(

				    s.MλAlloc (ref @c)
				&&   (@l = @c.RootIndex) >= 0
				&& @c.MoveNext ()
				&& (@p = @c.Value) != null && @p.MλMatch (Miberia.AnsiSql.Parser.Tokens.@_CREATE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
				&& @c.MoveNext ()
				&& (@t = @c.Value) != null && @t.MλMatch (Miberia.Pg.Sql.Parser.Tokens.@_LIBRARY, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
			)

			{
				@c.SyncParent ();
				return this.CreateCreateLibraryPrivilege( @p, @t );
			}

			{
				@c.Reset(@l);
				return null;
			}
		}
	}

	/// <summary>
	/// Returns the concrete RSCreateModelPrivilege type rather than the ISqlObjectPrivileges
	/// interface used by the other matchers here.
	/// </summary>
	protected virtual RSCreateModelPrivilege CreateModelPrivilege (in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
	{
		{
			var @c = default(Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			var @l = 0;

			global::Zenletia.Parsers.Coco.Token @p = default(global::Zenletia.Parsers.Coco.Token);
			global::Zenletia.Parsers.Coco.Token @t = default(global::Zenletia.Parsers.Coco.Token);

			if

			(

				    s.MλAlloc (ref @c)
				&&   (@l = @c.RootIndex) >= 0
				&& @c.MoveNext ()
				&& (@p = @c.Value) != null && @p.MλMatch (Miberia.AnsiSql.Parser.Tokens.@_CREATE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
				&& @c.MoveNext ()
				&& (@t = @c.Value) != null && @t.MλMatch (Miberia.RS.Sql.Parser.Tokens.@_MODEL, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
			)

			{
				// Commits the CREATE and MODEL tokens before building the model privilege.
				@c.SyncParent ();
				return this.CreateCreateModelPrivilege( @p, @t );
			}

			{
				@c.Reset(@l);
				return null;
			}
		}
	}

	/// <summary>
	/// Four tokens, CREATE OR REPLACE PROCEDURE. The fourth position separates it from the function
	/// matchers that share the same three-keyword prefix.
	/// </summary>
	protected virtual ISqlObjectPrivileges CreateProcedurePrivilege (in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
	{
		{
			var @c = default(Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			var @l = 0;

			global::Zenletia.Parsers.Coco.Token @p = default(global::Zenletia.Parsers.Coco.Token);
			global::Zenletia.Parsers.Coco.Token @t = default(global::Zenletia.Parsers.Coco.Token);
			global::Zenletia.Parsers.Coco.Token @x = default(global::Zenletia.Parsers.Coco.Token);
			global::Zenletia.Parsers.Coco.Token @as = default(global::Zenletia.Parsers.Coco.Token);

			if

			(

				    s.MλAlloc (ref @c)
				&&   (@l = @c.RootIndex) >= 0
				&& @c.MoveNext ()
				&& (@p = @c.Value) != null && @p.MλMatch (Miberia.AnsiSql.Parser.Tokens.@_CREATE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
				&& @c.MoveNext ()
				&& (@t = @c.Value) != null && @t.MλMatch (Miberia.AnsiSql.Parser.Tokens.@_OR, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
				&& @c.MoveNext ()
				&& (@x = @c.Value) != null && @x.MλMatch (Miberia.AnsiSql.Parser.Tokens.@_REPLACE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
				&& @c.MoveNext ()
				&& (@as = @c.Value) != null && @as.MλMatch (Miberia.AnsiSql.Parser.Tokens.@_PROCEDURE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))
			)

			{
				// On success all four tokens have matched, and they are committed together.
				@c.SyncParent ();
				return this.CreateCreateProcedurePrivilege( @p, @t, @x, @as );
			}

			{
				// Rewinds to the saved root index whichever of the four checks failed, leaving the
				// fragment as it was when the method was entered.
				@c.Reset(@l);
				return null;
			}
		}
	}
}
