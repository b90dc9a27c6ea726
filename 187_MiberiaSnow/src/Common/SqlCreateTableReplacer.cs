/*
 * Rewrites CREATE TABLE for the listed dialects in two steps. First, the object-tagging helper
 * adds a comment clause and produces the result. Then the hybrid-table converter may swap that
 * result for a converted table. While the table's children are processed, IsInCreateTable on the
 * context is true, so nested replacers can tell they are inside a table definition.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;

using Miberia.Ansi.Script.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.AnsiToSnow.CreateTable;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;

using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.Common
{
    #region BQ

    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]

    #endregion  BQ

    #region Db2

    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]

    #endregion  Db2

    #region Dbx

    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]

    #endregion  Dbx

    #region HiveSql

    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]

    #endregion  HiveSql

    #region VectorSql

    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]

    #endregion VectorSql
    public class SqlCreateTableReplacer : BaseTopLevelReplaceAstDelegate<SqlCreateTable, SqlCreateTable, ToSnowContext>
    {
        /// <summary>
        /// Imported with AllowDefault; ReplaceTopLevel calls it for every node, so it must be
        /// present.
        /// </summary>
        private readonly ISqlObjectTaggingUtils ObjectTaggingUtils;
        /// <summary>
        /// May be null, both through AllowDefault and through the default parameter value; it is
        /// passed to the hybrid-table converter as is.
        /// </summary>
        private readonly IMigrationDataService MigrationDataService;

        public override PriorityLevel SCPriority => PriorityLevel.Low;

        [ImportingConstructor]
        public SqlCreateTableReplacer([Import(AllowDefault = true)] ISqlObjectTaggingUtils objectTaggingUtils, [Import(AllowDefault = true)] IMigrationDataService migrationDataService = null)
        {
            ObjectTaggingUtils = objectTaggingUtils;
            MigrationDataService = migrationDataService;
        }

        protected override void BeforeChildren(SqlCreateTable node, ToSnowContext ctx)
        {
            // Set before the children run and cleared in AfterChildren, so the flag is true only
            // while this table's own elements are translated.
            ctx.IsInCreateTable = true;
        }

        protected override void AfterChildren(SqlCreateTable node, ToSnowContext ctx)
        {
            ctx.IsInCreateTable = false;
        }
        
        protected override bool ReplaceTopLevel(SqlCreateTable node, ToSnowContext ctx, out SqlCreateTable result)
        {
            // The output of the tagging step becomes the working result, so the hybrid conversion
            // below starts from the table with the comment clause added rather than from the
            // original node.
            ObjectTaggingUtils.AddCommentClauseToTable(node, ctx, out result);
            // When the converter does not apply, result keeps the tagged table unchanged.
            if (HybridTableCreateTableConverter.TryConvert(result, MigrationDataService, this.EwiProcessor, ctx, out var converted, SourceCalculator))
            {
                result = converted;
            }
            return true;
        }
    }
}
