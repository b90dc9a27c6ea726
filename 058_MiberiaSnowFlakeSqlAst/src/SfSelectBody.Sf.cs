/*
 * Builds a SELECT body node from start options, a comma-separated column list and trailing
 * clauses. SelectBody replaces null sequences with empty ones. CreateSelectBody then picks a
 * constructor overload according to whether the sequences are empty.
 */
namespace Miberia.SnowFlake.Sql.Ast {

	public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories
		
		/// <summary>
		/// Initializes a new <see cref="SfSelectBody"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public SfSelectBody SelectBody(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlSelectBodyStartOption> startOptions = default, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> columns = default, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlSelectBodyClause> selectBodyClauses = default) { 
            // Each of the three sequences is normalized on its own. SelectBody() passes three
            // empty sequences, while SelectBody(columns: c) passes c along with two empty ones.
            return this.CreateSelectBody(startOptions == null ? Zenletia.Common.AST.Sequence<AnsiSql.AST.ISqlSelectBodyStartOption>.Empty : startOptions, columns == null ? Zenletia.Common.AST.Sequence<AnsiSql.AST.SqlExpr, AnsiSql.AST.SqlComma>.Empty : columns, selectBodyClauses == null ? Zenletia.Common.AST.Sequence<AnsiSql.AST.SqlSelectBodyClause>.Empty : selectBodyClauses); 
        } 
		
		/// <summary>
		/// Creates a new <see cref="SfSelectBody"/>.
		/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfSelectBody CreateSelectBody(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlSelectBodyStartOption> startOptions, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> columns, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlSelectBodyClause> selectBodyClauses) {
            // The node gets an explicit location only when start options, columns and clauses are
            // all empty. For example, SelectBody(columns: c) with a non-empty c goes to the else
            // branch.
            if (
                startOptions.IsEmpty
                && columns.IsEmpty
                && columns.IsEmpty
                && selectBodyClauses.IsEmpty
            )
            {
                // The default LocationInfo is passed by reference to the four-argument
                // constructor.
                var na = default(Zenletia.Common.AST.LocationInfo);
                
                return new SfSelectBody(startOptions, columns, selectBodyClauses, ref na);
            }
            else
            {
                // If any sequence is non-empty, the three-argument constructor is used.
                return new SfSelectBody(startOptions, columns, selectBodyClauses);
            }
        }
		
		#endregion
	
	}

}
