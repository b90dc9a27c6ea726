/*
 * Represents a Python ellipsis atom as an immutable syntax-tree node with one punctuator child.
 * Internal constructors reject a null child, and protected overloads build error nodes from a
 * location or raw text. The child is exposed as slot 0, rebuilt through PyEmit by Copy and
 * Replace, and written and read by the nested Serializer. The nested Builder produces a node by
 * copying its origin or by emitting a fresh one.
 */
namespace Snowflake.SnowConvert.Python.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

public class PyAtomEllipsis : PyAtomElem
{
   public readonly PyPunctuator Ellipsis;

   #region NodeProperties
   public const string NodeName = "AtomEllipsis";

   public override string GetName ()
   {
      return "...";
   }
   #endregion
   /// <summary>
   /// The validation call sits in the argument list, so a null punctuator throws before any base
   /// constructor runs. It either returns true or throws, so the child is always passed on
   /// unchanged.
   /// </summary>
   internal PyAtomEllipsis (PyPunctuator ellipsis)
      : this(MemberValidation(ellipsis) ? ellipsis : null, 0) { }

   private static bool MemberValidation (PyPunctuator ellipsis) {
      string _unnamed;

      _unnamed = (ellipsis == null) ? nameof(Ellipsis) : null;

      if (_unnamed != null) {
         throw new System.ArgumentNullException(_unnamed, "PyAtomEllipsis must not contain null members.");
      }
      return true;
   }

   /// <summary>
   /// The unused int only separates this overload from the validating one. It assigns the child
   /// without checks, and the serializer builds through it.
   /// </summary>
   protected PyAtomEllipsis (PyPunctuator ellipsis, int __filler)
      : base(0)
   {
      Ellipsis = ellipsis;
   }

   internal PyAtomEllipsis (PyPunctuator ellipsis, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(ellipsis) ? ellipsis : null) { }

   protected PyAtomEllipsis (ref LocationInfo locationInfo, PyPunctuator ellipsis)
      : base(ref locationInfo)
   {
      Ellipsis = ellipsis;
   }

   protected PyAtomEllipsis (ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) { }

   protected internal PyAtomEllipsis (Sequence<PlainAtom> text)
      : base(text) { }

   /// <summary>
   /// Always marks the node as an error node, unlike the overload above, where the caller picks the
   /// flag.
   /// </summary>
   protected internal PyAtomEllipsis (ref LocationInfo locationInfo)
      : base(ref locationInfo, true) { }

   protected PyAtomEllipsis (PlainAtom node)
      : base(node) { }

   protected override int AstType => PyConstants.AtomEllipsis;

   /// <summary>
   /// Index 0 is the only valid slot, matching a SlotCount of 1; any other index throws
   /// ArgumentException.
   /// </summary>
   protected override int GetSlot (int index, ref Slot slot)
   {
      if (index == 0) return slot.Fill(Ellipsis);
      throw new System.ArgumentException("Index out of bounds");
   }

   protected override int SlotCount => 1;

   private static Factory347? factory;

   /// <summary>
   /// The factory is created on first access and reused afterwards.
   /// </summary>
   public static Factory<PyAtomEllipsis, Builder> Factory => factory ?? (factory = new Factory347());

   private class Factory347 : Factory<PyAtomEllipsis, Builder>
   {
      protected override PyAtomEllipsis CreateErrorNode (ref LocationInfo location)
      {
         return new PyAtomEllipsis(ref location);
      }

      protected override PyAtomEllipsis CreateErrorNode (Sequence<PlainAtom> text)
      {
         return new PyAtomEllipsis(text);
      }

      public override Builder CreateBuilder (PyAtomEllipsis node) => new Builder(node);
   }

   public PyAtomEllipsis Copy (ICopyTrackerTokenSource? trackerTokenSource = null)
   {
      var copy = PyEmit.Instance.CreateAtomEllipsis(Ellipsis);
      TrackCopy(copy, trackerTokenSource);
      return copy;
   }

   protected override Compound Replace (ReplacerContext ctx)
   {
      return PyEmit.Instance.CreateAtomEllipsis(ctx.Apply(Ellipsis));
   }

   private const long uniqueKey = 638309936253213920L;
   [Export(typeof(ISerializerDelegate))]
   internal class Serializer : CompoundSerializer<PyAtomEllipsis>
   {
      public override long Key => uniqueKey;

      protected override void WriteChildren (PyAtomEllipsis node, SerializerContext ctx)
      {
         ctx.Write(node.Ellipsis);
      }

      protected override PyAtomEllipsis CreateObject (SerializerContext ctx)
      {
         // Reads the child back in the order WriteChildren wrote it and builds through the filler
         // constructor, so no null check runs here.
         return new PyAtomEllipsis((PyPunctuator)ctx.Read(), 0);
      }
   }
   public class Builder : CompoundBuilder<PyAtomEllipsis>
   {
      public Builder (PyAtomEllipsis? origin = null) : base(origin) { }

      public override int TypeId => PyConstants.AtomEllipsis;

      protected override PyAtomEllipsis BuildImpl ()
      {
         // A builder seeded from an existing node returns a tracked copy of that node instead of
         // emitting a new one.
         if (Origin != null) {
            return Origin.Copy(CopyTrackerToken);
         }
         try {
            return PyEmit.Instance.AtomEllipsis(
               Comments
            );
         } catch (System.ArgumentNullException e) {
            // A missing member surfaces as the builder's own exception rather than the raw
            // ArgumentNullException.
            throw GetMissingMemberException(e);
         }
      }
   }
}
