/*
 * Holds a single SqlSimpleValueSpecificationName as a settable property.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    public struct PrepareStatementContextStruct
    {
        public SqlSimpleValueSpecificationName ValueSpecificationName { get; set; }
    }
}
