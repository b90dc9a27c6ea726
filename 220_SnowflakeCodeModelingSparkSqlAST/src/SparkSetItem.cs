/*
 * Abstract node base that adds no members and only forwards the plain, location, error and text
 * constructor forms to SparkCompound for derived nodes.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
   public abstract class SparkSetItem : SparkCompound
   {
      ////<summary>The name of the underlying node class.</summary>
      public new const string NodeName = "SetItem";

      /// <summary>
      /// The int argument is ignored, and base(0) is passed, like the non-location constructors of
      /// the concrete nodes.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected SparkSetItem(int __filler)
         : base(0)
      {
      }

      [ExcludeFromCodeCoverage]
      protected SparkSetItem(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
      [ExcludeFromCodeCoverage]
      protected SparkSetItem(Sequence<PlainAtom> text) : base(text) { }
      [ExcludeFromCodeCoverage]
      protected SparkSetItem(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

      [ExcludeFromCodeCoverage]
      protected SparkSetItem(PlainAtom node) : base(node) { }
   }

}
