/*
 * Holds a file's full name and its text content, both settable, as an IFile.
 */
using Snowflake.SnowConvert.SparkCommon.Utils.Interfaces;

namespace Snowflake.SnowConvert.SparkCommon.Utils.Classes;

public class File: IFile
{
    public File(string fullName, string content)
    {
        FullName = fullName;
        Content = content;
    }

    public string FullName { get; set; } 
    
    public string Content { get; set; }
}
