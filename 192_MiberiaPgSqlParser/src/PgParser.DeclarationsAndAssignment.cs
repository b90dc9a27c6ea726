/*
 * Parses declaration lists, assignment statements, local variable assignments, assigned values and
 * select bodies for the PostgreSQL parser. Most methods allocate a cursor over their token
 * fragment and try sub-rules on child fragments. They commit the cursor when a sub-rule succeeds
 * and roll it back when it fails. When nothing matches, they reset to the root index and return
 * default. Matched parts go to the Create* factory methods. VariableValue is the value rule shared
 * by AssignStat and LocalVariableAssignExpression, and SelectBodyExpr is one of its alternatives.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.Parser;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.Pg.Sql.Parser;

public partial class PgParser : SqlParser
{

	#region Block Parsing (Body)

	/// <summary>
	/// Returns a list with no items when the block starts straight at BEGIN. Otherwise it parses
	/// DeclarationItemWithSemiColon repeatedly until one fails, so "a int; b text;" yields two
	/// items. With zero items the rule fails.
	/// </summary>
	protected override SqlDeclareStatementBody DeclarationItemList(in Fragment<Token> s)
	{
		Token t = s.First();
		// BEGIN is only inspected through s.First() before a cursor exists, so it is left for the
		// caller to consume.
		if (t != null && t.MλMatch(Tokens._BEGIN, this, default(RObjectType))) { MλMatched(t); return CreateDeclarationItemList(null); } else { MλFailed(t); }
		SqlDeclarationItemWithSemiColon FγP2γ = default;
		IList<SqlDeclarationItemWithSemiColon> FγV2γ = default;
		int FγV1γ = 0;
		uint FγC1γ_1 = 0;
		int iγ = 0;
		CursorForFragment<Token> cγ;
		if (s.MλAlloc(out cγ))
		{
			iγ = cγ.c.RootIndex;
			// Bit 0 of FγC1γ_1 records whether any item matched. It is set after each success and
			// tested after the loop.
			FγC1γ_1 = FγC1γ_1 & 4294967294u;
			FγV1γ = FγV2γ == null ? 0 : FγV2γ.Count;
			while (true)
			{
				cγ.c.Save();
				var pγ = this;
				var fγ = cγ.c.CreateFragment();
				FγP2γ = pγ.DeclarationItemWithSemiColon(ref fγ);
				if (FγP2γ.MλIsFail())
				{
					cγ.c.Rollback();
					break;
				}
				else
				{
					cγ.c.Sync();
					cγ.c.Commit();
					MatcherOps.AddBinding(ref FγV2γ,FγP2γ);
					FγC1γ_1 = (FγC1γ_1 | 1u);
					FγV1γ = FγV2γ == null ? 0 : FγV2γ.Count;
					continue;
				}
			}
			// The loop itself never fails, so this bit test is what makes an empty declaration
			// list a failure instead of a success.
			if ((FγC1γ_1 & 1u) != 0u)
			{
				MatcherOps.SetLength(FγV2γ, FγV1γ);
				goto L0;
			}
		}
		// Resetting to the root index leaves the caller's position untouched on failure.
		cγ.c.Reset(iγ);
		goto L1;
		L0:
		cγ.c.SyncParent();
		return CreateDeclarationItemList(FγV2γ);
		L1:
		return default;
	}
	/// <summary>
	/// Parses target, operator, value, where the target is a PrimaryExpression and the operator is
	/// '=' or ':='. For "x := 1", x is parsed, '=' fails and jumps to FγL99, which sets bit 0 and
	/// matches ':='. Control then returns to FγL0, which keeps the operator token and parses "1"
	/// through VariableValue.
	/// </summary>
	protected virtual PgAssignStat AssignStat(in Fragment<Token> s)
	{
		bool FγΔ1γ = false;
		CursorForFragment<Token> cγ;
		uint FγC1γ_1 = 0;
		int iγ = 0;
		SqlExpr Pγ1γ = default, Pγ3γ = default;
		Token vγ4γ = default;
		ISqlVariableValue Pγ2γ = default, Pγ5γ = default;
		if (!s.MλAlloc(out cγ))
		{
			goto FγL98;
		}
		iγ = cγ.c.RootIndex;
		cγ.c.Save();
		var pγ = this;
		var fγ = cγ.c.CreateFragment();
		Pγ1γ = pγ.PrimaryExpression(ref fγ);
		if (Pγ1γ.MλIsFail())
		{
			cγ.c.Rollback();
			goto FγL101;
		}
		cγ.c.Sync();
		cγ.c.Commit();
		Pγ3γ = (Pγ1γ);
		if (!cγ.c.MoveNext())
		{
			goto FγL101;
		}
		cγ.c.Save();
		FγC1γ_1 = FγC1γ_1 & 4294967294u;
		if (cγ.c.Value != null && cγ.c.Value.MλMatch(Tokens._EQ, this, default(RObjectType))) { MλMatched(cγ.c.Value); } else { MλFailed(cγ.c.Value); goto FγL99; }
	FγL0:
		vγ4γ = (cγ.c.Value);
		// Once an operator has matched, FγΔ1γ turns true, and only then is error recovery tried
		// after a failure.
		const int fγt_0 = 1;
		FγΔ1γ = (fγt_0 != 0);
		if (fγt_0 != 0)
		{
			cγ.c.Save();
			var pγ0 = this;
			var fγ0 = cγ.c.CreateFragment();
			Pγ2γ = pγ0.VariableValue(fγ0);
			if (Pγ2γ.MλIsFail())
			{
				cγ.c.Rollback();
			}
			else
			{
				cγ.c.Sync();
				cγ.c.Commit();
				Pγ5γ = (Pγ2γ);
				goto L0;
			}
		}
	// Reached when the value fails to parse. Because bit 0 is already set at that point, FγL99
	// rolls back instead of retrying the operator.
	FγL98:
		cγ.c.Restore();
	FγL99:
		if ((FγC1γ_1 & 1u) == 0u)
		{
			FγC1γ_1 = (FγC1γ_1 | 1u);
			if (cγ.c.Value != null && cγ.c.Value.MλMatch(Tokens._COLONASSIGN, this, default(RObjectType))) { MλMatched(cγ.c.Value); goto FγL0; } else { MλFailed(cγ.c.Value); }
		}
		cγ.c.Rollback();
	FγL101:
		cγ.c.Reset(iγ);
		goto L1;
		L0:
		cγ.c.SyncParent();
		return CreateAssignStat(Pγ3γ, vγ4γ, Pγ5γ);
		L1:
		PgAssignStat FγRecoverγ = null;
		PgAssignStat FγR_γ = null;
		if (FγΔ1γ == true)
		{
			// Recovery reparses the original fragment s with AssignStatementRecovery. A non-failed
			// result replaces the default return.
			FγRecoverγ = TryRecover<PgAssignStat>(in s, AssignStatementRecovery, PgAssignStat.Factory);
			if (!(FγRecoverγ.MλIsFail()))
			{
				FγR_γ = (FγRecoverγ);
				return FγR_γ;
			}
		}
		return default;
	}
	#endregion
	#region Assignment

	/// <summary>
	/// Requires an AssignmentOption followed by a VariableValue. If either part fails, the cursor
	/// is reset and default is returned.
	/// </summary>
	protected override SqlLocalVariableAssignExpression LocalVariableAssignExpression(in Fragment<Token> s)
	{
		int iγ = 0;
		ISqlColumnDefinitionOption Pγ1γ = default, Pγ2γ = default;
		ISqlVariableValue Pγ3γ = default, Pγ4γ = default;
		CursorForFragment<Token> cγ;
		if (s.MλAlloc(out cγ))
		{
			iγ = cγ.c.RootIndex;
			cγ.c.Save();
			var pγ = this;
			var fγ = cγ.c.CreateFragment();
			Pγ1γ = pγ.AssignmentOption(ref fγ);
			if (Pγ1γ.MλIsFail())
			{
				cγ.c.Rollback();
			}
			else
			{
				cγ.c.Sync();
				cγ.c.Commit();
				Pγ2γ = (Pγ1γ);
				cγ.c.Save();
				var pγ0 = this;
				var fγ0 = cγ.c.CreateFragment();
				Pγ3γ = pγ0.VariableValue(in fγ0);
				if (Pγ3γ.MλIsFail())
				{
					cγ.c.Rollback();
				}
				else
				{
					cγ.c.Sync();
					cγ.c.Commit();
					Pγ4γ = (Pγ3γ);
					goto L0;
				}
			}
		}
		cγ.c.Reset(iγ);
		goto L1;
		L0:
		cγ.c.SyncParent();
		return CreateLocalVariableAssignExpression(Pγ2γ, Pγ4γ);
		L1:
		return default;
	}
	/// <summary>
	/// Tries SelectExpr, then SelectBodyExpr, then a general expression without an AS clause, and
	/// returns the first that succeeds. Because of this order, input accepted by SelectExpr is
	/// never parsed as a plain expression.
	/// </summary>
	protected virtual ISqlVariableValue VariableValue(in Fragment<Token> s)
	{
		CursorForFragment<Token> cγ;
		int iγ = 0;
		SqlSelectExpr Pγ1γ = default;
		SqlSelectExpr Pγ3γ = default;
		if (s.MλAlloc(out cγ))
		{
			iγ = cγ.c.RootIndex;
			cγ.c.Save();
			var pγ = this;
			var fγ = cγ.c.CreateFragment();
			Pγ1γ = pγ.SelectExpr(ref fγ);
			if (Pγ1γ.MλIsFail())
			{
				cγ.c.Rollback();
			}
			else
			{
				cγ.c.Sync();
				cγ.c.Commit();
				Pγ3γ = (Pγ1γ);
				goto L0;
			}
		}
		// Each failed alternative resets to the root index, and the next alternative allocates a
		// fresh cursor from s.
		cγ.c.Reset(iγ);
		goto L1;
		L0:
		cγ.c.SyncParent();
		return Pγ3γ;
		L1:
		SqlSelectBody Pγ4γ = default;
		SqlSelectBody Pγ6γ = default;
		if (s.MλAlloc(out cγ))
		{
			iγ = cγ.c.RootIndex;
			cγ.c.Save();
			var pγ = this;
			var fγ = cγ.c.CreateFragment();
			Pγ4γ = pγ.SelectBodyExpr(in fγ);
			if (Pγ4γ.MλIsFail())
			{
				cγ.c.Rollback();
			}
			else
			{
				cγ.c.Sync();
				cγ.c.Commit();
				Pγ6γ = (Pγ4γ);
				goto L2;
			}
		}
		cγ.c.Reset(iγ);
		goto L3;
		L2:
		cγ.c.SyncParent();
		return Pγ6γ;
		L3:
		SqlExpr Pγ7γ = default;
		SqlExpr Pγ9γ = default;
		if (s.MλAlloc(out cγ))
		{
			iγ = cγ.c.RootIndex;
			cγ.c.Save();
			var pγ = this;
			var fγ = cγ.c.CreateFragment();
			Pγ7γ = pγ.ExpressionWithOptionalAsClause(ref fγ, false);
			if (Pγ7γ.MλIsFail())
			{
				cγ.c.Rollback();
			}
			else
			{
				cγ.c.Sync();
				cγ.c.Commit();
				Pγ9γ = (Pγ7γ);
				goto L4;
			}
		}
		cγ.c.Reset(iγ);
		goto L5;
		L4:
		cγ.c.SyncParent();
		return Pγ9γ;
		L5:
		return default;
	}
	#endregion
	#region  LOCAL PG

	/// <summary>
	/// Holds the comma tokens and column list as they were before SelectList runs, so the retry
	/// path in SelectBodyExpr can put them back.
	/// </summary>
	private class SelectListState<TCommas, TColumns>
	{
		public SelectListState(TCommas commas, TColumns columns)
		{
			this.commas = commas;
			this.columns = columns;
		}
		public TCommas commas;
		public TColumns columns;
	}
	/// <summary>
	/// Parses zero or more start options, a select list and zero or more body clauses. The body is
	/// built only when both the column list and the clause list are non-null.
	/// </summary>
	protected virtual SqlSelectBody SelectBodyExpr(in Fragment<Token> s)
	{
		SqlSelectBodyClause Pγ8γ = default;
		IList<SqlSelectBodyClause> FγV7γ = default;
		IList<SqlExpr> FγV3γ = default;
		IList<Token> FγV2γ = default;
		ISqlSelectBodyStartOption Pγ1γ = default;
		IList<ISqlSelectBodyStartOption> FγV1γ = default;
		CursorForFragment<Token> cγ;
		uint FγC1γ_1 = 0;
		int iγ = 0;
		int FγV0γ = 0;
		int jγ = 0;
		SelectListState<IList<Token>, IList<SqlExpr>> FγCg1γ = default;
		int FγV5γ = 0;
		if (!s.MλAlloc(out cγ))
		{
			goto FγL1;
		}
		jγ = cγ.c.RootIndex;
		FγV0γ = FγV1γ == null ? 0 : FγV1γ.Count;
		while (true)
		{
			cγ.c.Save();
			var pγ = this;
			var fγ = cγ.c.CreateFragment();
			Pγ1γ = pγ.SelectBodyStartOptions(ref fγ);
			if (Pγ1γ.MλIsFail())
			{
				cγ.c.Rollback();
				break;
			}
			else
			{
				cγ.c.Sync();
				cγ.c.Commit();
				MatcherOps.AddBinding(ref FγV1γ,Pγ1γ);
				FγV0γ = FγV1γ == null ? 0 : FγV1γ.Count;
				continue;
			}
		}
		MatcherOps.SetLength(FγV1γ, FγV0γ);
		cγ.c.Save();
		FγC1γ_1 = FγC1γ_1 & 4294967294u;
		// The snapshot is taken before SelectList writes its out parameters, so a failed attempt
		// can be undone.
		FγCg1γ = new SelectListState<IList<Token>, IList<SqlExpr>>(FγV2γ, FγV3γ);
		cγ.c.Save();
		var pγ0 = this;
		var fγ0 = cγ.c.CreateFragment();
		// SelectList fills FγV3γ with columns and FγV2γ with the separating commas. A failed call
		// or a failed column result leads to FγL2.
		if (pγ0.SelectList(ref fγ0, out FγV3γ, out FγV2γ).MλIsFail()) { goto FγL2; }
		cγ.c.Sync();
		if (FγV3γ.MλIsFail()) { goto FγL2; }
		cγ.c.Commit();
	FγL0:
		iγ = cγ.c.RootIndex + 1;
		FγV5γ = FγV7γ == null ? 0 : FγV7γ.Count;
		while (true)
		{
			cγ.c.Save();
			var pγ1 = this;
			var fγ1 = cγ.c.CreateFragment();
			Pγ8γ = pγ1.SelectBodyOption(ref fγ1);
			if (Pγ8γ.MλIsFail())
			{
				cγ.c.Rollback();
				break;
			}
			else
			{
				cγ.c.Sync();
				cγ.c.Commit();
				MatcherOps.AddBinding(ref FγV7γ,Pγ8γ);
				cγ.c.CreateSlice(iγ, out var rγ);
				FγV5γ = FγV7γ == null ? 0 : FγV7γ.Count;
				continue;
			}
		}
		MatcherOps.SetLength(FγV7γ, FγV5γ);
		// A body with columns but no clause list does not satisfy this test and falls through to
		// FγL1.
		if ((FγV3γ != null && FγV7γ != null)) { goto L0; }
	// Bit 0 allows a single retry of the clause loop, with the cursor and lists restored from
	// FγCg1γ. A second arrival rolls back, resets to jγ and fails.
	FγL1:
		if ((FγC1γ_1 & 1u) == 0u)
		{
			FγC1γ_1 = (FγC1γ_1 | 1u);
			cγ.c.Restore();
			FγV2γ = FγCg1γ.commas;
			FγV3γ = FγCg1γ.columns;
			goto FγL0;
		}
		cγ.c.Rollback();
		cγ.c.Reset(jγ);
		goto L1;
	FγL2:
		cγ.c.Rollback();
		goto FγL1;
		L0:
		cγ.c.SyncParent();
		return CreateSelectBody(FγV1γ, FγV3γ, FγV2γ, FγV7γ);
		L1:
		return default;
	}
	#endregion
}
