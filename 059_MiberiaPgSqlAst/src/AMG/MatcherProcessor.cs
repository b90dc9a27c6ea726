/*
 * Builds matcher trees for alter-statement syntax nodes by turning each node's parts into matchers
 * and handing them to a factory. Each method casts the incoming compound to one concrete node
 * type, then prepares one matcher per part through the inherited helpers: PrepareTypeMatcher for a
 * required node part, PrepareAtomValueMatcher for a token part, PrepareOptionTypeMatcher for a
 * part that may be absent, PrepareCompoundSequenceTypeMatcher for a list of nodes, and
 * PrepareChoiceTypeMatcher for a two-way alternative. The same context object is passed down to
 * every helper, and C# evaluates the factory arguments left to right, so parts are prepared in the
 * order listed. Every method is virtual, so a subclass can change how one node kind is matched
 * without touching the others.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

#pragma warning disable IDE0130
namespace Miberia.Pg.Sql.Ast.AMG
#pragma warning restore IDE0130
{
    using System;


    /// <summary>
    /// Defines a processor of matcher prepare commands. Each prepare method builds the matcher of a node
    /// from the matchers of its parts.
    /// </summary>
    /// <seealso cref="BaseMatcherProcessor"/>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// The cast throws InvalidCastException when xP is not a PgAlterAggregate, so the caller
        /// must route each node to the prepare method for its own type. All three parts are
        /// required, so each goes straight through PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareAlterAggregateMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterAggregate)xP;
            return Factory.CreatePgAlterAggregateMatcher(
                PrepareTypeMatcher(node.Name, ctxt),
                PrepareTypeMatcher(node.AggregateSignature, ctxt),
                PrepareTypeMatcher(node.AlterStatementAction, ctxt));
        }

        /// <summary>
        /// IfExists may be absent. When it has no value, PrepareOptionTypeMatcher receives null
        /// instead of a prepared matcher. The AlterStatementAction list is matched as a sequence
        /// rather than as a single node.
        /// </summary>
        public virtual IMatcher PrepareAlterMaterializedViewMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterMaterializedView)xP;
            // The first argument of PrepareOptionTypeMatcher is true whenever the wrapped part is
            // prepared with PrepareTypeMatcher. It is false whenever the part is a token prepared
            // with PrepareAtomValueMatcher, a pairing kept throughout this class.
            return Factory.CreatePgAlterMaterializedViewMatcher(
                PrepareOptionTypeMatcher(true,node.IfExists.HasValue ? PrepareTypeMatcher(node.IfExists.Value, ctxt) : null),
                PrepareTypeMatcher(node.Name, ctxt),
                PrepareCompoundSequenceTypeMatcher(node.AlterStatementAction, ctxt));
        }

        /// <summary>
        /// Uses the same shape as the materialized-view method, with an added optional Owned part
        /// between the name and the action list. Both optional parts pass null when their value is
        /// missing.
        /// </summary>
        public virtual IMatcher PrepareAlterViewTablespaceStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterViewTablespaceStatement)xP;
            return Factory.CreatePgAlterViewTablespaceStatementMatcher(
                PrepareOptionTypeMatcher(true,node.IfExists.HasValue ? PrepareTypeMatcher(node.IfExists.Value, ctxt) : null),
                PrepareTypeMatcher(node.Name, ctxt),
                PrepareOptionTypeMatcher(true,node.Owned.HasValue ? PrepareTypeMatcher(node.Owned.Value, ctxt) : null),
                PrepareCompoundSequenceTypeMatcher(node.AlterStatementAction, ctxt));
        }

        /// <summary>
        /// The routine designator and parameter list are single required parts, while Options may
        /// hold any number of entries and is prepared as a sequence.
        /// </summary>
        public virtual IMatcher PrepareAlterRoutineStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterRoutineStatement)xP;
            return Factory.CreatePgAlterRoutineStatementMatcher(
                PrepareTypeMatcher(node.RoutineDesignator, ctxt),
                PrepareTypeMatcher(node.ParameterList, ctxt),
                PrepareCompoundSequenceTypeMatcher(node.Options, ctxt));
        }

        /// <summary>
        /// Matches a schema name together with exactly one action node; neither part is optional
        /// here.
        /// </summary>
        public virtual IMatcher PrepareAlterSchemaStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterSchemaStatement)xP;
            return Factory.CreatePgAlterSchemaStatementMatcher(
                PrepareTypeMatcher(node.SchemaName, ctxt),
                PrepareTypeMatcher(node.Action, ctxt));
        }

        /// <summary>
        /// NotValid is optional. A constraint added without it yields an option matcher built from
        /// null rather than being left out of the factory call.
        /// </summary>
        public virtual IMatcher PrepareAddColumnTableConstraintMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAddColumnTableConstraint)xP;
            return Factory.CreatePgAddColumnTableConstraintMatcher(
                PrepareTypeMatcher(node.TableConstraint, ctxt),
                PrepareOptionTypeMatcher(true,node.NotValid.HasValue ? PrepareTypeMatcher(node.NotValid.Value, ctxt) : null));
        }

        /// <summary>
        /// Has four parts: an optional constraint name, two required parts, and a characteristics
        /// sequence. The factory takes them positionally, so their order in this call decides which
        /// part each matcher is paired with.
        /// </summary>
        public virtual IMatcher PrepareAddTableConstraintUsingIndexMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAddTableConstraintUsingIndex)xP;
            return Factory.CreatePgAddTableConstraintUsingIndexMatcher(
                PrepareOptionTypeMatcher(true,node.ConstraintName.HasValue ? PrepareTypeMatcher(node.ConstraintName.Value, ctxt) : null),
                PrepareTypeMatcher(node.ConstraintValue, ctxt),
                PrepareTypeMatcher(node.UsingIndex, ctxt),
                PrepareCompoundSequenceTypeMatcher(node.Characteristics, ctxt));
        }

        /// <summary>
        /// Column, Lpar and Rpar are tokens, so their option matchers are flagged false. IfExists
        /// is a node, so its option matcher is flagged true.
        /// </summary>
        public virtual IMatcher PrepareAddTableElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAddTableElement)xP;
            // Each optional token is checked with HasValue before reading Value, so a missing
            // token becomes null rather than a read of an empty optional. For example, with Column
            // present and Lpar and Rpar absent, the first call wraps an atom matcher and the third
            // and fifth wrap null.
            return Factory.CreatePgAddTableElementMatcher(
                PrepareOptionTypeMatcher(false,node.Column.HasValue ? PrepareAtomValueMatcher(node.Column.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true,node.IfExists.HasValue ? PrepareTypeMatcher(node.IfExists.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false,node.Lpar.HasValue ? PrepareAtomValueMatcher(node.Lpar.Value, ctxt) : null),
                PrepareCompoundSequenceTypeMatcher(node.Elements, ctxt),
                PrepareOptionTypeMatcher(false,node.Rpar.HasValue ? PrepareAtomValueMatcher(node.Rpar.Value, ctxt) : null));
        }

        /// <summary>
        /// Wraps the single Generated part; the factory call receives one matcher.
        /// </summary>
        public virtual IMatcher PrepareAlterColumnAddGeneratedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterColumnAddGenerated)xP;
            return Factory.CreatePgAlterColumnAddGeneratedMatcher(
                PrepareTypeMatcher(node.Generated, ctxt));
        }

        /// <summary>
        /// Set and Data are optional tokens and precede the required data type; Collate and Using
        /// are optional nodes and follow it. If both Set and Data are absent, the first two option
        /// matchers are both built from null.
        /// </summary>
        public virtual IMatcher PrepareAlterColumnDataTypeClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterColumnDataTypeClause)xP;
            return Factory.CreatePgAlterColumnDataTypeClauseMatcher(
                PrepareOptionTypeMatcher(false,node.Set.HasValue ? PrepareAtomValueMatcher(node.Set.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false,node.Data.HasValue ? PrepareAtomValueMatcher(node.Data.Value, ctxt) : null),
                PrepareTypeMatcher(node.DataType, ctxt),
                PrepareOptionTypeMatcher(true,node.Collate.HasValue ? PrepareTypeMatcher(node.Collate.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true,node.Using.HasValue ? PrepareTypeMatcher(node.Using.Value, ctxt) : null));
        }

        /// <summary>
        /// Matches only the compression part as a required node.
        /// </summary>
        public virtual IMatcher PrepareAlterColumnSetCompressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterColumnSetCompression)xP;
            return Factory.CreatePgAlterColumnSetCompressionMatcher(
                PrepareTypeMatcher(node.Compression, ctxt));
        }

        /// <summary>
        /// NodeValue carries the set or reset payload and is matched as one required node.
        /// </summary>
        public virtual IMatcher PrepareAlterColumnSetResetAttributeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterColumnSetResetAttribute)xP;
            return Factory.CreatePgAlterColumnSetResetAttributeMatcher(
                PrepareTypeMatcher(node.NodeValue, ctxt));
        }

        /// <summary>
        /// The statistics value is an expression part, prepared like any other required node.
        /// </summary>
        public virtual IMatcher PrepareAlterColumnSetStatisticsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterColumnSetStatistics)xP;
            return Factory.CreatePgAlterColumnSetStatisticsMatcher(
                PrepareTypeMatcher(node.ExprValue, ctxt));
        }

        public virtual IMatcher PrepareAlterColumnSetStorageMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterColumnSetStorage)xP;
            return Factory.CreatePgAlterColumnSetStorageMatcher(
                PrepareTypeMatcher(node.Storage, ctxt));
        }

        /// <summary>
        /// Both the access part and the with part are required and prepared in order.
        /// </summary>
        public virtual IMatcher PrepareAlterTableAccessMethodMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterTableAccessMethod)xP;
            return Factory.CreatePgAlterTableAccessMethodMatcher(
                PrepareTypeMatcher(node.Access, ctxt),
                PrepareTypeMatcher(node.With, ctxt));
        }

        /// <summary>
        /// The trailing Comma token is optional; its option matcher is flagged false because the
        /// part is an atom.
        /// </summary>
        public virtual IMatcher PrepareAlterTableActionElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterTableActionElement)xP;
            return Factory.CreatePgAlterTableActionElementMatcher(
                PrepareTypeMatcher(node.Action, ctxt),
                PrepareOptionTypeMatcher(false,node.Comma.HasValue ? PrepareAtomValueMatcher(node.Comma.Value, ctxt) : null));
        }

        /// <summary>
        /// PartitionName is optional and precedes the required Value part.
        /// </summary>
        public virtual IMatcher PrepareAlterTableAttachPartitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterTableAttachPartition)xP;
            return Factory.CreatePgAlterTableAttachPartitionMatcher(
                PrepareOptionTypeMatcher(true,node.PartitionName.HasValue ? PrepareTypeMatcher(node.PartitionName.Value, ctxt) : null),
                PrepareTypeMatcher(node.Value, ctxt));
        }

        public virtual IMatcher PrepareAlterTableClusterOnIndexMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterTableClusterOnIndex)xP;
            return Factory.CreatePgAlterTableClusterOnIndexMatcher(
                PrepareTypeMatcher(node.IndexName, ctxt));
        }

        public virtual IMatcher PrepareAlterTableDetachPartitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterTableDetachPartition)xP;
            return Factory.CreatePgAlterTableDetachPartitionMatcher(
                PrepareOptionTypeMatcher(true,node.PartitionName.HasValue ? PrepareTypeMatcher(node.PartitionName.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false,node.Keyword.HasValue ? PrepareAtomValueMatcher(node.Keyword.Value, ctxt) : null));
        }

        /// <summary>
        /// EnableDisable is a plain token and is required here, so it goes through
        /// PrepareAtomValueMatcher without an option wrapper.
        /// </summary>
        public virtual IMatcher PrepareAlterTableEnableDisableRowLevelMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterTableEnableDisableRowLevel)xP;
            return Factory.CreatePgAlterTableEnableDisableRowLevelMatcher(
                PrepareAtomValueMatcher(node.EnableDisable, ctxt),
                PrepareTypeMatcher(node.RowLevel, ctxt));
        }

        /// <summary>
        /// ReplicaAlways sits between the enable/disable token and the rule name and may be absent,
        /// in which case null is wrapped.
        /// </summary>
        public virtual IMatcher PrepareAlterTableEnableDisableRuleMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterTableEnableDisableRule)xP;
            return Factory.CreatePgAlterTableEnableDisableRuleMatcher(
                PrepareAtomValueMatcher(node.EnableDisable, ctxt),
                PrepareOptionTypeMatcher(false,node.ReplicaAlways.HasValue ? PrepareAtomValueMatcher(node.ReplicaAlways.Value, ctxt) : null),
                PrepareTypeMatcher(node.RuleName, ctxt));
        }

        /// <summary>
        /// Unlike the rule variant, the trailing part here is optional and is a node, so its option
        /// matcher is flagged true.
        /// </summary>
        public virtual IMatcher PrepareAlterTableEnableDisableTriggerMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterTableEnableDisableTrigger)xP;
            return Factory.CreatePgAlterTableEnableDisableTriggerMatcher(
                PrepareAtomValueMatcher(node.EnableDisable, ctxt),
                PrepareOptionTypeMatcher(false,node.ReplicaAlways.HasValue ? PrepareAtomValueMatcher(node.ReplicaAlways.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true,node.Value.HasValue ? PrepareTypeMatcher(node.Value.Value, ctxt) : null));
        }

        /// <summary>
        /// The value is a two-way choice. The numeric kind is passed along with a matcher built
        /// only for the branch that is present.
        /// </summary>
        public virtual IMatcher PrepareAlterTableEnableDisableTriggerValueMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterTableEnableDisableTriggerValue)xP;
            // Only the active branch is read. When Kind is Value1, Value1 is prepared as a node;
            // for any other kind, Value2 is prepared as a token. The kind is cast to int so the
            // choice matcher can tell which branch it holds.
            return Factory.CreatePgAlterTableEnableDisableTriggerValueMatcher(
                PrepareChoiceTypeMatcher((int)node.Value.Kind,node.Value.Kind == ChoiceKind.Value1 ? PrepareTypeMatcher(node.Value.Value1, ctxt) : PrepareAtomValueMatcher(node.Value.Value2, ctxt)));
        }

        /// <summary>
        /// The optional No token comes before the required row-level part.
        /// </summary>
        public virtual IMatcher PrepareAlterTableForceRowLevelMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterTableForceRowLevel)xP;
            return Factory.CreatePgAlterTableForceRowLevelMatcher(
                PrepareOptionTypeMatcher(false,node.No.HasValue ? PrepareAtomValueMatcher(node.No.Value, ctxt) : null),
                PrepareTypeMatcher(node.RowLevel, ctxt));
        }

        /// <summary>
        /// Same shape as the force row-level method: an optional No token followed by the parent
        /// table node.
        /// </summary>
        public virtual IMatcher PrepareAlterTableInheritTableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterTableInheritTable)xP;
            return Factory.CreatePgAlterTableInheritTableMatcher(
                PrepareOptionTypeMatcher(false,node.No.HasValue ? PrepareAtomValueMatcher(node.No.Value, ctxt) : null),
                PrepareTypeMatcher(node.ParentTable, ctxt));
        }

        /// <summary>
        /// The factory takes no part matchers, but the cast still requires xP to be a
        /// PgAlterTableNotOf and throws otherwise.
        /// </summary>
        public virtual IMatcher PrepareAlterTableNotOfMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterTableNotOf)xP;
            return Factory.CreatePgAlterTableNotOfMatcher();
        }

        public virtual IMatcher PrepareAlterTableOfTypeNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterTableOfTypeName)xP;
            return Factory.CreatePgAlterTableOfTypeNameMatcher(
                PrepareTypeMatcher(node.TypeName, ctxt));
        }

        public virtual IMatcher PrepareAlterTableOwnerToMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterTableOwnerTo)xP;
            return Factory.CreatePgAlterTableOwnerToMatcher(
                PrepareTypeMatcher(node.OwnerTo, ctxt));
        }

        /// <summary>
        /// Follows the same choice pattern as the trigger value. A Value1 kind yields a node
        /// matcher, and any other kind yields an atom matcher over Value2.
        /// </summary>
        public virtual IMatcher PrepareAlterTableReplicaIdentityMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterTableReplicaIdentity)xP;
            return Factory.CreatePgAlterTableReplicaIdentityMatcher(
                PrepareChoiceTypeMatcher((int)node.Value.Kind,node.Value.Kind == ChoiceKind.Value1 ? PrepareTypeMatcher(node.Value.Value1, ctxt) : PrepareAtomValueMatcher(node.Value.Value2, ctxt)));
        }

        /// <summary>
        /// The node's single keyword token is required, so it is prepared directly as an atom.
        /// </summary>
        public virtual IMatcher PrepareAlterTableSetLoggedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterTableSetLogged)xP;
            return Factory.CreatePgAlterTableSetLoggedMatcher(
                PrepareAtomValueMatcher(node.Keyword, ctxt));
        }

        public virtual IMatcher PrepareAlterTableSetResetStorageParameterMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterTableSetResetStorageParameter)xP;
            return Factory.CreatePgAlterTableSetResetStorageParameterMatcher(
                PrepareTypeMatcher(node.NodeValue, ctxt));
        }

        public virtual IMatcher PrepareAlterTableSetSchemaMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterTableSetSchema)xP;
            return Factory.CreatePgAlterTableSetSchemaMatcher(
                PrepareTypeMatcher(node.SetSchema, ctxt));
        }

        /// <summary>
        /// NoWait is an optional node following the required new name.
        /// </summary>
        public virtual IMatcher PrepareAlterTableSetTablespaceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterTableSetTablespace)xP;
            return Factory.CreatePgAlterTableSetTablespaceMatcher(
                PrepareTypeMatcher(node.NewName, ctxt),
                PrepareOptionTypeMatcher(true,node.NoWait.HasValue ? PrepareTypeMatcher(node.NoWait.Value, ctxt) : null));
        }

        /// <summary>
        /// Like the set-logged method, matches one required keyword token.
        /// </summary>
        public virtual IMatcher PrepareAlterTableSetWithoutMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterTableSetWithout)xP;
            return Factory.CreatePgAlterTableSetWithoutMatcher(
                PrepareAtomValueMatcher(node.Keyword, ctxt));
        }

        /// <summary>
        /// Combines two optional prefixes, a table name sequence, an optional pointer token and an
        /// action sequence. IfExists is flagged true as a node, while Only and Pointer are flagged
        /// false as tokens.
        /// </summary>
        public virtual IMatcher PrepareAlterTableStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterTableStatement)xP;
            // TableName is prepared as a sequence here rather than as a single node, so a name
            // made of several compound elements is matched element by element.
            return Factory.CreatePgAlterTableStatementMatcher(
                PrepareOptionTypeMatcher(true,node.IfExists.HasValue ? PrepareTypeMatcher(node.IfExists.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false,node.Only.HasValue ? PrepareAtomValueMatcher(node.Only.Value, ctxt) : null),
                PrepareCompoundSequenceTypeMatcher(node.TableName, ctxt),
                PrepareOptionTypeMatcher(false,node.Pointer.HasValue ? PrepareAtomValueMatcher(node.Pointer.Value, ctxt) : null),
                PrepareCompoundSequenceTypeMatcher(node.AlterTableAction, ctxt));
        }

        /// <summary>
        /// Unlike the plain alter-table statement, this has no IfExists, Only or Pointer parts. Its
        /// optional Owned node sits between the two sequences.
        /// </summary>
        public virtual IMatcher PrepareAlterTableTablespaceStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterTableTablespaceStatement)xP;
            return Factory.CreatePgAlterTableTablespaceStatementMatcher(
                PrepareCompoundSequenceTypeMatcher(node.TableName, ctxt),
                PrepareOptionTypeMatcher(true,node.Owned.HasValue ? PrepareTypeMatcher(node.Owned.Value, ctxt) : null),
                PrepareCompoundSequenceTypeMatcher(node.AlterTableAction, ctxt));
        }

        /// <summary>
        /// Matches the required constraint name only.
        /// </summary>
        public virtual IMatcher PrepareAlterTableValidateConstraintMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgAlterTableValidateConstraint)xP;
            return Factory.CreatePgAlterTableValidateConstraintMatcher(
                PrepareTypeMatcher(node.ConstraintName, ctxt));
        }

        /// <summary>
        /// The optional No token precedes the required extension name, following the same pattern
        /// as the inherit and force methods.
        /// </summary>
        public virtual IMatcher PrepareDependsOnExtensionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgDependsOnExtension)xP;
            return Factory.CreatePgDependsOnExtensionMatcher(
                PrepareOptionTypeMatcher(false,node.No.HasValue ? PrepareAtomValueMatcher(node.No.Value, ctxt) : null),
                PrepareTypeMatcher(node.ExtensionName, ctxt));
        }

        /// <summary>
        /// Its only part is the optional IfExists node, so a clause without it yields an option
        /// matcher over null.
        /// </summary>
        public virtual IMatcher PrepareDropGenerationExpressionClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgDropGenerationExpressionClause)xP;
            return Factory.CreatePgDropGenerationExpressionClauseMatcher(
                PrepareOptionTypeMatcher(true,node.IfExists.HasValue ? PrepareTypeMatcher(node.IfExists.Value, ctxt) : null));
        }

        /// <summary>
        /// Same construction as the generation-expression clause: one optional IfExists node
        /// wrapped with the true flag.
        /// </summary>
        public virtual IMatcher PrepareDropIdentityPropertyClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (PgDropIdentityPropertyClause)xP;
            return Factory.CreatePgDropIdentityPropertyClauseMatcher(
                PrepareOptionTypeMatcher(true,node.IfExists.HasValue ? PrepareTypeMatcher(node.IfExists.Value, ctxt) : null));
        }
    }
}
