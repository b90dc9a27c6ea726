/*
 * Turns scanned tokens and already-built subtrees into SQL syntax tree nodes for the parser. Each
 * keyword, operator or punctuator token is wrapped as an atom through ToAtom, tagged with the
 * keyword or operator it stands for. Comma-separated lists are paired with their commas by
 * ToCommaSeq, and dotted names are folded left to right into nested nodes. Several converters map
 * a token kind to a small enum: they return null for a null token, so optional parts stay absent,
 * and throw InvalidOperationException for any other kind. Every method is protected virtual, so a
 * derived parser can change how any single node is built.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser
    {
        /// <summary>
        /// The key token goes through ToDescriptorKey, which returns null when key is null, so the
        /// INTO/USING part can be left out; the SQL and DESCRIPTOR tokens become atoms tagged with
        /// their keywords.
        /// </summary>
        protected virtual SqlDescriptor CreateDescriptor(Token key, Token skey, Token desc, SqlStatementName dname)
        {
            return new SqlDescriptor(ToDescriptorKey(key), ToAtom(skey, Keyword.Sql), ToAtom(desc, Keyword.Descriptor), dname);
        }

        /// <summary>
        /// Accepts only INTO or USING tokens and maps them to the Descript enum; a null token gives
        /// null, and any other kind throws with the token text in the message.
        /// </summary>
        protected virtual SqlDescriptorKeyword ToDescriptorKey(Token tk)
        {
            if (tk == null)
            {
                return null;
            }
            Descript keyword;
            switch (tk.kind)
            {
                case Tokens.INTO:
                    keyword = Descript.Into;
                    break;
                case Tokens.USING:
                    keyword = Descript.Using;
                    break;
                default:
                    throw new InvalidOperationException("Invalid Token: " + tk.val);
            }
            AtomMetadata metadata;
            // CreateAtomMetadata fills the local through its out parameter and its result is
            // passed by ref into the node constructor, so the local has to be declared here for
            // that call.
            return new SqlDescriptorKeyword(tk.val, keyword, ref CreateAtomMetadata(tk, out metadata));
        }

        protected virtual SqlExprAlias CreateExprAlias(SqlExpr expr, SqlAsClause alias)
        {
            return new SqlExprAlias(expr, alias);
        }

        /// <summary>
        /// Wraps the operand in the prefix operators read before it. The loop runs from last to
        /// first, so the operator nearest the operand ends up innermost: for operators [MINUS, NOT]
        /// and operand x, i=1 gives SqlNot(x) and i=0 gives SqlNegate(SqlNot(x)), matching the
        /// order in "- NOT x". A null or empty list returns the operand unchanged.
        /// </summary>
        protected virtual SqlExpr CreateExpression(SqlExpr expr, IList<Token> operatorList)
        {
            if (operatorList != null)
            {
                for (var i = operatorList.Count - 1; i >= 0; i--)
                {
                    expr = ToUnaryOperation(operatorList[i], expr);
                }
            }

            return expr;
        }

        /// <summary>
        /// Merges two '&gt;' tokens into one token of kind DOUBLEGT through the scanner's Combine;
        /// CreateDoubleLTToken does the same for two '&lt;' tokens.
        /// </summary>
        protected virtual Token CreateDoubleGTToken(Token gt1, Token gt2)
        {
            return Zenletia.Common.Tools.Parser.Scanner.Combine(gt1, gt2, Tokens.DOUBLEGT);
        }

        protected virtual Token CreateDoubleLTToken(Token lt1, Token lt2)
        {
            return Zenletia.Common.Tools.Parser.Scanner.Combine(lt1, lt2, Tokens.DOUBLELT);
        }

        /// <summary>
        /// Each supported prefix operator kind maps to its own node type and Operator tag. Any
        /// other kind throws an exception with no message, so only PLUS, MINUS, NOT, PRIOR and
        /// BITWISENOT tokens may reach this method.
        /// </summary>
        protected virtual SqlExpr ToUnaryOperation(Token op, SqlExpr expr)
        {
            switch (op.kind)
            {
                case Tokens.PLUS:
                    return new SqlPositive(ToAtom(op, Operator.Positive), expr);
                case Tokens.MINUS:
                    return new SqlNegate(ToAtom(op, Operator.Negative), expr);
                case Tokens.NOT:
                    return new SqlNot(ToAtom(op, Operator.Not), expr);
                case Tokens.PRIOR:
                    return new SqlPrior(ToAtom(op, Operator.Prior), expr);
                case Tokens.BITWISENOT:
                    return new SqlBitwiseNot(ToAtom(op, Operator.BitwiseNot), expr);
                default:
                    throw new InvalidOperationException();
            }
        }

        protected virtual SqlForUpdate CreateForUpdate(Token forToken, SqlLockStrengthBase lockStrengthBase, Token of, SqlExpr expr)
        {
            return new SqlForUpdate(ToAtom(forToken, Keyword.For), lockStrengthBase, ToAtom(of, Keyword.Of), expr);
        }

        /// <summary>
        /// Wraps the UPDATE token as the lock strength that CreateForUpdate takes.
        /// </summary>
        protected virtual SqlLockStrengthBase CreteLockUpdate(Token update)
        {
            return new SqlLockUpdate(ToAtom(update, Keyword.Update));
        }

        /// <summary>
        /// A literal in the name position gives null instead of a node. That check runs before the
        /// null checks, so a literal name with a null argument list still returns null without
        /// throwing; for any other name, both arguments are required.
        /// </summary>
        protected virtual SqlFunctionExpr CreateFunctionExpr(SqlExpr name, SqlArgumentList expr)
        {
            if (name is SqlLiteralExpr)
            {
                return null;
            }

            if (name is null)
                throw new ArgumentNullException("name");
            if (expr is null)
                throw new ArgumentNullException("expr");


            return new SqlFunctionExpr(name, expr);
        }

        protected virtual SqlIfNotExists CreateIfNotExists(Token _if, Token not, Token exists)
        {
            return new SqlIfNotExists(ToAtom(_if, Keyword.If), ToAtom(not, Keyword.Not), ToAtom(exists, Keyword.Exists));
        }

        /// <summary>
        /// GROUP and BY become separate atoms, and the grouping elements are paired with their
        /// separating commas; the strategy node is passed through unchanged.
        /// </summary>
        protected virtual SqlGroupBy CreateGroupBy(Token tkg, Token tkb, IList<SqlGroupingElement> args0, IList<Token> commas, SqlGroupByWithStrategy strategy)
        {
            return new SqlGroupBy(ToAtom(tkg, Keyword.Group), ToAtom(tkb, Keyword.By), ToCommaSeq(args0, commas), strategy);
        }

        protected virtual SqlGroupByWithStrategy CreateGroupByWithStrategy(Token with, SqlRollUpCubeKeyword strategy)
        {
            return new SqlGroupByWithStrategy(ToAtom(with, Keyword.With), strategy);
        }

        protected virtual SqlRollUpCubeKeyword CreateRollUpCubeKeyword(Token keyword)
        {
            AtomMetadata metadata;
            // Finds the ROLLUP/CUBE enum value through mapper.GetKeyword, passing the enum's name,
            // instead of a switch over token kinds.
            return new SqlRollUpCubeKeyword(keyword.val, mapper.GetKeyword<SqlRollupCube>(keyword, nameof(SqlRollupCube)), ref CreateAtomMetadata(keyword, out metadata));
        }

        protected virtual SqlHavingClause CreateHavingClause(Token tkwh, IList<SqlExpr> exprs, IList<Token> commas)
        {
            return new SqlHavingClause(ToAtom(tkwh, Keyword.Having), ToCommaSeq(exprs, commas));
        }

        protected virtual SqlTimeZoneHour CreateTimeZoneHour(Token tzh)
        {
            return new SqlTimeZoneHour(ToAtom(tzh, Keyword.Timezone_Hour));
        }

        protected virtual SqlTimeZoneMinute CreateTimeZoneMinute(Token tzm)
        {
            return new SqlTimeZoneMinute(ToAtom(tzm, Keyword.Timezone_Minute));
        }

        protected virtual SqlExistsPredicate CreateExistsPredicate(Token ex, SqlSubQuery tsq)
        {
            return new SqlExistsPredicate(ToAtom(ex, Keyword.Exists), tsq);
        }

        protected virtual SqlUniquePredicate CreateUniquePredicate(Token uq, SqlSubQuery tsq)
        {
            return new SqlUniquePredicate(ToAtom(uq, Keyword.Unique), tsq);
        }

        protected virtual SqlInto CreateInto(Token tkinto, IList<SqlArgumentBase> args, IList<Token> commas0)
        {
            return new SqlInto(ToAtom(tkinto, Keyword.Into), ToCommaSeq(args, commas0));
        }

        /// <summary>
        /// A null token gives null. String constants (_STRINGCON) go through ToNlString; every
        /// other literal token becomes an atom whose kind comes from ToLiteral.
        /// </summary>
        protected virtual SqlLiteral CreateLiteral(Token value)
        {
            if (value == null)
            {
                return null;
            }
            // Only _STRINGCON takes the ToNlString path; any other literal kind is classified by
            // ToLiteral.
            return (value.kind == Tokens._STRINGCON) ? ToNlString(value) : ToAtom(value, ToLiteral(value));
        }

        protected virtual SqlLiteralExpr CreateLiteralExpression(SqlLiteral l)
        {
            return new SqlLiteralExpr(l);
        }

        protected virtual SqlDateLiteral CreateDateLiteral(Token d, SqlLiteral l)
        {
            return new SqlDateLiteral(ToAtom(d, Keyword.Date), l);
        }

        protected virtual SqlTimeLiteral CreateTimeLiteral(Token t, SqlLiteral l)
        {
            return new SqlTimeLiteral(ToAtom(t, Keyword.Time), l);
        }

        protected virtual SqlTimestampLiteral CreateTimestampLiteral(Token t, SqlLiteral l)
        {
            return new SqlTimestampLiteral(ToAtom(t, Keyword.Timestamp), l);
        }

        protected virtual SqlUnicodeCharacterStringLiteral CreateUnicodeCharacterStringLiteral(SqlLiteral literal, SqlUnicodeEscapeSpecifier unicodeEscapeSpecifier)
        {
            return new SqlUnicodeCharacterStringLiteral(literal, unicodeEscapeSpecifier);
        }

        protected virtual SqlUnicodeEscapeSpecifier CreateUnicodeEscapeSpecifier(Token ue, SqlLiteral st)
        {
            return new SqlUnicodeEscapeSpecifier(ToAtom(ue, Keyword.Uescape), st);
        }

        protected virtual SqlIntervalLiteral CreateIntervalLiteral(Token i, SqlSign sign, SqlLiteral l, SqlIntervalQualifier iq)
        {
            return new SqlIntervalLiteral(ToAtom(i, Keyword.Interval), sign, l, iq);
        }

        protected virtual SqlNLiteralExpr CreateNLiteralExpr(Token tk)
        {
            return new SqlNLiteralExpr(ToNLiteral(tk, LiteralKind.NLiteral));
        }

        /// <summary>
        /// Builds the node only when the left operand's non-parenthesized value primary is a
        /// SqlSubQuery; for any other primary it returns null.
        /// </summary>
        protected virtual SqlScalarSubqueryUnionScalarSubquery CreateScalarSubqueryUnionScalarSubquery(SqlRowValueExpressionSpecialCase ss1, Token union, SqlSubQuery ss2)
        {
            // The 'as' cast yields null for anything that is not a subquery, which leads to the
            // null return below.
            var x = ss1.RowValueSpecialCase.NonParenthesizedValueExpressionPrimary as SqlSubQuery;
            if(x is not null)
            {
                return new SqlScalarSubqueryUnionScalarSubquery(x, ToAtom(union, Keyword.Union), ss2);
            }
            return null;
        }

        protected virtual SqlResultOffsetClause CreateResultOffsetClause(Token off, SqlExpr expr, Token tk)
        {
            return new SqlResultOffsetClause(ToAtom(off, Keyword.Offset), expr, ToRowOrRows(tk));
        }

        /// <summary>
        /// Accepts only ROW or ROWS. A null token gives null, so the offset and fetch clauses can
        /// leave the keyword out; any other kind throws with the token text.
        /// </summary>
        protected virtual SqlRowRowsKeyword ToRowOrRows(Token tk)
        {
            if (tk == null)
            {
                return null;
            }
            RowRowsKeyword kw;
            switch (tk.kind)
            {
                case Tokens.ROW:
                    kw = RowRowsKeyword.Row;
                    break;
                case Tokens.ROWS:
                    kw = RowRowsKeyword.Rows;
                    break;
                default:
                    throw new InvalidOperationException("Invalid Token " + tk.val);
            }
            AtomMetadata metadata;
            return new SqlRowRowsKeyword(tk.val, kw, ref CreateAtomMetadata(tk, out metadata));
        }

        /// <summary>
        /// Accepts only FIRST or NEXT, with the same null and error rules as ToRowOrRows.
        /// </summary>
        protected virtual SqlFirstNextKeyword ToFirstNextKeyword(Token tk)
        {
            if (tk == null)
            {
                return null;
            }
            FirstNextKeyword kw;
            switch (tk.kind)
            {
                case Tokens.FIRST:
                    kw = FirstNextKeyword.First;
                break;
                case Tokens.NEXT:
                    kw = FirstNextKeyword.Next;
                    break;
                default:
                    throw new InvalidOperationException("Invalid Token " + tk.val);
            }
            AtomMetadata metadata;
            return new SqlFirstNextKeyword(tk.val, kw, ref CreateAtomMetadata(tk, out metadata));
        }

        /// <summary>
        /// Finds the enum value through mapper.GetKeyword using the AlterModify type name; a null
        /// token gives null instead of a lookup.
        /// </summary>
        protected virtual SqlAlterModifyKeyword ToAlterModifyKeyword(Token tk)
        {
            if(tk != null)
            {
                var keywordName = typeof(AlterModify).Name;
                AtomMetadata metadata;
                return new SqlAlterModifyKeyword(tk.val, mapper.GetKeyword<AlterModify>(tk, keywordName), ref CreateAtomMetadata(tk, out metadata));
            }
            return null;
        }

        /// <summary>
        /// Assembles FETCH, then FIRST or NEXT, the quantity, then ROW or ROWS, then the choice
        /// between a plain keyword and a WITH TIES node; the two keyword converters return null
        /// when their token is absent.
        /// </summary>
        protected virtual SqlFetchFirstClause CreateFetchFirstClause(Token ft, Token tk, SqlFetchFirstQuantity ffq, Token rw, Choice<SqlKeyword, SqlWithTies> ch)
        {
            return new SqlFetchFirstClause(ToAtom(ft, Keyword.Fetch), ToFirstNextKeyword(tk), ffq, ToRowOrRows(rw), ch);
        }

        /// <summary>
        /// Pairs the count expression with an optional PERCENT atom.
        /// </summary>
        protected virtual SqlFetchFirstQuantity CreateFetchFirstQuantity(SqlExpr expr, Token percent)
        {
            return new SqlFetchFirstQuantity(expr, ToAtom(percent, Keyword.Percent));
        }

        /// <summary>
        /// Builds a WITH clause in one of two shapes, chosen by whether a second closing
        /// parenthesis is present.
        /// </summary>
        protected virtual ISqlSetQuery CreateWith(Token lpar, Token with, IList<SqlWithElement> items, IList<Token> commas, ISqlDml query, Token rpar, Token rpar2)
        {
            // When rpar2 is present, the CTE itself gets empty parentheses, and lpar and rpar2 are
            // used for an outer wrapper instead; rpar is not used at all in that case. Otherwise
            // lpar and rpar become the CTE's own parentheses.
            var ret = rpar2 != null
                ? new SqlWithCte(Option<SqlPunctuator>.Empty, ToAtom(with, Keyword.With),ToCommaSeq(items, commas), Option<SqlPunctuator>.Empty, query)
                : new SqlWithCte(ToAtom(lpar, Punctuator.Lpar), ToAtom(with, Keyword.With), ToCommaSeq(items, commas), ToAtom(rpar, Punctuator.Rpar), query);

            // Only the rpar2 case goes through CreateNestedCte, which wraps the built CTE in lpar
            // and rpar2.
            return rpar2 == null ? ret : CreateNestedCte(ret, lpar, rpar2);
        }

        protected virtual Sequence<SqlWithElement, SqlComma> CreateWithElementList(IList<SqlWithElement> list, IList<Token> commas)
        {
            return ToCommaSeq(list, commas);
        }

        /// <summary>
        /// Each optional keyword and punctuator token is turned into an atom; the column list,
        /// query, search clause and cycle clause are passed through unchanged.
        /// </summary>
        protected virtual SqlCommonTableExpression CreateCTE(Token recursive, SqlName queryname, SqlColumnNameList columnList, Token aas, Token lpar, ISqlDml query, Token rpar, SqlSearchClause sc, SqlCycleClause cc)
        {
            return new SqlCommonTableExpression(ToAtom(recursive, Keyword.Recursive), queryname, columnList, ToAtom(aas, Keyword.Aas), ToAtom(lpar, Punctuator.Lpar), query, ToAtom(rpar, Punctuator.Rpar), sc, cc);
        }

        /// <summary>
        /// TIMES gives SqlMult and PERC gives SqlMod; any other kind falls into SqlDiv without
        /// being checked, so only multiplicative operators may reach this method.
        /// </summary>
        protected virtual SqlExpr CreateMultiplicativeExpr(SqlExpr left, Token oper, SqlExpr right)
        {
            switch (oper.kind)
            {
                case Tokens.TIMES:
                    return new SqlMult(left, ToAtom(oper, Operator.Multiply), right);
                case Tokens.PERC:
                    return new SqlMod(left, ToAtom(oper, Operator.Modulo), right);
                default:
                    return new SqlDiv(left, ToAtom(oper, Operator.Divide), right);
            }
        }

        protected virtual SqlName CreateReferencedName(SqlName name)
        {
            return ToReferencedName(name);
        }

        /// <summary>
        /// Folds dotted parts into a left-nested name. For a.b.c with dots [d0, d1], i=1 gives
        /// DotName(a, d0, b) and i=2 gives DotName(that, d1, c). The dots list needs at least
        /// names.Count - 1 entries, and an empty names list throws.
        /// </summary>
        protected virtual SqlName CreateName(IList<Token> names, IList<Token> dots)
        {
            var n = names.Count;
            if (n > 0)
            {
                var name = CreateAstName(names[0]);
                for (var i = 1; i < n; i++)
                {
                    name = CreateDotName(name, ToDot(dots[i - 1]), CreateAstName(names[i]));
                }
                return name;
            }
            throw new InvalidOperationException();
        }

        protected virtual SqlDotName CreateDotName(SqlName left, SqlDot dot, SqlName right)
        {
            return new SqlDotName(left, dot, right);
        }

        /// <summary>
        /// NAMEREPLACEMENT tokens become replacement nodes; any other token becomes a simple name.
        /// </summary>
        protected virtual SqlName CreateAstName(Token name)
        {
            if (name.kind.Equals(Tokens.NAMEREPLACEMENT))
            {
                return CreateNameReplacement(name);
            }

            return new SqlSimpleName(ToAtom(name));
        }

        protected virtual SqlNameReplacement CreateNameReplacement(Token name)
        {
            return new SqlNameReplacement(ToAtom(name));
        }

        /// <summary>
        /// Does the same left fold as CreateName, but over names that are already built, joining
        /// each pair with a new SqlDotName.
        /// </summary>
        protected virtual SqlName CreateNameSeq(IList<SqlName> names, IList<Token> dots)
        {
            var n = names.Count;
            if (n > 0)
            {
                var name = names[0];
                for (var i = 1; i < n; i++)
                {
                    name = new SqlDotName(name, ToDot(dots[i - 1]), names[i]);
                }
                return name;
            }
            throw new InvalidOperationException();
        }

        protected virtual SqlSimpleName CreateSimpleName(Token name)
        {
            return new SqlSimpleName(ToAtom(name));
        }

        /// <summary>
        /// The expression-level counterpart of CreateName: each part comes from CreateAstNameExpr,
        /// so replacement tokens are kept, and the parts are joined into left-nested
        /// SqlQualifiedNameExpr nodes. An empty list throws.
        /// </summary>
        protected virtual SqlExpr CreateQualifiedNameExpr(IList<Token> names, IList<Token> dots)
        {
            var n = names.Count;
            if (n > 0)
            {
                SqlExprName name = CreateAstNameExpr(names[0]);
                for (var i = 1; i < n; i++)
                {
                    name = new SqlQualifiedNameExpr(name, ToDot(dots[i - 1]), CreateAstNameExpr(names[i]));
                }
                return name;
            }
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Same fold over expression names that are already built; dots must again have at least
        /// names.Count - 1 entries.
        /// </summary>
        protected virtual SqlExpr CreateQualifiedNameExpr(IList<SqlExprName> names, IList<Token> dots)
        {
            var n = names.Count;
            if (n > 0)
            {
                SqlExprName name = names[0];
                for (var i = 1; i < n; i++)
                {
                    name = new SqlQualifiedNameExpr(name, ToDot(dots[i - 1]), names[i]);
                }
                return name;
            }
            throw new InvalidOperationException();
        }

        /// <summary>
        /// NAMEREPLACEMENT tokens become replacement expressions; any other token becomes a
        /// single-name expression.
        /// </summary>
        protected virtual SqlExprName CreateAstNameExpr(Token name)
        {
            if (name.kind.Equals(Tokens.NAMEREPLACEMENT))
            {
                return CreateNameReplacementExpr(name);
            }

            return new SqlSingleNameExpr(ToAtom(name));
        }

        protected virtual SqlNameReplacementExpr CreateNameReplacementExpr(Token name)
        {
            return new SqlNameReplacementExpr(ToAtom(name));
        }

        protected virtual SqlSingleNameExpr CreateSingleNameExpr(Token ident)
        {
            return new SqlSingleNameExpr(ToAtom(ident));
        }

        /// <summary>
        /// Unlike CreateQualifiedNameExpr, the first part is always a SqlSingleNameExpr, whatever
        /// its token kind, and each later part is a plain SqlSimpleName member. So x.y.z becomes
        /// MemberAccess(MemberAccess(x, y), z). An empty list throws.
        /// </summary>
        protected virtual SqlExpr CreateMemberAccessExprName(IList<Token> names, IList<Token> dots)
        {
            var n = names.Count;
            if (n > 0)
            {
                var expr = (SqlExpr)new SqlSingleNameExpr(ToAtom(names[0]));
                for (var i = 1; i < n; i++)
                {
                    expr = new SqlMemberAccessExpr(expr, ToDot(dots[i - 1]), new SqlSimpleName(ToAtom(names[i])));
                }
                return expr;
            }
            throw new InvalidOperationException();
        }
    }
}
