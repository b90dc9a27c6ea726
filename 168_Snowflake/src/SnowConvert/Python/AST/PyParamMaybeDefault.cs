/*
 * Represents a parameter that may carry a default value and a type comment, as an immutable node
 * whose Param is required and whose Default and TypeComment are optional. The nested Builder
 * starts empty or from an existing node. For each member it holds either a value or a child
 * builder, and BuildImpl either copies the origin or asks PyEmit for a new node. Slot indexes 0, 1
 * and 2 map to Param, Default and TypeComment. The serializer writes the members in that same
 * order and reads them back through the protected constructor, which does not run
 * MemberValidation.
 */
using System;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// This is an AST Class. It is part of the language AST.
    /// Its constructor should only be used by the generated parsers or the serializer.
    /// </summary>
    public class PyParamMaybeDefault : PyCompound
    {
        /// <summary>
        /// Reports the wrapped parameter's name rather than NodeName, so the node is identified by
        /// the parameter it wraps.
        /// </summary>
        public override string GetName() { return Param.GetName(); }

        /// <summary>
        /// Generated Ast Builder class, this is how the tree Ast are be created from the parser, just call PyEmit.Instance.CreateParamMaybeDefault(...)
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<PyParamMaybeDefault>
        {
            public Builder(PyParamMaybeDefault origin = null): base(origin)
            {
                // Only options that hold a value are carried over, so an absent default or type
                // comment leaves that builder member unset.
                if (origin != null)
                {
                    param.Value = origin.Param;
                    if(origin.Default.HasValue)
                    {
                        @default.Value = origin.Default.Value;
                    }
                    if(origin.TypeComment.HasValue)
                    {
                        typeComment.Value = origin.TypeComment.Value;
                    }
                }
            }
            public override int TypeId
            {
                get { return PyConstants.ParamMaybeDefault; }
            }
            
            /* Members */
            #region Member param
            public PyParam Param 
            { 
                get
                {
                    return param.Value;
                }
                set
                {
                    // A null Param is rejected as soon as it is assigned, while the Default and
                    // TypeComment setters pass any value, including null, straight to SetValue.
                    param.SetValue(value ?? throw new System.ArgumentNullException("value", "Param value can't be null."), this);
                }
            }
            public TBuilder GetParamBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: PyParam where TBuilder: BaseBuilder, IAstBuilder<TNode> 
                { return ((IBaseBuilder)this).GetBuilder(factory, ref param); }
            public void SetParamBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: PyParam
                { param.SetBuilder(builder, this); }
            public MemberProxy<PyParam> GetParamSlot() { 
                return CreateMemberProxy(this, (Builder builder) => ref builder.param);
            }
            #endregion
            #region Member default
            public PyDefault Default 
            { 
                get
                {
                    return @default.Value;
                }
                set
                {
                    @default.SetValue(value, this);
                }
            }
            public TBuilder GetDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: PyDefault where TBuilder: BaseBuilder, IAstBuilder<TNode> 
                { return ((IBaseBuilder)this).GetBuilder(factory, ref @default); }
            public void SetDefaultBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: PyDefault
                { @default.SetBuilder(builder, this); }
            public MemberProxy<PyDefault> GetDefaultSlot() { 
                return CreateMemberProxy(this, (Builder builder) => ref builder.@default);
            }
            #endregion
            #region Member typeComment
            public PyTypeComment TypeComment 
            { 
                get
                {
                    return typeComment.Value;
                }
                set
                {
                    typeComment.SetValue(value, this);
                }
            }
            public TBuilder GetTypeCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: PyTypeComment where TBuilder: BaseBuilder, IAstBuilder<TNode> 
                { return ((IBaseBuilder)this).GetBuilder(factory, ref typeComment); }
            public void SetTypeCommentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: PyTypeComment
                { typeComment.SetBuilder(builder, this); }
            public MemberProxy<PyTypeComment> GetTypeCommentSlot() { 
                return CreateMemberProxy(this, (Builder builder) => ref builder.typeComment);
            }
            #endregion
            protected override PyParamMaybeDefault BuildImpl()
            {
                // For each optional member, a pending child builder's result wins over the stored
                // value. With an origin, the node is produced by Origin.Copy with this builder's
                // CopyTrackerToken, so the result goes through CopyParamMaybeDefault and
                // TrackCopy.
                if (base.Origin != null) { return Origin.Copy(param.GetValue(), @default.Builder?.Build() ?? @default.Value, typeComment.Builder?.Build() ?? typeComment.Value, this.CopyTrackerToken); }
                // Without an origin, a fresh node is emitted, and any ArgumentNullException raised
                // on the way, such as for an unset Param, is rethrown in the form
                // GetMissingMemberException gives it.
                try { return PyEmit.Instance.ParamMaybeDefault(param.GetValue(), @default.Builder?.Build() ?? @default.Value, typeComment.Builder?.Build() ?? typeComment.Value); }
                catch (System.ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }

            /* Members */
            Member<PyParam> param;
            Member<PyDefault> @default;
            Member<PyTypeComment> typeComment;
        }

        /* Fields */
        [FirstAttribute]
        public readonly PyParam Param;
        
        public readonly Option<PyDefault> Default;
        
        [LastAttribute]
        public readonly Option<PyTypeComment> TypeComment;
        /// <summary>
        /// This constructor is mainly for internal and serializer use. Use PyEmit.CreateParamMaybeDefault method for creating PyParamMaybeDefault instances instead.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyParamMaybeDefault(PyParam param, Option<PyDefault> @default, Option<PyTypeComment> typeComment): this(MemberValidation(param) ? param : null, @default, typeComment, 0)
        {}
        /// <summary>
        /// Throws or returns true, so it can sit inside the ternary of a constructor initializer,
        /// where no statement may run first. For example, a null param throws ArgumentNullException
        /// naming "Param", and a non-null param passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyParam param)
        {
            var paramMessage = param == null ? "Param" : null;
            if(paramMessage != null) {
                throw new System.ArgumentNullException(paramMessage, "PyParamMaybeDefault must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The unused int parameter only gives this constructor a signature distinct from the
        /// validating one with the same first three parameters. It assigns the members without
        /// checking Param for null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamMaybeDefault(PyParam param, Option<PyDefault> @default, Option<PyTypeComment> typeComment, int __filler) : base(0)
        {
            Param = param;
            Default = @default;
            TypeComment = typeComment;
        }
        /// <summary>
        /// Location-carrying twin of the validating constructor: it checks Param first, then
        /// forwards to the protected overload that stores the location with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyParamMaybeDefault(PyParam param, Option<PyDefault> @default, Option<PyTypeComment> typeComment, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(param) ? param : null, @default, typeComment) {}
        [ExcludeFromCodeCoverage]
        protected PyParamMaybeDefault(ref LocationInfo locationInfo, PyParam param, Option<PyDefault> @default, Option<PyTypeComment> typeComment) : base(ref locationInfo, false)
        {
            Param = param;
            Default = @default;
            TypeComment = typeComment;
        }

        /* Constructors */
        [ExcludeFromCodeCoverage]
        protected PyParamMaybeDefault(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal PyParamMaybeDefault(Sequence<PlainAtom> text): base(text) { }
        /// <summary>
        /// Passes isError true, and Factory451.CreateErrorNode uses this overload for
        /// location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyParamMaybeDefault(ref LocationInfo locationInfo): base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected PyParamMaybeDefault(PlainAtom node) : base(node) { }

        /* Properties */
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.ParamMaybeDefault; } }

        /* Methods */
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The index order here must match SlotCount and the serializer's write order: 0 is
            // Param, 1 is Default and 2 is TypeComment.
            switch (index)
            {
                case 0: return slot.Fill(Param);
                // Optional members fill the slot through their Option rather than through
                // slot.Fill directly.
                case 1: return Default.Fill(ref slot);
                case 2: return TypeComment.Fill(ref slot);
                // Any index outside 0 to 2, such as 3 or -1, throws.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        /// <summary>
        /// The factory is created on first access of Factory and reused after that.
        /// </summary>
        private static Factory451 factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PyParamMaybeDefault, Builder> Factory { get { return factory ?? (factory = new Factory451()); } }
        [ExcludeFromCodeCoverage]
        private class Factory451 : Factory<PyParamMaybeDefault, Builder>
        {
            protected override PyParamMaybeDefault CreateErrorNode(ref LocationInfo location)
                { return new PyParamMaybeDefault(ref location); }
            protected override PyParamMaybeDefault CreateErrorNode(Sequence<PlainAtom> text)
                { return new PyParamMaybeDefault(text); }
            public override Builder CreateBuilder(PyParamMaybeDefault node)
                { return new Builder(node); }
        }
        /// <summary>
        /// A null argument means "keep the current value". Because the options are nullable,
        /// passing an explicit Option replaces the member even if that Option holds nothing,
        /// whereas omitting it keeps the existing Default or TypeComment.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyParamMaybeDefault Copy(PyParam param = null, Option<PyDefault>? @default = null, Option<PyTypeComment>? typeComment = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyParamMaybeDefault(param, @default, typeComment, trackerTokenSource);
        }
        [ExcludeFromCodeCoverage]
        protected virtual PyParamMaybeDefault CopyParamMaybeDefault(PyParam param, Option<PyDefault>? @default, Option<PyTypeComment>? typeComment, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Since null means "keep", Param can never be removed through Copy, which preserves
            // the non-null rule.
            var result = PyEmit.Instance.CreateParamMaybeDefault(param ?? Param, @default.HasValue ? @default.Value : Default, typeComment.HasValue ? typeComment.Value : TypeComment);
            // Each copy is registered with the tracker token source before being returned.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context is applied to all three members and the node is rebuilt through
            // PyEmit, without TrackCopy.
            return PyEmit.Instance.CreateParamMaybeDefault(ctx.Apply(Param), ctx.Apply(Default), ctx.Apply(TypeComment));
        }
        public const string NodeName = "ParamMaybeDefault";

        /// <summary>
        /// Serializer class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyParamMaybeDefault>
        {
            /// <summary>
            /// The serializer is identified by the constant uniqueKey declared at the end of the
            /// class.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Write order must match the read order in CreateObject, or the members would be
            /// deserialized into the wrong positions.
            /// </summary>
            protected override void WriteChildren(PyParamMaybeDefault node, SerializerContext ctx)
            {
                ctx.Write<PyParam>(node.Param);
                node.Default.Serialize(ctx);
                node.TypeComment.Serialize(ctx);
            }

            protected override PyParamMaybeDefault CreateObject(SerializerContext ctx)
            {
                // Reads through the filler constructor, so a stored null Param is accepted here
                // without MemberValidation.
                return new PyParamMaybeDefault((PyParam)ctx.Read(), Option<PyDefault>.Read(ctx), Option<PyTypeComment>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// Serializer key returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 638309936253323240L; 
    }
}
