/*
 * Builds a scripting block node from a sequence of statements. It chooses between two constructor
 * overloads depending on whether the sequence is empty.
 */
namespace Miberia.SnowFlake.Sql.Ast {

	public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories
		
		/// <summary>
		/// Initializes a new <see cref="SfScriptingBlock"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public SfScriptingBlock ScriptingBlock(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlStatement> stats = default) { 
            // A null argument becomes Sequence.Empty, so CreateScriptingBlock can read IsEmpty
            // without a null check.
            return this.CreateScriptingBlock(stats == null ? Zenletia.Common.AST.Sequence<AnsiSql.AST.ISqlStatement>.Empty : stats); 
        } 
		
		/// <summary>
		/// Creates a new <see cref="SfScriptingBlock"/>.
		/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfScriptingBlock CreateScriptingBlock(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlStatement> stats) {
            // Empty and non-empty blocks use different constructors. For example, ScriptingBlock()
            // reaches the first branch with Sequence.Empty.
            if (
                stats.IsEmpty
            )
            {
                // An empty block gets an explicit default LocationInfo, which is passed by
                // reference.
                var n = default(Zenletia.Common.AST.LocationInfo);
                
                return new SfScriptingBlock(stats, ref n);
            }
            else
            {
                // A non-empty sequence uses the overload that takes no location argument.
                return new SfScriptingBlock(stats);
            }
        }
		
		#endregion
	
	}

}
