/*
 * Turns parsed DB2 syntax nodes into matcher objects, with one virtual method for each node kind
 * that takes the node as an ICompound plus an IPrepareContext. Each method casts the node to its
 * concrete Db2 type and builds one sub-matcher per field through PrepareTypeMatcher,
 * PrepareAtomValueMatcher, PrepareOptionTypeMatcher or PrepareCompoundSequenceTypeMatcher. It then
 * hands those sub-matchers, in field order, to the matching Factory.Create...Matcher call. The
 * same ctxt is passed unchanged into every nested call, and no method here writes any state of its
 * own. Node kinds with no fields still cast the node, then call a factory method with no
 * arguments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{

    /// <summary>
    /// Builds the matcher from three positional parts: the expression, the optional negation atom,
    /// then the keyword atom. When Not has no value, PrepareOptionTypeMatcher receives null in
    /// place of an atom matcher, so the factory always gets three arguments. The cast throws
    /// InvalidCastException if xP is a node of another type, before any sub-matcher is prepared.
    /// </summary>
    public virtual IMatcher PrepareBooleanPredicateMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2BooleanPredicate)xP;
        return Factory.CreateDb2BooleanPredicateMatcher
        (
            this.PrepareTypeMatcher(x.Expr, ctxt),
            this.PrepareOptionTypeMatcher(false, x.Not.HasValue ? this.PrepareAtomValueMatcher(x.Not.Value, ctxt) : null),
            this.PrepareAtomValueMatcher(x.Keyword, ctxt)
        );
    }
    /// <summary>
    /// Pairs the matchers for the two operands, Expr first and Expr2 second. The factory parameters
    /// are positional, so swapping the two lines would swap the operands in the resulting matcher.
    /// </summary>
    public virtual IMatcher PrepareConcatExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2ConcatExpr)xP;
        return Factory.CreateDb2ConcatExprMatcher
        (
            this.PrepareTypeMatcher(x.Expr, ctxt),
            this.PrepareTypeMatcher(x.Expr2, ctxt)
        );
    }
    /// <summary>
    /// Reads no fields, so the matcher depends only on the node kind. The cast still runs and
    /// rejects a node of any other type with InvalidCastException.
    /// </summary>
    public virtual IMatcher PrepareCurrentServerExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CurrentServerExpr)xP;
        return Factory.CreateDb2CurrentServerExprMatcher
        (
        );
    }
    /// <summary>
    /// Uses the same layout as PrepareBooleanPredicateMatcher: expression, optional Not atom with
    /// flag false, then keyword. Only the cast type and the factory method differ.
    /// </summary>
    public virtual IMatcher PrepareCursorPredicateMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CursorPredicate)xP;
        return Factory.CreateDb2CursorPredicateMatcher
        (
            this.PrepareTypeMatcher(x.Expr, ctxt),
            this.PrepareOptionTypeMatcher(false, x.Not.HasValue ? this.PrepareAtomValueMatcher(x.Not.Value, ctxt) : null),
            this.PrepareAtomValueMatcher(x.Keyword, ctxt)
        );
    }
    /// <summary>
    /// The matcher is built from the Keyword atom alone.
    /// </summary>
    public virtual IMatcher PrepareFormatJsonBsonMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2FormatJsonBson)xP;
        return Factory.CreateDb2FormatJsonBsonMatcher
        (
            this.PrepareAtomValueMatcher(x.Keyword, ctxt)
        );
    }
    /// <summary>
    /// Takes three positional parts: the function name as an atom, then the operand and the target
    /// datatype as nested type matchers.
    /// </summary>
    public virtual IMatcher PrepareFunctionCastExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2FunctionCastExpr)xP;
        return Factory.CreateDb2FunctionCastExprMatcher
        (
            this.PrepareAtomValueMatcher(x.FunctionName, ctxt),
            this.PrepareTypeMatcher(x.Expr, ctxt),
            this.PrepareTypeMatcher(x.Datatype, ctxt)
        );
    }
    /// <summary>
    /// The optional IndicatorParameter is a nested node, so it goes through PrepareTypeMatcher with
    /// the option flag set to true. Throughout this class, optional atoms pass false and optional
    /// nested nodes pass true. For example, a node without an IndicatorParameter yields
    /// PrepareOptionTypeMatcher(true, null) as the second argument.
    /// </summary>
    public virtual IMatcher PrepareHostParameterNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2HostParameterName)xP;
        return Factory.CreateDb2HostParameterNameMatcher
        (
            this.PrepareTypeMatcher(x.Identifier, ctxt),
            this.PrepareOptionTypeMatcher(true, x.IndicatorParameter.HasValue ? this.PrepareTypeMatcher(x.IndicatorParameter.Value, ctxt) : null)
        );
    }
    /// <summary>
    /// Here the optional part comes first: the Indicator atom with flag false, or null when it is
    /// absent. The nested HostParameterName follows it.
    /// </summary>
    public virtual IMatcher PrepareIndicatorParameterMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2IndicatorParameter)xP;
        return Factory.CreateDb2IndicatorParameterMatcher
        (
            this.PrepareOptionTypeMatcher(false, x.Indicator.HasValue ? this.PrepareAtomValueMatcher(x.Indicator.Value, ctxt) : null),
            this.PrepareTypeMatcher(x.HostParameterName, ctxt)
        );
    }
    /// <summary>
    /// Mixes both kinds of option. Not is an atom option with flag false, and AccordingClause is a
    /// nested-node option with flag true; each becomes null when its HasValue is false.
    /// </summary>
    public virtual IMatcher PrepareIsValidatedPredicateMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2IsValidatedPredicate)xP;
        return Factory.CreateDb2IsValidatedPredicateMatcher
        (
            this.PrepareTypeMatcher(x.Expr, ctxt),
            this.PrepareOptionTypeMatcher(false, x.Not.HasValue ? this.PrepareAtomValueMatcher(x.Not.Value, ctxt) : null),
            this.PrepareOptionTypeMatcher(true, x.AccordingClause.HasValue ? this.PrepareTypeMatcher(x.AccordingClause.Value, ctxt) : null)
        );
    }
    /// <summary>
    /// Passes five arguments. JsonExpr and PathExpression are required, while FormatNode,
    /// AsPathName and OnErrorNode are optional nested nodes, each prepared only when HasValue is
    /// true. For example, with only OnErrorNode set, the second and fourth arguments are
    /// PrepareOptionTypeMatcher(true, null) and the fifth wraps the prepared OnErrorNode.
    /// </summary>
    public virtual IMatcher PrepareJsonExistsFunctionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2JsonExistsFunction)xP;
        return Factory.CreateDb2JsonExistsFunctionMatcher
        (
            this.PrepareTypeMatcher(x.JsonExpr, ctxt),
            this.PrepareOptionTypeMatcher(true, x.FormatNode.HasValue ? this.PrepareTypeMatcher(x.FormatNode.Value, ctxt) : null),
            this.PrepareTypeMatcher(x.PathExpression, ctxt),
            this.PrepareOptionTypeMatcher(true, x.AsPathName.HasValue ? this.PrepareTypeMatcher(x.AsPathName.Value, ctxt) : null),
            this.PrepareOptionTypeMatcher(true, x.OnErrorNode.HasValue ? this.PrepareTypeMatcher(x.OnErrorNode.Value, ctxt) : null)
        );
    }
    /// <summary>
    /// Is and Not are independent optional atoms, so any of the four present/absent combinations
    /// can reach the factory. Each one gets its own option matcher ahead of the required TypeList.
    /// </summary>
    public virtual IMatcher PrepareOfDynamicTypeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2OfDynamicType)xP;
        return Factory.CreateDb2OfDynamicTypeMatcher
        (
            this.PrepareTypeMatcher(x.Expr, ctxt),
            this.PrepareOptionTypeMatcher(false, x.Is.HasValue ? this.PrepareAtomValueMatcher(x.Is.Value, ctxt) : null),
            this.PrepareOptionTypeMatcher(false, x.Not.HasValue ? this.PrepareAtomValueMatcher(x.Not.Value, ctxt) : null),
            this.PrepareTypeMatcher(x.TypeList, ctxt)
        );
    }
    /// <summary>
    /// Like the format node, this clause contributes only its Keyword atom.
    /// </summary>
    public virtual IMatcher PrepareOnErrorClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2OnErrorClause)xP;
        return Factory.CreateDb2OnErrorClauseMatcher
        (
            this.PrepareAtomValueMatcher(x.Keyword, ctxt)
        );
    }
    /// <summary>
    /// The only part comes from the field spelled QualifedName, prepared as a nested type matcher.
    /// </summary>
    public virtual IMatcher PreparePreviousValueExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2PreviousValueExpr)xP;
        return Factory.CreateDb2PreviousValueExprMatcher
        (
            this.PrepareTypeMatcher(x.QualifedName, ctxt)
        );
    }
    /// <summary>
    /// Passes the Keyword atom first, then the TableDesignator node; the factory expects them in
    /// that order.
    /// </summary>
    public virtual IMatcher PrepareRowChangeExpressionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2RowChangeExpression)xP;
        return Factory.CreateDb2RowChangeExpressionMatcher
        (
            this.PrepareAtomValueMatcher(x.Keyword, ctxt),
            this.PrepareTypeMatcher(x.TableDesignator, ctxt)
        );
    }
    /// <summary>
    /// Expr and LiteralExpr are both prepared as nested type matchers, in that order.
    /// </summary>
    public virtual IMatcher PrepareSelectivityMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2Selectivity)xP;
        return Factory.CreateDb2SelectivityMatcher
        (
            this.PrepareTypeMatcher(x.Expr, ctxt),
            this.PrepareTypeMatcher(x.LiteralExpr, ctxt)
        );
    }
    /// <summary>
    /// Prepares the node's Value field as an atom, not as a nested node, unlike the Value fields in
    /// the XML schema methods below.
    /// </summary>
    public virtual IMatcher PrepareTypeStringConstantExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2TypeStringConstantExpr)xP;
        return Factory.CreateDb2TypeStringConstantExprMatcher
        (
            this.PrepareAtomValueMatcher(x.Value, ctxt)
        );
    }
    /// <summary>
    /// Attributes goes through PrepareCompoundSequenceTypeMatcher rather than PrepareTypeMatcher,
    /// as Arguments does in PrepareXmlExistsPassingMatcher.
    /// </summary>
    public virtual IMatcher PrepareVariableAttributeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2VariableAttribute)xP;
        return Factory.CreateDb2VariableAttributeMatcher
        (
            this.PrepareAtomValueMatcher(x.VariableName, ctxt),
            this.PrepareCompoundSequenceTypeMatcher(x.Attributes, ctxt)
        );
    }
    /// <summary>
    /// Prepares the field named JsonExpr as the required expression, then adds the optional
    /// PassingNode, which becomes null with flag true when absent.
    /// </summary>
    public virtual IMatcher PrepareXmlExistsFunctionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2XmlExistsFunction)xP;
        return Factory.CreateDb2XmlExistsFunctionMatcher
        (
            this.PrepareTypeMatcher(x.JsonExpr, ctxt),
            this.PrepareOptionTypeMatcher(true, x.PassingNode.HasValue ? this.PrepareTypeMatcher(x.PassingNode.Value, ctxt) : null)
        );
    }
    /// <summary>
    /// By and Ref are separate optional atoms with flag false, so either one can be present without
    /// the other. The Arguments sequence follows them.
    /// </summary>
    public virtual IMatcher PrepareXmlExistsPassingMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2XmlExistsPassing)xP;
        return Factory.CreateDb2XmlExistsPassingMatcher
        (
            this.PrepareOptionTypeMatcher(false, x.By.HasValue ? this.PrepareAtomValueMatcher(x.By.Value, ctxt) : null),
            this.PrepareOptionTypeMatcher(false, x.Ref.HasValue ? this.PrepareAtomValueMatcher(x.Ref.Value, ctxt) : null),
            this.PrepareCompoundSequenceTypeMatcher(x.Arguments, ctxt)
        );
    }
    /// <summary>
    /// Here Value is a nested node and goes through PrepareTypeMatcher.
    /// </summary>
    public virtual IMatcher PrepareXmlSchemaIdNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2XmlSchemaIdName)xP;
        return Factory.CreateDb2XmlSchemaIdNameMatcher
        (
            this.PrepareTypeMatcher(x.Value, ctxt)
        );
    }
    /// <summary>
    /// Reads no fields, so, as with the other empty factory calls, only the cast type decides which
    /// matcher results.
    /// </summary>
    public virtual IMatcher PrepareXmlSchemaNoNamespaceMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2XmlSchemaNoNamespace)xP;
        return Factory.CreateDb2XmlSchemaNoNamespaceMatcher
        (
        );
    }
    /// <summary>
    /// Passes the Keyword atom followed by the nested Value node.
    /// </summary>
    public virtual IMatcher PrepareXmlSchemaUriLocationValueMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2XmlSchemaUriLocationValue)xP;
        return Factory.CreateDb2XmlSchemaUriLocationValueMatcher
        (
            this.PrepareAtomValueMatcher(x.Keyword, ctxt),
            this.PrepareTypeMatcher(x.Value, ctxt)
        );
    }
    /// <summary>
    /// Passes the required Value first, then the optional LocationValue node, which becomes null
    /// with flag true when absent.
    /// </summary>
    public virtual IMatcher PrepareXmlSchemaUriNoNamespaceLocationMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2XmlSchemaUriNoNamespaceLocation)xP;
        return Factory.CreateDb2XmlSchemaUriNoNamespaceLocationMatcher
        (
            this.PrepareTypeMatcher(x.Value, ctxt),
            this.PrepareOptionTypeMatcher(true, x.LocationValue.HasValue ? this.PrepareTypeMatcher(x.LocationValue.Value, ctxt) : null)
        );
    }
    /// <summary>
    /// Takes four parts: the required nested nodes ValueExpression and Identifier, then the By and
    /// Ref atom options in the same order as in PrepareXmlExistsPassingMatcher.
    /// </summary>
    public virtual IMatcher PrepareXQueryArgumentMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2XQueryArgument)xP;
        return Factory.CreateDb2XQueryArgumentMatcher
        (
            this.PrepareTypeMatcher(x.ValueExpression, ctxt),
            this.PrepareTypeMatcher(x.Identifier, ctxt),
            this.PrepareOptionTypeMatcher(false, x.By.HasValue ? this.PrepareAtomValueMatcher(x.By.Value, ctxt) : null),
            this.PrepareOptionTypeMatcher(false, x.Ref.HasValue ? this.PrepareAtomValueMatcher(x.Ref.Value, ctxt) : null)
        );
    }
    /// <summary>
    /// Maps the node to a matcher over its single Keyword atom.
    /// </summary>
    public virtual IMatcher PrepareClientKeywordMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2ClientKeyword)xP;
        return Factory.CreateDb2ClientKeywordMatcher
        (
            this.PrepareAtomValueMatcher(x.Keyword, ctxt)
        );
    }
    /// <summary>
    /// Has the same single-atom shape as PrepareClientKeywordMatcher; only the cast type and the
    /// factory method differ.
    /// </summary>
    public virtual IMatcher PrepareCurrentClientKeywordMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CurrentClientKeyword)xP;
        return Factory.CreateDb2CurrentClientKeywordMatcher
        (
            this.PrepareAtomValueMatcher(x.Keyword, ctxt)
        );
    }
    /// <summary>
    /// Every Current... method from here through PrepareCurrentUnderscoreTimezoneMatcher, except
    /// PrepareCurrentLocaleLcKeywordMatcher, reads no fields. Each differs only in its cast type
    /// and factory call, and each throws InvalidCastException on a node of the wrong type.
    /// </summary>
    public virtual IMatcher PrepareCurrentDbpartitionnumMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CurrentDbpartitionnum)xP;
        return Factory.CreateDb2CurrentDbpartitionnumMatcher
        (
        );
    }
    public virtual IMatcher PrepareCurrentDecfloatRoundingModeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CurrentDecfloatRoundingMode)xP;
        return Factory.CreateDb2CurrentDecfloatRoundingModeMatcher
        (
        );
    }
    public virtual IMatcher PrepareCurrentDefaultTransformGroupMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CurrentDefaultTransformGroup)xP;
        return Factory.CreateDb2CurrentDefaultTransformGroupMatcher
        (
        );
    }
    public virtual IMatcher PrepareCurrentDegreeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CurrentDegree)xP;
        return Factory.CreateDb2CurrentDegreeMatcher
        (
        );
    }
    public virtual IMatcher PrepareCurrentExplainModeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CurrentExplainMode)xP;
        return Factory.CreateDb2CurrentExplainModeMatcher
        (
        );
    }
    public virtual IMatcher PrepareCurrentExplainSnapshotMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CurrentExplainSnapshot)xP;
        return Factory.CreateDb2CurrentExplainSnapshotMatcher
        (
        );
    }
    public virtual IMatcher PrepareCurrentFederatedAsynchronyMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CurrentFederatedAsynchrony)xP;
        return Factory.CreateDb2CurrentFederatedAsynchronyMatcher
        (
        );
    }
    public virtual IMatcher PrepareCurrentImplicitXmlparseOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CurrentImplicitXmlparseOption)xP;
        return Factory.CreateDb2CurrentImplicitXmlparseOptionMatcher
        (
        );
    }
    public virtual IMatcher PrepareCurrentIsolationMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CurrentIsolation)xP;
        return Factory.CreateDb2CurrentIsolationMatcher
        (
        );
    }
    /// <summary>
    /// This is the only Current... node in this run that has a field: the LcKeyword atom.
    /// </summary>
    public virtual IMatcher PrepareCurrentLocaleLcKeywordMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CurrentLocaleLcKeyword)xP;
        return Factory.CreateDb2CurrentLocaleLcKeywordMatcher
        (
            this.PrepareAtomValueMatcher(x.LcKeyword, ctxt)
        );
    }
    public virtual IMatcher PrepareCurrentLockTimeoutMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CurrentLockTimeout)xP;
        return Factory.CreateDb2CurrentLockTimeoutMatcher
        (
        );
    }
    public virtual IMatcher PrepareCurrentMaintainedTableMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CurrentMaintainedTable)xP;
        return Factory.CreateDb2CurrentMaintainedTableMatcher
        (
        );
    }
    public virtual IMatcher PrepareCurrentMdcRolloutModeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CurrentMdcRolloutMode)xP;
        return Factory.CreateDb2CurrentMdcRolloutModeMatcher
        (
        );
    }
    public virtual IMatcher PrepareCurrentOptimizationProfileMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CurrentOptimizationProfile)xP;
        return Factory.CreateDb2CurrentOptimizationProfileMatcher
        (
        );
    }
    public virtual IMatcher PrepareCurrentPackagePathMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CurrentPackagePath)xP;
        return Factory.CreateDb2CurrentPackagePathMatcher
        (
        );
    }
    public virtual IMatcher PrepareCurrentPathMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CurrentPath)xP;
        return Factory.CreateDb2CurrentPathMatcher
        (
        );
    }
    public virtual IMatcher PrepareCurrentQueryOptimizationMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CurrentQueryOptimization)xP;
        return Factory.CreateDb2CurrentQueryOptimizationMatcher
        (
        );
    }
    public virtual IMatcher PrepareCurrentRefreshAgeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CurrentRefreshAge)xP;
        return Factory.CreateDb2CurrentRefreshAgeMatcher
        (
        );
    }
    public virtual IMatcher PrepareCurrentSqlCcflagsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CurrentSqlCcflags)xP;
        return Factory.CreateDb2CurrentSqlCcflagsMatcher
        (
        );
    }
    public virtual IMatcher PrepareCurrentTemporalBusinessTimeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CurrentTemporalBusinessTime)xP;
        return Factory.CreateDb2CurrentTemporalBusinessTimeMatcher
        (
        );
    }
    public virtual IMatcher PrepareCurrentTemporalSystemTimeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CurrentTemporalSystemTime)xP;
        return Factory.CreateDb2CurrentTemporalSystemTimeMatcher
        (
        );
    }
    public virtual IMatcher PrepareCurrentTimezoneMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CurrentTimezone)xP;
        return Factory.CreateDb2CurrentTimezoneMatcher
        (
        );
    }
    public virtual IMatcher PrepareCurrentUnderscoreServerMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CurrentUnderscoreServer)xP;
        return Factory.CreateDb2CurrentUnderscoreServerMatcher
        (
        );
    }
    public virtual IMatcher PrepareCurrentUnderscoreTimezoneMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2CurrentUnderscoreTimezone)xP;
        return Factory.CreateDb2CurrentUnderscoreTimezoneMatcher
        (
        );
    }
    /// <summary>
    /// Another fieldless node, whose whole mapping is the cast type and the factory name.
    /// </summary>
    public virtual IMatcher PrepareControlActionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2ControlAction)xP;
        return Factory.CreateDb2ControlActionMatcher
        (
        );
    }
    /// <summary>
    /// Prepares the field named Object as an atom and RoleName as a nested node, in that order.
    /// </summary>
    public virtual IMatcher PrepareRoleNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2RoleName)xP;
        return Factory.CreateDb2RoleNameMatcher
        (
            this.PrepareAtomValueMatcher(x.Object, ctxt),
            this.PrepareTypeMatcher(x.RoleName, ctxt)
        );
    }
    /// <summary>
    /// Has the largest set of options in the class: SqlState, Value and Escape are optional atoms
    /// with flag false, StateCode is required, and EscapeCharacter is an optional nested node with
    /// flag true. For example, with only StateCode set, the factory receives four option matchers
    /// built from null around the one type matcher in the third position.
    /// </summary>
    public virtual IMatcher PrepareErrorStateWithEscapeConditionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2ErrorStateWithEscapeCondition)xP;
        return Factory.CreateDb2ErrorStateWithEscapeConditionMatcher
        (
            this.PrepareOptionTypeMatcher(false, x.SqlState.HasValue ? this.PrepareAtomValueMatcher(x.SqlState.Value, ctxt) : null),
            this.PrepareOptionTypeMatcher(false, x.Value.HasValue ? this.PrepareAtomValueMatcher(x.Value.Value, ctxt) : null),
            this.PrepareTypeMatcher(x.StateCode, ctxt),
            this.PrepareOptionTypeMatcher(false, x.Escape.HasValue ? this.PrepareAtomValueMatcher(x.Escape.Value, ctxt) : null),
            this.PrepareOptionTypeMatcher(true, x.EscapeCharacter.HasValue ? this.PrepareTypeMatcher(x.EscapeCharacter.Value, ctxt) : null)
        );
    }
}
