/*
 * Defines each command-line switch three times. The Option record pairs a one-letter short form
 * with a long name, and LongForm and ShortForm repeat the same values as plain constants, because
 * attribute arguments like those in ConversionOptionsCmd must be compile-time constants. The three
 * copies are kept in step by hand, so renaming a switch means editing all three.
 */
namespace Snowflake.SnowConvert.PythonSnow.Configuration;
public static class CommandLineOptions
{
    public static readonly Option Input = new('i', "input");
    public static readonly Option Output = new('o', "output");
    public static readonly Option Assessment = new('a', "assessment");
    public static readonly Option MapDirectory = new('m', "mapDirectory");
    public static readonly Option KeepDbxFormat = new('x', "keepDbxFormat");
    /// <summary>
    /// The long form is "sql" and the short form is 'f'; neither is derived from the name
    /// SqlFlavor.
    /// </summary>
    public static readonly Option SqlFlavor = new('f', "sql");
    public static readonly Option DisableCheckpoints = new('d', "disableCheckpoints");
    
    public record Option
    {
        public Option(char shortForm, string longForm)
        {
            ShortFormChar = shortForm;
            LongFormString = longForm;
        }

        public char ShortFormChar { get; }

        public string LongFormString { get; }

        /// <summary>
        /// Adds the command-line dash prefix: for Input, Short yields "-i" and Long yields
        /// "--input".
        /// </summary>
        public string Short => $"-{ShortFormChar}";

        public string Long => $"--{LongFormString}";
    }
    
    public static class LongForm
    {
        public const string Input = "input";

        public const string Output = "output";

        public const string Assessment = "assessment";

        public const string MapDirectory = "mapDirectory";

        public const string KeepDbxFormat = "keepDbxFormat";

        public const string SqlFlavor = "sql";

        public const string DisableCheckpoints = "disableCheckpoints"; 
    }

    public static class ShortForm
    {
        public const char Input = 'i';
        
        public const char Output = 'o';
        
        public const char Assessment = 'a';
        
        public const char MapDirectory = 'm';
        
        public const char KeepDbxFormat = 'x';
        
        public const char SqlFlavor = 'f';
        
        public const char DisableCheckpoints = 'd';
    }
}
