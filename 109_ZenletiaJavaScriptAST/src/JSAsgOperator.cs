/*
 * Defines the assignment-operator node: a JSOperator built from an AsgOperator kind cast to
 * Operator, with its own AST type and node index and an exported serializer that creates instances
 * through the private parameterless constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;

namespace Zenletia.JavaScript.AST
{
     public class JSAsgOperator : JSOperator
     {
          private const long uniqueKey = 635931956092758998L;

          JSAsgOperator() {}

          /// <summary>
          /// Set once when the type is initialized, so every instance returns the same NodeIndex.
          /// </summary>
          static readonly int nodeIndex = Atom.GetNodeIndex();

          internal JSAsgOperator(AsgOperator kind, ref EmitMetadata md) : base((Operator)kind, ref md) { }
          internal JSAsgOperator(AsgOperator kind, ref AtomMetadata md) : base((Operator)kind, ref md) { }
          [ExcludeFromCodeCoverage] protected override int AstType { get { return JSConstants.AsgOperator; } }

          [ExcludeFromCodeCoverage] protected override int NodeIndex { get { return nodeIndex; } }
          [Export (typeof (ISerializerDelegate))]
		  class Serializer : JSOperator.Serializer
		  {
			  protected override JSOperator CreateObject(SerializerContext ctx) {
				  return new JSAsgOperator();
			  }

		      public override long Key { get { return uniqueKey; } }
		  }
	 }
}
