/*
 * Supplies the Jupyter setup for the JSON template reader by building a table that maps category
 * names such as Atom, Element and Compound to arrays of Jupyter token-kind constants. A constant
 * can sit under more than one name, so the categories overlap rather than split the token kinds
 * apart.
 */
using Snowflake.SnowConvert.Json.AST;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Jupyter.AST;

[ExcludeFromCodeCoverage]
public class JupyterTemplateReader : JsonTemplateReader
{
    /// <summary>
    /// Builds and returns a new dictionary on each call, so nothing is cached or shared between
    /// calls.
    /// </summary>
    protected override Dictionary<string, int[]> Setup()
    {
        var tokenChoicesByName = new Dictionary<string, int[]>();
        // Add throws ArgumentException on a repeated key, so each category name may be registered
        // only once.
        tokenChoicesByName.Add(
            "Atom",
            new int[]
            {
                JupyterConstants.MagicId,
                JupyterConstants.Punctuator,
                JupyterConstants.PythonKeyword,
                JupyterConstants.ScalaKeyword,
                JupyterConstants.SqlKeyword,
                JupyterConstants.Text
            }
        );
        // Element gathers the array, string and magic-string kinds for every language, making it a
        // superset of the four narrower element categories below.
        tokenChoicesByName.Add(
            "Element",
            new int[]
            {
                JupyterConstants.ArrayPythonElement,
                JupyterConstants.ArrayScalaElement,
                JupyterConstants.ArraySqlElement,
                JupyterConstants.MagicStringGeneralElement,
                JupyterConstants.MagicStringPythonElement,
                JupyterConstants.MagicStringScalaElement,
                JupyterConstants.MagicStringSqlElement,
                JupyterConstants.StringPythonElement,
                JupyterConstants.StringScalaElement,
                JupyterConstants.StringSqlElement
            }
        );
        tokenChoicesByName.Add(
            "MagicStringElement",
            new int[]
            {
                JupyterConstants.MagicStringGeneralElement,
                JupyterConstants.MagicStringPythonElement,
                JupyterConstants.MagicStringScalaElement,
                JupyterConstants.MagicStringSqlElement
            }
        );
        tokenChoicesByName.Add(
            "PythonElement",
            new int[] { JupyterConstants.ArrayPythonElement, JupyterConstants.StringPythonElement }
        );
        tokenChoicesByName.Add(
            "ScalaElement",
            new int[] { JupyterConstants.ArrayScalaElement, JupyterConstants.StringScalaElement }
        );
        // SqlElement lists only the array kind, while Element also includes StringSqlElement.
        tokenChoicesByName.Add(
            "SqlElement",
            new int[] { JupyterConstants.ArraySqlElement }
        );
        tokenChoicesByName.Add(
            "Compound",
            new int[]
            {
                JupyterConstants.MagicCommand,
                JupyterConstants.MagicPythonCommand,
                JupyterConstants.MagicScalaCommand,
                JupyterConstants.MagicSqlCommand
            }
        );
        // Keys use the default ordinal string comparer, so lookups are case-sensitive.
        return tokenChoicesByName;
    }
}
