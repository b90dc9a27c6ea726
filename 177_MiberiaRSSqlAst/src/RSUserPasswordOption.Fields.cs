namespace Miberia.RS.Sql.Ast;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

public partial class RSUserPasswordOption
{
	/// <summary>
	///  Gets the value of the Password child node.
	/// </summary>
	public readonly Miberia.Pg.Sql.Ast.PgKeyword Password;
	/// <summary>
	///  Gets the value of the DisableOrLiteral child node.
	/// </summary>
	public readonly Choice<RSKeyword, SqlLiteralExpr> DisableOrLiteral;
}
