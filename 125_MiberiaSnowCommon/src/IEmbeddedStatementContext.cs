using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Assessment;
using System.Collections.Generic;

namespace Miberia.Snow.Common;

/// <summary>
/// Exec is used in SQL stored procedures to execute the code generated for an embedded statement
/// inside a code block, it is injected by the transform.
/// It has overloads to access nested code information within a procedure definition.
/// In order to do nested transforms this interface needs to be implemented on the transformed
/// SQL node node decoration so the Exec transfrom has access to this information.
/// </summary>
public interface IEmbeddedStatementContext : IMissingReferenceTracker
{
    /// <summary>
    /// The index of each expression in this list is the value BindingNameToIndexMapping holds for
    /// its name, so the two must be updated together.
    /// </summary>
    List<JSExpr> Bindings { get; }
    Dictionary<string, int> BindingNameToIndexMapping { get; }
    /// <summary>
    /// Settable flag showing whether an exec call has been produced for this statement.
    /// </summary>
    bool HasExec { get; set; }
    bool IsErrorHandler { get; set; }
    IPrettyPrinter PrettyPrinterInstance { get; set; }
    IEwiProcessor EwiManager { get; }
    IDecorable ItemInstance { get; set; }
    AstLocatorToken CurrentFileLocator { get; set; }
}
