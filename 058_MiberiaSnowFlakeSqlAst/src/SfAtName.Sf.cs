namespace Miberia.SnowFlake.Sql.Ast {

	public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories
		
		/// <summary>
		/// Initializes a new <see cref="SfAtName"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public SfAtName AtName(Miberia.AnsiSql.AST.SqlIdent name) { 
            // The identifier is passed through unchanged, and this factory adds no token or
            // comments to it.
            return this.CreateAtName(name); 
        } 
		
		/// <summary>
		/// Creates a new <see cref="SfAtName"/>.
		/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfAtName CreateAtName(Miberia.AnsiSql.AST.SqlIdent name) { return new SfAtName(name); }
		
		#endregion
	
	}

}
