/*
 * Models an arrow annotation: an optional backslash punctuator, the arrow operator and a type
 * hint, of which only the arrow and type hint are required. Validated internal constructors chain
 * to protected ones that store all three fields, and the same three-field order governs slots 0 to
 * 2, the serializer and Replace. The builder tracks the backslash as a nullable bool and the type
 * hint as a member, and finishes either by copying its origin through Copy or by asking PyEmit for
 * a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Collections.Immutable;

#pragma warning disable
namespace Snowflake.SnowConvert.Python.AST
{
    public class PyArrowExpr : PyCompound
    {
        /// <summary>
        /// Empty when absent; MemberValidation checks only Arrow and TypeHint, never this field.
        /// </summary>
        public readonly Option<PyPunctuator> BackSlash;
        public readonly PyOperator Arrow;
        public readonly PyTypeHint TypeHint;
        private const long uniqueKey = 638309936253296550L;

        /// <summary>
        /// The node's name is taken from its type hint.
        /// </summary>
        public override string GetName() => TypeHint.GetName();

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyOperator arrow, PyTypeHint typeHint)
        {
            string? missingMember = null;
            if (arrow is null)
                missingMember = "Arrow";
            else if (typeHint is null)
                missingMember = "TypeHint";
            if (missingMember is not null)
                throw new ArgumentNullException(missingMember, "PyArrowExpr must not contain null members.");
            return true;
        }
        public const string NodeName = "ArrowExpr";
        [ExcludeFromCodeCoverage]
        internal PyArrowExpr(Option<PyPunctuator> backSlash, PyOperator arrow, PyTypeHint typeHint) : this(MemberValidation(arrow, typeHint) ? backSlash : default, arrow, typeHint, 0) { }

        [ExcludeFromCodeCoverage]
        internal PyArrowExpr(Option<PyPunctuator> backSlash, PyOperator arrow, PyTypeHint typeHint, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(arrow, typeHint) ? backSlash : default, arrow, typeHint) { }

        [ExcludeFromCodeCoverage]
        protected PyArrowExpr(Option<PyPunctuator> backSlash, PyOperator arrow, PyTypeHint typeHint, int __filler) : base(0) {
            BackSlash = backSlash;
            Arrow = arrow;
            TypeHint = typeHint;
        }
        [ExcludeFromCodeCoverage]
        protected PyArrowExpr(ref LocationInfo locationInfo, Option<PyPunctuator> backSlash, PyOperator arrow, PyTypeHint typeHint) : base(ref locationInfo, false) {
            BackSlash = backSlash;
            Arrow = arrow;
            TypeHint = typeHint;
        }
        [ExcludeFromCodeCoverage]
        protected PyArrowExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal PyArrowExpr(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal PyArrowExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        /// <summary>
        /// Created on first access to Factory and reused afterwards.
        /// </summary>
        private static Factory429 factory;
        [ExcludeFromCodeCoverage]
        protected PyArrowExpr(PlainAtom node) : base(node) {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.ArrowExpr;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // BackSlash fills slot 0 through the Option's own Fill, so the arrow and type hint
                // keep indices 1 and 2 whether or not a backslash is present.
                case 0: return BackSlash.Fill(ref slot);
                case 1: return slot.Fill((Atom)Arrow);
                case 2: return slot.Fill((ICompound)TypeHint);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<PyArrowExpr, PyArrowExpr.Builder> Factory => factory ?? (factory = new Factory429());
        [ExcludeFromCodeCoverage]
        public PyArrowExpr Copy(bool? backSlash = default, PyTypeHint typeHint = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // The nullable bool picks the backslash: null keeps the current option, true inserts
            // Punctuator.BackSlash, false clears it; for example Copy(backSlash: false) on a node
            // with a backslash returns one whose BackSlash is empty. The existing Arrow operator
            // is always reused, and a null typeHint keeps the current one.
            var copyNode = PyEmit.Instance.CreateArrowExpr(backSlash.HasValue ? backSlash.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : (Option<PyPunctuator>)Zenletia.Common.AST.Option.Empty : this.BackSlash, Arrow, typeHint ?? this.TypeHint);
            this.TrackCopy(copyNode, trackerTokenSource);
            return copyNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateArrowExpr(ctx.Apply(BackSlash), ctx.Apply(Arrow), ctx.Apply(TypeHint));

        [ExcludeFromCodeCoverage]
        private class Factory429 : Zenletia.Common.AST.Factory<PyArrowExpr, PyArrowExpr.Builder>
        {
            protected override PyArrowExpr CreateErrorNode(ref LocationInfo location) => new PyArrowExpr(ref location);

            protected override PyArrowExpr CreateErrorNode(Sequence<PlainAtom> text) => new PyArrowExpr(text);

            public override PyArrowExpr.Builder CreateBuilder(PyArrowExpr node) => new PyArrowExpr.Builder(node);
        }
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyArrowExpr>
        {
            public override long Key => uniqueKey;

            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(PyArrowExpr node, SerializerContext ctx)
            {
                // The Option writes its own presence; CreateObject reads back in the same order of
                // option, arrow, then type hint.
                node.BackSlash.Serialize(ctx);
                ctx.Write(node.Arrow);
                ctx.Write(node.TypeHint);
            }

            [ExcludeFromCodeCoverage]
            protected override PyArrowExpr CreateObject(SerializerContext ctx) => new PyArrowExpr(Zenletia.Common.AST.Option<PyPunctuator>.Read(ctx), (PyOperator)ctx.Read(), (PyTypeHint)ctx.Read(), default);
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyArrowExpr>
        {
            /// <summary>
            /// Holds either the type hint value or a nested builder for it.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<PyTypeHint> typeHint;

            public Builder(PyArrowExpr origin = default) : base(origin)
            {
                if (origin is not null)
                {
                    // backSlash stays null unless the origin has a backslash, so a builder over a
                    // node without one passes null to Copy and the backslash stays absent until
                    // BackSlash is assigned.
                    if (origin.BackSlash.HasValue)
                    {
                        this.backSlash = origin.BackSlash.HasValue;
                    }
                    this.typeHint.Value = origin.TypeHint;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId => PyConstants.ArrowExpr;

            /// <summary>
            /// Three-state flag passed to Copy or PyEmit: null leaves the origin's backslash as it
            /// is, true adds one, false removes it.
            /// </summary>
            private bool? backSlash;
            [ExcludeFromCodeCoverage]
            public bool? BackSlash
            {
                get => backSlash;
                set
                {
                    backSlash = value;
                    // As a plain field rather than a Member, the setter has to mark the builder
                    // modified itself.
                    this.SetModified();
                }
            }

            public PyTypeHint TypeHint
            {
                [ExcludeFromCodeCoverage]
                get => this.typeHint.Value;
                [ExcludeFromCodeCoverage]
                set => this.typeHint.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TypeHint value can't be null."), this);
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetTypeHintBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyTypeHint
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
                => ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<PyTypeHint, TNode, TBuilder>(factory, ref this.typeHint);
            [ExcludeFromCodeCoverage]
            public void SetTypeHintBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : PyTypeHint
                => this.typeHint.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<PyTypeHint> GetTypeHintSlot()
                => Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.typeHint);
            [ExcludeFromCodeCoverage]
            protected override PyArrowExpr BuildImpl()
            {
                // With an origin, the builder finishes through Copy, passing its backslash flag,
                // current type hint and CopyTrackerToken so the result stays linked to the edited
                // node.
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(backSlash: backSlash, typeHint: this.typeHint.GetValue(), trackerTokenSource: this.CopyTrackerToken);
                }
                try
                {
                    // Fresh builders pass the type hint, backslash flag and collected comments to
                    // PyEmit; no arrow operator is passed here.
                    return PyEmit.Instance.ArrowExpr(typeHint: this.typeHint.GetValue(), backSlash: backSlash, comments: this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A missing type hint surfaces as ArgumentNullException from PyEmit and is
                    // rethrown as the builder's missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
