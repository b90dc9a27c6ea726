/*
 * Defines the keyword atom that the log-off-or-quit statement holds as its child. Its
 * LogOffOrQuitKeyword kind is cast to the general Keyword type before being passed to the
 * TdsKeyword base.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using DescendentList = System.Collections.Generic.IEnumerable<Zenletia.Common.AST.IAst> ;



using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsFLLogOffOrQuitKeyword : TdsKeyword, IUnfixedAtom
	{
		private const long uniqueKey = 639276723739525259L;

		/// <summary>
		/// Only the nested Serializer calls this constructor, to create an empty instance while
		/// reading.
		/// </summary>
		private TdsFLLogOffOrQuitKeyword() { }
		// Copy Constructor
		internal TdsFLLogOffOrQuitKeyword(LogOffOrQuitKeyword kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
		// Attachment constructor
		internal TdsFLLogOffOrQuitKeyword(string text, LogOffOrQuitKeyword kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

		/// <summary>
		/// Lets a LogOffOrQuitKeyword value be used wherever this atom is expected. Each conversion
		/// asks TdsEmit.Instance to produce the atom.
		/// </summary>
		public static implicit operator TdsFLLogOffOrQuitKeyword(LogOffOrQuitKeyword kind) => TdsEmit.Instance.FLLogOffOrQuitKeyword(kind);
		
		[ExcludeFromCodeCoverage]
		protected sealed override int AstType { get => TdsConstants.FLLogOffOrQuitKeyword; }

		// NodeIndex constant
		[ExcludeFromCodeCoverage]
		protected sealed override int NodeIndex => nodeIndex;
		/// <summary>
		/// The index is assigned once when the type is initialized, so every instance reports the
		/// same one.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();

		[Export(typeof(ISerializerDelegate))]
		new protected class Serializer : Atom.Serializer<TdsFLLogOffOrQuitKeyword>
		{
			/// <summary>
			/// Reading always starts from the private parameterless constructor.
			/// </summary>
			protected sealed override TdsFLLogOffOrQuitKeyword CreateObject(SerializerContext ctx) => new TdsFLLogOffOrQuitKeyword();
			public override long Key => TdsFLLogOffOrQuitKeyword.uniqueKey;
		}
	} // TdsFLLogOffOrQuitKeyword : Atom
} // namespace Miberia.T12Data.Script.Ast
