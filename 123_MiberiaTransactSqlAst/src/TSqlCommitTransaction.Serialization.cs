using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Sql.Ast
{
  public partial class TSqlCommitTransaction
	{
		/// <summary>
		///   <para>Serializes a node of the type <see cref="TSqlCommitTransaction"/></para>
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlCommitTransaction>
		{
			/// <summary>
			///   <para>The identifier of the <see cref="TSqlCommitTransaction"/> node</para>
			/// </summary>
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Children are written in slot order, and CreateObject reads them back in the same
			/// order, so the two lists must change together.
			/// </summary>
			protected override void WriteChildren(TSqlCommitTransaction node,SerializerContext ctx)
			{
				// Commit is mandatory, so it is written directly rather than as an optional value
				// like the members after it.
				ctx.Write(node.Commit);
				node.Transaction.Serialize(ctx);
				node.TransactionName.Serialize(ctx);
				node.With.Serialize(ctx);
				node.Delayed_Durability.Serialize(ctx);
				node.Equal.Serialize(ctx);
				node.OnOff.Serialize(ctx);
			}

			/// <summary>
			///   <para>
			///     Creates a new <see cref="TSqlCommitTransaction"/> instance and deserializes the required information from the
			///     <see cref="SerializerContext"/>
			///   </para>
			/// </summary>
			protected override TSqlCommitTransaction CreateObject(SerializerContext ctx)
			{
				// The trailing 0 selects the protected constructor that skips the null check on
				// Commit.
				return new TSqlCommitTransaction((SqlKeyword)ctx.Read(), 
				Option<SqlWorkTransactionKeyword>.Read(ctx), 
				Option<SqlName>.Read(ctx), 
				Option<SqlKeyword>.Read(ctx), 
				Option<TSqlKeyword>.Read(ctx), 
				Option<SqlOperator>.Read(ctx), 
				Option<SqlOnOffKeyword>.Read(ctx),0);
			}
		}
	}
}
