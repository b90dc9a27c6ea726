/*
 * Represents an optional field whose content is one OraModifiedExternalTable child, as a node
 * derived from OraNameObjectOptionalField. Nodes come from three places: the internal
 * constructors, which reject a null child; the nested Builder, whose BuildImpl passes the child to
 * OraEmit.Instance; and the nested Serializer, which writes the single child and rebuilds the node
 * through the filler constructor. NodeFactory produces error nodes from a location or raw text,
 * and these leave ModifiedExternal unset. Copy and Replace never change a node, because its field
 * is readonly; they build a new wrapper through OraEmit around a copied or replaced child.
 */
namespace Miberia.Ora.Sql.Ast
{
    public class OraOptionalModifiedExternal
        : OraNameObjectOptionalField
    {
        /// <summary>
        /// The node's only child. It is null only on nodes made by the location-only, text, isError
        /// or atom constructors, which never assign it.
        /// </summary>
        public readonly OraModifiedExternalTable ModifiedExternal; 
        public const string NodeName = "OptionalModifiedExternal";

        /// <summary>
        /// Validation runs inside the constructor initializer, so a null child throws before any
        /// base constructor runs. The null branch of the ternary is never taken, because
        /// MemberValidation either returns true or throws. The trailing 0 picks the filler
        /// overload.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraOptionalModifiedExternal(OraModifiedExternalTable modifiedExternal)
            : this(MemberValidation(modifiedExternal ) ? modifiedExternal  : null, 0)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraModifiedExternalTable modifiedExternal ) {
            string paramMissing =
                modifiedExternal  == null ? "ModifiedExternal" :
                null;

            if (paramMissing != null) { throw new global::System.ArgumentNullException(paramMissing, "OraOptionalModifiedExternal must not contain null members."); }
            return true;
        }

        /// <summary>
        /// The unused int parameter only gives this overload a distinct signature. It skips
        /// validation, which lets the serializer's CreateObject pass whatever ctx.Read returns.
        /// base(0) is the base overload used for non-located nodes.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraOptionalModifiedExternal(OraModifiedExternalTable modifiedExternal, int __filler) 
            : base(0)
        {
            this.ModifiedExternal = modifiedExternal;
        }
        
        /// <summary>
        /// This is the located counterpart of the first constructor. It applies the same null check
        /// and then forwards to the location overload with the arguments swapped, which keeps the
        /// two signatures distinct.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraOptionalModifiedExternal(OraModifiedExternalTable modifiedExternal, ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(modifiedExternal ) ? modifiedExternal  : null)
        {
        }

        /// <summary>
        /// Passing false to the base constructor marks the node as a valid, non-error node at the
        /// given location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraOptionalModifiedExternal(ref global::Zenletia.Common.AST.LocationInfo locationInfo, OraModifiedExternalTable modifiedExternal) : base(ref locationInfo, false) 
        {
            this.ModifiedExternal = modifiedExternal;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraOptionalModifiedExternal(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraOptionalModifiedExternal(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text) { }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraOptionalModifiedExternal(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraOptionalModifiedExternal(global::Zenletia.Common.AST.PlainAtom node) : base(node) { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.OptionalModifiedExternal;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: { return slot.Fill(this.ModifiedExternal); }
                default: { throw new global::System.ArgumentException("Index out of bounds"); }
            }
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Created lazily on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static global::Zenletia.Common.AST.Factory<OraOptionalModifiedExternal, Builder> Factory => factory ?? (factory = new NodeFactory());
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : global::Zenletia.Common.AST.Factory<OraOptionalModifiedExternal, Builder>
        {
            protected override OraOptionalModifiedExternal CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location) => new OraOptionalModifiedExternal(ref location);
            protected override OraOptionalModifiedExternal CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) => new OraOptionalModifiedExternal(text);
            public override Builder CreateBuilder(OraOptionalModifiedExternal node) => new Builder(node);
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.ExportAttribute(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<OraOptionalModifiedExternal>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(OraOptionalModifiedExternal node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.ModifiedExternal);
            }
            protected override OraOptionalModifiedExternal CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new OraOptionalModifiedExternal(
                    ((OraModifiedExternalTable)(ctx.Read())),
                    0
                );
            }
        }
        /// <summary>
        /// Returned as the serializer's Key. The other node type in this document uses a different
        /// value.
        /// </summary>
        const long uniqueKey = 639276723780829861;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraOptionalModifiedExternal Copy(bool? lpar = null, global::Zenletia.Common.AST.Option<OraDefaultDirectory>? defaultDirectory = null, global::Zenletia.Common.AST.Option<OraDirectoryLocation>? location = null, global::Zenletia.Common.AST.Option<OraModifiedExternalAccessParameters>? accessParameters = null, global::Zenletia.Common.AST.Option<OraRejectLimitValue>? reject = null, bool? rpar = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraOptionalModifiedExternal tracker = OraEmit.Instance.CreateOptionalModifiedExternal(this.ModifiedExternal.Copy(lpar, defaultDirectory, location, accessParameters, reject, rpar, trackerTokenSource));
            TrackCopy(tracker, trackerTokenSource);
            return tracker;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateOptionalModifiedExternal(
                    ctx.Apply(this.ModifiedExternal)
                );
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<OraOptionalModifiedExternal>
        {
            /// <summary>
            /// The Member field holds either a finished value or a child builder. BuildImpl decides
            /// between them.
            /// </summary>
            private global::Zenletia.Common.AST.BaseBuilder.Member<OraModifiedExternalTable> modifiedExternal;
    
            public Builder(OraOptionalModifiedExternal origin = null) : base(origin)
            {
                // With no origin the builder starts empty, and ModifiedExternal must be supplied
                // before Build.
                if (origin != null)
                {
                    this.modifiedExternal.Value = origin.ModifiedExternal; 
                }
            }
    
            public override int TypeId => OraConstants.OptionalModifiedExternal;
    
            public OraModifiedExternalTable ModifiedExternal
            {
                get { return this.modifiedExternal.Value; }
                // The null check runs eagerly, at assignment time, rather than being deferred to
                // Build.
                set { this.modifiedExternal.SetValue(value ?? throw new global::System.ArgumentNullException(nameof(value), @"ModifiedExternal value can't be null."), this); }
            }

            /// <summary>
            /// Obtains a child builder from the given factory and stores it in the member, so edits
            /// through the returned builder are picked up at BuildImpl.
            /// </summary>
            public TBuilder GetModifiedExternalBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : OraModifiedExternalTable where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
                => GetBuilder<OraModifiedExternalTable, TNode, TBuilder>(factory, ref this.modifiedExternal);

            public void SetModifiedExternalBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : OraModifiedExternalTable
                => this.modifiedExternal.SetBuilder(builder, this);

            public global::Zenletia.Common.AST.MemberProxy<OraModifiedExternalTable> GetModifiedExternalSlot()
            {
                // The static lambda returns the field by ref, so the proxy reads and writes the
                // builder's own member without capturing state.
                return CreateMemberProxy(this, static builder => ref builder.modifiedExternal);
            }

            /// <summary>
            /// A pending child builder takes priority over a stored value. For example, after
            /// SetModifiedExternalBuilder(b) followed by setting ModifiedExternal = t, b.Build() is
            /// still used. If both are absent, null reaches OraEmit, and any ArgumentNullException
            /// is converted by GetMissingMemberException.
            /// </summary>
            protected override OraOptionalModifiedExternal BuildImpl()
            {
                try
                {
                    return OraEmit.Instance.OptionalModifiedExternal(
                        (this.modifiedExternal.Builder?.Build() ?? this.modifiedExternal.Value));
                }
                catch (global::System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
