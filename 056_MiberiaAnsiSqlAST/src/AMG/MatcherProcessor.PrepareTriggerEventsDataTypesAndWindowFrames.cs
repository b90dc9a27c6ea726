/*
 * Builds matcher objects for SQL syntax-tree nodes covering trigger events, data types, time
 * zones, UPDATE statements, window definitions and window frames. Each method casts the incoming
 * compound to one concrete node type. It then prepares matchers for that node's children with the
 * same context and passes them, in order, to the matching Factory creation method. Required
 * children go through PrepareTypeMatcher or PrepareAtomValueMatcher, child lists through
 * PrepareCompoundSequenceTypeMatcher, and optional children are wrapped by
 * PrepareOptionTypeMatcher, which receives null when the child is absent. Nodes without children
 * become factory matchers built with no arguments, so the result is a matcher tree shaped like the
 * node tree.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.AnsiSql.AST.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor{
/// <summary>
/// The direct cast is the only check that the caller dispatched the right node kind: any other
/// compound throws InvalidCastException before a matcher is built, and here the matcher is created
/// with no child matchers.
/// </summary>
public virtual IMatcher PrepareInsertTriggerEventMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlInsertTriggerEvent)xP;
            return Factory.CreateSqlInsertTriggerEventMatcher();
        }
/// <summary>
/// OfColumns is optional, so the option wrapper is always created. It wraps a PrepareTypeMatcher
/// result when the column list is present and wraps null when it is absent, so UPDATE with and
/// without an OF list both yield a matcher with one argument.
/// </summary>
public virtual IMatcher PrepareUpdateTriggerEventMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlUpdateTriggerEvent)xP;
            return Factory.CreateSqlUpdateTriggerEventMatcher(
            PrepareOptionTypeMatcher(true, n.OfColumns.HasValue ? PrepareTypeMatcher(n.OfColumns.Value, ctxt) : null)
            );
        }
/// <summary>
/// The element data type is prepared recursively through PrepareTypeMatcher, so nested array types
/// build one array matcher per nesting level.
/// </summary>
public virtual IMatcher PrepareArrayTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlArrayType)xP;
            return Factory.CreateSqlArrayTypeMatcher(
            PrepareTypeMatcher(n.DataType, ctxt)
            );
        }
/// <summary>
/// A single required child: the time zone specifier is prepared through PrepareTypeMatcher and the
/// result is the only factory argument.
/// </summary>
public virtual IMatcher PrepareAtTimeZoneMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlAtTimeZone)xP;
            return Factory.CreateSqlAtTimeZoneMatcher(
            PrepareTypeMatcher(n.Specifier, ctxt)
            );
        }
/// <summary>
/// Mixes a token-level child with an optional one: CharacterType goes through
/// PrepareAtomValueMatcher, while Size goes through PrepareTypeMatcher inside an option wrapper.
/// The order of the arguments must follow the factory method's parameters.
/// </summary>
public virtual IMatcher PrepareCharacterVaryingTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlCharacterVaryingType)xP;
            return Factory.CreateSqlCharacterVaryingTypeMatcher(
            PrepareAtomValueMatcher(n.CharacterType, ctxt)
            , PrepareOptionTypeMatcher(true, n.Size.HasValue ? PrepareTypeMatcher(n.Size.Value, ctxt) : null)
            );
        }
/// <summary>
/// All four parts are optional, and the boolean passed to PrepareOptionTypeMatcher follows the
/// helper used for the child: true where the child would go through PrepareTypeMatcher, false for
/// Comma, which goes through PrepareAtomValueMatcher. For example, a size with precision, comma and
/// scale but no length unit gives three wrapped matchers plus a fourth option matcher around null.
/// </summary>
public virtual IMatcher PrepareDataTypeSizeMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlDataTypeSize)xP;
            return Factory.CreateSqlDataTypeSizeMatcher(
            PrepareOptionTypeMatcher(true, n.Precision.HasValue ? PrepareTypeMatcher(n.Precision.Value, ctxt) : null)
            , PrepareOptionTypeMatcher(false, n.Comma.HasValue ? PrepareAtomValueMatcher(n.Comma.Value, ctxt) : null)
            , PrepareOptionTypeMatcher(true, n.Scale.HasValue ? PrepareTypeMatcher(n.Scale.Value, ctxt) : null)
            , PrepareOptionTypeMatcher(true, n.LengthUnit.HasValue ? PrepareTypeMatcher(n.LengthUnit.Value, ctxt) : null)
            );
        }
public virtual IMatcher PrepareDateMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlDate)xP;
            return Factory.CreateSqlDateMatcher();
        }
public virtual IMatcher PrepareDateTimeDataTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlDateTimeDataType)xP;
            return Factory.CreateSqlDateTimeDataTypeMatcher();
        }
/// <summary>
/// Both children are required. C# evaluates arguments left to right, so the Primary sub-tree is
/// prepared with ctxt before the TimeZone sub-tree.
/// </summary>
public virtual IMatcher PrepareDateTimeFactorMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlDateTimeFactor)xP;
            return Factory.CreateSqlDateTimeFactorMatcher(
            PrepareTypeMatcher(n.Primary, ctxt)
            , PrepareTypeMatcher(n.TimeZone, ctxt)
            );
        }
/// <summary>
/// The inner date-time node is prepared recursively and becomes the single factory argument.
/// </summary>
public virtual IMatcher PrepareDateTimeTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlDateTimeType)xP;
            return Factory.CreateSqlDateTimeTypeMatcher(
            PrepareTypeMatcher(n.DateTime, ctxt)
            );
        }
public virtual IMatcher PrepareDoublePrecisionTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlDoublePrecisionType)xP;
            return Factory.CreateSqlDoublePrecisionTypeMatcher();
        }
/// <summary>
/// TimeZone is prepared and passed before Interval. The factory receives them positionally, so this
/// order has to match the creation method's parameter order.
/// </summary>
public virtual IMatcher PrepareIntervalTimeZoneSpecifierMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlIntervalTimeZoneSpecifier)xP;
            return Factory.CreateSqlIntervalTimeZoneSpecifierMatcher(
            PrepareTypeMatcher(n.TimeZone, ctxt)
            , PrepareTypeMatcher(n.Interval, ctxt)
            );
        }
/// <summary>
/// The interval qualifier is optional; without one, the option wrapper receives null and the
/// factory still gets exactly one argument.
/// </summary>
public virtual IMatcher PrepareIntervalTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlIntervalType)xP;
            return Factory.CreateSqlIntervalTypeMatcher(
            PrepareOptionTypeMatcher(true, n.IntervalQualifier.HasValue ? PrepareTypeMatcher(n.IntervalQualifier.Value, ctxt) : null)
            );
        }
/// <summary>
/// Same shape as the character-varying case: a required token for the kind of large object,
/// followed by an optional size wrapped with flag true.
/// </summary>
public virtual IMatcher PrepareLargeObjectTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlLargeObjectType)xP;
            return Factory.CreateSqlLargeObjectTypeMatcher(
            PrepareAtomValueMatcher(n.LargeObjectType, ctxt)
            , PrepareOptionTypeMatcher(true, n.Size.HasValue ? PrepareTypeMatcher(n.Size.Value, ctxt) : null)
            );
        }
/// <summary>
/// The precision is taken as an atom value, not a sub-tree, so it is prepared with
/// PrepareAtomValueMatcher.
/// </summary>
public virtual IMatcher PrepareLiteralPrecisionMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlLiteralPrecision)xP;
            return Factory.CreateSqlLiteralPrecisionMatcher(
            PrepareAtomValueMatcher(n.Precision, ctxt)
            );
        }
public virtual IMatcher PrepareLocalTimeZoneSpecifierMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlLocalTimeZoneSpecifier)xP;
            return Factory.CreateSqlLocalTimeZoneSpecifierMatcher();
        }
/// <summary>
/// The alias token is the only child and is prepared as an atom value.
/// </summary>
public virtual IMatcher PrepareLongTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlLongType)xP;
            return Factory.CreateSqlLongTypeMatcher(
            PrepareAtomValueMatcher(n.Alias, ctxt)
            );
        }
public virtual IMatcher PrepareMaxArgumentMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlMaxArgument)xP;
            return Factory.CreateSqlMaxArgumentMatcher();
        }
/// <summary>
/// Only the optional size is carried into the matcher, wrapped with flag true, or with null when no
/// size is written.
/// </summary>
public virtual IMatcher PrepareNationalCharacterLargeObjectTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlNationalCharacterLargeObjectType)xP;
            return Factory.CreateSqlNationalCharacterLargeObjectTypeMatcher(
            PrepareOptionTypeMatcher(true, n.Size.HasValue ? PrepareTypeMatcher(n.Size.Value, ctxt) : null)
            );
        }
/// <summary>
/// Three parts in order: a required token, an optional Varying token (atom helper, flag false) and
/// an optional Size sub-tree (type helper, flag true). With no Varying and no Size, the last two
/// arguments are option matchers around null.
/// </summary>
public virtual IMatcher PrepareNationalCharCharacterTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlNationalCharCharacterType)xP;
            return Factory.CreateSqlNationalCharCharacterTypeMatcher(
            PrepareAtomValueMatcher(n.CharCharacter, ctxt)
            , PrepareOptionTypeMatcher(false, n.Varying.HasValue ? PrepareAtomValueMatcher(n.Varying.Value, ctxt) : null)
            , PrepareOptionTypeMatcher(true, n.Size.HasValue ? PrepareTypeMatcher(n.Size.Value, ctxt) : null)
            );
        }
/// <summary>
/// TypeAlias is a required token, and DataTypeSize is an optional sub-tree that, when present, is
/// handled by PrepareDataTypeSizeMatcher through the type dispatch.
/// </summary>
public virtual IMatcher PrepareSimpleDataTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlSimpleDataType)xP;
            return Factory.CreateSqlSimpleDataTypeMatcher(
            PrepareAtomValueMatcher(n.TypeAlias, ctxt)
            , PrepareOptionTypeMatcher(true, n.DataTypeSize.HasValue ? PrepareTypeMatcher(n.DataTypeSize.Value, ctxt) : null)
            );
        }
/// <summary>
/// Only DataType is required; FieldName, NotNull and Comment are optional sub-trees with flag true,
/// and Colon is an optional token with flag false. The five factory arguments always appear,
/// present or not, so their positions stay fixed.
/// </summary>
public virtual IMatcher PrepareStructBodyMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlStructBody)xP;
            return Factory.CreateSqlStructBodyMatcher(
            PrepareOptionTypeMatcher(true, n.FieldName.HasValue ? PrepareTypeMatcher(n.FieldName.Value, ctxt) : null)
            , PrepareOptionTypeMatcher(false, n.Colon.HasValue ? PrepareAtomValueMatcher(n.Colon.Value, ctxt) : null)
            , PrepareTypeMatcher(n.DataType, ctxt)
            , PrepareOptionTypeMatcher(true, n.NotNull.HasValue ? PrepareTypeMatcher(n.NotNull.Value, ctxt) : null)
            , PrepareOptionTypeMatcher(true, n.Comment.HasValue ? PrepareTypeMatcher(n.Comment.Value, ctxt) : null)
            );
        }
/// <summary>
/// Expressions is a list of child nodes, so it is prepared as a sequence instead of as a single
/// node.
/// </summary>
public virtual IMatcher PrepareStructDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlStructDefinition)xP;
            return Factory.CreateSqlStructDefinitionMatcher(
            PrepareCompoundSequenceTypeMatcher(n.Expressions, ctxt)
            );
        }
/// <summary>
/// Both the struct type and the tuple of values are required children, prepared in that order with
/// the same ctxt.
/// </summary>
public virtual IMatcher PrepareStructLiteralExprMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlStructLiteralExpr)xP;
            return Factory.CreateSqlStructLiteralExprMatcher(
            PrepareTypeMatcher(n.StructType, ctxt)
            , PrepareTypeMatcher(n.StructTuple, ctxt)
            );
        }
/// <summary>
/// The definition is optional; when present, it is prepared through the type dispatch, which
/// reaches the struct-definition case for that node.
/// </summary>
public virtual IMatcher PrepareStructTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlStructType)xP;
            return Factory.CreateSqlStructTypeMatcher(
            PrepareOptionTypeMatcher(true, n.StructDefinition.HasValue ? PrepareTypeMatcher(n.StructDefinition.Value, ctxt) : null)
            );
        }
/// <summary>
/// Elements is passed to PrepareTypeMatcher as one node, not as a sequence, so any list inside it
/// is handled by the matcher for that node.
/// </summary>
public virtual IMatcher PrepareTableTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlTableType)xP;
            return Factory.CreateSqlTableTypeMatcher(
            PrepareTypeMatcher(n.Elements, ctxt)
            );
        }
/// <summary>
/// The column definition list is likewise treated as a single node and prepared recursively.
/// </summary>
public virtual IMatcher PrepareTableTypeColumnDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlTableTypeColumnDefinition)xP;
            return Factory.CreateSqlTableTypeColumnDefinitionMatcher(
            PrepareTypeMatcher(n.ColumnDefintionList, ctxt)
            );
        }
/// <summary>
/// Precision and the with/without time zone clause are independent optional parts; each gets its
/// own option wrapper, so all four present/absent combinations produce a two-argument matcher.
/// </summary>
public virtual IMatcher PrepareTimeMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlTime)xP;
            return Factory.CreateSqlTimeMatcher(
            PrepareOptionTypeMatcher(true, n.TimePrecision.HasValue ? PrepareTypeMatcher(n.TimePrecision.Value, ctxt) : null)
            , PrepareOptionTypeMatcher(true, n.WithWithoutTimeZone.HasValue ? PrepareTypeMatcher(n.WithWithoutTimeZone.Value, ctxt) : null)
            );
        }
/// <summary>
/// Same two-optional-part shape as the time case, sent to the timestamp factory method.
/// </summary>
public virtual IMatcher PrepareTimestampMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlTimestamp)xP;
            return Factory.CreateSqlTimestampMatcher(
            PrepareOptionTypeMatcher(true, n.TimePrecision.HasValue ? PrepareTypeMatcher(n.TimePrecision.Value, ctxt) : null)
            , PrepareOptionTypeMatcher(true, n.WithWithoutTimeZone.HasValue ? PrepareTypeMatcher(n.WithWithoutTimeZone.Value, ctxt) : null)
            );
        }
/// <summary>
/// A single optional precision; without one, the factory receives an option matcher around null.
/// </summary>
public virtual IMatcher PrepareTimestampLTZMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlTimestampLTZ)xP;
            return Factory.CreateSqlTimestampLTZMatcher(
            PrepareOptionTypeMatcher(true, n.Precision.HasValue ? PrepareTypeMatcher(n.Precision.Value, ctxt) : null)
            );
        }
/// <summary>
/// Same single optional precision, sent to the timestamp-without-zone factory method.
/// </summary>
public virtual IMatcher PrepareTimestampNTZMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlTimestampNTZ)xP;
            return Factory.CreateSqlTimestampNTZMatcher(
            PrepareOptionTypeMatcher(true, n.Precision.HasValue ? PrepareTypeMatcher(n.Precision.Value, ctxt) : null)
            );
        }
/// <summary>
/// Same optional-precision pattern, sent to the timestamptz factory method.
/// </summary>
public virtual IMatcher PrepareTimestamptzTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlTimestamptzType)xP;
            return Factory.CreateSqlTimestamptzTypeMatcher(
            PrepareOptionTypeMatcher(true, n.Precision.HasValue ? PrepareTypeMatcher(n.Precision.Value, ctxt) : null)
            );
        }
/// <summary>
/// Same optional-precision pattern, sent to the timetz factory method.
/// </summary>
public virtual IMatcher PrepareTimetzTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlTimetzType)xP;
            return Factory.CreateSqlTimetzTypeMatcher(
            PrepareOptionTypeMatcher(true, n.Precision.HasValue ? PrepareTypeMatcher(n.Precision.Value, ctxt) : null)
            );
        }
/// <summary>
/// Leaf node: only the cast is performed, and the matcher has no children.
/// </summary>
public virtual IMatcher PrepareTimeZoneMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlTimeZone)xP;
            return Factory.CreateSqlTimeZoneMatcher();
        }
/// <summary>
/// The wrapped data type is prepared recursively, so the unsigned marker and its base type are
/// matched as parent and child.
/// </summary>
public virtual IMatcher PrepareUnsignedDataTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlUnsignedDataType)xP;
            return Factory.CreateSqlUnsignedDataTypeMatcher(
            PrepareTypeMatcher(n.DataType, ctxt)
            );
        }
/// <summary>
/// TypeName is a sub-tree, not a token, so qualified names are matched part by part through the
/// type dispatch.
/// </summary>
public virtual IMatcher PrepareUserDefinedTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlUserDefinedType)xP;
            return Factory.CreateSqlUserDefinedTypeMatcher(
            PrepareTypeMatcher(n.TypeName, ctxt)
            );
        }
/// <summary>
/// Leaf node with no child matchers.
/// </summary>
public virtual IMatcher PrepareVariantTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlVariantType)xP;
            return Factory.CreateSqlVariantTypeMatcher();
        }
/// <summary>
/// The WITH or WITHOUT keyword is a token prepared as an atom value, followed by the required time
/// zone sub-tree.
/// </summary>
public virtual IMatcher PrepareWithWithoutTimeZoneMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlWithWithoutTimeZone)xP;
            return Factory.CreateSqlWithWithoutTimeZoneMatcher(
            PrepareAtomValueMatcher(n.WithOrWithoutKeyword, ctxt)
            , PrepareTypeMatcher(n.TimeZone, ctxt)
            );
        }
/// <summary>
/// Leaf node marking the start of an UPDATE statement; no children are matched.
/// </summary>
public virtual IMatcher PrepareUpdateKeywordStartMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlUpdateKeywordStart)xP;
            return Factory.CreateSqlUpdateKeywordStartMatcher();
        }
/// <summary>
/// The set clause list is prepared as a sequence, so each assignment gets its own element matcher
/// in list order.
/// </summary>
public virtual IMatcher PrepareUpdateSetClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlUpdateSetClause)xP;
            return Factory.CreateSqlUpdateSetClauseMatcher(
            PrepareCompoundSequenceTypeMatcher(n.SetClauseList, ctxt)
            );
        }
/// <summary>
/// The single expression is prepared recursively as the only factory argument.
/// </summary>
public virtual IMatcher PrepareUpdateSetExprElementMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlUpdateSetExprElement)xP;
            return Factory.CreateSqlUpdateSetExprElementMatcher(
            PrepareTypeMatcher(n.Expr, ctxt)
            );
        }
/// <summary>
/// Four parts in statement order: the start node, the target table list as a sequence, the set
/// clause as one node, and the trailing options as a sequence. UpdateOptions may hold from- and
/// where-option nodes, each prepared by its own method below.
/// </summary>
public virtual IMatcher PrepareUpdateStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlUpdateStatement)xP;
            return Factory.CreateSqlUpdateStatementMatcher(
            PrepareTypeMatcher(n.UpdateStart, ctxt)
            , PrepareCompoundSequenceTypeMatcher(n.TargetTable, ctxt)
            , PrepareTypeMatcher(n.SetClause, ctxt)
            , PrepareCompoundSequenceTypeMatcher(n.UpdateOptions, ctxt)
            );
        }
/// <summary>
/// This target form carries only an optional correlation alias, wrapped with flag true.
/// </summary>
public virtual IMatcher PrepareUpdateTargetMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlUpdateTarget)xP;
            return Factory.CreateSqlUpdateTargetMatcher(
            PrepareOptionTypeMatcher(true, n.AsCorrelationName.HasValue ? PrepareTypeMatcher(n.AsCorrelationName.Value, ctxt) : null)
            );
        }
/// <summary>
/// Unlike the plain target, this form also has a required name sub-tree, prepared before the
/// optional alias.
/// </summary>
public virtual IMatcher PrepareUpdateTargetNameMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlUpdateTargetName)xP;
            return Factory.CreateSqlUpdateTargetNameMatcher(
            PrepareTypeMatcher(n.NameTarget, ctxt)
            , PrepareOptionTypeMatcher(true, n.AsCorrelationName.HasValue ? PrepareTypeMatcher(n.AsCorrelationName.Value, ctxt) : null)
            );
        }
/// <summary>
/// The from clause is required inside this option node; the option itself being optional is handled
/// by the UpdateOptions sequence.
/// </summary>
public virtual IMatcher PrepareUpdateFromOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlUpdateFromOption)xP;
            return Factory.CreateSqlUpdateFromOptionMatcher(
            PrepareTypeMatcher(n.FromClause, ctxt)
            );
        }
/// <summary>
/// Same shape as the from option: one required where clause sub-tree.
/// </summary>
public virtual IMatcher PrepareUpdateWhereOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlUpdateWhereOption)xP;
            return Factory.CreateSqlUpdateWhereOptionMatcher(
            PrepareTypeMatcher(n.WhereClause, ctxt)
            );
        }
/// <summary>
/// The parentheses leave no child of their own; only the inner boolean expression is prepared.
/// </summary>
public virtual IMatcher PrepareParenthesizedBooleanValueExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlParenthesizedBooleanValueExpression)xP;
            return Factory.CreateSqlParenthesizedBooleanValueExpressionMatcher(
            PrepareTypeMatcher(n.BooleanValueExpression, ctxt)
            );
        }
/// <summary>
/// Leaf frame bound with no child matchers.
/// </summary>
public virtual IMatcher PrepareWindowCurrentRowMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlWindowCurrentRow)xP;
            return Factory.CreateSqlWindowCurrentRowMatcher();
        }
/// <summary>
/// Both the window name and its specification are required and are prepared in that order.
/// </summary>
public virtual IMatcher PrepareWindowDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlWindowDefinition)xP;
            return Factory.CreateSqlWindowDefinitionMatcher(
            PrepareTypeMatcher(n.WindowName, ctxt)
            , PrepareTypeMatcher(n.Specification, ctxt)
            );
        }
/// <summary>
/// Value1 and Value2 are the two frame bounds and are passed positionally, so the start bound is
/// always the first factory argument.
/// </summary>
public virtual IMatcher PrepareWindowFrameBetweenMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlWindowFrameBetween)xP;
            return Factory.CreateSqlWindowFrameBetweenMatcher(
            PrepareTypeMatcher(n.Value1, ctxt)
            , PrepareTypeMatcher(n.Value2, ctxt)
            );
        }
/// <summary>
/// Units and Frame are required; Exclusion is optional and wrapped with flag true, becoming an
/// option matcher around null when the clause has no exclusion.
/// </summary>
public virtual IMatcher PrepareWindowFrameClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlWindowFrameClause)xP;
            return Factory.CreateSqlWindowFrameClauseMatcher(
            PrepareTypeMatcher(n.Units, ctxt)
            , PrepareTypeMatcher(n.Frame, ctxt)
            , PrepareOptionTypeMatcher(true, n.Exclusion.HasValue ? PrepareTypeMatcher(n.Exclusion.Value, ctxt) : null)
            );
        }
/// <summary>
/// Leaf node; the cast alone checks the kind and the matcher has no children.
/// </summary>
public virtual IMatcher PrepareWindowFrameExclusionMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlWindowFrameExclusion)xP;
            return Factory.CreateSqlWindowFrameExclusionMatcher();
        }
/// <summary>
/// One of the exclusion variants, each built as a leaf matcher with no children.
/// </summary>
public virtual IMatcher PrepareWindowFrameExcludeCurrentRowMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlWindowFrameExcludeCurrentRow)xP;
            return Factory.CreateSqlWindowFrameExcludeCurrentRowMatcher();
        }
/// <summary>
/// Exclusion variant matched as a leaf.
/// </summary>
public virtual IMatcher PrepareWindowFrameExcludeGroupMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlWindowFrameExcludeGroup)xP;
            return Factory.CreateSqlWindowFrameExcludeGroupMatcher();
        }
/// <summary>
/// Exclusion variant matched as a leaf.
/// </summary>
public virtual IMatcher PrepareWindowFrameExcludeTiesMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlWindowFrameExcludeTies)xP;
            return Factory.CreateSqlWindowFrameExcludeTiesMatcher();
        }
/// <summary>
/// Last exclusion variant, also a leaf; only its node type selects which factory method is used.
/// </summary>
public virtual IMatcher PrepareWindowFrameExcludeNoOthersMatcher(ICompound xP, IPrepareContext ctxt)
        {   var n = (SqlWindowFrameExcludeNoOthers)xP;
            return Factory.CreateSqlWindowFrameExcludeNoOthersMatcher();
        }
}
