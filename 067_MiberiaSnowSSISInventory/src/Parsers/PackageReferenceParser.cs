/*
 * Reads an execute-package task element and, when it names a package to run, returns a
 * PackageReference linking the task's ObjectName to that package name.
 */
using System;
using System.Xml.Linq;
using Miberia.Snow.SSISInventory.Models;

namespace Miberia.Snow.SSISInventory.Parsers
{
    public class PackageReferenceParser : BaseParser
    {
        public PackageReference Parse(XElement executable)
        {
            if (executable == null) throw new ArgumentNullException(nameof(executable), "Executable element cannot be null");

            var taskName = GetAttributeValue(executable, "ObjectName", dts);
            var objectData = executable.Element(dts + "ObjectData")?.Element("ExecutePackageTask");
            
            // A missing ExecutePackageTask block or an empty PackageName returns null rather than
            // an error, so callers must check for null.
            if (objectData == null) return null;
            
            var packageName = objectData.Element("PackageName")?.Value;
            if (string.IsNullOrEmpty(packageName)) return null;

            return CreatePackageReference(taskName, packageName);
        }

        private PackageReference CreatePackageReference(string taskName, string packageName)
        {
            // Summary joins both names: task Run Load and package Load.dtsx give "Run Load calls
            // Load.dtsx".
            return new PackageReference
            {
                CalledPackageName = packageName,
                ExecutionType = "Child Package",
                Summary = $"{taskName} calls {packageName}"
            };
        }
    }
}
