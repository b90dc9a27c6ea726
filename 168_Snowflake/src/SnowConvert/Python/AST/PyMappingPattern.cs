/*
 * An immutable syntax-tree node for a Python mapping pattern, made of a left brace, an optional
 * items pattern, an optional comma, an optional double-star pattern, an optional second comma and
 * a right brace. Public constructors check that both braces are non-null and then delegate to
 * protected constructors that store the six members, while the error-node constructors keep only a
 * location or raw text. GetSlot exposes the members to tree walkers in slot order 0 to 5, and the
 * nested Serializer writes and reads them in that same order, so the two orderings must stay
 * aligned. Changes never mutate a node: Copy, Replace and the nested Builder each produce a new
 * node through PyEmit.
 */
namespace Snowflake.SnowConvert.Python.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using System.Collections.Immutable;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    /// <summary>
    /// Only the two punctuators are required; every inner part is an Option, so a node can hold
    /// just the braces and nothing between them.
    /// </summary>
    public class PyMappingPattern : PyClosedPattern
    {
        public const string NodeName = "MappingPattern";
        /// <summary>
        /// Reported as the Key of the nested Serializer, which writes and reads this node's
        /// children.
        /// </summary>
        private const long uniqueKey = 638309936253269730L;
        public readonly PyPunctuator Lbrace;
        public readonly Zenletia.Common.AST.Option<PyItemsPattern> ItemsPattern;
        /// <summary>
        /// By slot order, this comma sits between the items pattern and the double-star pattern,
        /// and Comma2 follows the double-star pattern; Copy and Builder handle both as flags rather
        /// than as specific tokens.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<PyComma> Comma;
        public readonly Zenletia.Common.AST.Option<PyDoubleStarPattern> DoubleStarPattern;
        public readonly Zenletia.Common.AST.Option<PyComma> Comma2;
        public readonly PyPunctuator Rbrace;

        /// <summary>
        /// Reports no name of its own, unlike PyMatch, which forwards its subject expression's
        /// name.
        /// </summary>
        public override string GetName()
        { return string.Empty; }

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes lbrace
        /// through unchanged; the check sits inside the this(...) call because a constructor
        /// initializer cannot be preceded by statements.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyMappingPattern(
            PyPunctuator lbrace,
            Zenletia.Common.AST.Option<PyItemsPattern> itemsPattern,
            Zenletia.Common.AST.Option<PyComma> comma,
            Zenletia.Common.AST.Option<PyDoubleStarPattern> doubleStarPattern,
            Zenletia.Common.AST.Option<PyComma> comma2,
            PyPunctuator rbrace)
            : this(MemberValidation(lbrace, rbrace) ? lbrace : default(PyPunctuator), itemsPattern, comma, doubleStarPattern, comma2, rbrace, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            PyPunctuator lbrace,
            PyPunctuator rbrace)
        {
            // Checks in member order and reports only the first null brace, so if both are null
            // the exception names Lbrace; the optional members are passed through unchecked.
            string nullMember =
                lbrace == null ? "Lbrace" :
                rbrace == null ? "Rbrace" :
                default(string);
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "PyMappingPattern must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the members without validation; the unused int parameter only tells this overload
        /// apart from the internal one with the same members. The Serializer's CreateObject calls
        /// it directly, so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyMappingPattern(
            PyPunctuator lbrace,
            Zenletia.Common.AST.Option<PyItemsPattern> itemsPattern,
            Zenletia.Common.AST.Option<PyComma> comma,
            Zenletia.Common.AST.Option<PyDoubleStarPattern> doubleStarPattern,
            Zenletia.Common.AST.Option<PyComma> comma2,
            PyPunctuator rbrace,
            int __filler)
            : base(0)
        {
            this.Lbrace = lbrace;
            this.ItemsPattern = itemsPattern;
            this.Comma = comma;
            this.DoubleStarPattern = doubleStarPattern;
            this.Comma2 = comma2;
            this.Rbrace = rbrace;
        }

        /// <summary>
        /// Same brace check as the first constructor, but also records the source location through
        /// the base constructor, with isError set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyMappingPattern(
            PyPunctuator lbrace, Zenletia.Common.AST.Option<PyItemsPattern> itemsPattern, Zenletia.Common.AST.Option<PyComma> comma, Zenletia.Common.AST.Option<PyDoubleStarPattern> doubleStarPattern, Zenletia.Common.AST.Option<PyComma> comma2, PyPunctuator rbrace
            , ref LocationInfo locationInfo
            )
            : this(ref locationInfo, MemberValidation(lbrace, rbrace) ? lbrace : default(PyPunctuator), itemsPattern, comma, doubleStarPattern, comma2, rbrace)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyMappingPattern(
            ref LocationInfo locationInfo, PyPunctuator lbrace, Zenletia.Common.AST.Option<PyItemsPattern> itemsPattern, Zenletia.Common.AST.Option<PyComma> comma, Zenletia.Common.AST.Option<PyDoubleStarPattern> doubleStarPattern, Zenletia.Common.AST.Option<PyComma> comma2, PyPunctuator rbrace
            )
            : base(ref locationInfo, false)
        {
            this.Lbrace = lbrace;
            this.ItemsPattern = itemsPattern;
            this.Comma = comma;
            this.DoubleStarPattern = doubleStarPattern;
            this.Comma2 = comma2;
            this.Rbrace = rbrace;
        }

        [ExcludeFromCodeCoverage]
        protected PyMappingPattern(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms; none of the members are assigned. Factory403
        /// creates these.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyMappingPattern(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node for a location: passes isError as true and leaves every member at its
        /// default. Factory403 uses this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyMappingPattern(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyMappingPattern(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        { get { return PyConstants.MappingPattern; } }

        /// <summary>
        /// Braces fill the slot directly, while the Option members delegate to their own Fill. Any
        /// index outside 0 to 5, negatives included, throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Lbrace);
                case 1:
                    return this.ItemsPattern.Fill(ref slot);
                case 2:
                    return this.Comma.Fill(ref slot);
                case 3:
                    return this.DoubleStarPattern.Fill(ref slot);
                case 4:
                    return this.Comma2.Fill(ref slot);
                case 5:
                    return slot.Fill(this.Rbrace);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        { get { return 6; } }

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static Factory403 factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PyMappingPattern, PyMappingPattern.Builder> Factory
        { get { return factory ?? (factory = new Factory403()); } }

        /// <summary>
        /// Null arguments keep the current member. The bool? commas are tri-state: null keeps this
        /// node's comma, true emits a new PyComma and false drops it. For example, Copy(comma:
        /// false) yields the same pattern without its first comma. The braces are always reused
        /// from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyMappingPattern Copy(
            Zenletia.Common.AST.Option<PyItemsPattern>? itemsPattern = default(Zenletia.Common.AST.Option<PyItemsPattern>?),
            bool? comma = default(bool?),
            Zenletia.Common.AST.Option<PyDoubleStarPattern>? doubleStarPattern = default(Zenletia.Common.AST.Option<PyDoubleStarPattern>?),
            bool? comma2 = default(bool?),
            ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            var node = PyEmit.Instance.CreateMappingPattern(
                this.Lbrace,
                itemsPattern.HasValue ? itemsPattern.Value : this.ItemsPattern,
                comma.HasValue ? (comma.Value ? (Option<PyComma>)PyEmit.Instance.Comma() : Option.Empty) : this.Comma,
                doubleStarPattern.HasValue ? doubleStarPattern.Value : this.DoubleStarPattern,
                comma2.HasValue ? (comma2.Value ? (Option<PyComma>)PyEmit.Instance.Comma() : Option.Empty) : this.Comma2,
                this.Rbrace
                );
            // The token source comes from the caller, which is Builder.BuildImpl's
            // CopyTrackerToken when the copy is made through a builder.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Unlike Copy, every child, braces included, is passed through the context's Apply before
        /// the node is rebuilt.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateMappingPattern(
                ctx.Apply(this.Lbrace),
                ctx.Apply(this.ItemsPattern),
                ctx.Apply(this.Comma),
                ctx.Apply(this.DoubleStarPattern),
                ctx.Apply(this.Comma2),
                ctx.Apply(this.Rbrace)
                );
        }

        /// <summary>
        /// Connects the generic Factory to this node type: error nodes come from the location or
        /// text constructors, and builders are seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory403 : Factory<PyMappingPattern, PyMappingPattern.Builder>
        {
            protected override PyMappingPattern CreateErrorNode(ref LocationInfo location)
            {
                return new PyMappingPattern(ref location);
            }

            protected override PyMappingPattern CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyMappingPattern(text);
            }

            public override Builder CreateBuilder(PyMappingPattern node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyMappingPattern>
        {
            public override long Key
            { get { return uniqueKey; } }

            /// <summary>
            /// The reads in CreateObject are positional, so any change to this order must be
            /// mirrored there.
            /// </summary>
            protected override void WriteChildren(PyMappingPattern node, SerializerContext ctx)
            {
                ctx.Write(node.Lbrace);
                node.ItemsPattern.Serialize(ctx);
                node.Comma.Serialize(ctx);
                node.DoubleStarPattern.Serialize(ctx);
                node.Comma2.Serialize(ctx);
                ctx.Write(node.Rbrace);
            }

            protected override PyMappingPattern CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so each read consumes the next child in
                // the order they were written; the trailing 0 selects the non-validating storing
                // constructor.
                return new PyMappingPattern((PyPunctuator)ctx.Read(), Option<PyItemsPattern>.Read(ctx), Option<PyComma>.Read(ctx), Option<PyDoubleStarPattern>.Read(ctx), Option<PyComma>.Read(ctx), (PyPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PyMappingPattern>
        {
            /// <summary>
            /// Seeds the builder from an existing node. A comma flag becomes true only when the
            /// origin has that comma; otherwise it stays null, which Copy reads as keeping the
            /// origin's missing comma.
            /// </summary>
            public Builder(PyMappingPattern origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.ItemsPattern.HasValue)
                    {
                        // Set only when the origin has an items pattern; otherwise the member
                        // keeps its default.
                        this.itemsPattern.Value = origin.ItemsPattern.Value;
                    }
                    if (origin.Comma.HasValue)
                    {
                        // Stores a flag, not the token. Because the flag is true rather than null,
                        // a later Copy emits a fresh PyComma in place of the origin's token.
                        this.comma = origin.Comma.HasValue;
                    }
                    if (origin.DoubleStarPattern.HasValue)
                    {
                        this.doubleStarPattern.Value = origin.DoubleStarPattern.Value;
                    }
                    if (origin.Comma2.HasValue)
                    {
                        this.comma2 = origin.Comma2.HasValue;
                    }
                }
            }

            public override int TypeId
            { get { return PyConstants.MappingPattern; } }

            private Member<PyItemsPattern> itemsPattern;
            public PyItemsPattern ItemsPattern { get { return this.itemsPattern.Value; } set { this.itemsPattern.SetValue(value, this); } }
            public TBuilder GetItemsPatternBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyItemsPattern where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return this.GetBuilder(factory, ref this.itemsPattern); }

            public PyItemsPattern.Builder GetItemsPatternBuilder() { return this.GetItemsPatternBuilder<PyItemsPattern, PyItemsPattern.Builder>(PyItemsPattern.Factory); }
            public void SetItemsPatternBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyItemsPattern
            { this.itemsPattern.SetBuilder(builder, this); }

            public MemberProxy<PyItemsPattern> GetItemsPatternSlot()
            { return CreateMemberProxy(this, builder => ref builder.itemsPattern); }
            /// <summary>
            /// Tri-state flag passed unchanged to Copy or to PyEmit.MappingPattern; setting it also
            /// marks the builder as modified.
            /// </summary>
            private bool? comma;
            public bool? Comma { get { return this.comma; } set { this.comma = value; SetModified(); } }
            private Member<PyDoubleStarPattern> doubleStarPattern;
            public PyDoubleStarPattern DoubleStarPattern { get { return this.doubleStarPattern.Value; } set { this.doubleStarPattern.SetValue(value, this); } }
            public TBuilder GetDoubleStarPatternBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyDoubleStarPattern where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return this.GetBuilder(factory, ref this.doubleStarPattern); }

            public void SetDoubleStarPatternBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyDoubleStarPattern
            { this.doubleStarPattern.SetBuilder(builder, this); }

            public MemberProxy<PyDoubleStarPattern> GetDoubleStarPatternSlot()
            { return CreateMemberProxy(this, builder => ref builder.doubleStarPattern); }
            private bool? comma2;
            public bool? Comma2 { get { return this.comma2; } set { this.comma2 = value; SetModified(); } }

            /// <summary>
            /// With an origin, the result goes through Origin.Copy, so the braces are reused and
            /// the copy is tracked. A pending child builder takes priority over a stored value.
            /// Without an origin, PyEmit.MappingPattern builds the node with the builder's
            /// comments.
            /// </summary>
            protected override PyMappingPattern BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        this.itemsPattern.Builder?.Build() ?? this.itemsPattern.Value,
                        comma,
                        this.doubleStarPattern.Builder?.Build() ?? this.doubleStarPattern.Value,
                        comma2,
                        this.CopyTrackerToken
                        );
                }
                try
                {
                    return PyEmit.Instance.MappingPattern(
                        this.itemsPattern.Builder?.Build() ?? this.itemsPattern.Value,
                        comma,
                        this.doubleStarPattern.Builder?.Build() ?? this.doubleStarPattern.Value,
                        comma2,
                        this.Comments
                        );
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from PyEmit is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
