/*
 * Abstract base for operator type option nodes. It has no members and only passes each constructor
 * form on to TdsCompound, so subclasses can be built as normal nodes, from a location or as error
 * nodes. TdsTptOperatorTypeWithSchema derives from it and nests another option inside itself.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast {
  public abstract class TdsTptOperatorTypeOption : TdsCompound, ITptAst {

    public const string NodeName = "TptOperatorTypeOption";

    
    [ExcludeFromCodeCoverage]
    protected TdsTptOperatorTypeOption(int __filler): base(0) {
    }

    [ExcludeFromCodeCoverage]
    protected TdsTptOperatorTypeOption(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
    }
    
    [ExcludeFromCodeCoverage]
    protected TdsTptOperatorTypeOption(Sequence<PlainAtom> text)
      : base(text) {
    }

    /// <summary>
    /// Unlike the overload above, always passes true, so the node is created as an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsTptOperatorTypeOption(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected TdsTptOperatorTypeOption(PlainAtom node)
      : base(node) {
    }

  }

}
