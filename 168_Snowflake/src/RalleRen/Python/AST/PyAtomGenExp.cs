/*
 * Wraps a single PyGenExp child as an atom node in the Python syntax tree and takes its name from
 * that child. Construction checks the child before the base constructor runs, and the error
 * overloads build placeholder nodes from a location or raw text. Copy and Replace rebuild the node
 * through PyEmit, and the Serializer writes and reads the one child. The nested Builder keeps an
 * editable child member, which it either applies over an origin node or emits as a new node.
 */
namespace Snowflake.SnowConvert.Python.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

public class PyAtomGenExp : PyAtomElem
{
   public readonly PyGenExp GenExp;

   #region NodeProperties
   public const string NodeName = "AtomGenExp";

   /// <summary>
   /// The atom has no name of its own and reports the child's name.
   /// </summary>
   public override string GetName ()
   {
      return GenExp.GetName();
   }
   #endregion
   /// <summary>
   /// Because MemberValidation runs inside the chained call, a null genExp raises
   /// ArgumentNullException naming GenExp before the node exists. A valid genExp passes through
   /// unchanged.
   /// </summary>
   internal PyAtomGenExp (PyGenExp genExp)
      : this(MemberValidation(genExp) ? genExp : null, 0) { }

   private static bool MemberValidation (PyGenExp genExp) {
      string _unnamed;

      _unnamed = (genExp == null) ? nameof(GenExp) : null;

      if (_unnamed != null) {
         throw new System.ArgumentNullException(_unnamed, "PyAtomGenExp must not contain null members.");
      }
      return true;
   }

   protected PyAtomGenExp (PyGenExp genExp, int __filler)
      : base(0)
   {
      GenExp = genExp;
   }

   internal PyAtomGenExp (PyGenExp genExp, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(genExp) ? genExp : null) { }

   protected PyAtomGenExp (ref LocationInfo locationInfo, PyGenExp genExp)
      : base(ref locationInfo)
   {
      GenExp = genExp;
   }

   protected PyAtomGenExp (ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) { }

   protected internal PyAtomGenExp (Sequence<PlainAtom> text)
      : base(text) { }

   protected internal PyAtomGenExp (ref LocationInfo locationInfo)
      : base(ref locationInfo, true) { }

   protected PyAtomGenExp (PlainAtom node)
      : base(node) { }

   protected override int AstType => PyConstants.AtomGenExp;

   protected override int GetSlot (int index, ref Slot slot)
   {
      if (index == 0) return slot.Fill(GenExp);
      throw new System.ArgumentException("Index out of bounds");
   }

   protected override int SlotCount => 1;

   private static Factory348? factory;

   public static Factory<PyAtomGenExp, Builder> Factory => factory ?? (factory = new Factory348());

   private class Factory348 : Factory<PyAtomGenExp, Builder>
   {
      protected override PyAtomGenExp CreateErrorNode (ref LocationInfo location)
      {
         return new PyAtomGenExp(ref location);
      }

      protected override PyAtomGenExp CreateErrorNode (Sequence<PlainAtom> text)
      {
         return new PyAtomGenExp(text);
      }

      public override Builder CreateBuilder (PyAtomGenExp node) => new Builder(node);
   }

   /// <summary>
   /// Passing a child puts it into the copy, while null keeps the current GenExp, so Copy() with no
   /// arguments yields an equivalent new node. The copy is then registered through TrackCopy with
   /// the given token source.
   /// </summary>
   public PyAtomGenExp Copy (PyGenExp? genExp = null, ICopyTrackerTokenSource? trackerTokenSource = null)
   {
      var copy = PyEmit.Instance.CreateAtomGenExp(genExp ?? GenExp);
      TrackCopy(copy, trackerTokenSource);
      return copy;
   }

   /// <summary>
   /// Rebuilds the node with the child as transformed by the replacer context, leaving this
   /// readonly node untouched.
   /// </summary>
   protected override Compound Replace (ReplacerContext ctx)
   {
      return PyEmit.Instance.CreateAtomGenExp(ctx.Apply(GenExp));
   }

   private const long uniqueKey = 638309936253215160L;
   [Export(typeof(ISerializerDelegate))]
   internal class Serializer : CompoundSerializer<PyAtomGenExp>
   {
      public override long Key => uniqueKey;

      protected override void WriteChildren (PyAtomGenExp node, SerializerContext ctx)
      {
         ctx.Write(node.GenExp);
      }

      protected override PyAtomGenExp CreateObject (SerializerContext ctx)
      {
         return new PyAtomGenExp((PyGenExp)ctx.Read(), 0);
      }
   }
   public class Builder : CompoundBuilder<PyAtomGenExp>
   {
      /// <summary>
      /// Starts empty unless the constructor seeds it from the origin node.
      /// </summary>
      private Member<PyGenExp> genExp;

      public Builder (PyAtomGenExp? origin = null) : base(origin)
      {
         if (origin != null) {
            genExp.Value = origin.GenExp;
         }
      }

      public override int TypeId => PyConstants.AtomGenExp;

      public PyGenExp GenExp
      {
         get => genExp.Value;
         // Null is rejected here with ArgumentNullException instead of being stored.
         set => genExp.SetValue(
            value ?? throw new System.ArgumentNullException(nameof(value), "GenExp value can't be null."),
            this);
      }

      public TBuilder GetGenExpBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory)
         where TNode : PyGenExp
         where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
         // Hands out a builder for the child made by the given factory, bound to this member by
         // reference.
         return ((IBaseBuilder)this).GetBuilder(factory, ref genExp);
      }

      public void SetGenExpBuilder<TNode>(IAstBuilder<TNode> builder)
         where TNode : PyGenExp
      {
         genExp.SetBuilder(builder, this);
      }

      public MemberProxy<PyGenExp> GetGenExpSlot ()
      {
         // The static lambda returns a reference to the field, so the proxy reads and writes the
         // member in place on this builder.
         return CreateMemberProxy(this, static builder => ref builder.genExp);
      }

      protected override PyAtomGenExp BuildImpl ()
      {
         // With an origin, the current member value goes to Copy. If that value is null, Copy
         // falls back to the origin's own child.
         if (Origin != null) {
            return Origin.Copy(
               genExp.GetValue(),
               CopyTrackerToken
            );
         }
         try {
            return PyEmit.Instance.AtomGenExp(
               genExp.GetValue()
            );
         } catch (System.ArgumentNullException e) {
            // An ArgumentNullException from emission is reported as this builder's missing-member
            // exception.
            throw GetMissingMemberException(e);
         }
      }
   }
}
