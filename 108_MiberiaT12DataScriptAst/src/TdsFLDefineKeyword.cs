/*
 * Keyword atom for the fast-load DEFINE statement, a TdsKeyword whose kind comes from
 * DefineKeywords. Instances come from TdsEmit or from the nested serializer, which is exported
 * through MEF as an ISerializerDelegate and rebuilds the node by key.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsFLDefineKeyword : TdsKeyword, IUnfixedAtom
	{
		private TdsFLDefineKeyword() {}

		internal TdsFLDefineKeyword(DefineKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md) {}		
		internal TdsFLDefineKeyword(string text, DefineKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) {}
		
		/// <summary>
		/// Lets a DefineKeywords value be used wherever the keyword node is expected, with
		/// TdsEmit.Instance creating the node, for example when building a TdsFLDefineStatement.
		/// </summary>
		public static implicit operator TdsFLDefineKeyword(DefineKeywords kind) => TdsEmit.Instance.FLDefineKeyword(kind);

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.FLDefineKeyword; } }

		[ExcludeFromCodeCoverage]	
		protected override int NodeIndex { get { return nodeIndex; } }
		/// <summary>
		/// Assigned once per type during static initialization, so every instance of this keyword
		/// reports the same node index.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();
		/// <summary>
		/// The serializer reports this key to identify the type, so it must stay distinct from
		/// every other serializer key, such as those of the statement and delimiter nodes.
		/// </summary>
		private const long uniqueKey = 639276723739524615L;

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<TdsFLDefineKeyword>, ISerializerDelegate
		{ 
			protected override TdsFLDefineKeyword CreateObject(SerializerContext ctx)
			{
				// Only the empty shell is created here, through the private parameterless
				// constructor.
				return new TdsFLDefineKeyword();
			}

			public override long Key { get { return uniqueKey; } }
		}

	}
}
