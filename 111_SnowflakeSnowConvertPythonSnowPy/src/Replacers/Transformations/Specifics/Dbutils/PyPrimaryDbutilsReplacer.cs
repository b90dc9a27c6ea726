/*
 * Handles Databricks `dbutils` references in Python code. It matches any atom whose resolved
 * symbol's first dotted segment is "dbutils", and it only does so while Jupyter conversion is
 * active. For each match, it looks up the symbol's conversion status in the context's dbutils
 * catalog. In one-step execution mode every call is forced to not-supported. A not-supported
 * reference is kept as it is, with an EWI message attached. A reference marked for transformation
 * has its atom renamed to "sfutils", and it gets an extra issue when a call argument looks like a
 * URI path. Any other status leaves the node untouched.
 */
using System.Text.RegularExpressions;
using Snowflake.Common.SymbolTable;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Miberia.Common.Contracts.CodeProcessor;
using comppy = System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.Dbutils;

using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

/// <summary>
/// Transformation rule for dbutils cases<br/>
/// <br/>
/// Convert:<br/>
/// - dbutils.credentials.help()<br/>
/// - dbutils.credentials.keys()<br/>
/// - dbutils.credentials.subkeys('name')<br/>
/// - dbutils.notebook.entry_point<br/>
/// - dbutils.secrets.list("scope")<br/>
/// - dbutils.secrets.listScopes()<br/>
/// - dbutils.widgets.get("name")<br/>
/// - dbutils.widgets.getAll()<br/>
/// - dbutils.widgets.help()<br/>
/// - dbutils.widgets.combobox("a", "b", ["d", "e"], "testCombobox")<br/>
/// - dbutils.widgets.multiselect("a", "b", ["d", "e"], "testCombobox")<br/>
/// - dbutils.widgets.remove("name")<br/>
/// - dbutils.widgets.removeAll()<br/>
/// - dbutils.widgets.text("a", "b", "testText")<br/>
/// Into<br/>
/// - sfutils.credentials_help()<br/>
/// - sfutils.credentials_keys()<br/>
/// - sfutils.credentials_subkeys('name')<br/>
/// - sfutils.notebook_entry_point<br/>
/// - sfutils.secrets_list("scope")<br/>
/// - sfutils.secrets_list_scopes()<br/>
/// - sfutils.widgets_get("name")<br/>
/// - sfutils.widgets_get_all()<br/>
/// - sfutils.widgets_help()<br/>
/// - sfutils.widgets_combobox("a", "b", ["d", "e"], "testCombobox")<br/>
/// - sfutils.widgets_multiselect("a", "b", ["d", "e"], "testCombobox")<br/>
/// - sfutils.widgets_remove("name")<br/>
/// - sfutils.widgets_remove_all()<br/>
/// - sfutils.widgets_text("a", "b", "testText")<br/>
/// </summary>
[comppy.Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
[comppy.Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class PyPrimaryDbutilsReplacer : PyReplacerBase<PyPrimaryAtomElem, PyPrimary>
{
    public override int Priority => 30;

    /// <summary>
    /// This is the EWI code used when one-step execution mode overrides the catalog status.
    /// </summary>
    private const string NotSupportedEwiCode = "SPRKDBX1004";

    private const string DbutilPrefix = "dbutils";

    private const string NewAtomName = "sfutils";

    /// <summary>
    /// A symbol that doesn't resolve is never matched, so `Transform` can count on `GetSymbol`
    /// returning a symbol for the same node.
    /// </summary>
    public override bool ShouldTransform(PyPrimaryAtomElem node, IPySclReplacerContext ctx)
    {
        var symbol = ctx.PySymbolResolver.GetSymbol(node);
        if (symbol is null)
        {
            return false;
        }
        // Only the first dotted segment is compared, ignoring case: "dbutils.widgets.get" and
        // "DBUtils.fs.ls" both match, while "my.dbutils" does not.
        return symbol.FullName.Split('.').First().Equals(DbutilPrefix, StringComparison.OrdinalIgnoreCase)
            && EnableJupyterConversionManager.IsActive;
    }

    public override bool Transform(PyPrimaryAtomElem node,
        IPySclReplacerContext ctx,
        PyPrimaryAtomElem originalNode,
        out PyPrimary result)
    {
        var symbol = ctx.PySymbolResolver.GetSymbol(node);
        var statusItem = ctx.ConversionStatusDbxElementsData.GetConversionStatusItem(symbol.FullName);
        // The tuple switch lets the execution mode override the catalog. Under
        // `ExecutionMode.OneStep` the pair becomes (NotSupported, "SPRKDBX1004") whatever the
        // catalog says; otherwise the catalog's own status and EWI are passed through.
        var (newStatusKind, newEwi) = (ctx.ExecutionMode, statusItem.Status, statusItem.Ewi) switch
        {
            ({} executionMode, _, _)
                // Case for ExecutionMode.OneStep
                // - All functions are marked as not supported
                when executionMode == ExecutionMode.OneStep => (MappingStatusKind.NotSupported, NotSupportedEwiCode),
            // Default case
            var (_, status, generatedEwi) => (status, generatedEwi)
        };

        // Both the not-supported branch and the fall-through branch return the same node object.
        // Only the transformation branch builds a new node. `Transform` reports success in every
        // case.
        PyPrimaryAtomElem resultNode = newStatusKind switch
        {
            MappingStatusKind.NotSupported => AttachEwiMessagesToNode(node, ctx, symbol, newEwi),
            MappingStatusKind.Transformation => CreateRenamedNodeFromSymbol(node, ctx, symbol),
            _ => node
        };
        result = resultNode;
        return true;
    }

    private PyPrimaryAtomElem AttachEwiMessagesToNode(PyPrimaryAtomElem node, IPySclReplacerContext ctx, IPySymbol symbol, string ewiCode)
    {
        // The EWI message gets one parameter: the symbol's full name after
        // `NamesHelper.TrimStartSpecialErrorPackage`.
        string[] parameters = [NamesHelper.TrimStartSpecialErrorPackage(symbol.FullName)];
        var ewiCatalogInfo = ctx.EwiCatalog.GetIssue(ewiCode);
        PyReplacerUtils.GenerateEwiMessage(node, ctx, ewiCatalogInfo, parameters);
        return node;
    }

    private PyPrimaryAtomElem CreateRenamedNodeFromSymbol(PyPrimaryAtomElem node, IPySclReplacerContext ctx, IPySymbol symbol)
    {
        // Only the atom is swapped for the "sfutils" name; `Copy` keeps the node's tail elements
        // as they were.
        var newAtomName = co.AtomName(co.Name(NewAtomName));
        var newPyPrimaryAtom = node.Copy(atomElem: newAtomName);
        // Only the first function-call tail is checked for URI arguments; later calls in the same
        // chain are not examined.
        var funcCall = newPyPrimaryAtom.Tail.OfType<PyTailFuncCall>().FirstOrDefault()?.FuncCall;
        // Special cases
        if (funcCall != null && ContainsUriPathArgument(funcCall))
        {
            // The renamed node keeps its transformation, and the URI-path issue is attached to it
            // as an extra message.
            newPyPrimaryAtom = AttachEwiMessagesToNode(newPyPrimaryAtom, ctx, symbol,
                    SmaIssues.Dbx.DbutilsUriPathArgument);
        }
        return newPyPrimaryAtom;
    }

    private bool ContainsUriPathArgument(PyFuncCall node)
    {
        // Arguments are read as literal strings. Null entries are filtered out before the regex
        // runs.
        var args = PyArgsResolver.GetArgsLiteral(node);
        if (!args.Any())
        {
            return false;
        }
        return args
            .Where(arg => arg != null)
            .Any(arg => Regex.Match(arg, "^[a-zA-Z][a-zA-Z0-9+,-]*:(//|/)").Success);
    }
}
