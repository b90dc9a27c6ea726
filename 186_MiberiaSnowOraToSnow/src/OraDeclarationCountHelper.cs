using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Computes how many declarations in a declaration block share the same (last-segment) name.
/// A declaration is counted once per name it exposes: every declared variable of a
/// multi-variable declaration, every parameter declaration, and any extra names the caller
/// wants to treat as additional targets.
/// </summary>
public static class OraDeclarationCountHelper
{
	/// <summary>
	/// Fills <paramref name="counts"/> with a name &rarr; occurrence-count dictionary. Keys use
	/// a case-insensitive comparer, while the stored strings keep their original casing.
	/// Returns <c>false</c> as soon as the additional names of a declaration cannot be
	/// enumerated; in that case the dictionary only holds the names counted so far.
	/// </summary>
	public static bool TryCount(
		IEnumerable<Zenletia.Common.AST.ICompound> declarations,
		Func<Zenletia.Common.AST.ICompound, IEnumerable<string>?> additionalNames,
		out Dictionary<string, int> counts)
	{
		// The case-insensitive comparer makes "X" and "x" one key; the stored key keeps the first
		// casing seen.
		counts = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

		foreach (var declaration in declarations)
		{
			// Other declaration kinds add no names of their own but still pass through the
			// additional-names callback.
			switch (declaration)
			{
				case SqlLocalVariableDeclare localVariableDeclare:
					foreach (SqlName variableName in localVariableDeclare.VariablesNames.Names)
					{
						Count(counts, variableName.GetName(NameFormat.Plain));
					}
					break;

				case SqlParameterDeclaration parameterDeclaration:
					Count(counts, parameterDeclaration.GetParameterName());
					break;
			}

			// The callback runs after the declaration's own names, so on a null result those names
			// are already counted when false is returned.
			var extras = additionalNames(declaration);
			if (extras is null)
			{
				return false;
			}

			foreach (var extra in extras)
			{
				Count(counts, extra);
			}
		}

		return true;
	}

	/// <summary>
	/// Empty or null names, and names ending in a dot, are skipped rather than counted under an
	/// empty key.
	/// </summary>
	public static void Count(Dictionary<string, int> counts, string name)
	{
		var simpleName = SimpleName(name);
		if (string.IsNullOrEmpty(simpleName))
		{
			return;
		}

		// GetValueOrDefault gives 0 for a new name, so the first occurrence stores 1.
		counts[simpleName] = counts.GetValueOrDefault(simpleName) + 1;
	}

	/// <summary>
	/// Strips any container prefixes (for example <c>db.cursor.attr</c> -> <c>attr</c>) so the
	/// count uses the bare last-segment name declared by the user.
	/// </summary>
	public static string SimpleName(string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return string.Empty;
		}

		var lastDot = name.LastIndexOf('.');
		// Example: "pkg.rec.col" yields "col"; "a." yields an empty string.
		return lastDot < 0 ? name : name.Substring(lastDot + 1);
	}
}
