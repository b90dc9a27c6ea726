using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.SnowparkConnect.Replacers;

/// <summary>
/// Processes the Pyspark <see cref="PyStarExpr"/> with EWIs
/// </summary>
[Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
public class PySCStarExprEwiReplacer : PySCDefaultEwiReplacer<PyStarExpr> { }
