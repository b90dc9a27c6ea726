/*
 * Wraps a Scala package object as a top-level statement node with one SclPackageObject child. The
 * internal constructors reject a null child. The serializer rebuilds without validation through
 * the filler constructor, and slot 0 is the only child. Copy forwards an optional replacement
 * object definition to the child's own Copy, and Replace rebuilds the node from the replacer's
 * result. The Builder keeps the child in a member that can hold a value or a child builder, and
 * resolves it with GetValue when building.
 */
namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Represents an AST node in the <see cref="https://www.scala-lang.org/docs/reference/grammar.html#:~:text=TopStat%20%20%20%3A%3A%3D%20%7B%20Annotation%20%7D%20%5BMod%5D%20TmplDef">TopStat</see> grammar rule.
    /// </summary>
    public class SclTopStatPackageObject : SclTopStat
    {
        /// <summary>
        /// The single child, returned for slot 0; the error-node constructors leave it null.
        /// </summary>
        public readonly SclPackageObject PackageObject;
        public const string NodeName = "TopStatPackageObject";
        /// <summary>
        /// Filled on the first read of Factory and reused afterwards.
        /// </summary>
        private static Factory77 factory;
        /// <summary>
        /// Reported as the nested Serializer's Key, tagging this node type in serialized output.
        /// </summary>
        private const long uniqueKey = 637661885772713314L;
        /// <summary>
        /// A null packageObject throws ArgumentNullException naming "PackageObject" inside the
        /// chaining argument, before the filler constructor stores anything.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclTopStatPackageObject(SclPackageObject packageObject) : this(MemberValidation(packageObject) ? packageObject : null, 0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclPackageObject packageObject)
        {
            string __missingArgument = null;
            if (packageObject == null) __missingArgument = "PackageObject";
            if (__missingArgument != null) throw new System.ArgumentNullException(__missingArgument, "SclTopStatPackageObject must not contain null members.");
            return true;
        }
        /// <summary>
        /// Stores the child unchecked; this is the path the Serializer uses.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTopStatPackageObject(SclPackageObject packageObject, int __filler) : base(0)
        {
            PackageObject = packageObject;
        }
        /// <summary>
        /// Validating constructor that also carries a location; it chains to the overload below,
        /// which passes isError false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclTopStatPackageObject(SclPackageObject packageObject, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(packageObject) ? packageObject : null)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTopStatPackageObject(ref Zenletia.Common.AST.LocationInfo locationInfo, SclPackageObject packageObject) : base(ref locationInfo, false)
        {
            PackageObject = packageObject;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTopStatPackageObject(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal protected SclTopStatPackageObject(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Location-only error node: PackageObject is never set and the base receives isError true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal protected SclTopStatPackageObject(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTopStatPackageObject(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.TopStatPackageObject;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(PackageObject);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        /// <summary>
        /// Returns the cached Factory77, creating it on first access.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SclTopStatPackageObject, SclTopStatPackageObject.Builder> Factory => factory ?? (factory = new Factory77());
        /// <summary>
        /// Delegates to SclPackageObject.Copy with the optional objectDef and the tracker source,
        /// then wraps the copied child in a new node and records that copy as well.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclTopStatPackageObject Copy(SclObjectDef objectDef = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SclEmit.Instance.CreateTopStatPackageObject(PackageObject.Copy(objectDef, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateTopStatPackageObject(ctx.Apply(PackageObject));
        }
        /// <summary>
        /// Creates error nodes from a location or raw text, and creates a Builder seeded from an
        /// existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory77 : Zenletia.Common.AST.Factory<SclTopStatPackageObject, SclTopStatPackageObject.Builder>
        {
            protected override SclTopStatPackageObject CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SclTopStatPackageObject(ref location);
            }
            protected override SclTopStatPackageObject CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SclTopStatPackageObject(text);
            }
            public override SclTopStatPackageObject.Builder CreateBuilder(SclTopStatPackageObject node)
            {
                return new SclTopStatPackageObject.Builder(node);
            }
        }
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization layer can pick it up
        /// by composition.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclTopStatPackageObject>
        {
            public override long Key => SclTopStatPackageObject.uniqueKey;
            protected override void WriteChildren(SclTopStatPackageObject node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The one serialized child; CreateObject must read exactly one object back.
                ctx.Write<SclPackageObject>(node.PackageObject);
            }
            protected override SclTopStatPackageObject CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Casts the read object to SclPackageObject and builds through the non-validating
                // filler constructor; an object of another type throws InvalidCastException.
                return new SclTopStatPackageObject((SclPackageObject)ctx.Read(), 0);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SclTopStatPackageObject>
        {
            /// <summary>
            /// The child slot of the builder, holding a direct value or an attached child builder.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<SclPackageObject> packageObject;
            /// <summary>
            /// Copies the origin's PackageObject into the member, so building an untouched builder
            /// reuses the same child.
            /// </summary>
            public Builder(SclTopStatPackageObject origin = null): base(origin)
            {
                if (origin != null)
                {
                    packageObject.Value = origin.PackageObject;
                }
            }
            public override int TypeId => SclConstants.TopStatPackageObject;
            public SclPackageObject PackageObject
            {
                // The setter rejects null with ArgumentNullException; a non-null value goes to
                // SetValue along with this builder.
                get => packageObject.Value; set => packageObject.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "PackageObject value can't be null."), this);
            }
            /// <summary>
            /// Gets a child builder from the given factory through the base GetBuilder, passing the
            /// member by reference so the builder's own field is updated.
            /// </summary>
            public TBuilder GetPackageObjectBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclPackageObject where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclPackageObject, TNode, TBuilder>(factory, ref packageObject);
            }
            public void SetPackageObjectBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclPackageObject
            {
                // Attaches an externally made builder as the source of the child instead of a
                // fixed value.
                packageObject.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<SclPackageObject> GetPackageObjectSlot()
            {
                // The static lambda returns a reference to the packageObject field, so the proxy
                // acts on this builder's member rather than on a copy.
                return CreateMemberProxy<SclTopStatPackageObject.Builder, SclPackageObject>(this, static builder => ref builder.packageObject);
            }
            protected override SclTopStatPackageObject BuildImpl()
            {
                try
                {
                    // Resolves the child through the member's GetValue, whereas the import builder
                    // chooses between Builder and Value itself.
                    return SclEmit.Instance.TopStatPackageObject(packageObject.GetValue());
                }
                catch (System.ArgumentNullException __ex)
                {
                    // Any ArgumentNullException raised while building is rethrown through
                    // GetMissingMemberException.
                    throw GetMissingMemberException(__ex);
                }
            }
        }
    }
}
