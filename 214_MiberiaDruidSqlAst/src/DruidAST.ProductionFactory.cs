/*
 * Defines the Keyword enum, giving each of its three members an explicit numeric code.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
#pragma warning disable 
#nullable enable

namespace Miberia.Druid.Sql.Ast;

#nullable enable

public enum Keyword
{
    Partitioned = 649,
    Clustered = 650,
    LAST = 651
}
#pragma warning restore
