/*
 * Parses token fragments into Spark SQL syntax nodes: WITH database properties, the options and
 * header of a create-database/schema statement, SET statements with plain or parenthesised
 * assignments, and widget statements. Each method binds a cursor to its fragment with MλAlloc and
 * records RootIndex. It then runs its steps in order, calling a sub-rule inside a
 * Save/CreateFragment bracket that ends in Rollback on failure or Sync and Commit on success. On
 * success it calls SyncParent and a Create… factory; otherwise it calls Reset back to the recorded
 * index and returns null. Optional parts are tracked as bits in a mask, so after a later step
 * fails each optional part is dropped once and matching resumes after it.
 */
using Zenletia.Matchine.Runtime.Collections;
using System;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using System.Collections.Immutable;
using Matcher = Zenletia.Matchine.Runtime.Matcher;
using Coco = Zenletia.Parsers.Coco;
namespace Snowflake.CodeModeling.Spark.Sql.Parser
{
	public partial class SparkParser : Miberia.AnsiSql.Parser.SqlParser
	{
		/// <summary>
		/// Succeeds only when the first token is WITH and DatabaseProperties then matches the rest.
		/// The WITH token and the properties node both go to CreateWithDatabaseProperties.
		/// </summary>
		protected virtual Snowflake.CodeModeling.Spark.Sql.AST.SparkWithDatabaseProperties WithDatabaseProperties(in Zenletia.Matchine.Runtime.Collections.Fragment<Coco.Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Coco.Token>);
			var λ00110 = 0;
			Coco.Token token1 = null;
			Snowflake.CodeModeling.Spark.Sql.AST.SparkDatabaseProperties props3 = null;

			{
				if (s.MλAlloc(ref c))
				{
					// Every failure path below falls through to Reset with this index, so a failed
					// attempt leaves the cursor where it started.
					λ00110 = c.c.RootIndex;
					if (c.c.MoveNext())
					{
						// If the current token is null, it counts as a match only when the
						// expected token constant is also null. Otherwise the token's own MλMatch
						// decides. Either result is reported through MλFailed or MλMatched.
						if (!(c.c.Value == null ? Miberia.AnsiSql.Parser.Tokens._WITH == null : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))))
							MλFailed(c.c.Value);
						else
						{
							MλMatched(c.c.Value);
							token1 = c.c.Value;
							c.c.Save();
							var λ00115 = c.c.CreateFragment();
							Snowflake.CodeModeling.Spark.Sql.AST.SparkDatabaseProperties λ00118 = DatabaseProperties(in λ00115);
							// A failed sub-parse is rolled back, and control drops to the Reset
							// after the if-blocks.
							if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(λ00118))
								c.c.Rollback();
							else
							{
								c.c.Sync();
								c.c.Commit();
								props3 = λ00118;
								goto λ00130;
							}
						}
					}
				}
				// Reached by every failure path: a missing token, the wrong keyword, or failed
				// properties.
				c.c.Reset(λ00110);
				goto λ00132;
			}
		λ00130:;
			{
				// SyncParent runs before the factory call on every success path in this file.
				c.c.SyncParent();
				return CreateWithDatabaseProperties(token1, props3);
			}
		λ00132:;

			return null;
		}
		/// <summary>
		/// Tries the three option forms in a fixed order (comment, then location, then WITH
		/// properties) and returns the first that is not a failure, typed as the shared option
		/// interface. Each attempt calls MλAlloc again and reuses the same cursor and start index.
		/// After all three fail, null is returned.
		/// </summary>
		protected virtual Snowflake.CodeModeling.Spark.Sql.AST.ISparkCreateDbSchemaOption DatabaseSchemaOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Coco.Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Coco.Token>);
			var λ00134 = 0;
			Snowflake.CodeModeling.Spark.Sql.AST.SparkCreateDbSchemaComment n0 = null;
			Snowflake.CodeModeling.Spark.Sql.AST.SparkLocation n2 = null;
			Snowflake.CodeModeling.Spark.Sql.AST.SparkWithDatabaseProperties r0 = null;

			/* Try seq */
			{
				if (s.MλAlloc(ref c))
				{
					λ00134 = c.c.RootIndex;
					c.c.Save();
					var λ00137 = c.c.CreateFragment();
					Snowflake.CodeModeling.Spark.Sql.AST.SparkCreateDbSchemaComment λ00140 = CreateDbSchemaComment(in λ00137);
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(λ00140))
						c.c.Rollback();
					else
					{
						c.c.Sync();
						c.c.Commit();
						n0 = λ00140;
						goto λ00153;
					}
				}
				// Resets to the start so the next alternative sees the same tokens as this one
				// did.
				c.c.Reset(λ00134);
				goto λ00154;
			}
		λ00153:;
			{
				c.c.SyncParent();
				return n0;
			}
		λ00154:;

			/* Try seq */
			{
				if (s.MλAlloc(ref c))
				{
					λ00134 = c.c.RootIndex;
					c.c.Save();
					var λ00158 = c.c.CreateFragment();
					Snowflake.CodeModeling.Spark.Sql.AST.SparkLocation λ00161 = Location(in λ00158);
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(λ00161))
						c.c.Rollback();
					else
					{
						c.c.Sync();
						c.c.Commit();
						n2 = λ00161;
						goto λ00174;
					}
				}
				// After the location form fails, the WITH-properties form is tried from the same
				// start position.
				c.c.Reset(λ00134);
				goto λ00175;
			}
		λ00174:;
			{
				c.c.SyncParent();
				return n2;
			}
		λ00175:;

			/* Try seq */
			{
				if (s.MλAlloc(ref c))
				{
					λ00134 = c.c.RootIndex;
					c.c.Save();
					var λ00179 = c.c.CreateFragment();
					Snowflake.CodeModeling.Spark.Sql.AST.SparkWithDatabaseProperties λ00182 = WithDatabaseProperties(in λ00179);
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(λ00182))
						c.c.Rollback();
					else
					{
						c.c.Sync();
						c.c.Commit();
						r0 = λ00182;
						goto λ00195;
					}
				}
				c.c.Reset(λ00134);
				goto λ00196;
			}
		λ00195:;
			{
				c.c.SyncParent();
				return r0;
			}
		λ00196:;
			// Null is the failure value that CreateDatabaseSchema's options loop checks for to end
			// the list.
			return null;
		}
		/// <summary>
		/// Wraps a comment clause from the base Comment rule in a Spark schema-option node. Comment
		/// takes its fragment by ref, unlike the Spark rules here, which take it by in.
		/// </summary>
		protected Snowflake.CodeModeling.Spark.Sql.AST.SparkCreateDbSchemaComment CreateDbSchemaComment(in Zenletia.Matchine.Runtime.Collections.Fragment<Coco.Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Coco.Token>);
			var λ00199 = 0;
			Miberia.AnsiSql.AST.SqlCommentClause λ00198 = null;

			{
				if (s.MλAlloc(ref c))
				{
					λ00199 = c.c.RootIndex;
					c.c.Save();
					var λ00202 = c.c.CreateFragment();
					Miberia.AnsiSql.AST.SqlCommentClause λ00205 = Comment(ref λ00202);
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(λ00205))
						c.c.Rollback();
					else
					{
						c.c.Sync();
						c.c.Commit();
						λ00198 = λ00205;
						goto λ00219;
					}
				}
				c.c.Reset(λ00199);
				goto λ00220;
			}
		λ00219:;
			{
				c.c.SyncParent();
				return CreateCreateDbSchemaComment(λ00198);
			}
		λ00220:;
			return null;
		}
		/// <summary>
		/// Parses the schema keyword, an optional IF NOT EXISTS, a name, and zero or more options,
		/// passing the caller's ct token through to the factory. If the keyword matches but a later
		/// step fails, TryRecover with CreateDbSchemaRecovery is attempted instead of returning
		/// null at once.
		/// </summary>
		protected virtual Snowflake.CodeModeling.Spark.Sql.AST.SparkCreateDatabaseSchema CreateDatabaseSchema(
			Coco.Token ct,
			in Zenletia.Matchine.Runtime.Collections.Fragment<Coco.Token> s)
		{
			var try1 = false;
			global::Zenletia.Matchine.Runtime.CursorForFragment<Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Coco.Token>);
			uint mask2 = 0u;
			var λ00222 = 0;
			Snowflake.CodeModeling.Spark.Sql.AST.SparkDatabaseSchemaKeyword λ00225 = default(Snowflake.CodeModeling.Spark.Sql.AST.SparkDatabaseSchemaKeyword);
			Miberia.AnsiSql.AST.SqlIfNotExists λ00226 = default(Miberia.AnsiSql.AST.SqlIfNotExists);
			Miberia.AnsiSql.AST.SqlIfNotExists λ00227 = default(Miberia.AnsiSql.AST.SqlIfNotExists);
			Miberia.AnsiSql.AST.SqlName λ00228 = default(Miberia.AnsiSql.AST.SqlName);
			Miberia.AnsiSql.AST.SqlName λ00229 = default(Miberia.AnsiSql.AST.SqlName);
			System.Collections.Generic.IList<Snowflake.CodeModeling.Spark.Sql.AST.ISparkCreateDbSchemaOption> λ00230 = default(System.Collections.Generic.IList<Snowflake.CodeModeling.Spark.Sql.AST.ISparkCreateDbSchemaOption>);
			int λ00231 = default(int);
			Miberia.AnsiSql.AST.SqlIfNotExists l0101 = λ00227;

			{
				if (s.MλAlloc(ref c))
				{
					λ00222 = c.c.RootIndex;
					c.c.Save();
					var λ00234 = c.c.CreateFragment();
					// If the keyword fails, control goes to λ00921 while try1 is still false, so
					// no recovery is tried and the result is null.
					λ00225 = DatabaseSchemaKeyword(in λ00234);
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(λ00225))
					{
						c.c.Rollback();
						goto λ00921;
					}
					c.c.Sync();
					c.c.Commit();
					{
						// λ00239 is fixed at 1, so try1 becomes true and the jump never runs. From
						// here on, any failure leads to recovery.
						var λ00239 = 1;
						try1 = λ00239 == 0 ? false : true;
						if (λ00239 == 0) goto λ00921;
					}
					c.c.Save();
					// Masking with 4294967294u clears bit 1, which marks IF NOT EXISTS as not yet
					// skipped. l0101 keeps the value that λ00227 is restored to if it is skipped.
					mask2 = mask2 & 4294967294u;
					l0101 = λ00227;
					c.c.Save();
					var λ00242 = c.c.CreateFragment();
					// Both a failed IfNotExists and a later failed Name jump to λ00926. There, the
					// first visit retries Name without the clause, and a second visit gives up.
					λ00226 = IfNotExists(ref λ00242);
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(λ00226))
					{
						c.c.Rollback();
						goto λ00926;
					}
					c.c.Sync();
					c.c.Commit();
					// λ00227 is the value handed to the factory. It is set only on success, and
					// λ00226 keeps the raw result.
					λ00227 = λ00226;
				λ00243:;
					c.c.Save();
					var λ00245 = c.c.CreateFragment();
					λ00228 = Name(ref λ00245);
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(λ00228))
					{
						c.c.Rollback();
						goto λ00926;
					}
					c.c.Sync();
					c.c.Commit();
					λ00229 = λ00228;
					// λ00231 records the option count before each attempt. For example, with two
					// options parsed, the third attempt fails and SetLength keeps exactly two.
					λ00231 = (λ00230 == null) ? 0 : λ00230.Count;
					Snowflake.CodeModeling.Spark.Sql.AST.ISparkCreateDbSchemaOption k0103;
				λ00238:;
					c.c.Save();
					var λ00250 = c.c.CreateFragment();
					// Options are read greedily in any order until DatabaseSchemaOption fails.
					// Repeats are accepted because no check is made for an option kind already
					// seen.
					k0103 = DatabaseSchemaOption(in λ00250);
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(k0103))
					{
						c.c.Rollback();
						goto λ00255;
					}
					c.c.Sync();
					c.c.Commit();
					// AddBinding takes the list by ref, so it can supply the list on the first
					// option. λ00230 starts as default and is filled only by this call.
					Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref λ00230, k0103);
					λ00231 = (λ00230 == null) ? 0 : λ00230.Count;
					goto λ00238;
				λ00255:;
					// Trims the list to the count saved after the last success, dropping anything
					// added by the failed attempt.
					Zenletia.Matchine.Runtime.MatcherOps.SetLength(λ00230, λ00231);
					goto λ00257;
				λ00926:;
					// Bit 1 ensures the IF NOT EXISTS skip happens at most once. After Restore,
					// Name is retried with λ00227 set back to l0101.
					if ((mask2 & 1u) == 0u)
					{
						mask2 = mask2 | 1u;
						c.c.Restore();
						λ00227 = l0101;
						goto λ00243;
					}
					// The retry without IF NOT EXISTS has also failed, so the whole header match
					// is abandoned.
					c.c.Rollback();
					goto λ00921;
				λ00257:;
					c.c.SyncParent();
					return CreateDatabaseSchema(
						ct,
						λ00225,
						λ00227,
						λ00229,
						λ00230);
				}
			λ00921:;
				c.c.Reset(λ00222);
			}
			// try1 is true only when the keyword has matched, so recovery runs only for statements
			// whose start was recognised.
			if (try1)
			{
				// If recovery also fails, the method falls through and returns null.
				Snowflake.CodeModeling.Spark.Sql.AST.SparkCreateDatabaseSchema λ00939 = base.TryRecover<Snowflake.CodeModeling.Spark.Sql.AST.SparkCreateDatabaseSchema>(in s, CreateDbSchemaRecovery, Snowflake.CodeModeling.Spark.Sql.AST.SparkCreateDatabaseSchema.Factory);
				if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(λ00939))
					return λ00939;
			}
			return null;
		}
		/// <summary>
		/// Requires SET followed by one or more SetItem entries separated by commas. The items go
		/// into λ00269 and the separator tokens into λ00270, and both lists reach
		/// CreateSetStatement together with the SET token.
		/// </summary>
		protected virtual Snowflake.CodeModeling.Spark.Sql.AST.SparkSetStatement SetStatement(in Zenletia.Matchine.Runtime.Collections.Fragment<Coco.Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Coco.Token>);
			var λ00263 = 0;
			Coco.Token token1 = null;
			System.Collections.Generic.IList<Snowflake.CodeModeling.Spark.Sql.AST.SparkSetItem> λ00269 = default(System.Collections.Generic.IList<Snowflake.CodeModeling.Spark.Sql.AST.SparkSetItem>);
			System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> λ00270 = default(System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token>);

			{
				if (s.MλAlloc(ref c))
				{
					λ00263 = c.c.RootIndex;
					if (c.c.MoveNext())
					{
						if (!(c.c.Value == null ? Miberia.AnsiSql.Parser.Tokens._SET == null : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SET, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))))
							MλFailed(c.c.Value);
						else
						{
							MλMatched(c.c.Value);
							token1 = c.c.Value;
							c.c.Save();
							var λ00268 = c.c.CreateFragment();
							// The bounds 1 and int.MaxValue mean a bare SET with no item fails the
							// whole statement.
							if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq<Snowflake.CodeModeling.Spark.Sql.AST.SparkSetItem, SparkParser>(this, ref λ00268, (SparkParser p, Zenletia.Matchine.Runtime.Collections.Fragment<Coco.Token> s2) => p.SetItem(in s2), Miberia.AnsiSql.Parser.Tokens._COMMA, ref λ00269, ref λ00270, false, 1, int.MaxValue)))
							{
								c.c.Sync();
								c.c.Commit();
								goto λ00283;
							}
							c.c.Rollback();
						}
					}
				}
				c.c.Reset(λ00263);
				goto λ00285;
			}
		λ00283:;
			{
				c.c.SyncParent();
				return CreateSetStatement(token1, λ00269, λ00270);
			}
		λ00285:;
			return null;
		}
		/// <summary>
		/// Tries the plain name = expression form before the parenthesised form.
		/// LocalVariableSetParen also accepts an input such as a = 1, so this order decides that
		/// such input becomes a SparkLocalVariableSet.
		/// </summary>
		protected virtual Snowflake.CodeModeling.Spark.Sql.AST.SparkSetItem SetItem(in Zenletia.Matchine.Runtime.Collections.Fragment<Coco.Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Coco.Token>);
			var λ00287 = 0;
			Snowflake.CodeModeling.Spark.Sql.AST.SparkLocalVariableSet n0 = null;
			Snowflake.CodeModeling.Spark.Sql.AST.SparkLocalVariableSetParen n2 = null;

			/* Try seq */
			{
				if (s.MλAlloc(ref c))
				{
					λ00287 = c.c.RootIndex;
					c.c.Save();
					var λ00290 = c.c.CreateFragment();
					Snowflake.CodeModeling.Spark.Sql.AST.SparkLocalVariableSet λ00293 = LocalVariableSet(in λ00290);
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(λ00293))
						c.c.Rollback();
					else
					{
						c.c.Sync();
						c.c.Commit();
						n0 = λ00293;
						goto λ00306;
					}
				}
				c.c.Reset(λ00287);
				goto λ00307;
			}
		λ00306:;
			{
				c.c.SyncParent();
				return n0;
			}
		λ00307:;

			/* Try seq */
			{
				// The parenthesised form is tried only after the plain form has failed from the
				// same start.
				if (s.MλAlloc(ref c))
				{
					λ00287 = c.c.RootIndex;
					c.c.Save();
					var λ00311 = c.c.CreateFragment();
					Snowflake.CodeModeling.Spark.Sql.AST.SparkLocalVariableSetParen λ00314 = LocalVariableSetParen(in λ00311);
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(λ00314))
						c.c.Rollback();
					else
					{
						c.c.Sync();
						c.c.Commit();
						n2 = λ00314;
						goto λ00327;
					}
				}
				c.c.Reset(λ00287);
				goto λ00328;
			}
		λ00327:;
			{
				c.c.SyncParent();
				return n2;
			}
		λ00328:;
			return null;
		}
		/// <summary>
		/// Requires a name, an = token and an expression, in that order. If any one is missing, the
		/// cursor is reset and null is returned, so no partial node is built.
		/// </summary>
		protected virtual Snowflake.CodeModeling.Spark.Sql.AST.SparkLocalVariableSet LocalVariableSet(in Zenletia.Matchine.Runtime.Collections.Fragment<Coco.Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Coco.Token>);
			var λ00330 = 0;
			Miberia.AnsiSql.AST.SqlName name1 = null;
			Coco.Token token2 = null;
			Miberia.AnsiSql.AST.SqlExpr value3 = null;

			{
				if (s.MλAlloc(ref c))
				{
					λ00330 = c.c.RootIndex;
					c.c.Save();
					var λ00333 = c.c.CreateFragment();
					Miberia.AnsiSql.AST.SqlName λ00336 = Name(ref λ00333);
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(λ00336))
						c.c.Rollback();
					else
					{
						c.c.Sync();
						c.c.Commit();
						name1 = λ00336;
						// The = token is read straight from the cursor after the name fragment has
						// been committed.
						if (c.c.MoveNext())
						{
							if (!(c.c.Value == null ? Miberia.AnsiSql.Parser.Tokens._EQ == null : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))))
								MλFailed(c.c.Value);
							else
							{
								MλMatched(c.c.Value);
								token2 = c.c.Value;
								c.c.Save();
								var λ00341 = c.c.CreateFragment();
								Miberia.AnsiSql.AST.SqlExpr λ00344 = Expression(ref λ00341);
								if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(λ00344))
									c.c.Rollback();
								else
								{
									c.c.Sync();
									c.c.Commit();
									value3 = λ00344;
									goto λ00358;
								}
							}
						}
					}
				}
				// Covers a failed name, a missing or wrong = token, and a failed expression.
				c.c.Reset(λ00330);
				goto λ00360;
			}
		λ00358:;
			{
				c.c.SyncParent();
				return CreateLocalVariableSet(name1, token2, value3);
			}
		λ00360:;
			return null;
		}
		/// <summary>
		/// Matches an optional (, a name list, an optional ), a required =, an optional (, one or
		/// more comma-separated expressions, and an optional ). Each bracket is optional on its
		/// own, independent of its partner. Mask bits 8, 4, 2 and 1 track these four brackets in
		/// order. For the input a = 1, the first ( fails and is skipped, ) fails on = and is
		/// skipped, the second ( fails on 1 and is skipped, and the list takes 1. With no token
		/// left, the final ) is skipped and the node is built with null bracket tokens.
		/// </summary>
		protected virtual Snowflake.CodeModeling.Spark.Sql.AST.SparkLocalVariableSetParen LocalVariableSetParen(in Zenletia.Matchine.Runtime.Collections.Fragment<Coco.Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Coco.Token>);
			var λ00362 = 0;

			/* Try seq */
			{
				// A set bit means that bracket has been skipped and must not be retried, which
				// limits backtracking to one skip per bracket.
				uint mask2 = 0u;
				if (s.MλAlloc(ref c))
				{
					λ00362 = c.c.RootIndex;
					Zenletia.Parsers.Coco.Token λ00365 = default(Zenletia.Parsers.Coco.Token);
					Miberia.AnsiSql.AST.SqlNameList λ00366 = default(Miberia.AnsiSql.AST.SqlNameList);
					Miberia.AnsiSql.AST.SqlNameList λ00367 = default(Miberia.AnsiSql.AST.SqlNameList);
					Zenletia.Parsers.Coco.Token λ00368 = default(Zenletia.Parsers.Coco.Token);
					Zenletia.Parsers.Coco.Token λ00369 = default(Zenletia.Parsers.Coco.Token);
					Zenletia.Parsers.Coco.Token λ00370 = default(Zenletia.Parsers.Coco.Token);
					System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlExpr> λ00371 = default(System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlExpr>);
					System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> λ00372 = default(System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token>);
					Zenletia.Parsers.Coco.Token λ00373 = default(Zenletia.Parsers.Coco.Token);
					Zenletia.Parsers.Coco.Token l0102 = λ00373;
					Zenletia.Parsers.Coco.Token l0103 = λ00370;
					Zenletia.Parsers.Coco.Token l0104 = λ00368;
					Zenletia.Parsers.Coco.Token l0105 = λ00365;
					// Running out of tokens marks the bracket as skipped right away, and parsing
					// continues with the name list.
					c.c.Save();
					if (!c.c.MoveNext())
					{
						mask2 = mask2 | 8u;
					}
					else
					{
						// Clears bit 8 before trying the token, so a later failure can return here
						// and retry without the (.
						mask2 = mask2 & 4294967287u;
						l0105 = λ00365;
						bool τ3;
						if (c.c.Value == null ? Miberia.AnsiSql.Parser.Tokens._LPAR == null : (τ3 = c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))))
						{
							MλMatched(c.c.Value);
							λ00365 = c.c.Value;
						}
						else
						{
							MλFailed(c.c.Value);
							goto λ01546;
						}
					}
				// A NameList failure goes to λ01546, which retries from here without the leading (
				// if it was matched.
				λ01552:;
					c.c.Save();
					var λ00376 = c.c.CreateFragment();
					λ00366 = NameList(ref λ00376);
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(λ00366))
					{
						c.c.Rollback();
						goto λ01546;
					}
					c.c.Sync();
					c.c.Commit();
					λ00367 = λ00366;
					c.c.Save();
					if (!c.c.MoveNext())
					{
						mask2 = mask2 | 4u;
					}
					else
					{
						mask2 = mask2 & 4294967291u;
						l0104 = λ00368;
						bool τ4;
						if (c.c.Value == null ? Miberia.AnsiSql.Parser.Tokens._RPAR == null : (τ4 = c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))))
						{
							MλMatched(c.c.Value);
							λ00368 = c.c.Value;
						}
						else
						{
							MλFailed(c.c.Value);
							goto λ01545;
						}
					}
				// The = is required: a missing or wrong token goes to λ01545, which first retries
				// without the closing ) around the names.
				λ01544:;
					if (!c.c.MoveNext())
					{ goto λ01545; }
					bool τ5;
					if (c.c.Value == null ? Miberia.AnsiSql.Parser.Tokens._EQ == null : (τ5 = c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))))
					{
						MλMatched(c.c.Value);
						λ00369 = c.c.Value;
					}
					else
					{
						MλFailed(c.c.Value);
						goto λ01545;
					}
					// The optional ( before the expression list. A mismatch goes to λ01534, which
					// retries the list without it.
					c.c.Save();
					if (!c.c.MoveNext())
					{
						mask2 = mask2 | 2u;
					}
					else
					{
						mask2 = mask2 & 4294967293u;
						l0103 = λ00370;
						bool τ6;
						if (c.c.Value == null ? Miberia.AnsiSql.Parser.Tokens._LPAR == null : (τ6 = c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))))
						{
							MλMatched(c.c.Value);
							λ00370 = c.c.Value;
						}
						else
						{
							MλFailed(c.c.Value);
							goto λ01534;
						}
					}
				λ01532:;
					c.c.Save();
					var λ00376b = c.c.CreateFragment();
					// The expressions go into λ00371 and their commas into λ00372. At least one
					// expression is needed, and a failure backtracks through the earlier optional
					// brackets.
					if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq<Miberia.AnsiSql.AST.SqlExpr, SparkParser>(this, ref λ00376b, (SparkParser p, Zenletia.Matchine.Runtime.Collections.Fragment<Coco.Token> s2) => p.Expression(ref s2), Miberia.AnsiSql.Parser.Tokens._COMMA, ref λ00371, ref λ00372, false, 1, int.MaxValue)))
					{
						c.c.Sync();
						c.c.Commit();
						c.c.Save();
						if (!c.c.MoveNext())
						{
							mask2 = mask2 | 1u;
							goto λ02062;
						}
						mask2 = mask2 & 4294967294u;
						l0102 = λ00373;
						bool τ3b;
						// A final token that is not ) does not fail the rule: λ01530 skips the
						// bracket and succeeds, leaving that token unconsumed.
						if (c.c.Value == null ? Miberia.AnsiSql.Parser.Tokens._RPAR == null : (τ3b = c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))))
						{
							MλMatched(c.c.Value);
							λ00373 = c.c.Value;
							goto λ02062;
						}
						MλFailed(c.c.Value);
						goto λ01530;
					}
					c.c.Rollback();
					goto λ01534;
				λ01530:;
					// Each handler below checks its own bit. If the bracket is not yet skipped, it
					// restores, marks it skipped, clears the stored token and resumes after that
					// bracket. Otherwise it rolls back and falls into the handler for the previous
					// optional bracket.
					if ((mask2 & 1u) == 0u)
					{
						c.c.Restore();
						mask2 = mask2 | 1u;
						λ00373 = l0102;
						goto λ02062;
					}
					c.c.Rollback();
				// Reached when the expression list fails or from λ01530. It retries the list
				// without the second (.
				λ01534:;
					if ((mask2 & 2u) == 0u)
					{
						c.c.Restore();
						mask2 = mask2 | 2u;
						λ00370 = l0103;
						goto λ01532;
					}
					c.c.Rollback();
				// Reached when the = is missing or wrong, or from λ01534. It retries the = without
				// the first ).
				λ01545:;
					if ((mask2 & 4u) == 0u)
					{
						c.c.Restore();
						mask2 = mask2 | 4u;
						λ00368 = l0104;
						goto λ01544;
					}
					c.c.Rollback();
				// Last handler in the chain. If the leading ( was already skipped, every option
				// has been tried and the rule fails.
				λ01546:;
					if ((mask2 & 8u) == 0u)
					{
						c.c.Restore();
						mask2 = mask2 | 8u;
						λ00365 = l0105;
						goto λ01552;
					}
					c.c.Rollback();
					goto λ01554;
				// All eight pieces go to the factory, and a skipped bracket arrives as its cleared
				// token value.
				λ02062:;
					c.c.SyncParent();
					return CreateLocalVariableSetParen(
						λ00365,
						λ00366,
						λ00368,
						λ00369,
						λ00370,
						λ00371,
						λ00372,
						λ00373);
				}
			λ01554:;
				c.c.Reset(λ00362);
			}

			return null;
		}
		/// <summary>
		/// Tries CreateWidget and then RemoveWidget from the same start, returning the first
		/// success as a SparkStat, or null when neither matches.
		/// </summary>
		protected Snowflake.CodeModeling.Spark.Sql.AST.SparkStat Widget(in Zenletia.Matchine.Runtime.Collections.Fragment<Coco.Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Coco.Token>);
			var λ00350 = 0;
			Snowflake.CodeModeling.Spark.Sql.AST.SparkCreateWidget n0 = null;
			Snowflake.CodeModeling.Spark.Sql.AST.SparkRemoveWidget n2 = null;

			/* Try seq */
			{
				if (s.MλAlloc(ref c))
				{
					λ00350 = c.c.RootIndex;
					c.c.Save();
					var λ00353 = c.c.CreateFragment();
					Snowflake.CodeModeling.Spark.Sql.AST.SparkCreateWidget λ00356 = CreateWidget(in λ00353);
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(λ00356))
						c.c.Rollback();
					else
					{
						c.c.Sync();
						c.c.Commit();
						n0 = λ00356;
						goto λ00363;
					}
				}
				c.c.Reset(λ00350);
				goto λ00364;
			}
		λ00363:;
			{
				c.c.SyncParent();
				return n0;
			}
		λ00364:;

			/* Try seq */
			{
				// Runs only when CreateWidget failed, so input accepted by both rules becomes a
				// create node.
				if (s.MλAlloc(ref c))
				{
					λ00350 = c.c.RootIndex;
					c.c.Save();
					var λ00368 = c.c.CreateFragment();
					Snowflake.CodeModeling.Spark.Sql.AST.SparkRemoveWidget λ00371 = RemoveWidget(in λ00368);
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(λ00371))
						c.c.Rollback();
					else
					{
						c.c.Sync();
						c.c.Commit();
						n2 = λ00371;
						goto λ00378;
					}
				}
				c.c.Reset(λ00350);
				goto λ00379;
			}
		λ00378:;
			{
				c.c.SyncParent();
				return n2;
			}
		// Null signals that neither widget form matched and the cursor is back at RootIndex.
		λ00379:;
			return null;
		}
	}


}
