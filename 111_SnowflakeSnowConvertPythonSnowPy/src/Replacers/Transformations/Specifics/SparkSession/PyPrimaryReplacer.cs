/*
 * Replaces a resolved `SparkSession.builder.appName.getOrCreate` chain's leading atom with the
 * name `Session`, keeping the rest of the chain (the tail) unchanged.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.SqlConfGet;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.SparkSession;

[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class PyPrimaryReplacer : PyReplacerBase<PyPrimary, PyPrimary>
{
    private const string SparkBuilderAppFullName =
        "SparkSession.builder.appName.getOrCreate";

    private const string SessionGetOrCreateAtom = 
        "Session";

    public override int Priority => 50;

    /// <summary>
    /// Compares the symbol's Name, not its FullName, and the match must be exact. A null symbol
    /// yields null, which never equals the constant.
    /// </summary>
    public override bool ShouldTransform(PyPrimary node, IPySclReplacerContext ctx)
    {
        return ctx.PySymbolResolver.GetSymbol(node)?.Name  == SparkBuilderAppFullName;   
    }

    /// <summary>
    /// Precondition: originalNode must be a PyPrimaryAtomElem, or the cast throws. The copy starts
    /// from originalNode, not from node.
    /// </summary>
    public override bool Transform(PyPrimary node, IPySclReplacerContext ctx, PyPrimary originalNode, out PyPrimary result)
    {
        result = CopyPrimaryAtom((PyPrimaryAtomElem)originalNode);
        return true;
    }

    private PyPrimaryAtomElem CopyPrimaryAtom(PyPrimaryAtomElem originalNode)
    {
       var atomName = co.AtomName(co.Name(SessionGetOrCreateAtom));

        return originalNode.Copy(atomElem: atomName, tail: originalNode.Tail);
    }
}
