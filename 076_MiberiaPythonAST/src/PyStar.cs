/*
 * Python star operator atom: a PyOperator fixed to Operator.Star, with its own AST type id. A node
 * index is taken once from Atom.GetNodeIndex. A MEF-exported serializer recreates instances
 * through the private constructor.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST {
	///<summary>
	///Represents a <see cref="PyNode" /> for a <see cref="PyStar" />
	///</summary>
	public class PyStar : PyOperator {

		private const long uniqueKey = 637811380797194936L;

		/// <summary>
		/// Used only by the nested Serializer, which creates an empty instance for deserialization.
		/// </summary>
		private PyStar() {}

    internal PyStar(ref EmitMetadata md)
      : base(Operator.Star, ref md) { }

    internal PyStar(ref AtomMetadata md)
      : base(Operator.Star, ref md) { }

        [ExcludeFromCodeCoverage]
  protected override int AstType { get { return PyConstants.Star; } }

        [ExcludeFromCodeCoverage]
  protected override int NodeIndex { get { return nodeIndex; } }

  [Export(typeof(ISerializerDelegate))]
  class Serializer : PyOperator.Serializer, ISerializerDelegate {
    protected override PyOperator CreateObject(SerializerContext ctx) {
      return new PyStar();
    }
    public override long Key {
      get { return uniqueKey; }
    }
  }

  /// <summary>
  /// Static initializer runs once per type, so every PyStar shares the same index returned by
  /// NodeIndex.
  /// </summary>
  static readonly int nodeIndex = Atom.GetNodeIndex();
    }
}
