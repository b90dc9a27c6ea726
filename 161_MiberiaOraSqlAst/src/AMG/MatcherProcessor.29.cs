using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.ApplicationFlow;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.TreeTools;
using Zenletia.Common.AST;
using Zenletia.Common.AST.Transformers;
using Zenletia.Common.ProgrammingLanguage;
using static Miberia.Ora.Sql.Ast.AMG.MatcherProcessor;

namespace Miberia.Ora.Sql.Ast.AMG
{
	[ExcludeFromCodeCoverage]
	[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Machine generated names")]
	public abstract partial class MatcherProcessor
		: BaseMatcherProcessor
	{
	}
}
