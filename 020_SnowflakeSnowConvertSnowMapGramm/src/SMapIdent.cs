/*
 * Identifier token of the grammar, held as a text atom. It can be created implicitly from a
 * string, and it compares equal to another identifier with the same text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.AST.Interfaces;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.SnowMapGrammar.AST {
	public class SMapIdent : SMapAtom, IUnfixedAtom, IIdentifier {
		private const long uniqueKey = 638267586864315290;

		private SMapIdent() { }
		internal SMapIdent(string value, ref AtomMetadata md) : base(value, ref md) { }
		internal SMapIdent(string value, ref EmitMetadata md) : base(value, ref md) { }

		/// <summary>
		/// Goes through the emitter with no comments attached.
		/// </summary>
		public static implicit operator SMapIdent(string name) {
			return SMapEmit.Instance.Ident(name, default(Comments));
		}

		/// <summary>
		/// Checks only the type and Text, so two identifiers from different places in the source
		/// still match.
		/// </summary>
		public override bool SEquals(IAst other) {
			var casted = other as SMapIdent;
			return casted != null && casted.Text == Text;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return SMapConstants.Ident; }
		}

		[ExcludeFromCodeCoverage]
		protected override int NodeIndex {
			get { return nodeIndex; }
		}

		/// <summary>
		/// Obtained once, when the type is initialised.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();
		
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		private class Serializer : Atom.Serializer<SMapIdent> {
			/// <summary>
			/// A nested class can reach the private parameterless constructor, which outside code
			/// cannot call.
			/// </summary>
			protected override SMapIdent CreateObject(SerializerContext ctx) {
				return new SMapIdent();
			}

			public override long Key {
				get { return uniqueKey; }
			}
		}
	}
}
