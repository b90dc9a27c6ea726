using Artinsoft.Parsers.Coco;

namespace Snowflake.CodeModeling.Spark.Sql.Parser;

using System.Collections.Generic;
using static Miberia.AnsiSql.Parser.Tokens;

public class SparkKeywordMapper : Miberia.AnsiSql.Parser.KeywordMapping.SqlKeywordMapperBase<SparkKeywordMapper> {

    /// <summary>
    /// Keys pair the token kind with the category name, so one token can map to different values
    /// per category, as _DESCRIBE does for Keyword and BinaryOperator. The initializer calls Add,
    /// so a repeated pair throws when the mapper is constructed.
    /// </summary>
    protected override Dictionary<(int tokenKind, string enumName), System.Enum> TokenToKeyword { get; } = new() {
        // AssignmentOperator
        { (_EQ,                   "AssignOperators"), Miberia.AnsiSql.AST.AssignOperators.EQ },
        { (_COLONASSIGN,          "AssignOperators"), Miberia.AnsiSql.AST.AssignOperators.COLONASSIGN },

        // Typealias
        { (_STRING,               "SparkTypeAlias"), AST.SparkTypeAlias.STRING },
        { (Tokens._SHORT,         "SparkTypeAlias"), AST.SparkTypeAlias.SHORT },
        { (_DOUBLE,               "SparkTypeAlias"), AST.SparkTypeAlias.DOUBLE },
        { (_LONG,                 "SparkTypeAlias"), AST.SparkTypeAlias.LONG },
        { (Tokens._BYTE,          "SparkTypeAlias"), AST.SparkTypeAlias.BYTE },

        // Shallow/Deep Keywords
        { (Tokens._DEEP,          "SparkShallowDeepKeywords"), AST.SparkShallowDeepKeywords.DEEP },
        { (Tokens._SHALLOW,       "SparkShallowDeepKeywords"), AST.SparkShallowDeepKeywords.SHALLOW },
        { (_USER,                  "SparkFunctionKindKeywords"), AST.SparkFunctionKindKeywords.USER },
        { (_SYSTEM,                "SparkFunctionKindKeywords"), AST.SparkFunctionKindKeywords.SYSTEM },
        { (_ALL,                   "SparkFunctionKindKeywords"), AST.SparkFunctionKindKeywords.ALL },
        { (_DATABASE,              "SparkDatabaseSchemaKeywords"), AST.SparkDatabaseSchemaKeywords.DATABASE },
        { (_SCHEMA,                "SparkDatabaseSchemaKeywords"), AST.SparkDatabaseSchemaKeywords.SCHEMA },
        { (_TABLES,                "SparkTablesViewsKeywords"), AST.SparkTablesViewsKeywords.TABLES },
        { (Tokens._VIEWS,          "SparkTablesViewsKeywords"), AST.SparkTablesViewsKeywords.VIEWS },
        { (_DESC,                  "Keyword"), Miberia.AnsiSql.AST.Keyword.DESC },
        { (_DESCRIBE,              "Keyword"), Miberia.AnsiSql.AST.Keyword.DESCRIBE },

        // SparkBinaryOperators
        { (_IS,                    "BinaryOperator"), AST.BinaryOperator.IS },
        { (_PERC,                  "BinaryOperator"), AST.BinaryOperator.PERC },
        { (_DESCRIBE,              "BinaryOperator"), AST.BinaryOperator.DESCRIBE },
    };

    /// <summary>
    /// The category name must match a key string exactly, with case-sensitive comparison. Any token
    /// or category not listed yields default(E), which is the enum's zero value and may be
    /// indistinguishable from a real member.
    /// </summary>
    public override E GetKeyword<E>(Token token, string enumName) {
        // Unboxing through object throws InvalidCastException when E is not the exact enum type
        // stored for that pair.
        return TokenToKeyword.TryGetValue((token.kind, enumName), out System.Enum result) ? (E)(object)result : default;
    }
}
