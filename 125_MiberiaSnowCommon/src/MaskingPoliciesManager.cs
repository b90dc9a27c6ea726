/*
 * Collects masking policy statements keyed by a signature string and writes them out as one SQL
 * script. TryAdd registers a policy, GetSignatures exposes the keys already taken, and Serialize
 * builds the script once through BuildContent and writes that same text to each target directory.
 * The concurrent dictionary lets several threads register policies at once. Its enumeration order
 * is not guaranteed to match insertion order, so the order of policies in the script is not fixed.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.IO.Abstractions;
using Zenletia.Common.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.Common
{
    [Export(typeof(IMaskingPoliciesManager))]
    [Export(typeof(IMaskingPoliciesRegistryData))]
    public class MaskingPoliciesManager : IMaskingPoliciesManager, IMaskingPoliciesRegistryData
    {
        public const string FileName = "masking_policies.sql";
        public const string UnmaskRole = "UNMASK_ROLE";
        public const string SignatureSeparator = "<sc-masking-separator>";

        string IMaskingPoliciesRegistryData.OutputFileName => FileName;
        string IMaskingPoliciesRegistryData.RoleName => UnmaskRole;
        string IMaskingPoliciesRegistryData.SignatureSeparator => SignatureSeparator;

        private readonly IMigrationDataService migrationDataService;

        private readonly IFileSystem fileSystem;

        private readonly IPrettyPrinterService prettyPrinterService;

        private readonly ConcurrentDictionary<string, ICompound> policies = new();

        [ImportingConstructor]
        public MaskingPoliciesManager(IFileSystem fileSystem, IPrettyPrinterService prettyPrinterService, IMigrationDataService migrationDataService)
        {
            this.fileSystem = fileSystem;
            this.prettyPrinterService = prettyPrinterService;
            this.migrationDataService = migrationDataService;
        }

        public void TryAdd(string signature, ICompound policyStatement)
        {
            // The bool from TryAdd is discarded, so a second policy under an existing signature is
            // dropped without notice and the first one is kept; a null signature makes
            // ConcurrentDictionary throw.
            policies.TryAdd(signature, policyStatement);
        }

        /// <summary>
        /// ToArray copies the keys, so callers get a fixed snapshot that later TryAdd calls do not
        /// change.
        /// </summary>
        public IReadOnlyCollection<string> GetSignatures() => policies.Keys.ToArray();

        public void Serialize()
        {
            // With no policies, no file is created or overwritten, not even one holding only the
            // role header.
            if (policies.IsEmpty)
                return;

            string content = BuildContent();

            WriteFile(migrationDataService.OutputPath, content);
            // The working directory is optional; with a null or empty value only the output path
            // receives the script.
            if (!string.IsNullOrEmpty(migrationDataService.WorkingDirectory))
                WriteFile(migrationDataService.WorkingDirectory, content);
        }

        private string BuildContent()
        {
            using var writer = new StringWriter();
            // The role creation and grant come before every policy so that the script sets up the
            // role before any policy statement runs.
            writer.WriteLine($"CREATE ROLE IF NOT EXISTS {UnmaskRole};");
            writer.WriteLine($"GRANT CREATE MASKING POLICY ON SCHEMA PUBLIC TO ROLE {UnmaskRole};");
            writer.WriteLine();

            foreach (var policy in policies.Values)
            {
                string printed = prettyPrinterService.PrettyPrintCode(policy);
                writer.WriteLine(printed);
                writer.WriteLine();
            }

            return writer.ToString();
        }

        private void WriteFile(string directory, string content)
        {
            string filePath = fileSystem.Path.Combine(directory, FileName);
            // CreateDirectory does nothing when the directory exists, and it is needed because
            // WriteAllText fails on a missing directory; WriteAllText then replaces any existing
            // file.
            fileSystem.Directory.CreateDirectory(directory);
            fileSystem.File.WriteAllText(filePath, content);

        }
    }
}
