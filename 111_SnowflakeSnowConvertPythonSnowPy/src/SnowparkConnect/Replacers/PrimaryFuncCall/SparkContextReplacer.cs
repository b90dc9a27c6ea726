/*
 * Replaces a call that resolves to pyspark.context.SparkContext with
 * snowpark_connect.server.init_spark_session, keeping the tails of the original node. Transform
 * pulls master, appName and conf out of the call. When master or appName is present, it picks a
 * SparkConf variable name and records the setMaster, setAppName and conf creation statements on
 * the context's SnowparkConnectSessionInitialization object instead of emitting them inline. The
 * new call receives conf= set to that variable or to the original conf expression, and it always
 * carries the SPRKCNTPY4001 issue.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.SnowparkConnect.Replacers.PrimaryFuncCall
{
    /// <summary>
    /// Replacer for SparkContext usages, transforming them to SnowparkConnect.
    /// </summary>
    [Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
    public class SparkContextReplacer : PyReplacerBase<PyPrimaryFuncCall, PyPrimaryAtomElem>
    {
        private const string SparkContextFullName = "pyspark.context.SparkContext";
        private const string EwiCodeToAdd = "SPRKCNTPY4001";

        // SparkContext constructor parameter names
        private const string MasterParamName = "master";
        private const string AppNameParamName = "appName";
        private const string ConfParamName = "conf";
        
        // Argument indices
        private const int MasterParamIndex = 0;
        private const int AppNameParamIndex = 1;
        /// <summary>
        /// Position 7 matches conf in PySpark's SparkContext signature, which comes after master,
        /// appName, sparkHome, pyFiles, environment, batchSize and serializer.
        /// </summary>
        private const int ConfParamIndex = 7;

        public override bool ShouldTransform(PyPrimaryFuncCall node, IPySclReplacerContext ctx)
        {
            var symbol = ctx.PySymbolResolver.GetSymbol(node.FuncCall);
            return string.Equals(symbol?.FullName, SparkContextFullName);
        }

        public override bool Transform(
            PyPrimaryFuncCall node,
            IPySclReplacerContext ctx,
            PyPrimaryFuncCall originalNode,
            out PyPrimaryAtomElem result
        )
        {
            var (masterExpr, appNameExpr, confExpr) = ExtractArguments(node.FuncCall);
            
            // Without master or appName there is nothing to set on a SparkConf, so the name stays
            // null and the context is not touched. SparkContext(conf=my_conf) then becomes
            // init_spark_session(conf=my_conf), with the expression passed through.
            var hasChanges = masterExpr != null || appNameExpr != null;
            var confVariableName = hasChanges ? ResolveConfVariableName(confExpr) : null;

            if (hasChanges)
            {
                ConfigureSparkConf(ctx, masterExpr, appNameExpr, confExpr, confVariableName);
            }

            var confArgument = CreateConfArgument(confExpr, confVariableName);

            // node.Tail is passed as additional tails, and these are appended after the
            // init_spark_session call.
            var sessionInitCall = SnowparkConnectEmitUtils.EmitGetSessionPrimaryAtomElem(confArgument, node.Tail);
            
            AddEwiToNode(node, sessionInitCall, ctx);
            result = sessionInitCall;
            return true;
        }

        private static (PyExpr? Master, PyExpr? AppName, PyExpr? Conf) ExtractArguments(PyFuncCall funcCall)
        {
            // A call with no argument list yields three nulls, so SparkContext() becomes
            // init_spark_session() with no arguments.
            if (!funcCall.Arguments.HasValue)
            {
                return (null, null, null);
            }

            var masterExpr = PyArgsResolver.GetArgExpr(funcCall, MasterParamIndex, MasterParamName);
            var appNameExpr = PyArgsResolver.GetArgExpr(funcCall, AppNameParamIndex, AppNameParamName);
            var confExpr = PyArgsResolver.GetArgExpr(funcCall, ConfParamIndex, ConfParamName);
            
            return (masterExpr, appNameExpr, confExpr);
        }

        private static PyArguments? CreateConfArgument(PyExpr? confExpr, string? confVariableName)
        {
            // A chosen variable name takes precedence over the raw expression, so conf is passed
            // by name whenever statements were recorded.
            if (confVariableName != null)
            {
                return PyReplacerUtils.CreateNamedArgument(ConfParamName, confVariableName);
            }
            if (confExpr != null)
            {
                return PyReplacerUtils.CreateNamedArgument(ConfParamName, confExpr);
            }
            return null;
        }

        private static string? ResolveConfVariableName(PyExpr? confExpr)
        {
            // With no conf argument, the default name conf is used, and a fresh SparkConf
            // assignment is recorded for it later. A conf given as a plain name keeps that name.
            // Any other expression also falls back to conf and is assigned to it.
            if (confExpr == null)
            {
                return ConfParamName;
            }
            return TryGetVariableReferenceName(confExpr) ?? ConfParamName;
        }

        private static void ConfigureSparkConf(IPySclReplacerContext ctx, PyExpr? masterExpr, PyExpr? appNameExpr, PyExpr? sparkConfExpr, string? confVariableName)
        {
            ctx.SnowparkConnectSessionInitialization.ConfVariableName = confVariableName;
            
            // Example: SparkContext("local", "app") gives confVariableName conf, setMaster and
            // setAppName statements on conf, a new SparkConf assignment plus its import, and the
            // call init_spark_session(conf=conf).
            AddSetMasterStatement(ctx, masterExpr, confVariableName);
            AddSetAppNameStatement(ctx, appNameExpr, confVariableName);
            AddConfCreationStatement(ctx, sparkConfExpr, confVariableName);
        }

        private static void AddSetMasterStatement(IPySclReplacerContext ctx, PyExpr? masterExpr, string? confVariableName)
        {
            if (masterExpr == null) return;
            ctx.SnowparkConnectSessionInitialization.SetMasterStatement = 
                PyReplacerUtils.CreateConfStatement(masterExpr, "setMaster", confVariableName);
        }

        private static void AddSetAppNameStatement(IPySclReplacerContext ctx, PyExpr? appNameExpr, string? confVariableName)
        {
            if (appNameExpr == null) return;
            ctx.SnowparkConnectSessionInitialization.SetAppNameStatement = 
                PyReplacerUtils.CreateConfStatement(appNameExpr, "setAppName", confVariableName);
        }

        private static void AddConfCreationStatement(IPySclReplacerContext ctx, PyExpr? sparkConfExpr, string? confVariableName)
        {
            // A plain-name conf already refers to an existing object, so only the other two cases
            // record a creation statement.
            if (sparkConfExpr == null)
            {
                ctx.SnowparkConnectSessionInitialization.ConfCreationStatement = 
                    PyReplacerUtils.CreateSparkConfAssignment(confVariableName);
                ctx.PackageNamesToImport.Add(PyReplacerUtils.CreateSparkConfImportStructure());
            }
            else if (TryGetVariableReferenceName(sparkConfExpr) == null)
            {
                ctx.SnowparkConnectSessionInitialization.ConfCreationStatement = 
                    PyReplacerUtils.CreateAssignmentFromExpression(confVariableName, sparkConfExpr);
            }
        }

        private static string? TryGetVariableReferenceName(PyExpr expr)
        {
            // Only an expression whose primary atom is a name counts as a variable reference, and
            // the name is read from that atom.
            if (expr is PyFExprIf
                {
                    FExpr: PyPrimaryAtomElem primaryAtom
                } && primaryAtom.AtomElem is PyAtomName atomName)
            {
                return atomName.Name.GetName();
            }
            return null;
        }

        private static void AddEwiToNode(PyPrimaryFuncCall originalNode, PyPrimaryAtomElem newNode, IPySclReplacerContext ctx)
        {
            // The issue is looked up by code in the catalog and placed at the line and column of
            // the node passed in.
            var ewiCode = ctx.EwiCatalog.GetIssue(EwiCodeToAdd);
            var line = ctx.GetLineNumber(originalNode);
            var column = ctx.GetColumnNumber(originalNode);

            PyReplacerUtils.GenerateEwiMessage(
                node: newNode,
                ctx: ctx,
                issue: ewiCode,
                line: line,
                column: column
            );
        }
    }
}
