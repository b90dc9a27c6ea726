/*
 * Produces an instrumented copy of an SSIS package for logging. DoInstrumentation loads the
 * package XML and adds a connection manager, a log-directory variable, a log provider with logging
 * options, and an OnPostExecute handler that invokes a logging package. It writes the result under
 * outputDir/ETL/etl_instrumentation/source, followed by the package's path relative to
 * etlReplatformPath. Alongside the package it writes the embedded logging package and a
 * control-flow configuration built from the parsed AST. It also copies the project's .dtproj,
 * .conmgr and .params files, adding logging package entries to each .dtproj. Logging package,
 * .dtproj, .conmgr and .params files already in the target folder are left as they are, so
 * packages sharing a folder reuse the first copies.
 */
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Instrumentation
{
    /// <summary>
    /// Exported for MEF composition. The importing constructor receives the file system service and
    /// a lazily created configuration generator, which is built only when its Value is first read.
    /// </summary>
    [Export]
    public class DtsxInstrumentationService : ISourcePlatformInstrumentationService
    {
        private const string LoggingPackageName = "SnowConvertLoggingPackage.dtsx";
        /// <summary>
        /// This must match the embedded resource's manifest name; otherwise
        /// GetManifestResourceStream returns null and the logging package cannot be read.
        /// </summary>
        private const string LoggingPackageResourceName = "Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Instrumentation.Assets.SnowConvertLoggingPackage.dtsx";
        private const string ControlFlowConfigurationFileSuffix = "_control_flow_configuration.xml";
        private readonly IFileSystemService fsService;
        private readonly Lazy<ControlFlowLoggingConfigurationGenerator> lazyConfigurationGenerator;

        /// <summary>
        /// Element lookups below match only when these namespaces are applied: DTS for package
        /// elements and SSIS for project elements.
        /// </summary>
        private static readonly XNamespace DtsNs = XNamespace.Get("www.microsoft.com/SqlServer/Dts");
        private static readonly XNamespace SsisProjectXmlNamespace = XNamespace.Get("www.microsoft.com/SqlServer/SSIS");


        [ImportingConstructor]
        public DtsxInstrumentationService(IFileSystemService fsService, Lazy<ControlFlowLoggingConfigurationGenerator> lazyConfigurationGenerator)
        {
            this.fsService = fsService;
            this.lazyConfigurationGenerator = lazyConfigurationGenerator;
        }

        public void DoInstrumentation(AstSource source, string etlReplatformPath, string outputDir)
        {
            // The item name is the package path. Its bare file name names the configuration file,
            // so Load.dtsx gives Load_control_flow_configuration.xml.
            var dtsxSourceFileName = fsService.GetFileNameWithoutExtension(source.GetItemName());

            using TextReader reader = fsService.CreateFileReader(source.GetItemName());
            XDocument doc = XDocument.Load(reader);

            var projectFolderName = fsService.GetDirectoryName(source.GetItemName());

            // The folder path relative to etlReplatformPath is mirrored under the output. For
            // example, root/Sales/Load.dtsx is written to
            // outputDir/ETL/etl_instrumentation/source/Sales/Load.dtsx.
            var relativePath = fsService.GetRelativePath(etlReplatformPath, fsService.GetDirectoryName(source.GetItemName()));

            // Both steps edit the same in-memory document, which is written only after both have
            // run.
            AddDataFlowElements(doc);
            AddControlFlowElements(doc);

            var replacementTargetFilePath = fsService.PathCombine(new string[] { outputDir, "ETL", "etl_instrumentation", "source", relativePath });
            var replacementTargetFileName = fsService.PathCombine(replacementTargetFilePath, fsService.GetFileName(source.GetItemName()));

            // The folder must exist before the package, logging package, configuration and project
            // files are written into it.
            fsService.CreateDirectory(replacementTargetFilePath);

            // The rewritten package is indented, with each attribute on its own line.
            using (var writer = fsService.CreateFileWriter(replacementTargetFileName))
            using (var xmlWriter = XmlWriter.Create(writer, new XmlWriterSettings
            {
                Indent = true,
                NewLineOnAttributes = true // Optional but useful
            }))
            {
                doc.WriteTo(xmlWriter);
            }

            // Create DTSX Package to handle logging and place in each subdirectory
            WriteLoggingPackage(replacementTargetFilePath);

            GenerateControlFlowConfiguration(source, replacementTargetFilePath, dtsxSourceFileName);

            // Copy over the ssis files
            foreach (var ssisFile in GetSsisFiles(projectFolderName))
            {
                string relatedFileName = fsService.GetFileName(ssisFile);
                string targetRelatedFileName = Path.Combine(replacementTargetFilePath, relatedFileName);

                // No need to override it if it already exists. It was updated before if needed.
                if (!fsService.FileExists(targetRelatedFileName))
                {
                    // The extension match ignores case. Only project files receive the logging
                    // package entries; .conmgr and .params files are copied unchanged.
                    if (fsService.GetFileNameExtension(ssisFile).Equals(".dtproj", StringComparison.OrdinalIgnoreCase))
                    {
                        // We need to add a new package in each dtproj if it does not have it. 
                        CopyPropertyAndAddLoggingPackage(ssisFile, targetRelatedFileName);
                    }
                    else
                    {
                        fsService.FileCopy(ssisFile, targetRelatedFileName, true);
                    }
                }
            }
        }

        private IEnumerable<string> GetSsisFiles(string sourceDirName)
        {
            // Gathers project, connection manager and parameter files from the package's own
            // folder, in that order.
            return fsService.GetFiles(sourceDirName, "*.dtproj")
                .Concat(fsService.GetFiles(sourceDirName, "*.conmgr"))
                .Concat(fsService.GetFiles(sourceDirName, "*.params"));
        }


        private void GenerateControlFlowConfiguration(AstSource source, string outputDirectoryName, string simpleName)
        {
            // The AST root is cast to DtsxExecutable, so a source whose root is another node type
            // throws InvalidCastException here.
            var controlFlowConfiguration = lazyConfigurationGenerator.Value.ProcessControlFlow((DtsxExecutable)source.Root);
            var configurationFilePath = fsService.PathCombine(new string[] { outputDirectoryName, simpleName + ControlFlowConfigurationFileSuffix });
            using (var writer = fsService.CreateFileWriter(configurationFilePath))
            using (var xmlWriter = XmlWriter.Create(writer, new XmlWriterSettings
            {
                Indent = true
            }))
            {
                controlFlowConfiguration.WriteTo(xmlWriter);
            }
        }


        private void WriteLoggingPackage(string outputDirectoryName)
        {
            // The logging package is written once per target folder. Later packages in the same
            // folder find the file and skip the embedded copy.
            var loggingPackageFilePath = fsService.PathCombine(new string[] { outputDirectoryName, LoggingPackageName });
            // No need to override it if it already exists
            if (!fsService.FileExists(loggingPackageFilePath))
            {
                using var loggingPackageResource = typeof(DtsxInstrumentationService).Assembly.GetManifestResourceStream(LoggingPackageResourceName);
                using var loggingPackageReader = new StreamReader(loggingPackageResource);
                fsService.WriteAllText(loggingPackageFilePath, loggingPackageReader.ReadToEnd());
            }
        }

        private void CopyPropertyAndAddLoggingPackage(string relatedFile, string targetRelatedFileName)
        {
            // Add Package node
            using TextReader projectReader = fsService.CreateFileReader(relatedFile);
            // The project file is loaded whole, edited in memory and written only to the target
            // path. The source project file is not modified here.
            var xElement = XDocument.Load(projectReader);
            var packagesName = SsisProjectXmlNamespace + "Packages";
            // The package entry goes into the first SSIS:Packages element found anywhere in the
            // project. If the project has none, the null-conditional call skips the addition.
            xElement.Descendants().FirstOrDefault(element => element.Name == packagesName)?.Add(XElement.Parse(@"<SSIS:Package SSIS:Name=""SnowConvertLoggingPackage.dtsx"" SSIS:EntryPoint=""1"" xmlns:SSIS=""www.microsoft.com/SqlServer/SSIS"" />"));

            // Add PackageInfo Node
            var packageInfoName = SsisProjectXmlNamespace + "PackageInfo";
            // The logging package's metadata, including its properties and four parameters, goes
            // into the first PackageInfo element. It is skipped in the same way when that element
            // is absent.
            xElement.Descendants().FirstOrDefault(element => element.Name == packageInfoName)?.Add(
                XElement.Parse(@"<SSIS:PackageMetaData SSIS:Name=""SnowConvertLoggingPackage.dtsx"" xmlns:SSIS=""www.microsoft.com/SqlServer/SSIS"">
  <SSIS:Properties>
    <SSIS:Property SSIS:Name=""ID"">{B4939A46-284E-42A5-A4A4-6AD1B12EAE6E}</SSIS:Property>
    <SSIS:Property SSIS:Name=""Name"">SnowConvertLoggingPackage</SSIS:Property>
    <SSIS:Property SSIS:Name=""VersionMajor"">1</SSIS:Property>
    <SSIS:Property SSIS:Name=""VersionMinor"">0</SSIS:Property>
    <SSIS:Property SSIS:Name=""VersionBuild"">48</SSIS:Property>
    <SSIS:Property SSIS:Name=""VersionComments"">
    </SSIS:Property>
    <SSIS:Property SSIS:Name=""VersionGUID"">{42B62C4F-49C9-4254-BEA6-266A49410B0E}</SSIS:Property>
    <SSIS:Property SSIS:Name=""PackageFormatVersion"">8</SSIS:Property>
    <SSIS:Property SSIS:Name=""Description"">
    </SSIS:Property>
    <SSIS:Property SSIS:Name=""ProtectionLevel"">1</SSIS:Property>
  </SSIS:Properties>
  <SSIS:Parameters>
    <SSIS:Parameter SSIS:Name=""CurrentExecutable"">
      <SSIS:Properties>
        <SSIS:Property SSIS:Name=""ID"">{FAF09A6D-28B4-4CCE-B2D7-53F95A655FA8}</SSIS:Property>
        <SSIS:Property SSIS:Name=""CreationName"">
        </SSIS:Property>
        <SSIS:Property SSIS:Name=""Description"">
        </SSIS:Property>
        <SSIS:Property SSIS:Name=""IncludeInDebugDump"">0</SSIS:Property>
        <SSIS:Property SSIS:Name=""Required"">0</SSIS:Property>
        <SSIS:Property SSIS:Name=""Sensitive"">0</SSIS:Property>
        <SSIS:Property SSIS:Name=""Value"">
        </SSIS:Property>
        <SSIS:Property SSIS:Name=""DataType"">18</SSIS:Property>
      </SSIS:Properties>
    </SSIS:Parameter>
    <SSIS:Parameter SSIS:Name=""CurrentExecutableId"">
      <SSIS:Properties>
        <SSIS:Property SSIS:Name=""ID"">{CEE0E015-D591-4525-B21B-85BAB714F13E}</SSIS:Property>
        <SSIS:Property SSIS:Name=""CreationName"">
        </SSIS:Property>
        <SSIS:Property SSIS:Name=""Description"">
        </SSIS:Property>
        <SSIS:Property SSIS:Name=""IncludeInDebugDump"">0</SSIS:Property>
        <SSIS:Property SSIS:Name=""Required"">0</SSIS:Property>
        <SSIS:Property SSIS:Name=""Sensitive"">0</SSIS:Property>
        <SSIS:Property SSIS:Name=""Value"">
        </SSIS:Property>
        <SSIS:Property SSIS:Name=""DataType"">18</SSIS:Property>
      </SSIS:Properties>
    </SSIS:Parameter>
    <SSIS:Parameter SSIS:Name=""SnowConvertLogsDirectory"">
      <SSIS:Properties>
        <SSIS:Property SSIS:Name=""ID"">{F80873BC-980C-4656-A7B4-860E73616A03}</SSIS:Property>
        <SSIS:Property SSIS:Name=""CreationName"">
        </SSIS:Property>
        <SSIS:Property SSIS:Name=""Description"">
        </SSIS:Property>
        <SSIS:Property SSIS:Name=""IncludeInDebugDump"">0</SSIS:Property>
        <SSIS:Property SSIS:Name=""Required"">0</SSIS:Property>
        <SSIS:Property SSIS:Name=""Sensitive"">0</SSIS:Property>
        <SSIS:Property SSIS:Name=""Value"">c:\temp\logs</SSIS:Property>
        <SSIS:Property SSIS:Name=""DataType"">18</SSIS:Property>
      </SSIS:Properties>
    </SSIS:Parameter>
    <SSIS:Parameter SSIS:Name=""SourcePackageName"">
      <SSIS:Properties>
        <SSIS:Property SSIS:Name=""ID"">{AD97DB85-BA30-48A7-9AC4-EDF3D0ED6593}</SSIS:Property>
        <SSIS:Property SSIS:Name=""CreationName"">
        </SSIS:Property>
        <SSIS:Property SSIS:Name=""Description"">
        </SSIS:Property>
        <SSIS:Property SSIS:Name=""IncludeInDebugDump"">0</SSIS:Property>
        <SSIS:Property SSIS:Name=""Required"">0</SSIS:Property>
        <SSIS:Property SSIS:Name=""Sensitive"">0</SSIS:Property>
        <SSIS:Property SSIS:Name=""Value"">
        </SSIS:Property>
        <SSIS:Property SSIS:Name=""DataType"">18</SSIS:Property>
      </SSIS:Properties>
    </SSIS:Parameter>
  </SSIS:Parameters>
</SSIS:PackageMetaData>"));

            using StreamWriter streamWriter = new StreamWriter(targetRelatedFileName);
            using XmlWriter xmlWriter = XmlWriter.Create(streamWriter);
            // This writer is created without settings, so the project file is written unindented,
            // unlike the package file.
            xElement.WriteTo(xmlWriter);
        }

        private void AddControlFlowElements(XDocument doc)
        {
            // Add Event Handlers
            var eventHandlersName = DtsNs + "EventHandlers";
            // Only a direct child of the root is found. EventHandlers elements nested inside
            // executables are not considered.
            var eventHandlers = doc.Root.Element(eventHandlersName);

            if (eventHandlers == null)
            {
                eventHandlers = new XElement(eventHandlersName);
                // A new EventHandlers element is placed before DesignTimeProperties when that
                // element exists; otherwise it is appended at the end of the root.
                var beforeElement = doc.Root.Element(DtsNs + "DesignTimeProperties");
                if (beforeElement != null)
                {
                    beforeElement.AddBeforeSelf(eventHandlers);
                }
                else
                {
                    doc.Root.Add(eventHandlers);
                }
            }

            // Get or create OnPostExecute
            var postExecuteHandler = eventHandlers.Elements()
                .FirstOrDefault(e => e.Name.LocalName.Equals("EventHandler")
                                  && e.Attribute(DtsNs + "EventName")?.Value == "OnPostExecute");

            // An existing handler matches by the local name EventHandler and a DTS:EventName of
            // OnPostExecute. The logging invocation then joins that handler instead of a second
            // handler being added.
            if (postExecuteHandler == null)
            {
                // A new handler is built from the snippet template, using two fresh GUIDs.
                postExecuteHandler = ControlFlowSnippets.GetOnPostExecuteEventDeclaration(Guid.NewGuid(), Guid.NewGuid());
                eventHandlers.Add(postExecuteHandler);
            }

            var innerExecutables = postExecuteHandler.Element(DtsNs + "Executables");
            if (innerExecutables == null)
            {
                innerExecutables = new XElement(DtsNs + "Executables");
                postExecuteHandler.Add(innerExecutables);
            }

            // The invocation is appended after any executables the handler already contains, each
            // time with a fresh GUID.
            innerExecutables.Add(ControlFlowSnippets.GetInvocationToLoggingPackage(Guid.NewGuid()));
        }

        private void AddDataFlowElements(XDocument doc)
        {
            // <DTS:ConnectionManagers>
            var connectionManagers = doc.Root.Element(DtsNs + "ConnectionManagers");
            // A connection manager is added only when the package already has a ConnectionManagers
            // element; none is created otherwise.
            var conmgrGuid = Guid.NewGuid();
            if (connectionManagers != null)
            {
                var conMgrElement = DataFlowSnippets.GetConnectionManagerTemplate(conmgrGuid);
                connectionManagers.Add(conMgrElement);
            }

            var logDirectoryVariableGuid = Guid.NewGuid();
            var variables = doc.Root.Element(DtsNs + "Variables");
            // Likewise, the log-directory variable is added only to an existing Variables element.
            if (variables != null)
            {
                var variableElement = DataFlowSnippets.GetLogDirectoryVariableElement(logDirectoryVariableGuid);
                variables.Add(variableElement);
            }

            var logProvguid = Guid.NewGuid();
            var logProviders = doc.Root.Element(DtsNs + "LogProviders");
            if (logProviders == null)
            {
                logProviders = new XElement(DtsNs + "LogProviders");
                // This step places LogProviders after Variables; if the package has neither
                // LogProviders nor Variables, it is appended to the root instead.
                if (variables != null)
                {
                    variables.AddAfterSelf(logProviders);
                }
                else
                {
                    doc.Root.Add(logProviders);
                }
            }
            // Any existing log providers are cleared, leaving only the new one. Its GUID is also
            // passed to the logging options below.
            logProviders.RemoveAll();
            logProviders.Add(DataFlowSnippets.GetLogProviderElement(logProvguid));

            var loggingOptions = doc.Root.Element(DtsNs + "LoggingOptions");
            if (loggingOptions != null)
            {
                // Any existing LoggingOptions element is dropped. The new one is always placed
                // directly after LogProviders, wherever the old one stood.
                loggingOptions.Remove();
            }
            loggingOptions = DataFlowSnippets.GetLoggingOptions(logProvguid);
            logProviders.AddAfterSelf(loggingOptions);
        }
    }
}
