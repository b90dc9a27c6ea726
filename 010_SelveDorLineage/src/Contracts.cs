/*
 * Declares the constant Lineage, whose value is its own name.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Collections.Concurrent;

namespace SelveDor.Lineage
{
    public static class Contracts
    {
        public const string Lineage = nameof(Lineage);
    }
}
