#pragma warning disable 0219
using Miberia.AnsiSql.Parser;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;

using Zenletia.Matchine.Runtime.Matcher;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using MatcherOpsNullable = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using B = Zenletia.Common.Tools.Parser.BaseParser;
using global::System.Text;
using Zenletia.Matchine.Runtime.Collections;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.T12Data.Sql.Parser {
public partial class TdParser : Miberia.AnsiSql.Parser.SqlParser {
	/// <summary>
	/// Tries two shapes in order: ON followed by a parenthesised query, then a general ON
	/// expression. The subquery form goes first, so a parenthesised query is never parsed as a
	/// plain expression. Returns null when neither fits.
	/// </summary>
	protected Miberia.T12Data.Sql.Ast.TdTableOperatorOnClause TableOperatorOnClause(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
		global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
		c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>); var start = 0; Zenletia.Parsers.Coco.Token i_tkON = null; Zenletia.Parsers.Coco.Token i_tkLPAR = null; Miberia.AnsiSql.AST.ISqlQuery i_query = null; Miberia.AnsiSql.AST.ISqlQuery i_qe = null; Zenletia.Parsers.Coco.Token i_tkRPAR = null; Miberia.T12Data.Sql.Ast.TdHashOrPartitionOrDimension i_v = null; Miberia.T12Data.Sql.Ast.TdHashOrPartitionOrDimension i_hpd = null; Miberia.AnsiSql.AST.SqlAsClause i_v__opt1 = null; Miberia.AnsiSql.AST.SqlAsClause i_ac = null; Miberia.T12Data.Sql.Ast.TdLocalOrderBy i_v__opt2 = null; Miberia.T12Data.Sql.Ast.TdLocalOrderBy i_lob = null;Miberia.T12Data.Sql.Ast.TdLocalOrderBy perm0__backtrk0 = i_v__opt2;Miberia.AnsiSql.AST.SqlAsClause perm0__backtrk1 = i_v__opt1;
		Fragment<Zenletia.Parsers.Coco.Token> fpart0;
		bool matched;

		// apply alternative: ON ( query ) hash_or_partition_or_dimension [as_clause] [local_order_by]
		if (s.MλAlloc(ref c)) {
			start = c.c.RootIndex;

			// apply sequence start
			matched = c.c.MoveNext();
			if (matched) {
				matched = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ON, this, default(RObjectType));
				if (!matched) {
					this.MλFailed(c.c.Value);
				} else {
					this.MλMatched(c.c.Value);
					i_tkON = c.c.Value;
				}
			}
			if (matched) {
				matched = c.c.MoveNext();
			}
			if (matched) {
				matched = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType));
				if (!matched) {
					this.MλFailed(c.c.Value);
				} else {
					this.MλMatched(c.c.Value);
					i_tkLPAR = c.c.Value;
				}
			}
			if (matched) {
				// backup variables substituted by the semantic actions
				c.c.Save();

				fpart0 = c.c.CreateFragment();
				i_query = QueryExpression(ref fpart0);

				if (MatcherOps.MλIsFail(i_query)) {
					// rollback character consumed
					c.c.Rollback();
					matched = false;
				} else {
					// confirm the character consumed
					c.c.Sync();

					// commit last match
					c.c.Commit();
					i_qe = i_query;
				}
			}
			if (matched) {
				matched = c.c.MoveNext();
			}
			if (matched) {
				matched = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType));
				if (!matched) {
					this.MλFailed(c.c.Value);
				} else {
					this.MλMatched(c.c.Value);
					i_tkRPAR = c.c.Value;
				}
			}
			if (matched) {
				// backup variables substituted by the semantic actions
				c.c.Save();

				fpart0 = c.c.CreateFragment();
				i_hpd = HashOrPartitionOrDimension(in fpart0);

				if (MatcherOps.MλIsFail(i_hpd)) {
					// rollback character consumed
					c.c.Rollback();
					matched = false;
				} else {
					// confirm the character consumed
					c.c.Sync();

					// commit last match
					c.c.Commit();
					i_v = i_hpd;
				}
			}
			if (matched) {
				// apply optional as clause
				c.c.Save();
				// Each optional part saves the cursor twice and keeps the prior value, so a failed
				// optional part can be restored and leaves its slot at the value it held before,
				// which is null here.
				perm0__backtrk1 = i_v__opt1;

				// backup variables substituted by the semantic actions
				c.c.Save();

				fpart0 = c.c.CreateFragment();
				i_ac = AsClause(ref fpart0);

				if (MatcherOps.MλIsFail(i_ac)) {
					// rollback character consumed
					c.c.Rollback();

					// reset the cursor to its siblings
					c.c.Restore();
					i_v__opt1 = perm0__backtrk1;
				} else {
					// confirm the character consumed
					c.c.Sync();

					// commit last match
					c.c.Commit();
					i_v__opt1 = i_ac;
				}

				// apply optional local order by
				c.c.Save();
				perm0__backtrk0 = i_v__opt2;

				// backup variables substituted by the semantic actions
				c.c.Save();

				fpart0 = c.c.CreateFragment();
				i_lob = LocalOrderBy(in fpart0);

				if (MatcherOps.MλIsFail(i_lob)) {
					// rollback character consumed
					c.c.Rollback();

					// reset the cursor to its siblings
					c.c.Restore();
					i_v__opt2 = perm0__backtrk0;
				} else {
					// confirm the character consumed
					c.c.Sync();

					// commit last match
					c.c.Commit();
					i_v__opt2 = i_lob;
				}

				// assert the character consumed into the parent cursor
				c.c.SyncParent();

				// In this form the hash, partition or dimension list is required and comes after
				// the closing parenthesis, while the AS clause comes after it. In the expression
				// form below, the AS clause comes first and the list is optional.
				return CreateTableOperatorOnClause(CreateOnExpression(i_tkON, CreateSubQuery(i_tkLPAR, i_qe, i_tkRPAR)), i_v__opt1, i_v, i_v__opt2);
			}
		}
		// Returns the cursor to the root index taken at the start of the alternative, so the next
		// alternative reads from the same token.
		c.c.Reset(start);

		Miberia.AnsiSql.AST.SqlExpr i_on_expression = null; Miberia.T12Data.Sql.Ast.TdOnExpression i_v__opt3 = null; Miberia.AnsiSql.AST.SqlAsClause i_v5 = null; Miberia.AnsiSql.AST.SqlAsClause i_v__opt4 = null; Miberia.T12Data.Sql.Ast.TdHashOrPartitionOrDimension i_v7 = null; Miberia.T12Data.Sql.Ast.TdHashOrPartitionOrDimension i_v__opt6 = null; Miberia.T12Data.Sql.Ast.TdLocalOrderBy i_lob__1 = null; Miberia.T12Data.Sql.Ast.TdLocalOrderBy i_v__opt8 = null;Miberia.T12Data.Sql.Ast.TdLocalOrderBy perm1__backtrk0 = i_v__opt8;Miberia.T12Data.Sql.Ast.TdHashOrPartitionOrDimension perm1__backtrk1 = i_v__opt6;Miberia.AnsiSql.AST.SqlAsClause perm1__backtrk2 = i_v__opt4;

		// apply alternative: on_expression [as_clause] [hash_or_partition_or_dimension] [local_order_by]
		if (s.MλAlloc(ref c)) {
			start = c.c.RootIndex;

			// backup variables substituted by the semantic actions
			c.c.Save();

			fpart0 = c.c.CreateFragment();
			i_on_expression = OnExpression(in fpart0);

			if (MatcherOps.MλIsFail(i_on_expression)) {
				// rollback character consumed
				c.c.Rollback();
				matched = false;
			} else {
				// confirm the character consumed
				c.c.Sync();

				// commit last match
				c.c.Commit();
				// OnExpression may return a node of a wider type, and only a TdOnExpression is
				// accepted. Any other expression makes this alternative fail even though its
				// tokens were consumed and committed, and the reset below undoes them.
				matched = i_on_expression is Miberia.T12Data.Sql.Ast.TdOnExpression;
			}
			if (matched) {
				i_v__opt3 = (Miberia.T12Data.Sql.Ast.TdOnExpression)i_on_expression;

				// apply optional as clause
				c.c.Save();
				perm1__backtrk2 = i_v__opt4;

				// backup variables substituted by the semantic actions
				c.c.Save();

				fpart0 = c.c.CreateFragment();
				i_v5 = AsClause(ref fpart0);

				if (MatcherOps.MλIsFail(i_v5)) {
					// rollback character consumed
					c.c.Rollback();

					// reset the cursor to its siblings
					c.c.Restore();
					i_v__opt4 = perm1__backtrk2;
				} else {
					// confirm the character consumed
					c.c.Sync();

					// commit last match
					c.c.Commit();
					i_v__opt4 = i_v5;
				}

				// apply optional hash or partition or dimension
				c.c.Save();
				perm1__backtrk1 = i_v__opt6;

				// backup variables substituted by the semantic actions
				c.c.Save();

				fpart0 = c.c.CreateFragment();
				i_v7 = HashOrPartitionOrDimension(in fpart0);

				if (MatcherOps.MλIsFail(i_v7)) {
					// rollback character consumed
					c.c.Rollback();

					// reset the cursor to its siblings
					c.c.Restore();
					i_v__opt6 = perm1__backtrk1;
				} else {
					// confirm the character consumed
					c.c.Sync();

					// commit last match
					c.c.Commit();
					i_v__opt6 = i_v7;
				}

				// apply optional local order by
				c.c.Save();
				perm1__backtrk0 = i_v__opt8;

				// backup variables substituted by the semantic actions
				c.c.Save();

				fpart0 = c.c.CreateFragment();
				i_lob__1 = LocalOrderBy(in fpart0);

				if (MatcherOps.MλIsFail(i_lob__1)) {
					// rollback character consumed
					c.c.Rollback();

					// reset the cursor to its siblings
					c.c.Restore();
					i_v__opt8 = perm1__backtrk0;
				} else {
					// confirm the character consumed
					c.c.Sync();

					// commit last match
					c.c.Commit();
					i_v__opt8 = i_lob__1;
				}

				// assert the character consumed into the parent cursor
				c.c.SyncParent();

				// Any of the three optional parts may be null when it was absent.
				return CreateTableOperatorOnClause(i_v__opt3, i_v__opt4, i_v__opt6, i_v__opt8);
			}
		}
		c.c.Reset(start);

		return null; // acknowledge that the production fails if there are not available characters to read in the input stream

	}


	protected Miberia.T12Data.Sql.Ast.TdHashOrPartitionOrDimension HashOrPartitionOrDimension(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
		global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
		c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>); var start = 0; Zenletia.Parsers.Coco.Token i_v = null; Zenletia.Parsers.Coco.Token i_v__1 = null; Miberia.T12Data.Sql.Ast.TdByExpressionSequence i_v__2 = null; Miberia.T12Data.Sql.Ast.TdByExpressionSequence i_v__3 = null;
		Fragment<Zenletia.Parsers.Coco.Token> fpart0;
		bool matched;

		// apply alternative: hash identifier followed by a by-expression sequence
		if (s.MλAlloc(ref c)) {
			start = c.c.RootIndex;

			// backup variables substituted by the semantic actions
			c.c.Save();

			fpart0 = c.c.CreateFragment();
			i_v = T12Ident(in fpart0);

			if (MatcherOps.MλIsFail(i_v)) {
				// rollback character consumed
				c.c.Rollback();
				matched = false;
			} else {
				// confirm the character consumed
				c.c.Sync();

				// commit last match
				c.c.Commit();
				i_v__1 = i_v;
				// The identifier is consumed and committed before the check, so a token that reads
				// as an identifier but is not a hash identifier still fails this alternative. The
				// reset after the block then returns the cursor to the start.
				matched = IsHashIdent(i_v__1);
			}
			if (matched) {
				// backup variables substituted by the semantic actions
				c.c.Save();

				fpart0 = c.c.CreateFragment();
				i_v__2 = ByExpressionSequence(in fpart0);

				if (MatcherOps.MλIsFail(i_v__2)) {
					// rollback character consumed
					c.c.Rollback();
				} else {
					// confirm the character consumed
					c.c.Sync();

					// commit last match
					c.c.Commit();
					i_v__3 = i_v__2;

					// assert the character consumed into the parent cursor
					c.c.SyncParent();

					return CreateHashOrPartitionOrDimension(i_v__1, i_v__3);
				}
			}
		}
		c.c.Reset(start);

		Zenletia.Parsers.Coco.Token i_tkHashOrPartition = null; Miberia.T12Data.Sql.Ast.TdByExpressionSequence i_v__4 = null; Miberia.T12Data.Sql.Ast.TdByExpressionSequence i_v__5 = null;

		// apply alternative: HASH | PARTITION followed by a by-expression sequence
		if (s.MλAlloc(ref c)) {
			start = c.c.RootIndex;

			// apply sequence start
			if (c.c.MoveNext()) {
				// backup variables substituted by the semantic actions
				c.c.Save();

				matched = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._HASH, this, default(RObjectType));
				if (!matched) {
					this.MλFailed(c.c.Value);
				} else {
					this.MλMatched(c.c.Value);
				}

				// The HASH and PARTITION branches share this loop: the first pass tries HASH, and
				// if that token or its BY list fails, the second pass retries the same token as
				// PARTITION. The flag limits it to one retry, so it can never loop more than
				// twice.
				bool partitionTried = false;
				while (true) {
					if (matched) {
						i_tkHashOrPartition = c.c.Value;

						// backup variables substituted by the semantic actions
						c.c.Save();

						fpart0 = c.c.CreateFragment();
						i_v__4 = ByExpressionSequence(in fpart0);

						if (!MatcherOps.MλIsFail(i_v__4)) {
							// confirm the character consumed
							c.c.Sync();

							// commit last match
							c.c.Commit();
							i_v__5 = i_v__4;

							// assert the character consumed into the parent cursor
							c.c.SyncParent();

							return CreateHashOrPartitionOrDimension(i_tkHashOrPartition, i_v__5);
						}

						// rollback character consumed
						c.c.Rollback();

						// reset the cursor to its siblings
						c.c.Restore();
					}
					// Once PARTITION has been tried, a failed BY list ends the alternative rather
					// than trying HASH again.
					if (partitionTried) {
						break;
					}
					partitionTried = true;

					// No MoveNext here: PARTITION is matched against the same token that failed as
					// HASH, because both words hold the same position in the clause.
					matched = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PARTITION, this, default(RObjectType));
					if (!matched) {
						this.MλFailed(c.c.Value);
						break;
					}
					this.MλMatched(c.c.Value);
				}

				// rollback character consumed
				c.c.Rollback();
			}
		}
		c.c.Reset(start);

		Zenletia.Parsers.Coco.Token i_tkDIMENSION = null;

		// apply alternative: DIMENSION
		if (s.MλAlloc(ref c)) {
			start = c.c.RootIndex;
			if (c.c.MoveNext()) {
				if (!(c.c.Value is not null && c.c.Value.MλMatch(Tokens._DIMENSION, this, default(RObjectType)))) {
					this.MλFailed(c.c.Value);
				} else {
					this.MλMatched(c.c.Value);
					i_tkDIMENSION = c.c.Value;

					// assert the character consumed into the parent cursor
					c.c.SyncParent();

					// DIMENSION takes no BY list, so the sequence argument is always null in this
					// form.
					return CreateHashOrPartitionOrDimension(i_tkDIMENSION, null);
				}
			}
		}
		c.c.Reset(start);

		return null; // acknowledge that the production fails if there are not available characters to read in the input stream

	}


	protected Miberia.T12Data.Sql.Ast.TdByExpressionSequence ByExpressionSequence(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
		global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
		c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>); var start = 0; Zenletia.Parsers.Coco.Token i_tkBY = null; System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlExpr> i_e__ = null; System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> i_v_s = null;

		// apply sequence start
		if (s.MλAlloc(ref c)) {
			start = c.c.RootIndex;
			if (c.c.MoveNext()) {
				if (!(c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._BY, this, default(RObjectType)))) {
					this.MλFailed(c.c.Value);
				} else {
					this.MλMatched(c.c.Value);
					i_tkBY = c.c.Value;

					// backup variables substituted by the semantic actions
					c.c.Save();

					// apply comma separated expression sequence
					Fragment<Zenletia.Parsers.Coco.Token> fpart0;fpart0 = c.c.CreateFragment();
					// At least one expression is required, with no upper bound. The expressions
					// are kept in one list and the commas in another, so the separators remain
					// available to the node.
					if (!MatcherOpsNullable.MλIsFail(base.Seq<Miberia.AnsiSql.AST.SqlExpr, TdParser>(this, ref fpart0, new B.SequenceElementParser<Miberia.AnsiSql.AST.SqlExpr, TdParser>((p, s2) => p.Expression(ref s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref i_e__, ref i_v_s, false, 1, int.MaxValue))) {
						c.c.Sync();
						c.c.Commit();

						// assert the character consumed into the parent cursor
						c.c.SyncParent();

						return CreateByExpressionSequence(i_tkBY, i_e__, i_v_s);
					}

					// backtrack
					c.c.Rollback();
				}
			}
		}
		c.c.Reset(start);

		return null; // acknowledge that the production fails if there are not available characters to read in the input stream

	}


	protected Miberia.T12Data.Sql.Ast.TdExecuteMap ExecuteMap(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
		global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
		c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>); var start = 0; Zenletia.Parsers.Coco.Token i_tkEXECUTE = null; Miberia.T12Data.Sql.Ast.TdMapOption i_mo = null; Miberia.T12Data.Sql.Ast.TdMapOption i_v__opt = null;

		// apply sequence start
		if (s.MλAlloc(ref c)) {
			start = c.c.RootIndex;
			if (c.c.MoveNext()) {
				if (!(c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EXECUTE, this, default(RObjectType)))) {
					this.MλFailed(c.c.Value);
				} else {
					this.MλMatched(c.c.Value);
					i_tkEXECUTE = c.c.Value;

					// backup variables substituted by the semantic actions
					c.c.Save();

					Fragment<Zenletia.Parsers.Coco.Token> fpart0;fpart0 = c.c.CreateFragment();
					i_mo = MapOption(in fpart0);

					// The map option after EXECUTE is required even though its holder is named as
					// optional. Without it the production returns null.
					if (MatcherOps.MλIsFail(i_mo)) {
						// rollback character consumed
						c.c.Rollback();
					} else {
						// confirm the character consumed
						c.c.Sync();

						// commit last match
						c.c.Commit();
						i_v__opt = i_mo;

						// assert the character consumed into the parent cursor
						c.c.SyncParent();

						return CreateExecuteMap(i_tkEXECUTE, i_v__opt);
					}
				}
			}
		}
		c.c.Reset(start);

		return null; // acknowledge that the production fails if there are not available characters to read in the input stream

	}


	protected Miberia.T12Data.Sql.Ast.TdOutTableSequence OutTableSequence(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
		global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
		c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>); uint step = 0u; var start = 0; Miberia.T12Data.Sql.Ast.TdOutTable i_v_ot = null; System.Collections.Generic.IList<Miberia.T12Data.Sql.Ast.TdOutTable> i_v__1 = null;
		int count_i_v__1 = 0;

		// apply sequence start
		if (s.MλAlloc(ref c)) {
			start = c.c.RootIndex;

			// apply once-loop (+)
			step &= 4294967294u;
			// A fresh list is null, so the count starts at zero.
			count_i_v__1 = i_v__1 == null ? 0 : i_v__1.Count;

			// apply repetition for symbolic closure kind +
			for (;;) {
				// backup variables substituted by the semantic actions
				c.c.Save();

				Fragment<Zenletia.Parsers.Coco.Token> fpart0;fpart0 = c.c.CreateFragment();
				i_v_ot = OutTable(in fpart0);

				if (MatcherOps.MλIsFail(i_v_ot)) {
					// rollback character consumed
					c.c.Rollback();
					// The first failed OutTable ends the loop. Tokens taken by the failed attempt
					// are rolled back, and the elements already matched are kept.
					break;
				}

				// confirm the character consumed
				c.c.Sync();

				// commit last match
				c.c.Commit();

				// apply operation: containingList add element
				Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref i_v__1, i_v_ot);

				step |= 1u;

				count_i_v__1 = i_v__1 == null ? 0 : i_v__1.Count;
			}

			if ((step & 1u) != 0u) {
				// Trims the list to the count recorded after the last successful add, so the
				// result holds only the elements that were committed.
				Zenletia.Matchine.Runtime.MatcherOps.SetLength(i_v__1, count_i_v__1);

				// assert the character consumed into the parent cursor
				c.c.SyncParent();

				// With zero elements the bit stays clear and the method falls through to return
				// null, so an empty OUT TABLE list is never produced.
				return CreateOutTableSequence(i_v__1);
			}
		}
		c.c.Reset(start);

		return null; // acknowledge that the production fails if there are not available characters to read in the input stream

	}


	/// <summary>
	/// Matches OUT TABLE name ( name ) with every part required. The name inside the parentheses is
	/// stored as the error table name, and any missing part gives null.
	/// </summary>
	protected Miberia.T12Data.Sql.Ast.TdOutTable OutTable(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
		global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
		c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>); var start = 0; Zenletia.Parsers.Coco.Token i_tkOUT = null; Zenletia.Parsers.Coco.Token i_tkTABLE = null; Miberia.AnsiSql.AST.SqlName i_tableName = null; Miberia.AnsiSql.AST.SqlName i_tn = null; Zenletia.Parsers.Coco.Token i_tkLPAR = null; Miberia.AnsiSql.AST.SqlName i_errorTableName = null; Miberia.AnsiSql.AST.SqlName i_em = null; Zenletia.Parsers.Coco.Token i_tkRPAR = null;
		Fragment<Zenletia.Parsers.Coco.Token> fpart0;
		bool matched;

		// apply sequence start
		if (s.MλAlloc(ref c)) {
			start = c.c.RootIndex;

			matched = c.c.MoveNext();
			if (matched) {
				matched = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OUT, this, default(RObjectType));
				if (!matched) {
					this.MλFailed(c.c.Value);
				} else {
					this.MλMatched(c.c.Value);
					i_tkOUT = c.c.Value;
				}
			}
			if (matched) {
				matched = c.c.MoveNext();
			}
			if (matched) {
				matched = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType));
				if (!matched) {
					this.MλFailed(c.c.Value);
				} else {
					this.MλMatched(c.c.Value);
					i_tkTABLE = c.c.Value;
				}
			}
			if (matched) {
				// backup variables substituted by the semantic actions
				c.c.Save();

				fpart0 = c.c.CreateFragment();
				i_tableName = Name(ref fpart0);

				if (MatcherOps.MλIsFail(i_tableName)) {
					// rollback character consumed
					c.c.Rollback();
					matched = false;
				} else {
					// confirm the character consumed
					c.c.Sync();

					// commit last match
					c.c.Commit();
					i_tn = i_tableName;
				}
			}
			if (matched) {
				matched = c.c.MoveNext();
			}
			if (matched) {
				matched = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType));
				if (!matched) {
					this.MλFailed(c.c.Value);
				} else {
					this.MλMatched(c.c.Value);
					i_tkLPAR = c.c.Value;
				}
			}
			if (matched) {
				// backup variables substituted by the semantic actions
				c.c.Save();

				fpart0 = c.c.CreateFragment();
				i_errorTableName = Name(ref fpart0);

				if (MatcherOps.MλIsFail(i_errorTableName)) {
					// rollback character consumed
					c.c.Rollback();
					matched = false;
				} else {
					// confirm the character consumed
					c.c.Sync();

					// commit last match
					c.c.Commit();
					i_em = i_errorTableName;
				}
			}
			if (matched) {
				matched = c.c.MoveNext();
			}
			if (matched) {
				matched = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType));
				if (!matched) {
					this.MλFailed(c.c.Value);
				} else {
					this.MλMatched(c.c.Value);
					i_tkRPAR = c.c.Value;

					// assert the character consumed into the parent cursor
					c.c.SyncParent();

					return CreateOutTable(i_tkOUT, i_tkTABLE, i_tn, i_tkLPAR, i_em, i_tkRPAR);
				}
			}
		}
		c.c.Reset(start);

		return null; // acknowledge that the production fails if there are not available characters to read in the input stream

	}


}
}
