/*
 * Models a SQL syntax-tree node with exactly one child, the SqlKeyword kept in Default. Validating
 * internal constructors reject a null keyword. Protected constructors either store the keyword
 * unchecked or build error nodes from a location or raw text. That single field then moves through
 * every other path: slot 0 for tree walkers, Copy and Replace (which rebuild through the TdEmit
 * singleton), the Serializer's one-value write and read, and the Builder (which copies an origin
 * node or emits a new one).
 */
namespace Miberia.T12Data.Sql.Ast
{
   using System;
   using Miberia.AnsiSql.AST;
   
   public class TdTableOptionDefaultModifier : TdTableOptionMergeBlockRatioModifier
   {
      /// <summary>
      /// Public and not readonly, so code can reassign it after construction without passing
      /// through MemberValidation.
      /// </summary>
      public SqlKeyword Default;
      public const string NodeName = "TableOptionDefaultModifier";

      /// <summary>
      /// Arguments of the chained call are evaluated first, so a null keyword throws before any
      /// base constructor runs. The int 0 only selects the unchecked overload, which would
      /// otherwise have the same signature.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal TdTableOptionDefaultModifier(SqlKeyword default__)
         :
         this(MemberValidation(default__) ? default__ : null, 0)
      { }

      /// <summary>
      /// Either returns true or throws; it never returns false, so the ternary in each caller
      /// always passes the keyword through unchanged. The exception's parameter name is the member
      /// name, "Default".
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      private static bool MemberValidation(SqlKeyword default__)
      {
         string missingMembers =
            (default__ == null ? "Default" : null);
         if (missingMembers != null)
         {
            throw new ArgumentNullException(missingMembers, "TdTableOptionDefaultModifier must not contain null members.");
         }
         return true;
      }

      /// <summary>
      /// Unchecked path: stores the keyword as given, null included. Serializer.CreateObject calls
      /// it, so a deserialized node never goes through MemberValidation.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected TdTableOptionDefaultModifier(SqlKeyword default__, int __filler)
         :
         base(0)
      {
         Default = default__;
      }

      /// <summary>
      /// Same null check as the first constructor, but keeps the source location. It chains to the
      /// protected overload below, which passes isError false.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal TdTableOptionDefaultModifier(SqlKeyword default__, ref Zenletia.Common.AST.LocationInfo locationInfo)
         : this(ref locationInfo, MemberValidation(default__) ? default__ : null)
      { }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected TdTableOptionDefaultModifier(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword default__)
         : base(ref locationInfo, false)
      {
         Default = default__;
      }

      /// <summary>
      /// Lets a derived class choose the error flag for a located node; Default is left null.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected TdTableOptionDefaultModifier(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
         : base(ref locationInfo, isError)
      {
      }

      /// <summary>
      /// Error node built from raw text, reached through NodeFactory; Default stays null.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected internal TdTableOptionDefaultModifier(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
         : base(text)
      {
      }

      /// <summary>
      /// Error node from a location alone: passes isError true and leaves Default null.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected internal TdTableOptionDefaultModifier(ref Zenletia.Common.AST.LocationInfo locationInfo)
         : base(ref locationInfo, true)
      {}

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected TdTableOptionDefaultModifier(Zenletia.Common.AST.PlainAtom node)
         : base(node)
      {
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int AstType => TdConstants.TableOptionDefaultModifier;

      /// <summary>
      /// Index 0 is the only valid slot and is filled from Default; any other index throws, in step
      /// with SlotCount of 1. On error nodes the field read here is null.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
      {
         if (index == 0)
         {
            return slot.Fill(Default);
         }
         throw new ArgumentException("Index out of bounds");
      }
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int SlotCount => 1;

      /// <summary>
      /// Maps both error-node requests to the error constructors above, and wraps an existing node
      /// in a Builder so that building it produces a copy.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      private class NodeFactory : Zenletia.Common.AST.Factory<TdTableOptionDefaultModifier, Builder>
      {
         protected override TdTableOptionDefaultModifier CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
         {
            return new TdTableOptionDefaultModifier(ref location);
         }

         protected override TdTableOptionDefaultModifier CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
         {
            return new TdTableOptionDefaultModifier(text);
         }

         public override Builder CreateBuilder(TdTableOptionDefaultModifier node)
         {
            return new Builder(node);
         }
      }

      /// <summary>
      /// Created on first read of Factory and cached here; the ?? assignment takes no lock.
      /// </summary>
      private static NodeFactory factory;
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public static Zenletia.Common.AST.Factory<TdTableOptionDefaultModifier, Builder> Factory =>
          factory ?? (factory = new NodeFactory());

      /// <summary>
      /// Emits a new node from the current Default, then calls TrackCopy with the replacement and
      /// the optional token source before returning the replacement.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public TdTableOptionDefaultModifier Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
      {
         var replacement = TdEmit.Instance.CreateTableOptionDefaultModifier(Default);
         this.TrackCopy(replacement, trackerTokenSource);
         return replacement;
      }

      /// <summary>
      /// Runs the replacer context on the single child and emits a new node around the result; this
      /// method does not modify the current node.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
      {
         return TdEmit.Instance.CreateTableOptionDefaultModifier(ctx.Apply(Default));
      }

      /// <summary>
      /// The serializer below reports this constant as its Key.
      /// </summary>
      private const long uniqueKey = 639276723624216872L;
      /// <summary>
      /// Exported through MEF as an ISerializerDelegate. WriteChildren writes one value and
      /// CreateObject reads one, so both must change together. The cast throws InvalidCastException
      /// if the value read is a non-null object of another type.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
      internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdTableOptionDefaultModifier>
      {
         public override long Key => uniqueKey;

         protected override void WriteChildren(TdTableOptionDefaultModifier node, Zenletia.Common.Serialization.SerializerContext ctx)
         {
            ctx.Write(node.Default);
         }
         protected override TdTableOptionDefaultModifier CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
         {
            return new TdTableOptionDefaultModifier((SqlKeyword)ctx.Read(), 0);
         }
      }
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public class Builder : Zenletia.Common.AST.CompoundBuilder<TdTableOptionDefaultModifier>
      {
         public Builder(TdTableOptionDefaultModifier origin = null)
            : base(origin)
         {
         }
         public override int TypeId => TdConstants.TableOptionDefaultModifier;
         /// <summary>
         /// With an Origin, the result is a copy tracked under CopyTrackerToken; otherwise the
         /// emitter is called with Comments.
         /// </summary>
         protected override TdTableOptionDefaultModifier BuildImpl()
         {
            if (Origin != null)
            {
               return Origin.Copy(CopyTrackerToken);
            }

            try
            {
               return TdEmit.Instance.TableOptionDefaultModifier(Comments);
            }
            catch (ArgumentNullException e)
            {
               throw GetMissingMemberException(e);
            }
         }
      }
   }
}
