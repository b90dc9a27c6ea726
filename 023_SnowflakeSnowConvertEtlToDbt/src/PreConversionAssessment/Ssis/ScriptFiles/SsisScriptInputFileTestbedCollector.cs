/*
 * Collects testbed script input file entries for each visited control flow executable that has a
 * script source, provided a mining store is available. The script is read once, and that same read
 * result is passed to both the plain file builder and the workbook builder. Their entries are
 * concatenated, and any non-empty result is appended to the mining store record of the parent
 * file.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.ScriptFiles
{
    [Export("EtlPreConversionAssessment", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public sealed class SsisScriptInputFileTestbedCollector : EtlPreConversionAssessmentDelegate<
        DtsxControlFlowExecutable,
        SsisPreConversionAssessmentContext>
    {
        private readonly ITestbedMiningStore miningStore;
        private readonly ISsisScriptTreeSource scripts;
        private readonly ISsisScriptReader reader;
        private readonly ISsisScriptInputFileBuilder files;
        private readonly ISsisScriptWorkbookInputFileBuilder workbooks;

        [ImportingConstructor]
        public SsisScriptInputFileTestbedCollector(
            [Import(AllowDefault = true)] ITestbedMiningStore miningStore,
            ISsisScriptTreeSource scripts,
            ISsisScriptReader reader,
            ISsisScriptInputFileBuilder files,
            ISsisScriptWorkbookInputFileBuilder workbooks)
        {
            this.miningStore = miningStore;
            this.scripts = scripts;
            this.reader = reader;
            this.files = files;
            this.workbooks = workbooks;
        }

        protected override void Visit(DtsxControlFlowExecutable node, SsisPreConversionAssessmentContext ctx)
        {
            // The mining store is imported with AllowDefault, so it may be null; in that case, or
            // when the node has no script source, the visit does nothing.
            if (miningStore is null || scripts.Of(node) is not { } source)
            {
                return;
            }

            var read = reader.Read(source);
            var entries = files.Build(node, read, source, ctx)
                          .Concat(workbooks.Build(node, read, source, ctx))
                          .ToList();
            // Returning here avoids calling GetOrAdd, so no record is created for a file that
            // yields no entries.
            if (entries.Count == 0)
            {
                return;
            }

            // Records are keyed by the parent file path, so entries from several executables in
            // the same package accumulate in one record.
            var record = miningStore.GetOrAdd(ctx.ParentFilePath);
            foreach (var entry in entries)
            {
                record.ScriptInputFiles.Add(entry);
            }
        }
    }
}
