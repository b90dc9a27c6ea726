namespace Snowflake.SnowConvert.SparkCommon.Contracts.Tasks;

/// <summary>
/// Execution parameters specific to each tool
/// </summary>
public interface ICustomExecutionParams
{
    /// <summary>
    /// Should SMA generate debugging logs for troubleshooting
    /// </summary>
    bool EnableDebugLogging { get; }

    /// <summary>
    /// When True just the Assessment will be run.
    /// </summary>
    bool DisableConversion { get; }

    /// <summary>
    /// Should SMA use short file identifiers
    /// </summary>
    bool UseShortFileIds { get; }

    /// <summary>
    /// Should normalize the spacing of the code so it fixes the white space to be
    /// consistent with the indentation. So an if with an indentation of 4 would have
    /// an else with an indentation of 4 even tho the code is Example:
    ///        If (something)
    ///        {
    ///
    ///            Body
    ///
    ///        } else {
    ///            Body
    ///        }
    /// Forcing normalization will make the else Also have an indentation of 8
    /// </summary>
    bool EnableNormalizeIndentation { get; }

    /// <summary>
    /// Controls the time (in milliseconds) of how much time the PySymbolTable should take.
    /// Note that these number are a guess for the complexity of the symboltable algorithm.
    /// The file sizes are not indicative of how much time will the SymbolTable take, but rather
    /// these numbers are provided as a guess for how complex is the code that the SymbolTable has to
    /// review. A 100 lines of code file might take a lot of time because the code is used by the 100
    /// lines of code of another file in the project.
    /// </summary>
    double PySymbolTableTimeout { get; }

    /// <summary>
    /// Controls the time (in milliseconds) of how much time the Scala SymbolTable should take.
    /// Note that these numbers are a guess for the complexity of the symboltable algorithm.
    /// The file sizes are not indicative of how much time will the SymbolTable take, but rather
    /// these numbers are provided as a guess for how complex is the code that the SymbolTable has to
    /// review. A 100 lines of code file might take a lot of time because the code is used by the 100
    /// lines of code of another file in the project.
    /// </summary>
    double SclSymbolTableTimeout { get; }

    /// <summary>
    /// Controls the timeout in milliseconds of the ANTLR Scala Parser
    /// </summary>
    double SclParserTimeout { get; }

    /// <summary>
    /// Determines whether the tool should take into account the secondaryIgnore.txt in the given input folder or exclude them when copying and processing files.
    /// </summary>
    bool EnableIgnoredDirectories { get; }

    /// <summary>
    /// Avoids logging or copying outputs if no errors were detected in the file or symboltable processing
    /// </summary>
    bool EnableLogOnlyOnError { get; }
        
    /// <summary>
    /// Determines wether the conversion process will be executed serially or in parallel
    /// </summary>
    bool Parallelize { get; }
}
