/*
 * Resolves symbol keys across the code-unit scope tree when lookup takes the custom path.
 */
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Testing.Seed.Registry;

internal class CodeUnitResolver : SymbolResolver
{
    private readonly CodeUnitScope root;

    protected internal CodeUnitResolver(CodeUnitScope root)
        : base(root, null, null) => this.root = root;

    protected override ISymbol? GetSymbolWithCustomMethod(
        ISymbolKey symbolKey,
        SymbolResolutionContext context,
        ExceptionHandler? exceptionHandler,
        CancellationToken cancellationToken
    )
    {
        // Asks each scope symbol visible from this resolver in turn and returns the first hit.
        // Only when none answers does it fall back to a recursive search of nested CodeUnitScope
        // children from the root.
        foreach (var scope in GetSymbols().OfType<IScopeSymbol>())
        {
            var found = scope.GetSymbol(symbolKey, context, exceptionHandler, cancellationToken);
            if (found is not null)
            {
                return found;
            }
        }

        return root.DeepFindSymbol(symbolKey, cancellationToken);
    }
}
