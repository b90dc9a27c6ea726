// Written for this build: replaces the MEF catalog helper that TaskManager calls
// (MefCatalogFilter.CreateFilteredCatalog) and that the first commit does not hold.
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Reflection;

namespace Miberia.Snow.ConversionTool.Tasks
{
    /// <summary>
    /// Builds the engine's MEF catalog from the product assemblies that sit in one folder (the engine's
    /// own folder, where the converter assemblies are placed), leaving out the runtime's and the
    /// packages' assemblies and keeping the loadable types of an assembly whose other types cannot load.
    /// </summary>
    public static class MefCatalogFilter
    {
        /// <summary>
        /// Name prefixes of the assemblies that export parts: the product's own (Miberia., Snowflake.,
        /// SelveDor.) and its framework (Zenletia.: serializer delegates, JavaScript AST).
        /// </summary>
        private static readonly string[] ProductAssemblyPrefixes = ["Miberia.", "Snowflake.", "SelveDor.", "Zenletia."];

        public static ComposablePartCatalog CreateFilteredCatalog(string directory)
        {
            var catalog = new AggregateCatalog();
            foreach (var path in Directory.EnumerateFiles(directory, "*.dll").OrderBy(p => p, StringComparer.OrdinalIgnoreCase))
            {
                var name = Path.GetFileNameWithoutExtension(path);
                if (!ProductAssemblyPrefixes.Any(prefix => name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)))
                {
                    continue;
                }

                Assembly assembly;
                try
                {
                    assembly = Assembly.LoadFrom(path);
                }
                catch (BadImageFormatException)
                {
                    continue;
                }

                catalog.Catalogs.Add(CreateAssemblyCatalog(assembly));
            }

            return catalog;
        }

        private static ComposablePartCatalog CreateAssemblyCatalog(Assembly assembly)
        {
            try
            {
                // Reading the parts makes MEF load every type now, so a type that cannot load shows here.
                var assemblyCatalog = new AssemblyCatalog(assembly);
                _ = assemblyCatalog.Parts.ToArray();
                return assemblyCatalog;
            }
            catch (ReflectionTypeLoadException exception)
            {
                return new TypeCatalog(exception.Types.Where(type => type is not null)!);
            }
        }
    }
}
