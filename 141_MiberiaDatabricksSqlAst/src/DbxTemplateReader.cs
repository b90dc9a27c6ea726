/*
 * Supplies the Dbx template table: Operator and Punctuator are listed under "Atom" and
 * VersionOrTimestampKeyword under "Keyword", each identified by its DbxConstants value.
 */
namespace Miberia.Databricks.Sql.Ast;
using System.Diagnostics.CodeAnalysis;
[ExcludeFromCodeCoverage]
public class DbxTemplateReader : Spark.Sql.Ast.SparkTemplateReader
{
	protected override System.Collections.Generic.Dictionary<string, int[]> Setup()
	{
		var temp = new System.Collections.Generic.Dictionary<string, int[]>();
		temp.Add("Atom", new int[] { DbxConstants.Operator, DbxConstants.Punctuator });
		temp.Add("Keyword", new int[] { DbxConstants.VersionOrTimestampKeyword });
		return temp;
	}
}
