/*
 * Builds syntax tree nodes for profile, role, user, trigger, temporal option, literal and
 * comparison constructs from tokens and child nodes the parser has already matched. Most factories
 * wrap each raw token into an atom tagged with a fixed keyword, operator or punctuator value. The
 * trigger order number and the mantissa are tagged instead with a literal made from the token
 * itself. Child nodes are usually passed through as given, and separated lists are interleaved
 * with their separator tokens. The factories keep no state; only the comparison builder reads the
 * shared operatorMap, and the last two methods merge a pair of tokens into one.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using AnsiOperator = Miberia.AnsiSql.AST.Operator;
using TdKeyword = Miberia.T12Data.Sql.Ast.Keyword;
using Operator = Miberia.T12Data.Sql.Ast.Operator;

namespace Miberia.T12Data.Sql.Parser
{
	public partial class TdParser : SqlParser
	{
		/// <summary>
		/// Virtual, so a derived parser can return its own node; the overlap values node is
		/// attached unchanged.
		/// </summary>
		protected virtual TdNormalizeSetQuantifier CreateNormalizeSetQuantifier(Token tknor, TdOnOverlapsValues oovs)
		{
			return new TdNormalizeSetQuantifier(
				ToAtom(tknor, (Keyword)373),
				oovs);
		}

		/// <summary>
		/// Each of the four tokens gets its own tag, mixing ANSI and T12Data keyword values, so the
		/// node records which word each token stood for; the flush options node arrives already
		/// built.
		/// </summary>
		protected TdFlushQueryLogging CreateFlushQueryLogging(Token flush, Token query, Token logging, Token @with, TdFlushOptionsKeyword flushOptions)
		{
			return new TdFlushQueryLogging(
				ToAtom(flush, (TdKeyword)740),
				ToAtom(query, (Keyword)443),
				ToAtom(logging, (TdKeyword)785),
				ToAtom(@with, (Keyword)631),
				flushOptions);
		}

		/// <summary>
		/// Create and modify share the profile keyword tag and the same options node, so one
		/// CreateAsProfileOptions result serves both statements.
		/// </summary>
		protected TdCreateProfile CreateCreateProfile(Token create, Token profile, SqlName name, TdAsProfileOptions createProfileAs)
		{
			return new TdCreateProfile(
				ToAtom(create, (Keyword)119),
				ToAtom(profile, (Keyword)438),
				name,
				createProfileAs);
		}

		protected TdModifyProfile CreateModifyProfile(Token modify, Token profile, SqlName name, TdAsProfileOptions profileOption)
		{
			return new TdModifyProfile(
				ToAtom(modify, (Keyword)338),
				ToAtom(profile, (Keyword)438),
				name,
				profileOption);
		}

		/// <summary>
		/// ToCommaSeq interleaves the options with the comma tokens the parser collected between
		/// them.
		/// </summary>
		protected TdAsProfileOptions CreateAsProfileOptions(Token aas, IList<TdOption> options, IList<Token> commas)
		{
			return new TdAsProfileOptions(
				ToAtom(aas, (Keyword)21),
				ToCommaSeq(options, commas));
		}

		/// <summary>
		/// The assign token carries the same ANSI operator tag used by the password, query band,
		/// ignore query band and cost profile builders, so every name-equals-value option here
		/// shares one operator kind.
		/// </summary>
		protected TdDefaultDatabase CreateDefaultDatabase(Token @default, Token database, Token assign, SqlExpr expression)
		{
			return new TdDefaultDatabase(
				ToAtom(@default, (Keyword)147),
				ToAtom(database, (Keyword)137),
				ToAtom(assign, (AnsiOperator)11),
				expression);
		}

		protected TdPassword CreatePassword(Token password, Token attributes, Token assign, SqlExpr expression)
		{
			return new TdPassword(
				ToAtom(password, (TdKeyword)821),
				ToAtom(attributes, (Keyword)31),
				ToAtom(assign, (AnsiOperator)11),
				expression);
		}

		/// <summary>
		/// The name/value pairs stay one literal and are not split; notDefault is the node built by
		/// CreateNotDefault.
		/// </summary>
		protected TdQueryBand CreateQueryBand(Token query_Band, Token assign, SqlLiteral nameValuePairs, TdNotDefault notDefault)
		{
			return new TdQueryBand(
				ToAtom(query_Band, (TdKeyword)829),
				ToAtom(assign, (AnsiOperator)11),
				nameValuePairs,
				notDefault);
		}

		/// <summary>
		/// The parentheses use the same two punctuator tags as the other parenthesised builders
		/// here, keeping left and right distinct kinds.
		/// </summary>
		protected TdNotDefault CreateNotDefault(Token lpar, Token @not, Token @default, Token rpar)
		{
			return new TdNotDefault(
				ToAtom(lpar, (Punctuator)6),
				ToAtom(@not, (Keyword)375),
				ToAtom(@default, (Keyword)147),
				ToAtom(rpar, (Punctuator)7));
		}

		protected TdIgnoreQueryBand CreateIgnoreQueryBand(Token ignore, Token query_Band, Token values, Token assign, SqlLiteral nameValuePairs)
		{
			return new TdIgnoreQueryBand(
				ToAtom(ignore, (Keyword)249),
				ToAtom(query_Band, (TdKeyword)829),
				ToAtom(values, (Keyword)612),
				ToAtom(assign, (AnsiOperator)11),
				nameValuePairs);
		}

		/// <summary>
		/// The expressions are interleaved with their commas and placed between the parenthesis
		/// atoms.
		/// </summary>
		protected TdTransform CreateTransform(Token transform, Token lpar, IList<SqlExpr> expr, IList<Token> commas, Token rpar)
		{
			return new TdTransform(
				ToAtom(transform, (Keyword)577),
				ToAtom(lpar, (Punctuator)6),
				ToCommaSeq(expr, commas),
				ToAtom(rpar, (Punctuator)7));
		}

		protected TdCostProfile CreateCostProfile(Token cost, Token profile, Token assign, SqlExpr expression)
		{
			return new TdCostProfile(
				ToAtom(cost, (Keyword)116),
				ToAtom(profile, (Keyword)438),
				ToAtom(assign, (AnsiOperator)11),
				expression);
		}

		protected TdDropProfile CreateDropProfile(Token drop, Token profile, SqlName name)
		{
			return new TdDropProfile(
				ToAtom(drop, (Keyword)174),
				ToAtom(profile, (Keyword)438),
				name);
		}

		/// <summary>
		/// Unlike the drop user and drop profile builders, this one tags an extra external token
		/// between the drop and role tokens.
		/// </summary>
		protected TdDropRole CreateDropRole(Token drop, Token external, Token role, SqlName name)
		{
			return new TdDropRole(
				ToAtom(drop, (Keyword)174),
				ToAtom(external, (Keyword)203),
				ToAtom(role, (Keyword)478),
				name);
		}

		protected TdDropUser CreateDropUser(Token drop, Token user, SqlName name)
		{
			return new TdDropUser(
				ToAtom(drop, (Keyword)174),
				ToAtom(user, (Keyword)608),
				name);
		}

		/// <summary>
		/// The help word uses a T12Data keyword tag while the user word uses the ANSI one.
		/// </summary>
		protected TdHelpUser CreateHelpUser(Token help, Token user, SqlName name)
		{
			return new TdHelpUser(
				ToAtom(help, (TdKeyword)750),
				ToAtom(user, (Keyword)608),
				name);
		}

		/// <summary>
		/// setRoleOption is whichever of the keyword or name variants below the parser built.
		/// </summary>
		protected TdSetRole CreateSetRole(Token @set, Token role, TdSetRoleOption setRoleOption)
		{
			return new TdSetRole(
				ToAtom(@set, (Keyword)509),
				ToAtom(role, (Keyword)478),
				setRoleOption);
		}

		/// <summary>
		/// Wraps the keyword value alone; no token is converted here.
		/// </summary>
		protected TdSetRoleKeyword CreateSetRoleKeyword(TdSetRoleValuesKeyword roleKeywordValue)
		{
			return new TdSetRoleKeyword(roleKeywordValue);
		}

		protected TdSetRoleName CreateSetRoleName(SqlName name)
		{
			return new TdSetRoleName(name);
		}

		/// <summary>
		/// The trigger name passes through ToReferencedName, as the old name does in
		/// CreateRenameTrigger, while the drop and help trigger builders store the name as given.
		/// </summary>
		protected TdAlterTrigger CreateAlterTrigger(Token alter, Token trigger, SqlName name, TdTriggerExecutionStatusKeyword keyword)
		{
			return new TdAlterTrigger(
				ToAtom(alter, (Keyword)11),
				ToAtom(trigger, (Keyword)584),
				ToReferencedName(name),
				keyword);
		}

		/// <summary>
		/// The three valid-time builders share the same tag on the second token and differ only in
		/// the first token's keyword.
		/// </summary>
		protected TdCurrentValidTimeOption CreateCurrentValidTimeOption(Token current, Token validTime)
		{
			return new TdCurrentValidTimeOption(
				ToAtom(current, (Keyword)132),
				ToAtom(validTime, (TdKeyword)908));
		}

		protected TdSequencedValidTimeOption CreateSequencedValidTimeOption(Token sequenced, Token validTime)
		{
			return new TdSequencedValidTimeOption(
				ToAtom(sequenced, (TdKeyword)847),
				ToAtom(validTime, (TdKeyword)908));
		}

		protected TdNonSequencedValidTimeOption CreateNonSequencedValidTimeOption(Token nonsequenced, Token validTime)
		{
			return new TdNonSequencedValidTimeOption(
				ToAtom(nonsequenced, (TdKeyword)809),
				ToAtom(validTime, (TdKeyword)908));
		}

		protected TdNonTemporalOption CreateNonTemporalOption(Token nontemporal)
		{
			return new TdNonTemporalOption(ToAtom(nontemporal, (TdKeyword)810));
		}

		/// <summary>
		/// The number token is tagged with ToLiteral of the token itself rather than a fixed
		/// keyword, so the atom carries the number's own value.
		/// </summary>
		protected TdTriggerOrder CreateTriggerOrder(Token order, Token number)
		{
			return new TdTriggerOrder(
				ToAtom(order, (Keyword)396),
				ToAtom(number, ToLiteral(number)));
		}

		/// <summary>
		/// The three transition builders differ only in the keyword tag; each attaches the
		/// as-clause unchanged.
		/// </summary>
		protected TdNewTableTransition CreateNewTableTransition(Token newTable, SqlAsClause asClause)
		{
			return new TdNewTableTransition(ToAtom(newTable, (TdKeyword)807), asClause);
		}

		protected TdOldTableTransition CreateOldTableTransition(Token oldTable, SqlAsClause asClause)
		{
			return new TdOldTableTransition(ToAtom(oldTable, (TdKeyword)816), asClause);
		}

		protected TdOldNewTableTransition CreateOldNewTableTransition(Token oldNewTable, SqlAsClause asClause)
		{
			return new TdOldNewTableTransition(ToAtom(oldNewTable, (TdKeyword)815), asClause);
		}

		/// <summary>
		/// ToSeparatorSeq is given ToSemiColon to turn each separator token into a semicolon node
		/// while interleaving it with the statements.
		/// </summary>
		protected TdProceduresTriggeredStatement CreateProceduresTriggeredStatement(Token lpar, IList<ISqlTopLevelStatement> procedures, IList<Token> semicolons, Token rpar)
		{
			return new TdProceduresTriggeredStatement(
				ToAtom(lpar, (Punctuator)6),
				ToSeparatorSeq<ISqlTopLevelStatement, SqlSemiColon>(procedures, semicolons, ToSemiColon),
				ToAtom(rpar, (Punctuator)7));
		}

		protected virtual TdSetTriggeredStatement CreateSetTriggeredStatement(SqlUpdateSetClause setClause)
		{
			return new TdSetTriggeredStatement(setClause);
		}

		/// <summary>
		/// The statements are typed as carrying their own termination, so ToSeq receives no
		/// separator list, unlike the parenthesised procedure list above.
		/// </summary>
		protected virtual TdBeginAtomicTriggeredStatement CreateBeginAtomicTriggeredStatement(Token begin, Token atomic, Token lpar, IList<SqlStatementWithTermination> procedures, Token rpar, Token end)
		{
			return new TdBeginAtomicTriggeredStatement(
				ToAtom(begin, (Keyword)37),
				ToAtom(atomic, (Keyword)28),
				ToAtom(lpar, (Punctuator)6),
				procedures.ToSeq(),
				ToAtom(rpar, (Punctuator)7),
				ToAtom(end, (Keyword)187));
		}

		protected TdDropTrigger CreateDropTrigger(Token drop, Token trigger, SqlName name)
		{
			return new TdDropTrigger(
				ToAtom(drop, (Keyword)174),
				ToAtom(trigger, (Keyword)584),
				name);
		}

		protected TdHelpTrigger CreateHelpTrigger(Token help, Token trigger, SqlName name)
		{
			return new TdHelpTrigger(
				ToAtom(help, (TdKeyword)750),
				ToAtom(trigger, (Keyword)584),
				name);
		}

		/// <summary>
		/// Only the old name goes through ToReferencedName; the new name and the as-or-to keyword
		/// node are stored as given.
		/// </summary>
		protected TdRenameTrigger CreateRenameTrigger(Token rename, Token trigger, SqlName oldName, TdAsOrToKeyword asOrTo, SqlName newName)
		{
			return new TdRenameTrigger(
				ToAtom(rename, (Keyword)460),
				ToAtom(trigger, (Keyword)584),
				ToReferencedName(oldName),
				asOrTo,
				newName);
		}

		/// <summary>
		/// Declared to return SqlExpr so the node can stand wherever an expression is expected; the
		/// mantissa is tagged from its own text, while the sign and exponent arrive as built nodes.
		/// </summary>
		protected SqlExpr CreateApproximateNumericLiteral(SqlSign sign, Token mantissa, Token exponentKeyword, SqlLiteralExpr exponent)
		{
			return new TdApproximateNumericLiteral(
				sign,
				ToAtom(mantissa, ToLiteral(mantissa)),
				ToAtom(exponentKeyword, (TdKeyword)723),
				exponent);
		}

		protected TdCurrentTimestampLiteral CreateCurrentTimestampLiteral(Token currentTimestamp, Token leftParenthesis, SqlLiteral literal, Token rightParenthesis)
		{
			return new TdCurrentTimestampLiteral(
				ToAtom(currentTimestamp, (Keyword)130),
				ToAtom(leftParenthesis, (Punctuator)6),
				literal,
				ToAtom(rightParenthesis, (Punctuator)7));
		}

		/// <summary>
		/// Wraps an ordinary expression so it can be used as a cast target.
		/// </summary>
		protected SqlCastTarget CreateExpressionCastTarget(SqlExpr expr)
		{
			return new TdExpressionCastTarget(expr);
		}

		/// <summary>
		/// ToQuantified converts the quantifier token once, before any branch, so each node built
		/// here shares it. operatorMap maps the scanner's token kind to a T12Data operator, and the
		/// switch picks the node class from it. For example, a token whose kind maps to GTExt
		/// yields a TdGt holding both operands, the quantifier and an atom tagged GTExt.
		/// </summary>
		protected TdComparisonOperation CreateTdComparisonOperation(SqlExpr l, Token op, Token qu, SqlExpr r)
		{
			var quantified = ToQuantified(qu);

			Operator oper;
			if (operatorMap.TryGetValue(op.kind, out oper))
			{
				switch (oper)
				{
					case Operator.EQExt:
						return new TdEql(l, ToAtom(op, oper), quantified, r);
					case Operator.NEExt:
						return new TdNe(l, ToAtom(op, oper), quantified, r);
					case Operator.GTExt:
						return new TdGt(l, ToAtom(op, oper), quantified, r);
					case Operator.GEExt:
						return new TdGtEq(l, ToAtom(op, Operator.GEExt), quantified, r);
					case Operator.LTExt:
						return new TdLt(l, ToAtom(op, Operator.LTExt), quantified, r);
					case Operator.LEExt:
						return new TdLtEq(l, ToAtom(op, Operator.LEExt), quantified, r);
				}
			}

			return new TdLtEq(l, ToAtom(op, Operator.LEExt), quantified, r);
		}

		/// <summary>
		/// Passes both tokens and the _NOTEQExt kind to Combine and returns its result as the
		/// single token for the pair; virtual, so a derived parser can replace it.
		/// </summary>
		protected virtual Token CreateNotEQToken(Token @not, Token eq)
		{
			return Miberia.T12Data.Sql.Parser.Scanner.Combine(@not, eq, Tokens._NOTEQExt);
		}

		/// <summary>
		/// Same as CreateNotEQToken but for the caret and equals pair, producing a token of kind
		/// _CNEExt.
		/// </summary>
		protected virtual Token CreateCNEToken(Token carat, Token eq)
		{
			return Miberia.T12Data.Sql.Parser.Scanner.Combine(carat, eq, Tokens._CNEExt);
		}
	}
}
