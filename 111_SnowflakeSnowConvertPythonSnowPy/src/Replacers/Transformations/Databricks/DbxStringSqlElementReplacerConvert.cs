/*
 * Converts a Databricks SQL string cell with SnowConvertConvert and JSON-encodes the result. With
 * the Jupyter conversion manager active, the cell becomes a Jupyter SQL string element. Otherwise
 * a copy of the Databricks element is built with only its Unit replaced. This mirrors
 * DbxMagicSqlElementReplacerConvert, except that Unit sits directly on the element rather than on
 * a nested command.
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
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts;

using SmaContext = Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Databricks
{
    /*
    * StringSqlElement replacer
    */
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    [Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
    public class DbxStringSqlElementReplacerConvert : JsonReplacerBase<DbxStringSqlElement, JsonElement>
    {
        /// <summary>
        /// Every SQL string element is taken.
        /// </summary>
        public override bool ShouldTransform(DbxStringSqlElement node, SmaContext.IPySclReplacerContext ctx) => true;

        public override bool Transform(DbxStringSqlElement node, SmaContext.IPySclReplacerContext ctx, DbxStringSqlElement originalNode, out JsonElement result)
        {
            // Encoding happens once, before the branch, so both outputs hold identical text.
            var unit = JsonUtils.JsonEncode(SnowConvertConvert(node, ctx), true);

            if (Configuration.EnableJupyterConversionManager.IsActive)
            {
                result = Jupyter.StringSqlElement(unit);
            }
            else
            {
                // The builder starts from the existing node, so every other member is kept.
                result = new DbxStringSqlElement.Builder(node)
                {
                    Unit = unit
                }.Build();
            }
            // Reports a replacement on both paths.
            return true;
        }
    }
}
