/*
 * Builds matchers for three PostgreSQL UPDATE syntax nodes. Each method casts the compound to its
 * concrete node, prepares a child matcher for every part, and passes them to Factory. Absent
 * optional parts become option matchers over null.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.Pg.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast.AMG;


namespace Miberia.Pg.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor 
		: BaseMatcherProcessor
	{
		#region PgUpdateRowClause definition
		public virtual IMatcher PrepareUpdateRowClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// The direct cast throws InvalidCastException if xP is any other node type.
			var x = (PgUpdateRowClause)xP;
			{
					// Expr is matched as a sequence of compounds.
					return Factory.CreatePgUpdateRowClauseMatcher(
						PrepareCompoundSequenceTypeMatcher(x.Expr,ctxt)
					);
			}
		}
		#endregion 

		#region PgUpdateTargetName definition
		public virtual IMatcher PrepareUpdateTargetNameMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PgUpdateTargetName)xP;
			{
					// Option matchers get false for Multiply and true for AsCorrelationName.
					return Factory.CreatePgUpdateTargetNameMatcher(
						         PrepareTypeMatcher(x.NameTarget, ctxt), 
						         PrepareOptionTypeMatcher(false, x.Multiply.HasValue?PrepareAtomValueMatcher(x.Multiply.Value,ctxt):null), 
						         this.PrepareOptionTypeMatcher(true, x.AsCorrelationName.HasValue?PrepareTypeMatcher(x.AsCorrelationName.Value,ctxt):null)
					);
			}
		}
		#endregion 

		#region PgUpdateTargetOnly definition
		public virtual IMatcher PrepareUpdateTargetOnlyMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PgUpdateTargetOnly)xP;
			{
					// Only is passed before Name, the reverse of how Multiply follows NameTarget
					// above.
					return Factory.CreatePgUpdateTargetOnlyMatcher(
						         PrepareOptionTypeMatcher(false,x.Only.HasValue?PrepareAtomValueMatcher(x.Only.Value,ctxt):null), 
						         PrepareTypeMatcher(x.Name,ctxt), 
						         this.PrepareOptionTypeMatcher(true, x.AsCorrelationName.HasValue?PrepareTypeMatcher(x.AsCorrelationName.Value,ctxt):null)
					);
			}
		}
		#endregion 

	}
}
