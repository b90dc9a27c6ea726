/*
 * Extends the base SQL parser with Spark rules: LATERAL table factors, DELETE with optional
 * clauses, ALTER VIEW owner changes, REFRESH, DESCRIBE TABLE, and a literal-or-name expression.
 * Every rule method follows one cursor pattern. It allocates a cursor over the fragment and
 * remembers the root index. It saves the position before each sub-rule, rolls back if the sub-rule
 * fails, and syncs and commits if it succeeds. It calls SyncParent just before returning a node. A
 * rule that fails resets to the remembered root index and returns null. Overrides try the Spark
 * alternative first and then fall back to the base parser's rule.
 */
using System;
using Zenletia.Matchine.Runtime.Collections;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Snowflake.CodeModeling.Spark.Sql.AST;



namespace Snowflake.CodeModeling.Spark.Sql.Parser {

    public partial class SparkParser : SqlParser {

		/// <summary>
		/// Tries a LATERAL table factor before any base-class table factor, so input that starts
		/// with LATERAL is claimed here first.
		/// </summary>
		protected override SqlTableFactor TableFactorElements(in Fragment<Token> s)
		{
			var auxF1 = default(CursorForFragment<Token>);
			int auxP = default(int);
			SparkLateralTableFactor auxL = default(SparkLateralTableFactor);
			SparkLateralTableFactor auxR = default(SparkLateralTableFactor);

			// TableFactorElements => LateralTableFactor
			if (s.MλAlloc(ref auxF1)) {
					// The root index is kept so that Reset below can undo anything this
					// alternative consumed before falling back.
					auxP = auxF1.c.RootIndex;
				auxF1.c.Save();
				// invoke LateralTableFactor
				auxL = this.LateralTableFactor(auxF1.c.CreateFragment());
				if (auxL.MλIsFail())
				{
					auxF1.c.Rollback();
				}
				else
				{
					auxF1.c.Sync();
					auxF1.c.Commit();
					auxR = auxL;
					auxF1.c.SyncParent();
					return auxR;
				}
			}
			// Reached when LATERAL did not match or no cursor could be allocated. The cursor is
			// reset so the base rule sees the fragment from its start.
			auxF1.c.Reset(auxP);
			return base.TableFactorElements(in s);
		}
		/// <summary>
		/// Parses the keyword LATERAL, then one LateralOption, then the table-factor options. It
		/// returns null unless all three succeed.
		/// </summary>
		protected virtual SparkLateralTableFactor LateralTableFactor(in Fragment<Token> s)
		{
			var auxF1 = default(CursorForFragment<Token>);
			int auxP = default(int);
			Token auxT = default(Token);
			SqlExpr auxE = default(SqlExpr);
			SqlExpr auxF2 = default(SqlExpr);
			IList<ISqlTableFactorOption> auxOp = default(IList<ISqlTableFactorOption>);

			// LateralTableFactor => "LATERAL" LateralOption SeqTableFactorOption
			if (s.MλAlloc(ref auxF1)) {
					auxP = auxF1.c.RootIndex;
				if (auxF1.c.MoveNext()) {
					// A null token counts as a mismatch, the same as any token other than LATERAL.
					if (auxF1.c.Value is null || !auxF1.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LATERAL, this, default(RObjectType)))
					{
						this.MλFailed(auxF1.c.Value);
					}
					else
					{
						this.MλMatched(auxF1.c.Value);
						auxT = auxF1.c.Value;
						auxF1.c.Save();
						// invoke LateralOption
						auxE = this.LateralOption(auxF1.c.CreateFragment());
						// If the option after LATERAL fails, only that attempt is rolled back.
						// Control then drops to the reset at the end, so the consumed LATERAL is
						// undone as well.
						if (auxE.MλIsFail())
						{
							auxF1.c.Rollback();
						}
						else
						{
							auxF1.c.Sync();
							auxF1.c.Commit();
							auxF2 = auxE;
							auxF1.c.Save();
							// invoke SeqTableFactorOption
							if (!this.SeqTableFactorOption(auxF1.c.CreateFragment(), out auxOp).MλIsFail())
							{
								auxF1.c.Sync();
								auxF1.c.Commit();
								auxF1.c.SyncParent();
								return CreateLateralTableFactor(auxT, auxF2, auxOp);
							}
							auxF1.c.Rollback();
						}
					}
				}
			}
			auxF1.c.Reset(auxP);
			return null;
		}
		/// <summary>
		/// Tries three alternatives in a fixed order: subquery, then function call, then plain
		/// primary expression. The first one that succeeds wins.
		/// </summary>
		protected virtual SqlExpr LateralOption(in Fragment<Token> s)
		{
			var auxF1 = default(CursorForFragment<Token>);
			int auxP = default(int);
			SqlSubQuery auxSub = default(SqlSubQuery);
			SqlSubQuery auxS1 = default(SqlSubQuery);
			// LateralOption => SubQuery
			if (s.MλAlloc(ref auxF1)) {
					auxP = auxF1.c.RootIndex;
				auxF1.c.Save();
				// invoke SubQuery
				auxSub = this.SubQuery(auxF1.c.CreateFragment());
				if (auxSub.MλIsFail())
				{
					auxF1.c.Rollback();
				}
				else
				{
					auxF1.c.Sync();
					auxF1.c.Commit();
					auxS1 = auxSub;
					auxF1.c.SyncParent();
					return auxS1;
				}
			}
			// Resetting to the root index between alternatives makes each alternative start from
			// the same token.
			auxF1.c.Reset(auxP);
			SqlExpr auxE0 = default(SqlExpr);
			SqlExpr auxF3 = default(SqlExpr);
			// LateralOption => FunctionExpr
			if (s.MλAlloc(ref auxF1)) {
					auxP = auxF1.c.RootIndex;
				auxF1.c.Save();
				// invoke FunctionExpr
				auxE0 = this.FunctionExpr(auxF1.c.CreateFragment());
				if (auxE0.MλIsFail())
				{
					auxF1.c.Rollback();
				}
				else
				{
					auxF1.c.Sync();
					auxF1.c.Commit();
					auxF3 = auxE0;
					auxF1.c.SyncParent();
					return auxF3;
				}
			}
			auxF1.c.Reset(auxP);
			SqlExpr aux = default(SqlExpr);
			SqlExpr auxF0 = default(SqlExpr);
			// LateralOption => ValueExpressionPrimary
			if (s.MλAlloc(ref auxF1)) {
					auxP = auxF1.c.RootIndex;
				auxF1.c.Save();
				// invoke ValueExpressionPrimary
				aux = this.ValueExpressionPrimary(auxF1.c.CreateFragment());
				if (aux.MλIsFail())
				{
					auxF1.c.Rollback();
				}
				else
				{
					auxF1.c.Sync();
					auxF1.c.Commit();
					auxF0 = aux;
					auxF1.c.SyncParent();
					return auxF0;
				}
			}
			auxF1.c.Reset(auxP);
			return null;
		}
		/// <summary>
		/// A function call here is any primary expression followed directly by an argument list.
		/// Both parts must succeed before CreateFunctionExpr is called.
		/// </summary>
		protected virtual SqlExpr FunctionExpr(in Fragment<Token> s)
		{
			var auxF1 = default(CursorForFragment<Token>);
			int auxP = default(int);
			SqlExpr auxEx = default(SqlExpr);
			SqlExpr auxE = default(SqlExpr);
			SqlArgumentList auxA = default(SqlArgumentList);
			SqlArgumentList auxA0 = default(SqlArgumentList);
			// FunctionExpr => ValueExpressionPrimary ArgumentList
			if (s.MλAlloc(ref auxF1)) {
					auxP = auxF1.c.RootIndex;
				auxF1.c.Save();
				// invoke ValueExpressionPrimary
				auxEx = this.ValueExpressionPrimary(auxF1.c.CreateFragment());
				if (auxEx.MλIsFail())
				{
					auxF1.c.Rollback();
				}
				else
				{
					auxF1.c.Sync();
					auxF1.c.Commit();
					auxE = auxEx;
					auxF1.c.Save();
					// invoke ArgumentList
					auxA = this.ArgumentList(auxF1.c.CreateFragment());
					if (auxA.MλIsFail())
					{
						auxF1.c.Rollback();
					}
					else
					{
						auxF1.c.Sync();
						auxF1.c.Commit();
						auxA0 = auxA;
						auxF1.c.SyncParent();
						return CreateFunctionExpr(auxE, auxA0);
					}
				}
			}
			auxF1.c.Reset(auxP);
			return null;
		}
		/// <summary>
		/// The already-consumed DELETE token arrives as init, and the rest is handed to
		/// DeleteConcat. If that fails, the base Delete rule gets the same token and fragment.
		/// </summary>
		protected override ISqlDml Delete(Token init, in Fragment<Token> s)
		{
			var auxF1 = default(CursorForFragment<Token>);
			int auxP = default(int);
			ISqlDml auxD = default(ISqlDml);
			ISqlDml auxD0 = default(ISqlDml);
			// Delete => init DeleteConcat
			if (s.MλAlloc(ref auxF1)) {
					auxP = auxF1.c.RootIndex;
				auxF1.c.Save();
				// invoke DeleteConcat
				auxD = this.DeleteConcat(init, auxF1.c.CreateFragment());
				if (auxD.MλIsFail())
				{
					auxF1.c.Rollback();
				}
				else
				{
					auxF1.c.Sync();
					auxF1.c.Commit();
					auxD0 = auxD;
					auxF1.c.SyncParent();
					return auxD0;
				}
			}
			auxF1.c.Reset(auxP);
			return base.Delete(init, in s);
		}
		/// <summary>
		/// Every part after DELETE is optional: FROM, WHERE, USING and a trailing CONCATIDENT
		/// token. The method builds a delete node from whichever parts matched, with missing parts
		/// left at their null defaults.
		/// </summary>
		protected virtual ISqlDml DeleteConcat(Token init, in Fragment<Token> s)
		{
			var auxF1 = default(CursorForFragment<Token>);
			SqlFromClause auxF = default(SqlFromClause);
			SqlFromClause auxF0 = default(SqlFromClause);
			SqlWhereClause auxW = default(SqlWhereClause);
			SqlWhereClause auxW0 = default(SqlWhereClause);
			SqlUsing auxU = default(SqlUsing);
			SqlUsing auxU1 = default(SqlUsing);
			Token auxT0 = default(Token);
			// These copies start as the null defaults. A failed optional part restores its result
			// to them, so the node gets null rather than a partial value.
			Token auxT1 = auxT0;
			SqlUsing auxU0 = auxU1;
			SqlWhereClause auxW1 = auxW0;
			SqlFromClause auxF2 = auxF0;
			// DeleteConcat => [ From ] [ WhereClause ] [ Using ] [ CONCATIDENT ]
			if (s.MλAlloc(ref auxF1)) {
				// Each optional part uses two saves. The inner one is rolled back after a failed
				// invocation, and the outer one is restored so the cursor returns to where the
				// part began.
				auxF1.c.Save();
				auxF2 = auxF0;
				auxF1.c.Save();
				// invoke From
				auxF = this.From(auxF1.c.CreateFragment());
				if (auxF.MλIsFail())
				{
					auxF1.c.Rollback();
					auxF1.c.Restore();
					auxF0 = auxF2;
				}
				else
				{
					auxF1.c.Sync();
					auxF1.c.Commit();
					auxF0 = auxF;
				}
				auxF1.c.Save();
				auxW1 = auxW0;
				auxF1.c.Save();
				// invoke WhereClause
				auxW = this.WhereClause(auxF1.c.CreateFragment());
				if (auxW.MλIsFail())
				{
					auxF1.c.Rollback();
					auxF1.c.Restore();
					auxW0 = auxW1;
				}
				else
				{
					auxF1.c.Sync();
					auxF1.c.Commit();
					auxW0 = auxW;
				}
				auxF1.c.Save();
				auxU0 = auxU1;
				auxF1.c.Save();
				// invoke Using
				auxU = this.Using(auxF1.c.CreateFragment());
				if (auxU.MλIsFail())
				{
					auxF1.c.Rollback();
					auxF1.c.Restore();
					auxU1 = auxU0;
				}
				else
				{
					auxF1.c.Sync();
					auxF1.c.Commit();
					// A Using call that succeeds but yields null is treated like an absent clause.
					// The position is restored and the default is kept.
					if (auxU != null) {
						auxU1 = auxU;
					}
					else
					{
						auxF1.c.Restore();
						auxU1 = auxU0;
					}
				}
				auxF1.c.Save();
				// If no token remains, the CONCATIDENT slot simply stays at its default. Only a
				// present but non-matching token triggers a restore.
				if (auxF1.c.MoveNext())
				{
					auxT1 = auxT0;
					if (auxF1.c.Value is null || !auxF1.c.Value.MλMatch<RObjectType>(Tokens._CONCATIDENT, this, default(RObjectType)))
					{
						this.MλFailed(auxF1.c.Value);
						auxF1.c.Restore();
						auxT0 = auxT1;
					}
					else
					{
						this.MλMatched(auxF1.c.Value);
						auxT0 = auxF1.c.Value;
					}
				}
			}
			else
			{
				auxF1.c.Restore();
				auxT0 = auxT1;
			}
			auxF1.c.SyncParent();
			return CreateDelete(init, auxF0, auxW0, auxU1, auxT0);
		}
		/// <summary>
		/// Tries the Spark OWNER TO form before any base-class ALTER VIEW option.
		/// </summary>
		protected override ISqlAlterViewOption AlterViewOptions(in Fragment<Token> s)
		{
			var auxF1 = default(CursorForFragment<Token>);
			int auxP = default(int);
			SparkAlterViewOwnerTo auxA = default(SparkAlterViewOwnerTo);
			SparkAlterViewOwnerTo auxA0 = default(SparkAlterViewOwnerTo);
			// AlterViewOptions => AlterViewOwnerTo
			if (s.MλAlloc(ref auxF1)) {
					auxP = auxF1.c.RootIndex;
				auxF1.c.Save();
				// invoke AlterViewOwnerTo
				auxA = this.AlterViewOwnerTo(auxF1.c.CreateFragment());
				if (auxA.MλIsFail())
				{
					auxF1.c.Rollback();
				}
				else
				{
					auxF1.c.Sync();
					auxF1.c.Commit();
					auxA0 = auxA;
					auxF1.c.SyncParent();
					return auxA0;
				}
			}
			auxF1.c.Reset(auxP);
			return base.AlterViewOptions(in s);
		}
		/// <summary>
		/// Wraps a successfully parsed OwnerTo clause in the Spark owner-to node. No other
		/// alternative exists here.
		/// </summary>
		protected virtual SparkAlterViewOwnerTo AlterViewOwnerTo(in Fragment<Token> s)
		{
			var auxF1 = default(CursorForFragment<Token>);
			int auxP = default(int);
			SqlOwnerTo auxO = default(SqlOwnerTo);
			SqlOwnerTo auxO0 = default(SqlOwnerTo);
			// AlterViewOwnerTo => OwnerTo
			if (s.MλAlloc(ref auxF1)) {
					auxP = auxF1.c.RootIndex;
				auxF1.c.Save();
				// invoke OwnerTo
				auxO = this.OwnerTo(auxF1.c.CreateFragment());
				if (auxO.MλIsFail())
				{
					auxF1.c.Rollback();
				}
				else
				{
					auxF1.c.Sync();
					auxF1.c.Commit();
					auxO0 = auxO;
					auxF1.c.SyncParent();
					return CreateAlterViewOwnerTo(auxO0);
				}
			}
			auxF1.c.Reset(auxP);
			return null;
		}
		/// <summary>
		/// Parses REFRESH, an optional TABLE keyword, and a name. Bit 1 of fragment records that
		/// the TABLE slot is treated as absent.
		/// </summary>
		protected virtual SparkRefresh Refresh(in Fragment<Token> s)
		{
			var auxF1 = default(CursorForFragment<Token>);
			UInt32 fragment = default(UInt32);
			int auxP = default(int);
			Token auxR = default(Token);
			Token auxT = default(Token);
			SqlName auxN = default(SqlName);
			SqlName auxN0 = default(SqlName);
			Token auxT0 = auxT;
			// Refresh => "REFRESH" [ "TABLE" ] Name
			if (s.MλAlloc(ref auxF1)) {
					auxP = auxF1.c.RootIndex;
				// Without a first token nothing can match, so the method resets and returns null
				// right away.
				if (!auxF1.c.MoveNext()) {
					auxF1.c.Reset(auxP);
					return null;
				}
				if (auxF1.c.Value is null || !auxF1.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._REFRESH, this, default(RObjectType)))
				{
					this.MλFailed(auxF1.c.Value);
					auxF1.c.Reset(auxP);
					return null;
				}
				this.MλMatched(auxF1.c.Value);
				auxR = auxF1.c.Value;
				auxF1.c.Save();
				if (!auxF1.c.MoveNext())
				{
					// No token after REFRESH: the TABLE slot is marked absent, and the Name
					// attempt below will fail on the empty remainder.
					fragment |= 1U;
				}
				else
				{
					// The mask clears bit 1, marking TABLE as not yet ruled out before the token
					// is tested.
					fragment &= 4294967294U;
					auxT0 = auxT;
					if (auxF1.c.Value is null || !auxF1.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType)))
					{
						this.MλFailed(auxF1.c.Value);
						auxF1.c.Restore();
						fragment |= 1U;
						auxT = auxT0;
					}
					else
					{
						this.MλMatched(auxF1.c.Value);
						auxT = auxF1.c.Value;
					}
				}
			}
			else
			{
				auxF1.c.Restore();
				fragment |= 1U;
				auxT = auxT0;
			}
			// Backtracking loop. If Name fails after TABLE was taken, the cursor is restored to
			// just after REFRESH, TABLE is marked absent, and Name is tried once more on that
			// token. For "REFRESH TABLE", the second pass offers the word TABLE to Name itself.
			while (true)
			{
				auxF1.c.Save();
				// invoke Name
				auxN = this.Name(auxF1.c.CreateFragment());
				if (!auxN.MλIsFail())
				{
					auxF1.c.Sync();
					auxF1.c.Commit();
					auxN0 = auxN;
					auxF1.c.SyncParent();
					return CreateRefresh(auxR, auxT, auxN0);
				}
				auxF1.c.Rollback();
				// Once bit 1 is set, both readings of the optional keyword have been tried, so the
				// loop gives up.
				if ((fragment & 1U) != 0U)
				{
					break;
				}
				auxF1.c.Restore();
				fragment |= 1U;
				auxT = auxT0;
			}
			auxF1.c.Rollback();
			auxF1.c.Reset(auxP);
			return null;
		}
		/// <summary>
		/// Parses a describe keyword, optional TABLE, optional EXTENDED, a required name, an
		/// optional partition clause, and an optional trailing name. Bit 8 of fragment marks TABLE
		/// as skipped and bit 4 marks EXTENDED as skipped.
		/// </summary>
		protected SparkDescribeTable DescribeTable(in Fragment<Token> s)
		{
			var auxF1 = default(CursorForFragment<Token>);
			UInt32 fragment = default(UInt32);
			int auxP = default(int);
			SparkDescOrDescribeKeyword auxD = default(SparkDescOrDescribeKeyword);
			SparkDescOrDescribeKeyword auxD0 = default(SparkDescOrDescribeKeyword);
			Token auxT = default(Token);
			Token auxE = default(Token);
			SqlName auxN = default(SqlName);
			SqlName auxN0 = default(SqlName);
			SparkPartitionClause auxP0 = default(SparkPartitionClause);
			SparkPartitionClause auxP1 = default(SparkPartitionClause);
			SqlName auxN1 = default(SqlName);
			SqlName auxN2 = default(SqlName);
			SqlName auxN3 = auxN2;
			SparkPartitionClause auxP2 = auxP1;
			Token auxE0 = auxE;
			Token auxT0 = auxT;
			bool auxNameFound = false;
			// DescribeTable => DescribeKeyword [ "TABLE" ] [ "EXTENDED" ] Name [ PartitionClause ] [ Name ]
			if (!s.MλAlloc(ref auxF1))
			{
				auxF1.c.Restore();
				auxN2 = auxN3;
				auxF1.c.SyncParent();
				return CreateDescribeTable(auxD0, auxT, auxE, auxN0, auxP1, auxN2);
			}
			auxP = auxF1.c.RootIndex;
			auxF1.c.Save();
			// invoke DescribeKeyword
			auxD = this.DescribeKeyword(auxF1.c.CreateFragment());
			// Unlike the later parts, the describe keyword is required. Its failure ends the rule
			// with null.
			if (auxD.MλIsFail())
			{
				auxF1.c.Rollback();
				auxF1.c.Reset(auxP);
				return null;
			}
			auxF1.c.Sync();
			auxF1.c.Commit();
			auxD0 = auxD;
			auxF1.c.Save();
			if (!auxF1.c.MoveNext())
			{
				fragment |= 8U;
			}
			else
			{
				// Clears bit 8, so TABLE counts as present until its token fails to match.
				fragment &= 4294967287U;
				auxT0 = auxT;
				if (auxF1.c.Value is null || !auxF1.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType)))
				{
					this.MλFailed(auxF1.c.Value);
					auxF1.c.Restore();
					fragment |= 8U;
					auxT = auxT0;
				}
				else
				{
					this.MλMatched(auxF1.c.Value);
					auxT = auxF1.c.Value;
				}
			}
			// Outer loop over the TABLE choice and inner loop over the EXTENDED choice. Together
			// they try TABLE with EXTENDED, TABLE without EXTENDED, EXTENDED without TABLE, and
			// neither. For "DESC TABLE t", TABLE matches, EXTENDED fails on t and is skipped, and
			// Name reads t on the first pass.
			while (!auxNameFound)
			{
				auxF1.c.Save();
				if (!auxF1.c.MoveNext())
				{
					fragment |= 4U;
				}
				else
				{
					// Clears bit 4 at the start of each outer pass. After TABLE is dropped,
					// EXTENDED is tested again from the new position.
					fragment &= 4294967291U;
					auxE0 = auxE;
					if (auxF1.c.Value is null || !auxF1.c.Value.MλMatch<RObjectType>(Tokens._EXTENDED, this, default(RObjectType)))
					{
						this.MλFailed(auxF1.c.Value);
						auxF1.c.Restore();
						fragment |= 4U;
						auxE = auxE0;
					}
					else
					{
						this.MλMatched(auxF1.c.Value);
						auxE = auxF1.c.Value;
					}
				}
				while (true)
				{
					auxF1.c.Save();
					// invoke Name
					auxN = this.Name(auxF1.c.CreateFragment());
					if (!auxN.MλIsFail())
					{
						auxF1.c.Sync();
						auxF1.c.Commit();
						auxN0 = auxN;
						auxNameFound = true;
						break;
					}
					auxF1.c.Rollback();
					// EXTENDED is already skipped and Name still failed, so this TABLE choice is
					// exhausted. Control leaves the inner loop to reconsider TABLE.
					if ((fragment & 4U) != 0U)
					{
						break;
					}
					auxF1.c.Restore();
					fragment |= 4U;
					auxE = auxE0;
				}
				if (!auxNameFound)
				{
					auxF1.c.Rollback();
					// Both optional keywords are skipped and no name was found, so the whole rule
					// fails and resets to the root index.
					if ((fragment & 8U) != 0U)
					{
						auxF1.c.Rollback();
						auxF1.c.Reset(auxP);
						return null;
					}
					auxF1.c.Restore();
					fragment |= 8U;
					auxT = auxT0;
				}
			}
			// The partition clause and second name are optional. When either fails, the cursor is
			// restored and its slot keeps the null default.
			auxF1.c.Save();
			auxP2 = auxP1;
			auxF1.c.Save();
			// invoke PartitionClause
			auxP0 = this.PartitionClause(auxF1.c.CreateFragment());
			if (auxP0.MλIsFail())
			{
				auxF1.c.Rollback();
				auxF1.c.Restore();
				auxP1 = auxP2;
			}
			else
			{
				auxF1.c.Sync();
				auxF1.c.Commit();
				auxP1 = auxP0;
			}
			auxF1.c.Save();
			auxN3 = auxN2;
			auxF1.c.Save();
			// invoke Name
			auxN1 = this.Name(auxF1.c.CreateFragment());
			if (auxN1.MλIsFail())
			{
				auxF1.c.Rollback();
				auxF1.c.Restore();
				auxN2 = auxN3;
			}
			else
			{
				auxF1.c.Sync();
				auxF1.c.Commit();
				auxN2 = auxN1;
			}
			auxF1.c.SyncParent();
			return CreateDescribeTable(auxD0, auxT, auxE, auxN0, auxP1, auxN2);
		}
		/// <summary>
		/// Tries a literal first and a name expression second. A token that could be read as either
		/// becomes a literal.
		/// </summary>
		protected virtual SqlExpr NameExprOrLiteralExpr(in Fragment<Token> s)
		{
			var auxF1 = default(CursorForFragment<Token>);
			int auxP = default(int);
			SqlExpr auxE = default(SqlExpr);
			SqlExpr auxF2 = default(SqlExpr);
			// NameExprOrLiteralExpr => LiteralExpression
			if (s.MλAlloc(ref auxF1)) {
					auxP = auxF1.c.RootIndex;
				auxF1.c.Save();
				// invoke LiteralExpression
				auxE = this.LiteralExpression(auxF1.c.CreateFragment());
				if (auxE.MλIsFail())
				{
					auxF1.c.Rollback();
				}
				else
				{
					auxF1.c.Sync();
					auxF1.c.Commit();
					auxF2 = auxE;
					auxF1.c.SyncParent();
					return auxF2;
				}
			}
			// The reset gives NameExpr the same starting token that LiteralExpression saw.
			auxF1.c.Reset(auxP);
			SqlExpr auxN = default(SqlExpr);
			SqlExpr auxF0 = default(SqlExpr);
			// NameExprOrLiteralExpr => NameExpr
			if (s.MλAlloc(ref auxF1)) {
					auxP = auxF1.c.RootIndex;
				auxF1.c.Save();
				// invoke NameExpr
				auxN = this.NameExpr(auxF1.c.CreateFragment());
				if (auxN.MλIsFail())
				{
					auxF1.c.Rollback();
				}
				else
				{
					auxF1.c.Sync();
					auxF1.c.Commit();
					auxF0 = auxN;
					auxF1.c.SyncParent();
					return auxF0;
				}
			}
			auxF1.c.Reset(auxP);
			return null;
		}
    }
}
