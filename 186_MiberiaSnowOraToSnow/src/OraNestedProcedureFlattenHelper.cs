using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.AnsiToSnow.NestedProcedure;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
	/// <summary>
	/// Edits the declare block of the enclosing procedure while flattening its nested procedures.
	/// </summary>
	public static class OraNestedProcedureFlattenHelper
	{
		private static readonly SqlEmit Sql = SqlEmit.Instance;
		private static readonly SfEmit Sf = SfEmit.Instance;

		/// <summary>
		/// Divides the declarations of an enclosing procedure's declare block: nested procedure
		/// definitions are gathered into <see cref="OraToSnowContext.FlattenedNestedProcedureDeclarations"/>;
		/// initialized variables named in the owner's hoisted-locals decoration are gathered, without
		/// their initializer, into <see cref="OraToSnowContext.FlattenedNestedProcedureLocals"/>, and
		/// their initialization statements are returned in <c>localInitializations</c>, which is always
		/// non-null. Returns the remaining declarations, or null when none remain.
		/// </summary>
		public static SqlDeclarationItemList TakeDeclarationsToFlatten(
			this SqlDeclarationItemList declareList, ICompound declareOwner, OraToSnowContext ctx,
			out List<ISqlStatement> localInitializations)
		{
			localInitializations = new List<ISqlStatement>();
			// localInitializations is already set, so callers may use it even when the block is
			// null.
			if (declareList == null) { return null; }
			var localsToMove = OraDecorations.GetHoistedNestedProcedureLocals(declareOwner, ctx.ItemInstance);
			var remainingDeclarations = new List<SqlDeclarationItemWithSemiColon>();
			foreach (var item in declareList.List)
			{
				// Nested procedure definitions are always moved out whether or not any locals are
				// listed for hoisting.
				if (item.Item is SfNestedProcedureDefinition)
				{
					ctx.FlattenedNestedProcedureDeclarations.Add(item);
				}
				else if (MovedLocal(item, localsToMove) is (var name, var dataType, var assignExpression))
				{
					// The hoisted local is declared without its initializer; the value is assigned
					// by a statement instead so it is evaluated in statement order.
					ctx.FlattenedNestedProcedureLocals.Add(Sql.DeclarationItemWithSemiColon(Sql.LocalVariableDeclare(
						Sql.NameList(Sequence.Create<SqlName, SqlComma>(name)), dataType, null)));
					localInitializations.Add(Sf.Stat(Sf.AssignStat(name, assignExpression), true));
				}
				else
				{
					remainingDeclarations.Add(item);
				}
			}

			// Nothing to move - keep the original instance to leave the instance graph unchanged.
			if (remainingDeclarations.Count == declareList.List.Count) { return declareList; }

			// An emptied declare block is returned as null rather than an empty list.
			return remainingDeclarations.Count > 0 ? Sql.DeclarationItemList(remainingDeclarations) : null;
		}

		/// <summary>
		/// Rebuilds the declare block with its own declarations first, then the pending flattened
		/// locals, then the pending flattened nested procedure definitions, then its own nested
		/// procedure definitions, and clears the pending lists.
		/// </summary>
		public static SqlDeclarationItemList DeclareFlattened(this SqlDeclarationItemList declareList, OraToSnowContext ctx)
		{
			// Nothing flattened and nothing pending - keep the original instance unchanged.
			if (ctx.FlattenedNestedProcedureDeclarations.Count == 0
				&& ctx.FlattenedNestedProcedureLocals.Count == 0) { return declareList; }
			var remainingDeclarations = new List<SqlDeclarationItemWithSemiColon>();
			var nestedDeclarations = new List<SqlDeclarationItemWithSemiColon>();
			if (declareList != null)
			{
				foreach (var item in declareList.List)
				{
					if (item.Item is SfNestedProcedureDefinition) { nestedDeclarations.Add(item); }
					else { remainingDeclarations.Add(item); }
				}
			}
			// Locals come before the flattened procedures, which come before the block's own
			// nested procedures, so declarations precede the procedures that use them.
			var allDeclarations = new List<SqlDeclarationItemWithSemiColon>();
			allDeclarations.AddRange(remainingDeclarations);
			allDeclarations.AddRange(ctx.FlattenedNestedProcedureLocals);
			allDeclarations.AddRange(ctx.FlattenedNestedProcedureDeclarations);
			allDeclarations.AddRange(nestedDeclarations);
			ctx.FlattenedNestedProcedureLocals.Clear();
			ctx.FlattenedNestedProcedureDeclarations.Clear();
			return allDeclarations.Count > 0 ? Sql.DeclarationItemList(allDeclarations) : null;
		}

		/// <summary>
		/// The name, type and initial value of a typed, initialized local variable declaration whose
		/// name is in <paramref name="localsToMove"/>; otherwise null.
		/// </summary>
		private static (SqlName Name, SqlTypeAttribute DataType, SqlExpr AssignExpression)?
			MovedLocal(SqlDeclarationItemWithSemiColon item, List<string> localsToMove)
		{
			// With no hoisted-locals decoration, no declaration is moved.
			if (localsToMove == null) { return null; }
			// Only the first name of the declaration is checked, and only typed, initialized
			// declarations qualify; others stay in place.
			if (!(item.Item is SqlLocalVariableDeclare declare
				&& declare.VariablesNames.Names.First is { } name
				&& declare.DataType is { HasValue: true, Value: { } dataType }
				&& declare.AssignExpression is { HasValue: true, Value: { } assign }
				&& assign.Value is SqlExpr assignExpression))
			{
				return null;
			}
			var variableName = name.GetName(NameFormat.Unquoted);
			// Names are compared unquoted and case-insensitively.
			return variableName != null && localsToMove.Contains(variableName, StringComparer.OrdinalIgnoreCase)
				? (name, dataType, assignExpression)
				: null;
		}
	}
}
