/*
 * Defines the immutable syntax-tree node for one lambda parameter without a default, with a
 * required Name and an optional trailing Comma. It follows the same pattern as the node with a
 * default. Internal constructors reject a null Name, and protected overloads create normal or
 * error nodes. Copy and Replace produce new nodes through PyEmit.Instance. A nested Serializer
 * keeps a fixed write and read order, and a nested Builder gathers a Name value or child builder
 * plus a comma flag before building.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    public class PyLambdaParamNoDefault
        : PyCompound
    {
        public readonly PyLambdaParam Name;
        public readonly Option<PyComma> Comma;

        public const string NodeName = "LambdaParamNoDefault";

        /// <summary>
        /// MemberValidation runs in the initializer, so a null name throws ArgumentNullException
        /// for "Name" before the base constructor is reached.
        /// </summary>
        internal PyLambdaParamNoDefault(
            PyLambdaParam name, Option<PyComma> comma)
            : this(MemberValidation(name) ? name : null, comma, 0)
        {
        }

        /// <summary>
        /// The trailing int only tells this overload apart from the validating one; callers passing
        /// 0 bypass MemberValidation.
        /// </summary>
        protected PyLambdaParamNoDefault(
            PyLambdaParam name, Option<PyComma> comma,
            int __filler)
            : base(0)
        {
            this.Name = name;
            this.Comma = comma;
        }

        internal PyLambdaParamNoDefault(
            PyLambdaParam name, Option<PyComma> comma, 
            ref LocationInfo locationInfo)
            : this(ref locationInfo,
                MemberValidation(name) ? name : null, comma)
        {
        }

        private static bool MemberValidation(
            PyLambdaParam name)
        {
            string nullName;
            if (name == null) nullName = "Name";
            else nullName = null;
            if (nullName != null) throw new ArgumentNullException(nullName,
                "PyLambdaParamNoDefault must not contain null members.");
            return true;
        }

        protected PyLambdaParamNoDefault(
            ref LocationInfo locationInfo,
            PyLambdaParam name, Option<PyComma> comma)
            : base(ref locationInfo, false)
        {
            this.Name = name;
            this.Comma = comma;
        }

        /// <summary>
        /// Error-node overloads leave Name and Comma unset and take their state from the location
        /// or the raw text given to the base class.
        /// </summary>
        protected PyLambdaParamNoDefault(
            ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        protected internal PyLambdaParamNoDefault(
            Sequence<PlainAtom> text)
            : base(text)
        {
        }

        protected internal PyLambdaParamNoDefault(
            ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        protected PyLambdaParamNoDefault(PlainAtom node)
            : base(node)
        {
        }
        protected override int AstType => PyConstants.LambdaParamNoDefault;
        /// <summary>
        /// Slot 0 is Name and slot 1 is Comma; any other index throws ArgumentException, matching
        /// SlotCount of 2.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(this.Name);
            if (index == 1) return this.Comma.Fill(ref slot);
            throw new ArgumentException ("Index out of bounds");
        }
        protected override int SlotCount => 2;

        /// <summary>
        /// The factory is created lazily on first access and then cached in the static field.
        /// </summary>
        public static Factory<PyLambdaParamNoDefault, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null name keeps the current Name. comma true adds a newly emitted comma, false removes
        /// it, and null keeps the existing Option. For example, Copy(comma: true) on "y" gives "y,"
        /// with the same Name.
        /// </summary>
        public PyLambdaParamNoDefault Copy(
            PyLambdaParam name = null,
            bool? comma = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = PyEmit.Instance.CreateLambdaParamNoDefault(
                name ?? this.Name,
                comma == true ? PyEmit.Instance.Comma() :
                comma == false ? Option.Empty : this.Comma
                );

            this.TrackCopy(newNode, trackerTokenSource);

            return newNode;
        }

        protected override Compound Replace(ReplacerContext ctx) =>
            PyEmit.Instance.CreateLambdaParamNoDefault (
                ctx.Apply(this.Name), ctx.Apply(this.Comma));

        private static NodeFactory factory;
        private class NodeFactory
            : Factory<PyLambdaParamNoDefault, Builder>
        {
            protected override PyLambdaParamNoDefault CreateErrorNode(
                ref LocationInfo location) =>
                new PyLambdaParamNoDefault (ref location);
            protected override PyLambdaParamNoDefault CreateErrorNode(
                Sequence<PlainAtom> text) =>
                new PyLambdaParamNoDefault(text);
            public override Builder CreateBuilder(
                PyLambdaParamNoDefault node) => new Builder (node);
        }

        [global::System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer<PyLambdaParamNoDefault>
        {
            public override long Key => uniqueKey;
            const long uniqueKey = 637822690937156340L;

            /// <summary>
            /// Name is written before Comma; CreateObject casts the first read value to
            /// PyLambdaParam and then reads the Option, so the order must match.
            /// </summary>
            protected override void WriteChildren(
                PyLambdaParamNoDefault node,
                SerializerContext ctx)
            {
                ctx.Write(node.Name);
                node.Comma.Serialize(ctx);
            }

            protected override PyLambdaParamNoDefault CreateObject(
                SerializerContext ctx)
            {
                var obj = new PyLambdaParamNoDefault(
                    (PyLambdaParam)ctx.Read(),
                    Option<PyComma>.Read(ctx), 0);

                return obj;
            }
        }

        public class Builder
            : CompoundBuilder<PyLambdaParamNoDefault>
        {
            private Member<PyLambdaParam>
                name;

            private bool? comma;

            /// <summary>
            /// An origin's comma is recorded as true, and a missing comma leaves the flag null
            /// rather than false.
            /// </summary>
            public Builder(PyLambdaParamNoDefault origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.name.Value = origin.Name;
                    if (origin.Comma.HasValue) this.comma = origin.Comma.HasValue;
                }
            }
            public override int TypeId => PyConstants.LambdaParamNoDefault;

            public PyLambdaParam Name
            {
                get { return name.Value; }
                // A null Name is rejected here, so the builder never stores null through this
                // setter.
                set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyLambdaParam
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<PyLambdaParam, TNode, TBuilder>(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyLambdaParam
            {
                this.name.SetBuilder(builder, this);
            }

            public MemberProxy<PyLambdaParam> GetNameSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.name);
            }

            public bool? Comma
            {
                get
                {
                    return this.comma;
                }

                set
                {
                    this.comma = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Builders with an origin go through Copy, so a null comma flag keeps the origin's
            /// comma as it is. Otherwise the node is emitted fresh with the builder's comments, and
            /// a null-member failure is rethrown as the missing-member exception.
            /// </summary>
            protected override PyLambdaParamNoDefault BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(
                        name: this.name.GetValue(),
                        comma: this.comma,
                        trackerTokenSource: this.CopyTrackerToken);

                try
                {
                    return PyEmit.Instance.LambdaParamNoDefault(
                       name: this.name.GetValue(),
                       comma: this.comma,
                       comments: this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
