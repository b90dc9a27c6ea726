/*
 * Turns SQL syntax-tree nodes into matcher objects, one virtual method per node kind, covering GET
 * DIAGNOSTICS, SIGNAL and RESIGNAL, prepared and executed dynamic SQL, and a range of expression
 * forms. Each method takes a general ICompound, casts it to its concrete node class, and builds a
 * child matcher for every field of that node. Required compound fields go through
 * PrepareTypeMatcher and plain atoms through PrepareAtomValueMatcher. Optional fields are wrapped
 * by PrepareOptionTypeMatcher, and lists go through PrepareCompoundSequenceTypeMatcher. The
 * resulting child matchers go to the Factory's matching Create method, and the same prepare
 * context is passed unchanged to every helper call. Because the methods are virtual, a subclass
 * can change how any single node kind is prepared without touching the others.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.CodeDom.Compiler;
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{

/// <summary>
/// Builds the matcher from the optional Current atom and the DiagnosticsInformation sequence. C#
/// evaluates arguments left to right, so the Current matcher is always prepared, and sees ctxt,
/// before the sequence matcher is.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareGetDiagnosticsStatementMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			// The explicit cast throws InvalidCastException for any other compound class, so this
			// method must only be reached with a SqlGetDiagnosticsStatement.
			SqlGetDiagnosticsStatement xP0 = (SqlGetDiagnosticsStatement)xP;
			// When Current has no value, null is handed to PrepareOptionTypeMatcher instead of a
			// child matcher. In this file the false flag goes with optional atoms, and true goes
			// with optional compounds prepared through PrepareTypeMatcher. The Value is cast to
			// Atom first, and that cast throws if the stored value is not an Atom.
			return Factory.CreateSqlGetDiagnosticsStatementMatcher(PrepareOptionTypeMatcher(false, xP0.Current.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom) xP0.Current.Value, ctxt) : null),PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>) xP0.DiagnosticsInformation, ctxt));
		}

/// <summary>
/// All three fields, Left, Equals and Right, are required and are prepared in that order as type
/// matchers. xP0.Equals here is the node's own member, read like the other two fields.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareInformationItemMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlInformationItem xP0 = (SqlInformationItem)xP;
			return Factory.CreateSqlInformationItemMatcher(PrepareTypeMatcher(xP0.Left, ctxt),PrepareTypeMatcher(xP0.Equals, ctxt),PrepareTypeMatcher(xP0.Right, ctxt));
		}

/// <summary>
/// Both RESIGNAL fields are optional compounds. For a node with neither ConditionNameOrSqlState nor
/// SignalSet, the factory receives two option matchers, each built over null.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareResignalMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlResignal xP0 = (SqlResignal)xP;
			return Factory.CreateSqlResignalMatcher(PrepareOptionTypeMatcher(true, xP0.ConditionNameOrSqlState.HasValue ? PrepareTypeMatcher( xP0.ConditionNameOrSqlState.Value, ctxt) : null),PrepareOptionTypeMatcher(true, xP0.SignalSet.HasValue ? PrepareTypeMatcher( xP0.SignalSet.Value, ctxt) : null));
		}

/// <summary>
/// Unlike PrepareResignalMatcher, Condition is required here and always goes through
/// PrepareTypeMatcher. Only SignalSet is optional (flag true).
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSignalMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlSignal xP0 = (SqlSignal)xP;
			return Factory.CreateSqlSignalMatcher(PrepareTypeMatcher(xP0.Condition, ctxt),PrepareOptionTypeMatcher(true, xP0.SignalSet.HasValue ? PrepareTypeMatcher( xP0.SignalSet.Value, ctxt) : null));
		}

/// <summary>
/// The two sides use different helpers: Left is an atom, while Right is a compound prepared as a
/// type matcher.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSignalConditionInformationItemMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlSignalConditionInformationItem xP0 = (SqlSignalConditionInformationItem)xP;
			return Factory.CreateSqlSignalConditionInformationItemMatcher(PrepareAtomValueMatcher(xP0.Left, ctxt),PrepareTypeMatcher(xP0.Right, ctxt));
		}

/// <summary>
/// Items is passed to the sequence helper as it is. No check for an empty list is made here.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSignalSetMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlSignalSet xP0 = (SqlSignalSet)xP;
			return Factory.CreateSqlSignalSetMatcher(PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>) xP0.Items, ctxt));
		}

/// <summary>
/// Prepare is an optional atom (flag false) and Name an optional compound (flag true). For example,
/// a node holding only Name yields an option over null followed by an option over Name's type
/// matcher.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDeallocatePreparedMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlDeallocatePrepared xP0 = (SqlDeallocatePrepared)xP;
			return Factory.CreateSqlDeallocatePreparedMatcher(PrepareOptionTypeMatcher(false, xP0.Prepare.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom) xP0.Prepare.Value, ctxt) : null),PrepareOptionTypeMatcher(true, xP0.Name.HasValue ? PrepareTypeMatcher( xP0.Name.Value, ctxt) : null));
		}

/// <summary>
/// StatementName is required. It is followed by the optional From atom and the optional
/// StatementVariable compound, giving three factory arguments in field order.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PreparePrepareStatementMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlPrepareStatement xP0 = (SqlPrepareStatement)xP;
			return Factory.CreateSqlPrepareStatementMatcher(PrepareTypeMatcher(xP0.StatementName, ctxt),PrepareOptionTypeMatcher(false, xP0.From.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom) xP0.From.Value, ctxt) : null),PrepareOptionTypeMatcher(true, xP0.StatementVariable.HasValue ? PrepareTypeMatcher( xP0.StatementVariable.Value, ctxt) : null));
		}

/// <summary>
/// The whole Branches list becomes one sequence matcher. Its elements are cast to a sequence of
/// ICompound before being prepared.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDynamicSqlBlockExprMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlDynamicSqlBlockExpr xP0 = (SqlDynamicSqlBlockExpr)xP;
			return Factory.CreateSqlDynamicSqlBlockExprMatcher(PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>) xP0.Branches, ctxt));
		}

/// <summary>
/// VariableName is the only field and is prepared as a type matcher.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDynamicSqlVarRefMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlDynamicSqlVarRef xP0 = (SqlDynamicSqlVarRef)xP;
			return Factory.CreateSqlDynamicSqlVarRefMatcher(PrepareTypeMatcher(xP0.VariableName, ctxt));
		}

/// <summary>
/// Wraps the single VarRef child. The Factory method chosen is what tells this node apart from the
/// other VarRef forms below.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDynamicSqlVarRefExprMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlDynamicSqlVarRefExpr xP0 = (SqlDynamicSqlVarRefExpr)xP;
			return Factory.CreateSqlDynamicSqlVarRefExprMatcher(PrepareTypeMatcher(xP0.VarRef, ctxt));
		}

/// <summary>
/// Unlike the other VarRef forms, this one also carries an Options list. The list is prepared after
/// VarRef.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDynamicSqlVarRefFactorMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlDynamicSqlVarRefFactor xP0 = (SqlDynamicSqlVarRefFactor)xP;
			return Factory.CreateSqlDynamicSqlVarRefFactorMatcher(PrepareTypeMatcher(xP0.VarRef, ctxt),PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>) xP0.Options, ctxt));
		}

/// <summary>
/// Same single-child shape as PrepareDynamicSqlVarRefExprMatcher. Only the node class and the
/// Factory method differ.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDynamicSqlVarRefNameMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlDynamicSqlVarRefName xP0 = (SqlDynamicSqlVarRefName)xP;
			return Factory.CreateSqlDynamicSqlVarRefNameMatcher(PrepareTypeMatcher(xP0.VarRef, ctxt));
		}

/// <summary>
/// Another single VarRef wrapper, kept as its own virtual method so it can be overridden
/// separately.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDynamicSqlVarRefTypeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlDynamicSqlVarRefType xP0 = (SqlDynamicSqlVarRefType)xP;
			return Factory.CreateSqlDynamicSqlVarRefTypeMatcher(PrepareTypeMatcher(xP0.VarRef, ctxt));
		}

/// <summary>
/// ExecuteStart is prepared before ExecuteBody. The body goes through the general
/// PrepareTypeMatcher, so this method does not depend on which body class the field holds.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExecuteMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlExecute xP0 = (SqlExecute)xP;
			return Factory.CreateSqlExecuteMatcher(PrepareTypeMatcher(xP0.ExecuteStart, ctxt),PrepareTypeMatcher(xP0.ExecuteBody, ctxt));
		}

/// <summary>
/// Wraps only ArgumentList.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExecuteBodyArgumentListMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlExecuteBodyArgumentList xP0 = (SqlExecuteBodyArgumentList)xP;
			return Factory.CreateSqlExecuteBodyArgumentListMatcher(PrepareTypeMatcher(xP0.ArgumentList, ctxt));
		}

/// <summary>
/// Wraps only Descriptor.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExecuteBodyDescriptorMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlExecuteBodyDescriptor xP0 = (SqlExecuteBodyDescriptor)xP;
			return Factory.CreateSqlExecuteBodyDescriptorMatcher(PrepareTypeMatcher(xP0.Descriptor, ctxt));
		}

/// <summary>
/// Expr is prepared first, then the ExecuteOptions list as a sequence matcher.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExecuteBodyExprMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlExecuteBodyExpr xP0 = (SqlExecuteBodyExpr)xP;
			return Factory.CreateSqlExecuteBodyExprMatcher(PrepareTypeMatcher(xP0.Expr, ctxt),PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>) xP0.ExecuteOptions, ctxt));
		}

/// <summary>
/// Wraps only the Into child.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExecuteBodyIntoMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlExecuteBodyInto xP0 = (SqlExecuteBodyInto)xP;
			return Factory.CreateSqlExecuteBodyIntoMatcher(PrepareTypeMatcher(xP0.Into, ctxt));
		}

/// <summary>
/// Same shape as PrepareExecuteBodyExprMatcher, but the leading child is Name rather than Expr.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExecuteBodyNameMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlExecuteBodyName xP0 = (SqlExecuteBodyName)xP;
			return Factory.CreateSqlExecuteBodyNameMatcher(PrepareTypeMatcher(xP0.Name, ctxt),PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>) xP0.ExecuteOptions, ctxt));
		}

/// <summary>
/// Wraps only UsingClause.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExecuteBodyUsingMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlExecuteBodyUsing xP0 = (SqlExecuteBodyUsing)xP;
			return Factory.CreateSqlExecuteBodyUsingMatcher(PrepareTypeMatcher(xP0.UsingClause, ctxt));
		}

/// <summary>
/// Execute is an atom here, not a compound, so it uses PrepareAtomValueMatcher.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExecuteImmediateMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlExecuteImmediate xP0 = (SqlExecuteImmediate)xP;
			return Factory.CreateSqlExecuteImmediateMatcher(PrepareAtomValueMatcher(xP0.Execute, ctxt));
		}

/// <summary>
/// Same atom-only shape as PrepareExecuteImmediateMatcher. Only the node class and Factory method
/// differ.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExecuteStartMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlExecuteStart xP0 = (SqlExecuteStart)xP;
			return Factory.CreateSqlExecuteStartMatcher(PrepareAtomValueMatcher(xP0.Execute, ctxt));
		}

/// <summary>
/// The node's single list becomes one sequence matcher.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExplicitRowValueConstructorListMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlExplicitRowValueConstructorList xP0 = (SqlExplicitRowValueConstructorList)xP;
			return Factory.CreateSqlExplicitRowValueConstructorListMatcher(PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>) xP0.RowValueConstructorElementList, ctxt));
		}

/// <summary>
/// Wraps the single ValueExpression child.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareRowValueConstructorElementMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlRowValueConstructorElement xP0 = (SqlRowValueConstructorElement)xP;
			return Factory.CreateSqlRowValueConstructorElementMatcher(PrepareTypeMatcher(xP0.ValueExpression, ctxt));
		}

/// <summary>
/// Four arguments in field order: the optional Array atom, the left punctuator, the element list,
/// and the right punctuator. If Array is absent, the first argument is an option over null while
/// the other three are still prepared.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareArrayExpressionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlArrayExpression xP0 = (SqlArrayExpression)xP;
			return Factory.CreateSqlArrayExpressionMatcher(PrepareOptionTypeMatcher(false, xP0.Array.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom) xP0.Array.Value, ctxt) : null),PrepareTypeMatcher(xP0.LeftPunctuator, ctxt),PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>) xP0.ArrayElements, ctxt),PrepareTypeMatcher(xP0.RightPunctuator, ctxt));
		}

/// <summary>
/// Wraps the single Value child.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAsExpressionColumnOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlAsExpressionColumnOption xP0 = (SqlAsExpressionColumnOption)xP;
			return Factory.CreateSqlAsExpressionColumnOptionMatcher(PrepareTypeMatcher(xP0.Value, ctxt));
		}

/// <summary>
/// Aas is an optional atom (flag false) and LiteralValue a required atom. Both go through the atom
/// helper rather than PrepareTypeMatcher.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAsLiteralMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlAsLiteral xP0 = (SqlAsLiteral)xP;
			return Factory.CreateSqlAsLiteralMatcher(PrepareOptionTypeMatcher(false, xP0.Aas.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom) xP0.Aas.Value, ctxt) : null),PrepareAtomValueMatcher(xP0.LiteralValue, ctxt));
		}

/// <summary>
/// Wraps only the ELSE expression.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCaseElseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlCaseElse xP0 = (SqlCaseElse)xP;
			return Factory.CreateSqlCaseElseMatcher(PrepareTypeMatcher(xP0.Expr, ctxt));
		}

/// <summary>
/// The leading Expr is an optional compound (flag true), followed by the CaseOption list. A node
/// with no leading Expr still gets a sequence matcher for its options.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCaseExprMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlCaseExpr xP0 = (SqlCaseExpr)xP;
			return Factory.CreateSqlCaseExprMatcher(PrepareOptionTypeMatcher(true, xP0.Expr.HasValue ? PrepareTypeMatcher( xP0.Expr.Value, ctxt) : null),PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>) xP0.CaseOption, ctxt));
		}

/// <summary>
/// Condition is prepared before Expr, matching the factory's argument order.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCaseWhenMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlCaseWhen xP0 = (SqlCaseWhen)xP;
			return Factory.CreateSqlCaseWhenMatcher(PrepareTypeMatcher(xP0.Condition, ctxt),PrepareTypeMatcher(xP0.Expr, ctxt));
		}

/// <summary>
/// CastOperand and Target, both required compounds.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCastSpecificationMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlCastSpecification xP0 = (SqlCastSpecification)xP;
			return Factory.CreateSqlCastSpecificationMatcher(PrepareTypeMatcher(xP0.CastOperand, ctxt),PrepareTypeMatcher(xP0.Target, ctxt));
		}

/// <summary>
/// Two required children are followed by two optional ones: For as an atom (flag false) and
/// StringLength as a compound (flag true). When both optional fields are absent, the last two
/// arguments are option matchers over null.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCharacterSubstringFunctionExprMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlCharacterSubstringFunctionExpr xP0 = (SqlCharacterSubstringFunctionExpr)xP;
			return Factory.CreateSqlCharacterSubstringFunctionExprMatcher(PrepareTypeMatcher(xP0.CharacterValueExpr, ctxt),PrepareTypeMatcher(xP0.StartPosition, ctxt),PrepareOptionTypeMatcher(false, xP0.For.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom) xP0.For.Value, ctxt) : null),PrepareOptionTypeMatcher(true, xP0.StringLength.HasValue ? PrepareTypeMatcher( xP0.StringLength.Value, ctxt) : null));
		}

/// <summary>
/// Wraps the single Expr child.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDimsExprMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlDimsExpr xP0 = (SqlDimsExpr)xP;
			return Factory.CreateSqlDimsExprMatcher(PrepareTypeMatcher(xP0.Expr, ctxt));
		}

/// <summary>
/// Number is an atom, so it uses the atom helper.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDollarExpressionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlDollarExpression xP0 = (SqlDollarExpression)xP;
			return Factory.CreateSqlDollarExpressionMatcher(PrepareAtomValueMatcher(xP0.Number, ctxt));
		}

/// <summary>
/// Expr and DataType are both required compounds.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExplicitCastMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlExplicitCast xP0 = (SqlExplicitCast)xP;
			return Factory.CreateSqlExplicitCastMatcher(PrepareTypeMatcher(xP0.Expr, ctxt),PrepareTypeMatcher(xP0.DataType, ctxt));
		}

/// <summary>
/// Expr is a compound, while Ident is an atom prepared with PrepareAtomValueMatcher.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExplicitLiteralCastMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlExplicitLiteralCast xP0 = (SqlExplicitLiteralCast)xP;
			return Factory.CreateSqlExplicitLiteralCastMatcher(PrepareTypeMatcher(xP0.Expr, ctxt),PrepareAtomValueMatcher(xP0.Ident, ctxt));
		}

/// <summary>
/// Alias is optional (flag true); without it, the second argument is an option over null.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExprAliasMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlExprAlias xP0 = (SqlExprAlias)xP;
			return Factory.CreateSqlExprAliasMatcher(PrepareTypeMatcher(xP0.Expr, ctxt),PrepareOptionTypeMatcher(true, xP0.Alias.HasValue ? PrepareTypeMatcher( xP0.Alias.Value, ctxt) : null));
		}

/// <summary>
/// Unlike PrepareExprAliasMatcher, Alias is required here and is prepared directly.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExprAsLiteralMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlExprAsLiteral xP0 = (SqlExprAsLiteral)xP;
			return Factory.CreateSqlExprAsLiteralMatcher(PrepareTypeMatcher(xP0.Expr, ctxt),PrepareTypeMatcher(xP0.Alias, ctxt));
		}

/// <summary>
/// The Keyword atom is prepared first, then the Subquery compound.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExprByQueryMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlExprByQuery xP0 = (SqlExprByQuery)xP;
			return Factory.CreateSqlExprByQueryMatcher(PrepareAtomValueMatcher(xP0.Keyword, ctxt),PrepareTypeMatcher(xP0.Subquery, ctxt));
		}

/// <summary>
/// Value is prepared before Collate.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExprCollateMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlExprCollate xP0 = (SqlExprCollate)xP;
			return Factory.CreateSqlExprCollateMatcher(PrepareTypeMatcher(xP0.Value, ctxt),PrepareTypeMatcher(xP0.Collate, ctxt));
		}

/// <summary>
/// Wraps the single Expression child.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExprOuterJoinMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlExprOuterJoin xP0 = (SqlExprOuterJoin)xP;
			return Factory.CreateSqlExprOuterJoinMatcher(PrepareTypeMatcher(xP0.Expression, ctxt));
		}

/// <summary>
/// The Expr field is an atom here and goes through the atom helper, not PrepareTypeMatcher.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExprSMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlExprS xP0 = (SqlExprS)xP;
			return Factory.CreateSqlExprSMatcher(PrepareAtomValueMatcher(xP0.Expr, ctxt));
		}

/// <summary>
/// SetQuantifier is an optional compound (flag true), followed by the required ValueExpression.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareGeneralSetFunctionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlGeneralSetFunction xP0 = (SqlGeneralSetFunction)xP;
			return Factory.CreateSqlGeneralSetFunctionMatcher(PrepareOptionTypeMatcher(true, xP0.SetQuantifier.HasValue ? PrepareTypeMatcher( xP0.SetQuantifier.Value, ctxt) : null),PrepareTypeMatcher(xP0.ValueExpression, ctxt));
		}

/// <summary>
/// Same as PrepareGeneralSetFunctionMatcher, but with a leading ComputationalOperation atom, which
/// makes three arguments.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareGeneralSetFunctionAnsiMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlGeneralSetFunctionAnsi xP0 = (SqlGeneralSetFunctionAnsi)xP;
			return Factory.CreateSqlGeneralSetFunctionAnsiMatcher(PrepareAtomValueMatcher(xP0.ComputationalOperation, ctxt),PrepareOptionTypeMatcher(true, xP0.SetQuantifier.HasValue ? PrepareTypeMatcher( xP0.SetQuantifier.Value, ctxt) : null),PrepareTypeMatcher(xP0.ValueExpression, ctxt));
		}

/// <summary>
/// Wraps the single Expr child.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareInterpolationExprMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlInterpolationExpr xP0 = (SqlInterpolationExpr)xP;
			return Factory.CreateSqlInterpolationExprMatcher(PrepareTypeMatcher(xP0.Expr, ctxt));
		}

/// <summary>
/// Expr is prepared before IntervalQualifier.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareIntervalExprMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlIntervalExpr xP0 = (SqlIntervalExpr)xP;
			return Factory.CreateSqlIntervalExprMatcher(PrepareTypeMatcher(xP0.Expr, ctxt),PrepareTypeMatcher(xP0.IntervalQualifier, ctxt));
		}

/// <summary>
/// The optional Not atom (flag false) sits between the required Predicand and the required
/// TrueFalse atom. For a node without Not, the middle argument is an option over null.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareIsTrueFalsePredicateMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlIsTrueFalsePredicate xP0 = (SqlIsTrueFalsePredicate)xP;
			return Factory.CreateSqlIsTrueFalsePredicateMatcher(PrepareTypeMatcher(xP0.Predicand, ctxt),PrepareOptionTypeMatcher(false, xP0.Not.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom) xP0.Not.Value, ctxt) : null),PrepareAtomValueMatcher(xP0.TrueFalse, ctxt));
		}

/// <summary>
/// Owner is prepared before Member.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMemberAccessExprMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlMemberAccessExpr xP0 = (SqlMemberAccessExpr)xP;
			return Factory.CreateSqlMemberAccessExprMatcher(PrepareTypeMatcher(xP0.Owner, ctxt),PrepareTypeMatcher(xP0.Member, ctxt));
		}

/// <summary>
/// Like PrepareArrayExpressionMatcher, but without the optional leading atom, so there are three
/// arguments.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMultiSetExpressionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlMultiSetExpression xP0 = (SqlMultiSetExpression)xP;
			return Factory.CreateSqlMultiSetExpressionMatcher(PrepareTypeMatcher(xP0.LeftPunctuator, ctxt),PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>) xP0.ArrayElements, ctxt),PrepareTypeMatcher(xP0.RightPunctuator, ctxt));
		}

/// <summary>
/// Name is an atom, so it is prepared with the atom helper.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareNameReplacementExprMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlNameReplacementExpr xP0 = (SqlNameReplacementExpr)xP;
			return Factory.CreateSqlNameReplacementExprMatcher(PrepareAtomValueMatcher(xP0.Name, ctxt));
		}

/// <summary>
/// Name and ArgumentList are both required compounds, prepared in that order.
/// </summary>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareNewExprMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			SqlNewExpr xP0 = (SqlNewExpr)xP;
			return Factory.CreateSqlNewExprMatcher(PrepareTypeMatcher(xP0.Name, ctxt),PrepareTypeMatcher(xP0.ArgumentList, ctxt));
		}
	}
}
