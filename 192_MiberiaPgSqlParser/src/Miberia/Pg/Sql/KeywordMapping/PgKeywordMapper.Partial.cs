/*
 * Maps a scanned token to a typed keyword value, choosing among several enum types by the name of
 * the enum the caller asks for. The lookup table pairs a token kind, taken from either the
 * PostgreSQL token set or the ANSI one, with an enum type name, and stores a boxed member of that
 * enum. GetKeyword reads this table and unboxes the hit to the caller's type. The same token kind
 * can sit under several enum names, so the caller's enum name is what picks the meaning.
 */
using System;
using System.Collections.Generic;

using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Parser;
using Miberia.AnsiSql.Parser.KeywordMapping;
using Tokens = Miberia.Pg.Sql.Parser.Tokens;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Pg.Sql.KeywordMapping;
/// <summary>
/// Supplies the PostgreSQL table to the generic base, which is parameterised on this class itself.
/// All state is the one table, built by the property initializer when an instance is constructed.
/// Each instance therefore has its own table, and it is never changed after that.
/// </summary>
public class PgKeywordMapper : SqlKeywordMapperBase<PgKeywordMapper>
{
   /// <summary>
   /// Turns a token into a member of enum type E, using enumName to pick which of the overlapping
   /// mappings applies. For example, a token of kind AnsiTokens._UNKNOWN with enumName
   /// "PgPredicateKeywords" yields PgPredicateKeywords.Unknown. With "PgPseudoTypeKeywords" it
   /// yields PgPseudoTypeKeywords.Unknown. With any name not paired with that kind, it falls
   /// through to default.
   /// </summary>
   public override E GetKeyword<E>(Zenletia.Parsers.Coco.Token token, string enumName)
   {
      // The key is the tuple (token.kind, enumName), and tuple equality compares the string
      // ordinally and case-sensitively, so "pgtypealias" would not match "PgTypeAlias". A null
      // enumName does not throw here; it just finds no entry. A null token throws
      // NullReferenceException when kind is read. On a hit, the boxed Enum is unboxed to E. This
      // succeeds only when E is the runtime enum type of the stored value, or a type that value
      // converts to. If enumName names one enum and E is another, the cast throws
      // InvalidCastException.
      if (TokenToKeyword.TryGetValue((token.kind, enumName), out var keyword))
         return (E)keyword;
      // A miss returns default(E). For an enum this is the numeric value zero, so the result looks
      // the same as a stored member whose underlying value is zero. Callers cannot tell "not a
      // keyword of this kind" apart from that member by the return value alone.
      return default;
   }

   #region private data

   /// <summary>
   /// Table of (token kind, enum type name) pairs and the boxed enum member each pair stands for.
   /// The collection initializer calls Add for every entry, so two entries with the same kind and
   /// the same name would throw ArgumentException when the object is built. Keys compare the
   /// integer kind, not which token class the constant came from. A constant from Tokens and one
   /// from AnsiTokens that resolve to the same number under one enum name would therefore collide.
   /// The same kind under different names is allowed and used on purpose. AnsiTokens._SET appears
   /// under both "SetReset" and "PgActionKeywords". Tokens._POINT appears under both "PgTypeAlias"
   /// and "PgGeometryTypeKeywords". AnsiTokens._TEMP appears under both "PgActionKeywords" and
   /// "PgSelectIntoKeywords". The enumName string must match the target enum's type name exactly,
   /// or GetKeyword returns default. Entry order has no effect on lookups.
   /// </summary>
   protected override Dictionary<(int tokenKind, string enumName), Enum> TokenToKeyword { get; }
       = new ()
       { 
			
   { ( AnsiTokens._ALL, "PgLikeOptionKeywords" ), PgLikeOptionKeywords.All },
   
   { ( Tokens._ANALYSE, "PgAnalyseOrAnalyzeKeywords" ), PgAnalyseOrAnalyzeKeywords.Analyse },
   
   { ( AnsiTokens._ANALYZE, "PgAnalyseOrAnalyzeKeywords" ), PgAnalyseOrAnalyzeKeywords.Analyze },
   
   { ( AnsiTokens._ANY_, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords.Any },
   
   { ( Tokens._ANYARRAY, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords.Anyarray },
   
   { ( Tokens._ANYCOMPATIBLE, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords.Anycompatible },
   
   { ( Tokens._ANYCOMPATIBLEARRAY, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords.Anycompatiblearray },
   
   { ( Tokens._ANYCOMPATIBLEMULTIRANGE, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords.Anycompatiblemultirange },
   
   { ( Tokens._ANYCOMPATIBLENONARRAY, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords.Anycompatiblenonarray },
   
   { ( Tokens._ANYCOMPATIBLERANGE, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords.Anycompatiblerange },
   
   { ( Tokens._ANYELEMENT, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords.Anyelement },
   
   { ( Tokens._ANYENUM, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords.Anyenum },
   
   { ( Tokens._ANYMULTIRANGE, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords.Anymultirange },
   
   { ( Tokens._ANYNONARRAY, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords.Anynonarray },
   
   { ( Tokens._ANYRANGE, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords.Anyrange },
   
   { ( Tokens._BACKWARD, "PgReferenceKeywords" ), PgReferenceKeywords.Backward },
   
   { ( Tokens._COMMENTS, "PgLikeOptionKeywords" ), PgLikeOptionKeywords.Comments },
   
   { ( AnsiTokens._COMPRESSION, "PgLikeOptionKeywords" ), PgLikeOptionKeywords.Compression },
   
   { ( AnsiTokens._CONNECT, "PgActionKeywords" ), PgActionKeywords.Connect },
   
   { ( AnsiTokens._CONSTRAINTS, "PgLikeOptionKeywords" ), PgLikeOptionKeywords.Constraints },
   
   { ( AnsiTokens._CURRENT_ROLE, "PgRoleSpecificationKeywords" ), PgRoleSpecificationKeywords.Current_Role },
   
   { ( AnsiTokens._CURRENT_USER, "PgRoleSpecificationKeywords" ), PgRoleSpecificationKeywords.Current_User },
   
   { ( AnsiTokens._CREATE, "PgActionKeywords" ), PgActionKeywords.Create },
   
   { ( Tokens._CSTRING, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords.Cstring },
   
   { ( Tokens._EVENT_TRIGGER, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords.Event_trigger },
   
   { ( Tokens._FDW_HANDLER, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords.Fdw_handler },
   
   { ( Tokens._FORWARD, "PgReferenceKeywords" ), PgReferenceKeywords.Forward },
   
   { ( Tokens._FUNCTIONS, "PgAllSchemaObjectKeywords" ), PgAllSchemaObjectKeywords.Functions },
   
   { ( Tokens._INDEX_AM_HANDLER, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords.Index_am_handler },
   
   { ( Tokens._INDEXES, "PgLikeOptionKeywords" ), PgLikeOptionKeywords.Indexes },
   
   { ( Tokens._ISNULL, "IsOrNotKeyword" ), IsOrNotKeyword.Isnull },
   
   { ( Tokens._NOTNULL, "IsOrNotKeyword" ), IsOrNotKeyword.Notnull },
   
   { ( Tokens._BIGSERIAL, "PgTypeAlias" ), PgTypeAlias.BigSerial },
   
   { ( Tokens._BPCHAR, "PgTypeAlias" ), PgTypeAlias.Bpchar },
   
   { ( Tokens._INET, "PgTypeAlias" ), PgTypeAlias.Inet },
   
   { ( AnsiTokens._JSON, "PgTypeAlias" ), PgTypeAlias.Json },
   
   { ( Tokens._JSONB, "PgTypeAlias" ), PgTypeAlias.Jsonb },
   
   { ( Tokens._LINE, "PgTypeAlias" ), PgTypeAlias.Line },
   
   { ( Tokens._LSEG, "PgTypeAlias" ), PgTypeAlias.Lseg },
   
   { ( Tokens._MACADDR, "PgTypeAlias" ), PgTypeAlias.Macaddr },
   
   { ( Tokens._MACADDR8, "PgTypeAlias" ), PgTypeAlias.Macaddr8 },
   
   { ( AnsiTokens._PATH, "PgTypeAlias" ), PgTypeAlias.Path },
   
   { ( Tokens._PG_SNAPSHOT, "PgTypeAlias" ), PgTypeAlias.Pg_snapshot },
   
   { ( Tokens._POINT, "PgTypeAlias" ), PgTypeAlias.Point },
   
   { ( Tokens._POLYGON, "PgTypeAlias" ), PgTypeAlias.Polygon },
   
   { ( Tokens._SERIAL, "PgTypeAlias" ), PgTypeAlias.Serial },
   
   { ( Tokens._SERIAL2, "PgTypeAlias" ), PgTypeAlias.Serial2 },
   
   { ( Tokens._SERIAL4, "PgTypeAlias" ), PgTypeAlias.Serial4 },
   
   { ( Tokens._SERIAL8, "PgTypeAlias" ), PgTypeAlias.Serial8 },
   
   { ( Tokens._SMALLSERIAL, "PgTypeAlias" ), PgTypeAlias.SmallSerial },
   
   { ( Tokens._BOX, "PgTypeAlias" ), PgTypeAlias.Box },
   
   { ( Tokens._CIDR, "PgTypeAlias" ), PgTypeAlias.Cidr },
   
   { ( Tokens._CIRCLE, "PgTypeAlias" ), PgTypeAlias.Circle },
   
   { ( Tokens._TSQUERY, "PgTypeAlias" ), PgTypeAlias.Tsquery },
   
   { ( Tokens._TSVECTOR, "PgTypeAlias" ), PgTypeAlias.Tsvector },
   
   { ( AnsiTokens._TEXT, "PgTypeAlias" ), PgTypeAlias.Text },
   
   { ( Tokens._MONEY, "PgTypeAlias" ), PgTypeAlias.Money },
   
   { ( AnsiTokens._XML, "PgTypeAlias" ), PgTypeAlias.Xml },
   
   { ( Tokens._UUID, "PgTypeAlias" ), PgTypeAlias.Uuid },
   
   { ( Tokens._PG_LSN, "PgTypeAlias" ), PgTypeAlias.Pg_lsn },
   
   { ( Tokens._BYTEA, "PgTypeAlias" ), PgTypeAlias.Bytea },
   
   { ( Tokens._TXID_SNAPSHOT, "PgTypeAlias" ), PgTypeAlias.Txid_snapshot },
   
   { ( Tokens._REFCURSOR, "PgTypeAlias" ), PgTypeAlias.Refcursor },
   
   { ( Tokens._INT4RANGE, "PgTypeAlias" ), PgTypeAlias.Int4range },
   
   { ( Tokens._INT8RANGE, "PgTypeAlias" ), PgTypeAlias.Int8range },
   
   { ( AnsiTokens._NAME, "PgTypeAlias" ), PgTypeAlias.Name },
   
   { ( Tokens._NUMRANGE, "PgTypeAlias" ), PgTypeAlias.Numrange },
   
   { ( Tokens._TSRANGE, "PgTypeAlias" ), PgTypeAlias.Tsrange },
   
   { ( Tokens._TSTZRANGE, "PgTypeAlias" ), PgTypeAlias.Tstzrange },
   
   { ( Tokens._DATERANGE, "PgTypeAlias" ), PgTypeAlias.Daterange },
   
   { ( Tokens._INT2, "PgTypeAlias" ), PgTypeAlias.Int2 },
   
   { ( Tokens._INT4, "PgTypeAlias" ), PgTypeAlias.Int4 },
   
   { ( AnsiTokens._VARYING, "PgTypeAlias" ), PgTypeAlias.Varying },
   
   { ( Tokens._INTERNAL, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords.Internal },
   
   { ( Tokens._LANGUAGE_HANDLER, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords.Language_handler },
   
   { ( Tokens._PG_DDL_COMMAND, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords.Pg_ddl_command },
   
   { ( Tokens._PLPGSQL, "PgLanguageNameKeywords" ), PgLanguageNameKeywords.Plpgsql },
   
   { ( Tokens._PLPYTHONU, "PgLanguageNameKeywords" ), PgLanguageNameKeywords.Plpythonu },
   
   { ( Tokens._PLPYTHON3U, "PgLanguageNameKeywords" ), PgLanguageNameKeywords.Plpython3u },
   
   { ( Tokens._PROCEDURES, "PgAllSchemaObjectKeywords" ), PgAllSchemaObjectKeywords.Procedures },
   
   { ( Tokens._RECORD, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords.Record },
   
   { ( Tokens._RESTRICTED, "PgParallelKeywords" ), PgParallelKeywords.Restricted },
   
   { ( Tokens._ROUTINES, "PgAllSchemaObjectKeywords" ), PgAllSchemaObjectKeywords.Routines },
   
   { ( Tokens._SAFE, "PgParallelKeywords" ), PgParallelKeywords.Safe },
   
   { ( Tokens._SEQUENCES, "PgAllSchemaObjectKeywords" ), PgAllSchemaObjectKeywords.Sequences },
   
   { ( AnsiTokens._SESSION_USER, "PgRoleSpecificationKeywords" ), PgRoleSpecificationKeywords.Session_User },
   
   { ( Tokens._STORAGE, "PgLikeOptionKeywords" ), PgLikeOptionKeywords.Storage },
   
   { ( Tokens._TABLE_AM_HANDLER, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords.Table_am_handler },
   
   { ( AnsiTokens._TEMP, "PgActionKeywords" ), PgActionKeywords.Temp },
   
   { ( AnsiTokens._TEMPORARY, "PgActionKeywords" ), PgActionKeywords.Temporary },
   
   { ( AnsiTokens._TRIGGER, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords.Trigger },
   
   { ( AnsiTokens._TRUNCATE, "PgActionKeywords" ), PgActionKeywords.Truncate },
   
   { ( Tokens._TSM_HANDLER, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords.Tsm_handler },
   
   { ( AnsiTokens._UNKNOWN, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords.Unknown },
   
   { ( Tokens._UNSAFE, "PgParallelKeywords" ), PgParallelKeywords.Unsafe },
   
   { ( Tokens._VOID, "PgPseudoTypeKeywords" ), PgPseudoTypeKeywords.Void },
   
   { ( Tokens._READ_ONLY, "PgFinalFuncModifyKeywords" ), PgFinalFuncModifyKeywords.Read_only },
   
   { ( Tokens._SHAREABLE, "PgFinalFuncModifyKeywords" ), PgFinalFuncModifyKeywords.Shareable },
   
   { ( Tokens._READ_WRITE, "PgFinalFuncModifyKeywords" ), PgFinalFuncModifyKeywords.Read_write },
   
   { ( AnsiTokens._TRUE, "PgPredicateKeywords" ), PgPredicateKeywords.True },
   
   { ( AnsiTokens._FALSE, "PgPredicateKeywords" ), PgPredicateKeywords.False },
   
   { ( AnsiTokens._UNKNOWN, "PgPredicateKeywords" ), PgPredicateKeywords.Unknown },
   
   { ( Tokens._CONCURRENTLY, "ConcurrentlyFinalize" ), ConcurrentlyFinalize.Concurrently },
   
   { ( Tokens._FINALIZE, "ConcurrentlyFinalize" ), ConcurrentlyFinalize.Finalize },
   
   { ( Tokens._MAIN, "SetStorageKeyword" ), SetStorageKeyword.Main },
   
   { ( Tokens._PLAIN, "SetStorageKeyword" ), SetStorageKeyword.Plain },
   
   { ( AnsiTokens._EXTERNAL, "SetStorageKeyword" ), SetStorageKeyword.External },
   
   { ( Tokens._EXTENDED, "SetStorageKeyword" ), SetStorageKeyword.Extended },
   
   { ( AnsiTokens._DEFAULT, "SetStorageKeyword" ), SetStorageKeyword.Default },
   
   { ( AnsiTokens._SET, "SetReset" ), SetReset.Set },
   
   { ( AnsiTokens._SET, "PgActionKeywords" ), PgActionKeywords.Set },
   
   { ( Tokens._RESET, "SetReset" ), SetReset.Reset },
   
   { ( AnsiTokens._USER, "AllUserKeyword" ), AllUserKeyword.User },
   
   { ( AnsiTokens._ALL, "AllUserKeyword" ), AllUserKeyword.All },
   
   { ( Tokens._REPLICA, "ReplicaAlwaysKeyword" ), ReplicaAlwaysKeyword.Replica },
   
   { ( AnsiTokens._ALWAYS, "ReplicaAlwaysKeyword" ), ReplicaAlwaysKeyword.Always },
   
   { ( AnsiTokens._CLUSTER, "ClusterOidsKeyword" ), ClusterOidsKeyword.Cluster },
   
   { ( Tokens._OIDS, "ClusterOidsKeyword" ), ClusterOidsKeyword.Oids },
   
   { ( Tokens._LOGGED, "LoggedUnloggedKeyword" ), LoggedUnloggedKeyword.Logged },
   
   { ( Tokens._UNLOGGED, "LoggedUnloggedKeyword" ), LoggedUnloggedKeyword.Unlogged },
   
   { ( AnsiTokens._CURRENT_ROLE, "OwnerToKeyword" ), OwnerToKeyword.Current_Role },
   
   { ( AnsiTokens._CURRENT_USER, "OwnerToKeyword" ), OwnerToKeyword.Current_User },
   
   { ( AnsiTokens._SESSION_USER, "OwnerToKeyword" ), OwnerToKeyword.Session_User },
   
   { ( AnsiTokens._DEFAULT, "DefaultFullNothingKeyword" ), DefaultFullNothingKeyword.Default },
   
   { ( AnsiTokens._FULL, "DefaultFullNothingKeyword" ), DefaultFullNothingKeyword.Full },
   
   { ( Tokens._NOTHING, "DefaultFullNothingKeyword" ), DefaultFullNothingKeyword.Nothing },
   
   { ( AnsiTokens._TEMP, "PgSelectIntoKeywords" ), PgSelectIntoKeywords.Temp },
   
   { ( AnsiTokens._TEMPORARY, "PgSelectIntoKeywords" ), PgSelectIntoKeywords.Temporary },
   
   { ( AnsiTokens._STRICT, "PgSelectIntoKeywords" ), PgSelectIntoKeywords.Strict },
   
   { ( AnsiTokens._COLLATION, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords.Collation },
   
   { ( AnsiTokens._COLUMN, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords.Column },
   
   { ( Tokens._CONVERSION, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords.Conversion },
   
   { ( AnsiTokens._DATABASE, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords.Database },
   
   { ( AnsiTokens._DOMAIN, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords.Domain },
   
   { ( Tokens._EXTENSION, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords.Extension },
   
   { ( AnsiTokens._INDEX, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords.Index },
   
   { ( Tokens._PUBLICATION, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords.Publication },
   
   { ( AnsiTokens._ROLE, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords.Role },
   
   { ( AnsiTokens._SCHEMA, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords.Schema },
   
   { ( AnsiTokens._SEQUENCE, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords.Sequence },
   
   { ( AnsiTokens._SERVER, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords.Server },
   
   { ( Tokens._SUBSCRIPTION, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords.Subscription },
   
   { ( AnsiTokens._TABLE, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords.Table },
   
   { ( AnsiTokens._TABLESPACE, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords.Tablespace },
   
   { ( AnsiTokens._TYPE, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords.Type },
   
   { ( AnsiTokens._VIEW, "PgCommentOnObjectKeywords" ), PgCommentOnObjectKeywords.View },
   
   { ( AnsiTokens._TABLE, "PgDataTableKeywords" ), PgDataTableKeywords.Table },
   
   { ( AnsiTokens._DATA, "PgDataTableKeywords" ), PgDataTableKeywords.Data },
   
   { ( Tokens._CLASS, "PgClassFamilyKeywords" ), PgClassFamilyKeywords.Class },
   
   { ( Tokens._FAMILY, "PgClassFamilyKeywords" ), PgClassFamilyKeywords.Family },
   
   { ( AnsiTokens._POLICY, "PgCommentOnObjectOnKeywords" ), PgCommentOnObjectOnKeywords.Policy },
   
   { ( Tokens._RULE, "PgCommentOnObjectOnKeywords" ), PgCommentOnObjectOnKeywords.Rule },
   
   { ( AnsiTokens._TRIGGER, "PgCommentOnObjectOnKeywords" ), PgCommentOnObjectOnKeywords.Trigger },
   
   { ( Tokens._CONFIGURATION, "PgCommentOnTextKeywords" ), PgCommentOnTextKeywords.Configuration },
   
   { ( Tokens._DICTIONARY, "PgCommentOnTextKeywords" ), PgCommentOnTextKeywords.Dictionary },
   
   { ( Tokens._PARSER, "PgCommentOnTextKeywords" ), PgCommentOnTextKeywords.Parser },
   
   { ( AnsiTokens._TEMPLATE, "PgCommentOnTextKeywords" ), PgCommentOnTextKeywords.Template },
   
   { ( AnsiTokens._LOG, "RaiseLevel" ), RaiseLevel.Log },
   
   { ( Tokens._WARNING, "RaiseLevel" ), RaiseLevel.Warning },
   
   { ( Tokens._NOTICE, "RaiseLevel" ), RaiseLevel.Notice },
   
   { ( Tokens._INFO, "RaiseLevel" ), RaiseLevel.Info },
   
   { ( AnsiTokens._DEBUG, "RaiseLevel" ), RaiseLevel.Debug },
   
   { ( AnsiTokens._EXCEPTION, "RaiseLevel" ), RaiseLevel.Exception },
   
   { ( Tokens._LIKEOP, "PgLikeOperators" ), PgLikeOperators.LikeOp },
   
   { ( Tokens._ILIKEOP, "PgLikeOperators" ), PgLikeOperators.IlikeOp },
   
   { ( Tokens._NOTLIKEOP, "PgLikeOperators" ), PgLikeOperators.NotLikeOp },
   
   { ( Tokens._NOTILIKEOP, "PgLikeOperators" ), PgLikeOperators.NotIlikeOp },
   
   { ( Tokens._OID, "PgObjectIdentifierTypeKeywords" ), PgObjectIdentifierTypeKeywords.Oid },
   
   { ( Tokens._REGCLASS, "PgObjectIdentifierTypeKeywords" ), PgObjectIdentifierTypeKeywords.Regclass },
   
   { ( Tokens._REGCOLLATION, "PgObjectIdentifierTypeKeywords" ), PgObjectIdentifierTypeKeywords.Regcollation },
   
   { ( Tokens._REGCONFIG, "PgObjectIdentifierTypeKeywords" ), PgObjectIdentifierTypeKeywords.Regconfig },
   
   { ( Tokens._REGDICTIONARY, "PgObjectIdentifierTypeKeywords" ), PgObjectIdentifierTypeKeywords.Regdictionary },
   
   { ( Tokens._REGNAMESPACE, "PgObjectIdentifierTypeKeywords" ), PgObjectIdentifierTypeKeywords.Regnamespace },
   
   { ( Tokens._REGOPER, "PgObjectIdentifierTypeKeywords" ), PgObjectIdentifierTypeKeywords.Regoper },
   
   { ( Tokens._REGOPERATOR, "PgObjectIdentifierTypeKeywords" ), PgObjectIdentifierTypeKeywords.Regoperator },
   
   { ( Tokens._REGPROC, "PgObjectIdentifierTypeKeywords" ), PgObjectIdentifierTypeKeywords.Regproc },
   
   { ( Tokens._REGPROCEDURE, "PgObjectIdentifierTypeKeywords" ), PgObjectIdentifierTypeKeywords.Regprocedure },
   
   { ( Tokens._REGROLE, "PgObjectIdentifierTypeKeywords" ), PgObjectIdentifierTypeKeywords.Regrole },
   
   { ( Tokens._REGTYPE, "PgObjectIdentifierTypeKeywords" ), PgObjectIdentifierTypeKeywords.Regtype },
   
   { ( AnsiTokens._HASH, "PgRangeOrListOrHashKeywords" ), PgRangeOrListOrHashKeywords.Hash },
   
   { ( Tokens._LIST, "PgRangeOrListOrHashKeywords" ), PgRangeOrListOrHashKeywords.List },
   
   { ( AnsiTokens._RANGE, "PgRangeOrListOrHashKeywords" ), PgRangeOrListOrHashKeywords.Range },
   
   { ( Tokens._POINT, "PgGeometryTypeKeywords" ), PgGeometryTypeKeywords.Point },
   
   { ( Tokens._MULTIPOLYGON, "PgGeometryTypeKeywords" ), PgGeometryTypeKeywords.Multipolygon },
   
   { ( Tokens._LINESTRING, "PgGeometryTypeKeywords" ), PgGeometryTypeKeywords.Linestring },
   
   { ( Tokens._POLYGON, "PgGeometryTypeKeywords" ), PgGeometryTypeKeywords.Polygon },
   
   { ( AnsiTokens._GEOMETRY, "PgGeometryTypeKeywords" ), PgGeometryTypeKeywords.Geometry }
       };
    #endregion // private data
}
