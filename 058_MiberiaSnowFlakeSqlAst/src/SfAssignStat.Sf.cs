/*
 * Builds an assignment statement node from a set target, a := operator and a value expression.
 * AssignStat creates the operator token, and CreateAssignStat passes the three parts to the
 * constructor in that order.
 */
namespace Miberia.SnowFlake.Sql.Ast {

	public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories
		
		/// <summary>
		/// Initializes a new <see cref="SfAssignStat"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public SfAssignStat AssignStat(Miberia.AnsiSql.AST.ISqlSetTarget name, Miberia.AnsiSql.AST.ISqlVariableValue expr, Zenletia.Common.AST.Comments comments = default) { 
            // The operator is the ANSI ColonAssign punctuator, so the comments are attached to the
            // := token rather than to the target or the value.
            return this.CreateAssignStat(name, Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.ColonAssign, comments), expr); 
        } 
		
		/// <summary>
		/// Creates a new <see cref="SfAssignStat"/>.
		/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfAssignStat CreateAssignStat(Miberia.AnsiSql.AST.ISqlSetTarget name, Miberia.AnsiSql.AST.SqlOperator colonAssign, Miberia.AnsiSql.AST.ISqlVariableValue expr) { return new SfAssignStat(name, colonAssign, expr); }
		
		#endregion
	
	}

}
