/*
 * Defines the keyword atom for the date-form choice in a DATEFORM statement. It stores a
 * DateFormKeyword kind through its TdsKeyword base and reports its own AST type and node index. An
 * implicit conversion lets a DateFormKeyword value stand wherever this atom is expected, building
 * the atom through TdsEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsFLDateFormKeyword : TdsKeyword, IUnfixedAtom
    {
        
        private const long uniqueKey = 639276723739524467L;

                        
        private TdsFLDateFormKeyword()
            : base()
        {
        }

        /// <summary>
        /// The DateFormKeyword kind is cast to Keyword, so its numeric value is carried over
        /// unchanged into the base keyword.
        /// </summary>
        internal TdsFLDateFormKeyword(DateFormKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }
        
        internal TdsFLDateFormKeyword(string text, DateFormKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Lets a plain DateFormKeyword value be passed where this atom is expected, for example as
        /// the argument to TdsFLDateForm.Copy.
        /// </summary>
        public static implicit operator TdsFLDateFormKeyword(DateFormKeyword kind)
        {
            return TdsEmit.Instance.FLDateFormKeyword(kind);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType 
        {
            get { return TdsConstants.FLDateFormKeyword; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex 
        {
            get { return nodeIndex; }
        }
        /// <summary>
        /// Computed once, when the type is initialized, and returned by NodeIndex for every
        /// instance.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();

        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdsFLDateFormKeyword>
        {
            /// <summary>
            /// Builds a bare atom through the private parameterless constructor, whose only caller
            /// is this serializer.
            /// </summary>
            protected override TdsFLDateFormKeyword CreateObject(SerializerContext ctx)
            {
                return new TdsFLDateFormKeyword();
            }

            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
        }    
    }
}
