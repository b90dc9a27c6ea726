using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using static Miberia.Snow.Common.FunctionArgumentUtils;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Rewrites T-SQL OBJECT_NAME/OBJECT_SCHEMA_NAME(@@PROCID) inside converted modules against the name of the
/// original module: OBJECT_NAME(@@PROCID) to the transformed module name, OBJECT_SCHEMA_NAME(@@PROCID) to the
/// transformed schema name.
/// </summary>
public static class TSqlProcIdSelfReference
{
	/// <summary>
	/// A call whose single argument is <c>@@PROCID</c>.
	/// </summary>
	public static bool IsProcIdCall(SqlFunctionExpr node) =>
		node.ArgumentList.Arguments.Count == 1 &&
        node.ArgumentList.Arguments[0].GetEnd().Text.Equals("@@PROCID", StringComparison.OrdinalIgnoreCase);

	/// <summary>
	/// A call to OBJECT_NAME or OBJECT_SCHEMA_NAME whose single argument is <c>@@PROCID</c>.
	/// </summary>
	public static bool IsSelfReferenceCall(SqlFunctionExpr node) =>
		(node.CompareFunctionName("OBJECT_NAME", StringComparison.OrdinalIgnoreCase) || node.CompareFunctionName("OBJECT_SCHEMA_NAME", StringComparison.OrdinalIgnoreCase)) &&
		IsProcIdCall(node);

	/// <summary>
	/// Whether the call is to be rewritten: it is inside a module body embedded in a function or converted to
	/// snow-script, that body is not being evaluated inside a <c>DECLARE</c>, and the enclosing module name is known.
	/// </summary>
	public static bool IsApplicableSelfReferenceCall(SqlFunctionExpr node, TSqlToSnowContext ctx)
	{
		// Only embedded-in-function or snow-script contexts are rewritten. Inside a DECLARE the
		// call is left as written.
		if (ctx is TSqlEmbeddedInFunctionContext || ctx.ShouldMigrateToSnowScript)
		{
			if (!ctx.IsInsideDeclare && IsProcIdCall(node))
			{
				// Only the procid argument is checked here, not the function name; callers are
				// expected to check that themselves.
				return TryGetEnclosingFunctionName(ctx, out _);
			}
		}

		return false;
	}

	/// <summary>
	/// Resolves the enclosing function or procedure name: from <see cref="TSqlEmbeddedInFunctionContext"/> when the
	/// context is one, otherwise from the first enclosing function creation.
	/// </summary>
	public static bool TryGetEnclosingFunctionName(TSqlToSnowContext ctx, [NotNullWhen(true)] out SqlName routineName)
	{
		if (ctx is TSqlEmbeddedInFunctionContext embeddedContext)
		{
			routineName = embeddedContext.EnclosingFunctionName;
		}
		else
		{
			// The nearest enclosing function creation wins. With none, the result is false and no
			// rewrite happens.
			routineName = ctx.GetParents().FirstOfType<SqlCreateFunction>(ctx)?.SchemaQualifiedRoutineName;
		}

		return routineName is not null;
	}

	/// <summary>
	/// The schema qualification part of a routine name, or <c>null</c> when the name is not schema-qualified.
	/// For a three-part name the schema part of the qualifying prefix is returned.
	/// </summary>
	public static SqlName GetSchemaPart(SqlName routineName) =>
		routineName is SqlDotName { Left: SqlDotName twoPartName }
			? twoPartName.Right
			: (routineName as SqlDotName)?.Left;

	/// <summary>
	/// Replacement for <c>OBJECT_SCHEMA_NAME(@@PROCID)</c>: the literal of the transformed schema of the enclosing module,
	/// or <c>CURRENT_SCHEMA()</c> when the module has no schema qualification.
	/// </summary>
	public static SqlExpr GetFunctionSchemaValue(TSqlToSnowContext ctx, SqlName routineName, TSqlToSnowNameTransformer nameTransformer)
	{
		// The custom schema overrides the name's own schema part, but only when it is non-empty.
		if (ctx.IsInsideFunctionConvertedToProcedure && !string.IsNullOrEmpty(ctx.CustomSchemaName))
		{
			// A function converted to a procedure uses the custom schema of the enclosing scope.
			return Sql.LiteralExpr(ctx.CustomSchemaName);
		}

		var schemaPart = GetSchemaPart(routineName);
		return schemaPart is null
			? Sql.FunctionExpr(Sql.SingleNameExpr("CURRENT_SCHEMA"), Sql.ArgumentList())
			: Sql.LiteralExpr(nameTransformer.TransformNameString(schemaPart.GetName(NameFormat.Unquoted)).Trim('"'));
	}

	/// <summary>
	/// Replacement for <c>OBJECT_NAME(@@PROCID)</c>: the transformed unqualified module name as text, without quotes.
	/// </summary>
	public static string GetFunctionObjectName(SqlName routineName, TSqlToSnowNameTransformer nameTransformer) =>
		nameTransformer.TransformNameString(GetObjectPart(routineName).GetName(NameFormat.Unquoted)).Trim('"');

	/// <summary>
	/// The unqualified part of a routine name.
	/// </summary>
	public static SqlName GetObjectPart(SqlName routineName) =>
		routineName is SqlDotName dotName ? dotName.Right : routineName;

	/// <summary>
	/// Adds the EWI to the substitute and marks it to be rendered as a difference note.
	/// </summary>
	public static void Disclose(IEwiProcessor ewiProcessor, ICompound substitute, ToSnowContext ctx)
	{
		ewiProcessor.AddEwiDecoration(
			substitute,
			ctx,
			IssueName.RelQualifiedNameWithDbName);
		// Marking the EWI as a difference note must follow adding it.
		Decorations.SetEwiRenderedAsDifferenceNote(substitute, ctx.ItemInstance);
	}

	private static readonly SqlEmit Sql = SqlEmit.Instance;
}
