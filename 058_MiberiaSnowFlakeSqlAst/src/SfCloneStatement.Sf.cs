/*
 * Builds a CLONE clause node from the CLONE keyword, the source object name and an optional
 * AT/BEFORE time-travel part. The call goes from the public factory through CreateCloneStatement
 * to the constructor.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories

        /// <summary>
        /// Initializes a new <see cref="SfCloneStatement"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public SfCloneStatement CloneStatement(Miberia.AnsiSql.AST.SqlName sourceName, SfAtBeforeTimeTravel atBeforeTimeTravel = default, Zenletia.Common.AST.Comments comments = default) { 
            // Comments attach only to the CLONE keyword. The time-travel argument, which takes its
            // default value when omitted, is wrapped with Option.New before it is passed on.
            return this.CreateCloneStatement(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Clone, comments), sourceName, Zenletia.Common.AST.Option.New(atBeforeTimeTravel)); 
        }

        /// <summary>
        /// Creates a new <see cref="SfCloneStatement"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfCloneStatement CreateCloneStatement(Miberia.AnsiSql.AST.SqlKeyword clone, Miberia.AnsiSql.AST.SqlName sourceName, Zenletia.Common.AST.Option<SfAtBeforeTimeTravel> atBeforeTimeTravel) { return new SfCloneStatement(clone, sourceName, atBeforeTimeTravel); }
		
		#endregion
    }
}
