/*
 * Represents the Python `async` keyword as a leaf keyword node, built from emit or atom metadata
 * with Keyword.Async. It exports a serializer that recreates it through the parameterless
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
	public class PyAsync : PyKeyword
	{
		private const long uniqueKey = 637813936077834473L;

		public PyAsync() { }

		internal PyAsync(ref EmitMetadata md) : base(Keyword.Async, ref md) { }
		internal PyAsync(ref AtomMetadata md) : base(Keyword.Async, ref md) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.Async; } }
		
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return PyAsync.nodeIndex; } }
		/// <summary>
		/// Assigned once when the type initializes, so all PyAsync nodes report the same index.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();

		[Export(typeof(ISerializerDelegate))]
		private class Serializer : PyKeyword.Serializer
		{
			protected override PyKeyword CreateObject(SerializerContext ctx)
			{
				return new PyAsync();
			}

			public override long Key
			{
				get { return PyAsync.uniqueKey; }
			}
		}
	}
}
