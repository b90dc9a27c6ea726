/*
 * Defines the syntax-tree leaf for a JavaScript keyword, whose identity is a `Keyword` enum value
 * stored as a 16-bit kind. Nodes are made by `JSEmit` (also reached through the explicit
 * conversion from `Keyword`) or by the serializer's parameterless constructor. The base `Atom`
 * then sets the kind through `SetKind`. Equality looks only at that kind.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using SerializationComponentModel = System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Zenletia.JavaScript.AST
{
    public class JSKeyword: Atom, IJSAtom
    {
        private static readonly Nil InitToken = JSLanguageServices.InitToken;
        
        private ushort kind;
        
        protected JSKeyword() { }
        internal JSKeyword(Keyword kind, ref EmitMetadata md) : base ((int)kind, ref md) {}
        internal JSKeyword(Keyword kind, ref AtomMetadata md) : base ((int)kind, ref md) {}
        
        /// <summary>
        /// Builds a new keyword node with empty comments, so `(JSKeyword)Keyword.X` carries no
        /// trivia.
        /// </summary>
        public static explicit operator JSKeyword(Keyword keyword)
        {
            return JSEmit.Instance.Keyword(keyword, default(Comments));
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return JSConstants.Keyword; } }

        
        /// <summary>
        /// Computed once per type when the class is initialized and returned by `NodeIndex` for
        /// every instance.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
        
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }        
        
		[ExcludeFromCodeCoverage]
		public Keyword Kind { get { return (Keyword)kind; } }
		
		[ExcludeFromCodeCoverage]
		protected override int IntKind { get { return kind; } }

		/// <summary>
		/// The cast to ushort keeps only the low 16 bits, so keyword values must lie in 0..65535.
		/// The text is looked up only when `getText` is true; otherwise null is returned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override string SetKind(int value, bool getText)
		{
		    this.kind = (ushort)value;
		    return getText ? EnumValues.ToText((Keyword)(int)this.kind) : null;
		}

		/// <summary>
		/// Compares keyword kind only, ignoring position and comments; any object that is not a
		/// `JSKeyword` gives false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override bool SEquals(IAst other)
		{
			JSKeyword otherAtom = other as JSKeyword;
			return otherAtom != null && otherAtom.kind == this.kind;
		}
        
        

        private const long uniqueKey = 635931956093540236;
                       
        [SerializationComponentModel.Export(typeof(ISerializerDelegate))]
    	protected class Serializer: Atom.Serializer<JSKeyword>, ISerializerDelegate
		{
			/// <summary>
			/// The keyword's text is left out of the stream; an object is created empty by the
			/// parameterless constructor and filled by the base serializer.
			/// </summary>
			protected override bool SerializeText => false;
			protected override JSKeyword CreateObject(SerializerContext ctx) => new JSKeyword();
			public override long Key => uniqueKey;
		}
    }  
}
