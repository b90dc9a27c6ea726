/*
 * Exact numeric SQL types from BIGINT to TINYINT; every member takes its Keyword value, so casting
 * to Keyword recovers the type keyword.
 */
using System;

namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlExactNumericType
    {
        Bigint = Keyword.Bigint,
        Bit = Keyword.Bit,
        Decimal = Keyword.Decimal,
        Int = Keyword.Int,
        Money = Keyword.Money,
        Numeric = Keyword.Numeric,
        Smallmoney = Keyword.Smallmoney,
        Smallint = Keyword.Smallint,
        Tinyint = Keyword.Tinyint
    }
}
