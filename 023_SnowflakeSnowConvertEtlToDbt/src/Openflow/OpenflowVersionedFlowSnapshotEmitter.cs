/*
 * Builds a disabled Openflow (NiFi) flow snapshot that copies a migration's resolved source files
 * from one S3, Azure Blob Storage or Google Cloud Storage bucket into a Snowflake internal stage.
 * Build filters and sorts the manifest's resolved sources and builds one root group holding a
 * storage-credentials service and a Snowflake connection service. It adds one child group per
 * landing container, where a list, an attribute-capture, a fetch and a stage-put processor run in
 * a chain. Every identifier is a name-based UUID derived from fixed identity strings, so emitting
 * the same manifest twice yields identical JSON. Serialize then writes the snapshot.
 */
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using Snowflake.SnowConvert.EtlToDbt.Ingestion;

namespace Snowflake.SnowConvert.EtlToDbt.Openflow;

internal static class OpenflowVersionedFlowSnapshotEmitter
{
    /// <summary>
    /// Three file-name constants, one per storage backend; the Azure and GCS names differ from the
    /// S3 name only by a parenthesised suffix.
    /// </summary>
    internal const string FlowFileName = "SnowConvert ETL Landing.json";
    internal const string AzureFlowFileName = "SnowConvert ETL Landing (Azure).json";
    internal const string GcsFlowFileName = "SnowConvert ETL Landing (GCS).json";
    internal const string OpenflowDirectoryName = "openflow";
    /// <summary>
    /// Every bundle made through Bundle carries this single version string, for Apache NiFi and
    /// Snowflake runtime artifacts alike.
    /// </summary>
    private const string BundleVersion = "2026.8.11.10";
    /// <summary>
    /// Seed for all generated identifiers. Build appends "-azure" or "-gcs" for the root objects of
    /// non-S3 flows, while container groups combine it, unsuffixed, with the backend name and
    /// prefix.
    /// </summary>
    private const string RootIdentity = "snowconvert-openflow-land-flow";
    /// <summary>
    /// Used as the parameter-context name on the root group and on every container group, and as
    /// the key of the single entry in the snapshot's parameter-context map, so all three uses must
    /// stay equal.
    /// </summary>
    private const string ParameterContextName = "SnowConvert file landing";
    /// <summary>
    /// Flowfile attribute written by the UpdateAttribute step and read by the fetch and put
    /// processors; it also marks the one property whose descriptor gets its final flag set in
    /// Descriptors.
    /// </summary>
    private const string ObjectKeyAttribute = "landing.key";
    /// <summary>
    /// Namespace for every version-5 identifier made by Id; changing it changes every generated id
    /// in every emitted flow.
    /// </summary>
    private static readonly Guid IdentifierNamespace = new("37be2e6e-934f-5c98-a5d2-40b83025bf89");
    /// <summary>
    /// JsonIgnoreCondition.Never keeps null-valued members in the output, so properties set to null
    /// still appear explicitly in the JSON.
    /// </summary>
    private static readonly JsonSerializerOptions SerializerOptions = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        WriteIndented = true,
        DefaultIgnoreCondition = JsonIgnoreCondition.Never
    };
    /// <summary>
    /// Snowflake connection parameters shared by all backends; Build merges them with the backend's
    /// SOURCE_* names before sorting.
    /// </summary>
    private static readonly string[] SnowflakeParameterNames =
    [
        "SNOWFLAKE_ACCOUNT",
        "SNOWFLAKE_AUTHENTICATION_STRATEGY",
        "SNOWFLAKE_DATABASE",
        "SNOWFLAKE_ROLE",
        "SNOWFLAKE_SCHEMA",
        "SNOWFLAKE_USER",
        "SNOWFLAKE_WAREHOUSE"
    ];

    /// <summary>
    /// S3 entry point; like the Azure and GCS variants, it returns null when the manifest has no
    /// resolved source.
    /// </summary>
    internal static OpenflowVersionedFlowSnapshot? Build(IngestionManifest manifest)
    {
        return Build(manifest, OpenflowStorageBackend.S3);
    }

    internal static OpenflowVersionedFlowSnapshot? BuildAzure(IngestionManifest manifest)
    {
        return Build(manifest, OpenflowStorageBackend.AzureBlobStorage);
    }

    internal static OpenflowVersionedFlowSnapshot? BuildGcs(IngestionManifest manifest)
    {
        return Build(manifest, OpenflowStorageBackend.GoogleCloudStorage);
    }

    /// <summary>
    /// Shared builder for all three backends: validates the manifest, keeps only resolved sources,
    /// derives stable ids, then assembles the root group and the snapshot around it.
    /// </summary>
    private static OpenflowVersionedFlowSnapshot? Build(IngestionManifest manifest, OpenflowStorageBackend backend)
    {
        // Validation runs first, before any source is filtered or counted, so it applies even to a
        // manifest that ends up producing no snapshot.
        IngestionManifestValidator.Validate(manifest);
        // Ordinal ordering by Id makes container order, and so the grid positions assigned by
        // index, independent of the order of sources in the manifest.
        var resolved = manifest.Sources
            .Where(source => source.ResolutionState == IngestionResolutionState.Resolved)
            .OrderBy(source => source.Id, StringComparer.Ordinal)
            .ToList();
        // With no resolved source no flow is emitted at all; callers receive null rather than an
        // empty group.
        if (resolved.Count == 0)
        {
            return null;
        }

        string backendIdentity;
        // An enum value outside the three known backends throws here, before any identifier is
        // derived.
        switch (backend)
        {
            case OpenflowStorageBackend.S3:
                backendIdentity = "s3";
                break;
            case OpenflowStorageBackend.AzureBlobStorage:
                backendIdentity = "azure";
                break;
            case OpenflowStorageBackend.GoogleCloudStorage:
                backendIdentity = "gcs";
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(backend), backend, null);
        }

        // S3 keeps the bare root identity while the others are suffixed, e.g.
        // "snowconvert-openflow-land-flow-gcs", so root group, service and snapshot ids differ per
        // backend.
        var rootIdentity = backend == OpenflowStorageBackend.S3
            ? RootIdentity
            : $"{RootIdentity}-{backendIdentity}";
        var groupId = Id(rootIdentity, "group");
        var snowflakeServiceId = Id(rootIdentity, "snowflake-service");
        // The role embeds the backend, e.g. "azure-credentials", so the credentials service id
        // differs even apart from the root identity.
        var credentialsId = Id(rootIdentity, $"{backendIdentity}-credentials");
        // Ordinal sort puts every SNOWFLAKE_* name before SOURCE_* ('N' sorts before 'O'). For S3
        // this gives the seven Snowflake names followed by SOURCE_BUCKET, SOURCE_ENDPOINT,
        // SOURCE_REGION, ten in all; Azure has nine and GCS eight.
        var parameterNames = MigrationParameterNames(backend)
            .Concat(SnowflakeParameterNames)
            .Distinct(StringComparer.Ordinal)
            .OrderBy(name => name, StringComparer.Ordinal)
            .ToList();

        // The root group sits at 0,0 and owns both controller services; each child group refers to
        // them by the ids computed above, and the index passed to BuildContainerGroup sets the
        // child's grid position.
        var group = EmptyGroup(groupId, "SnowConvert ETL Landing", 0, 0) with
        {
            ParameterContextName = ParameterContextName,
            ControllerServices =
            [
                BuildStorageCredentialsService(backend, groupId, credentialsId),
                BuildSnowflakeService(groupId, snowflakeServiceId)
            ],
            ProcessGroups = OpenflowFlowLayout.Containers(resolved)
                .Select((container, index) => BuildContainerGroup(container, manifest.Stage, snowflakeServiceId, credentialsId, index, backend))
                .ToList()
        };

        // The snapshot metadata id comes from the same root identity, and the single parameter
        // context lists every name from parameterNames with a description chosen by
        // ParameterDescription.
        return new OpenflowVersionedFlowSnapshot(
            new SortedDictionary<string, object?>(StringComparer.Ordinal),
            new OpenflowFlowMetadata(0, "Land the migration's source files in the SnowConvert Snowflake internal stage.", Id(rootIdentity, "snapshot"), 0, "SnowConvert ETL Landing", 0),
            group,
            "1.0",
            false,
            new SortedDictionary<string, object?>(StringComparer.Ordinal),
            new SortedDictionary<string, OpenflowParameterContext>(StringComparer.Ordinal)
            {
                [ParameterContextName] = new(
                    "PARAMETER_CONTEXT",
                    "Customer-supplied source bucket and Snowflake runtime settings. No credentials are generated.",
                    [],
                    ParameterContextName,
                    parameterNames.Select(name => new OpenflowParameter(ParameterDescription(name), name, false, false, null)).ToList())
            });
    }

    /// <summary>
    /// Camel-case names, indentation and ordinal-sorted dictionaries give stable text for an
    /// unchanged snapshot.
    /// </summary>
    internal static string Serialize(OpenflowVersionedFlowSnapshot snapshot) => JsonSerializer.Serialize(snapshot, SerializerOptions);

    /// <summary>
    /// Yields the SOURCE_* parameters each backend references: S3 yields bucket, region and
    /// endpoint; Azure yields bucket and endpoint, where the endpoint is used only by the
    /// credentials service's Endpoint Suffix; GCS yields only the bucket.
    /// </summary>
    private static IEnumerable<string> MigrationParameterNames(OpenflowStorageBackend backend)
    {
        yield return "SOURCE_BUCKET";
        if (backend == OpenflowStorageBackend.S3)
        {
            // Only the AWS S3 processors take a region parameter.
            yield return "SOURCE_REGION";
        }

        // Google Cloud Storage takes no optional endpoint.
        if (backend == OpenflowStorageBackend.S3 || backend == OpenflowStorageBackend.AzureBlobStorage)
        {
            yield return "SOURCE_ENDPOINT";
        }
    }

    /// <summary>
    /// Builds one child group that lists the objects under the container's prefix, copies each
    /// object's key into the landing.key attribute, fetches the object and puts it into the named
    /// stage landing_stage under the same relative path.
    /// </summary>
    private static OpenflowProcessGroup BuildContainerGroup(OpenflowLandContainer container, IngestionStage stage, string snowflakeServiceId, string credentialsId, int index, OpenflowStorageBackend backend)
    {
        var isAzure = backend == OpenflowStorageBackend.AzureBlobStorage;
        var isGcs = backend == OpenflowStorageBackend.GoogleCloudStorage;
        // Uses the enum name (for example "AzureBlobStorage") rather than the short backend
        // identity, so the same prefix yields different ids per backend. Two containers sharing a
        // prefix would collide.
        var containerIdentity = $"{RootIdentity}|{backend}|{container.Prefix}";
        var groupId = Id(containerIdentity, "group");

        // The listing processor and the object-key attribute both depend on the storage backend.
        string backendIdentity = isAzure ? "azure" : isGcs ? "gcs" : "s3";
        // Processor ids differ by role string; the list and fetch roles include the backend
        // identity, e.g. "list-s3" or "fetch-gcs".
        var listProcessorId = Id(containerIdentity, "list-" + backendIdentity);
        var captureProcessorId = Id(containerIdentity, "capture-key");
        var fetchProcessorId = Id(containerIdentity, "fetch-" + backendIdentity);
        var putProcessorId = Id(containerIdentity, "put-stage");
        // Evaluates to "${landing.key}". The put step's File Prefix becomes
        // "${landing.key:substringBeforeLast('/')}/" and its File Name
        // "${landing.key:substringAfterLast('/')}", so a key "orders/daily/a.csv" lands as prefix
        // "orders/daily/" with name "a.csv".
        const string objectKey = "${" + ObjectKeyAttribute + "}";
        // The attribute that holds the object key after listing differs per backend;
        // UpdateAttribute copies it into landing.key so fetch and put can use one attribute name.
        var objectKeyAttribute = isAzure
            ? "${azure.blobname}"
            : isGcs
                ? "${gcs.key}"
                : "${filename}";

        // The group's position on the canvas comes from its index in the sorted container list.
        var position = OpenflowFlowLayout.Grid(index);
        // Both switches repeat the backend check, so an unknown backend throws before any
        // processor list is built.
        var listProcessor = backend switch
        {
            OpenflowStorageBackend.S3 => BuildS3ListProcessor(container.Prefix, groupId, credentialsId, listProcessorId),
            OpenflowStorageBackend.AzureBlobStorage => BuildAzureListProcessor(container.Prefix, groupId, credentialsId, listProcessorId),
            OpenflowStorageBackend.GoogleCloudStorage => BuildGcsListProcessor(container.Prefix, groupId, credentialsId, listProcessorId),
            _ => throw new ArgumentOutOfRangeException(nameof(backend), backend, null)
        };
        var fetchProcessor = backend switch
        {
            OpenflowStorageBackend.S3 => BuildS3FetchProcessor(groupId, credentialsId, fetchProcessorId, objectKey),
            OpenflowStorageBackend.AzureBlobStorage => BuildAzureFetchProcessor(groupId, credentialsId, fetchProcessorId, objectKey),
            OpenflowStorageBackend.GoogleCloudStorage => BuildGcsFetchProcessor(groupId, credentialsId, fetchProcessorId, objectKey),
            _ => throw new ArgumentOutOfRangeException(nameof(backend), backend, null)
        };
        // Processors sit on one row at x = 0, 320, 640 and 960 in pipeline order: list,
        // UpdateAttribute capture, fetch, put. The UpdateAttribute step keeps no state and adds
        // one dynamic property named after ObjectKeyAttribute.
        var processors = new List<OpenflowProcessor>
        {
            listProcessor,
            Processor(captureProcessorId, groupId, "UpdateAttribute", "org.apache.nifi.processors.attributes.UpdateAttribute", "nifi-update-attribute-nar", 320, 0,
                Properties(
                    ("Store State", "Do not store state"),
                    ("canonical-value-lookup-cache-size", "100"),
                    (ObjectKeyAttribute, objectKeyAttribute))),
            fetchProcessor,
            Processor(putProcessorId, groupId, "PutSnowflakeInternalStageFile", "com.snowflake.openflow.runtime.processors.snowflake.PutSnowflakeInternalStageFile", "runtime-snowflake-processors-nar", 960, 0,
                Properties(
                    ("Compression Enabled", "false"),
                    ("Table", null),
                    ("Schema", "public"),
                    ("Snowflake Connection Service", snowflakeServiceId),
                    ("Database", Parameter("SNOWFLAKE_DATABASE")),
                    ("File Prefix", $"{objectKey.Replace("}", ":substringBeforeLast('/')}", StringComparison.Ordinal)}/"),
                    ("Stage", "landing_stage"),
                    ("File Name", "${" + ObjectKeyAttribute + ":substringAfterLast('/')}"),
                    ("Internal Stage Type", "named")))
        };
        // Only the success relationship is routed between steps; other fetch outcomes are
        // auto-terminated in Processor, and the put step's success and failure both end there.
        var connections = new List<OpenflowConnection>
        {
            Connection(containerIdentity, "list-capture", groupId, listProcessorId, listProcessor.Name, captureProcessorId, "UpdateAttribute", ["success"]),
            Connection(containerIdentity, "capture-fetch", groupId, captureProcessorId, "UpdateAttribute", fetchProcessorId, fetchProcessor.Name, ["success"]),
            Connection(containerIdentity, "fetch-put", groupId, fetchProcessorId, fetchProcessor.Name, putProcessorId, "PutSnowflakeInternalStageFile", ["success"])
        };

        // The group comment names the stage from the manifest, while the put processor itself
        // targets the fixed stage "landing_stage" with schema "public".
        return EmptyGroup(groupId, container.Name, position.X, position.Y) with
        {
            Comments = $"Land every file under {container.Prefix} in the source bucket to @{stage.Name}/{container.Prefix}",
            ParameterContextName = ParameterContextName,
            Processors = processors,
            Connections = connections
        };
    }

    /// <summary>
    /// ListS3 scans the SOURCE_BUCKET bucket for keys under this prefix with timestamp tracking,
    /// and takes region, optional endpoint and credentials from the shared parameters and service.
    /// </summary>
    private static OpenflowProcessor BuildS3ListProcessor(string prefix, string groupId, string credentialsId, string identifier)
    {
        return Processor(identifier, groupId, "ListS3", "org.apache.nifi.processors.aws.s3.ListS3", "nifi-aws-nar", 0, 0, Properties(
            ("Bucket", Parameter("SOURCE_BUCKET")),
            ("Region", Parameter("SOURCE_REGION")),
            ("Endpoint Override URL", Parameter("SOURCE_ENDPOINT")),
            ("Prefix", prefix),
            ("Delimiter", null),
            ("Listing Strategy", "timestamps"),
            ("Minimum Object Age", "0 sec"),
            ("AWS Credentials Provider Service", credentialsId)));
    }

    /// <summary>
    /// FetchS3Object reads the bucket from the parameter and the key from landing.key; it has no
    /// prefix because each incoming flowfile already names its object.
    /// </summary>
    private static OpenflowProcessor BuildS3FetchProcessor(string groupId, string credentialsId, string identifier, string objectKey)
    {
        return Processor(identifier, groupId, "FetchS3Object", "org.apache.nifi.processors.aws.s3.FetchS3Object", "nifi-aws-nar", 640, 0, Properties(
            ("Bucket", Parameter("SOURCE_BUCKET")),
            ("Region", Parameter("SOURCE_REGION")),
            ("Endpoint Override URL", Parameter("SOURCE_ENDPOINT")),
            ("Object Key", objectKey),
            ("AWS Credentials Provider Service", credentialsId)));
    }

    private static OpenflowProcessor BuildAzureListProcessor(string prefix, string groupId, string credentialsId, string identifier)
    {
        // Azure Blob Storage's "Blob Name Prefix" mirrors S3's "Prefix" and restricts the listing to
        // one landing container.
        return Processor(identifier, groupId, "ListAzureBlobStorage_v12", "org.apache.nifi.processors.azure.storage.ListAzureBlobStorage_v12", "nifi-azure-nar", 0, 0, Properties(
            ("Minimum File Age", "0 sec"),
            ("Maximum File Age", null),
            ("Maximum File Size", null),
            ("Storage Credentials", credentialsId),
            ("Proxy Configuration Service", null),
            ("Container Name", Parameter("SOURCE_BUCKET")),
            ("Blob Name Prefix", prefix),
            ("Record Writer", null),
            ("Minimum File Size", "0 B"),
            ("Listing Strategy", "timestamps")));
    }

    /// <summary>
    /// Unlike S3, the container name is taken from the azure.container attribute set on each listed
    /// flowfile rather than from the SOURCE_BUCKET parameter; the blob name is landing.key.
    /// </summary>
    private static OpenflowProcessor BuildAzureFetchProcessor(string groupId, string credentialsId, string identifier, string objectKey)
    {
        return Processor(identifier, groupId, "FetchAzureBlobStorage_v12", "org.apache.nifi.processors.azure.storage.FetchAzureBlobStorage_v12", "nifi-azure-nar", 640, 0, Properties(
            ("Range Start", null),
            ("Container Name", "${azure.container}"),
            ("Blob Name", objectKey),
            ("Client-Side Encryption Key ID", null),
            ("Storage Credentials", credentialsId),
            ("Client-Side Encryption Key Type", "NONE"),
            ("Client-Side Encryption Local Key", null),
            ("Range Length", null),
            ("Proxy Configuration Service", null)));
    }

    /// <summary>
    /// GCS properties use machine-style keys, so their descriptors come from GcsListDescriptors
    /// with readable display names instead of being derived from the keys in Processor.
    /// </summary>
    private static OpenflowProcessor BuildGcsListProcessor(string prefix, string groupId, string credentialsId, string identifier)
    {
        // Google Cloud Storage takes no custom endpoint, so the backend takes only the
        // landing-container bucket and a GCP credentials provider.
        var properties = Properties(
            ("gcp-proxy-host", null),
            ("et-initial-listing-target", null),
            ("gcs-use-generations", "false"),
            ("record-writer", null),
            ("gcp-retry-count", "2"),
            ("proxy-configuration-service", null),
            ("et-time-window", null),
            ("gcp-proxy-user-name", null),
            ("gcp-project-id", null),
            ("GCP Credentials Provider Service", credentialsId),
            ("listing-strategy", "timestamps"),
            ("gcp-proxy-user-password", null),
            ("et-state-cache", null),
            ("gcp-proxy-port", null),
            ("gcs-bucket", Parameter("SOURCE_BUCKET")),
            ("gcs-prefix", prefix));

        return Processor(identifier, groupId, "ListGCSBucket", "org.apache.nifi.processors.gcp.storage.ListGCSBucket", "nifi-gcp-nar", 0, 0, properties, GcsListDescriptors());
    }

    /// <summary>
    /// The bucket comes from the gcs.bucket flowfile attribute and the object name from
    /// landing.key; descriptors come from GcsFetchDescriptors for the same reason as the list
    /// processor.
    /// </summary>
    private static OpenflowProcessor BuildGcsFetchProcessor(string groupId, string credentialsId, string identifier, string objectKey)
    {
        var properties = Properties(
            ("gcp-proxy-host", null),
            ("gcp-retry-count", "2"),
            ("proxy-configuration-service", null),
            ("gcs-server-side-encryption-key", null),
            ("gcs-object-range-length", null),
            ("gcp-proxy-user-name", null),
            ("gcp-project-id", null),
            ("gcs-generation", null),
            ("GCP Credentials Provider Service", credentialsId),
            ("gcs-object-range-start", null),
            ("gcs-key", objectKey),
            ("gcp-proxy-user-password", null),
            ("gcp-proxy-port", null),
            ("gcs-bucket", "${gcs.bucket}"));

        return Processor(identifier, groupId, "FetchGCSObject", "org.apache.nifi.processors.gcp.storage.FetchGCSObject", "nifi-gcp-nar", 640, 0, properties, GcsFetchDescriptors());
    }

    /// <summary>
    /// Picks the credentials service matching the backend; its identifier is the one the list and
    /// fetch processors reference, so both must be built from the same credentialsId.
    /// </summary>
    private static OpenflowControllerService BuildStorageCredentialsService(OpenflowStorageBackend backend, string groupId, string identifier)
    {
        return backend switch
        {
            OpenflowStorageBackend.S3 => BuildAwsCredentialsService(groupId, identifier),
            OpenflowStorageBackend.AzureBlobStorage => BuildAzureCredentialsService(groupId, identifier),
            OpenflowStorageBackend.GoogleCloudStorage => BuildGcpCredentialsService(groupId, identifier),
            _ => throw new ArgumentOutOfRangeException(nameof(backend), backend, null)
        };
    }

    /// <summary>
    /// Emits an AWS credentials provider with every credential property null and default
    /// credentials off; the access key ID and secret key descriptors are flagged sensitive.
    /// </summary>
    private static OpenflowControllerService BuildAwsCredentialsService(string groupId, string identifier)
    {
        return new OpenflowControllerService(
            "WARN",
            Bundle("org.apache.nifi", "nifi-aws-nar"),
            "Configure credentials after import. No credential material is generated.",
            "CONTROLLER_SERVICE",
            [new OpenflowControllerServiceApi(Bundle("org.apache.nifi", "nifi-aws-service-api-nar"), "org.apache.nifi.processors.aws.credentials.provider.AwsCredentialsProviderService")],
            groupId,
            identifier,
            "SourceBucketCredentials",
            Properties(
                ("Access Key ID", null),
                ("Secret Access Key", null),
                ("Credentials File", null),
                ("Profile Name", null),
                ("Use Default Credentials", "false")),
            Descriptors(
                ("Access Key ID", false, true),
                ("Secret Access Key", false, true),
                ("Credentials File", false, false),
                ("Profile Name", false, false),
                ("Use Default Credentials", false, false)),
            "DISABLED",
            "org.apache.nifi.processors.aws.credentials.provider.service.AWSCredentialsProviderControllerService");
    }

    /// <summary>
    /// Endpoint Suffix is the only place the Azure flow references SOURCE_ENDPOINT. The Proxy
    /// Configuration Service descriptor is the only one marked as referencing a controller service,
    /// and every secret-bearing field is flagged sensitive.
    /// </summary>
    private static OpenflowControllerService BuildAzureCredentialsService(string groupId, string identifier)
    {
        // The Azure Blob Storage processors consume the AzureStorageCredentialsService_v12 contract.
        // The credentials type defaults to ACCOUNT_KEY; no account name, key, token, or
        // service-principal secret is generated.
        return new OpenflowControllerService(
            "WARN",
            Bundle("org.apache.nifi", "nifi-azure-nar"),
            "Configure Azure credentials after import. No account or credential material is generated.",
            "CONTROLLER_SERVICE",
            [new OpenflowControllerServiceApi(Bundle("org.apache.nifi", "nifi-azure-services-api-nar"), "org.apache.nifi.services.azure.storage.AzureStorageCredentialsService_v12")],
            groupId,
            identifier,
            "SourceBucketCredentials",
            Properties(
                ("Service Principal Client ID", null),
                ("Service Principal Client Secret", null),
                ("Storage Account Name", null),
                ("Managed Identity Client ID", null),
                ("Service Principal Tenant ID", null),
                ("Endpoint Suffix", Parameter("SOURCE_ENDPOINT")),
                ("Credentials Type", "ACCOUNT_KEY"),
                ("Account Key", null),
                ("SAS Token", null),
                ("Proxy Configuration Service", null)),
            Descriptors(
                ("Service Principal Client ID", false, true),
                ("Service Principal Client Secret", false, true),
                ("Storage Account Name", false, true),
                ("Managed Identity Client ID", false, true),
                ("Service Principal Tenant ID", false, true),
                ("Endpoint Suffix", false, false),
                ("Credentials Type", false, false),
                ("Account Key", false, true),
                ("SAS Token", false, true),
                ("Proxy Configuration Service", true, false)),
            "DISABLED",
            "org.apache.nifi.services.azure.storage.AzureStorageCredentialsControllerService_v12");
    }

    /// <summary>
    /// Uses the explicit Descriptor overload because GCP property keys are machine names that need
    /// separate display names; only the inline service-account JSON is sensitive.
    /// </summary>
    private static OpenflowControllerService BuildGcpCredentialsService(string groupId, string identifier)
    {
        // The Google Cloud Storage processors consume the GCPCredentialsService contract. No
        // service account key material is generated.
        return new OpenflowControllerService(
            "WARN",
            Bundle("org.apache.nifi", "nifi-gcp-nar"),
            "Configure GCP credentials after import. No project or credential material is generated.",
            "CONTROLLER_SERVICE",
            [new OpenflowControllerServiceApi(Bundle("org.apache.nifi", "nifi-gcp-services-api-nar"), "org.apache.nifi.gcp.credentials.service.GCPCredentialsService")],
            groupId,
            identifier,
            "SourceBucketCredentials",
            Properties(
                ("proxy-configuration-service", null),
                ("compute-engine-credentials", "false"),
                ("application-default-credentials", "false"),
                ("service-account-json-file", null),
                ("service-account-json", null)),
            Descriptors(
                Descriptor("proxy-configuration-service", "Proxy Configuration Service", identifiesControllerService: true),
                Descriptor("compute-engine-credentials", "Use Compute Engine Credentials"),
                Descriptor("application-default-credentials", "Use Application Default Credentials"),
                Descriptor("service-account-json-file", "Service Account JSON File"),
                Descriptor("service-account-json", "Service Account JSON", sensitive: true)),
            "DISABLED",
            "org.apache.nifi.processors.gcp.credentials.service.GCPCredentialsControllerService");
    }

    /// <summary>
    /// Every connection setting apart from limits and timeouts is bound to a SNOWFLAKE_* parameter.
    /// Password is listed with sensitive false, but Descriptors still flags it sensitive because
    /// its name contains "Password".
    /// </summary>
    private static OpenflowControllerService BuildSnowflakeService(string groupId, string identifier)
    {
        return new OpenflowControllerService(
            "WARN",
            Bundle("com.snowflake.openflow.runtime", "runtime-snowflake-connection-service-nar"),
            "Configure Snowflake authentication after import.",
            "CONTROLLER_SERVICE",
            [new OpenflowControllerServiceApi(Bundle("org.apache.nifi", "nifi-standard-services-api-nar"), "org.apache.nifi.dbcp.DBCPService")],
            groupId,
            identifier,
            "SnowflakeConnectionService",
            Properties(
                ("Account", Parameter("SNOWFLAKE_ACCOUNT")),
                ("Warehouse", Parameter("SNOWFLAKE_WAREHOUSE")),
                ("User", Parameter("SNOWFLAKE_USER")),
                ("Maximum Connections", "10"),
                ("Maximum Lifetime", "30 minutes"),
                ("Schema", Parameter("SNOWFLAKE_SCHEMA")),
                ("Private Key Service", null),
                ("Connection Strategy", "STANDARD"),
                ("Connection Timeout", "30 seconds"),
                ("Role", Parameter("SNOWFLAKE_ROLE")),
                ("Idle Timeout", "10 minutes"),
                ("Authentication Strategy", Parameter("SNOWFLAKE_AUTHENTICATION_STRATEGY")),
                ("Database Name", Parameter("SNOWFLAKE_DATABASE")),
                ("Password", null)),
            Descriptors(
                ("Account", false),
                ("Warehouse", false),
                ("User", false),
                ("Maximum Connections", false),
                ("Maximum Lifetime", false),
                ("Schema", false),
                ("Private Key Service", true),
                ("Connection Strategy", false),
                ("Connection Timeout", false),
                ("Role", false),
                ("Idle Timeout", false),
                ("Authentication Strategy", false),
                ("Database Name", false),
                ("Password", false)),
            "DISABLED",
            "com.snowflake.openflow.runtime.services.snowflake.SnowflakeConnectionService");
    }

    /// <summary>
    /// Central processor factory: fills in fixed scheduling, penalty and queue defaults, and
    /// derives relationships, bundle group, node placement and run period from the processor name
    /// and artifact.
    /// </summary>
    private static OpenflowProcessor Processor(
        string identifier,
        string groupId,
        string name,
        string type,
        string artifact,
        double x,
        double y,
        SortedDictionary<string, string?> properties,
        SortedDictionary<string, OpenflowPropertyDescriptor>? propertyDescriptors = null)
    {
        // Matched on the display name passed in, so a renamed processor loses its auto-terminated
        // relationships. Terminating both put relationships makes the put processor the end of the
        // chain.
        IReadOnlyList<string> autoTerminatedRelationships = name switch
        {
            "FetchS3Object" => ["failure", "not.found", "permission.denied"],
            "FetchAzureBlobStorage_v12" => ["failure"],
            "FetchGCSObject" => ["failure"],
            "PutSnowflakeInternalStageFile" => ["failure", "success"],
            _ => []
        };
        // Artifacts beginning with "runtime-" get the Snowflake runtime bundle group, others the
        // NiFi group. Names starting with "List" get "PRIMARY" and a one-minute period, others
        // "ALL" and "0 sec". Without explicit descriptors they are derived from the property keys.
        return new OpenflowProcessor(
            autoTerminatedRelationships,
            "PENALIZE_FLOWFILE",
            "WARN",
            Bundle(artifact.StartsWith("runtime-", StringComparison.Ordinal) ? "com.snowflake.openflow.runtime" : "org.apache.nifi", artifact),
            "",
            "PROCESSOR",
            1,
            name.StartsWith("List", StringComparison.Ordinal) ? "PRIMARY" : "ALL",
            groupId,
            identifier,
            "10 mins",
            name,
            "30 sec",
            new OpenflowPosition(x, y),
            properties,
            propertyDescriptors ?? Descriptors(properties.Keys.Select(key => (key, IdentifiesControllerService(key), key == "Client-Side Encryption Local Key")).ToArray()),
            [],
            10,
            0,
            "DISABLED",
            name.StartsWith("List", StringComparison.Ordinal) ? "1 min" : "0 sec",
            "TIMER_DRIVEN",
            new SortedDictionary<string, string?>(StringComparer.Ordinal),
            type,
            "1 sec");
    }

    /// <summary>
    /// Classifies a property as a controller-service reference by name: "AWS Credentials Provider
    /// Service" and "Snowflake Connection Service" match through "service", while "Storage
    /// Credentials" and "Record Writer" are listed explicitly.
    /// </summary>
    private static bool IdentifiesControllerService(string propertyName)
    {
        return propertyName.Contains("service", StringComparison.OrdinalIgnoreCase) ||
            propertyName is "Storage Credentials" or "Record Writer";
    }

    /// <summary>
    /// Links two processors in the same group; the connection id is derived from the container
    /// identity and a role such as "fetch-put", so each role must be unique within a container.
    /// </summary>
    private static OpenflowConnection Connection(
        string sourceId,
        string role,
        string groupId,
        string sourceProcessorId,
        string sourceName,
        string destinationProcessorId,
        string destinationName,
        IReadOnlyList<string> relationships)
    {
        // Destination precedes source in this argument list, so swapping the two connectable
        // arguments would reverse the flow direction.
        return new OpenflowConnection(
            "1 GB",
            10000,
            [],
            "CONNECTION",
            new OpenflowConnectable("", groupId, destinationProcessorId, destinationName, "PROCESSOR"),
            "0 sec",
            groupId,
            Id(sourceId, role),
            0,
            "DO_NOT_COMPRESS",
            "DO_NOT_LOAD_BALANCE",
            "",
            "",
            [],
            relationships,
            new OpenflowConnectable("", groupId, sourceProcessorId, sourceName, "PROCESSOR"),
            0);
    }

    /// <summary>
    /// Returns a group with every child collection empty, positioned at x,y; callers add services,
    /// processors, connections or child groups with a with-expression.
    /// </summary>
    private static OpenflowProcessGroup EmptyGroup(string identifier, string name, double x, double y)
        => new(
            "",
            "PROCESS_GROUP",
            [],
            [],
            "1 GB",
            10000,
            "0 sec",
            "INHERITED",
            new SortedDictionary<string, object?>(StringComparer.Ordinal),
            "UNBOUNDED",
            "STREAM_WHEN_AVAILABLE",
            [],
            identifier,
            [],
            [],
            1,
            name,
            [],
            null,
            new OpenflowPosition(x, y),
            [],
            [],
            [],
            "DISABLED",
            "1 min");

    /// <summary>
    /// The group is the first argument here but is passed second to the bundle, after the artifact.
    /// </summary>
    private static OpenflowBundle Bundle(string group, string artifact) => new(artifact, group, BundleVersion);

    /// <summary>
    /// ToDictionary throws on a repeated property name, so each call must list each name once; the
    /// sorted dictionary keeps keys in ordinal order for stable JSON.
    /// </summary>
    private static SortedDictionary<string, string?> Properties(params (string Name, string? Value)[] properties)
        => new(properties.ToDictionary(item => item.Name, item => item.Value), StringComparer.Ordinal);

    /// <summary>
    /// Keys must match the property names used in BuildGcsListProcessor, otherwise a property ends
    /// up without a descriptor or a descriptor without a property.
    /// </summary>
    private static SortedDictionary<string, OpenflowPropertyDescriptor> GcsListDescriptors() => Descriptors(
        Descriptor("gcp-proxy-host", "Proxy host"),
        Descriptor("et-initial-listing-target", "Entity Tracking Initial Listing Target"),
        Descriptor("gcs-use-generations", "Use Generations"),
        Descriptor("record-writer", "Record Writer", identifiesControllerService: true),
        Descriptor("gcp-retry-count", "Number of retries"),
        Descriptor("proxy-configuration-service", "Proxy Configuration Service", identifiesControllerService: true),
        Descriptor("et-time-window", "Entity Tracking Time Window"),
        Descriptor("gcp-proxy-user-name", "HTTP Proxy Username"),
        Descriptor("gcp-project-id", "Project ID"),
        Descriptor("GCP Credentials Provider Service", "GCP Credentials Provider Service", identifiesControllerService: true),
        Descriptor("listing-strategy", "Listing Strategy"),
        Descriptor("gcp-proxy-user-password", "HTTP Proxy Password", sensitive: true),
        Descriptor("et-state-cache", "Entity Tracking State Cache", identifiesControllerService: true),
        Descriptor("gcp-proxy-port", "Proxy port"),
        Descriptor("gcs-bucket", "Bucket"),
        Descriptor("gcs-prefix", "Prefix"));

    /// <summary>
    /// Keys must match the property names used in BuildGcsFetchProcessor; only the encryption key
    /// and proxy password are sensitive.
    /// </summary>
    private static SortedDictionary<string, OpenflowPropertyDescriptor> GcsFetchDescriptors() => Descriptors(
        Descriptor("gcp-proxy-host", "Proxy host"),
        Descriptor("gcp-retry-count", "Number of retries"),
        Descriptor("proxy-configuration-service", "Proxy Configuration Service", identifiesControllerService: true),
        Descriptor("gcs-server-side-encryption-key", "Server Side Encryption Key", sensitive: true),
        Descriptor("gcs-object-range-length", "Range Length"),
        Descriptor("gcp-proxy-user-name", "HTTP Proxy Username"),
        Descriptor("gcp-project-id", "Project ID"),
        Descriptor("gcs-generation", "Object Generation"),
        Descriptor("GCP Credentials Provider Service", "GCP Credentials Provider Service", identifiesControllerService: true),
        Descriptor("gcs-object-range-start", "Range Start"),
        Descriptor("gcs-key", "Name"),
        Descriptor("gcp-proxy-user-password", "HTTP Proxy Password", sensitive: true),
        Descriptor("gcp-proxy-port", "Proxy port"),
        Descriptor("gcs-bucket", "Bucket"));

    /// <summary>
    /// Unlike the tuple overloads, this one never applies the name-based sensitivity rule, and its
    /// final flag is always false.
    /// </summary>
    private static OpenflowPropertyDescriptor Descriptor(string name, string displayName, bool identifiesControllerService = false, bool sensitive = false)
        => new(name, displayName, identifiesControllerService, sensitive, false);

    /// <summary>
    /// Keys the given descriptors by Name; a repeated name throws.
    /// </summary>
    private static SortedDictionary<string, OpenflowPropertyDescriptor> Descriptors(
        params OpenflowPropertyDescriptor[] descriptors)
        => new(descriptors.ToDictionary(
                descriptor => descriptor.Name,
                StringComparer.Ordinal),
            StringComparer.Ordinal);

    /// <summary>
    /// Adds a false sensitivity flag and forwards to the three-field overload, where names
    /// containing "Secret" or "Password" still become sensitive.
    /// </summary>
    private static SortedDictionary<string, OpenflowPropertyDescriptor> Descriptors(params (string Name, bool IdentifiesControllerService)[] descriptors)
        => Descriptors(descriptors.Select(item => (item.Name, item.IdentifiesControllerService, false)).ToArray());

    /// <summary>
    /// Display name equals the property name. Sensitivity is the given flag or a case-insensitive
    /// "Secret" or "Password" in the name; the final flag is true only for the landing.key
    /// property.
    /// </summary>
    private static SortedDictionary<string, OpenflowPropertyDescriptor> Descriptors(params (string Name, bool IdentifiesControllerService, bool Sensitive)[] descriptors)
        => new(descriptors.ToDictionary(
                item => item.Name,
                item => new OpenflowPropertyDescriptor(
                    item.Name,
                    item.Name,
                    item.IdentifiesControllerService,
                    item.Sensitive || item.Name.Contains("Secret", StringComparison.OrdinalIgnoreCase) || item.Name.Contains("Password", StringComparison.OrdinalIgnoreCase),
                    string.Equals(item.Name, ObjectKeyAttribute, StringComparison.Ordinal)),
                StringComparer.Ordinal),
            StringComparer.Ordinal);

    /// <summary>
    /// Produces a parameter reference, e.g. "SOURCE_REGION" becomes "#{SOURCE_REGION}".
    /// </summary>
    private static string Parameter(string name) => $"#{{{name}}}";

    /// <summary>
    /// Names without a specific text, including every SNOWFLAKE_* parameter, get the generic
    /// configure-after-import description.
    /// </summary>
    private static string ParameterDescription(string parameterName) => parameterName switch
    {
        "SOURCE_BUCKET" => "Name of the one bucket holding every migrated source file. Upload each file to the path recorded in the land manifest.",
        "SOURCE_REGION" => "Region of the source bucket.",
        "SOURCE_ENDPOINT" => "Optional S3-compatible endpoint. Leave empty for AWS S3.",
        _ => "Configure this value after importing the disabled flow."
    };

    /// <summary>
    /// Joins identity and role with '|' and hashes them, so the same pair always yields the same id
    /// across runs.
    /// </summary>
    private static string Id(string identity, string role)
        => CreateVersion5(IdentifierNamespace, $"{identity}|{role}").ToString();

    /// <summary>
    /// Builds a name-based version-5 UUID: SHA-1 over the namespace bytes in big-endian order
    /// followed by the UTF-8 name, truncated to 16 bytes.
    /// </summary>
    private static Guid CreateVersion5(Guid namespaceId, string name)
    {
        var namespaceBytes = namespaceId.ToByteArray();
        // Guid.ToByteArray stores the first three fields little-endian; swapping puts them in the
        // big-endian order the hash input must use.
        SwapGuidByteOrder(namespaceBytes);
        var nameBytes = Encoding.UTF8.GetBytes(name);
        var hash = SHA1.HashData([.. namespaceBytes, .. nameBytes]);
        // Keeps the low nibble and sets the high nibble to 5, marking the UUID version.
        hash[6] = (byte)((hash[6] & 0x0f) | 0x50);
        // Keeps the low six bits and sets the top two to binary 10, marking the standard variant.
        hash[8] = (byte)((hash[8] & 0x3f) | 0x80);
        // SHA-1 yields 20 bytes; only the first 16 form the UUID.
        var result = hash[..16];
        // Converts back to the mixed-endian layout the Guid byte-array constructor expects, so the
        // string form matches the big-endian bytes.
        SwapGuidByteOrder(result);
        return new Guid(result);
    }

    /// <summary>
    /// Reverses the first 4-byte field and the two 2-byte fields in place; applying it twice
    /// restores the original order.
    /// </summary>
    private static void SwapGuidByteOrder(byte[] bytes)
    {
        (bytes[0], bytes[3]) = (bytes[3], bytes[0]);
        (bytes[1], bytes[2]) = (bytes[2], bytes[1]);
        (bytes[4], bytes[5]) = (bytes[5], bytes[4]);
        (bytes[6], bytes[7]) = (bytes[7], bytes[6]);
    }
}
