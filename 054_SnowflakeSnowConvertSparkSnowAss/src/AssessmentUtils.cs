/*
 * Loads text files embedded in this assembly by building the manifest resource name from the
 * assembly's namespace prefix plus the given file name. GetCodeFromEmbeddedResource returns the
 * whole text, and ReadAllLines splits it into trimmed lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.SparkSnow.Assessment;

public static class AssessmentUtils
{
    private const string AssemblyName = "Snowflake.SnowConvert.SparkSnow.Assessment";

    public static IList<string> ReadAllLines(string fileName)
    {
        // The text is split only on the current platform's newline sequence, and every line is
        // trimmed. Blank lines stay in the list as empty strings, so a text ending in a newline
        // yields a final "".
        return GetCodeFromEmbeddedResource(fileName)
            .Split(new[] { Environment.NewLine }, StringSplitOptions.None)
            .Select(line => line.Trim())
            .ToList();
    }

    public static string GetCodeFromEmbeddedResource(string fileName)
    {
        var resourcePath = AssemblyName + "." + fileName;

        return ReadResource(resourcePath);
    }

    private static string ReadResource(string codeResource)
    {
        string result = string.Empty;

        string resourcename = codeResource;

        // If no resource has this name, GetManifestResourceStream returns null and the
        // StreamReader constructor below throws ArgumentNullException. A missing file therefore
        // surfaces as an exception, not as empty text.
        var resourceStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourcename);

        using (var resource = new System.IO.StreamReader(resourceStream))
        {
            result = resource.ReadToEnd();
        }
        resourceStream.Close();

        return result;
    }
}
