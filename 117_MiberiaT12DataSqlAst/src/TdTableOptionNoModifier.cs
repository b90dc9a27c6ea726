/*
 * Models a SQL syntax-tree node with exactly one child, the SqlKeyword held in No. Its
 * construction rules match the default modifier's: internal constructors reject null, protected
 * ones store unchecked or create error nodes. Tree walkers reach the keyword through slot 0. Copy
 * and Replace rebuild the node through the TdEmit singleton, the Serializer writes and reads that
 * one child, and the Builder either copies its origin or emits a fresh node.
 */
namespace Miberia.T12Data.Sql.Ast
{
   using System;
   using Miberia.AnsiSql.AST;
   
   public class TdTableOptionNoModifier : TdTableOptionMergeBlockRatioModifier
   {
      /// <summary>
      /// Public and writable, so it can be set after construction, null included, with no
      /// validation.
      /// </summary>
      public SqlKeyword No;
      public const string NodeName = "TableOptionNoModifier";

      /// <summary>
      /// The check runs while evaluating the chained constructor's arguments, before any base
      /// constructor. The trailing 0 picks the unchecked overload instead of recursing into this
      /// one.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal TdTableOptionNoModifier(SqlKeyword no)
         :
         this(MemberValidation(no) ? no : null, 0)
      { }

      /// <summary>
      /// Throws ArgumentNullException named "No" for a null keyword and otherwise returns true, so
      /// callers' ternaries always yield the keyword itself.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      private static bool MemberValidation(SqlKeyword no)
      {
         string missingMembers =
            (no == null ? "No" : null);
         if (missingMembers != null)
         {
            throw new ArgumentNullException(missingMembers, "TdTableOptionNoModifier must not contain null members.");
         }
         return true;
      }

      /// <summary>
      /// Stores the keyword without checking it. The serializer builds nodes here, so a null read
      /// back from a stream is kept as is.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected TdTableOptionNoModifier(SqlKeyword no, int __filler)
         :
         base(0)
      {
         No = no;
      }

      /// <summary>
      /// Validated constructor that also records where the node came from; the target overload
      /// passes isError false.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal TdTableOptionNoModifier(SqlKeyword no, ref Zenletia.Common.AST.LocationInfo locationInfo)
         : this(ref locationInfo, MemberValidation(no) ? no : null)
      { }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected TdTableOptionNoModifier(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword no)
         : base(ref locationInfo, false)
      {
         No = no;
      }

      /// <summary>
      /// For subclasses that set the error flag themselves; No is not assigned.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected TdTableOptionNoModifier(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
         : base(ref locationInfo, isError)
      {
      }

      /// <summary>
      /// Raw-text error node used by NodeFactory, with No left null.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected internal TdTableOptionNoModifier(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
         : base(text)
      {
      }

      /// <summary>
      /// Location-only error node: isError is true and No stays null.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected internal TdTableOptionNoModifier(ref Zenletia.Common.AST.LocationInfo locationInfo)
         : base(ref locationInfo, true)
      {}

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected TdTableOptionNoModifier(Zenletia.Common.AST.PlainAtom node)
         : base(node)
      {
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int AstType => TdConstants.TableOptionNoModifier;

      /// <summary>
      /// Slot 0 yields No; every other index throws ArgumentException, matching a SlotCount of 1.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
      {
         if (index == 0)
         {
            return slot.Fill(No);
         }
         throw new ArgumentException("Index out of bounds");
      }
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int SlotCount => 1;

      /// <summary>
      /// Connects this node type to the generic factory: error requests go to the error
      /// constructors, and CreateBuilder returns a builder whose Origin is the given node.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      private class NodeFactory : Zenletia.Common.AST.Factory<TdTableOptionNoModifier, Builder>
      {
         protected override TdTableOptionNoModifier CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
         {
            return new TdTableOptionNoModifier(ref location);
         }

         protected override TdTableOptionNoModifier CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
         {
            return new TdTableOptionNoModifier(text);
         }

         public override Builder CreateBuilder(TdTableOptionNoModifier node)
         {
            return new Builder(node);
         }
      }

      /// <summary>
      /// Filled lazily by the Factory getter and reused on later reads, without locking.
      /// </summary>
      private static NodeFactory factory;
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public static Zenletia.Common.AST.Factory<TdTableOptionNoModifier, Builder> Factory =>
          factory ?? (factory = new NodeFactory());

      /// <summary>
      /// Emits a replacement from the current No, records the pairing through TrackCopy with the
      /// optional token source, and returns it.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public TdTableOptionNoModifier Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
      {
         var replacement = TdEmit.Instance.CreateTableOptionNoModifier(No);
         this.TrackCopy(replacement, trackerTokenSource);
         return replacement;
      }

      /// <summary>
      /// Applies the context to No and returns a freshly emitted node built from the result.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
      {
         return TdEmit.Instance.CreateTableOptionNoModifier(ctx.Apply(No));
      }

      /// <summary>
      /// Returned by Serializer.Key.
      /// </summary>
      private const long uniqueKey = 639276723624215986L;
      /// <summary>
      /// MEF exports this as an ISerializerDelegate. Exactly one child is written and exactly one
      /// is read back, then cast to SqlKeyword, so writer and reader must stay in step.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
      internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdTableOptionNoModifier>
      {
         public override long Key => uniqueKey;

         protected override void WriteChildren(TdTableOptionNoModifier node, Zenletia.Common.Serialization.SerializerContext ctx)
         {
            ctx.Write(node.No);
         }
         protected override TdTableOptionNoModifier CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
         {
            return new TdTableOptionNoModifier((SqlKeyword)ctx.Read(), 0);
         }
      }
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public class Builder : Zenletia.Common.AST.CompoundBuilder<TdTableOptionNoModifier>
      {
         public Builder(TdTableOptionNoModifier origin = null)
            : base(origin)
         {
         }
         public override int TypeId => TdConstants.TableOptionNoModifier;
         /// <summary>
         /// Copies Origin when one was supplied; otherwise emits a new node from the builder's
         /// Comments.
         /// </summary>
         protected override TdTableOptionNoModifier BuildImpl()
         {
            if (Origin != null)
            {
               return Origin.Copy(CopyTrackerToken);
            }

            try
            {
               return TdEmit.Instance.TableOptionNoModifier(Comments);
            }
            catch (ArgumentNullException e)
            {
               throw GetMissingMemberException(e);
            }
         }
      }
   }
}
