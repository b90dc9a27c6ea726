using System;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Contracts.Licensing;
using Miberia.Product.Licensing.LicenseModel;
using Miberia.Product.Licensing.LicenseModel.ErrorHandling;
using Miberia.Product.Licensing.Manager.DTOs;
using Miberia.Product.Licensing.Manager.Interfaces;
using Miberia.Product.Licensing.Manager.Interfaces.Cryptography;
using Miberia.Product.Licensing.Manager.Utils;
using Newtonsoft.Json;
using RestSharp;

namespace Miberia.Product.Licensing.Manager.Services;

/// <summary>
/// Base class for license connection retriever
/// </summary>
public class LicenseApiManager: ILicenseApiManager
{
    /// <summary>
    /// Applied only to the client created here; an injected client keeps its own timeout.
    /// </summary>
    private const int ThirtySecondsInMilliseconds = 30000;
    private readonly string licenseApiUrl;
    private readonly IRestClient httpClient;
    private readonly IPublicCryptoService cryptoService;

    /// <summary>
    /// Constructor for the class
    /// </summary>
    /// <param name="licenseApiUrl">API URL to access V1 endpoints</param>
    /// <param name="cryptoService">Service used to decrypt received license</param>
    /// <param name="httpClient">Optional Http client.</param>
    public LicenseApiManager(string licenseApiUrl, IPublicCryptoService cryptoService, IRestClient? httpClient = null)
    {
        this.httpClient = httpClient ?? new RestClient()
        {
            Timeout = ThirtySecondsInMilliseconds
        };
        this.licenseApiUrl = licenseApiUrl;
        this.cryptoService = cryptoService;
    }

    private static string GetVersion()
    {
        return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version?.ToString() ?? string.Empty;
    }

    /// <summary>
    /// It obtains the license using the structure used by clients (in the API queries parameters)
    /// </summary>
    /// <param name="licenseKey">The license key to retrieve</param>
    /// <param name="license">Out parameter. It receives the license model</param>
    /// <param name="error">Out parameter. It receives error information</param>
    /// <param name="isUpdating">Query parameter that indicates if the product will start updating after this request.
    /// Pass true if so, nullable but not passed or false otherwise</param>
    public bool TryDownloadLicense(string licenseKey, [MaybeNullWhen(false)] out License license, [MaybeNullWhen(true)] out IError error, bool isUpdating)
    {
        try
        {
            var appVersion = GetVersion();
            // appVersion is empty when the assembly has no version, and isUpdating is sent as True
            // or False.
            var request = new RestRequest($"{licenseApiUrl}/api/v2/licenses/downloadLicense?signWithUtc=true" +
                                          $"&appVersion={appVersion}&isUpdating={isUpdating}", Method.POST) {RequestFormat = DataFormat.Json};

            // A fresh random seed is generated per request, so each download sends a different
            // installation ID for the same key and machine.
            request.AddJsonBody(GenerateLicenseDownloadRequest(licenseKey));

            var response = httpClient.Execute(request);
            if (response.IsSuccessful)
            {
                error = null;
                // The body is a JSON string literal holding Base64, hence deserializing to string
                // before decoding.
                var encryptedLicense = Convert.FromBase64String(JsonConvert.DeserializeObject<string>(response.Content!)!);
                // Blocking on Result wraps async failures in AggregateException, which falls to
                // the generic catch and is reported as an unreachable server.
                license = cryptoService.DecryptObjectWithAes<License>(encryptedLicense).Result;
                return true;
            }
            else
            {
                var rawContent = response.Content!;   
                license = null;
                // If the error body cannot be parsed, the exception lands in the catch blocks
                // below rather than being returned here.
                error = LicensingErrorDeserializer.DeserializeLicensingError(rawContent);
                return false;
            }
        } catch (LicensingException c)
        {
            license = null;
            error = c.Error;
            return false;
        }
        catch (Exception e)
        {
            license = null;
            // Every non-licensing exception, including decoding or decryption faults, is reported
            // as the server being unreachable.
            error = LicensingErrorFactory.CreateLicensingError(ErrorKind.RequestCannotReachLicensingServer);
            return false;
        }
    }

    /// <summary>
    /// Obtains a license model given its license key
    /// </summary>
    /// <param name="licenseKey">The license key</param>
    /// <param name="licenseModel">Out parameter. If this function returns true, this
    /// value will contain a non-null license model</param>
    /// <returns>True if the function could read the license model and deserialized it.</returns>
    public bool ReadLicense(
        string licenseKey, 
        [MaybeNullWhen(false)] out ILicenseModel licenseModel)
    {
        try
        {
            // The key is inserted into the path without escaping, so characters like '/' or '?'
            // change the route.
            var endpoint = $"{licenseApiUrl}/api/v2/licenses/GetLicense/{licenseKey}";
            var request = new RestRequest(
                endpoint,
                Method.GET);
            
            var response = httpClient.Execute(request);
            if (response.IsSuccessful)
            {
                var licenseModelJson = response.Content!;
                licenseModel =
                    JsonConvert.DeserializeObject<DTOs.LicenseModelApiDto>(licenseModelJson);

                // A body of "null" deserializes to null and makes this return false.
                return licenseModel != null;
            }
            else
            {
                licenseModel = null;
                return false;
            }
        }
        catch
        {
            licenseModel = null;
            return false;
        }
    }

    /// <summary>
    /// Executes a request to operate by channel the licensing server for a valid license for Github Actions
    /// </summary>
    /// <param name="licenseValidationDto">Object that contains information about license, application and fingerprint</param>
    /// <param name="error">Resulting error or null if there's no one</param>
    /// <returns>True: the license is valid, false an error happened, in this case error function value has a non-null value</returns>
    [ExcludeFromCodeCoverage]
    public bool RequestToValidateLicenseForExecution(LicenseValidationDto licenseValidationDto, [MaybeNullWhen(true)] out IError? error)
    {
        try
        {
            var request = new RestRequest($"{licenseApiUrl}/api/Licenses/ValidateLicenseForExecution", Method.POST);
            request.AddHeader("Content-Type", "application/json");

            var requestJsonBody = JsonConvert.SerializeObject(licenseValidationDto);
            request.AddParameter("application/json", requestJsonBody, ParameterType.RequestBody);

            var response = httpClient.Execute(request);
            if (response.IsSuccessful)
            {
                error = null;
                return true;
            }
            else
            {
                // RestSharp reports status 0 when no HTTP response was received, e.g. a connection
                // or timeout failure.
                if (response.StatusCode == 0)
                {
                    error = LicensingErrorFactory.CreateLicensingError(ErrorKind.RemoteCommunicationError);
                    return false;
                }
                error = LicensingErrorDeserializer.DeserializeLicensingError(response.Content!);
                return false;
            }
        }
        catch (Exception ex)
        {
            error = LicensingErrorFactory.CreateUnexpectedLicensingError(ex);
            return false;
        }
    }
    
    /// <summary>
    /// Executes a request to apply SnowConvert usage data from conversion workloads under a license for Github Actions
    /// </summary>
    /// <param name="workloadApplicationDto">Object that contains information about license, application and product versions</param>
    /// <param name="error">Resulting error or null if there's no one</param>
    /// <returns>True: the usage data has been applied, False: an error happened.</returns>
    [ExcludeFromCodeCoverage]
    public bool RequestWorkloadApplicationForOnlineLicense(WorkloadApplicationDto workloadApplicationDto, [MaybeNullWhen(true)] out IError? error)
    {
        try
        {
            var request = new RestRequest($"{licenseApiUrl}/api/Licenses/ApplyLinesOfCode", Method.PATCH);
            request.AddHeader("Content-Type", "application/json");

            var requestJsonBody = JsonConvert.SerializeObject(workloadApplicationDto);
            request.AddParameter("application/json", requestJsonBody, ParameterType.RequestBody);

            // The token call always throws NotSupportedException, so this request ends in the
            // catch block below.
            request.AddHeader("Authorization", $"Bearer {GetTokenForAzureResource()}");

            var response = httpClient.Execute(request);
            if (response.IsSuccessful)
            {
                error = null;
                return true;
            }
            else
            {
                // The content is serialized again before deserializing, so the deserializer
                // receives a JSON string literal rather than the raw error object.
                error = response.StatusCode != HttpStatusCode.Unauthorized ? LicensingErrorDeserializer.DeserializeLicensingError(JsonConvert.SerializeObject(response.Content!)) : LicensingErrorFactory.CreateUnexpectedLicensingError(new Exception("Not authorized"));
                return false;
            }
        }
        catch (Exception ex)
        {
            error = LicensingErrorFactory.CreateUnexpectedLicensingError(ex);
            return false;
        }
    }
    
    /// <summary>
    /// Executes a request to create a licensing account with Conversion License for a customer
    /// </summary>
    /// <param name="requestConversionLicenseDto">The required params for License account creation</param>
    /// <param name="error">Resulting error or null if there's no one</param>
    /// <returns>True: The account has been created, False: an error happened</returns>
    public bool RequestFreeConversionLicenseCreation(RequestConversionLicenseDto requestConversionLicenseDto,
        [MaybeNullWhen(true)] out IError? error)
    {
        try
        {
            RestRequest request =
                new RestRequest(licenseApiUrl + "/api/v2/Licenses/CreateConversionLicense", Method.POST)
                {
                    RequestFormat = DataFormat.Json
                };

            // Property names here define the JSON field names the server expects; Mail is sent as
            // Email and the two name parts are joined with a space.
            var body = new
            {
                requestConversionLicenseDto.Company, 
                Email = requestConversionLicenseDto.Mail, 
                Name = $"{requestConversionLicenseDto.FirstName} {requestConversionLicenseDto.LastName}",
                requestConversionLicenseDto.SourcePlatform, requestConversionLicenseDto.Country, 
                requestConversionLicenseDto.State,
                requestConversionLicenseDto.ReceiveNotifications
            };
            request.AddJsonBody(body);

            var response = httpClient.Execute(request);
            if (response.IsSuccessful)
            {
                error = null;
                return true;
            }
            // Non-JSON error bodies, such as proxy HTML pages, are wrapped as unexpected errors
            // carrying the raw text.
            try
            {
                error = LicensingErrorDeserializer.DeserializeLicensingError(response.Content!);
            }
            catch (JsonException)
            {
                error = LicensingErrorFactory.CreateUnexpectedLicensingError(new Exception(response.Content!));
            }
            return false;
        }
        catch (Exception e)
        {
            error = LicensingErrorFactory.CreateUnexpectedLicensingError(e);
            return false;
        }
    }

    private LicenseDownloadRequest GenerateLicenseDownloadRequest(string licenseKey)
    {
        // The seed is sent alongside the ID so the server can recompute the same hash.
        var randomSeed = cryptoService.CreateRandomSeed();
        var installationId = InstallationIdGenerator.Generate(licenseKey, randomSeed, true);
        return new LicenseDownloadRequest()
        {
            LicenseKey = licenseKey,
            InstallationId = installationId,
            RandomSeed = randomSeed
        };
    }

    [ExcludeFromCodeCoverage]
    private static string? GetTokenForAzureResource()
    {
        throw new NotSupportedException("Access to Azure resources is not allowed in this version.");
    }
}
