/*
 * Serializes OraAlterTypeExceptionsClause nodes as Force, Exceptions, Into and TableName, and
 * reads them back in the same order.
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
	public partial class OraAlterTypeExceptionsClause : SqlCompound
	{
		/// <summary>
		/// The MEF Export lets composition discover this serializer as an ISerializerDelegate.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<OraAlterTypeExceptionsClause>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(OraAlterTypeExceptionsClause node, SerializerContext ctx)
			{
				// Force is written by its Option's own Serialize, and CreateObject reads it back
				// with Option<SqlKeyword>.Read. Changing the order on either side breaks the round
				// trip.
				node.Force.Serialize(ctx);
									ctx.Write(node.Exceptions);
									ctx.Write(node.Into);
									ctx.Write(node.TableName);
							}

			protected override OraAlterTypeExceptionsClause CreateObject(SerializerContext ctx)
			{
				// The trailing 0 selects the constructor that assigns members without null checks.
				return new OraAlterTypeExceptionsClause(
					Option<SqlKeyword>.Read(ctx),
															(OraKeyword)ctx.Read(),
															(SqlKeyword)ctx.Read(),
															(SqlName)ctx.Read(),
															0);
			}
		}
	}
}
