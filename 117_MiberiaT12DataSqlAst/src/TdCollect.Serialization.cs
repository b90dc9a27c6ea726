/*
 * Serializes TdCollect nodes by writing their nine members in slot order and reading them back in
 * the same order. The class is exported to MEF as an ISerializerDelegate, and its Key is the
 * node's uniqueKey constant.
 */
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public partial class TdCollect
	{
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdCollect>
		{
			public override long Key => uniqueKey;
			
			/// <summary>
			/// The write order here must stay in step with the read order in CreateObject; Option
			/// and Sequence members serialize themselves.
			/// </summary>
			protected override void WriteChildren(TdCollect node, SerializerContext ctx)
			{
				ctx.Write(node.Collect);
				node.Summary.Serialize(ctx);
				ctx.Write(node.Statistics);
				node.CollectUsing.Serialize(ctx);
				node.CollectStat.Serialize(ctx);
				ctx.Write(node.On);
				ctx.Write(node.CollectOnTemporary);
				node.CollectStat2.Serialize(ctx);
				node.FromOption.Serialize(ctx);
			}
			
			protected override TdCollect CreateObject(SerializerContext ctx)
			{
				// The constructor with the filler argument skips MemberValidation, so deserialized
				// nodes are built exactly as read.
				return new TdCollect(
						(SqlKeyword)ctx.Read(), /* Collect */
						Option<TdKeyword>.Read(ctx), /* Summary */
						(TdStatisticsStat)ctx.Read(), /* Statistics */
						Option<TdCollectUsing>.Read(ctx), /* CollectUsing */
						Sequence<TdCollectExpr, SqlComma>.Read(ctx), /* CollectStat */
						(SqlKeyword)ctx.Read(), /* On */
						(TdTemporary)ctx.Read(), /* CollectOnTemporary */
						Sequence<TdCollectExpr, SqlComma>.Read(ctx), /* CollectStat2 */
						Option<TdCollectFromOption>.Read(ctx), /* FromOption */
						0);
			}
		}
	}
}
