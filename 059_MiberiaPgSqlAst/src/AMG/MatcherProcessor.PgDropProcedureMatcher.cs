/*
 * Stores the five property matchers of PgDropProcedureMatcher: a plain matcher for ProcedureStart,
 * OptionMatchers for the optional IfExists and DropBehavior, and sequence matchers for the
 * ProcedureNames and Arguments lists.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
	    public partial class PgDropProcedureMatcher : BaseTypeMatcher	    {
	        /// <summary>
	        /// Plain matcher for ProcedureStart, with no presence flag, unlike the OptionMatcher
	        /// fields.
	        /// </summary>
	        private IMatcher ProcedureStartPropMatcher;
	        private OptionMatcher IfExistsPropMatcher;
	        /// <summary>
	        /// Sequence matcher for the ProcedureNames list of SqlName values.
	        /// </summary>
	        private ISeqMatcher<SqlName> ProcedureNamesPropMatcher;
	        private ISeqMatcher<SqlParameterDeclarationValue> ArgumentsPropMatcher;
	        private OptionMatcher DropBehaviorPropMatcher;
	    /// <summary>
	    /// Copies each argument into the field of the same name, with no checks.
	    /// </summary>
	    public PgDropProcedureMatcher(Zenletia.Common.Tools.Matching.IMatcher ProcedureStartPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> ProcedureNamesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlParameterDeclarationValue> ArgumentsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DropBehaviorPropMatcher) {
	    	this.ProcedureStartPropMatcher = ProcedureStartPropMatcher;
	    	this.IfExistsPropMatcher = IfExistsPropMatcher;
	    	this.ProcedureNamesPropMatcher = ProcedureNamesPropMatcher;
	    	this.ArgumentsPropMatcher = ArgumentsPropMatcher;
	    	this.DropBehaviorPropMatcher = DropBehaviorPropMatcher;
	    }
	    }
	}
}
