using Snowflake.Chatbot.constants;
using Newtonsoft.Json;

namespace Snowflake.Chatbot.helpers;

/// <summary>
/// File Helper
/// </summary>
public static class FileHelper
{
    /// <summary>
    /// Config lives under the user profile, so each OS user has their own setup file.
    /// </summary>
    public static readonly string UserDirectory = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
    /// <summary>
    /// The directory and file paths are fixed when the class first loads and never change
    /// afterwards.
    /// </summary>
    public static readonly string TargetConfigDirectory = Path.Combine(UserDirectory, constants.Chatbot.TargetConfigDirectory);
    public static readonly string TargetConfigFile = Path.Combine(TargetConfigDirectory, constants.Chatbot.TargetConfigFile);

    
    /// <summary>
    /// Initialize chatbot configuration file
    /// </summary>
    public static void InitializeChatbotConfigFile()
    {
        // Return is file already exists
        if (File.Exists(TargetConfigFile))
            return;
        
        // The directory must exist first, because WriteAllText does not create missing folders.
        if(!Directory.Exists(TargetConfigDirectory))
            Directory.CreateDirectory(TargetConfigDirectory);
        
        // An empty JSON object "{}" is the starting state; IsChatbotInitialized reads missing keys
        // as not initialized.
        Dictionary<string, object> fileContents = new Dictionary<string, object>();
        File.WriteAllText(TargetConfigFile, JsonConvert.SerializeObject(fileContents));
    }

    
    /// <summary>
    /// Get chatbot json file
    /// </summary>
    /// <param name="path">JSON file path</param>
    /// <returns>Json file content</returns>
    public static Dictionary<string, object>? GetJsonFile(string path)
    {
        // Returns null when the file holds JSON null. Throws when the file is missing or
        // malformed.
        return JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path));
    }

    
    /// <summary>
    /// Checks, if the Chatbot for the requested database has been initialized
    /// </summary>
    /// <param name="connectionDetailsString">Connection details string</param>
    /// <returns>True if initialized, False otherwise</returns>
    public static bool IsChatbotInitialized(string connectionDetailsString)
    {
        // The directory is created here so InitializeChatbotConfigFile can write the file on first
        // use.
        if(!Directory.Exists(TargetConfigDirectory))
            Directory.CreateDirectory(TargetConfigDirectory);
        
        // Return if file already exists
        if (File.Exists(TargetConfigFile))
        {
            Dictionary<string, object>? contents = JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(TargetConfigFile));

            // A connection counts as initialized only when its key maps to a value that converts
            // to 1. A value that cannot convert throws.
            if (contents != null && contents.TryGetValue(connectionDetailsString, out object? value) && Convert.ToInt32(value) == 1)
            {
                return true;
            }

            return false;
        }
        
        // When there is no file, an empty one is written and the connection is reported as not
        // initialized.
        InitializeChatbotConfigFile();
        return false;
    }
    
    
    /// <summary>
    /// Get file paths from a given directory with seach pattern AND check if the file ends with a given value
    /// </summary>
    /// <param name="directoryPath">Directory path</param>
    /// <param name="searchPattern">Search pattern</param>
    /// <param name="endsWith">Required ending</param>
    /// <returns>File paths</returns>
    public static string[] GetFilePaths(string directoryPath, string searchPattern, string endsWith)
    {
        // The result of this call is discarded. With an empty endsWith the filter below still
        // runs, and since every string ends with "" all matches are returned.
        if (string.IsNullOrEmpty(endsWith))
            Directory.GetFiles(directoryPath, searchPattern);

        // The ending is compared without regard to case, so both .DOCX and .docx match.
        return Directory.GetFiles(directoryPath, searchPattern)
                .Where(file => file.EndsWith(endsWith, StringComparison.OrdinalIgnoreCase))
                .ToArray();
    }


    /// <summary>
    /// Get execution ID from assessment zip file
    /// </summary>
    /// <param name="assessmentPath">Assessment zip file directory path</param>
    /// <returns>Execution ID</returns>
    public static string GetExecutionIdFromAssessmentZip(string assessmentPath)
    {
        // Any failure, such as a missing directory, yields an empty string instead of an
        // exception.
        try
        {
            // The prefix "AssessmentFiles_" is 16 characters, so the GUID is read from index 16
            // for 36 characters. A name shorter than 52 characters is skipped.
            var zipFile = Directory.GetFiles(assessmentPath, "*.zip")
                .FirstOrDefault(file =>
                    Path.GetFileName(file)?.StartsWith("AssessmentFiles_") == true &&
                    (Path.GetFileName(file)?.Length ?? 0) >= 52 &&
                    Guid.TryParse(Path.GetFileName(file)?.Substring(16, 36), out _));

            if (zipFile == null)
                return string.Empty;

            // This is the first zip whose embedded GUID parses; the same slice is returned.
            var fileName = Path.GetFileName(zipFile);
            return fileName?.Substring(16, 36) ?? string.Empty;
        }
        catch (Exception ex)
        {
            return string.Empty;
        }
    }
}
