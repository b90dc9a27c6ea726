/*
 * Converts a CREATE DATABASE that carries a TSqlDatabaseSnapshotClause into a create-database that
 * clones the snapshot's source database. Both the source database name and the new name go through
 * the inherited BindDatabaseName. Every other source option is dropped, and the result is flagged
 * with an issue that points to clone as the alternative.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Exported only for TSql-&gt;Snow, unlike its base class, which also serves Sy-&gt;Snow.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlCreateDatabaseSnapshotReplacer : TSqlCreateDatabaseReplacer
    {
        [ImportingConstructor]
        public TSqlCreateDatabaseSnapshotReplacer(IBindableDatabaseRegistry bindableDatabaseRegistry)
            : base(bindableDatabaseRegistry)
        {
        }

        public override PriorityLevel SCPriority => PriorityLevel.TopLevelStatement;

        public static bool IsDatabaseSnapshot(SqlCreateDatabase node)
            =>  node.Options.OfType<TSqlDatabaseSnapshotClause>().Any();


        protected override bool IsApplicable(SqlCreateDatabase node, TSqlToSnowContext context)
            => IsDatabaseSnapshot(node);

        protected override bool ReplaceTopLevel(SqlCreateDatabase node, TSqlToSnowContext ctx, out SqlCreateDatabase result)
        {
            // IsApplicable has already required at least one snapshot clause, so First finds one;
            // any further snapshot clauses are ignored.
            var snapshotClause = node.Options.OfType<TSqlDatabaseSnapshotClause>().First();

            // The clone clause comes first and the tag comment second, the reverse of the base
            // class, which puts the tag before the options.
            var clauses = new List<ISqlDdlOption> { Sf.CloneStatement(BindDatabaseName(snapshotClause.SourceDatabase, ctx)) };
            var taggingClause = ObjectTaggingProvider.GetObjectTagComment(ctx);
            if (taggingClause != null)
            {
                clauses.Add(taggingClause);
            }

            result = Sf.CreateStandardDatabase(
                BindDatabaseName(node.Name, ctx),
                orReplace: null,
                transient: null,
                ifNotExists: Sql.IfNotExists(true),
                options: clauses
            );
            
            // The decoration goes on the whole new statement, not on the clone clause.
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.UnsupportedCloneToSnowflakeAlternative);
            
            return true;
        }
    }
}
