using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using static Miberia.Ora.Sql.Ast.AMG.MatcherProcessor;

namespace Miberia.Ora.Sql.Ast.AMG
{
	[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Machine generated names")]
	public abstract partial class MatcherProcessor
		: BaseMatcherProcessor
	{
	}
}
