/*
 * Marks the parameters under a "'*' no_default kwds" node as Multiple. It pushes that kind on
 * ctx.ParameterKindStack when the first phase enters the node and pops it on exit, so the
 * parameters inside read it as CurrentParameterKind.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.SymbolTable
{
    /// <summary>
	/// star_etc
	///  : '*' kwds
    ///  | '*' no_default  kwds?
	///  | '/' (',' param_no_default_star_annotation)* star_etc?
	///  | ddwildcard
	///  ;
	/// Context = StarEtcNoDefaultNoStarContext
    ///
    /// star_etc : '*' no_default kwds
	/// </summary>
	[Export("SymbolLoader", typeof(IExtensibleAstDelegate))]
	public class PyStarEtcNoDefaultStarLoader : PyLoaderDelegate<PyStarEtcNoDefaultStar>
	{
		protected override void Visit1(PyStarEtcNoDefaultStar node, IPyLoaderContext ctx)
		{
			ctx.ParameterKindStack.Push(PyParameterKind.Multiple);
		}
		protected override void ExitNode1(PyStarEtcNoDefaultStar node, IPyLoaderContext ctx)
		{
			ctx.ParameterKindStack.Pop();
		}
	}
}
