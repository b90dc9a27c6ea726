using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.Etl.AST;

namespace Snowflake.SnowConvert.Dtsx.AST;

/// <summary>
/// Represents a fragment of the BIDS XML template
/// </summary>
public partial class DtsxExecutable : DtsxCompound, IEtlOrchestrator
{
    /// <summary>
    /// Node name on the template
    /// </summary>
    public const string NodeName = "Executable";

    /// <summary>
    /// This private constant is visible only inside this partial class, including its other partial
    /// parts, so its uses can only be in the parts of DtsxExecutable. The compiler copies the value
    /// into every place that uses it, so changing it takes effect only after the files that use it
    /// are rebuilt, and no stored field holds it at run time. Keep the type as long: the literal is
    /// larger than int can hold, and narrowing it would not compile without an explicit cast.
    /// </summary>
    private const long uniqueKey = 639276723910248124L;

    /// <summary>
    ///  The unique ID of the executable within the package.
    /// </summary>
    public readonly DtsxLiteral RefId;

    /// <summary>
    ///  The type of executable.
    /// </summary>
    public readonly DtsxLiteral ExecutableType;

    /// <summary>
    ///  Indicates whether package and task event handlers run under the executable.
    /// </summary>
    public readonly Option<DtsxLiteral> DisableEventHandlers;

    /// <summary>
    ///  Indicates whether the execution value of the executable is forced to the value of the ExecValue property.
    /// </summary>
    public readonly Option<DtsxLiteral> ForceExecValue;

    /// <summary>
    ///  Used with the ForceExecValue property to specify the execution value returned by the executable.
    /// </summary>
    public readonly Option<DtsxLiteral> ExecValue;

    /// <summary>
    ///  Indicates what a package should return as its execution result.
    ///  Use the SetForceExecutionResult method to specify the value to force package execution.
    ///  Package execution returns DTSER_SUCCESS as the execution result, even if the package contains errors during execution.
    ///  Package execution returns DTSER_FAILURE as the execution result, even if the package does not contain errors during execution.
    /// </summary>
    public readonly Option<DtsxLiteral> ForceExecutionResult;

    /// <summary>
    ///  Indicates whether the package and tasks are disabled and will not run.
    /// </summary>
    public readonly Option<DtsxLiteral> Disabled;

    /// <summary>
    ///  Indicates whether the execution is considered failed when the task returns DTSTaskExecResult_Failure.
    ///  Package, container, and task success or failure are mutually exclusive.
    /// </summary>
    public readonly Option<DtsxLiteral> FailPackageOnFailure;

    /// <summary>
    ///  Indicates whether the execution is considered failed in the parent package when the task returns DTSTaskExecResult_Failure.
    /// </summary>
    public readonly Option<DtsxLiteral> FailParentOnFailure;

    /// <summary>
    ///  The maximum number of errors that can occur before the executable stops running.
    /// </summary>
    public readonly Option<DtsxLiteral> MaxErrorCount;

    /// <summary>
    ///  The transaction isolation level.
    /// </summary>
    public readonly Option<DtsxLiteral> ISOLevel;

    /// <summary>
    ///  The locale ID that will be passed to the package to be used during package execution.
    /// </summary>
    public readonly Option<DtsxLiteral> LocaleID;

    /// <summary>
    ///  The transaction option.
    /// </summary>
    public readonly Option<DtsxLiteral> TransactionOption;

    /// <summary>
    ///  Specifies whether component validation is delayed until run time rather than package load time.
    /// </summary>
    public readonly Option<DtsxLiteral> DelayValidation;

    /// <summary>
    ///  The data type of the execution value.
    /// </summary>
    public readonly DtsxLiteral ExecValueType;

    /// <summary>
    ///  The description of the task.
    /// </summary>
    public readonly Option<DtsxLiteral> Description;

    /// <summary>
    ///  Specifies the DTS ID. This ID determines the unique instance of the executable.
    /// </summary>
    [SqlCategory(SqlElementCategory.Name)]
    [Name(true)]
    public readonly DtsxLiteral DTSID;

    /// <summary>
    ///  A string that identifies the type of executable.
    /// </summary>
    public readonly DtsxLiteral CreationName;

    /// <summary>
    ///  The name of the task.
    /// </summary>
    public readonly Option<DtsxLiteral> ObjectName;

    /// <summary>
    ///  The package version changes.
    /// </summary>
    public readonly Option<DtsxLiteral> VersionComments;

    /// <summary>
    ///  The name of the user who created the package.
    /// </summary>
    public readonly Option<DtsxLiteral> CreatorName;

    /// <summary>
    ///  The name of the computer that created the package
    /// </summary>
    public readonly Option<DtsxLiteral> CreatorComputerName;

    /// <summary>
    ///  The date package was created.
    /// </summary>
    public readonly Option<DtsxLiteral> CreationDate;

    /// <summary>
    ///  A number representing the type of package. This corresponds to DTSPackageType enum.
    /// </summary>
    public readonly Option<DtsxLiteral> PackageType;

    /// <summary>
    ///  A number representing the package protection level. This corresponds to DTSProtectionLevel enum.
    /// </summary>
    public readonly Option<DtsxLiteral> ProtectionLevel;

    /// <summary>
    ///  The number of executable files in a package that can run in parallel. If this value is `-1`, the run-time engine uses the number of processors to determine the number of executables that can run in parallel.
    /// </summary>
    public readonly Option<DtsxLiteral> MaxConcurrentExecutables;

    /// <summary>
    ///  The thread priority of the executable.
    /// </summary>
    public readonly Option<DtsxLiteral> PackagePriorityClass;

    /// <summary>
    ///  The first part of the four-part version number that identifies the package version.
    /// </summary>
    public readonly Option<DtsxLiteral> VersionMajor;

    /// <summary>
    ///  The second part of the four-part version number that identifies the package version.
    /// </summary>
    public readonly Option<DtsxLiteral> VersionMinor;

    /// <summary>
    ///  The third part of the four-part version number that identifies the package version. This value is automatically incremented when a package is edited and saved (this includes saves that don't cause a rebuild).
    /// </summary>
    public readonly Option<DtsxLiteral> VersionBuild;

    /// <summary>
    ///  The identifier of the version which changes when changes are saved to a package.
    /// </summary>
    public readonly Option<DtsxLiteral> VersionGUID;

    /// <summary>
    ///  Indicates whether package configurations are enabled.
    /// </summary>
    public readonly Option<DtsxLiteral> EnableConfig;

    /// <summary>
    ///  A file for storing checkpoint information.
    /// </summary>
    public readonly Option<DtsxLiteral> CheckpointFileName;

    /// <summary>
    ///  Indicates that the package should generate a checkpoint.
    /// </summary>
    public readonly Option<DtsxLiteral> SaveCheckpoints;

    /// <summary>
    ///  This value indicates to the runtime that the package usage pattern is to restart execution from a checkpoint.
    /// </summary>
    public readonly Option<DtsxLiteral> CheckpointUsage;

    /// <summary>
    ///  Indicates to the runtime that the package should suppress the configuration warning.
    /// </summary>
    public readonly Option<DtsxLiteral> SuppressConfigurationWarnings;

    /// <summary>
    ///  The version number of the product installation that was performed.
    /// </summary>
    public readonly Option<DtsxLiteral> LastModifiedProductVersion;

    /// <summary>
    ///  Represents a Property tag within a DTSX file.
    /// </summary>
    public readonly Sequence<DtsxProperty> Properties;

    /// <summary>
    /// Represents a ConnectionManager tag within a DTSX file.
    /// </summary>
    public readonly Sequence<DtsxExecutableConnectionManager> ConnectionManagers;

    /// <summary>
    /// Represents a Variable tag within a DTSX file.
    /// </summary>
    public readonly Sequence<DtsxVariable> Variables;

    /// <summary>
    /// Represents a LoggingOptions tag within a DTSX file.
    /// </summary>
    public readonly Option<DtsxLoggingOptions> LoggingOptions;

    /// <summary>
    /// Represents a PropertyExpression tag within a DTSX file.
    /// </summary>
    public readonly Sequence<DtsxPropertyExpression> PropertyExpressions;

    /// <summary>
    ///  Represents a Executables tag within a DTSX file.
    /// </summary>
    public readonly Option<DtsxExecutables> Executables;

    /// <summary>
    /// Represents a PrecedenceConstraint tag within a DTSX file.
    /// </summary>
    public readonly Sequence<DtsxPrecedenceConstraint> PrecedenceConstraints;

    /// <summary>
    ///  Represents a DtsxEventHandler tag within a DTSX file.
    /// </summary>
    public readonly Sequence<DtsxEventHandler> EventHandlers;

    /// <summary>
    ///  Represents a PackageParameter tag within a DTSX file.
    /// </summary>
    public readonly Sequence<DtsxPackageParameter> PackageParameters;

    /// <summary>
    ///  Represents a PackageVariable tag within a DTSX file.
    /// </summary>
    public readonly Sequence<DtsxPackageVariable> PackageVariables;

    /// <summary>
    /// Represents a DesignTimeProperties tag within a DTSX file.
    /// </summary>
    public readonly Option<DtsxLiteral> DesignTimeProperties;

    /// <summary>
    /// Provides the capability to build this node from an XElement instance
    /// </summary>
    private static NodeFactory factory;
}
