/*
 * Builds a matcher object from each parsed syntax node. Every method takes a node as ICompound,
 * casts it to one concrete node type, and prepares a matcher for each child in the order the
 * children are declared. It then passes those child matchers to the corresponding Factory create
 * method. Required children go through PrepareTypeMatcher, PrepareAtomValueMatcher or one of the
 * sequence helpers, each receiving the same ctxt reference. Optional children go through
 * PrepareOptionTypeMatcher, which gets null when the child is absent. Every method is public
 * virtual, so a subclass of this abstract partial class can replace the matcher for one node kind
 * without affecting the others.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Miberia.SnowFlake.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    /// <summary>
    /// AlterModify is a single atom token, so it uses PrepareAtomValueMatcher, while ColumnName and
    /// AlterColumnOption are full child nodes prepared with PrepareTypeMatcher.
    /// </summary>
    public virtual IMatcher PrepareAlterColumnMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The direct cast throws InvalidCastException if a node of another kind reaches this
        // method, so callers must route nodes by their concrete type before calling.
        var node = (SfAlterColumn)xP;
        // C# evaluates arguments left to right, so the three children are prepared in the order
        // written. Reordering the arguments changes the order in which ctxt is handed each child,
        // and it must also match the factory's parameter order.
        return Factory.CreateSfAlterColumnMatcher(PrepareAtomValueMatcher(node.AlterModify, ctxt), PrepareTypeMatcher(node.ColumnName, ctxt), PrepareTypeMatcher(node.AlterColumnOption, ctxt));
    }
    public virtual IMatcher PrepareAlterDatabaseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // Same shape as the other ALTER statements in this class: an optional IfExists node, a
        // required Name and a required AlterAction.
        var node = (SfAlterDatabase)xP;
        // When IfExists has no value, null goes to PrepareOptionTypeMatcher in place of a child
        // matcher. Throughout this class, the flag is true for optional children prepared with
        // PrepareTypeMatcher and false for optional atom children.
        return Factory.CreateSfAlterDatabaseMatcher(PrepareOptionTypeMatcher(true, node.IfExists.HasValue ? PrepareTypeMatcher(node.IfExists.Value, ctxt) : null), PrepareTypeMatcher(node.Name, ctxt), PrepareTypeMatcher(node.AlterAction, ctxt));
    }
    public virtual IMatcher PrepareAlterDynamicTableMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfAlterDynamicTable)xP;
        // Identical to the database variant apart from the node type cast above and the factory
        // method called.
        return Factory.CreateSfAlterDynamicTableMatcher(PrepareOptionTypeMatcher(true, node.IfExists.HasValue ? PrepareTypeMatcher(node.IfExists.Value, ctxt) : null), PrepareTypeMatcher(node.Name, ctxt), PrepareTypeMatcher(node.AlterAction, ctxt));
    }
    public virtual IMatcher PrepareAlterDynamicTableRefreshMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfAlterDynamicTableRefresh)xP;
        // The whole Names list becomes one sequence matcher through
        // PrepareCompoundSequenceTypeMatcher; this method builds no separate matcher per name.
        return Factory.CreateSfAlterDynamicTableRefreshMatcher(PrepareCompoundSequenceTypeMatcher(node.Names, ctxt));
    }
    public virtual IMatcher PrepareAlterSchemaMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfAlterSchema)xP;
        // An absent IfExists still produces an option matcher, built from null with the flag true.
        return Factory.CreateSfAlterSchemaMatcher(PrepareOptionTypeMatcher(true, node.IfExists.HasValue ? PrepareTypeMatcher(node.IfExists.Value, ctxt) : null), PrepareTypeMatcher(node.Name, ctxt), PrepareTypeMatcher(node.AlterAction, ctxt));
    }
    public virtual IMatcher PrepareAlterSetObjectPropertiesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfAlterSetObjectProperties)xP;
        // Properties is handed over as one compound sequence, so an empty list still yields a
        // matcher rather than being skipped.
        return Factory.CreateSfAlterSetObjectPropertiesMatcher(PrepareCompoundSequenceTypeMatcher(node.Properties, ctxt));
    }
    public virtual IMatcher PrepareAlterTableMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfAlterTable)xP;
        // Same three-part pattern as the other ALTER statements; only the node type and factory
        // method differ.
        return Factory.CreateSfAlterTableMatcher(PrepareOptionTypeMatcher(true, node.IfExists.HasValue ? PrepareTypeMatcher(node.IfExists.Value, ctxt) : null), PrepareTypeMatcher(node.Name, ctxt), PrepareTypeMatcher(node.AlterAction, ctxt));
    }
    public virtual IMatcher PrepareAlterTaskMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfAlterTask)xP;
        // Absent IfExists passes null with the flag true, as in the other ALTER statements.
        return Factory.CreateSfAlterTaskMatcher(PrepareOptionTypeMatcher(true, node.IfExists.HasValue ? PrepareTypeMatcher(node.IfExists.Value, ctxt) : null), PrepareTypeMatcher(node.Name, ctxt), PrepareTypeMatcher(node.AlterAction, ctxt));
    }
    public virtual IMatcher PrepareRefreshAlterActionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The discard cast keeps the type check even though this node has no children to prepare,
        // so a wrong node still fails here; ctxt is not used.
        _ = (SfRefreshAlterAction)xP;
        // The factory method takes no arguments because there are no child matchers to pass.
        return Factory.CreateSfRefreshAlterActionMatcher();
    }
    public virtual IMatcher PrepareResumeAlterActionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // As with the refresh action, the cast only checks the node type, and the matcher is built
        // without children.
        _ = (SfResumeAlterAction)xP;
        return Factory.CreateSfResumeAlterActionMatcher();
    }
    public virtual IMatcher PrepareAfterClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfAfterClause)xP;
        // Names is matched as a single compound sequence, as in the dynamic table refresh.
        return Factory.CreateSfAfterClauseMatcher(PrepareCompoundSequenceTypeMatcher(node.Names, ctxt));
    }
    public virtual IMatcher PrepareArgumentsClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfArgumentsClause)xP;
        return Factory.CreateSfArgumentsClauseMatcher(PrepareTypeMatcher(node.Expression, ctxt));
    }
    public virtual IMatcher PrepareCommentClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfCommentClause)xP;
        // Assign is an optional atom and so takes the flag false, while Literal is required and
        // always prepared.
        return Factory.CreateSfCommentClauseMatcher(PrepareOptionTypeMatcher(false, node.Assign.HasValue ? PrepareAtomValueMatcher(node.Assign.Value, ctxt) : null), PrepareTypeMatcher(node.Literal, ctxt));
    }
    public virtual IMatcher PrepareConfigClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfConfigClause)xP;
        // Value is a single atom, so the matcher is built from one atom matcher.
        return Factory.CreateSfConfigClauseMatcher(PrepareAtomValueMatcher(node.Value, ctxt));
    }
    public virtual IMatcher PrepareFileFormatMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfFileFormat)xP;
        // OptionType is an atom, and FormatTypeOptions is matched as one compound sequence.
        return Factory.CreateSfFileFormatMatcher(PrepareAtomValueMatcher(node.OptionType, ctxt), PrepareCompoundSequenceTypeMatcher(node.FormatTypeOptions, ctxt));
    }
    public virtual IMatcher PrepareFileFormatClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfFileFormatClause)xP;
        // Only the selected branch is prepared. With Kind 1, the choice matcher gets index 1 and
        // Value1's matcher; with any other Kind, for example 2, it gets that index and Value2's
        // matcher. Lpar and Rpar are optional independently, so a clause with only one of them
        // still builds a matcher.
        return Factory.CreateSfFileFormatClauseMatcher(PrepareOptionTypeMatcher(false, node.Lpar.HasValue ? PrepareAtomValueMatcher(node.Lpar.Value, ctxt) : null), PrepareChoiceTypeMatcher((int)node.FormatOption.Kind, node.FormatOption.Kind == 1 ? PrepareTypeMatcher(node.FormatOption.Value1, ctxt) : PrepareTypeMatcher(node.FormatOption.Value2, ctxt)), PrepareOptionTypeMatcher(false, node.Rpar.HasValue ? PrepareAtomValueMatcher(node.Rpar.Value, ctxt) : null));
    }
    public virtual IMatcher PrepareFileFormatNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfFileFormatName)xP;
        // FormatName and Assign are separate optional atoms, each taking the flag false, while
        // Literal is always prepared.
        return Factory.CreateSfFileFormatNameMatcher(PrepareOptionTypeMatcher(false, node.FormatName.HasValue ? PrepareAtomValueMatcher(node.FormatName.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.Assign.HasValue ? PrepareAtomValueMatcher(node.Assign.Value, ctxt) : null), PrepareTypeMatcher(node.Literal, ctxt));
    }
    public virtual IMatcher PrepareRetryLastClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        _ = (SfRetryLastClause)xP;
        // The cast only checks the node type; the matcher is created without child matchers.
        return Factory.CreateSfRetryLastClauseMatcher();
    }
    public virtual IMatcher PrepareStageFileFormatOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfStageFileFormatOption)xP;
        // The single Expression child is prepared as a full node.
        return Factory.CreateSfStageFileFormatOptionMatcher(PrepareTypeMatcher(node.Expression, ctxt));
    }
    public virtual IMatcher PrepareStageQueryOptionsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfStageQueryOptions)xP;
        // Options is matched as one compound sequence.
        return Factory.CreateSfStageQueryOptionsMatcher(PrepareCompoundSequenceTypeMatcher(node.Options, ctxt));
    }
    public virtual IMatcher PrepareWhenClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfWhenClause)xP;
        // The single Expression child is prepared as a full node.
        return Factory.CreateSfWhenClauseMatcher(PrepareTypeMatcher(node.Expression, ctxt));
    }
    public virtual IMatcher PrepareCreateDcmProjectMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfCreateDcmProject)xP;
        // OrReplace is an optional node and takes the flag true, Dcm is a required atom, and
        // Clauses becomes one compound sequence matcher.
        return Factory.CreateSfCreateDcmProjectMatcher(PrepareOptionTypeMatcher(true, node.OrReplace.HasValue ? PrepareTypeMatcher(node.OrReplace.Value, ctxt) : null), PrepareAtomValueMatcher(node.Dcm, ctxt), PrepareTypeMatcher(node.Name, ctxt), PrepareCompoundSequenceTypeMatcher(node.Clauses, ctxt));
    }
    public virtual IMatcher PrepareDcmAfterMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmAfter)xP;
        return Factory.CreateSfDcmAfterMatcher(PrepareTypeMatcher(node.Predecessor, ctxt));
    }
    public virtual IMatcher PrepareDcmAllowedValuesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmAllowedValues)xP;
        return Factory.CreateSfDcmAllowedValuesMatcher(PrepareAtomValueMatcher(node.AllowedValues, ctxt), PrepareTypeMatcher(node.Value, ctxt));
    }
    public virtual IMatcher PrepareDcmAsCopyMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmAsCopy)xP;
        // Mixes both optional forms: Dot is an atom and takes the flag false, while Qualifier is a
        // node and takes the flag true. Target and Stage are always prepared.
        return Factory.CreateSfDcmAsCopyMatcher(PrepareTypeMatcher(node.Target, ctxt), PrepareAtomValueMatcher(node.Stage, ctxt), PrepareOptionTypeMatcher(false, node.Dot.HasValue ? PrepareAtomValueMatcher(node.Dot.Value, ctxt) : null), PrepareOptionTypeMatcher(true, node.Qualifier.HasValue ? PrepareTypeMatcher(node.Qualifier.Value, ctxt) : null));
    }
    public virtual IMatcher PrepareDcmAsQueryMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmAsQuery)xP;
        // Query is prepared as a full child node.
        return Factory.CreateSfDcmAsQueryMatcher(PrepareTypeMatcher(node.Query, ctxt));
    }
    public virtual IMatcher PrepareDcmAsRoutineMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmAsRoutine)xP;
        return Factory.CreateSfDcmAsRoutineMatcher(PrepareTypeMatcher(node.RoutineBody, ctxt));
    }
    public virtual IMatcher PrepareDcmAssignmentMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmAssignment)xP;
        // Name and Value are both required nodes, prepared in that order.
        return Factory.CreateSfDcmAssignmentMatcher(PrepareTypeMatcher(node.Name, ctxt), PrepareTypeMatcher(node.Value, ctxt));
    }
    public virtual IMatcher PrepareDcmDefineMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmDefine)xP;
        // Kind is prepared with PrepareSequenceTypeMatcher, while Clauses uses the compound
        // variant, so the two lists go through different helpers. Signature is optional and passes
        // null when absent.
        return Factory.CreateSfDcmDefineMatcher(PrepareAtomValueMatcher(node.Define, ctxt), PrepareSequenceTypeMatcher(node.Kind, ctxt), PrepareTypeMatcher(node.Name, ctxt), PrepareOptionTypeMatcher(true, node.Signature.HasValue ? PrepareTypeMatcher(node.Signature.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(node.Clauses, ctxt));
    }
    public virtual IMatcher PrepareDcmFromMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmFrom)xP;
        // Where is optional; when it is absent, the matcher still has an option slot, built from
        // null.
        return Factory.CreateSfDcmFromMatcher(PrepareTypeMatcher(node.Name, ctxt), PrepareOptionTypeMatcher(true, node.Where.HasValue ? PrepareTypeMatcher(node.Where.Value, ctxt) : null));
    }
    public virtual IMatcher PrepareDcmFromClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmFromClause)xP;
        return Factory.CreateSfDcmFromClauseMatcher(PrepareTypeMatcher(node.Value, ctxt));
    }
    public virtual IMatcher PrepareDcmIfActionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmIfAction)xP;
        // Query is prepared before Call, matching the factory's parameter order.
        return Factory.CreateSfDcmIfActionMatcher(PrepareTypeMatcher(node.Query, ctxt), PrepareTypeMatcher(node.Call, ctxt));
    }
    public virtual IMatcher PrepareDcmLanguageMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmLanguage)xP;
        return Factory.CreateSfDcmLanguageMatcher(PrepareTypeMatcher(node.LanguageClause, ctxt));
    }
    public virtual IMatcher PrepareDcmMetricParametersMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmMetricParameters)xP;
        // Name, ColumnName and ColumnType are all required nodes, prepared in declaration order.
        return Factory.CreateSfDcmMetricParametersMatcher(PrepareTypeMatcher(node.Name, ctxt), PrepareTypeMatcher(node.ColumnName, ctxt), PrepareTypeMatcher(node.ColumnType, ctxt));
    }
    public virtual IMatcher PrepareDcmOnTableMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmOnTable)xP;
        return Factory.CreateSfDcmOnTableMatcher(PrepareTypeMatcher(node.Name, ctxt));
    }
    public virtual IMatcher PrepareDcmParametersMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmParameters)xP;
        return Factory.CreateSfDcmParametersMatcher(PrepareTypeMatcher(node.Parameters, ctxt));
    }
    public virtual IMatcher PrepareDcmRawBlockMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmRawBlock)xP;
        // Body is matched as one atom value between the Open and Close atoms, not as a parsed
        // child node.
        return Factory.CreateSfDcmRawBlockMatcher(PrepareAtomValueMatcher(node.Open, ctxt), PrepareAtomValueMatcher(node.Body, ctxt), PrepareAtomValueMatcher(node.Close, ctxt));
    }
    public virtual IMatcher PrepareDcmReturnsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmReturns)xP;
        return Factory.CreateSfDcmReturnsMatcher(PrepareTypeMatcher(node.ReturnsClause, ctxt));
    }
    public virtual IMatcher PrepareDcmSelectMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmSelect)xP;
        // List is required, and From is optional, taking the flag true.
        return Factory.CreateSfDcmSelectMatcher(PrepareTypeMatcher(node.List, ctxt), PrepareOptionTypeMatcher(true, node.From.HasValue ? PrepareTypeMatcher(node.From.Value, ctxt) : null));
    }
    public virtual IMatcher PrepareDcmSelectListMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmSelectList)xP;
        // Pointer is an optional atom and takes the flag false; Items is always matched as a
        // compound sequence, even when empty.
        return Factory.CreateSfDcmSelectListMatcher(PrepareOptionTypeMatcher(false, node.Pointer.HasValue ? PrepareAtomValueMatcher(node.Pointer.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(node.Items, ctxt));
    }
    public virtual IMatcher PrepareDcmSemanticDimensionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmSemanticDimension)xP;
        return Factory.CreateSfDcmSemanticDimensionMatcher(PrepareTypeMatcher(node.Name, ctxt), PrepareTypeMatcher(node.Source, ctxt));
    }
    public virtual IMatcher PrepareDcmSemanticDimensionsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmSemanticDimensions)xP;
        // Dimensions is the leading atom token, and Items holds the entries as one compound
        // sequence.
        return Factory.CreateSfDcmSemanticDimensionsMatcher(PrepareAtomValueMatcher(node.Dimensions, ctxt), PrepareCompoundSequenceTypeMatcher(node.Items, ctxt));
    }
    public virtual IMatcher PrepareDcmSemanticMetricMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmSemanticMetric)xP;
        // Function is an atom, while Name and Argument are full nodes.
        return Factory.CreateSfDcmSemanticMetricMatcher(PrepareTypeMatcher(node.Name, ctxt), PrepareAtomValueMatcher(node.Function, ctxt), PrepareTypeMatcher(node.Argument, ctxt));
    }
    public virtual IMatcher PrepareDcmSemanticMetricsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmSemanticMetrics)xP;
        // Same shape as the dimensions list: a leading atom followed by one compound sequence of
        // items.
        return Factory.CreateSfDcmSemanticMetricsMatcher(PrepareAtomValueMatcher(node.Metrics, ctxt), PrepareCompoundSequenceTypeMatcher(node.Items, ctxt));
    }
    public virtual IMatcher PrepareDcmSemanticRelationshipMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmSemanticRelationship)xP;
        // The five children are prepared in this order, and the left and right alias and column
        // pairs must keep the same positions in the factory call.
        return Factory.CreateSfDcmSemanticRelationshipMatcher(PrepareTypeMatcher(node.Name, ctxt), PrepareTypeMatcher(node.LeftAlias, ctxt), PrepareTypeMatcher(node.LeftColumn, ctxt), PrepareTypeMatcher(node.RightAlias, ctxt), PrepareTypeMatcher(node.RightColumn, ctxt));
    }
    public virtual IMatcher PrepareDcmSemanticRelationshipsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmSemanticRelationships)xP;
        // Relationships is the leading atom token, and Items holds the entries as one compound
        // sequence.
        return Factory.CreateSfDcmSemanticRelationshipsMatcher(PrepareAtomValueMatcher(node.Relationships, ctxt), PrepareCompoundSequenceTypeMatcher(node.Items, ctxt));
    }
    public virtual IMatcher PrepareDcmSemanticTableMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmSemanticTable)xP;
        // Alias, Source and KeyColumn are all required nodes.
        return Factory.CreateSfDcmSemanticTableMatcher(PrepareTypeMatcher(node.Alias, ctxt), PrepareTypeMatcher(node.Source, ctxt), PrepareTypeMatcher(node.KeyColumn, ctxt));
    }
    public virtual IMatcher PrepareDcmSemanticTablesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmSemanticTables)xP;
        // Unlike the dimensions, metrics and relationships lists, this node has no leading atom,
        // only the Entries sequence.
        return Factory.CreateSfDcmSemanticTablesMatcher(PrepareCompoundSequenceTypeMatcher(node.Entries, ctxt));
    }
    public virtual IMatcher PrepareDcmTableColumnMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmTableColumn)xP;
        // DefaultClause and Comment are optional nodes that each take the flag true, and either
        // one can be absent without affecting the other.
        return Factory.CreateSfDcmTableColumnMatcher(PrepareTypeMatcher(node.Name, ctxt), PrepareTypeMatcher(node.DataType, ctxt), PrepareOptionTypeMatcher(true, node.DefaultClause.HasValue ? PrepareTypeMatcher(node.DefaultClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, node.Comment.HasValue ? PrepareTypeMatcher(node.Comment.Value, ctxt) : null));
    }
    public virtual IMatcher PrepareDcmTableColumnsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var node = (SfDcmTableColumns)xP;
        // Columns is matched as one compound sequence of column nodes.
        return Factory.CreateSfDcmTableColumnsMatcher(PrepareCompoundSequenceTypeMatcher(node.Columns, ctxt));
    }
}
