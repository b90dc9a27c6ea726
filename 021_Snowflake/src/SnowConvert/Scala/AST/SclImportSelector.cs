using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.AST {
  /// <summary>
  /// Base for import selector nodes; it adds no members and only forwards constructors to
  /// SclCompound.
  /// </summary>
  public abstract class SclImportSelector : SclCompound {

    public const string NodeName = "ImportSelector";

    
    /// <summary>Initializes a new instance of the <see cref="ImportSelector"/> class.</summary>
    [ExcludeFromCodeCoverage]
    protected SclImportSelector(int __filler) : 
            base(0) {
    }

    /// <summary>Initializes a new instance of the <see cref="ImportSelector"/> class.</summary>
    [ExcludeFromCodeCoverage]
    protected SclImportSelector(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ImportSelector"/>
    /// class as a wildcard node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclImportSelector(Sequence<PlainAtom> text) : 
            base(text) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ImportSelector"/>
    /// class as a wildcard node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclImportSelector(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ImportSelector"/>
    /// class as a wrapper for an Atom.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclImportSelector(PlainAtom node) : 
            base(node) {
    }
  }
}
