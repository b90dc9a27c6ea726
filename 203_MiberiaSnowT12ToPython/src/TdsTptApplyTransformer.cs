/*
 * Turns a TPT apply statement inside a job definition into a Python function named "apply". The
 * work is handed to an injected TptApplyStatementTransformer in two steps. First the apply
 * statements are translated into a list of Python statements, then that list is wrapped into the
 * function written to the target.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;

using Microsoft.Extensions.Logging.Abstractions;

using Miberia.AnsiSql.SymbolTable;
using SnowFlake.Common.Script.Ast;
using Miberia.Snow.T12ToSnow;

using T12Script = Miberia.T12Data.Script.Ast;

using Py = Miberia.Python.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdsTptApplyTransformer : TdBaseTransformAstDelegate<T12Script.TdsTptApplyStatement, T12ToPythonContext>
    {

        private readonly TptApplyStatementTransformer TptApplyStatementTransformer;

        [ImportingConstructor]
        public TdsTptApplyTransformer(
            [Import(AllowDefault = true)]TptApplyStatementTransformer tptApplyStatementTransformer
            )
        {
            TptApplyStatementTransformer = tptApplyStatementTransformer;
        }

        /// <summary>
        /// Apply statements whose parent in the context is not a job definition are not handled by
        /// this class.
        /// </summary>
        protected override bool IsApplicable(T12Script.TdsTptApplyStatement delegator, T12ToPythonContext context)
        {
            return context.Parent is T12Script.TdsTptDefineJob;
        }

        protected override void Transform(T12Script.TdsTptApplyStatement node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            string applyFunctionName = "apply";

            var pyApplyStatements = new List<Py.PyStat>();

            // The list must be filled before BuildApplyFunction runs, since that call builds the
            // function from it.
            TptApplyStatementTransformer.TransformApplyStatements(node, pyApplyStatements, ctx);
            TptApplyStatementTransformer.BuildApplyFunction(node, target, applyFunctionName, pyApplyStatements);
        }
    }
}
