/*
 * Builds matcher objects for the DB2 tablespace, container, UPDATE and cursor-declaration syntax
 * nodes, with one virtual method per node kind that takes the node as an ICompound plus a shared
 * prepare context. Each method casts its argument to the concrete node type and turns each field
 * into a child matcher through the inherited PrepareTypeMatcher, PrepareAtomValueMatcher,
 * PrepareOptionTypeMatcher, PrepareChoiceTypeMatcher or PrepareCompoundSequenceTypeMatcher
 * helpers. It then passes those children, in field order, to the matching Factory creation method.
 * The same ctxt is handed to every child call, so nested nodes are prepared with their parent's
 * context. Because the methods are virtual, a subclass can replace the matcher for one node kind
 * and keep the rest.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Keyword is matched as a plain atom value, while ContainerString and NumberOfPages are
        /// nodes prepared recursively through PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareContainerItemMatcher(ICompound /*Db2ContainerItem*/ xP, IPrepareContext ctxt)
        {
            // No type check precedes this cast, so a null xP or a node of another kind makes the
            // method throw, either here or at the first field access; callers must route each node
            // to its own Prepare method.
            Db2ContainerItem x = (Db2ContainerItem)xP;
            return Factory.CreateDb2ContainerItemMatcher(
                PrepareAtomValueMatcher(x.Keyword, ctxt),
                PrepareTypeMatcher(x.ContainerString, ctxt),
                PrepareTypeMatcher(x.NumberOfPages, ctxt)
            );
        }
        
        /// <summary>
        /// Mode is nullable. When it has a value, its node matcher is prepared and wrapped as an
        /// option; otherwise null goes to PrepareOptionTypeMatcher, so Mode.Value is never read in
        /// the absent case. TablespaceOption is a repeated field and becomes a sequence matcher.
        /// </summary>
        public virtual IMatcher PrepareCreateTablespaceMatcher(ICompound /*Db2CreateTablespace*/ xP, IPrepareContext ctxt)
        {
            Db2CreateTablespace x = (Db2CreateTablespace)xP;
            // C# evaluates these arguments left to right, so Mode, then TablespaceName, then the
            // options are prepared against ctxt in that order. The factory takes them by position,
            // so their order must follow its parameter list.
            return Factory.CreateDb2CreateTablespaceMatcher(
                PrepareOptionTypeMatcher(true, x.Mode.HasValue? PrepareTypeMatcher(x.Mode.Value, ctxt): null),
                PrepareTypeMatcher(x.TablespaceName, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.TablespaceOption, ctxt)
            );
        }
        
        /// <summary>
        /// Container is required and OnDBPartitions is optional; the partitions clause is prepared
        /// only when present and otherwise passed as null with the true flag.
        /// </summary>
        public virtual IMatcher PrepareDatabaseContainerMatcher(ICompound /*Db2DatabaseContainer*/ xP, IPrepareContext ctxt)
        {
            Db2DatabaseContainer x = (Db2DatabaseContainer)xP;
            return Factory.CreateDb2DatabaseContainerMatcher(
                PrepareTypeMatcher(x.Container, ctxt),
                PrepareOptionTypeMatcher(true, x.OnDBPartitions.HasValue? PrepareTypeMatcher(x.OnDBPartitions.Value, ctxt): null)
            );
        }
        
        /// <summary>
        /// Value is a two-way choice. Kind 1 selects the atom Value1, and every other Kind selects
        /// the node Value2. So Kind 2 prepares Value2 and passes 2 as the choice index, and an
        /// unexpected Kind such as 3 also prepares Value2 while passing 3. Only the chosen branch
        /// is read.
        /// </summary>
        public virtual IMatcher PrepareDataTagMatcher(ICompound /*Db2DataTag*/ xP, IPrepareContext ctxt)
        {
            Db2DataTag x = (Db2DataTag)xP;
            return Factory.CreateDb2DataTagMatcher(
                PrepareChoiceTypeMatcher((int)x.Value.Kind, x.Value.Kind == 1? PrepareAtomValueMatcher(x.Value.Value1, ctxt): PrepareTypeMatcher(x.Value.Value2, ctxt))
            );
        }
        
        /// <summary>
        /// The node holds a single keyword, so the matcher only compares that atom value.
        /// </summary>
        public virtual IMatcher PrepareDroppedTableRecoveryMatcher(ICompound /*Db2DroppedTableRecovery*/ xP, IPrepareContext ctxt)
        {
            Db2DroppedTableRecovery x = (Db2DroppedTableRecovery)xP;
            return Factory.CreateDb2DroppedTableRecoveryMatcher(
                PrepareAtomValueMatcher(x.Keyword, ctxt)
            );
        }
        
        /// <summary>
        /// Across this file, the flag given to PrepareOptionTypeMatcher is false whenever the
        /// wrapped matcher comes from PrepareAtomValueMatcher, as with SizeKind here, and true
        /// whenever it comes from PrepareTypeMatcher. For example, a present SizeKind yields an
        /// atom matcher with false, and an absent one yields null with false.
        /// </summary>
        public virtual IMatcher PrepareExtentSizeMatcher(ICompound /*Db2ExtentSize*/ xP, IPrepareContext ctxt)
        {
            Db2ExtentSize x = (Db2ExtentSize)xP;
            return Factory.CreateDb2ExtentSizeMatcher(
                PrepareTypeMatcher(x.NumberOfPages, ctxt),
                PrepareOptionTypeMatcher(false, x.SizeKind.HasValue? PrepareAtomValueMatcher(x.SizeKind.Value, ctxt): null)
            );
        }
        
        /// <summary>
        /// The only field is the optional atom No; when it is absent, the option helper receives
        /// null with the false flag.
        /// </summary>
        public virtual IMatcher PrepareFileSystemCachingMatcher(ICompound /*Db2FileSystemCaching*/ xP, IPrepareContext ctxt)
        {
            Db2FileSystemCaching x = (Db2FileSystemCaching)xP;
            return Factory.CreateDb2FileSystemCachingMatcher(
                PrepareOptionTypeMatcher(false, x.No.HasValue? PrepareAtomValueMatcher(x.No.Value, ctxt): null)
            );
        }
        
        /// <summary>
        /// To and PartitionNumber2 are checked separately. No code ties them together, so a node
        /// with To but no PartitionNumber2, or the reverse, is prepared exactly as given.
        /// </summary>
        public virtual IMatcher PrepareFromNToMMatcher(ICompound /*Db2FromNToM*/ xP, IPrepareContext ctxt)
        {
            Db2FromNToM x = (Db2FromNToM)xP;
            return Factory.CreateDb2FromNToMMatcher(
                PrepareTypeMatcher(x.PartitionNumber1, ctxt),
                PrepareOptionTypeMatcher(false, x.To.HasValue? PrepareAtomValueMatcher(x.To.Value, ctxt): null),
                PrepareOptionTypeMatcher(true, x.PartitionNumber2.HasValue? PrepareTypeMatcher(x.PartitionNumber2.Value, ctxt): null)
            );
        }
        
        /// <summary>
        /// Both branches of this choice are atoms. Kind 1 prepares Value1, and any other Kind
        /// prepares Value2, with the Kind passed on as the choice index.
        /// </summary>
        public virtual IMatcher PrepareIncreaseSizeMatcher(ICompound /*Db2IncreaseSize*/ xP, IPrepareContext ctxt)
        {
            Db2IncreaseSize x = (Db2IncreaseSize)xP;
            return Factory.CreateDb2IncreaseSizeMatcher(
                PrepareTypeMatcher(x.Size, ctxt),
                PrepareChoiceTypeMatcher((int)x.SizeKindOrPercent.Kind, x.SizeKindOrPercent.Kind == 1? PrepareAtomValueMatcher(x.SizeKindOrPercent.Value1, ctxt): PrepareAtomValueMatcher(x.SizeKindOrPercent.Value2, ctxt))
            );
        }
        
        /// <summary>
        /// Database, Partition and Group are three independent optional keywords, each passed as
        /// null when absent. GroupName is the only required field.
        /// </summary>
        public virtual IMatcher PrepareInDatabasePartitionGroupMatcher(ICompound /*Db2InDatabasePartitionGroup*/ xP, IPrepareContext ctxt)
        {
            Db2InDatabasePartitionGroup x = (Db2InDatabasePartitionGroup)xP;
            return Factory.CreateDb2InDatabasePartitionGroupMatcher(
                PrepareOptionTypeMatcher(false, x.Database.HasValue? PrepareAtomValueMatcher(x.Database.Value, ctxt): null),
                PrepareOptionTypeMatcher(false, x.Partition.HasValue? PrepareAtomValueMatcher(x.Partition.Value, ctxt): null),
                PrepareOptionTypeMatcher(false, x.Group.HasValue? PrepareAtomValueMatcher(x.Group.Value, ctxt): null),
                PrepareTypeMatcher(x.GroupName, ctxt)
            );
        }
        
        /// <summary>
        /// Has the same shape as the extent-size matcher: a required Size node and an optional
        /// SizeKind atom with the false flag.
        /// </summary>
        public virtual IMatcher PrepareInitialSizeMatcher(ICompound /*Db2InitialSize*/ xP, IPrepareContext ctxt)
        {
            Db2InitialSize x = (Db2InitialSize)xP;
            return Factory.CreateDb2InitialSizeMatcher(
                PrepareTypeMatcher(x.Size, ctxt),
                PrepareOptionTypeMatcher(false, x.SizeKind.HasValue? PrepareAtomValueMatcher(x.SizeKind.Value, ctxt): null)
            );
        }
        
        /// <summary>
        /// Matches only the single keyword stored in the node.
        /// </summary>
        public virtual IMatcher PrepareLargeOrRegularModeMatcher(ICompound /*Db2LargeOrRegularMode*/ xP, IPrepareContext ctxt)
        {
            Db2LargeOrRegularMode x = (Db2LargeOrRegularMode)xP;
            return Factory.CreateDb2LargeOrRegularModeMatcher(
                PrepareAtomValueMatcher(x.Keyword, ctxt)
            );
        }
        
        /// <summary>
        /// Both fields are optional. A node with neither still produces a factory call, receiving
        /// two option matchers built from null.
        /// </summary>
        public virtual IMatcher PrepareManagedByAutomaticStorageMatcher(ICompound /*Db2ManagedByAutomaticStorage*/ xP, IPrepareContext ctxt)
        {
            Db2ManagedByAutomaticStorage x = (Db2ManagedByAutomaticStorage)xP;
            return Factory.CreateDb2ManagedByAutomaticStorageMatcher(
                PrepareOptionTypeMatcher(true, x.StorageGroup.HasValue? PrepareTypeMatcher(x.StorageGroup.Value, ctxt): null),
                PrepareOptionTypeMatcher(true, x.SizeAttributes.HasValue? PrepareTypeMatcher(x.SizeAttributes.Value, ctxt): null)
            );
        }
        
        /// <summary>
        /// UsingContainers is a repeated field prepared as a sequence; SizeAttributes is optional
        /// and prepared only when present.
        /// </summary>
        public virtual IMatcher PrepareManagedByDatabaseMatcher(ICompound /*Db2ManagedByDatabase*/ xP, IPrepareContext ctxt)
        {
            Db2ManagedByDatabase x = (Db2ManagedByDatabase)xP;
            return Factory.CreateDb2ManagedByDatabaseMatcher(
                PrepareCompoundSequenceTypeMatcher(x.UsingContainers, ctxt),
                PrepareOptionTypeMatcher(true, x.SizeAttributes.HasValue? PrepareTypeMatcher(x.SizeAttributes.Value, ctxt): null)
            );
        }
        
        /// <summary>
        /// The container list is the only field, so whatever the sequence helper does with an empty
        /// list decides the whole matcher.
        /// </summary>
        public virtual IMatcher PrepareManagedBySystemMatcher(ICompound /*Db2ManagedBySystem*/ xP, IPrepareContext ctxt)
        {
            Db2ManagedBySystem x = (Db2ManagedBySystem)xP;
            return Factory.CreateDb2ManagedBySystemMatcher(
                PrepareCompoundSequenceTypeMatcher(x.Containers, ctxt)
            );
        }
        
        /// <summary>
        /// Unlike the data-tag choice, Kind 1 here is the node Value1 and any other Kind is the
        /// atom Value2. Swapping the two branches would prepare the wrong kind of matcher for each
        /// case.
        /// </summary>
        public virtual IMatcher PrepareMaxsizeMatcher(ICompound /*Db2Maxsize*/ xP, IPrepareContext ctxt)
        {
            Db2Maxsize x = (Db2Maxsize)xP;
            return Factory.CreateDb2MaxsizeMatcher(
                PrepareChoiceTypeMatcher((int)x.Size.Kind, x.Size.Kind == 1? PrepareTypeMatcher(x.Size.Value1, ctxt): PrepareAtomValueMatcher(x.Size.Value2, ctxt)),
                PrepareOptionTypeMatcher(false, x.SizeKind.HasValue? PrepareAtomValueMatcher(x.SizeKind.Value, ctxt): null)
            );
        }
        
        /// <summary>
        /// A keyword atom followed by the list of partitions, prepared as a sequence.
        /// </summary>
        public virtual IMatcher PrepareOnDBPartitionsClauseMatcher(ICompound /*Db2OnDBPartitionsClause*/ xP, IPrepareContext ctxt)
        {
            Db2OnDBPartitionsClause x = (Db2OnDBPartitionsClause)xP;
            return Factory.CreateDb2OnDBPartitionsClauseMatcher(
                PrepareAtomValueMatcher(x.Keyword, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.Partitions, ctxt)
            );
        }
        
        /// <summary>
        /// Kind 1 prepares the atom Value1, and any other Kind prepares the node Value2, so the
        /// node branch is the default for any value other than 1.
        /// </summary>
        public virtual IMatcher PrepareOverheadMatcher(ICompound /*Db2Overhead*/ xP, IPrepareContext ctxt)
        {
            Db2Overhead x = (Db2Overhead)xP;
            return Factory.CreateDb2OverheadMatcher(
                PrepareChoiceTypeMatcher((int)x.MillsecondsOrInherit.Kind, x.MillsecondsOrInherit.Kind == 1? PrepareAtomValueMatcher(x.MillsecondsOrInherit.Value1, ctxt): PrepareTypeMatcher(x.MillsecondsOrInherit.Value2, ctxt))
            );
        }
        
        /// <summary>
        /// Same shape as the initial-size matcher: a Size node plus an optional SizeKind keyword.
        /// </summary>
        public virtual IMatcher PreparePageSizeClauseMatcher(ICompound /*Db2PageSizeClause*/ xP, IPrepareContext ctxt)
        {
            Db2PageSizeClause x = (Db2PageSizeClause)xP;
            return Factory.CreateDb2PageSizeClauseMatcher(
                PrepareTypeMatcher(x.Size, ctxt),
                PrepareOptionTypeMatcher(false, x.SizeKind.HasValue? PrepareAtomValueMatcher(x.SizeKind.Value, ctxt): null)
            );
        }
        
        /// <summary>
        /// Kind 1 prepares the node Value1, and any other Kind prepares the atom Value2. For
        /// example, Kind 2 yields an atom matcher with choice index 2. SizeKind is optional, as in
        /// the other size clauses.
        /// </summary>
        public virtual IMatcher PreparePrefetchSizeMatcher(ICompound /*Db2PrefetchSize*/ xP, IPrepareContext ctxt)
        {
            Db2PrefetchSize x = (Db2PrefetchSize)xP;
            return Factory.CreateDb2PrefetchSizeMatcher(
                PrepareChoiceTypeMatcher((int)x.NumberOfPagesOrAutomatic.Kind, x.NumberOfPagesOrAutomatic.Kind == 1? PrepareTypeMatcher(x.NumberOfPagesOrAutomatic.Value1, ctxt): PrepareAtomValueMatcher(x.NumberOfPagesOrAutomatic.Value2, ctxt)),
                PrepareOptionTypeMatcher(false, x.SizeKind.HasValue? PrepareAtomValueMatcher(x.SizeKind.Value, ctxt): null)
            );
        }
        
        /// <summary>
        /// All four fields are optional and checked one by one, so any mix of present and absent
        /// attributes, including none, is prepared in the fixed order Autoresize, InitialSize,
        /// IncreaseSize, MaxSize.
        /// </summary>
        public virtual IMatcher PrepareSizeAttributesMatcher(ICompound /*Db2SizeAttributes*/ xP, IPrepareContext ctxt)
        {
            Db2SizeAttributes x = (Db2SizeAttributes)xP;
            return Factory.CreateDb2SizeAttributesMatcher(
                PrepareOptionTypeMatcher(true, x.Autoresize.HasValue? PrepareTypeMatcher(x.Autoresize.Value, ctxt): null),
                PrepareOptionTypeMatcher(true, x.InitialSize.HasValue? PrepareTypeMatcher(x.InitialSize.Value, ctxt): null),
                PrepareOptionTypeMatcher(true, x.IncreaseSize.HasValue? PrepareTypeMatcher(x.IncreaseSize.Value, ctxt): null),
                PrepareOptionTypeMatcher(true, x.MaxSize.HasValue? PrepareTypeMatcher(x.MaxSize.Value, ctxt): null)
            );
        }
        
        /// <summary>
        /// Wraps the storage group name node in its own matcher.
        /// </summary>
        public virtual IMatcher PrepareStorageGroupMatcher(ICompound /*Db2StorageGroup*/ xP, IPrepareContext ctxt)
        {
            Db2StorageGroup x = (Db2StorageGroup)xP;
            return Factory.CreateDb2StorageGroupMatcher(
                PrepareTypeMatcher(x.StorageGroupName, ctxt)
            );
        }
        
        /// <summary>
        /// The container list is a sequence, and the partitions clause is optional, as in the
        /// database-container matcher.
        /// </summary>
        public virtual IMatcher PrepareSystemContainerMatcher(ICompound /*Db2SystemContainer*/ xP, IPrepareContext ctxt)
        {
            Db2SystemContainer x = (Db2SystemContainer)xP;
            return Factory.CreateDb2SystemContainerMatcher(
                PrepareCompoundSequenceTypeMatcher(x.Containers, ctxt),
                PrepareOptionTypeMatcher(true, x.OnDBPartitions.HasValue? PrepareTypeMatcher(x.OnDBPartitions.Value, ctxt): null)
            );
        }
        
        /// <summary>
        /// SystemOrUser is an optional atom, passed as null with the false flag when the node has
        /// no such keyword.
        /// </summary>
        public virtual IMatcher PrepareSystemUserTemporaryMatcher(ICompound /*Db2SystemUserTemporary*/ xP, IPrepareContext ctxt)
        {
            Db2SystemUserTemporary x = (Db2SystemUserTemporary)xP;
            return Factory.CreateDb2SystemUserTemporaryMatcher(
                PrepareOptionTypeMatcher(false, x.SystemOrUser.HasValue? PrepareAtomValueMatcher(x.SystemOrUser.Value, ctxt): null)
            );
        }
        
        /// <summary>
        /// Has the same choice shape as the overhead matcher: Kind 1 prepares the atom Value1, and
        /// anything else prepares the node Value2.
        /// </summary>
        public virtual IMatcher PrepareTransferrateMatcher(ICompound /*Db2Transferrate*/ xP, IPrepareContext ctxt)
        {
            Db2Transferrate x = (Db2Transferrate)xP;
            return Factory.CreateDb2TransferrateMatcher(
                PrepareChoiceTypeMatcher((int)x.MillsecondsOrInherit.Kind, x.MillsecondsOrInherit.Kind == 1? PrepareAtomValueMatcher(x.MillsecondsOrInherit.Value1, ctxt): PrepareTypeMatcher(x.MillsecondsOrInherit.Value2, ctxt))
            );
        }
        
        /// <summary>
        /// QueryTargetName is required and AsCorrelationName is optional.
        /// </summary>
        public virtual IMatcher PrepareUpdateQueryTargetNameMatcher(ICompound /*Db2UpdateQueryTargetName*/ xP, IPrepareContext ctxt)
        {
            Db2UpdateQueryTargetName x = (Db2UpdateQueryTargetName)xP;
            return Factory.CreateDb2UpdateQueryTargetNameMatcher(
                PrepareTypeMatcher(x.QueryTargetName, ctxt),
                PrepareOptionTypeMatcher(true, x.AsCorrelationName.HasValue? PrepareTypeMatcher(x.AsCorrelationName.Value, ctxt): null)
            );
        }
        
        /// <summary>
        /// TargetTable and UpdateOptions are repeated fields, IncludeColumns is optional, and
        /// UpdateStart and SetClause are always prepared. The five matchers reach the factory in
        /// declaration order.
        /// </summary>
        public virtual IMatcher PrepareUpdateStatementMatcher(ICompound /*Db2UpdateStatement*/ xP, IPrepareContext ctxt)
        {
            Db2UpdateStatement x = (Db2UpdateStatement)xP;
            return Factory.CreateDb2UpdateStatementMatcher(
                PrepareTypeMatcher(x.UpdateStart, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.TargetTable, ctxt),
                PrepareOptionTypeMatcher(true, x.IncludeColumns.HasValue? PrepareTypeMatcher(x.IncludeColumns.Value, ctxt): null),
                PrepareTypeMatcher(x.SetClause, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.UpdateOptions, ctxt)
            );
        }
        
        /// <summary>
        /// NameTarget is required, while PeriodClause and AsCorrelationName are optional and
        /// checked separately, so either may appear without the other.
        /// </summary>
        public virtual IMatcher PrepareUpdateTargetNameMatcher(ICompound /*Db2UpdateTargetName*/ xP, IPrepareContext ctxt)
        {
            Db2UpdateTargetName x = (Db2UpdateTargetName)xP;
            return Factory.CreateDb2UpdateTargetNameMatcher(
                PrepareTypeMatcher(x.NameTarget, ctxt),
                PrepareOptionTypeMatcher(true, x.PeriodClause.HasValue? PrepareTypeMatcher(x.PeriodClause.Value, ctxt): null),
                PrepareOptionTypeMatcher(true, x.AsCorrelationName.HasValue? PrepareTypeMatcher(x.AsCorrelationName.Value, ctxt): null)
            );
        }
        
        /// <summary>
        /// A required Name with an optional correlation name.
        /// </summary>
        public virtual IMatcher PrepareUpdateTargetOnlyMatcher(ICompound /*Db2UpdateTargetOnly*/ xP, IPrepareContext ctxt)
        {
            Db2UpdateTargetOnly x = (Db2UpdateTargetOnly)xP;
            return Factory.CreateDb2UpdateTargetOnlyMatcher(
                PrepareTypeMatcher(x.Name, ctxt),
                PrepareOptionTypeMatcher(true, x.AsCorrelationName.HasValue? PrepareTypeMatcher(x.AsCorrelationName.Value, ctxt): null)
            );
        }
        
        /// <summary>
        /// This and the option matchers that follow each wrap one required node field, prepared
        /// through PrepareTypeMatcher and passed straight to its factory method.
        /// </summary>
        public virtual IMatcher PrepareUpdateFetchOptionMatcher(ICompound /*Db2UpdateFetchOption*/ xP, IPrepareContext ctxt)
        {
            Db2UpdateFetchOption x = (Db2UpdateFetchOption)xP;
            return Factory.CreateDb2UpdateFetchOptionMatcher(
                PrepareTypeMatcher(x.FetchClause, ctxt)
            );
        }
        
        /// <summary>
        /// Prepares the NoWait node as the only child.
        /// </summary>
        public virtual IMatcher PrepareUpdateNoWaitOptionMatcher(ICompound /*Db2UpdateNoWaitOption*/ xP, IPrepareContext ctxt)
        {
            Db2UpdateNoWaitOption x = (Db2UpdateNoWaitOption)xP;
            return Factory.CreateDb2UpdateNoWaitOptionMatcher(
                PrepareTypeMatcher(x.NoWait, ctxt)
            );
        }
        
        /// <summary>
        /// Prepares the OffsetClause node as the only child.
        /// </summary>
        public virtual IMatcher PrepareUpdateOffsetOptionMatcher(ICompound /*Db2UpdateOffsetOption*/ xP, IPrepareContext ctxt)
        {
            Db2UpdateOffsetOption x = (Db2UpdateOffsetOption)xP;
            return Factory.CreateDb2UpdateOffsetOptionMatcher(
                PrepareTypeMatcher(x.OffsetClause, ctxt)
            );
        }
        
        /// <summary>
        /// Prepares the OrderByClause node as the only child.
        /// </summary>
        public virtual IMatcher PrepareUpdateOrderByOptionMatcher(ICompound /*Db2UpdateOrderByOption*/ xP, IPrepareContext ctxt)
        {
            Db2UpdateOrderByOption x = (Db2UpdateOrderByOption)xP;
            return Factory.CreateDb2UpdateOrderByOptionMatcher(
                PrepareTypeMatcher(x.OrderByClause, ctxt)
            );
        }
        
        /// <summary>
        /// Prepares the SkipLocked node as the only child.
        /// </summary>
        public virtual IMatcher PrepareUpdateSkipLockedOptionMatcher(ICompound /*Db2UpdateSkipLockedOption*/ xP, IPrepareContext ctxt)
        {
            Db2UpdateSkipLockedOption x = (Db2UpdateSkipLockedOption)xP;
            return Factory.CreateDb2UpdateSkipLockedOptionMatcher(
                PrepareTypeMatcher(x.SkipLocked, ctxt)
            );
        }
        
        /// <summary>
        /// Prepares the WaitForOutcome node as the only child.
        /// </summary>
        public virtual IMatcher PrepareUpdateWaitForOptionMatcher(ICompound /*Db2UpdateWaitForOption*/ xP, IPrepareContext ctxt)
        {
            Db2UpdateWaitForOption x = (Db2UpdateWaitForOption)xP;
            return Factory.CreateDb2UpdateWaitForOptionMatcher(
                PrepareTypeMatcher(x.WaitForOutcome, ctxt)
            );
        }
        
        /// <summary>
        /// Prepares the WaitTimeSec node as the only child.
        /// </summary>
        public virtual IMatcher PrepareUpdateWaitTimeSecOptionMatcher(ICompound /*Db2UpdateWaitTimeSecOption*/ xP, IPrepareContext ctxt)
        {
            Db2UpdateWaitTimeSecOption x = (Db2UpdateWaitTimeSecOption)xP;
            return Factory.CreateDb2UpdateWaitTimeSecOptionMatcher(
                PrepareTypeMatcher(x.WaitTimeSec, ctxt)
            );
        }
        
        /// <summary>
        /// Prepares the WithValue node as the only child.
        /// </summary>
        public virtual IMatcher PrepareUpdateWithOptionMatcher(ICompound /*Db2UpdateWithOption*/ xP, IPrepareContext ctxt)
        {
            Db2UpdateWithOption x = (Db2UpdateWithOption)xP;
            return Factory.CreateDb2UpdateWithOptionMatcher(
                PrepareTypeMatcher(x.WithValue, ctxt)
            );
        }
        
        /// <summary>
        /// Matches only the keyword atom held by the node.
        /// </summary>
        public virtual IMatcher PrepareAssignConstantMatcher(ICompound /*Db2AssignConstant*/ xP, IPrepareContext ctxt)
        {
            Db2AssignConstant x = (Db2AssignConstant)xP;
            return Factory.CreateDb2AssignConstantMatcher(
                PrepareAtomValueMatcher(x.Keyword, ctxt)
            );
        }

        /// <summary>
        /// ConditionName is required. The For keyword is an optional atom with the false flag, and
        /// StateBody is an optional node with the true flag; the two are independent.
        /// </summary>
        public virtual IMatcher PrepareConditionDeclarationMatcher(ICompound /*Db2ConditionDeclaration*/ xP, IPrepareContext ctxt)
        {
            Db2ConditionDeclaration x = (Db2ConditionDeclaration)xP;
            return Factory.CreateDb2ConditionDeclarationMatcher(
                PrepareTypeMatcher(x.ConditionName, ctxt),
                PrepareOptionTypeMatcher(false, x.For.HasValue? PrepareAtomValueMatcher(x.For.Value, ctxt): null),
                PrepareOptionTypeMatcher(true, x.StateBody.HasValue? PrepareTypeMatcher(x.StateBody.Value, ctxt): null)
            );
        }
        
        /// <summary>
        /// The parameter list is prepared as a sequence, so each declaration in it goes through the
        /// sequence helper rather than this method.
        /// </summary>
        public virtual IMatcher PrepareCursorParameterContainerMatcher(ICompound /*Db2CursorParameterContainer*/ xP, IPrepareContext ctxt)
        {
            Db2CursorParameterContainer x = (Db2CursorParameterContainer)xP;
            return Factory.CreateDb2CursorParameterContainerMatcher(
                PrepareCompoundSequenceTypeMatcher(x.Parameters, ctxt)
            );
        }
        
        /// <summary>
        /// Both the parameter name and its type are required nodes prepared recursively; nothing
        /// here is optional or a choice.
        /// </summary>
        public virtual IMatcher PrepareCursorParameterDeclarationMatcher(ICompound /*Db2CursorParameterDeclaration*/ xP, IPrepareContext ctxt)
        {
            Db2CursorParameterDeclaration x = (Db2CursorParameterDeclaration)xP;
            return Factory.CreateDb2CursorParameterDeclarationMatcher(
                PrepareTypeMatcher(x.ParameterName, ctxt),
                PrepareTypeMatcher(x.Type, ctxt)
            );
        }
    }
}
