// Replaces Zenletia.Common.Tools.CompositionExtensions of the maker's framework (not in the first commit):
// the MEF helpers through which a conversion puts ready-made objects into its container under a contract
// (008 AssessmentConfigurationProvider.Export, 120 TaskManager, 069 TaskManager:
// `container.AddParts<T>([value], CompositionExtensions.CreateExportDefinition(typeof(IContract), null))`,
// `typeof(IContract).CreateExportDefinition()`), so that [Import]s of that contract receive them.
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;

namespace Zenletia.Common.Tools;

public static class CompositionExtensions
{
    /// <summary>
    /// The definition of an export of <paramref name="type"/>: under <paramref name="contractName"/>, or under
    /// the type's own contract name when none is given, and with the type identity MEF matches imports by.
    /// </summary>
    public static ExportDefinition CreateExportDefinition(this Type type, string? contractName = null)
    {
        ArgumentNullException.ThrowIfNull(type);
        var metadata = new Dictionary<string, object>
        {
            [CompositionConstants.ExportTypeIdentityMetadataName] = AttributedModelServices.GetTypeIdentity(type),
        };
        return new ExportDefinition(contractName ?? AttributedModelServices.GetContractName(type), metadata);
    }

    /// <summary>Adds each of <paramref name="values"/> to <paramref name="container"/> as an export of <paramref name="exportDefinition"/>.</summary>
    public static void AddParts<T>(this CompositionContainer container, IEnumerable<T> values, ExportDefinition exportDefinition)
    {
        ArgumentNullException.ThrowIfNull(container);
        ArgumentNullException.ThrowIfNull(values);
        ArgumentNullException.ThrowIfNull(exportDefinition);
        var batch = new CompositionBatch();
        foreach (var value in values)
        {
            var exported = value;
            batch.AddExport(new Export(exportDefinition, () => exported));
        }

        container.Compose(batch);
    }
}
