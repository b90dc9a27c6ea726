namespace Snowflake.SnowConvert.Jobs.Infrastructure.Python;

public abstract partial class PythonPackageEnvironmentManager
{
    /// <summary>
    /// Package name of the data validation component.
    /// </summary>
    public const string DataValidationPackageName = "snowflake-data-validation";

    /// <summary>
    /// One probe for two questions about a candidate interpreter: does its executable resolve to
    /// a real file, and does it have the <c>venv</c> and <c>ensurepip</c> modules needed to build a
    /// venv? Prints the problem and exits 1, or prints the resolved executable and exits 0.
    /// </summary>
    internal const string InterpreterProbeScript =
        "import os, sys, importlib.util as u; " +
        "exe = os.path.realpath(sys.executable or ''); " +
        "missing = [m for m in ('venv', 'ensurepip') if u.find_spec(m) is None]; " +
        "problem = ('sys.executable ' + repr(sys.executable) + ' does not resolve to a file') if not (sys.executable and os.path.isfile(exe)) else " +
        "('missing module(s): ' + ', '.join(missing)) if missing else ''; " +
        "print(problem or exe); " +
        "sys.exit(1 if problem else 0)";
}
