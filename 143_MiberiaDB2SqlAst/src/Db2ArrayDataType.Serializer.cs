/*
 * Writes and reads a Db2ArrayDataType for binary serialization, exported through MEF as an
 * ISerializerDelegate and keyed by uniqueKey. WriteChildren and CreateObject must walk the six
 * members in the same order, with Expr and DataType2 handled by Option's own serialize and read.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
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
		private static NodeFactory factory;

		const long uniqueKey = 639276723740270819L;

		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<Db2ArrayDataType>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2ArrayDataType node, SerializerContext ctx)
			{
				ctx.Write(node.DataType);
				ctx.Write(node.Array);
				ctx.Write(node.Lbracket);
				node.Expr.Serialize(ctx);
				node.DataType2.Serialize(ctx);
				ctx.Write(node.Rbracket);
			}

			protected override Db2ArrayDataType CreateObject(SerializerContext ctx)
			{
				// The trailing 0 selects the protected constructor that skips MemberValidation, so
				// a stored node is rebuilt exactly as read, without null checks.
				return new Db2ArrayDataType
				(
					(SqlDataType)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
					Option<SqlExpr>.Read(ctx),
					Option<SqlDataType>.Read(ctx),
					(SqlPunctuator)ctx.Read(),
					0
				);
			}
		}
	}
}
