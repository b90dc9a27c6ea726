/*
 * Builds Oracle syntax-tree nodes out of raw tokens and subnodes the parser has already built.
 * These cover reference partitioning, external table data properties, CREATE INDEX parts, XML
 * clauses, the TO_NUMBER/TO_DATE/TO_TIMESTAMP conversion functions and in-memory priority. Single
 * tokens are paired with the keyword or punctuator they are expected to be through ToAtom. Item
 * lists and their separating comma tokens are joined through ToCommaSeq. Tokens that can be one of
 * several words go through mapper.GetKeyword with the name of their enum type. All methods but one
 * are protected virtual, so a derived parser can override them to return other nodes.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using Miberia.Oracle.Sql.Parser;
using Keyword = Miberia.Ora.Sql.Ast.Keyword;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        #region Construction

        /// <summary>
        /// Pairs the PARTITION token with the partitioning name and the already-built table
        /// partition description.
        /// </summary>
        protected virtual OraReferencePartitioningDesc CreateReferencePartitioningDesc(Token partition, SqlName name, 
            OraTablePartitionDescription tablePartitionDescription)
        {
            return new OraReferencePartitioningDesc(ToAtom(partition, Keyword.Partition), name, tablePartitionDescription);
        }

        protected virtual OraExternalDataProps CreateExternalDataProps(OraDefaultDirectory defaultDirectory,
            OraAccessParameters accessParameters, OraDirectoryLocation directoryLocation)
        {
            return new OraExternalDataProps(defaultDirectory, accessParameters, directoryLocation);
        }

        /// <summary>
        /// The limit after REJECT LIMIT is either an integer or the UNLIMITED keyword, so exactly
        /// one of intc and un is expected to be set.
        /// </summary>
        protected virtual OraRejectLimitValue CreateRejectLimit(Token rj, Token lm, Token intc, Token un)
        {
            // When intc is present it becomes a literal and un is ignored. For example, REJECT
            // LIMIT 50 gives a literal "50", while REJECT LIMIT UNLIMITED has intc null and maps
            // un to Keyword.Unlimited.
            return new OraRejectLimitValue(ToAtom(rj, Keyword.Reject), ToAtom(lm, AnsiKeyword.Limit), intc != null ? CreateLiteral(intc) : ToAtom(un, Keyword.Unlimited));
        }

        protected virtual OraDefaultDirectory CreateDefaultDirectory(Token def, Token dir, SqlName dirName)
        {
            return new OraDefaultDirectory(ToAtom(def, AnsiKeyword.Default), ToAtom(dir, Keyword.Directory), dirName);
        }

        /// <summary>
        /// The specifiers and the comma tokens between them are merged by ToCommaSeq. LOCATION
        /// (a:'x', b:'y') passes two specifiers and one comma.
        /// </summary>
        protected virtual OraDirectoryLocation CreateDirectoryLocation(Token loc, Token lpar, IList<OraDirectoryLocationSpecifier> dirLocSpec,
            IList<Token> commas, Token rpar)
        {

            return new OraDirectoryLocation(ToAtom(loc, AnsiKeyword.Location), ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(dirLocSpec, commas), ToAtom(rpar, Punctuator.Rpar));
        }

        protected virtual OraUsingClob CreateUsingClob(Token us, Token clb, SqlSubQuery subq)
        {
            return new OraUsingClob(ToAtom(us, AnsiKeyword.Using), ToAtom(clb, AnsiKeyword.Clob), subq);
        }

        protected virtual OraParenthesizedName CreateParenthesizedName(Token lpar, SqlName name, Token rpar)
        {
            return new OraParenthesizedName(ToAtom(lpar, Punctuator.Lpar), name, ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// Unlike CreateClusterIndexClause, opt is handed to ToSeq without any null check here.
        /// </summary>
        protected virtual OraAccessParameters CreateAccessParameter(Token accs, Token prms, IList<IOraAccessParametersOption> opt)
        {
            return new OraAccessParameters(ToAtom(accs, AnsiKeyword.Access), ToAtom(prms, AnsiKeyword.Parameters), opt.ToSeq());
        }

        /// <summary>
        /// The option token is not mapped to a fixed keyword; ToBadDiscardLogfileKeyword resolves
        /// which word it is, and exp carries the literal that follows.
        /// </summary>
        protected virtual OraModifiedExternalAccessParameters CreateModifiedExternalAccessParameters(Token accs, Token prms, Token opt, SqlLiteralExpr exp) {
            return new OraModifiedExternalAccessParameters(ToAtom(accs, AnsiKeyword.Access), ToAtom(prms, AnsiKeyword.Parameters), ToBadDiscardLogfileKeyword(opt), exp);
        }

        /// <summary>
        /// The colon separates an optional directory expression from the location string. The
        /// location token is always turned into a literal through CreateLiteral.
        /// </summary>
        protected virtual OraDirectoryLocationSpecifier CreateDirectoryLocationSpecifier(SqlExpr directoryName, 
            Token colon, Token locationSpecifier)
        {
            return new OraDirectoryLocationSpecifier(directoryName, ToAtom(colon, Punctuator.Colon), CreateLiteral(locationSpecifier));
        }

        protected virtual OraSysdateFunction CreateSysdateFunction(Token sd)
        {
            return new OraSysdateFunction(ToAtom(sd, Keyword.Sysdate));
        }

        protected virtual OraUidFunction CreateUidFunction(Token uid)
        {
            return new OraUidFunction(ToAtom(uid, Keyword.Uid));
        }

        protected virtual OraTruncFunction CreateTruncFunction(Token tc, SqlArgumentList al)
        {
            return new OraTruncFunction(ToAtom(tc, Keyword.Trunc), al);
        }

        /// <summary>
        /// Resolves a token that may be UNIQUE, BITMAP or MULTIVALUE into a keyword atom and
        /// returns null when no token was given. This lets an index with no such option carry a
        /// null keyword.
        /// </summary>
        protected virtual OraUniqueBitmapMultivalueKeyword ToUniqueBitmapMultivalueKeyword(Token token)
        {
            if (token != null)
            {
               // The enum's type name is passed to mapper.GetKeyword together with the token. The
               // atom metadata built from the token is passed by reference to the node.
               var name = typeof(UnirqueOrBitmapOrMultivalue).Name;
               return new OraUniqueBitmapMultivalueKeyword(token.val, mapper.GetKeyword<UnirqueOrBitmapOrMultivalue>(token, name), ref CreateAtomMetadata(token));
            }

            return null;
        }

        /// <summary>
        /// Same lookup pattern as the index-kind keyword, here for USABLE or UNUSABLE, with null
        /// returned for an absent token.
        /// </summary>
        protected virtual OraUsableUnusableKeyword ToUsableUnusableKeyword(Token token)
        {
            if (token != null)
            {
                var name = typeof(UsableUnusable).Name;
                return new OraUsableUnusableKeyword(token.val, mapper.GetKeyword<Miberia.Ora.Sql.Ast.UsableUnusable>(token, name), ref CreateAtomMetadata(token));
            }

            return null;
        }


        /// <summary>
        /// Declared to return the general SqlCreateIndex but always builds the Oracle-specific
        /// statement, including the ILM clause between the index name and ON.
        /// </summary>
        protected virtual SqlCreateIndex CreateCreateIndexStatement(Token create, SqlCreateIndexProperties properties, 
            Token index, SqlName name, OraIlmClause ilm, Token on, SqlIndexDefinition indexDefinition,  
            IList<ISqlCreateIndexOption> indexOption)
        {
            return new OraCreateIndexStatement(ToAtom(create, AnsiKeyword.Create), properties, ToAtom(index, AnsiKeyword.Index), name, ilm, ToAtom(on, AnsiKeyword.On), 
                indexDefinition, indexOption.ToSeq());
        }

        protected virtual OraClusterIndexClause CreateClusterIndexClause(Token cluster, SqlName clustername, IList<SqlClause> attributes)
        {
            // A null attribute list is replaced by an empty Sequence, so the clause never holds a
            // null list.
            return new OraClusterIndexClause(ToAtom(cluster, AnsiKeyword.Cluster), clustername, 
                attributes != null ? attributes.ToSeq() : new Sequence<SqlClause>());
        }

        /// <summary>
        /// The table name, optional correlation name and parenthesized element list with its commas
        /// are combined with the index properties into one clause.
        /// </summary>
        protected virtual OraTableIndexClause CreateTableIndexClause(SqlName table, SqlAsCorrelationName aas, 
            Token lpar, IList<SqlIndexElement> items, IList<Token> commas, Token rpar, OraIndexProperties properties)
        {
            return new OraTableIndexClause(table, aas, ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(items, commas), ToAtom(rpar, Punctuator.Rpar), properties);
        }

        /// <summary>
        /// indexOption may be null, in which case the properties hold a null keyword from
        /// ToUniqueBitmapMultivalueKeyword.
        /// </summary>
        protected virtual SqlCreateIndexProperties CreateCreateIndexProperties(Token indexOption)
        {
            return new OraCreateIndexProperties(ToUniqueBitmapMultivalueKeyword(indexOption));
        }

        /// <summary>
        /// The first token is resolved by ToInmediateOrDeferredKeyword, and the second is always
        /// taken as INVALIDATION.
        /// </summary>
        protected virtual OraDeferredImmediateInvalidation CreateDeferredInmediateInvalidation(Token tk, Token inv)
        {
            return new OraDeferredImmediateInvalidation(ToInmediateOrDeferredKeyword(tk), ToAtom(inv, Keyword.Invalidation));
        }

        protected virtual OraInmemoryAttributesOptions CreateInmemoryAttributesOptions(OraInmemoryPriority inmemoryPriority,
           OraInmemoryMemcompress inmemoryMemcompress, OraInmemoryDistribute inmemoryDistribute,
           OraInmemoryDuplicate inmemoryDuplicate)
        {
            return new OraInmemoryAttributesOptions(inmemoryPriority, inmemoryMemcompress, inmemoryDistribute, inmemoryDuplicate);
        }

        /// <summary>
        /// SHARDS and CONTAINERS clauses share this shape and differ only in the keyword given to
        /// the first token.
        /// </summary>
        protected virtual OraShardsClause CreateShardsClause(Token cn, Token lpar, SqlName nm, Token rpar, IList<ISqlTableFactorOption> options)
        {
            return new OraShardsClause(ToAtom(cn, Keyword.Shards), ToAtom(lpar, Punctuator.Lpar), nm, ToAtom(rpar, Punctuator.Rpar), options.ToSeq());
        }

        protected virtual OraContainersClause CreateContainersClause(Token cn, Token lpar, SqlName nm, Token rpar, IList<ISqlTableFactorOption> options)
        {
            return new OraContainersClause(ToAtom(cn, Keyword.Containers), ToAtom(lpar, Punctuator.Lpar), nm, ToAtom(rpar, Punctuator.Rpar), options.ToSeq());
        }

        protected virtual OraXMLNamespacesClause CreateXMLNamespacesClause(Token xt, Token lpar, 
            IList<SqlXmlNamespacesValue> items, IList<Token> commas, Token rpar)
        {
            return new OraXMLNamespacesClause(ToAtom(xt, AnsiKeyword.Xmlnamespaces), ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(items, commas), ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// PASSING BY VALUE is followed by a comma-separated list of expressions, each with an AS
        /// name.
        /// </summary>
        protected virtual OraXMLPassingClause CreateXMLPassingClause(Token passing, Token by, Token value, 
            IList<OraExprAsIdentifier> exprAsIdentifiers, IList<Token> commas)
        {
            return new OraXMLPassingClause(ToAtom(passing, AnsiKeyword.Passing), ToAtom(by, AnsiKeyword.By), ToAtom(value, AnsiKeyword.Value), ToCommaSeq(exprAsIdentifiers, commas));
        }

        /// <summary>
        /// The AS token and the name are wrapped together by CreateAsClause before being paired
        /// with the expression.
        /// </summary>
        protected virtual OraExprAsIdentifier CreateExprAsIdentifier(SqlExpr expr, Token asClause, SqlName name)
        {
            return new OraExprAsIdentifier(expr, CreateAsClause(asClause, name));
        }

        protected virtual OraReturningSequenceByRef CreateReturningSequenceByRef(Token returning, Token lpar, Token sequence, 
            Token rpar, Token by, Token refToken)
        {
            return new OraReturningSequenceByRef(ToAtom(returning, AnsiKeyword.Returning), ToAtom(lpar, Punctuator.Lpar), ToAtom(sequence, AnsiKeyword.Sequence_), 
                ToAtom(rpar, Punctuator.Rpar), ToAtom(by, AnsiKeyword.By), ToAtom(refToken, AnsiKeyword.Ref));
        }

        /// <summary>
        /// One keyword node serves both TO_TIMESTAMP and TO_TIMESTAMP_TZ, so the exact word is
        /// looked up through mapper. A null token gives null.
        /// </summary>
        protected virtual OraToTimestampKeyword ToToTimestampKeyword(Token token)
        {
            if (token != null)
            {
                var name = typeof(ToTimestamp).Name;
                return new OraToTimestampKeyword(token.val, mapper.GetKeyword<ToTimestamp>(token, name), ref CreateAtomMetadata(token));
            }

            return null;
        }

        /// <summary>
        /// Chooses the node type from the token kind of the function name, so toNumber must be
        /// non-null. All three node types take the same argument layout, including the optional
        /// DEFAULT ... ON CONVERSION ERROR and format/NLS parts.
        /// </summary>
        protected virtual SqlExpr CreateToNumberDateTimestampFunction(Token toNumber, Token lpar, SqlExpr expr,
            OraToFunctionDefault toFunctionDefault, OraToFunctionFormatNLSParam toFunctionFormatNlsParam,
            Token rpar)
        {
            SqlExpr result = null;
            if (toNumber.kind == Tokens._TO_NUMBER)
            {
                result = new OraToNumberFunction(
            ToAtom(toNumber, Keyword.To_number), ToAtom(lpar, Punctuator.Lpar), expr, toFunctionDefault, toFunctionFormatNlsParam, ToAtom(rpar, Punctuator.Rpar));
            }
            else if (toNumber.kind == Tokens._TO_DATE)
            {
                result = new OraToDateFunction(
              ToAtom(toNumber, Keyword.To_date), ToAtom(lpar, Punctuator.Lpar), expr, toFunctionDefault, toFunctionFormatNlsParam, ToAtom(rpar, Punctuator.Rpar));
            }
            else if (toNumber.kind == Tokens._TO_TIMESTAMP_TZ || toNumber.kind == Tokens._TO_TIMESTAMP)
            {
                result = new OraToTimestampFunction(
                    ToToTimestampKeyword(toNumber), ToAtom(lpar, Punctuator.Lpar), expr, toFunctionDefault, toFunctionFormatNlsParam, ToAtom(rpar, Punctuator.Rpar));
            }
            else
            {
                // Any other token kind stops parsing with an exception that names the token text.
                throw new InvalidOperationException("Invalid Token " + toNumber.val);
            }

            return result;

        }

        /// <summary>
        /// Holds the five parts of DEFAULT value ON CONVERSION ERROR in the order they appear.
        /// </summary>
        protected virtual OraToFunctionDefault CreateToNumberDefault(Token dt, SqlLiteral rv, Token ot, Token ct, Token et)
        {
            return new OraToFunctionDefault(ToAtom(dt, AnsiKeyword.Default), rv, ToAtom(ot, AnsiKeyword.On), ToAtom(ct, Keyword.Conversion), ToAtom(et, AnsiKeyword.Error));
        }

        /// <summary>
        /// Each comma token precedes the expression it introduces: the first comma comes before the
        /// format and the second before the NLS parameter.
        /// </summary>
        protected virtual OraToFunctionFormatNLSParam CreateToFunctionFormatNLSParam(Token comma, SqlExpr format, Token comma2, SqlExpr nlsParam)
        {
            return new OraToFunctionFormatNLSParam(ToAtom(comma, Punctuator.Comma), format, ToAtom(comma2, Punctuator.Comma), nlsParam);
        }

        protected virtual OraExtractAbbrRegionFieldKeyword CreateExtractAbbrRegionFieldKeyword(Token tz)
        {
            return new OraExtractAbbrRegionFieldKeyword(ToTimezoneAbbrRegionKeyword(tz));
        }

        /// <summary>
        /// Private, so unlike the other builders it cannot be overridden. It follows the same
        /// null-on-absent-token keyword lookup.
        /// </summary>
        private OraTimezoneAbbrRegionKeyword ToTimezoneAbbrRegionKeyword(Token token)
        {
            if (token != null)
            {
                var name = typeof(TimezoneAbbrOrRegion).Name;
                return new OraTimezoneAbbrRegionKeyword(token.val, mapper.GetKeyword<TimezoneAbbrOrRegion>(token, name), ref CreateAtomMetadata(token));
            }

            return null;
        }

        /// <summary>
        /// The PRIORITY token is taken as a fixed keyword, while the level word after it is
        /// resolved by ToCriticalHighLowMediumNoneKeyword.
        /// </summary>
        protected virtual OraInmemoryPriority CreateInmemoryPriority(Token prior, Token keyw)
        {
            return new OraInmemoryPriority(ToAtom(prior, Keyword.Priority), ToCriticalHighLowMediumNoneKeyword(keyw));
        }

        #endregion
    }
}
