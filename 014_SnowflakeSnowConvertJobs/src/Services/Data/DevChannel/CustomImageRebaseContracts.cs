using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

/// <summary>
/// A chain: pinned image (prefix), the given tarball (middle), and the
/// sanctioned app-layer full-copy image (suffix).
/// </summary>
/// <param name="PrefixSourceImage">
/// Source ref of the pinned image — built <c>FROM</c> the offline-image catalog image,
/// operator-loaded (<c>--source-image</c>) or resolved from such internals.
/// </param>
/// <param name="MiddleSourceTarball">
/// Tarball file path of a middle SHA. Internally streamed as <c>oci-archive:&lt;file&gt;</c> (no network).
/// </param>
/// <param name="CatalogSuffixImage">
/// Immutable catalog ref of the operator-<em>chosen</em> app layer, pinned by digest
/// (<c>@sha256:…</c>). A <c>FROM</c>, so the
/// app layer's <c>/app</c> replaces the target's — the chosen app overrides the
/// rebased one. The chain's FINAL stage; its repo must carry the full SCAI
/// assembler manifests. The remote pin applies to BOTH resumable runs and fresh
/// installs (<c>scai data {name} install --dev</c>), so this layer is the one
/// operators aim at to land on a docker.io operations-data image.
/// </param>
/// <param name="RegistryToken">Registry username[:password] retained as a field; never logged.</param>
/// <param name="Destination">Ref for the rebased image (e.g. <c>localhost:8789/my-name@sha256:…</c>).</param>
public sealed record CustomImageRebaseRequest(
    string PrefixSourceImage,
    string MiddleSourceTarball,
    string CatalogSuffixImage,
    string? RegistryToken,
    string Destination);

/// <summary>
/// Only Rebased sets RebasedRef, and Failed carries the Failure error.
/// </summary>
public enum CustomImageRebaseOutcome
{
    Rebased,
    AlreadyOnTarget,
    /// <summary>Not built <c>FROM</c> the offline image — user-provided, never rebased.</summary>
    NotBuiltOnPinnedImage,
    Failed,
}

/// <summary>
/// RebasedRef and Failure default to null, so a result built from an outcome alone reports neither
/// a ref nor an error.
/// </summary>
public sealed record CustomImageRebaseResult(
    CustomImageRebaseOutcome Outcome,
    string? RebasedRef = null,
    Error? Failure = null);

/// <summary>Rebases a user-CS's base image onto the pinned dev-channel image (<c>docker buildx imagetools</c>).</summary>
public interface ICustomImageRebaser
{
    /// <summary>
    /// Returns an outcome instead of throwing for images that are not rebasable or are already on
    /// the target.
    /// </summary>
    Task<CustomImageRebaseResult> RebaseAsync(CustomImageRebaseRequest request, CancellationToken cancellationToken = default);
}
