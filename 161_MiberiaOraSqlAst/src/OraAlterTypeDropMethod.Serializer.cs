/*
 * Serializes OraAlterTypeDropMethod nodes by writing Drop, MethodSpec and DependentHandling in
 * order, then reads them back in that same order into the unchecked constructor.
 */
namespace Miberia.Ora.Sql.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using System.ComponentModel.Composition;
	using Miberia.AnsiSql.AST;
	using System.Diagnostics.CodeAnalysis;

	[SuppressMessage("Microsoft.Style", "IDE0079", Justification = "CodeAnalysis do not like ordering directives.")]
	[SuppressMessage("Microsoft.Performance", "CA1822", Justification = "CodeAnalysis do not like AstType and SlotCount.")]
	public partial class OraAlterTypeDropMethod : SqlCompound, ISqlAlterStatementAction
	{
		/// <summary>
		/// The MEF Export lets composition discover this serializer as an ISerializerDelegate.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<OraAlterTypeDropMethod>
		{
			/// <summary>
			/// The key is this node type's uniqueKey constant.
			/// </summary>
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(OraAlterTypeDropMethod node, SerializerContext ctx)
			{
				ctx.Write(node.Drop);
									ctx.Write(node.MethodSpec);
									node.DependentHandling.Serialize(ctx);
							}

			/// <summary>
			/// The reads must mirror the write order in WriteChildren. The trailing 0 selects the
			/// constructor that skips null checks.
			/// </summary>
			protected override OraAlterTypeDropMethod CreateObject(SerializerContext ctx)
			{
				return new OraAlterTypeDropMethod(
					(SqlKeyword)ctx.Read(),
															(OraCreateTypeElementSpecItem)ctx.Read(),
															Option<OraAlterTypeDependentHandling>.Read(ctx),
															0);
			}
		}
	}
}
