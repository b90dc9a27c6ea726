/*
 * Packs an assessment output folder into a zip, sends it to the assessment API and reports the
 * outcome. Both public operations first check the upload permission. Each then copies the folder
 * into a fresh temp directory, zips that copy into a second temp directory, reads the zip bytes
 * and deletes the temp directories before building the request. Upload sends a multipart form and
 * maps the HTTP status to an UploaderResult, while GenerateDatasets sends a JSON body and returns
 * the response text. The base URI is reduced to host and port at construction, and each request
 * path is appended to it.
 */
namespace Miberia.Common.Controller
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.IO.Compression;
    using System.Net.Http;
    using Interfaces;
    using Newtonsoft.Json.Linq;
    using Utilities;
    using Utils.LoggerUtils;
    using Path = System.IO.Path;

    public class Uploader : IUploader
    {
        private const int OneMegabyteInBytes = 1024 * 1024;
        private const int TenMegabytesInBytes = 10 * 1024 * 1024;
        private const string CliAppTypeValue = "cli";

        private readonly string assessmentApiUri;
        private readonly IHttpClient httpClient;
        private readonly ILogger logger;

        /// <summary>
        /// Settable after construction; Upload and GenerateDatasets read it on every call.
        /// </summary>
        public bool HasPermissionToUploadAssessmentData { get; set; }

        public Uploader(string assessmentApiUri, ILogger logger, IHttpClient httpClient, bool hasPermissionToUploadAssessmentData)
        {
            HasPermissionToUploadAssessmentData = hasPermissionToUploadAssessmentData;
            // Only https, the host and any non-default port survive; the given scheme and any path
            // are dropped. A null or empty value becomes an empty string.
            this.assessmentApiUri = GetUriWithBackwardsCompatibility(assessmentApiUri);
            this.httpClient = httpClient;
            this.logger = logger;
        }

        /// <summary>
        /// Convenience overload that supplies a new HttpClientWrapper.
        /// </summary>
        public Uploader(string assessmentApiUri, ILogger logger, bool hasPermissionToUploadAssessmentData) : this(
            assessmentApiUri, logger, new HttpClientWrapper(), hasPermissionToUploadAssessmentData)
        {
        }

        /// <summary>
        /// Returns Skipped without touching the disk when permission is missing, Successful for a
        /// 2xx response, and Failed otherwise. Any exception, including a missing output folder or
        /// a zip failure, becomes Failed with the exception text in reason.
        /// </summary>
        public UploaderResult Upload(string outputPath, string productExecutionId, string productName,
            string productVersion, ProjectData projectData, out string reason, string licenseId = "", string appType = "")
        {
            if (!HasPermissionToUploadAssessmentData)
            {
                reason = "Upload was skipped";
                return UploaderResult.Skipped;
            }

            try
            {
                var results = ReadZipAndDelete(outputPath);

                // Only the cli app type, compared case-insensitively, gets a size-based timeout;
                // other values keep whatever timeout the client already has.
                if (string.Equals(appType, CliAppTypeValue, StringComparison.OrdinalIgnoreCase))
                {
                    httpClient.SetTimeout(GetTimeoutByZipSize(results.Length));
                }

                var request = new HttpRequestMessage(HttpMethod.Post, assessmentApiUri + "/api/Assessment/UploadAssessmentResults") { Content = PrepareUploadContent(results, productExecutionId, productName, productVersion, projectData, licenseId) };
                // Blocks on the task, so an exception from the send surfaces as an
                // AggregateException and is caught below.
                var response = httpClient.SendAsync(request).Result;

                reason = $"Request returned with status code {response.StatusCode}.";
                return response.IsSuccessStatusCode ? UploaderResult.Successful : UploaderResult.Failed;
            }
            catch (Exception e)
            {
                // Logging is wrapped so that a failing logger cannot replace the Failed result
                // with an exception.
                TryLogError(e, "Could not upload assessment model.");
                reason = $"Could not upload assessment model. Exception: {e}";
                return UploaderResult.Failed;
            }
        }

        private void TryLogError(Exception ex, string details)
        {
            try
            {
                logger.LogError(ex, details);
            }
            catch
            {
                // do not throw an exception if logging fails
            }
        }

        /// <summary>
        /// Returns false with a null response when permission is missing, and false with the empty
        /// JSON array text on an exception. For a non-success status the body is still read and
        /// returned alongside false.
        /// </summary>
        public bool GenerateDatasets(string outputPath, string catalogName, long catalogVersion, JObject configuration,
            [MaybeNullWhen(false)] out string jsonResponse)
        {
            if (!HasPermissionToUploadAssessmentData)
            {
                jsonResponse = null;
                return false;
            }

            try
            {
                var results = ReadZipAndDelete(outputPath);

                var url = assessmentApiUri + "/api/Assessment/GenerateDatasets";
                var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = PrepareUploadContent(results, catalogName, catalogVersion, configuration) };
                var response = httpClient.SendAsync(request).Result;
                jsonResponse = response.Content.ReadAsStringAsync().Result;

                return response.IsSuccessStatusCode;
            }
            catch (Exception e)
            {
                logger.LogError(e, "Could not generate datasets.");
                jsonResponse = "[]";
                return false;
            }
        }

        /// <summary>
        /// Throws ArgumentException if the folder is missing. The zip is written to a directory
        /// separate from the copied tree, so it does not end up inside its own archive. The copy is
        /// always removed, while the zip's directory is removed here only when zipping fails with
        /// an IOException.
        /// </summary>
        private static string ZipOutputPath(string outputPath)
        {
            if (!Directory.Exists(outputPath))
            {
                throw new ArgumentException("The assessment model output path doesn't exists");
            }

            var zipFilePath = Path.Combine(GetTempDirectory(), "AssessmentModelToUpload.zip");
            var tempDirectory = GetTempDirectory();
            try
            {
                FileSystemManager.CopyFilesRecursively(new DirectoryInfo(outputPath), new DirectoryInfo(tempDirectory));
                ZipFile.CreateFromDirectory(tempDirectory, zipFilePath);
            }
            catch (IOException exception )
            {
                TryDeleteDirectory(Path.GetDirectoryName(zipFilePath));
                throw new InvalidOperationException("The assessment model zip file cannot be created in the Uploader", exception);
            }
            finally
            {
                TryDeleteDirectory(tempDirectory);
            }

            return zipFilePath;
        }


        /// <summary>
        /// Names the directory after the current UTC tick count under the system temp path, loops
        /// until that name does not exist yet, then creates it.
        /// </summary>
        private static string GetTempDirectory()
        {
            string tempDirectory;
            do
            {
                tempDirectory = GetTempFileName().Replace(".tmp", string.Empty);
            } while (Directory.Exists(tempDirectory));

            Directory.CreateDirectory(tempDirectory);
            return tempDirectory;
        }

        private static string GetTempFileName()
        {
            return Path.Combine(Path.GetTempPath(), DateTime.UtcNow.Ticks.ToString());
        }

        /// <summary>
        /// The zip's whole directory is deleted in finally, whether or not reading succeeds, so
        /// only the bytes outlive this call.
        /// </summary>
        private static byte[] ReadZipAndDelete(string outputPath)
        {
            var zipFilePath = ZipOutputPath(outputPath);
            try
            {
                return File.ReadAllBytes(zipFilePath);
            }
            finally
            {
                TryDeleteDirectory(Path.GetDirectoryName(zipFilePath));
            }
        }

        /// <summary>
        /// IO and access errors are swallowed so that a cleanup failure does not replace the
        /// caller's result or exception.
        /// </summary>
        private static void TryDeleteDirectory(string directory)
        {
            try
            {
                if (Directory.Exists(directory))
                {
                    Directory.Delete(directory, true);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        /// <summary>
        /// The zip travels as base64 text in the CompressedOutputFolder part. The five fixed parts
        /// are always present, with LicenseId empty when none is given; project name, company and
        /// email are added only when non-null.
        /// </summary>
        private static HttpContent PrepareUploadContent(byte[] results, string productExecutionId, string productName, string productVersion, ProjectData projectData, string licenseId = "")
        {
            var multipartFormDataContent = new MultipartFormDataContent
            {
                {new StringContent(productExecutionId), "ProductExecutionId"},
                {new StringContent(Convert.ToBase64String(results)), "CompressedOutputFolder"},
                {new StringContent(productVersion), "ProductVersion"},
                {new StringContent(productName), "ProductName" },
                {new StringContent(licenseId), "LicenseId"}
            };

            if (projectData.ProjectName != null)
            {
                multipartFormDataContent.Add(new StringContent(projectData.ProjectName), "ProjectName");
            }

            if (projectData.OwnerCompany != null)
            {
                multipartFormDataContent.Add(new StringContent(projectData.OwnerCompany), "Company");
            }

            if (projectData.OwnerEmail != null)
            {
                multipartFormDataContent.Add(new StringContent(projectData.OwnerEmail), "Email");
            }

            return multipartFormDataContent;
        }

        /// <summary>
        /// The JSON variant carries the zip as base64, the catalog version as a string and the
        /// configuration as a nested object, sent as UTF-8 application/json.
        /// </summary>
        private static HttpContent PrepareUploadContent(byte[] results, string catalogName, long catalogVersion, JObject configuration)
        {
            JObject jsonObject = new JObject();
            jsonObject.Add("CompressedOutputFolder", Convert.ToBase64String(results));
            jsonObject.Add("CatalogName", catalogName);
            jsonObject.Add("CatalogVersion", catalogVersion.ToString());
            jsonObject.Add("Configuration", configuration);
            return new StringContent(jsonObject.ToString(), System.Text.Encoding.UTF8, "application/json");
        }

        private static string GetUriWithBackwardsCompatibility(string assessmentApiUri)
        {
            if (string.IsNullOrEmpty(assessmentApiUri))
            {
                return string.Empty;
            }

            // new Uri throws UriFormatException for a relative or malformed value, so a bad URI
            // makes the constructor fail.
            var uri = new Uri(assessmentApiUri);
            // IsDefaultPort is judged against the original scheme, so an explicit port 443 on an
            // http URI is kept as :443.
            var portWithPrefix = uri.IsDefaultPort ? string.Empty : $":{uri.Port}";
            var backwardsUri = "https://" + uri.Host + portWithPrefix;
            return backwardsUri;
        }

        /// <summary>
        /// Under 1,048,576 bytes gives 10 seconds, up to and including 10,485,760 bytes gives 20,
        /// and anything larger gives 30. For example, a 5 MiB zip gets 20 seconds, and exactly 1
        /// MiB already gets 20.
        /// </summary>
        private static TimeSpan GetTimeoutByZipSize(int zipFileSizeInBytes)
        {
            if (zipFileSizeInBytes < OneMegabyteInBytes)
            {
                return TimeSpan.FromSeconds(10);
            }

            if (zipFileSizeInBytes <= TenMegabytesInBytes)
            {
                return TimeSpan.FromSeconds(20);
            }

            return TimeSpan.FromSeconds(30);
        }
    }
}
