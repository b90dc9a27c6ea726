/*
 * Builds a matcher for each of a set of SQL syntax-tree node kinds, with one virtual method per
 * kind so a subclass can override how a single kind is prepared. Each method casts the incoming
 * compound node to its concrete type and prepares a sub-matcher for each child. It does this
 * through the shared PrepareTypeMatcher, PrepareAtomValueMatcher, PrepareOptionTypeMatcher,
 * PrepareChoiceTypeMatcher and PrepareCompoundSequenceTypeMatcher helpers, passing the same
 * context to every call. It then hands the sub-matchers to the matching Factory create method. C#
 * evaluates arguments left to right before the call, so children are always prepared before their
 * parent's matcher is created.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using System.Collections.Immutable;
namespace Miberia.T12Data.Sql.Ast.AMG
{
    using Zenletia.Common.AST;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

/// <summary>
/// The cast doubles as a type check: a node of any other type throws InvalidCastException before
/// the factory is reached. This matcher takes no child matchers, so nothing read from subject is
/// passed on.
/// </summary>
public virtual IMatcher PrepareTableQueueOptionMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdTableQueueOption)xP;
	 return Factory.CreateTdTableQueueOptionMatcher( );
}
            

/// <summary>
/// The single required child goes through PrepareTypeMatcher with the same context, which recurses
/// into that child's own Prepare method.
/// </summary>
public virtual IMatcher PrepareOrderColumnNameMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdOrderColumnName)xP;
	 return Factory.CreateTdOrderColumnNameMatcher( PrepareTypeMatcher(subject.OrderColumnName, ctxt) );
}
            

public virtual IMatcher PrepareOrderingMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdOrdering)xP;
	 // An absent optional field still yields an argument: null is wrapped in an option matcher, so
	 // the factory always receives two arguments in fixed positions. For example, with no
	 // ValuesHash and an OrderColumnName present, the calls are option(true, null) and then
	 // option(true, column matcher).
	 return Factory.CreateTdOrderingMatcher( PrepareOptionTypeMatcher(true, subject.ValuesHash.HasValue ? PrepareTypeMatcher(subject.ValuesHash.Value, ctxt) : null ), PrepareOptionTypeMatcher(true, subject.OrderColumnName.HasValue ? PrepareTypeMatcher(subject.OrderColumnName.Value, ctxt) : null ) );
}
            

public virtual IMatcher PrepareOrUnknownMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdOrUnknown)xP;
	 // Like the other keyword-only nodes here, the node carries nothing to match beyond its type.
	 return Factory.CreateTdOrUnknownMatcher( );
}
            

public virtual IMatcher PrepareCommaUnknownMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdCommaUnknown)xP;
	 // Same no-child pattern: only the cast's type check matters before the factory call.
	 return Factory.CreateTdCommaUnknownMatcher( );
}
            

public virtual IMatcher PrepareParameterDeclarationMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdParameterDeclaration)xP;
	 // Name is read through a cast to SqlParameterDeclaration, so the member used is the one
	 // declared on that base type. ParameterAttribute is a list prepared whole by one sequence
	 // call, and ColumnType is required.
	 return Factory.CreateTdParameterDeclarationMatcher( PrepareOptionTypeMatcher(true, subject.ParameterMode.HasValue ? PrepareTypeMatcher(subject.ParameterMode.Value, ctxt) : null ), PrepareOptionTypeMatcher(true, ((SqlParameterDeclaration)subject).Name.HasValue ? PrepareTypeMatcher(((SqlParameterDeclaration)subject).Name.Value, ctxt) : null ), PrepareTypeMatcher(subject.ColumnType, ctxt), PrepareCompoundSequenceTypeMatcher(subject.ParameterAttribute, ctxt) );
}
            

public virtual IMatcher PrepareParamFormatAsNameMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdParamFormatAsName)xP;
	 // For the Param choice, Kind 1 prepares Value1 and any other Kind, not only 2, prepares
	 // Value2; the Kind itself is also passed along. The option flag is false for the parenthesis
	 // atoms and true for the compound Format and AsClause, as in every option call in this file.
	 return Factory.CreateTdParamFormatAsNameMatcher( PrepareChoiceTypeMatcher(subject.Param.Kind, subject.Param.Kind == 1 ? PrepareTypeMatcher(subject.Param.Value1, ctxt) : PrepareTypeMatcher(subject.Param.Value2, ctxt)), PrepareOptionTypeMatcher(false, subject.Lpar.HasValue ? PrepareAtomValueMatcher(subject.Lpar.Value, ctxt) : null ), PrepareOptionTypeMatcher(true, subject.Format.HasValue ? PrepareTypeMatcher(subject.Format.Value, ctxt) : null ), PrepareOptionTypeMatcher(false, subject.Rpar.HasValue ? PrepareAtomValueMatcher(subject.Rpar.Value, ctxt) : null ), PrepareOptionTypeMatcher(true, subject.AsClause.HasValue ? PrepareTypeMatcher(subject.AsClause.Value, ctxt) : null ) );
}
            

public virtual IMatcher PrepareParenthesizedLiteralMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdParenthesizedLiteral)xP;
	 // Literal is prepared as an atom value rather than through PrepareTypeMatcher.
	 return Factory.CreateTdParenthesizedLiteralMatcher( PrepareAtomValueMatcher(subject.Literal, ctxt) );
}
            

public virtual IMatcher PreparePartitionByMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdPartitionBy)xP;
	 // The parentheses and the trailing comma are optional atom tokens, flagged false, around the
	 // PartitioningLevel list. Arguments are positional, so their order must match the factory's
	 // parameters.
	 return Factory.CreateTdPartitionByMatcher( PrepareOptionTypeMatcher(false, subject.Lpar.HasValue ? PrepareAtomValueMatcher(subject.Lpar.Value, ctxt) : null ), PrepareCompoundSequenceTypeMatcher(subject.PartitioningLevel, ctxt), PrepareOptionTypeMatcher(false, subject.Rpar.HasValue ? PrepareAtomValueMatcher(subject.Rpar.Value, ctxt) : null ), PrepareOptionTypeMatcher(false, subject.Comma.HasValue ? PrepareAtomValueMatcher(subject.Comma.Value, ctxt) : null ) );
}
            

public virtual IMatcher PreparePartitionByColumnExprMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdPartitionByColumnExpr)xP;
	 // All three children are optional, so a node with none of them still produces three option
	 // matchers, each wrapping null.
	 return Factory.CreateTdPartitionByColumnExprMatcher( PrepareOptionTypeMatcher(true, subject.AutoCompress.HasValue ? PrepareTypeMatcher(subject.AutoCompress.Value, ctxt) : null ), PrepareOptionTypeMatcher(true, subject.ColumnPartition.HasValue ? PrepareTypeMatcher(subject.ColumnPartition.Value, ctxt) : null ), PrepareOptionTypeMatcher(true, subject.AddConstant.HasValue ? PrepareTypeMatcher(subject.AddConstant.Value, ctxt) : null ) );
}
            

public virtual IMatcher PreparePartitionByDerivedColumnLevelMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdPartitionByDerivedColumnLevel)xP;
	 // ColName and DataType are required compound children; only AddConstant may be absent.
	 return Factory.CreateTdPartitionByDerivedColumnLevelMatcher( PrepareTypeMatcher(subject.ColName, ctxt), PrepareTypeMatcher(subject.DataType, ctxt), PrepareOptionTypeMatcher(true, subject.AddConstant.HasValue ? PrepareTypeMatcher(subject.AddConstant.Value, ctxt) : null ) );
}
            

public virtual IMatcher PreparePartitionByExprMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdPartitionByExpr)xP;
	 // One required expression is followed by the same optional AddConstant handling used by the
	 // other partition forms.
	 return Factory.CreateTdPartitionByExprMatcher( PrepareTypeMatcher(subject.Expr, ctxt), PrepareOptionTypeMatcher(true, subject.AddConstant.HasValue ? PrepareTypeMatcher(subject.AddConstant.Value, ctxt) : null ) );
}
            

public virtual IMatcher PreparePeriodDiffFunctionExprMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdPeriodDiffFunctionExpr)xP;
	 // The keyword sits between the two period expressions, and that left, keyword, right order is
	 // kept in the factory call.
	 return Factory.CreateTdPeriodDiffFunctionExprMatcher( PrepareTypeMatcher(subject.LeftPeriodVariableExpr, ctxt), PrepareTypeMatcher(subject.Keyword, ctxt), PrepareTypeMatcher(subject.RightPeriodVariableExpr, ctxt) );
}
            

public virtual IMatcher PreparePeriodLiteralMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdPeriodLiteral)xP;
	 // The wrapped period literal is a compound child here, not an atom.
	 return Factory.CreateTdPeriodLiteralMatcher( PrepareTypeMatcher(subject.PeriodLiteral, ctxt) );
}
            

public virtual IMatcher PreparePivotInItemMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdPivotInItem)xP;
	 // Exprs goes through a single PrepareTypeMatcher call rather than a sequence call; the alias
	 // is optional.
	 return Factory.CreateTdPivotInItemMatcher( PrepareTypeMatcher(subject.Exprs, ctxt), PrepareOptionTypeMatcher(true, subject.Aas.HasValue ? PrepareTypeMatcher(subject.Aas.Value, ctxt) : null ) );
}
            

public virtual IMatcher PreparePrintStatementMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdPrintStatement)xP;
	 // Only the identifier is matched.
	 return Factory.CreateTdPrintStatementMatcher( PrepareTypeMatcher(subject.Ident, ctxt) );
}
            

public virtual IMatcher PreparePrivilegeCreatorMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdPrivilegeCreator)xP;
	 // No child matchers; the cast only confirms the node type.
	 return Factory.CreateTdPrivilegeCreatorMatcher( );
}
            

public virtual IMatcher PreparePrivilegeOwnerMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdPrivilegeOwner)xP;
	 // Same as the creator form: type check, then a parameterless factory call.
	 return Factory.CreateTdPrivilegeOwnerMatcher( );
}
            

public virtual IMatcher PrepareProcedureBodyMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdProcedureBody)xP;
	 // The body's one statement is prepared recursively, so a nested statement tree is matched
	 // through its own Prepare method.
	 return Factory.CreateTdProcedureBodyMatcher( PrepareTypeMatcher(subject.Statement, ctxt) );
}
            

public virtual IMatcher PrepareQualifiedAsteriskAllMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdQualifiedAsteriskAll)xP;
	 // Choice handling picks the branch by Kind. For example, Kind 2 skips Value1 entirely and
	 // prepares only Value2, so the unused branch is never read.
	 return Factory.CreateTdQualifiedAsteriskAllMatcher( PrepareChoiceTypeMatcher(subject.QualifiedAsterisk.Kind, subject.QualifiedAsterisk.Kind == 1 ? PrepareTypeMatcher(subject.QualifiedAsterisk.Value1, ctxt) : PrepareTypeMatcher(subject.QualifiedAsterisk.Value2, ctxt)) );
}
            

public virtual IMatcher PrepareRdiffKeywordMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdRdiffKeyword)xP;
	 // Keyword node with no children.
	 return Factory.CreateTdRdiffKeywordMatcher( );
}
            

public virtual IMatcher PrepareLdiffKeywordMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdLdiffKeyword)xP;
	 // Keyword node with no children.
	 return Factory.CreateTdLdiffKeywordMatcher( );
}
            

public virtual IMatcher PrepareRenameAsKeywordMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdRenameAsKeyword)xP;
	 // Keyword node with no children.
	 return Factory.CreateTdRenameAsKeywordMatcher( );
}
            

public virtual IMatcher PrepareRenameToKeywordMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdRenameToKeyword)xP;
	 // Keyword node with no children.
	 return Factory.CreateTdRenameToKeywordMatcher( );
}
            

public virtual IMatcher PrepareRenameMacroMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdRenameMacro)xP;
	 // Old name, the AS/TO keyword node and new name are all compound children, in source order.
	 return Factory.CreateTdRenameMacroMatcher( PrepareTypeMatcher(subject.OldName, ctxt), PrepareTypeMatcher(subject.RenameAsTo, ctxt), PrepareTypeMatcher(subject.NewName, ctxt) );
}
            

public virtual IMatcher PrepareRenameTableMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdRenameTable)xP;
	 // Identical in shape to the macro rename, with RenameAsTo prepared as a compound node.
	 return Factory.CreateTdRenameTableMatcher( PrepareTypeMatcher(subject.OldName, ctxt), PrepareTypeMatcher(subject.RenameAsTo, ctxt), PrepareTypeMatcher(subject.NewName, ctxt) );
}
            

public virtual IMatcher PrepareRenameViewMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdRenameView)xP;
	 // Unlike the macro and table renames, RenameAsTo is prepared here as an atom value.
	 return Factory.CreateTdRenameViewMatcher( PrepareTypeMatcher(subject.OldName, ctxt), PrepareAtomValueMatcher(subject.RenameAsTo, ctxt), PrepareTypeMatcher(subject.NewName, ctxt) );
}
            

public virtual IMatcher PrepareReplaceMacroStartMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdReplaceMacroStart)xP;
	 // Only the node type is checked.
	 return Factory.CreateTdReplaceMacroStartMatcher( );
}
            

public virtual IMatcher PrepareReplaceProcedureStartMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdReplaceProcedureStart)xP;
	 // Only the node type is checked.
	 return Factory.CreateTdReplaceProcedureStartMatcher( );
}
            

public virtual IMatcher PrepareReturningSequenceMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdReturningSequence)xP;
	 // Only the node type is checked.
	 return Factory.CreateTdReturningSequenceMatcher( );
}
            

public virtual IMatcher PrepareReturnsDataTypeMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdReturnsDataType)xP;
	 // The data type is required; the locator indication and character-set phrase are each
	 // optional and wrapped even when absent.
	 return Factory.CreateTdReturnsDataTypeMatcher( PrepareTypeMatcher(subject.DataType, ctxt), PrepareOptionTypeMatcher(true, subject.LocatorIndication.HasValue ? PrepareTypeMatcher(subject.LocatorIndication.Value, ctxt) : null ), PrepareOptionTypeMatcher(true, subject.CharacterSetPhrase.HasValue ? PrepareTypeMatcher(subject.CharacterSetPhrase.Value, ctxt) : null ) );
}
            

public virtual IMatcher PrepareReturnsStyleClauseMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdReturnsStyleClause)xP;
	 // Name is the one compound child.
	 return Factory.CreateTdReturnsStyleClauseMatcher( PrepareTypeMatcher(subject.Name, ctxt) );
}
            

public virtual IMatcher PrepareRollBackLiteralMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdRollBackLiteral)xP;
	 // The abort message is an atom value, matched directly rather than through a nested node.
	 return Factory.CreateTdRollBackLiteralMatcher( PrepareAtomValueMatcher(subject.AbortMessage, ctxt) );
}
            

public virtual IMatcher PrepareRowKeywordMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdRowKeyword)xP;
	 // Keyword node with no children.
	 return Factory.CreateTdRowKeywordMatcher( );
}
            

public virtual IMatcher PrepareSampleClauseMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdSampleClause)xP;
	 // The four optional modifier tokens are atoms, flagged false, and come before the required
	 // SampleValue choice. For example, with only With present, the first option wraps an atom
	 // matcher and the next three wrap null.
	 return Factory.CreateTdSampleClauseMatcher( PrepareOptionTypeMatcher(false, subject.With.HasValue ? PrepareAtomValueMatcher(subject.With.Value, ctxt) : null ), PrepareOptionTypeMatcher(false, subject.Replacement.HasValue ? PrepareAtomValueMatcher(subject.Replacement.Value, ctxt) : null ), PrepareOptionTypeMatcher(false, subject.Randomized.HasValue ? PrepareAtomValueMatcher(subject.Randomized.Value, ctxt) : null ), PrepareOptionTypeMatcher(false, subject.Allocation.HasValue ? PrepareAtomValueMatcher(subject.Allocation.Value, ctxt) : null ), PrepareChoiceTypeMatcher(subject.SampleValue.Kind, subject.SampleValue.Kind == 1 ? PrepareTypeMatcher(subject.SampleValue.Value1, ctxt) : PrepareTypeMatcher(subject.SampleValue.Value2, ctxt)) );
}
            

public virtual IMatcher PrepareSampleSequenceMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdSampleSequence)xP;
	 // The whole Expr list is handled by one sequence call.
	 return Factory.CreateTdSampleSequenceMatcher( PrepareCompoundSequenceTypeMatcher(subject.Expr, ctxt) );
}
            

public virtual IMatcher PrepareSampleWhenMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdSampleWhen)xP;
	 // A single condition is paired with its list of THEN items.
	 return Factory.CreateTdSampleWhenMatcher( PrepareTypeMatcher(subject.Condition, ctxt), PrepareCompoundSequenceTypeMatcher(subject.ThenList, ctxt) );
}
            

public virtual IMatcher PrepareSchemaPropertyMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdSchemaProperty)xP;
	 // Name and value are both compound children, kept in that order.
	 return Factory.CreateTdSchemaPropertyMatcher( PrepareTypeMatcher(subject.PropertyName, ctxt), PrepareTypeMatcher(subject.PropertyValue, ctxt) );
}
            

public virtual IMatcher PrepareSchemaWithMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdSchemaWith)xP;
	 // All properties are handled by one sequence call.
	 return Factory.CreateTdSchemaWithMatcher( PrepareCompoundSequenceTypeMatcher(subject.Properties, ctxt) );
}
            

public virtual IMatcher PrepareSelectBodyMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdSelectBody)xP;
	 // The three lists are passed in fixed order: start options, then columns, then the remaining
	 // clauses.
	 return Factory.CreateTdSelectBodyMatcher( PrepareCompoundSequenceTypeMatcher(subject.StartOptions, ctxt), PrepareCompoundSequenceTypeMatcher(subject.Columns, ctxt), PrepareCompoundSequenceTypeMatcher(subject.SelectBodyClauses, ctxt) );
}
            

public virtual IMatcher PrepareSelectConsumeMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdSelectConsume)xP;
	 // One and SelectBody are read from the derived node, while OrderBy, ResultOffset and
	 // FetchFirstClause are read through a cast to SqlSetQuery. Each of those three is optional
	 // and becomes option(true, …) even when absent.
	 return Factory.CreateTdSelectConsumeMatcher( PrepareTypeMatcher(subject.One, ctxt), PrepareTypeMatcher(subject.SelectBody, ctxt), PrepareOptionTypeMatcher(true, ((SqlSetQuery)subject).OrderBy.HasValue ? PrepareTypeMatcher(((SqlSetQuery)subject).OrderBy.Value, ctxt) : null ), PrepareOptionTypeMatcher(true, ((SqlSetQuery)subject).ResultOffset.HasValue ? PrepareTypeMatcher(((SqlSetQuery)subject).ResultOffset.Value, ctxt) : null ), PrepareOptionTypeMatcher(true, ((SqlSetQuery)subject).FetchFirstClause.HasValue ? PrepareTypeMatcher(((SqlSetQuery)subject).FetchFirstClause.Value, ctxt) : null ) );
}
            

public virtual IMatcher PrepareServerCharacterSetMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdServerCharacterSet)xP;
	 // The alias is an atom value.
	 return Factory.CreateTdServerCharacterSetMatcher( PrepareAtomValueMatcher(subject.Alias, ctxt) );
}
            

public virtual IMatcher PrepareSetQuantifierUniqueMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdSetQuantifierUnique)xP;
	 // Only the node type is checked.
	 return Factory.CreateTdSetQuantifierUniqueMatcher( );
}
            

public virtual IMatcher PrepareSetVariablesDotNameMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdSetVariablesDotName)xP;
	 // The dot is matched as an atom token between two compound name parts.
	 return Factory.CreateTdSetVariablesDotNameMatcher( PrepareTypeMatcher(subject.Left, ctxt), PrepareAtomValueMatcher(subject.Dot, ctxt), PrepareTypeMatcher(subject.Right, ctxt) );
}
            

public virtual IMatcher PrepareShowMapMatcher(ICompound xP, IPrepareContext ctxt)
{
	var subject = (Miberia.T12Data.Sql.Ast.TdShowMap)xP;
	 // The optional InXml child comes before the required Name, and that order is kept in the
	 // factory call.
	 return Factory.CreateTdShowMapMatcher( PrepareOptionTypeMatcher(true, subject.InXml.HasValue ? PrepareTypeMatcher(subject.InXml.Value, ctxt) : null ), PrepareTypeMatcher(subject.Name, ctxt) );
}
            
    }
}
