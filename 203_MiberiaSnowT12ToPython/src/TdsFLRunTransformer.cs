/*
 * Turns a script run-file command into a statement that runs the named file. RunStatUtils builds
 * the call from the file's full original path and then wraps it with the source node into the
 * final statement. The composition container supplies RunStatUtils through the constructor.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;
using Miberia.Python.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsFLRunTransformer : TdBaseTransformAstDelegate<TdsFLRun, T12ToPythonContext>
    {
        private readonly RunStatUtils RunStatUtils;
        [ImportingConstructor]
        public TdsFLRunTransformer([Import(AllowDefault = true)] RunStatUtils runStatUtils)
        {
            RunStatUtils = runStatUtils;
        }

        protected override void Transform(TdsFLRun node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            string fileName = node.FileId.FullOriginalPath;
            PyStat functionCall = RunStatUtils.CreateFunctionCall(fileName, ctx);
            // GetNewNode gets both the source node and the built call, so any comments or issues
            // tied to the node can be attached while the final statement is built.
            var runStat = RunStatUtils.GetNewNode(node, functionCall, ctx);
            target.Add(runStat);
        }
    }
}
