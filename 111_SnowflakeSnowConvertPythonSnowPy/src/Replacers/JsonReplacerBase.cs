/*
 * Supplies a shared base for replacers that rewrite JSON-shaped notebook nodes. ShouldTransform
 * only lets a replacement run when the Jupyter conversion manager configuration flag is on.
 * SnowConvertConvert sends a node's SQL text, with its line, column and cell id, through the
 * context's SnowConvert service and returns the converted code. Subclasses build their output with
 * the Jupyter, Databricks, Python and Scala emitter singletons held in the protected fields.
 */
using System;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.PythonSnow.Common.Visitors;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.Databricks.AST;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;

public abstract class JsonReplacerBase<TInput, TOutput>
    : SingleReplacerBase<TInput, TOutput, IPySclReplacerContext>
    where TInput : class, IJsonCompound
    where TOutput : class, IJsonCompound
{

    /// <summary>
    /// Filled by MEF composition; AllowDefault lets composition succeed when no ILocationService
    /// export exists.
    /// </summary>
    [Import(AllowDefault = true)]
    ILocationService LocationService { get; set; }

    public override int Priority => 14;

    public override bool ShouldTransform(
        TInput node,
        IPySclReplacerContext ctx
    )
    {
        // The decision ignores both the node and the context and depends only on the global flag.
        return SparkCommon.Contracts.Configuration.EnableJupyterConversionManager.IsActive;
    }

    protected string SnowConvertConvert(TInput node, IPySclReplacerContext ctx)
    {

        // The node supplies its SQL source and cell id from the current item instance, and the
        // context supplies the line; the converted text comes back through the out parameter.
        ctx.SnowConvert.Convert(
            node.GetSqlSource(ctx.ItemInstance),
            out string code,
            ctx.GetLineFromLocation(node),
            LocationService.GetLocation(node, ctx).Column,
            node.GetCellId(ctx.ItemInstance));

        return code;
    }

    protected readonly JupyterEmit Jupyter = JupyterEmit.Instance;
    protected readonly DbxEmit DbxMagic = DbxEmit.Instance;
    protected readonly PyEmit Py = PyEmit.Instance;
    protected readonly SclEmit Scl = SclEmit.Instance;
}
