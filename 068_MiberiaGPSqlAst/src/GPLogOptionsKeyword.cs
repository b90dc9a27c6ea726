/*
 * Keyword atom limited to GPLogOptionsKeywords, created from the enum through GPEmit.Instance and
 * recreated on deserialization from the protected empty constructor.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.GP.Sql.Ast
{
    public class GPLogOptionsKeyword : GPKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723828086276;

        /// <summary>
        /// Protected rather than private, so derived types can call it too; the nested serializer
        /// creates blank instances with it.
        /// </summary>
        protected GPLogOptionsKeyword() : base() { }
		/// <summary>
		/// Takes the text explicitly; the kind is passed on as the Keyword with the same integer
		/// value.
		/// </summary>
		internal GPLogOptionsKeyword(string text, GPLogOptionsKeywords kind, ref AtomMetadata md) : base(text,(Keyword) kind, ref md) {}
		internal GPLogOptionsKeyword(GPLogOptionsKeywords kind, ref EmitMetadata md) : base((Keyword) kind, ref md) {}

		/// <summary>
		/// Lets a GPLogOptionsKeywords member be assigned directly where this type is expected.
		/// </summary>
		public static implicit operator GPLogOptionsKeyword(GPLogOptionsKeywords kind)
		{
			return GPEmit.Instance.LogOptionsKeyword(kind);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return GPConstants.LogOptionsKeyword; }
		}
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex;}
		}
		private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();


		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<GPLogOptionsKeyword>
		{
			protected override GPLogOptionsKeyword CreateObject(SerializerContext ctx)
			{
				return new GPLogOptionsKeyword();
			}
			public override long Key { get { return uniqueKey; } }
		}
    }
}
