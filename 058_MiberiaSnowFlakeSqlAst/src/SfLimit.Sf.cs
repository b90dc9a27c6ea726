/*
 * Builds a LIMIT count [OFFSET n] node. Limit creates the LIMIT keyword, and CreateLimit forwards
 * the keyword, the count and the optional offset to the constructor.
 */
namespace Miberia.SnowFlake.Sql.Ast {

	public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories
		
		/// <summary>
		/// Initializes a new <see cref="SfLimit"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public SfLimit Limit(Miberia.AnsiSql.AST.SqlExpr count, SfOffset offset = default, Zenletia.Common.AST.Comments comments = default) { 
            // Comments attach to LIMIT only. An OFFSET part built with Offset carries its own
            // keyword and comments, and here it is wrapped with Option.New.
            return this.CreateLimit(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Limit, comments), count, Zenletia.Common.AST.Option.New(offset)); 
        } 
		
		/// <summary>
		/// Creates a new <see cref="SfLimit"/>.
		/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfLimit CreateLimit(Miberia.AnsiSql.AST.SqlKeyword limit, Miberia.AnsiSql.AST.SqlExpr count, Zenletia.Common.AST.Option<SfOffset> offset) { return new SfLimit(limit, count, offset); }
		
		#endregion
	
	}

}
