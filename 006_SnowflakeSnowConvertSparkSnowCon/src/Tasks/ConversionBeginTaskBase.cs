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

        protected readonly IFileSystem fileSystem;

        protected ConversionBeginTaskBase(IFileSystem fileSystem) : base("Conversion begin", false)
        {
            this.fileSystem = fileSystem;
        }

        protected abstract FilenameExtensionsBase GetFileNameExtensionHandler();

        protected bool ShouldProcessThisFile(string fileName) =>
            GetFileNameExtensionHandler().IsFullSupportedExtension(fileSystem.Path.GetExtension(fileName));

        protected static bool HasParsingErrors(IAstSource item) => item.Errors.Count > 0;
    }
}
