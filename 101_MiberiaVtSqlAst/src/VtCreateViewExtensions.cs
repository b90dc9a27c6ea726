/*
 * Adds an extension that returns the first VtViewInheritedPrivileges clause in a create-view's
 * specification, or null when there is none.
 */
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
	public static class VtCreateViewExtensions
	{
		public static VtViewInheritedPrivileges ViewInheritedPrivilegesClause(this SqlCreateView CreateView)
		{
			return CreateView.ViewSpecification.FirstOrDefault(clause => clause is VtViewInheritedPrivileges) as VtViewInheritedPrivileges;
		}
	}
}
