/*
 * Models a parenthesized-group atom as a syntax-tree node holding one required PyGroup child,
 * whose name it also reports. Nodes come from validating internal constructors, from the unchecked
 * filler constructor used on deserialization, or from the error overloads. PyEmit builds the
 * replacement nodes for Copy and Replace. The nested Builder tracks the child as a settable member
 * or sub-builder and turns it into a node at build time, copying over its origin when one was
 * given.
 */
namespace Snowflake.SnowConvert.Python.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

public class PyAtomGroup : PyAtomElem
{
   public readonly PyGroup Group;

   #region NodeProperties
   public const string NodeName = "AtomGroup";

   public override string GetName ()
   {
      return Group.GetName();
   }
   #endregion
   /// <summary>
   /// The child is checked inside the argument list, ahead of the chained constructor. For example,
   /// new PyAtomGroup(null) throws ArgumentNullException with parameter name "Group" and never
   /// reaches base(0).
   /// </summary>
   internal PyAtomGroup (PyGroup group)
      : this(MemberValidation(group) ? group : null, 0) { }

   private static bool MemberValidation (PyGroup group) {
      string _unnamed;

      _unnamed = (group == null) ? nameof(Group) : null;

      if (_unnamed != null) {
         throw new System.ArgumentNullException(_unnamed, "PyAtomGroup must not contain null members.");
      }
      return true;
   }

   /// <summary>
   /// The int argument carries no data; it only picks this non-validating path.
   /// </summary>
   protected PyAtomGroup (PyGroup group, int __filler)
      : base(0)
   {
      Group = group;
   }

   internal PyAtomGroup (PyGroup group, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(group) ? group : null) { }

   protected PyAtomGroup (ref LocationInfo locationInfo, PyGroup group)
      : base(ref locationInfo)
   {
      Group = group;
   }

   /// <summary>
   /// Lets a subclass choose whether the located node counts as an error; the ref-location overload
   /// below always passes true.
   /// </summary>
   protected PyAtomGroup (ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) { }

   protected internal PyAtomGroup (Sequence<PlainAtom> text)
      : base(text) { }

   protected internal PyAtomGroup (ref LocationInfo locationInfo)
      : base(ref locationInfo, true) { }

   protected PyAtomGroup (PlainAtom node)
      : base(node) { }

   protected override int AstType => PyConstants.AtomGroup;

   /// <summary>
   /// Group is the one child, at index 0; asking for index 1 or higher throws.
   /// </summary>
   protected override int GetSlot (int index, ref Slot slot)
   {
      if (index == 0) return slot.Fill(Group);
      throw new System.ArgumentException("Index out of bounds");
   }

   protected override int SlotCount => 1;

   private static Factory349? factory;

   /// <summary>
   /// Lazily creates the factory once and then keeps returning that instance.
   /// </summary>
   public static Factory<PyAtomGroup, Builder> Factory => factory ?? (factory = new Factory349());

   private class Factory349 : Factory<PyAtomGroup, Builder>
   {
      protected override PyAtomGroup CreateErrorNode (ref LocationInfo location)
      {
         return new PyAtomGroup(ref location);
      }

      protected override PyAtomGroup CreateErrorNode (Sequence<PlainAtom> text)
      {
         return new PyAtomGroup(text);
      }

      public override Builder CreateBuilder (PyAtomGroup node) => new Builder(node);
   }

   /// <summary>
   /// A non-null group argument overrides the child in the new node; otherwise the existing Group
   /// is reused.
   /// </summary>
   public PyAtomGroup Copy (PyGroup? group = null, ICopyTrackerTokenSource? trackerTokenSource = null)
   {
      var copy = PyEmit.Instance.CreateAtomGroup(group ?? Group);
      TrackCopy(copy, trackerTokenSource);
      return copy;
   }

   /// <summary>
   /// The replacer context maps the child first, and a new node is emitted around the result.
   /// </summary>
   protected override Compound Replace (ReplacerContext ctx)
   {
      return PyEmit.Instance.CreateAtomGroup(ctx.Apply(Group));
   }

   private const long uniqueKey = 638309936253216030L;
   [Export(typeof(ISerializerDelegate))]
   internal class Serializer : CompoundSerializer<PyAtomGroup>
   {
      public override long Key => uniqueKey;

      protected override void WriteChildren (PyAtomGroup node, SerializerContext ctx)
      {
         ctx.Write(node.Group);
      }

      protected override PyAtomGroup CreateObject (SerializerContext ctx)
      {
         // Mirrors WriteChildren: the single child read back is cast to PyGroup and stored without
         // validation.
         return new PyAtomGroup((PyGroup)ctx.Read(), 0);
      }
   }
   public class Builder : CompoundBuilder<PyAtomGroup>
   {
      private Member<PyGroup> group;

      /// <summary>
      /// Seeding from the origin lets a caller change only the child and still keep the origin for
      /// copy tracking.
      /// </summary>
      public Builder (PyAtomGroup? origin = null) : base(origin)
      {
         if (origin != null) {
            group.Value = origin.Group;
         }
      }

      public override int TypeId => PyConstants.AtomGroup;

      public PyGroup Group
      {
         get => group.Value;
         // Assigning null throws at once, so the member never holds a null set through this
         // property.
         set => group.SetValue(
            value ?? throw new System.ArgumentNullException(nameof(value), "Group value can't be null."),
            this);
      }

      public TBuilder GetGroupBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory)
         where TNode : PyGroup
         where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
         // Returns a sub-builder tied to the group member, so edits made through it feed the
         // eventual child.
         return ((IBaseBuilder)this).GetBuilder(factory, ref group);
      }

      public void SetGroupBuilder<TNode>(IAstBuilder<TNode> builder)
         where TNode : PyGroup
      {
         group.SetBuilder(builder, this);
      }

      public MemberProxy<PyGroup> GetGroupSlot ()
      {
         // The proxy reaches the field through a ref-returning static lambda rather than copying
         // the member.
         return CreateMemberProxy(this, static builder => ref builder.group);
      }

      protected override PyAtomGroup BuildImpl ()
      {
         // Origin present: the node is copied with the member's current value, which Copy replaces
         // with the original Group when null.
         if (Origin != null) {
            return Origin.Copy(
               group.GetValue(),
               CopyTrackerToken
            );
         }
         try {
            return PyEmit.Instance.AtomGroup(
               group.GetValue()
            );
         } catch (System.ArgumentNullException e) {
            // Converts the emitter's ArgumentNullException into the builder's missing-member
            // error.
            throw GetMissingMemberException(e);
         }
      }
   }
}
