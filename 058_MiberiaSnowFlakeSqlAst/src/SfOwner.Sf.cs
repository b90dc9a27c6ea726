namespace Miberia.SnowFlake.Sql.Ast {

	public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories
		
		/// <summary>
		/// Initializes a new <see cref="SfOwner"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public SfOwner Owner(Zenletia.Common.AST.Comments comments = default) { 
            // OWNER comes from this dialect's keywords, and that single keyword is the node's only
            // token.
            return this.CreateOwner(Instance.Keyword(Ast.Keyword.Owner, comments)); 
        } 
		
		/// <summary>
		/// Creates a new <see cref="SfOwner"/>.
		/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfOwner CreateOwner(SfKeyword owner) { return new SfOwner(owner); }
		
		#endregion
	
	}

}
