/*
 * Builds syntax-tree nodes for the Oracle dialect from tokens and sub-nodes the parser has already
 * recognised: CAST and MULTISET, CREATE SYNONYM, JSON nested paths and array steps, LOB partition
 * storage, cursor OPEN, CLOSE and FETCH parts, and PL/SQL FOR-loop iterators. Each factory method
 * is protected virtual, so a derived parser can replace how one node is built without touching the
 * grammar that calls it. Raw tokens become atoms through ToAtom, usually tagged with the keyword,
 * punctuator or operator they represent. Lists are converted with ToSeq, or with ToCommaSeq when
 * separator tokens come with them. Two private helpers resolve FOR-loop keywords from a small enum
 * through the shared mapper.
 */
using System.Collections.Generic;
using System.Collections.Immutable;

using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Parser;
using Miberia.Ora.Sql.Ast;
using Zenletia.Matchine.Runtime;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using OraKeyword = Miberia.Ora.Sql.Ast.Keyword;
using P = Miberia.AnsiSql.AST.Punctuator;
using OP = Miberia.AnsiSql.AST.Operator;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        #region Hooking
        /// <summary>
        /// The arguments follow the written order CAST ( operand AS target, then the default and
        /// format/NLS parts, then ). The two Ora-specific parts are already nodes and are passed
        /// through unchanged.
        /// </summary>
        protected virtual OraCastFunction CreateCastFunction(Token cast, Token lpar, SqlCastOperand castOperand, Token Aas, SqlCastTarget castTarget, OraToFunctionDefault toFunctionDefault, OraToFunctionFormatNLSParam toFunctionFormatNlsParam, Token rpar)
        {
            return new OraCastFunction(ToAtom(cast, Keyword.Cast), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), castOperand, ToAtom(Aas, Keyword.Aas), castTarget, toFunctionDefault, toFunctionFormatNlsParam, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        protected virtual OraCastMultiset CreateCastMultiset(Token ms, Miberia.AnsiSql.AST.SqlLbOrLbT lp, Miberia.AnsiSql.AST.SqlSubQuery sq, Miberia.AnsiSql.AST.SqlRbOrRbT rp)
        {
            return new OraCastMultiset(ToAtom(ms, Keyword.Multiset), lp, sq, rp);
        }

        /// <summary>
        /// The synonym target name is not stored as given. It is routed through
        /// CreateSynonymObjectName, and the editionability token goes through its own keyword
        /// converter rather than ToAtom.
        /// </summary>
        protected virtual OraCreateSynonym CreateCreateSynonym(Token create, SqlOrReplace orReplace, Token tk, Token _public, Token synonym, Miberia.AnsiSql.AST.SqlName name, OraTableSharing tableSharing, Token _for, Miberia.AnsiSql.AST.SqlName objectName)
        {
            return new OraCreateSynonym(ToAtom(create, Keyword.Create), orReplace, ToOraNonEditionableKeyword(tk), ToAtom(_public, Keyword.Public), ToAtom(synonym, Keyword.Synonym), name, tableSharing, ToAtom(_for, Keyword.For), CreateSynonymObjectName(objectName));
        }

        protected virtual OraNestedClause CreateNestedClause(SqlTableReference tr, Token tknested, Token tkpath, Token tkident, OraNestedIdentifierExt nie, IList<SqlJsonTableBehavior> jteb, SqlJsonTableColumnsClause cc, SqlAsCorrelationName acn)
        {
            // tkident is converted without a keyword tag, unlike NESTED and PATH, so its atom
            // carries only the token itself.
            return new OraNestedClause(tr, ToAtom(tknested, Keyword.Nested), ToAtom(tkpath, Keyword.Path), ToAtom(tkident), nie, jteb.ToSeq(), cc, acn);
        }

        protected virtual OraArrayStep CreateArrayStep(Token tklb, OraArrayStepElement e, Token tkrb)
        {
            return new OraArrayStep(ToAtom(tklb, P.Lbracket), e, ToAtom(tkrb, P.Rbracket));
        }

        protected virtual OraArrayStepPointer CreateArrayStepPointer(Token tkt)
        {
            return new OraArrayStepPointer(ToAtom(tkt, Miberia.AnsiSql.AST.Punctuator.Pointer));
        }

        /// <summary>
        /// ToCommaSeq receives the integers together with the commas that separated them in the
        /// source, so the sequence node gets both lists.
        /// </summary>
        protected virtual OraArrayIntegerSequence CreateArrayIntegerSequence(IList<OraArrayInteger> ai, IList<Token> commas)
        {
            return new OraArrayIntegerSequence(ToCommaSeq(ai, commas));
        }

        /// <summary>
        /// Models one array-index entry, with the two expressions on either side of the TO keyword.
        /// </summary>
        protected virtual OraArrayInteger CreateArrayInteger(SqlExpr expr, Token tkt, SqlExpr expr2)
        {
            return new OraArrayInteger(expr, ToAtom(tkt, Keyword.To), expr2);
        }

        protected virtual OraNestedIdentifierPath CreateNestedIdentifierPath(Token tkc, SqlLiteralExpr le)
        {
            return new OraNestedIdentifierPath(ToAtom(tkc, P.Comma), le);
        }

        protected virtual OraJsonObjectArray CreateJsonObjectArray(Token tkd, Token tkob, OraArrayStep ars)
        {
            // The dereference operator is tagged as an operator atom, while tkob is converted
            // without a kind tag.
            return new OraJsonObjectArray(ToAtom(tkd, Miberia.AnsiSql.AST.Operator.Deference), ToAtom(tkob), ars);
        }

        protected virtual OraJsonObjectKeySequence CreateJsonObjectKeySequence(IList<OraJsonObjectArray> oa)
        {
            return new OraJsonObjectKeySequence(oa.ToSeq());
        }

        protected virtual SqlJsonTableNestedColumns CreateOraJsonTableNestedColumns(Token nested, Token path, SqlExpr expr, OraArrayStep arrayStep, Token aas, SqlName name, SqlJsonTableColumnsClause jsonTableColumnsClause)
        {
            // The AS clause is built only when a name was parsed. If name is null the aas token is
            // ignored and the node receives null for that part.
            return new OraJsonTableNestedColumns(ToAtom(nested, Keyword.Nested), ToAtom(path, Keyword.Path), expr, arrayStep, name != null ? CreateAsClause(aas, name) : null, jsonTableColumnsClause);
        }

        protected virtual OraLobPartitioningStorage CreateLobPartitioningStorage(Token lobtk, Token lpar, SqlName litem, Token rpar, Token st, Token aas, Token tk, OraLobPartitioningStoragePart part2)
        {
            // The last token is not converted with ToAtom but through ToSecureBasicFileKeyword,
            // since it stands for one of several storage keywords rather than a single fixed one.
            return new OraLobPartitioningStorage(ToAtom(lobtk, OraKeyword.Lob), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), litem, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar), ToAtom(st, OraKeyword.Store), ToAtom(aas, Keyword.Aas), ToSecureBasicFileKeyword(tk), part2);
        }

        protected virtual OraLobPartitioningStoragePart CreateLobPartitioningStoragePart(SqlName lobsegname, Token lpar, OraTablespaceClause tbs, Token rpar)
        {
            return new OraLobPartitioningStoragePart(lobsegname, ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), tbs, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        protected virtual OraLobSubpartition CreateLobSubpartition(Token lpar, Token sb, SqlName nm, IList<OraLobPartitioningStorageOrVarrayColProperties> items, Token rpar)
        {
            return new OraLobSubpartition(ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToAtom(sb, OraKeyword.Subpartition), nm, items.ToSeq(), ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        protected virtual OraLobPartitionStorage CreateLobPartitionStorage(Token partition, SqlName pname, IList<OraLobStorageClauseOrVarrayColProperties> items, OraLobSubpartition sub)
        {
            return new OraLobPartitionStorage(ToAtom(partition, OraKeyword.Partition), pname, items.ToSeq(), sub);
        }

        #endregion

        #region Cursor management

        /// <summary>
        /// Only OPEN, the cursor name and the argument list come from the parse. The name is
        /// wrapped as a referenced name, and the last constructor argument is always Option.Empty
        /// here.
        /// </summary>
        protected virtual OraPlOpenStatement CreatePlOpenStatement(Token op, SqlName name, SqlArgumentList al)
        {
            return new OraPlOpenStatement(ToAtom(op, Keyword.Open), ToReferencedName(name), al, Option.Empty);
        }

        protected virtual OraPlCloseStatementHost CreatePlCloseStatementHost(SqlHostParameterName hpn)
        {
            return new OraPlCloseStatementHost(hpn);
        }

        protected virtual OraPlBulkCollectionItem CreatePlBulkCollectionItem(SqlHostParameterName hpn)
        {
            return new OraPlBulkCollectionItem(hpn);
        }

        protected virtual OraPlBulkCollectionItem CreatePlBulkCollectionItem(SqlName n)
        {
            return new OraPlBulkCollectionItem(n);
        }

        /// <summary>
        /// The upcast to SqlExpr makes the call use the constructor that takes an SqlExpr. An
        /// indexed element and, in the next overload, a member access are therefore both stored
        /// through that constructor rather than the name or host-parameter ones.
        /// </summary>
        protected virtual OraPlBulkCollectionItem CreatePlBulkCollectionItem(SqlFunctionExpr indexedElement)
        {
            return new OraPlBulkCollectionItem((SqlExpr)indexedElement);
        }

        protected virtual OraPlBulkCollectionItem CreatePlBulkCollectionItem(SqlDirectInvocation elementMember)
        {
            return new OraPlBulkCollectionItem((SqlExpr)elementMember);
        }

        #region Statement FETCH

        protected virtual OraPlDynamicReturningClause CreateDynamicReturningClause(Token tk, SqlInto intoc)
        {
            return new OraPlDynamicReturningClause(ToReturnReturningKeyword(tk), intoc);
        }

        /// <summary>
        /// Assembles the BULK COLLECT INTO keywords with the target list, where the targets are
        /// paired with the commas between them.
        /// </summary>
        protected virtual OraPlBulkCollectIntoClause CreatePlBulkCollectIntoClause(Token tkb, Token tkc, Token tki, IList<SqlArgumentBase> items, IList<Token> commas)
        {
            return new OraPlBulkCollectIntoClause(ToAtom(tkb, OraKeyword.Bulk), ToAtom(tkc, Keyword.Collect), ToAtom(tki, Keyword.Into), ToCommaSeq(items, commas));
        }

        protected virtual SqlFetchTarget CreateFetchHostCursor(SqlHostParameterName hpn)
        {
            return new OraFetchHostCursor(hpn);
        }

        /// <summary>
        /// Combines the bulk-collect clause with the LIMIT keyword and its expression.
        /// </summary>
        protected virtual SqlFetchStatementAction CreateFetchBulkCollect(OraPlBulkCollectIntoClause bci, Token tkl, SqlExpr ne)
        {
            return new OraFetchBulkCollect(bci, ToAtom(tkl, Keyword.Limit), ne);
        }
        #endregion Statement FETCH

        #region FOR LOOP

        protected virtual OraPlForLoopStatement CreateForLoopStatement(Token tkfor, OraPlIterator iterator, SqlBaseLoopBody blb)
        {
            return new OraPlForLoopStatement(ToAtom(tkfor, Keyword.For), iterator, blb);
        }

        /// <summary>
        /// Returns null when no MUTABLE/IMMUTABLE token was parsed, so the declarator built below
        /// can carry an absent keyword.
        /// </summary>
        private OraMutableImmutableKeyword ToMutableImmutableKeyword(Token token)
        {
            if (token != null)
            {
                // The enum type's name is passed to the mapper as the token name used to look up
                // the keyword.
                string kwTokenName = typeof(MutableImmutable).Name;

                // The metadata local must exist before the call because CreateAtomMetadata fills
                // it by reference and returns it by reference. The constructor then receives it as
                // a ref argument.
                AtomMetadata meta = default(AtomMetadata);
                return new OraMutableImmutableKeyword(
                               token.val,
                               mapper.GetKeyword<MutableImmutable>(token, kwTokenName),
                               ref CreateAtomMetadata(token, ref meta));
            }
            return null;
        }

        /// <summary>
        /// Declares a loop iterand as its identifier, an optional mutability keyword and a data
        /// type.
        /// </summary>
        protected virtual OraPlIterandDeclarator CreateOraPlIterandDeclarator(SqlName identifier, Token tk, SqlDataType t)
        {
            return new OraPlIterandDeclarator(identifier, ToMutableImmutableKeyword(tk), t);
        }

        /// <summary>
        /// Represents lower .. upper BY step, with the double dot and BY kept as atoms between the
        /// three expressions.
        /// </summary>
        protected virtual OraPlSteppedControl CreatePlSteppedControl(SqlExpr lb, Token dd, SqlExpr ub, Token tkby, SqlExpr step)
        {
            return new OraPlSteppedControl(lb, ToAtom(dd, Miberia.AnsiSql.AST.Punctuator.DoubleDot), ub, ToAtom(tkby, Keyword.By), step);
        }

        protected virtual OraPlRepeatExpr CreatePlRepeatExpr(Token tkrepeat, SqlExpr expr)
        {
            return new OraPlRepeatExpr(ToAtom(tkrepeat, Keyword.Repeat), expr);
        }

        /// <summary>
        /// The three iteration-value factories share the same parenthesised shape. They differ only
        /// in what sits between the parentheses: a query here, a statement, or a plain expression.
        /// </summary>
        protected virtual OraPlIterationValueDynamicSql CreatePlIterationValueDynamicSql(Token lpar, SqlQuery ex, Token rpar)
        {
            return new OraPlIterationValueDynamicSql(ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ex, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        protected virtual OraPlIterationValueStat CreatePlIterationValueStat(Token lpar, ISqlStatement stat, Token rpar)
        {
            return new OraPlIterationValueStat(ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), stat, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        protected virtual OraPlIterationValueExpr CreatePlIterationValueExpr(Token lpar, SqlExpr expr, Token rpar)
        {
            return new OraPlIterationValueExpr(ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), expr, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// Works like ToMutableImmutableKeyword, but resolves VALUES, INDICES or PAIRS through the
        /// ValuesIndicesPairs enum. It returns null when the token is missing.
        /// </summary>
        private OraValuesIndicesPairsKeyword ToValuesIndicesPairsKeyword(Token token)
        {
            if (token != null)
            {
                string kwTokenName = typeof(ValuesIndicesPairs).Name;

                AtomMetadata meta = default(AtomMetadata);
                return new OraValuesIndicesPairsKeyword(
                               token.val,
                               mapper.GetKeyword<ValuesIndicesPairs>(token, kwTokenName),
                               ref CreateAtomMetadata(token, ref meta));
            }
            return null;
        }

        /// <summary>
        /// Builds the VALUES/INDICES/PAIRS OF form of a loop control from the resolved keyword, OF
        /// and the value that follows.
        /// </summary>
        protected virtual OraPlIterationOfControl CreatePlIterationOfControl(Token tk, Token tkof, OraPlIterationOfControlValue v)
        {
            return new OraPlIterationOfControl(ToValuesIndicesPairsKeyword(tk), ToAtom(tkof, Keyword.Of), v);
        }

        /// <summary>
        /// The NOT keyword is created only when a NOT token is present. For example, x IS EMPTY
        /// yields a null middle part and x IS NOT EMPTY yields a NOT keyword.
        /// </summary>
        protected virtual OraIsEmptyPredicate CreateIsEmptyPredicate(SqlExpr left, Token isToken, Token notToken, Token emptyToken)
        {
            return new OraIsEmptyPredicate(left, ToAtom(isToken, Keyword.Is), notToken != null ? CreateNotKeyword(notToken) : null, ToAtom(emptyToken, Keyword.Empty));
        }

        protected virtual OraPlIterationOfControlExpr CreatePlIterationOfControlExpr(SqlExpr expr)
        {
            return new OraPlIterationOfControlExpr(expr);
        }

        protected virtual OraPlIterationOfControlParenthesize CreatePlIterationOfControlParenthesize(OraPlIterationValue iv)
        {
            return new OraPlIterationOfControlParenthesize(iv);
        }

        /// <summary>
        /// Combines the first declarator, a comma, a second declarator, IN, and the comma-separated
        /// list of qualified iteration controls into one iterator node. That node is what
        /// CreateForLoopStatement receives.
        /// </summary>
        protected virtual OraPlIterator CreatePlIterator(OraPlIterandDeclarator id, Token tkc, OraPlIterandDeclarator id2, Token tkin, IList<OraPlQualIterationCtl> qit, IList<Token> commas)
        {
            return new OraPlIterator(id, ToAtom(tkc, P.Comma), id2, ToAtom(tkin, Keyword.In), ToCommaSeq(qit, commas));
        }
        #endregion FOR LOOP

        #endregion Cursor management
    }
}
