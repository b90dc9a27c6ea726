namespace Miberia.Databricks.Parser;

using System;

/// <summary>
/// Assigns a value to each terminal token type.
/// </summary>
public class Tokens : Miberia.Spark.Sql.Parser.Tokens
{
	/// <summary>
	/// Kinds and extent come from the Spark tokens unchanged, so no new kinds are numbered here.
	/// </summary>
	[CLSCompliant(false)]
	public static readonly int NEXT_TOKEN_KIND = Miberia.Spark.Sql.Parser.Tokens.NEXT_TOKEN_KIND;

	[CLSCompliant(false)]
	public static readonly int Extent = Miberia.Spark.Sql.Parser.Tokens.Extent;
}
