/*
 * Converts the SQL in a Databricks magic SQL cell with SnowConvertConvert and JSON-encodes the
 * result. When Configuration.EnableJupyterConversionManager is active, the cell becomes a Jupyter
 * SQL string element holding the encoded text. Otherwise a copy of the magic element is built
 * whose command carries the encoded text as its Unit. The class is registered for both the
 * Spark->Snowpark and SnowparkConnect exports.
 */
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.SqlLiterals;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using Zenletia.Common.Tools.Composition;
using Configuration = Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;
using System.Data.SqlTypes;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.Python.SymbolTable;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkSnowCommon;
using Snowflake.SnowConvert.PythonSnow.Assessment;

using SmaContext = Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Databricks
{
    /*
    * MagicSqlElement replacer
    */
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    [Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
    public class DbxMagicSqlElementReplacerConvert : JsonReplacerBase<DbxMagicSqlElement, JsonElement>
    {
        /// <summary>
        /// Every magic SQL element is taken.
        /// </summary>
        public override bool ShouldTransform(DbxMagicSqlElement node, SmaContext.IPySclReplacerContext ctx) => true;

        public override bool Transform(DbxMagicSqlElement node, SmaContext.IPySclReplacerContext ctx, DbxMagicSqlElement originalNode, out JsonElement result)
        {
            // Conversion runs before the branch, so both output shapes carry the same encoded
            // text.
            var unit = JsonUtils.JsonEncode(SnowConvertConvert(node, ctx), true);
            if (Configuration.EnableJupyterConversionManager.IsActive)
            {
                // On this path the Databricks element type is replaced by a Jupyter element.
                result = Jupyter.StringSqlElement(unit);
            }
            else
            {
                // Both builders start from the existing node and command, so the command's Unit is
                // the only value that changes.
                result = new DbxMagicSqlElement.Builder(node)
                {
                    Command = new DbxMagicSqlCommand.Builder(node.Command)
                    {
                        Unit = unit
                    }.Build()
                }.Build();
            }
            // Reports a replacement on both paths.
            return true;
        }
    }
}
