/*
 * Gathers every exported code-unit builder through MEF and indexes it by ProviderKind, so a caller
 * can fetch the builder for a given kind.
 */
using System.Collections.Frozen;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Assessment.Providers;

[Export(typeof(ICodeUnitBuilderResolver))]
public sealed class CodeUnitBuilderResolver : ICodeUnitBuilderResolver
{
    private readonly FrozenDictionary<CodeUnitBuilderProviderKind, ICodeUnitBuilderProvider> providers;

    [ImportingConstructor]
    public CodeUnitBuilderResolver([ImportMany] IEnumerable<ICodeUnitBuilderProvider> providers)
    {
        // ToFrozenDictionary throws if two imported providers report the same ProviderKind.
        this.providers = providers.ToFrozenDictionary(p => p.ProviderKind);
    }

    /// <summary>
    /// The indexer throws KeyNotFoundException for a kind with no registered provider.
    /// </summary>
    public ICodeUnitBuilderProvider Resolve(CodeUnitBuilderProviderKind providerKind)
        => providers[providerKind];
}
