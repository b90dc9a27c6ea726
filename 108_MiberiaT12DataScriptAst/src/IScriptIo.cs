using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Shared visitable node shape for the script's I/O nodes. Every implementer accepts an
    /// <see cref="IScriptIoVisitor"/> through <see cref="Accept(IScriptIoVisitor)"/>.
    /// </summary>
    public interface ITdsScriptIoVisitable : ICompound, IVisitable<IAst> 
    {
        /// <summary>Entry notification for <paramref name="visitor"/>.</summary>
        void Accept(IScriptIoVisitor visitor);

        /// <summary>Exit-time companion to <see cref="Accept(IScriptIoVisitor)"/>. The default
        /// implementation does nothing.</summary>
        void Leave(IScriptIoVisitor visitor) { }
    }

    /// <summary>
    /// Consumer of the script's I/O nodes and of the control-flow markers met while walking a script.
    /// </summary>
    public interface IScriptIoVisitor
    {
        /// <summary>Called for every I/O node.</summary>
        void Record(ITdsScriptIo node);

        /// <summary>Entry of an IF statement.</summary>
        void EnterIf();

        /// <summary>Exit of an IF statement.</summary>
        void ExitIf();

        /// <summary>A label is met.</summary>
        void MarkLabel();
    }
}
