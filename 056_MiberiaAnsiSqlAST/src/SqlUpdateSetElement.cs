/*
 * Abstract base for the elements of a SET clause list. It adds no members or slots of its own;
 * each constructor only forwards the filler, error-location, raw-text or atom form to SqlCompound.
 */
namespace Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
public abstract class SqlUpdateSetElement : SqlCompound
{
    public const string NodeName="UpdateSetElement";

     [ExcludeFromCodeCoverage]
     protected SqlUpdateSetElement(int __filler) : base(0)
     {
     }

     [ExcludeFromCodeCoverage]
     protected SqlUpdateSetElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

     [ExcludeFromCodeCoverage]
     protected SqlUpdateSetElement(Sequence<PlainAtom> text): base(text) { }

     [ExcludeFromCodeCoverage]
     protected SqlUpdateSetElement(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

     [ExcludeFromCodeCoverage]
     protected SqlUpdateSetElement(PlainAtom node): base(node) { }
}
