using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// Represents a Array type: <br/>
	/// ArrayDataType: DataType <strong>ARRAY</strong> <strong>[</strong> Expr <strong>]</strong>
	/// | DataType2 <strong>ARRAY</strong> /* PostgreSQL */
	/// | DataType2 <strong>ARRAY[</strong> Expr <strong>]</strong> /* PostgreSQL */
	/// </summary>
	public partial class Db2ArrayDataType
	{
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2ArrayDataType, Builder>
		{
			/// <summary>
			/// Error nodes come from the missing-node constructor, which passes true as the error
			/// flag to the base.
			/// </summary>
			protected override Db2ArrayDataType CreateErrorNode(ref LocationInfo location)
			{
				return new Db2ArrayDataType(ref location);
			}

			/// <summary>
			/// Keeps the raw text of an unparsed region as an error node.
			/// </summary>
			protected override Db2ArrayDataType CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2ArrayDataType(text);
			}

			public override Builder CreateBuilder(Db2ArrayDataType node)
			{
				return new Builder(node);
			}
		}
	}
}
