/*
 * Defines the syntax-tree node for a Scala compilation unit, with three readonly children: package
 * clauses paired with their separators, a sequence of punctuator tokens, and optional top-level
 * definitions. Nodes come from one of four paths: the validating internal constructors, Copy,
 * Replace, or the Serializer, and the Builder produces them through Copy or SclEmit. GetSlot
 * exposes the children in the fixed order 0 to 2, and the Serializer writes and reads them in that
 * same order. The Builder keeps either a plain value or a nested builder for each member, and
 * BuildImpl prefers the nested builder's output.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;


namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclUnit : global::Snowflake.SnowConvert.Scala.AST.SclCompound

    {
      /// <summary>
      /// Paired sequence of package clauses and their separators; null is rejected by the
      /// validating constructors.
      /// </summary>
      public readonly Sequence<SclPackage, global::Snowflake.SnowConvert.Scala.AST.SclSemi> Packages;
      /// <summary>
      /// Punctuator tokens held between the packages and the definitions; also required to be
      /// non-null.
      /// </summary>
      public readonly Sequence<global::Snowflake.SnowConvert.Scala.AST.SclPunctuator> NewLine;
      /// <summary>
      /// May be empty, so it is not part of MemberValidation.
      /// </summary>
      public readonly Option<global::Snowflake.SnowConvert.Scala.AST.SclTopStatSeq> Definitions;
      public const string NodeName = "Unit";
      /// <summary>
      /// Created on first read of the Factory property and reused afterwards.
      /// </summary>
      private static Factory68 factory;
      /// <summary>
      /// Identifies this node type to the Serializer through its Key property.
      /// </summary>
      private const long uniqueKey = 637612568845779400L;

      /// <summary>
      /// C# allows no statements before this(...), so validation runs inside the argument
      /// expression. MemberValidation either returns true or throws, so the default branch is never
      /// taken.
      /// </summary>
      [ExcludeFromCodeCoverage]
      internal SclUnit(Sequence<SclPackage, global::Snowflake.SnowConvert.Scala.AST.SclSemi> packages, Sequence<global::Snowflake.SnowConvert.Scala.AST.SclPunctuator> newLine, Option<global::Snowflake.SnowConvert.Scala.AST.SclTopStatSeq> definitions) : this(MemberValidation(packages, newLine) ? packages : default(Sequence<SclPackage, global::Snowflake.SnowConvert.Scala.AST.SclSemi>), newLine, definitions, 0) {}

      [ExcludeFromCodeCoverage]
      private static bool MemberValidation(Sequence<SclPackage, global::Snowflake.SnowConvert.Scala.AST.SclSemi> packages, Sequence<global::Snowflake.SnowConvert.Scala.AST.SclPunctuator> newLine)
      {
        // Reports the first null member in the order Packages, NewLine; if both are null, the
        // exception names "Packages".
        string throwArgumentNullException = null == packages ? "Packages" : null == newLine ? "NewLine" : null;
        if(null != throwArgumentNullException) { throw new ArgumentNullException(throwArgumentNullException, "SclUnit must not contain null members."); }
        return true;
      }

      /// <summary>
      /// The unused __filler parameter gives this overload a different signature from the
      /// validating one, so it assigns fields without checks; the Serializer's CreateObject uses
      /// it.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected SclUnit(Sequence<SclPackage, global::Snowflake.SnowConvert.Scala.AST.SclSemi> packages, Sequence<global::Snowflake.SnowConvert.Scala.AST.SclPunctuator> newLine, Option<global::Snowflake.SnowConvert.Scala.AST.SclTopStatSeq> definitions, int __filler) : base(0)
      {
      this.Packages = packages;
      this.NewLine = newLine;
      this.Definitions = definitions;
      }

      /// <summary>
      /// Same null checks as the other validating constructor, but it also passes the caller's
      /// location info down to the base node.
      /// </summary>
      [ExcludeFromCodeCoverage]
      internal SclUnit(Sequence<SclPackage, global::Snowflake.SnowConvert.Scala.AST.SclSemi> packages, Sequence<global::Snowflake.SnowConvert.Scala.AST.SclPunctuator> newLine, Option<global::Snowflake.SnowConvert.Scala.AST.SclTopStatSeq> definitions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(packages, newLine) ? packages : default(Sequence<SclPackage, global::Snowflake.SnowConvert.Scala.AST.SclSemi>), newLine, definitions) {}

      [ExcludeFromCodeCoverage]
      protected SclUnit(ref LocationInfo locationInfo, Sequence<SclPackage, global::Snowflake.SnowConvert.Scala.AST.SclSemi> packages, Sequence<global::Snowflake.SnowConvert.Scala.AST.SclPunctuator> newLine, Option<global::Snowflake.SnowConvert.Scala.AST.SclTopStatSeq> definitions) : base(ref locationInfo, false)
      {
      this.Packages = packages;
      this.NewLine = newLine;
      this.Definitions = definitions;
      }

      /// <summary>
      /// Leaves all three members at their defaults; only the error flag and location reach the
      /// base.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected SclUnit(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
      {
      }

      /// <summary>
      /// Error-node constructor built from raw text atoms; Factory68 uses it when a unit cannot be
      /// parsed into members.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected internal SclUnit(Sequence<PlainAtom> text) : base(text)
      {
      }

      /// <summary>
      /// Location-only error node: it passes isError as true and leaves the members unset.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected internal SclUnit(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

      [ExcludeFromCodeCoverage]
      protected SclUnit(PlainAtom node) : base(node)
      {
      }

      [ExcludeFromCodeCoverage]
      protected override int AstType => SclConstants.Unit;

      /// <summary>
      /// Sequence and Option fill the slot themselves, because they wrap children rather than being
      /// nodes. Any index outside 0 to 2 throws ArgumentException, which matches SlotCount 3.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Slot slot)
      {
        switch(index) {
            case 0:
                return Packages.Fill(ref slot);
            case 1:
                return NewLine.Fill(ref slot);
            case 2:
                return Definitions.Fill(ref slot);
        default:
            throw new ArgumentException("Index out of bounds");
        }
      }

      [ExcludeFromCodeCoverage]
      protected override int SlotCount => 3;

      [ExcludeFromCodeCoverage]
      public static Factory<global::Snowflake.SnowConvert.Scala.AST.SclUnit, global::Snowflake.SnowConvert.Scala.AST.SclUnit.Builder> Factory => factory ?? (factory = new Factory68());

      /// <summary>
      /// An argument left at default keeps the current member, and a supplied one replaces it.
      /// Because definitions is a nullable Option, passing an empty Option clears present
      /// definitions, while omitting the argument keeps them. TrackCopy then links the new node to
      /// this one through the optional token source.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public global::Snowflake.SnowConvert.Scala.AST.SclUnit Copy(Sequence<global::Snowflake.SnowConvert.Scala.AST.SclPackage, global::Snowflake.SnowConvert.Scala.AST.SclSemi> packages = default, Sequence<global::Snowflake.SnowConvert.Scala.AST.SclPunctuator> newLine = default, Option<global::Snowflake.SnowConvert.Scala.AST.SclTopStatSeq>? definitions = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
      {
        var ret = global::Snowflake.SnowConvert.Scala.AST.SclEmit.Instance.CreateUnit(packages ?? this.Packages, newLine ?? this.NewLine, definitions ?? this.Definitions);
        base.TrackCopy(ret, trackerTokenSource);
        return ret;
      }

      [ExcludeFromCodeCoverage]
      protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
      {
          // Each child is passed through the replacer context, and a new unit is emitted even if
          // no child changed.
          return global::Snowflake.SnowConvert.Scala.AST.SclEmit.Instance.CreateUnit(ctx.Apply(this.Packages), ctx.Apply(this.NewLine), ctx.Apply(this.Definitions));
      }

      [ExcludeFromCodeCoverage]
      private class Factory68 : Factory<global::Snowflake.SnowConvert.Scala.AST.SclUnit, global::Snowflake.SnowConvert.Scala.AST.SclUnit.Builder>
      {
        protected override global::Snowflake.SnowConvert.Scala.AST.SclUnit CreateErrorNode(ref LocationInfo location) => new global::Snowflake.SnowConvert.Scala.AST.SclUnit(ref location);

        protected override global::Snowflake.SnowConvert.Scala.AST.SclUnit CreateErrorNode(Sequence<PlainAtom> text) => new global::Snowflake.SnowConvert.Scala.AST.SclUnit(text);

        public override global::Snowflake.SnowConvert.Scala.AST.SclUnit.Builder CreateBuilder(global::Snowflake.SnowConvert.Scala.AST.SclUnit node) => new global::Snowflake.SnowConvert.Scala.AST.SclUnit.Builder(node);
      }

      /// <summary>
      /// Exported so a composition container can find it as an ISerializerDelegate.
      /// </summary>
      [ExcludeFromCodeCoverage]
      [Export(typeof(ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<SclUnit>
      {
        public override long Key => uniqueKey;

        /// <summary>
        /// Write order must match the Read order in CreateObject, or children would be read into
        /// the wrong members.
        /// </summary>
        protected override void WriteChildren(global::Snowflake.SnowConvert.Scala.AST.SclUnit node, SerializerContext ctx)
        {
          node.Packages.Serialize(ctx);
          node.NewLine.Serialize(ctx);
          node.Definitions.Serialize(ctx);
        }

        /// <summary>
        /// Uses the non-validating constructor, so a stream that holds null members produces a node
        /// without throwing.
        /// </summary>
        protected override global::Snowflake.SnowConvert.Scala.AST.SclUnit CreateObject(SerializerContext ctx) => new global::Snowflake.SnowConvert.Scala.AST.SclUnit(Sequence<SclPackage, global::Snowflake.SnowConvert.Scala.AST.SclSemi>.Read(ctx), Sequence<global::Snowflake.SnowConvert.Scala.AST.SclPunctuator>.Read(ctx), Option<global::Snowflake.SnowConvert.Scala.AST.SclTopStatSeq>.Read(ctx), 0);
      }

      /// <summary>
      /// Mutable counterpart of the node. For Packages and NewLine it stores a value plus a lazily
      /// created sequence builder.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public class Builder : CompoundBuilder<SclUnit>
      {
        private Sequence<SclPackage, global::Snowflake.SnowConvert.Scala.AST.SclSemi> packages;
        private SequenceBuilder<SclPackage, global::Snowflake.SnowConvert.Scala.AST.SclSemi> packagesBuilder;
        private Sequence<global::Snowflake.SnowConvert.Scala.AST.SclPunctuator> newLine;
        private SequenceBuilder<global::Snowflake.SnowConvert.Scala.AST.SclPunctuator> newLineBuilder;
        private global::Zenletia.Common.AST.BaseBuilder.Member<SclTopStatSeq> definitions;
        public Builder(global::Snowflake.SnowConvert.Scala.AST.SclUnit origin = default) : base(origin)
        {
          if (origin != null) {
            this.packages = origin.Packages;
            this.newLine = origin.NewLine;
            // Definitions is copied only when present; otherwise the member stays at its default.
            if (origin.Definitions.HasValue) {
              this.definitions.Value = origin.Definitions.Value;
            }
          }
        }

        public override int TypeId => SclConstants.Unit;

        /// <summary>
        /// Returns a builder for the member `Packages`
        /// </summary>
        public SequenceBuilder<SclPackage, global::Snowflake.SnowConvert.Scala.AST.SclSemi> PackagesBuilder => packagesBuilder ?? (packagesBuilder = CreateSequenceBuilder<SclPackage, global::Snowflake.SnowConvert.Scala.AST.SclSemi>(packages));

        /// <summary>
        /// Get & set method for the member `Packages`
        /// </summary>
        public Sequence<SclPackage, global::Snowflake.SnowConvert.Scala.AST.SclSemi> Packages 
        {
          get => packages;
          set 
          {
            packages = value;
            SetModified();
            // Dropping the stale sequence builder makes BuildImpl use the newly assigned value
            // instead of edits made through the old builder.
            packagesBuilder = null;
          }
        }

        /// <summary>
        /// Returns a builder for the member `NewLine`
        /// </summary>
        public SequenceBuilder<global::Snowflake.SnowConvert.Scala.AST.SclPunctuator> NewLineBuilder => newLineBuilder ?? (newLineBuilder = CreateSequenceBuilder<global::Snowflake.SnowConvert.Scala.AST.SclPunctuator>(newLine));

        /// <summary>
        /// Get & set method for the member `NewLine`
        /// </summary>
        public Sequence<global::Snowflake.SnowConvert.Scala.AST.SclPunctuator> NewLine 
        {
          get => newLine;
          set 
          {
            newLine = value;
            SetModified();
            newLineBuilder = null;
          }
        }

        /// <summary>
        /// Get & set method for the member `Definitions`
        /// </summary>
        public global::Snowflake.SnowConvert.Scala.AST.SclTopStatSeq Definitions
        {
          get => definitions.Value;
          set => definitions.SetValue(value, this);
        }

        /// <summary>
        /// Returns a builder for the member `Definitions`
        /// </summary>
        public TBuilder GetDefinitionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Snowflake.SnowConvert.Scala.AST.SclTopStatSeq where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> => ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<global::Snowflake.SnowConvert.Scala.AST.SclTopStatSeq, TNode, TBuilder>(factory, ref definitions);

        /// <summary>
        /// Returns a builder for the member `Definitions`
        /// </summary>
        public global::Snowflake.SnowConvert.Scala.AST.SclTopStatSeq.Builder GetDefinitionsBuilder() => GetDefinitionsBuilder<global::Snowflake.SnowConvert.Scala.AST.SclTopStatSeq, SclTopStatSeq.Builder>(SclTopStatSeq.Factory);
        
        /// <summary>
        /// Sets a builder for the member `Definitions`
        /// </summary>
        public void SetDefinitionsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Snowflake.SnowConvert.Scala.AST.SclTopStatSeq => definitions.SetBuilder(builder, this);

        /// <summary>
        /// Returns a member proxy for the member `Definitions`
        /// </summary>
        public MemberProxy<global::Snowflake.SnowConvert.Scala.AST.SclTopStatSeq> GetDefinitionsSlot() => CreateMemberProxy<SclUnit.Builder, global::Snowflake.SnowConvert.Scala.AST.SclTopStatSeq>(this, new MemberAccessor<global::Snowflake.SnowConvert.Scala.AST.SclTopStatSeq, global::Snowflake.SnowConvert.Scala.AST.SclUnit.Builder>(static builder => ref builder.definitions));
        /// <summary>
        /// For each member, a nested builder's output wins over the stored value. With an Origin,
        /// the node is rebuilt through Copy so that copy tracking applies. Without one, SclEmit
        /// creates it, and an ArgumentNullException from member validation is turned into a
        /// missing-member error.
        /// </summary>
        protected override SclUnit BuildImpl() {
            if (this.Origin != null) {
              return this.Origin.Copy(packagesBuilder?.Build() ?? packages, newLineBuilder?.Build() ?? newLine, definitions.Builder?.Build() ?? definitions.Value, CopyTrackerToken);
            }
            
            try {
              return SclEmit.Instance.Unit(packagesBuilder?.Build() ?? packages, newLineBuilder?.Build() ?? newLine, definitions.Builder?.Build() ?? definitions.Value);
            }
            catch(ArgumentNullException e) { throw GetMissingMemberException(e); }
        }
      }
    }


}
