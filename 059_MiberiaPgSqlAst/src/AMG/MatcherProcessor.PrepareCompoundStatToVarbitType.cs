/*
 * Builds matcher objects from parsed SQL syntax nodes of the Pg-prefixed AST types, with one
 * overridable method per node kind in this part of the partial MatcherProcessor class. Each method
 * casts the incoming ICompound to its concrete node type and makes a child matcher for every field
 * through the inherited helpers PrepareTypeMatcher, PrepareAtomValueMatcher,
 * PrepareOptionTypeMatcher, PrepareCompoundSequenceTypeMatcher and PrepareChoiceTypeMatcher. It
 * then passes those child matchers to the matching Factory.CreatePg...Matcher call. The same
 * IPrepareContext is handed down through every nested call, so a whole node tree is prepared under
 * one context. None of these methods reads or writes any member besides Factory and the helpers.
 */
namespace Miberia.Pg.Sql.Ast.AMG
{
	using System.Linq;
	using System;
	using Zenletia.Common.Tools.Matching;
	using Zenletia.Common.AST;
	using Miberia.AnsiSql.AST;

	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{

        #region Methods

		/// <summary>
		/// The cast throws InvalidCastException for any node that is not a PgCompoundStat, so
		/// callers must dispatch by node type before calling. An optional field is unwrapped only
		/// when HasValue is true; otherwise null goes to PrepareOptionTypeMatcher. Its first flag
		/// is false for the atom-valued Atomic field and true for the compound-valued Exception and
		/// EndLabelName. Every optional field in this file follows that same false-for-atom,
		/// true-for-compound pairing.
		/// </summary>
		public virtual IMatcher PrepareCompoundStatMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgCompoundStat ast = (PgCompoundStat)xP;
			// The factory takes its arguments by position, so reordering them changes which slot
			// receives which matcher. C# evaluates arguments left to right, so Atomic is prepared
			// first and EndLabelName last.
			return Factory.CreatePgCompoundStatMatcher(
				PrepareOptionTypeMatcher(false, ast.Atomic.HasValue ? PrepareAtomValueMatcher((Atom)ast.Atomic.Value, ctxt) : null),
				PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)ast.Statements, ctxt),
				PrepareOptionTypeMatcher(true, ast.Exception.HasValue ? PrepareTypeMatcher((ICompound)ast.Exception.Value, ctxt) : null),
				PrepareOptionTypeMatcher(true, ast.EndLabelName.HasValue ? PrepareTypeMatcher((ICompound)ast.EndLabelName.Value, ctxt) : null));
		}

		/// <summary>
		/// RoutineCharacteristics and RoutineCharacteristics2 are two separate sequences, one
		/// passed before RoutineBody and one after it. Each is prepared on its own, so the built
		/// matcher keeps them apart. The required fields ProcedureStart, SchemaQualifiedRoutineName
		/// and RoutineBody are prepared with no HasValue check.
		/// </summary>
		public virtual IMatcher PrepareCreateProcedureMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgCreateProcedure ast = (PgCreateProcedure)xP;
			return Factory.CreatePgCreateProcedureMatcher(
				PrepareTypeMatcher((ICompound)ast.ProcedureStart, ctxt),
				PrepareTypeMatcher((ICompound)ast.SchemaQualifiedRoutineName, ctxt),
				PrepareOptionTypeMatcher(true, ast.ParameterList.HasValue ? PrepareTypeMatcher((ICompound)ast.ParameterList.Value, ctxt) : null),
				PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)ast.RoutineCharacteristics, ctxt),
				PrepareTypeMatcher((ICompound)ast.RoutineBody, ctxt),
				PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)ast.RoutineCharacteristics2, ctxt));
		}

		/// <summary>
		/// Only External is optional here; SecurityClause is cast and prepared unconditionally.
		/// </summary>
		public virtual IMatcher PrepareExternalSecurityClauseMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgExternalSecurityClause ast = (PgExternalSecurityClause)xP;
			return Factory.CreatePgExternalSecurityClauseMatcher(
				PrepareOptionTypeMatcher(false, ast.External.HasValue ? PrepareAtomValueMatcher((Atom)ast.External.Value, ctxt) : null),
				PrepareTypeMatcher((ICompound)ast.SecurityClause, ctxt));
		}

		/// <summary>
		/// This is a single-field wrapper: the result is the factory matcher around the SetClause
		/// matcher.
		/// </summary>
		public virtual IMatcher PrepareSetClauseRoutineCharacteristicMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgSetClauseRoutineCharacteristic ast = (PgSetClauseRoutineCharacteristic)xP;
			return Factory.CreatePgSetClauseRoutineCharacteristicMatcher(
				PrepareTypeMatcher((ICompound)ast.SetClause, ctxt));
		}

		/// <summary>
		/// ForTypeClause is a sequence, so it goes through PrepareCompoundSequenceTypeMatcher
		/// rather than PrepareTypeMatcher. The cast to ISequence&lt;ICompound&gt; throws if the
		/// field holds anything else.
		/// </summary>
		public virtual IMatcher PrepareTransformClauseMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgTransformClause ast = (PgTransformClause)xP;
			return Factory.CreatePgTransformClauseMatcher(
				PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)ast.ForTypeClause, ctxt));
		}

		/// <summary>
		/// Level is an optional atom, so the flag is false. Options is the node's sequence of
		/// compound children.
		/// </summary>
		public virtual IMatcher PrepareRaiseStatMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgRaiseStat ast = (PgRaiseStat)xP;
			return Factory.CreatePgRaiseStatMatcher(
				PrepareOptionTypeMatcher(false, ast.Level.HasValue ? PrepareAtomValueMatcher((Atom)ast.Level.Value, ctxt) : null),
				PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)ast.Options, ctxt));
		}

		/// <summary>
		/// Command is required, Using is an optional atom and Parameters is a sequence. They are
		/// prepared in that order and passed in the same positions.
		/// </summary>
		public virtual IMatcher PrepareReturnExecuteCommandMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgReturnExecuteCommand ast = (PgReturnExecuteCommand)xP;
			return Factory.CreatePgReturnExecuteCommandMatcher(
				PrepareTypeMatcher((ICompound)ast.Command, ctxt),
				PrepareOptionTypeMatcher(false, ast.Using.HasValue ? PrepareAtomValueMatcher((Atom)ast.Using.Value, ctxt) : null),
				PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)ast.Parameters, ctxt));
		}

		/// <summary>
		/// This one-field wrapper prepares only Expr.
		/// </summary>
		public virtual IMatcher PrepareReturnNextExpressionMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgReturnNextExpression ast = (PgReturnNextExpression)xP;
			return Factory.CreatePgReturnNextExpressionMatcher(
				PrepareTypeMatcher((ICompound)ast.Expr, ctxt));
		}

		/// <summary>
		/// This one-field wrapper prepares only SubQuery.
		/// </summary>
		public virtual IMatcher PrepareReturnQueryMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgReturnQuery ast = (PgReturnQuery)xP;
			return Factory.CreatePgReturnQueryMatcher(
				PrepareTypeMatcher((ICompound)ast.SubQuery, ctxt));
		}

		/// <summary>
		/// This method shares its shape with the InGroup and UserName methods below: a single
		/// required NameList compound.
		/// </summary>
		public virtual IMatcher PrepareAdminRoleOptionMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgAdminRoleOption ast = (PgAdminRoleOption)xP;
			return Factory.CreatePgAdminRoleOptionMatcher(
				PrepareTypeMatcher((ICompound)ast.NameList, ctxt));
		}

		/// <summary>
		/// ExprOrUnlimited is a two-way choice. The Kind, cast to int, tells
		/// PrepareChoiceTypeMatcher which branch was taken, and only that branch's value is
		/// prepared. For example, Kind Value1 sends Value1 as a compound through
		/// PrepareTypeMatcher. Any other Kind sends Value2 as an Atom through
		/// PrepareAtomValueMatcher, so a kind besides Value1 and Value2 would still read Value2.
		/// </summary>
		public virtual IMatcher PrepareConnectionLimitOptionMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgConnectionLimitOption ast = (PgConnectionLimitOption)xP;
			return Factory.CreatePgConnectionLimitOptionMatcher(
				PrepareChoiceTypeMatcher(
					(int)ast.ExprOrUnlimited.Kind,
					ast.ExprOrUnlimited.Kind == ChoiceKind.Value1 ? PrepareTypeMatcher((ICompound)ast.ExprOrUnlimited.Value1, ctxt) : PrepareAtomValueMatcher((Atom)ast.ExprOrUnlimited.Value2, ctxt)));
		}

		/// <summary>
		/// NameList is the only field, and it is required.
		/// </summary>
		public virtual IMatcher PrepareInGroupRoleOptionMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgInGroupRoleOption ast = (PgInGroupRoleOption)xP;
			return Factory.CreatePgInGroupRoleOptionMatcher(
				PrepareTypeMatcher((ICompound)ast.NameList, ctxt));
		}

		/// <summary>
		/// This is the same as the method above, plus an optional In atom placed before NameList.
		/// </summary>
		public virtual IMatcher PrepareInRoleRoleOptionMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgInRoleRoleOption ast = (PgInRoleRoleOption)xP;
			return Factory.CreatePgInRoleRoleOptionMatcher(
				PrepareOptionTypeMatcher(false, ast.In.HasValue ? PrepareAtomValueMatcher((Atom)ast.In.Value, ctxt) : null),
				PrepareTypeMatcher((ICompound)ast.NameList, ctxt));
		}

		/// <summary>
		/// Keyword is a required atom, so it is prepared directly with no option wrapper.
		/// </summary>
		public virtual IMatcher PrepareKeywordRoleOptionMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgKeywordRoleOption ast = (PgKeywordRoleOption)xP;
			return Factory.CreatePgKeywordRoleOptionMatcher(
				PrepareAtomValueMatcher((Atom)ast.Keyword, ctxt));
		}

		/// <summary>
		/// In NullOrLiteral the branches are the reverse of the connection-limit choice. Value1 is
		/// the Atom branch and Value2 is the compound branch. For example, Kind Value1 casts Value1
		/// to Atom, and any other Kind casts Value2 to ICompound. Encrypted is an optional atom
		/// prepared before the choice.
		/// </summary>
		public virtual IMatcher PreparePasswordRoleOptionMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgPasswordRoleOption ast = (PgPasswordRoleOption)xP;
			return Factory.CreatePgPasswordRoleOptionMatcher(
				PrepareOptionTypeMatcher(false, ast.Encrypted.HasValue ? PrepareAtomValueMatcher((Atom)ast.Encrypted.Value, ctxt) : null),
				PrepareChoiceTypeMatcher(
					(int)ast.NullOrLiteral.Kind,
					ast.NullOrLiteral.Kind == ChoiceKind.Value1 ? PrepareAtomValueMatcher((Atom)ast.NullOrLiteral.Value1, ctxt) : PrepareTypeMatcher((ICompound)ast.NullOrLiteral.Value2, ctxt)));
		}

		/// <summary>
		/// This one-field wrapper prepares only the required Expr.
		/// </summary>
		public virtual IMatcher PrepareSysidRoleOptionMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgSysidRoleOption ast = (PgSysidRoleOption)xP;
			return Factory.CreatePgSysidRoleOptionMatcher(
				PrepareTypeMatcher((ICompound)ast.Expr, ctxt));
		}

		/// <summary>
		/// This one-field wrapper prepares only the required NameList.
		/// </summary>
		public virtual IMatcher PrepareUserNameRoleOptionMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgUserNameRoleOption ast = (PgUserNameRoleOption)xP;
			return Factory.CreatePgUserNameRoleOptionMatcher(
				PrepareTypeMatcher((ICompound)ast.NameList, ctxt));
		}

		/// <summary>
		/// This one-field wrapper prepares only the required LiteralExpr.
		/// </summary>
		public virtual IMatcher PrepareValidUntilRoleOptionMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgValidUntilRoleOption ast = (PgValidUntilRoleOption)xP;
			return Factory.CreatePgValidUntilRoleOptionMatcher(
				PrepareTypeMatcher((ICompound)ast.LiteralExpr, ctxt));
		}

		/// <summary>
		/// With is an optional atom. RoleOption is a sequence, so a single matcher covers every
		/// listed option.
		/// </summary>
		public virtual IMatcher PrepareWithRoleOptionMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgWithRoleOption ast = (PgWithRoleOption)xP;
			return Factory.CreatePgWithRoleOptionMatcher(
				PrepareOptionTypeMatcher(false, ast.With.HasValue ? PrepareAtomValueMatcher((Atom)ast.With.Value, ctxt) : null),
				PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)ast.RoleOption, ctxt));
		}

		/// <summary>
		/// Both fields are required compounds, prepared in field order.
		/// </summary>
		public virtual IMatcher PrepareAsColumnDefinitionMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgAsColumnDefinition ast = (PgAsColumnDefinition)xP;
			return Factory.CreatePgAsColumnDefinitionMatcher(
				PrepareTypeMatcher((ICompound)ast.AsAndAliasName, ctxt),
				PrepareTypeMatcher((ICompound)ast.TableElementList, ctxt));
		}

		/// <summary>
		/// TableOptions and Table are checked separately. Either may be absent while the other is
		/// present, and each then gives null to its option wrapper.
		/// </summary>
		public virtual IMatcher PrepareIntoClauseMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgIntoClause ast = (PgIntoClause)xP;
			return Factory.CreatePgIntoClauseMatcher(
				PrepareOptionTypeMatcher(false, ast.TableOptions.HasValue ? PrepareAtomValueMatcher((Atom)ast.TableOptions.Value, ctxt) : null),
				PrepareOptionTypeMatcher(false, ast.Table.HasValue ? PrepareAtomValueMatcher((Atom)ast.Table.Value, ctxt) : null),
				PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)ast.Arguments, ctxt));
		}

		/// <summary>
		/// OrderBy and OrderBy2 are two distinct optional fields placed first and last.
		/// ResultOffset and FetchFirstClause sit between them, and all four are compound options
		/// with the flag set to true.
		/// </summary>
		public virtual IMatcher PrepareNestedQueryMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgNestedQuery ast = (PgNestedQuery)xP;
			return Factory.CreatePgNestedQueryMatcher(
				PrepareTypeMatcher((ICompound)ast.Select, ctxt),
				PrepareOptionTypeMatcher(true, ast.OrderBy.HasValue ? PrepareTypeMatcher((ICompound)ast.OrderBy.Value, ctxt) : null),
				PrepareOptionTypeMatcher(true, ast.ResultOffset.HasValue ? PrepareTypeMatcher((ICompound)ast.ResultOffset.Value, ctxt) : null),
				PrepareOptionTypeMatcher(true, ast.FetchFirstClause.HasValue ? PrepareTypeMatcher((ICompound)ast.FetchFirstClause.Value, ctxt) : null),
				PrepareOptionTypeMatcher(true, ast.OrderBy2.HasValue ? PrepareTypeMatcher((ICompound)ast.OrderBy2.Value, ctxt) : null));
		}

		/// <summary>
		/// Expr is a sequence here, not a single expression, so it goes through the sequence
		/// helper.
		/// </summary>
		public virtual IMatcher PrepareOnExpressionMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgOnExpression ast = (PgOnExpression)xP;
			return Factory.CreatePgOnExpressionMatcher(
				PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)ast.Expr, ctxt));
		}

		/// <summary>
		/// Unlike the nested-query method, OrderBy here is required, with no HasValue check.
		/// </summary>
		public virtual IMatcher PrepareSelectExprMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgSelectExpr ast = (PgSelectExpr)xP;
			return Factory.CreatePgSelectExprMatcher(
				PrepareTypeMatcher((ICompound)ast.Select, ctxt),
				PrepareTypeMatcher((ICompound)ast.OrderBy, ctxt));
		}

		/// <summary>
		/// The only field, OnExpression, is optional. When it is absent, the factory still gets an
		/// option matcher built from null.
		/// </summary>
		public virtual IMatcher PrepareSetQuantifierDistinctMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgSetQuantifierDistinct ast = (PgSetQuantifierDistinct)xP;
			return Factory.CreatePgSetQuantifierDistinctMatcher(
				PrepareOptionTypeMatcher(true, ast.OnExpression.HasValue ? PrepareTypeMatcher((ICompound)ast.OnExpression.Value, ctxt) : null));
		}

		/// <summary>
		/// Name is required. Multiply is an optional atom after it.
		/// </summary>
		public virtual IMatcher PrepareNameWithAsteriskMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgNameWithAsterisk ast = (PgNameWithAsterisk)xP;
			return Factory.CreatePgNameWithAsteriskMatcher(
				PrepareTypeMatcher((ICompound)ast.Name, ctxt),
				PrepareOptionTypeMatcher(false, ast.Multiply.HasValue ? PrepareAtomValueMatcher((Atom)ast.Multiply.Value, ctxt) : null));
		}

		/// <summary>
		/// RevokeOperation is a required atom.
		/// </summary>
		public virtual IMatcher PrepareRevokeOperationOptionMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgRevokeOperationOption ast = (PgRevokeOperationOption)xP;
			return Factory.CreatePgRevokeOperationOptionMatcher(
				PrepareAtomValueMatcher((Atom)ast.RevokeOperation, ctxt));
		}

		/// <summary>
		/// Lpar and Rpar are separate optional atoms with separate checks, so this code does not
		/// tie the presence of one to the other. Names and Options are sequences, placed in the
		/// fourth and sixth positions.
		/// </summary>
		public virtual IMatcher PrepareTruncateTableStatementMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgTruncateTableStatement ast = (PgTruncateTableStatement)xP;
			return Factory.CreatePgTruncateTableStatementMatcher(
				PrepareOptionTypeMatcher(false, ast.Table.HasValue ? PrepareAtomValueMatcher((Atom)ast.Table.Value, ctxt) : null),
				PrepareOptionTypeMatcher(false, ast.Only.HasValue ? PrepareAtomValueMatcher((Atom)ast.Only.Value, ctxt) : null),
				PrepareOptionTypeMatcher(false, ast.Lpar.HasValue ? PrepareAtomValueMatcher((Atom)ast.Lpar.Value, ctxt) : null),
				PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)ast.Names, ctxt),
				PrepareOptionTypeMatcher(false, ast.Rpar.HasValue ? PrepareAtomValueMatcher((Atom)ast.Rpar.Value, ctxt) : null),
				PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)ast.Options, ctxt));
		}

		/// <summary>
		/// The single Expression field is an optional compound.
		/// </summary>
		public virtual IMatcher PrepareArraySizeTypeMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgArraySizeType ast = (PgArraySizeType)xP;
			return Factory.CreatePgArraySizeTypeMatcher(
				PrepareOptionTypeMatcher(true, ast.Expression.HasValue ? PrepareTypeMatcher((ICompound)ast.Expression.Value, ctxt) : null));
		}

		/// <summary>
		/// DataType is required. Items is a sequence of compound children.
		/// </summary>
		public virtual IMatcher PrepareArrayTypeMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgArrayType ast = (PgArrayType)xP;
			return Factory.CreatePgArrayTypeMatcher(
				PrepareTypeMatcher((ICompound)ast.DataType, ctxt),
				PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)ast.Items, ctxt));
		}

		/// <summary>
		/// The literal's value is a single required atom.
		/// </summary>
		public virtual IMatcher PrepareBitStringLiteralExprMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgBitStringLiteralExpr ast = (PgBitStringLiteralExpr)xP;
			return Factory.CreatePgBitStringLiteralExprMatcher(
				PrepareAtomValueMatcher((Atom)ast.LiteralValue, ctxt));
		}

		/// <summary>
		/// Size is an optional compound, prepared the same way as in the Varbit method at the end.
		/// </summary>
		public virtual IMatcher PrepareBitVaryingTypeMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgBitVaryingType ast = (PgBitVaryingType)xP;
			return Factory.CreatePgBitVaryingTypeMatcher(
				PrepareOptionTypeMatcher(true, ast.Size.HasValue ? PrepareTypeMatcher((ICompound)ast.Size.Value, ctxt) : null));
		}

		/// <summary>
		/// The literal's value is a single required atom.
		/// </summary>
		public virtual IMatcher PrepareDollarStringLiteralExprMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgDollarStringLiteralExpr ast = (PgDollarStringLiteralExpr)xP;
			return Factory.CreatePgDollarStringLiteralExprMatcher(
				PrepareAtomValueMatcher((Atom)ast.LiteralValue, ctxt));
		}

		/// <summary>
		/// The literal's value is a single required atom.
		/// </summary>
		public virtual IMatcher PrepareEStringLiteralExprMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgEStringLiteralExpr ast = (PgEStringLiteralExpr)xP;
			return Factory.CreatePgEStringLiteralExprMatcher(
				PrepareAtomValueMatcher((Atom)ast.LiteralValue, ctxt));
		}

		/// <summary>
		/// Public and Dot are independent optional atoms. Parameters is an optional compound, which
		/// PrepareGeometryTypeParametersMatcher below handles when the dispatch sends it there.
		/// </summary>
		public virtual IMatcher PrepareGeometryTypeMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgGeometryType ast = (PgGeometryType)xP;
			return Factory.CreatePgGeometryTypeMatcher(
				PrepareOptionTypeMatcher(false, ast.Public.HasValue ? PrepareAtomValueMatcher((Atom)ast.Public.Value, ctxt) : null),
				PrepareOptionTypeMatcher(false, ast.Dot.HasValue ? PrepareAtomValueMatcher((Atom)ast.Dot.Value, ctxt) : null),
				PrepareOptionTypeMatcher(true, ast.Parameters.HasValue ? PrepareTypeMatcher((ICompound)ast.Parameters.Value, ctxt) : null));
		}

		/// <summary>
		/// Type is a required atom and Srid a required compound, prepared in that order.
		/// </summary>
		public virtual IMatcher PrepareGeometryTypeParametersMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgGeometryTypeParameters ast = (PgGeometryTypeParameters)xP;
			return Factory.CreatePgGeometryTypeParametersMatcher(
				PrepareAtomValueMatcher((Atom)ast.Type, ctxt),
				PrepareTypeMatcher((ICompound)ast.Srid, ctxt));
		}

		/// <summary>
		/// Alias is a required atom.
		/// </summary>
		public virtual IMatcher PrepareObjectIdentifierTypeMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgObjectIdentifierType ast = (PgObjectIdentifierType)xP;
			return Factory.CreatePgObjectIdentifierTypeMatcher(
				PrepareAtomValueMatcher((Atom)ast.Alias, ctxt));
		}

		/// <summary>
		/// Alias is a required atom, handled exactly as in the object-identifier method.
		/// </summary>
		public virtual IMatcher PreparePseudoTypesMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgPseudoTypes ast = (PgPseudoTypes)xP;
			return Factory.CreatePgPseudoTypesMatcher(
				PrepareAtomValueMatcher((Atom)ast.Alias, ctxt));
		}

		/// <summary>
		/// TypeAlias is a required atom. DataTypeSize is an optional compound, so it gets the flag
		/// true.
		/// </summary>
		public virtual IMatcher PrepareSimpleDataTypeMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgSimpleDataType ast = (PgSimpleDataType)xP;
			return Factory.CreatePgSimpleDataTypeMatcher(
				PrepareAtomValueMatcher((Atom)ast.TypeAlias, ctxt),
				PrepareOptionTypeMatcher(true, ast.DataTypeSize.HasValue ? PrepareTypeMatcher((ICompound)ast.DataTypeSize.Value, ctxt) : null));
		}

		/// <summary>
		/// Size is an optional compound, with the same shape as the bit-varying method above.
		/// </summary>
		public virtual IMatcher PrepareVarbitTypeMatcher(ICompound xP,
			IPrepareContext ctxt)
		{
			PgVarbitType ast = (PgVarbitType)xP;
			return Factory.CreatePgVarbitTypeMatcher(
				PrepareOptionTypeMatcher(true, ast.Size.HasValue ? PrepareTypeMatcher((ICompound)ast.Size.Value, ctxt) : null));
		}

		#endregion Methods
	}
}
