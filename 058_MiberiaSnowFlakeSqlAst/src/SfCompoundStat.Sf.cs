/*
 * Builds a compound BEGIN ... END statement node. The public factory creates the BEGIN, optional
 * ATOMIC and END keywords and normalizes the optional parts. The internal factory passes the
 * declare section, BEGIN, ATOMIC, statements, exception section, END and end label to the
 * constructor in that order.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories

        /// <summary>
        /// Initializes a new <see cref="SfCompoundStat"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public SfCompoundStat CompoundStat(Miberia.AnsiSql.AST.SqlDeclareStatement declareSection = default, bool? atomic = default, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlStatement> statements = default, Miberia.AnsiSql.AST.SqlExceptionHandlerSection exception = default, Miberia.AnsiSql.AST.SqlName endLabelName = default, Zenletia.Common.AST.Comments comments = default) { 
            // ATOMIC is chosen case by case: atomic=true emits the keyword, atomic=false gives
            // Option.Empty, and atomic=null uses the compoundStatAtomicDefaultValue field. A null
            // statements sequence becomes Sequence.Empty, so CreateCompoundStat never receives
            // null for it. For example, CompoundStat() yields BEGIN and END around an empty body,
            // with ATOMIC decided by that field. The declare section comes before BEGIN in the
            // argument order. BEGIN, ATOMIC and END all receive the comments.
            return this.CreateCompoundStat(Zenletia.Common.AST.Option.New(declareSection), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Begin, comments), (atomic ?? this.compoundStatAtomicDefaultValue) ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Atomic, comments) : Zenletia.Common.AST.Option<AnsiSql.AST.SqlKeyword>.Empty, statements == null ? Zenletia.Common.AST.Sequence<AnsiSql.AST.ISqlStatement>.Empty : statements, Zenletia.Common.AST.Option.New(exception), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.End_, comments), Zenletia.Common.AST.Option.New(endLabelName)); 
        } 

        /// <summary>
        /// Creates a new <see cref="SfCompoundStat"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfCompoundStat CreateCompoundStat(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlDeclareStatement> declareSection, Miberia.AnsiSql.AST.SqlKeyword begin, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> atomic, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlStatement> statements, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExceptionHandlerSection> exception, Miberia.AnsiSql.AST.SqlKeyword end_, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> endLabelName) { return new SfCompoundStat(declareSection, begin, atomic, statements, exception, end_, endLabelName); }
        
        #endregion
    }
}
