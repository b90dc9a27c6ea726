/*
 * Decides which parsed T-SQL nodes are commented out as unsupported. A fixed set of type names
 * marks what the transformation handles, and ShouldBeCommentedOut tests a node's runtime type name
 * against that set. The handler is exported through MEF as an IUnsupportedTransformationHandler,
 * so a host importing that contract under the matching key receives it. The set lists shared SQL
 * node types such as SqlSelect and SqlCreateView next to T-SQL-specific ones such as
 * TSqlMergeStatement.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;

using SF = Miberia.SnowFlake.Script.Ast;
using SFParser = Miberia.SnowFlake.Script.Parser;

using Zenletia.Common.AST;

using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

using TSql = Miberia.Transact.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;



namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// The contract name must equal the key the host imports with. This is the class's one Export
    /// attribute, so it is found under "TSql-&gt;Snow" alone.
    /// </summary>
    [Export("TSql->Snow", typeof(IUnsupportedTransformationHandler))]
    public class TSqlUnsupportedTransformationHandler : IUnsupportedTransformationHandler
    {
        /// <summary>
        /// Entries are simple type names taken with nameof, so the namespace is ignored: a node of
        /// any namespace whose runtime class bears one of these names counts as supported. Using
        /// nameof keeps an entry in step when a listed type is renamed. For example, a TSqlPrint
        /// node is kept, while a parsed statement node whose class name is absent here is commented
        /// out.
        /// </summary>
        public ImmutableHashSet<string> SupportedTypes
        {
            // The getter chains Add calls, each returning a new immutable set, and runs on every
            // read. ShouldBeCommentedOut reads it once per call, so the set is rebuilt for each
            // node tested.
            get => ImmutableHashSet
                .Create<string>()
                .Add(nameof(SqlAlterTableStatement))
                .Add(nameof(SqlCall))
                .Add(nameof(SqlCompoundStat))

                .Add(nameof(SqlCreateDatabase))
                .Add(nameof(SqlCreateFunction))
                .Add(nameof(SqlCreateMaterializedView))
                .Add(nameof(SqlCreateProcedure))

                .Add(nameof(SqlCreateTable))
                .Add(nameof(SqlCreateExternalTable))
                .Add(nameof(SqlCreateTrigger))
                .Add(nameof(SqlCreateView))

                .Add(nameof(SqlDropProcedure))
                .Add(nameof(SqlDropSynonym))
                .Add(nameof(SqlDropTableStatement))
                .Add(nameof(SqlDropViewStatement))

                .Add(nameof(SqlExecute))
                .Add(nameof(SqlExpr))
                .Add(nameof(SqlGrantStatement))
                .Add(nameof(SqlInsertStatement))

                .Add(nameof(SqlSelect))
                .Add(nameof(SqlSequenceGeneratorDefinition))
                .Add(nameof(SqlSetOperation))
                .Add(nameof(SqlStat))

                .Add(nameof(SqlTruncateTableStatement))
                .Add(nameof(SqlWithCte))

                .Add(nameof(TSqlAlterAssembly))
                .Add(nameof(TSqlAlterLoginStatement))
                .Add(nameof(TSqlAlterSchemaTransfer))

                .Add(nameof(TSqlBackupDatabase))
                .Add(nameof(TSqlBulkInsert))
                .Add(nameof(TSqlCheckpointStat))

                .Add(nameof(TSqlAlterIndex))
                .Add(nameof(TSqlCreateAssembly))
                .Add(nameof(TSqlCreateFulltextCatalog))
                .Add(nameof(TSqlCreateIndex))

                .Add(nameof(TSqlCreatePartitionFunction))
                .Add(nameof(TSqlCreatePartitionScheme))
                .Add(nameof(TSqlCreateXmlSchemaCollection))
                .Add(nameof(TSqlCheckpointStat))

                .Add(nameof(TSqlDbccStatement))
                .Add(nameof(TSqlDelete))
                .Add(nameof(TSqlDropDatabase))
                .Add(nameof(TSqlDropType))

                .Add(nameof(TSqlMergeStatement))
                .Add(nameof(TSqlPrint))
                .Add(nameof(TSqlSetIsolationLevelStatement))
                .Add(nameof(TSqlSetStatement))


                .Add(nameof(TSqlSetDateformatStatement))
                .Add(nameof(TSqlSetIdentityInsertStatement))

                .Add(nameof(TSqlSimpleSetStatement))
                .Add(nameof(TSqlCompoundSetStatement))

                .Add(nameof(TSqlThrowStatement))
                .Add(nameof(TSqlUpdateStatement))
                .Add(nameof(TSqlUpdateStatisticsStatement))

                .Add(nameof(TSqlUseStatement))
                .Add(nameof(TSqlWaitFor))
                .Add(nameof(SqlCreateType))
                .Add(nameof(SqlCreateSynonym))
                .Add(nameof(TSqlSaveTransaction))
                .Add(nameof(TSqlRenameObjectStatement))
                .Add(nameof(TSqlCreateExternalFileFormat))
                .Add(nameof(TSqlCreateExternalDataSource))
                .Add(nameof(TSqlEnableDisableTriggerStatement))
                .Add(nameof(TSqlOpenSymmetricKey))
                .Add(nameof(TSqlCloseSymmetricKey));
        }
        
        /// <summary>
        /// A node is commented out only when it parsed without error, its exact runtime type name
        /// is not in the set, and it is not an expression. Subclasses of listed types are matched
        /// by their own name, so they must be listed too. A statement that did not parse comes as no
        /// node (an error TSqlsStat holds no Statement) and is left alone.
        /// </summary>
        public bool ShouldBeCommentedOut(ICompound node) => 
            node is { IsError: false }
            &&
            !SupportedTypes.Contains(node.GetType().Name)
            && 
            !(node is SqlExpr);
    }

}
