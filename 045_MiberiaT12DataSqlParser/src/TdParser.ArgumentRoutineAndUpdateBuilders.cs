/*
 * Builds T12Data SQL syntax-tree nodes from scanned tokens and already-built subtrees, for cast
 * arguments, comparison and IN predicates, function-definition clauses, SET TIME ZONE, UPDATE and
 * INSERT statements, and JSON accessors. Raw tokens are turned into atoms by ToAtom, each paired
 * with the keyword, punctuator or operator it stands for, or by CreateLiteral when the token is a
 * literal. Item lists arrive with a separate list of separator tokens, and ToCommaSeq merges the
 * two. Some methods defer to the base SqlParser and build a dialect node only when a dialect-only
 * piece, such as isolated loading or a circumflex, is present.
 */
using System.IO;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections;
using Zenletia.Matchine.Runtime;

using Miberia.AnsiSql.Parser;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Operator = Miberia.AnsiSql.AST.Operator;
using TdKeyword = Miberia.T12Data.Sql.Ast.Keyword;
using TdOperatorKind = Miberia.T12Data.Sql.Ast.Operator;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Common.AST;
using Seq = Zenletia.Common.AST.Sequence;
using SeqExt = Zenletia.Common.AST.SequenceExt;
using Option = Zenletia.Common.AST.Option;
using Miberia.AnsiSql.AST;
using Zenletia.Parsers.Coco;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Builds a cast argument that names a target data type, optionally followed by a colon and
        /// data attributes.
        /// </summary>
        protected virtual Miberia.T12Data.Sql.Ast.TdCastArgumentByType 
            CreateCastArgumentByType(SqlDataType type, Token tkc, IList<TdDataTypeAttribute> dataAttribute, IList<Token> commas)
        {
            // The colon atom is cast to Option<SqlPunctuator> because the colon is optional. The
            // attributes and their separating commas are merged into a single comma sequence.
            return new Miberia.T12Data.Sql.Ast.TdCastArgumentByType(type, (Option<SqlPunctuator>)ToAtom(tkc, Punctuator.Colon), ToCommaSeq(dataAttribute, commas));
        }

        protected virtual Miberia.T12Data.Sql.Ast.TdRollBackLiteral CreateRollbackLiteral(Token tk)
        {
            return new Miberia.T12Data.Sql.Ast.TdRollBackLiteral(CreateLiteral(tk));
        }

        protected virtual Miberia.T12Data.Sql.Ast.TdCastArgumentByDataAttribute
            CreateCastArgumentByDataAttribute(
                IList<Miberia.T12Data.Sql.Ast.TdDataTypeAttribute> dataAttribute,
                IList<Token> commas,
                Token tkc,
                Miberia.T12Data.Sql.Ast.TdCastArgumentByType cat)
        {
            // Reverses the order used by CreateCastArgumentByType: the attribute list comes first,
            // then the optional colon, then an optional nested by-type argument wrapped as Option.
            return new Miberia.T12Data.Sql.Ast.TdCastArgumentByDataAttribute(ToCommaSeq(dataAttribute, commas), 
                (Option<SqlPunctuator>)ToAtom(tkc, Punctuator.Colon), (Option<TdCastArgumentByType>)cat);
        }

        protected virtual Miberia.T12Data.Sql.Ast.TdCharacterFunction CreateCharacterFunction(
            Token tkc,
            Token lpar,
            IList<SqlExpr> expr,
            IList<Token> commas,
            Token rpar)
        {
            // Builds the CHARACTERS function node from its keyword, the two parentheses and the
            // argument expressions merged with their commas.
            return new Miberia.T12Data.Sql.Ast.TdCharacterFunction(ToAtom(tkc, Keyword.Characters), ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(expr, commas), ToAtom(rpar, Punctuator.Rpar));
        }

        protected virtual TdComparisonOperation
            CreateNotEqExpression(SqlExpr l, Token tknot, Token tkeq, Token qu, SqlExpr r)
        {
            // The negation token can be either NOT or a circumflex. A token whose kind is _NOT
            // becomes an ANSI Not operator, and any other kind becomes the dialect Circumflex
            // operator. Both are wrapped in the same Choice so TdNotEq can hold either; for
            // example, a leading '^' yields the Circumflex branch.
            var op = tknot.kind == Tokens._NOT ? (Choice<SqlOperator, TdOperator>)ToAtom(tknot, Operator.Not) : 
                (Choice<SqlOperator, TdOperator>)ToAtom(tknot, TdOperatorKind.Circumflex);
            // The equals token is tagged with the dialect EQExt operator, and the quantifier token
            // goes through ToQuantified before reaching the node.
            return new TdNotEq(l, op, ToAtom(tkeq, global::Miberia.T12Data.Sql.Ast.Operator.EQExt), ToQuantified(qu), r);
        }

        protected virtual SqlInPredicate CreateInPredicate(SqlExpr predicand, Token isKeyword, Token notKeyword, Token inKeyword, Token quantifierKeyword, SqlExpr predVal)
        {
            // The quantifier is optional. A null token stays null and is not passed to
            // ToQuantified.
            var qfa = quantifierKeyword == null ? null : ToQuantified(quantifierKeyword);
            // A present NOT token goes through CreateNotKeyword, so a circumflex here also becomes
            // the dialect circumflex node.
            return new TdInPredicate(
                predicand,
                ToAtom(isKeyword, Keyword.Is),
                notKeyword == null ? null : CreateNotKeyword(notKeyword),
                ToAtom(inKeyword, Keyword.In),
                qfa,
                predVal);
        }

        protected TdTemporalColumnConstraint CreateColumnTemporalConstraint(SqlConstraintNameDefinition cnd,
            TdTemporalOption to)
        {
            return new TdTemporalColumnConstraint(cnd, to);
        }

        protected TdAccordingToXmlSchemaValuePostArgument CreateAccordingToXmlSchemaValuePostArgument(
            Token tkacc,
            Token tkto,
            Token tkxmls,
            Token tkvalue,
            SqlExpr xmlExpr)
        {
            // Keeps the four keyword atoms of ACCORDING TO XMLSCHEMA VALUE in source order, ahead
            // of the schema expression.
            return new TdAccordingToXmlSchemaValuePostArgument(ToAtom(tkacc, TdKeyword.According),
                ToAtom(tkto, Keyword.To),
                ToAtom(tkxmls, TdKeyword.XmlSchema),
                ToAtom(tkvalue, Keyword.Value),
                xmlExpr);
        }

        protected TdElementExpressionPostArgument CreateElementExpressionPostArgument(Token el, SqlExpr expr)
        {
            return new TdElementExpressionPostArgument(ToAtom(el, Keyword.Element), expr);
        }

        protected TdUsingNameValuesPostArgument CreateUsingNameValuesPostArgument(TdUsingNameValues unv, SqlExpr colExpr)
        {
            return new TdUsingNameValuesPostArgument(unv, colExpr);
        }

        protected TdDirectionPostArgument CreateDirectionPostArgument(SqlDirectionKeyword dir, SqlNullsFirstLast nfl)
        {
            return new TdDirectionPostArgument(dir, nfl);
        }

        protected TdWhitespacePostArgument CreateWhitespacePostArgument(Token wsp)
        {
            return new TdWhitespacePostArgument(ToAtom(wsp, TdKeyword.Whitespace));
        }

        protected  TdOnPreArgument CreateOnPreArgument(Token on)
        {
            return new TdOnPreArgument(ToAtom(on, Keyword.On));
        }

        protected virtual TdConditionHandler CreateConditionHandler(SqlName name, Token condition)
        {
            return new TdConditionHandler(name, ToAtom(condition, Keyword.Condition));
        }

        protected TdNamePreArgument CreateNamePreArgument(Token nm, SqlName name)
        {
            return new TdNamePreArgument(ToAtom(nm, Keyword.Name), name);
        }

        /// <summary>
        /// Overrides the base NOT handling so a circumflex token is accepted as a negation.
        /// </summary>
        protected override SqlNotKeywordBase CreateNotKeyword(Token not)
        {
            // A null token returns null at once, which lets callers pass an absent NOT without
            // checking it themselves.
            if (not == null) return null;
            switch (not?.kind)
            {
                // Only the circumflex kind is handled here; every other kind falls through to the
                // base implementation.
                case int kind when kind == Tokens._CIRCUMFLEX:
                    return new TdCircumflexOperator(ToAtom(not, TdOperatorKind.Circumflex));
            }
            return base.CreateNotKeyword(not);
        }

        protected virtual TdInsStartKeyword CreateInsStartKeyword(Token tkins)
        {
            return new TdInsStartKeyword(ToAtom(tkins, TdKeyword.Ins));
        }

        protected virtual SqlInsertStatement CreateInsertStatement(
            SqlInsertStatementStart ss,
            TdWithIsolatedLoading withIsolatedLoading,
            SqlInsertStatementBody b)
        {
            // Without an isolated-loading clause the base insert node is built, so a plain INSERT
            // produces the same node as the ANSI parser. Only a present clause produces the
            // dialect statement type.
            if (withIsolatedLoading == null)
                return base.CreateInsertStatement(ss, b);
            else
                return new TdInsertStatementWithIsolatedLoading(ss, withIsolatedLoading, b);
        }

        protected virtual TdCollationInvoker CreateCollationInvoker(
            Token col, 
            Token inv, 
            Token inl, 
            Token typ, 
            Token one)
        {
            // The final token is stored as a literal through CreateLiteral, not as a keyword atom.
            return new TdCollationInvoker(
                ToAtom(col, Keyword.Collation),
                ToAtom(inv, Keyword.Invoker),
                ToAtom(inl, Keyword.Inline),
                ToAtom(typ, Keyword.Type),
                CreateLiteral(one));
        }

        protected virtual TdReturnExpr CreateReturnExpr(Token ret, SqlExpr expr)
        {
            return new TdReturnExpr(ToAtom(ret, Keyword.Return), expr);
        }

        protected virtual SqlFunctionDefinitionStart CreateReplaceFunctionStart(Token replace, IList<SqlStartOption> options, Token Function)
        {
            // The start options are copied into a sequence between the REPLACE and FUNCTION atoms.
            return new TdReplaceFunctionStart(ToAtom(replace, Keyword.REPLACE), SeqExt.ToSeq(options), ToAtom(Function, Keyword.Function));
        }

        protected virtual TdExternalDataAccess CreateExternalDataAccess(Token tk, Token ext, Token dt)
        {
            // The leading token goes through CreateTdNoReadsModifiesKeyword rather than being
            // paired with one fixed keyword.
            return new TdExternalDataAccess(
                CreateTdNoReadsModifiesKeyword(tk), 
                ToAtom(ext, Keyword.External), 
                ToAtom(dt, Keyword.Data));
        }

        protected virtual TdReferencesClause CreateReferencesClause(Token rf, SqlName name)
        {
            return new TdReferencesClause(ToAtom(rf, Keyword.References), name);
        }

        protected virtual TdSpecificLanguage CreateTdSpecificLanguage(Token lng)
        {
            return new TdSpecificLanguage(CreateTdLanguageNameKeyword(lng));
        }

        protected virtual TdExternalName CreateExternalName(Token exter, Token nm, Token lit)
        {
            return new TdExternalName(ToAtom(exter, Keyword.External), ToAtom(nm, Keyword.Name), CreateLiteral(lit));
        }

        protected virtual SqlReturnsDataType CreateReturnsDataType(SqlDataType tp, Token aas, Token loc, TdAbstractCharacterDataType abs)
        {
            // The node takes the return type, the default value of Option<SqlLocatorIndication>
            // and the abstract character data type.
            return new TdReturnsDataType(tp, default(Option<SqlLocatorIndication>), abs);
        }

        protected virtual TdConnector CreateTeradataConnector(TdForeignTableSubqueryOrName tp, Token at, SqlExprName left, 
            SqlAsClause asc)
        {
            // Joins a foreign-table source and a name with an '@' atom, plus an alias clause.
            return new TdConnector(tp, ToAtom(at, Punctuator.At), left, asc);
        }

        protected virtual TdInsertionTargetConnector CreateInsertionTargetConnector(TdConnector connector)
        {
            return new TdInsertionTargetConnector(connector);
        }

        protected TdAtNameExpr CreateAtNameExpr(Token c, SqlExpr hpn)
        {
            return new TdAtNameExpr(ToAtom(c, Punctuator.At), hpn);
        }

        protected TdNamedParameter CreateTdNamedParameter(Token q, SqlExpr name)
        {
            return new TdNamedParameter(ToAtom(q, Punctuator.QuestionMark), name);
        }

        protected virtual TdForeignTableSubqueryOrName CreateForeignTableSubqueryOrName(
            Choice<TdForeignTableSubquery, SqlExprName> tp
            )
        {
            // Holds either a foreign-table subquery or a plain name, as decided by the caller's
            // Choice.
            return new TdForeignTableSubqueryOrName(tp);
        }

        protected virtual TdForeignTableSubquery CreateForeignTableSubquery(
            TdForeignTable ft,
            SqlSubQuery subquery)
        {
            return new TdForeignTableSubquery(ft, subquery);
        }

        protected virtual TdForeignTable CreateForeignTable(Token frg, Token tb)
        {
            return new TdForeignTable(ToAtom(frg, Keyword.Foreign), ToAtom(tb, Keyword.Table));
        }

        protected virtual TdCompoundName CreateCompoundName(IList<Token> names)
        {
            // Each token becomes a simple name through CreateSimpleName, and the names keep their
            // input order; for example, tokens a, b, c give a three-part name in that order.
            var lst = new List<SqlName>();
            foreach(var n in names)
            {
                lst.Add(CreateSimpleName(n));
            }
            return new TdCompoundName(Sequence.Create(lst));
        }

        protected virtual TdOption CreateIdentNameOption(SqlName identName)
        {
            return new TdIdentNameOption(identName);
        }

        protected virtual TdIndexDefinitionOrPartitionOption CreateIndexDefinitionOrPartitionOption(
            TdIndexDefinitionOrPartition node)
        {
            return new TdIndexDefinitionOrPartitionOption(node);
        }

        protected virtual TdTableContentsSourceOption CreateTableContentsSourceOption(SqlTableContentsSource tcs)
        {
            return new TdTableContentsSourceOption(tcs);
        }

        protected virtual TdSetTimeZoneExpr CreateExpressionSetTimeZone(SqlExpr expression)
        {
            return new TdSetTimeZoneExpr(expression);
        }

        protected virtual TdSetTimeZoneString CreateStringSetTimeZone(SqlSign sign, Token stringLiteral)
        {
            // The string token is kept as an atom carrying its literal value from ToLiteral,
            // together with the sign passed in.
            return new TdSetTimeZoneString(sign, ToAtom(stringLiteral, ToLiteral(stringLiteral)));
        }

        protected virtual TdSetTimeZoneLocal CreateLocalSetTimeZone(Token local)
        {
            return new TdSetTimeZoneLocal(ToAtom(local, Keyword.Local));
        }

        protected virtual TdSetTimeZoneUser CreateUserSetTimeZone(Token user)
        {
            return new TdSetTimeZoneUser(ToAtom(user, Keyword.User));

        }

        protected virtual TdSetTimeZone CreateSetTimeZone(Token set, Token time, Token zone, TdSetTimeZoneValue setTimeZoneValue)
        {
            // SET TIME ZONE [USER | LOCAL | [-]string | [+]...]
            return new TdSetTimeZone(
                ToAtom(set, Keyword.Set),
                ToAtom(time, Keyword.Time),
                ToAtom(zone, Keyword.Zone)
                , setTimeZoneValue);
        }

        protected virtual SqlUpdateOption CreateUpdateElseInsertOption(
            Token tkelse, ISqlDml insert)
        {
            // Pairs the ELSE atom with the DML statement that runs as the insert branch.
            return new TdUpdateElseInsertOption(ToAtom(tkelse, Keyword.Else), insert);
        }

        protected SqlUpdateOption CreateUpdateWhereOrAllOption(SqlWhereClause wh, Token tkall)
        {
            // A WHERE clause takes precedence. Only when wh is null is the ALL token turned into a
            // keyword atom, so the option holds exactly one of the two.
            return new TdUpdateWhereOrAllOption
                (wh != null ? (Choice<SqlWhereClause, SqlKeyword>)wh : ToAtom(tkall, Keyword.All));
        }

        protected virtual SqlUpdateStatement CreateUpdateStatement(
            SqlUpdateStart updateStart, 
            TdWithIsolatedLoading withIsolatedLoading,
            ISqlUpdateTarget tableName,
            SqlFromClause fromClause, 
            SqlUpdateSetClause usc,
            IList<SqlUpdateOption> updateOptions)
        {
            // The target is stored as a sequence: a null table name gives an empty sequence, and
            // any other value gives a one-element sequence.
            return new TdUpdateStatement(updateStart, withIsolatedLoading,
                tableName != null ? Sequence.Create(tableName) : Sequence<ISqlUpdateTarget>.Empty,
                fromClause, usc, SeqExt.ToSeq(updateOptions));
        }

        protected virtual TdJsonEntityReference CreateJsonEntityReference(SqlExpr left, IList<TdJsonAccess> ja)
        {
            // Keeps the base expression followed by the access steps in the order they appear.
            return new TdJsonEntityReference(left, SeqExt.ToSeq(ja));
        }

        protected virtual TdJsonAccess CreateJsonObjectMemberAccess(Token dtk, Token doudtk, Token ident)
        {
            // '.' '$.'
            var dollarDot = ToAtom(doudtk, Operator.DoubleDot);
            // The '$.' token is tagged as Operator.DoubleDot, and the member identifier is
            // converted by ToAtom without a kind argument.
            return new TdJsonObjectMemberAccess(ToAtom(dtk, Operator.Dot), dollarDot, ToAtom(ident));
        }

        protected virtual TdJsonAccess CreateJsonWildcardAccess(Token dtk, Token doudtk, Token tkt)
        {
            // '.' '$.' '*'
            var dollarDot = ToAtom(doudtk, Operator.DoubleDot);
            // Built the same way as member access, except that the final token is the '*'
            // wildcard.
            return new TdJsonWildcardAccess(
                ToAtom(dtk, Operator.Dot),
                dollarDot,
                ToAtom(tkt, Punctuator.Pointer));
        }

        protected virtual TdJsonAccess CreateJsonArrayAccess(Token doudtk, TdJsonArrayStep jas)
        {
            // '$.' jsonArrayStep+
            var dollarDot = ToAtom(doudtk, Operator.DoubleDot);
            // Unlike the member and wildcard forms, array access has no leading '.' atom; it
            // starts directly with '$.' and the array step.
            return new TdJsonArrayAccess(dollarDot, jas);
        }

        protected virtual TdJsonArrayStepIndexList CreateJsonArrayStepIndexList(
            IList<SqlExpr> exprList,
            IList<Token> commaList
            )
        {
            // Merges the index expressions with their separating commas into one comma sequence.
            return new TdJsonArrayStepIndexList(ToCommaSeq(exprList, commaList));
        }
    }
}
