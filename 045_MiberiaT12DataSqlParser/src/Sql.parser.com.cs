/*
 * Matches token fragments against several SQL statement and ALTER TABLE option rules of the
 * partial TdParser class, and turns each match into an AST node through its Create* factory. Each
 * rule allocates a cursor over its fragment and records the root index, then matches keyword
 * tokens in order, reporting each through MλMatched or MλFailed. On success it calls SyncParent
 * and builds the node. On failure it resets to the root index and returns null. Sub-rules run on a
 * fragment taken after Save; the rule follows with Sync and Commit if the sub-rule matched, or
 * Rollback if it failed. EndIsolatedLoading backtracks over its optional CONCURRENT keyword,
 * AlterTableAlterOptions tries alternatives in a fixed order, and comma-separated lists go through
 * base.Seq.
 */
using System;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using System.Runtime.CompilerServices;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.FailTest;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
namespace Miberia.T12Data.Sql.Parser
{
	public partial class TdParser 
	{
		// END ( CONCURRENT )? ISOLATED LOADING FOR QUERY_BAND literalExpression ( override_session )?
		protected virtual global::Miberia.AnsiSql.AST.ISqlTopLevelStatement
			EndIsolatedLoading(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
		{
			// The cursor stays default until MλAlloc fills it from the fragment. rootIndex keeps
			// the starting position so that every failure path can Reset the cursor to where the
			// rule began.
			global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default;
			global::System.Int32 rootIndex = 0;
			// Every matched keyword token is kept and passed to the factory, so the node holds the
			// source tokens as well as the parsed values.
			global::Zenletia.Parsers.Coco.Token endToken = null;
			global::Zenletia.Parsers.Coco.Token concurrentToken = null;
			global::Zenletia.Parsers.Coco.Token isolatedToken = null;
			global::Zenletia.Parsers.Coco.Token loadingToken = null;
			global::Zenletia.Parsers.Coco.Token forToken = null;
			global::Zenletia.Parsers.Coco.Token queryBandToken = null;
			global::Miberia.AnsiSql.AST.SqlLiteralExpr literal = null;
			global::Miberia.T12Data.Sql.Ast.TdOverrideSession overrideSession = null;

			// If no cursor can be allocated, the rule returns null before it reads any token.
			if (!(s . MλAlloc ( ref cursor ) ))
			{
				return null;
			}
			rootIndex = cursor . c . RootIndex;
			if (!(cursor . c . MoveNext ( ) ))
			{
				cursor . c . Reset ( rootIndex ) ;
				return null;
			}
			// A null token counts as a mismatch, in the same way as a token of the wrong kind.
			if (cursor . c . Value is null || !cursor . c . Value . MλMatch < global::Zenletia.Matchine.Runtime.Matcher.RObjectType > ( global::Miberia . AnsiSql . Parser . Tokens . _END_ , this, default ( global::Zenletia.Matchine.Runtime.Matcher.RObjectType ) ))
			{
				this . MλFailed ( cursor . c . Value ) ;
				cursor . c . Reset ( rootIndex ) ;
				return null;
			}
			this . MλMatched ( cursor . c . Value) ;
			endToken = cursor . c . Value;
			// This mark sits just after END. The retry branch calls Restore to come back here and
			// read the next token again.
			cursor . c . Save();

			// optional CONCURRENT
			global::System.Boolean retried;
			// When input ends right after END, retried is set to true because nothing was consumed
			// and there is nothing to back up over. ParseRemainder then fails at its first
			// MoveNext and the rule returns null.
			global::System.Boolean matched = true;
			if (!(cursor . c . MoveNext ( ) ))
			{
				retried = true;
			}
			else
			{
				retried = false;
				// A token other than CONCURRENT sets matched to false, so the first loop pass
				// skips ParseRemainder and goes straight to the retry. The cursor has already
				// stepped past that token, which is why Restore is needed.
				if (cursor . c . Value is null || !cursor . c . Value . MλMatch < global::Zenletia.Matchine.Runtime.Matcher.RObjectType > ( Tokens . _CONCURRENT , this, default ( global::Zenletia.Matchine.Runtime.Matcher.RObjectType ) ))
				{
					this . MλFailed ( cursor . c . Value ) ;
					matched = false;
				}
				else
				{
					this . MλMatched ( cursor . c . Value) ;
					concurrentToken = cursor . c . Value;
				}
			}

			// The loop runs at most twice. For END ISOLATED LOADING ..., the token ISOLATED fails
			// the CONCURRENT test, so the first pass restores to just after END and the second
			// pass matches ISOLATED. For END CONCURRENT ISOLATED ..., the first pass succeeds.
			while (true)
			{
				if (matched && ParseRemainder())
				{
					cursor . c . SyncParent();
					// At this point every required token and the literal have been set.
					// overrideSession may still be null, because that clause is optional.
					return CreateEndIsolatedLoading ( endToken , concurrentToken , isolatedToken , loadingToken , forToken , queryBandToken , literal , overrideSession );
				}
				if (retried)
				{
					// Both passes have failed. Rollback drops the mark made after END, and Reset
					// returns the cursor to the start of the rule.
					cursor . c . Rollback();
					cursor . c . Reset ( rootIndex ) ;
					return null;
				}
				// retry without CONCURRENT
				cursor . c . Restore();
				retried = true;
				concurrentToken = null;
				matched = true;
			}

			// This local function shares the cursor and the token variables with the enclosing
			// method. On a mismatch it returns false without resetting anything and leaves the
			// cleanup to the loop.
			global::System.Boolean ParseRemainder()
			{
				if (!(cursor . c . MoveNext ( ) )) return false;
				if (cursor . c . Value is null || !cursor . c . Value . MλMatch < global::Zenletia.Matchine.Runtime.Matcher.RObjectType > ( Tokens . _ISOLATED , this, default ( global::Zenletia.Matchine.Runtime.Matcher.RObjectType ) ))
				{
					this . MλFailed ( cursor . c . Value ) ;
					return false;
				}
				this . MλMatched ( cursor . c . Value) ;
				isolatedToken = cursor . c . Value;

				if (!(cursor . c . MoveNext ( ) )) return false;
				if (cursor . c . Value is null || !cursor . c . Value . MλMatch < global::Zenletia.Matchine.Runtime.Matcher.RObjectType > ( Tokens . _LOADING , this, default ( global::Zenletia.Matchine.Runtime.Matcher.RObjectType ) ))
				{
					this . MλFailed ( cursor . c . Value ) ;
					return false;
				}
				this . MλMatched ( cursor . c . Value) ;
				loadingToken = cursor . c . Value;

				if (!(cursor . c . MoveNext ( ) )) return false;
				if (cursor . c . Value is null || !cursor . c . Value . MλMatch < global::Zenletia.Matchine.Runtime.Matcher.RObjectType > ( global::Miberia . AnsiSql . Parser . Tokens . _FOR , this, default ( global::Zenletia.Matchine.Runtime.Matcher.RObjectType ) ))
				{
					this . MλFailed ( cursor . c . Value ) ;
					return false;
				}
				this . MλMatched ( cursor . c . Value) ;
				forToken = cursor . c . Value;

				if (!(cursor . c . MoveNext ( ) )) return false;
				if (cursor . c . Value is null || !cursor . c . Value . MλMatch < global::Zenletia.Matchine.Runtime.Matcher.RObjectType > ( Tokens . _QUERY_BAND , this, default ( global::Zenletia.Matchine.Runtime.Matcher.RObjectType ) ))
				{
					this . MλFailed ( cursor . c . Value ) ;
					return false;
				}
				this . MλMatched ( cursor . c . Value) ;
				queryBandToken = cursor . c . Value;

				// literal expression
				cursor . c . Save();
				global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> fragment = cursor . c . CreateFragment ( ) ;
				global::Miberia.AnsiSql.AST.SqlExpr expression = this . LiteralExpression ( ref fragment ) ;
				if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlExpr>(expression))
				{
					cursor . c . Rollback();
					return false;
				}
				// Sync and Commit keep the tokens the literal consumed and move the cursor past
				// them.
				cursor . c . Sync(); cursor . c . Commit();
				// LiteralExpression returns a general SqlExpr. Only a SqlLiteralExpr is accepted
				// here, so any other expression kind makes the remainder fail.
				if (!(expression is global::Miberia.AnsiSql.AST.SqlLiteralExpr literalExpression))
				{
					return false;
				}
				literal = literalExpression;

				// optional override session
				cursor . c . Save();
				cursor . c . Save();
				fragment = cursor . c . CreateFragment ( ) ;
				global::Miberia.T12Data.Sql.Ast.TdOverrideSession parsedOverride = this . OverrideSession ( in fragment ) ;
				if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.T12Data.Sql.Ast.TdOverrideSession>(parsedOverride))
				{
					cursor . c . Rollback();
					cursor . c . Restore();
					// A missing OVERRIDE SESSION is not an error. The remainder still succeeds,
					// and the node gets a null override.
					overrideSession = null;
				}
				else
				{
					cursor . c . Sync(); cursor . c . Commit();
					overrideSession = parsedOverride;
				}
				// This is reached whether or not the optional clause matched. Failure of the
				// required parts returns earlier.
				return true;
			}
		}

		// OVERRIDE SESSION
		protected virtual global::Miberia.T12Data.Sql.Ast.TdOverrideSession
			OverrideSession(in global::Zenletia.Matchine.Runtime.Collections.
				Fragment<global::Zenletia.Parsers.Coco.Token> s)
		{
			// The rule matches exactly OVERRIDE followed by SESSION. Every path that does not
			// return the node falls through to the shared Reset at the end.
			global::Zenletia.Matchine.Runtime.CursorForFragment<global::
				Zenletia.Parsers.Coco.Token> cursor = default;
			global::System.Int32 rootIndex = 0;
			global::Zenletia.Parsers.Coco.Token overrideToken = null;
			global::Zenletia.Parsers.Coco.Token sessionToken = null;

			if (s . MλAlloc ( ref cursor ) )
			{
				rootIndex = cursor . c . RootIndex;
				if (cursor . c . MoveNext ( ) )
				{
					if (cursor . c . Value is null || !cursor . c . Value . MλMatch < global::Zenletia.Matchine.Runtime.Matcher.RObjectType > ( Tokens . _OVERRIDE , this, default ( global::Zenletia.Matchine.Runtime.Matcher.RObjectType ) ))
					{
						this . MλFailed ( cursor . c . Value ) ;
					}
					else
					{
						this . MλMatched ( cursor . c . Value) ;
						overrideToken = cursor . c . Value;
						if (cursor . c . MoveNext ( ) )
						{
							if (cursor . c . Value is null || !cursor . c . Value . MλMatch < global::Zenletia.Matchine.Runtime.Matcher.RObjectType > ( global::Miberia . AnsiSql . Parser . Tokens . _SESSION , this, default ( global::Zenletia.Matchine.Runtime.Matcher.RObjectType ) ))
							{
								this . MλFailed ( cursor . c . Value ) ;
							}
							else
							{
								this . MλMatched ( cursor . c . Value) ;
								sessionToken = cursor . c . Value;
								cursor . c . SyncParent();
								return CreateOverrideSession ( overrideToken , sessionToken );
							}
						}
					}
				}
			}
			// This is reached on allocation failure, on input that ends early, or on a mismatch at
			// either keyword, so the caller sees no tokens consumed.
			cursor . c . Reset ( rootIndex ) ;
			return null;
		}

		// alterTableAlterOptions ( COMMA alterTableAlterOptions )*
		protected virtual global::Miberia.T12Data.Sql.Ast.
			TdAlterTableSequenceAlterOptions
			AlterTableSequenceAlterOptions(in global::Zenletia.Matchine.Runtime.
				Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
		{
			// The rule parses a comma-separated list of one or more ALTER options and keeps both
			// the options and the separating comma tokens for the node.
			global::Zenletia.Matchine.Runtime.CursorForFragment<global::
				Zenletia.Parsers.Coco.Token> cursor = default;
			global::System.Int32 rootIndex = 0;
			global::System.Collections.Generic.IList<global::Miberia.T12Data.
				Sql.Ast.TdAlterTableAlterOptions> options = null;
			global::System.Collections.Generic.IList<global::Zenletia.Parsers.
				Coco.Token> commas = null;

			if (s . MλAlloc ( ref cursor ) )
			{
				rootIndex = cursor . c . RootIndex;
				cursor . c . Save();
				global::Zenletia.Matchine.Runtime.Collections.Fragment<global::
					Zenletia.Parsers.Coco.Token> fragment = cursor . c . CreateFragment ( ) ;
				// base.Seq calls AlterTableAlterOptions for each element, with COMMA as the
				// separator and between 1 and int.MaxValue elements, and fills options and commas.
				// For example, two options separated by one comma give a two-item options list and
				// a one-item commas list.
				if (!global::Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<global::System.Boolean>(base.Seq<global::Miberia.T12Data.Sql.Ast.TdAlterTableAlterOptions, TdParser>(this, ref fragment, new global::Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<global::Miberia.T12Data.Sql.Ast.TdAlterTableAlterOptions, TdParser>(static (TdParser p, global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s2) => p.AlterTableAlterOptions(in s2)), global::Miberia.AnsiSql.Parser.Tokens._COMMA, ref options, ref commas, false, 1, int.MaxValue)))
				{
					cursor . c . Sync(); cursor . c . Commit();
					cursor . c . SyncParent();
					return CreateAlterTableSequenceAlterOptions ( options , commas ) ;
				}
				// The list failed, so Rollback discards the child fragment's progress before the
				// Reset below.
				cursor . c . Rollback();
			}
			cursor . c . Reset ( rootIndex ) ;
			return null;
		}

		// alterOptionsAddColumnNameConstraint | alterOptionsAddColumnName | alterOptionsModify | alterOptionsRename | alterOptionsDropPeriodFor | alterOptionsDropConstraintName | alterOptionsDropSequenceNameConstraint | alterOptionsDropForeign | alterOptionsDropCheck | alterOptionsDropInconsistent | alterOptionsDropIdentity
		protected virtual global::Miberia.T12Data.Sql.Ast.
			TdAlterTableAlterOptions
			AlterTableAlterOptions(in global::Zenletia.Matchine.Runtime.Collections.
				Fragment<global::Zenletia.Parsers.Coco.Token> s)
		{
			// This is an ordered choice in which the first alternative to succeed is returned. The
			// order therefore decides the result when several alternatives could match the same
			// input. All attempts share one cursor and rootIndex, but each call allocates the
			// cursor again from s.
			global::Zenletia.Matchine.Runtime.CursorForFragment<global::
				Zenletia.Parsers.Coco.Token> cursor = default;
			global::System.Int32 rootIndex = 0;

			// The longer ADD form is tried before the plain column-name form in the order listed.
			if (TryParseAlterOption(in s, ref cursor, ref rootIndex, static (p, fragment) => p.AlterOptionsAddColumnNameConstraint(in fragment), out global::Miberia.T12Data.Sql.Ast.TdAlterOptionsAddColumnNameConstraint addColumnNameConstraint))
				return addColumnNameConstraint;
			if (TryParseAlterOption(in s, ref cursor, ref rootIndex, static (p, fragment) => p.AlterOptionsAddColumnName(in fragment), out global::Miberia.T12Data.Sql.Ast.TdAlterOptionsAddColumnName addColumnName))
				return addColumnName;
			if (TryParseAlterOption(in s, ref cursor, ref rootIndex, static (p, fragment) => p.AlterOptionsModify(in fragment), out global::Miberia.T12Data.Sql.Ast.TdAlterOptionsModify modify))
				return modify;
			if (TryParseAlterOption(in s, ref cursor, ref rootIndex, static (p, fragment) => p.AlterOptionsRename(in fragment), out global::Miberia.T12Data.Sql.Ast.TdAlterOptionsRename rename))
				return rename;
			if (TryParseAlterOption(in s, ref cursor, ref rootIndex, static (p, fragment) => p.AlterOptionsDropPeriodFor(in fragment), out global::Miberia.T12Data.Sql.Ast.TdAlterOptionsDropPeriodFor dropPeriodFor))
				return dropPeriodFor;
			if (TryParseAlterOption(in s, ref cursor, ref rootIndex, static (p, fragment) => p.AlterOptionsDropConstraintName(in fragment), out global::Miberia.T12Data.Sql.Ast.TdAlterOptionsDropConstraintName dropConstraintName))
				return dropConstraintName;
			if (TryParseAlterOption(in s, ref cursor, ref rootIndex, static (p, fragment) => p.AlterOptionsDropSequenceNameConstraint(in fragment), out global::Miberia.T12Data.Sql.Ast.TdAlterOptionsDropSequenceNameConstraint dropSequenceNameConstraint))
				return dropSequenceNameConstraint;
			if (TryParseAlterOption(in s, ref cursor, ref rootIndex, static (p, fragment) => p.AlterOptionsDropForeign(in fragment), out global::Miberia.T12Data.Sql.Ast.TdAlterOptionsDropForeign dropForeign))
				return dropForeign;
			if (TryParseAlterOption(in s, ref cursor, ref rootIndex, static (p, fragment) => p.AlterOptionsDropCheck(in fragment), out global::Miberia.T12Data.Sql.Ast.TdAlterOptionsDropCheck dropCheck))
				return dropCheck;
			if (TryParseAlterOption(in s, ref cursor, ref rootIndex, static (p, fragment) => p.AlterOptionsDropInconsistent(in fragment), out global::Miberia.T12Data.Sql.Ast.TdAlterOptionsDropInconsistent dropInconsistent))
				return dropInconsistent;
			if (TryParseAlterOption(in s, ref cursor, ref rootIndex, static (p, fragment) => p.AlterOptionsDropIdentity(in fragment), out global::Miberia.T12Data.Sql.Ast.TdAlterOptionsDropIdentity dropIdentity))
				return dropIdentity;
			// No alternative matched. Each failed attempt has already reset the cursor, so nothing
			// is consumed.
			return null;
		}

		/// <summary>
		/// The helper runs one alternative on a child fragment. On success it commits, calls
		/// SyncParent and returns true with option set. On failure it rolls back, resets to the
		/// root and returns false with option null.
		/// </summary>
		private global::System.Boolean TryParseAlterOption<T>(
			in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s,
			ref global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor,
			ref global::System.Int32 rootIndex,
			global::System.Func<TdParser, global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token>, T> parse,
			out T option) where T : class
		{
			option = null;
			if (s . MλAlloc ( ref cursor ) )
			{
				rootIndex = cursor . c . RootIndex;
				cursor . c . Save();
				global::Zenletia.Matchine.Runtime.Collections.Fragment<global::
					Zenletia.Parsers.Coco.Token> fragment = cursor . c . CreateFragment ( ) ;
				// The fragment is passed to the delegate by value, and each alternative allocates
				// its own cursor from it.
				T parsed = parse(this, fragment);
				if (!global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<T>(parsed))
				{
					cursor . c . Sync(); cursor . c . Commit();
					cursor . c . SyncParent();
					option = parsed;
					return true;
				}
				cursor . c . Rollback();
			}
			// The reset lets the next alternative in AlterTableAlterOptions start from the same
			// root position.
			cursor . c . Reset ( rootIndex ) ;
			return false;
		}

		// DROP name ( COMMA name )* CONSTRAINT
		protected virtual global::
			Miberia.T12Data.Sql.Ast.TdAlterOptionsDropSequenceNameConstraint
			AlterOptionsDropSequenceNameConstraint(
				in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::
				Zenletia.Parsers.Coco.Token> s)
		{
			// The rule matches DROP, then one or more names separated by commas, then CONSTRAINT.
			// For example, DROP a, b CONSTRAINT gives the names a and b and one comma token.
			global::Zenletia.Matchine.Runtime.CursorForFragment<global::
				Zenletia.Parsers.Coco.Token> cursor = default;
			global::System.Int32 rootIndex = 0;
			global::Zenletia.Parsers.Coco.Token dropToken = null;
			global::System.Collections.Generic.IList<global::Miberia.AnsiSql.AST.
				SqlName> names = null;
			global::System.Collections.Generic.IList<global::Zenletia.Parsers.
				Coco.Token> commas = null;
			global::Zenletia.Parsers.Coco.Token constraintToken = null;

			if (s . MλAlloc ( ref cursor ) )
			{
				rootIndex = cursor . c . RootIndex;
				if (cursor . c . MoveNext ( ) )
				{
					if (cursor . c . Value is null || !cursor . c . Value . MλMatch < global::Zenletia.Matchine.Runtime.Matcher.RObjectType > ( global::Miberia . AnsiSql . Parser . Tokens . _DROP , this, default ( global::Zenletia.Matchine.Runtime.Matcher.RObjectType ) ))
					{
						this . MλFailed ( cursor . c . Value ) ;
					}
					else
					{
						this . MλMatched ( cursor . c . Value) ;
						dropToken = cursor . c . Value;
						cursor . c . Save();
						global::Zenletia.Matchine.Runtime.Collections.Fragment<global::
							Zenletia.Parsers.Coco.Token> namesFragment = cursor . c . CreateFragment ( ) ;
						// Each name is parsed by Name on its own fragment. If the list fails, the
						// rule rolls back the child and resets to the root at once.
						if (global::Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<global::System.Boolean>(base.Seq<global::Miberia.AnsiSql.AST.SqlName, TdParser>(this, ref namesFragment, new global::Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<global::Miberia.AnsiSql.AST.SqlName, TdParser>(static (TdParser p, global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s2) => p.Name(ref s2)), global::Miberia.AnsiSql.Parser.Tokens._COMMA, ref names, ref commas, false, 1, int.MaxValue)))
						{
							cursor . c . Rollback();
							cursor . c . Reset ( rootIndex ) ;
							return null;
						}
						cursor . c . Sync(); cursor . c . Commit();
						// The names are already committed at this point. A missing or wrong
						// CONSTRAINT token still falls through to the Reset at the end, which
						// rewinds past DROP and the names together.
						if (cursor . c . MoveNext ( ) )
						{
							if (cursor . c . Value is null || !cursor . c . Value . MλMatch < global::Zenletia.Matchine.Runtime.Matcher.RObjectType > ( global::Miberia . AnsiSql . Parser . Tokens . _CONSTRAINT , this, default ( global::Zenletia.Matchine.Runtime.Matcher.RObjectType ) ))
							{
								this . MλFailed ( cursor . c . Value ) ;
							}
							else
							{
								this . MλMatched ( cursor . c . Value) ;
								constraintToken = cursor . c . Value;
								cursor . c . SyncParent();
								return CreateAlterOptionsDropSequenceNameConstraint ( dropToken , names , commas , constraintToken );
							}
						}
					}
				}
			}
			cursor . c . Reset ( rootIndex ) ;
			return null;
		}

		// DROP INCONSISTENT REFERENCES
		protected virtual global::Miberia.T12Data.Sql.Ast.
			TdAlterOptionsDropInconsistent
			AlterOptionsDropInconsistent(in global::Zenletia.Matchine.Runtime.
				Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
		{
			// The rule matches the three fixed keywords DROP, INCONSISTENT and REFERENCES in this
			// order, with nothing optional between them.
			global::Zenletia.Matchine.Runtime.CursorForFragment<global::
				Zenletia.Parsers.Coco.Token> cursor = default;
			global::System.Int32 rootIndex = 0;
			global::Zenletia.Parsers.Coco.Token dropToken = null;
			global::Zenletia.Parsers.Coco.Token inconsistentToken = null;
			global::Zenletia.Parsers.Coco.Token referencesToken = null;

			if (s . MλAlloc ( ref cursor ) )
			{
				rootIndex = cursor . c . RootIndex;
				if (cursor . c . MoveNext ( ) )
				{
					if (cursor . c . Value is null || !cursor . c . Value . MλMatch < global::Zenletia.Matchine.Runtime.Matcher.RObjectType > ( global::Miberia . AnsiSql . Parser . Tokens . _DROP , this, default ( global::Zenletia.Matchine.Runtime.Matcher.RObjectType ) ))
					{
						this . MλFailed ( cursor . c . Value ) ;
					}
					else
					{
						this . MλMatched ( cursor . c . Value) ;
						dropToken = cursor . c . Value;
						if (cursor . c . MoveNext ( ) )
						{
							if (cursor . c . Value is null || !cursor . c . Value . MλMatch < global::Zenletia.Matchine.Runtime.Matcher.RObjectType > ( Tokens . _INCONSISTENT , this, default ( global::Zenletia.Matchine.Runtime.Matcher.RObjectType ) ))
							{
								this . MλFailed ( cursor . c . Value ) ;
							}
							else
							{
								this . MλMatched ( cursor . c . Value) ;
								inconsistentToken = cursor . c . Value;
								if (cursor . c . MoveNext ( ) )
								{
									if (cursor . c . Value is null || !cursor . c . Value . MλMatch < global::Zenletia.Matchine.Runtime.Matcher.RObjectType > ( global::Miberia . AnsiSql . Parser . Tokens . _REFERENCES , this, default ( global::Zenletia.Matchine.Runtime.Matcher.RObjectType ) ))
									{
										this . MλFailed ( cursor . c . Value ) ;
									}
									else
									{
										this . MλMatched ( cursor . c . Value) ;
										referencesToken = cursor . c . Value;
										cursor . c . SyncParent();
										return CreateAlterOptionsDropInconsistent ( dropToken , inconsistentToken , referencesToken );
									}
								}
							}
						}
					}
				}
			}
			// This is reached if allocation fails, the input ends early, or any of the three
			// keywords does not match, so the caller sees no tokens consumed.
			cursor . c . Reset ( rootIndex ) ;
			return null;
		}
	}
}
