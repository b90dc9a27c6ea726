using System.IO.Abstractions;
using Zenletia.Common.AST;
using static Miberia.Common.Tasks.EFCustomTask;
using Snowflake.SnowConvert.SparkCommon.Logging.FileId;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Tasks
{
    /// <summary>
    /// Base of the conversion begin task: records per file whether it parsed.
    /// </summary>
    public abstract class ConversionBeginTaskBase : ItemsTaskBase
    {
        [TaskParam(Required = true)]
        protected IFileIdStorage fileIdStorage;

        // Made here (as 069's ConversionBeginTask does) for the later tasks that take it.
        [TaskParam(Required = true)]
        private System.Lazy<Zenletia.Common.Tools.Transform.TransformationVisitors> transformationVisitors;

        protected System.Lazy<Zenletia.Common.Tools.Transform.TransformationVisitors> InitTransformationVisitors()
            => new(() => new Zenletia.Common.Tools.Transform.TransformationVisitors(Container));

        protected readonly IFileSystem fileSystem;

        protected ConversionBeginTaskBase(IFileSystem fileSystem) : base("Conversion begin", false)
        {
            this.fileSystem = fileSystem;
        }

        protected abstract FilenameExtensionsBase GetFileNameExtensionHandler();

        // The files the symbol table loader parses: the accepted ones are recorded (as 069's ConversionBeginTask does).
        [TaskParam(Required = true)]
        private System.Collections.Generic.ICollection<string> filesToProcess;

        // A Databricks source notebook is converted through its working copy, so the source itself is skipped (as in 069's ConversionBeginTask).
        [TaskParam(Required = true)]
        private System.Collections.Generic.ISet<string> filesToIgnore;

        protected bool ShouldProcessThisFile(string fileName)
        {
            if (filesToIgnore.Contains(fileName))
                return false;
            if (!GetFileNameExtensionHandler().IsFullSupportedExtension(fileSystem.Path.GetExtension(fileName)))
                return false;
            lock (filesToProcess)
                filesToProcess.Add(fileName);
            return true;
        }

        protected static bool HasParsingErrors(IAstSource item) => item.Errors.Count > 0;
    }
}
