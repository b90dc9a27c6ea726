/*
 * An abstract base for Oracle flashback query clause nodes, which can also act as a table factor
 * option. It declares no members of its own and only forwards each construction form (filler,
 * location, error, raw text, atom) to the compound base. Concrete subclasses supply the slots,
 * type id and serialization.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Class that represents an Oracle-specific query language statement.
	/// </summary>
	
	[ExcludeFromCodeCoverageAttribute]
	public abstract class OraFlashbackQueryClause : OraCompound, ISqlTableFactorOption
	{
		
		/// <summary>
		/// Variable to assign a name for the node
		/// </summary>
		 public const string NodeName = "FlashbackQueryClause";
		
		[ExcludeFromCodeCoverage]
		protected OraFlashbackQueryClause( int __filler ) : base (0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraFlashbackQueryClause( ref LocationInfo locationInfo, bool isError ) : base( ref locationInfo, isError )
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraFlashbackQueryClause( Sequence<PlainAtom> text ) : base (text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraFlashbackQueryClause( ref LocationInfo locationInfo ) : base( ref locationInfo, true )
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraFlashbackQueryClause(PlainAtom node) : base(node)
		{
		}
	}
}
