namespace Miberia.SnowFlake.Sql.Ast {

	public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories
		
		/// <summary>
		/// Initializes a new <see cref="SfColonAssign"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public SfColonAssign ColonAssign(Zenletia.Common.AST.Comments comments = default) { 
            // The ColonAssign token comes from this dialect's own punctuators, not the ANSI ones.
            // That separates it from the Set operator used in AssignStat.
            return this.CreateColonAssign(Instance.Punctuator(Ast.Punctuator.ColonAssign, comments)); 
        } 
		
		/// <summary>
		/// Creates a new <see cref="SfColonAssign"/>.
		/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfColonAssign CreateColonAssign(SfPunctuator colonAssign) { return new SfColonAssign(colonAssign); }
		
		#endregion
	
	}

}
