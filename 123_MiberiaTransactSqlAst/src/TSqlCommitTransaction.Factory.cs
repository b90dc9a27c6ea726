using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
  public partial class TSqlCommitTransaction
	{
		/// <summary>
		///   <para>A node factory for <see cref="TSqlCommitTransaction"/></para>
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlCommitTransaction, Builder>
		{
			/// <summary>
			///   <para>Create an error <see cref="TSqlCommitTransaction"/> directly from location info</para>
			/// </summary>
			protected override TSqlCommitTransaction CreateErrorNode(ref LocationInfo location)
			{
				// Error nodes carry only a location or raw text, with no keyword members filled
				// in.
				return new TSqlCommitTransaction(ref location);
			}

			/// <summary>
			///   <para>Create an error <see cref="TSqlCommitTransaction"/> directly from plain atoms</para>
			/// </summary>
			protected override TSqlCommitTransaction CreateErrorNode(Sequence<PlainAtom> text)
			{
				// Used when the text could not be parsed into the usual members, keeping the atoms
				// as they appeared.
				return new TSqlCommitTransaction(text);
			}

			/// <summary>
			///   <para>
			///     Create a <see cref="Builder"/> that contains the same information as the provided <see cref="TSqlCommitTransaction"/> instance
			///   </para>
			/// </summary>
			public override Builder CreateBuilder(TSqlCommitTransaction node)
			{
				// The builder starts from the node's current members, so an unedited build copies
				// the node.
				return new Builder(node);
			}
		}
	}
}
