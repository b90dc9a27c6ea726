/*
 * Represents the two keywords of a Spark SQL row filter clause as an immutable syntax node with
 * the members Row and Filter. The public constructors check that neither keyword is null before
 * chaining to protected constructors that store them. The error-node constructors leave both
 * members unset. The tree walker reads the members through GetSlot and SlotCount, Copy and Replace
 * rebuild the node through SparkEmit, and the nested Serializer writes and reads the two keywords
 * in one fixed order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
   public class SparkRowFilter : SparkCompound
   {
      public readonly SqlKeyword Row;

      public readonly SqlKeyword Filter;

      ////<summary>The name of the underlying node class.</summary>
      public new const string NodeName = "RowFilter";

      /// <summary>
      /// A constructor chain cannot run statements before delegating, so validation sits inside the
      /// argument expression. It either throws or returns true, so row is always passed through
      /// unchanged.
      /// </summary>
      [ExcludeFromCodeCoverage]
      internal SparkRowFilter(SqlKeyword row, SqlKeyword filter) : this((MemberValidation(row, filter)) ? row : null, filter, 0) { }

      [ExcludeFromCodeCoverage]
      private static bool MemberValidation(SqlKeyword row, SqlKeyword filter)
      {
         // The chained conditional reports only the first null member in declaration order. For
         // example, a non-null row with a null filter yields the parameter name Filter.
         string error = (row == null) ? "Row" : (filter == null) ? "Filter" : null;
         if (error != null) throw new ArgumentNullException(error, @"SparkRowFilter must not contain null members.");
         return true;
      }

      /// <summary>
      /// The int parameter is unused and only selects this overload, which skips validation. The
      /// validating constructor reaches it after its check, and the serializer calls it directly.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected SparkRowFilter(SqlKeyword row, SqlKeyword filter, int __filler)
         : base(0)
      {
         Row = row;
         Filter = filter;
      }

      [ExcludeFromCodeCoverage]
      internal SparkRowFilter(SqlKeyword row, SqlKeyword filter, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(row, filter)) ? row : null, filter) { }

      /// <summary>
      /// Same as the constructor above, but it keeps the source location and passes false as the
      /// error flag, as the overloads below show.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected SparkRowFilter(ref LocationInfo locationInfo, SqlKeyword row, SqlKeyword filter)
         : base(ref locationInfo, false)
      {
         Row = row;
         Filter = filter;
      }

      /// <summary>
      /// These error-node constructors leave Row and Filter null; the factory's CreateErrorNode
      /// methods use the location and text forms.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected SparkRowFilter(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
      [ExcludeFromCodeCoverage]
      protected internal SparkRowFilter(Sequence<PlainAtom> text) : base(text) { }
      [ExcludeFromCodeCoverage]
      protected internal SparkRowFilter(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

      [ExcludeFromCodeCoverage]
      protected SparkRowFilter(PlainAtom node) : base(node) { }

      [ExcludeFromCodeCoverage]
      protected override int AstType
      {
         get
         {
            return SparkConstants.RowFilter;
         }
      }

      /// <summary>
      /// Slot indexes follow member order, 0 for Row and 1 for Filter. Any other index throws, so
      /// SlotCount must stay in step with these cases.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Slot slot)
      {
         switch (index)
         {
            case 0:
               return slot.Fill(Row);
            case 1:
               return slot.Fill(Filter);
            default:
               throw new ArgumentException(@"Index out of bounds");
         }
      }

      [ExcludeFromCodeCoverage]
      protected override int SlotCount
      {
         get
         {
            return 2;
         }
      }

      /// <summary>
      /// Created on the first read of Factory and reused afterwards.
      /// </summary>
      private static RowFilterFactory factory = null;
      [ExcludeFromCodeCoverage]
      public static Factory<SparkRowFilter, Builder> Factory
      {
         get
         {
            return factory ?? (factory = new RowFilterFactory());
         }
      }

      [ExcludeFromCodeCoverage]
      public SparkRowFilter Copy(ICopyTrackerTokenSource trackerTokenSource = null)
      {
         // Builds a new node from the same keyword instances through SparkEmit, then registers it
         // as a copy of this node using the optional token source.
         SparkRowFilter copy = SparkEmit.Instance.CreateRowFilter(Row, Filter);
         base.TrackCopy(copy, trackerTokenSource);
         return copy;
      }

      [ExcludeFromCodeCoverage]
      protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
      {
         // Both keywords pass through the replacer context before a new node is emitted.
         // Replacements show up in the result, and this node's readonly fields stay as they were.
         return SparkEmit.Instance.CreateRowFilter(ctx.Apply(Row), ctx.Apply(Filter));
      }

      /// <premium/>
      [ExcludeFromCodeCoverage]
      private class RowFilterFactory : Factory<SparkRowFilter, Builder>
      {
         protected override SparkRowFilter CreateErrorNode(ref LocationInfo location)
         {
            return new SparkRowFilter(ref location);
         }

         protected override SparkRowFilter CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new SparkRowFilter(text);
         }

         public override Builder CreateBuilder(SparkRowFilter node)
         {
            return new Builder(node);
         }
      }

      /// <premium/>
      [ExcludeFromCodeCoverage]
      [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<SparkRowFilter>
      {
         public override long Key
         {
            get
            {
               return uniqueKey;
            }
         }

         protected override void WriteChildren(SparkRowFilter node, Zenletia.Common.Serialization.SerializerContext ctx)
         {
            ctx.Write(node.Row);
            ctx.Write(node.Filter);
         }

         protected override SparkRowFilter CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
         {
            // C# evaluates arguments left to right, so the two reads return Row and then Filter,
            // matching WriteChildren. The protected constructor applies no null check to
            // deserialized members.
            return new SparkRowFilter((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
         }
      }

      /// <premium/>
      [ExcludeFromCodeCoverage]
      public new class Builder : CompoundBuilder<SparkRowFilter>
      {

         public Builder(SparkRowFilter origin = null) : base(origin) { }

         public override int TypeId
         {
            get
            {
               return SparkConstants.RowFilter;
            }
         }

         protected override SparkRowFilter BuildImpl()
         {
            // A builder made from an existing node returns a tracked copy of that node. Otherwise
            // a new node is emitted from the collected comments alone.
            if (Origin != null) return Origin.Copy(CopyTrackerToken);
            try
            {
               return SparkEmit.Instance.RowFilter(Comments);
            }
            catch (ArgumentNullException ex)
            {
               throw GetMissingMemberException(ex);
            }
         }
      }

      private const long uniqueKey = 638399789602135470L;
   }

}
