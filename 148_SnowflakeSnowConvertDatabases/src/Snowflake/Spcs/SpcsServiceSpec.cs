/*
 * Holds one container's settings for an SPCS service and writes them out as a YAML spec by hand.
 * ToYaml writes the name, image, env, resource requests and secrets. AppendVolumes then adds
 * volume mounts inside the container and stage volumes at spec level. Only stage names are quoted;
 * every other value is written as is.
 */
using System.Text;

namespace Snowflake.SnowConvert.Databases.Snowflake.Spcs;

public sealed class SpcsServiceSpec
{
    /// <summary>
    /// YAML key names for the spec, several of which ToYaml and AppendVolumes write.
    /// </summary>
    internal static class Keys
    {
        public const string Spec = "spec";
        public const string Containers = "containers";
        public const string Env = "env";
        public const string Secrets = "secrets";
        public const string SnowflakeSecret = "snowflakeSecret";
        public const string DirectoryPath = "directoryPath";
        public const string EnvVarName = "envVarName";
        public const string SecretKeyRef = "secretKeyRef";
        public const string VolumeMounts = "volumeMounts";
        public const string Volumes = "volumes";
        public const string MountPath = "mountPath";
        public const string Source = "source";
        public const string StageSource = "stage";
        public const string StageConfig = "stageConfig";
    }

    public required string ContainerName { get; init; }

    public required string Image { get; init; }

    public IReadOnlyList<KeyValuePair<string, string>> Env { get; init; } = [];

    /// <summary>
    /// These request defaults apply when the initializer does not set them.
    /// </summary>
    public string RequestsMemory { get; init; } = "2Gi";

    public string RequestsCpu { get; init; } = "0.1";

    public IReadOnlyList<SpcsSecretMount> Secrets { get; init; } = [];

    public IReadOnlyList<SpcsStageVolume> Volumes { get; init; } = [];

    /// <summary>
    /// Indentation carries the structure. The single container is a list item at four spaces and
    /// its fields sit at six, so any new container field needs six spaces to stay inside the
    /// container.
    /// </summary>
    public string ToYaml()
    {
        var sb = new StringBuilder();
        sb.Append("spec:\n");
        sb.Append("  containers:\n");
        sb.Append($"    - name: {ContainerName}\n");
        sb.Append($"      image: {Image}\n");
        // The env key is written even when Env is empty, and each pair adds one "key: value" line
        // in list order.
        sb.Append("      env:\n");
        foreach (var env in Env)
        {
            sb.Append($"        {env.Key}: {env.Value}\n");
        }
        sb.Append("      resources:\n");
        sb.Append("        requests:\n");
        sb.Append($"          memory: {RequestsMemory}\n");
        sb.Append($"          cpu: {RequestsCpu}\n");
        if (Secrets.Count > 0)
        {
            sb.Append("      secrets:\n");
            foreach (var secret in Secrets)
            {
                sb.Append($"        - {Keys.SnowflakeSecret}: {secret.SnowflakeSecret}\n");
                // A non-empty DirectoryPath is written on its own. Otherwise EnvVarName and
                // SecretKeyRef are written, even when they are null or empty.
                if (!string.IsNullOrEmpty(secret.DirectoryPath))
                {
                    sb.Append($"          {Keys.DirectoryPath}: {secret.DirectoryPath}\n");
                }
                else
                {
                    sb.Append($"          {Keys.EnvVarName}: {secret.EnvVarName}\n");
                    sb.Append($"          {Keys.SecretKeyRef}: {secret.SecretKeyRef}\n");
                }
            }
        }
        // This call must come after the secrets block, because volumeMounts continues the
        // container's fields and volumes then returns to spec level.
        AppendVolumes(sb);

        return sb.ToString();
    }

    private void AppendVolumes(StringBuilder sb)
    {
        if (Volumes.Count == 0)
        {
            return;
        }

        sb.Append("      volumeMounts:\n");
        foreach (var volume in Volumes)
        {
            sb.Append($"        - name: {volume.Name}\n");
            sb.Append($"          {Keys.MountPath}: {volume.MountPath}\n");
        }

        // Each volume's Name ties its mount above to this stage entry, so both loops write the
        // same names in the same order.
        sb.Append($"  {Keys.Volumes}:\n");
        foreach (var volume in Volumes)
        {
            sb.Append($"    - name: {volume.Name}\n");
            sb.Append($"      {Keys.Source}: {Keys.StageSource}\n");
            sb.Append($"      {Keys.StageConfig}:\n");
            // Backslashes are escaped before quotes so the added backslashes are not doubled
            // again. A stage named a"b is written as "a\"b".
            var stage = volume.Stage.Replace("\\", "\\\\").Replace("\"", "\\\"");
            sb.Append($"        name: \"{stage}\"\n");
        }
    }
}
