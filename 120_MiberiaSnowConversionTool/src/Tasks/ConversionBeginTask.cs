/*
 * Runs the parsing stage: each workspace item is handed to the current task, and the parse errors
 * it reports are written to the log. Before processing, the repository is exported into the
 * container so that later parts can import it. After processing, a resumed session (one with a
 * non-empty "ResumeRepository" export) first resumes the source language's symbol table and then
 * tries to restore the lineage checkpoint. That second step always exports a
 * "LineageCheckpointLoaded" flag, which EtlLineage reads to decide whether to run.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Tasks;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.ConversionTool.Tasks
{
    [ExcludeFromCodeCoverage]
    [SnowConvertTask("Parsing")]
    public partial class ConversionBeginTask : SnowWorkspaceTask
    {
        protected override TaskKind TaskKind => TaskKind.Parsing;

        protected override string InitRepositoryDirectory()
        {
            // The two retention settings are appended after a semicolon, so the base directory
            // value is extended as a semicolon-separated setting string.
            return base.InitRepositoryDirectory() + ";LoadedItemRetention=0;StoredItemRetention=0";
        }

        protected override Task<bool> BeforeProcessingAsync()
        {
            // This export comes before base processing so that parts composed during processing
            // can import the repository.
            this.Container.ComposeExportedValue(Repository.Value);
            return base.BeforeProcessingAsync();
        }

        protected override async Task<bool> AfterProcessingAsync()
        {
            var executionResult = await base.AfterProcessingAsync();

            // Without a non-empty resume value, nothing is resumed and this task exports no
            // "LineageCheckpointLoaded" flag.
            if (!string.IsNullOrEmpty(this.Container.GetExportedValueOrDefault<string>("ResumeRepository")))
            {
                var sourceLanguage = this.Container.GetExportedValue<SourceLanguage>();
                // The symbol table is found by a contract name equal to the source language's
                // ToString, so an implementation must be exported under that exact name.
                var sqlSymbolTable = this.Container.GetExportedValue<Miberia.AnsiSql.SymbolTable.Interfaces.ISqlSymbolTable>(sourceLanguage.ToString());

                sqlSymbolTable.Resume();

                // Restore the lineage checkpoint now that the symbol table has resumed the prior state.
                TryRestoreLineageCheckpoint();
            }

            return executionResult;
        }

        /// <summary>
        /// Checkpoint states are restored only when the object reference checkpoint was restored
        /// first. The flag is exported on both paths, with false when no reference repository is
        /// composed.
        /// </summary>
        private void TryRestoreLineageCheckpoint()
        {
            var consumedRepository = this.Container.GetExportedValueOrDefault<IObjectReferenceRepository>();
            if (consumedRepository == null)
            {
                // No checkpoint repository wired up — lineage will run from scratch.
                this.Container.ComposeExportedValue<bool>("LineageCheckpointLoaded", false);
                return;
            }
            bool restored = LineageObjectReferenceCheckpoint.TryRestore(Repository.Value, consumedRepository);
            if (restored)
            {
                var checkpointStates = this.Container
                    .GetExportedValues<ILineageCheckpointState>();
                LineageCheckpoint.Restore(Repository.Value, checkpointStates);
            }
            this.Container.ComposeExportedValue<bool>("LineageCheckpointLoaded", restored);
        }

        protected override bool HandleException(object sender, Exception exception, bool isFirstChance)
        {
            // Exception handling is delegated to the current task; with no current task the
            // exception counts as unhandled (false).
            bool result = CurrentTask?.HandleException(exception) ?? false;

            return result;
        }

        /// <summary>
        /// The lock is static, so it is shared by every instance. It keeps the summary line and the
        /// per-error lines for one file together when items are processed concurrently.
        /// </summary>
        static object lockObj = new();

        /// <summary>
        /// With no current task, the item passes through unchanged. Errors are reported only when
        /// Execute returns true, but the builder is returned in both cases.
        /// </summary>
        protected override Task<RepositoryItemBuilder> UpdateItemAsync(ContainerTask.Row itemRow, IAstSource item)
        {
            var astSource = (AstSource)item;
            if (CurrentTask == null) {
                return Task.FromResult((RepositoryItemBuilder)astSource.ToBuilder());
            }

            if(CurrentTask.Execute(astSource, out var builder))
            {
                IEnumerable<Zenletia.Common.Tools.Parser.ParseError> errorsWithoutInconsistencies;
                int numberOfErrors;
                // The grammar follows the count: 1 gives "There is 1 parsing error", and 3 gives
                // "There are 3 parsing errors".
                if (!astSource.Errors.IsDefaultOrEmpty && GetErrorsWithoutInconsistencies(astSource.Errors, out errorsWithoutInconsistencies, out numberOfErrors))
                {
                    string verb = numberOfErrors == 1 ? "is" : "are";
                    string pluralWord = numberOfErrors == 1 ? "error" : "errors";
                    lock (lockObj)
                    {
                        // Per-error lines use only the file name, while the summary line uses the
                        // full item name.
                        string inputFileName = Path.GetFileName(item.GetItemName());
                        Logger.LogError($"There {verb} {numberOfErrors} parsing {pluralWord} in the file {item.GetItemName()}");
                        foreach (var error in errorsWithoutInconsistencies)
                        {
                            RegisterParsingError(error, inputFileName);
                        }
                    }
                }

                return Task.FromResult((RepositoryItemBuilder)builder);
            }

            return Task.FromResult((RepositoryItemBuilder)builder);
        }

        private void RegisterParsingError(Zenletia.Common.Tools.Parser.ParseError error, string fileName)
        {
            // Only the first message entry is logged, in the form "name(line, column): message".
            Logger.LogError($"{fileName}({error.Line}, {error.Column}): {error.Message[0]} ");
        }
    }
}
