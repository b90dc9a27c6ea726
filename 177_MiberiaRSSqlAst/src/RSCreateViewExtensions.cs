namespace Miberia.RS.Sql.Ast;

using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Linq;

/// <summary>
///  Extensions for Create View statement specific for RedShift.
/// </summary>
public static class RSCreateViewExtensions
{
	/// <summary>
	/// Returns the first RSViewWith among the view options, or null when there is none; any later
	/// ones are ignored.
	/// </summary>
	public static RSViewWith ViewWithClause(this SqlCreateView CreateView)
	{
		return CreateView.ViewOptions.FirstOrDefault(clause => clause is RSViewWith) as RSViewWith;
	}
}
