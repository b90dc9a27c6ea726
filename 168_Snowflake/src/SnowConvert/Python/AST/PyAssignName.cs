/*
 * Models a Python assignment to a single name that carries a colon and type hint, with an optional
 * backslash punctuator and an optional annotated right-hand side. Public constructors check the
 * three required members, and the protected ones only store fields. GetSlot, the nested Serializer
 * and Replace all walk the members in one fixed order: Name, Colon, TypeHint, BackSlash,
 * AssignAnnotatedRhs. Copy and the nested Builder make changed nodes through PyEmit.Instance
 * instead of changing this node, and Factory480 supplies error nodes and builders.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyAssignName : PyAssignment, IPyVariableDecl
    {
        /// <summary>
        /// The name module reference.
        /// </summary>
        public readonly PyName Name;

        /// <summary>
        /// The colon module reference.
        /// </summary>
        public readonly PyPunctuator Colon;

        /// <summary>
        /// The typeHint element.
        /// </summary>
        public readonly PyTypeHint TypeHint;

        /// <summary>
        /// Option of backSlash module reference.
        /// </summary>
        public readonly Option<PyPunctuator> BackSlash;

        /// <summary>
        /// Option of assignAnnotatedRhs element.
        /// </summary>
        public readonly Option<PyAssignAnnotatedRhs> AssignAnnotatedRhs;

        /// <summary>
        /// The name of this node kind, meant to be used in light scenarios.
        /// </summary>
        public const string NodeName = "AssignName";

        /// <inheritdoc />
        public override string GetName()
        {
            // The node reports its target's name, so an assignment to x answers GetName with
            // whatever the PyName for x returns.
            return Name.GetName();
        }

#region AST Members

        /// <summary>
        /// MemberValidation runs inside the chained constructor's argument list, so the null check
        /// happens before any field is assigned. It either returns true or throws, so the null
        /// branch of the conditional is never taken. The trailing 0 selects the unchecked overload
        /// below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyAssignName(
            PyName name,
            PyPunctuator colon,
            PyTypeHint typeHint,
            Option<PyPunctuator> backSlash,
            Option<PyAssignAnnotatedRhs> assignAnnotatedRhs)
            : this(
                MemberValidation(name, colon, typeHint)
                    ? name
                    : null, colon, typeHint, backSlash, assignAnnotatedRhs, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyName name, PyPunctuator colon, PyTypeHint typeHint)
        {
            // The nested conditional reports only the first null member, in the order Name, Colon,
            // TypeHint. If name is present but colon and typeHint are both null, the exception
            // names "Colon".
            var paramName = name == null
                ? "Name"
                : colon == null
                    ? "Colon"
                    : typeHint == null
                        ? "TypeHint"
                        : null;

            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, $"{nameof(PyAssignName)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int parameter only tells this overload apart from the validating one with the same
        /// member list. It does no null checks, which lets Serializer.CreateObject rebuild nodes
        /// without validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAssignName(
            PyName name,
            PyPunctuator colon,
            PyTypeHint typeHint,
            Option<PyPunctuator> backSlash,
            Option<PyAssignAnnotatedRhs> assignAnnotatedRhs,
             int __filler)
            : base(0)
        {
            this.Name = name;
            this.Colon = colon;
            this.TypeHint = typeHint;
            this.BackSlash = backSlash;
            this.AssignAnnotatedRhs = assignAnnotatedRhs;
        }
        /// <summary>
        /// This is the location-carrying twin of the first constructor. It uses the same
        /// validation-before-assignment trick and then forwards to the protected overload that
        /// takes the location first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyAssignName(
            PyName name,
            PyPunctuator colon,
            PyTypeHint typeHint,
            Option<PyPunctuator> backSlash,
            Option<PyAssignAnnotatedRhs> assignAnnotatedRhs,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(name, colon, typeHint)
                    ? name
                    : null, colon, typeHint, backSlash, assignAnnotatedRhs)
        {
        }

        /// <summary>
        /// This passes false to the base as the error flag, unlike the single-location constructor
        /// further down, which passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAssignName(
            ref LocationInfo locationInfo,
            PyName name,
            PyPunctuator colon,
            PyTypeHint typeHint,
            Option<PyPunctuator> backSlash,
            Option<PyAssignAnnotatedRhs> assignAnnotatedRhs)
            : base(ref locationInfo, false)
        {
            this.Name = name;
            this.Colon = colon;
            this.TypeHint = typeHint;
            this.BackSlash = backSlash;
            this.AssignAnnotatedRhs = assignAnnotatedRhs;
        }
        /// <summary>
        /// This builds a node with only location and an explicit error flag, leaving every member
        /// field at its default null or empty value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAssignName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Factory480 uses this constructor to make an error node from raw text, with no members
        /// set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyAssignName(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Factory480 calls this with the error flag fixed to true, so the result is an error node
        /// with all members unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyAssignName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PyAssignName(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.AssignName;
        [ExcludeFromCodeCoverage]

        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes 0 to 4 match SlotCount and the serializer's write order. The two
            // optional members fill the slot through Option.Fill, while the required ones use
            // slot.Fill directly. Any other index, including a negative one, throws.
            switch (index)
            {
                case 0: return slot.Fill(Name);
                case 1: return slot.Fill(Colon);
                case 2: return slot.Fill(TypeHint);
                case 3: return this.BackSlash.Fill(ref slot);
                case 4: return this.AssignAnnotatedRhs.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyAssignName>
        {
            /// <summary>
            /// This key identifies the serializer for this node type. It is backed by the private
            /// uniqueKey constant.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(
                PyAssignName node,
                SerializerContext ctx)
            {
                // The write order must stay the same as the read order in CreateObject. Swapping
                // any two lines would make deserialized nodes read the wrong members.
                ctx.Write(node.Name);
                ctx.Write(node.Colon);
                ctx.Write(node.TypeHint);
                node.BackSlash.Serialize(ctx);
                node.AssignAnnotatedRhs.Serialize(ctx);
            }

            protected override PyAssignName CreateObject(SerializerContext ctx)
            {
                var name = ctx.Read<PyName>();
                var colon = ctx.Read<PyPunctuator>();
                var typeHint = ctx.Read<PyTypeHint>();
                var backSlash = Option<PyPunctuator>.Read(ctx);
                var assignAnnotatedRhs = Option<PyAssignAnnotatedRhs>.Read(ctx);
                // This goes through the filler constructor, so a stream holding null required
                // members yields a node without throwing.
                return new PyAssignName(name, colon, typeHint, backSlash, assignAnnotatedRhs, 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<PyAssignName, Builder> Factory { get; } = new Factory480();

        [ExcludeFromCodeCoverage]
        private class Factory480 : Factory<PyAssignName, Builder>
        {
            protected override PyAssignName CreateErrorNode(ref LocationInfo location)
            {
                return new PyAssignName(ref location);
            }

            protected override PyAssignName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyAssignName(text);
            }

            public override Builder CreateBuilder(PyAssignName node)
            {
                return new Builder(node);
            }
        }

        private const long uniqueKey = 638309936253351020L;
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Replace rebuilds the node through PyEmit, passing each of the five members through
            // ctx.Apply so that replacements apply to children.
            return PyEmit.Instance.CreateAssignName(ctx.Apply(this.Name), ctx.Apply(this.Colon), ctx.Apply(this.TypeHint), ctx.Apply(this.BackSlash), ctx.Apply(this.AssignAnnotatedRhs));
        }
#endregion

        /// <summary>
        /// Creates copy of this node
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyAssignName Copy(
            PyName name = null,
            PyTypeHint typeHint = null,
            bool? backSlash = null,
            Option<PyAssignAnnotatedRhs>? assignAnnotatedRhs = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps this node's current value, and Colon is always reused. The
            // backSlash argument has three states: null keeps the existing option, true makes a
            // new backslash punctuator, and false gives an empty option. For example,
            // Copy(backSlash: false) on a node with a backslash returns a node without one.
            var newNode = PyEmit.Instance.CreateAssignName(
                name ?? this.Name,
                this.Colon,
                typeHint ?? this.TypeHint,
                backSlash == null ? this.BackSlash : backSlash.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : Option.Empty,
                assignAnnotatedRhs == null ? this.AssignAnnotatedRhs : assignAnnotatedRhs.Value);
            // The new node is registered with the copy tracker, using the given token source,
            // before it is returned.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyAssignName>
        {
            [ExcludeFromCodeCoverage]
            public Builder(PyAssignName origin = null)
                : base(origin)

            {
                // The builder copies members from the origin node. Colon is not held here because
                // Copy reuses the origin's colon.
                if (origin != null)
                {
                    name = origin.Name;
                    typeHint.Value = origin.TypeHint;
                    // When the origin has no backslash the field stays null, and BuildImpl passes
                    // null to Copy, which keeps the origin's empty option.
                    if (origin.BackSlash.HasValue) { backSlash = origin.BackSlash.HasValue; }
                    if (origin.AssignAnnotatedRhs.HasValue)
                    {
                        assignAnnotatedRhs.Value = origin.AssignAnnotatedRhs.Value;
                    }
                }
            }

            private PyName name;

            private Member<PyTypeHint> typeHint;

            private bool? backSlash;

            private Member<PyAssignAnnotatedRhs> assignAnnotatedRhs;

            /// <inheritdoc />
            public override int TypeId => PyConstants.AssignName;

            /// <summary>
            /// Gets or sets the name value.
            /// </summary>
            public PyName Name
            {
                [ExcludeFromCodeCoverage]
                get { return name; }

                [ExcludeFromCodeCoverage]
                set
                {
                    // A null name is refused only when there is no origin. With an origin,
                    // BuildImpl's Copy call falls back to the origin's Name.
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), "Name value can't be null.");
                    name = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Gets or sets the typeHint value.
            /// </summary>
            public PyTypeHint TypeHint
            {
                [ExcludeFromCodeCoverage]
                get { return typeHint.Value; }

                [ExcludeFromCodeCoverage]
                set { typeHint.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TypeHint value can't be null."), this); }
            }

            /// <summary>
            /// Gets the typeHint as a builder.
            /// </summary>
            /// <typeparam name="TNode">The typeHint type.</typeparam>
            /// <typeparam name="TBuilder">The typeHint builder type.</typeparam>
            /// <param name="factory">The factory used to create the builder.</param>
            [ExcludeFromCodeCoverage]
            public TBuilder GetTypeHintBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyTypeHint
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // This returns a nested builder bound to the typeHint member by reference, so
                // edits made through it are picked up by typeHint.GetValue() during the build.
                return ((IBaseBuilder)this).GetBuilder<PyTypeHint, TNode, TBuilder>(factory, ref typeHint);
            }

            /// <summary>
            /// Sets the typeHint as a builder.
            /// </summary>
            /// <typeparam name="TNode">The typeHint type.</typeparam>
            /// <param name="builder">The builder.</param>
            [ExcludeFromCodeCoverage]
            public void SetTypeHintBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyTypeHint
            {
                typeHint.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the typeHint as a slot.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<PyTypeHint> GetTypeHintSlot()
            {
                // The proxy reaches the typeHint field by reference, so writes through it change
                // this builder's state directly.
                return CreateMemberProxy(this,
                    builder => ref builder.typeHint);
            }

            /// <summary>
            /// Gets or sets the backSlash value.
            /// </summary>
            public bool? BackSlash
            {
                [ExcludeFromCodeCoverage]
                get { return backSlash; }

                [ExcludeFromCodeCoverage]
                set
                {
                    // The builder keeps the same three-state meaning as Copy: null means keep the
                    // origin's backslash, true means add one and false means drop it.
                    backSlash = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Gets or sets the assignAnnotatedRhs value.
            /// </summary>
            public PyAssignAnnotatedRhs AssignAnnotatedRhs
            {
                [ExcludeFromCodeCoverage]
                get { return assignAnnotatedRhs.Value; }

                [ExcludeFromCodeCoverage]
                set { assignAnnotatedRhs.SetValue(value, this); }
            }

            /// <summary>
            /// Gets the assignAnnotatedRhs as a builder.
            /// </summary>
            /// <typeparam name="TNode">The assignAnnotatedRhs type.</typeparam>
            /// <typeparam name="TBuilder">The assignAnnotatedRhs builder type.</typeparam>
            /// <param name="factory">The factory used to create the builder.</param>
            [ExcludeFromCodeCoverage]
            public TBuilder GetAssignAnnotatedRhsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyAssignAnnotatedRhs
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // This is the same nested-builder mechanism as GetTypeHintBuilder, applied to the
                // optional right-hand-side member.
                return ((IBaseBuilder)this).GetBuilder<PyAssignAnnotatedRhs, TNode, TBuilder>(factory, ref assignAnnotatedRhs);
            }

            /// <summary>
            /// Sets the assignAnnotatedRhs as a builder.
            /// </summary>
            /// <typeparam name="TNode">The assignAnnotatedRhs type.</typeparam>
            /// <param name="builder">The builder.</param>
            [ExcludeFromCodeCoverage]
            public void SetAssignAnnotatedRhsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyAssignAnnotatedRhs
            {
                assignAnnotatedRhs.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the assignAnnotatedRhs as a slot.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<PyAssignAnnotatedRhs> GetAssignAnnotatedRhsSlot()
            {
                // The proxy reaches the assignAnnotatedRhs field by reference, so writes through
                // it change this builder's state directly.
                return CreateMemberProxy(this,
                    builder => ref builder.assignAnnotatedRhs);
            }
            [ExcludeFromCodeCoverage]
            protected override PyAssignName BuildImpl()
            {
                // With an origin, the build goes through Copy, so unset members fall back to the
                // origin's values. A nested right-hand-side builder takes priority over the stored
                // value. The result is cast to Option, so a null turns into an empty option rather
                // than "keep the origin's".
                if (this.Origin != null)
                    return
                        Origin.Copy(
                            name,
                            typeHint.GetValue(),
                            backSlash,
                            (Option<PyAssignAnnotatedRhs>)(assignAnnotatedRhs.Builder?.Build() ?? assignAnnotatedRhs.Value),
 CopyTrackerToken);
                // Without an origin there are no fallbacks, so PyEmit.AssignName gets the
                // builder's values as they are, along with any attached comments.
                try
                {
                    return PyEmit.Instance.AssignName(
                        name,
                        typeHint.GetValue(),
                        backSlash,
                        assignAnnotatedRhs.Builder?.Build() ?? assignAnnotatedRhs.Value,
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from PyEmit is rethrown as the builder's
                    // missing-member exception, built from the original exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
