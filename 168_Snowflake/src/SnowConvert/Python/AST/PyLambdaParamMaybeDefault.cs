/*
 * Models one lambda parameter that may have a default value and a trailing comma, as an immutable
 * syntax node with a required Name and optional Default and Comma. A node can be made through the
 * validating internal constructors, through Copy or Replace (both rebuild through
 * PyEmit.Instance), or through the nested Builder. Builder.BuildImpl copies its origin node when
 * there is one and otherwise emits a new node. The Serializer writes and reads Name, Default and
 * Comma in that order, and GetSlot exposes the same three children as indexes 0 to 2. Error nodes
 * made by Factory320 hold a location or raw text but no children.
 */
#pragma warning disable
namespace Snowflake.SnowConvert.Python.AST
{
    public class PyLambdaParamMaybeDefault : PyCompound
    {
        /// <summary>
        /// Required child; the validating constructors reject null, and GetName delegates to it.
        /// </summary>
        public readonly PyLambdaParam Name;
        /// <summary>
        /// Empty when the parameter has no default value.
        /// </summary>
        public readonly global::Zenletia.Common.AST.Option<PyDefault> Default;
        /// <summary>
        /// Empty when no comma follows the parameter.
        /// </summary>
        public readonly global::Zenletia.Common.AST.Option<PyComma> Comma;
        public const string NodeName = "LambdaParamMaybeDefault";
        private static global::Zenletia.Common.AST.Factory<PyLambdaParamMaybeDefault, Builder> factory;
        /// <summary>
        /// Returned as the Serializer's Key, so serialized data can be matched back to this node
        /// type.
        /// </summary>
        private const long uniqueKey = 638309936253184770L;

        public override string GetName()
        {
            // The node's name is the parameter's name, so a node with no Name cannot answer this.
            return this.Name.GetName();
        }

        /// <summary>
        /// MemberValidation runs in the constructor-initializer argument, so a null name throws
        /// before any base constructor runs; the ": null" branch is never taken, because
        /// MemberValidation either returns true or throws.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyLambdaParamMaybeDefault(PyLambdaParam name, global::Zenletia.Common.AST.Option<PyDefault> @default, global::Zenletia.Common.AST.Option<PyComma> comma) : this(MemberValidation(name) ? name : null, @default, comma, 0)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyLambdaParam name)
        {
            var missingNullMember = name == null ? "Name" : null;
            if (missingNullMember != null)
            {
                throw new global::System.ArgumentNullException(missingNullMember, "PyLambdaParamMaybeDefault must not contain null members.");
            }

            return true;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyLambdaParamMaybeDefault(PyLambdaParam name, global::Zenletia.Common.AST.Option<PyDefault> @default, global::Zenletia.Common.AST.Option<PyComma> comma, int __filler) : base(0)
        {
            this.Name = name;
            this.Default = @default;
            this.Comma = comma;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyLambdaParamMaybeDefault(PyLambdaParam name, global::Zenletia.Common.AST.Option<PyDefault> @default, global::Zenletia.Common.AST.Option<PyComma> comma, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name) ? name : null, @default, comma)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyLambdaParamMaybeDefault(ref global::Zenletia.Common.AST.LocationInfo locationInfo, PyLambdaParam name, global::Zenletia.Common.AST.Option<PyDefault> @default, global::Zenletia.Common.AST.Option<PyComma> comma) : base(ref locationInfo, false)
        {
            this.Name = name;
            this.Default = @default;
            this.Comma = comma;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyLambdaParamMaybeDefault(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyLambdaParamMaybeDefault(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyLambdaParamMaybeDefault(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyLambdaParamMaybeDefault(global::Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return global::Snowflake.SnowConvert.Python.AST.PyConstants.LambdaParamMaybeDefault;
            }
        }

        /// <summary>
        /// Index 0 is Name, 1 is Default, 2 is Comma; this order must match SlotCount and the
        /// Serializer's read and write order.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Name);
                case 1:
                    return this.Default.Fill(ref slot);
                case 2:
                    return this.Comma.Fill(ref slot);
                default:
                    // Any index outside 0 to 2 throws instead of returning a slot.
                    throw new global::System.ArgumentException("Index out of bounds");
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static global::Zenletia.Common.AST.Factory<PyLambdaParamMaybeDefault, Builder> Factory => factory ??= new Factory320();

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyLambdaParamMaybeDefault Copy(PyLambdaParam name = null, global::System.Nullable<global::Zenletia.Common.AST.Option<PyDefault>> @default = default(global::System.Nullable<global::Zenletia.Common.AST.Option<PyDefault>>), global::System.Nullable<bool> comma = default(global::System.Nullable<bool>), global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreateLambdaParamMaybeDefault((name == null) ? this.Name : name, (@default == null) ? this.Default : @default.Value, (comma == null) ? this.Comma : (comma.Value ? (global::Zenletia.Common.AST.Option<PyComma>)global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.Comma() : (global::Zenletia.Common.AST.Option<PyComma>)global::Zenletia.Common.AST.Option.Empty));
            // Links the copy to this node through the tracker source, if one is given, before it
            // is returned.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the replacer context to each of the three children and rebuilds the node
            // from the results.
            return global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreateLambdaParamMaybeDefault(ctx.Apply(this.Name), ctx.Apply(this.Default), ctx.Apply(this.Comma));
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory320 : global::Zenletia.Common.AST.Factory<PyLambdaParamMaybeDefault, Builder>
        {
            protected override PyLambdaParamMaybeDefault CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new global::Snowflake.SnowConvert.Python.AST.PyLambdaParamMaybeDefault(ref location);
            }

            protected override PyLambdaParamMaybeDefault CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new global::Snowflake.SnowConvert.Python.AST.PyLambdaParamMaybeDefault(text);
            }

            public override Builder CreateBuilder(PyLambdaParamMaybeDefault node)
            {
                return new Builder(node);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<PyLambdaParamMaybeDefault>
        {
            public override long Key => PyLambdaParamMaybeDefault.uniqueKey;

            protected override void WriteChildren(PyLambdaParamMaybeDefault node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes the children in the order CreateObject reads them back: Name, Default,
                // Comma.
                ctx.Write(node.Name);
                node.Default.Serialize(ctx);
                node.Comma.Serialize(ctx);
            }

            protected override PyLambdaParamMaybeDefault CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the unchecked filler constructor, so this path does no MemberValidation
                // check on the Name read from ctx.
                return new PyLambdaParamMaybeDefault((PyLambdaParam)ctx.Read(), global::Zenletia.Common.AST.Option<PyDefault>.Read(ctx), global::Zenletia.Common.AST.Option<PyComma>.Read(ctx), 0);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<PyLambdaParamMaybeDefault>
        {
            /// <summary>
            /// Static and created lazily, so one accessor is shared by every Builder instance.
            /// </summary>
            private static global::Zenletia.Common.AST.BaseBuilder.MemberAccessor<PyLambdaParam, Builder> nameAccessor;
            private static global::Zenletia.Common.AST.BaseBuilder.MemberAccessor<PyDefault, Builder> defaultAccessor;
            private global::Zenletia.Common.AST.BaseBuilder.Member<PyLambdaParam> name;
            private global::Zenletia.Common.AST.BaseBuilder.Member<PyDefault> @default;
            /// <summary>
            /// Null means no comma was set; when the builder has an origin, null makes Copy keep
            /// the origin's comma.
            /// </summary>
            private global::System.Nullable<bool> comma;
            public Builder(PyLambdaParamMaybeDefault origin = null) : base(origin)
            {
                // Seeds the builder from origin. comma is set to true only when origin has a
                // comma; otherwise it stays null.
                if (origin is object)
                {
                    this.name.Value = origin.Name;
                    if (origin.Default.HasValue)
                        this.@default.Value = origin.Default.Value;
                    if (origin.Comma.HasValue)
                        this.comma = origin.Comma.HasValue;
                }
            }

            public override int TypeId => PyConstants.LambdaParamMaybeDefault;
            public PyLambdaParam Name
            {
                get
                {
                    return this.name.Value;
                }

                set
                {
                    // Rejects null at once, unlike Default, which accepts null.
                    this.name.SetValue(value ?? throw new global::System.ArgumentNullException(nameof(value), $"{nameof(Name)} value can't be null."), this);
                }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
                where TNode : PyLambdaParam
            {
                // Returns a child builder for Name, linked to this builder's name member through
                // the given factory.
                return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<PyLambdaParam, TNode, TBuilder>(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : PyLambdaParam
            {
                this.name.SetBuilder(builder, this);
            }

            public global::Zenletia.Common.AST.MemberProxy<PyLambdaParam> GetNameSlot()
            {
                // Gives a proxy that reaches the name member through the cached static accessor
                // AccessName.
                return global::Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, nameAccessor ??= new global::Zenletia.Common.AST.BaseBuilder.MemberAccessor<PyLambdaParam, Builder>(AccessName));
            }

            private static ref global::Zenletia.Common.AST.BaseBuilder.Member<PyLambdaParam> AccessName(Builder builder)
            {
                return ref builder.name;
            }
            public PyDefault Default
            {
                get
                {
                    return this.@default.Value;
                }

                set
                {
                    // Null is passed through as-is; at build time the value is combined with any
                    // Default child builder.
                    this.@default.SetValue(value, this);
                }
            }

            public TBuilder GetDefaultBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
                where TNode : PyDefault
            {
                return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<PyDefault, TNode, TBuilder>(factory, ref this.@default);
            }

            public void SetDefaultBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : PyDefault
            {
                this.@default.SetBuilder(builder, this);
            }

            public global::Zenletia.Common.AST.MemberProxy<PyDefault> GetDefaultSlot()
            {
                // Same pattern as GetNameSlot, using the cached defaultAccessor.
                return global::Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, defaultAccessor ??= new global::Zenletia.Common.AST.BaseBuilder.MemberAccessor<PyDefault, Builder>(AccessDefault));
            }

            private static ref global::Zenletia.Common.AST.BaseBuilder.Member<PyDefault> AccessDefault(Builder builder)
            {
                return ref builder.@default;
            }
            public global::System.Nullable<bool> Comma
            {
                get
                {
                    return this.comma;
                }

                set
                {
                    this.comma = value;
                    // Flags the builder as changed, because comma is a plain field and not a
                    // tracked Member.
                    this.SetModified();
                }
            }

            protected override PyLambdaParamMaybeDefault BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Copy path: a null name from GetValue makes Copy keep the origin's Name. The
                    // Default result is always passed as a value, so it replaces the origin's
                    // Default. comma passes straight through with the tri-state meaning described
                    // for Copy.
                    return this.Origin.Copy((name.GetValue()), global::Zenletia.Common.AST.Option<PyDefault>.ValueOrOption(@default.Builder?.Build(), @default.Value), this.comma, this.CopyTrackerToken);
                }

                // With no origin, a new node is emitted together with the builder's Comments.
                try
                {
                    return global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.LambdaParamMaybeDefault(name.GetValue(), global::Zenletia.Common.AST.Option<PyDefault>.ValueOrOption(@default.Builder?.Build(), @default.Value).Value, this.comma, this.Comments);
                }
                catch (global::System.ArgumentNullException e)
                {
                    // A missing required member, such as a Name that was never set, surfaces as
                    // ArgumentNullException and is rethrown as this builder's missing-member
                    // exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
