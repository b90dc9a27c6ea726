/*
 * Extends the Pg parser with rules for model-binding documents, an ML function language clause, a
 * NONATOMIC option, pivot/unpivot table factor options, and a CREATE FUNCTION that tries an
 * ML-function form before the ordinary form. Every rule follows one pattern: MλAlloc opens a
 * cursor over the input fragment, RootIndex is recorded, and single tokens are checked with
 * MoveNext and MλMatch and reported through MλMatched or MλFailed. Sub-rules run on a fresh
 * fragment created after Save, followed by Rollback on failure or Sync and Commit on success. Full
 * success calls SyncParent and returns a node from a Create... factory. Any mismatch calls Reset
 * with the recorded index and returns default, and callers test results with MλIsFail or IsFail.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Parser;
using Miberia.RS.Sql.Ast;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

namespace Miberia.RS.Sql.Parser
{
	public partial class RSParser : PgParser
    {
		protected virtual RSModelBindingRoutineBody ModelBindingDocument(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Token> c;
			c = default;
			int l = 0;
			Token t = default;
			Token x = default;
			IList<RSModelBindingProperty> @as = default;
			IList<Token> at = default;
			Token by = default;
			Token ch = default;
			// l keeps the cursor's RootIndex so every failure path below can Reset to where this
			// rule began.
			if (s.MλAlloc(ref c))
			{
				l = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					// The null check makes a missing token count as a mismatch instead of calling
					// MλMatch on null.
					if (!
						(
							(
								(
									(
                                        c.c.Value != null
                                        ? c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(
											Miberia.AnsiSql.Parser.Tokens._DOUBLEDOLLARSIGN,
											this,
											default
											)
										: false
									)
								)
							)
						)
						)
					{
						this.MλFailed(c.c.Value);
					} else
					{
						this.MλMatched(c.c.Value);
						t = c.c.Value;
						if (c.c.MoveNext())
						{
							if (!
								(
									(
										(
											(
                                                c.c.Value != null
                                                ? c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(
													Miberia.AnsiSql.Parser.Tokens._LBRACE,
													this,
													default
													)
												: false
											)
										)
									)
								)
								)
							{
								this.MλFailed(c.c.Value);
							} else
							{
								this.MλMatched(c.c.Value);
								x = c.c.Value;
								c.c.Save();
								var ct = c.c.CreateFragment();
								// Seq needs at least one property (minimum 1, maximum
								// int.MaxValue) separated by _COMMA tokens, so "$$ { } $$" fails
								// here and takes the Rollback branch.
								if (!IsFail(Seq<RSModelBindingProperty, RSParser>(this, ref ct, (RSParser p, Zenletia.Matchine.Runtime.Collections.Fragment<Token> s2) => p.ModelBindingProperty(s2), Miberia.AnsiSql.Parser.Tokens._COMMA, ref @as, ref at, false, 1, int.MaxValue)))
								{
									// Sync and Commit follow only a successful sub-rule, mirroring
									// the Rollback on the failing path; every sub-rule call in
									// this file keeps this Save, fragment, then Rollback or
									// Sync-Commit order.
									c.c.Sync();
									c.c.Commit();
									if (c.c.MoveNext())
									{
										if (!
											(
												(
													(
														(
                                                            c.c.Value != null
                                                            ? c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(
																Miberia.AnsiSql.Parser.Tokens._RBRACE,
																this,
																default
																)
															: false
														)
													)
												)
											)
											)
										{
											this.MλFailed(c.c.Value);
										} else
										{
											this.MλMatched(c.c.Value);
											by = c.c.Value;
											if (c.c.MoveNext())
											{
												if (!
													(
														(
															(
																(
                                                                    c.c.Value != null
                                                                    ? c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(
																		Miberia.AnsiSql.Parser.Tokens._DOUBLEDOLLARSIGN,
																		this,
																		default
																		)
																	: false
																)
															)
														)
													)
													)
												{
													this.MλFailed(c.c.Value);
												} else
												{
													this.MλMatched(c.c.Value);
													ch = c.c.Value;
													// SyncParent is called only on the success path,
													// right before the node is built; failing paths skip
													// it and reach Reset instead.
													c.c.SyncParent();
													return CreateModelBindingDocument(t, x, @as, at, by, ch);
												}
											}
										}
									}
								}
								else
								{
									c.c.Rollback();
								}
							}
						}
					}
				}
			}
			// Every failure branch above falls through to here, so the cursor returns to the
			// rule's start index and default signals no match.
			c.c.Reset(l);
			return default;
		}
		/// <summary>
		/// Matches "name : literal". For "epochs: 10", t is the name, x the colon token and at the
		/// literal expression passed to CreateModelBindingProperty. The value must be a
		/// LiteralExpression result, so any other expression after the colon fails this property.
		/// </summary>
		protected virtual RSModelBindingProperty ModelBindingProperty(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Token> c;
			c = default;
			int l = 0;
			SqlName p = default;
			SqlName t = default;
			Token x = default;
			SqlExpr @as = default;
			SqlExpr at = default;
			if (s.MλAlloc(ref c))
			{
				l = c.c.RootIndex;
				c.c.Save();
				var ct = c.c.CreateFragment();
				// Name parses against its own fragment; on failure the cursor is rolled back and
				// the rule ends at the Reset below.
				if (((p = Name(ref ct)).MλIsFail()))
				{
					c.c.Rollback();
				} else
				{
					c.c.Sync();
					c.c.Commit();
					t = p;
					if (c.c.MoveNext())
					{
						if (!
							(
								(
									(
                                        c.c.Value != null
                                        ? c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(
											Miberia.AnsiSql.Parser.Tokens._COLON,
											this,
											default
											)
										: false
									)
								)
							)
							)
						{
							this.MλFailed(c.c.Value);
						} else
						{
							this.MλMatched(c.c.Value);
							x = c.c.Value;
							c.c.Save();
							var by = c.c.CreateFragment();
							if (((@as = LiteralExpression(ref by)).MλIsFail()))
							{
								c.c.Rollback();
							} else
							{
								c.c.Sync();
								c.c.Commit();
								at = @as;
								c.c.SyncParent();
								return CreateModelBindingProperty(t, x, at);
							}
						}
					}
				}
			}
			c.c.Reset(l);
			return default;
		}
		/// <summary>
		/// Matches "LANGUAGE ident", but accepts it only when IsMlFuncLanguageName approves the
		/// identifier token.
		/// </summary>
		protected virtual SqlLanguageClause MlFuncLanguageClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Token> c;
			c = default;
			int l = 0;
			Token p = default;
			Token t = default;
			if (s.MλAlloc(ref c))
			{
				l = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (!
						(
							(
								(
									(
                                        c.c.Value != null
                                        ? c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(
											Miberia.AnsiSql.Parser.Tokens._LANGUAGE,
											this,
											default
											)
										: false
									)
								)
							)
						)
						)
					{
						this.MλFailed(c.c.Value);
					} else
					{
						this.MλMatched(c.c.Value);
						p = c.c.Value;
						if (c.c.MoveNext())
						{
							if (!
								(
									(
										(
											(
                                                c.c.Value != null
                                                ? c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(
													Miberia.AnsiSql.Parser.Tokens._IDENT,
													this,
													default
													)
												: false
											)
										)
									)
								)
								)
							{
								this.MλFailed(c.c.Value);
							} else
							{
								this.MλMatched(c.c.Value);
								t = c.c.Value;
								// A syntactically valid clause whose identifier this check rejects
								// still fails: control reaches Reset and default is returned, so
								// the first alternative in CreateFunction fails and its second
								// alternative is tried.
								if (IsMlFuncLanguageName(t))
								{
									c.c.SyncParent();
									return CreateMlFuncLanguageClause(p, t);
								}
							}
						}
					}
				}
			}
			c.c.Reset(l);
			return default;
		}
		/// <summary>
		/// Single-token rule that succeeds only on Tokens._NONATOMIC and builds the result from
		/// that token with CreateNonatomicOption.
		/// </summary>
		protected virtual RSNonAtomic NonAtomicOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Token> c;
			c = default;
			int l = 0;
			Token p = default;
			if (s.MλAlloc(ref c))
			{
				l = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (!
						(
							(
								(
									(
                                        c.c.Value != null
                                        ? c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(
											Tokens._NONATOMIC,
											this,
											default
											)
										: false
									)
								)
							)
						)
						)
					{
						this.MλFailed(c.c.Value);
					} else
					{
						this.MλMatched(c.c.Value);
						p = c.c.Value;
						c.c.SyncParent();
						return CreateNonatomicOption(p);
					}
				}
			}
			c.c.Reset(l);
			return default;
		}
		/// <summary>
		/// Tries a pivot/unpivot body before the base parser's table factor options; only when
		/// PivotUnpivotBody fails is the cursor reset and the base rule run on the same input.
		/// </summary>
		protected override ISqlTableFactorOption TableFactorOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s, IList<ISqlTableFactorOption> options)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Token> c;
			c = default;
			int l = 0;
			RSPivotUnpivotBody p = default;
			RSPivotUnpivotBody t = default;
			if (s.MλAlloc(ref c))
			{
				l = c.c.RootIndex;
				c.c.Save();
				var x = c.c.CreateFragment();
				if (((p = PivotUnpivotBody(in x)).MλIsFail()))
				{
					c.c.Rollback();
				} else
				{
					c.c.Sync();
					c.c.Commit();
					t = p;
					c.c.SyncParent();
					return t;
				}
			}
			c.c.Reset(l);
			// options is used only here, so it reaches the base rule but plays no part in the
			// pivot/unpivot match above.
			return base.TableFactorOption(in s, options);
		}
		/// <summary>
		/// Tries three alternatives in order, each from start index p. First comes an ML-function
		/// definition ending in ModelBindingRoutineBody and MlFuncLanguageClause. Second is an
		/// ordinary definition with a RoutineBody between two runs of routine characteristics.
		/// Third, if an earlier attempt got past FunctionDefinitionStart, comes a recovery parse
		/// from a CREATE token. The first success is returned; if all fail the result is default.
		/// </summary>
		protected override SqlCreateFunction CreateFunction(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s, bool isNested)
		{
			// c becomes true once FunctionDefinitionStart matches in either of the first two
			// alternatives, and it stays true after their Resets.
			bool c = false;
			Zenletia.Matchine.Runtime.CursorForFragment<Token> l;
			l = default;
			int p = 0;
			SqlFunctionDefinitionStart t = default;
			SqlFunctionDefinitionStart x = default;
			SqlName @as = default;
			SqlName at = default;
			SqlParameterList by = default;
			SqlParameterList ch = default;
			SqlReturnsClause ct = default;
			SqlReturnsClause cu = default;
			ISqlRoutineCharacteristic cv = default;
			IList<ISqlRoutineCharacteristic> cw = default;
			SqlRoutineBody cx = default;
			SqlRoutineBody cy = default;
			SqlLanguageClause cz = default;
			SqlLanguageClause da = default;
			int db = default;
			
			Zenletia.Matchine.Runtime.Collections.Fragment<Token> dc;
			if (s.MλAlloc(ref l))
			{
				p = l.c.RootIndex;
				l.c.Save();
				dc = l.c.CreateFragment();
				if ((t = FunctionDefinitionStart(ref dc)).MλIsFail())
				{
					l.c.Rollback();
				} else
				{
					l.c.Sync();
					l.c.Commit();
					x = t;
					// The assignment always yields true, so this block always runs; its effect is
					// to set c before the rest of the definition is tried.
					if ((c = true))
					{
						l.c.Save();
						dc = l.c.CreateFragment();
						if ((@as = Name(ref dc)).MλIsFail())
						{
							l.c.Rollback();
						} else
						{
							l.c.Sync();
							l.c.Commit();
							at = @as;
							l.c.Save();
							dc = l.c.CreateFragment();
							if ((by = ParameterList(ref dc)).MλIsFail())
							{
								l.c.Rollback();
							} else
							{
								l.c.Sync();
								l.c.Commit();
								ch = by;
								l.c.Save();
								dc = l.c.CreateFragment();
								if ((ct = ReturnsClause(ref dc)).MλIsFail())
								{
									l.c.Rollback();
								} else
								{
									l.c.Sync();
									l.c.Commit();
									cu = ct;
									// db holds the list length after the last successful
									// characteristic; cw starts unset, so db begins at 0.
									db = (cw is null) ? 0 : (cw.Count);
									while (true)
									{
										l.c.Save();
										dc = l.c.CreateFragment();
										// Zero or more characteristics: each match is appended
										// with AddBinding, and the first failing attempt is rolled
										// back and ends the loop, so having no characteristics
										// never fails the rule.
										if ((cv = this.RoutineCharacteristics(ref dc)).MλIsFail())
										{
											l.c.Rollback();
											break;
										}
										l.c.Sync();
										l.c.Commit();
										Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref cw, cv);
										db = (cw is null) ? 0 : (cw.Count);
									}
									// SetLength receives the length recorded after the last
									// successful match in the loop.
									Zenletia.Matchine.Runtime.MatcherOps.SetLength(cw, db);
									l.c.Save();
									dc = l.c.CreateFragment();
									// Required in this alternative; when the body is not a
									// model-binding body this fails, and after the Reset below the
									// second alternative reparses from the start.
									if ((cx = ModelBindingRoutineBody(in dc)).MλIsFail())
									{
										l.c.Rollback();
									} else
									{
										l.c.Sync();
										l.c.Commit();
										cy = cx;
										l.c.Save();
										dc = l.c.CreateFragment();
										if ((cz = MlFuncLanguageClause(in dc)).MλIsFail())
										{
											l.c.Rollback();
										} else
										{
											l.c.Sync();
											l.c.Commit();
											da = cz;
											l.c.SyncParent();
											return CreateMlFuncFunctionDefinition(x, at, ch, cu, cw, cy, da);
										}
									}
								}
							}
						}
					}
				}
			}
			// Returns to p so the second alternative reparses the same prefix into fresh locals.
			l.c.Reset(p);
			SqlFunctionDefinitionStart dd = default;
			SqlFunctionDefinitionStart de = default;
			SqlName df = default;
			SqlName dg = default;
			SqlParameterList dh = default;
			SqlParameterList di = default;
			SqlReturnsClause dj = default;
			SqlReturnsClause dk = default;
			ISqlRoutineCharacteristic dl = default;
			IList<ISqlRoutineCharacteristic> dm = default;
			SqlRoutineBody dn = default;
			SqlRoutineBody @do = default;
			ISqlRoutineCharacteristic dp = default;
			IList<ISqlRoutineCharacteristic> dq = default;
			int dr = default;
			
			int ds = default;
			if (s.MλAlloc(ref l))
			{
				p = l.c.RootIndex;
				l.c.Save();
				dc = l.c.CreateFragment();
				if ((dd = FunctionDefinitionStart(ref dc)).MλIsFail())
				{
					l.c.Rollback();
				} else
				{
					l.c.Sync();
					l.c.Commit();
					de = dd;
					if ((c = true))
					{
						l.c.Save();
						dc = l.c.CreateFragment();
						if ((df = Name(ref dc)).MλIsFail())
						{
							l.c.Rollback();
						} else
						{
							l.c.Sync();
							l.c.Commit();
							dg = df;
							l.c.Save();
							dc = l.c.CreateFragment();
							if ((dh = ParameterList(ref dc)).MλIsFail())
							{
								l.c.Rollback();
							} else
							{
								l.c.Sync();
								l.c.Commit();
								di = dh;
								l.c.Save();
								dc = l.c.CreateFragment();
								if ((dj = ReturnsClause(ref dc)).MλIsFail())
								{
									l.c.Rollback();
								} else
								{
									l.c.Sync();
									l.c.Commit();
									dk = dj;
									ds = (dm is null) ? 0 : (dm.Count);
									while (true)
									{
										l.c.Save();
										dc = l.c.CreateFragment();
										if ((dl = this.RoutineCharacteristics(ref dc)).MλIsFail())
										{
											l.c.Rollback();
											break;
										}
										l.c.Sync();
										l.c.Commit();
										Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref dm, dl);
										ds = (dm is null) ? 0 : (dm.Count);
									}
									Zenletia.Matchine.Runtime.MatcherOps.SetLength(dm, ds);
									l.c.Save();
									dc = l.c.CreateFragment();
									if ((dn = RoutineBody(ref dc)).MλIsFail())
									{
										l.c.Rollback();
									} else
									{
										l.c.Sync();
										l.c.Commit();
										@do = dn;
										dr = (dq is null) ? 0 : (dq.Count);
										while (true)
										{
											l.c.Save();
											dc = l.c.CreateFragment();
											// Characteristics after the body use the overload
											// taking !isNested, so a nested definition passes
											// false and a top-level one passes true.
											if ((dp = this.RoutineCharacteristics(ref dc, !isNested)).MλIsFail())
											{
												l.c.Rollback();
												break;
											}
											l.c.Sync();
											l.c.Commit();
											Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref dq, dp);
											dr = (dq is null) ? 0 : (dq.Count);
										}
										Zenletia.Matchine.Runtime.MatcherOps.SetLength(dq, dr);
										l.c.SyncParent();
										// No dispatch clause is parsed in this alternative, so
										// null is passed in its place; dm and dq keep the
										// characteristics from before and after the body apart.
										return CreateFunctionDefinition(de, dg, di, dk, dm, (SqlDispatchClause)null, @do, dq);
									}
								}
							}
						}
					}
				}
			}
			l.c.Reset(p);
			Token dt = default;
			Miberia.Pg.Sql.Ast.PgCreateFunction du = default;
			Miberia.Pg.Sql.Ast.PgCreateFunction dv = default;
			// The recovery path runs only if some alternative matched FunctionDefinitionStart;
			// otherwise default is returned with no further parsing.
			if (c)
			{
				if (s.MλAlloc(ref l))
				{
					p = l.c.RootIndex;
					if (l.c.MoveNext())
					{
						if (!
							(
								(
									(
                                        l.c.Value != null
                                        ? l.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(
											Miberia.AnsiSql.Parser.Tokens._CREATE,
											this,
											default
											)
										: false
									)
								)
							)
							)
						{
							this.MλFailed(l.c.Value);
						} else
						{
							this.MλMatched(l.c.Value);
							dt = l.c.Value;
							l.c.Save();
							dc = l.c.CreateFragment();
							// TryRecover receives the CREATE token, the remaining fragment,
							// PgParser.CreateFunctionRecovery and the PgCreateFunction factory,
							// and its result becomes this rule's node when it does not fail.
							if ((du = TryRecover<Miberia.Pg.Sql.Ast.PgCreateFunction>(dt, ref dc, PgParser.CreateFunctionRecovery, Miberia.Pg.Sql.Ast.PgCreateFunction.Factory)).MλIsFail())
							{
								l.c.Rollback();
							} else
							{
								l.c.Sync();
								l.c.Commit();
								dv = du;
								l.c.SyncParent();
								return dv;
							}
						}
					}
				}
				// Reached when CREATE is missing or recovery fails; the cursor returns to the
				// start index before default is returned.
				l.c.Reset(p);
			}
			return default;
		}
    }
}
