/*
 * Turns a Databricks Scala string cell into a Jupyter Python string element. The program for that
 * element is built by DbxToJupyterHelper.CreateCommentedScalaCellAsPython, so the Scala code ends
 * up in a Python cell in whatever form that helper produces. The class is registered for both the
 * Spark->Snowpark and SnowparkConnect exports.
 */
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.SqlLiterals;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.Jupyter.AST;

using SmaContext = Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Databricks
{
    /*
    * StringScalaElement replacer
    */
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    [Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
    public class DbxStringScalaElementReplacer : JsonReplacerBase<DbxStringScalaElement, JupyterStringPythonElement>
    {
        public override bool Transform(DbxStringScalaElement node, SmaContext.IPySclReplacerContext ctx, DbxStringScalaElement originalNode, out JupyterStringPythonElement result)
        {
            // Passes both the current node's Unit and the original node's Unit to the helper,
            // along with ctx.
            var program = DbxToJupyterHelper.CreateCommentedScalaCellAsPython(node.Unit, originalNode.Unit, ctx);
            result = Jupyter.StringPythonElement(program);
            // Reports a replacement whenever this method runs.
            return true;
        }
    }
}
