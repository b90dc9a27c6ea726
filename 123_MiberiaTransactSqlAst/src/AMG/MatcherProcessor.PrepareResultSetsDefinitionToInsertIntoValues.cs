/*
 * Turns parsed T-SQL syntax nodes into matcher objects, with one virtual method per node kind,
 * covering result-set definitions, CONTAINS predicates, name expressions, table and query hints,
 * permission clauses and INSERT forms. Each method casts the incoming compound to its concrete
 * node type. It then builds a child matcher for every field through the shared helpers and hands
 * those children to the matching Factory method in a fixed order. Optional fields go through
 * PrepareOptionTypeMatcher, receiving null when absent, and list fields go through
 * PrepareCompoundSequenceTypeMatcher. The same prepare context is passed to every nested call, so
 * a whole subtree is prepared against one context.
 */
namespace Miberia.Transact.Sql.Ast.AMG;

using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    /// <summary>
    /// Takes the node as ICompound to fit the common prepare signature, and the cast throws
    /// InvalidCastException if a node of another kind arrives. The optional Aas atom becomes an
    /// option matcher over null when the node has none. The flag is false here, as it is in this
    /// file for every option that wraps an atom matcher.
    /// </summary>
    public virtual IMatcher PrepareResultSetsDefinitionForXmlMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlResultSetsDefinitionForXml)xP;
        return Factory.CreateTSqlResultSetsDefinitionForXmlMatcher(PrepareOptionTypeMatcher(false, x.Aas.HasValue ? PrepareAtomValueMatcher(x.Aas.Value, ctxt) : null));
    }

    /// <summary>
    /// Prepares Aas as in the FOR XML case, plus a second child: Name is a compound, so it goes
    /// through PrepareTypeMatcher. The factory receives the option matcher first and the name
    /// matcher second.
    /// </summary>
    public virtual IMatcher PrepareResultSetsDefinitionObjectMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlResultSetsDefinitionObject)xP;
        return Factory.CreateTSqlResultSetsDefinitionObjectMatcher(PrepareOptionTypeMatcher(false, x.Aas.HasValue ? PrepareAtomValueMatcher(x.Aas.Value, ctxt) : null), PrepareTypeMatcher(x.Name, ctxt));
    }

    /// <summary>
    /// Has the same shape as the object variant; only the cast target and the factory method
    /// differ.
    /// </summary>
    public virtual IMatcher PrepareResultSetsDefinitionTypeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlResultSetsDefinitionType)xP;
        return Factory.CreateTSqlResultSetsDefinitionTypeMatcher(PrepareOptionTypeMatcher(false, x.Aas.HasValue ? PrepareAtomValueMatcher(x.Aas.Value, ctxt) : null), PrepareTypeMatcher(x.Name, ctxt));
    }

    /// <summary>
    /// Like the FOR XML case, the only child is the optional Aas atom, wrapped with the flag false.
    /// </summary>
    public virtual IMatcher PrepareResultSetsNoneMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlResultSetsNone)xP;
        return Factory.CreateTSqlResultSetsNoneMatcher(PrepareOptionTypeMatcher(false, x.Aas.HasValue ? PrepareAtomValueMatcher(x.Aas.Value, ctxt) : null));
    }

    public virtual IMatcher PrepareResultSetsUndefinedMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlResultSetsUndefined)xP;
        return Factory.CreateTSqlResultSetsUndefinedMatcher(PrepareOptionTypeMatcher(false, x.Aas.HasValue ? PrepareAtomValueMatcher(x.Aas.Value, ctxt) : null));
    }

    /// <summary>
    /// ExecuteOption is handed whole to PrepareCompoundSequenceTypeMatcher, the helper this file
    /// uses for every list-valued field.
    /// </summary>
    public virtual IMatcher PrepareWithExecuteClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlWithExecuteClause)xP;
        return Factory.CreateTSqlWithExecuteClauseMatcher(PrepareCompoundSequenceTypeMatcher(x.ExecuteOption, ctxt));
    }

    /// <summary>
    /// Name is an atom, so it is prepared with PrepareAtomValueMatcher rather than
    /// PrepareTypeMatcher.
    /// </summary>
    public virtual IMatcher PrepareAtNameExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlAtNameExpr)xP;
        return Factory.CreateTSqlAtNameExprMatcher(PrepareAtomValueMatcher(x.Name, ctxt));
    }

    /// <summary>
    /// No fields are read, but the cast still rejects a node of another kind before the childless
    /// matcher is made.
    /// </summary>
    public virtual IMatcher PrepareContainsAllColumnsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlContainsAllColumns)xP;
        return Factory.CreateTSqlContainsAllColumnsMatcher();
    }

    public virtual IMatcher PrepareContainsColumnMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlContainsColumn)xP;
        return Factory.CreateTSqlContainsColumnMatcher(PrepareTypeMatcher(x.Column, ctxt));
    }

    public virtual IMatcher PrepareContainsColumnListMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlContainsColumnList)xP;
        return Factory.CreateTSqlContainsColumnListMatcher(PrepareCompoundSequenceTypeMatcher(x.Columns, ctxt));
    }

    public virtual IMatcher PrepareContainsLanguageMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlContainsLanguage)xP;
        return Factory.CreateTSqlContainsLanguageMatcher(PrepareTypeMatcher(x.Term, ctxt));
    }

    public virtual IMatcher PrepareContainsPredicateMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlContainsPredicate)xP;
        // Columns and SearchCondition are required compounds. Language is optional and, being a
        // compound, is wrapped with the flag true; with no Language the option matcher gets null.
        return Factory.CreateTSqlContainsPredicateMatcher(PrepareTypeMatcher(x.Columns, ctxt), PrepareTypeMatcher(x.SearchCondition, ctxt), PrepareOptionTypeMatcher(true, x.Language.HasValue ? PrepareTypeMatcher(x.Language.Value, ctxt) : null));
    }

    public virtual IMatcher PrepareContainsPropertyMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlContainsProperty)xP;
        return Factory.CreateTSqlContainsPropertyMatcher(PrepareTypeMatcher(x.Column, ctxt), PrepareTypeMatcher(x.PropertyName, ctxt));
    }

    public virtual IMatcher PrepareDotSingleNameExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlDotSingleNameExpr)xP;
        return Factory.CreateTSqlDotSingleNameExprMatcher(PrepareAtomValueMatcher(x.Name, ctxt));
    }

    public virtual IMatcher PrepareExprAliasMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlExprAlias)xP;
        // Alias is passed before Expr, so the argument order here has to stay aligned with the
        // factory's parameters.
        return Factory.CreateTSqlExprAliasMatcher(PrepareTypeMatcher(x.Alias, ctxt), PrepareTypeMatcher(x.Expr, ctxt));
    }

    public virtual IMatcher PrepareQualifiedNameExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlQualifiedNameExpr)xP;
        // Left and Right are compounds while Dot is an atom, giving three children in the order
        // left, dot, right.
        return Factory.CreateTSqlQualifiedNameExprMatcher(PrepareTypeMatcher(x.Left, ctxt), PrepareAtomValueMatcher(x.Dot, ctxt), PrepareTypeMatcher(x.Right, ctxt));
    }

    public virtual IMatcher PrepareSingleNameExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlSingleNameExpr)xP;
        return Factory.CreateTSqlSingleNameExprMatcher(PrepareAtomValueMatcher(x.Name, ctxt));
    }

    public virtual IMatcher PrepareDmlTableFactorMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlDmlTableFactor)xP;
        // The source is a single required compound, while Options is a list prepared through the
        // sequence helper.
        return Factory.CreateTSqlDmlTableFactorMatcher(PrepareTypeMatcher(x.DmlTableFactorSource, ctxt), PrepareCompoundSequenceTypeMatcher(x.Options, ctxt));
    }

    public virtual IMatcher PrepareDmlTableFactorSourceMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlDmlTableFactorSource)xP;
        return Factory.CreateTSqlDmlTableFactorSourceMatcher(PrepareTypeMatcher(x.Dml, ctxt));
    }

    public virtual IMatcher PrepareTableSampleClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlTableSampleClause)xP;
        // Builds four children. SampleMethod and Unit are optional atoms (flag false),
        // SampleNumber is required, and RepeatableClause is an optional compound (flag true). C#
        // evaluates arguments left to right, so the children are prepared in that order with the
        // same ctxt. For a clause with neither method nor unit, the first and third arguments are
        // option matchers over null.
        return Factory.CreateTSqlTableSampleClauseMatcher(PrepareOptionTypeMatcher(false, x.SampleMethod.HasValue ? PrepareAtomValueMatcher(x.SampleMethod.Value, ctxt) : null), PrepareTypeMatcher(x.SampleNumber, ctxt), PrepareOptionTypeMatcher(false, x.Unit.HasValue ? PrepareAtomValueMatcher(x.Unit.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.RepeatableClause.HasValue ? PrepareTypeMatcher(x.RepeatableClause.Value, ctxt) : null));
    }

    /// <summary>
    /// Childless like the other permission keywords below; only the cast inspects the node.
    /// </summary>
    public virtual IMatcher PrepareConnectSqlPermissionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlConnectSqlPermission)xP;
        return Factory.CreateTSqlConnectSqlPermissionMatcher();
    }

    public virtual IMatcher PrepareDenyStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlDenyStatement)xP;
        // Privileges is one compound and FromTo a required atom, while Role and Options are both
        // lists. That gives four children, in the order privileges, from/to, role, options.
        return Factory.CreateTSqlDenyStatementMatcher(PrepareTypeMatcher(x.Privileges, ctxt), PrepareAtomValueMatcher(x.FromTo, ctxt), PrepareCompoundSequenceTypeMatcher(x.Role, ctxt), PrepareCompoundSequenceTypeMatcher(x.Options, ctxt));
    }

    public virtual IMatcher PrepareObjectNamePrivilegesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlObjectNamePrivileges)xP;
        // Object and DoubleColon are independent optional atoms, so either may be present without
        // the other. Each absent one yields an option matcher over null, ahead of the required
        // ObjectName.
        return Factory.CreateTSqlObjectNamePrivilegesMatcher(PrepareOptionTypeMatcher(false, x.Object.HasValue ? PrepareAtomValueMatcher(x.Object.Value, ctxt) : null), PrepareOptionTypeMatcher(false, x.DoubleColon.HasValue ? PrepareAtomValueMatcher(x.DoubleColon.Value, ctxt) : null), PrepareTypeMatcher(x.ObjectName, ctxt));
    }

    public virtual IMatcher PreparePermissionValueMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlPermissionValue)xP;
        // Keyword is required; NameList is an optional compound and therefore uses the flag true.
        return Factory.CreateTSqlPermissionValueMatcher(PrepareTypeMatcher(x.Keyword, ctxt), PrepareOptionTypeMatcher(true, x.NameList.HasValue ? PrepareTypeMatcher(x.NameList.Value, ctxt) : null));
    }

    public virtual IMatcher PrepareSinglePermissionKeywordMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlSinglePermissionKeyword)xP;
        return Factory.CreateTSqlSinglePermissionKeywordMatcher(PrepareAtomValueMatcher(x.Keyword, ctxt));
    }

    public virtual IMatcher PrepareTakeOwnerShipPermissionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlTakeOwnerShipPermission)xP;
        return Factory.CreateTSqlTakeOwnerShipPermissionMatcher();
    }

    public virtual IMatcher PrepareViewChangeTrackingPermissionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlViewChangeTrackingPermission)xP;
        return Factory.CreateTSqlViewChangeTrackingPermissionMatcher();
    }

    public virtual IMatcher PrepareViewDefinitionPermissionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlViewDefinitionPermission)xP;
        return Factory.CreateTSqlViewDefinitionPermissionMatcher();
    }

    public virtual IMatcher PrepareForceSeekHintMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlForceSeekHint)xP;
        // The hint's only child is the optional Expr compound, wrapped with the flag true.
        return Factory.CreateTSqlForceSeekHintMatcher(PrepareOptionTypeMatcher(true, x.Expr.HasValue ? PrepareTypeMatcher(x.Expr.Value, ctxt) : null));
    }

    public virtual IMatcher PrepareIndexHintMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlIndexHint)xP;
        // Equal is an optional atom (flag false) that precedes the required Expr.
        return Factory.CreateTSqlIndexHintMatcher(PrepareOptionTypeMatcher(false, x.Equal.HasValue ? PrepareAtomValueMatcher(x.Equal.Value, ctxt) : null), PrepareTypeMatcher(x.Expr, ctxt));
    }

    public virtual IMatcher PrepareNameExprTableHintMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlNameExprTableHint)xP;
        return Factory.CreateTSqlNameExprTableHintMatcher(PrepareTypeMatcher(x.Value, ctxt));
    }

    public virtual IMatcher PrepareNoExpandHintMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlNoExpandHint)xP;
        // NoExpandValue is an optional compound; when it is absent the hint still gets an option
        // matcher, over null.
        return Factory.CreateTSqlNoExpandHintMatcher(PrepareOptionTypeMatcher(true, x.NoExpandValue.HasValue ? PrepareTypeMatcher(x.NoExpandValue.Value, ctxt) : null));
    }

    public virtual IMatcher PrepareNoExpandValueMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlNoExpandValue)xP;
        // Comma is an optional atom placed before the required IndexHint compound.
        return Factory.CreateTSqlNoExpandValueMatcher(PrepareOptionTypeMatcher(false, x.Comma.HasValue ? PrepareAtomValueMatcher(x.Comma.Value, ctxt) : null), PrepareTypeMatcher(x.IndexHint, ctxt));
    }

    public virtual IMatcher PrepareStandAloneTableHintMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlStandAloneTableHint)xP;
        // Hint is taken as a single atom value.
        return Factory.CreateTSqlStandAloneTableHintMatcher(PrepareAtomValueMatcher(x.Hint, ctxt));
    }

    public virtual IMatcher PrepareGroupHintMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlGroupHint)xP;
        return Factory.CreateTSqlGroupHintMatcher(PrepareAtomValueMatcher(x.Keyword, ctxt));
    }

    public virtual IMatcher PrepareNameExprQueryHintMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlNameExprQueryHint)xP;
        return Factory.CreateTSqlNameExprQueryHintMatcher(PrepareTypeMatcher(x.Value, ctxt));
    }

    public virtual IMatcher PrepareOptimizeForQueryHintMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlOptimizeForQueryHint)xP;
        // The field is named Unknown but holds a compound, so it goes through PrepareTypeMatcher.
        return Factory.CreateTSqlOptimizeForQueryHintMatcher(PrepareTypeMatcher(x.Unknown, ctxt));
    }

    public virtual IMatcher PrepareOptimizeForUnknownMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlOptimizeForUnknown)xP;
        return Factory.CreateTSqlOptimizeForUnknownMatcher();
    }

    public virtual IMatcher PrepareOptimizeForVariableMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlOptimizeForVariable)xP;
        // VariableItem is a list, handed whole to the sequence helper.
        return Factory.CreateTSqlOptimizeForVariableMatcher(PrepareCompoundSequenceTypeMatcher(x.VariableItem, ctxt));
    }

    public virtual IMatcher PrepareOptimizeForVariableItemMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlOptimizeForVariableItem)xP;
        // Value is a two-way choice: Kind 1 prepares Value1, and any other Kind prepares Value2.
        // For example, a Kind of 2 yields PrepareChoiceTypeMatcher(2, matcher of Value2). The Kind
        // number is passed as an int alongside the chosen matcher, and only the chosen branch is
        // prepared.
        return Factory.CreateTSqlOptimizeForVariableItemMatcher(PrepareTypeMatcher(x.Variable, ctxt), PrepareOptionTypeMatcher(false, x.Equal.HasValue ? PrepareAtomValueMatcher(x.Equal.Value, ctxt) : null), PrepareChoiceTypeMatcher((int)x.Value.Kind, x.Value.Kind == 1 ? PrepareTypeMatcher(x.Value.Value1, ctxt) : PrepareTypeMatcher(x.Value.Value2, ctxt)));
    }

    public virtual IMatcher PrepareTableQueryHintMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlTableQueryHint)xP;
        // Builds three children in the order object name, optional Comma atom (flag false), then
        // the TableHintSequence list.
        return Factory.CreateTSqlTableQueryHintMatcher(PrepareTypeMatcher(x.ExposedObjectName, ctxt), PrepareOptionTypeMatcher(false, x.Comma.HasValue ? PrepareAtomValueMatcher(x.Comma.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(x.TableHintSequence, ctxt));
    }

    public virtual IMatcher PrepareUnionJoinHintMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlUnionJoinHint)xP;
        // Both keywords are required atoms, passed first then second.
        return Factory.CreateTSqlUnionJoinHintMatcher(PrepareAtomValueMatcher(x.FirstKeyword, ctxt), PrepareAtomValueMatcher(x.SecondKeyword, ctxt));
    }

    public virtual IMatcher PrepareUseHintNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlUseHintName)xP;
        return Factory.CreateTSqlUseHintNameMatcher(PrepareTypeMatcher(x.Expr, ctxt));
    }

    public virtual IMatcher PrepareUsePlanNMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlUsePlanN)xP;
        return Factory.CreateTSqlUsePlanNMatcher(PrepareTypeMatcher(x.NLiteralExpr, ctxt));
    }

    public virtual IMatcher PrepareQueryHintOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlQueryHintOption)xP;
        // HintOperation and HintAction are both required atoms.
        return Factory.CreateTSqlQueryHintOptionMatcher(PrepareAtomValueMatcher(x.HintOperation, ctxt), PrepareAtomValueMatcher(x.HintAction, ctxt));
    }

    public virtual IMatcher PrepareInsertBodyStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlInsertBodyStatement)xP;
        // Top and OutputClause are optional compounds, each wrapped with the flag true; IntoBody
        // is required and prepared last.
        return Factory.CreateTSqlInsertBodyStatementMatcher(PrepareOptionTypeMatcher(true, x.Top.HasValue ? PrepareTypeMatcher(x.Top.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.OutputClause.HasValue ? PrepareTypeMatcher(x.OutputClause.Value, ctxt) : null), PrepareTypeMatcher(x.IntoBody, ctxt));
    }

    public virtual IMatcher PrepareInsertIntoBodyStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlInsertIntoBodyStatement)xP;
        // Builds seven children, all optional except InsertionTarget. Into is the only optional
        // atom (flag false); the other options are compounds (flag true). DefaultValues and
        // InsertBody are both optional here, so a matcher is built whether either, both or neither
        // is set, with null-backed option matchers for the missing ones.
        return Factory.CreateTSqlInsertIntoBodyStatementMatcher(PrepareOptionTypeMatcher(false, x.Into.HasValue ? PrepareAtomValueMatcher(x.Into.Value, ctxt) : null), PrepareTypeMatcher(x.InsertionTarget, ctxt), PrepareOptionTypeMatcher(true, x.WithTableHint.HasValue ? PrepareTypeMatcher(x.WithTableHint.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.ColumnList.HasValue ? PrepareTypeMatcher(x.ColumnList.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.OutputClause.HasValue ? PrepareTypeMatcher(x.OutputClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.DefaultValues.HasValue ? PrepareTypeMatcher(x.DefaultValues.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.InsertBody.HasValue ? PrepareTypeMatcher(x.InsertBody.Value, ctxt) : null));
    }

    public virtual IMatcher PrepareInsertIntoExecuteMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlInsertIntoExecute)xP;
        // Execute is a single required compound.
        return Factory.CreateTSqlInsertIntoExecuteMatcher(PrepareTypeMatcher(x.Execute, ctxt));
    }

    public virtual IMatcher PrepareInsertIntoValuesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (TSqlInsertIntoValues)xP;
        // RowList is a list, so the matcher wraps the sequence helper's result directly.
        return Factory.CreateTSqlInsertIntoValuesMatcher(PrepareCompoundSequenceTypeMatcher(x.RowList, ctxt));
    }
}
