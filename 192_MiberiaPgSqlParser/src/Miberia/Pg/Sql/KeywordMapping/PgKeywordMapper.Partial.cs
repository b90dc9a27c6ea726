using System;
using System.Collections.Generic;

using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.Ast;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Parser;
using Miberia.AnsiSql.Parser.KeywordMapping;
using Tokens = Miberia.Pg.Sql.Parser.Tokens;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Pg.Sql.KeywordMapping;
/// <summary>
/// Dialect mapper for PostgreSQL scripts. It turns a token, paired with the name of the keyword
/// group the parser currently expects, into that group's enum value for the syntax tree. The lookup
/// rule lives in GetKeyword, and the table of recognised pairs lives in TokenToKeyword. Words with
/// no entry for the requested group come back as the default value of the enum rather than as an
/// error.
/// </summary>
public class PgKeywordMapper : SqlKeywordMapperBase<PgKeywordMapper>
{
   /// <summary>
   /// Looks up the keyword of group enumName that the scanned token stands for. Only token.kind is
   /// used; the token's text, position and value play no part, so two spellings scanned as the same
   /// kind map alike. A null token throws NullReferenceException when kind is read, before any
   /// lookup happens.
   /// </summary>
   public override E GetKeyword<E>(Zenletia.Parsers.Coco.Token token, string enumName)
   {
      // The key pairs the token kind with a group name, so one token can mean different things in
      // different groups. For example, SET maps to SetReset._SET under "SetReset" and to
      // PgActionKeywords._SET under "PgActionKeywords". UNKNOWN, TEMP, ALL, DEFAULT, TRIGGER,
      // CURRENT_ROLE, POINT and POLYGON are likewise listed under more than one group. The group
      // name is compared as an ordinary case-sensitive string, so "pgtypealias" finds nothing. A
      // null enumName is still a valid tuple key; it simply matches no entry and the method
      // returns the default.
      if (TokenToKeyword.TryGetValue((token.kind, enumName), out var keyword))
         return (E)keyword;
      // A pair that is not in the table gives the zero value of E rather than throwing. Callers
      // cannot tell a miss from a real member whose underlying value is zero, so any check for
      // "not a keyword of this group" has to take that into account.
      return default;
   }

   #region private data

   /// <summary>
   /// Keys hold only the integer token kind, so a kind from AnsiTokens and one from Tokens with the
   /// same number are the same key here. The entries mix both token sets, with the PostgreSQL set
   /// covering words the ANSI set lacks. The collection initializer calls Add for each entry, so a
   /// repeated (kind, group) pair throws ArgumentException when the mapper is constructed, and no
   /// mapper can be built at all. Repeating a token under a different group name is allowed and
   /// intended. The auto-property initializer runs once per instance, so each mapper builds its own
   /// copy of the table. There is no setter, and the table is filled only here; adding a word means
   /// adding one entry for each group in which it may appear.
   /// </summary>
   protected override Dictionary<(int TokenKind, string EnumName), Enum> TokenToKeyword { get; }
       = new ()
       { 
			
   { ( AnsiTokens._ALL, "PgLikeOptionKeywords" ), PgLikeOptionKeywords._ALL },
   
   { ( Tokens._ANALYSE, "PgAnalyseOrAnalyzeKeywords" ), PgAnalyseOrAnalyzeKeywords._ANALYSE },
   
   { ( AnsiTokens._ANALYZE, "PgAnalyseOrAnalyzeKeywords" ), PgAnalyseOrAnalyzeKeywords._ANALYZE },
   
   { ( AnsiTokens._ANY_, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords._ANY_ },
   
   { ( Tokens._ANYARRAY, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords._ANYARRAY },
   
   { ( Tokens._ANYCOMPATIBLE, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords._ANYCOMPATIBLE },
   
   { ( Tokens._ANYCOMPATIBLEARRAY, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords._ANYCOMPATIBLEARRAY },
   
   { ( Tokens._ANYCOMPATIBLEMULTIRANGE, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords._ANYCOMPATIBLEMULTIRANGE },
   
   { ( Tokens._ANYCOMPATIBLENONARRAY, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords._ANYCOMPATIBLENONARRAY },
   
   { ( Tokens._ANYCOMPATIBLERANGE, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords._ANYCOMPATIBLERANGE },
   
   { ( Tokens._ANYELEMENT, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords._ANYELEMENT },
   
   { ( Tokens._ANYENUM, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords._ANYENUM },
   
   { ( Tokens._ANYMULTIRANGE, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords._ANYMULTIRANGE },
   
   { ( Tokens._ANYNONARRAY, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords._ANYNONARRAY },
   
   { ( Tokens._ANYRANGE, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords._ANYRANGE },
   
   { ( Tokens._BACKWARD, "PgReferenceKeywords" ), PgReferenceKeywords._BACKWARD },
   
   { ( Tokens._COMMENTS, "PgLikeOptionKeywords" ), PgLikeOptionKeywords._COMMENTS },
   
   { ( AnsiTokens._COMPRESSION, "PgLikeOptionKeywords" ), PgLikeOptionKeywords._COMPRESSION },
   
   { ( AnsiTokens._CONNECT, "PgActionKeywords" ), PgActionKeywords._CONNECT },
   
   { ( AnsiTokens._CONSTRAINTS, "PgLikeOptionKeywords" ), PgLikeOptionKeywords._CONSTRAINTS },
   
   { ( AnsiTokens._CURRENT_ROLE, "PgRoleSpecificationKeywords" ), PgRoleSpecificationKeywords._CURRENT_ROLE },
   
   { ( AnsiTokens._CURRENT_USER, "PgRoleSpecificationKeywords" ), PgRoleSpecificationKeywords._CURRENT_USER },
   
   { ( AnsiTokens._CREATE, "PgActionKeywords" ), PgActionKeywords._CREATE },
   
   { ( Tokens._CSTRING, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords._CSTRING },
   
   { ( Tokens._EVENT_TRIGGER, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords._EVENT_TRIGGER },
   
   { ( Tokens._FDW_HANDLER, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords._FDW_HANDLER },
   
   { ( Tokens._FORWARD, "PgReferenceKeywords" ), PgReferenceKeywords._FORWARD },
   
   { ( Tokens._FUNCTIONS, "PgAllSchemaObjectKeywords" ), PgAllSchemaObjectKeywords._FUNCTIONS },
   
   { ( Tokens._INDEX_AM_HANDLER, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords._INDEX_AM_HANDLER },
   
   { ( Tokens._INDEXES, "PgLikeOptionKeywords" ), PgLikeOptionKeywords._INDEXES },
   
   { ( Tokens._ISNULL, "IsOrNotKeyword" ), IsOrNotKeyword._ISNULL },
   
   { ( Tokens._NOTNULL, "IsOrNotKeyword" ), IsOrNotKeyword._NOTNULL },
   
   { ( Tokens._BIGSERIAL, "PgTypeAlias" ), PgTypeAlias._BIGSERIAL },
   
   { ( Tokens._BPCHAR, "PgTypeAlias" ), PgTypeAlias._BPCHAR },
   
   { ( Tokens._INET, "PgTypeAlias" ), PgTypeAlias._INET },
   
   { ( AnsiTokens._JSON, "PgTypeAlias" ), PgTypeAlias._JSON },
   
   { ( Tokens._JSONB, "PgTypeAlias" ), PgTypeAlias._JSONB },
   
   { ( Tokens._LINE, "PgTypeAlias" ), PgTypeAlias._LINE },
   
   { ( Tokens._LSEG, "PgTypeAlias" ), PgTypeAlias._LSEG },
   
   { ( Tokens._MACADDR, "PgTypeAlias" ), PgTypeAlias._MACADDR },
   
   { ( Tokens._MACADDR8, "PgTypeAlias" ), PgTypeAlias._MACADDR8 },
   
   { ( AnsiTokens._PATH, "PgTypeAlias" ), PgTypeAlias._PATH },
   
   { ( Tokens._PG_SNAPSHOT, "PgTypeAlias" ), PgTypeAlias._PG_SNAPSHOT },
   
   { ( Tokens._POINT, "PgTypeAlias" ), PgTypeAlias._POINT },
   
   { ( Tokens._POLYGON, "PgTypeAlias" ), PgTypeAlias._POLYGON },
   
   { ( Tokens._SERIAL, "PgTypeAlias" ), PgTypeAlias._SERIAL },
   
   { ( Tokens._SERIAL2, "PgTypeAlias" ), PgTypeAlias._SERIAL2 },
   
   { ( Tokens._SERIAL4, "PgTypeAlias" ), PgTypeAlias._SERIAL4 },
   
   { ( Tokens._SERIAL8, "PgTypeAlias" ), PgTypeAlias._SERIAL8 },
   
   { ( Tokens._SMALLSERIAL, "PgTypeAlias" ), PgTypeAlias._SMALLSERIAL },
   
   { ( Tokens._BOX, "PgTypeAlias" ), PgTypeAlias._BOX },
   
   { ( Tokens._CIDR, "PgTypeAlias" ), PgTypeAlias._CIDR },
   
   { ( Tokens._CIRCLE, "PgTypeAlias" ), PgTypeAlias._CIRCLE },
   
   { ( Tokens._TSQUERY, "PgTypeAlias" ), PgTypeAlias._TSQUERY },
   
   { ( Tokens._TSVECTOR, "PgTypeAlias" ), PgTypeAlias._TSVECTOR },
   
   { ( AnsiTokens._TEXT, "PgTypeAlias" ), PgTypeAlias._TEXT },
   
   { ( Tokens._MONEY, "PgTypeAlias" ), PgTypeAlias._MONEY },
   
   { ( AnsiTokens._XML, "PgTypeAlias" ), PgTypeAlias._XML },
   
   { ( Tokens._UUID, "PgTypeAlias" ), PgTypeAlias._UUID },
   
   { ( Tokens._PG_LSN, "PgTypeAlias" ), PgTypeAlias._PG_LSN },
   
   { ( Tokens._BYTEA, "PgTypeAlias" ), PgTypeAlias._BYTEA },
   
   { ( Tokens._TXID_SNAPSHOT, "PgTypeAlias" ), PgTypeAlias._TXID_SNAPSHOT },
   
   { ( Tokens._REFCURSOR, "PgTypeAlias" ), PgTypeAlias._REFCURSOR },
   
   { ( Tokens._INT4RANGE, "PgTypeAlias" ), PgTypeAlias._INT4RANGE },
   
   { ( Tokens._INT8RANGE, "PgTypeAlias" ), PgTypeAlias._INT8RANGE },
   
   { ( AnsiTokens._NAME, "PgTypeAlias" ), PgTypeAlias._NAME },
   
   { ( Tokens._NUMRANGE, "PgTypeAlias" ), PgTypeAlias._NUMRANGE },
   
   { ( Tokens._TSRANGE, "PgTypeAlias" ), PgTypeAlias._TSRANGE },
   
   { ( Tokens._TSTZRANGE, "PgTypeAlias" ), PgTypeAlias._TSTZRANGE },
   
   { ( Tokens._DATERANGE, "PgTypeAlias" ), PgTypeAlias._DATERANGE },
   
   { ( Tokens._INT2, "PgTypeAlias" ), PgTypeAlias._INT2 },
   
   { ( Tokens._INT4, "PgTypeAlias" ), PgTypeAlias._INT4 },
   
   { ( AnsiTokens._VARYING, "PgTypeAlias" ), PgTypeAlias._VARYING },
   
   { ( Tokens._INTERNAL, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords._INTERNAL },
   
   { ( Tokens._LANGUAGE_HANDLER, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords._LANGUAGE_HANDLER },
   
   { ( Tokens._PG_DDL_COMMAND, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords._PG_DDL_COMMAND },
   
   { ( Tokens._PLPGSQL, "PgLanguageNameKeywords" ), PgLanguageNameKeywords._PLPGSQL },
   
   { ( Tokens._PLPYTHONU, "PgLanguageNameKeywords" ), PgLanguageNameKeywords._PLPYTHONU },
   
   { ( Tokens._PLPYTHON3U, "PgLanguageNameKeywords" ), PgLanguageNameKeywords._PLPYTHON3U },
   
   { ( Tokens._PROCEDURES, "PgAllSchemaObjectKeywords" ), PgAllSchemaObjectKeywords._PROCEDURES },
   
   { ( Tokens._RECORD, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords._RECORD },
   
   { ( Tokens._RESTRICTED, "PgParallelKeywords" ), PgParallelKeywords._RESTRICTED },
   
   { ( Tokens._ROUTINES, "PgAllSchemaObjectKeywords" ), PgAllSchemaObjectKeywords._ROUTINES },
   
   { ( Tokens._SAFE, "PgParallelKeywords" ), PgParallelKeywords._SAFE },
   
   { ( Tokens._SEQUENCES, "PgAllSchemaObjectKeywords" ), PgAllSchemaObjectKeywords._SEQUENCES },
   
   { ( AnsiTokens._SESSION_USER, "PgRoleSpecificationKeywords" ), PgRoleSpecificationKeywords._SESSION_USER },
   
   { ( Tokens._STORAGE, "PgLikeOptionKeywords" ), PgLikeOptionKeywords._STORAGE },
   
   { ( Tokens._TABLE_AM_HANDLER, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords._TABLE_AM_HANDLER },
   
   { ( AnsiTokens._TEMP, "PgActionKeywords" ), PgActionKeywords._TEMP },
   
   { ( AnsiTokens._TEMPORARY, "PgActionKeywords" ), PgActionKeywords._TEMPORARY },
   
   { ( AnsiTokens._TRIGGER, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords._TRIGGER },
   
   { ( AnsiTokens._TRUNCATE, "PgActionKeywords" ), PgActionKeywords._TRUNCATE },
   
   { ( Tokens._TSM_HANDLER, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords._TSM_HANDLER },
   
   { ( AnsiTokens._UNKNOWN, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords._UNKNOWN },
   
   { ( Tokens._UNSAFE, "PgParallelKeywords" ), PgParallelKeywords._UNSAFE },
   
   { ( Tokens._VOID, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords._VOID },
   
   { ( Tokens._READ_ONLY, "PgFinalFuncModifyKeywords" ), PgFinalFuncModifyKeywords._READ_ONLY },
   
   { ( Tokens._SHAREABLE, "PgFinalFuncModifyKeywords" ), PgFinalFuncModifyKeywords._SHAREABLE },
   
   { ( Tokens._READ_WRITE, "PgFinalFuncModifyKeywords" ), PgFinalFuncModifyKeywords._READ_WRITE },
   
   { ( AnsiTokens._TRUE, "PgPredicateKeywords" ), PgPredicateKeywords._TRUE },
   
   { ( AnsiTokens._FALSE, "PgPredicateKeywords" ), PgPredicateKeywords._FALSE },
   
   { ( AnsiTokens._UNKNOWN, "PgPredicateKeywords" ), PgPredicateKeywords._UNKNOWN },
   
   { ( Tokens._CONCURRENTLY, "ConcurrentlyFinalize" ), ConcurrentlyFinalize._CONCURRENTLY },
   
   { ( Tokens._FINALIZE, "ConcurrentlyFinalize" ), ConcurrentlyFinalize._FINALIZE },
   
   { ( Tokens._MAIN, "SetStorageKeyword" ), SetStorageKeyword._MAIN },
   
   { ( Tokens._PLAIN, "SetStorageKeyword" ), SetStorageKeyword._PLAIN },
   
   { ( AnsiTokens._EXTERNAL, "SetStorageKeyword" ), SetStorageKeyword._EXTERNAL },
   
   { ( Tokens._EXTENDED, "SetStorageKeyword" ), SetStorageKeyword._EXTENDED },
   
   { ( AnsiTokens._DEFAULT, "SetStorageKeyword" ), SetStorageKeyword._DEFAULT },
   
   { ( AnsiTokens._SET, "SetReset" ), SetReset._SET },
   
   { ( AnsiTokens._SET, "PgActionKeywords" ), PgActionKeywords._SET },
   
   { ( Tokens._RESET, "SetReset" ), SetReset._RESET },
   
   { ( AnsiTokens._USER, "AllUserKeyword" ), AllUserKeyword._USER },
   
   { ( AnsiTokens._ALL, "AllUserKeyword" ), AllUserKeyword._ALL },
   
   { ( Tokens._REPLICA, "ReplicaAlwaysKeyword" ), ReplicaAlwaysKeyword._REPLICA },
   
   { ( AnsiTokens._ALWAYS, "ReplicaAlwaysKeyword" ), ReplicaAlwaysKeyword._ALWAYS },
   
   { ( AnsiTokens._CLUSTER, "ClusterOidsKeyword" ), ClusterOidsKeyword._CLUSTER },
   
   { ( Tokens._OIDS, "ClusterOidsKeyword" ), ClusterOidsKeyword._OIDS },
   
   { ( Tokens._LOGGED, "LoggedUnloggedKeyword" ), LoggedUnloggedKeyword._LOGGED },
   
   { ( Tokens._UNLOGGED, "LoggedUnloggedKeyword" ), LoggedUnloggedKeyword._UNLOGGED },
   
   { ( AnsiTokens._CURRENT_ROLE, "OwnerToKeyword" ), OwnerToKeyword._CURRENT_ROLE },
   
   { ( AnsiTokens._CURRENT_USER, "OwnerToKeyword" ), OwnerToKeyword._CURRENT_USER },
   
   { ( AnsiTokens._SESSION_USER, "OwnerToKeyword" ), OwnerToKeyword._SESSION_USER },
   
   { ( AnsiTokens._DEFAULT, "DefaultFullNothingKeyword" ), DefaultFullNothingKeyword._DEFAULT },
   
   { ( AnsiTokens._FULL, "DefaultFullNothingKeyword" ), DefaultFullNothingKeyword._FULL },
   
   { ( Tokens._NOTHING, "DefaultFullNothingKeyword" ), DefaultFullNothingKeyword._NOTHING },
   
   { ( AnsiTokens._TEMP, "PgSelectIntoKeywords" ), PgSelectIntoKeywords._TEMP },
   
   { ( AnsiTokens._TEMPORARY, "PgSelectIntoKeywords" ), PgSelectIntoKeywords._TEMPORARY },
   
   { ( AnsiTokens._STRICT, "PgSelectIntoKeywords" ), PgSelectIntoKeywords._STRICT },
   
   { ( AnsiTokens._COLLATION, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords._COLLATION },
   
   { ( AnsiTokens._COLUMN, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords._COLUMN },
   
   { ( Tokens._CONVERSION, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords._CONVERSION },
   
   { ( AnsiTokens._DATABASE, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords._DATABASE },
   
   { ( AnsiTokens._DOMAIN, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords._DOMAIN },
   
   { ( Tokens._EXTENSION, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords._EXTENSION },
   
   { ( AnsiTokens._INDEX, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords._INDEX },
   
   { ( Tokens._PUBLICATION, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords._PUBLICATION },
   
   { ( AnsiTokens._ROLE, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords._ROLE },
   
   { ( AnsiTokens._SCHEMA, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords._SCHEMA },
   
   { ( AnsiTokens._SEQUENCE, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords._SEQUENCE },
   
   { ( AnsiTokens._SERVER, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords._SERVER },
   
   { ( Tokens._SUBSCRIPTION, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords._SUBSCRIPTION },
   
   { ( AnsiTokens._TABLE, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords._TABLE },
   
   { ( AnsiTokens._TABLESPACE, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords._TABLESPACE },
   
   { ( AnsiTokens._TYPE, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords._TYPE },
   
   { ( AnsiTokens._VIEW, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords._VIEW },
   
   { ( AnsiTokens._TABLE, "PgDataTableKeywords" ), PgDataTableKeywords._TABLE },
   
   { ( AnsiTokens._DATA, "PgDataTableKeywords" ), PgDataTableKeywords._DATA },
   
   { ( Tokens._CLASS, "PgClassFamilyKeywords" ), PgClassFamilyKeywords._CLASS },
   
   { ( Tokens._FAMILY, "PgClassFamilyKeywords" ), PgClassFamilyKeywords._FAMILY },
   
   { ( AnsiTokens._POLICY, "PgCommentOnObjectOnKeywords" ), PgCommentOnObjectOnKeywords._POLICY },
   
   { ( Tokens._RULE, "PgCommentOnObjectOnKeywords" ), PgCommentOnObjectOnKeywords._RULE },
   
   { ( AnsiTokens._TRIGGER, "PgCommentOnObjectOnKeywords" ), PgCommentOnObjectOnKeywords._TRIGGER },
   
   { ( Tokens._CONFIGURATION, "PgCommentOnTextKeywords" ), PgCommentOnTextKeywords._CONFIGURATION },
   
   { ( Tokens._DICTIONARY, "PgCommentOnTextKeywords" ), PgCommentOnTextKeywords._DICTIONARY },
   
   { ( Tokens._PARSER, "PgCommentOnTextKeywords" ), PgCommentOnTextKeywords._PARSER },
   
   { ( AnsiTokens._TEMPLATE, "PgCommentOnTextKeywords" ), PgCommentOnTextKeywords._TEMPLATE },
   
   { ( AnsiTokens._LOG, "RaiseLevel" ), RaiseLevel._LOG },
   
   { ( Tokens._WARNING, "RaiseLevel" ), RaiseLevel._WARNING },
   
   { ( Tokens._NOTICE, "RaiseLevel" ), RaiseLevel._NOTICE },
   
   { ( Tokens._INFO, "RaiseLevel" ), RaiseLevel._INFO },
   
   { ( AnsiTokens._DEBUG, "RaiseLevel" ), RaiseLevel._DEBUG },
   
   { ( AnsiTokens._EXCEPTION, "RaiseLevel" ), RaiseLevel._EXCEPTION },
   
   { ( Tokens._LIKEOP, "PgLikeOperators" ), PgLikeOperators._LIKEOP },
   
   { ( Tokens._ILIKEOP, "PgLikeOperators" ), PgLikeOperators._ILIKEOP },
   
   { ( Tokens._NOTLIKEOP, "PgLikeOperators" ), PgLikeOperators._NOTLIKEOP },
   
   { ( Tokens._NOTILIKEOP, "PgLikeOperators" ), PgLikeOperators._NOTILIKEOP },
   
   { ( Tokens._OID, "PgObjectIdentifierTypeKeywords" ), PgObjectIdentifierTypeKeywords._OID },
   
   { ( Tokens._REGCLASS, "PgObjectIdentifierTypeKeywords" ), PgObjectIdentifierTypeKeywords._REGCLASS },
   
   { ( Tokens._REGCOLLATION, "PgObjectIdentifierTypeKeywords" ), PgObjectIdentifierTypeKeywords._REGCOLLATION },
   
   { ( Tokens._REGCONFIG, "PgObjectIdentifierTypeKeywords" ), PgObjectIdentifierTypeKeywords._REGCONFIG },
   
   { ( Tokens._REGDICTIONARY, "PgObjectIdentifierTypeKeywords" ), PgObjectIdentifierTypeKeywords._REGDICTIONARY },
   
   { ( Tokens._REGNAMESPACE, "PgObjectIdentifierTypeKeywords" ), PgObjectIdentifierTypeKeywords._REGNAMESPACE },
   
   { ( Tokens._REGOPER, "PgObjectIdentifierTypeKeywords" ), PgObjectIdentifierTypeKeywords._REGOPER },
   
   { ( Tokens._REGOPERATOR, "PgObjectIdentifierTypeKeywords" ), PgObjectIdentifierTypeKeywords._REGOPERATOR },
   
   { ( Tokens._REGPROC, "PgObjectIdentifierTypeKeywords" ), PgObjectIdentifierTypeKeywords._REGPROC },
   
   { ( Tokens._REGPROCEDURE, "PgObjectIdentifierTypeKeywords" ), PgObjectIdentifierTypeKeywords._REGPROCEDURE },
   
   { ( Tokens._REGROLE, "PgObjectIdentifierTypeKeywords" ), PgObjectIdentifierTypeKeywords._REGROLE },
   
   { ( Tokens._REGTYPE, "PgObjectIdentifierTypeKeywords" ), PgObjectIdentifierTypeKeywords._REGTYPE },
   
   { ( AnsiTokens._HASH, "PgRangeOrListOrHashKeywords" ), PgRangeOrListOrHashKeywords._HASH },
   
   { ( Tokens._LIST, "PgRangeOrListOrHashKeywords" ), PgRangeOrListOrHashKeywords._LIST },
   
   { ( AnsiTokens._RANGE, "PgRangeOrListOrHashKeywords" ), PgRangeOrListOrHashKeywords._RANGE },
   
   { ( Tokens._POINT, "PgGeometryTypeKeywords" ), PgGeometryTypeKeywords._POINT },
   
   { ( Tokens._MULTIPOLYGON, "PgGeometryTypeKeywords" ), PgGeometryTypeKeywords._MULTIPOLYGON },
   
   { ( Tokens._LINESTRING, "PgGeometryTypeKeywords" ), PgGeometryTypeKeywords._LINESTRING },
   
   { ( Tokens._POLYGON, "PgGeometryTypeKeywords" ), PgGeometryTypeKeywords._POLYGON },
   
   { ( AnsiTokens._GEOMETRY, "PgGeometryTypeKeywords" ), PgGeometryTypeKeywords._GEOMETRY }
       };
    #endregion // private data
}
