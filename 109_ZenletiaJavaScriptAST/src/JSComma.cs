/*
 * Defines the comma punctuator atom. Every metadata constructor fixes its kind to
 * Punctuator.Comma, and a registered serializer recreates it through the parameterless
 * constructor.
 */
#pragma warning disable CS1591
namespace Zenletia.JavaScript.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    public class JSComma : JSPunctuator
    {
        /// <summary>
        /// Called only by the nested Serializer's CreateObject.
        /// </summary>
        private JSComma()
        {
        }
        internal JSComma(ref EmitMetadata md) : base(Punctuator.Comma, ref md)
        {
        }
        internal JSComma(ref AtomMetadata md) : base(Punctuator.Comma, ref md)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => JSConstants.Comma;
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;
        /// <summary>
        /// Assigned once when the type initializes, so every JSComma shares the same index.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        [ExportAttribute(typeof(ISerializerDelegate))]
        private class Serializer : JSPunctuator.Serializer, ISerializerDelegate, IWellKnownDelegate
        {
            protected override JSPunctuator CreateObject(SerializerContext ctx) => new JSComma();
            public override long Key => JSComma.uniqueKey;
        }
        /// <summary>
        /// Distinguishes this serializer delegate's key from those of other node types.
        /// </summary>
        private const long uniqueKey = 635931956092915232L;
    }
}
#pragma warning restore CS1591
