using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.Common.Utils;

/// <summary>
/// Manages the statements that need to be executed to initialize the Snowflake environment
/// for deploying a converted source code. Currently, it only handles the creation of the
/// Masking Policies.
/// </summary>
public interface IDeploymentSetupManager
{
    /// <summary>
    /// Collected statements are written to the setup file when Serialize runs, so they must be
    /// added first.
    /// </summary>
    void AddStatement(IScriptTopLevelElement statement);

    /// <summary>
    /// Comments are collected along with statements for the same setup output.
    /// </summary>
    void AddComment(string message);

    /// <summary>
    /// Stores the serialized deployment setup into the workspace to produce the
    /// Deployment_Setup.sql File.
    /// </summary>
    void Serialize();
}
