/*
 * Holds one mutable origin kind, target kind and target language, set together by Update and reset
 * by Clean, which the Is and To overloads compare against so callers can branch on the current
 * conversion direction.
 */
namespace Miberia.Snow.Common.ProceduralScope
{
    /// <summary>
    /// Tracks the active procedural conversion direction for one converter run.
    /// </summary>
    public class ProceduralContext : IProceduralContext
    {
        /// <summary>
        /// Both kinds start as None, so before any Update an Is or To check for any other kind is
        /// false.
        /// </summary>
        private ProceduralObjectKind OriginObjectKind { get; set; } = ProceduralObjectKind.None;
        private ProceduralObjectKind TargetObjectKind { get; set; } = ProceduralObjectKind.None;

        /// <summary>
        /// Starts at the enum default, so To(language) can already be true for that default value
        /// before any Update.
        /// </summary>
        private Constants.TargetLanguages TargetLanguage { get; set; }

        /// <inheritdoc />
        public bool Is(ProceduralObjectKind originKind)
        {
            return OriginObjectKind == originKind;
        }

        /// <inheritdoc />
        public bool Is(ProceduralObjectKind originKind, Constants.TargetLanguages language)
        {
            // Both must match: after Update(X, Y, L), Is(X, L) is true but Is(X, M) is false for
            // any other language M.
            return OriginObjectKind == originKind && TargetLanguage == language;
        }

        /// <inheritdoc />
        public bool Is(ProceduralObjectKind originKind, ProceduralObjectKind targetKind, Constants.TargetLanguages language)
        {
            return OriginObjectKind == originKind && TargetObjectKind == targetKind && TargetLanguage == language;
        }

        /// <inheritdoc />
        public bool To(ProceduralObjectKind targetKind, Constants.TargetLanguages language)
        {
            // Ignores the origin kind, unlike the Is overloads.
            return TargetObjectKind == targetKind && TargetLanguage == language;
        }

        /// <inheritdoc />
        public bool To(Constants.TargetLanguages language)
        {
            return TargetLanguage == language;
        }

        /// <inheritdoc />
        public void Update(ProceduralObjectKind originKind, ProceduralObjectKind targetKind, Constants.TargetLanguages language)
        {
            // All three are overwritten together, so no part of an earlier direction survives.
            this.OriginObjectKind = originKind;
            this.TargetObjectKind = targetKind;
            this.TargetLanguage = language;
        }

        /// <inheritdoc />
        public void Clean()
        {
            this.OriginObjectKind = ProceduralObjectKind.None;
            this.TargetObjectKind = ProceduralObjectKind.None;
            this.TargetLanguage = default;
        }
    }
}
