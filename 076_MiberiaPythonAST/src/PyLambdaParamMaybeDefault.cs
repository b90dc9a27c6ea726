/*
 * Defines the immutable syntax-tree node for one lambda parameter that may carry a default value
 * and a trailing comma, with a required Name and optional Default and Comma parts. Public
 * constructors are internal and check that Name is not null, while protected overloads build
 * normal or error nodes without that check. GetSlot and SlotCount expose the three parts by index.
 * Copy and Replace build new nodes through PyEmit.Instance rather than changing this one. The
 * nested Serializer writes and reads the parts in a fixed order, and the nested Builder collects
 * values or child builders before producing a node.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    public class PyLambdaParamMaybeDefault
        : PyCompound
    {
        public readonly PyLambdaParam Name;
        /// <summary>
        /// Default and Comma are optional and are held as Option values, while Name is the one
        /// member that construction requires.
        /// </summary>
        public readonly Option<PyDefault> Default;
        public readonly Option<PyComma> Comma;

        public const string NodeName = "LambdaParamMaybeDefault";

        /// <summary>
        /// Runs MemberValidation inside the constructor initializer, so a null Name throws before
        /// any base constructor runs; the ternary never yields null because the check either throws
        /// or returns true.
        /// </summary>
        internal PyLambdaParamMaybeDefault(
            PyLambdaParam name, Option<PyDefault> @default, Option<PyComma> comma)
            : this(MemberValidation(name) ? name : null, @default, comma, 0)
        {
        }

        /// <summary>
        /// The unused int parameter only makes this overload differ from the validating one with
        /// the same first three parameters, so calls passing 0, such as the serializer's, skip
        /// MemberValidation.
        /// </summary>
        protected PyLambdaParamMaybeDefault(
            PyLambdaParam name, Option<PyDefault> @default, Option<PyComma> comma,
            int __filler)
            : base(0)
        {
            this.Name = name;
            this.Default = @default;
            this.Comma = comma;
        }

        internal PyLambdaParamMaybeDefault(
            PyLambdaParam name, Option<PyDefault> @default, Option<PyComma> comma, 
            ref LocationInfo locationInfo)
            : this(ref locationInfo,
                MemberValidation(name) ? name : null, @default, comma)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException with parameter name "Name" when name is null; otherwise
        /// returns true so it can sit inside a constructor-initializer expression.
        /// </summary>
        private static bool MemberValidation(
            PyLambdaParam name)
        {
            string nullName;
            if (name == null) nullName = "Name";
            else nullName = null;
            if (nullName != null) throw new ArgumentNullException(nullName,
                "PyLambdaParamMaybeDefault must not contain null members.");
            return true;
        }

        protected PyLambdaParamMaybeDefault(
            ref LocationInfo locationInfo,
            PyLambdaParam name, Option<PyDefault> @default, Option<PyComma> comma)
            : base(ref locationInfo, false)
        {
            this.Name = name;
            this.Default = @default;
            this.Comma = comma;
        }

        /// <summary>
        /// Error-node overloads set only the base state and leave Name, Default and Comma at their
        /// default values.
        /// </summary>
        protected PyLambdaParamMaybeDefault(
            ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        protected internal PyLambdaParamMaybeDefault(
            Sequence<PlainAtom> text)
            : base(text)
        {
        }

        protected internal PyLambdaParamMaybeDefault(
            ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        protected PyLambdaParamMaybeDefault(PlainAtom node)
            : base(node)
        {
        }
        protected override int AstType => PyConstants.LambdaParamMaybeDefault;
        /// <summary>
        /// Index 0 is Name, 1 is Default and 2 is Comma; any other index throws, so this switch and
        /// SlotCount must change together.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Name);
                case 1: return this.Default.Fill(ref slot);
                case 2: return this.Comma.Fill(ref slot);
                default: throw new ArgumentException ("Index out of bounds");
            }
        }
        protected override int SlotCount => 3;

        /// <summary>
        /// The NodeFactory is created on first access and then reused from the static field.
        /// </summary>
        public static Factory<PyLambdaParamMaybeDefault, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Each null argument keeps this node's part; comma true makes a fresh token with
        /// PyEmit.Instance.Comma(), false drops it, and null keeps the current Option. For example,
        /// Copy(comma: false) on "x=1," gives a node for "x=1" that keeps the same Name and
        /// Default.
        /// </summary>
        public PyLambdaParamMaybeDefault Copy(
            PyLambdaParam name = null,
            Option<PyDefault>? @default = null,
            bool? comma = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = PyEmit.Instance.CreateLambdaParamMaybeDefault(
                name ?? this.Name,
                @default ?? this.Default,
                comma == true ? PyEmit.Instance.Comma() :
                comma == false ? Option.Empty : this.Comma
                );

            this.TrackCopy(newNode, trackerTokenSource);

            return newNode;
        }

        /// <summary>
        /// Builds a replacement node from each part passed through ctx.Apply, in the same Name,
        /// Default, Comma order used by the slots.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx) =>
            PyEmit.Instance.CreateLambdaParamMaybeDefault (
                ctx.Apply(this.Name), ctx.Apply(this.Default), ctx.Apply(this.Comma));

        private static NodeFactory factory;
        private class NodeFactory
            : Factory<PyLambdaParamMaybeDefault, Builder>
        {
            protected override PyLambdaParamMaybeDefault CreateErrorNode(
                ref LocationInfo location) =>
                new PyLambdaParamMaybeDefault (ref location);
            protected override PyLambdaParamMaybeDefault CreateErrorNode(
                Sequence<PlainAtom> text) =>
                new PyLambdaParamMaybeDefault(text);
            public override Builder CreateBuilder(
                PyLambdaParamMaybeDefault node) => new Builder (node);
        }

        [global::System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer<PyLambdaParamMaybeDefault>
        {
            public override long Key => uniqueKey;
            const long uniqueKey = 637822819358664727L;

            /// <summary>
            /// Writes Name, then Default, then Comma; CreateObject reads them back in this same
            /// order, so the two methods must stay in step.
            /// </summary>
            protected override void WriteChildren(
                PyLambdaParamMaybeDefault node,
                SerializerContext ctx)
            {
                ctx.Write(node.Name);
                node.Default.Serialize(ctx);
                node.Comma.Serialize(ctx);
            }

            protected override PyLambdaParamMaybeDefault CreateObject(
                SerializerContext ctx)
            {
                // Uses the overload with the trailing 0, so a deserialized node is not passed
                // through MemberValidation.
                var obj = new PyLambdaParamMaybeDefault(
                    (PyLambdaParam)ctx.Read(),
                    Option<PyDefault>.Read(ctx), 
                    Option<PyComma>.Read(ctx), 0);

                return obj;
            }
        }

        public class Builder
            : CompoundBuilder<PyLambdaParamMaybeDefault>
        {
            private Member<PyLambdaParam>
                name;

            private Member<PyDefault>
                @default;

            private bool? comma;

            /// <summary>
            /// With an origin, the builder copies Name and any Default. comma becomes true only
            /// when the origin has a comma and stays null otherwise, so a later Copy keeps the
            /// origin's Option.
            /// </summary>
            public Builder(PyLambdaParamMaybeDefault origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.name.Value = origin.Name;
                    if (origin.Default.HasValue) this.@default.Value = origin.Default.Value;
                    if (origin.Comma.HasValue) this.comma = origin.Comma.HasValue;
                }
            }
            public override int TypeId => PyConstants.LambdaParamMaybeDefault;

            public PyLambdaParam Name
            {
                get { return name.Value; }
                // Name cannot be set to null, unlike Default, whose setter accepts null to mean no
                // default.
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

            public PyDefault Default
            {
                get { return @default.Value; }
                set { @default.SetValue(value, this); }
            }

            public TBuilder GetDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyDefault
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<PyDefault, TNode, TBuilder>(factory, ref this.@default);
            }

            public void SetDefaultBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyDefault
            {
                this.@default.SetBuilder(builder, this);
            }

            public MemberProxy<PyDefault> GetDefaultSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.@default);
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
                    // Marks the builder as changed after the comma flag is replaced.
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, the node goes through Copy. A nested Default builder, if set, is
            /// built first; otherwise its stored value is used. A comma flag of true gives a fresh
            /// comma token instead of reusing the origin's token.
            /// </summary>
            protected override PyLambdaParamMaybeDefault BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(
                        name: this.name.GetValue(),
                        @default: Option.New(((IBuilder<PyDefault>)this.@default.Builder)?.Build() ?? this.@default.Value),
                        comma: this.comma,
                        trackerTokenSource: this.CopyTrackerToken);

                try
                {
                    // Without an origin, the node is created from the collected values together
                    // with the builder's comments.
                    return PyEmit.Instance.LambdaParamMaybeDefault(
                       name: this.name.GetValue(),
                       @default: ((IBuilder<PyDefault>)this.@default.Builder)?.Build() ?? this.@default.Value,
                       comma: this.comma,
                       comments: this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from node creation is turned into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
