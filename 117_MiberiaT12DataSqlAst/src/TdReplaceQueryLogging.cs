/*
 * Defines a syntax-tree node for a REPLACE QUERY LOGGING statement. It extends the base
 * query-logging node, which holds Query, Logging and On, with a leading REPLACE keyword and three
 * optional parts: WithOptions, Mode and Limit. Tree walkers see these through seven slots in
 * source order. New nodes come from the nested Builder or from Copy, and both go through TdEmit;
 * the internal constructors reject null required members before storing anything. A nested
 * serializer writes the children in slot order and reads them back in that same order, and a
 * lazily cached factory makes error nodes and builders.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    
    /// <summary>
    /// The Compound attributes on the fields fix the child order as REPLACE, Query, Logging,
    /// WithOptions, Mode, Limit, On, and GetSlot, WriteChildren and CreateObject all repeat that
    /// order.
    /// </summary>
    public class TdReplaceQueryLogging: TdBaseQueryLogging
    {
      /// <summary>
      /// Marked as the first member so the keyword sits before Query and Logging, which come from
      /// the base node.
      /// </summary>
      [Zenletia.Common.AST.Compound.FirstAttribute]
      public readonly SqlKeyword REPLACE;

      /// <summary>
      /// An Option that has no value means the statement has no WITH options part; Mode and Limit
      /// below behave the same way.
      /// </summary>
      [Zenletia.Common.AST.Compound.AfterAttribute("Logging")]
      public readonly Zenletia.Common.AST.Option<TdBegingQueryLoggingWithOptions> WithOptions;
      
      [Zenletia.Common.AST.Compound.AfterAttribute("WithOptions")]
      public readonly Zenletia.Common.AST.Option<TdQueryLoggingMode> Mode;
      
      [Zenletia.Common.AST.Compound.AfterAttribute("Mode")]
      public readonly Zenletia.Common.AST.Option<TdQueryLoggingLimit> Limit;

        /// <summary>
        /// The ternary exists only so MemberValidation can run inside the constructor initializer,
        /// before the base constructor. Because MemberValidation either throws or returns true,
        /// rEPLACE always passes through unchanged. The trailing 0 picks the storing overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdReplaceQueryLogging(SqlKeyword rEPLACE, SqlKeyword query, TdKeyword logging, Option<TdBegingQueryLoggingWithOptions> withOptions, Option<TdQueryLoggingMode> mode, Option<TdQueryLoggingLimit> limit, TdQueryLoggingOn on)
          : this(MemberValidation(rEPLACE, query, logging, on)
              ? rEPLACE
              : null, query, logging, withOptions, mode, limit, on, 0)
        {}

        /// <summary>
        /// Checks REPLACE, Query, Logging and On in that order and throws for the first null,
        /// naming it. The optional parts are not checked because Option is a value type, as its use
        /// inside System.Nullable elsewhere in this class shows.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword rEPLACE, SqlKeyword query, TdKeyword logging, TdQueryLoggingOn on)
        {
          if (rEPLACE == null)
            throw new System.ArgumentNullException("REPLACE", "TdReplaceQueryLogging must not contain null members.");
          if (query == null)
            throw new System.ArgumentNullException("Query", "TdReplaceQueryLogging must not contain null members.");
          if (logging == null)
            throw new System.ArgumentNullException("Logging", "TdReplaceQueryLogging must not contain null members.");
          if (on == null)
            throw new System.ArgumentNullException("On", "TdReplaceQueryLogging must not contain null members.");
          return true;
        }

        /// <summary>
        /// Stores members without any null checks, and its int parameter only separates this
        /// signature from the validating one. The serializer's CreateObject calls this overload
        /// directly, so deserialized nodes skip MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReplaceQueryLogging(SqlKeyword rEPLACE, SqlKeyword query, TdKeyword logging, Option<TdBegingQueryLoggingWithOptions> withOptions, Option<TdQueryLoggingMode> mode, Option<TdQueryLoggingLimit> limit, TdQueryLoggingOn on, int __filler)
          : base(query, logging, on, 0)
        {
          this.REPLACE = rEPLACE;
          this.WithOptions = withOptions;
          this.Mode = mode;
          this.Limit = limit;
        }

        /// <summary>
        /// Runs the same validation as the first internal constructor, but passes the source
        /// location on to the location-aware storing constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdReplaceQueryLogging(SqlKeyword rEPLACE, SqlKeyword query, TdKeyword logging, Option<TdBegingQueryLoggingWithOptions> withOptions, Option<TdQueryLoggingMode> mode, Option<TdQueryLoggingLimit> limit, TdQueryLoggingOn on, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(rEPLACE, query, logging, on)
              ? rEPLACE
              : null, query, logging, withOptions, mode, limit, on)
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReplaceQueryLogging(ref LocationInfo locationInfo, SqlKeyword rEPLACE, SqlKeyword query, TdKeyword logging, Option<TdBegingQueryLoggingWithOptions> withOptions, Option<TdQueryLoggingMode> mode, Option<TdQueryLoggingLimit> limit, TdQueryLoggingOn on)
          : base(ref locationInfo, query, logging, on)
        {
          this.REPLACE = rEPLACE;
          this.WithOptions = withOptions;
          this.Mode = mode;
          this.Limit = limit;
        }

        /// <summary>
        /// Builds an error node with an explicit error flag and no child members set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReplaceQueryLogging(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) {}

        /// <summary>
        /// Builds an error node from raw text; NodeFactory uses it for text-based error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdReplaceQueryLogging(Sequence<PlainAtom> text)
          : base(text) {}

        /// <summary>
        /// Builds an error node from a location alone by passing true as the error flag to the
        /// base; NodeFactory's location-based CreateErrorNode calls this.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdReplaceQueryLogging(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReplaceQueryLogging(PlainAtom node)
          : base(node) {}


        /// <summary>
        /// Returns the same constant as Builder.TypeId, so the node and its builder report the same
        /// node kind.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
          get
          {
            return TdConstants.ReplaceQueryLogging;
          } 
        }

        /// <summary>
        /// Maps a slot index to a child. Required members fill the slot directly, and optional
        /// parts delegate to Option.Fill, which handles an absent value. Valid indexes are 0 to 6,
        /// matching SlotCount of 7, and any other index throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
          switch (index)
          {
            case 0:
              return slot.Fill(REPLACE);
            case 1:
              return slot.Fill(Query);
            case 2:
              return slot.Fill(Logging);
            case 3:
              return WithOptions.Fill(ref slot);
            case 4:
              return Mode.Fill(ref slot);
            case 5:
              return Limit.Fill(ref slot);
            case 6:
              return slot.Fill(On);
            default:
              throw new System.ArgumentException("Index out of bounds");
          }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
          get
          {
            return 7;
          }
        }

        /// <summary>
        /// Set on the first read of Factory and reused for later reads.
        /// </summary>
        private static TdReplaceQueryLogging.NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdReplaceQueryLogging, TdReplaceQueryLogging.Builder> Factory
        {
          get
          {
            return factory ?? (factory = new TdReplaceQueryLogging.NodeFactory());
          }
        }


        /// <summary>
        /// Gives the shared AST framework a way to create error nodes and builders for this node
        /// type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TdReplaceQueryLogging, TdReplaceQueryLogging.Builder>
        {
          protected override TdReplaceQueryLogging CreateErrorNode(ref LocationInfo location)
          {
            return new TdReplaceQueryLogging(ref location);
          }

          protected override TdReplaceQueryLogging CreateErrorNode(Sequence<PlainAtom> text)
          {
            return new TdReplaceQueryLogging(text);
          }

          public override TdReplaceQueryLogging.Builder CreateBuilder(TdReplaceQueryLogging node)
          {
            return new TdReplaceQueryLogging.Builder(node);
          }
        }


        /// <summary>
        /// Base-class hook for copying with a new On. It passes Nullables without a value for the
        /// three optional parts, so Copy keeps this node's current WithOptions, Mode and Limit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdBaseQueryLogging CopyBaseQueryLogging(TdQueryLoggingOn on, ICopyTrackerTokenSource trackerTokenSource)
        {
          var p0 = on;
          var p1 = trackerTokenSource;
          return this.Copy(default(System.Nullable<Option<TdBegingQueryLoggingWithOptions>>), default(System.Nullable<Option<TdQueryLoggingMode>>), default(System.Nullable<Option<TdQueryLoggingLimit>>), p0, p1);
        }
        
        

        /// <summary>
        /// A null argument keeps the current value. For the optional parts, any Nullable that holds
        /// a value replaces the part, even one holding an absent Option, which removes it. For
        /// example, Copy(mode: a Nullable holding an absent Option) returns a node without Mode but
        /// with the same WithOptions and Limit. REPLACE, Query and Logging always come from this
        /// node. After TdEmit creates the new node, TrackCopy records it against this node using
        /// the token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdReplaceQueryLogging Copy(System.Nullable<Option<TdBegingQueryLoggingWithOptions>> withOptions = null, System.Nullable<Option<TdQueryLoggingMode>> mode = null, System.Nullable<Option<TdQueryLoggingLimit>> limit = null, TdQueryLoggingOn on = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
          var newNode = TdEmit.Instance.CreateReplaceQueryLogging(this.REPLACE, this.Query, this.Logging, withOptions.HasValue ? withOptions.Value : this.WithOptions, mode.HasValue ? mode.Value : this.Mode, limit.HasValue ? limit.Value : this.Limit, on ?? this.On);
          this.TrackCopy(newNode, trackerTokenSource);
          return newNode;
        }

        /// <summary>
        /// Builds a replacement node by running every child, optional ones included, through
        /// ctx.Apply in slot order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
          return TdEmit.Instance.CreateReplaceQueryLogging(ctx.Apply(this.REPLACE), ctx.Apply(this.Query), ctx.Apply(this.Logging), ctx.Apply(this.WithOptions), ctx.Apply(this.Mode), ctx.Apply(this.Limit), ctx.Apply(this.On));
        }

        public const string NodeName = "ReplaceQueryLogging";

        /// <summary>
        /// Returned as the serializer Key, which ties serialized records to this node type.
        /// </summary>
        private const long uniqueKey = 639276723623808560L;
                
        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization framework can
        /// discover it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<TdReplaceQueryLogging>
        {
          public override long Key
          {
            get
            {
              return uniqueKey;
            }
          }

          /// <summary>
          /// Writes the children in slot order. Required members go through ctx.Write, and optional
          /// parts serialize themselves, including whether they are present.
          /// </summary>
          protected override void WriteChildren(TdReplaceQueryLogging node, Zenletia.Common.Serialization.SerializerContext ctx)
          {
            ctx.Write(node.REPLACE);
            ctx.Write(node.Query);
            ctx.Write(node.Logging);
            node.WithOptions.Serialize(ctx);
            node.Mode.Serialize(ctx);
            node.Limit.Serialize(ctx);
            ctx.Write(node.On);
          }

          /// <summary>
          /// C# evaluates arguments left to right, so each ctx.Read and Option.Read takes the next
          /// child in exactly the order WriteChildren wrote them. The trailing 0 uses the storing
          /// constructor, which skips null checks.
          /// </summary>
          protected override TdReplaceQueryLogging CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
          {
            return new TdReplaceQueryLogging((SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (TdKeyword) ctx.Read(), Zenletia.Common.AST.Option<TdBegingQueryLoggingWithOptions>.Read(ctx), Zenletia.Common.AST.Option<TdQueryLoggingMode>.Read(ctx), Zenletia.Common.AST.Option<TdQueryLoggingLimit>.Read(ctx), (TdQueryLoggingOn) ctx.Read(), 0);
          }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<TdReplaceQueryLogging>
        {
          /// <summary>
          /// Given an origin, it copies the origin's present optional parts and its On into builder
          /// members. REPLACE, Query and Logging have no builder members: BuildImpl takes them from
          /// the origin through Copy, and on the no-origin path it does not pass them to TdEmit at
          /// all.
          /// </summary>
          public Builder(TdReplaceQueryLogging origin = null)
            : base(origin)
          {
            if (origin != null)
            {
              if (origin.WithOptions.HasValue)
              {
                withOptions.Value = origin.WithOptions.Value;
              }
              if (origin.Mode.HasValue)
              {
                mode.Value = origin.Mode.Value;
              }
              if (origin.Limit.HasValue)
              {
                limit.Value = origin.Limit.Value;
              }
              on.Value = origin.On;
            }
          }

          public override int TypeId
          {
            get
            {
              return TdConstants.ReplaceQueryLogging;
            }
          }

          /// <summary>
          /// Each builder member holds either a plain value or a child builder, and BuildImpl uses
          /// the child builder's Build result when a builder is set.
          /// </summary>
          private Zenletia.Common.AST.BaseBuilder.Member<TdBegingQueryLoggingWithOptions> withOptions;
          public TdBegingQueryLoggingWithOptions WithOptions
          {
            get
            {
              return this.withOptions.Value;
            }
            set
            {
              this.withOptions.SetValue(value, this);
            }
          }

          /// <summary>
          /// Gets a child builder for WithOptions from the given factory through the base
          /// GetBuilder, bound by ref to the withOptions member, so BuildImpl later builds it
          /// through withOptions.Builder.
          /// </summary>
          public TBuilder GetWithOptionsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode:TdBegingQueryLoggingWithOptions
            where TBuilder:Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
          {
            return this.GetBuilder<TdBegingQueryLoggingWithOptions, TNode, TBuilder>(factory, ref this.withOptions);
          }

          /// <summary>
          /// Shortcut that uses the WithOptions node type's own Factory.
          /// </summary>
          public TdBegingQueryLoggingWithOptions.Builder GetWithOptionsBuilder()
          {
            return this.GetWithOptionsBuilder<TdBegingQueryLoggingWithOptions, TdBegingQueryLoggingWithOptions.Builder>(TdBegingQueryLoggingWithOptions.Factory);
          }
          
          public void SetWithOptionsBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode:TdBegingQueryLoggingWithOptions
          {
            this.withOptions.SetBuilder(builder, this);
          }
          
          /// <summary>
          /// Returns a proxy that reaches the withOptions member by ref through the lambda, so
          /// callers can work with the slot without naming the field.
          /// </summary>
          public MemberProxy<TdBegingQueryLoggingWithOptions> GetWithOptionsSlot()
          {
            return CreateMemberProxy(this, t => ref t.withOptions);
          }
          
          private Zenletia.Common.AST.BaseBuilder.Member<TdQueryLoggingMode> mode;
          public TdQueryLoggingMode Mode
          {
            get
            {
              return this.mode.Value;
            }
            set
            {
              this.mode.SetValue(value, this);
            }
          }

          public TBuilder GetModeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode:TdQueryLoggingMode
            where TBuilder:Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
          {
            return this.GetBuilder<TdQueryLoggingMode, TNode, TBuilder>(factory, ref this.mode);
          }
          
          public void SetModeBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode:TdQueryLoggingMode
          {
            this.mode.SetBuilder(builder, this);
          }
          
          public MemberProxy<TdQueryLoggingMode> GetModeSlot()
          {
            return CreateMemberProxy(this, t => ref t.mode);
          }
          
          private Zenletia.Common.AST.BaseBuilder.Member<TdQueryLoggingLimit> limit;
          public TdQueryLoggingLimit Limit
          {
            get
            {
              return this.limit.Value;
            }
            set
            {
              this.limit.SetValue(value, this);
            }
          }

          public TBuilder GetLimitBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode:TdQueryLoggingLimit
            where TBuilder:Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
          {
            return this.GetBuilder<TdQueryLoggingLimit, TNode, TBuilder>(factory, ref this.limit);
          }
          
          public void SetLimitBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode:TdQueryLoggingLimit
          {
            this.limit.SetBuilder(builder, this);
          }
          
          public MemberProxy<TdQueryLoggingLimit> GetLimitSlot()
          {
            return CreateMemberProxy(this, t => ref t.limit);
          }
          
          /// <summary>
          /// On is the only required builder member. Its setter rejects null, and BuildImpl reads
          /// it through GetValue rather than Value.
          /// </summary>
          private BaseBuilder.Member<TdQueryLoggingOn> on;
          public TdQueryLoggingOn On
          {
            get
            {
              return this.on.Value;
            }
            set
            {
              this.on.SetValue(value ?? throw new System.ArgumentNullException("value", "On value can't be null."), this);
            }
          }

          public TBuilder GetOnBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode:TdQueryLoggingOn
            where TBuilder:Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
          {
            return this.GetBuilder<TdQueryLoggingOn, TNode, TBuilder>(factory, ref this.on);
          }
          
          public void SetOnBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode:TdQueryLoggingOn
          {
            this.on.SetBuilder(builder, this);
          }
          
          public MemberProxy<TdQueryLoggingOn> GetOnSlot()
          {
            return CreateMemberProxy(this, t => ref t.on);
          }
          

          /// <summary>
          /// With an origin, it builds through Copy and passes each optional part explicitly,
          /// wrapped with Option.New around the built child or stored value, so all three replace
          /// the origin's parts. The CopyTrackerToken links the copy to the origin. Without an
          /// origin, it calls TdEmit.ReplaceQueryLogging with On, the optional parts and Comments.
          /// </summary>
          protected override TdReplaceQueryLogging BuildImpl()
          {
            if (this.Origin != null)
            {
              return this.Origin.Copy((Option<TdBegingQueryLoggingWithOptions>?) Option.New(this.withOptions.Builder?.Build() ?? this.withOptions.Value), (Option<TdQueryLoggingMode>?) Option.New(this.mode.Builder?.Build() ?? this.mode.Value), (Option<TdQueryLoggingLimit>?) Option.New(this.limit.Builder?.Build() ?? this.limit.Value), this.on.GetValue(), this.CopyTrackerToken);
            }
            try
            {
              return TdEmit.Instance.ReplaceQueryLogging(this.on.GetValue(), this.withOptions.Builder?.Build() ?? this.withOptions.Value, this.mode.Builder?.Build() ?? this.mode.Value, this.limit.Builder?.Build() ?? this.limit.Value, this.Comments);
            }
            catch (System.ArgumentNullException ex)
            {
              throw this.GetMissingMemberException(ex);
            }
          }
        }
    }
}
