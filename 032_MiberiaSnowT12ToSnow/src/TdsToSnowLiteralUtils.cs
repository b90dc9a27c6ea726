using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;
using System.Collections.Generic;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Miberia.Snow.T12ToSnow
{
    public static class TdsToSnowLiteralUtils
    {
        private static SqlEmit Sql => SqlEmit.Instance;
        /// <summary>
        /// Kinds not in this table make TransformLiteral throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<T12Data.Script.Ast.LiteralKind, LiteralKind> LiteralKindMappings = new()
        {
            { T12Data.Script.Ast.LiteralKind.Identifier, LiteralKind.Identifier },
            { T12Data.Script.Ast.LiteralKind.String, LiteralKind.String },
            { T12Data.Script.Ast.LiteralKind.HexaNumeric, LiteralKind.HexaNumeric },
            { T12Data.Script.Ast.LiteralKind.Numeric, LiteralKind.Numeric },
            { T12Data.Script.Ast.LiteralKind.Date, LiteralKind.Date },
        };

        public static SqlLiteral TransformLiteral(TdsLiteral literal)
        {
            var literalKind = LiteralKindMappings[literal.Kind];
            return Sql.Literal(literal.Text, literalKind);
        }
    }
}
