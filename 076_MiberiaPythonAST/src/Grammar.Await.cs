/*
 * Represents the Python `await` keyword as a leaf keyword node, built from emit or atom metadata
 * with Keyword.Await. It exports a serializer that recreates it through the parameterless
 * constructor under its own fixed key.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Python.AST
{
	public class PyAwait : PyKeyword
	{
		private const long uniqueKey = 637812124281423135L;

		public PyAwait() { }

		internal PyAwait(ref EmitMetadata md) : base(Keyword.Await, ref md) { }
		internal PyAwait(ref AtomMetadata md) : base(Keyword.Await, ref md) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.Await; } }
		
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return PyAwait.nodeIndex; } }
		/// <summary>
		/// Assigned once when the type initializes, so all PyAwait nodes report the same index.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();

		[Export(typeof(ISerializerDelegate))]
		private class Serializer : PyKeyword.Serializer
		{
			protected override PyKeyword CreateObject(SerializerContext ctx)
			{
				return new PyAwait();
			}

			public override long Key
			{
				get { return PyAwait.uniqueKey; }
			}
		}
	}
}
