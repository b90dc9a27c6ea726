/*
 * Defines the parse-tree node for a keyword-arguments parameter: a double-star operator token
 * followed by a parameter without a default, together with its factory, serializer and builder.
 * The internal constructors reject a null child before storing anything. The filler constructor
 * stores children unchecked and is the one the Serializer uses. Error nodes carry a location or
 * raw text but no children. Slot access, serialization and Replace all handle DoubleStar first and
 * ParamNoDefault second. The Builder exposes only ParamNoDefault, so DoubleStar either comes from
 * the origin through Copy or is supplied by PyEmit.Kwds.
 */
namespace Miberia.Python.AST {
    public class PyKwds : PyCompound {
        public readonly PyOperator DoubleStar;
        public readonly PyParamNoDefault ParamNoDefault;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyKwds(PyOperator doubleStar, PyParamNoDefault paramNoDefault) : this(MemberValidation(doubleStar, paramNoDefault) ? doubleStar : null, paramNoDefault, 0) {
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyOperator doubleStar, PyParamNoDefault paramNoDefault) {
            // DoubleStar is tested before ParamNoDefault, so when both are null only DoubleStar is
            // reported.
            string __missingMemberName = doubleStar == null ? "DoubleStar" : paramNoDefault == null ? "ParamNoDefault" : null;
            if (__missingMemberName != null) throw new System.ArgumentNullException(__missingMemberName, "PyKwds must not contain null members.");
            return true;
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKwds(PyOperator doubleStar, PyParamNoDefault paramNoDefault, int __filler) : base(0) {
            DoubleStar = doubleStar;
            ParamNoDefault = paramNoDefault;
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyKwds(PyOperator doubleStar, PyParamNoDefault paramNoDefault, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(doubleStar, paramNoDefault) ? doubleStar : null, paramNoDefault) {
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKwds(ref Zenletia.Common.AST.LocationInfo locationInfo, PyOperator doubleStar, PyParamNoDefault paramNoDefault) : base(ref locationInfo, false) {
            DoubleStar = doubleStar;
            ParamNoDefault = paramNoDefault;
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKwds(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyKwds(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyKwds(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKwds(Zenletia.Common.AST.PlainAtom node) : base(node) {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get {
            return PyConstants.Kwds;  
        } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            // Slot 0 holds DoubleStar and slot 1 holds ParamNoDefault, giving the two slots
            // SlotCount reports; any other index throws an ArgumentException.
            if (index == 0) return slot.Fill(DoubleStar);
            else if (index == 1) return slot.Fill(ParamNoDefault);
            else throw new System.ArgumentException("Index out of bounds");
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get {
            return 2;
        } }
    
        /// <summary>
        /// Lazily created by the Factory getter on first access and shared by every later caller.
        /// </summary>
        private static NodeFactory factory;
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PyKwds, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyKwds Copy(PyParamNoDefault paramNoDefault = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            PyKwds copy = PyEmit.Instance.CreateKwds(DoubleStar, paramNoDefault ?? ParamNoDefault);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => PyEmit.Instance.CreateKwds(ctx.Apply(DoubleStar), ctx.Apply(ParamNoDefault));
    
        /// <summary>
        /// Name of the node's type as a parse tree, missing or skipped element.
        /// </summary>
        public const string NodeName = "Kwds";
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<PyKwds, Builder> {
    
            protected override PyKwds CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) => new PyKwds(ref location);
    
            protected override PyKwds CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new PyKwds(text);
    
            public override Builder CreateBuilder(PyKwds node) => new Builder(node);
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyKwds> {
            public override long Key => uniqueKey;
    
            protected override void WriteChildren(PyKwds node, Zenletia.Common.Serialization.SerializerContext ctx) {
                // The write order here must match the read order in CreateObject, where the first
                // item read is cast to PyOperator and the second to PyParamNoDefault.
                ctx.Write(node.DoubleStar);
                ctx.Write(node.ParamNoDefault);
            }
    
            protected override PyKwds CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                // Uses the unchecked filler constructor, so a stream holding null children still
                // yields a node.
                var result = new PyKwds((PyOperator)ctx.Read(), (PyParamNoDefault)ctx.Read(), 0);
                return result;
            }
        }
        
        private const long uniqueKey = 637830159007616819L;
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PyKwds> {
            /// <summary>
            /// Seeds only ParamNoDefault from the origin, because DoubleStar is not an editable
            /// member of this builder.
            /// </summary>
            public Builder(PyKwds origin = null) : base(origin) {
                if (origin != null) {
                    paramNoDefault.Value = origin.ParamNoDefault;
                }
            }
    
            public override int TypeId {
                get { return PyConstants.Kwds; }
            }
            private Zenletia.Common.AST.BaseBuilder.Member<PyParamNoDefault> paramNoDefault;
            public PyParamNoDefault ParamNoDefault {
                get { return paramNoDefault.Value; }
                // Null is refused here, so once a value is set through this property it can be
                // replaced but not cleared.
                set { paramNoDefault.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ParamNoDefault value can't be null."), this); }
            }
            
            /// <summary>
            /// Returns a nested builder for ParamNoDefault obtained through the given factory and
            /// stored in the paramNoDefault member.
            /// </summary>
            public TBuilder GetParamNoDefaultBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : PyParamNoDefault where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<PyParamNoDefault, TNode, TBuilder>(factory, ref paramNoDefault);
            public void SetParamNoDefaultBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : PyParamNoDefault => paramNoDefault.SetBuilder(builder, this);

            /// <summary>
            /// The accessor lambda returns a reference into this builder's paramNoDefault field, so
            /// changes made through the proxy land on this builder.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<PyParamNoDefault> GetParamNoDefaultSlot() => Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<PyParamNoDefault, PyKwds.Builder>((builder) => ref builder.paramNoDefault));
            
            protected override PyKwds BuildImpl() {
                // With an origin the node is rebuilt by Copy, which keeps the origin's DoubleStar
                // and uses the builder's ParamNoDefault.
                if (Origin != null) return Origin.Copy(paramNoDefault.GetValue(), CopyTrackerToken);
    
                try {
                    // Without an origin, PyEmit.Kwds receives only ParamNoDefault and the
                    // builder's comments.
                    return PyEmit.Instance.Kwds(paramNoDefault.GetValue(), Comments);
                }
                catch (System.ArgumentNullException e) {
                    // A missing required member surfaces from PyEmit as ArgumentNullException and
                    // is rethrown through GetMissingMemberException.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
