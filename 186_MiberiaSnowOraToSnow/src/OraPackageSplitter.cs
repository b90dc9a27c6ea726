/*
 * Holds package body information keyed by source file name for the split run. The body identifier
 * registers each body, and the item remover renders its functions and procedures into it.
 * AddPackageItemTransformation attaches each converted item's rendered text by the same integer
 * id. SerializePackageModification then writes everything out and drops the entry. Files go into a
 * folder named after the package, with double quotes removed, under both the input and output
 * directories. Originals are written with an ".ignore" extension next to the converted code.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;
using Miberia.SnowFlake.Script.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export]
    public class OraPackageSplitter
    {
        private readonly IOutputSerializer serializer;
        private readonly IOutputFilePathProducer outputFilePathProducer;
        private readonly IPrettyPrintInvoker prettyPrintInvoker;

        [ImportingConstructor]
        public OraPackageSplitter(
            [Import(AllowDefault = true)] IOutputSerializer serializer,
            [Import(AllowDefault = true)] IOutputFilePathProducer outputFilePathProducer,
            [Import(AllowDefault = true)] IPrettyPrintInvoker prettyPrintInvoker)
        {
            this.serializer = serializer;
            this.outputFilePathProducer = outputFilePathProducer;
            this.prettyPrintInvoker = prettyPrintInvoker;
        }

        public string RenderForSplit(ICompound node)
        {
            return prettyPrintInvoker.Render(node);
        }

        /// <summary>
        /// Entries live from AddPackageInformation until SerializePackageModification removes them.
        /// The concurrent dictionary tolerates calls for different source files from several
        /// threads.
        /// </summary>
        private readonly ConcurrentDictionary<string, PackageBodyInformation> Information = new();

        public bool IsPackageFile(string sourceName)
        {
            return Information.ContainsKey(sourceName);
        }

        public bool IsSourceStored(string sourceName, int id)
        {
            return Information.TryGetValue(sourceName, out var info) && info.Items.ContainsKey(id);
        }

        public void AddPackageInformation(string sourceName, PackageBodyInformation information)
        {
            // TryAdd keeps the first registration, so a later add for the same source name is
            // ignored.
            _ = Information.TryAdd(sourceName, information);
        }

        public PackageBodyInformation GetPackageInformation(string sourceName)
        {
            return Information.TryGetValue(sourceName, out var info) ? info : null;
        }

        public void AddPackageItemTransformation(string sourceName, int objectId, IScriptStatWithTermination nodeTransformed)
        {
            // An unknown source name or item id makes this a no-op, so the transformed text of
            // such an item stays unset.
            if (Information.TryGetValue(sourceName, out var info) && info.Items.TryGetValue(objectId, out var itemInfo))
            {
                itemInfo.Transformed = RenderForSplit(nodeTransformed);
            }
        }

        public void SerializePackageModification(string sourceName)
        {
            // The indexer throws KeyNotFoundException if the source was never registered or was
            // already serialized, so this must run once per package file.
            var bodyInformation = Information[sourceName];

            var inputParentDirectory = Path.GetDirectoryName(sourceName);
            // Example: source "in/body.sql" with package name "\"HR_UTIL\"" gives the input folder
            // "in/HR_UTIL" and the folder "HR_UTIL" under the output directory.
            var packageOriginalName = bodyInformation.PackageName.Replace("\"", string.Empty);

            var inputPackageDirectory = Path.Combine(inputParentDirectory, packageOriginalName);
            _ = Directory.CreateDirectory(inputPackageDirectory);

            var outputParentDirectory = outputFilePathProducer.GetOutputDirectoryName(sourceName);
            var outputPackageDirectory = Path.Combine(outputParentDirectory, packageOriginalName);
            _ = Directory.CreateDirectory(outputPackageDirectory);

            SerializePackageParts(bodyInformation, inputPackageDirectory, outputPackageDirectory);

            // Removing the entry after writing makes IsPackageFile return false for this source
            // from then on.
            _ = Information.TryRemove(sourceName, out _);
        }

        private void SerializePackageParts(PackageBodyInformation bodyInformation, string inputPackageDirectory, string outputPackageDirectory)
        {
            var baseFileName = Path.GetFileNameWithoutExtension(bodyInformation.SourceName);

            var serializedBodyFilePath = Path.Combine(inputPackageDirectory, baseFileName);
            // The body with its items removed is kept beside the items in the input package folder
            // with an ".ignore" extension.
            serializer.Serialize(
                bodyInformation.SourceName,
                bodyInformation.SourceModifiedNode,
                serializedBodyFilePath,
                extension: ".ignore");

            // Unlike the copy above, the converted body gets only the base file name as its path
            // argument.
            serializer.Serialize(
                bodyInformation.SourceName,
                bodyInformation.Converted,
                baseFileName);

            // Overloads share a name and kind, so within each group the first item keeps the plain
            // name and the later ones get "_2", "_3" and so on, in the order of Items.Values. A
            // function and a procedure with the same name land in different subfolders, so they
            // never clash.
            foreach (var grouping in bodyInformation.Items.Values.GroupBy(item => (item.ItemName, item.ItemType)))
            {
                var i = 1;
                foreach (var item in grouping)
                {
                    var itemFileName = i > 1 ? $"{grouping.Key.ItemName}_{i}" : grouping.Key.ItemName;
                    // Any kind other than "Procedure" goes to the "function" folder.
                    var subFolderName = grouping.Key.ItemType == "Procedure" ? "procedure" : "function";

                    SerializePackageItem(item, bodyInformation.SourceName, inputPackageDirectory, subFolderName, itemFileName);
                    i++;
                }
            }
        }

        private void SerializePackageItem(PackageItemInformation packageItem, string sourceName, string inputPackageDirectory, string specificFolder, string fileName)
        {
            _ = Directory.CreateDirectory(Path.Combine(inputPackageDirectory, specificFolder));

            var serializedItemFilePath = Path.Combine(inputPackageDirectory, specificFolder, fileName);

            serializer.Serialize(sourceName, packageItem.Source, serializedItemFilePath, extension: ".ignore");

            var mainFolderPath = Path.GetDirectoryName(sourceName) ?? string.Empty;
            var mainPackageFolder = Path.GetFileName(inputPackageDirectory);
            // Example: source "in/body.sql", package folder "HR_UTIL", folder "function" and file
            // "calc_2" give "in/HR_UTIL/function/calc_2.sql". That path is passed as the source
            // name for the converted item.
            var outputItemFilePath = Path.Combine(mainFolderPath, mainPackageFolder, specificFolder, fileName + ".sql");

            serializer.Serialize(
                outputItemFilePath,
                packageItem.Transformed,
                fileName);
        }
    }
}
