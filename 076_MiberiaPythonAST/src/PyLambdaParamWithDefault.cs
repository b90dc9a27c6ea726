/*
 * Defines an immutable syntax-tree node that pairs a lambda parameter with its default value and
 * an optional trailing comma. New nodes come from the validating constructors, the nested Builder,
 * Copy or Replace. Generic traversal sees the three children as ordered slots. The nested
 * Serializer writes the children in slot order and reads them back in the same order. NodeFactory
 * creates childless error nodes and Builders, and a Builder either copies its origin node or emits
 * a fresh one.
 */
namespace Miberia.Python.AST {
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    public class PyLambdaParamWithDefault : PyCompound {
        public const string NodeName = "LambdaParamWithDefault";
        /// <summary>
        /// Name and Default are non-null in nodes made by the validating constructors, while Comma
        /// may be an empty Option.
        /// </summary>
        public readonly PyLambdaParam Name;
        public readonly PyDefault Default;
        public readonly Option<PyComma> Comma;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes name
        /// through unchanged; the trailing 0 picks the overload that stores the members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyLambdaParamWithDefault(PyLambdaParam name, PyDefault @default, Option<PyComma> comma):this(PyLambdaParamWithDefault.MemberValidation(name, @default)?name: null, @default, comma, 0) {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyLambdaParam name, PyDefault @default) {
            // Name is checked before Default, so if both are null the exception names "Name".
            var missing = name == null?"Name":@default == null?"Default":null;
            if(missing != null) throw new ArgumentNullException(missing, "PyLambdaParamWithDefault must not contain null members.");
            return true;
        }

        /// <summary>
        /// The __filler argument only tells this overload apart from the validating one; it stores
        /// the members without checking them, which the Serializer's CreateObject depends on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyLambdaParamWithDefault(PyLambdaParam name, PyDefault @default, Option<PyComma> comma, int __filler):base(0) {
            this.Name = name;
            this.Default = @default;
            this.Comma = comma;
        }

        /// <summary>
        /// Runs the same null validation, then hands the source location to the base with isError
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyLambdaParamWithDefault(PyLambdaParam name, PyDefault @default, Option<PyComma> comma, ref LocationInfo locationInfo):this(ref locationInfo, PyLambdaParamWithDefault.MemberValidation(name, @default)?name: null, @default, comma) {
        }

        [ExcludeFromCodeCoverage]
        protected PyLambdaParamWithDefault(ref LocationInfo locationInfo, PyLambdaParam name, PyDefault @default, Option<PyComma> comma):base(ref locationInfo, false) {
            this.Name = name;
            this.Default = @default;
            this.Comma = comma;
        }

        [ExcludeFromCodeCoverage]
        protected PyLambdaParamWithDefault(ref LocationInfo locationInfo, bool isError):base(ref locationInfo, isError) {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyLambdaParamWithDefault(Sequence<PlainAtom> text):base(text) {
        }

        /// <summary>
        /// Error node carrying only a location: no member is assigned here, so Name and Default
        /// stay null; NodeFactory uses this for CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyLambdaParamWithDefault(ref LocationInfo locationInfo):base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected PyLambdaParamWithDefault(PlainAtom node):base(node) {
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get {
                return 3;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get {
                return PyConstants.LambdaParamWithDefault;
            }
        }

        /// <summary>
        /// Slot order is 0 Name, 1 Default, 2 Comma, which matches SlotCount of 3; any other index,
        /// for example 3, throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch(index) {
                case 0: return slot.Fill(this.Name);
                case 1: return slot.Fill(this.Default);
                case 2: return this.Comma.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<PyLambdaParamWithDefault, Builder> Factory { get {
                // Creates the NodeFactory on first access and returns that same instance
                // afterwards.
                return PyLambdaParamWithDefault.factory ?? (PyLambdaParamWithDefault.factory = new NodeFactory());
            }
        }

        static NodeFactory factory;

        /// <summary>
        /// Reported as Key by the nested Serializer.
        /// </summary>
        const long uniqueKey = 637822806501452744;

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PyLambdaParamWithDefault, Builder> {
            protected override PyLambdaParamWithDefault CreateErrorNode(ref LocationInfo location) {
                return new PyLambdaParamWithDefault(ref location);
            }

            protected override PyLambdaParamWithDefault CreateErrorNode(Sequence<PlainAtom> text) {
                return new PyLambdaParamWithDefault(text);
            }

            public override Builder CreateBuilder(PyLambdaParamWithDefault node) {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyLambdaParamWithDefault> {
            public override long Key { get {
                    return PyLambdaParamWithDefault.uniqueKey;
                }
            }

            /// <summary>
            /// The children are written as Name, Default, Comma, and CreateObject must read them in
            /// exactly that order.
            /// </summary>
            protected override void WriteChildren(PyLambdaParamWithDefault node, SerializerContext ctx) {
                ctx.Write<PyLambdaParam>(node.Name);
                ctx.Write<PyDefault>(node.Default);
                node.Comma.Serialize(ctx);
            }

            protected override PyLambdaParamWithDefault CreateObject(SerializerContext ctx) {
                // C# evaluates arguments left to right, so the three reads consume the children in
                // write order; the filler overload skips null validation.
                var result = new PyLambdaParamWithDefault((PyLambdaParam) ctx.Read(), (PyDefault) ctx.Read(), Option<PyComma>.Read(ctx), 0);
                return result;
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PyLambdaParamWithDefault> {
            BaseBuilder.Member<PyLambdaParam> name;
            BaseBuilder.Member<PyDefault> @default;
            bool? comma;

            public Builder(PyLambdaParamWithDefault origin = null):base(origin) {
                if(origin != null) {
                    this.name.Value = origin.Name;
                    this.@default.Value = origin.Default;
                    // Only a present comma sets the flag, and always to true; an absent comma
                    // leaves it null, which Copy treats as "keep the origin's comma", not as
                    // "remove it".
                    if(origin.Comma.HasValue) this.comma = origin.Comma.HasValue;
                }
            }

            public override int TypeId { get {
                    return PyConstants.LambdaParamWithDefault;
                }
            }

            public PyLambdaParam Name { get {
                    return this.name.Value;
                }
                set {
                    // A null is rejected at assignment, so a missing Name surfaces here instead of
                    // at build time.
                    this.name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this);
                }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyLambdaParam where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder<PyLambdaParam, TNode, TBuilder>(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyLambdaParam {
                this.name.SetBuilder(builder, this);
            }

            public MemberProxy<PyLambdaParam> GetNameSlot() {
                return CreateMemberProxy<PyLambdaParamWithDefault.Builder, PyLambdaParam>(this, (PyLambdaParamWithDefault.Builder z) => ref z.name);
            }

            public PyDefault Default { get {
                    return this.@default.Value;
                }
                set {
                    this.@default.SetValue(value ?? throw new System.ArgumentNullException("value", "Default value can't be null."), this);
                }
            }

            public TBuilder GetDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyDefault where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder<PyDefault, TNode, TBuilder>(factory, ref this.@default);
            }

            public void SetDefaultBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyDefault {
                this.@default.SetBuilder(builder, this);
            }

            public MemberProxy<PyDefault> GetDefaultSlot() {
                return CreateMemberProxy<PyLambdaParamWithDefault.Builder, PyDefault>(this, (PyLambdaParamWithDefault.Builder z) => ref z.@default);
            }

            public bool? Comma { get {
                    return this.comma;
                }
                set {
                    this.comma = value;
                    // The comma flag is a plain field rather than a Member, so the builder must be
                    // marked modified by hand.
                    this.SetModified();
                }
            }

            protected override PyLambdaParamWithDefault BuildImpl() {
                // With an origin, the node is rebuilt through Copy so the copy is tracked and a
                // null comma keeps the origin's comma; without one, a fresh node is emitted with
                // the builder's Comments, and an ArgumentNullException for a missing member is
                // turned into the builder's missing-member exception.
                if(this.Origin != null) {
                    return this.Origin.Copy(this.name.GetValue(), this.@default.GetValue(), this.comma, this.CopyTrackerToken);
                } else {
                    try {
                        return PyEmit.Instance.LambdaParamWithDefault(this.name.GetValue(), this.@default.GetValue(), this.comma, this.Comments);
                    } catch(ArgumentNullException e) {
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public new PyLambdaParamWithDefault Copy(PyLambdaParam name = null, PyDefault @default = null, bool? comma = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // A null name or default keeps the current child, so Copy cannot clear them; for
            // comma, null keeps this.Comma, true emits a new comma through
            // PyEmit.Instance.Comma(), and false gives an empty Option.
            var node = PyEmit.Instance.CreateLambdaParamWithDefault(name ?? this.Name, @default ?? this.Default, comma.HasValue?comma.Value?(Option<PyComma>) PyEmit.Instance.Comma():(Option<PyComma>) Option.Empty:(Option<PyComma>)this.Comma);
            // Links the new node to this one through the tracker token source, which BuildImpl
            // supplies as CopyTrackerToken.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateLambdaParamWithDefault(ctx.Apply<PyLambdaParam>(this.Name), ctx.Apply<PyDefault>(this.Default), ctx.Apply<PyComma>(this.Comma));
    }
}
