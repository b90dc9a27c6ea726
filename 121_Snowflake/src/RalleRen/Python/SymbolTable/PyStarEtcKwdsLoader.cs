/*
 * Marks the parameters under a "'*' kwds" node as MultipleKeyword. In the first phase it pushes
 * that kind on ctx.ParameterKindStack when the node is entered and pops it when the node is left,
 * so CurrentParameterKind reports it for everything in between.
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
    /// Context = StarEtcKeywordsContext
    /// 
    /// star_etc : '*' kwds
    /// </summary>
    [Export("SymbolLoader", typeof(IExtensibleAstDelegate))]
    public class PyStarEtcKwdsLoader : PyLoaderDelegate<PyStarEtcKwds>
	{
        protected override void Visit1(PyStarEtcKwds node, IPyLoaderContext ctx)
		{
            // Each push must be matched by the pop in ExitNode1; other phases never touch the
            // stack.
            ctx.ParameterKindStack.Push(PyParameterKind.MultipleKeyword);
        }
        protected override void ExitNode1(PyStarEtcKwds node, IPyLoaderContext ctx)
		{
            ctx.ParameterKindStack.Pop();
        }
    }
}
