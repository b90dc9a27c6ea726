/*
 * Models one lambda parameter with no default value: an immutable syntax node with a required Name
 * and an optional trailing Comma. It follows the same construction routes as the default-capable
 * form. Validating constructors check Name, and Copy and Replace rebuild through PyEmit.Instance.
 * The nested Builder copies an origin node or emits a new one. Slots, serialization order and the
 * Builder all handle exactly two children, Name then Comma.
 */
#pragma warning disable
namespace Snowflake.SnowConvert.Python.AST
{
    public class PyLambdaParamNoDefault : PyCompound
    {
        /// <summary>
        /// Required; the validating constructors throw when it is null, and GetName reads it.
        /// </summary>
        public readonly PyLambdaParam Name;
        /// <summary>
        /// Empty when no comma follows the parameter.
        /// </summary>
        public readonly global::Zenletia.Common.AST.Option<PyComma> Comma;
        public const string NodeName = "LambdaParamNoDefault";
        private static global::Zenletia.Common.AST.Factory<PyLambdaParamNoDefault, Builder> factory;
        /// <summary>
        /// Serves as the Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 638309936253185900L;

        public override string GetName()
        {
            return this.Name.GetName();
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyLambdaParamNoDefault(PyLambdaParam name, global::Zenletia.Common.AST.Option<PyComma> comma) : this(MemberValidation(name) ? name : null, comma, 0)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyLambdaParam name)
        {
            var missingNullMember = name == null ? "Name" : null;
            if (missingNullMember != null)
            {
                throw new global::System.ArgumentNullException(missingNullMember, "PyLambdaParamNoDefault must not contain null members.");
            }

            return true;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyLambdaParamNoDefault(PyLambdaParam name, global::Zenletia.Common.AST.Option<PyComma> comma, int __filler) : base(0)
        {
            this.Name = name;
            this.Comma = comma;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyLambdaParamNoDefault(PyLambdaParam name, global::Zenletia.Common.AST.Option<PyComma> comma, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name) ? name : null, comma)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyLambdaParamNoDefault(ref global::Zenletia.Common.AST.LocationInfo locationInfo, PyLambdaParam name, global::Zenletia.Common.AST.Option<PyComma> comma) : base(ref locationInfo, false)
        {
            this.Name = name;
            this.Comma = comma;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyLambdaParamNoDefault(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyLambdaParamNoDefault(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyLambdaParamNoDefault(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyLambdaParamNoDefault(global::Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return global::Snowflake.SnowConvert.Python.AST.PyConstants.LambdaParamNoDefault;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Name);
                case 1:
                    return this.Comma.Fill(ref slot);
                default:
                    throw new global::System.ArgumentException("Index out of bounds");
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static global::Zenletia.Common.AST.Factory<PyLambdaParamNoDefault, Builder> Factory => factory ??= new Factory321();

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyLambdaParamNoDefault Copy(PyLambdaParam name = null, global::System.Nullable<bool> comma = default(global::System.Nullable<bool>), global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreateLambdaParamNoDefault((name == null) ? this.Name : name, (comma == null) ? this.Comma : (comma.Value ? (global::Zenletia.Common.AST.Option<PyComma>)global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.Comma() : (global::Zenletia.Common.AST.Option<PyComma>)global::Zenletia.Common.AST.Option.Empty));
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Runs the replacer over Name and Comma and emits a new node from the results.
            return global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreateLambdaParamNoDefault(ctx.Apply(this.Name), ctx.Apply(this.Comma));
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory321 : global::Zenletia.Common.AST.Factory<PyLambdaParamNoDefault, Builder>
        {
            protected override PyLambdaParamNoDefault CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new global::Snowflake.SnowConvert.Python.AST.PyLambdaParamNoDefault(ref location);
            }

            protected override PyLambdaParamNoDefault CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new global::Snowflake.SnowConvert.Python.AST.PyLambdaParamNoDefault(text);
            }

            public override Builder CreateBuilder(PyLambdaParamNoDefault node)
            {
                return new Builder(node);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<PyLambdaParamNoDefault>
        {
            public override long Key => PyLambdaParamNoDefault.uniqueKey;

            protected override void WriteChildren(PyLambdaParamNoDefault node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Name first, then Comma; CreateObject must read them in the same order.
                ctx.Write(node.Name);
                node.Comma.Serialize(ctx);
            }

            protected override PyLambdaParamNoDefault CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Goes through the unchecked constructor, so a null Name from ctx is not rejected
                // here.
                return new PyLambdaParamNoDefault((PyLambdaParam)ctx.Read(), global::Zenletia.Common.AST.Option<PyComma>.Read(ctx), 0);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<PyLambdaParamNoDefault>
        {
            private static global::Zenletia.Common.AST.BaseBuilder.MemberAccessor<PyLambdaParam, Builder> nameAccessor;
            private global::Zenletia.Common.AST.BaseBuilder.Member<PyLambdaParam> name;
            /// <summary>
            /// Null means unset; with an origin, null keeps the origin's comma.
            /// </summary>
            private global::System.Nullable<bool> comma;
            public Builder(PyLambdaParamNoDefault origin = null) : base(origin)
            {
                // Seeds from origin; comma becomes true only if origin has a comma, otherwise it
                // stays null.
                if (origin is object)
                {
                    this.name.Value = origin.Name;
                    if (origin.Comma.HasValue)
                        this.comma = origin.Comma.HasValue;
                }
            }

            public override int TypeId => PyConstants.LambdaParamNoDefault;
            public PyLambdaParam Name
            {
                get
                {
                    return this.name.Value;
                }

                set
                {
                    // Null is refused here with ArgumentNullException naming the Name property.
                    this.name.SetValue(value ?? throw new global::System.ArgumentNullException(nameof(value), $"{nameof(Name)} value can't be null."), this);
                }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
                where TNode : PyLambdaParam
            {
                // Returns a child builder for Name through the given factory, tied to the name
                // member.
                return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<PyLambdaParam, TNode, TBuilder>(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : PyLambdaParam
            {
                this.name.SetBuilder(builder, this);
            }

            public global::Zenletia.Common.AST.MemberProxy<PyLambdaParam> GetNameSlot()
            {
                // The static accessor is created once and shared by all Builder instances.
                return global::Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, nameAccessor ??= new global::Zenletia.Common.AST.BaseBuilder.MemberAccessor<PyLambdaParam, Builder>(AccessName));
            }

            private static ref global::Zenletia.Common.AST.BaseBuilder.Member<PyLambdaParam> AccessName(Builder builder)
            {
                return ref builder.name;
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
                    // comma is a plain field, so the change is reported explicitly.
                    this.SetModified();
                }
            }

            protected override PyLambdaParamNoDefault BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, Copy keeps the origin's Name when name.GetValue() is null
                    // and applies comma with its tri-state meaning.
                    return this.Origin.Copy((name.GetValue()), this.comma, this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, a new node is emitted with the builder's Comments.
                    return global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.LambdaParamNoDefault(name.GetValue(), this.comma, this.Comments);
                }
                catch (global::System.ArgumentNullException e)
                {
                    // For example, building before Name is set raises ArgumentNullException, which
                    // is rethrown as the builder's missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
