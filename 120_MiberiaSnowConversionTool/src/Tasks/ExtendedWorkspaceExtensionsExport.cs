/*
 * Publishes three comma-separated workspace file extensions as the MEF string export
 * WorkspaceLoaderProvider.Extensions.
 */
using System.ComponentModel.Composition;

namespace Miberia.Snow.ConversionTool.Tasks
{
    public static class ExtendedWorkspaceExtensionsExport
    {
      [Export("WorkspaceLoaderProvider.Extensions", typeof(string))]
      public static string Extensions { get => ".wsp,.etlwsp,.tblwsp"; }
    }
}
