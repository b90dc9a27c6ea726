/*
 * Records the current file in the usages inventory storage as a Python text code file, with its
 * size read from disk. It is called as an extension on the context and does nothing when no usable
 * file name is set.
 */
using Miberia.Common.Contracts.AssessmentModel.Enums;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using System.IO;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.Utils;

internal static class CodeFileInfoCollectorUtils
{
    internal static void CollectCodeFileInfo(this IPySclCollectorContext ctx)
    {
        var currentFileName = ctx.CurrentFileName;
        // Both cases return before FileInfo is built, since its Length throws when the path names
        // no existing file.
        if (string.IsNullOrEmpty(currentFileName) || currentFileName.Equals("current filename source is empty"))
        {
            return;
        }

        var usagesInventoryFileItem = GetUsagesInventoryFileItem(ctx, currentFileName);
        ctx.SparkUsagesInventoryStorage.AddItemFile(usagesInventoryFileItem);
    }

    private static UsagesInventoryFileItem GetUsagesInventoryFileItem(IContext ctx, string currentFileName)
    {
        var fileInfo = new FileInfo(currentFileName);
        var fileSize = fileInfo.Length;

        // FilePath takes the context's current file id, not the disk path used above to measure
        // the size.
        return new UsagesInventoryFileItem
        {
            FilePath = ctx.GetCurrentFileId(),
            Technology = "Python",
            FileKind = FileKind.CODE,
            BinaryKind = FileBinaryKind.TEXT_FILE,
            Bytes = (int)fileSize,
        };
    }
}
