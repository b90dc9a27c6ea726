/*
 * Attaches diagnostics to rebuilt nodes whose source name refers to a table-valued parameter or a
 * user-defined-type variable, and looks up lowered table type keys. Each lookup first unwraps
 * nested referenced names to the innermost one, then checks its decorations against the item
 * instance.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Utils;

public static class TSqlTableTypeReferenceReporting
{
	public static T CarryOverReferenceDiagnostic<T>(T rebuiltNode, ISqlName sourceName, IEwiProcessor ewiProcessor, IEwiProcessorContext ctx, CommentPos position = default) where T : class, ICompound
	{
		// Without a source name or a replacer context there is nothing to report, so the node
		// comes back unchanged.
		if (sourceName == null || ctx is not IReplacerEwiProcessorContext context)
		{
			return rebuiltNode;
		}

		ISqlName decoratedName = GetDecoratedName(sourceName)!;
		string variableReference = decoratedName.GetName();
		// The table-valued parameter check runs first, so a name matching both checks is reported
		// once, as a table-valued parameter.
		if (TSqlDecorations.IsTableValuedParameterReference(decoratedName, ctx.ItemInstance))
		{
			ewiProcessor.AddEwiDecoration(rebuiltNode, context, IssueName.TableValuedParameterReference, position, variableReference);
		}
		else if (TSqlDecorations.IsUserDefinedTypeVariableReference(decoratedName, ctx.ItemInstance))
		{
			ReportUserDefinedTypeVariable(rebuiltNode, decoratedName, variableReference, ewiProcessor, context, position);
		}

		return rebuiltNode;
	}

	public static void ReportUserDefinedTypeVariable(ICompound node, ISqlName? sourceName, string? variableName, IEwiProcessor ewiProcessor, IReplacerEwiProcessorContext ctx, CommentPos position)
	{
		string missingUserDefinedTypeName = TSqlDecorations.GetMissingUserDefinedTypeName(GetDecoratedName(sourceName), ctx.ItemInstance);
		// A known missing type name gets the more specific missing-type diagnostic, which carries
		// both names.
		if (missingUserDefinedTypeName != null)
		{
			ewiProcessor.AddEwiDecoration(node, ctx, IssueName.MissingUserDefinedType, position, variableName!, missingUserDefinedTypeName);
		}
		else
		{
			ewiProcessor.AddEwiDecoration(node, ctx, IssueName.UserDefinedTypeVariableReference, position, variableName!);
		}
	}

	public static bool IsLoweredTableTypeVariableReference(ISqlName? sourceName, IDecorable instance)
	{
		return GetLoweredTableTypeKey(sourceName, instance) != null;
	}

	public static string? GetLoweredTableTypeKey(ISqlName? sourceName, IDecorable instance)
	{
		ISqlName? decoratedName = GetDecoratedName(sourceName);
		if (decoratedName == null)
		{
			return null;
		}

		return TSqlDecorations.GetLoweredTableTypeKey(decoratedName, instance);
	}

	public static ISqlName? GetDecoratedName(ISqlName? sourceName)
	{
		ISqlName? result = sourceName;
		// For example, a referenced name wrapping another referenced name that wraps a plain name
		// returns the plain name. A referenced name whose Name is null ends the loop and is
		// returned itself.
		while (result is SqlReferencedName { Name: not null } sqlReferencedName)
		{
			result = sqlReferencedName.Name;
		}
		return result;
	}
}
