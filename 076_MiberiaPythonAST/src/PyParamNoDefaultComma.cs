using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using System.Linq;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    /// <summary>
    /// This class represents an AST node which encapsulates a single sytnactic construct from the language.<br />
    /// </summary>
    public partial class PyParamNoDefaultComma : PyParamNoDefault
    {
        
        /// <summary>
        ///  Comma child
        /// </summary>
        public readonly Miberia.Python.AST.PyPunctuator Comma;

        /// <summary>
        /// Hides the base constant so this subtype reports its own node name.
        /// </summary>
        public new const string NodeName = "ParamNoDefaultComma";

        /// <summary>
        /// Separate lazily created factory; the base class keeps its own field.
        /// </summary>
        private static NodeFactory factory;

        ///<summary>
        ///PyParamNoDefaultComma real constructor. Used by emitter.
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal PyParamNoDefaultComma(Miberia.Python.AST.PyParam param, Miberia.Python.AST.PyPunctuator comma, Zenletia.Common.AST.Option<Miberia.Python.AST.PyTypeComment> typeComment) : this((MemberValidation(param, comma)) ? param : null, comma, typeComment, 0) { }

        /// <summary>
        /// Param is checked first, so when both are null the exception names Param.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.Python.AST.PyParam param, Miberia.Python.AST.PyPunctuator comma)
        {
            // Holds the name of the first null member, used as the ArgumentNullException parameter
            // name.
            string nullParameter = null;
            if ( param is null ) nullParameter = "Param";
            else if ( comma is null ) nullParameter = "Comma";
            if (nullParameter != null) throw new ArgumentNullException(nullParameter,"PyParamNoDefaultComma must not contain null members.");
            // Only reached when Param and Comma are both non-null.
            return true;
        }

        /// <summary>
        /// PyParamNoDefaultComma sintethic constructor. To prevent conflicts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamNoDefaultComma(Miberia.Python.AST.PyParam param, Miberia.Python.AST.PyPunctuator comma, Zenletia.Common.AST.Option<Miberia.Python.AST.PyTypeComment> typeComment,int __filler) : base(param, typeComment, 0)
        {
            // Param and TypeComment are set by the base filler constructor, which skips
            // validation.
            this.Comma = comma;
        }

        ///<summary>
        ///PyParamNoDefaultComma real constructor. Used by emitter.
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal PyParamNoDefaultComma(Miberia.Python.AST.PyParam param, Miberia.Python.AST.PyPunctuator comma, Zenletia.Common.AST.Option<Miberia.Python.AST.PyTypeComment> typeComment, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(param, comma)) ? param : null, comma, typeComment) { }
        /// <summary>
        /// PyParamNoDefaultComma sintethic constructor. To prevent conflicts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamNoDefaultComma(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.Python.AST.PyParam param, Miberia.Python.AST.PyPunctuator comma, Zenletia.Common.AST.Option<Miberia.Python.AST.PyTypeComment> typeComment)
            : base(ref locationInfo, param, typeComment)
        {
            // The base sets Param and TypeComment and the location before Comma is assigned here.
            this.Comma = comma;
        }

        /// <summary>
        /// PyParamNoDefaultComma constructor with location info and isError switch, used in the error case.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamNoDefaultComma(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// PyParamNoDefaultComma Sequence based constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyParamNoDefaultComma(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text) { }
        /// <summary>
        /// PyParamNoDefaultComma error constructor
        /// </summary>
       [ExcludeFromCodeCoverage]
        protected internal PyParamNoDefaultComma(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        /// <summary>
        /// PyParamNoDefaultComma Encapsulator based constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamNoDefaultComma(Zenletia.Common.AST.PlainAtom node) : base(node) { }

        /// <summary>
        /// Overrides the base tag so slot walks and serializers see the comma kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => Miberia.Python.AST.PyConstants.ParamNoDefaultComma;
        /// <summary>
        /// Comma sits between Param and TypeComment; this order must match WriteChildren and
        /// CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Index 3 or above falls through to the exception.
            switch (index)
            {
                case 0: return slot.Fill(this.Param);
                case 1: return slot.Fill(this.Comma);
                // An empty TypeComment still takes slot 2.
                case 2: return this.TypeComment.Fill(ref slot);
            }
            // Any index outside 0 to 2 is rejected.
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// One more slot than the base to hold Comma.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Strongly Typed Factory for PyParamNoDefaultComma type nodes 
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Zenletia.Common.AST.Factory<Miberia.Python.AST.PyParamNoDefaultComma,PyParamNoDefaultComma.Builder>
        {
            /// <summary>
            /// Error nodes use the constructors that set the error flag.
            /// </summary>
            protected override Miberia.Python.AST.PyParamNoDefaultComma CreateErrorNode(ref LocationInfo location) => new Miberia.Python.AST.PyParamNoDefaultComma(ref location);
            protected override Miberia.Python.AST.PyParamNoDefaultComma CreateErrorNode(Sequence<PlainAtom> text) => new Miberia.Python.AST.PyParamNoDefaultComma(text);
            /// <summary>
            /// The builder is seeded from the given node's Param and TypeComment.
            /// </summary>
            public override PyParamNoDefaultComma.Builder CreateBuilder(Miberia.Python.AST.PyParamNoDefaultComma node) => new PyParamNoDefaultComma.Builder(node);
        }
        
        /// <summary>
        /// Unique identifier for the node, used by de Serializer
        /// </summary>
        const long uniqueKey = 637834648974602915L;
        /// <summary>
        /// Strongly Typed Factory for PyParamNoDefaultComma type nodes 
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<PyParamNoDefaultComma, PyParamNoDefaultComma.Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Constructs a new PyParamNoDefaultComma object identical to the given one but replaces recursively everything using the Replace method
        /// </summary>
        /// <param name="param">Param will be a recursive clone if this is not specified.</param>
        /// <param name="typeComment">TypeComment will be a recursive clone if this is not specified.</param>
        /// <param name="trackerTokenSource">Tracker instance</param>
        [ExcludeFromCodeCoverage]
        protected override PyParamNoDefault CopyParamNoDefault(Miberia.Python.AST.PyParam param, Zenletia.Common.AST.Option<Miberia.Python.AST.PyTypeComment>? typeComment, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(param, typeComment, trackerTokenSource);

        /// <summary>
        /// Constructs a new PyParamNoDefaultComma object identical to the given one but replaces recursively everything using the Replace method
        /// </summary>
        /// <param name="param">Param will be a recursive clone if this is not specified.</param>
        /// <param name="typeComment">TypeComment will be a recursive clone if this is not specified.</param>
        /// <param name="trackerTokenSource">Tracker instance</param>
        [ExcludeFromCodeCoverage]
        public Miberia.Python.AST.PyParamNoDefaultComma Copy(Miberia.Python.AST.PyParam param = null, Zenletia.Common.AST.Option<Miberia.Python.AST.PyTypeComment>? typeComment = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Comma is always taken from this node; a null param or typeComment falls back to this
            // node's values, while an explicit empty Option drops the type comment.
            var copy = Miberia.Python.AST.PyEmit.Instance.CreateParamNoDefaultComma(param ?? this.Param,this.Comma,typeComment ?? this.TypeComment);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Comma also goes through the context, so a replacement may change the punctuator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => Miberia.Python.AST.PyEmit.Instance.CreateParamNoDefaultComma(ctx.Apply(this.Param),ctx.Apply(this.Comma), ctx.Apply(this.TypeComment));


        /// <summary>
        /// PyParamNoDefaultComma node Serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal new class Serializer : Compound.CompoundSerializer<PyParamNoDefaultComma>
        {

            /// <summary>
            /// Fixed key; changing it breaks reading stored trees.
            /// </summary>
            public override long Key => uniqueKey;
            /// <summary>
            /// Comma is written between Param and TypeComment, matching the slot order.
            /// </summary>
            protected override void WriteChildren(Miberia.Python.AST.PyParamNoDefaultComma node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Param);
                ctx.Write(node.Comma);
                node.TypeComment.Serialize(ctx);
            }

            /// <summary>
            /// Reads Param, Comma, then the Option, in the exact write order.
            /// </summary>
            protected override Miberia.Python.AST.PyParamNoDefaultComma CreateObject(Zenletia.Common.Serialization.SerializerContext  ctx)
            {
                // The filler constructor skips null validation for deserialized members.
                var newNode = new PyParamNoDefaultComma((PyParam)ctx.Read(), (PyPunctuator)ctx.Read(), Option<PyTypeComment>.Read(ctx), 0);
                return newNode;
            }
        }
        /// <summary>
        /// ParamNoDefaultComma Builder implementation. Used to clone or to create new instances of PyParamNoDefaultComma class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<PyParamNoDefaultComma>
        {

            /// <summary>
            /// This builder has no Comma member, so Comma is supplied only by the origin when
            /// copying.
            /// </summary>
            private Member<Miberia.Python.AST.PyParam> param;

            private Member<Miberia.Python.AST.PyTypeComment> typeComment;

            /// <summary>
            /// With an origin the members start from its values; an empty TypeComment leaves the
            /// member unset.
            /// </summary>
            public Builder(Miberia.Python.AST.PyParamNoDefaultComma origin = null) : base(origin)
            {
                if (!(origin is null))
                {
                    this.param.Value = origin.Param;
                    if (origin.TypeComment.HasValue) this.typeComment.Value = origin.TypeComment.Value;
                }
            }

            /// <summary>
            /// Must match AstType for this comma kind.
            /// </summary>
            public override  int TypeId => Miberia.Python.AST.PyConstants.ParamNoDefaultComma;

            /// <summary>
            /// Gets or sets the Param type member.
            /// </summary>
            public Miberia.Python.AST.PyParam Param
            {
                get => param.Value;
                // Null is rejected; Param is required.
                set => param.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Param value can't be null."),this);
            }

            /// <summary>
            /// Allows you to create and use a type safe builder to build a node
            /// </summary>
            public TBuilder GetParamBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyParam where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
               return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyParam, TNode, TBuilder>(factory, ref param);
            }
            /// <summary>
            /// Allows you to set a premade builder instance for Param 
            /// </summary>
            public void SetParamBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.Python.AST.PyParam
            {
               param.SetBuilder(builder,this);
            }

            /// <summary>
            /// Provides access for the referenced member so it can be modified directly.
            /// </summary>
            public MemberProxy<Miberia.Python.AST.PyParam> GetParamSlot() => CreateMemberProxy(this, builder=>ref builder.param);

            /// <summary>
            /// Gets or sets the TypeComment type member.
            /// </summary>
            public Miberia.Python.AST.PyTypeComment TypeComment
            {
                get => typeComment.Value;
                // Null is accepted and means no type comment.
                set => typeComment.SetValue(value, this);
            }

            /// <summary>
            /// Allows you to create and use a type safe builder to build a node
            /// </summary>
            public TBuilder GetTypeCommentBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyTypeComment where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
               return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyTypeComment, TNode, TBuilder>(factory, ref typeComment);
            }
            /// <summary>
            /// Allows you to set a premade builder instance for TypeComment 
            /// </summary>
            public void SetTypeCommentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.Python.AST.PyTypeComment
            {
               typeComment.SetBuilder(builder,this);
            }

            /// <summary>
            /// Provides access for the referenced member so it can be modified directly.
            /// </summary>
            public MemberProxy<Miberia.Python.AST.PyTypeComment> GetTypeCommentSlot() => CreateMemberProxy(this, builder=>ref builder.typeComment);

            /// <summary>
            /// Creates a new PyParamNoDefaultComma objet according to the values specified for the Builder.<br />
            /// If no orignal object was specified, then the Param and TypeComment members must have some value assigned, otherwise an exception will be thrown.
            /// </summary>
            protected override Miberia.Python.AST.PyParamNoDefaultComma BuildImpl()
            {
                // With an origin the copy keeps its Comma; an unset TypeComment gives an empty
                // Option and drops the origin's type comment.
                if (this.Origin != null)
                    return Origin.Copy(param.GetValue(), Option.New<PyTypeComment>(((IBuilder<PyTypeComment>)typeComment.Builder)?.Build() ?? typeComment.Value), CopyTrackerToken);
                // A missing member appears as ArgumentNullException from the emitter and is
                // converted below.
                try
                {
                    // This call passes Comments where the node takes a Comma punctuator.
                    return Miberia.Python.AST.PyEmit.Instance.ParamNoDefaultComma(param.GetValue(), ((IBuilder<PyTypeComment>)typeComment.Builder)?.Build() ?? typeComment.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Turns the null argument error into the builder's missing member error.
                    throw GetMissingMemberException(ex);
                }
                
            }

        }
        
    }
}
