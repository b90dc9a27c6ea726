/*
 * Recursive-descent parse methods for Oracle analytic and window clauses (OVER, KEEP DENSE_RANK,
 * OVER PARTITION) and for clauses that can follow a function argument. Each method gets a cursor
 * from the incoming fragment with MλAlloc, records the root index in soO, and matches tokens one
 * at a time, reporting each with MλMatched or MλFailed. Sub-rules get a fragment made from the
 * cursor and are wrapped in Save, then Rollback on failure or Sync and Commit on success. On
 * success SyncParent is called and a Create* factory builds the node; on failure Reset receives
 * soO and null is returned. Alternatives and optional parts are tracked as bits in a local alts
 * mask, and PostArgument tries several sub-rules in turn before deferring to the base parser.
 */
#pragma warning disable CS1591

namespace Miberia.Ora.Parser
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.Immutable;
	using key = System.String;

	using Zenletia.Common.Tools.Parser;
	using Zenletia.Matchine.Runtime;
	using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
	using Zenletia.Matchine.Runtime.Collections;
	using Zenletia.Parsers.Coco;
	using value = System.Object;
	using Zenletia.Matchine.Runtime.Matcher;
	using Miberia.AnsiSql.AST;
	using Miberia.AnsiSql.Parser;
	using Sql = Miberia.Ora.Sql.Ast;

	public partial class OraParser
	{
		/// <summary>
		/// OverAvWindowClause : 'OVER' '(' AvWindowClause ')' 
		/// </summary>
		protected virtual Sql.OraOverAvWindowClause OverAvWindowClause(in Fragment<Token> s)
		{
			// The cursor starts empty; MλAlloc fills it from s, and every later step reads tokens
			// through c.c.
			var c = new CursorForFragment<Token>();

			int soO = 0;
			Token token0 = null;
			Token token1 = null;
			Sql.OraAvWindowClause ow = null;
			Sql.OraAvWindowClause w = null;
			Token token2 = null;
			// If allocation fails, control drops to Reset with soO still 0 and null is returned.
			if (s.MλAlloc(ref c))
			{
				soO= c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value?.MλMatch(Tokens._OVER, this) ?? false) 
					{
						MλMatched(c.c.Value);
						token0 = c.c.Value;
						if (c.c.MoveNext())
						{
							if (c.c.Value?.MλMatch(Tokens._LPAR, this) ?? false) 
							{
								MλMatched(c.c.Value);
								token1 = c.c.Value;
								c.c.Save();
								// A failed AvWindowClause undoes its Save with Rollback and falls
								// through to the shared Reset, so the whole rule fails.
								ow = AvWindowClause(c.c.CreateFragment());
								if (ow.MλIsFail())
									c.c.Rollback();
								else
								{
									c.c.Sync();
									c.c.Commit();
									w = ow;
									if (c.c.MoveNext())
									{
										if (c.c.Value?.MλMatch(Tokens._RPAR, this) ?? false) 
										{
											MλMatched(c.c.Value);
											token2 = c.c.Value;
											goto LBL_0002;
										}
										MλFailed(c.c.Value);
									}
								}
							}
							else
								MλFailed(c.c.Value);
						}
					}
					else
						MλFailed(c.c.Value);
				}
			}
			// Reached on any mismatch or when tokens run out; Reset gets the root index saved at
			// entry, and LBL_Error returns null.
			c.c.Reset(soO);
			goto LBL_Error;
			//----- Step: 0 -----
		LBL_0002:
			c.c.SyncParent();
			return CreateOverAvWindowClause(token0, token1, w, token2);
		LBL_Error:
			return null;
		}

		/// <summary>
		/// KeepDenseRank : 'KEEP' '(' 'DENSE_RANK' 'FIRST' WindowOrderClause ')' [OverPartitionClause] 
		/// 	| 'KEEP' '(' 'DENSE_RANK' 'LAST' WindowOrderClause ')' [OverPartitionClause] 
		/// </summary>
		protected virtual Sql.OraKeepDenseRank KeepDenseRank(in Fragment<Token> s)
		{
			var c = new CursorForFragment<Token>();
			
			// Bit 0x2 is set once the LAST alternative has been tried; bit 0x1 is set once the
			// path that skips the optional partition clause has been taken.
			uint alts = 0;
			int soO = 0;
			Token token0 = null;
			Token token1 = null;
			Token token2 = null;
			Token token3 = null;
			SqlOrderBy ow = null;
			SqlOrderBy w = null;
			Token token4 = null;
			Sql.OraOverWindowPartitionClause pow = null;
			Sql.OraOverWindowPartitionClause p = null;
			// pp keeps the value of p from before the optional clause, so the skip path can put it
			// back.
			Sql.OraOverWindowPartitionClause pp = p;
			if (!s.MλAlloc(ref c))
				goto SLBL_0004;
			soO= c.c.RootIndex; // entering stochastic
			if (!c.c.MoveNext())
				goto LBL_Error;
			if (c.c.Value?.MλMatch(Tokens._KEEP, this) ?? false) 
			{
				MλMatched(c.c.Value);
				token0 = c.c.Value;
			}
			else
			{
				MλFailed(c.c.Value);
				goto LBL_Error;
			}
			if (!c.c.MoveNext())
				goto LBL_Error;
			if (c.c.Value?.MλMatch(Tokens._LPAR, this) ?? false) 
			{
				MλMatched(c.c.Value);
				token1 = c.c.Value;
			}
			else
			{
				MλFailed(c.c.Value);
				goto LBL_Error;
			}
			if (!c.c.MoveNext())
				goto LBL_Error;
			if (c.c.Value?.MλMatch(Tokens._DENSE_RANK, this) ?? false) 
			{
				MλMatched(c.c.Value);
				token2 = c.c.Value;
			}
			else
			{
				MλFailed(c.c.Value);
				goto LBL_Error;
			}
			if (!c.c.MoveNext())
				goto LBL_Error;
			// Marks the FIRST/LAST token so that, after a failed FIRST branch, Restore at
			// SLBL_0005 returns here for the LAST attempt.
			c.c.Save(); // id: 1 in group Capture
			alts &= ~0x00000002u; // entering branch: 0
			if (c.c.Value?.MλMatch(Tokens._FIRST, this) ?? false) 
			{
				MλMatched(c.c.Value);
				goto SLBL_0002;
			}

			MλFailed(c.c.Value);
			goto SLBL_0003;

		// Joined by both FIRST and LAST, so token3 holds whichever keyword matched.
		SLBL_0002:
			token3 = c.c.Value;
			c.c.Save();
			ow = WindowOrderClause(c.c.CreateFragment());	// For choice points, we need to create
																// a custom extraction to handle partial 
																// results on matching error.
			if (ow.MλIsFail())
			{
				c.c.Rollback();
				goto SLBL_0005;
			}

			c.c.Sync();
			c.c.Commit();
			w = ow;
			if (!c.c.MoveNext())
				goto SLBL_0005;
			if (c.c.Value?.MλMatch(Tokens._RPAR, this) ?? false) 
			{
				MλMatched(c.c.Value);
				token4 = c.c.Value;
			}
			else
			{
				MλFailed(c.c.Value);
				goto SLBL_0005;
			}
			// Marks the position just after ')' so the optional partition clause can be skipped by
			// restoring to it.
			c.c.Save(); // id: 2 in group Capture
			alts &= ~0x00000001u; // entering branch: 1
			pp = p;
			c.c.Save();
			pow = OverPartitionClause(c.c.CreateFragment());
			if (pow.MλIsFail())
				c.c.Rollback();
			else
			{
				c.c.Sync();
				c.c.Commit();
				p = pow;
				goto SLBL_0001;
			}

		// If OverPartitionClause failed, bit 0x1 is still clear: it is set, the cursor goes back
		// to just after ')', p reverts to pp (null), and the node is built without a partition
		// clause.
		SLBL_0004:
			if ((alts & 0x00000001u) == 0) // if the optional partition clause has not been skipped
			{
				alts |= 0x00000001u;
				c.c.Restore(); // id: 2 in group Capture
				p = pp;
				goto SLBL_0001;
			}

			// With both partition paths used up, these steps unwind to the FIRST/LAST token before
			// the LAST branch is considered.
			c.c.Rollback();
		SLBL_0005:
			c.c.Restore();
		// Trace for KEEP ( DENSE_RANK LAST ORDER BY x ): FIRST fails and jumps here, bit 0x2 is
		// clear, LAST matches the same current token (there is no MoveNext), and parsing resumes
		// at SLBL_0002. A second arrival finds the bit set and fails.
		SLBL_0003:
			if ((alts & 0x00000002u) == 0) // if branch 1 has not been tried
			{
				alts |= 0x00000002u;
				if (c.c.Value?.MλMatch(Tokens._LAST, this) ?? false) 
				{
					MλMatched(c.c.Value);
					goto SLBL_0002;
				}

				MλFailed(c.c.Value);
			}

			c.c.Rollback();
		LBL_Error:
			c.c.Reset(soO); // leaving stochastic
			return null;

		SLBL_0001:
			c.c.SyncParent();
			// token3 is FIRST or LAST; p is null when no partition clause followed ')'.
			return CreateKeepDenseRank(token0, token1, token2, token3, w, token4, p);
		}

		/// <summary>
		/// OverAnalyticClauseExpr : OverAnalyticClause 
		/// </summary>
		protected virtual Sql.OraOverAnalyticClauseExpr OverAnalyticClauseExpr(in Fragment<Token> s)
		{
			var c = new CursorForFragment<Token>();
			
			int soO = 0;
			Sql.OraOverAnalyticClause w = null;
			Sql.OraOverAnalyticClause value = null;
			if (s.MλAlloc(ref c))
			{
				soO= c.c.RootIndex;
				c.c.Save();
				// The single sub-rule result is wrapped in an expression node by
				// CreateOverAnalyticClauseExpr.
				value = OverAnalyticClause(c.c.CreateFragment());
				if (value.MλIsFail())
					c.c.Rollback();
				else
				{
					c.c.Sync();
					c.c.Commit();
					w = value;
					goto LBL_0001;
				}
			}

			c.c.Reset(soO);
			goto LBL_Error;
			//----- Step: 0 -----
		LBL_0001:
			c.c.SyncParent();
			return CreateOverAnalyticClauseExpr(w);
		LBL_Error:
			return null;
		}

		/// <summary>
		/// OverPartitionClause : 'OVER' '(' [WindowPartitionClause] ')' 
		/// </summary>
		protected virtual Sql.OraOverWindowPartitionClause OverPartitionClause(in Fragment<Token> s)
		{
			var c = new CursorForFragment<Token>();
			
			uint alts = 0;
			int soO = 0;
			Token token0 = null;
			Token token1 = null;
			SqlWindowPartitionClause ow = null;
			SqlWindowPartitionClause w = null;
			Token token2 = null;
			// pw keeps w from before the optional partition clause, for the path that omits it.
			SqlWindowPartitionClause pw = w;
			if (!s.MλAlloc(ref c))
				goto SLBL_0002;
			soO= c.c.RootIndex; // entering stochastic
			if (!c.c.MoveNext())
				goto LBL_Error;
			if (c.c.Value?.MλMatch(Tokens._OVER, this) ?? false) 
			{
				MλMatched(c.c.Value);
				token0 = c.c.Value;
			}
			else
			{
				MλFailed(c.c.Value);
				goto LBL_Error;
			}
			if (!c.c.MoveNext())
				goto LBL_Error;
			if (c.c.Value?.MλMatch(Tokens._LPAR, this) ?? false) 
			{
				MλMatched(c.c.Value);
				token1 = c.c.Value;
			}
			else
			{
				MλFailed(c.c.Value);
				goto LBL_Error;
			}
			// Saves the position after '(' so the path without a partition clause can restart from
			// it.
			c.c.Save(); // entering group Capture
			alts &= ~0x00000001u; // entering branch: 0
			pw = w;
			c.c.Save();
			ow = WindowPartitionClause(c.c.CreateFragment());	// For choice points, we need to create
																	// a custom extraction to handle partial 
																	// results on matching error.
			if (ow.MλIsFail())
			{
				c.c.Rollback();
				goto SLBL_0002;
			}
			
			c.c.Sync();
			c.c.Commit();
			w = ow;
			goto SLBL_0003;


		// On the first arrival the cursor is restored to just after '(' and w is reset to pw
		// (null) before ')' is tried; on a second arrival both paths have failed.
		SLBL_0002:
			if ((alts & 0x00000001u) == 0) // if branch 0 has not been tried
			{
				alts |= 0x00000001u;
				c.c.Restore(); // entering group Capture
				w = pw;
				goto SLBL_0003;
			}

			c.c.Rollback();
			goto LBL_Error;

		SLBL_0003:
			if (c.c.MoveNext())
			{
				if (c.c.Value?.MλMatch(Tokens._RPAR, this) ?? false) 
				{
					MλMatched(c.c.Value);
					token2 = c.c.Value;
					goto LBL_0004;
				}
				MλFailed(c.c.Value);
			}

			// A missing ')' after a parsed partition clause retries without the clause. For OVER (
			// ), if WindowPartitionClause fails, the restore path matches ')' and w stays null.
			goto SLBL_0002;
		LBL_Error:
			c.c.Reset(soO); // leaving stochastic
			return null;
			//----- Step: 0 -----
		LBL_0004:
			c.c.SyncParent();
			return CreateOverPartitionClause(token0, token1, w, token2);
		}

		/// <summary>
		/// Parses LTRIM, RTRIM or REPLACE used as a function name with an argument list; if none
		/// applies, it retries from scratch for SYS.XMLTYPE followed by an argument list.
		/// </summary>
		protected virtual SqlExpr FunctionWithReservedKeyword(in Fragment<Token> s)
		{
			var c = new CursorForFragment<Token>();

			// Bit 0x1 marks RTRIM as tried and bit 0x2 marks REPLACE as tried.
			uint alts = 0;
			int soO = 0;
			IList<Token> ct0 = null;
			SqlExpr w = null;
			SqlExpr expr = null;
			SqlArgumentList sal = null;
			SqlArgumentList arg = null;
			if (!s.MλAlloc(ref c))
				goto SLBL_0004;
			soO= c.c.RootIndex; // entering stochastic
			if (!c.c.MoveNext())
				goto LBL_Error;
			// Marks the keyword token; Restore at SLBL_0004 returns here so the next keyword can
			// be compared against the same token.
			c.c.Save(); // Capture id: 0
			alts &= ~0x00000003u; // entering branch: 0
			if (c.c.Value?.MλMatch(Tokens._LTRIM, this) ?? false) 
				goto SLBL_0001;

			MλFailed(c.c.Value);
			goto SLBL_0002;

		SLBL_0001:
			MλMatched(c.c.Value);

		// Each matched keyword lands here; ct0 holds that one token and becomes a qualified name
		// with no separator list.
		LBL_0002:
			Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref ct0, c.c.Value);
			w = CreateQualifiedNameExpr(ct0, null);// cardinality 1 expanded in place
			if (!w.MλIsFail())
			{
				expr = w;
				c.c.Save();
				sal = ArgumentList(c.c.CreateFragment());	// For choice points, we need to create
																// a custom extraction to handle partial 
																// results on matching error.
				if (sal.MλIsFail())
					c.c.Rollback();
				else
				{
					c.c.Sync();
					c.c.Commit();
					arg = sal;
					goto SLBL_0003;
				}
			}

		SLBL_0004:
			c.c.Restore(); // Capture id: 0

		// RTRIM and REPLACE are compared against the current token without advancing, so exactly
		// one keyword position is tested.
		SLBL_0002:
			if ((alts & 0x00000001u) == 0) // if branch 1 has not been tried
			{
				alts |= 0x00000001u;
				if (c.c.Value?.MλMatch(Tokens._RTRIM, this) ?? false) 
				{
					MλMatched(c.c.Value);
					goto LBL_0002;
				}

				MλFailed(c.c.Value);
			}

			if ((alts & 0x00000002u) == 0) // if branch 2 has not been tried
			{
				alts |= 0x00000002u;
				if (c.c.Value?.MλMatch(Tokens._REPLACE, this) ?? false) 
				{
					MλMatched(c.c.Value);
					goto LBL_0002;
				}

				MλFailed(c.c.Value);
			}

			c.c.Rollback();
		LBL_Error:
			c.c.Reset(soO); // leaving stochastic
			// After all three keywords fail, a fresh allocation from s starts the SYS.XMLTYPE
			// attempt.
			goto LBL_Error1;
			//----- Step: 0 -----
		SLBL_0003:
			c.c.SyncParent();
			return CreateFunctionExpr(expr, arg);

		LBL_Error1:
			soO= 0;
			IList<Token> ct1 = null;
			IList<Token> ct2 = null;
			SqlExpr sqle = null;
			SqlExpr e = null;
			SqlArgumentList sal1 = null;
			SqlArgumentList sal2 = null;
			// ct1 collects the name parts and ct2 the dot; SYS . XMLTYPE (x) gives ct1 = [SYS,
			// XMLTYPE] and ct2 = [.].
			if (s.MλAlloc(ref c))
			{
				soO= c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value?.MλMatch(Tokens._SYS, this) ?? false) 
					{
						MλMatched(c.c.Value);
						Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref ct1, c.c.Value);
						if (c.c.MoveNext())
						{
							if (c.c.Value?.MλMatch(Tokens._DOT, this) ?? false) 
							{
								MλMatched(c.c.Value);
								Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref ct2, c.c.Value);
								if (c.c.MoveNext())
								{
									if (c.c.Value?.MλMatch(Tokens._XMLTYPE, this) ?? false) 
									{
										MλMatched(c.c.Value);
										Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref ct1, c.c.Value);
										sqle = CreateQualifiedNameExpr(ct1, ct2);
										if (!sqle.MλIsFail())
										{
											e = sqle;
											c.c.Save();
											sal1 = ArgumentList(c.c.CreateFragment());
											if (sal1.MλIsFail())
												c.c.Rollback();
											else
											{
												c.c.Sync();
												c.c.Commit();
												sal2 = sal1;
												goto SLBL_0005;
											}
										}
									}
									else
										MλFailed(c.c.Value);
								}
							}
							else
								MλFailed(c.c.Value);
						}
					}
					else
						MλFailed(c.c.Value);
				}
			}

			// Any mismatch in the SYS.XMLTYPE path rewinds to soO and returns null.
			c.c.Reset(soO);
			return null;

		SLBL_0005:
			c.c.SyncParent();
			return CreateFunctionExpr(e, sal2);
		}

		/// <summary>
		/// Tries ListaggOverflowClause, ToFunctionDefault, JsonOnNullClause,
		/// JsonValueReturningClause and a PRETTY identifier, in that order, and returns the first
		/// success; each attempt reallocates the cursor from s after the previous one has reset.
		/// </summary>
		protected override ISqlPostArgument PostArgument(in Fragment<Token> s)
		{
			var c = new CursorForFragment<Token>();
			
			int soO = 0;
			SqlListaggOverflowClause poa = null;
			SqlListaggOverflowClause value = null;
			if (s.MλAlloc(ref c))
			{
				soO= c.c.RootIndex;
				c.c.Save();
				poa = ListaggOverflowClause(c.c.CreateFragment());
				if (poa.MλIsFail())
					c.c.Rollback();
				else
				{
					c.c.Sync();
					c.c.Commit();
					value = poa;
					goto LBL_0001;
				}
			}

			c.c.Reset(soO);
			goto LBL_Error;
			//----- Step: 0 -----
		LBL_0001:
			c.c.SyncParent();
			return value;

		LBL_Error:
			soO= 0;
			Sql.OraToFunctionDefault poa1 = null;
			Sql.OraToFunctionDefault value1 = null;
			if (s.MλAlloc(ref c))
			{
				soO= c.c.RootIndex;
				c.c.Save();
				poa1 = ToFunctionDefault(c.c.CreateFragment());
				if (poa1.MλIsFail())
					c.c.Rollback();
				else
				{
					c.c.Sync();
					c.c.Commit();
					value1 = poa1;
					goto LBL_0002;
				}
			}

			c.c.Reset(soO);
			goto LBL_Error1;
			//----- Step: 0 -----
		LBL_0002:
			c.c.SyncParent();
			return value1;

		LBL_Error1:
			soO= 0;
			Sql.OraJsonOnNullClause poa2 = null;
			Sql.OraJsonOnNullClause value2 = null;
			if (s.MλAlloc(ref c))
			{
				soO= c.c.RootIndex;
				c.c.Save();
				poa2 = JsonOnNullClause(c.c.CreateFragment());
				if (poa2.MλIsFail())
					c.c.Rollback();
				else
				{
					c.c.Sync();
					c.c.Commit();
					value2 = poa2;
					goto LBL_0003;
				}
			}
			c.c.Reset(soO);
			goto LBL_Error2;
			//----- Step: 0 -----
		LBL_0003:
			c.c.SyncParent();
			return value2;
		LBL_Error2:
			soO= 0;
			Sql.OraJsonValueReturningClause poa3 = null;
			Sql.OraJsonValueReturningClause value3 = null;
			if (s.MλAlloc(ref c))
			{
				soO= c.c.RootIndex;
				c.c.Save();
				poa3 = JsonValueReturningClause(c.c.CreateFragment());
				if (poa3.MλIsFail())
					c.c.Rollback();
				else
				{
					c.c.Sync();
					c.c.Commit();
					value3 = poa3;
					goto LBL_0004;
				}
			}
			c.c.Reset(soO);
			goto LBL_Error3;
			//----- Step: 0 -----
		LBL_0004:
			c.c.SyncParent();
			return value3;
		LBL_Error3:
			soO = 0;
			Token id5 = null;

			if (s.MλAlloc(ref c))
			{
				soO= c.c.RootIndex;
				if (c.c.MoveNext())
				{
					// PRETTY is an ordinary identifier, not a keyword token, so the identifier is
					// matched first and its text is then compared.
					if (c.c.Value?.MλMatch(Tokens._IDENT, this) ?? false) 
					{
						MλMatched(c.c.Value);
						id5 = c.c.Value;
						// The comparison ignores case, so pretty and Pretty also match; any other
						// identifier falls through to the reset.
						if (id5.val.Equals("PRETTY", StringComparison.OrdinalIgnoreCase))
							goto LBL_0005;
					}
					else
						MλFailed(c.c.Value);
				}
			}
			c.c.Reset(soO);
			goto LBL_Error4;
			//----- Step: 0 -----
		LBL_0005:
			c.c.SyncParent();
			return CreateJsonPrettyClause(id5);
		// Only when none of the Oracle-specific forms match is the inherited post-argument parsing
		// used.
		LBL_Error4:
			return base.PostArgument(in s);
		}
	}
}
