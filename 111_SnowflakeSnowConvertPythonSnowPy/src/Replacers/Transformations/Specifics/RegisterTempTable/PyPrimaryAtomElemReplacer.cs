using System;
using Snowflake.SnowConvert.Python.AST;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.RegisterTempTable;

/// <summary>
/// This part takes care of replacing registerTempTable by write.saveAsTable with a temporary table type.
/// </summary>
[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class PyPrimaryAtomElemReplacer : PyReplacerBase<PyPrimaryAtomElem, PyPrimaryAtomElem>
{
    private const string RegisterTempTableFunctionFullname =
        "pyspark.sql.dataframe.DataFrame.registerTempTable";

    /// <inheritdoc cref="IExtensibleAstDelegate.Priority"/>
    public override int Priority => 60;

    /// <summary>
    ///  Verify if the function call is the one that are being replaced
    /// </summary>
    /// <inheritdoc/>
    public override bool ShouldTransform(PyPrimaryAtomElem node, IPySclReplacerContext ctx)
    {
        // A primary with no tail has no call to inspect, and Last would have nothing to return.
        if (!node.Tail.Any())
        {
            return false;
        }
        var lastTail = node.Tail.Last;
        // Only the final tail element is checked, so registerTempTable must be the last step of
        // the chain to be rewritten.
        return ctx.PySymbolResolver.GetSymbolWithParent(lastTail, node)?.FullName.Equals(RegisterTempTableFunctionFullname)
            ?? false;
    }

    /// <summary>
    /// This transformation is in charge of adding the write method and saveAsTable before register temp function call.
    /// </summary>
    /// <inheritdoc/>
    public override bool Transform(
    PyPrimaryAtomElem node,
    IPySclReplacerContext ctx,
    PyPrimaryAtomElem originalNode,
    out PyPrimaryAtomElem result)
    {
        // The tail is read from the original node so symbol-resolved elements match what
        // ShouldTransform examined.
        var tail = originalNode.Tail.ToList();
        var newTail = GenerateNewTail(tail);

        // Only the tail changes; the atom and the rest of the node are kept through Copy.
        result = node.Copy(tail: (Sequence<PyTail>)newTail);
        return true;
    }

    /// <summary>
    /// Add the proper tail.
    /// </summary>
    /// <param name="tail">Node where The funccall save as table tail was added.</param>
    /// <returns>List that contains additional tail in the proper order.</returns>
    private List<PyTail> GenerateNewTail(IList<PyTail> tail)
    {
        // The final element is the registerTempTable call; the cast gives null if it is not a call
        // tail.
        var lastTail = tail.Last() as PyTailFuncCall;
        var writeTail = GenerateWriteTail();
        var saveAsTableTail = GenerateSaveAsTableTail(lastTail);
        var newTail = tail.ToList();

        // The registerTempTable call is dropped and replaced in order by write then saveAsTable,
        // e.g. df.registerTempTable("t") becomes df.write.saveAsTable("t", table_type="temp").
        newTail.RemoveAt(newTail.Count - 1);
        newTail.Add(writeTail);
        newTail.Add(saveAsTableTail);

        return newTail;
    }

    /// <summary>
    /// Create a write tail that does not contain args or kwargs.
    /// </summary>
    /// <returns>PyTailDotName as write.</returns>
    private PyTailDotName GenerateWriteTail()
    {
        var writeDotName = co.DotName("write");
        return co.TailDotName(writeDotName);
    }

    /// <summary>
    /// Generate save as table function call tail. Include the previous arguments plus table_type
    /// keyword argument.
    /// </summary>
    /// <param name="lastTail">Last tail of the function call.</param>
    /// <returns>Save as table function call tail.</returns>
    private PyTailFuncCall GenerateSaveAsTableTail(PyTailFuncCall? lastTail)
    {
        // The table name comes from the first argument of the removed call; any later arguments
        // are not carried over.
        var arguments = GenerateNewArguments(lastTail);
        var funcCall = co.FuncCall((PyName)"saveAsTable", arguments: arguments);
        var tailFuncCall = co.TailFuncCall(funcCall);
        return tailFuncCall;
    }

    /// <summary>
    /// This method generates the new Arguments, adding to table name string parameter and
    /// the new kwargs keyword "table_type". (spark does not specity a table type so it uses a default one,
    /// on snow was chosen to be temp).
    /// </summary>
    /// <param name="lastFuncCall">last funccall node of tail in Pattern.</param>
    /// <returns>New arguments node to use on the save as table.</returns>
    private PyArguments GenerateNewArguments(PyTailFuncCall? lastFuncCall)
    {
        var argExpr = GenerateTableNameArg(lastFuncCall);
        var result = GenerateTableTypeArg();
        var argExprSequence = new List<PyArgExpr> { argExpr };
        var argsExpr = co.ArgsExprs(argExprSequence, result);
        return co.Arguments(argsExpr);
    }

    /// <summary>
    /// This method generates the table type kwargs with the following syntax: table_type="temp".
    /// </summary>
    /// <returns>kwargs object with table_type initializer.</returns>
    private PyCommaKwargs GenerateTableTypeArg()
    {
        var kwargName = co.Name("table_type");
        // The value is wrapped as a conditional expression holding the string literal, the form a
        // keyword value takes.
        var kwargValue = co.FExprIf(co.PrimaryAtomElem(co.AtomStrings("temp")));
        return co.CommaKwargs(
            co.KwargsStar(
                co.KwargsStarSeq(
                    co.KwargOrStarKwarg(co.Kwarg(kwargName, kwargValue)))));
    }

    /// <summary>
    /// This method returns the first ArgExpr used on the previous funccall tail, or null if the
    /// previous funccall has no argument expressions.
    /// </summary>
    /// <param name="lastFuncCall">last funccall node of tail in Pattern.</param>
    /// <returns>The first argument of the previous funccall tail, or null if there is none.</returns>
    private PyArgExpr GenerateTableNameArg(PyTailFuncCall? lastFuncCall)
    {
        // Keyword-only or missing arguments leave the cast null, giving a null table-name
        // argument.
        return (lastFuncCall?.FuncCall.Arguments.Value.Args as PyArgsExprs)?.ArgExprs.First!;
    }
}
