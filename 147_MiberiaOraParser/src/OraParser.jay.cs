/*
 * Part of the Oracle SQL parser: factory helpers that turn scanner tokens and already built
 * subtrees into Oracle-specific AST nodes for the grammar actions. Most keyword helpers share one
 * shape. A null token yields null, so an optional keyword missing from the input flows into the
 * parent node as null. Otherwise the mapper resolves the enum value from the token, given the enum
 * type's name, and the node is built from the token text, that value and the atom metadata.
 * Composite builders combine these helpers with ToAtom for fixed keywords and punctuators. A few
 * builders take an object and choose a Choice branch by its runtime type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Oracle.Sql.Parser;
using Zenletia.Matchine.Runtime;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using OraKeywordKind = Miberia.Ora.Sql.Ast.Keyword;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;

/// <summary>
/// Represents a Parser for SQL code.
/// </summary>
namespace Miberia.Ora.Parser
{
    /// <summary>
    /// Represents a Parser for SQL code.
    /// </summary>
    public partial class OraParser : SqlParser
    {
        #region Factory Methods
        /// <summary>
        /// The null check comes first because the mapper and CreateAtomMetadata both read the
        /// token; every To...Keyword helper in this class that maps through an enum repeats this
        /// guard.
        /// </summary>
        protected virtual OraPrecheckOrNoPrecheckKeyword ToOraPrecheckOrNoPrecheckKeyword(Token token)
        {
            if (token != null)
            {
                string typeName = typeof(PrechekOrNoPrecheck).Name;
                // CreateAtomMetadata must return by reference, since the language only allows ref
                // on a call result when the method is ref-returning; the metadata is handed to the
                // node constructor by reference rather than copied in.
                return new OraPrecheckOrNoPrecheckKeyword(token.val, mapper.GetKeyword<PrechekOrNoPrecheck>(token, typeName), ref CreateAtomMetadata(token));
            }
            return null;
        }
        protected virtual OraCurrentUserDefinerKeyword ToOraCurrentUserDefinerKeyword(Token token)
        {
            if (token != null)
            {
                string typeName = typeof(CurrentUserDefiner).Name;
                return new OraCurrentUserDefinerKeyword(token.val, mapper.GetKeyword<CurrentUserDefiner>(token, typeName), ref CreateAtomMetadata(token));
            }
            return null;
        }
        protected virtual OraUnitKindKeyword ToUnitKindKeyword(Token token)
        {
            if (token != null)
            {
                string typeName = typeof(UnitKind).Name;
                return new OraUnitKindKeyword(token.val, mapper.GetKeyword<UnitKind>(token, typeName), ref CreateAtomMetadata(token));
            }
            return null;
        }
        protected virtual OraMetadataNoneKeyword ToMetadataNoneKeyword(Token token)
        {
            if (token != null)
            {
                string typeName = typeof(MetadataNone).Name;
                return new OraMetadataNoneKeyword(token.val, mapper.GetKeyword<MetadataNone>(token, typeName), ref CreateAtomMetadata(token));
            }
            return null;
        }
        /// <summary>
        /// The node type is OraCreateTypeOptionKeywords while the enum is
        /// CreateTypeOptionsKeywords; both names are used as they stand.
        /// </summary>
        protected virtual OraCreateTypeOptionKeywords ToOraCreateTypeOptionKeyword(Token token)
        {
            if (token != null)
            {
                string typeName = typeof(CreateTypeOptionsKeywords).Name;
                return new OraCreateTypeOptionKeywords(token.val, mapper.GetKeyword<CreateTypeOptionsKeywords>(token, typeName), ref CreateAtomMetadata(token));
            }
            return null;
        }
        /// <summary>
        /// Builds the name%ROWTYPE style access: the percent token becomes a Percent punctuator
        /// atom and the trailing token goes through ToRowTypeTypeKeyword.
        /// </summary>
        protected virtual OraPlTypeAttributeAccess CreatePlTypeAttributeAccess(SqlName name, Token tkperc,Token tkrowtype)
        {
            return new OraPlTypeAttributeAccess(name, ToAtom(tkperc, Miberia.AnsiSql.AST.Punctuator.Percent),ToRowTypeTypeKeyword(tkrowtype));
        }
        protected virtual OraDefaultCollationClause CreateDefaultCollationClause(Token tkdefault, OraCollation collation)
        {
            return new OraDefaultCollationClause(ToAtom(tkdefault, AnsiKeyword.Default), collation);
        }
        /// <summary>
        /// Three cases by token: null gives null even if a minus token was passed; a TIMES token
        /// means no fixed precision; anything else is a numeric literal.
        /// </summary>
        protected virtual SqlDataTypeSizeArgument ConvertFromTokenToOraPrecision(Token tk, Token minusToken = null)
        {
            if (tk == null)
            {
                return null;
            }
            else if (tk.kind == Tokens._TIMES)
            {
                // The asterisk is stored as a Multiply operator atom so the tree keeps the token's
                // text and position while marking the precision as undefined.
                return new OraPrecisionIntegerUndefined(ToAtom(tk,Miberia.AnsiSql.AST.Operator.Multiply));
            }
            else
            {
                // Worked case: tokens "-" and "5" give a literal expression for 5, which is then
                // wrapped by ToUnaryOperation with the minus token, so the defined precision holds
                // the expression -5 rather than a negative literal.
                SqlExpr expr = CreateLiteralExpression(ToAtom(tk, ToLiteral(tk)));
                if (minusToken != null)
                {
                    expr = ToUnaryOperation(minusToken, expr);
                }
                return new OraPrecisionIntegerDefined(expr);
            }
        }
        /// <summary>
        /// The token may be null; CreateLengthSemanticKeywordAST then returns null and the length
        /// unit is built with no semantic keyword.
        /// </summary>
        protected virtual SqlLengthUnitBase CreateLengthUnit(Token tk)
        {
            return new OraLengthUnit(CreateLengthSemanticKeywordAST(tk));
        }
        protected virtual OraLengthSemanticKeyword CreateLengthSemanticKeywordAST(Token tk)
        {
            if (tk == null)
            {
                return null;
            }
            string typeName = typeof(LengthSemantics).Name;
            return new OraLengthSemanticKeyword(tk.val, mapper.GetKeyword<LengthSemantics>(tk, typeName), ref CreateAtomMetadata(tk));
        }
        protected virtual OraLongRawType CreateLongRawType(Token lg, Token raw)
        {
            return new OraLongRawType(ToAtom(lg, Miberia.AnsiSql.AST.Keyword.Long), ToAtom(raw, OraKeywordKind.Raw));
        }
        protected virtual OraSysPrefix CreateSysPrefix(Token sys, Token dot)
        {
            return new OraSysPrefix(ToAtom(sys, OraKeywordKind.Sys), ToDot(dot));
        }
        /// <summary>
        /// The explicit cast throws InvalidCastException unless ToSqlTypeAlias hands back an
        /// OraTypeAliasKeyword (or null), which it does when the mapper recognises the token as an
        /// Oracle alias.
        /// </summary>
        protected virtual OraUriType CreateUriType(OraSysPrefix sys, Token uriType)
        {
            return new OraUriType(sys, (OraTypeAliasKeyword)ToSqlTypeAlias(uriType));
        }
        /// <summary>
        /// The WITH or WITHOUT token is mapped by ToWithOrWithoutKeyword, while LOCAL is a fixed
        /// keyword atom; the time zone option subtree is passed through unchanged.
        /// </summary>
        protected virtual SqlWithWithoutTimeZone CreateWithLocalTimeZone(Token wt, Token lc, SqlTimeZoneOption timeZone)
        {
            return new OraWithLocalTimeZone(ToWithOrWithoutKeyword(wt), ToAtom(lc, AnsiKeyword.Local), timeZone);
        }
        protected virtual OraLobDeduplicatedClause CreateLobDuplicatedClause(Token tk)
        {
            return new OraLobDeduplicatedClause(ToDeduplicateOrKeepDuplicatesKeyword(tk));
        }
        protected virtual OraLobRetentionMin CreateLobRetentionMin(Token min, Token integer)
        {
            // The number after MIN is kept as a literal from the integer token.
            return new OraLobRetentionMin(ToAtom(min, AnsiKeyword.Min), CreateLiteral(integer));
        }
        protected virtual OraDeduplicateOrKeepDuplicatesKeyword ToDeduplicateOrKeepDuplicatesKeyword(Token token)
        {
            if (token != null)
            {
                string typeName = typeof(DeduplicateOrKeepDuplicates).Name;
                return new OraDeduplicateOrKeepDuplicatesKeyword(token.val, mapper.GetKeyword<DeduplicateOrKeepDuplicates>(token, typeName), ref CreateAtomMetadata(token));
            }
            return null;
        }
        protected virtual OraCriticalHighLowMediumNoneKeyword ToCriticalHighLowMediumNoneKeyword(Token token)
        {
            if (token != null)
            {
                string typeName = typeof(OraCriticalHighLowMediumNone).Name;
                return new OraCriticalHighLowMediumNoneKeyword(token.val, mapper.GetKeyword<OraCriticalHighLowMediumNone>(token, typeName), ref CreateAtomMetadata(token));
            }
            return null;
        }
        protected virtual OraAutoMaxNoneKeyword ToAutoMaxNoneKeyword(Token token)
        {
            if (token != null)
            {
                string typeName = typeof(AutoMaxNone).Name;
                return new OraAutoMaxNoneKeyword(token.val, mapper.GetKeyword<AutoMaxNone>(token, typeName), ref CreateAtomMetadata(token));
            }
            return null;
        }
        protected virtual OraLobRetentionClause CreateLobRetentionClause(Token retention, OraLobRetentionOption lobRetentionOption)
        {
            return new OraLobRetentionClause(ToAtom(retention, OraKeywordKind.Retention), lobRetentionOption);
        }
        /// <summary>
        /// The keyword token takes priority: when it is non-null, the AUTO/MAX/NONE keyword fills
        /// the Choice and mn is ignored; only when the token is null does the MIN subtree fill it.
        /// </summary>
        protected virtual OraLobRetentionOption CreateLobRetentionOption(Token tk, OraLobRetentionMin mn)
        {
            return new OraLobRetentionOption(tk != null ? ToAutoMaxNoneKeyword(tk) : (Choice<OraAutoMaxNoneKeyword, OraLobRetentionMin>)mn);
        }
        protected virtual OraLobCompress CreateLobCompress(Token compress, Token highmediumlow)
        {
            return new OraLobCompress(ToAtom(compress, OraKeywordKind.Compress), ToCriticalHighLowMediumNoneKeyword(highmediumlow));
        }
        /// <summary>
        /// A Token argument always stands for the NOCOMPRESS keyword; any other argument is cast
        /// with as, so an object that is not an OraLobCompress becomes null inside the Choice.
        /// </summary>
        protected virtual OraLobCompressionClause CreateLobCompressionClause(object KeywordOrLobCompress)
        {
            return new OraLobCompressionClause(KeywordOrLobCompress is Token ? (Choice<OraKeyword, OraLobCompress>)ToAtom(KeywordOrLobCompress as Token, OraKeywordKind.Nocompress) : (Choice<OraKeyword, OraLobCompress>)(KeywordOrLobCompress as OraLobCompress));
        }
        protected virtual OraCacheReads CreateCacheReads(Token cache, Token reads)
        {
            return new OraCacheReads(ToAtom(cache, AnsiKeyword.Cache), ToAtom(reads, AnsiKeyword.Reads));
        }
        private OraXmlTypesKeyword ToXMLType(Token token)
        {
            if (token != null)
            {
                string typeName = typeof(XmlTypes).Name;
                return new OraXmlTypesKeyword(token.val, mapper.GetKeyword<XmlTypes>(token, typeName), ref CreateAtomMetadata(token));
            }
            return null;
        }
        protected virtual OraCacheNoCacheKeyword ToCacheNoCacheKeyword(Token token)
        {
            if (token != null)
            {
                string typeName = typeof(CacheNoCache).Name;
                return new OraCacheNoCacheKeyword(token.val, mapper.GetKeyword<CacheNoCache>(token, typeName), ref CreateAtomMetadata(token));
            }
            return null;
        }
        /// <summary>
        /// A non-null reads token means the two-word CACHE READS form; otherwise the single cache
        /// token is mapped through ToCacheNoCacheKeyword. The logging clause is attached in both
        /// cases.
        /// </summary>
        protected virtual OraCacheNoCacheCacheReads CreateCacheNoCacheCacheReads(Token cache, Token reads,OraLoggingClause lc)
        {
            if (reads != null)
            {
                return new OraCacheNoCacheCacheReads(CreateCacheReads(cache, reads),lc);
            }
            return new OraCacheNoCacheCacheReads(ToCacheNoCacheKeyword(cache), lc);
        }
        /// <summary>
        /// Wraps the LOB keyword as a parameter item node.
        /// </summary>
        protected virtual OraLobKeywordAsParameter CreateLobAsItem(Token lb)
        {
            return new OraLobKeywordAsParameter(ToAtom(lb, OraKeywordKind.Lob));
        }
        private OraSpatialTypesKeyword ToSpatialType(Token token)
        {

            if (token != null)
            {
                string typeName = typeof(SpatialTypes).Name;
                return new OraSpatialTypesKeyword(token.val, mapper.GetKeyword<SpatialTypes>(token, typeName), ref CreateAtomMetadata(token));
            }
            return null;
        }
        /// <summary>
        /// Produces the same node as CreateLengthSemanticKeywordAST, through the same null-guarded
        /// mapping.
        /// </summary>
        private OraLengthSemanticKeyword ToDataSize(Token token)
        {
            if (token != null)
            {
                string typeName = typeof(LengthSemantics).Name;
                return new OraLengthSemanticKeyword(token.val, mapper.GetKeyword<LengthSemantics>(token, typeName), ref CreateAtomMetadata(token));
            }
            return null;
        }
        /// <summary>
        /// Used where a default value can be introduced by either DEFAULT or :=; both end up in one
        /// Choice of keyword or operator.
        /// </summary>
        protected virtual Choice<SqlKeyword,SqlOperator> ToOraDefaultColonAssignKeyword(Token tk)
        {
            if (tk == null)
            {
                // A missing token gives the default Choice, so neither branch is set.
                return default(Choice<SqlKeyword, SqlOperator>);
            }
            else if (tk.kind == Tokens._DEFAULT)
            {
                return ToAtom(tk, AnsiKeyword.Default);
            }
            else if (tk.kind == Tokens._COLONASSIGN)
            {
                // The := token is stored as an Equal operator atom; its text is kept in the atom,
                // but the operator kind is Equal.
                return ToAtom(tk, Miberia.AnsiSql.AST.Operator.Equal);
            }
            else
            {
                // Any other token kind means the grammar called this helper in the wrong place, so
                // parsing stops with the token text in the message.
                throw new InvalidOperationException("Invalid Token " + tk.val);
            }
        }
        protected virtual OraChunkPctversionFreepoolsKeyword ToChunkPctversionFreepoolsKeyword(Token token)
        {
            if (token != null)
            {
                string typeName = typeof(ChunckPctversionFreepools).Name;
                return new OraChunkPctversionFreepoolsKeyword(token.val, mapper.GetKeyword<ChunckPctversionFreepools>(token, typeName), ref CreateAtomMetadata(token));
            }
            return null;
        }
        /// <summary>
        /// The keyword token picks among the CHUNK, PCTVERSION and FREEPOOLS enum values; the
        /// integer token becomes the literal value that follows.
        /// </summary>
        protected virtual OraLobChunkPctversionFreepools CreateLobChunkPctversionFreepools(Token tk, Token integer)
        {
            return new OraLobChunkPctversionFreepools(ToChunkPctversionFreepoolsKeyword(tk), CreateLiteral(integer));
        }
        /// <summary>
        /// Four tokens in source order: the enable/disable keyword, then STORAGE, IN and ROW as
        /// fixed keyword atoms.
        /// </summary>
        protected virtual OraEnableDisableStorageInRow CreateLobEnableDisableStorageInRow(Token ed, Token st, Token tin, Token row)
        {
            return new OraEnableDisableStorageInRow(CreateEnableDisableKeyword(ed), ToAtom(st, Miberia.Ora.Sql.Ast.Keyword.Storage),ToAtom(tin,AnsiKeyword.In), ToAtom(row, AnsiKeyword.Row));
        }
        /// <summary>
        /// The list is converted with ToSeq before it is stored in the node.
        /// </summary>
        protected virtual OraLobParameters CreateLobParameters(IList<OraLobParametersItem> items)
        {
            return new OraLobParameters(items.ToSeq());
        }
        /// <summary>
        /// Same dispatch as the compression clause: a Token is the NO ENCRYPT keyword atom, and
        /// anything else is cast with as to OraColumnEncrypt, giving null for other types.
        /// </summary>
        protected virtual OraEncryptDecrypt CreateEncryptDecrypt(Object tk)
        {
            return new OraEncryptDecrypt(tk is Token ? (Choice<OraColumnEncrypt, OraKeyword>)ToAtom(tk as Token, Miberia.Ora.Sql.Ast.Keyword.NoEncrypt) : (Choice<OraColumnEncrypt, OraKeyword>)(tk as OraColumnEncrypt));
        }
        /// <summary>
        /// Every token is passed through ToAtom, so the NO token may be absent when only FLASHBACK
        /// ARCHIVE and a name are present, as long as ToAtom accepts a null token.
        /// </summary>
        protected virtual OraFlashbackArchiveClause CreateFlashbackArchiveClause(Token no, Token flashback, Token archive, SqlName name)
        {
            return new OraFlashbackArchiveClause(ToAtom(no, AnsiKeyword.No), ToAtom(flashback, OraKeywordKind.Flashback), ToAtom(archive, OraKeywordKind.Archive), name);
        }
        protected virtual OraRowMovementClause CreateRowMovementClause(Token ed, Token row, Token mvm)
        {
            return new OraRowMovementClause(CreateEnableDisableKeyword(ed), ToAtom(row, AnsiKeyword.Row), ToAtom(mvm, Miberia.Ora.Sql.Ast.Keyword.Movement));
        }
        private OraGlobalOrLocalKeyword ToGlobalOrLocalKeyword(Token token)
        {
            if (token != null)
            {
                string typeName = typeof(GlobalOrLocal).Name;
                return new OraGlobalOrLocalKeyword(token.val, mapper.GetKeyword<GlobalOrLocal>(token, typeName), ref CreateAtomMetadata(token));
            }
            return null;
        }
        private OraLocatorOrValueKeyword ToLocatorOrValueKeyword(Token token)
        {
            if (token != null)
            {
                string typeName = typeof(LocatorOrValue).Name;
                return new OraLocatorOrValueKeyword(token.val, mapper.GetKeyword<LocatorOrValue>(token, typeName), ref CreateAtomMetadata(token));
            }
            return null;
        }
        /// <summary>
        /// The parentheses become Lpar and Rpar atoms, and ToCommaSeq combines the parameter
        /// declarations with the comma tokens that separate them.
        /// </summary>
        protected virtual OraPlCursorParameterSeq CreatePlCursorParameterSeq(Token tklpar, IList<SqlParameterDeclaration> items, IList<Token> commas,Token tkrpar)
        {
            return new OraPlCursorParameterSeq(ToAtom(tklpar, Punctuator.Lpar), ToCommaSeq(items, commas), ToAtom(tkrpar, Punctuator.Rpar));
        }
        protected virtual OraPlCursorDeclaration CreatePlCursorDeclaration(OraPlCursorNameParameters cnp, OraPlCursorReturn rt)
        {
            return new OraPlCursorDeclaration(cnp, rt);
        }
        /// <summary>
        /// A definition differs from a declaration by the IS keyword and the query subtree that
        /// follows it.
        /// </summary>
        protected virtual OraPlCursorDefinition CreateOraPlCursorDefinition(OraPlCursorNameParameters cnp, OraPlCursorReturn rt, Token tkis, SqlSubQuery sel)
        {
            return new OraPlCursorDefinition(cnp, rt, ToAtom(tkis, AnsiKeyword.Is), sel);
        }
        protected virtual OraPlVariableDeclaration CreatePlVariableDeclaration(SqlNameList variableName, SqlTypeAttribute type, SqlNotNullClause notnull, SqlLocalVariableAssignExpression AssignExpression)
        {
            return new OraPlVariableDeclaration(variableName, type, notnull, AssignExpression);
        }
        /// <summary>
        /// The INDICATOR token and the indicator variable are stored next to the host variable.
        /// </summary>
        protected virtual OraPlPlaceHolder CreatePlPlaceHolder(SqlHostParameterName hostVariable, Token tkIndicator, SqlHostParameterName indicatorVariable)
        {
            return new OraPlPlaceHolder(hostVariable, ToAtom(tkIndicator, AnsiKeyword.Indicator), indicatorVariable);
        }
        /// <summary>
        /// As with := elsewhere in this class, the assignment operator token is stored as an Equal
        /// operator atom.
        /// </summary>
        protected virtual OraPlAssignmentStatement CreatePlAssignmentStatement(OraPlAssignStatementTarget target, Token tkop, SqlExpr expr)
        {
            return new OraPlAssignmentStatement(target, ToAtom(tkop, Miberia.AnsiSql.AST.Operator.Equal), expr);
        }
        #endregion
        /// <summary>
        /// Oracle type aliases are tried first; the mapper returns the enum's default value when
        /// the token is not one of them, and then the ANSI base implementation decides. A
        /// recognised alias becomes an OraTypeAliasKeyword carrying the token text and metadata.
        /// </summary>
        protected override SqlTypeAliasKeywordBase ToSqlTypeAlias(Token tk)
        {
            OraTypeAlias alias = mapper.GetKeyword<OraTypeAlias>(tk, typeof(OraTypeAlias).Name);
            string s = ((Miberia.Ora.Sql.Ast.Keyword)alias).ToText();
            if (alias == default(OraTypeAlias))
            {
                return base.ToSqlTypeAlias(tk);
            }
            else
            {
                return new OraTypeAliasKeyword(tk.val, alias, ref CreateAtomMetadata(tk));
            }
        }
    }
}
