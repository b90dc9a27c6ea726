/*
 * Splits a root-level if that IsNameMainConstruct accepts, and whose block declares a Spark
 * session, into two statements. The first is a function snow_entry_point(session, args) holding
 * the if body with the session declaration and query tag removed. The second is a rebuilt if that
 * keeps those two statements and then calls snow_entry_point(session, None). The function body is
 * built according to whether the block's first statement is a try, except, finally or except-star
 * form. It may also be wrapped in a new try.
 */
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class PyMainReplacer : PyMultiReplacerBase<PyCompoundStat, PyCompoundStat>
    {
        private const string EntryPointDefName = "snow_entry_point";
        private const string ArgsParamName = "args";
        private const string ArgsParamValue = "None";
        public override int Priority => 30;
        public override bool ShouldTransform(PyCompoundStat node, IPySclReplacerContext ctx)
        {
            // Nested ifs and non-if statements return false before the cast, so the cast only ever
            // sees a PyIf.
            var isRootStatement = PyReplacerUtils.IsRootLevel(ctx);
            bool isPyIf = node is PyIf;
            if (!isRootStatement || !isPyIf)
            {
                return false;
            }
            var pyIfNode = (PyIf)node;
            var hasNameMainConstruct = PyReplacerUtils.IsNameMainConstruct(pyIfNode);
            var sessionDeclaration = PyReplacerUtils.GetSparkSessionDeclaration(ctx, pyIfNode.Block);
            return hasNameMainConstruct && sessionDeclaration != null;
        }

        public override bool Transform(PyCompoundStat node, IPySclReplacerContext ctx, PyCompoundStat originalNode, out PyCompoundStat[] result)
        {
            var pyIfNode = (PyIf)node;
            // Transform relies on ShouldTransform having passed: node is a PyIf and a session
            // declaration was found in the same block.
            var sessionDeclaration = PyReplacerUtils.GetSparkSessionDeclaration(ctx, pyIfNode.Block);
            var queryTag = PyReplacerUtils.GetSparkQueryTag(ctx, pyIfNode.Block);
            var entryPointDef = EmitSnowEntryPoint(pyIfNode.Block, sessionDeclaration, queryTag);
            var nameMainConstruct = EmitNameMainConstruct(pyIfNode, sessionDeclaration, queryTag);
            // The def comes before the if, so Python has defined snow_entry_point by the time the
            // guarded call runs.
            result = new PyCompoundStat[] { entryPointDef, nameMainConstruct };
            return true;
        }

        private PyCompoundStat EmitSnowEntryPoint(PyBlock block, PySmallStat sessionDeclaration, PySmallStat queryTag)
        {
            // Only the first statement is inspected. A try further down the block falls to the
            // else branch and is wrapped like any other statement.
            var tryBlock = block.Stats.FirstOrDefault() as PyTry;
            if (tryBlock is PyTryExcepts tryExcepts)
            {
                block = ConvertTryExceptsNode(tryExcepts, block, sessionDeclaration, queryTag);
            }
            else if (tryBlock is PyTryFinally tryFinally)
            {
                block = ConvertTryFinallyNode(tryFinally, block, sessionDeclaration, queryTag);
            }
            else if (tryBlock is PyTryExceptStar tryExceptStar)
            {
                block = ConvertTryExceptStarNode(tryExceptStar, block, sessionDeclaration, queryTag);
            }
            else
            {
                // Without a leading try, the whole filtered block is wrapped in a new try, passing
                // literal 0 for the body and 1 for the handlers.
                block = EmitBlockWithoutSessionDeclaration(block, sessionDeclaration, queryTag);
                block = PyReplacerUtils.AddTryExceptStatement(block, Py.Literal(0), Py.Literal(1));
            }
            return EmitEntryPointDef(block, sessionDeclaration, queryTag);
        }

        private PyBlock ConvertTryExceptStarNode(PyTryExceptStar tryExceptStar, PyBlock block, PySmallStat sessionDeclaration, PySmallStat queryTag)
        {
            var mainReturn = CreateBlockWithReturn(tryExceptStar.Body, sessionDeclaration, queryTag);
            var elseClause = PyReplacerUtils.AddReturnNodeToElse(tryExceptStar.Else.Value);
            var finallyBlock = PyReplacerUtils.AddReturnNodeToFinally(tryExceptStar.Finally.Value);
            // The handlers get literal 1, while the body gets literal 0 through
            // CreateBlockWithReturn.
            var exceptStarBlocks = PyReplacerUtils.AddReturnNodeToExceptStar(tryExceptStar.Excepts, Py.Literal(1));
            tryExceptStar = tryExceptStar.Copy(mainReturn, exceptStarBlocks, elseClause, finallyBlock);
            return ReplaceFirstStatement(block, tryExceptStar);
        }

        private PyBlock ConvertTryExceptsNode(PyTryExcepts tryExcepts, PyBlock block, PySmallStat sessionDeclaration, PySmallStat queryTag)
        {
            var mainReturn = CreateBlockWithReturn(tryExcepts.Body, sessionDeclaration, queryTag);
            var exceptsWithReturn = PyReplacerUtils.AddReturnNodeToExcepts(tryExcepts.Excepts, Py.Literal(1));
            var elseClause = PyReplacerUtils.AddReturnNodeToElse(tryExcepts.Else.Value);
            var finallyBlock = PyReplacerUtils.AddReturnNodeToFinally(tryExcepts.Finally.Value);
            tryExcepts = tryExcepts.Copy(mainReturn, exceptsWithReturn, elseClause, finallyBlock);
            return ReplaceFirstStatement(block, tryExcepts);
        }

        private PyBlock ConvertTryFinallyNode(PyTryFinally tryFinally, PyBlock block, PySmallStat sessionDeclaration, PySmallStat queryTag)
        {
            // In the try-based paths, only the try body is stripped of the session declaration and
            // query tag; statements after the try are kept as they were.
            var mainReturn = CreateBlockWithReturn(tryFinally.Body, sessionDeclaration, queryTag);
            var tryFinallyBlock = PyReplacerUtils.AddReturnNodeToFinally(tryFinally.Finally);
            tryFinally = tryFinally.Copy(mainReturn, tryFinallyBlock);
            return ReplaceFirstStatement(block, tryFinally);
        }

        /// <summary>
        /// The rebuilt try replaces only the block's first statement, so any statements after it in
        /// the original block are kept.
        /// </summary>
        private static PyBlock ReplaceFirstStatement(PyBlock block, PyStat rebuiltTry)
        {
            return block.Copy(Sequence.Create(block.Stats.Select((stat, i) => i == 0 ? rebuiltTry : stat).ToList()));
        }

        private PyBlock CreateBlockWithReturn(PyBlock block, PySmallStat sessionDeclaration, PySmallStat queryTag)
        {
            var mainBlock = EmitBlockWithoutSessionDeclaration(block, sessionDeclaration, queryTag);
            return PyReplacerUtils.AddReturnNodeToBlock(mainBlock, Py.Literal(0));
        }

        /// <summary>
        /// The first parameter takes the session declaration's stat name, so a session held in
        /// spark yields def snow_entry_point(spark, args).
        /// </summary>
        private PyFuncDef EmitEntryPointDef(PyBlock block, PySmallStat sessionDeclaration, PySmallStat queryTag)
        {
            var defName = Py.Name(EntryPointDefName);
            var parameters = Py.ParamsNoDefault(
            [
                Py.ParamNoDefaultComma(Py.Param(Py.Name(PyReplacerUtils.GetStatName(sessionDeclaration)))),
                Py.ParamNoDefault(Py.Param(Py.Name(ArgsParamName)))
            ]);
            var definition = Py.FuncDef(
                name: defName,
                @params: parameters,
                block: block);
            return definition;
        }

        private PyBlock EmitBlockWithoutSessionDeclaration(PyBlock block, PySmallStat sessionDeclaration, PySmallStat queryTag)
        {
            // Filtering works on top-level statements, so a statement containing either node
            // anywhere among its descendants is dropped whole.
            var statsWithoutSessionDeclaration = block.Stats
                .Where(stat => !stat.DescendentCompounds(false).Contains(sessionDeclaration) &&
                    !stat.DescendentCompounds(false).Contains(queryTag)).ToList();
            return block.Copy(Sequence.Create(statsWithoutSessionDeclaration));
        }

        private PyCompoundStat EmitNameMainConstruct(PyIf pyIf, PySmallStat sessionDeclaration, PySmallStat queryTag)
        {
            var defName = Py.Name(EntryPointDefName);
            // Arguments are the session name and the name None, giving snow_entry_point(spark,
            // None) for a session named spark.
            var argsIdentifier = Py.Arguments(Py.ArgsExprs([Py.ArgExprExpr(Py.Expr_Name(PyReplacerUtils.GetStatName(sessionDeclaration))), Py.ArgExprExpr(Py.Expr_Name(ArgsParamValue))]));
            var funcCallSentence = Py.FuncCall(defName, arguments: argsIdentifier);
            // The original if body is replaced by the session declaration, the query tag and the
            // call.
            pyIf = pyIf.Copy(null, Py.Block(sessionDeclaration, queryTag, Py.StarExprs([Py.StarExprExpr(Py.FExprIf(Py.PrimaryFuncCall(funcCallSentence)))])));
            return pyIf;
        }
    }
}
