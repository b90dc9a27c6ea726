using System;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Idempotent;

namespace Miberia.Snow.Common.Tasks.Transformation.Idempotent
{
    /// <summary>
    /// Skips a file when its current on-disk checksum no longer equals the checksum recorded
    /// on its prior <see cref="ConversionSnapshotEntry"/>. This is the
    /// "user hand-edited an already-converted file" guard: an entry exists, but the bytes the
    /// migration wrote previously have since changed.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Lenient when the on-disk file is missing and when the snapshot entry has no
    /// recorded checksum.
    /// </para>
    /// </remarks>
    [Export(typeof(IFileSkipRule))]
    public sealed class ChecksumMismatchSkipRule : IFileSkipRule
    {
        private readonly IFileChecksumComputer checksumComputer;

        /// <summary>
        /// Constructor used by MEF for dependency injection.
        /// </summary>
        ///
        /// <param name="checksumComputer">   The checksum computer used to recompute the
        ///                                   file digest for comparison against the prior entry.</param>
        [ImportingConstructor]
        public ChecksumMismatchSkipRule(IFileChecksumComputer checksumComputer)
        {
            this.checksumComputer = checksumComputer;
        }

        /// <summary> Compares the recorded checksum against the file's current on-disk digest. </summary>
        ///
        /// <param name="entry">                 Snapshot entry for the source file.</param>
        /// <param name="absoluteConvertedPath"> Absolute path to where the source file was written
        ///                                      on the prior run.</param>
        ///
        /// <returns> Skip if checksums disagree, Allow otherwise. </returns>
        ///
        public SkipDecision Evaluate(ConversionSnapshotEntry entry, string absoluteConvertedPath)
        {
            if (string.IsNullOrEmpty(entry.StoredChecksum))
            {
                return SkipDecision.Allow;
            }

            var currentChecksum = checksumComputer.ComputeOrNull(absoluteConvertedPath);

            // The checksum computer returns null for a missing file, which is not skipped here.
            if (currentChecksum == null)
            {
                return SkipDecision.Allow;
            }

            return !string.Equals(currentChecksum, entry.StoredChecksum, StringComparison.OrdinalIgnoreCase)
                ? SkipDecision.SkipBecause(SkipReason.ManualEdit)
                : SkipDecision.Allow;
        }
    }
}
