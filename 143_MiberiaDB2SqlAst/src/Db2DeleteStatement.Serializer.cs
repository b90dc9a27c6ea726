/*
 * Writes a Db2DeleteStatement as its Delete keyword followed by its seven clause members, and
 * reads them back into a new node. The class is exported through MEF as an ISerializerDelegate and
 * is identified by the node's uniqueKey.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	partial class Db2DeleteStatement
	{
		#region Serializer Class

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		[global::System.ComponentModel.Composition.ExportAttribute(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2DeleteStatement>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(Db2DeleteStatement node, global::Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Written in the order CreateObject reads them back.
				ctx.Write(node.Delete);
				// Each Option and Sequence writes itself, and Option<T>.Read and Sequence<T>.Read
				// in CreateObject consume them in the same order.
				node.FromClause.Serialize(ctx);
				node.CorrelationClause.Serialize(ctx);
				node.IncludeColumns.Serialize(ctx);
				node.AssignmentClause.Serialize(ctx);
				node.Where.Serialize(ctx);
				node.UpdateOptions.Serialize(ctx);
				node.Using.Serialize(ctx);
			}

			protected override Db2DeleteStatement CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// The trailing 0 selects the protected constructor that takes the filler argument,
				// so deserialized nodes skip the null checks in MemberValidation.
				return new Db2DeleteStatement(
					(SqlKeyword)ctx.Read(),
					Option<SqlFromClause>.Read(ctx), Option<SqlAsCorrelationName>.Read(ctx), Option<Db2IncludeColumns>.Read(ctx), Option<SqlUpdateSetClause>.Read(ctx), Option<SqlWhereClause>.Read(ctx),
					Sequence<SqlUpdateOption>.Read(ctx), Option<SqlUsing>.Read(ctx),
                0
                );
			}
		}

		#endregion Serializer Class
	}
}
