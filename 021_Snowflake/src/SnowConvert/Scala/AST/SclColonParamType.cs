/*
 * Represents a colon followed by a parameter type, such as the ": Int" part of a parameter
 * declaration, as an immutable tree node. It supplies construction, child traversal, copying,
 * rewriting and serialization. The internal constructors reject a null colon or type before
 * storing them, while the error-node constructors store neither. GetName reports the node by its
 * parameter type's name alone. Copy, Replace and the Builder make new nodes through SclEmit, and
 * only ParamType can be changed; the colon always comes from an existing node. The Serializer
 * writes the colon and then the type, and reads them back in that order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

#nullable disable

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Represents a colon SclParamType construct.
    /// </summary>
    public class SclColonParamType : SclCompound
    {
        /// <summary>
        /// Passes the call on to ParamType, so the colon adds nothing to the name. For example, if
        /// ParamType reports "Int", this node also reports "Int".
        /// </summary>
        public override string GetName()
        {
            return ParamType.GetName();
        }

        /// <summary>
        /// Hides the base NodeName with this node's own kind name.
        /// </summary>
        public new const string NodeName = "ColonParamType";

        /// <summary>
        /// The child element in the defined Slot index 0.
        /// </summary>
        public readonly SclPunctuator Colon;
        /// <summary>
        /// The child element in the defined Slot index 1.
        /// </summary>
        public readonly SclParamType ParamType;

        /// <summary>
        /// Validates both children inside the chained call, so a null child throws
        /// ArgumentNullException before either field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclColonParamType(SclPunctuator colon, SclParamType paramType) : this(MemberValidation(colon, paramType) ? colon : default, paramType, 0) { }

        /// <summary>
        /// Checks the colon before the type. If both are null, only "Colon" is named in the
        /// exception.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclPunctuator colon, SclParamType paramType)
        {
            var nullField = colon is null ? "Colon" :
                            paramType is null ? "ParamType" :
                            default;
            if (nullField != default)
                throw new System.ArgumentNullException(nullField, $"{nameof(SclColonParamType)} must not contain null members.");

            return true;
        }

        /// <summary>
        /// Never validates its arguments. The int argument exists only to pick this overload, and
        /// the Serializer relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclColonParamType(SclPunctuator colon, SclParamType paramType, int __filler) : base(0)
        {
            this.Colon = colon;
            this.ParamType = paramType;
        }

        /// <summary>
        /// Does the same validation as the two-argument form, and also records where the construct
        /// appeared in the source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclColonParamType(SclPunctuator colon, SclParamType paramType, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(colon, paramType) ? colon : default, paramType) { }

        /// <summary>
        /// The false passed to the base constructor marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclColonParamType(
            ref LocationInfo locationInfo,
            SclPunctuator colon,
            SclParamType paramType) : base(ref locationInfo, false)
        {
            this.Colon = colon;
            this.ParamType = paramType;
        }
        /// <summary>
        /// Leaves both children null whether or not isError is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclColonParamType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Builds an error node from raw text. Colon and ParamType stay null, so GetName would have
        /// no type to ask for a name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclColonParamType(
            Sequence<PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// Passes true as the error flag; NodeFactory uses this overload for error nodes made from
        /// a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclColonParamType(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SclColonParamType(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.ColonParamType; } }

        /// <summary>
        /// Index 0 is the colon and index 1 is the type. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Colon);
                case 1: return slot.Fill(ParamType);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of indices GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Left unset until Factory is first read, then kept for later reads.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Provides a <see cref = "Factory{SclColonParamType, Builder}"/> object for creating instances of
        /// <see cref="SclColonParamType"/>> and <see cref="Builder"/> objects.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SclColonParamType, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Tag that Serializer.Key reports for this node type.
        /// </summary>
        const long uniqueKey = 637642996725105198L;

        /// <summary>
        /// Connects the shared Factory base to this type's error-node constructors and its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SclColonParamType, Builder>
        {
            protected override SclColonParamType CreateErrorNode(ref LocationInfo location) =>
                new SclColonParamType(ref location);

            protected override SclColonParamType CreateErrorNode(Sequence<PlainAtom> text) =>
                new SclColonParamType(text);

            public override Builder CreateBuilder(SclColonParamType node) => new Builder(node);
        }

        /// <summary>
        /// Creates a copy of this <see cref="SclColonParamType"/> instance with the same original location.
        /// </summary>
        /// <param name=paramType>New value for ParamType member in the copy.</param>
        /// <returns>A new copy of this instance.</returns>
        [ExcludeFromCodeCoverage]
        public SclColonParamType Copy(SclParamType paramType = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Reuses the current Colon in every copy. A null paramType falls back to the current
            // ParamType, so the type can be replaced but never cleared.
            var copy = SclEmit.Instance.CreateColonParamType(Colon, paramType ?? ParamType);
            // Links the new node to this one through TrackCopy, passing along any token source
            // that was given.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Unlike Copy, sends the colon through ctx.Apply too, so a rewrite can replace the
        /// punctuator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            SclEmit.Instance.CreateColonParamType(ctx.Apply(Colon), ctx.Apply(ParamType));

        /// <summary>
        /// Exported as an ISerializerDelegate so MEF composition can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclColonParamType>
        {
            override public long Key { get { return SclColonParamType.uniqueKey; } }

            /// <summary>
            /// Writes the colon and then the type, the same order CreateObject reads them in.
            /// </summary>
            protected override void WriteChildren(SclColonParamType node, SerializerContext ctx)
            {
                ctx.Write(node.Colon);
                ctx.Write(node.ParamType);
            }

            protected override SclColonParamType CreateObject(SerializerContext ctx)
            {
                // Casts each value that is read back to its child type and uses the unvalidated
                // constructor. The rebuilt node therefore has no source location.
                return new SclColonParamType(
                    (SclPunctuator)ctx.Read(),
                    (SclParamType)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclColonParamType>
        {
            /// <summary>
            /// Only the parameter type can be edited here; the colon is taken from the origin node.
            /// </summary>
            private Member<SclParamType> paramType;

            public Builder(SclColonParamType origin = default) : base(origin)
            {
                // Starting from the origin's type means a builder left untouched rebuilds an equal
                // node.
                if (!(origin is null))
                {
                    this.paramType.Value = origin.ParamType;
                }
            }

            protected override SclColonParamType BuildImpl()
            {
                // An origin is copied, not rebuilt, which keeps its colon and its tracking link.
                if (!(Origin is null))
                {
                    return Origin.Copy(paramType.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, passes only the type and the comments. If the type was
                    // never set and SclEmit throws ArgumentNullException, the exception is
                    // rethrown as a missing-member error.
                    return SclEmit.Instance.ColonParamType(paramType.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

            public override int TypeId { get { return SclConstants.ColonParamType; } }

            public SclParamType ParamType
            {
                get
                {
                    return this.paramType.Value;
                }
                set
                {
                    // A null value fails right away, at assignment time.
                    this.paramType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ParamType value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a builder for the paramType member, typed to the requested node and builder
            /// kinds.
            /// </summary>
            public TBuilder GetParamTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclParamType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SclParamType, TNode, TBuilder>(factory, ref paramType);
            }

            public void SetParamTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclParamType
            {
                paramType.SetBuilder(builder, this);
            }

            /// <summary>
            /// Exposes the paramType member by reference, so it can be read or set through a proxy.
            /// </summary>
            public MemberProxy<SclParamType> GetParamTypeSlot() => CreateMemberProxy<Builder, SclParamType>(this, (Builder builder) => ref builder.paramType);
        }

    }
}
