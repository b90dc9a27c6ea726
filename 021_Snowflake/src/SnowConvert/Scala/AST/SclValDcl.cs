/*
 * Defines the syntax-tree node for a Scala value declaration made of an identifier list, a colon
 * punctuator and a type, all three required to be non-null. The name helpers read from the Ids and
 * Type children. The node is created through validating internal constructors, Copy, Replace or
 * the Serializer. The Builder tracks only Ids and Type, so the colon comes either from the origin
 * node during a copy or from SclEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;


namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclValDcl : global::Snowflake.SnowConvert.Scala.AST.SclCompound

    {
      public readonly global::Snowflake.SnowConvert.Scala.AST.SclIds Ids;
      public readonly SclPunctuator Colon;
      public readonly global::Snowflake.SnowConvert.Scala.AST.SclType Type;
      public const string NodeName = "ValDcl";
      private static Factory69 factory;      

      /// <summary>
      /// Delegates entirely to the identifier list.
      /// </summary>
      public string[] GetNames()
      {
        return this.Ids.GetNames();
      }

      public string GetTypeName()
      {
        return this.Type.GetName();
      }

      /// <summary>
      /// Returns the first identifier, so a declaration listing a and b yields "a". An empty
      /// identifier list throws NotSupportedException instead of returning null.
      /// </summary>
      public override string GetName()
      {
        if(this.Ids.GetNames().Length == 0)
        {
          throw new System.NotSupportedException("Node of type SclVarDcl should have at least one Name or Id.");
        }

        return this.Ids.GetNames()[0];
      }

      /// <summary>
      /// Identifies this node type to the Serializer through its Key property.
      /// </summary>
      private const long uniqueKey = 637648912718034927L;

      /// <summary>
      /// Validation runs inside the this(...) argument and either passes or throws, so the default
      /// branch is never used.
      /// </summary>
      [ExcludeFromCodeCoverage]
      internal SclValDcl(global::Snowflake.SnowConvert.Scala.AST.SclIds ids, SclPunctuator colon, global::Snowflake.SnowConvert.Scala.AST.SclType type) : this(MemberValidation(ids, colon, type) ? ids : default(global::Snowflake.SnowConvert.Scala.AST.SclIds), colon, type, 0) {}

      [ExcludeFromCodeCoverage]
      private static bool MemberValidation(global::Snowflake.SnowConvert.Scala.AST.SclIds ids, SclPunctuator colon, global::Snowflake.SnowConvert.Scala.AST.SclType type)
      {
        // Checks in the order Ids, Colon, Type, and names only the first null one.
        string throwArgumentNullException = null == ids ? "Ids" : null == colon ? "Colon" : null == type ? "Type" : null;
        if(null != throwArgumentNullException) { throw new ArgumentNullException(throwArgumentNullException, "SclValDcl must not contain null members."); }
        return true;
      }

      /// <summary>
      /// The __filler parameter only separates this overload from the validating one; no null
      /// checks happen here.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected SclValDcl(global::Snowflake.SnowConvert.Scala.AST.SclIds ids, SclPunctuator colon, global::Snowflake.SnowConvert.Scala.AST.SclType type, int __filler) : base(0)
      {
      this.Ids = ids;
      this.Colon = colon;
      this.Type = type;
      }

      /// <summary>
      /// Performs the same validation as above, then forwards the location info to the base node.
      /// </summary>
      [ExcludeFromCodeCoverage]
      internal SclValDcl(global::Snowflake.SnowConvert.Scala.AST.SclIds ids, SclPunctuator colon, global::Snowflake.SnowConvert.Scala.AST.SclType type, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(ids, colon, type) ? ids : default(global::Snowflake.SnowConvert.Scala.AST.SclIds), colon, type) {}

      [ExcludeFromCodeCoverage]
      protected SclValDcl(ref LocationInfo locationInfo, global::Snowflake.SnowConvert.Scala.AST.SclIds ids, SclPunctuator colon, global::Snowflake.SnowConvert.Scala.AST.SclType type) : base(ref locationInfo, false)
      {
      this.Ids = ids;
      this.Colon = colon;
      this.Type = type;
      }

      /// <summary>
      /// Error-node constructor that leaves Ids, Colon and Type unset.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected SclValDcl(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
      {
      }

      [ExcludeFromCodeCoverage]
      protected internal SclValDcl(Sequence<PlainAtom> text) : base(text)
      {
      }

      [ExcludeFromCodeCoverage]
      protected internal SclValDcl(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

      [ExcludeFromCodeCoverage]
      protected SclValDcl(PlainAtom node) : base(node)
      {
      }

      [ExcludeFromCodeCoverage]
      protected override int AstType => SclConstants.ValDcl;

      /// <summary>
      /// Each child is a single node, so the slot is filled directly. Any index outside 0 to 2
      /// throws ArgumentException.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Slot slot)
      {
        switch(index) {
            case 0:
                return slot.Fill(this.Ids);
            case 1:
                return slot.Fill(this.Colon);
            case 2:
                return slot.Fill(this.Type);
        default:
            throw new ArgumentException("Index out of bounds");
        }
      }

      [ExcludeFromCodeCoverage]
      protected override int SlotCount => 3;

      [ExcludeFromCodeCoverage]
      public static Factory<global::Snowflake.SnowConvert.Scala.AST.SclValDcl, global::Snowflake.SnowConvert.Scala.AST.SclValDcl.Builder> Factory => factory ?? (factory = new Factory69());

      /// <summary>
      /// Colon cannot be replaced; the copy always reuses this node's colon. A null argument keeps
      /// the current Ids or Type.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public global::Snowflake.SnowConvert.Scala.AST.SclValDcl Copy(global::Snowflake.SnowConvert.Scala.AST.SclIds ids = null, global::Snowflake.SnowConvert.Scala.AST.SclType type = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
      {
        var ret = global::Snowflake.SnowConvert.Scala.AST.SclEmit.Instance.CreateValDcl(ids ?? this.Ids, this.Colon, type ?? this.Type);
        base.TrackCopy(ret, trackerTokenSource);
        return ret;
      }

      [ExcludeFromCodeCoverage]
      protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
      {
          // Rebuilds with every child passed through the replacer context, including the colon.
          return global::Snowflake.SnowConvert.Scala.AST.SclEmit.Instance.CreateValDcl(ctx.Apply(this.Ids), ctx.Apply(this.Colon), ctx.Apply(this.Type));
      }

      [ExcludeFromCodeCoverage]
      private class Factory69 : Factory<global::Snowflake.SnowConvert.Scala.AST.SclValDcl, global::Snowflake.SnowConvert.Scala.AST.SclValDcl.Builder>
      {
        /// <summary>
        /// Both error factories create nodes with no members, one from location info and one from
        /// raw text.
        /// </summary>
        protected override global::Snowflake.SnowConvert.Scala.AST.SclValDcl CreateErrorNode(ref LocationInfo location) => new global::Snowflake.SnowConvert.Scala.AST.SclValDcl(ref location);

        protected override global::Snowflake.SnowConvert.Scala.AST.SclValDcl CreateErrorNode(Sequence<PlainAtom> text) => new global::Snowflake.SnowConvert.Scala.AST.SclValDcl(text);

        public override global::Snowflake.SnowConvert.Scala.AST.SclValDcl.Builder CreateBuilder(global::Snowflake.SnowConvert.Scala.AST.SclValDcl node) => new global::Snowflake.SnowConvert.Scala.AST.SclValDcl.Builder(node);
      }

      [ExcludeFromCodeCoverage]
      [Export(typeof(ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<SclValDcl>
      {
        public override long Key => uniqueKey;

        protected override void WriteChildren(global::Snowflake.SnowConvert.Scala.AST.SclValDcl node, SerializerContext ctx)
        {
          // Children are written as whole nodes in the order Ids, Colon, Type.
          ctx.Write<global::Snowflake.SnowConvert.Scala.AST.SclIds>(node.Ids);
          ctx.Write<global::Snowflake.SnowConvert.Scala.AST.SclPunctuator>(node.Colon);
          ctx.Write<global::Snowflake.SnowConvert.Scala.AST.SclType>(node.Type);
        }

        /// <summary>
        /// Casts each value read back in write order; a value of the wrong type fails the cast.
        /// Uses the non-validating constructor.
        /// </summary>
        protected override global::Snowflake.SnowConvert.Scala.AST.SclValDcl CreateObject(SerializerContext ctx) => new global::Snowflake.SnowConvert.Scala.AST.SclValDcl((global::Snowflake.SnowConvert.Scala.AST.SclIds)ctx.Read(), (global::Snowflake.SnowConvert.Scala.AST.SclPunctuator)ctx.Read(), (global::Snowflake.SnowConvert.Scala.AST.SclType)ctx.Read(), 0);
      }

      [ExcludeFromCodeCoverage]
      public class Builder : CompoundBuilder<SclValDcl>
      {
        /// <summary>
        /// Each Member holds either a plain value or a nested builder; BuildImpl prefers the
        /// builder.
        /// </summary>
        private global::Zenletia.Common.AST.BaseBuilder.Member<SclIds> ids;
        private global::Zenletia.Common.AST.BaseBuilder.Member<global::Snowflake.SnowConvert.Scala.AST.SclType> type;
        public Builder(global::Snowflake.SnowConvert.Scala.AST.SclValDcl origin = default) : base(origin)
        {
          if (origin != null) {
            this.ids.Value = origin.Ids;
            this.type.Value = origin.Type;
          }
        }

        public override int TypeId => SclConstants.ValDcl;

        /// <summary>
        /// Get & set method for the member `Ids`
        /// </summary>
        public SclIds Ids
        {
          get => ids.Value;
          // Unlike SclUnit's optional Definitions, both members here reject null at assignment.
          set => ids.SetValue(value ?? throw new ArgumentNullException("value", "Ids value can't be null."), this);
        }

        /// <summary>
        /// Returns a builder for the member `Ids`
        /// </summary>
        public TBuilder GetIdsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Snowflake.SnowConvert.Scala.AST.SclIds where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> => ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<global::Snowflake.SnowConvert.Scala.AST.SclIds, TNode, TBuilder>(factory, ref ids);

        /// <summary>
        /// Returns a builder for the member `Ids`
        /// </summary>
        public global::Snowflake.SnowConvert.Scala.AST.SclIds.Builder GetIdsBuilder() => GetIdsBuilder<global::Snowflake.SnowConvert.Scala.AST.SclIds, SclIds.Builder>(SclIds.Factory);
        
        /// <summary>
        /// Sets a builder for the member `Ids`
        /// </summary>
        public void SetIdsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Snowflake.SnowConvert.Scala.AST.SclIds => ids.SetBuilder(builder, this);

        /// <summary>
        /// Returns a member proxy for the member `Ids`
        /// </summary>
        public MemberProxy<global::Snowflake.SnowConvert.Scala.AST.SclIds> GetIdsSlot() => CreateMemberProxy<SclValDcl.Builder, global::Snowflake.SnowConvert.Scala.AST.SclIds>(this, new MemberAccessor<global::Snowflake.SnowConvert.Scala.AST.SclIds, global::Snowflake.SnowConvert.Scala.AST.SclValDcl.Builder>(static builder => ref builder.ids));
        /// <summary>
        /// Get & set method for the member `Type`
        /// </summary>
        public SclType Type
        {
          get => type.Value;
          set => type.SetValue(value ?? throw new ArgumentNullException("value", "Type value can't be null."), this);
        }

        /// <summary>
        /// Returns a builder for the member `Type`
        /// </summary>
        public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Snowflake.SnowConvert.Scala.AST.SclType where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> => ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<global::Snowflake.SnowConvert.Scala.AST.SclType, TNode, TBuilder>(factory, ref type);
        /// <summary>
        /// Sets a builder for the member `Type`
        /// </summary>
        public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Snowflake.SnowConvert.Scala.AST.SclType => type.SetBuilder(builder, this);

        /// <summary>
        /// Returns a member proxy for the member `Type`
        /// </summary>
        public MemberProxy<global::Snowflake.SnowConvert.Scala.AST.SclType> GetTypeSlot() => CreateMemberProxy<SclValDcl.Builder, global::Snowflake.SnowConvert.Scala.AST.SclType>(this, new MemberAccessor<global::Snowflake.SnowConvert.Scala.AST.SclType, global::Snowflake.SnowConvert.Scala.AST.SclValDcl.Builder>(static builder => ref builder.type));
        /// <summary>
        /// With an Origin, the node is rebuilt through Copy, which keeps the origin's colon.
        /// Without one, SclEmit receives type first, then ids and the builder's comments. A missing
        /// member surfaces as a missing-member exception.
        /// </summary>
        protected override SclValDcl BuildImpl() {
            if (this.Origin != null) {
              return this.Origin.Copy(ids.Builder?.Build() ?? ids.Value, type.GetValue(), CopyTrackerToken);
            }
            
            try {
              return SclEmit.Instance.ValDcl(type.GetValue(), ids.Builder?.Build() ?? ids.Value, base.Comments);
            }
            catch(ArgumentNullException e) { throw GetMissingMemberException(e); }
        }
      }
    }
}
