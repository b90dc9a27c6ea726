/*
 * Supplies the JSON template reader with a table that groups Databricks node kinds, given as
 * DbxConstants integer codes, under category names; the class's only member is the Setup override
 * that returns this table.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Json.AST;

namespace Snowflake.SnowConvert.Databricks.AST;

[ExcludeFromCodeCoverage]
public class DbxTemplateReader : JsonTemplateReader
{
    /// <summary>
    /// Each call builds a new dictionary; Compound and MagicCommandBase list the same four magic
    /// command codes, so one code can appear under more than one category name.
    /// </summary>
    protected override Dictionary<string, int[]> Setup() => new()
    {
        { "Atom", [DbxConstants.Name, DbxConstants.Punctuator, DbxConstants.Text] },
        {
            "Compound",
            [
                DbxConstants.MagicCommand, DbxConstants.MagicPythonCommand, DbxConstants.MagicScalaCommand,
                DbxConstants.MagicSqlCommand
            ]
        },
        {
            "MagicCommandBase",
            [
                DbxConstants.MagicCommand, DbxConstants.MagicPythonCommand, DbxConstants.MagicScalaCommand,
                DbxConstants.MagicSqlCommand
            ]
        },
        {
            "Element",
            [
                DbxConstants.MagicOtherElement, DbxConstants.MagicPythonElement, DbxConstants.MagicScalaElement,
                DbxConstants.MagicSqlElement, DbxConstants.PythonImplicitImportsElement,
                DbxConstants.ScalaImplicitImportsElement, DbxConstants.StringPythonElement,
                DbxConstants.StringScalaElement, DbxConstants.StringSqlElement
            ]
        }
    };
}
