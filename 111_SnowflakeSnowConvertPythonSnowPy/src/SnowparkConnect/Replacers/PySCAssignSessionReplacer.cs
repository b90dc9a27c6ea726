/*
 * Rewrites a PySpark session-building chain such as
 * SparkSession.builder.appName("x").getOrCreate() into a Snowpark Connect session call.
 * ShouldTransform picks a chain in one of two ways: its last tail is a getOrCreate or create call
 * typed as a SparkSession, or its atom is SparkSession followed by a builder tail. Transform then
 * walks the tails in order. It swaps the atom, drops the builder-only tails and records appName
 * and master as conf statements in ctx.SnowparkConnectSessionInitialization. It turns the creation
 * call into a server dot name plus a get-session call. PySCStatReplacer later emits those recorded
 * statements ahead of the rewritten statement and clears them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.SnowparkConnect.Replacers;

[Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
public class PySCAssignSessionReplacer : PyReplacerBase<PyPrimaryAtomElem, PyPrimaryAtomElem>
{
    private const string ServerInstaceName = "server";
    /// <summary>
    /// EWI code looked up in the catalog and attached to every chain this replacer rewrites.
    /// </summary>
    private const string SessionEwiCode = "SPRKCNTPY1001";
    
    public override bool ShouldTransform(PyPrimaryAtomElem node, IPySclReplacerContext ctx)
    {
        // With no tails, lastTail is null, the pattern match below fails and only the second check
        // can still accept the node.
        var tails = node.Tail;
        var lastTail = tails.LastOrDefault();
        var isSessionCreationTail = lastTail is PyTailFuncCall funCallTail &&
                                                new[] 
                                                    {
                                                        "getOrCreate",
                                                        "create"
                                                    }.Contains(funCallTail.FuncCall.Name.Text);
        if (isSessionCreationTail && 
            ctx.PySymbolResolver.GetSymbolWithParent(lastTail, node) is IPySymbolWithType symbol &&
            symbol.TypeFullName == "pyspark.sql.session.SparkSession")
        {
            return true;
        }
        // The second check catches chains that have no creation call yet, such as a bare
        // SparkSession.builder assignment.
        if (node.AtomElem.GetName().Equals("SparkSession") &&
            tails.FirstOrDefault() is PyTailDotName firstTail && 
            ctx.PySymbolResolver.GetSymbolWithParent(firstTail, node) is IPySymbolWithType sessionSymbol &&
            sessionSymbol.FullName == "pyspark.sql.session.SparkSession.builder")
        {
            return true;
        }
        return false;
    }
    
    public override bool Transform(
        PyPrimaryAtomElem node,
        IPySclReplacerContext ctx,
        PyPrimaryAtomElem originalNode,
        out PyPrimaryAtomElem result
    )
    {
        var definition = ctx.EwiCatalog.GetIssue(SessionEwiCode);
        // The EWI goes on the node before any rewriting, so it is reported even when every tail is
        // dropped.
        PyReplacerUtils.GenerateEwiMessage(node, ctx, definition);
        result =  node;
        var newTails = new List<PyTail>();
        // Stays null until a config tail is seen. Tails are visited left to right, so only a
        // config call that comes before getOrCreate or create is forwarded to the session call.
        PyArguments? configArguments = null;

        // A symbol that fails to resolve gives null, which falls to the default case, so that tail
        // is kept unchanged.
        foreach (var tail in node.Tail.ToList())
        {
            var symbol = ctx.PySymbolResolver.GetSymbolWithParent(tail, node) as IPySymbolWithType;
            PyTail? newTail = null;
            switch (symbol?.FullName)
            {
                case "pyspark.sql.session.SparkSession.Builder.getOrCreate":
                case "pyspark.sql.session.SparkSession.Builder.create":
                    // One creation tail becomes two: the server dot name first, then the
                    // get-session call.
                    newTails.Add(SnowparkConnectEmitUtils.EmitServerInstanceTailDotName());
                    newTail = GetSessionTail(configArguments, ctx);
                    break;
                case "pyspark.sql.session.SparkSession.builder":
                    // The atom is replaced only when it is literally SparkSession. A builder
                    // reached through another name keeps its atom, but the builder tail is still
                    // dropped because newTail stays null.
                    if (node.AtomElem.GetName().Equals("SparkSession"))
                    {
                        result = result.Copy(atomElem: SnowparkConnectEmitUtils.EmitSnowparkConnectAtomElem());
                    }
                    break;
                case "pyspark.sql.session.SparkSession.Builder.config":
                    // A config call with no arguments leaves any earlier captured arguments in
                    // place. With several config calls, the last one wins.
                    if (tail is PyTailFuncCall configTail && configTail.FuncCall.Arguments.HasValue)
                    {
                        configArguments = configTail.FuncCall.Arguments.Value;
                    }
                    break;
                case "pyspark.sql.session.SparkSession.Builder.appName":
                    ctx.SnowparkConnectSessionInitialization.SetAppNameStatement = PyReplacerUtils.CreateConfStatement(tail as PyTailFuncCall, "setAppName", "conf");
                    // The conf creation statement is made once and shared by appName and master,
                    // so a chain with both gets one conf assignment and two setter statements.
                    if (ctx.SnowparkConnectSessionInitialization.ConfCreationStatement == null)
                    {
                        ctx.SnowparkConnectSessionInitialization.ConfCreationStatement = PyReplacerUtils.CreateSparkConfAssignment("conf");
                    }
                    break;
                case "pyspark.sql.session.SparkSession.Builder.master":
                    ctx.SnowparkConnectSessionInitialization.SetMasterStatement = PyReplacerUtils.CreateConfStatement(tail as PyTailFuncCall, "setMaster", "conf");
                    if (ctx.SnowparkConnectSessionInitialization.ConfCreationStatement == null)
                    {
                        ctx.SnowparkConnectSessionInitialization.ConfCreationStatement = PyReplacerUtils.CreateSparkConfAssignment("conf");
                    }
                    break;
                // enableHiveSupport is dropped with no replacement and records nothing.
                case "pyspark.sql.session.SparkSession.Builder.enableHiveSupport":
                    break;
                default:
                    newTail = tail;
                    break;
            }
            if (newTail != null)
            {
                newTails.Add(newTail);
            }
        }
        // The whole tail list is replaced. For SparkSession.builder.appName("x").getOrCreate() the
        // result keeps only the server dot name and the get-session call.
        result = result.Copy(tail: newTails);
        return true;
    }
    
    /// <summary>
    /// Explicit config arguments take precedence. Only when there are none and the initialization
    /// context reports configuration statements is conf=conf passed, which points the session at
    /// the conf variable those statements build.
    /// </summary>
    private PyTail GetSessionTail(PyArguments? arguments,  IPySclReplacerContext ctx)
    {
        if (ctx.SnowparkConnectSessionInitialization.HasConfigurationStatements && arguments == null)
        {
            arguments = PyReplacerUtils.CreateNamedArgument("conf", "conf");
        }
        return SnowparkConnectEmitUtils.EmitGetSessionTailFuncCall(arguments);
    }
}
