/*
 * Formats per-file progress messages and sends them to one progress descriptor. It remembers the
 * last file, so later calls can update the token count alone.
 */
using Miberia.Common.Utils.Progress;

namespace Snowflake.Assessment.GenericScanner.Common.Utils
{
  public class ProgressDescriptorBuilder
  {
    private readonly SingleProgressDescriptor progressDescriptor;

    private FileDescriptor fileDescriptor;

    public ProgressDescriptorBuilder(SingleProgressDescriptor progressDescriptor)
    {
      this.progressDescriptor = progressDescriptor;
    }

    public void ReportFileProgress(FileDescriptor file = null, long analyzedTokens = 0)
    {
      // The first call must pass a file; otherwise fileDescriptor stays null and the next line
      // throws.
      if (file != null) fileDescriptor = file;
      var largeFileMessage = fileDescriptor.Size > Constants.LargeFileSize
        ? $" large file ({fileDescriptor.Size / 1024 / 1024}mb)"
        : string.Empty;
      // Token counts are shown only above LargeFileSize (41,943,040 bytes), and only when they are
      // positive.
      var analyzedTokenMessage = fileDescriptor.Size > Constants.LargeFileSize && analyzedTokens > 0
        ? $"\n {analyzedTokens} tokens analyzed"
        : string.Empty;
      progressDescriptor.UpdateState($"Processing{largeFileMessage}: {fileDescriptor.DisplayPath} {analyzedTokenMessage}");
    }
  }
}
