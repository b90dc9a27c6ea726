/*
 * Represents the Python `and` operator as a leaf operator node, built from emit or atom metadata
 * with Operator.And. It exports a serializer that recreates it through the parameterless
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
	public class PyAnd : PyOperator
	{
		private const long uniqueKey = 637805965527511702L;

		public PyAnd() { }

		internal PyAnd(ref EmitMetadata md) : base(Operator.And, ref md) { }
		internal PyAnd(ref AtomMetadata md) : base(Operator.And, ref md) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.And; } }
		
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return PyAnd.nodeIndex; } }
		/// <summary>
		/// Set once from Atom.GetNodeIndex when the type initializes, so every PyAnd reports the
		/// same index.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();

		[Export(typeof(ISerializerDelegate))]
		private class Serializer : PyOperator.Serializer
		{
			protected override PyOperator CreateObject(SerializerContext ctx)
			{
				return new PyAnd();
			}

			public override long Key
			{
				get { return PyAnd.uniqueKey; }
			}
		}
	}
}
