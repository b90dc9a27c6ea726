/*
 * Builds matcher objects from parsed Oracle SQL syntax-tree nodes so they can later be compared
 * against other trees. Each Prepare method casts the generic ICompound it receives to one concrete
 * node type and reads that node's fields in declaration order. It turns each field into a child
 * matcher with the inherited helpers: plain children go through PrepareTypeMatcher or
 * PrepareAtomValueMatcher, optional ones through PrepareOptionTypeMatcher, alternatives through
 * PrepareChoiceTypeMatcher and repeated children through PrepareCompoundSequenceTypeMatcher. It
 * then passes the child matchers to the matching Create method on the shared Factory. Factory must
 * be assigned before any Prepare call, and the same ctxt is passed unchanged down the whole
 * recursion.
 */
namespace Miberia.Ora.Sql.Ast.AMG;

using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
	/// <summary>
	/// Shared by every Prepare method in this class; if it is still null when a Prepare method
	/// runs, the Create call throws NullReferenceException after the child matchers have already
	/// been built.
	/// </summary>
	public ASTMatcherFactory Factory;

	/// <summary>
	/// The cast to OraCastFunction throws InvalidCastException when xP is any other node type, and
	/// every method below follows the same rule for its own type. C# evaluates arguments left to
	/// right, so the operand is prepared first, then the target, then the two optional clauses.
	/// When DefaultClause.HasValue is false, PrepareTypeMatcher is never called for it and
	/// PrepareOptionTypeMatcher receives null. For example, a cast with a format clause but no
	/// default clause yields a null third inner matcher and a real fourth one.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCastFunctionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraCastFunction)xP);
		return this.Factory.CreateOraCastFunctionMatcher(
			PrepareTypeMatcher(xP_LHS.CastOperand, ctxt),
			PrepareTypeMatcher(xP_LHS.Target, ctxt),
			PrepareOptionTypeMatcher(true, xP_LHS.DefaultClause.HasValue ? PrepareTypeMatcher(xP_LHS.DefaultClause.Value, ctxt) : null),
			PrepareOptionTypeMatcher(true, xP_LHS.FmtClause.HasValue ? PrepareTypeMatcher(xP_LHS.FmtClause.Value, ctxt) : null));
	}

	/// <summary>
	/// Every child here is required, including the left and right punctuators. Each is prepared as
	/// a full type matcher rather than an atom, so the bracket tokens are matched the same way as
	/// the subquery between them.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCastMultisetMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraCastMultiset)xP);
		return this.Factory.CreateOraCastMultisetMatcher(
			PrepareTypeMatcher(xP_LHS.LeftPunctuator, ctxt),
			PrepareTypeMatcher(xP_LHS.SubQuery, ctxt),
			PrepareTypeMatcher(xP_LHS.RightPunctuator, ctxt));
	}

	/// <summary>
	/// The node holds a single atom field, so the resulting matcher compares only that value.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExtractAbbrRegionFieldKeywordMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraExtractAbbrRegionFieldKeyword)xP);
		return this.Factory.CreateOraExtractAbbrRegionFieldKeywordMatcher(
			PrepareAtomValueMatcher(xP_LHS.TimezoneAbbrRegion, ctxt));
	}

	/// <summary>
	/// Mixes three kinds of child: a nested aggregate function and an ORDER BY node as type
	/// matchers, a keyword as an atom, and an optional partition clause. That clause becomes a null
	/// inner matcher when it is absent.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareFirstOrLastFunctionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraFirstOrLastFunction)xP);
		return this.Factory.CreateOraFirstOrLastFunctionMatcher(
			PrepareTypeMatcher(xP_LHS.AggregateGeneralFunction, ctxt),
			PrepareAtomValueMatcher(xP_LHS.Keyword, ctxt),
			PrepareTypeMatcher(xP_LHS.OrderBy, ctxt),
			PrepareOptionTypeMatcher(true, xP_LHS.OverPartitionClause.HasValue ? PrepareTypeMatcher(xP_LHS.OverPartitionClause.Value, ctxt) : null));
	}

	/// <summary>
	/// The keyword is prepared first as an atom. The set quantifier and the analytic OVER clause
	/// are each optional and wrapped independently, so a node may have either, both or neither.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareGeneralSetFunctionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraGeneralSetFunction)xP);
		return this.Factory.CreateOraGeneralSetFunctionMatcher(
			PrepareAtomValueMatcher(xP_LHS.Keyword, ctxt),
			PrepareOptionTypeMatcher(true, xP_LHS.SetQuantifier.HasValue ? PrepareTypeMatcher(xP_LHS.SetQuantifier.Value, ctxt) : null),
			PrepareTypeMatcher(xP_LHS.ValueExpression, ctxt),
			PrepareOptionTypeMatcher(true, xP_LHS.OverAnalyticClause.HasValue ? PrepareTypeMatcher(xP_LHS.OverAnalyticClause.Value, ctxt) : null));
	}

	/// <summary>
	/// Same shape as the first/last function minus its leading aggregate child: keyword atom,
	/// required ORDER BY, then an optional partition clause.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareKeepDenseRankMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraKeepDenseRank)xP);
		return this.Factory.CreateOraKeepDenseRankMatcher(
			PrepareAtomValueMatcher(xP_LHS.Keyword, ctxt),
			PrepareTypeMatcher(xP_LHS.OrderBy, ctxt),
			PrepareOptionTypeMatcher(true, xP_LHS.OverPartitionClause.HasValue ? PrepareTypeMatcher(xP_LHS.OverPartitionClause.Value, ctxt) : null));
	}

	/// <summary>
	/// A thin wrapper: the only child is the windows clause, prepared as a type matcher.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareOverAvWindowClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraOverAvWindowClause)xP);
		return this.Factory.CreateOraOverAvWindowClauseMatcher(
			PrepareTypeMatcher(xP_LHS.WindowsClause, ctxt));
	}

	/// <summary>
	/// Both the expression and its OVER clause are required here, unlike the optional OVER clauses
	/// of the set functions above.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareRatioToReportFunctionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraRatioToReportFunction)xP);
		return this.Factory.CreateOraRatioToReportFunctionMatcher(
			PrepareTypeMatcher(xP_LHS.Expr, ctxt),
			PrepareTypeMatcher(xP_LHS.OverClause, ctxt));
	}

	/// <summary>
	/// The factory method takes no arguments, so any OraSysdateFunction node produces a matcher
	/// with no child matchers. A node of another type still fails at the cast.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSysdateFunctionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraSysdateFunction)xP);
		return this.Factory.CreateOraSysdateFunctionMatcher();
	}

	/// <summary>
	/// The expression to convert is required. The default value and the format/NLS parameter are
	/// optional and prepared independently of each other.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareToDateFunctionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraToDateFunction)xP);
		return this.Factory.CreateOraToDateFunctionMatcher(
			PrepareTypeMatcher(xP_LHS.ExprToConvert, ctxt),
			PrepareOptionTypeMatcher(true, xP_LHS.DefaultDate.HasValue ? PrepareTypeMatcher(xP_LHS.DefaultDate.Value, ctxt) : null),
			PrepareOptionTypeMatcher(true, xP_LHS.FormatNlsparam.HasValue ? PrepareTypeMatcher(xP_LHS.FormatNlsparam.Value, ctxt) : null));
	}

	/// <summary>
	/// The single atom child is the returned value held by the default clause.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareToFunctionDefaultMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraToFunctionDefault)xP);
		return this.Factory.CreateOraToFunctionDefaultMatcher(
			PrepareAtomValueMatcher(xP_LHS.ReturnValue, ctxt));
	}

	/// <summary>
	/// Within this file, the flag passed to PrepareOptionTypeMatcher is false exactly where the
	/// inner matcher comes from PrepareAtomValueMatcher and true where it comes from
	/// PrepareTypeMatcher. Here Comma2 takes false and Nlsparam takes true, and anyone adding an
	/// optional field should keep that pairing.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareToFunctionFormatNLSParamMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraToFunctionFormatNLSParam)xP);
		return this.Factory.CreateOraToFunctionFormatNLSParamMatcher(
			PrepareTypeMatcher(xP_LHS.Format, ctxt),
			PrepareOptionTypeMatcher(false, xP_LHS.Comma2.HasValue ? PrepareAtomValueMatcher(xP_LHS.Comma2.Value, ctxt) : null),
			PrepareOptionTypeMatcher(true, xP_LHS.Nlsparam.HasValue ? PrepareTypeMatcher(xP_LHS.Nlsparam.Value, ctxt) : null));
	}

	/// <summary>
	/// Same three-part layout as the date conversion: required expression, optional default,
	/// optional format/NLS parameter.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareToNumberFunctionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraToNumberFunction)xP);
		return this.Factory.CreateOraToNumberFunctionMatcher(
			PrepareTypeMatcher(xP_LHS.ExprToConvert, ctxt),
			PrepareOptionTypeMatcher(true, xP_LHS.DefaultNumber.HasValue ? PrepareTypeMatcher(xP_LHS.DefaultNumber.Value, ctxt) : null),
			PrepareOptionTypeMatcher(true, xP_LHS.FormatNlsparam.HasValue ? PrepareTypeMatcher(xP_LHS.FormatNlsparam.Value, ctxt) : null));
	}

	/// <summary>
	/// Adds a leading keyword atom before the same expression/default/format layout used by the
	/// date and number conversions.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareToTimestampFunctionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraToTimestampFunction)xP);
		return this.Factory.CreateOraToTimestampFunctionMatcher(
			PrepareAtomValueMatcher(xP_LHS.Keyword, ctxt),
			PrepareTypeMatcher(xP_LHS.ExprToConvert, ctxt),
			PrepareOptionTypeMatcher(true, xP_LHS.DefaultTimestamp.HasValue ? PrepareTypeMatcher(xP_LHS.DefaultTimestamp.Value, ctxt) : null),
			PrepareOptionTypeMatcher(true, xP_LHS.FormatNlsparam.HasValue ? PrepareTypeMatcher(xP_LHS.FormatNlsparam.Value, ctxt) : null));
	}

	/// <summary>
	/// All arguments sit in one Arguments child, so the matcher compares them as a single nested
	/// node.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareTruncFunctionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraTruncFunction)xP);
		return this.Factory.CreateOraTruncFunctionMatcher(
			PrepareTypeMatcher(xP_LHS.Arguments, ctxt));
	}

	/// <summary>
	/// Like the sysdate case, only the node type is checked, because the factory method takes no
	/// children.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareUidFunctionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraUidFunction)xP);
		return this.Factory.CreateOraUidFunctionMatcher();
	}

	/// <summary>
	/// The alias part, Aas, is optional. An expression with no alias gives a null inner matcher in
	/// second position.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExprAsIdentifierMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraExprAsIdentifier)xP);
		return this.Factory.CreateOraExprAsIdentifierMatcher(
			PrepareTypeMatcher(xP_LHS.Expression, ctxt),
			PrepareOptionTypeMatcher(true, xP_LHS.Aas.HasValue ? PrepareTypeMatcher(xP_LHS.Aas.Value, ctxt) : null));
	}

	/// <summary>
	/// All three children are optional atoms, each with flag false. A node with none of them still
	/// yields a matcher built from three option matchers, each given null.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareReturningSequenceByRefMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraReturningSequenceByRef)xP);
		return this.Factory.CreateOraReturningSequenceByRefMatcher(
			PrepareOptionTypeMatcher(false, xP_LHS.Returning.HasValue ? PrepareAtomValueMatcher(xP_LHS.Returning.Value, ctxt) : null),
			PrepareOptionTypeMatcher(false, xP_LHS.Lpar.HasValue ? PrepareAtomValueMatcher(xP_LHS.Lpar.Value, ctxt) : null),
			PrepareOptionTypeMatcher(false, xP_LHS.Rpar.HasValue ? PrepareAtomValueMatcher(xP_LHS.Rpar.Value, ctxt) : null));
	}

	/// <summary>
	/// NameForm is an atom and ElementName a type child. The optional comma is followed by
	/// Contents, a sequence of compounds that is passed whole to
	/// PrepareCompoundSequenceTypeMatcher.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareXmlElementMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraXmlElement)xP);
		return this.Factory.CreateOraXmlElementMatcher(
			PrepareAtomValueMatcher(xP_LHS.NameForm, ctxt),
			PrepareTypeMatcher(xP_LHS.ElementName, ctxt),
			PrepareOptionTypeMatcher(false, xP_LHS.Comma.HasValue ? PrepareAtomValueMatcher(xP_LHS.Comma.Value, ctxt) : null),
			PrepareCompoundSequenceTypeMatcher(xP_LHS.Contents, ctxt));
	}

	/// <summary>
	/// The namespaces are held in one sequence field, prepared as a compound sequence.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareXMLNamespacesClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraXMLNamespacesClause)xP);
		return this.Factory.CreateOraXMLNamespacesClauseMatcher(
			PrepareCompoundSequenceTypeMatcher(xP_LHS.NamespacesSequence, ctxt));
	}

	/// <summary>
	/// The optional By and Value atoms are prepared before the sequence of passed expressions, in
	/// that order.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareXMLPassingClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraXMLPassingClause)xP);
		return this.Factory.CreateOraXMLPassingClauseMatcher(
			PrepareOptionTypeMatcher(false, xP_LHS.By.HasValue ? PrepareAtomValueMatcher(xP_LHS.By.Value, ctxt) : null),
			PrepareOptionTypeMatcher(false, xP_LHS.Value.HasValue ? PrepareAtomValueMatcher(xP_LHS.Value.Value, ctxt) : null),
			PrepareCompoundSequenceTypeMatcher(xP_LHS.ExpressionsSequence, ctxt));
	}

	/// <summary>
	/// The target is required, while the comma and the value expression are separately optional.
	/// The comma is an atom with flag false and the value expression a type child with flag true.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareXmlPiMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraXmlPi)xP);
		return this.Factory.CreateOraXmlPiMatcher(
			PrepareTypeMatcher(xP_LHS.Target, ctxt),
			PrepareOptionTypeMatcher(false, xP_LHS.Comma.HasValue ? PrepareAtomValueMatcher(xP_LHS.Comma.Value, ctxt) : null),
			PrepareOptionTypeMatcher(true, xP_LHS.ValueExpr.HasValue ? PrepareTypeMatcher(xP_LHS.ValueExpr.Value, ctxt) : null));
	}

	/// <summary>
	/// DocumentContent is an atom, the value expression is required, and the AS type and indent
	/// clauses are optional nodes. Those two clauses have their own Prepare methods below.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareXmlSerializeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraXmlSerialize)xP);
		return this.Factory.CreateOraXmlSerializeMatcher(
			PrepareAtomValueMatcher(xP_LHS.DocumentContent, ctxt),
			PrepareTypeMatcher(xP_LHS.ValueExpr, ctxt),
			PrepareOptionTypeMatcher(true, xP_LHS.AsType.HasValue ? PrepareTypeMatcher(xP_LHS.AsType.Value, ctxt) : null),
			PrepareOptionTypeMatcher(true, xP_LHS.Indent.HasValue ? PrepareTypeMatcher(xP_LHS.Indent.Value, ctxt) : null));
	}

	/// <summary>
	/// Holds only the data type of the AS clause used by the serialize node above.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareXmlSerializeAsTypeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraXmlSerializeAsType)xP);
		return this.Factory.CreateOraXmlSerializeAsTypeMatcher(
			PrepareTypeMatcher(xP_LHS.DataType, ctxt));
	}

	/// <summary>
	/// The optional No atom and the optional size assignment are independent. For example, a node
	/// with only SizeAssign gives a null first inner matcher and a type matcher second.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareXmlSerializeIndentMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraXmlSerializeIndent)xP);
		return this.Factory.CreateOraXmlSerializeIndentMatcher(
			PrepareOptionTypeMatcher(false, xP_LHS.No.HasValue ? PrepareAtomValueMatcher(xP_LHS.No.Value, ctxt) : null),
			PrepareOptionTypeMatcher(true, xP_LHS.SizeAssign.HasValue ? PrepareTypeMatcher(xP_LHS.SizeAssign.Value, ctxt) : null));
	}

	/// <summary>
	/// A single required size value, prepared as a type matcher.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareXmlSerializeSizeAssignMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraXmlSerializeSizeAssign)xP);
		return this.Factory.CreateOraXmlSerializeSizeAssignMatcher(
			PrepareTypeMatcher(xP_LHS.SizeValue, ctxt));
	}

	/// <summary>
	/// The only child is optional, so a node without a policy clause yields a matcher whose one
	/// inner matcher is null.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAddPolicyClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraAddPolicyClause)xP);
		return this.Factory.CreateOraAddPolicyClauseMatcher(
			PrepareOptionTypeMatcher(true, xP_LHS.PolicyClause.HasValue ? PrepareTypeMatcher(xP_LHS.PolicyClause.Value, ctxt) : null));
	}

	/// <summary>
	/// Compress is a two-way choice. Kind is cast to int and passed along, and only the active
	/// branch is prepared: Kind 1 prepares Value1, and any other Kind, for example 2, prepares
	/// Value2. The unused branch is never read.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAdvancedIndexCompressionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraAdvancedIndexCompression)xP);
		return this.Factory.CreateOraAdvancedIndexCompressionMatcher(
			PrepareChoiceTypeMatcher((int)xP_LHS.Compress.Kind, xP_LHS.Compress.Kind == 1 ? PrepareTypeMatcher(xP_LHS.Compress.Value1, ctxt) : PrepareTypeMatcher(xP_LHS.Compress.Value2, ctxt)));
	}

	/// <summary>
	/// Six children in field order: the table name, two compound sequences, the WHERE condition, an
	/// optional local partitioned index and the index attribute sequence.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareBitmapJoinIndexClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraBitmapJoinIndexClause)xP);
		return this.Factory.CreateOraBitmapJoinIndexClauseMatcher(
			PrepareTypeMatcher(xP_LHS.TableName, ctxt),
			PrepareCompoundSequenceTypeMatcher(xP_LHS.BitmapJoinIndexClauseSeq, ctxt),
			PrepareCompoundSequenceTypeMatcher(xP_LHS.NameWithAliaSequence, ctxt),
			PrepareTypeMatcher(xP_LHS.WhereCondition, ctxt),
			PrepareOptionTypeMatcher(true, xP_LHS.LocalPartitionedIndex.HasValue ? PrepareTypeMatcher(xP_LHS.LocalPartitionedIndex.Value, ctxt) : null),
			PrepareCompoundSequenceTypeMatcher(xP_LHS.IndexAttributes, ctxt));
	}

	/// <summary>
	/// The cluster name is required, and the index attributes are passed as a compound sequence.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareClusterIndexClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraClusterIndexClause)xP);
		return this.Factory.CreateOraClusterIndexClauseMatcher(
			PrepareTypeMatcher(xP_LHS.ClusterName, ctxt),
			PrepareCompoundSequenceTypeMatcher(xP_LHS.IndexAttributes, ctxt));
	}

	/// <summary>
	/// The HIGH or LOW choice is stored as one atom rather than as a choice node, so it is matched
	/// by value.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCompressAdvancedMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraCompressAdvanced)xP);
		return this.Factory.CreateOraCompressAdvancedMatcher(
			PrepareAtomValueMatcher(xP_LHS.HighOrLow, ctxt));
	}

	/// <summary>
	/// Same choice handling as the compression node: Kind equal to 1 selects Value1, and every
	/// other Kind selects Value2.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareConditionClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraConditionClause)xP);
		return this.Factory.CreateOraConditionClauseMatcher(
			PrepareChoiceTypeMatcher((int)xP_LHS.ConditionClauseChoice.Kind, xP_LHS.ConditionClauseChoice.Kind == 1 ? PrepareTypeMatcher(xP_LHS.ConditionClauseChoice.Value1, ctxt) : PrepareTypeMatcher(xP_LHS.ConditionClauseChoice.Value2, ctxt)));
	}

	/// <summary>
	/// A single keyword atom, Keyw, carries the whole property.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCreateIndexPropertiesMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraCreateIndexProperties)xP);
		return this.Factory.CreateOraCreateIndexPropertiesMatcher(
			PrepareAtomValueMatcher(xP_LHS.Keyw, ctxt));
	}

	/// <summary>
	/// The first three children are each optional and wrapped independently. The index definition
	/// is required, and the index options form a compound sequence.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCreateIndexStatementMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraCreateIndexStatement)xP);
		return this.Factory.CreateOraCreateIndexStatementMatcher(
			PrepareOptionTypeMatcher(true, xP_LHS.Properties.HasValue ? PrepareTypeMatcher(xP_LHS.Properties.Value, ctxt) : null),
			PrepareOptionTypeMatcher(true, xP_LHS.IndexName.HasValue ? PrepareTypeMatcher(xP_LHS.IndexName.Value, ctxt) : null),
			PrepareOptionTypeMatcher(true, xP_LHS.Ilm.HasValue ? PrepareTypeMatcher(xP_LHS.Ilm.Value, ctxt) : null),
			PrepareTypeMatcher(xP_LHS.IndexDefinition, ctxt),
			PrepareCompoundSequenceTypeMatcher(xP_LHS.IndexOption, ctxt));
	}

	/// <summary>
	/// The choice between immediate and deferred is stored as one atom.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDeferredImmediateInvalidationMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraDeferredImmediateInvalidation)xP);
		return this.Factory.CreateOraDeferredImmediateInvalidationMatcher(
			PrepareAtomValueMatcher(xP_LHS.ImmediateOrDeferred, ctxt));
	}

	/// <summary>
	/// The keyword atom comes before the required policy name.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDeleteOrEnableOrDisablePolicyMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraDeleteOrEnableOrDisablePolicy)xP);
		return this.Factory.CreateOraDeleteOrEnableOrDisablePolicyMatcher(
			PrepareAtomValueMatcher(xP_LHS.Keyw, ctxt),
			PrepareTypeMatcher(xP_LHS.PolicyName, ctxt));
	}

	/// <summary>
	/// Kind equal to 1 prepares Value1 and any other Kind prepares Value2, and the int Kind is
	/// passed alongside the prepared branch.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareIndexCompressionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraIndexCompression)xP);
		return this.Factory.CreateOraIndexCompressionMatcher(
			PrepareChoiceTypeMatcher((int)xP_LHS.Compression.Kind, xP_LHS.Compression.Kind == 1 ? PrepareTypeMatcher(xP_LHS.Compression.Value1, ctxt) : PrepareTypeMatcher(xP_LHS.Compression.Value2, ctxt)));
	}

	/// <summary>
	/// StoreInOrPartitionSequence is a two-way choice resolved the same way: Kind equal to 1
	/// prepares Value1, and all other Kinds prepare Value2.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareIndexSubpartitionClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraIndexSubpartitionClause)xP);
		return this.Factory.CreateOraIndexSubpartitionClauseMatcher(
			PrepareChoiceTypeMatcher((int)xP_LHS.StoreInOrPartitionSequence.Kind, xP_LHS.StoreInOrPartitionSequence.Kind == 1 ? PrepareTypeMatcher(xP_LHS.StoreInOrPartitionSequence.Value1, ctxt) : PrepareTypeMatcher(xP_LHS.StoreInOrPartitionSequence.Value2, ctxt)));
	}

	/// <summary>
	/// The parentheses are optional atoms with flag false around an optional parameter node with
	/// flag true. All three are wrapped separately, so each of the three inner matchers can be null
	/// on its own.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLocalDomainIndexClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraLocalDomainIndexClause)xP);
		return this.Factory.CreateOraLocalDomainIndexClauseMatcher(
			PrepareOptionTypeMatcher(false, xP_LHS.Lpar.HasValue ? PrepareAtomValueMatcher(xP_LHS.Lpar.Value, ctxt) : null),
			PrepareOptionTypeMatcher(true, xP_LHS.PartitionODCIParametersSeq.HasValue ? PrepareTypeMatcher(xP_LHS.PartitionODCIParametersSeq.Value, ctxt) : null),
			PrepareOptionTypeMatcher(false, xP_LHS.Rpar.HasValue ? PrepareAtomValueMatcher(xP_LHS.Rpar.Value, ctxt) : null));
	}

	/// <summary>
	/// The bitmap join index clause above prepares this node type as its optional child. Its only
	/// child, the partitioned table, is itself optional and becomes a null inner matcher when it is
	/// absent.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLocalPartitionedIndexMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
	{
		var xP_LHS = ((OraLocalPartitionedIndex)xP);
		return this.Factory.CreateOraLocalPartitionedIndexMatcher(
			PrepareOptionTypeMatcher(true, xP_LHS.PartitionedTable.HasValue ? PrepareTypeMatcher(xP_LHS.PartitionedTable.Value, ctxt) : null));
	}
}
