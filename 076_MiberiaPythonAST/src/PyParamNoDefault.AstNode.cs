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
    public partial class PyParamNoDefault : PyCompound
    {
        
        /// <summary>
        ///  Param child
        /// </summary>
        [Zenletia.Common.AST.Compound.First]
        public readonly Miberia.Python.AST.PyParam Param;

        /// <summary>
        ///  TypeComment child
        /// </summary>
        [Zenletia.Common.AST.Compound.Last]
        public readonly Zenletia.Common.AST.Option<Miberia.Python.AST.PyTypeComment> TypeComment;

        /// <summary>
        /// Node name for this node kind; the comma subclass hides it with its own constant.
        /// </summary>
        public const string NodeName = "ParamNoDefault";

        ///<summary>
        ///PyParamNoDefault real constructor. Used by emitter.
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal PyParamNoDefault(Miberia.Python.AST.PyParam param, Zenletia.Common.AST.Option<Miberia.Python.AST.PyTypeComment> typeComment) : this((MemberValidation(param)) ? param : null, typeComment, 0) { }

        /// <summary>
        /// Throws on a null Param so the emitter constructors fail before any field is set;
        /// TypeComment is an Option and may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.Python.AST.PyParam param)
        {
            // Holds the name of the first null member, passed to ArgumentNullException as the
            // parameter name.
            string nullParameter = null;
            if ( param is null ) nullParameter = "Param";
            if (nullParameter != null) throw new ArgumentNullException(nullParameter,"PyParamNoDefault must not contain null members.");
            // Only reached when validation passed, so the ternary in the caller always forwards
            // param unchanged.
            return true;
        }

        /// <summary>
        /// PyParamNoDefault sintethic constructor. To prevent conflicts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamNoDefault(Miberia.Python.AST.PyParam param, Zenletia.Common.AST.Option<Miberia.Python.AST.PyTypeComment> typeComment,int __filler) : base(0)
        {
            // The filler constructor skips validation; the deserializer and subclasses rely on it
            // to build nodes from already checked parts.
            this.Param = param;
            this.TypeComment = typeComment;
        }

        ///<summary>
        ///PyParamNoDefault real constructor. Used by emitter.
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal PyParamNoDefault(Miberia.Python.AST.PyParam param, Zenletia.Common.AST.Option<Miberia.Python.AST.PyTypeComment> typeComment, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(param)) ? param : null, typeComment) { }
        /// <summary>
        /// PyParamNoDefault sintethic constructor. To prevent conflicts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamNoDefault(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.Python.AST.PyParam param, Zenletia.Common.AST.Option<Miberia.Python.AST.PyTypeComment> typeComment)
            : base(ref locationInfo, false)
        {
            this.Param = param;
            this.TypeComment = typeComment;
        }

        /// <summary>
        /// PyParamNoDefault constructor with location info and isError switch, used in the error case.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamNoDefault(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// PyParamNoDefault Sequence based constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyParamNoDefault(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text) { }
        /// <summary>
        /// PyParamNoDefault error constructor
        /// </summary>
       [ExcludeFromCodeCoverage]
        protected internal PyParamNoDefault(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        /// <summary>
        /// PyParamNoDefault Encapsulator based constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamNoDefault(Zenletia.Common.AST.PlainAtom node) : base(node) { }

        /// <summary>
        /// Type tag used to tell node kinds apart; it must match the builder's TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => Miberia.Python.AST.PyConstants.ParamNoDefault;
        /// <summary>
        /// Slot order is Param then TypeComment and must match WriteChildren, CreateObject and
        /// SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0) return slot.Fill(this.Param);
            // An empty TypeComment still takes slot 1; the Option fills the slot itself.
            if (index == 1) return this.TypeComment.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must equal the number of indexes GetSlot accepts, 0 and 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Strongly Typed Factory for PyParamNoDefault type nodes 
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Zenletia.Common.AST.Factory<Miberia.Python.AST.PyParamNoDefault,PyParamNoDefault.Builder>
        {
            /// <summary>
            /// Error nodes are built through the constructors that mark the node as an error.
            /// </summary>
            protected override Miberia.Python.AST.PyParamNoDefault CreateErrorNode(ref LocationInfo location) => new Miberia.Python.AST.PyParamNoDefault(ref location);
            protected override Miberia.Python.AST.PyParamNoDefault CreateErrorNode(Sequence<PlainAtom> text) => new Miberia.Python.AST.PyParamNoDefault(text);
            public override PyParamNoDefault.Builder CreateBuilder(Miberia.Python.AST.PyParamNoDefault node) => new PyParamNoDefault.Builder(node);
        }
        
        /// <summary>
        /// Unique identifier for the node, used by de Serializer
        /// </summary>
        const long uniqueKey = 637828442845477502L;
        /// <summary>
        /// Strongly Typed Factory for PyParamNoDefault type nodes 
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyParamNoDefault, PyParamNoDefault.Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Constructs a new PyParamNoDefault object identical to the given one but replaces recursively everything using the Replace method
        /// </summary>
        /// <param name="param">Param will be a recursive clone if this is not specified.</param>
        /// <param name="typeComment">TypeComment will be a recursive clone if this is not specified.</param>
        /// <param name="trackerTokenSource">Tracker instance</param>
        [ExcludeFromCodeCoverage]
        protected virtual PyParamNoDefault CopyParamNoDefault(Miberia.Python.AST.PyParam param, Zenletia.Common.AST.Option<Miberia.Python.AST.PyTypeComment>? typeComment, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            // A null param or typeComment keeps this node's member; an explicit empty Option
            // clears the type comment because only a null nullable falls back.
            var copy = Miberia.Python.AST.PyEmit.Instance.CreateParamNoDefault(param ?? this.Param, typeComment ?? this.TypeComment);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Constructs a new PyParamNoDefault object identical to the given one but replaces recursively everything using the Replace method
        /// </summary>
        /// <param name="param">Param will be a recursive clone if this is not specified.</param>
        /// <param name="typeComment">TypeComment will be a recursive clone if this is not specified.</param>
        /// <param name="trackerTokenSource">Tracker instance</param>
        [ExcludeFromCodeCoverage]
        public Miberia.Python.AST.PyParamNoDefault Copy(Miberia.Python.AST.PyParam param = null, Zenletia.Common.AST.Option<Miberia.Python.AST.PyTypeComment>? typeComment = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) => CopyParamNoDefault(param, typeComment, trackerTokenSource);

        /// <summary>
        /// Rebuilds through the emitter so replaced children are validated again; a null Param from
        /// the context throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => Miberia.Python.AST.PyEmit.Instance.CreateParamNoDefault(ctx.Apply(this.Param), ctx.Apply(this.TypeComment));


        /// <summary>
        /// PyParamNoDefault node Serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyParamNoDefault>
        {

            /// <summary>
            /// The key ties serialized data to this serializer and must never change, or stored
            /// trees can't be read back.
            /// </summary>
            public override long Key => uniqueKey;
            protected override void WriteChildren(Miberia.Python.AST.PyParamNoDefault node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes children in slot order; CreateObject reads them back in the same order.
                ctx.Write(node.Param);
                node.TypeComment.Serialize(ctx);
            }

            protected  override Miberia.Python.AST.PyParamNoDefault CreateObject(Zenletia.Common.Serialization.SerializerContext  ctx)
            {
                // Reads in write order and uses the filler constructor, so no null check runs on
                // deserialized members.
                var newNode = new PyParamNoDefault((PyParam)ctx.Read(), Option<PyTypeComment>.Read(ctx), 0);
                return newNode;
            }
        }
        /// <summary>
        /// ParamNoDefault Builder implementation. Used to clone or to create new instances of PyParamNoDefault class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PyParamNoDefault>
        {

            /// <summary>
            /// Each member holds either a fixed value or a child builder.
            /// </summary>
            private Member<Miberia.Python.AST.PyParam> param;

            private Member<Miberia.Python.AST.PyTypeComment> typeComment;

            /// <summary>
            /// With an origin the members start from its values, and an empty TypeComment leaves
            /// the member unset.
            /// </summary>
            public Builder(Miberia.Python.AST.PyParamNoDefault origin = null) : base(origin)
            {
                if (!(origin is null))
                {
                    this.param.Value = origin.Param;
                    if (origin.TypeComment.HasValue) this.typeComment.Value = origin.TypeComment.Value;
                }
            }

            /// <summary>
            /// Must match AstType so the builder and the node report the same kind.
            /// </summary>
            public override  int TypeId => Miberia.Python.AST.PyConstants.ParamNoDefault;

            /// <summary>
            /// Gets or sets the Param type member.
            /// </summary>
            public Miberia.Python.AST.PyParam Param
            {
                get => param.Value;
                // Null is rejected here, so Param can only be cleared by a builder or slot proxy.
                set => param.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Param value can't be null."),this);
            }

            /// <summary>
            /// Allows you to create and use a type safe builder to build a node
            /// </summary>
            public TBuilder GetParamBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyParam where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
               // Returns a child builder whose result becomes Param when this builder is built.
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
               // Returns a child builder whose result becomes TypeComment when this builder is
               // built.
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
            /// Creates a new PyParamNoDefault objet according to the values specified for the Builder.<br />
            /// If no orignal object was specified, then the Param and TypeComment members must have some value assigned, otherwise an exception will be thrown.
            /// </summary>
            protected override Miberia.Python.AST.PyParamNoDefault BuildImpl()
            {
                // With an origin this copies; a null param keeps the origin's Param, and an unset
                // TypeComment gives an empty Option, which removes the origin's type comment.
                if (this.Origin != null)
                    return Origin.Copy(param.GetValue(), Option.New<PyTypeComment>(((IBuilder<PyTypeComment>)typeComment.Builder)?.Build() ?? typeComment.Value), CopyTrackerToken);
                // Without an origin a missing Param surfaces as ArgumentNullException from the
                // emitter.
                try
                {
                    // A child builder takes precedence over a directly set TypeComment value.
                    return Miberia.Python.AST.PyEmit.Instance.ParamNoDefault(param.GetValue(), ((IBuilder<PyTypeComment>)typeComment.Builder)?.Build() ?? typeComment.Value);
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
