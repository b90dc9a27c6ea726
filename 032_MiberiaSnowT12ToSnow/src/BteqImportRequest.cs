namespace Miberia.Snow.T12ToSnow
{
    using System.Collections.Generic;

    using Miberia.T12Data.Sql.Ast;

    using Zenletia.Common.AST;

    /// <summary>
    /// Bundle of inputs for the BTEQ <c>.import</c> request path: the
    /// translated source path, the field delimiter, the number of header
    /// lines to skip, the parallel column name and width lists, the
    /// <c>USING</c> request modifier, the target builder slot and the
    /// transformer context.
    /// </summary>
#pragma warning disable CA1711 // BteqImportRequest is a shared request-shape bundle, not an exception type.
    internal sealed record BteqImportRequest(
        TdsPathInformation PathInfo,
        string Delimiter,
        int SkipHeader,
        IReadOnlyList<string> ColumnNames,
        IReadOnlyList<int> ColumnWidths,
        TdUsingRequestModifier UsingModifier,
        IBuilderSlot Target,
        T12ScriptsToSnowTransformerContext Ctx);
#pragma warning restore CA1711
}
