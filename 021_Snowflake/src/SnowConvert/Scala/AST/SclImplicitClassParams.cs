/*
 * Represents Scala implicit class parameters as four required children, Lpar, Implicit,
 * ClassParams and Rpar, and provides construction, copying, replacement, serialization and a
 * builder for the node. Public constructors reject any null child before storing it; the
 * int-tagged constructor used by deserialization and the error-node constructors skip that check.
 * Copy can swap only ClassParams and reuses the other three children, while Replace runs all four
 * through the replacer context. The builder tracks ClassParams alone, so Lpar, Implicit and Rpar
 * come from the origin node when it copies and are not supplied by the builder when there is no
 * origin.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST
{
   public class SclImplicitClassParams : SclCompound
   {
      /// <summary>
      /// Every child is readonly; changing one means making a new node through Copy, Replace or the
      /// Builder.
      /// </summary>
      public readonly SclPunctuator Lpar;
      public readonly SclKeyword Implicit;
      public readonly SclClassParams ClassParams;
      public readonly SclPunctuator Rpar;
      public const string NodeName = @"ImplicitClassParams";
      #pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      internal SclImplicitClassParams(
            SclPunctuator lpar,
            SclKeyword @implicit,
            SclClassParams classParams,
            SclPunctuator rpar) : this(MemberValidation(
            lpar,
            @implicit,
            classParams,
            rpar) ? lpar : null,
                  @implicit,
                  classParams,
                  rpar,
                  0)
      {
      }
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      private static bool MemberValidation(
            SclPunctuator lpar,
            SclKeyword @implicit,
            SclClassParams classParams,
            SclPunctuator rpar)
      {
         // Checks in field order and names only the first null found. For example, with lpar set
         // and both @implicit and rpar null, the exception names Implicit.
         var nullMember =
            lpar == null ? "Lpar" :
            @implicit == null ? "Implicit" :
            classParams == null ? "ClassParams" :
            rpar == null ? "Rpar" :
            null;
         if (nullMember != null)
            throw new ArgumentNullException(nullMember, "SclImplicitClassParams must not contain null members.");
         return true;
      }
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      protected SclImplicitClassParams(
            SclPunctuator lpar,
            SclKeyword @implicit,
            SclClassParams classParams,
            SclPunctuator rpar,
            int __dummyForSignatureUniqueness)
        :base(0)
      {
         Lpar = lpar;
         Implicit = @implicit;
         ClassParams = classParams;
         Rpar = rpar;
      }

#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      internal SclImplicitClassParams(
            SclPunctuator lpar,
            SclKeyword @implicit,
            SclClassParams classParams,
            SclPunctuator rpar,
            ref LocationInfo locationInfo)
        :this(
            ref locationInfo,
            MemberValidation(
            lpar,
            @implicit,
            classParams,
            rpar)
            ? lpar : null,
            @implicit,
            classParams,
            rpar)
      {
      }

#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      protected SclImplicitClassParams(
            ref LocationInfo locationInfo,
            SclPunctuator lpar,
            SclKeyword @implicit,
            SclClassParams classParams,
            SclPunctuator rpar)
        :base(ref locationInfo, false)
      {
         Lpar = lpar;
         Implicit = @implicit;
         ClassParams = classParams;
         Rpar = rpar;
      }

#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      protected SclImplicitClassParams(ref LocationInfo locationInfo, bool isError)
         :base(ref locationInfo, isError)
      {
      }
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      protected internal SclImplicitClassParams(Sequence<PlainAtom> text)
        : base(text)
      { }
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      protected internal SclImplicitClassParams(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
      { }
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      protected SclImplicitClassParams(PlainAtom node)
        : base(node)
      { }
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      protected override int AstType => SclConstants.ImplicitClassParams;
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      protected override int GetSlot(int index, ref Slot slot)
      {
         // Indices 0 to 3 follow Lpar, Implicit, ClassParams and Rpar, the same order the
         // serializer writes; SlotCount must stay 4 to match.
         switch(index)
         {
            case 0: return slot.Fill(Lpar);
            case 1: return slot.Fill(Implicit);
            case 2: return slot.Fill(ClassParams);
            case 3: return slot.Fill(Rpar);
            default:
               throw new ArgumentException("Index out of bounds");
         }
      }
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      protected override int SlotCount => 4;
#pragma warning disable
#pragma warning restore
      /// <summary>
      /// Returned as Serializer.Key to tag this node type's serialized form.
      /// </summary>
      const long uniqueKey = 637654928056884390L;
      private static SclImplicitClassParams.Factory199 factory;

#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      public static Factory<SclImplicitClassParams, Builder> Factory =>
         factory ?? (factory = new Factory199());
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      public SclImplicitClassParams Copy(
            SclClassParams classParams = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
      {
         var copy = SclEmit.Instance.CreateImplicitClassParams(
            Lpar,
            Implicit,
            classParams ?? ClassParams,
            Rpar);
         TrackCopy(copy, trackerTokenSource);
         return copy;
      }
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      protected override Compound Replace(ReplacerContext ctx)
      {
         // Unlike Copy, every child passes through ctx.Apply, including the punctuators and the
         // keyword.
         return SclEmit.Instance.CreateImplicitClassParams(
            ctx.Apply<SclPunctuator>(Lpar),
            ctx.Apply<SclKeyword>(Implicit),
            ctx.Apply<SclClassParams>(ClassParams),
            ctx.Apply<SclPunctuator>(Rpar));
      }
      private sealed class Factory199 : Factory<SclImplicitClassParams, Builder>
      {
#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
         protected override SclImplicitClassParams CreateErrorNode(ref LocationInfo location)
         {
            return new SclImplicitClassParams(ref location);
         }
#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
         protected override SclImplicitClassParams CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new SclImplicitClassParams(text);
         }
#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
         public override Builder CreateBuilder(SclImplicitClassParams node)
         {
            return new Builder(node);
         }
      }
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      [Export(typeof(ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<SclImplicitClassParams>
      {
#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
         public override long Key
         {
            get { return uniqueKey; }
         }
#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
         protected override void WriteChildren(SclImplicitClassParams node, SerializerContext ctx)
         {
            // The order of these writes defines the layout that CreateObject reads back with
            // casts. Changing one side alone makes the casts fail, or silently swaps Lpar and
            // Rpar, since both are SclPunctuator.
            ctx.Write(node.Lpar);
            ctx.Write(node.Implicit);
            ctx.Write(node.ClassParams);
            ctx.Write(node.Rpar);
         }
#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
         protected override SclImplicitClassParams CreateObject(SerializerContext ctx)
         {
            // Reads in write order and uses the unchecked constructor, so no null validation runs
            // on deserialized children.
            return new SclImplicitClassParams(
               (SclPunctuator)ctx.Read(),
               (SclKeyword)ctx.Read(),
               (SclClassParams)ctx.Read(),
               (SclPunctuator)ctx.Read(),
               0);
         }
      }
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      public class Builder : CompoundBuilder<SclImplicitClassParams>
      {
         BaseBuilder.Member<SclClassParams> _classParams;
#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
         public Builder(SclImplicitClassParams origin = null)
            : base(origin)
         {
            if (origin != null)
            {
               // Only ClassParams is taken from the origin; Lpar, Implicit and Rpar stay on Origin
               // and reach the result through Copy.
               _classParams.Value = origin.ClassParams;
            }
         }


#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
         public override int TypeId { get { return SclConstants.ImplicitClassParams; } }

#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
         public SclClassParams ClassParams {
            get { return _classParams.Value; }
            // A null assignment throws at once, so ClassParams can't be cleared through this
            // setter; a builder with no origin keeps a null ClassParams until it is set.
            set { _classParams.SetValue(value ?? throw new ArgumentNullException("value", "ClassParams value can't be null."), this); }
         }
#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
         public TBuilder GetClassParamsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclClassParams
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
         {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclClassParams, TNode, TBuilder>(factory, ref _classParams);
         }
#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
         public SclClassParams.Builder GetClassParamsBuilder() => GetClassParamsBuilder(SclClassParams.Factory);
#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
         public void SetClassParamsBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SclClassParams
         {
            _classParams.SetBuilder(builder, this);
         }
#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
        public MemberProxy<SclClassParams> GetClassParamsSlot() => CreateMemberProxy(this, static _ => ref _._classParams);

#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
         protected override SclImplicitClassParams BuildImpl()
         {
            // With an origin, Copy keeps the origin's tokens and carries over CopyTrackerToken.
            // Without one, the node is emitted from ClassParams and the builder's Comments, and an
            // ArgumentNullException is rethrown as the exception from GetMissingMemberException.
            if (Origin != null)
            {
               return Origin.Copy(
            _classParams.Builder?.Build() ?? _classParams.Value,
            CopyTrackerToken);
            }
            else
            {
               try
               {
                  return SclEmit.Instance.ImplicitClassParams(
            _classParams.Builder?.Build() ?? _classParams.Value,
               Comments);
               }
               catch (ArgumentNullException nullArgEx)
               {
                  throw GetMissingMemberException(nullArgEx);
               }
            }
         }
      }
   }
}
