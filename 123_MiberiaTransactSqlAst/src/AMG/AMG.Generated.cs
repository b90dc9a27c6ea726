/*
 * Turns syntax tree nodes into matcher objects, with one virtual method per node class. Each
 * method casts the incoming compound to its concrete node class and prepares a matcher for every
 * child in declaration order using the shared Prepare helpers. It then passes those matchers to
 * the corresponding Factory create method. Optional children are prepared only when present and
 * otherwise passed as null into PrepareOptionTypeMatcher, lists go through
 * PrepareCompoundSequenceTypeMatcher, and leaf tokens go through PrepareAtomValueMatcher. The same
 * context object is passed unchanged into every recursive call, so any state it carries is shared
 * across the whole walk of the tree.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using AMG = Zenletia.Common.Tools.Matching;

namespace Miberia.Transact.Sql.Ast.AMG
{
    /// <summary>
    /// Process AST for matcher API usage.
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Builds a matcher whose only child is the BackupDevice list, prepared as a sequence
        /// rather than through PrepareTypeMatcher, so the factory gets a single argument covering
        /// the whole list.
        /// </summary>
        public virtual IMatcher PrepareToBackupDeviceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The direct cast throws InvalidCastException when a node of another class arrives, so
            // each Prepare method here must be reached only with its own node kind.
            var node = (TSqlToBackupDevice)xP;
            return Factory.CreateTSqlToBackupDeviceMatcher(
                    PrepareCompoundSequenceTypeMatcher(node.BackupDevice, ctxt)

                );
        }

        /// <summary>
        /// Returns a matcher with no child matchers: the factory call takes no arguments, so the
        /// result depends only on the node kind and ctxt is not consulted.
        /// </summary>
        public virtual IMatcher PrepareWithDifferentialMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlWithDifferential)xP;
            return Factory.CreateTSqlWithDifferentialMatcher();
        }

        /// <summary>
        /// Prepares both operands as compounds; an operand that is not an ICompound fails the cast
        /// before any matcher is built.
        /// </summary>
        public virtual IMatcher PrepareBitwiseExclusiveOrMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlBitwiseExclusiveOr)xP;
            // C# evaluates arguments left to right, so Left is always prepared before Right, which
            // matters if preparing a child changes state held in ctxt.
            return Factory.CreateTSqlBitwiseExclusiveOrMatcher(
                    PrepareTypeMatcher((ICompound)node.Left, ctxt),
                    PrepareTypeMatcher((ICompound)node.Right, ctxt)

                );
        }

        /// <summary>
        /// The optional Not token is read as an Atom and matched by value, while both sides are
        /// compounds matched by type.
        /// </summary>
        public virtual IMatcher PrepareIsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlIs)xP;
            // When Not.HasValue is false, the middle argument becomes
            // PrepareOptionTypeMatcher(false, null), and Not.Value is never read. Throughout this
            // class, false accompanies optional atoms and true accompanies optional compounds.
            return Factory.CreateTSqlIsMatcher(
                    PrepareTypeMatcher((ICompound)node.Left, ctxt),
                    PrepareOptionTypeMatcher(false, node.Not.HasValue ? PrepareAtomValueMatcher((Atom)node.Not.Value, ctxt) : null),
                    PrepareTypeMatcher((ICompound)node.Right, ctxt)

                );
        }

        /// <summary>
        /// ObjectName and DataFile are required compounds; the With clause is optional, so its
        /// matcher is built only when present.
        /// </summary>
        public virtual IMatcher PrepareBulkInsertMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlBulkInsert)xP;
            // The argument order ObjectName, DataFile, With has to match the factory parameters,
            // because all three are typed only as IMatcher and a swap would still compile.
            return Factory.CreateTSqlBulkInsertMatcher(
                    PrepareTypeMatcher((ICompound)node.ObjectName, ctxt),
                    PrepareTypeMatcher((ICompound)node.DataFile, ctxt),
                    PrepareOptionTypeMatcher(true, node.With.HasValue ? PrepareTypeMatcher((ICompound)node.With.Value, ctxt) : null)

                );
        }

        /// <summary>
        /// Wraps the Options list in a single sequence matcher; the list's items are prepared by
        /// the sequence helper, not here.
        /// </summary>
        public virtual IMatcher PrepareBulkWithMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlBulkWith)xP;
            return Factory.CreateTSqlBulkWithMatcher(
                    PrepareCompoundSequenceTypeMatcher(node.Options, ctxt)

                );
        }

        /// <summary>
        /// The factory receives only the Value child, prepared as a compound.
        /// </summary>
        public virtual IMatcher PrepareNameExprBulkOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlNameExprBulkOption)xP;
            return Factory.CreateTSqlNameExprBulkOptionMatcher(
                    PrepareTypeMatcher((ICompound)node.Value, ctxt)

                );
        }

        /// <summary>
        /// Same shape as the bulk With clause: one sequence child taken from Options.
        /// </summary>
        public virtual IMatcher PrepareOrderBulkOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlOrderBulkOption)xP;
            return Factory.CreateTSqlOrderBulkOptionMatcher(
                    PrepareCompoundSequenceTypeMatcher(node.Options, ctxt)

                );
        }

        /// <summary>
        /// Single required compound child, Level, prepared by type.
        /// </summary>
        public virtual IMatcher PrepareAssemblyPermissionSetMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlAssemblyPermissionSet)xP;
            return Factory.CreateTSqlAssemblyPermissionSetMatcher(
                    PrepareTypeMatcher((ICompound)node.Level, ctxt)

                );
        }

        /// <summary>
        /// Mixes three kinds of child: a required Name, optional Authorization and PermissionSet
        /// compounds, and a Sources sequence in between.
        /// </summary>
        public virtual IMatcher PrepareCreateAssemblyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlCreateAssembly)xP;
            // Example: with no Authorization and no PermissionSet, the factory still gets four
            // arguments, with option matchers around null in the second and fourth positions, so
            // positions stay fixed.
            return Factory.CreateTSqlCreateAssemblyMatcher(
                    PrepareTypeMatcher((ICompound)node.Name, ctxt),
                    PrepareOptionTypeMatcher(true, node.Authorization.HasValue ? PrepareTypeMatcher((ICompound)node.Authorization.Value, ctxt) : null),
                    PrepareCompoundSequenceTypeMatcher(node.Sources, ctxt),
                    PrepareOptionTypeMatcher(true, node.PermissionSet.HasValue ? PrepareTypeMatcher((ICompound)node.PermissionSet.Value, ctxt) : null)

                );
        }

        /// <summary>
        /// Both file names are required compounds, prepared logical name first.
        /// </summary>
        public virtual IMatcher PrepareDatabaseFileSpecMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlDatabaseFileSpec)xP;
            return Factory.CreateTSqlDatabaseFileSpecMatcher(
                    PrepareTypeMatcher((ICompound)node.LogicalFileName, ctxt),
                    PrepareTypeMatcher((ICompound)node.OsFileName, ctxt)

                );
        }

        /// <summary>
        /// The FileSpecs sequence is passed before SourceDatabase, in the same order the node
        /// declares them.
        /// </summary>
        public virtual IMatcher PrepareDatabaseSnapshotClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlDatabaseSnapshotClause)xP;
            return Factory.CreateTSqlDatabaseSnapshotClauseMatcher(
                    PrepareCompoundSequenceTypeMatcher(node.FileSpecs, ctxt),
                    PrepareTypeMatcher((ICompound)node.SourceDatabase, ctxt)

                );
        }

        /// <summary>
        /// A required Name followed by an Options sequence; the file format method below has the
        /// same shape.
        /// </summary>
        public virtual IMatcher PrepareCreateExternalDataSourceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlCreateExternalDataSource)xP;
            return Factory.CreateTSqlCreateExternalDataSourceMatcher(
                    PrepareTypeMatcher((ICompound)node.Name, ctxt),
                    PrepareCompoundSequenceTypeMatcher(node.Options, ctxt)

                );
        }

        /// <summary>
        /// Same two-argument pattern as the external data source: a Name compound plus an Options
        /// sequence.
        /// </summary>
        public virtual IMatcher PrepareCreateExternalFileFormatMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlCreateExternalFileFormat)xP;
            return Factory.CreateTSqlCreateExternalFileFormatMatcher(
                    PrepareTypeMatcher((ICompound)node.Name, ctxt),
                    PrepareCompoundSequenceTypeMatcher(node.Options, ctxt)

                );
        }

        /// <summary>
        /// Wraps one required compound Value; the location and type methods below follow the same
        /// pattern.
        /// </summary>
        public virtual IMatcher PrepareExternalDataSourceCredentialMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlExternalDataSourceCredential)xP;
            return Factory.CreateTSqlExternalDataSourceCredentialMatcher(
                    PrepareTypeMatcher((ICompound)node.Value, ctxt)

                );
        }

        public virtual IMatcher PrepareExternalDataSourceLocationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlExternalDataSourceLocation)xP;
            return Factory.CreateTSqlExternalDataSourceLocationMatcher(
                    PrepareTypeMatcher((ICompound)node.Value, ctxt)

                );
        }

        /// <summary>
        /// OnOff is a required token, so it goes straight to PrepareAtomValueMatcher with no option
        /// wrapper.
        /// </summary>
        public virtual IMatcher PrepareExternalDataSourcePushdownMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlExternalDataSourcePushdown)xP;
            return Factory.CreateTSqlExternalDataSourcePushdownMatcher(
                    PrepareAtomValueMatcher((Atom)node.OnOff, ctxt)

                );
        }

        /// <summary>
        /// One required compound Value, prepared by type.
        /// </summary>
        public virtual IMatcher PrepareExternalDataSourceTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlExternalDataSourceType)xP;
            return Factory.CreateTSqlExternalDataSourceTypeMatcher(
                    PrepareTypeMatcher((ICompound)node.Value, ctxt)

                );
        }

        /// <summary>
        /// The Items list becomes one sequence matcher.
        /// </summary>
        public virtual IMatcher PrepareExternalFileFormatOptionsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlExternalFileFormatOptions)xP;
            return Factory.CreateTSqlExternalFileFormatOptionsMatcher(
                    PrepareCompoundSequenceTypeMatcher(node.Items, ctxt)

                );
        }

        /// <summary>
        /// The node holds a two-way choice whose Kind decides which branch is populated.
        /// </summary>
        public virtual IMatcher PrepareExternalFileFormatTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlExternalFileFormatType)xP;
            // Only Kind 1 reads Value1 as an Atom; every other Kind reads Value2 as a compound.
            // Because the conditional operator evaluates just one side, only the chosen branch is
            // prepared. For example, Kind 1 yields PrepareChoiceTypeMatcher(1, atom matcher of
            // Value1), while Kind 2 yields PrepareChoiceTypeMatcher(2, type matcher of Value2).
            return Factory.CreateTSqlExternalFileFormatTypeMatcher(
                    PrepareChoiceTypeMatcher((int)node.Value.Kind, node.Value.Kind == 1 ? PrepareAtomValueMatcher((Atom)node.Value.Value1, ctxt) : PrepareTypeMatcher((ICompound)node.Value.Value2, ctxt))

                );
        }

        /// <summary>
        /// Both Name and Value are required compounds.
        /// </summary>
        public virtual IMatcher PrepareFileFormatOptionItemMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlFileFormatOptionItem)xP;
            return Factory.CreateTSqlFileFormatOptionItemMatcher(
                    PrepareTypeMatcher((ICompound)node.Name, ctxt),
                    PrepareTypeMatcher((ICompound)node.Value, ctxt)

                );
        }

        /// <summary>
        /// The table option methods from here to the reject value each wrap one required compound
        /// Value.
        /// </summary>
        public virtual IMatcher PrepareTableOptionDataSourceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlTableOptionDataSource)xP;
            return Factory.CreateTSqlTableOptionDataSourceMatcher(
                    PrepareTypeMatcher((ICompound)node.Value, ctxt)

                );
        }

        public virtual IMatcher PrepareTableOptionExternalLocationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlTableOptionExternalLocation)xP;
            return Factory.CreateTSqlTableOptionExternalLocationMatcher(
                    PrepareTypeMatcher((ICompound)node.Value, ctxt)

                );
        }

        public virtual IMatcher PrepareTableOptionFileFormatMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlTableOptionFileFormat)xP;
            return Factory.CreateTSqlTableOptionFileFormatMatcher(
                    PrepareTypeMatcher((ICompound)node.Value, ctxt)

                );
        }

        public virtual IMatcher PrepareTableOptionRejectTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlTableOptionRejectType)xP;
            return Factory.CreateTSqlTableOptionRejectTypeMatcher(
                    PrepareTypeMatcher((ICompound)node.Value, ctxt)

                );
        }

        public virtual IMatcher PrepareTableOptionRejectValueMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlTableOptionRejectValue)xP;
            return Factory.CreateTSqlTableOptionRejectValueMatcher(
                    PrepareTypeMatcher((ICompound)node.Value, ctxt)

                );
        }

        /// <summary>
        /// A required Name followed by five independent optional clauses, each prepared only when
        /// present.
        /// </summary>
        public virtual IMatcher PrepareCreateFulltextCatalogMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlCreateFulltextCatalog)xP;
            // Each optional clause keeps its own position. For example, with only Path present,
            // the factory receives the Name matcher, then an empty option, the Path option, and
            // three empty options.
            return Factory.CreateTSqlCreateFulltextCatalogMatcher(
                    PrepareTypeMatcher((ICompound)node.Name, ctxt),
                    PrepareOptionTypeMatcher(true, node.Filegroup.HasValue ? PrepareTypeMatcher((ICompound)node.Filegroup.Value, ctxt) : null),
                    PrepareOptionTypeMatcher(true, node.Path.HasValue ? PrepareTypeMatcher((ICompound)node.Path.Value, ctxt) : null),
                    PrepareOptionTypeMatcher(true, node.AccentSensitivity.HasValue ? PrepareTypeMatcher((ICompound)node.AccentSensitivity.Value, ctxt) : null),
                    PrepareOptionTypeMatcher(true, node.AsDefault.HasValue ? PrepareTypeMatcher((ICompound)node.AsDefault.Value, ctxt) : null),
                    PrepareOptionTypeMatcher(true, node.Authorization.HasValue ? PrepareTypeMatcher((ICompound)node.Authorization.Value, ctxt) : null)

                );
        }

        /// <summary>
        /// OnOff is a required token, matched by value.
        /// </summary>
        public virtual IMatcher PrepareFulltextCatalogAccentSensitivityMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlFulltextCatalogAccentSensitivity)xP;
            return Factory.CreateTSqlFulltextCatalogAccentSensitivityMatcher(
                    PrepareAtomValueMatcher((Atom)node.OnOff, ctxt)

                );
        }

        /// <summary>
        /// Takes no children. Whether the clause appears is recorded by the Create Fulltext Catalog
        /// option that wraps it.
        /// </summary>
        public virtual IMatcher PrepareFulltextCatalogAsDefaultMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlFulltextCatalogAsDefault)xP;
            return Factory.CreateTSqlFulltextCatalogAsDefaultMatcher();
        }

        /// <summary>
        /// One required compound, FilegroupName.
        /// </summary>
        public virtual IMatcher PrepareFulltextCatalogFilegroupMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlFulltextCatalogFilegroup)xP;
            return Factory.CreateTSqlFulltextCatalogFilegroupMatcher(
                    PrepareTypeMatcher((ICompound)node.FilegroupName, ctxt)

                );
        }

        /// <summary>
        /// One required compound, RootPath.
        /// </summary>
        public virtual IMatcher PrepareFulltextCatalogPathMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlFulltextCatalogPath)xP;
            return Factory.CreateTSqlFulltextCatalogPathMatcher(
                    PrepareTypeMatcher((ICompound)node.RootPath, ctxt)

                );
        }

        /// <summary>
        /// The Keyword token is matched by value and is the only child.
        /// </summary>
        public virtual IMatcher PrepareInlineOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlInlineOption)xP;
            return Factory.CreateTSqlInlineOptionMatcher(
                    PrepareAtomValueMatcher((Atom)node.Keyword, ctxt)

                );
        }

        /// <summary>
        /// Combines optional compounds (Properties, ClusteredNonClustered, IndexName), an optional
        /// token (Columnstore), a required IndexDefinition and an IndexOption sequence.
        /// </summary>
        public virtual IMatcher PrepareCreateIndexMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlCreateIndex)xP;
            // The six arguments follow the node's declaration order. Columnstore is the only token
            // among the options, so it is the only one paired with false.
            return Factory.CreateTSqlCreateIndexMatcher(
                    PrepareOptionTypeMatcher(true, node.Properties.HasValue ? PrepareTypeMatcher((ICompound)node.Properties.Value, ctxt) : null),
                    PrepareOptionTypeMatcher(true, node.ClusteredNonClustered.HasValue ? PrepareTypeMatcher((ICompound)node.ClusteredNonClustered.Value, ctxt) : null),
                    PrepareOptionTypeMatcher(false, node.Columnstore.HasValue ? PrepareAtomValueMatcher((Atom)node.Columnstore.Value, ctxt) : null),
                    PrepareOptionTypeMatcher(true, node.IndexName.HasValue ? PrepareTypeMatcher((ICompound)node.IndexName.Value, ctxt) : null),
                    PrepareTypeMatcher((ICompound)node.IndexDefinition, ctxt),
                    PrepareCompoundSequenceTypeMatcher(node.IndexOption, ctxt)

                );
        }

        /// <summary>
        /// All three children are optional tokens, so a node with none of them still yields three
        /// option matchers, each wrapping null.
        /// </summary>
        public virtual IMatcher PrepareCreateIndexKindMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlCreateIndexKind)xP;
            return Factory.CreateTSqlCreateIndexKindMatcher(
                    PrepareOptionTypeMatcher(false, node.Primary.HasValue ? PrepareAtomValueMatcher((Atom)node.Primary.Value, ctxt) : null),
                    PrepareOptionTypeMatcher(false, node.Xml.HasValue ? PrepareAtomValueMatcher((Atom)node.Xml.Value, ctxt) : null),
                    PrepareOptionTypeMatcher(false, node.Spatial.HasValue ? PrepareAtomValueMatcher((Atom)node.Spatial.Value, ctxt) : null)

                );
        }

        /// <summary>
        /// ColumnNameList is prepared as one compound, not as a sequence.
        /// </summary>
        public virtual IMatcher PrepareIncludeColumnsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlIncludeColumns)xP;
            return Factory.CreateTSqlIncludeColumnsMatcher(
                    PrepareTypeMatcher((ICompound)node.ColumnNameList, ctxt)

                );
        }

        /// <summary>
        /// Six optional tokens surround one required Name; each absent token becomes an option
        /// matcher around null at its fixed position.
        /// </summary>
        public virtual IMatcher PrepareIndexUsingClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlIndexUsingClause)xP;
            // Every optional token is read through .Value only after its HasValue check, so an
            // absent token is never dereferenced.
            return Factory.CreateTSqlIndexUsingClauseMatcher(
                    PrepareOptionTypeMatcher(false, node.Xml.HasValue ? PrepareAtomValueMatcher((Atom)node.Xml.Value, ctxt) : null),
                    PrepareOptionTypeMatcher(false, node.Index.HasValue ? PrepareAtomValueMatcher((Atom)node.Index.Value, ctxt) : null),
                    PrepareTypeMatcher((ICompound)node.Name, ctxt),
                    PrepareOptionTypeMatcher(false, node.For.HasValue ? PrepareAtomValueMatcher((Atom)node.For.Value, ctxt) : null),
                    PrepareOptionTypeMatcher(false, node.Value.HasValue ? PrepareAtomValueMatcher((Atom)node.Value.Value, ctxt) : null),
                    PrepareOptionTypeMatcher(false, node.Path.HasValue ? PrepareAtomValueMatcher((Atom)node.Path.Value, ctxt) : null),
                    PrepareOptionTypeMatcher(false, node.Property.HasValue ? PrepareAtomValueMatcher((Atom)node.Property.Value, ctxt) : null)

                );
        }

        /// <summary>
        /// LoginName is required; WithOption and ExternalProvider are independent optional
        /// compounds.
        /// </summary>
        public virtual IMatcher PrepareCreateLoginStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlCreateLoginStatement)xP;
            return Factory.CreateTSqlCreateLoginStatementMatcher(
                    PrepareTypeMatcher((ICompound)node.LoginName, ctxt),
                    PrepareOptionTypeMatcher(true, node.WithOption.HasValue ? PrepareTypeMatcher((ICompound)node.WithOption.Value, ctxt) : null),
                    PrepareOptionTypeMatcher(true, node.ExternalProvider.HasValue ? PrepareTypeMatcher((ICompound)node.ExternalProvider.Value, ctxt) : null)

                );
        }

        /// <summary>
        /// LeftRight is an optional token, while BoundaryValues is a list prepared as one sequence.
        /// </summary>
        public virtual IMatcher PrepareCreatePartitionFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlCreatePartitionFunction)xP;
            return Factory.CreateTSqlCreatePartitionFunctionMatcher(
                    PrepareTypeMatcher((ICompound)node.Name, ctxt),
                    PrepareTypeMatcher((ICompound)node.ParameterType, ctxt),
                    PrepareOptionTypeMatcher(false, node.LeftRight.HasValue ? PrepareAtomValueMatcher((Atom)node.LeftRight.Value, ctxt) : null),
                    PrepareCompoundSequenceTypeMatcher(node.BoundaryValues, ctxt)

                );
        }

        /// <summary>
        /// The optional All token sits between FunctionName and the FileGroups sequence, keeping
        /// declaration order.
        /// </summary>
        public virtual IMatcher PrepareCreatePartitionSchemeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlCreatePartitionScheme)xP;
            return Factory.CreateTSqlCreatePartitionSchemeMatcher(
                    PrepareTypeMatcher((ICompound)node.Name, ctxt),
                    PrepareTypeMatcher((ICompound)node.FunctionName, ctxt),
                    PrepareOptionTypeMatcher(false, node.All.HasValue ? PrepareAtomValueMatcher((Atom)node.All.Value, ctxt) : null),
                    PrepareCompoundSequenceTypeMatcher(node.FileGroups, ctxt)

                );
        }

        /// <summary>
        /// Starts with the StartOptions sequence, then the required ProcedureOrProc token. The
        /// optional Semicolon token comes before the optional Number compound.
        /// </summary>
        public virtual IMatcher PrepareCreateProcedureStartMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlCreateProcedureStart)xP;
            return Factory.CreateTSqlCreateProcedureStartMatcher(
                    PrepareCompoundSequenceTypeMatcher(node.StartOptions, ctxt),
                    PrepareAtomValueMatcher((Atom)node.ProcedureOrProc, ctxt),
                    PrepareOptionTypeMatcher(false, node.Semicolon.HasValue ? PrepareAtomValueMatcher((Atom)node.Semicolon.Value, ctxt) : null),
                    PrepareOptionTypeMatcher(true, node.Number.HasValue ? PrepareTypeMatcher((ICompound)node.Number.Value, ctxt) : null)

                );
        }

        /// <summary>
        /// Factory call takes no arguments; the matcher reflects only the node kind.
        /// </summary>
        public virtual IMatcher PrepareEncryptionOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlEncryptionOption)xP;
            return Factory.CreateTSqlEncryptionOptionMatcher();
        }

        /// <summary>
        /// The Execute token is matched by value, and Clause is a required compound.
        /// </summary>
        public virtual IMatcher PrepareExecuteOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlExecuteOption)xP;
            return Factory.CreateTSqlExecuteOptionMatcher(
                    PrepareAtomValueMatcher((Atom)node.Execute, ctxt),
                    PrepareTypeMatcher((ICompound)node.Clause, ctxt)

                );
        }

        /// <summary>
        /// One required compound, FullyQualifiedName.
        /// </summary>
        public virtual IMatcher PrepareExternalNameOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlExternalNameOption)xP;
            return Factory.CreateTSqlExternalNameOptionMatcher(
                    PrepareTypeMatcher((ICompound)node.FullyQualifiedName, ctxt)

                );
        }

        /// <summary>
        /// No child matchers; ctxt is not used.
        /// </summary>
        public virtual IMatcher PrepareForReplicationClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlForReplicationClause)xP;
            return Factory.CreateTSqlForReplicationClauseMatcher();
        }

        /// <summary>
        /// Like the replication clause, the factory call takes no arguments.
        /// </summary>
        public virtual IMatcher PrepareNativeCompilationOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (TSqlNativeCompilationOption)xP;
            return Factory.CreateTSqlNativeCompilationOptionMatcher();
        }

    }
}
