/*
 * Replaces an IF that wraps a single DROP TABLE with that DROP. A DROP that already has IF EXISTS,
 * or a missing DROP, is returned unchanged apart from possible three-part-name EWIs. Otherwise the
 * DROP is copied with a new IfNotExists value. For a permanent user table the copy is wrapped in a
 * Snowflake IF (EXISTS …) compound block that keeps the original ELSE IF and ELSE branches.
 * Without such a guard the plain copy is returned. A DROP whose single table name has a database
 * part gets SameDatabaseThreePartReference, unless the routine has a database name and the
 * original IF's DROP had no such part.
 */
using System.ComponentModel.Composition;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Common.Contracts;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;

using static Miberia.Snow.TSqlToSnow.Utilities.TSqlIfStatementWithCreateTableGuard;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlIfStatementWithDropTableReplacer : TSqlSingleReplaceAstDelegate<SqlBaseIf, ISqlStatement, TSqlToSnowContext>
    {
        /// <summary>
        /// Shorthands for the ANSI and Snowflake node emitters used below.
        /// </summary>
        private static SqlEmit Sql => SqlEmit.Instance;
        private static SfEmit Sf => SfEmit.Instance;

        public override PriorityLevel SCPriority => PriorityLevel.P5;

        protected override bool IsApplicable(SqlBaseIf node, TSqlToSnowContext context)
        {
            return TSqlObjectIdStatementHelper.WillUnwrapToDropTable(node, context.SymbolResolver, context.CurrentUseDatabaseName);
        }
        protected override ISqlStatement NewNode(SqlBaseIf node, TSqlToSnowContext ctx)
        {
            // The bool result is ignored. A null drop satisfies the pattern below too:
            // MarkThreePartDatabase then returns at its null check, and null is returned.
            TSqlObjectIdStatementHelper.TryGetSingleDropTableStatement(node, out var drop);

            if (drop is not { HasIfExists: false })
            {
                MarkThreePartDatabase(drop, ctx);
                return drop;
            }

            // Only DROP statements without IF EXISTS reach this copy.
            var rewritten = drop.Copy(Sql.IfNotExists(false), null, null, ctx);

            if (GuardPermanentUserTable(node, rewritten, ctx) is { } guarded)
            {
                return guarded;
            }

            MarkThreePartDatabase(rewritten, ctx);
            return rewritten;
        }

        /// <summary>
        /// Permanent user-table DROP → emit an <c>IF (EXISTS …) THEN …; ELSE …; END IF;</c> block
        /// guarded by a catalog existence check. Returns null when no guard can be built.
        /// </summary>
        private ISqlStatement GuardPermanentUserTable(SqlBaseIf node, SqlDropTableStatement rewritten, TSqlToSnowContext ctx)
        {
            // Without a permanent-user-table guard (schema and table names) or a catalog for type
            // code "U", no guard is built and the plain copy is used.
            if (!TSqlObjectIdStatementHelper.TryGetPermanentUserTableDropGuard(node, ctx.SymbolResolver, ctx.CurrentUseDatabaseName, out var schema, out var table)
                || !TSqlObjectIdCatalogs.TryGetByTypeCode("U", out var catalog) || catalog == null)
            {
                return null;
            }

            var existsPredicate = TSqlObjectIdExistenceSynthesizer.BuildExists(catalog, schema, table);
            if (existsPredicate == null)
            {
                return null;
            }

            var innerStat = Sf.Stat(rewritten, true);
            // The original ELSE IF and ELSE branches move into the new IF, so their statements
            // survive the replacement.
            var ifStat = Sf.IfStatement(
                existsPredicate,
                Sequence.Create<ISqlStatement>(innerStat),
                node.ElseIf,
                node.Else.GetValueOrDefault());

            // The guarded IF is returned as the only statement of a compound statement.
            return Sf.CompoundStat(null, Sequence.Create<ISqlStatement>(Sf.Stat(ifStat, true)));
        }

        private void MarkThreePartDatabase(SqlDropTableStatement drop, TSqlToSnowContext ctx)
        {
            // Only single-table drops with at least three name parts qualify; db.dbo.t qualifies,
            // while dbo.t and multi-table drops do not.
            if (drop?.TableNames is not { Count: 1 } names || !HasDatabaseQualifier(names[0]))
            {
                return;
            }
            if (IsRoutineDatabaseOnly(ctx))
            {
                return;
            }
            EwiProcessor.AddEwiDecoration(drop, ctx, IssueName.SameDatabaseThreePartReference);
        }

        private static bool IsRoutineDatabaseOnly(TSqlToSnowContext ctx)
        {
            // Returns true only when a routine database name is set and the original IF's DROP
            // named one table without a database part. A rewritten drop whose database part did
            // not appear in the source therefore gets no EWI.
            if (string.IsNullOrEmpty(ctx.RoutineDatabaseName)
                || ctx.OriginalNode is not SqlBaseIf @if
                || !TSqlObjectIdStatementHelper.TryGetSingleDropTableStatement(@if, out var originalDrop)
                || originalDrop?.TableNames is not { Count: 1 } originalNames)
            {
                return false;
            }

            return !HasDatabaseQualifier(originalNames[0]);
        }

        private static bool HasDatabaseQualifier(SqlName name)
        {
            // Counts the dot-separated parts of the name: three or more means a database part is
            // present.
            return name.Names.Count() >= 3;
        }
    }
}
