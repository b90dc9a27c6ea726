/*
 * Turns a scanned token, together with the name of the enum the caller expects, into a member of
 * that enum. A table keyed by token kind and enum name holds every pairing, and GetKeyword does
 * one lookup in it, so a token kind can resolve differently for each target enum.
 */
using Zenletia.Parsers.Coco;

namespace Snowflake.CodeModeling.Spark.Sql.Parser;

using System.Collections.Generic;
using static Miberia.AnsiSql.Parser.Tokens;

public class SparkKeywordMapper : Miberia.AnsiSql.Parser.KeywordMapping.SqlKeywordMapperBase<SparkKeywordMapper> {

    /// <summary>
    /// The key pairs token kind with enum name, so one token can feed several enums: _DESCRIBE
    /// gives Keyword.Describe when asked for "Keyword" and BinaryOperator.DESCRIBE when asked for
    /// "BinaryOperator". A repeated key pair would make this initializer throw when an instance is
    /// constructed.
    /// </summary>
    protected override Dictionary<(int tokenKind, string enumName), System.Enum> TokenToKeyword { get; } = new() {
        // AssignmentOperator
        { (_EQ,                   "AssignOperators"), Miberia.AnsiSql.AST.AssignOperators.Equal },
        { (_COLONASSIGN,          "AssignOperators"), Miberia.AnsiSql.AST.AssignOperators.ColonAssign },

        // Typealias
        { (_STRING,               "SparkTypeAlias"), AST.SparkTypeAlias.String },
        { (Tokens._SHORT,         "SparkTypeAlias"), AST.SparkTypeAlias.Short },
        { (_DOUBLE,               "SparkTypeAlias"), AST.SparkTypeAlias.Double },
        { (_LONG,                 "SparkTypeAlias"), AST.SparkTypeAlias.Long },
        { (Tokens._BYTE,          "SparkTypeAlias"), AST.SparkTypeAlias.Byte },

        // Shallow/Deep Keywords
        { (Tokens._DEEP,          "SparkShallowDeepKeywords"), AST.SparkShallowDeepKeywords.Deep },
        { (Tokens._SHALLOW,       "SparkShallowDeepKeywords"), AST.SparkShallowDeepKeywords.Shallow },
        { (_USER,                  "SparkFunctionKindKeywords"), AST.SparkFunctionKindKeywords.User },
        { (_SYSTEM,                "SparkFunctionKindKeywords"), AST.SparkFunctionKindKeywords.System },
        { (_ALL,                   "SparkFunctionKindKeywords"), AST.SparkFunctionKindKeywords.All },
        { (_DATABASE,              "SparkDatabaseSchemaKeywords"), AST.SparkDatabaseSchemaKeywords.Database },
        { (_SCHEMA,                "SparkDatabaseSchemaKeywords"), AST.SparkDatabaseSchemaKeywords.Schema },
        { (_TABLES,                "SparkTablesViewsKeywords"), AST.SparkTablesViewsKeywords.Tables },
        { (Tokens._VIEWS,          "SparkTablesViewsKeywords"), AST.SparkTablesViewsKeywords.Views },
        { (_DESC,                  "Keyword"), Miberia.AnsiSql.AST.Keyword.Desc },
        { (_DESCRIBE,              "Keyword"), Miberia.AnsiSql.AST.Keyword.Describe },

        // SparkBinaryOperators
        { (_IS,                    "BinaryOperator"), AST.BinaryOperator.Is },
        { (_PERC,                  "BinaryOperator"), AST.BinaryOperator.Perc },
        { (Tokens._RLIKE,          "BinaryOperator"), AST.BinaryOperator.RLike },
        { (_DESCRIBE,              "BinaryOperator"), AST.BinaryOperator.DESCRIBE },
    };

    public override E GetKeyword<E>(Token token, string enumName) {
        // A pair not in the table returns default(E), the enum's zero value, instead of throwing.
        // A found value is unboxed to E, so E must be the exact enum type stored under that name,
        // or the cast throws InvalidCastException.
        return TokenToKeyword.TryGetValue((token.kind, enumName), out System.Enum result) ? (E)(object)result : default;
    }
}
