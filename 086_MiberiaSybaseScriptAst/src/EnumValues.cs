namespace Miberia.Sybase.Script.Ast;

internal static class EnumValues
{
	/// <summary>Gets the text of an operator; no operator text is defined, so the result is empty.</summary>
	/// <param name="op">The operator whose text must be retrieved.</param>
	/// <returns>An empty string.</returns>
	public static string GetText(Operator op)
	{
		// Atoms built from metadata therefore start with empty operator text.
		return string.Empty;
	}
}
