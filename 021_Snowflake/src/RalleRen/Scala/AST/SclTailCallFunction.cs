/*
 * Represents a Scala tail call as an immutable syntax-tree node. It has five children in fixed
 * order: an optional dot, a sequence of newline punctuators, the called path `Id`, optional type
 * arguments and a sequence of argument lists. The internal constructors require `NewLines`, `Id`
 * and `Arguments` to be non-null; the two `Option` members are not checked. `GetSlot`,
 * `SlotCount`, `Replace` and the serializer all follow the same child order. The nested `Builder`
 * models the dot as a nullable flag, and holds the sequences either directly or through lazily
 * created sequence builders. `BuildImpl` then either copies the origin node with the changed
 * members or emits a new node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

#pragma warning disable 108

namespace Snowflake.SnowConvert.Scala.AST
{

    public partial class SclTailCallFunction : SclTailExpr
    {
        /// <summary>
        /// Empty when the call has no leading dot.
        /// </summary>
        public readonly Option<SclPunctuator> Dot;

        public readonly Sequence<SclPunctuator> NewLines;

        public readonly SclPath1 Id;

        public readonly Option<SclTypeArgs> TypeArgs;

        /// <summary>
        /// Each element is one argument list, so a call written with several parenthesized groups
        /// has several entries.
        /// </summary>
        public readonly Sequence<SclArgumentExprs> Arguments;

        public const string NodeName = "TailCallFunction";

        /// <summary>
        /// Created the first time `Factory` is read, then reused.
        /// </summary>
        private static Factory178 factory;

        /// <summary>
        /// Uses the called path's name when `Id` is set; `Id` is null only on error nodes built
        /// without members, and then the base name is used.
        /// </summary>
        public override string GetName()
        {
            return Id != null ? Id.GetName() : base.GetName();
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<SclPunctuator> newLines, SclPath1 id, Sequence<SclArgumentExprs> arguments)
        {
            // Members are checked in declaration order, so with both `NewLines` and `Arguments`
            // null the exception names "NewLines". `Dot` and `TypeArgs` are `Option` values and
            // are not checked.
            var variableName = newLines == null ? "NewLines" : (id == null ? "Id" : (arguments == null ? "Arguments" : null));
            if (variableName != null) throw new ArgumentNullException(variableName, "SclTailCallFunction must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unvalidated overload, told apart by the unused `__filler` parameter; the serializer
        /// calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclTailCallFunction(Option<SclPunctuator> dot, Sequence<SclPunctuator> newLines, SclPath1 id, Option<SclTypeArgs> typeArgs, Sequence<SclArgumentExprs> arguments, int __filler)
            : base(0)
        {
            this.Dot = dot;
            this.NewLines = newLines;
            this.Id = id;
            this.TypeArgs = typeArgs;
            this.Arguments = arguments;
        }

        /// <summary>
        /// `MemberValidation` runs in the argument list before the chained constructor, so nothing
        /// is assigned when a required member is null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclTailCallFunction(Option<SclPunctuator> dot, Sequence<SclPunctuator> newLines, SclPath1 id, Option<SclTypeArgs> typeArgs, Sequence<SclArgumentExprs> arguments)
            : this(dot, MemberValidation(newLines, id, arguments) ? newLines : default, id, typeArgs, arguments, 0)
        {
        }

        /// <summary>
        /// Same validation as the constructor above, then the location is passed by reference to
        /// the location-taking constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclTailCallFunction(Option<SclPunctuator> dot, Sequence<SclPunctuator> newLines, SclPath1 id, Option<SclTypeArgs> typeArgs, Sequence<SclArgumentExprs> arguments, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, dot, MemberValidation(newLines, id, arguments) ? newLines : default, id, typeArgs, arguments)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclTailCallFunction(ref LocationInfo locationInfo, Option<SclPunctuator> dot, Sequence<SclPunctuator> newLines, SclPath1 id, Option<SclTypeArgs> typeArgs, Sequence<SclArgumentExprs> arguments)
            : base(ref locationInfo, false)
        {
            this.Dot = dot;
            this.NewLines = newLines;
            this.Id = id;
            this.TypeArgs = typeArgs;
            this.Arguments = arguments;
        }

        [ExcludeFromCodeCoverage]
        protected SclTailCallFunction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node from raw text; all member fields keep their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclTailCallFunction(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location; always passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclTailCallFunction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclTailCallFunction(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.TailCallFunction; } }

        /// <summary>
        /// Order is `Dot`, `NewLines`, `Id`, `TypeArgs`, `Arguments`. `Option` and `Sequence`
        /// members fill the slot themselves, while `Id` goes through `slot.Fill`. Any index outside
        /// 0 to 4 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.Dot.Fill(ref slot);
                case 1: return this.NewLines.Fill(ref slot);
                case 2: return slot.Fill(this.Id);
                case 3: return this.TypeArgs.Fill(ref slot);
                case 4: return this.Arguments.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        /// <summary>
        /// Hides the base class's `Factory` so callers get one typed for this node and its
        /// `Builder`.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SclTailCallFunction, Builder> Factory
        {
            get { return factory ?? (factory = new Factory178()); }
        }

        /// <summary>
        /// `dot` is three-way: null keeps the current dot, true puts in a new `Punctuator.Dot`,
        /// false removes it. A null argument for any other member keeps the current one, so a
        /// member cannot be set to null through this method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclTailCallFunction Copy(bool? dot = null, Sequence<SclPunctuator> newLines = null, SclPath1 id = null, Option<SclTypeArgs>? typeArgs = null, Sequence<SclArgumentExprs> arguments = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = SclEmit.Instance.CreateTailCallFunction(dot != null ? (dot.Value ? new Option<SclPunctuator>(Punctuator.Dot) : Option.Empty) : this.Dot, newLines ?? this.NewLines, id ?? this.Id, typeArgs ?? this.TypeArgs, arguments ?? this.Arguments);
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        /// <summary>
        /// Rebuilds the node with `ctx` applied to every child, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateTailCallFunction(ctx.Apply(this.Dot), ctx.Apply(this.NewLines), ctx.Apply(this.Id), ctx.Apply(this.TypeArgs), ctx.Apply(this.Arguments));
        }

        /// <summary>
        /// Supplies error nodes (from a location or from raw text) and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory178 : Factory<SclTailCallFunction, Builder>
        {
            protected override SclTailCallFunction CreateErrorNode(ref LocationInfo location)
            {
                return new SclTailCallFunction(ref location);
            }

            protected override SclTailCallFunction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclTailCallFunction(text);
            }

            public override SclTailCallFunction.Builder CreateBuilder(SclTailCallFunction node)
            {
                return new SclTailCallFunction.Builder(node);
            }
        }
    }

    #region Serializer

    public partial class SclTailCallFunction
    {
        /// <summary>
        /// Returned as the serializer's `Key`.
        /// </summary>
        private const long uniqueKey = 637927951710806596L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclTailCallFunction>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Optional and sequence members write themselves, while `Id` is written through the
            /// context. The order must stay identical to the reads in `CreateObject`.
            /// </summary>
            protected override void WriteChildren(SclTailCallFunction node, SerializerContext ctx)
            {
                node.Dot.Serialize(ctx);
                node.NewLines.Serialize(ctx);
                ctx.Write(node.Id);
                node.TypeArgs.Serialize(ctx);
                node.Arguments.Serialize(ctx);
            }

            protected override SclTailCallFunction CreateObject(SerializerContext ctx)
            {
                // Reads the members back in write order and uses the unvalidated constructor.
                return new SclTailCallFunction(Option<SclPunctuator>.Read(ctx), Sequence<SclPunctuator>.Read(ctx), (SclPath1)ctx.Read(), Option<SclTypeArgs>.Read(ctx), Sequence<SclArgumentExprs>.Read(ctx), 0);
            }
        }
    }

    #endregion

    #region

    public partial class SclTailCallFunction
    {
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SclTailCallFunction>
        {
            /// <summary>
            /// Null means no change to the dot. `BuildImpl` passes it to `Copy`, where true adds a
            /// dot and false removes one.
            /// </summary>
            private bool? dot;

            private Sequence<SclPunctuator> newLines;

            /// <summary>
            /// Created on demand from `newLines` by `NewLinesBuilder`. When set, its built result
            /// is used in place of `newLines`.
            /// </summary>
            private SequenceBuilder<SclPunctuator> newLinesBuilder;

            private BaseBuilder.Member<SclPath1> id;

            /// <summary>
            /// Holds either a finished type-argument node or a nested builder for one.
            /// </summary>
            private BaseBuilder.Member<SclTypeArgs> typeArgs;

            private Sequence<SclArgumentExprs> arguments;

            private SequenceBuilder<SclArgumentExprs> argumentsBuilder;

            public Builder(SclTailCallFunction origin = null)
                : base(origin)
            {
                // With no origin, every field keeps its default, so `Id` must be assigned before
                // building.
                if (origin != null)
                {
                    // The flag is set only when the origin has a dot, leaving it null otherwise.
                    // Example: an origin without a dot and a `Dot` left untouched gives `Copy(dot:
                    // null)`, which keeps the empty option.
                    if (origin.Dot.HasValue)
                    {
                        this.dot = origin.Dot.HasValue;
                    }
                    this.newLines = origin.NewLines;
                    this.id.Value = origin.Id;
                    if (origin.TypeArgs.HasValue)
                    {
                        this.typeArgs.Value = origin.TypeArgs.Value;
                    }
                    this.arguments = origin.Arguments;
                }
            }

            public override int TypeId { get { return SclConstants.TailCallFunction; } }

            public bool? Dot
            {
                get { return this.dot; }
                // Assigning null later restores "keep the origin's dot" for a copy build.
                set { this.dot = value; SetModified(); }
            }


            /// <summary>
            /// Created on first access from the current `newLines`, so edits made through it
            /// replace the plain sequence at build time.
            /// </summary>
            public SequenceBuilder<SclPunctuator> NewLinesBuilder
            {
                get { return this.newLinesBuilder ?? (this.newLinesBuilder = CreateSequenceBuilder(this.newLines)); }
            }

            public Sequence<SclPunctuator> NewLines
            {
                get { return this.newLines; }
                // Drops any sequence builder so the assigned sequence is the one used at build
                // time.
                set { this.newLines = value; SetModified(); this.newLinesBuilder = null; }
            }

            public SclPath1 Id
            {
                get
                {
                    return this.id.Value;
                }
                set
                {
                    // Null is rejected, so `Id` can be unset only if it was never assigned.
                    this.id.SetValue(value ?? throw new ArgumentNullException("value", "Id value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns the nested builder for `Id` as created by `GetBuilder` with the given
            /// factory; `id` is passed by ref.
            /// </summary>
            public TBuilder GetIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclPath1 where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.id);
            }
            public void SetIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclPath1
            { 
                this.id.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda gives the proxy direct access to this builder's `id` field.
            /// </summary>
            public MemberProxy<SclPath1> GetIdSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.id);
            }

            public SclTypeArgs TypeArgs
            {
                get
                {
                    return this.typeArgs.Value;
                }
                set
                {
                    // Unlike `Id`, null is accepted here, since type arguments are optional.
                    this.typeArgs.SetValue(value, this);
                }
            }

            public TBuilder GetTypeArgsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclTypeArgs where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.typeArgs);
            }

            public SclTypeArgs.Builder GetTypeArgsBuilder()
            {
                // Uses the default `SclTypeArgs` factory.
                return this.GetTypeArgsBuilder(SclTypeArgs.Factory);
            }

            public void SetTypeArgsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclTypeArgs
            { 
                this.typeArgs.SetBuilder(builder, this);
            }

            public MemberProxy<SclTypeArgs> GetTypeArgsSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.typeArgs);
            }


            public SequenceBuilder<SclArgumentExprs> ArgumentsBuilder
            {
                // Built lazily from `arguments` on first access, like `NewLinesBuilder`.
                get { return this.argumentsBuilder ?? (this.argumentsBuilder = CreateSequenceBuilder(this.arguments)); }
            }

            public Sequence<SclArgumentExprs> Arguments
            {
                get { return this.arguments; }
                // Clears any sequence builder so the assigned sequence is what gets built.
                set { this.arguments = value; SetModified(); this.argumentsBuilder = null; }
            }

            /// <summary>
            /// For each sequence and for the type arguments, a nested builder's result takes
            /// precedence over the stored value. With an origin the result is a tracked copy of it.
            /// </summary>
            protected override SclTailCallFunction BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(dot: this.dot, newLines: this.newLinesBuilder?.Build() ?? newLines, id: this.id.GetValue(), typeArgs: typeArgs.Builder?.Build() ?? typeArgs.Value, arguments: this.argumentsBuilder?.Build() ?? arguments, trackerTokenSource: CopyTrackerToken);
                }

                try
                {
                    // Without an origin, `SclEmit` receives every member plus the comments; `Id`
                    // is passed first and positionally.
                    return SclEmit.Instance.TailCallFunction(this.id.GetValue(),dot: this.dot, newLines: this.newLinesBuilder?.Build() ?? newLines, typeArgs: typeArgs.Builder?.Build() ?? typeArgs.Value, arguments: this.argumentsBuilder?.Build() ?? arguments,  Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Converts an `ArgumentNullException` from a missing member into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    #endregion
}
