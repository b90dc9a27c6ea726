using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Unfixed atom for .
	/// </summary>
	public class TdsMLVariableKeyword : TdsKeyword, IUnfixedAtom
	{
		/// <summary>
		/// This is the constant value for the unique key. 
		/// </summary>
		private const long uniqueKey = 639276723739526823;

		/// <summary>
		/// Private default constructor.
		/// </summary>
		private TdsMLVariableKeyword()
		{
		}

		// Constructor with pre assigned text, used for virtual atoms.
		internal TdsMLVariableKeyword(VarOrVariableKeyword kind, ref EmitMetadata md)
			: base((Keyword)kind, ref md)
		{
		}

		// Constructor with pre assigned text and initialized only the Metadata type member..
		internal TdsMLVariableKeyword(string text, VarOrVariableKeyword kind, ref AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}

		/// <summary>
		/// Implicits casting to the target node.
		/// </summary>
		public static implicit operator TdsMLVariableKeyword(VarOrVariableKeyword kind)
		{
			// Turns a VarOrVariableKeyword value into a keyword node with no comments attached.
			return TdsEmit.Instance.MLVariableKeyword(kind, default(Comments));
		}

		/// <summary>
		/// Node type Id.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdsConstants.MLVariableKeyword;
			}
		}

		/// <summary>
		/// Fetched once for each type when the type is initialized, so every instance reports the
		/// same index.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get{ return nodeIndex;}
		}


		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<TdsMLVariableKeyword>
		{
			protected override TdsMLVariableKeyword CreateObject(SerializerContext ctx)
			{
				// Uses the private parameterless constructor; the base Atom.Serializer is left to
				// fill in the state.
				return new TdsMLVariableKeyword();
			}

			#region ISerializerDelegate Members
			/// <summary>
			/// Unique key used to serialize instances of this type.
			/// </summary>
			public override long Key
			{
				// This key tags stored keyword atoms, so changing it makes earlier binary data
				// unreadable.
				get { return TdsMLVariableKeyword.uniqueKey; }
			}
			#endregion
		}
	}
}
