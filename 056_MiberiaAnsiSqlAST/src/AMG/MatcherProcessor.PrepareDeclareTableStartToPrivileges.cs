/*
 * Converts parsed SQL nodes for table declarations, user-defined types, cursors and
 * grant/privilege clauses into matcher objects. Each method casts the incoming ICompound to its
 * concrete node type, prepares a child matcher for every field, and passes those children to the
 * matching factory method on Factory. Required single children go through PrepareTypeMatcher or
 * PrepareAtomValueMatcher, and lists go through PrepareCompoundSequenceTypeMatcher. Optional
 * fields go through PrepareOptionTypeMatcher, with null when absent, and two-way alternatives go
 * through PrepareChoiceTypeMatcher. The same IPrepareContext is passed unchanged into every child
 * call, so any state it carries is shared across the whole subtree, and every method is virtual so
 * a derived processor can override one node kind alone.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.AnsiSql.AST.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{

    /// <summary>
    /// All three prefix parts are optional, and each is wrapped in an option matcher. An absent
    /// part becomes PrepareOptionTypeMatcher(true, null). For example, with OrReplace absent but
    /// TableScope and IfNotExists present, the first option wraps null and the other two wrap
    /// prepared matchers. Throughout this file, true accompanies inner matchers from
    /// PrepareTypeMatcher, and false accompanies atom-valued inner matchers.
    /// </summary>
    public virtual IMatcher PrepareDeclareTableStartMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The direct cast throws InvalidCastException if a node of another type is routed here, so
        // the caller must pair each node kind with its own method.
        var n = (SqlDeclareTableStart)xP;

        // Arguments are positional, so their order must follow the factory's parameter list:
        // OrReplace, then TableScope, then IfNotExists.
        return Factory.CreateSqlDeclareTableStartMatcher(
            PrepareOptionTypeMatcher(true, n.OrReplace.HasValue ? PrepareTypeMatcher(n.OrReplace.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, n.TableScope.HasValue ? PrepareTypeMatcher(n.TableScope.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, n.IfNotExists.HasValue ? PrepareTypeMatcher(n.IfNotExists.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// The whole ColumnList collection is handed to PrepareCompoundSequenceTypeMatcher as one
    /// value. The factory therefore receives a single matcher for the list, not one per column.
    /// </summary>
    public virtual IMatcher PrepareIncludeColumnsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlIncludeColumns)xP;

        return Factory.CreateSqlIncludeColumnsMatcher(
            PrepareCompoundSequenceTypeMatcher(n.ColumnList, ctxt)
        );
    }

    /// <summary>
    /// This node carries only a keyword atom, prepared with PrepareAtomValueMatcher. The next two
    /// methods have the same shape and differ only in node type and factory method.
    /// </summary>
    public virtual IMatcher PrepareLikeClauseColumnDefaultOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlLikeClauseColumnDefaultOption)xP;

        return Factory.CreateSqlLikeClauseColumnDefaultOptionMatcher(
            PrepareAtomValueMatcher(n.Keyword, ctxt)
        );
    }

    /// <summary>
    /// Same shape as the column-default option above: a single keyword atom and nothing optional.
    /// </summary>
    public virtual IMatcher PrepareLikeClauseGenerationOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlLikeClauseGenerationOption)xP;

        return Factory.CreateSqlLikeClauseGenerationOptionMatcher(
            PrepareAtomValueMatcher(n.Keyword, ctxt)
        );
    }

    /// <summary>
    /// Same keyword-only shape, which gives the third like-clause option kind its own factory call.
    /// </summary>
    public virtual IMatcher PrepareLikeClauseIdentityOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlLikeClauseIdentityOption)xP;

        return Factory.CreateSqlLikeClauseIdentityOptionMatcher(
            PrepareAtomValueMatcher(n.Keyword, ctxt)
        );
    }

    /// <summary>
    /// The partition elements reach the factory as one sequence matcher built from n.Elements.
    /// </summary>
    public virtual IMatcher PreparePartitionByMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlPartitionBy)xP;

        return Factory.CreateSqlPartitionByMatcher(
            PrepareCompoundSequenceTypeMatcher(n.Elements, ctxt)
        );
    }

    /// <summary>
    /// The index name is required, the column list is a sequence and IncludeColumns is optional.
    /// When IncludeColumns is absent, the third argument wraps null rather than being omitted, so
    /// the factory always receives three matchers.
    /// </summary>
    public virtual IMatcher PrepareSecondaryIndexMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlSecondaryIndex)xP;

        return Factory.CreateSqlSecondaryIndexMatcher(
            PrepareTypeMatcher(n.IndexName, ctxt),
            PrepareCompoundSequenceTypeMatcher(n.ColumnList, ctxt),
            PrepareOptionTypeMatcher(true, n.IncludeColumns.HasValue ? PrepareTypeMatcher(n.IncludeColumns.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// The table elements become a single sequence matcher, so the factory call has exactly one
    /// argument.
    /// </summary>
    public virtual IMatcher PrepareTableElementListMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlTableElementList)xP;

        return Factory.CreateSqlTableElementListMatcher(
            PrepareCompoundSequenceTypeMatcher(n.TableElements, ctxt)
        );
    }

    /// <summary>
    /// The source table is prepared as a single required child, and its option list is prepared as
    /// a sequence; both are passed in that order.
    /// </summary>
    public virtual IMatcher PrepareTableLikeClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlTableLikeClause)xP;

        return Factory.CreateSqlTableLikeClauseMatcher(
            PrepareTypeMatcher(n.SourceTable, ctxt),
            PrepareCompoundSequenceTypeMatcher(n.LikeClauseOptions, ctxt)
        );
    }

    /// <summary>
    /// The optional PeriodBeginEnd sits between the required specification and the column sequence.
    /// Keeping this order matters because the factory takes its arguments positionally.
    /// </summary>
    public virtual IMatcher PrepareTablePeriodDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlTablePeriodDefinition)xP;

        return Factory.CreateSqlTablePeriodDefinitionMatcher(
            PrepareTypeMatcher(n.PeriodSpecification, ctxt),
            PrepareOptionTypeMatcher(true, n.PeriodBeginEnd.HasValue ? PrepareTypeMatcher(n.PeriodBeginEnd.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher(n.PeriodColumnList, ctxt)
        );
    }

    /// <summary>
    /// Keyword is an optional atom, so it uses false with PrepareAtomValueMatcher. TemporaryKeyword
    /// is always present and is prepared directly.
    /// </summary>
    public virtual IMatcher PrepareTemporaryScopeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlTemporaryScope)xP;

        return Factory.CreateSqlTemporaryScopeMatcher(
            PrepareOptionTypeMatcher(false, n.Keyword.HasValue ? PrepareAtomValueMatcher(n.Keyword.Value, ctxt) : null),
            PrepareAtomValueMatcher(n.TemporaryKeyword, ctxt)
        );
    }

    /// <summary>
    /// This node has no child fields, so the factory is called with no arguments. The cast above
    /// still fails for any other node type.
    /// </summary>
    public virtual IMatcher PrepareWithSystemVersioningMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlWithSystemVersioning)xP;

        return Factory.CreateSqlWithSystemVersioningMatcher(
        );
    }

    /// <summary>
    /// TypeStart and TypeName are required and the body is optional. For a type declared without a
    /// body, the third argument is an option matcher over null.
    /// </summary>
    public virtual IMatcher PrepareCreateTypeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlCreateType)xP;

        return Factory.CreateSqlCreateTypeMatcher(
            PrepareTypeMatcher(n.TypeStart, ctxt),
            PrepareTypeMatcher(n.TypeName, ctxt),
            PrepareOptionTypeMatcher(true, n.CreateTypeBody.HasValue ? PrepareTypeMatcher(n.CreateTypeBody.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// All three parts of the body are optional. A body with none of them present still yields
    /// three option matchers, each wrapping null.
    /// </summary>
    public virtual IMatcher PrepareCreateTypeBodyMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlCreateTypeBody)xP;

        return Factory.CreateSqlCreateTypeBodyMatcher(
            PrepareOptionTypeMatcher(true, n.SubtypeClause.HasValue ? PrepareTypeMatcher(n.SubtypeClause.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, n.TypeDefinition.HasValue ? PrepareTypeMatcher(n.TypeDefinition.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, n.OptionList.HasValue ? PrepareTypeMatcher(n.OptionList.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// The definition body is a single required child, prepared by PrepareTypeMatcher and passed
    /// straight through.
    /// </summary>
    public virtual IMatcher PrepareCreateTypeDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlCreateTypeDefinition)xP;

        return Factory.CreateSqlCreateTypeDefinitionMatcher(
            PrepareTypeMatcher(n.DefinitionBody, ctxt)
        );
    }

    /// <summary>
    /// Only the branch selected by Kind is prepared, and the numeric Kind travels with it so the
    /// choice matcher knows which alternative it holds. When Kind is Value1, Value1 is prepared.
    /// Any other Kind falls to the else branch and prepares Value2.
    /// </summary>
    public virtual IMatcher PrepareCreateTypeElementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlCreateTypeElement)xP;

        return Factory.CreateSqlCreateTypeElementMatcher(
            PrepareChoiceTypeMatcher((int)n.TypeElement.Kind, n.TypeElement.Kind == ChoiceKind.Value1 ? PrepareTypeMatcher(n.TypeElement.Value1, ctxt) : PrepareTypeMatcher(n.TypeElement.Value2, ctxt))
        );
    }

    /// <summary>
    /// The elements list is prepared as one sequence matcher.
    /// </summary>
    public virtual IMatcher PrepareCreateTypeElementListMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlCreateTypeElementList)xP;

        return Factory.CreateSqlCreateTypeElementListMatcher(
            PrepareCompoundSequenceTypeMatcher(n.Elements, ctxt)
        );
    }

    /// <summary>
    /// Not is an optional atom, so it is passed with false. TypeOption is a required atom that
    /// follows it.
    /// </summary>
    public virtual IMatcher PrepareCreateTypeOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlCreateTypeOption)xP;

        return Factory.CreateSqlCreateTypeOptionMatcher(
            PrepareOptionTypeMatcher(false, n.Not.HasValue ? PrepareAtomValueMatcher(n.Not.Value, ctxt) : null),
            PrepareAtomValueMatcher(n.TypeOption, ctxt)
        );
    }

    /// <summary>
    /// The option list collection is prepared as a single sequence matcher.
    /// </summary>
    public virtual IMatcher PrepareCreateTypeOptionListMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlCreateTypeOptionList)xP;

        return Factory.CreateSqlCreateTypeOptionListMatcher(
            PrepareCompoundSequenceTypeMatcher(n.Options, ctxt)
        );
    }

    /// <summary>
    /// Type is the only field of this node, prepared as a required child.
    /// </summary>
    public virtual IMatcher PrepareCreateTypePredefinedDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlCreateTypePredefinedDefinition)xP;

        return Factory.CreateSqlCreateTypePredefinedDefinitionMatcher(
            PrepareTypeMatcher(n.Type, ctxt)
        );
    }

    /// <summary>
    /// The StartOptions sequence comes before the required Type atom, matching the factory's
    /// parameter order.
    /// </summary>
    public virtual IMatcher PrepareCreateTypeStartMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlCreateTypeStart)xP;

        return Factory.CreateSqlCreateTypeStartMatcher(
            PrepareCompoundSequenceTypeMatcher(n.StartOptions, ctxt),
            PrepareAtomValueMatcher(n.Type, ctxt)
        );
    }

    /// <summary>
    /// SuperType is the single required child of the subtype clause.
    /// </summary>
    public virtual IMatcher PrepareCreateTypeSubtypeClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlCreateTypeSubtypeClause)xP;

        return Factory.CreateSqlCreateTypeSubtypeClauseMatcher(
            PrepareTypeMatcher(n.SuperType, ctxt)
        );
    }

    /// <summary>
    /// The query expression is wrapped as the single child of the view matcher.
    /// </summary>
    public virtual IMatcher PrepareViewQueryExpressionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlViewQueryExpression)xP;

        return Factory.CreateSqlViewQueryExpressionMatcher(
            PrepareTypeMatcher(n.QueryExpression, ctxt)
        );
    }

    /// <summary>
    /// This factory takes six positional arguments mixing two kinds of option. Declare and For are
    /// atom options passed with false, while CursorProperties, SetQueryOrName and
    /// UpdatabilityClause are node options passed with true. CursorName is the only required field.
    /// Reordering these would hand matchers to the wrong factory parameters.
    /// </summary>
    public virtual IMatcher PrepareCursorDeclareMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlCursorDeclare)xP;

        return
            Factory.CreateSqlCursorDeclareMatcher(
                PrepareOptionTypeMatcher(false, n.Declare.HasValue ? PrepareAtomValueMatcher(n.Declare.Value, ctxt) : null),
                PrepareTypeMatcher(n.CursorName, ctxt),
                PrepareOptionTypeMatcher(true, n.CursorProperties.HasValue ? PrepareTypeMatcher(n.CursorProperties.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false, n.For.HasValue ? PrepareAtomValueMatcher(n.For.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, n.SetQueryOrName.HasValue ? PrepareTypeMatcher(n.SetQueryOrName.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, n.UpdatabilityClause.HasValue ? PrepareTypeMatcher(n.UpdatabilityClause.Value, ctxt) : null)
            );
    }

    /// <summary>
    /// Hold markers have no fields, so both this method and the next call their factories with no
    /// arguments.
    /// </summary>
    public virtual IMatcher PrepareWithHoldMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlWithHold)xP;

        return Factory.CreateSqlWithHoldMatcher(
        );
    }

    public virtual IMatcher PrepareWithoutHoldMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlWithoutHold)xP;

        return Factory.CreateSqlWithoutHoldMatcher(
        );
    }

    /// <summary>
    /// Direction is optional and comes before the required cursor name. A move without a direction
    /// gets an option matcher over null in the first position.
    /// </summary>
    public virtual IMatcher PrepareCursorMoveStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlCursorMoveStatement)xP;

        return Factory.CreateSqlCursorMoveStatementMatcher(
            PrepareOptionTypeMatcher(true, n.Direction.HasValue ? PrepareTypeMatcher(n.Direction.Value, ctxt) : null),
            PrepareTypeMatcher(n.CursorName, ctxt)
        );
    }

    /// <summary>
    /// Sensitivity and Scrollability are each optional node children, followed by the CursorOptions
    /// sequence.
    /// </summary>
    public virtual IMatcher PrepareCursorPropertiesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlCursorProperties)xP;

        return Factory.CreateSqlCursorPropertiesMatcher(
            PrepareOptionTypeMatcher(true, n.Sensitivity.HasValue ? PrepareTypeMatcher(n.Sensitivity.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, n.Scrollability.HasValue ? PrepareTypeMatcher(n.Scrollability.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher(n.CursorOptions, ctxt)
        );
    }

    /// <summary>
    /// The return markers, like the hold markers, carry no fields and produce argument-less
    /// matchers.
    /// </summary>
    public virtual IMatcher PrepareWithReturnMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlWithReturn)xP;

        return Factory.CreateSqlWithReturnMatcher(
        );
    }

    public virtual IMatcher PrepareWithoutReturnMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlWithoutReturn)xP;

        return Factory.CreateSqlWithoutReturnMatcher(
        );
    }

    /// <summary>
    /// No is the only field and is an optional atom. A scrollability node without it yields an
    /// option matcher over null.
    /// </summary>
    public virtual IMatcher PrepareCursorScrollabilityMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlCursorScrollability)xP;

        return Factory.CreateSqlCursorScrollabilityMatcher(
            PrepareOptionTypeMatcher(false, n.No.HasValue ? PrepareAtomValueMatcher(n.No.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// The three sensitivity variants that start here each have no fields. They are told apart only
    /// by which factory method builds their matcher.
    /// </summary>
    public virtual IMatcher PrepareSensitiveCursorMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlSensitiveCursor)xP;

        return Factory.CreateSqlSensitiveCursorMatcher(
        );
    }

    public virtual IMatcher PrepareInsensitiveCursorMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlInsensitiveCursor)xP;

        return Factory.CreateSqlInsensitiveCursorMatcher(
        );
    }

    public virtual IMatcher PrepareAsensitiveCursorMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlAsensitiveCursor)xP;

        return Factory.CreateSqlAsensitiveCursorMatcher(
        );
    }

    /// <summary>
    /// Same choice pattern as the type element: the numeric Kind is passed along, Value1 is
    /// prepared only when Kind is Value1, and Value2 is prepared otherwise.
    /// </summary>
    public virtual IMatcher PrepareCursorSetQueryOrNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlCursorSetQueryOrName)xP;

        return Factory.CreateSqlCursorSetQueryOrNameMatcher(
            PrepareChoiceTypeMatcher((int)n.Expr.Kind, n.Expr.Kind == ChoiceKind.Value1 ? PrepareTypeMatcher(n.Expr.Value1, ctxt) : PrepareTypeMatcher(n.Expr.Value2, ctxt))
        );
    }

    /// <summary>
    /// The cursor name is required and Using is optional. An OPEN without Using passes an option
    /// matcher over null as the second argument.
    /// </summary>
    public virtual IMatcher PrepareOpenStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlOpenStatement)xP;

        return Factory.CreateSqlOpenStatementMatcher(
            PrepareTypeMatcher(n.CursorName, ctxt),
            PrepareOptionTypeMatcher(true, n.Using.HasValue ? PrepareTypeMatcher(n.Using.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// The keyword atom is required and the name list is optional, so only the name list can be
    /// absent.
    /// </summary>
    public virtual IMatcher PrepareActionKeywordValueMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlActionKeywordValue)xP;

        return Factory.CreateSqlActionKeywordValueMatcher(
            PrepareAtomValueMatcher(n.Keyword, ctxt),
            PrepareOptionTypeMatcher(true, n.NameList.HasValue ? PrepareTypeMatcher(n.NameList.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// The action collection becomes one sequence matcher.
    /// </summary>
    public virtual IMatcher PrepareActionPrivilegesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlActionPrivileges)xP;

        return Factory.CreateSqlActionPrivilegesMatcher(
            PrepareCompoundSequenceTypeMatcher(n.Action, ctxt)
        );
    }

    /// <summary>
    /// The method list collection becomes one sequence matcher.
    /// </summary>
    public virtual IMatcher PrepareActionSelectMethodListMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlActionSelectMethodList)xP;

        return Factory.CreateSqlActionSelectMethodListMatcher(
            PrepareCompoundSequenceTypeMatcher(n.MethodList, ctxt)
        );
    }

    /// <summary>
    /// This node has no fields, and the factory receives no arguments.
    /// </summary>
    public virtual IMatcher PrepareAdminOptionForMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlAdminOptionFor)xP;

        return Factory.CreateSqlAdminOptionForMatcher(
        );
    }

    /// <summary>
    /// Privileges is an optional atom passed with false. The node may therefore produce an option
    /// matcher over null.
    /// </summary>
    public virtual IMatcher PrepareAllPrivilegesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlAllPrivileges)xP;

        return Factory.CreateSqlAllPrivilegesMatcher(
            PrepareOptionTypeMatcher(false, n.Privileges.HasValue ? PrepareAtomValueMatcher(n.Privileges.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// Object is the single required child.
    /// </summary>
    public virtual IMatcher PrepareAllSchemaPrivilegesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlAllSchemaPrivileges)xP;

        return Factory.CreateSqlAllSchemaPrivilegesMatcher(
            PrepareTypeMatcher(n.Object, ctxt)
        );
    }

    /// <summary>
    /// CharacterSet is the single required child.
    /// </summary>
    public virtual IMatcher PrepareCharacterSetPrivilegesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlCharacterSetPrivileges)xP;

        return Factory.CreateSqlCharacterSetPrivilegesMatcher(
            PrepareTypeMatcher(n.CharacterSet, ctxt)
        );
    }

    /// <summary>
    /// The data type list collection is prepared as one sequence.
    /// </summary>
    public virtual IMatcher PrepareDataTypeListMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlDataTypeList)xP;

        return Factory.CreateSqlDataTypeListMatcher(
            PrepareCompoundSequenceTypeMatcher(n.DataTypeList, ctxt)
        );
    }

    /// <summary>
    /// This method and the next have the same shape: one required Grantor child. They are kept
    /// apart by node type and factory method.
    /// </summary>
    public virtual IMatcher PrepareGrantedByDefaultOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlGrantedByDefaultOption)xP;

        return Factory.CreateSqlGrantedByDefaultOptionMatcher(
            PrepareTypeMatcher(n.Grantor, ctxt)
        );
    }

    public virtual IMatcher PrepareGrantedByGrantorMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlGrantedByGrantor)xP;

        return Factory.CreateSqlGrantedByGrantorMatcher(
            PrepareTypeMatcher(n.Grantor, ctxt)
        );
    }

    /// <summary>
    /// Like the admin-option marker, this node carries no fields.
    /// </summary>
    public virtual IMatcher PrepareGrantOptionForMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlGrantOptionFor)xP;

        return Factory.CreateSqlGrantOptionForMatcher(
        );
    }

    /// <summary>
    /// FromTo is an atom placed between the Privileges child and the two sequences. Role and
    /// Options are each prepared as a whole collection, giving the factory four matchers in this
    /// order.
    /// </summary>
    public virtual IMatcher PrepareGrantStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlGrantStatement)xP;

        return Factory.CreateSqlGrantStatementMatcher(
            PrepareTypeMatcher(n.Privileges, ctxt),
            PrepareAtomValueMatcher(n.FromTo, ctxt),
            PrepareCompoundSequenceTypeMatcher(n.Role, ctxt),
            PrepareCompoundSequenceTypeMatcher(n.Options, ctxt)
        );
    }

    /// <summary>
    /// A keyword atom is paired with the prepared object name, and the keyword comes first.
    /// </summary>
    public virtual IMatcher PrepareObjectNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlObjectName)xP;

        return Factory.CreateSqlObjectNameMatcher(
            PrepareAtomValueMatcher(n.Keyword, ctxt),
            PrepareTypeMatcher(n.ObjectName, ctxt)
        );
    }

    public virtual IMatcher PrepareObjectPrivilegeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlObjectPrivilege)xP;

        return Factory.CreateSqlObjectPrivilegeMatcher(
            PrepareAtomValueMatcher(n.Keyword, ctxt)
        );
    }

    /// <summary>
    /// Object is required, and Names is prepared as a sequence after it.
    /// </summary>
    public virtual IMatcher PreparePrivilegedObjectMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlPrivilegedObject)xP;

        return Factory.CreateSqlPrivilegedObjectMatcher(
            PrepareTypeMatcher(n.Object, ctxt),
            PrepareCompoundSequenceTypeMatcher(n.Names, ctxt)
        );
    }

    /// <summary>
    /// The object names collection becomes one sequence matcher.
    /// </summary>
    public virtual IMatcher PreparePrivilegedObjectNamesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlPrivilegedObjectNames)xP;

        return Factory.CreateSqlPrivilegedObjectNamesMatcher(
            PrepareCompoundSequenceTypeMatcher(n.ObjectNames, ctxt)
        );
    }

    /// <summary>
    /// Both children are required and are prepared with PrepareTypeMatcher in the order
    /// PrivilegesNode, then ObjectName.
    /// </summary>
    public virtual IMatcher PreparePrivilegesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var n = (SqlPrivileges)xP;

        return Factory.CreateSqlPrivilegesMatcher(
            PrepareTypeMatcher(n.PrivilegesNode, ctxt),
            PrepareTypeMatcher(n.ObjectName, ctxt)
        );
    }
}
