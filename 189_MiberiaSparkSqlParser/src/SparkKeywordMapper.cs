using System;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.Parser.KeywordMapping;
using Miberia.Spark.Sql.Ast;
using static Miberia.AnsiSql.Parser.Tokens;
using static Miberia.Spark.Sql.Ast.SparkShallowDeepKeywords;

namespace Miberia.Spark.Sql.Parser;

/// <summary>
/// Maps a parser token plus the name of the keyword group being asked for to that group's enum
/// value, so one token kind can mean different keywords in different groups.
/// </summary>
public class SparkKeywordMapper : SqlKeywordMapperBase<SparkKeywordMapper>
{
    /// <summary>
    /// A miss on either the token kind or the group name gives default(E), which the caller must
    /// treat as "not a keyword of this group". The double cast through object? unboxes the stored
    /// Enum and throws if E is not the enum type stored under that key.
    /// </summary>
    public override E? GetKeyword<E>(Token token, string enumName) =>
        TokenToKeyword.TryGetValue((token.kind, enumName), out var kw)
            ? (E?)(object?)kw
            : default;

    /// <summary>
    /// Keys pair token kind with the group name as a string, so the name passed in must match these
    /// literals exactly. A duplicate key throws when the dictionary is built.
    /// </summary>
    protected override Dictionary<(int, string), Enum> TokenToKeyword { get; } = new()
    {
        {(_EQ,"AssignOperators"), AssignOperators.ASSIGN_EQ },
        {(_COLONASSIGN,"AssignOperators"), AssignOperators.ASSIGN_COLON_EQ },
        {(_STRING, "SparkTypeAlias"), SparkTypeAlias.STRING },
        {(Tokens._SHORT, "SparkTypeAlias"), SparkTypeAlias.SHORT },
        {(_LONG, "SparkTypeAlias"), SparkTypeAlias.LONG },
        {(Tokens._BYTE, "SparkTypeAlias"), SparkTypeAlias.BYTE_ALIAS },
        {(Tokens._DEEP, "SparkShallowDeepKeywords"), DEEP },
        {(Tokens._SHALLOW, "SparkShallowDeepKeywords"), SHALLOW },
        {(_USER, "SparkFunctionKindKeywords"), SparkFunctionKindKeywords.USER },
        {(_SYSTEM, "SparkFunctionKindKeywords"), SparkFunctionKindKeywords.SYSTEM },
        {(_ALL, "SparkFunctionKindKeywords"), SparkFunctionKindKeywords.ALL },
        {(_DATABASE, "SparkDatabaseSchemaKeywords"), SparkDatabaseSchemaKeywords.DATABASE },
        {(_SCHEMA, "SparkDatabaseSchemaKeywords"), SparkDatabaseSchemaKeywords.SCHEMA },
        {(_TABLES, "SparkTablesViewsKeywords"), SparkTablesViewsKeywords.TABLES },
        {(Tokens._VIEWS, "SparkTablesViewsKeywords"), SparkTablesViewsKeywords.VIEWS },
        {(_AVRO, "SparkFileFormat"), SparkFileFormat.AVRO },
        {(Tokens._BINARYFILE, "SparkFileFormat"), SparkFileFormat.BINARYFILE },
        {(_CSV, "SparkFileFormat"), SparkFileFormat.CSV },
        {(_DELTA, "SparkFileFormat"), SparkFileFormat.DELTA },
        {(_JSON, "SparkFileFormat"), SparkFileFormat.JSON },
        {(_ORC, "SparkFileFormat"), SparkFileFormat.ORC },
        {(_PARQUET, "SparkFileFormat"), SparkFileFormat.PARQUET },
        {(_TEXT, "SparkFileFormat"), SparkFileFormat.TEXT },
        {(_XML, "SparkFileFormat"), SparkFileFormat.XML },
    };
}
