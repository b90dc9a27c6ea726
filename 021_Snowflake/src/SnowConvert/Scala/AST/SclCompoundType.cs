/*
 * Abstract base for compound-type nodes in the Scala syntax tree. It adds no members and only
 * forwards each constructor to SclCompound, so subclasses can be built as normal nodes, as error
 * nodes from a location or raw text, or through the int-tagged constructor that goes straight to
 * base(0).
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST
{
   public abstract class SclCompoundType : SclCompound
   {
      public const string NodeName = @"CompoundType";
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      protected SclCompoundType(int __dummyForSignatureUniqueness)
        :base(0)
      {
      }

#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      protected SclCompoundType(ref LocationInfo locationInfo, bool isError)
         :base(ref locationInfo, isError)
      {
      }
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      protected SclCompoundType(Sequence<PlainAtom> text)
        : base(text)
      { }
#pragma warning disable
      /// <summary>
      /// A location alone makes an error node, since isError is passed as true.
      /// </summary>
      [ExcludeFromCodeCoverage]
#pragma warning restore
      protected SclCompoundType(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
      { }
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      protected SclCompoundType(PlainAtom node)
        : base(node)
      { }
   }
}
