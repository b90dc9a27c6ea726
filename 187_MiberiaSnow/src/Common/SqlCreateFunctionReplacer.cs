/*
 * Lets CREATE FUNCTION nodes through the translation to Snow unchanged while raising the context's
 * embedded level for the whole time the function's children are being processed. BeforeChildren
 * raises the level and AfterChildren lowers it, so replacers that run on nodes inside the function
 * body see the raised level, and code outside the function sees the level as it was.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;

using Miberia.Ansi.Script.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Replacers;


using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.Common
{
    #region Sql

    // Each Export attribute registers this class under one source-to-Snow contract name, so the
    // class is picked up only for the dialects listed.
    [Export("Ansi->Snow", typeof(IExtensibleAstDelegate))]

    #endregion Sql

    #region BQ

    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]

    #endregion BQ

    #region Dbx

    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]

    #endregion Dbx

    #region GreenPlum

    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]

    #endregion GreenPlum

    #region HiveSql

    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]

    #endregion HiveSql

    #region Netezza

    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]

    #endregion Netezza

    #region PgSql

    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]

    #endregion PgSql

    #region Redshift

    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]

    #endregion Redshift

    #region VectorSql

    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]

    #endregion VectorSql
    
    public class SqlCreateFunctionReplacer : BaseTopLevelReplaceAstDelegate<SqlCreateFunction, SqlCreateFunction, ToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.VeryLow;

        /// <summary>
        /// The node itself is handed back as the result, so the statement stays as it is; true
        /// reports that this step handled the node.
        /// </summary>
        protected override bool ReplaceTopLevel(SqlCreateFunction node, ToSnowContext ctx, out SqlCreateFunction result)
        {
            result = node;
            return true;
        }

        protected override void BeforeChildren(SqlCreateFunction node, ToSnowContext ctx)
        {
            // The matching decrease in AfterChildren is what restores the level, so the two hooks
            // must stay paired or the level stays raised after the function.
            ctx.IncreaseEmbeddedLevel();
        }

        protected override void AfterChildren(SqlCreateFunction node, ToSnowContext ctx)
        {
            // Undoes the increase from BeforeChildren once every child of this function has been
            // processed.
            ctx.DecreaseEmbeddedLevel();
        }
    }
}
