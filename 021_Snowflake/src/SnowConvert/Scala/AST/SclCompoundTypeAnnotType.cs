/*
 * Represents a Scala compound type as a Sequence<SclAnnotType, SclWith> plus an optional
 * refinement, and provides construction, copying, replacement, serialization and a builder for it.
 * Public constructors validate AnnotTypes, then chain to protected ones that store the fields; the
 * serializer and the factory's error paths use the unchecked constructors instead. Copy and
 * Replace make new nodes through SclEmit.Instance, while the nested Builder collects values or
 * child builders and calls Copy when it started from an existing node. GetSlot, WriteChildren and
 * CreateObject all use the same child order: AnnotTypes, then Refinement.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST
{
   public class SclCompoundTypeAnnotType : SclCompoundType
   {
      public readonly Sequence<SclAnnotType, SclWith> AnnotTypes;
      /// <summary>
      /// Option is a value type here (Copy takes it as Option&lt;SclRefinement&gt;?), so an absent
      /// refinement is an empty Option rather than null, which is why MemberValidation does not
      /// check it.
      /// </summary>
      public readonly Option<SclRefinement> Refinement;
      public const string NodeName = @"CompoundTypeAnnotType";
      /// <summary>
      /// Takes the name of the first annotated type; an empty sequence yields null through
      /// FirstOrDefault and the null-conditional call.
      /// </summary>
      public override string GetName()
      {
         return AnnotTypes.FirstOrDefault()?.GetName();
      }
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      internal SclCompoundTypeAnnotType(
            Sequence<SclAnnotType, SclWith> annotTypes,
            Option<SclRefinement> refinement) : this(MemberValidation(
            annotTypes) ? annotTypes : null,
                  refinement,
                  0)
      {
      }
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      private static bool MemberValidation(
            Sequence<SclAnnotType, SclWith> annotTypes)
      {
         // Only AnnotTypes is checked; the exception carries the member name, which
         // Builder.BuildImpl catches and passes to GetMissingMemberException.
         var nullMember = annotTypes == null ? "AnnotTypes" : null;
         if (nullMember != null)
            throw new ArgumentNullException(nullMember, "SclCompoundTypeAnnotType must not contain null members.");
         return true;
      }
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      protected SclCompoundTypeAnnotType(
            Sequence<SclAnnotType, SclWith> annotTypes,
            Option<SclRefinement> refinement,
            int __dummyForSignatureUniqueness)
        :base(0)
      {
         AnnotTypes = annotTypes;
         Refinement = refinement;
      }

#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      internal SclCompoundTypeAnnotType(
            Sequence<SclAnnotType, SclWith> annotTypes,
            Option<SclRefinement> refinement,
            ref LocationInfo locationInfo)
        :this(
            ref locationInfo,
            MemberValidation(
            annotTypes)
            ? annotTypes : null,
            refinement)
      {
      }

#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      protected SclCompoundTypeAnnotType(
            ref LocationInfo locationInfo,
            Sequence<SclAnnotType, SclWith> annotTypes,
            Option<SclRefinement> refinement)
        :base(ref locationInfo, false)
      {
         AnnotTypes = annotTypes;
         Refinement = refinement;
      }

#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      protected SclCompoundTypeAnnotType(ref LocationInfo locationInfo, bool isError)
         :base(ref locationInfo, isError)
      {
      }
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      protected internal SclCompoundTypeAnnotType(Sequence<PlainAtom> text)
        : base(text)
      { }
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      protected internal SclCompoundTypeAnnotType(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
      { }
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      protected SclCompoundTypeAnnotType(PlainAtom node)
        : base(node)
      { }
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      protected override int AstType => SclConstants.CompoundTypeAnnotType;
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      protected override int GetSlot(int index, ref Slot slot)
      {
         // Slot indices follow the field order, 0 for AnnotTypes and 1 for Refinement; any other
         // index throws, and SlotCount must stay at 2 to match.
         switch(index)
         {
            case 0: return AnnotTypes.Fill(ref slot);
            case 1: return Refinement.Fill(ref slot);
            default:
               throw new ArgumentException("Index out of bounds");
         }
      }
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      protected override int SlotCount => 2;
#pragma warning disable
#pragma warning restore
      /// <summary>
      /// Returned as Serializer.Key to tag this node type's serialized form.
      /// </summary>
      const long uniqueKey = 637641136405137278L;
      private static SclCompoundTypeAnnotType.Factory200 factory;

#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      public static Factory<SclCompoundTypeAnnotType, Builder> Factory =>
         factory ?? (factory = new Factory200());
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      public SclCompoundTypeAnnotType Copy(
            Sequence<SclAnnotType, SclWith> annotTypes = null,
            Option<SclRefinement>? refinement = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
      {
         var copy = SclEmit.Instance.CreateCompoundTypeAnnotType(
            annotTypes ?? AnnotTypes,
            refinement.HasValue ? refinement.Value : Refinement);
         TrackCopy(copy, trackerTokenSource);
         return copy;
      }
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      protected override Compound Replace(ReplacerContext ctx)
      {
         // Each child passes through ctx.Apply before the new node is made, so a replacement can
         // change either member.
         return SclEmit.Instance.CreateCompoundTypeAnnotType(
            ctx.Apply<SclAnnotType, SclWith>(AnnotTypes),
            ctx.Apply<SclRefinement>(Refinement));
      }
      private sealed class Factory200 : Factory<SclCompoundTypeAnnotType, Builder>
      {
#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
         protected override SclCompoundTypeAnnotType CreateErrorNode(ref LocationInfo location)
         {
            return new SclCompoundTypeAnnotType(ref location);
         }
#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
         protected override SclCompoundTypeAnnotType CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new SclCompoundTypeAnnotType(text);
         }
#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
         public override Builder CreateBuilder(SclCompoundTypeAnnotType node)
         {
            return new Builder(node);
         }
      }
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      [Export(typeof(ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<SclCompoundTypeAnnotType>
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
         protected override void WriteChildren(SclCompoundTypeAnnotType node, SerializerContext ctx)
         {
            // The write order must match the read order in CreateObject.
            node.AnnotTypes.Serialize(ctx);
            node.Refinement.Serialize(ctx);
         }
#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
         protected override SclCompoundTypeAnnotType CreateObject(SerializerContext ctx)
         {
            // Reads the children in write order and uses the unchecked constructor, so no member
            // validation runs on deserialized data.
            return new SclCompoundTypeAnnotType(
               Sequence<SclAnnotType,SclWith>.Read(ctx),
               Option<SclRefinement>.Read(ctx),
               0);
         }
      }
#pragma warning disable
      [ExcludeFromCodeCoverage]
#pragma warning restore
      public class Builder : CompoundBuilder<SclCompoundTypeAnnotType>
      {
         Sequence<SclAnnotType,SclWith> _annotTypes;
         SequenceBuilder<SclAnnotType,SclWith> _annotTypesBuilder;
         BaseBuilder.Member<SclRefinement> _refinement;
#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
         public Builder(SclCompoundTypeAnnotType origin = null)
            : base(origin)
         {
            if (origin != null)
            {
               // Refinement is copied only when the Option has a value, so a builder made from a
               // node without a refinement leaves _refinement empty.
               _annotTypes = origin.AnnotTypes;
               if (origin.Refinement.HasValue)
               {
                  _refinement.Value = origin.Refinement.Value;
               }
            }
         }


#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
         public override int TypeId { get { return SclConstants.CompoundTypeAnnotType; } }

#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
         public SequenceBuilder<SclAnnotType,SclWith> AnnotTypesBuilder
         {
            // Created lazily from the current _annotTypes; once it exists, BuildImpl uses its
            // output instead of _annotTypes.
            get { return _annotTypesBuilder ?? (_annotTypesBuilder = CreateSequenceBuilder(_annotTypes)); }
         }
#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
         public Sequence<SclAnnotType,SclWith> AnnotTypes
         {
            get { return _annotTypes; }
            // Assigning a whole sequence drops any sequence builder; otherwise BuildImpl would
            // ignore the new value in favour of the stale builder.
            set {
               _annotTypes = value;
               SetModified();
               _annotTypesBuilder = null;
            }
         }

#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
         public SclRefinement Refinement {
            get { return _refinement.Value; }
            set { _refinement.SetValue(value, this); }
         }
#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
         public TBuilder GetRefinementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclRefinement
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
         {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclRefinement, TNode, TBuilder>(factory, ref _refinement);
         }
#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
         public SclRefinement.Builder GetRefinementBuilder() => GetRefinementBuilder(SclRefinement.Factory);
#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
         public void SetRefinementBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SclRefinement
         {
            _refinement.SetBuilder(builder, this);
         }
#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
        public MemberProxy<SclRefinement> GetRefinementSlot() => CreateMemberProxy(this, static _ => ref _._refinement);

#pragma warning disable
         [ExcludeFromCodeCoverage]
#pragma warning restore
         protected override SclCompoundTypeAnnotType BuildImpl()
         {
            // With an origin, the result is a Copy that carries over CopyTrackerToken. Without
            // one, a new node is emitted, and an ArgumentNullException is rethrown as the
            // exception from GetMissingMemberException.
            if (Origin != null)
            {
               return Origin.Copy(
            _annotTypesBuilder?.Build() ?? _annotTypes,
            _refinement.Builder?.Build() ?? _refinement.Value,
            CopyTrackerToken);
            }
            else
            {
               try
               {
                  return SclEmit.Instance.CompoundTypeAnnotType(
            _annotTypesBuilder?.Build() ?? _annotTypes,
            _refinement.Builder?.Build() ?? _refinement.Value);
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
