using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.JavaScript.AST;

namespace Zenletia.JavaScript.AST {
	/// <summary>
	/// <c>ExprElementAccess</c> nodes represent element access expressions, in the form <c>E1[E2]</c>.<br />
	/// <b><c>JSParser.ExprElementAccess</c></b> builds nodes of this class.
	/// </summary>
	public partial class JSExprElementAccess
	{
		/// <summary>
		/// Element access binds at primary precedence, so the owner and index need no extra
		/// parentheses around this node.
		/// </summary>
		public override Precedence Precedence => Precedence.Primary;
	}
}
