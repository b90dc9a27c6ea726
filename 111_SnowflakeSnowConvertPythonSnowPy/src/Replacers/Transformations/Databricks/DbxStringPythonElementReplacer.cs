/*
 * Rewraps a Databricks Python string cell as a Jupyter Python string element that carries the same
 * program, leaving its statements as they are. The class is registered for both the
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
using Snowflake.SnowConvert.Jupyter.AST;
using Zenletia.Common.AST;

using SmaContext = Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Databricks
{
    /*
    * StringPythonElement replacer
    */
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    [Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
    public class DbxStringPythonElementReplacer : JsonReplacerBase<DbxStringPythonElement, JupyterStringPythonElement>
    {
        public override bool Transform(DbxStringPythonElement node, SmaContext.IPySclReplacerContext ctx, DbxStringPythonElement originalNode, out JupyterStringPythonElement result)
        {
            // Takes the program from node rather than originalNode, so the program passed on is
            // the one this pass hands in.
            result = Jupyter.StringPythonElement(node.Program);
            // Reports a replacement whenever this method runs.
            return true;
        }
    }
}
