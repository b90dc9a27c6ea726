/*
 * Keyword atom used as the exit keyword of a multi-load message, storing a MsgKeywords value as
 * the base Keyword. Instances come from TdsEmit, the internal constructors or the implicit
 * conversion. The serializer recreates one through the private parameterless constructor.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsMLMsgKeyword : TdsKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723739526682L;
        /// <summary>
        /// Used only by the nested Serializer.
        /// </summary>
        private TdsMLMsgKeyword()
        {
        }
        internal TdsMLMsgKeyword(MsgKeywords kind, ref EmitMetadata md) : 
                base(((Keyword)(kind)), ref md)
        {
        }
        internal TdsMLMsgKeyword(string text, MsgKeywords kind, ref AtomMetadata md) : 
                base(text, ((Keyword)(kind)), ref md)
        {
        }

        /// <summary>
        /// Lets a MsgKeywords value be used wherever this keyword type is expected. It is built
        /// through TdsEmit with default(Comments).
        /// </summary>
        public static implicit operator TdsMLMsgKeyword(MsgKeywords kind)
        {
            return TdsEmit.Instance.MLMsgKeyword(kind, default(Comments));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return TdsConstants.MLMsgKeyword;
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int NodeIndex
        {
            get
            {
                return nodeIndex;
            }
        }
        
        /// <summary>
        /// Computed once, when the type initializes, and shared by all instances.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdsMLMsgKeyword>
        {
            
            /// <summary>
            /// Returns a bare instance made through the private constructor.
            /// </summary>
            protected override TdsMLMsgKeyword CreateObject(SerializerContext ctx)
            {
                return new TdsMLMsgKeyword();
            }
            
            public override System.Int64 Key
            {
                get
                {
                    return TdsMLMsgKeyword.uniqueKey;
                }
            }
        }
    }
}
