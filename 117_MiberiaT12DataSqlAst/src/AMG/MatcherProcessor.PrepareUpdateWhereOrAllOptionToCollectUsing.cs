/*
 * Builds matcher objects from typed syntax-tree nodes for one group of dialect-specific statement
 * and clause kinds, with one virtual method per node kind that takes a generic compound and a
 * prepare context. Each method casts the compound to its concrete node type and turns any children
 * into sub-matchers through the shared helpers PrepareTypeMatcher, PrepareAtomValueMatcher,
 * PrepareOptionTypeMatcher, PrepareChoiceTypeMatcher and PrepareCompoundSequenceTypeMatcher. It
 * then passes the results positionally to the matching Factory creation method. The same context
 * object is threaded into every recursive call, and C# evaluates arguments left to right, so
 * children are prepared in the order the factory call lists them.
 */
namespace Miberia.T12Data.Sql.Ast.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    /// <summary>
    /// Wraps a two-way choice by passing the kind number as an int together with one sub-matcher
    /// for whichever branch is set. Kind 1 means the compound branch Value1, which is prepared
    /// recursively, while any other kind treats Value2 as an atom. For example, a node with Kind 2
    /// yields PrepareChoiceTypeMatcher(2, atom matcher of Value2), and Value1 is never read.
    /// </summary>
    public virtual IMatcher PrepareUpdateWhereOrAllOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The hard cast assumes the caller matched xP to this node kind. Any other compound makes
        // it throw InvalidCastException, and the same holds for the cast at the top of every
        // method below.
        var typedNode = (TdUpdateWhereOrAllOption)xP;
        return Factory.CreateTdUpdateWhereOrAllOptionMatcher(
            PrepareChoiceTypeMatcher(
                (int)typedNode.WhereOrAll.Kind,
                typedNode.WhereOrAll.Kind == 1
                    ? PrepareTypeMatcher(typedNode.WhereOrAll.Value1, ctxt)
                    : PrepareAtomValueMatcher((Atom)typedNode.WhereOrAll.Value2, ctxt)
            )
        );
    }

    /// <summary>
    /// The factory call takes no arguments, so nothing from the node's contents reaches the
    /// resulting matcher.
    /// </summary>
    public virtual IMatcher PrepareUpdKeywordStartMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdUpdKeywordStart)xP;
        return Factory.CreateTdUpdKeywordStartMatcher();
    }

    /// <summary>
    /// Each optional keyword atom (With, No, Check, Option_) becomes an option matcher flagged
    /// false, with null passed for an absent keyword. In this class the flag is true only when the
    /// optional child is a compound prepared by PrepareTypeMatcher. For example, With present and
    /// No absent gives PrepareOptionTypeMatcher(false, atomMatcher) followed by
    /// PrepareOptionTypeMatcher(false, null). The referenced table and the trailing options
    /// sequence are required and always prepared.
    /// </summary>
    public virtual IMatcher PrepareBatchReferencesSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdBatchReferencesSpecification)xP;
        return Factory.CreateTdBatchReferencesSpecificationMatcher(
            PrepareOptionTypeMatcher(false, typedNode.With.HasValue ? PrepareAtomValueMatcher(typedNode.With.Value, ctxt) : null),
            PrepareOptionTypeMatcher(false, typedNode.No.HasValue ? PrepareAtomValueMatcher(typedNode.No.Value, ctxt) : null),
            PrepareOptionTypeMatcher(false, typedNode.Check.HasValue ? PrepareAtomValueMatcher(typedNode.Check.Value, ctxt) : null),
            PrepareOptionTypeMatcher(false, typedNode.Option_.HasValue ? PrepareAtomValueMatcher(typedNode.Option_.Value, ctxt) : null),
            PrepareTypeMatcher(typedNode.ReferencedTableAndColumns, ctxt),
            PrepareCompoundSequenceTypeMatcher(typedNode.Options, ctxt)
        );
    }

    /// <summary>
    /// The optional prefix and the USING part are compound options (flag true) and are prepared
    /// only when present. The ON expression and the alias clause are always prepared. The argument
    /// order must match the factory's parameter order, because swapping two IMatcher arguments
    /// would still compile.
    /// </summary>
    public virtual IMatcher PrepareJsonKeysTableOperatorMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdJsonKeysTableOperator)xP;
        return Factory.CreateTdJsonKeysTableOperatorMatcher(
            PrepareOptionTypeMatcher(true, typedNode.TdSysfnlibDot.HasValue ? PrepareTypeMatcher(typedNode.TdSysfnlibDot.Value, ctxt) : null),
            PrepareTypeMatcher(typedNode.OnExpression, ctxt),
            PrepareOptionTypeMatcher(true, typedNode.UsingNameValues.HasValue ? PrepareTypeMatcher(typedNode.UsingNameValues.Value, ctxt) : null),
            PrepareTypeMatcher(typedNode.AsClause, ctxt)
        );
    }

    /// <summary>
    /// The pairs go to the sequence helper as one collection, so this method does no looping over
    /// individual pairs itself.
    /// </summary>
    public virtual IMatcher PrepareJsonKeysUsingClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdJsonKeysUsingClause)xP;
        return Factory.CreateTdJsonKeysUsingClauseMatcher(
            PrepareCompoundSequenceTypeMatcher(typedNode.NameValuePairs, ctxt)
        );
    }

    /// <summary>
    /// The name is a compound node prepared recursively, whereas the value is a leaf atom and goes
    /// through the atom helper instead.
    /// </summary>
    public virtual IMatcher PrepareNameValuePairMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdNameValuePair)xP;
        return Factory.CreateTdNameValuePairMatcher(
            PrepareTypeMatcher(typedNode.Name, ctxt),
            PrepareAtomValueMatcher(typedNode.Value, ctxt)
        );
    }

    /// <summary>
    /// Has the same shape and option flags as the JSON keys operator above, except that its second
    /// required child is an ON clause node rather than an expression.
    /// </summary>
    public virtual IMatcher PrepareJsonPublishTableOperatorMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdJsonPublishTableOperator)xP;
        return Factory.CreateTdJsonPublishTableOperatorMatcher(
            PrepareOptionTypeMatcher(true, typedNode.TdSysfnlibDot.HasValue ? PrepareTypeMatcher(typedNode.TdSysfnlibDot.Value, ctxt) : null),
            PrepareTypeMatcher(typedNode.OnClause, ctxt),
            PrepareOptionTypeMatcher(true, typedNode.UsingNameValues.HasValue ? PrepareTypeMatcher(typedNode.UsingNameValues.Value, ctxt) : null),
            PrepareTypeMatcher(typedNode.AsClause, ctxt)
        );
    }

    /// <summary>
    /// All three parts are optional. Message is an atom (flag false), while the FROM and WHERE
    /// parts are compounds (flag true). An abort with none of them set yields three option
    /// matchers, each carrying null.
    /// </summary>
    public virtual IMatcher PrepareAbortMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdAbort)xP;
        return Factory.CreateTdAbortMatcher(
            PrepareOptionTypeMatcher(false, typedNode.Message.HasValue ? PrepareAtomValueMatcher(typedNode.Message.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, typedNode.FromOption.HasValue ? PrepareTypeMatcher(typedNode.FromOption.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, typedNode.Where.HasValue ? PrepareTypeMatcher(typedNode.Where.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// Has a single required compound child, which is prepared recursively and passed straight to
    /// the factory.
    /// </summary>
    public virtual IMatcher PrepareAddConstantMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdAddConstant)xP;
        return Factory.CreateTdAddConstantMatcher(
            PrepareTypeMatcher(typedNode.Constant, ctxt)
        );
    }

    /// <summary>
    /// The factory call takes no arguments, so only the node kind selects this matcher.
    /// </summary>
    public virtual IMatcher PrepareAllButMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdAllBut)xP;
        return Factory.CreateTdAllButMatcher();
    }

    /// <summary>
    /// Both the index name and the map option are required children, and both are prepared
    /// recursively.
    /// </summary>
    public virtual IMatcher PrepareAlterHashIndexMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdAlterHashIndex)xP;
        return Factory.CreateTdAlterHashIndexMatcher(
            PrepareTypeMatcher(typedNode.IndexName, ctxt),
            PrepareTypeMatcher(typedNode.MapOption, ctxt)
        );
    }

    /// <summary>
    /// Has the same two-argument shape as the hash index variant, but calls a separate factory
    /// method.
    /// </summary>
    public virtual IMatcher PrepareAlterJoinIndexMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdAlterJoinIndex)xP;
        return Factory.CreateTdAlterJoinIndexMatcher(
            PrepareTypeMatcher(typedNode.Name, ctxt),
            PrepareTypeMatcher(typedNode.MapOption, ctxt)
        );
    }

    /// <summary>
    /// Has the same name-plus-map-option shape again, built through its own factory method.
    /// </summary>
    public virtual IMatcher PrepareAlterTableMapColocationMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdAlterTableMapColocation)xP;
        return Factory.CreateTdAlterTableMapColocationMatcher(
            PrepareTypeMatcher(typedNode.Name, ctxt),
            PrepareTypeMatcher(typedNode.MapOption, ctxt)
        );
    }

    /// <summary>
    /// The optional With atom and the optional compound WithValue are checked independently. A node
    /// with WithValue present and With absent is therefore passed on as it is, not rejected here.
    /// </summary>
    public virtual IMatcher PrepareAlterTableToCurrentMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdAlterTableToCurrent)xP;
        return Factory.CreateTdAlterTableToCurrentMatcher(
            PrepareTypeMatcher(typedNode.Name, ctxt),
            PrepareOptionTypeMatcher(false, typedNode.With.HasValue ? PrepareAtomValueMatcher(typedNode.With.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, typedNode.WithValue.HasValue ? PrepareTypeMatcher(typedNode.WithValue.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// The factory call takes no arguments and reads nothing from the node.
    /// </summary>
    public virtual IMatcher PrepareAlterTableWithDeleteMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdAlterTableWithDelete)xP;
        return Factory.CreateTdAlterTableWithDeleteMatcher();
    }

    /// <summary>
    /// The Into keyword is an optional atom, whereas the save table name is a required compound.
    /// </summary>
    public virtual IMatcher PrepareAlterTableWithInsertMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdAlterTableWithInsert)xP;
        return Factory.CreateTdAlterTableWithInsertMatcher(
            PrepareOptionTypeMatcher(false, typedNode.Into.HasValue ? PrepareAtomValueMatcher(typedNode.Into.Value, ctxt) : null),
            PrepareTypeMatcher(typedNode.SaveTableName, ctxt)
        );
    }

    /// <summary>
    /// Only the name is required. An absent action gives PrepareOptionTypeMatcher(true, null).
    /// </summary>
    public virtual IMatcher PrepareAlterZoneMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdAlterZone)xP;
        return Factory.CreateTdAlterZoneMatcher(
            PrepareTypeMatcher(typedNode.Name, ctxt),
            PrepareOptionTypeMatcher(true, typedNode.AlterAction.HasValue ? PrepareTypeMatcher(typedNode.AlterAction.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// Action is a plain atom here rather than a choice node, so its matcher goes to the factory
    /// directly, ahead of the required zone root compound.
    /// </summary>
    public virtual IMatcher PrepareAlterZoneActionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdAlterZoneAction)xP;
        return Factory.CreateTdAlterZoneActionMatcher(
            PrepareAtomValueMatcher(typedNode.Action, ctxt),
            PrepareTypeMatcher(typedNode.ZoneRoot, ctxt)
        );
    }

    /// <summary>
    /// Aas is an optional atom, Name is always prepared, and ColumnNameList is an optional
    /// compound, in that positional order.
    /// </summary>
    public virtual IMatcher PrepareAsClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdAsClause)xP;
        return Factory.CreateTdAsClauseMatcher(
            PrepareOptionTypeMatcher(false, typedNode.Aas.HasValue ? PrepareAtomValueMatcher(typedNode.Aas.Value, ctxt) : null),
            PrepareTypeMatcher(typedNode.Name, ctxt),
            PrepareOptionTypeMatcher(true, typedNode.ColumnNameList.HasValue ? PrepareTypeMatcher(typedNode.ColumnNameList.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// The data type is required, while the attribute is an optional compound that is prepared only
    /// when present.
    /// </summary>
    public virtual IMatcher PrepareAsDataTypeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdAsDataType)xP;
        return Factory.CreateTdAsDataTypeMatcher(
            PrepareTypeMatcher(typedNode.DataType, ctxt),
            PrepareOptionTypeMatcher(true, typedNode.DataTypeAttribute.HasValue ? PrepareTypeMatcher(typedNode.DataTypeAttribute.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// Follows the same choice pattern as the update option method: kind 1 recurses into Value1,
    /// and any other kind casts Value2 to Atom.
    /// </summary>
    public virtual IMatcher PrepareAsDeferredLocatorMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdAsDeferredLocator)xP;
        return Factory.CreateTdAsDeferredLocatorMatcher(
            PrepareChoiceTypeMatcher(
                (int)typedNode.DeferredOrLocator.Kind,
                typedNode.DeferredOrLocator.Kind == 1
                    ? PrepareTypeMatcher(typedNode.DeferredOrLocator.Value1, ctxt)
                    : PrepareAtomValueMatcher((Atom)typedNode.DeferredOrLocator.Value2, ctxt)
            )
        );
    }

    /// <summary>
    /// Left is prepared before Right, because arguments are evaluated left to right. Both sides
    /// share ctxt and go through the same recursive helper.
    /// </summary>
    public virtual IMatcher PrepareAssignmentStatMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdAssignmentStat)xP;
        return Factory.CreateTdAssignmentStatMatcher(
            PrepareTypeMatcher(typedNode.Left, ctxt),
            PrepareTypeMatcher(typedNode.Right, ctxt)
        );
    }

    /// <summary>
    /// The number is a leaf atom, so no recursion into children happens.
    /// </summary>
    public virtual IMatcher PrepareAssignNumberMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdAssignNumber)xP;
        return Factory.CreateTdAssignNumberMatcher(
            PrepareAtomValueMatcher(typedNode.Number, ctxt)
        );
    }

    /// <summary>
    /// Identifier is prepared as a compound node, not as an atom.
    /// </summary>
    public virtual IMatcher PrepareAtNameExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdAtNameExpr)xP;
        return Factory.CreateTdAtNameExprMatcher(
            PrepareTypeMatcher(typedNode.Identifier, ctxt)
        );
    }

    /// <summary>
    /// The only child is the optional No atom. When it is absent, this becomes
    /// PrepareOptionTypeMatcher(false, null).
    /// </summary>
    public virtual IMatcher PrepareAutoCompressMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdAutoCompress)xP;
        return Factory.CreateTdAutoCompressMatcher(
            PrepareOptionTypeMatcher(false, typedNode.No.HasValue ? PrepareAtomValueMatcher(typedNode.No.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// The whole statements list goes to the sequence helper.
    /// </summary>
    public virtual IMatcher PrepareBeginEndRequestMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdBeginEndRequest)xP;
        return Factory.CreateTdBeginEndRequestMatcher(
            PrepareCompoundSequenceTypeMatcher(typedNode.Statements, ctxt)
        );
    }

    /// <summary>
    /// The factory call takes no arguments and reads nothing from the node.
    /// </summary>
    public virtual IMatcher PrepareBTMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdBT)xP;
        return Factory.CreateTdBTMatcher();
    }

    /// <summary>
    /// The index column list is a single required compound.
    /// </summary>
    public virtual IMatcher PrepareByMultipleColumnsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdByMultipleColumns)xP;
        return Factory.CreateTdByMultipleColumnsMatcher(
            PrepareTypeMatcher(typedNode.IndexColumns, ctxt)
        );
    }

    /// <summary>
    /// The conditional expressions are passed as a sequence, followed by an optional compound that
    /// is prepared only when NoCaseUnknown has a value.
    /// </summary>
    public virtual IMatcher PrepareCaseNMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdCaseN)xP;
        return Factory.CreateTdCaseNMatcher(
            PrepareCompoundSequenceTypeMatcher(typedNode.ConditionalExpressions, ctxt),
            PrepareOptionTypeMatcher(true, typedNode.NoCaseUnknown.HasValue ? PrepareTypeMatcher(typedNode.NoCaseUnknown.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// A required target type is followed by a sequence of column attributes.
    /// </summary>
    public virtual IMatcher PrepareCastTargetTypeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdCastTargetType)xP;
        return Factory.CreateTdCastTargetTypeMatcher(
            PrepareTypeMatcher(typedNode.TypeTarget, ctxt),
            PrepareCompoundSequenceTypeMatcher(typedNode.ColumnAttributes, ctxt)
        );
    }

    /// <summary>
    /// The optional character set atom comes before the required literal atom. Both are atoms, so
    /// both use PrepareAtomValueMatcher.
    /// </summary>
    public virtual IMatcher PrepareCharacterStringLiteralMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdCharacterStringLiteral)xP;
        return Factory.CreateTdCharacterStringLiteralMatcher(
            PrepareOptionTypeMatcher(false, typedNode.CharacterSet.HasValue ? PrepareAtomValueMatcher(typedNode.CharacterSet.Value, ctxt) : null),
            PrepareAtomValueMatcher(typedNode.Literal, ctxt)
        );
    }

    /// <summary>
    /// The factory call takes no arguments and reads nothing from the node.
    /// </summary>
    public virtual IMatcher PrepareCircumflexOperatorMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdCircumflexOperator)xP;
        return Factory.CreateTdCircumflexOperatorMatcher();
    }

    /// <summary>
    /// The factory call takes no arguments and reads nothing from the node.
    /// </summary>
    public virtual IMatcher PrepareCMMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdCM)xP;
        return Factory.CreateTdCMMatcher();
    }

    /// <summary>
    /// Takes seven positional arguments, mixing optional atoms, optional compounds, required
    /// compounds and two separate sequences. CollectStat comes before the required
    /// CollectOnTemporary child and CollectStat2 comes after it. Because both sequence arguments
    /// have the same type, swapping them would compile without any error, so the order must track
    /// the factory parameters.
    /// </summary>
    public virtual IMatcher PrepareCollectMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdCollect)xP;
        return Factory.CreateTdCollectMatcher(
            PrepareOptionTypeMatcher(false, typedNode.Summary.HasValue ? PrepareAtomValueMatcher(typedNode.Summary.Value, ctxt) : null),
            PrepareTypeMatcher(typedNode.Statistics, ctxt),
            PrepareOptionTypeMatcher(true, typedNode.CollectUsing.HasValue ? PrepareTypeMatcher(typedNode.CollectUsing.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher(typedNode.CollectStat, ctxt),
            PrepareTypeMatcher(typedNode.CollectOnTemporary, ctxt),
            PrepareCompoundSequenceTypeMatcher(typedNode.CollectStat2, ctxt),
            PrepareOptionTypeMatcher(true, typedNode.FromOption.HasValue ? PrepareTypeMatcher(typedNode.FromOption.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// The column options are one required compound child.
    /// </summary>
    public virtual IMatcher PrepareCollectColumnMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdCollectColumn)xP;
        return Factory.CreateTdCollectColumnMatcher(
            PrepareTypeMatcher(typedNode.ColumnOptions, ctxt)
        );
    }

    /// <summary>
    /// The optional Aas atom comes before the required name compound.
    /// </summary>
    public virtual IMatcher PrepareCollectColumnAsStatisticsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdCollectColumnAsStatistics)xP;
        return Factory.CreateTdCollectColumnAsStatisticsMatcher(
            PrepareOptionTypeMatcher(false, typedNode.Aas.HasValue ? PrepareAtomValueMatcher(typedNode.Aas.Value, ctxt) : null),
            PrepareTypeMatcher(typedNode.StatiticsName, ctxt)
        );
    }

    /// <summary>
    /// A sequence of data items is followed by an optional compound statistic part.
    /// </summary>
    public virtual IMatcher PrepareCollectColumnMultipleDataMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdCollectColumnMultipleData)xP;
        return Factory.CreateTdCollectColumnMultipleDataMatcher(
            PrepareCompoundSequenceTypeMatcher(typedNode.SequenceData, ctxt),
            PrepareOptionTypeMatcher(true, typedNode.AsStatistic.HasValue ? PrepareTypeMatcher(typedNode.AsStatistic.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareCollectColumnPartitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdCollectColumnPartition)xP;
        return Factory.CreateTdCollectColumnPartitionMatcher();
    }

    /// <summary>
    /// Kind 1 prepares Value1 recursively, and any other kind casts Value2 to Atom, as in the other
    /// choice methods.
    /// </summary>
    public virtual IMatcher PrepareCollectColumnSequenceDataMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdCollectColumnSequenceData)xP;
        return Factory.CreateTdCollectColumnSequenceDataMatcher(
            PrepareChoiceTypeMatcher(
                (int)typedNode.SequenceData.Kind,
                typedNode.SequenceData.Kind == 1
                    ? PrepareTypeMatcher(typedNode.SequenceData.Value1, ctxt)
                    : PrepareAtomValueMatcher((Atom)typedNode.SequenceData.Value2, ctxt)
            )
        );
    }

    /// <summary>
    /// Unlike the other choice nodes here, both branches are compounds. Kind 1 prepares Value1, any
    /// other kind prepares Value2, and neither is cast to Atom. AsStatistic is prepared
    /// independently of which branch was taken.
    /// </summary>
    public virtual IMatcher PrepareCollectColumnSingleDataMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdCollectColumnSingleData)xP;
        return Factory.CreateTdCollectColumnSingleDataMatcher(
            PrepareChoiceTypeMatcher(
                (int)typedNode.SingleData.Kind,
                typedNode.SingleData.Kind == 1
                    ? PrepareTypeMatcher(typedNode.SingleData.Value1, ctxt)
                    : PrepareTypeMatcher(typedNode.SingleData.Value2, ctxt)
            ),
            PrepareOptionTypeMatcher(true, typedNode.AsStatistic.HasValue ? PrepareTypeMatcher(typedNode.AsStatistic.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// The statistics name is one required compound child.
    /// </summary>
    public virtual IMatcher PrepareCollectColumnStatisticsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdCollectColumnStatistics)xP;
        return Factory.CreateTdCollectColumnStatisticsMatcher(
            PrepareTypeMatcher(typedNode.SatisticsName, ctxt)
        );
    }

    /// <summary>
    /// The table or index part is required, and the column part is an optional compound.
    /// </summary>
    public virtual IMatcher PrepareCollectFromOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdCollectFromOption)xP;
        return Factory.CreateTdCollectFromOptionMatcher(
            PrepareTypeMatcher(typedNode.TableOrIndex, ctxt),
            PrepareOptionTypeMatcher(true, typedNode.Column.HasValue ? PrepareTypeMatcher(typedNode.Column.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// The optional Unique atom comes before the required index name.
    /// </summary>
    public virtual IMatcher PrepareCollectIndexMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdCollectIndex)xP;
        return Factory.CreateTdCollectIndexMatcher(
            PrepareOptionTypeMatcher(false, typedNode.Unique.HasValue ? PrepareAtomValueMatcher(typedNode.Unique.Value, ctxt) : null),
            PrepareTypeMatcher(typedNode.IndexName, ctxt)
        );
    }

    /// <summary>
    /// The index definition is one required compound child.
    /// </summary>
    public virtual IMatcher PrepareCollectIndexDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdCollectIndexDefinition)xP;
        return Factory.CreateTdCollectIndexDefinitionMatcher(
            PrepareTypeMatcher(typedNode.IndexDefinition, ctxt)
        );
    }

    /// <summary>
    /// Takes eight arguments. The optional Summary, On and TemporaryOrVolatile keywords are atoms
    /// (flag false), whereas CollectUsing, ColumnOrIndex and FromOption are compounds (flag true).
    /// If only the required Statistics and TableOrIndexName are set, six of the eight arguments are
    /// option matchers holding null.
    /// </summary>
    public virtual IMatcher PrepareCollectStatisticsAlternateOptimizerFormMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdCollectStatisticsAlternateOptimizerForm)xP;
        return Factory.CreateTdCollectStatisticsAlternateOptimizerFormMatcher(
            PrepareOptionTypeMatcher(false, typedNode.Summary.HasValue ? PrepareAtomValueMatcher(typedNode.Summary.Value, ctxt) : null),
            PrepareTypeMatcher(typedNode.Statistics, ctxt),
            PrepareOptionTypeMatcher(true, typedNode.CollectUsing.HasValue ? PrepareTypeMatcher(typedNode.CollectUsing.Value, ctxt) : null),
            PrepareOptionTypeMatcher(false, typedNode.On.HasValue ? PrepareAtomValueMatcher(typedNode.On.Value, ctxt) : null),
            PrepareOptionTypeMatcher(false, typedNode.TemporaryOrVolatile.HasValue ? PrepareAtomValueMatcher(typedNode.TemporaryOrVolatile.Value, ctxt) : null),
            PrepareTypeMatcher(typedNode.TableOrIndexName, ctxt),
            PrepareOptionTypeMatcher(true, typedNode.ColumnOrIndex.HasValue ? PrepareTypeMatcher(typedNode.ColumnOrIndex.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, typedNode.FromOption.HasValue ? PrepareTypeMatcher(typedNode.FromOption.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// The using options go to the sequence helper as a whole, which is the same child that the
    /// optional CollectUsing parts of the two collect methods above prepare through
    /// PrepareTypeMatcher.
    /// </summary>
    public virtual IMatcher PrepareCollectUsingMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var typedNode = (TdCollectUsing)xP;
        return Factory.CreateTdCollectUsingMatcher(
            PrepareCompoundSequenceTypeMatcher(typedNode.UsingOptions, ctxt)
        );
    }
}
