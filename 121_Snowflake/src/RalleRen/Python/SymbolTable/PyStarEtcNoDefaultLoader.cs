/*
 * Marks the parameters under a "'*' no_default" node as Multiple. It pushes that kind on
 * ctx.ParameterKindStack when the first phase enters the node and pops it on exit, so the
 * parameters loaded inside see it as CurrentParameterKind.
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
	/// Context = StarEtcNoDefaultContext
    /// 
    /// star_etc : '*' no_default
	/// </summary>
	[Export("SymbolLoader", typeof(IExtensibleAstDelegate))]
	public class PyStarEtcNoDefaultLoader : PyLoaderDelegate<PyStarEtcNoDefault>
	{
		protected override void Visit1(PyStarEtcNoDefault node, IPyLoaderContext ctx)
		{
			ctx.ParameterKindStack.Push(PyParameterKind.Multiple);
		}
		protected override void ExitNode1(PyStarEtcNoDefault node, IPyLoaderContext ctx)
		{
			ctx.ParameterKindStack.Pop();
		}
	}
}
