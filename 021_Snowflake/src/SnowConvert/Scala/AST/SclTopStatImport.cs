/*
 * Wraps a Scala import clause as a top-level statement node holding one SclImport child. The
 * validating internal constructors reject a null import, while the serializer rebuilds through the
 * filler constructor from whatever child it reads. Copy delegates to the child's own Copy, so
 * callers can swap its import expressions, and Replace rebuilds from the replacer's result. The
 * Builder holds the child as a value or as an attached child builder, and at build time the child
 * builder takes precedence. An ArgumentNullException during build is translated by
 * GetMissingMemberException.
 */
namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Represents an AST node in the <see cref="https://www.scala-lang.org/docs/reference/grammar.html#:~:text=TopStat%20%20%20%3A%3A%3D%20%7B%20Annotation%20%7D%20%5BMod%5D%20TmplDef">TopStat</see> grammar rule.
    /// </summary>
    public class SclTopStatImport : SclTopStat
    {
        /// <summary>
        /// The wrapped import, exposed as slot 0; it is null on nodes made by the error-node
        /// constructors.
        /// </summary>
        public readonly SclImport Import;
        public const string NodeName = "TopStatImport";
        /// <summary>
        /// Cached factory instance, created on the first read of the Factory property.
        /// </summary>
        private static Factory76 factory;
        /// <summary>
        /// Returned by the nested Serializer as its Key to tag this node type in serialized output.
        /// </summary>
        private const long uniqueKey = 637649711469757903L;
        /// <summary>
        /// MemberValidation runs in the chaining argument, so a null import throws
        /// ArgumentNullException naming "Import" before the filler constructor assigns the field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclTopStatImport(SclImport import) : this(MemberValidation(import) ? import : null, 0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclImport import)
        {
            string __missingArgument = null;
            if (import == null) __missingArgument = "Import";
            if (__missingArgument != null) throw new System.ArgumentNullException(__missingArgument, "SclTopStatImport must not contain null members.");
            return true;
        }
        /// <summary>
        /// Assigns the child without checking it; the Serializer calls this constructor directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTopStatImport(SclImport import, int __filler) : base(0)
        {
            Import = import;
        }
        /// <summary>
        /// Validating constructor with location; it forwards to the protected location overload,
        /// which marks the node as not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclTopStatImport(SclImport import, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(import) ? import : null)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTopStatImport(ref Zenletia.Common.AST.LocationInfo locationInfo, SclImport import) : base(ref locationInfo, false)
        {
            Import = import;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTopStatImport(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal protected SclTopStatImport(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Error node built from a location only: Import is never assigned and the base receives
        /// isError true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal protected SclTopStatImport(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTopStatImport(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.TopStatImport;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Import);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SclTopStatImport, SclTopStatImport.Builder> Factory => factory ?? (factory = new Factory76());
        /// <summary>
        /// Copies the child through SclImport.Copy, forwarding the optional import expressions and
        /// the tracker source, then wraps the result in a new node and records that copy too. The
        /// child copy and the wrapper receive the same token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclTopStatImport Copy(Zenletia.Common.AST.Sequence<SclImportExpr, SclComma> importExprs = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SclEmit.Instance.CreateTopStatImport(Import.Copy(importExprs, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateTopStatImport(ctx.Apply(Import));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory76 : Zenletia.Common.AST.Factory<SclTopStatImport, SclTopStatImport.Builder>
        {
            protected override SclTopStatImport CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SclTopStatImport(ref location);
            }
            protected override SclTopStatImport CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SclTopStatImport(text);
            }
            public override SclTopStatImport.Builder CreateBuilder(SclTopStatImport node)
            {
                return new SclTopStatImport.Builder(node);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclTopStatImport>
        {
            public override long Key => SclTopStatImport.uniqueKey;
            protected override void WriteChildren(SclTopStatImport node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The import is the only serialized child; CreateObject reads one object back in
                // the same position.
                ctx.Write<SclImport>(node.Import);
            }
            protected override SclTopStatImport CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Casts the read object to SclImport and bypasses validation by using the filler
                // constructor.
                return new SclTopStatImport((SclImport)ctx.Read(), 0);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SclTopStatImport>
        {
            /// <summary>
            /// Holds the child as a plain value or as an attached child builder; BuildImpl consults
            /// the builder first.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<SclImport> import;
            /// <summary>
            /// Seeds the member from the origin node's Import, so an unchanged builder rebuilds
            /// around the same child.
            /// </summary>
            public Builder(SclTopStatImport origin = null): base(origin)
            {
                if (origin != null)
                {
                    import.Value = origin.Import;
                }
            }
            public override int TypeId => SclConstants.TopStatImport;
            public SclImport Import
            {
                // The setter throws ArgumentNullException on null and otherwise hands the value to
                // SetValue together with this builder.
                get => import.Value; set => import.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Import value can't be null."), this);
            }
            /// <summary>
            /// Obtains a child builder for the import from the given factory through the base
            /// GetBuilder, passing the member by reference so it is updated in place.
            /// </summary>
            public TBuilder GetImportBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclImport where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclImport, TNode, TBuilder>(factory, ref import);
            }
            /// <summary>
            /// Convenience overload that uses SclImport's own factory and builder type.
            /// </summary>
            public SclImport.Builder GetImportBuilder()
            {
                return GetImportBuilder<SclImport, SclImport.Builder>(SclImport.Factory);
            }
            public void SetImportBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclImport
            {
                import.SetBuilder(builder, this);
            }
            /// <summary>
            /// The static lambda returns a reference to the import field, so the proxy reads and
            /// writes this builder's member rather than a copy.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SclImport> GetImportSlot()
            {
                return CreateMemberProxy<SclTopStatImport.Builder, SclImport>(this, static builder => ref builder.import);
            }
            protected override SclTopStatImport BuildImpl()
            {
                try
                {
                    // If a child builder is attached, its Build() result is used. Only when
                    // import.Builder is null, or its Build() returns null, does the ?? fall back
                    // to the stored Value.
                    return SclEmit.Instance.TopStatImport(import.Builder?.Build() ?? import.Value);
                }
                catch (System.ArgumentNullException __ex)
                {
                    // An ArgumentNullException from the emitter or from the child build is
                    // rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(__ex);
                }
            }
        }
    }
}
