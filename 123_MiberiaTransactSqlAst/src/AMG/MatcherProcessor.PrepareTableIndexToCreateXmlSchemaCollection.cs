/*
 * Builds a matcher for each kind of T-SQL syntax node covered here, from table indexes and table
 * options through CREATE USER, view clauses and XML schema collections. Each method casts the
 * incoming compound to one node type, prepares a child matcher for every child, and passes them
 * positionally to the matching factory create method. Required children go through
 * PrepareTypeMatcher or PrepareAtomValueMatcher. Optional children are wrapped by
 * PrepareOptionTypeMatcher, repeated children by PrepareCompoundSequenceTypeMatcher, and two-way
 * alternatives by PrepareChoiceTypeMatcher. All methods are virtual, so a subclass can replace the
 * matcher built for a single node kind without touching the others.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Miberia.Transact.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
public virtual IMatcher PrepareTableIndexMatcher(ICompound xP, IPrepareContext ctxt)
{
// The cast is the only type check: a compound of any other node type throws InvalidCastException
// here, so callers must route each node to the method for its own type.
var e = (TSqlTableIndex) xP;
		// Every optional child still fills its slot, with null when absent, so the factory always
		// receives ten arguments in the same positions. Swapping two IMatcher arguments would
		// still compile but would match the wrong child. In this file the flag is true exactly
		// when the wrapped child comes from PrepareTypeMatcher and false when it comes from
		// PrepareAtomValueMatcher. For example, ClusteredNonClustered gets true and Columnstore
		// gets false.
		return this.Factory.CreateTSqlTableIndexMatcher(PrepareTypeMatcher(e.IndexName, ctxt), PrepareOptionTypeMatcher(false, e.Unique.HasValue ? this.PrepareAtomValueMatcher(e.Unique.Value, ctxt) : null), PrepareOptionTypeMatcher(true, e.ClusteredNonClustered.HasValue ? this.PrepareTypeMatcher(e.ClusteredNonClustered.Value, ctxt) : null), PrepareOptionTypeMatcher(false, e.Columnstore.HasValue ? this.PrepareAtomValueMatcher(e.Columnstore.Value, ctxt) : null), PrepareOptionTypeMatcher(false, e.Lpar.HasValue ? this.PrepareAtomValueMatcher(e.Lpar.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(e.TableIndexSequence, ctxt), PrepareOptionTypeMatcher(false, e.Rpar.HasValue ? this.PrepareAtomValueMatcher(e.Rpar.Value, ctxt) : null), PrepareOptionTypeMatcher(true, e.WithIndexOption.HasValue ? this.PrepareTypeMatcher(e.WithIndexOption.Value, ctxt) : null), PrepareOptionTypeMatcher(true, e.Value.HasValue ? this.PrepareTypeMatcher(e.Value.Value, ctxt) : null), PrepareOptionTypeMatcher(true, e.FileStreamOn.HasValue ? this.PrepareTypeMatcher(e.FileStreamOn.Value, ctxt) : null));
}

public virtual IMatcher PrepareTableIndexColumnItemMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlTableIndexColumnItem) xP;
		// The column name is always prepared, while the sort keyword is optional and yields an
		// empty option slot when the column item has none.
		return this.Factory.CreateTSqlTableIndexColumnItemMatcher(PrepareTypeMatcher(e.ColumnName, ctxt), PrepareOptionTypeMatcher(false, e.AscDescKeyword.HasValue ? this.PrepareAtomValueMatcher(e.AscDescKeyword.Value, ctxt) : null));
}

public virtual IMatcher PrepareDataConsistencyCheckMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlDataConsistencyCheck) xP;
		// The single on/off token is required, so it is prepared directly as an atom without an
		// option wrapper.
		return this.Factory.CreateTSqlDataConsistencyCheckMatcher(PrepareAtomValueMatcher(e.OnOff, ctxt));
}

public virtual IMatcher PrepareHistoryTableMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlHistoryTable) xP;
		return this.Factory.CreateTSqlHistoryTableMatcher(PrepareTypeMatcher(e.SchemaName, ctxt));
}

public virtual IMatcher PrepareOffMigrationStateMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlOffMigrationState) xP;
		// Both children are required: the OFF token as an atom and the migration state as a typed
		// node.
		return this.Factory.CreateTSqlOffMigrationStateMatcher(PrepareAtomValueMatcher(e.Off, ctxt), PrepareTypeMatcher(e.MigrationState, ctxt));
}

public virtual IMatcher PrepareOnTableStretchOptionsMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlOnTableStretchOptions) xP;
		// Every token around the options list is optional, while the list itself always produces a
		// sequence matcher, even when it holds no items.
		return this.Factory.CreateTSqlOnTableStretchOptionsMatcher(PrepareOptionTypeMatcher(false, e.On.HasValue ? this.PrepareAtomValueMatcher(e.On.Value, ctxt) : null), PrepareOptionTypeMatcher(false, e.Lpar.HasValue ? this.PrepareAtomValueMatcher(e.Lpar.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(e.TableStretchOptions, ctxt), PrepareOptionTypeMatcher(false, e.Rpar.HasValue ? this.PrepareAtomValueMatcher(e.Rpar.Value, ctxt) : null));
}

public virtual IMatcher PrepareRetentionValueMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlRetentionValue) xP;
		// The number is a typed child and the unit keyword an atom; both are required.
		return this.Factory.CreateTSqlRetentionValueMatcher(PrepareTypeMatcher(e.Number, ctxt), PrepareAtomValueMatcher(e.Keyword, ctxt));
}

public virtual IMatcher PrepareTableOptionClusteredIndexMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlTableOptionClusteredIndex) xP;
		// This has the same parenthesised index-sequence layout as the table index matcher but
		// with five slots: columnstore, order, open paren, sequence and close paren.
		return this.Factory.CreateTSqlTableOptionClusteredIndexMatcher(PrepareOptionTypeMatcher(false, e.Columnstore.HasValue ? this.PrepareAtomValueMatcher(e.Columnstore.Value, ctxt) : null), PrepareOptionTypeMatcher(false, e.Order.HasValue ? this.PrepareAtomValueMatcher(e.Order.Value, ctxt) : null), PrepareOptionTypeMatcher(false, e.Lpar.HasValue ? this.PrepareAtomValueMatcher(e.Lpar.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(e.TableIndexSequence, ctxt), PrepareOptionTypeMatcher(false, e.Rpar.HasValue ? this.PrepareAtomValueMatcher(e.Rpar.Value, ctxt) : null));
}

public virtual IMatcher PrepareTableOptionDataCompressionMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlTableOptionDataCompression) xP;
		return this.Factory.CreateTSqlTableOptionDataCompressionMatcher(PrepareTypeMatcher(e.DataCompression, ctxt));
}

public virtual IMatcher PrepareTableOptionDataDeletionMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlTableOptionDataDeletion) xP;
		// The on/off atom is required, and the deletion body is optional, prepared as a typed node
		// and passed with the flag set to true.
		return this.Factory.CreateTSqlTableOptionDataDeletionMatcher(PrepareAtomValueMatcher(e.OnOff, ctxt), PrepareOptionTypeMatcher(true, e.DeletionBody.HasValue ? this.PrepareTypeMatcher(e.DeletionBody.Value, ctxt) : null));
}

public virtual IMatcher PrepareTableOptionDistributionMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlTableOptionDistribution) xP;
		// The distribution value is required. The column names sit in a sequence between optional
		// parentheses.
		return this.Factory.CreateTSqlTableOptionDistributionMatcher(PrepareTypeMatcher(e.Value, ctxt), PrepareOptionTypeMatcher(false, e.Lpar.HasValue ? this.PrepareAtomValueMatcher(e.Lpar.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(e.DistributionColumnName, ctxt), PrepareOptionTypeMatcher(false, e.Rpar.HasValue ? this.PrepareAtomValueMatcher(e.Rpar.Value, ctxt) : null));
}

public virtual IMatcher PrepareTableOptionFileTableMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlTableOptionFileTable) xP;
		return this.Factory.CreateTSqlTableOptionFileTableMatcher(PrepareTypeMatcher(e.FileTable, ctxt));
}

public virtual IMatcher PrepareTableOptionHeapMatcher(ICompound xP, IPrepareContext ctxt)
{
// The node has no children, so the cast serves only to reject a wrong node type before the
// childless matcher is created.
var e = (TSqlTableOptionHeap) xP;
		return this.Factory.CreateTSqlTableOptionHeapMatcher();
}

public virtual IMatcher PrepareTableOptionMemoryOptimizedMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlTableOptionMemoryOptimized) xP;
		return this.Factory.CreateTSqlTableOptionMemoryOptimizedMatcher(PrepareAtomValueMatcher(e.OnOff, ctxt));
}

public virtual IMatcher PrepareTableOptionPartitionMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlTableOptionPartition) xP;
		// The partition column is required, LEFT/RIGHT is an optional atom, and the boundary
		// values form a sequence.
		return this.Factory.CreateTSqlTableOptionPartitionMatcher(PrepareTypeMatcher(e.PartitionColumnName, ctxt), PrepareOptionTypeMatcher(false, e.LeftRight.HasValue ? this.PrepareAtomValueMatcher(e.LeftRight.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(e.BoundaryValue, ctxt));
}

public virtual IMatcher PrepareTableOptionRemoteMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlTableOptionRemote) xP;
		// Only the branch selected by Kind is prepared. A Kind of 1 uses Value1, and any other
		// Kind, such as 2, uses Value2. Kind itself is passed along so the choice matcher knows
		// which alternative the prepared matcher stands for.
		return this.Factory.CreateTSqlTableOptionRemoteMatcher(PrepareChoiceTypeMatcher(e.Value.Kind, e.Value.Kind == 1 ? this.PrepareTypeMatcher(e.Value.Value1, ctxt) : this.PrepareTypeMatcher(e.Value.Value2, ctxt)));
}

public virtual IMatcher PrepareTableOptionSystemVersioningMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlTableOptionSystemVersioning) xP;
		// Versioning mirrors data deletion: a required on/off atom followed by an optional typed
		// body.
		return this.Factory.CreateTSqlTableOptionSystemVersioningMatcher(PrepareAtomValueMatcher(e.OnOff, ctxt), PrepareOptionTypeMatcher(true, e.Body.HasValue ? this.PrepareTypeMatcher(e.Body.Value, ctxt) : null));
}

public virtual IMatcher PrepareTableStretchOptionsMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlTableStretchOptions) xP;
		// The filter predicate and the separating comma may each be absent, but the migration
		// state is always prepared.
		return this.Factory.CreateTSqlTableStretchOptionsMatcher(PrepareOptionTypeMatcher(true, e.FilterPredicate.HasValue ? this.PrepareTypeMatcher(e.FilterPredicate.Value, ctxt) : null), PrepareOptionTypeMatcher(false, e.Comma.HasValue ? this.PrepareAtomValueMatcher(e.Comma.Value, ctxt) : null), PrepareTypeMatcher(e.MigrationState, ctxt));
}

public virtual IMatcher PrepareAsFileTableMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlAsFileTable) xP;
		// The node is childless; the cast only checks the node type.
		return this.Factory.CreateTSqlAsFileTableMatcher();
}

public virtual IMatcher PreparePeriodSystemTimeMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlPeriodSystemTime) xP;
		// Both the start and the end column are required typed children.
		return this.Factory.CreateTSqlPeriodSystemTimeMatcher(PrepareTypeMatcher(e.SystemStartTimeColumn, ctxt), PrepareTypeMatcher(e.SystemEndTimeColumn, ctxt));
}

public virtual IMatcher PrepareTableElementListMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlTableElementList) xP;
		// Column elements and table constraints are kept as two separate sequences, each of which
		// may be empty.
		return this.Factory.CreateTSqlTableElementListMatcher(PrepareCompoundSequenceTypeMatcher(e.TableElements, ctxt), PrepareCompoundSequenceTypeMatcher(e.TableConstraints, ctxt));
}

public virtual IMatcher PrepareUniqueConstraintDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlUniqueConstraintDefinition) xP;
		// Unique is prepared as a typed node rather than an atom here. The remaining seven slots
		// follow: optional keyword, optional open paren, column list, optional overlaps
		// specification, optional close paren, optional WITH part and optional ON target.
		return this.Factory.CreateTSqlUniqueConstraintDefinitionMatcher(PrepareTypeMatcher(e.Unique, ctxt), PrepareOptionTypeMatcher(true, e.Keyword.HasValue ? this.PrepareTypeMatcher(e.Keyword.Value, ctxt) : null), PrepareOptionTypeMatcher(false, e.Lpar.HasValue ? this.PrepareAtomValueMatcher(e.Lpar.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(e.ColumnList, ctxt), PrepareOptionTypeMatcher(true, e.OverlapsSpecification.HasValue ? this.PrepareTypeMatcher(e.OverlapsSpecification.Value, ctxt) : null), PrepareOptionTypeMatcher(false, e.Rpar.HasValue ? this.PrepareAtomValueMatcher(e.Rpar.Value, ctxt) : null), PrepareOptionTypeMatcher(true, e.UniqueColumnConstraintWith.HasValue ? this.PrepareTypeMatcher(e.UniqueColumnConstraintWith.Value, ctxt) : null), PrepareOptionTypeMatcher(true, e.OnPartitionOrExpr.HasValue ? this.PrepareTypeMatcher(e.OnPartitionOrExpr.Value, ctxt) : null));
}

public virtual IMatcher PrepareUniqueIndexConstraintDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlUniqueIndexConstraintDefinition) xP;
		// Unlike the plain unique constraint, the bucket clause is prepared without an option
		// wrapper, so this node always expects one.
		return this.Factory.CreateTSqlUniqueIndexConstraintDefinitionMatcher(PrepareTypeMatcher(e.Unique, ctxt), PrepareOptionTypeMatcher(false, e.Lpar.HasValue ? this.PrepareAtomValueMatcher(e.Lpar.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(e.ColumnList, ctxt), PrepareOptionTypeMatcher(true, e.OverlapsSpecification.HasValue ? this.PrepareTypeMatcher(e.OverlapsSpecification.Value, ctxt) : null), PrepareOptionTypeMatcher(false, e.Rpar.HasValue ? this.PrepareAtomValueMatcher(e.Rpar.Value, ctxt) : null), this.PrepareTypeMatcher(e.BucketClause, ctxt));
}

public virtual IMatcher PrepareCreateTypeFromBodyMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlCreateTypeFromBody) xP;
		// The base type is required, and the NOT NULL clause is an optional typed child.
		return this.Factory.CreateTSqlCreateTypeFromBodyMatcher(PrepareTypeMatcher(e.Type, ctxt), PrepareOptionTypeMatcher(true, e.NotNullClause.HasValue ? this.PrepareTypeMatcher(e.NotNullClause.Value, ctxt) : null));
}

public virtual IMatcher PrepareAllowEncryptedValueMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlAllowEncryptedValue) xP;
		// The on/off token is a required atom.
		return this.Factory.CreateTSqlAllowEncryptedValueMatcher(PrepareAtomValueMatcher(e.OnOrOff, ctxt));
}

public virtual IMatcher PrepareCreateUserMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlCreateUser) xP;
		// Apart from the user name, all four children are optional typed nodes. A statement with
		// none of them still yields four option slots holding null.
		return this.Factory.CreateTSqlCreateUserMatcher(PrepareTypeMatcher(e.UserName, ctxt), PrepareOptionTypeMatcher(true, e.ForOrFromLogin.HasValue ? this.PrepareTypeMatcher(e.ForOrFromLogin.Value, ctxt) : null), PrepareOptionTypeMatcher(true, e.ExternalProvider.HasValue ? this.PrepareTypeMatcher(e.ExternalProvider.Value, ctxt) : null), PrepareOptionTypeMatcher(true, e.WithoutLogin.HasValue ? this.PrepareTypeMatcher(e.WithoutLogin.Value, ctxt) : null), PrepareOptionTypeMatcher(true, e.WithLimitedOptionsList.HasValue ? this.PrepareTypeMatcher(e.WithLimitedOptionsList.Value, ctxt) : null));
}

public virtual IMatcher PrepareDefaultLanguageMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlDefaultLanguage) xP;
		// This choice mixes preparation styles. Kind 1 prepares Value1 as an atom, while any other
		// Kind prepares Value2 as a typed node.
		return this.Factory.CreateTSqlDefaultLanguageMatcher(PrepareChoiceTypeMatcher(e.NoneOrLanguageName.Kind, e.NoneOrLanguageName.Kind == 1 ? this.PrepareAtomValueMatcher(e.NoneOrLanguageName.Value1, ctxt) : this.PrepareTypeMatcher(e.NoneOrLanguageName.Value2, ctxt)));
}

public virtual IMatcher PrepareDefaultSchemaNameMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlDefaultSchemaName) xP;
		// The schema name is the only child and is required.
		return this.Factory.CreateTSqlDefaultSchemaNameMatcher(PrepareTypeMatcher(e.SchemaName, ctxt));
}

public virtual IMatcher PrepareExternalProviderMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlExternalProvider) xP;
		// The FOR/FROM token is prepared as an atom and is the only child.
		return this.Factory.CreateTSqlExternalProviderMatcher(PrepareAtomValueMatcher(e.ForOrFrom, ctxt));
}

public virtual IMatcher PrepareForOrFromLoginMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlForOrFromLogin) xP;
		// The FOR/FROM atom comes before the login name, matching the order the factory expects.
		return this.Factory.CreateTSqlForOrFromLoginMatcher(PrepareAtomValueMatcher(e.ForOrFrom, ctxt), PrepareTypeMatcher(e.LoginName, ctxt));
}

public virtual IMatcher PrepareWithLimitedOptionsMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlWithLimitedOptions) xP;
		// The options list is prepared as a single sequence matcher.
		return this.Factory.CreateTSqlWithLimitedOptionsMatcher(PrepareCompoundSequenceTypeMatcher(e.LimitedOptionsList, ctxt));
}

public virtual IMatcher PrepareWithoutLoginMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlWithoutLogin) xP;
		// The node is childless, so the factory call takes no arguments.
		return this.Factory.CreateTSqlWithoutLoginMatcher();
}

public virtual IMatcher PrepareOrAlterMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlOrAlter) xP;
		// OR ALTER carries no children, so the matcher only records the node's presence.
		return this.Factory.CreateTSqlOrAlterMatcher();
}

public virtual IMatcher PrepareViewAttributeItemMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlViewAttributeItem) xP;
		// The attribute keyword is a required atom.
		return this.Factory.CreateTSqlViewAttributeItemMatcher(PrepareAtomValueMatcher(e.ItemKeyword, ctxt));
}

public virtual IMatcher PrepareViewWithClauseMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlViewWithClause) xP;
		// The WITH items form a sequence, framed by parentheses that are each optional.
		return this.Factory.CreateTSqlViewWithClauseMatcher(PrepareOptionTypeMatcher(false, e.Lpar.HasValue ? this.PrepareAtomValueMatcher(e.Lpar.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(e.WithItem, ctxt), PrepareOptionTypeMatcher(false, e.Rpar.HasValue ? this.PrepareAtomValueMatcher(e.Rpar.Value, ctxt) : null));
}

public virtual IMatcher PrepareCreateXmlSchemaCollectionMatcher(ICompound xP, IPrepareContext ctxt)
{
var e = (TSqlCreateXmlSchemaCollection) xP;
		// Both the collection name and its content are required typed children.
		return this.Factory.CreateTSqlCreateXmlSchemaCollectionMatcher(PrepareTypeMatcher(e.Name, ctxt), PrepareTypeMatcher(e.Content, ctxt));
}
    }
}
