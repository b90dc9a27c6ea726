/*
 * Pairs a class name literal with an optional WITH SERDEPROPERTIES part, made by
 * WithSerdeProperties and wrapped with Option.New. Nothing is created here and no comments are
 * taken, so the public method only forwards to CreateStoredByBody, which calls the constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvStoredByBody StoredByBody(SqlLiteral className, HvWithSerdeProperties? withSerdeProperties = null)
        {
            return CreateStoredByBody
            (
                className: className,
                withSerdeProperties: Option.New(withSerdeProperties)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvStoredByBody CreateStoredByBody(SqlLiteral className, Option<HvWithSerdeProperties> withSerdeProperties)
        {
            return new HvStoredByBody
            (
                className: className,
                withSerdeProperties: withSerdeProperties
            );
        }
    }
}
