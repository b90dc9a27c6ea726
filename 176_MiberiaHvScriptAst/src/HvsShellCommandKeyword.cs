/*
 * Represents a shell command keyword atom, one of the HvsShellCommandKeywords kinds, as a
 * specialised keyword node. Constructors convert the kind to the base Keyword type, and the type
 * reports its own AST type and a node index computed once. An exported serializer recreates
 * instances through the parameterless constructor.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Miberia.Hv.Script.Ast
{
    /// <summary>
    /// Keywords in Hvscripts.
    /// </summary>
    public class HvsShellCommandKeyword : HvsKeyword
    {
        protected HvsShellCommandKeyword() { }

        /// <summary>
        /// The kind is cast to Keyword by its underlying integer, so HADOOP and HDFS reach the base
        /// class as numeric Keyword values.
        /// </summary>
        internal HvsShellCommandKeyword(string text, HvsShellCommandKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

        internal HvsShellCommandKeyword(HvsShellCommandKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return HvsConstants.ShellCommandKeyword; } }
        /// <summary>
        /// Computed once when the type is initialized and shared by every instance.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        /// <summary>
        /// Serializer implementation for <see cref="HvsShellCommandKeyword"/> 
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<HvsShellCommandKeyword>
        {
            protected override HvsShellCommandKeyword CreateObject(SerializerContext ctx)
            {
                return new HvsShellCommandKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }

        private const long uniqueKey = 638527514328821850L;
    }
}
