/*
 * Extends the ANSI SQL parser with DB2 table factors and view clauses, using backtracking
 * recursive-descent rules over a token cursor. Each rule allocates a cursor on its fragment and
 * records the starting RootIndex. For every sub-rule it saves a point, then rolls back on failure
 * or calls Sync and Commit on success. It calls SyncParent before returning a node built by a
 * Create method. On failure a rule resets to the recorded start and returns null, which callers
 * test with MλIsFail. The overriding rules try DB2 forms first and fall back to the SqlParser
 * versions, so a DB2 shape wins whenever it matches.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Miberia.DB2.Sql.Ast;

namespace Miberia.DB2.Sql.Parser
{
	public partial class Db2Parser : SqlParser
	{

		/// <summary>
		/// Matches a name, the ANALYZE_TABLE token, an opening parenthesis, IMPLEMENTATION, a
		/// literal expression and a closing parenthesis in that fixed order, with no optional
		/// parts, and passes all six pieces to CreateAnalyzeTableFactor.
		/// </summary>
		protected virtual Db2AnalyzeTableFactor AnalyzeTableFactor(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int	p_4 = default(int);
			SqlName source___1041 = default(SqlName);
			SqlName outValue = default(SqlName);
			Token source___1042 = default(Token);
			Token source___1043 = default(Token);
			Token uOrObj___1044 = default(Token);
			SqlLiteralExpr source___1046 = default(SqlLiteralExpr);
			Token source___1047 = default(Token);
			
			if (s.MλAlloc(ref c))
			{
				// The start position is kept so the final Reset can undo every token consumed on a
				// path that fails partway.
				p_4 = c.c.RootIndex;
				// Saving before the sub-rule lets Rollback return to this token if Name does not
				// match.
				c.c.Save();
				var p_7 = this.Name(c.c.CreateFragment());
				if (p_7.MλIsFail())
				{
					c.c.Rollback();
				}
				else {
					c.c.Sync();
					c.c.Commit();
					source___1041 = p_7;
					outValue = source___1041;
					// When MoveNext finds no further token, control falls to the shared failure
					// exit without any MλFailed report.
					if (c.c.MoveNext())
					{
						if (
						!(c.c.Value!=null && c.c.Value.MλMatch(Tokens._ANALYZE_TABLE, this)))
						{
							this.MλFailed(c.c.Value);
						}
						else {
							this.MλMatched(c.c.Value);
							source___1042 = c.c.Value;
							if (c.c.MoveNext())
							{
								if (
								!(c.c.Value!=null && c.c.Value.MλMatch(Tokens._LPAR, this)))
								{
									this.MλFailed(c.c.Value);
								}
								else {
									this.MλMatched(c.c.Value);
									source___1043 = c.c.Value;
									if (c.c.MoveNext())
									{
										if (
										!(c.c.Value!=null && c.c.Value.MλMatch(Tokens._IMPLEMENTATION, this)))
										{
											this.MλFailed(c.c.Value);
										}
										else {
											this.MλMatched(c.c.Value);
											uOrObj___1044 = c.c.Value;
											c.c.Save();
											var p_51 = this.LiteralExpression(c.c.CreateFragment());
											if (p_51.MλIsFail())
											{
												c.c.Rollback();
											}
											else {
												c.c.Sync();
												c.c.Commit();
												// LiteralExpression may return a broader node type,
												// and only an SqlLiteralExpr is accepted here. Any
												// other result reaches the failure Reset even though
												// the literal was already committed.
												var case_53 = p_51 as SqlLiteralExpr;
												if (case_53 != null)
												{
													source___1046 = case_53;
													if (c.c.MoveNext())
													{
														if (
														!(c.c.Value!=null && c.c.Value.MλMatch(Tokens._RPAR, this)))
														{
															this.MλFailed(c.c.Value);
														}
														else {
															this.MλMatched(c.c.Value);
															source___1047 = c.c.Value;
															// SyncParent hands the consumed position back to the
															// caller's cursor before the node is built.
															c.c.SyncParent();
															return this.CreateAnalyzeTableFactor(source___1041, source___1042, source___1043, uOrObj___1044, source___1046, source___1047);
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			
			// failed
			c.c.Reset(p_4);

			// nothing matched
			return null;
		}



		/// <summary>
		/// <![CDATA[
		/// TableFactorElements =	ExternalTableReference
		/// 						| AnalyzeTableFactor
		/// 						|TableFunctionReference
		/// 						| NestedTableExpression
		/// 						| base.TableFactorElements ;
		/// ]]>
		/// </summary>
		// This is declared as "protected override" since this class inherits from SqlParser.
		protected override SqlTableFactor TableFactorElements(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int	p_4 = default(int);
			Db2ExternalTableReference source___1048 = default(Db2ExternalTableReference);

			// Alternatives are tried in this fixed order and the first success is returned. Input
			// that both ExternalTableReference and a later rule could match is always parsed as an
			// external table reference. Each failed attempt resets to RootIndex, so the next
			// alternative starts on the same token.
			if (s.MλAlloc(ref c))
			{
				p_4 = c.c.RootIndex;
				c.c.Save();
				var p_9 = this.ExternalTableReference(c.c.CreateFragment());
				if (p_9.MλIsFail())
				{
					c.c.Rollback();
				}
				else {
					c.c.Sync();
					c.c.Commit();
					source___1048 = p_9;
					c.c.SyncParent();
					return source___1048;
				}
			}
			
			// failed
			c.c.Reset(p_4);

			if (s.MλAlloc(ref c))
			{
				Db2AnalyzeTableFactor source___1049 = default(Db2AnalyzeTableFactor);

				p_4 = c.c.RootIndex;
				c.c.Save();
				var p_27 = this.AnalyzeTableFactor(c.c.CreateFragment());
				if (p_27.MλIsFail())
				{
					c.c.Rollback();
				}
				else {
					c.c.Sync();
					c.c.Commit();
					source___1049 = p_27;
					c.c.SyncParent();
					return source___1049;
				}
			}
			
			// failed
			c.c.Reset(p_4);

			if (s.MλAlloc(ref c))
			{
				Db2TableFunctionReference source___1051 = default(Db2TableFunctionReference);

				p_4 = c.c.RootIndex;
				c.c.Save();
				var p_44 = this.TableFunctionReference(c.c.CreateFragment());
				if (p_44.MλIsFail())
				{
					c.c.Rollback();
				}
				else {
					c.c.Sync();
					c.c.Commit();
					source___1051 = p_44;
					c.c.SyncParent();
					return source___1051;
				}
			}
			
			// failed
			c.c.Reset(p_4);

			if (s.MλAlloc(ref c))
			{
				Db2NestedTableExpression source___1056 = default(Db2NestedTableExpression);

				p_4 = c.c.RootIndex;
				c.c.Save();
				var p_61 = this.NestedTableExpression(c.c.CreateFragment());
				if (p_61.MλIsFail())
				{
					c.c.Rollback();
				}
				else {
					c.c.Sync();
					c.c.Commit();
					source___1056 = p_61;
					c.c.SyncParent();
					return source___1056;
				}
			}
			
			// failed
			c.c.Reset(p_4);
			// The base rule runs only after all four DB2 forms fail, and it receives the original
			// fragment s.
			return base.TableFactorElements(s);
		}


		/// <summary>
		/// Matches EXTERNAL, a function name, an optional AS, an optional alias name and a table
		/// contents source. After that come USING and a parenthesised list of one or more importing
		/// options. The two optional parts are handled by retrying different combinations.
		/// </summary>
		protected virtual Db2ExternalTableReference ExternalTableReference(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			// Backtracking flags. Bit 1 means at least one importing option was read in the
			// current attempt, bit 2 means AS has been given up, and bit 4 means the alias has
			// been given up.
			uint	p_4 = default(uint);
			int	p_9 = default(int);
			Token outKeyExternalToken = default(Token);
			SqlName source___1052 = default(SqlName);
			SqlName outSqlFunction = default(SqlName);
			Token outAs = default(Token);
			SqlName source___1053 = default(SqlName);
			SqlName outSqlFunctionAlias = default(SqlName);
			ISqlTableContentsSource source___1054 = default(ISqlTableContentsSource);
			ISqlTableContentsSource outSourceTable = default(ISqlTableContentsSource);
			Token outKeyUsingToken = default(Token);
			Token outOpenParan = default(Token);
			Db2ImportingOption source___1055 = default(Db2ImportingOption);
			IList<Db2ImportingOption> outImportingOption = default(IList<Db2ImportingOption>);
			Token outClosedParan = default(Token);
			// Values restored when an optional part is dropped, so a token matched in a failed
			// attempt does not leak into the built node.
			Token backOutAs = outAs;
			SqlName backOutSqlFunctionAlias = outSqlFunctionAlias;
			bool backtrack = false;
			bool tryAlias = true;

			if (!s.MλAlloc(ref c))
			{
				// No cursor could be allocated, so nothing was consumed and there is nothing to
				// reset.
				return null;
			}
			else {
				p_9 = c.c.RootIndex;
				if (!c.c.MoveNext())
				{
					// Each early exit resets to the start so the caller's next alternative sees
					// the same tokens.
					c.c.Reset(p_9);
					return null;
				}
				if (!(c.c.Value!=null && c.c.Value.MλMatch(Tokens._EXTERNAL, this)))
				{
					this.MλFailed(c.c.Value);
					c.c.Reset(p_9);
					return null;
				}
				this.MλMatched(c.c.Value);
				outKeyExternalToken = c.c.Value;
				c.c.Save();
				var p_42 = this.Name(c.c.CreateFragment());
				if (p_42.MλIsFail())
				{
					c.c.Rollback();
					c.c.Reset(p_9);
					return null;
				}
				c.c.Sync();
				c.c.Commit();
				source___1052 = p_42;
				outSqlFunction = source___1052;
				// Clearing bit 4 means the first attempt includes an alias.
				p_4 &= 0xfffffffbU;
				backOutSqlFunctionAlias = outSqlFunctionAlias;
				// Save point before AS. The Restore and Rollback calls in the retry loop both
				// return the cursor to this token.
				c.c.Save();
				if (!c.c.MoveNext())
				{
					// No token follows the function name, so AS is treated as already absent.
					p_4 |= 2U;
				}
				else {
					p_4 &= 0xfffffffdU;
					backOutAs = outAs;
					if (!(c.c.Value!=null && c.c.Value.MλMatch(Tokens._AS, this)))
					{
						this.MλFailed(c.c.Value);
						// A token other than AS starts the loop in retry mode. Its first pass
						// drops AS, and that same token is then tried as the alias.
						backtrack = true;
					}
					else {
						this.MλMatched(c.c.Value);
						outAs = c.c.Value;
					}
				}
			}

			while (true)
			{
				// Retries follow a fixed order: AS with alias, then alias without AS, then
				// neither. For example, in EXTERNAL f x src, AS fails on x, Restore rewinds to x,
				// and x is read as the alias.
				if (backtrack)
				{
					backtrack = false;
					if ((p_4 & 2) == 0x0)
					{
						c.c.Restore();
						p_4 |= 2;
						outAs = backOutAs;
						tryAlias = true;
					}
					else {
						// Once AS is dropped, the save point before AS is rolled back and the
						// alias is dropped as well. If the alias was already dropped, every
						// combination has failed and the loop ends.
						c.c.Rollback();
						if ((p_4 & 4) == 0x0)
						{
							p_4 |= 4;
							outSqlFunctionAlias = backOutSqlFunctionAlias;
							tryAlias = false;
						}
						else {
							break;
						}
					}
				}

				if (tryAlias)
				{
					c.c.Save();
					var p_65 = this.Name(c.c.CreateFragment());
					if (p_65.MλIsFail())
					{
						c.c.Rollback();
						// An alias that fails to parse moves straight to the next combination
						// without trying the table source.
						backtrack = true;
						continue;
					}
					c.c.Sync();
					c.c.Commit();
					source___1053 = p_65;
					outSqlFunctionAlias = source___1053;
				}

				c.c.Save();
				var p_72 = this.TableContentsSource(c.c.CreateFragment());
				if (p_72.MλIsFail())
				{
					c.c.Rollback();
				}
				else {
					c.c.Sync();
					c.c.Commit();
					source___1054 = p_72;
					outSourceTable = source___1054;
					if (c.c.MoveNext())
					{
						if (
						!(c.c.Value!=null && c.c.Value.MλMatch(Tokens._USING, this)))
						{
							this.MλFailed(c.c.Value);
						}
						else {
							this.MλMatched(c.c.Value);
							outKeyUsingToken = c.c.Value;
							if (c.c.MoveNext())
							{
								if (
								!(c.c.Value!=null && c.c.Value.MλMatch(Tokens._LPAR, this)))
								{
									this.MλFailed(c.c.Value);
								}
								else {
									this.MλMatched(c.c.Value);
									outOpenParan = c.c.Value;
									// Bit 1 is cleared on each attempt so options read in an
									// earlier, failed attempt do not satisfy the one-or-more rule.
									p_4 &= 0xfffffffeU;
									var p_6 = outImportingOption == null ? 0 : outImportingOption.Count;
									// Reads options until one fails to parse. That last attempt is
									// rolled back, so the closing parenthesis is the next token.
									while (true)
									{
										c.c.Save();
										var p_97 = this.ImportingOptionWithSeparator(c.c.CreateFragment());
										if (p_97.MλIsFail())
										{
											c.c.Rollback();
											break;
										}
										c.c.Sync();
										c.c.Commit();
										source___1055 = p_97;
										Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref outImportingOption, source___1055);
										p_4 |= 1U;
										p_6 = outImportingOption == null ? 0 : outImportingOption.Count;
									}
									// Empty parentheses fail here, because bit 1 is set only after
									// a successful option.
									if ((p_4 & 1) != 0x0)
									{
										// Cuts the list to p_6, the count taken after the last
										// successful option.
										outImportingOption.SetLength(p_6);
										if (c.c.MoveNext())
										{
											if (
											!(c.c.Value!=null && c.c.Value.MλMatch(Tokens._RPAR, this)))
											{
												this.MλFailed(c.c.Value);
											}
											else {
												this.MλMatched(c.c.Value);
												outClosedParan = c.c.Value;
												c.c.SyncParent();
												return this.CreateExternalTableReference(outKeyExternalToken, outSqlFunction, outAs, outSqlFunctionAlias, outSourceTable, outKeyUsingToken, outOpenParan, outImportingOption, outClosedParan);
											}
										}
									}
								}
							}
						}
					}
				}

				// A failure after the alias step tries the next combination. When the no-alias
				// form was the one that just failed, the rule gives up instead.
				if ((p_4 & 4) != 0x0)
				{
					break;
				}
				backtrack = true;
			}

			// failed
			c.c.Reset(p_9);

			// nothing matched
			return null;
		}

		protected override ISqlViewOption ViewOptions(in Fragment<Token> s, bool enableRecovery)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int	nextPos = default(int);

			// The DB2 row movement clause is tried first. enableRecovery reaches only the base
			// rule, and the cursor is reset to the start before falling back.
			if (s.MλAlloc(ref c))
			{
				nextPos = c.c.RootIndex;
				c.c.Save();
				var p_8 = this.Db2WithRowMovement(c.c.CreateFragment());
				if (p_8.MλIsFail())
				{
					c.c.Rollback();
				}
				else {
					c.c.Sync();
					c.c.Commit();
					var matchWithRowMovement = p_8;
					c.c.SyncParent();
					return matchWithRowMovement;
				}
			}
			// failed
			c.c.Reset(nextPos);
			return base.ViewOptions(s, enableRecovery);

		}

		protected override ISqlViewSpecification ViewSpecification(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int	nextPos = default(int);

			// The DB2 OF form is tried before the base view specification. A failed attempt resets
			// the cursor, so the base rule starts from the same token.
			if (s.MλAlloc(ref c))
			{
				nextPos = c.c.RootIndex;
				c.c.Save();
				var p_8 = this.OfTypeViewDefinition(c.c.CreateFragment());
				if (p_8.MλIsFail())
				{
					c.c.Rollback();
				}
				else {
					c.c.Sync();
					c.c.Commit();
					var match = p_8;
					c.c.SyncParent();
					return match;
				}
			}
			// failed
			c.c.Reset(nextPos);
			return base.ViewSpecification(s);

		}

		/// <summary>
		/// Matches OF, a name and a view definition in sequence. Any missing piece resets to the
		/// start and returns null.
		/// </summary>
		protected virtual Db2OfTypeViewDefinition OfTypeViewDefinition(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int	p_4 = default(int);
			Token ofToken = default(Token);
			SqlName source___1057 = default(SqlName);
			SqlName sqlFunction = default(SqlName);
			Db2ViewDefinition source___1058 = default(Db2ViewDefinition);
			Db2ViewDefinition viewDefinition = default(Db2ViewDefinition);

			if (s.MλAlloc(ref c))
			{
				p_4 = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (
					!(c.c.Value!=null && c.c.Value.MλMatch(Tokens._OF, this)))
					{
						this.MλFailed(c.c.Value);
					}
					else {
						this.MλMatched(c.c.Value);
						ofToken = c.c.Value;
						c.c.Save();
						var p_31 = this.Name(c.c.CreateFragment());
						if (p_31.MλIsFail())
						{
							c.c.Rollback();
						}
						else {
							c.c.Sync();
							c.c.Commit();
							source___1057 = p_31;
							sqlFunction = source___1057;
							c.c.Save();
							var p_55 = this.ViewDefinition(c.c.CreateFragment());
							if (p_55.MλIsFail())
							{
								c.c.Rollback();
							}
							else {
								c.c.Sync();
								c.c.Commit();
								source___1058 = p_55;
								viewDefinition = source___1058;
								c.c.SyncParent();
								return this.CreateDb2OfTypeViewDefinition(ofToken, sqlFunction, viewDefinition);
							}
						}
					}
				}
			}

			// failed
			c.c.Reset(p_4);

			// nothing matched
			return null;
		}

		/// <summary>
		/// <![CDATA[
		/// ViewDefinition=	RootViewDefinition
		/// 				| SubViewDefinition;
		/// ]]>
		/// </summary>
		protected virtual Db2ViewDefinition ViewDefinition(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int	p_4 = default(int);
			Db2RootViewDefinition source___1059 = default(Db2RootViewDefinition);
			Db2RootViewDefinition rootViewDefinition = default(Db2RootViewDefinition);

			// The root form is tried before the sub-view form, so input matching both is parsed as
			// a root view definition. Each failure resets to RootIndex before the next attempt.
			if (s.MλAlloc(ref c))
			{
				p_4 = c.c.RootIndex;
				c.c.Save();
				var p_7 = this.RootViewDefinition(c.c.CreateFragment());
				if (p_7.MλIsFail())
				{
					c.c.Rollback();
				}
				else {
					c.c.Sync();
					c.c.Commit();
					source___1059 = p_7;
					rootViewDefinition = source___1059;
					c.c.SyncParent();
					return rootViewDefinition;
				}
			}
			
			// failed
			c.c.Reset(p_4);

			if (s.MλAlloc(ref c))
			{
				Db2SubViewDefinition source___1060 = default(Db2SubViewDefinition);
				Db2SubViewDefinition subViewDefinition = default(Db2SubViewDefinition);

				p_4 = c.c.RootIndex;
				c.c.Save();
				var p_28 = this.SubViewDefinition(c.c.CreateFragment());
				if (p_28.MλIsFail())
				{
					c.c.Rollback();
				}
				else {
					c.c.Sync();
					c.c.Commit();
					source___1060 = p_28;
					subViewDefinition = source___1060;
					c.c.SyncParent();
					return subViewDefinition;
				}
			}
			
			// failed
			c.c.Reset(p_4);

			// nothing matched
			return null;
		}

	}
}
