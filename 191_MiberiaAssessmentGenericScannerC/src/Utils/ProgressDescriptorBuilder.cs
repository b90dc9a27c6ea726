/*
 * Builds progress messages for the file being processed, and remembers the last file so later
 * calls can report token counts without passing it again.
 */
using Miberia.Common.Utils.Progress;

namespace Miberia.Assessment.GenericScanner.Common.Utils
{
    public class ProgressDescriptorBuilder
    {

        private readonly SingleProgressDescriptor progressDescriptor;
        private FileDescriptor fileDescriptor;

        public ProgressDescriptorBuilder(SingleProgressDescriptor progressDescriptor) => this.progressDescriptor = progressDescriptor;

        /// <summary>
        /// The first call must pass a file, since the remembered file starts out null. Above 40mb,
        /// a 50mb file adds " large file (50mb)" to the message, along with any positive token
        /// count.
        /// </summary>
        public void ReportFileProgress(FileDescriptor file = null, long analyzedTokens = 0)
        {
            if (file != null)
            {
                fileDescriptor = file;
            }
            string massiveFileMessage = fileDescriptor.Size > Constants.LargeFileSize ? $" large file ({fileDescriptor.Size / 1024 / 1024}mb)" : string.Empty;
            string totalTokensParsed = fileDescriptor.Size > Constants.LargeFileSize  && analyzedTokens > 0 ? $"\n {analyzedTokens} tokens analyzed"  : string.Empty;
            progressDescriptor.UpdateState($"Processing{massiveFileMessage}: {fileDescriptor.DisplayPath} {totalTokensParsed}");
        }
    }
}
