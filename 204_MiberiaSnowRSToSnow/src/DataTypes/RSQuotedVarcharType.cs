/*
 * Tells whether a type identifier, once repeated quotes are removed, is VARCHAR in any letter
 * case.
 */
using System;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow.DataTypes;

internal static class RSQuotedVarcharType
{
    private const string VarcharTypeName = "VARCHAR";

    internal static bool IsVarchar(string typeIdent)
        => LiteralEmitterUtils.RemoveMultipleQuotes(typeIdent)
            .Equals(VarcharTypeName, StringComparison.OrdinalIgnoreCase);
}
