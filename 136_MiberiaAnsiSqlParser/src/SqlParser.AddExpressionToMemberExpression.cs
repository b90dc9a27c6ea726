/*
 * Parses the operator-led tails of SQL expressions: each method takes an already-parsed left
 * operand l and a token fragment, matches the keywords or operators that follow, and passes the
 * matched tokens and operands to a Create… factory. Every right-hand operand comes from
 * UnaryExpression, and AddExpression calls MultiplicativeExpression so that * and / bind tighter
 * than additive operators. Backtracking uses the cursor's Save points: Commit keeps a step,
 * Rollback undoes it, and Restore rewinds for another alternative while the loop keeps going. Each
 * successful return calls SyncParent first. Each failed path calls Reset with the start index and
 * returns null, except MultiplicativeExpression, which returns l.
 */
namespace Miberia.AnsiSql.Parser {
	using Miberia.AnsiSql.AST;
	using global::Zenletia.Parsers.Coco;
	using global::Zenletia.Matchine.Runtime.Collections;
	using global::Zenletia.Matchine.Runtime.Matcher;
	using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;

    public partial class SqlParser : global::Zenletia.Common.Tools.Parser.BaseParser<SqlSource>, ISqlParser {
		#region AdditiveExpression

		/// <summary>
		/// Builds a left-associative chain. For l = a and the tokens "* 2 + b * c", the first
		/// multiplicative step gives (a*2). The loop then reads +, b and the continuation * c, and
		/// produces (a*2)+(b*c).
		/// </summary>
		protected virtual SqlExpr AddExpression(SqlExpr l, in Fragment<Token> s)
		{
			var c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Token>);

			int __bak6 = 0;
			SqlExpr r = null;
			Token @operator = null;
			Token operator2 = null;
			SqlExpr r2 = null;
			SqlExpr ead = null;
			SqlExpr ead2 = null;

			// If no cursor can be allocated from the fragment, control falls through to Reset and
			// the method returns null.
			if (s.MλAlloc(ref c))
			{
				__bak6 = c.c.RootIndex;
				c.c.Save();

				// Extends l with any leading * or / operands before the first additive operator is
				// looked for.
				r = this.MultiplicativeExpression(l, c.c.CreateFragment());

				if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlExpr>(r)) {
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					l = r;

					// Holds the last fully built state, which is copied back after the loop, so a
					// partly parsed iteration leaves l, r2 and operator2 as they were.
					var __ret0 = new { l, r = r2, op = operator2 };
					while (true)
					{
						// The first Save spans the whole iteration and the second covers a single
						// step. When a step fails, both are rolled back, which puts the cursor
						// back in front of the additive operator.
						c.c.Save();
						c.c.Save();

						@operator = this.AdditiveOperatorToken(c.c.CreateFragment());

						if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Token>(@operator)) {
							c.c.Rollback();
							c.c.Rollback();
							break;
						}
						c.c.Sync();
						c.c.Commit();
						operator2 = @operator;

						c.c.Save();

						ead = this.UnaryExpression(c.c.CreateFragment());

						if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlExpr>(ead)) {
							c.c.Rollback();
							c.c.Rollback();
							break;
						}
						c.c.Sync();
						c.c.Commit();
						r2 = ead;

						c.c.Save();

						// Gives the right operand its own multiplicative continuation, so "a + b *
						// c" becomes a + (b*c) rather than (a+b)*c.
						ead2 = this.MultiplicativeExpression(r2, c.c.CreateFragment());

						if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlExpr>(ead2)) {
							c.c.Rollback();
							c.c.Rollback();
							break;
						}
						c.c.Sync();
						c.c.Commit();
						r2 = ead2;

						// Folds into l, so "a - b + c" becomes (a-b)+c.
						var r3 = CreateGeneralAdditiveExpression(l,operator2,r2);

						// The step's Save point has already been committed, so only the
						// iteration's Save point is rolled back here.
						if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlExpr>(r3)) {
							c.c.Rollback();
							break;
						}
						c.c.Commit();
						l = r3;

						__ret0 = new { l, r = r2, op = operator2 };
					}

					l = __ret0.l;
					r2 = __ret0.r;
					operator2 = __ret0.op;

					c.c.SyncParent();

					return l;
				}
			}

			c.c.Reset(__bak6);

			return null;
		}

		#endregion AdditiveExpression

		#region MultiplicativeExpression

		/// <summary>
		/// Consumes zero or more "* operand" or "/ operand" pairs after l and folds them left to
		/// right. For "/ y * z" the result is ((l/y)*z). If no pair matches, the cursor is reset
		/// and l is returned unchanged.
		/// </summary>
		protected virtual SqlExpr MultiplicativeExpression(SqlExpr l, in Fragment<Token> s)
		{
			var c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Token>);

			uint __flags = 0;
			int __bak7 = 0;
			Token @operator = null;
			SqlExpr r = null;
			SqlExpr r2 = null;
			SqlExpr ead = null;

			if (s.MλAlloc(ref c))
			{
				__bak7 = c.c.RootIndex;
				// Bit 2 records that at least one product has been built. Bit 1 records that SLASH
				// has already been tried on the current operator token.
				__flags &= ~(uint)2;

				while (true)
				{
					c.c.Save();

					if (!c.c.MoveNext())
					{
						c.c.Rollback();
						break;
					}

					// Snapshot that is restored when no operator pair completes on this pass.
					var __ret1 = new { l, r = r2, oper = @operator };
					// Bit 1 is cleared for each new token, so SLASH is tried once per operator
					// position.
					__flags &= ~(uint)1;

					// TIMES is tested first; SLASH is only reached through the inner loop below.
					bool matched = !object.ReferenceEquals(null, c.c.Value) && c.c.Value.MλMatch<RObjectType>(AnsiTokens._TIMES, this, default(RObjectType));
					if (matched)
						this.MλMatched(c.c.Value);
					else
						this.MλFailed(c.c.Value);

					bool advanced = false;
					while (true)
					{
						if (matched)
						{
							@operator = c.c.Value;

							c.c.Save();

							r = this.UnaryExpression(c.c.CreateFragment());

							if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlExpr>(r)) {
								c.c.Rollback();
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								r2 = r;

								ead = CreateGeneralMultiplicativeExpression(l,@operator,r2);

								if (!global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlExpr>(ead))
								{
									l = ead;
									// A completed pair commits the Save point of this pass, and
									// advanced makes the outer loop read the next operator.
									__flags |= 2;
									c.c.Commit();
									advanced = true;
									break;
								}
							}
						}

						// Runs when TIMES did not match or its operand failed, and tests SLASH on
						// the same token. Bit 1 stops a second attempt, so the inner loop ends on
						// the next pass.
						if ((__flags & 1)==0)
						{
							__flags |= 1;

							if (!object.ReferenceEquals(null, c.c.Value) && c.c.Value.MλMatch<RObjectType>(AnsiTokens._SLASH, this, default(RObjectType)))
							{
								this.MλMatched(c.c.Value);
								matched = true;
								continue;
							}
							this.MλFailed(c.c.Value);
						}
						break;
					}

					if (advanced)
					{
						continue;
					}

					// No pair was completed at this token: the Save point is undone and l, r2 and
					// @operator are taken back from the snapshot.
					c.c.Rollback();

					l = __ret1.l;
					r2 = __ret1.r;
					@operator = __ret1.oper;
					break;
				}

				// Without bit 2 nothing was consumed, so the code below resets the cursor but
				// still returns the original l and not null.
				if ((__flags & 2)!=0)
				{
					c.c.SyncParent();

					return l;
				}
			}

			c.c.Reset(__bak7);

			return l;
		}

		#endregion MultiplicativeExpression

		#region Overlaps

		/// <summary>
		/// Matches "OVERLAPS operand" after l. It returns null when the token is missing, is not
		/// OVERLAPS, or is followed by a failed operand.
		/// </summary>
		protected virtual SqlExpr OverlapsExpression(SqlExpr l, in Fragment<Token> s)
		{
			var c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Token>);

			int __bak8 = 0;
			Token o = null;
			SqlExpr r = null;
			SqlExpr r2 = null;

			if (s.MλAlloc(ref c))
			{
				__bak8 = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (!object.ReferenceEquals(null, c.c.Value) && c.c.Value.MλMatch<RObjectType>(AnsiTokens._OVERLAPS, this, default(RObjectType)))
					{
						this.MλMatched(c.c.Value);
						o = c.c.Value;

						c.c.Save();

						r = this.UnaryExpression(c.c.CreateFragment());

						if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlExpr>(r)) {
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							r2 = r;

							c.c.SyncParent();

							return CreateOverlapsExpression(l,o,r2);
						}
					}
					else
					{
						this.MλFailed(c.c.Value);
					}
				}
			}

			c.c.Reset(__bak8);

			return null;
		}

		#endregion Overlaps

		#region NormalForm

		#region NormalizedExpression

		/// <summary>
		/// Matches IS [NOT] [NFC|NFD|NFKC|NFKD] NORMALIZED after l. For "IS NOT NFC NORMALIZED" the
		/// tokens go to i, n, f and t in that order.
		/// </summary>
		protected virtual SqlExpr NormalizedExpression(SqlExpr l, in Fragment<Token> s)
		{
			var c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Token>);

			uint __flags = 0;
			int __bak9 = 0;
			Token i = null;
			Token n = null;
			Token f = null;
			Token t = null;
			// i2 and n2 are copied from f and n while those are still null. They are used to clear
			// f or n when an optional token is dropped.
			Token i2 = f;
			Token n2 = n;

			if (s.MλAlloc(ref c))
			{
				__bak9 = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (!object.ReferenceEquals(null, c.c.Value) && c.c.Value.MλMatch<RObjectType>(AnsiTokens._IS, this, default(RObjectType)))
					{
						this.MλMatched(c.c.Value);
						i = c.c.Value;

						// Marks the position after IS, where the pass without NOT starts over.
						c.c.Save();

						bool tryForms = true;
						if (!c.c.MoveNext())
						{
							// Bit 16 means the without-NOT pass is in effect. It is set here when
							// nothing follows IS, so no second pass is made.
							__flags |= 16;
						}
						else
						{
							__flags &= ~(uint)16;
							n2 = n;

							if (!object.ReferenceEquals(null, c.c.Value) && c.c.Value.MλMatch<RObjectType>(AnsiTokens._NOT, this, default(RObjectType)))
							{
								this.MλMatched(c.c.Value);
								n = c.c.Value;
							}
							else
							{
								// The token after IS is not NOT, so the form loop is skipped and
								// control goes straight to the retry without NOT.
								this.MλFailed(c.c.Value);
								tryForms = false;
							}
						}

						while (true)
						{
							if (tryForms)
							{
								// Marks the position before the optional form keyword.
								c.c.Save();

								bool checkNormalized = true;
								if (!c.c.MoveNext())
								{
									c.c.Restore();
									// Bit 8 marks that the no-form alternative is in use; bits 1,
									// 2 and 4 mark that NFD, NFKC and NFKD have been tried.
									__flags |= 8;
								}
								else
								{
									__flags &= ~(uint)8;
									i2 = f;
									__flags &= ~(uint)(4 + 2 + 1);

									if (!object.ReferenceEquals(null, c.c.Value) && c.c.Value.MλMatch<RObjectType>(AnsiTokens._NFC, this, default(RObjectType)))
									{
										this.MλMatched(c.c.Value);
										f = c.c.Value;
									}
									else
									{
										this.MλFailed(c.c.Value);
										checkNormalized = false;
									}
								}

								while (true)
								{
									if (checkNormalized)
									{
										// Once a form has matched, or when the form is omitted,
										// the next token must be NORMALIZED, and a match returns
										// at once.
										if (c.c.MoveNext())
										{
											if (!object.ReferenceEquals(null, c.c.Value) && c.c.Value.MλMatch<RObjectType>(AnsiTokens._NORMALIZED, this, default(RObjectType)))
											{
												this.MλMatched(c.c.Value);
												t = c.c.Value;

												c.c.SyncParent();

												return CreateNormalizedExpression(l,i,n,f,t);
											}
											this.MλFailed(c.c.Value);
										}

										if ((__flags & 8)!=0)
										{
											c.c.Rollback();
											break;
										}
										// NORMALIZED did not follow, so the cursor is rewound to
										// before the form for the next alternative.
										c.c.Restore();
									}
									checkNormalized = true;

									// NFD, NFKC and NFKD are each tested at most once, in that
									// order. A match loops back to look for NORMALIZED.
									if ((__flags & 1)==0)
									{
										__flags |= 1;

										if (!object.ReferenceEquals(null, c.c.Value) && c.c.Value.MλMatch<RObjectType>(AnsiTokens._NFD, this, default(RObjectType)))
										{
											this.MλMatched(c.c.Value);
											f = c.c.Value;
											continue;
										}
										this.MλFailed(c.c.Value);
									}
									if ((__flags & 2)==0)
									{
										__flags |= 2;

										if (!object.ReferenceEquals(null, c.c.Value) && c.c.Value.MλMatch<RObjectType>(AnsiTokens._NFKC, this, default(RObjectType)))
										{
											this.MλMatched(c.c.Value);
											f = c.c.Value;
											continue;
										}
										this.MλFailed(c.c.Value);
									}
									if ((__flags & 4)==0)
									{
										__flags |= 4;

										if (!object.ReferenceEquals(null, c.c.Value) && c.c.Value.MλMatch<RObjectType>(AnsiTokens._NFKD, this, default(RObjectType)))
										{
											this.MλMatched(c.c.Value);
											f = c.c.Value;
											continue;
										}
										this.MλFailed(c.c.Value);
									}
									// Last alternative: no form. f is cleared and NORMALIZED is
									// read from the position where the form would be. For "IS
									// NORMALIZED", all four forms fail on the NORMALIZED token,
									// and this pass then matches it.
									if ((__flags & 8)==0)
									{
										__flags |= 8;

										c.c.Restore();
										f = i2;

										continue;
									}

									// Every form alternative has failed, so the inner Save point
									// is dropped.
									c.c.Rollback();
									break;
								}
							}

							// The pass with NOT failed, or NOT was absent. The cursor is rewound
							// to just after IS, n is cleared, and the forms are tried again
							// without NOT.
							if ((__flags & 16)==0)
							{
								c.c.Restore();
								__flags |= 16;

								n = n2;
								tryForms = true;

								continue;
							}
							c.c.Rollback();
							break;
						}
					}
					else
					{
						this.MλFailed(c.c.Value);
					}
				}
			}

			c.c.Reset(__bak9);

			return null;
		}

		#endregion NormalizedExpression

		#endregion NormalForm

		#region Distinct

		/// <summary>
		/// Matches IS [NOT] DISTINCT FROM operand after l. Here f holds NOT, n holds DISTINCT and t
		/// holds FROM, and they are passed in that order after i.
		/// </summary>
		protected virtual SqlExpr DistinctExpression(SqlExpr l, in Fragment<Token> s)
		{
			var c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Token>);

			uint __flags = 0;
			int __bak10 = 0;
			Token i = null;
			Token n = null;
			Token f = null;
			Token t = null;
			SqlExpr r = null;
			SqlExpr r3 = null;
			Token n2 = f;

			if (s.MλAlloc(ref c))
			{
				__bak10 = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (!object.ReferenceEquals(null, c.c.Value) && c.c.Value.MλMatch<RObjectType>(AnsiTokens._IS, this, default(RObjectType)))
					{
						this.MλMatched(c.c.Value);
						i = c.c.Value;

						c.c.Save();

						bool tryDistinct = true;
						if (!c.c.MoveNext())
						{
							// Bit 1 means the pass without NOT is already in effect, as it is when
							// no token follows IS.
							__flags |= 1;
						}
						else
						{
							__flags &= ~(uint)1;
							n2 = f;

							if (!object.ReferenceEquals(null, c.c.Value) && c.c.Value.MλMatch<RObjectType>(AnsiTokens._NOT, this, default(RObjectType)))
							{
								this.MλMatched(c.c.Value);
								f = c.c.Value;
							}
							else
							{
								this.MλFailed(c.c.Value);
								tryDistinct = false;
							}
						}

						while (true)
						{
							// When NOT was expected but not found, tryDistinct is false and
							// control goes directly to the retry below.
							if (tryDistinct && c.c.MoveNext())
							{
								if (!object.ReferenceEquals(null, c.c.Value) && c.c.Value.MλMatch<RObjectType>(AnsiTokens._DISTINCT, this, default(RObjectType)))
								{
									this.MλMatched(c.c.Value);
									n = c.c.Value;
									if (c.c.MoveNext())
									{
										if (!object.ReferenceEquals(null, c.c.Value) && c.c.Value.MλMatch<RObjectType>(AnsiTokens._FROM_, this, default(RObjectType)))
										{
											this.MλMatched(c.c.Value);
											t = c.c.Value;

											c.c.Save();

											r = this.UnaryExpression(c.c.CreateFragment());

											if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlExpr>(r)) {
												c.c.Rollback();
											}
											else
											{
												c.c.Sync();
												c.c.Commit();
												r3 = r;

												c.c.SyncParent();

												return CreateDistinctExpression(l,i,f,n,t,r3);
											}
										}
										else
										{
											this.MλFailed(c.c.Value);
										}
									}
								}
								else
								{
									this.MλFailed(c.c.Value);
								}
							}

							// The cursor is rewound to just after IS and f is cleared, so DISTINCT
							// is read again without NOT. A second failure ends the loop.
							if ((__flags & 1)==0)
							{
								c.c.Restore();
								__flags |= 1;

								f = n2;
								tryDistinct = true;

								continue;
							}

							c.c.Rollback();
							break;
						}
					}
					else
					{
						this.MλFailed(c.c.Value);
					}
				}
			}

			c.c.Reset(__bak10);

			return null;
		}

		#endregion Distinct

		#region Match

		/// <summary>
		/// Matches MATCH [UNIQUE] [SIMPLE|PARTIAL|FULL] operand after l. For "x MATCH FULL y", m is
		/// MATCH, u is null, o is FULL and r is y.
		/// </summary>
		protected virtual SqlExpr MatchExpression(SqlExpr l, in Fragment<Token> s)
		{
			var c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Token>);

			uint __flags = 0;
			int __bak11 = 0;
			Token m = null;
			Token u = null;
			Token o = null;
			SqlExpr r = null;
			SqlExpr ead = null;
			Token mi2 = o;
			Token mi3 = u;

			if (s.MλAlloc(ref c))
			{
				__bak11 = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (!object.ReferenceEquals(null, c.c.Value) && c.c.Value.MλMatch<RObjectType>(AnsiTokens._MATCH, this, default(RObjectType)))
					{
						this.MλMatched(c.c.Value);
						m = c.c.Value;

						c.c.Save();

						bool tryForms = true;
						if (!c.c.MoveNext())
						{
							// Bit 8 marks the pass without UNIQUE, bit 4 the alternative with no
							// option keyword, and bits 1 and 2 that PARTIAL and FULL have been
							// tried.
							__flags |= 8;
						}
						else
						{
							__flags &= ~(uint)8;
							mi3 = u;

							if (!object.ReferenceEquals(null, c.c.Value) && c.c.Value.MλMatch<RObjectType>(AnsiTokens._UNIQUE, this, default(RObjectType)))
							{
								this.MλMatched(c.c.Value);
								u = c.c.Value;
							}
							else
							{
								this.MλFailed(c.c.Value);
								tryForms = false;
							}
						}

						while (true)
						{
							if (tryForms)
							{
								c.c.Save();

								bool tryOperand = true;
								if (!c.c.MoveNext())
								{
									c.c.Restore();
									__flags |= 4;
								}
								else
								{
									__flags &= ~(uint)4;
									mi2 = o;
									__flags &= ~(uint)(2 + 1);

									if (!object.ReferenceEquals(null, c.c.Value) && c.c.Value.MλMatch<RObjectType>(AnsiTokens._SIMPLE, this, default(RObjectType)))
									{
										this.MλMatched(c.c.Value);
										o = c.c.Value;
									}
									else
									{
										this.MλFailed(c.c.Value);
										tryOperand = false;
									}
								}

								while (true)
								{
									// The operand is parsed after the option keyword, and a
									// success returns immediately.
									if (tryOperand)
									{
										c.c.Save();

										ead = this.UnaryExpression(c.c.CreateFragment());

										if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlExpr>(ead)) {
											c.c.Rollback();
										}
										else
										{
											c.c.Sync();
											c.c.Commit();
											r = ead;

											c.c.SyncParent();

											return CreateMatchExpression(l,m,u,o,r);
										}

										// Bit 4 means the no-option alternative has already been
										// tried, so an operand failure ends the option loop.
										if ((__flags & 4)!=0)
										{
											c.c.Rollback();
											break;
										}
										c.c.Restore();
									}
									tryOperand = true;

									if ((__flags & 1)==0)
									{
										__flags |= 1;

										if (!object.ReferenceEquals(null, c.c.Value) && c.c.Value.MλMatch<RObjectType>(AnsiTokens._PARTIAL, this, default(RObjectType)))
										{
											this.MλMatched(c.c.Value);
											o = c.c.Value;
											continue;
										}
										this.MλFailed(c.c.Value);
									}
									if ((__flags & 2)==0)
									{
										__flags |= 2;

										if (!object.ReferenceEquals(null, c.c.Value) && c.c.Value.MλMatch<RObjectType>(AnsiTokens._FULL, this, default(RObjectType)))
										{
											this.MλMatched(c.c.Value);
											o = c.c.Value;
											continue;
										}
										this.MλFailed(c.c.Value);
									}
									// No option keyword: o is cleared and the operand is parsed
									// from the position where the option would be.
									if ((__flags & 4)==0)
									{
										__flags |= 4;

										c.c.Restore();
										o = mi2;

										continue;
									}

									c.c.Rollback();
									break;
								}
							}

							// The cursor is rewound to just after MATCH and u is cleared, so the
							// options are tried again without UNIQUE.
							if ((__flags & 8)==0)
							{
								c.c.Restore();
								__flags |= 8;

								u = mi3;
								tryForms = true;

								continue;
							}
							c.c.Rollback();
							break;
						}
					}
					else
					{
						this.MλFailed(c.c.Value);
					}
				}
			}

			c.c.Reset(__bak11);

			return null;
		}

		#endregion Match

		#region MemberOf

		/// <summary>
		/// Matches [NOT] MEMBER [OF] operand directly after l, with no IS. For "x NOT MEMBER OF y",
		/// n is NOT, m is MEMBER, o is OF and r is y.
		/// </summary>
		protected virtual SqlExpr MemberExpression(SqlExpr l, in Fragment<Token> s)
		{
			var c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Token>);

			uint __flags = 0;
			int __bak12 = 0;
			Token n = null;
			Token m = null;
			Token o = null;
			SqlExpr r = null;
			Token o2 = o;
			Token n2 = n;
			SqlExpr r2 = null;

			if (s.MλAlloc(ref c))
			{
				__bak12 = c.c.RootIndex;
				// Marks the position before the optional NOT, for the retry without it.
				c.c.Save();

				bool tryMember = true;
				if (!c.c.MoveNext())
				{
					__flags |= 2;
				}
				else
				{
					__flags &= ~(uint)2;
					n2 = n;

					if (!object.ReferenceEquals(null, c.c.Value) && c.c.Value.MλMatch<RObjectType>(AnsiTokens._NOT, this, default(RObjectType)))
					{
						this.MλMatched(c.c.Value);
						n = c.c.Value;
					}
					else
					{
						this.MλFailed(c.c.Value);
						tryMember = false;
					}
				}

				while (true)
				{
					if (tryMember && c.c.MoveNext())
					{
						if (!object.ReferenceEquals(null, c.c.Value) && c.c.Value.MλMatch<RObjectType>(AnsiTokens._MEMBER, this, default(RObjectType)))
						{
							this.MλMatched(c.c.Value);
							m = c.c.Value;
							// Marks the position after MEMBER, for the retry without OF.
							c.c.Save();

							bool tryOperand = true;
							if (!c.c.MoveNext())
							{
								__flags |= 1;
							}
							else
							{
								__flags &= ~(uint)1;
								o2 = o;

								if (!object.ReferenceEquals(null, c.c.Value) && c.c.Value.MλMatch<RObjectType>(AnsiTokens._OF, this, default(RObjectType)))
								{
									this.MλMatched(c.c.Value);
									o = c.c.Value;
								}
								else
								{
									this.MλFailed(c.c.Value);
									// The token is not OF, so the operand attempt is skipped and
									// the retry reads the operand from right after MEMBER.
									tryOperand = false;
								}
							}

							while (true)
							{
								if (tryOperand)
								{
									c.c.Save();

									r2 = this.UnaryExpression(c.c.CreateFragment());

									if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlExpr>(r2)) {
										c.c.Rollback();
									}
									else
									{
										c.c.Sync();
										c.c.Commit();
										r = r2;

										c.c.SyncParent();

										return CreateMemberExpression(l,n,m,o,r);
									}
								}

								// The OF pass failed. The cursor is rewound to just after MEMBER,
								// o is cleared, and the operand is parsed once more; bit 1 stops a
								// third pass.
								if ((__flags & 1)==0)
								{
									c.c.Restore();
									__flags |= 1;

									o = o2;
									tryOperand = true;

									continue;
								}

								c.c.Rollback();
								break;
							}
						}
						else
						{
							this.MλFailed(c.c.Value);
						}
					}

					// The NOT pass failed. The cursor is rewound to before NOT, n is cleared, and
					// MEMBER is read at that position.
					if ((__flags & 2)==0)
					{
						c.c.Restore();
						__flags |= 2;

						n = n2;
						tryMember = true;

						continue;
					}
					c.c.Rollback();
					break;
				}
			}

			// Every alternative has failed: the cursor goes back to where this method started and
			// null is returned.
			c.c.Reset(__bak12);

			return null;
		}

		#endregion MemberOf
    }
}
