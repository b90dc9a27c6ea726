/*
 * Converts a script literal into a SQL literal with the same text, mapping its kind through a
 * fixed table. Ident and Other both become Any, String stays String, and Number becomes Numeric.
 */
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;
using System.Collections.Generic;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Miberia.Snow.T12ToSnow
{
    public static class TdsToSnowLiteralUtils
    {
        private static SqlEmit Sql => SqlEmit.Instance;
        private static readonly Dictionary<T12Data.Script.Ast.LiteralKind, LiteralKind> LiteralKindMappings = new()
        {
            { T12Data.Script.Ast.LiteralKind.Ident, LiteralKind.Any },
            { T12Data.Script.Ast.LiteralKind.String, LiteralKind.String },
            { T12Data.Script.Ast.LiteralKind.Other, LiteralKind.Any },
            { T12Data.Script.Ast.LiteralKind.Number, LiteralKind.Numeric },
        };

        public static SqlLiteral TransformLiteral(this TdsLiteral literal)
        {
            // The dictionary indexer throws KeyNotFoundException for any kind missing from the
            // four mappings.
            var literalKind = LiteralKindMappings[literal.Kind];
            return Sql.Literal(literal.Text, literalKind);
        }
    }
}
