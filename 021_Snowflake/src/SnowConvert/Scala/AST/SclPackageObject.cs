/*
 * Models a Scala package object as an immutable syntax node with three children: the package
 * keyword, the object keyword and the object definition. Nodes come from validating constructors,
 * from Copy, Replace or the nested Builder, or from the Factory, whose error nodes wrap raw text
 * or a location and carry no children. Only the object definition can be swapped: Copy keeps both
 * keywords and the Builder exposes only ObjectDef. The nested Serializer writes the children in
 * the same order as GetSlot numbers them and reads them back in that order.
 */
#nullable enable
namespace Snowflake.SnowConvert.Scala.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    /// <summary>
    /// Represents a Scala package object definition (e.g., <c>package object Foo {...}</c>).
    /// </summary>
    public class SclPackageObject : SclCompound
    {
        /// <summary>
        /// Children in source order; GetSlot exposes them as slots 0, 1 and 2, and the Serializer
        /// writes them in the same order.
        /// </summary>
        public readonly SclKeyword Package;
        public readonly SclKeyword Object;
        public readonly SclObjectDef ObjectDef;

        public const string NodeName = "PackageObject";
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static Factory58? factory;
        /// <summary>
        /// Reported by Serializer.Key as this node type's serialization key.
        /// </summary>
        private const long uniqueKey = 637661885772643349;

        /// <summary>
        /// The name comes from the identifier inside the object definition, so a package object Foo
        /// reports Foo.
        /// </summary>
        public override string GetName() => this.ObjectDef.Id.GetName();

        /// <summary>Initializes a new instance of the <see cref="SclPackageObject"/> node.</summary>
        [ExcludeFromCodeCoverage]
        internal SclPackageObject(SclKeyword package, SclKeyword @object, SclObjectDef objectDef)
            : this(MemberValidation(package, @object, objectDef) ? package : null!, @object, objectDef, 0)
        {
        }

        /// <summary>
        /// Runs inside the constructor initializer, so null members are rejected before the base
        /// constructor executes. It checks Package, then Object, then ObjectDef and throws
        /// ArgumentNullException naming the first null one; otherwise it returns true, so the
        /// ternary always passes package through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclKeyword package, SclKeyword @object, SclObjectDef objectDef)
        {
            string? nullMember =
                package == null ? "Package" :
                @object == null ? "Object" :
                objectDef == null ? "ObjectDef" :
                null;
            if (nullMember != null) throw new ArgumentNullException(nullMember, "SclPackageObject must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unvalidated constructor; the unused int only gives it a signature distinct from the
        /// validating one. The Serializer calls it directly, so deserialized children are not
        /// null-checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclPackageObject(SclKeyword package, SclKeyword @object, SclObjectDef objectDef, int __filler)
            : base(0)
        {
            this.Package = package;
            this.Object = @object;
            this.ObjectDef = objectDef;
        }

        /// <summary>
        /// Same null checks as the other internal constructor, but the node also keeps source
        /// location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclPackageObject(SclKeyword package, SclKeyword @object, SclObjectDef objectDef, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(package, @object, objectDef) ? package : null!, @object, objectDef)
        {
        }

        /// <summary>
        /// Passes isError false to the base, marking a well-formed located node, unlike the
        /// location-only constructor further down.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclPackageObject(ref LocationInfo locationInfo, SclKeyword package, SclKeyword @object, SclObjectDef objectDef)
            : base(ref locationInfo, false)
        {
            this.Package = package;
            this.Object = @object;
            this.ObjectDef = objectDef;
        }

        /// <summary>
        /// Lets derived types decide whether the located node is an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclPackageObject(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node built from raw text; the factory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclPackageObject(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node with only a location: isError is true and no children are assigned, so
        /// Package, Object and ObjectDef stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclPackageObject(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SclPackageObject(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.PackageObject;

        /// <summary>
        /// Maps slot indexes to children in source order; any index outside 0 to 2 throws, and this
        /// range has to agree with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(this.Package),
            1 => slot.Fill(this.Object),
            2 => slot.Fill(this.ObjectDef),
            _ => throw new ArgumentException("Index out of bounds"),
        };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<SclPackageObject, Builder> Factory => factory ?? (factory = new());

        /// <summary>
        /// Emits a new node through SclEmit, reusing both keywords and replacing ObjectDef only
        /// when one is passed; null keeps the current definition. TrackCopy then records the copy
        /// against the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclPackageObject Copy(SclObjectDef? objectDef = null, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var result = SclEmit.Instance.CreatePackageObject(this.Package, this.Object, objectDef ?? this.ObjectDef);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to each child in slot order and emits a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreatePackageObject(
                ctx.Apply(this.Package),
                ctx.Apply(this.Object),
                ctx.Apply(this.ObjectDef)
            );
        }

        /// <summary>
        /// Supplies error nodes for a location or raw text and creates builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        sealed class Factory58 : Factory<SclPackageObject, Builder>
        {
            protected override SclPackageObject CreateErrorNode(ref LocationInfo location)
                => new SclPackageObject(ref location);

            protected override SclPackageObject CreateErrorNode(Sequence<PlainAtom> text)
                => new SclPackageObject(text);

            public override Builder CreateBuilder(SclPackageObject node) => new Builder(node);
        }

        /// <summary>
        /// The Export attribute lets MEF composition discover this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal sealed class Serializer : CompoundSerializer<SclPackageObject>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order has to match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SclPackageObject node, SerializerContext ctx)
            {
                ctx.Write(node.Package);
                ctx.Write(node.Object);
                ctx.Write(node.ObjectDef);
            }

            /// <summary>
            /// Reads the children back in the order they were written and goes through the
            /// unvalidated constructor.
            /// </summary>
            protected override SclPackageObject CreateObject(SerializerContext ctx)
            {
                return new SclPackageObject(
                    (SclKeyword)ctx.Read()!,
                    (SclKeyword)ctx.Read()!,
                    (SclObjectDef)ctx.Read()!,
                    0
                );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclPackageObject>
        {
            /// <summary>
            /// Holds either the object definition value or a nested builder for it.
            /// </summary>
            Member<SclObjectDef> objectDef;
            public Builder(SclPackageObject? origin = null) : base(origin)
            {
                // Starting from an existing node preloads its definition, so an unchanged builder
                // reproduces that node.
                if (origin != null)
                {
                    this.objectDef.Value = origin.ObjectDef;
                }
            }

            public override int TypeId => SclConstants.PackageObject;

            public SclObjectDef ObjectDef
            {
                get => this.objectDef.Value;
                // Null is rejected when assigned instead of failing later at build time.
                set => this.objectDef.SetValue(value ?? throw new ArgumentNullException("value", "ObjectDef value can't be null."), this);
            }

            public TBuilder GetObjectDefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclObjectDef
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SclObjectDef, TNode, TBuilder>(factory, ref this.objectDef);
            }

            public void SetObjectDefBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclObjectDef
            {
                this.objectDef.SetBuilder(builder, this);
            }

            /// <summary>
            /// Proxy over the objectDef member, reached by reference through the static accessor.
            /// </summary>
            public MemberProxy<SclObjectDef> GetObjectDefSlot() => CreateMemberProxy<Builder, SclObjectDef>(this, static a => ref a.objectDef);

            /// <summary>
            /// With an origin the result is a copy that keeps the origin's keywords. Without one
            /// SclEmit builds a fresh node carrying the collected comments, and an
            /// ArgumentNullException from an unset ObjectDef is turned into the builder's
            /// missing-member exception.
            /// </summary>
            protected override SclPackageObject BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.objectDef.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return SclEmit.Instance.PackageObject(this.objectDef.GetValue(), this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
