namespace Miberia.Snow.T12ToSnow
{
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    using Miberia.AnsiSql.AST;
    using Miberia.T12Data.Script.Ast;
    using Miberia.T12Data.Sql.Ast;

    /// <summary>
    /// Bundle around a resolved BTEQ <c>.import</c> AST: the original
    /// import alongside the already-extracted parent repeat, request
    /// modifier, request DML, and source file/DDname. Only constructed by
    /// <see cref="BteqImportPartsResolver.TryResolve"/>, so callers can rely
    /// on every field being non-null.
    /// </summary>
#pragma warning disable CA1711 // Suffix names the bundle specifically.
    internal sealed record BteqImportParts<TImport>(
        TImport Import,
        TdsRepeat Repeat,
        TdUsingRequestModifier UsingModifier,
        ISqlStatement Dml,
        TdsFileOrDdName File)
        where TImport : TdsImport;
#pragma warning restore CA1711

    /// <summary>
    /// Each missing part makes resolution fail with parts set to null. Callers therefore either get
    /// a full bundle or nothing, never a partial one.
    /// </summary>
    internal static class BteqImportPartsResolver
    {
        /// <summary>
        /// Succeeds only when the import has a decorated parent repeat, a
        /// <c>USING</c> request modifier with at least one DML statement,
        /// and a file-or-DDname source. Anything missing returns
        /// <c>false</c>.
        /// </summary>
        public static bool TryResolve<TImport>(
            TImport import,
            T12ScriptsToSnowTransformerContext ctx,
            [NotNullWhen(true)] out BteqImportParts<TImport>? parts)
            where TImport : TdsImport
        {
            // The repeat comes from a decoration on the import, not from the tree itself. An
            // import that was never decorated resolves to false.
            TdsRepeat? repeat = TdDecorations.GetBteqImportRepeat(import, ctx.ItemInstance);
            if (repeat is null)
            {
                parts = null;
                return false;
            }

            // Only the first USING modifier is taken, matching the classifier, so both look at the
            // same modifier.
            TdUsingRequestModifier? usingModifier = repeat.StatementRequest
                .OfType<TdUsingRequestModifier>()
                .FirstOrDefault();
            if (usingModifier is null)
            {
                parts = null;
                return false;
            }

            // Only the first DML statement under the modifier is kept; any further statements are
            // not part of the bundle.
            ISqlStatement? requestDml = usingModifier.StatementRequest
                .OfType<ISqlStatement>()
                .FirstOrDefault();
            if (requestDml is null)
            {
                parts = null;
                return false;
            }

            TdsFileOrDdName? file = import.GetFile();
            if (file is null)
            {
                parts = null;
                return false;
            }

            parts = new BteqImportParts<TImport>(import, repeat, usingModifier, requestDml, file);
            return true;
        }
    }
}
