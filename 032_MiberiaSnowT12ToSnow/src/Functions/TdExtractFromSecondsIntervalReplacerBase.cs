using System.ComponentModel.Composition;

using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.Functions
{
    /// <summary>
    /// Each subclass picks one rewrite kind; a node is handled only when its decoration reports
    /// that same kind, so one EXTRACT is never taken by two subclasses.
    /// </summary>
    public  abstract class TdExtractFromSecondsIntervalReplacerBase : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, T12ToSnowReplacerContext>
    {
        protected abstract SecondsIntervalRewriteKind Kind { get; }

        /// <summary>
        /// Priority for this rewrite.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <summary>
        /// Selection key for this handler.
        /// </summary>
        protected override object SelectionKey { get { return "EXTRACT"; } }

        /// <summary>
        /// Determines if this rewrite is applicable to the given node.
        /// </summary>
        /// <param name="node">SQL function expression node.</param>
        /// <param name="context">Replacement context.</param>
        /// <returns>True if applicable; otherwise false.</returns>
        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            // These rewrites emit Snowflake script form, so they apply only when script migration
            // is enabled.
            if (!context.ShouldMigrateToSnowScript)
                return false;

            // The decoration alone is not enough; the emitter must also confirm it can build the
            // expression, otherwise NewNode could be reached with a shape it cannot handle.
            return TdDecorations.GetSecondsIntervalRewriteKind(node, context.ItemInstance) == Kind &&
                TdSecondsIntervalEmitter.CanBuildExpression(Kind, node);
        }

        /// <summary>
        /// Builds the Snowflake expression for the EXTRACT rewrite.
        /// </summary>
        protected override SqlExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            // store migration status
           if (ctx.OriginalNode is SqlFunctionExpr originalFunctionExp)
            {
                // Status goes on the original node, not the one being replaced, and is marked
                // partial because the result is only a partial manual equivalent.
                AssessmentDecorations.SetMigrationStatus(originalFunctionExp, ctx.ItemInstance, FunctionMigrationStatus.Pending);
            }

            return TdSecondsIntervalEmitter.BuildExpression(Kind, node);
        }
    }

    /// <summary>
    /// Rewrites <c>EXTRACT(SECONDS FROM (timestamp - timestamp))</c>
    /// in Snowflake script format.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdExtractFromBinaryDatetimeReplacer : TdExtractFromSecondsIntervalReplacerBase
    {
        protected override SecondsIntervalRewriteKind Kind => SecondsIntervalRewriteKind.BinaryDatetime;
    }

    /// <summary>
    /// Rewrites <c>EXTRACT(SECONDS FROM (delta / N))</c>
    /// in Snowflake script format.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdExtractFromIntervalDividerReplacer : TdExtractFromSecondsIntervalReplacerBase
    {
        protected override SecondsIntervalRewriteKind Kind => SecondsIntervalRewriteKind.IntervalDivider;
    }
}
