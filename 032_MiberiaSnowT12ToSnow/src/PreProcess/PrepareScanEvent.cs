using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// A PREPARE-scan observation: a PREPARE that binds a variable to a SQL string,
/// or an EXECUTE that runs one, together with the scopes that enclose it.
/// </summary>
public sealed record PrepareScanEvent(
	PrepareScanEventKind Kind,
	string Name,
	string? VariableName = null)
{
	public IReadOnlyList<ICompound> CursorScopes { get; init; } = Array.Empty<ICompound>();

	/// <summary>
	/// Walks outward from the current node; an IF counts as a scope only when the child just
	/// visited is one of its branch scopes, and not its condition.
	/// </summary>
	public static IReadOnlyList<ICompound> CaptureCursorScopes(T12PreProcessContext ctx)
	{
		var scopes = new List<ICompound>();
		ICompound? child = null;
		foreach (var parent in ctx.GetParents())
		{
			if (parent is SqlBaseIf ifStmt && child is not null && ifStmt.GetScope(child) is not null)
				scopes.Add(parent);
			else if (parent is SqlCompoundStat or SqlBaseLoopBody or SqlElse or SqlElseIf or SqlCaseWhenStatement or SqlCaseElseStatement)
				scopes.Add(parent);

			child = parent;
		}

		return scopes;
	}

	/// <summary>
	/// Strips surrounding double quotes, so quoted and plain forms of a name match.
	/// </summary>
	public static string NormalizeName(string name) =>
		name.Trim('"');

	public static void Record(T12PreProcessContext ctx, PrepareScanEvent scanEvent)
	{
		// The event is added to every open scan scope, so each enclosing scope sees it.
		foreach (var scope in ctx.PrepareScanEvents)
			scope.Add(scanEvent);
	}

	public static string? ExecutedName(SqlExecuteBodyName executeBody, AstLocatorToken? locator)
	{
		if (executeBody.Name is ISqlName nameNode)
			return nameNode.GetName(NameFormat.FullName);

		// When the EXECUTE target did not parse as a name, the name is recovered from the locator.
		return SqlAstUtils.RecoverGraftedExecuteName(executeBody, locator);
	}
}
