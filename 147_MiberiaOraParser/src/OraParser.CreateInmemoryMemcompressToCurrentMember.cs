/*
 * Factory methods on the parser that build AST nodes from the tokens and subnodes the grammar
 * hands in. They cover in-memory MEMCOMPRESS, DISTRIBUTE and DUPLICATE clauses, PL/SQL conditional
 * predicates and cursor attributes, sequence pseudo-columns, exponentiation and lead/lag
 * expressions. Most methods wrap each fixed-keyword token with ToAtom, tagged with the keyword
 * kind the grammar guarantees at that position. Slots that may hold one of several keywords go
 * through a To...Keyword helper, which resolves the kind with mapper.GetKeyword and returns null
 * for a null token. Methods that take alternatives pass the first non-null one on as a single
 * child, and every method is protected virtual so a subclass can replace how a node is built.
 */
namespace Miberia.Ora.Parser;

using Zenletia.Parsers.Coco;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Oracle.Sql.Parser;
using Miberia.Ora.Sql.Ast;
using System.Runtime.CompilerServices;

using Keyword = Miberia.AnsiSql.AST.Keyword;
using Operator = Miberia.AnsiSql.AST.Operator;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;
using OraKeywordKind = Miberia.Ora.Sql.Ast.Keyword;
using OraOperatorKind = Miberia.Ora.Sql.Ast.Operator;
using System.Linq;
using System;

public partial class OraParser : SqlParser
{
    /// <summary>
    /// The grammar supplies at most one alternative. memfor takes precedence over nomem, which
    /// takes precedence over memauto. For example, memfor null and nomem set yields nomem. If all
    /// three are null, the node is built around null.
    /// </summary>
    protected virtual OraInmemoryMemcompress CreateInmemoryMemcompress(OraInmemoryMemcompressFor memfor, OraInmemoryNoMemcompress nomem, OraInmemoryMemcompressAuto memauto)
    {
        return new OraInmemoryMemcompress(memfor != null
                ? memfor
                : nomem != null
                    ? nomem
                    : memauto);
    }

    /// <summary>
    /// Both tokens have a fixed kind, so each becomes a plain atom tagged MEMCOMPRESS and AUTO.
    /// </summary>
    protected virtual OraInmemoryMemcompressAuto CreateMemcompressAuto(Token memc, Token auto)
    {
        return new OraInmemoryMemcompressAuto(ToAtom(memc, OraKeywordKind.Memcompress), ToAtom(auto, OraKeywordKind.Auto));
    }

    protected virtual OraInmemoryNoMemcompress CreateNoMemcompress(Token no, Token memc)
    {
        return new OraInmemoryNoMemcompress(ToAtom(no, Keyword.No), ToAtom(memc, OraKeywordKind.Memcompress));
    }

    /// <summary>
    /// The last child is the DML atom when a dml token was matched. Otherwise it is the qchl node,
    /// which may itself be null if neither form was parsed.
    /// </summary>
    protected virtual OraInmemoryMemcompressFor CreateMemcompressFor(Token memc, Token fr, Token dml, OraQueryOrCapacityHighOrLowStatement qchl)
    {
        return new OraInmemoryMemcompressFor(ToAtom(memc, OraKeywordKind.Memcompress), ToAtom(fr, Keyword.For), dml != null ? ToAtom(dml, OraKeywordKind.Dml) : qchl);
    }

    /// <summary>
    /// Both tokens can be one of several keywords, so they are resolved through helpers rather than
    /// given a fixed kind.
    /// </summary>
    protected virtual OraQueryOrCapacityHighOrLowStatement CreateQueryOrCapacityHighOrLowStatement(Token keyqc, Token keyhl)
    {
        return new OraQueryOrCapacityHighOrLowStatement(this.ToForCompressKeyword(keyqc), this.ToHighOrLowKeyword(keyhl));
    }

    /// <summary>
    /// The AUTO/BY and FOR SERVICE subnodes are passed through exactly as the caller built them.
    /// </summary>
    protected virtual OraInmemoryDistribute CreateInmemoryDistribute(Token distribute, OraInmemoryDistributeAutoOrBy inmemoryDistributeAutoOrBy, OraInmemoryDistributeForService inmemoryDistributeForService)
    {
        return new OraInmemoryDistribute(ToAtom(distribute, OraKeywordKind.Distribute), inmemoryDistributeAutoOrBy, inmemoryDistributeForService);
    }

    /// <summary>
    /// A non-null auto token wins and becomes an AUTO atom. Only when it is null is the BY subnode
    /// used.
    /// </summary>
    protected virtual OraInmemoryDistributeAutoOrBy CreateDistributeAutoOrBy(Token auto, OraInmemoryDistributeBy distby)
    {
        return new OraInmemoryDistributeAutoOrBy(auto != null ? ToAtom(auto, OraKeywordKind.Auto) : distby);
    }

    protected virtual OraInmemoryDistributeBy CreateDistributeBy(Token by, OraRowIdRange rowIdRange, Token keyw)
    {
        // The ROWID RANGE subnode is preferred. Otherwise keyw is resolved as a
        // partition/subpartition keyword, and that helper decides what a null keyw produces.
        return new OraInmemoryDistributeBy(ToAtom(by, Keyword.By), rowIdRange != null ? rowIdRange : ToPartitionSubPartitionKeyword(keyw));
    }

    protected virtual OraInmemoryDuplicate CreateInmemoryDuplicate(OraInmemoryDuplicateAll dup, OraInmemoryNoDuplicate nodup)
    {
        // dup is preferred over nodup. If both are null, the node wraps null.
        return new OraInmemoryDuplicate(dup != null ? dup : nodup);
    }

    protected virtual OraRowIdRange CreateRowIdRange(Token rowid, Token range)
    {
        return new OraRowIdRange(ToAtom(rowid, OraKeywordKind.Rowid), ToAtom(range, Keyword.Range));
    }

    protected virtual OraInmemoryDistributeForService CreateDistributeForService(Token fr, Token serv, SqlName ident, Token keyw)
    {
        // A service name identifier is preferred. Otherwise keyw is resolved as an
        // ALL/DEFAULT/NONE keyword, which yields null when keyw is also null.
        return new OraInmemoryDistributeForService(ToAtom(fr, Keyword.For), ToAtom(serv, OraKeywordKind.Service), ident != null ? ident : ToAllDefaultNoneKeyword(keyw));
    }

    protected virtual OraAllDefaultNoneKeyword ToAllDefaultNoneKeyword(Token token)
    {
        // A null token returns null, so callers can pass an optional keyword slot straight through
        // without checking it first.
        if (token != null)
        {
            // The mapper receives the enum type's name together with the token and resolves the
            // token to a member of that enum. CreateAtomMetadata returns by reference, so its
            // result is passed with ref. The same pattern is repeated by every To...Keyword helper
            // below.
            var name = typeof(Miberia.Ora.Sql.Ast.AllDefaultNone).Name;
            return new OraAllDefaultNoneKeyword(token.val, mapper.GetKeyword<Miberia.Ora.Sql.Ast.AllDefaultNone>(token, name),
                                        ref CreateAtomMetadata(token));
        }

        return null;
    }

    protected virtual OraInmemoryDuplicateAll CreateInmemoryDuplicateAll(Token duplicate, Token all)
    {
        return new OraInmemoryDuplicateAll(ToAtom(duplicate, OraKeywordKind.Duplicate), ToAtom(all, Keyword.All));
    }

    protected virtual OraInmemoryNoDuplicate CreateInmemoryNoDuplicate(Token no, Token dupl)
    {
        return new OraInmemoryNoDuplicate(ToAtom(no, Keyword.No), ToAtom(dupl, OraKeywordKind.Duplicate));
    }

    protected virtual OraPlConditionalPredicate CreateOraPlConditionalPredicate(Token insertingDeletingUpdatingKeyword, Token lpar, Token literal, Token rpar)
    {
        // The keyword slot is resolved as INSERTING, DELETING or UPDATING. The literal between the
        // parentheses is built by CreateLiteral, and both parentheses become punctuator atoms.
        return new OraPlConditionalPredicate(this.ToInsertingDeletingUpdatingKeyword(insertingDeletingUpdatingKeyword), ToAtom(lpar, Punctuator.Lpar), CreateLiteral(literal), ToAtom(rpar, Punctuator.Rpar));
    }

    protected virtual OraGeneralizedInvocationTarget CreateGeneralizedInvocationTarget(Token lpar, Token self, Token aas, SqlName superType, Token rpar)
    {
        // Builds the parenthesised SELF AS supertype target. The supertype name arrives already
        // parsed and is stored unchanged.
        return new OraGeneralizedInvocationTarget(ToAtom(lpar, Punctuator.Lpar), ToAtom(self, OraKeywordKind.Self), ToAtom(aas, Keyword.Aas), superType, ToAtom(rpar, Punctuator.Rpar));
    }

    protected virtual OraInsertingDeletingUpdatingKeyword ToInsertingDeletingUpdatingKeyword(Token token)
    {
        if (token != null)
        {
            var name = typeof(Miberia.Ora.Sql.Ast.InsertingDeletingUpdating).Name;
            return new OraInsertingDeletingUpdatingKeyword(token.val, mapper.GetKeyword<Miberia.Ora.Sql.Ast.InsertingDeletingUpdating>(token, name),
                                        ref CreateAtomMetadata(token));
        }

        return null;
    }

    protected virtual OraPlCollectionExists CreatePlCollectionExists(SqlExpr collectionExpr, Token tkdot, Token tkexists, Token tklpar, SqlExpr index, Token tkrpar)
    {
        // Models collection.EXISTS(index). The collection and index expressions are kept as given,
        // and only the dot, EXISTS and parentheses are wrapped as atoms.
        return new OraPlCollectionExists(collectionExpr, ToAtom(tkdot, Operator.Dot), ToAtom(tkexists, Keyword.Exists), ToAtom(tklpar, Punctuator.Lpar), index, ToAtom(tkrpar, Punctuator.Rpar));
    }

    protected virtual OraPlNamedCursorPercentBoolean CreatePlNamedCursorPercentBoolean(SqlName namedCursor, Token tkperc, Token tk)
    {
        // Models cursor%attribute. The attribute token after the percent sign is resolved by
        // ToFoundIsOpenNotFoundKeyword.
        return new OraPlNamedCursorPercentBoolean(namedCursor, ToAtom(tkperc, Miberia.AnsiSql.AST.Punctuator.Percent), ToFoundIsOpenNotFoundKeyword(tk));
    }

    protected virtual OraPlSqlPercentBoolean CreatePlSqlPercentBoolean(Token tksql, Token tkperc, Token tk)
    {
        // Same shape as the named-cursor form, but the left side is the SQL keyword rather than a
        // cursor name.
        return new OraPlSqlPercentBoolean(ToAtom(tksql, Keyword.Sql), ToAtom(tkperc, Miberia.AnsiSql.AST.Punctuator.Percent), ToFoundIsOpenNotFoundKeyword(tk));
    }

    /// <summary>
    /// Shared by both the named-cursor and SQL% creators, so a change here affects both node kinds.
    /// </summary>
    protected virtual OraSqlPercentKeyword ToFoundIsOpenNotFoundKeyword(Token token)
    {
        if (token != null)
        {
            var name = typeof(Miberia.Ora.Sql.Ast.FoundIsOpenNotFound).Name;
            return new OraSqlPercentKeyword(token.val, mapper.GetKeyword<Miberia.Ora.Sql.Ast.FoundIsOpenNotFound>(token, name),
                                        ref CreateAtomMetadata(token));
        }

        return null;
    }

    protected virtual OraPlPlaceHolderExpr CreatePlPlaceHolderExpr(OraPlPlaceHolder ph)
    {
        // Wraps an already-built placeholder so it can appear where an expression is expected.
        return new OraPlPlaceHolderExpr(ph);
    }

    protected virtual OraPlSqlPercentNumeric CreatePlSqlPercentNumeric(Token sql, Token percent, Token tk, Token lpar, SqlExpr index, Token rpar)
    {
        // Models SQL%attribute(index). The attribute keyword is resolved by
        // ToOraRowCountBulkRowCountKeyword, and the index expression sits between the two
        // parenthesis atoms.
        return new OraPlSqlPercentNumeric(ToAtom(sql, Keyword.Sql), ToAtom(percent, Miberia.AnsiSql.AST.Punctuator.Percent), ToOraRowCountBulkRowCountKeyword(tk),
            ToAtom(lpar, Punctuator.Lpar), index, ToAtom(rpar, Punctuator.Rpar));
    }

    protected virtual OraRowCountBulkRowCountKeyword ToOraRowCountBulkRowCountKeyword(Token token)
    {
        if (token != null)
        {
            var name = typeof(Miberia.Ora.Sql.Ast.RowCountBulkRowCount).Name;
            return new OraRowCountBulkRowCountKeyword(token.val, mapper.GetKeyword<Miberia.Ora.Sql.Ast.RowCountBulkRowCount>(token, name),
                                        ref CreateAtomMetadata(token));
        }

        return null;
    }

    /// <summary>
    /// Resolves the keyword used after the dot in the numeric collection sub-expression built by
    /// CreatePlCollectionNumericSubExpr.
    /// </summary>
    protected virtual OraCollectionSubExprKeyword ToOraCollectionSubExprKeyword(Token token)
    {
        if (token != null)
        {
            var name = typeof(Miberia.Ora.Sql.Ast.CollectionSubExpr).Name;
            return new OraCollectionSubExprKeyword(token.val, mapper.GetKeyword<Miberia.Ora.Sql.Ast.CollectionSubExpr>(token, name),
                                        ref CreateAtomMetadata(token));
        }

        return null;
    }

    /// <summary>
    /// Builds the same node as CreateLeadLagClauseAcross further down. Overriding one of them in a
    /// subclass does not change the other.
    /// </summary>
    protected virtual OraLeadLagClauseAcross CreateOraLeadLagClauseAcross(OraAcrossAncestor acrossAncestor)
    {
        return new OraLeadLagClauseAcross(acrossAncestor);
    }

    protected virtual OraPlCollectionNumericSubExpr CreatePlCollectionNumericSubExpr(SqlExpr collectionExpr, Token dot, Token collectionSubExprKeyword, Token lpar, SqlExpr index, Token rpar)
    {
        // Same layout as the EXISTS form, but the method keyword is resolved from a keyword set
        // instead of being fixed.
        return new OraPlCollectionNumericSubExpr(collectionExpr, ToAtom(dot, Operator.Dot), ToOraCollectionSubExprKeyword(collectionSubExprKeyword),
            ToAtom(lpar, Punctuator.Lpar), index, ToAtom(rpar, Punctuator.Rpar));
    }

    protected virtual OraPlNamedCursorPercentNumeric CreateOraPlNamedCursorPercentNumeric(SqlName namedCursor, Token tkperc, Token tkrowcount)
    {
        // Unlike CreatePlNamedCursorPercentBoolean, the attribute here is always tagged as the
        // ROWCOUNT keyword rather than resolved through the mapper.
        return new OraPlNamedCursorPercentNumeric(namedCursor, ToAtom(tkperc, Miberia.AnsiSql.AST.Punctuator.Percent), ToAtom(tkrowcount, OraKeywordKind.Rowcount));
    }

    protected virtual OraPlExponentExpr CreateExponentiateExpression(SqlExpr left, Token tkexponent, SqlExpr r)
    {
        // Only the operator token is wrapped. The left and right operands arrive already parsed,
        // so the grammar decides precedence and associativity before this is called.
        return new OraPlExponentExpr(left, ToAtom(tkexponent, OraOperatorKind.Exponent), r);
    }

    protected virtual OraRowNumExpr CreateRowNumExpr(Token tkrownum)
    {
        return new OraRowNumExpr(ToAtom(tkrownum, OraKeywordKind.Rownum));
    }

    protected virtual OraSeqCurrvalNextvalExpr CreateOraSeqCurrvalNextvalExpr(SqlName seqid, Token tkdot, Token tk)
    {
        // Models sequence.CURRVAL or sequence.NEXTVAL. The keyword after the dot is resolved by
        // ToOraCurrvalNextValKeyword.
        return new OraSeqCurrvalNextvalExpr(seqid, ToAtom(tkdot, Operator.Dot), ToOraCurrvalNextValKeyword(tk));
    }

    protected virtual OraCurrvalNextValKeyword ToOraCurrvalNextValKeyword(Token token)
    {
        if (token != null)
        {
            var name = typeof(Miberia.Ora.Sql.Ast.CurrValNextVal).Name;
            return new OraCurrvalNextValKeyword(token.val, mapper.GetKeyword<Miberia.Ora.Sql.Ast.CurrValNextVal>(token, name),
                                        ref CreateAtomMetadata(token));
        }

        return null;
    }

    protected virtual OraLeadLagClauseWith CreateLeadLagClauseWith(Token tkwithin, Token tk)
    {
        // Builds the WITHIN part of a lead/lag clause. The following token is resolved as LEVEL or
        // PARENT.
        return new OraLeadLagClauseWith(ToAtom(tkwithin, Keyword.Within), ToOraLevelParentKeyword(tk));
    }

    protected virtual OraLevelParentKeyword ToOraLevelParentKeyword(Token token)
    {
        if (token != null)
        {
            var name = typeof(Miberia.Ora.Sql.Ast.LevelParent).Name;
            return new OraLevelParentKeyword(token.val, mapper.GetKeyword<Miberia.Ora.Sql.Ast.LevelParent>(token, name),
                                        ref CreateAtomMetadata(token));
        }

        return null;
    }

    /// <summary>
    /// Resolves a BEGINNING/END keyword through the same mapper pattern as the other helpers.
    /// </summary>
    protected virtual OraBeginningEndKeyword ToOraBeginningEndKeyword(Token token)
    {
        if (token != null)
        {
            var name = typeof(Miberia.Ora.Sql.Ast.BeginningEnd).Name;
            return new OraBeginningEndKeyword(token.val, mapper.GetKeyword<Miberia.Ora.Sql.Ast.BeginningEnd>(token, name),
                                        ref CreateAtomMetadata(token));
        }

        return null;
    }

    protected virtual OraLeadLagClauseAcross CreateLeadLagClauseAcross(OraAcrossAncestor acrossAncestor)
    {
        return new OraLeadLagClauseAcross(acrossAncestor);
    }

    protected virtual OraLeadLagClause CreateOraLeadLagClause(Token tkhie, SqlName hierRef, Token tkoffset, SqlExpr offsetExpr, OraLeadLagClauseWithinAcross leadLagC)
    {
        // Records HIERARCHY, the hierarchy reference, OFFSET and the offset expression. The
        // WITHIN/ACROSS subclause is passed through as built and may be whichever of the two the
        // grammar produced.
        return new OraLeadLagClause(ToAtom(tkhie, Keyword.Hierarchy), hierRef, ToAtom(tkoffset, Keyword.Offset), offsetExpr, leadLagC);
    }

    protected virtual OraLeadLagExpression CreateLeadLagExpression(Token functionName, Token lpar, SqlExpr calcMeasExpr, Token rpar, Token tkover, Token lpar2, OraLeadLagClause leadLagC, Token rpar2)
    {
        // Uses two separate parenthesis pairs: the first encloses the measure expression, and the
        // second follows OVER and encloses the lead/lag clause. The function name token is
        // resolved by ToOraLeadLagFunctionName.
        return new OraLeadLagExpression(ToOraLeadLagFunctionName(functionName), ToAtom(lpar, Punctuator.Lpar), calcMeasExpr, ToAtom(rpar, Punctuator.Rpar)
            , ToAtom(tkover, Keyword.Over), ToAtom(lpar2, Punctuator.Lpar), leadLagC, ToAtom(rpar2, Punctuator.Rpar));
    }

    protected virtual OraLeadLagFunctionName ToOraLeadLagFunctionName(Token token)
    {
        if (token != null)
        {
            var name = typeof(Miberia.Ora.Sql.Ast.LeadLagFunctionName).Name;
            return new OraLeadLagFunctionName(token.val, mapper.GetKeyword<Miberia.Ora.Sql.Ast.LeadLagFunctionName>(token, name),
                                        ref CreateAtomMetadata(token));
        }

        return null;
    }

    protected virtual OraCurrentMember CreateCurrentMember(Token tkcurrent, Token tkmember)
    {
        // Both tokens have fixed kinds, CURRENT and MEMBER, and become plain atoms.
        return new OraCurrentMember(ToAtom(tkcurrent, Keyword.Current), ToAtom(tkmember, Keyword.Member));
    }
}
