/*
 * Defines two immutable syntax-tree node types for import statements. One holds an apply keyword,
 * a label, an optional where keyword and an optional condition expression. The other holds a
 * format keyword and a format specification. Each node checks its required members when
 * constructed, exposes its children by slot index, and makes modified copies through TdsEmit. Each
 * also serializes its members in a fixed order through an exported serializer. Its nested Builder
 * gathers edits and then either copies an existing origin node or creates a new node through
 * TdsEmit.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Node for an apply clause; Apply and Label are required, while Where and Condition are
    /// options that may be empty.
    /// </summary>
    public class TdsCommonImportApply : TdsCompound
    {
		public const string NodeName = "CommonImportApply";
        public readonly TdsKeyword Apply;
        public readonly TdsIdent Label;
        public readonly Option<TdsKeyword> Where;
        public readonly Option<TdsExpr> Condition;
        /// <summary>
        /// Created lazily by the Factory property on first access and then reused.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Key of this type's exported serializer, so the serialization framework
        /// can tell this node type apart from others.
        /// </summary>
        private const long uniqueKey = 639276723738833773L;
        /// <summary>
        /// The ternary reports only the first null member, so with both null the exception names
        /// Apply; it returns true or throws, never false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword apply, TdsIdent label)
        {
            var invalidMember = apply == null ? "Apply" : label == null ? "Label" : null;
            if (invalidMember != null)
                throw new ArgumentNullException(invalidMember, "TdsCommonImportApply must not contain null members.");
            return true;
        }
		
        /// <summary>
        /// MemberValidation runs inside the chained-constructor argument list, so a null member
        /// throws before any base constructor runs; the trailing 0 selects the unchecked overload
        /// below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsCommonImportApply(TdsKeyword apply, TdsIdent label, Option<TdsKeyword> where, Option<TdsExpr> condition) 
            : this(MemberValidation(apply, label) ? apply : null, label, where, condition, 0) 
        {}

        /// <summary>
        /// The unused int only separates this unchecked overload from the validating one; the
        /// Serializer calls it directly, so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonImportApply(TdsKeyword apply, TdsIdent label, Option<TdsKeyword> where, Option<TdsExpr> condition, int __filler)
            : base(0)
		{
            this.Apply = apply;
            this.Label = label;
            this.Where = where;
            this.Condition = condition;
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonImportApply(TdsKeyword apply, TdsIdent label, Option<TdsKeyword> where, Option<TdsExpr> condition, ref LocationInfo locationInfo) 
			: this(ref locationInfo, MemberValidation(apply, label) ? apply : null, label, where, condition) 
		{}

        /// <summary>
        /// Same validated construction, but the node records a source location and is marked as not
        /// an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonImportApply(ref LocationInfo locationInfo,  TdsKeyword apply, TdsIdent label, Option<TdsKeyword> where, Option<TdsExpr> condition)
            : base(ref locationInfo, false)
		{
            this.Apply = apply;
            this.Label = label;
            this.Where = where;
            this.Condition = condition;
        }
        /// <summary>
        /// The ref LocationInfo constructors passing true, and the constructors taking PlainAtom
        /// text or a single PlainAtom, produce nodes whose member fields stay unset, for error
        /// recovery through the factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonImportApply(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}

        [ExcludeFromCodeCoverage]
        protected internal TdsCommonImportApply(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal TdsCommonImportApply(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdsCommonImportApply(PlainAtom node)
            : base(node)
		{}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.CommonImportApply;

		/// <summary>
		/// Slot order is Apply, Label, Where, Condition and must agree with SlotCount; optional
		/// members fill the slot through Option.Fill, and any index outside 0 to 3 throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) 
			{
                case 0: return slot.Fill(Apply);
                case 1: return slot.Fill(Label);
                case 2: return Where.Fill(ref slot);
                case 3: return Condition.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsCommonImportApply, TdsCommonImportApply.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }


        /// <summary>
        /// A null label or condition keeps the current value; where null keeps the current keyword,
        /// true supplies Keyword.Where and false clears it; passing Option.Empty as condition
        /// removes the condition. Apply is always reused from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsCommonImportApply Copy(TdsIdent label = null, bool? where = null, Option<TdsExpr>? condition = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TdsEmit.Instance.CreateCommonImportApply(this.Apply, label ?? this.Label, where != null ? where.Value ? (Option<TdsKeyword>)Keyword.Where : Option.Empty : this.Where, condition != null ? condition.Value : this.Condition);
            // TrackCopy links the new node to this one, using the optional token source.
            this.TrackCopy(node, trackerTokenSource); return node;
		}

        /// <summary>
        /// Rebuilds the node with every member, optional ones included, passed through the replacer
        /// context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateCommonImportApply(ctx.Apply(this.Apply), ctx.Apply(this.Label), ctx.Apply(this.Where), ctx.Apply(this.Condition));
        }
        
        /// <summary>
        /// Supplies error nodes for both location-based and text-based failures, and builders
        /// seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsCommonImportApply, TdsCommonImportApply.Builder>
        {
            protected override TdsCommonImportApply CreateErrorNode(ref LocationInfo location) { return new TdsCommonImportApply(ref location); }
            protected override TdsCommonImportApply CreateErrorNode(Sequence<PlainAtom> text) { return new TdsCommonImportApply(text); }
            public override TdsCommonImportApply.Builder CreateBuilder(TdsCommonImportApply node) { return new TdsCommonImportApply.Builder(node); }
        }


        /// <summary>
        /// The Export attribute publishes the serializer as an ISerializerDelegate so a composition
        /// container can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		// Auto generated serializer
        internal class Serializer : Compound.CompoundSerializer<TdsCommonImportApply>
        {	
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Write order Apply, Label, Where, Condition must match the read order in
            /// CreateObject, or members would be read into the wrong fields.
            /// </summary>
            protected override void WriteChildren(TdsCommonImportApply node, SerializerContext ctx)
            {
                ctx.Write(node.Apply);
                ctx.Write(node.Label);
                node.Where.Serialize(ctx);
                node.Condition.Serialize(ctx);
            }

            protected override TdsCommonImportApply CreateObject(SerializerContext ctx)
            {
                // Uses the unchecked constructor, so no null check runs on the read members.
                return new TdsCommonImportApply((TdsKeyword)ctx.Read(), (TdsIdent)ctx.Read(), Option<TdsKeyword>.Read(ctx), Option<TdsExpr>.Read(ctx), 0);
            }
        }
		
  		[ExcludeFromCodeCoverage]
  		public class Builder : CompoundBuilder<TdsCommonImportApply>
        {
		
            private TdsIdent label;
            /// <summary>
            /// Null means the where keyword was not set; in a copy it keeps the origin's value.
            /// </summary>
            private bool? where;
            /// <summary>
            /// Holds either a direct expression value or a nested builder; BuildImpl prefers the
            /// nested builder's result.
            /// </summary>
            private BaseBuilder.Member<TdsExpr> condition;

            public Builder(TdsCommonImportApply origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.label = origin.Label;
                    // where becomes true only when the origin has the keyword; otherwise it stays
                    // null, which Copy treats as unchanged.
                    if (origin.Where.HasValue)
                        this.where = origin.Where.HasValue;
                    if (origin.Condition.HasValue)
                        this.condition.Value = origin.Condition.Value;
                }
            }
            public override int TypeId => TdsConstants.CommonImportApply;
            public TdsIdent Label
            {
                get { return this.label; }
                set
                {

                    // Null is rejected only for a new node; with an origin, null makes Copy keep
                    // the origin's label.
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "Label value can't be null.");
                    }

                    this.label = value;
                    SetModified();
                }
            }
            public bool? Where
            {
                get { return this.where; }
                set
                {
                    this.where = value;
                    SetModified();
                }
            }
            public TdsExpr Condition
            {
                get { return this.condition.Value; }
                set
                {
                    // SetValue receives this builder as well as the value, unlike Label and Where,
                    // which store the value and call SetModified themselves.
                    this.condition.SetValue(value, this);
                }
            }
            /// <summary>
            /// Returns a nested builder for the condition created through the given factory; its
            /// built result replaces condition.Value at build time.
            /// </summary>
            public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref condition);
            }
            public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsExpr
            {
                this.condition.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reads and writes the condition member by reference through the lambda, so
            /// changes go straight into this builder's field.
            /// </summary>
            public MemberProxy<TdsExpr> GetConditionSlot()
            {
                return CreateMemberProxy<Builder, TdsExpr>(this, (builder) => ref builder.condition);
            }

            /// <summary>
            /// With an origin, the result is a tracked copy carrying the builder's label, where and
            /// condition. Without one, a fresh node is created with the collected comments.
            /// </summary>
            protected override TdsCommonImportApply BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(label, where, Option.New(this.condition.Builder?.Build() ?? this.condition.Value), this.CopyTrackerToken);

                try
                {
                    return Miberia.T12Data.Script.Ast.TdsEmit.Instance.CommonImportApply(label, where, this.condition.Builder?.Build() ?? this.condition.Value, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from node creation is converted into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Node for a format clause; both the Format keyword and the FormatSpecification are required.
    /// </summary>
    public class TdsCommonImportFormat : TdsCommonImportPart
    {
		public const string NodeName = "CommonImportFormat";
        public readonly TdsKeyword Format;
        public readonly ITdsFormatSpecification FormatSpecification;
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Key of this type's exported serializer.
        /// </summary>
        private const long uniqueKey = 639276723738834962L;
        /// <summary>
        /// Reports Format first when both members are null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword format, ITdsFormatSpecification formatSpecification)
        {
            var invalidMember = format == null ? "Format" : formatSpecification == null ? "FormatSpecification" : null;
            if (invalidMember != null)
                throw new ArgumentNullException(invalidMember, "TdsCommonImportFormat must not contain null members.");
            return true;
        }
		
        /// <summary>
        /// Validation runs before the base constructor; the trailing 0 selects the unchecked
        /// overload that the Serializer also uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsCommonImportFormat(TdsKeyword format, ITdsFormatSpecification formatSpecification) 
            : this(MemberValidation(format, formatSpecification) ? format : null, formatSpecification, 0) 
        {}

        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormat(TdsKeyword format, ITdsFormatSpecification formatSpecification, int __filler)
            : base(0)
		{
            this.Format = format;
            this.FormatSpecification = formatSpecification;
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonImportFormat(TdsKeyword format, ITdsFormatSpecification formatSpecification, ref LocationInfo locationInfo) 
			: this(ref locationInfo, MemberValidation(format, formatSpecification) ? format : null, formatSpecification) 
		{}

        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormat(ref LocationInfo locationInfo,  TdsKeyword format, ITdsFormatSpecification formatSpecification)
            : base(ref locationInfo, false)
		{
            this.Format = format;
            this.FormatSpecification = formatSpecification;
        }
        /// <summary>
        /// The error constructors leave Format and FormatSpecification unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormat(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}

        [ExcludeFromCodeCoverage]
        protected internal TdsCommonImportFormat(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal TdsCommonImportFormat(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormat(PlainAtom node)
            : base(node)
		{}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.CommonImportFormat;

		/// <summary>
		/// Slot 0 is the keyword and slot 1 the specification, matching SlotCount 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) 
			{
                case 0: return slot.Fill(Format);
                case 1: return slot.Fill(FormatSpecification);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsCommonImportFormat, TdsCommonImportFormat.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }


        /// <summary>
        /// A null specification keeps the current one; Format is always reused from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsCommonImportFormat Copy(ITdsFormatSpecification formatSpecification = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TdsEmit.Instance.CreateCommonImportFormat(this.Format, formatSpecification ?? this.FormatSpecification);
            this.TrackCopy(node, trackerTokenSource); return node;
		}

        /// <summary>
        /// Rebuilds the node with both members passed through the replacer context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateCommonImportFormat(ctx.Apply(this.Format), ctx.Apply(this.FormatSpecification));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsCommonImportFormat, TdsCommonImportFormat.Builder>
        {
            protected override TdsCommonImportFormat CreateErrorNode(ref LocationInfo location) { return new TdsCommonImportFormat(ref location); }
            protected override TdsCommonImportFormat CreateErrorNode(Sequence<PlainAtom> text) { return new TdsCommonImportFormat(text); }
            public override TdsCommonImportFormat.Builder CreateBuilder(TdsCommonImportFormat node) { return new TdsCommonImportFormat.Builder(node); }
        }


        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		// Auto generated serializer
        internal class Serializer : Compound.CompoundSerializer<TdsCommonImportFormat>
        {	
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes Format, then FormatSpecification, the same order CreateObject reads them
            /// back.
            /// </summary>
            protected override void WriteChildren(TdsCommonImportFormat node, SerializerContext ctx)
            {
                ctx.Write(node.Format);
                ctx.Write(node.FormatSpecification);
            }

            protected override TdsCommonImportFormat CreateObject(SerializerContext ctx)
            {
                // Uses the unchecked constructor, so no null check runs on the read members.
                return new TdsCommonImportFormat((TdsKeyword)ctx.Read(), (ITdsFormatSpecification)ctx.Read(), 0);
            }
        }
		
  		[ExcludeFromCodeCoverage]
  		public class Builder : CompoundBuilder<TdsCommonImportFormat>
        {
		
            /// <summary>
            /// Holds either a direct specification value or a nested builder for one.
            /// </summary>
            private BaseBuilder.Member<ITdsFormatSpecification> formatSpecification;

            public Builder(TdsCommonImportFormat origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Only the specification is seeded from the origin; the Format keyword is not
                    // held by the builder.
                    this.formatSpecification.Value = origin.FormatSpecification;
                }
            }
            public override int TypeId => TdsConstants.CommonImportFormat;
            public ITdsFormatSpecification FormatSpecification
            {
                get { return this.formatSpecification.Value; }
                // Unlike Label in the apply builder, null is rejected here even when an origin
                // exists.
                set
                {
                    this.formatSpecification.SetValue(
                    value ?? throw new ArgumentNullException(nameof(value), "FormatSpecification value can't be null."), this );
                }
            }
            /// <summary>
            /// Returns a nested builder for the specification created through the given factory.
            /// </summary>
            public TBuilder GetFormatSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ITdsFormatSpecification where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref formatSpecification);
            }
            public void SetFormatSpecificationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ITdsFormatSpecification
            {
                this.formatSpecification.SetBuilder(builder, this);
            }

            public MemberProxy<ITdsFormatSpecification> GetFormatSpecificationSlot()
            {
                return CreateMemberProxy<Builder, ITdsFormatSpecification>(this, (builder) => ref builder.formatSpecification);
            }

            /// <summary>
            /// With an origin, the result is a tracked copy carrying the current specification;
            /// otherwise a new node is created with the collected comments.
            /// </summary>
            protected override TdsCommonImportFormat BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(formatSpecification.GetValue(), this.CopyTrackerToken);

                try
                {
                    return Miberia.T12Data.Script.Ast.TdsEmit.Instance.CommonImportFormat(formatSpecification.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from node creation, such as a missing
                    // specification, becomes the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
