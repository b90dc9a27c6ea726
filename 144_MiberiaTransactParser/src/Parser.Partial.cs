/*
 * Builds T-SQL syntax tree nodes from scanned tokens and child nodes that have already been built,
 * as part of the TSqlParser partial class. Most methods turn each raw Token into a typed atom with
 * ToAtom, giving the keyword or punctuator expected at that spot. List items are paired with their
 * separator tokens through ToCommaSeq. The methods then pass these to one node constructor.
 * Keyword lookups go through the shared mapper and compoundAssignOperatorMap fields. The name
 * methods override the base SqlParser versions so that bracketed identifiers and a leading dot are
 * kept in the tree.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;
using System;
using System.Collections.Generic;
using System.Linq;
using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {
        #region Serialize Config

        /// <summary>
        /// Builds the BEGIN TRY … END TRY BEGIN CATCH … END CATCH node. Each of the ten inputs is
        /// wrapped in order: two token pairs and a statement list per block. TRY and CATCH come
        /// from the Transact keyword set, while BEGIN and END come from the ANSI set.
        /// </summary>
        protected TSqlTryCatchStatement CreateTryCatchStatement(
            Token bt, Token t1,
            IList<ISqlStatement> bstat,
            Token et, Token t2,
            Token bc, Token c1,
            IList<ISqlStatement> cstat,
            Token ec, Token c2)
        {
            return new TSqlTryCatchStatement(ToAtom(bt, Keyword.Begin), ToAtom(t1, Miberia.Transact.Sql.Ast.Keyword.Try), bstat.ToSeq(), ToAtom(et, Keyword.End_), ToAtom(t2, Miberia.Transact.Sql.Ast.Keyword.Try), ToAtom(bc, Keyword.Begin), ToAtom(c1, Miberia.Transact.Sql.Ast.Keyword.Catch), cstat.ToSeq(), ToAtom(ec, Keyword.End_), ToAtom(c2, Miberia.Transact.Sql.Ast.Keyword.Catch));
        }

        protected SqlMergeStatement CreateMergeStatement(
            TSqlWithExprSequence wes,
            Token tkm,
            TSqlTopClause tc,
            Token tkinto,
            SqlMergeTarget target,
            TSqlWithMergeHint wmh,
            SqlAsCorrelationName acn,
            Token tkusing,
            SqlMergeUsing tableReference,
            Token tkon,
            SqlExpr sc,
            IList<ISqlMergeMatchOperation> mo,
            SqlOutputClause outC,
            TSqlOptionClause optC
            )
        {
            // The declared return type is the base SqlMergeStatement, but the object built is
            // always the T-SQL subtype. The optional TOP clause, WITH prefix, hint, OUTPUT and
            // OPTION nodes are passed through as given.
            return new TSqlMergeStatement(
                wes,
                ToAtom(tkm, Keyword.Merge),
                tc,
                ToAtom(tkinto, Keyword.Into),
                target,
                wmh,
                acn,
                ToAtom(tkusing, Keyword.Using),
                tableReference,
                ToAtom(tkon, Keyword.On),
                sc,
                mo.ToSeq(),
                outC,
                optC
            );
        }

        protected TSqlWithMergeHint CreateWithMergeHint(Token wth, Token lpar, TSqlMergeHint wmh, Token rpar)
        {
            return new TSqlWithMergeHint(
                ToAtom(wth, Keyword.With),
                ToAtom(lpar, Punctuator.Lpar),
                wmh,
                ToAtom(rpar, Punctuator.Rpar)
            );
        }

        /// <summary>
        /// Stores the hint list and the INDEX argument list as two separate comma sequences. The
        /// single cm token is the comma between the hint list and the INDEX part.
        /// </summary>
        protected TSqlMergeHint CreateMergeHint(
            IList<TSqlTableHintLimited> mhls,
            IList<Token> commas,
            Token cm,
            Token idx,
            Token lpar,
            IList<SqlExpr> exprs,
            IList<Token> commas2,
            Token rpar
            )
        {
            return new TSqlMergeHint(
                ToCommaSeq(mhls, commas),
                ToAtom(cm, Punctuator.Comma),
                ToAtom(idx, Keyword.Index),
                ToAtom(lpar, Punctuator.Lpar),
                ToCommaSeq(exprs, commas2),
                ToAtom(rpar, Punctuator.Rpar)
            );
        }

        protected TSqlTableHintLimited CreateTableHintLimited(Token comma, SqlName name)
        {
            // The comma token is taken before the name, so each limited hint carries the separator
            // that came before it.
            return new TSqlTableHintLimited(ToComma(comma), name);
        }

        protected virtual TSqlStandAloneTableHint CreateStandAloneTableHint(Token hint)
        {
            return new TSqlStandAloneTableHint(ToStandaloneHintKeyword(hint));
        }

        protected virtual TSqlStandaloneHintKeyword ToStandaloneHintKeyword(Token tk)
        {
            // The hint token is resolved to a TSqlStandaloneHintEnum value by the mapper, and the
            // enum's name is passed along with it.
            var kind = mapper.GetKeyword<TSqlStandaloneHintEnum>(tk, nameof(TSqlStandaloneHintEnum));
            // The metadata starts as a default value and is filled by CreateAtomMetadata through
            // the ref parameter. The returned reference is then handed straight to the
            // constructor, so no copy of it is kept here.
            AtomMetadata meta = default;
            return new TSqlStandaloneHintKeyword(tk.val, kind, ref CreateAtomMetadata(tk, ref meta));
        }

        protected TSqlWithExprSequence CreateWithExprSequence(Token wth, IList<SqlExpr> exprs, IList<Token> commas)
        {
            return new TSqlWithExprSequence(ToAtom(wth, Keyword.With), ToCommaSeq(exprs, commas));
        }

        protected TSqlSetLocalVariableStatement CreateSetLocalVariableStatement(Token set, SqlName arrobaName, Token op, SqlExpr expr)
        {
            // The operator token goes through ToCompoundAssignmentOperator, so a SET with no
            // operator token gets a null operator instead of failing.
            return new TSqlSetLocalVariableStatement(ToAtom(set, Keyword.Set), arrobaName, ToCompoundAssignmentOperator(op), expr);
        }

        protected TSqlInsertBodyStatement CreateInsertStatementBody(
            TSqlTopClause topClause,
            SqlInsertIntoBody insertIntoBody,
            SqlOutputClause outputClause
            )
        {
            // The constructor takes outputClause before insertIntoBody, which is not the order of
            // this method's parameters. Keep that mapping if either signature changes.
            return new TSqlInsertBodyStatement(topClause, outputClause, insertIntoBody);
        }

        protected SqlInsertIntoValues CreateInsterIntoValues(
            Token values,
            IList<SqlExpr> rowsList,
            IList<Token> commas
            )
        {
            return new TSqlInsertIntoValues(ToAtom(values, Keyword.Values), ToCommaSeq(rowsList, commas));
        }

        protected SqlInsertIntoBody CreateInsertIntoBody(
            Token into,
            SqlInsertionTarget insertionTarget,
            TSqlWithTableHintClause withTableHintClause,
            SqlParenthesizedExpr parenthesizedExpr,
            SqlInsertIntoValues insertIntoValues,
            SqlInsertValuesDefaultValues insertValuesDefaultValues,
            SqlOutputClause outputClause
            )
        {
            // The arguments are reordered for the constructor: output comes before the DEFAULT
            // VALUES node, and the VALUES node comes last. Only the position of each argument
            // decides where it lands.
            return new TSqlInsertIntoBodyStatement(
                ToAtom(into, Keyword.Into),
                insertionTarget,
                withTableHintClause,
                parenthesizedExpr,
                outputClause,
                insertValuesDefaultValues,
                insertIntoValues
                );
        }

        protected TSqlCompoundAssignmentOperator ToCompoundAssignmentOperator(Token op)
        {
            // A missing operator is allowed and gives null. Callers such as
            // CreateSetLocalVariableStatement depend on this.
            if (op == null)
                return null;

            CompoundAssignmentOperator result;
            // The lookup is by token kind, not by text. Any kind missing from
            // compoundAssignOperatorMap stops the parse with an InvalidOperationException that
            // quotes the token text.
            if (!compoundAssignOperatorMap.TryGetValue(op.kind, out result))
                throw new InvalidOperationException("Invalid compound assignment operator: " + op.val);

            AtomMetadata meta = default;
            return new TSqlCompoundAssignmentOperator(op.val, result, ref CreateAtomMetadata(op, ref meta));
        }

        protected TSqlSetStatement CreateSetStatement(Token alias, IList<SqlName> names, IList<Token> commas, SqlExpr expr)
        {
            // Exactly one name gives a simple SET. Any other count, including zero, builds the
            // compound form with a comma sequence, so two names and one comma give a
            // TSqlCompoundSetStatement.
            if (names.Count() == 1)
            {
                return new TSqlSimpleSetStatement(ToAtom(alias, Keyword.Set), names[0], expr);
            }

            return new TSqlCompoundSetStatement(ToAtom(alias, Keyword.Set), ToCommaSeq(names, commas), expr);
        }

        protected TSqlSetStatement CreateSetLanguageStatement(
            Token set,
            Token language,
            SqlExpr expr
            )
        {
            // The LANGUAGE token itself becomes the name through CreateAstName, so the result has
            // the same shape as a simple SET of one name.
            return new TSqlSimpleSetStatement(ToAtom(set, Keyword.Set), CreateAstName(language), expr);
        }

        protected TSqlSetStatement CreateSetStatement(
            Token st,
            SqlExpr localVariable,
            Token tkdot,
            SqlName methodName,
            SqlArgumentList ag
            )
        {
            // Handles the form SET @var.Method(args): the variable, the dot, the method name and
            // the arguments are joined by CreateDirectInvocation into one invocation node.
            return new TSqlSetVariableMethod(ToAtom(st, Keyword.Set), CreateDirectInvocation(localVariable, tkdot, methodName, ag));
        }

        protected TSqlSetStatement CreateSetStatement(Token setToken, Token value, SqlName name, SqlExpr expr)
        {

            // Only the IDENTITY_INSERT token kind is handled here. Any other value token throws
            // NotImplementedException with its text.
            if (value.kind == Tokens._IDENTITY_INSERT)
            {
                return new TSqlSetIdentityInsertStatement(
                        ToAtom(setToken, Keyword.Set),
                        ToAtom(value, Miberia.Transact.Sql.Ast.Keyword.Identity_insert),
                        name,
                        expr
                    );
            }
            throw new NotImplementedException("Invalid value for SET statement: " + value.val);
        }

        protected TSqlSetStatement CreateSetStatement(Token alias, Token statistics, IList<SqlName> names, IList<Token> commas, SqlExpr expr)
        {
            // Builds SET STATISTICS with the option names as one comma sequence and a single
            // shared value expression.
            return new TSqlSetStatisticsStatement(
                ToAtom(alias, Keyword.Set),
                ToAtom(statistics, Keyword.Statistics),
                ToCommaSeq(names, commas),
                expr
                );
        }
        protected TSqlSetStatement CreateSetStatement(Token alias, Token tr, SqlTransactionMode isolationLevel)
        {
            // The transaction token goes through ToWorkTransactionKeyword rather than ToAtom, so
            // its keyword kind is resolved by that method.
            return new TSqlSetIsolationLevelStatement(ToAtom(alias, Keyword.Set), ToWorkTransactionKeyword(tr), isolationLevel);
        }

        protected TSqlOrAlter CreateOrAlter(Token or, Token al)
        {
            return new TSqlOrAlter(
                ToAtom(or, Keyword.Or),
                ToAtom(al, Keyword.Alter)
            );
        }

        protected TSqlDefaultCache CreateDefaultCache(Token cacheToken)
        {
            return new TSqlDefaultCache(ToAtom(cacheToken, Keyword.Cache));
        }

        protected TSqlViewWithClause CreateViewWithClause(Token wt, Token lpar, IList<ITSqlViewAttribute> items, IList<Token> commas, Token rpar)
        {
            // The attribute items were already built by CreateViewAttributeItem, so each one
            // carries a validated view attribute keyword.
            return new TSqlViewWithClause(
                ToAtom(wt, Keyword.With),
                ToAtom(lpar, Punctuator.Lpar),
                ToCommaSeq(items, commas),
                ToAtom(rpar, Punctuator.Rpar)
                );
        }

        protected TSqlViewAttributeItem CreateViewAttributeItem(Token kw)
        {
            return new TSqlViewAttributeItem(ToViewAttributeKeyword(kw));
        }

        protected TSqlWithPartitionsClause CreateWithPartitionsClause(Token withToken, Token withLpar, Token partitionsToken, Token partitionsLpar, IList<TSqlPartitionsItem> items, IList<Token> commas, Token partitionsRpar, Token withRpar)
        {
            // There are two nested parenthesis pairs, WITH ( PARTITIONS ( … ) ). The inner pair
            // comes in before the items and the outer right parenthesis comes last, so the two
            // Lpar and two Rpar tokens must not be swapped.
            return new TSqlWithPartitionsClause(
                ToAtom(withToken, Keyword.With),
                ToAtom(withLpar, Punctuator.Lpar),
                ToAtom(partitionsToken, Keyword.Partitions),
                ToAtom(partitionsLpar, Punctuator.Lpar),
                ToCommaSeq(items, commas),
                ToAtom(partitionsRpar, Punctuator.Rpar),
                ToAtom(withRpar, Punctuator.Rpar)
                );
        }

        protected TSqlDbccStatement CreateDbccStatement(Token dbccToken, SqlExprName dbccCommandName, SqlArgumentList dbccCommandArguments, TSqlDbccWithClause dbccWithClause)
        {
            // DBCC is taken from the Transact keyword set. The command name, argument list and
            // WITH clause are passed through as given.
            return new TSqlDbccStatement(
                ToAtom(dbccToken, Miberia.Transact.Sql.Ast.Keyword.Dbcc),
                dbccCommandName,
                dbccCommandArguments,
                dbccWithClause
                );
        }

        protected TSqlDbccWithClause CreateDbccWithClause(Token withToken, IList<SqlName> names, IList<Token> commas)
        {
            return new TSqlDbccWithClause(
                ToAtom(withToken, Keyword.With),
                ToCommaSeq(names, commas)
                );
        }

        #endregion

        #region TSql

        /// <summary>
        /// Maps a view attribute token to one of three TSqlViewAttributes values by comparing its
        /// token kind. A null token gives null.
        /// </summary>
        private TSqlViewAttributeKeyword ToViewAttributeKeyword(Token it)
        {
            if (it == null)
                return null;

            TSqlViewAttributes viewAttr;

            if (it.kind == Tokens._ENCRYPTION)
            {
                viewAttr = TSqlViewAttributes.Encryption;
            }
            else if (it.kind == Tokens._SCHEMABINDING)
            {
                viewAttr = TSqlViewAttributes.Schemabinding;
            }
            else if (it.kind == Tokens._VIEW_METADATA)
            {
                viewAttr = TSqlViewAttributes.View_metadata;
            }
            else
            {
                // Any other token kind ends the parse here, with the token text in the message.
                throw new InvalidOperationException("Invalid View With attribute): " + it.val);
            }

            AtomMetadata meta = default;
            return new TSqlViewAttributeKeyword(it.val, viewAttr, ref CreateAtomMetadata(it, ref meta));
        }

        protected virtual Token GetBracketToken(IList<Token> ident)
        {
            // Joins the token list into one token by calling CommentsFilter.Concat, with
            // _BRACKETEDIDENT as the kind to use.
            return Zenletia.Common.Tools.Parser.CommentsFilter.Concat(ident, Tokens._BRACKETEDIDENT);
        }

        protected override SqlName CreateName(System.Collections.Generic.IList<Token> names, System.Collections.Generic.IList<Token> dots)
        {
            // An empty name list is rejected with an InvalidOperationException. A non-null dots
            // list as long as names means a dot comes before the first name, so that name becomes
            // a TSqlDotSimpleName and its dot is dots[0].
            int len = names.Count;
            if (len > 0)
            {
                // Several names
                if (dots != null && names.Count == dots.Count)
                {
                    // valid name
                    SqlName name = new TSqlDotSimpleName(ToDot(dots[0]), ToAtom(names[0]));
                    // With a leading dot, lenFix is 0, so name i is joined with dots[i]. For
                    // example, names a,b with dots .,. give (.a).b.
                    return CreateSqlNameNode(names, dots, len, 0, name);
                }
                // Only a name
                else
                {
                    // valid name
                    SqlName name = CreateSimpleName(names[0]);
                    // Without a leading dot, lenFix is 1, so name i uses dots[i-1]. For example,
                    // names a,b,c with dots .,. give (a.b).c.
                    return CreateSqlNameNode(names, dots, len, 1, name);
                }
            }
            else
                throw new InvalidOperationException();
        }

        protected override Miberia.AnsiSql.AST.SqlIdent ToAtom(Token tk)
        {
            if (tk == null)
                return null;
            // Bracketed identifiers become TSqlBracketedIdent, and their metadata is built with
            // the extra false argument. All other tokens, and null, follow the base or null path.
            if (tk.kind == Tokens._BRACKETEDIDENT)
            {
                AtomMetadata meta = default;
                return new TSqlBracketedIdent(tk.val, ref this.CreateAtomMetadata(tk, ref meta, false));
            }
            return base.ToAtom(tk);
        }

        private SqlName CreateSqlNameNode(System.Collections.Generic.IList<Token> names, System.Collections.Generic.IList<Token> dots, int len, int lenFix, SqlName name) {
            for (int i = 1; i < len; i++) {
                // The loop nests to the left: each pass wraps the name built so far as the left
                // side of a new dot name, so the first name ends up deepest in the tree.
                name = CreateDotName(name, ToDot(dots[i - lenFix]), CreateSimpleName(names[i]));
            }
            return name;
        }

        protected TSqlXmlNameSpaceCTE CreateXmlNameSpaceCTE(SqlXmlNamespacesDeclaration xmlNamespacesDeclaration)
        {
            // The XML namespaces declaration is wrapped as is, so it can take the place of a CTE.
            return new TSqlXmlNameSpaceCTE(xmlNamespacesDeclaration);
        }

        protected override SqlExpr CreateQualifiedNameExpr(IList<Token> names, IList<Token> dots)
        {

            int len = names.Count;
            if (len > 0)
            {
                // Several names
                if (dots != null && names.Count == dots.Count)
                {
                    var name = new TSqlDotSingleNameExpr(ToDot(dots[0]), ToAtom(names[0]));
                    return CreateSqlExprNameNode(names, dots, len, 0, name);
                }
                // Only a name
                else
                {
                    // Without a leading dot, the first name stands alone and the loop below uses
                    // dots[i-1] for name i.
                    SqlExprName name = new TSqlSingleNameExpr(ToAtom(names[0]));
                    return CreateSqlExprNameNode(names, dots, len, 1, name);
                }
            }
            else
                throw new InvalidOperationException();
        }

        private SqlExpr CreateSqlExprNameNode(IList<Token> names, IList<Token> dots, int len, int lenFix, SqlExprName name){
            for (int i = 1; i < len; i++)
            {
                // Each pass builds a TSqlQualifiedNameExpr whose left side is the whole expression
                // so far. For a..b, the double-dot token comes in with its own mapped operator
                // kind.
                name = new TSqlQualifiedNameExpr(name, ToDotOperator(dots[i - lenFix]), new TSqlSingleNameExpr(ToAtom(names[i])));
            }
            return name;
        }

        private TSqlDotDoubleDotPunctuator ToDotOperator(Token dots)
        {
            // The mapper resolves the separator token to a DotDoubleDotOperator value, and the
            // token text is kept as the atom value.
            var kind = mapper.GetKeyword<DotDoubleDotOperator>(dots, nameof(DotDoubleDotOperator));
            AtomMetadata meta = default;
            return new TSqlDotDoubleDotPunctuator(dots.val, kind, ref CreateAtomMetadata(dots, ref meta));
        }



        #endregion TSql

        #region Members

        #endregion
    }
}
