/*
 * Represents a function definition statement node holding the def keyword, name, parentheses,
 * optional parameter list, optional return type, colon and body block. The internal constructors
 * check that the six required children are non-null, while Params and ReturnType are Option values
 * that may be empty. GetSlot exposes the eight children in source order, and the Serializer
 * follows the same order when writing and reading. Copy, Replace and the nested Builder produce
 * new nodes through PyEmit.Instance. The builder edits Name, Params, ReturnType and Body; with an
 * origin, Copy takes Def, Lpar, Rpar and Colon from that origin.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;

#pragma warning disable
namespace Miberia.Python.AST
{
    #region PyFuncDef2

    /// <remarks>
    ///   FuncDef2   := Def Name Lpar Params* Rpar ReturnType* Colon Body
    /// </remarks>
    public class PyFuncDef2 : PyStat
    {
        #region constants
        public const string NodeName = "FuncDef2";
        /// <summary>
        /// Returned by Serializer.Key to identify this node type among the exported serializer
        /// delegates.
        /// </summary>
        private const long uniqueKey = 637834771955332538L;
        #endregion
        #region fields
        public readonly PyKeyword Def;
        public readonly PyName Name;
        public readonly PyPunctuator Lpar;
        /// <summary>
        /// Held as an Option rather than a reference and left out of MemberValidation, so an absent
        /// parameter list does not fail validation.
        /// </summary>
        public readonly Option<PyParameterList> Params;
        public readonly PyPunctuator Rpar;
        /// <summary>
        /// Optional in the same way as Params, and likewise not validated.
        /// </summary>
        public readonly Option<PyArrowExpr> ReturnType;
        public readonly PyPunctuator Colon;
        public readonly PyBlock Body;
        /// <summary>
        /// Backing cache for the Factory property, filled on first access.
        /// </summary>
        private static NodeFactory factory;
        #endregion
        #region constructors
        [ExcludeFromCodeCoverage]
        internal PyFuncDef2(PyKeyword def, PyName name, PyPunctuator lpar, Option<PyParameterList> @params, PyPunctuator rpar, Option<PyArrowExpr> returnType, PyPunctuator colon, PyBlock body) : this(MemberValidation(def, name, lpar, rpar, colon, body) ? def : (PyKeyword)null, name, lpar, @params, rpar, returnType, colon, body, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword def, PyName name, PyPunctuator lpar, PyPunctuator rpar, PyPunctuator colon, PyBlock body) {
            // Checks run in the order Def, Name, Lpar, Rpar, Colon, Body, and the exception names
            // the first null found; for example, with both name and body null it reports Name.
            var membername = ((object)def) == null ? "Def" : ((object)name) == null ? "Name" : ((object)lpar) == null ? "Lpar" : ((object)rpar) == null ? "Rpar" : ((object)colon) == null ? "Colon" : ((object)body) == null ? "Body" : null;
            if (membername != null) throw new ArgumentNullException(membername, "PyFuncDef2 must not contain null members.");
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected PyFuncDef2(PyKeyword def, PyName name, PyPunctuator lpar, Option<PyParameterList> @params, PyPunctuator rpar, Option<PyArrowExpr> returnType, PyPunctuator colon, PyBlock body, int __filler) : base(0) { this.Def = def; this.Name = name; this.Lpar = lpar; this.Params = @params; this.Rpar = rpar; this.ReturnType = returnType; this.Colon = colon; this.Body = body; }
        [ExcludeFromCodeCoverage]
        internal PyFuncDef2(PyKeyword def, PyName name, PyPunctuator lpar, Option<PyParameterList> @params, PyPunctuator rpar, Option<PyArrowExpr> returnType, PyPunctuator colon, PyBlock body, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(def, name, lpar, rpar, colon, body) ? def : (PyKeyword)null, name, lpar, @params, rpar, returnType, colon, body) { }
        [ExcludeFromCodeCoverage]
        protected PyFuncDef2(ref LocationInfo locationInfo, PyKeyword def, PyName name, PyPunctuator lpar, Option<PyParameterList> @params, PyPunctuator rpar, Option<PyArrowExpr> returnType, PyPunctuator colon, PyBlock body) : base(ref locationInfo, false) { this.Def = def; this.Name = name; this.Lpar = lpar; this.Params = @params; this.Rpar = rpar; this.ReturnType = returnType; this.Colon = colon; this.Body = body; }
        [ExcludeFromCodeCoverage]
        protected PyFuncDef2(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal PyFuncDef2(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal PyFuncDef2(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected PyFuncDef2(PlainAtom node) : base(node) { }
        #endregion
        #region compound implementation
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.FuncDef2; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Slots follow source order. Slots 3 and 5 are filled through the Option values' own
            // Fill instead of slot.Fill, while the slot count stays 8 either way.
            switch (index) {
                case 0: return slot.Fill(Def);
                case 1: return slot.Fill(Name);
                case 2: return slot.Fill(Lpar);
                case 3: return Params.Fill(ref slot);
                case 4: return slot.Fill(Rpar);
                case 5: return ReturnType.Fill(ref slot);
                case 6: return slot.Fill(Colon);
                case 7: return slot.Fill(Body);
                // Any index outside 0 to 7 throws, keeping GetSlot consistent with SlotCount.
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 8; } }
        #endregion
        #region factory methods
        [ExcludeFromCodeCoverage]
        public static Factory<PyFuncDef2, PyFuncDef2.Builder> Factory {
            // The factory is created on first access and reused from the static field afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Retrieves a new <see cref="PyFuncDef2"/> instance with <see cref="Name"/>, <see cref="Params"/>, <see cref="ReturnType"/>, <see cref="Body"/> being the possibly supplied values instead  of the current value.
        /// </summary>
        /// <param name="name">Sets the name of the <see cref="PyFuncDef2.Name"/> property of the retrieved instance.</param>
        /// <param name="params">Sets the name of the <see cref="PyFuncDef2.Params"/> property of the retrieved instance.</param>
        /// <param name="returnType">Sets the name of the <see cref="PyFuncDef2.ReturnType"/> property of the retrieved instance.</param>
        /// <param name="body">Sets the name of the <see cref="PyFuncDef2.Body"/> property of the retrieved instance.</param>
        /// <param name="trackerTokenSource">An optional object implementing <see cref="ICopyTrackerTokenSource"/> that might be used to track copies.</param>
        /// <returns>A new instance of PyFuncDef2.</returns>
        [ExcludeFromCodeCoverage]
        public PyFuncDef2 Copy(PyName name = null, Option<PyParameterList>? @params = null, Option<PyArrowExpr>? returnType = null, PyBlock body = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // Def, Lpar, Rpar and Colon always come from this node, and a null name or body keeps
            // the current value. Params and ReturnType arrive as nullable Options: any supplied
            // Option, even an empty one, replaces the field, and only an omitted argument keeps
            // it.
            PyFuncDef2 node = PyEmit.Instance.CreateFuncDef2(this.Def, (object)name == null ? this.Name : name, this.Lpar, @params.HasValue ? @params.Value : this.Params, this.Rpar, returnType.HasValue ? returnType.Value : this.ReturnType, this.Colon, body ?? this.Body);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateFuncDef2(ctx.Apply<PyKeyword>(this.Def), ctx.Apply<PyName>(this.Name), ctx.Apply<PyPunctuator>(this.Lpar), ctx.Apply<PyParameterList>(this.Params), ctx.Apply<PyPunctuator>(this.Rpar), ctx.Apply<PyArrowExpr>(this.ReturnType), ctx.Apply<PyPunctuator>(this.Colon), ctx.Apply<PyBlock>(this.Body));
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PyFuncDef2, PyFuncDef2.Builder> {
            protected override PyFuncDef2 CreateErrorNode(ref LocationInfo location) => new PyFuncDef2(ref location);
            protected override PyFuncDef2 CreateErrorNode(Sequence<PlainAtom> text) => new PyFuncDef2(text);
            public override Builder CreateBuilder(PyFuncDef2 node) { return new PyFuncDef2.Builder(node); }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyFuncDef2> {
            public override long Key { get { return PyFuncDef2.uniqueKey; } }
            protected override void WriteChildren(PyFuncDef2 node, SerializerContext ctx) {
                ctx.Write(node.Def);
                ctx.Write(node.Name);
                ctx.Write(node.Lpar);
                // Options write themselves through Serialize, and CreateObject reads them back
                // with Option<T>.Read at the same positions, so the two methods must keep the same
                // order.
                node.Params.Serialize(ctx);
                ctx.Write(node.Rpar);
                node.ReturnType.Serialize(ctx);
                ctx.Write(node.Colon);
                ctx.Write(node.Body);
            }
            protected override PyFuncDef2 CreateObject(SerializerContext ctx) {
                var node = new PyFuncDef2(
                    (PyKeyword)ctx.Read(), (PyName)ctx.Read(), (PyPunctuator)ctx.Read(), Option<PyParameterList>.Read(ctx), (PyPunctuator)ctx.Read(), Option<PyArrowExpr>.Read(ctx), (PyPunctuator)ctx.Read(), (PyBlock)ctx.Read(), 0);
                return node;
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyFuncDef2> {
            #region members

            /// <summary>
            /// Name is a plain field rather than a Member, so it has no child builder or slot
            /// proxy, unlike the other three members.
            /// </summary>
            PyName name;
            Member<PyParameterList> @params;
            Member<PyArrowExpr> returnType;
            Member<PyBlock> body;
            #endregion
            #region constructor

            /// <summary>
            /// Params and ReturnType are seeded only when the origin's Option holds a value;
            /// otherwise those members stay at their defaults.
            /// </summary>
            public Builder(PyFuncDef2 origin = null) : base(origin) { if (((object)origin) != null) { this.name = origin.Name; if (origin.Params.HasValue) this.@params.Value = origin.Params.Value; if (origin.ReturnType.HasValue) this.returnType.Value = origin.ReturnType.Value; this.body.Value = origin.Body; } }
            #endregion
            #region builder implementation
            public override int TypeId { get { return PyConstants.FuncDef2; } }
            #endregion
            #region Children
            /// <summary>
            /// Gets or sets the <see cref="PyFuncDef2.Name"/> property for this builder.
            /// </summary>
            public PyName Name {
                get { return this.name; }
                set {
                    // Null is refused only when there is no origin. With an origin, a null name
                    // reaches Copy, which then keeps the origin's Name.
                    if (((object)Origin) == null && ((object)value) == null) throw new ArgumentNullException("value", "Name value can't be null.");
                    // Marks the builder changed by hand, since this field has no Member whose
                    // SetValue receives the builder.
                    this.name = value; SetModified();
                }
            }
            /// <summary>
            /// Gets or sets the <see cref="PyFuncDef2.Params"/> property for this builder.
            /// </summary>
            public PyParameterList Params { get { return this.@params.Value; } set { @params.SetValue(value, this); } }
            /// <summary>
            /// Retrieves or sets a builder for the <see cref="PyFuncDef2.Params"/> property.
            /// </summary>
            public TBuilder GetParamsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyParameterList where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyParameterList, TNode, TBuilder>(factory, ref @params); }
            /// <summary>
            /// Overload that uses PyParameterList.Factory to create the child builder.
            /// </summary>
            public PyParameterList.Builder GetParamsBuilder() { return GetParamsBuilder<PyParameterList, PyParameterList.Builder>(PyParameterList.Factory); }
            public void SetParamsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyParameterList { @params.SetBuilder(builder, this); }
            public MemberProxy<PyParameterList> GetParamsSlot() => Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<PyFuncDef2.Builder, PyParameterList>(this, f => ref f.@params);
            /// <summary>
            /// Gets or sets the <see cref="PyFuncDef2.ReturnType"/> property for this builder.
            /// </summary>
            public PyArrowExpr ReturnType { get { return this.returnType.Value; } set { returnType.SetValue(value, this); } }
            /// <summary>
            /// Retrieves or sets a builder for the <see cref="PyFuncDef2.ReturnType"/> property.
            /// </summary>
            public TBuilder GetReturnTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyArrowExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyArrowExpr, TNode, TBuilder>(factory, ref returnType); }
            public void SetReturnTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyArrowExpr { returnType.SetBuilder(builder, this); }
            public MemberProxy<PyArrowExpr> GetReturnTypeSlot() => Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<PyFuncDef2.Builder, PyArrowExpr>(this, f => ref f.returnType);
            /// <summary>
            /// Gets or sets the <see cref="PyFuncDef2.Body"/> property for this builder.
            /// </summary>
            public PyBlock Body {
                get { return this.body.Value; }
                set {
                    // Null is rejected whether or not the builder has an origin.
                    this.body.SetValue(value ?? throw new ArgumentNullException("value", "Body value can't be null."), this);
                }
            }
            /// <summary>
            /// Retrieves or sets a builder for the <see cref="PyFuncDef2.Body"/> property.
            /// </summary>
            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyBlock where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyBlock, TNode, TBuilder>(factory, ref body); }
            /// <summary>
            /// Overload that uses PyBlock.Factory to create the child builder.
            /// </summary>
            public PyBlock.Builder GetBodyBuilder() { return GetBodyBuilder<PyBlock, PyBlock.Builder>(PyBlock.Factory); }
            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyBlock { body.SetBuilder(builder, this); }
            public MemberProxy<PyBlock> GetBodySlot() => Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<PyFuncDef2.Builder, PyBlock>(this, f => ref f.body);
            #endregion
            /// <summary>
            /// Retrieves an instance of <see cref="PyFuncDef2"/> with the supplied values.
            /// </summary>
            protected override PyFuncDef2 BuildImpl() {
                // With an origin, each member prefers its attached child builder's Build() result
                // over its stored value. Params and ReturnType are always wrapped with Option.New,
                // so they always replace the origin's fields in Copy; the builder constructor
                // seeded them from the origin. A null Body result falls back to the origin's Body
                // inside Copy.
                if (Origin != null) return Origin.Copy(this.name, Option.New<PyParameterList>(((IBuilder<PyParameterList>)this.@params.Builder)?.Build() ?? this.@params.Value), Option.New<PyArrowExpr>(((IBuilder<PyArrowExpr>)this.returnType.Builder)?.Build() ?? this.returnType.Value), ((IBuilder<PyBlock>)this.body.Builder)?.Build() ?? this.body.Value, CopyTrackerToken);
                // Without an origin, the same builder-or-value choice goes to PyEmit along with
                // Comments, and no Def, Lpar, Rpar or Colon is supplied by the builder. An
                // ArgumentNullException from this call is rethrown as the exception from
                // GetMissingMemberException.
                try { return PyEmit.Instance.FuncDef2(this.name, ((IBuilder<PyParameterList>)this.@params.Builder)?.Build() ?? this.@params.Value, ((IBuilder<PyArrowExpr>)this.returnType.Builder)?.Build() ?? this.returnType.Value, ((IBuilder<PyBlock>)this.body.Builder)?.Build() ?? this.body.Value, Comments); } catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
        #endregion
    }

    #endregion

}
