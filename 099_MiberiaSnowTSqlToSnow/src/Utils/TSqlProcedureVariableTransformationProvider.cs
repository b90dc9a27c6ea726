using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Utils;

[Export(typeof(ITSqlProcedureVariableTransformationProvider))]
public class TSqlProcedureVariableTransformationProvider : ProcedureVariableTransformationProvider, ITSqlProcedureVariableTransformationProvider
{
	public string TransformTSqlName(ISqlName name, ITSqlFunctionPatternContext ctx, bool targetIsSnowScript = false, ISqlName sourceName = null)
	{
		// sourceName is the name as written at the reference site. `name` may already arrive transformed,
		// so the "is this a declared parameter" questions are answered against the source name.
		var sourceOrName = sourceName ?? name;
		// The self-add check runs before any rename, so the lone parameter of such a body always
		// becomes INPUT_VAL.
		if (IsSelfAddInput(sourceOrName, ctx))
		{
			return "INPUT_VAL";
		}

		var transformedName = this.TransformName(name, ctx);
		// Rename the parameter only where generated locals may collide with it.
		if (!ShouldApplyCollisionRename(sourceOrName, ctx))
		{
			return transformedName;
		}

		return ResolveSignatureName(sourceOrName, ctx.FunctionPattern) ?? transformedName;
	}

	public string TransformSqlUdfParameterName(ISqlName sourceName, FunctionPatternInfo pattern)
	{
		var transformedName = this.TransformName(sourceName.GetName(NameFormat.WithInternalName));

		// A scalar UDF converted to a procedure keeps its parameter declaration but generates locals;
		// conflicting names need the same rename that was applied at references.
		if (pattern is null ||
			pattern.Pattern != FunctionTargetTransformation.ToSsFunction ||
			!IsDeclaredParameter(sourceName, pattern))
		{
			return transformedName;
		}

		return ResolveSignatureName(sourceName, pattern) ?? transformedName;
	}

	/// <summary>
	/// Each declared parameter is renamed in declaration order, so a name taken by an earlier
	/// parameter pushes later ones further. The answer for one parameter is stable only while the
	/// declaration list and body identifiers stay the same.
	/// </summary>
	private string ResolveSignatureName(ISqlName name, FunctionPatternInfo pattern)
	{
		var rawParameterNames = pattern.ParameterNames;
		var currentName = TSqlParameterNameUtils.NormalizeDeclaration(name);
		var requiredNames = pattern.BodyIdentifiers;
		var transformedParameterNames = new string[rawParameterNames.Count];
		var declaredParameterNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		for (var declaredParameterIndex = 0; declaredParameterIndex < rawParameterNames.Count; declaredParameterIndex++)
		{
			transformedParameterNames[declaredParameterIndex] = TransformName(rawParameterNames[declaredParameterIndex]);
			declaredParameterNames.Add(TSqlParameterNameUtils.Normalize(transformedParameterNames[declaredParameterIndex]));
		}

		var reservedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		for (var parameterIndex = 0; parameterIndex < rawParameterNames.Count; parameterIndex++)
		{
			var transformedParameterName = transformedParameterNames[parameterIndex];
			var reservationName = TSqlParameterNameUtils.Normalize(transformedParameterName);
			var selectedName = reservationName;
			// Prefix with "P_" until the name is free of earlier picks and of body identifiers.
			// Another parameter's name counts only after prefixing. For example, with parameters A
			// and P_A and body identifier A, A becomes P_A, then P_A becomes P_P_A.
			while (
				reservedNames.Contains(selectedName) ||
				requiredNames.Contains(selectedName) ||
				(!string.Equals(selectedName, reservationName, StringComparison.Ordinal) &&
				declaredParameterNames.Contains(selectedName)))
			{
				transformedParameterName = "P_" + transformedParameterName;
				selectedName = TSqlParameterNameUtils.Normalize(transformedParameterName);
			}

			reservedNames.Add(selectedName);
			// Stop at the parameter being resolved. The names reserved by earlier parameters shape
			// its result, but later ones do not.
			if (string.Equals(
				TSqlParameterNameUtils.NormalizeDeclaration(rawParameterNames[parameterIndex]),
				currentName,
				StringComparison.Ordinal))
			{
				return transformedParameterName;
			}
		}

		// Null when the name matches no declared parameter, and callers then keep the plain
		// transformed name.
		return null;
	}

	private static bool ShouldApplyCollisionRename(ISqlName name, ITSqlFunctionPatternContext ctx)
	{
		// No body identifiers means nothing to collide with, so no rename.
		if (ctx.FunctionPattern?.BodyIdentifiers is null || !IsDeclaredParameter(name, ctx.FunctionPattern))
		{
			return false;
		}

		return ctx.FunctionPattern.Pattern == FunctionTargetTransformation.ToSsFunction ||
			ctx.FunctionPattern.IsStringAccumulatorFunction ||
			ctx.FunctionPattern.IsSelectAccumulationFunction ||
			ctx.FunctionPattern.IsConstantRowsAntiJoinFunction ||
			ctx is TSqlToSnowContext { IsInTableValuedFunction: true };
	}

	private static bool IsDeclaredParameter(ISqlName name, FunctionPatternInfo pattern) =>
		TSqlParameterNameUtils.IsDeclaredParameter(
			name.GetName(NameFormat.Unquoted),
			pattern);

	/// <summary>
	/// Transforms the name of a variable reference. Table variables are diverted to the session table scope.
	/// </summary>
	/// <param name="node">The node to transform.</param>
	/// <param name="ctx">The Sql Context.</param>
	/// <returns>Returns the transformed node name.</returns>
	public string TransformAtName(ISqlName node, TSqlToSnowContext ctx)
	{
		if (IsSelfAddInput(node, ctx))
		{
			node.MarkTransformation(ctx, AssessmentStatus.Migrated);
			return "INPUT_VAL";
		}

		// Only string accumulator functions take the signature rename here. Other patterns fall
		// through to the plain or table-variable path.
		if (ctx.FunctionPattern is { IsStringAccumulatorFunction: true } &&
			ShouldApplyCollisionRename(node, ctx) &&
			ResolveSignatureName(node, ctx.FunctionPattern) is { } renamedParameter)
		{
			node.MarkTransformation(ctx, AssessmentStatus.Migrated);
			return renamedParameter;
		}

		var name = node.GetName(NameFormat.WithInternalName);
		if (TSqlDecorations.IsTableVariableReference(node, ctx.ItemInstance))
		{ // in case the variable is a table, divert to the schema given for table variables
			// A table variable keeps no "@" in its name. It is replaced by "T_" after the session
			// table scope rewrite.
			name = ctx.SessionTableScope.RewriteObjectPart(name).Replace("@", "T_");
		}

		node.MarkTransformation(ctx, AssessmentStatus.Migrated);
		return this.TransformName(name);
	}

	/// <summary>
	/// Names are compared after declaration normalization with ordinal case, and only when the
	/// pattern has exactly one parameter.
	/// </summary>
	private static bool IsSelfAddInput(ISqlName name, ITSqlFunctionPatternContext ctx) =>
		// Conservative: only a single-parameter `SET X = X + operand` body.
		ctx.FunctionPattern is
		{
			IsSelfAddAssignmentFunction: true,
			ParameterNames: { Count: 1 } parameterNames,
		} && string.Equals(
			TSqlParameterNameUtils.NormalizeDeclaration(parameterNames[0]),
			TSqlParameterNameUtils.NormalizeDeclaration(name),
			StringComparison.Ordinal);
}
