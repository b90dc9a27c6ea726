using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.JavaScript.AST;

namespace Zenletia.JavaScript.AST {
	/// <summary>
	/// <c>ExpressionStat</c> nodes represent expression statements.<br />
	/// This kind of statement allows a valid expression to be a statement.<br />
	/// <b><c>JSParser.ExpressionStat</c></b> builds nodes of this class.
	/// </summary>
	public partial class JSExpressionStat
	{
	}
}
