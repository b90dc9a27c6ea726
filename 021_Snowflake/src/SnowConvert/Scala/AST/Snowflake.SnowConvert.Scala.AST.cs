/*
 * Defines three immutable syntax-tree node kinds for statements inside a Scala block: a definition
 * with annotations and an optional implicit-or-lazy modifier, a bare expression, and an import.
 * Each node null-checks its required children when built through its validating constructors. It
 * exposes those children through numbered slots for generic traversal, and it can be copied with
 * chosen children replaced or rebuilt by a replacer context. A nested serializer writes and reads
 * the children in a fixed order, and a mutable Builder edits a node or assembles a new one. Copy,
 * Replace and the builders create nodes through SclEmit.Instance, while deserialization and error
 * recovery use constructors that skip validation.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// A block statement made of a list of annotations, an optional implicit-or-lazy modifier and a
    /// definition. Annotations and Def are required; ImplicitOrLazy may be absent.
    /// </summary>
    public class SclBlockStatDef : SclBlockStat
    {
        /// <summary>
        /// Never null on nodes made through the validating constructors, though the sequence itself
        /// may be empty.
        /// </summary>
        public readonly Sequence<SclAnnotation> Annotations;
        /// <summary>
        /// Option is a value type here, since Copy wraps it in System.Nullable. For that reason it
        /// is not null-checked, and an absent modifier is carried inside the Option itself.
        /// </summary>
        public readonly Option<Snowflake.SnowConvert.Scala.AST.SclImplicitOrLazy> ImplicitOrLazy;
        public readonly Snowflake.SnowConvert.Scala.AST.SclDef Def;
        public const string NodeName = "BlockStatDef";
        /// <summary>
        /// Created on the first read of the Factory property and reused after that.
        /// </summary>
        private static SclBlockStatDef.Factory97 factory;
        /// <summary>
        /// Identifies this node type in serialized data. Serializer.Key returns it, so it must stay
        /// distinct from the keys of the other node types.
        /// </summary>
        private const long uniqueKey = 637666928123644358L;

        /// <summary>
        /// Validation runs inside the constructor initializer, so a null member throws before the
        /// base constructor or any field assignment runs. The conditional always yields
        /// annotations, because MemberValidation either returns true or throws. The trailing 0
        /// selects the unvalidated overload that stores the fields.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclBlockStatDef(Zenletia.Common.AST.Sequence<SclAnnotation> annotations, Zenletia.Common.AST.Option<Snowflake.SnowConvert.Scala.AST.SclImplicitOrLazy> implicitOrLazy, Snowflake.SnowConvert.Scala.AST.SclDef def) : this(MemberValidation(annotations, def) ? annotations : default, implicitOrLazy, def, 0)
        {
        }

        /// <summary>
        /// Reports only the first null it finds, checking Annotations before Def. If both are null,
        /// the exception's parameter name is "Annotations". ImplicitOrLazy is not checked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Zenletia.Common.AST.Sequence<SclAnnotation> annotations, Snowflake.SnowConvert.Scala.AST.SclDef def)
        {
            string __nullMember;
            __nullMember = annotations is null ? "Annotations" : def is null ? "Def" : default;
            if (!(__nullMember is null))
                throw new System.ArgumentNullException(__nullMember, "SclBlockStatDef must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the children without checking them; the int exists only to tell this overload
        /// apart. Serializer.CreateObject calls it directly, so deserialized nodes skip the null
        /// checks.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBlockStatDef(Zenletia.Common.AST.Sequence<SclAnnotation> annotations, Zenletia.Common.AST.Option<Snowflake.SnowConvert.Scala.AST.SclImplicitOrLazy> implicitOrLazy, Snowflake.SnowConvert.Scala.AST.SclDef def, int __filler) : base(0)
        {
            this.Annotations = annotations;
            this.ImplicitOrLazy = implicitOrLazy;
            this.Def = def;
        }

        /// <summary>
        /// Same validation as the plain validating constructor, but also records the source
        /// location, and the node is passed to the base as not being an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclBlockStatDef(Zenletia.Common.AST.Sequence<SclAnnotation> annotations, Zenletia.Common.AST.Option<Snowflake.SnowConvert.Scala.AST.SclImplicitOrLazy> implicitOrLazy, Snowflake.SnowConvert.Scala.AST.SclDef def, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(annotations, def) ? annotations : default, implicitOrLazy, def)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBlockStatDef(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Sequence<SclAnnotation> annotations, Zenletia.Common.AST.Option<Snowflake.SnowConvert.Scala.AST.SclImplicitOrLazy> implicitOrLazy, Snowflake.SnowConvert.Scala.AST.SclDef def) : base(ref locationInfo, false)
        {
            this.Annotations = annotations;
            this.ImplicitOrLazy = implicitOrLazy;
            this.Def = def;
        }

        /// <summary>
        /// Leaves every child field at its default, so Annotations and Def stay null on nodes made
        /// this way.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBlockStatDef(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms, with no children set. Factory97 uses it for the
        /// text form of CreateErrorNode.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclBlockStatDef(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a source location, with isError forced to true and no children set.
        /// Factory97 uses it for the location form of CreateErrorNode.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclBlockStatDef(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, isError : true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBlockStatDef(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// The type code for this node kind. Builder.TypeId returns the same constant, so a node
        /// and its builder report the same kind.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return Snowflake.SnowConvert.Scala.AST.SclConstants.BlockStatDef;
            }
        }

        /// <summary>
        /// Maps index 0, 1 and 2 to Annotations, ImplicitOrLazy and Def, which is the same order
        /// Replace and the serializer use. Any other index, negatives included, throws
        /// ArgumentException. The sequence and the option fill the slot themselves, while the
        /// single Def node goes through slot.Fill.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                default:
                    throw new System.ArgumentException("Index out of bounds");
                case 0:
                    return this.Annotations.Fill(ref slot);
                case 1:
                    return this.ImplicitOrLazy.Fill(ref slot);
                case 2:
                    return slot.Fill(this.Def);
            }
        }

        /// <summary>
        /// Must equal the number of valid indexes in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Shared entry point for error nodes and builders of this type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SclBlockStatDef, SclBlockStatDef.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new SclBlockStatDef.Factory97());
            }
        }

        /// <summary>
        /// Any argument left at its default keeps this node's child: a null annotations or def
        /// falls back to the current one. implicitOrLazy is Nullable because Option is a struct, so
        /// passing any Option, even its default value, replaces the current modifier. For example,
        /// Copy(def: d) returns a node with this node's Annotations and ImplicitOrLazy and with d
        /// as Def.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclBlockStatDef Copy(Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclAnnotation> annotations = default, System.Nullable<Zenletia.Common.AST.Option<Snowflake.SnowConvert.Scala.AST.SclImplicitOrLazy>> implicitOrLazy = default, Snowflake.SnowConvert.Scala.AST.SclDef def = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            Snowflake.SnowConvert.Scala.AST.SclBlockStatDef node;
            node = Snowflake.SnowConvert.Scala.AST.SclEmit.Instance.CreateBlockStatDef(annotations ?? this.Annotations, implicitOrLazy.HasValue ? implicitOrLazy.Value : this.ImplicitOrLazy, def ?? this.Def);
            // Links the new node to this one for copy tracking, using the token source if the
            // caller gave one.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Passes each child through the replacer context in slot order and builds a new node from
        /// the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return Snowflake.SnowConvert.Scala.AST.SclEmit.Instance.CreateBlockStatDef(ctx.Apply(this.Annotations), ctx.Apply(this.ImplicitOrLazy), ctx.Apply(this.Def));
        }

        /// <summary>
        /// Produces error nodes and builders for SclBlockStatDef; it is reached only through the
        /// Factory property.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory97 : Zenletia.Common.AST.Factory<SclBlockStatDef, SclBlockStatDef.Builder>
        {
            protected override SclBlockStatDef CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SclBlockStatDef(ref location);
            }

            protected override SclBlockStatDef CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SclBlockStatDef(text);
            }

            public override SclBlockStatDef.Builder CreateBuilder(SclBlockStatDef node)
            {
                return new SclBlockStatDef.Builder(node);
            }
        }

        /// <summary>
        /// Exported under the ISerializerDelegate contract with MEF composition, so the serializer
        /// is found by that contract rather than referenced directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclBlockStatDef>
        {
            public override long Key
            {
                get
                {
                    return SclBlockStatDef.uniqueKey;
                }
            }

            /// <summary>
            /// Writes Annotations, then ImplicitOrLazy, then Def. CreateObject must read in the
            /// same order, or it will misread the stream.
            /// </summary>
            protected override void WriteChildren(SclBlockStatDef node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.Annotations.Serialize(ctx);
                node.ImplicitOrLazy.Serialize(ctx);
                ctx.Write(node.Def);
            }

            protected override SclBlockStatDef CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads happen in the order
                // they were written. The filler overload is used, so read values are not
                // null-checked.
                return new SclBlockStatDef(Zenletia.Common.AST.Sequence<SclAnnotation>.Read(ctx), Zenletia.Common.AST.Option<Snowflake.SnowConvert.Scala.AST.SclImplicitOrLazy>.Read(ctx), (Snowflake.SnowConvert.Scala.AST.SclDef)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node. It starts empty or seeded from an origin node, and
        /// BuildImpl either copies that origin or creates a fresh node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SclBlockStatDef>
        {
            private Zenletia.Common.AST.Sequence<SclAnnotation> annotations;
            /// <summary>
            /// Created on demand by AnnotationsBuilder from the current annotations. Once it
            /// exists, BuildImpl uses its result instead of the annotations field.
            /// </summary>
            private Zenletia.Common.AST.SequenceBuilder<SclAnnotation> annotationsBuilder;
            /// <summary>
            /// Held as a plain reference rather than an Option; null means no modifier was set.
            /// </summary>
            private Snowflake.SnowConvert.Scala.AST.SclImplicitOrLazy implicitOrLazy;
            /// <summary>
            /// Holds the Def member either as a finished node or through a nested builder.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Scala.AST.SclDef> def;

            public Builder(SclBlockStatDef origin = default) : base(origin)
            {
                if (!(origin is null))
                {
                    this.annotations = origin.Annotations;
                    // Copies the modifier only when the origin has one; otherwise the field stays
                    // null.
                    if (origin.ImplicitOrLazy.HasValue)
                        this.implicitOrLazy = origin.ImplicitOrLazy.Value;
                    this.def.Value = origin.Def;
                }
            }

            public override int TypeId
            {
                get
                {
                    return Snowflake.SnowConvert.Scala.AST.SclConstants.BlockStatDef;
                }
            }

            public Zenletia.Common.AST.SequenceBuilder<SclAnnotation> AnnotationsBuilder
            {
                get
                {
                    // The first call seeds a sequence builder from the current annotations, and
                    // later calls return that same builder, so edits accumulate.
                    return this.annotationsBuilder ?? (this.annotationsBuilder = this.CreateSequenceBuilder<SclAnnotation>(this.annotations));
                }
            }

            public Zenletia.Common.AST.Sequence<SclAnnotation> Annotations
            {
                get
                {
                    return this.annotations;
                }

                // Assigning a list drops any pending sequence builder, so edits made earlier
                // through AnnotationsBuilder are discarded, and the builder is marked modified.
                set
                {
                    this.annotations = value;
                    this.SetModified();
                    this.annotationsBuilder = default;
                }
            }

            public Snowflake.SnowConvert.Scala.AST.SclImplicitOrLazy ImplicitOrLazy
            {
                get
                {
                    return this.implicitOrLazy;
                }

                set
                {
                    this.implicitOrLazy = value;
                    this.SetModified();
                }
            }

            public Snowflake.SnowConvert.Scala.AST.SclDef Def
            {
                get
                {
                    return this.def.Value;
                }

                set
                {
                    // Null is rejected when assigned, not later at build time.
                    this.def.SetValue(value ?? throw new System.ArgumentNullException("value", "Def value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a typed builder for the Def member from the given factory, bound to this
            /// builder's def member.
            /// </summary>
            public TBuilder GetDefBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Snowflake.SnowConvert.Scala.AST.SclDef where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.def);
            }

            /// <summary>
            /// Attaches an existing builder as the source of Def instead of a finished node.
            /// </summary>
            public void SetDefBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Snowflake.SnowConvert.Scala.AST.SclDef
            {
                this.def.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the def field through a ref-returning lambda, so reads and writes
            /// through the proxy act on this builder's member.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Scala.AST.SclDef> GetDefSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, Snowflake.SnowConvert.Scala.AST.SclDef>(this, builder => ref builder.def);
            }

            /// <summary>
            /// With an origin, the node is built through Origin.Copy, so it is tracked as a copy.
            /// Null annotations or def then fall back to the origin's. The builder's implicitOrLazy
            /// always reaches Copy as a supplied value, so it replaces the origin's modifier.
            /// Without an origin, SclEmit.Instance.BlockStatDef is called with def first. An
            /// ArgumentNullException from that call, which signals a missing required member, is
            /// rethrown as the builder's missing-member exception.
            /// </summary>
            protected override SclBlockStatDef BuildImpl()
            {
                if (!(this.Origin is null))
                {
                    return this.Origin.Copy(this.annotationsBuilder?.Build() ?? this.annotations, this.implicitOrLazy, this.def.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return SclEmit.Instance.BlockStatDef(this.def.GetValue(), this.annotationsBuilder?.Build() ?? this.annotations, this.implicitOrLazy);
                }
                catch (System.ArgumentNullException ane)
                {
                    throw this.GetMissingMemberException(ane);
                }
            }
        }
    }

    /// <summary>
    /// A block statement that wraps one required SclExpr1.
    /// </summary>
    public class SclBlockStatExpr1 : SclBlockStat
    {
        public readonly Snowflake.SnowConvert.Scala.AST.SclExpr1 Expr;
        public const string NodeName = "BlockStatExpr1";
        private static SclBlockStatExpr1.Factory98 factory;
        private const long uniqueKey = 637641912299276668L;

        /// <summary>
        /// The null check runs in the constructor initializer and either passes expr through or
        /// throws. The trailing 0 selects the storing overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclBlockStatExpr1(Snowflake.SnowConvert.Scala.AST.SclExpr1 expr) : this(MemberValidation(expr) ? expr : default, 0)
        {
        }

        /// <summary>
        /// Checks the single required member; a null expr throws with the parameter name "Expr".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Snowflake.SnowConvert.Scala.AST.SclExpr1 expr)
        {
            string __nullMember;
            __nullMember = expr is null ? "Expr" : default;
            if (!(__nullMember is null))
                throw new System.ArgumentNullException(__nullMember, "SclBlockStatExpr1 must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores expr without checking it. Serializer.CreateObject uses this overload, so
        /// deserialized nodes skip validation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBlockStatExpr1(Snowflake.SnowConvert.Scala.AST.SclExpr1 expr, int __filler) : base(0)
        {
            this.Expr = expr;
        }

        /// <summary>
        /// Validates like the plain constructor, then records the source location as a non-error
        /// node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclBlockStatExpr1(Snowflake.SnowConvert.Scala.AST.SclExpr1 expr, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expr) ? expr : default)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBlockStatExpr1(ref Zenletia.Common.AST.LocationInfo locationInfo, Snowflake.SnowConvert.Scala.AST.SclExpr1 expr) : base(ref locationInfo, false)
        {
            this.Expr = expr;
        }

        /// <summary>
        /// Leaves Expr null; only the location and error flag are set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBlockStatExpr1(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node from raw text, used by Factory98.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclBlockStatExpr1(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclBlockStatExpr1(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, isError : true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBlockStatExpr1(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return Snowflake.SnowConvert.Scala.AST.SclConstants.BlockStatExpr1;
            }
        }

        /// <summary>
        /// Only index 0, the expression, is valid; any other index throws ArgumentException. This
        /// agrees with SlotCount returning 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                default:
                    throw new System.ArgumentException("Index out of bounds");
                case 0:
                    return slot.Fill(this.Expr);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Created on first use and shared after that.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SclBlockStatExpr1, SclBlockStatExpr1.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new SclBlockStatExpr1.Factory98());
            }
        }

        /// <summary>
        /// A null expr keeps the current expression, so Copy() with no arguments makes a tracked
        /// duplicate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclBlockStatExpr1 Copy(Snowflake.SnowConvert.Scala.AST.SclExpr1 expr = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            Snowflake.SnowConvert.Scala.AST.SclBlockStatExpr1 node;
            node = Snowflake.SnowConvert.Scala.AST.SclEmit.Instance.CreateBlockStatExpr1(expr ?? this.Expr);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Rebuilds the node from the replacer's result for its single child.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return Snowflake.SnowConvert.Scala.AST.SclEmit.Instance.CreateBlockStatExpr1(ctx.Apply(this.Expr));
        }

        /// <summary>
        /// Produces error nodes and builders for SclBlockStatExpr1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory98 : Zenletia.Common.AST.Factory<SclBlockStatExpr1, SclBlockStatExpr1.Builder>
        {
            protected override SclBlockStatExpr1 CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SclBlockStatExpr1(ref location);
            }

            protected override SclBlockStatExpr1 CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SclBlockStatExpr1(text);
            }

            public override SclBlockStatExpr1.Builder CreateBuilder(SclBlockStatExpr1 node)
            {
                return new SclBlockStatExpr1.Builder(node);
            }
        }

        /// <summary>
        /// Exported for MEF discovery under ISerializerDelegate, like the other serializers here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclBlockStatExpr1>
        {
            public override long Key
            {
                get
                {
                    return SclBlockStatExpr1.uniqueKey;
                }
            }

            /// <summary>
            /// Writes the single child; CreateObject reads exactly one value back.
            /// </summary>
            protected override void WriteChildren(SclBlockStatExpr1 node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Expr);
            }

            protected override SclBlockStatExpr1 CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Casts the read value to SclExpr1 and uses the unvalidated overload.
                return new SclBlockStatExpr1((Snowflake.SnowConvert.Scala.AST.SclExpr1)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builder for SclBlockStatExpr1. When it has an origin, the result is made through Copy;
        /// otherwise it is made through SclEmit.Instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SclBlockStatExpr1>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Scala.AST.SclExpr1> expr;

            public Builder(SclBlockStatExpr1 origin = default) : base(origin)
            {
                if (!(origin is null))
                {
                    this.expr.Value = origin.Expr;
                }
            }

            public override int TypeId
            {
                get
                {
                    return Snowflake.SnowConvert.Scala.AST.SclConstants.BlockStatExpr1;
                }
            }

            public Snowflake.SnowConvert.Scala.AST.SclExpr1 Expr
            {
                get
                {
                    return this.expr.Value;
                }

                set
                {
                    // Null is rejected when assigned.
                    this.expr.SetValue(value ?? throw new System.ArgumentNullException("value", "Expr value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a typed nested builder for Expr from the given factory, bound to this
            /// builder's expr member.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Snowflake.SnowConvert.Scala.AST.SclExpr1 where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.expr);
            }

            public void SetExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Snowflake.SnowConvert.Scala.AST.SclExpr1
            {
                this.expr.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gives ref-based access to the expr member through a proxy.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Scala.AST.SclExpr1> GetExprSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, Snowflake.SnowConvert.Scala.AST.SclExpr1>(this, builder => ref builder.expr);
            }

            /// <summary>
            /// With an origin, a null expr falls back to the origin's Expr because of Copy's null
            /// rule. Without one, a missing expression makes SclEmit throw ArgumentNullException,
            /// which is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override SclBlockStatExpr1 BuildImpl()
            {
                if (!(this.Origin is null))
                {
                    return this.Origin.Copy(this.expr.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return SclEmit.Instance.BlockStatExpr1(this.expr.GetValue());
                }
                catch (System.ArgumentNullException ane)
                {
                    throw this.GetMissingMemberException(ane);
                }
            }
        }
    }

    /// <summary>
    /// A block statement that wraps one required SclImport.
    /// </summary>
    public class SclBlockStatImport : SclBlockStat
    {
        public readonly Snowflake.SnowConvert.Scala.AST.SclImport Import;
        public const string NodeName = "BlockStatImport";
        private static SclBlockStatImport.Factory99 factory;
        private const long uniqueKey = 637666903056590833L;

        /// <summary>
        /// Validates import in the initializer, then stores it through the filler overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclBlockStatImport(Snowflake.SnowConvert.Scala.AST.SclImport import) : this(MemberValidation(import) ? import : default, 0)
        {
        }

        /// <summary>
        /// A null import throws with the parameter name "Import".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Snowflake.SnowConvert.Scala.AST.SclImport import)
        {
            string __nullMember;
            __nullMember = import is null ? "Import" : default;
            if (!(__nullMember is null))
                throw new System.ArgumentNullException(__nullMember, "SclBlockStatImport must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unvalidated storing overload, used by Serializer.CreateObject.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBlockStatImport(Snowflake.SnowConvert.Scala.AST.SclImport import, int __filler) : base(0)
        {
            this.Import = import;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclBlockStatImport(Snowflake.SnowConvert.Scala.AST.SclImport import, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(import) ? import : default)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBlockStatImport(ref Zenletia.Common.AST.LocationInfo locationInfo, Snowflake.SnowConvert.Scala.AST.SclImport import) : base(ref locationInfo, false)
        {
            this.Import = import;
        }

        /// <summary>
        /// Leaves Import null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBlockStatImport(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclBlockStatImport(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclBlockStatImport(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, isError : true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBlockStatImport(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return Snowflake.SnowConvert.Scala.AST.SclConstants.BlockStatImport;
            }
        }

        /// <summary>
        /// Only index 0 is valid, matching SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                default:
                    throw new System.ArgumentException("Index out of bounds");
                case 0:
                    return slot.Fill(this.Import);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SclBlockStatImport, SclBlockStatImport.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new SclBlockStatImport.Factory99());
            }
        }

        /// <summary>
        /// Unlike the other Copy methods, this one takes the import expressions, a comma-separated
        /// sequence, and copies the nested Import with them. The Import node itself cannot be
        /// swapped through this method. The same tracker token source is given to both the inner
        /// copy and this node's TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclBlockStatImport Copy(Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclImportExpr, Snowflake.SnowConvert.Scala.AST.SclComma> importExprs = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            Snowflake.SnowConvert.Scala.AST.SclBlockStatImport node;
            node = Snowflake.SnowConvert.Scala.AST.SclEmit.Instance.CreateBlockStatImport(this.Import.Copy(importExprs, trackerTokenSource));
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Rebuilds the node from the replacer's result for its single child.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return Snowflake.SnowConvert.Scala.AST.SclEmit.Instance.CreateBlockStatImport(ctx.Apply(this.Import));
        }

        /// <summary>
        /// Produces error nodes and builders for SclBlockStatImport.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory99 : Zenletia.Common.AST.Factory<SclBlockStatImport, SclBlockStatImport.Builder>
        {
            protected override SclBlockStatImport CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SclBlockStatImport(ref location);
            }

            protected override SclBlockStatImport CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SclBlockStatImport(text);
            }

            public override SclBlockStatImport.Builder CreateBuilder(SclBlockStatImport node)
            {
                return new SclBlockStatImport.Builder(node);
            }
        }

        /// <summary>
        /// Exported for MEF discovery under ISerializerDelegate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclBlockStatImport>
        {
            public override long Key
            {
                get
                {
                    return SclBlockStatImport.uniqueKey;
                }
            }

            /// <summary>
            /// Writes the single child that CreateObject reads back.
            /// </summary>
            protected override void WriteChildren(SclBlockStatImport node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Import);
            }

            protected override SclBlockStatImport CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Casts the read value to SclImport and skips validation.
                return new SclBlockStatImport((Snowflake.SnowConvert.Scala.AST.SclImport)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builder for SclBlockStatImport. It also offers a ready-made nested SclImport builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SclBlockStatImport>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Scala.AST.SclImport> import;

            public Builder(SclBlockStatImport origin = default) : base(origin)
            {
                if (!(origin is null))
                {
                    this.import.Value = origin.Import;
                }
            }

            public override int TypeId
            {
                get
                {
                    return Snowflake.SnowConvert.Scala.AST.SclConstants.BlockStatImport;
                }
            }

            public Snowflake.SnowConvert.Scala.AST.SclImport Import
            {
                get
                {
                    return this.import.Value;
                }

                set
                {
                    // Null is rejected when assigned.
                    this.import.SetValue(value ?? throw new System.ArgumentNullException("value", "Import value can't be null."), this);
                }
            }

            public TBuilder GetImportBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Snowflake.SnowConvert.Scala.AST.SclImport where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.import);
            }

            /// <summary>
            /// Shortcut that supplies SclImport.Factory, so callers get a nested import builder
            /// without naming a factory.
            /// </summary>
            public Snowflake.SnowConvert.Scala.AST.SclImport.Builder GetImportBuilder()
            {
                return this.GetImportBuilder(Snowflake.SnowConvert.Scala.AST.SclImport.Factory);
            }

            public void SetImportBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Snowflake.SnowConvert.Scala.AST.SclImport
            {
                this.import.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gives ref-based access to the import member through a proxy.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Scala.AST.SclImport> GetImportSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, Snowflake.SnowConvert.Scala.AST.SclImport>(this, builder => ref builder.import);
            }

            /// <summary>
            /// Unlike the other two builders, this has no origin branch: it always creates a new
            /// node through SclEmit.Instance.BlockStatImport, without Copy or TrackCopy. If a
            /// nested import builder is set, its built result is used ahead of the stored value. A
            /// missing import surfaces as the builder's missing-member exception.
            /// </summary>
            protected override SclBlockStatImport BuildImpl()
            {
                try
                {
                    return SclEmit.Instance.BlockStatImport(this.import.Builder?.Build() ?? this.import.Value);
                }
                catch (System.ArgumentNullException ane)
                {
                    throw this.GetMissingMemberException(ane);
                }
            }
        }
    }
}
