/*
 * Turns a parsed token into a Spark keyword enum value by looking up the pair of its token kind
 * and the name of the wanted enum type. GetKeyword reads the TokenToKeyword table and returns the
 * stored value cast to the caller's enum type. The same token kind could map to different values
 * under different enum names.
 */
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

public class SparkKeywordMapper : SqlKeywordMapperBase<SparkKeywordMapper>
{
    /// <summary>
    /// A pair not in the table yields default(E), the enum's zero value, so a miss can look like a
    /// real member. For example, a _TABLES token with "SparkTablesViewsKeywords" gives Tables, but
    /// with "SparkFileFormat" it gives default.
    /// </summary>
    public override E GetKeyword<E>(Token token, string enumName) =>
        TokenToKeyword.TryGetValue((token.kind, enumName), out var kw)
            ? (E)(object)kw
            : default;

    /// <summary>
    /// Keys must be unique, since the collection initializer calls Add, which throws on a duplicate
    /// key when the mapper is constructed.
    /// </summary>
    protected override Dictionary<(int, string), Enum> TokenToKeyword { get; } = new()
    {
        {(_EQ,"AssignOperators"), AssignOperators.Equal },
        {(_COLONASSIGN,"AssignOperators"), AssignOperators.ColonAssign },
        {(_STRING, "SparkTypeAlias"), SparkTypeAlias.String },
        {(Tokens._SHORT, "SparkTypeAlias"), SparkTypeAlias.Short },
        {(_LONG, "SparkTypeAlias"), SparkTypeAlias.Long },
        {(Tokens._BYTE, "SparkTypeAlias"), SparkTypeAlias.Byte },
        {(Tokens._DEEP, "SparkShallowDeepKeywords"), Deep },
        {(Tokens._SHALLOW, "SparkShallowDeepKeywords"), Shallow },
        {(_USER, "SparkFunctionKindKeywords"), SparkFunctionKindKeywords.User },
        {(_SYSTEM, "SparkFunctionKindKeywords"), SparkFunctionKindKeywords.System },
        {(_ALL, "SparkFunctionKindKeywords"), SparkFunctionKindKeywords.All },
        {(_DATABASE, "SparkDatabaseSchemaKeywords"), SparkDatabaseSchemaKeywords.Database },
        {(_SCHEMA, "SparkDatabaseSchemaKeywords"), SparkDatabaseSchemaKeywords.Schema },
        {(_TABLES, "SparkTablesViewsKeywords"), SparkTablesViewsKeywords.Tables },
        {(Tokens._VIEWS, "SparkTablesViewsKeywords"), SparkTablesViewsKeywords.Views },
        {(_AVRO, "SparkFileFormat"), SparkFileFormat.Avro },
        {(Tokens._BINARYFILE, "SparkFileFormat"), SparkFileFormat.BinaryFile },
        {(_CSV, "SparkFileFormat"), SparkFileFormat.Csv },
        {(_DELTA, "SparkFileFormat"), SparkFileFormat.Delta },
        {(_JSON, "SparkFileFormat"), SparkFileFormat.Json },
        {(_ORC, "SparkFileFormat"), SparkFileFormat.Orc },
        {(_PARQUET, "SparkFileFormat"), SparkFileFormat.Parquet },
        {(_TEXT, "SparkFileFormat"), SparkFileFormat.Text },
        {(_XML, "SparkFileFormat"), SparkFileFormat.Xml },
    };
}
