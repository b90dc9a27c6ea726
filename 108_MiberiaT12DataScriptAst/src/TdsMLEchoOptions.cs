/*
 * Models an echo-options node made of an optional WITH keyword, a required ECHO keyword, and a
 * required choice that holds either a TdsMLToFile or another keyword. The internal constructors
 * validate the two required members and then chain to protected constructors that only store
 * values. Error nodes come from the NodeFactory. GetSlot exposes the three children in declaration
 * order, and the Serializer uses the same order. Copy treats each argument left unset as "keep the
 * current value". The Builder can start from an origin node or from scratch. It stores With as a
 * flag and ToFileOrOff either directly or through a lazily created choice builder.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// On validated nodes Echo and ToFileOrOff are required and With is optional. Error nodes leave
    /// all three at their defaults.
    /// </summary>
    public class TdsMLEchoOptions : TdsCompound, IMLoadAst
    {
        public readonly Option<TdsKeyword> With;
        public readonly TdsKeyword Echo;
        /// <summary>
        /// Holds either a TdsMLToFile or a TdsKeyword. Validation only checks that the held Value
        /// is not null.
        /// </summary>
        public readonly Choice<TdsMLToFile, TdsKeyword> ToFileOrOff;
        public const string NodeName = "MLEchoOptions";
        private static TdsMLEchoOptions.NodeFactory factory;
        private const long uniqueKey = 639276723739003462L;

        #region Constructors

        /// <summary>
        /// Checks echo first and then toFileOrOff.Value, and throws for the first null one. For
        /// example, if both are null the exception names "Echo".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdsKeyword echo, 
            Choice<TdsMLToFile, TdsKeyword> toFileOrOff)
        {
            string paramWithError = 
                echo == null ? "Echo" : 
                    toFileOrOff.Value == null ? "ToFileOrOff" : null;

            if (paramWithError != null)
            {
                throw new ArgumentNullException(
                    paramWithError, 
                    "TdsMLEchoOptions must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// MemberValidation runs inside the initializer through the ternary. Because it returns
        /// true or throws, with is passed on unchanged whenever construction goes ahead.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLEchoOptions(Option<TdsKeyword> with, TdsKeyword echo, Choice<TdsMLToFile, TdsKeyword> toFileOrOff) : this(MemberValidation(echo, toFileOrOff) ? with : default, echo, toFileOrOff, 0) { }

        /// <summary>
        /// Same validation as the overload above, but the location goes to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLEchoOptions(Option<TdsKeyword> with, TdsKeyword echo, Choice<TdsMLToFile, TdsKeyword> toFileOrOff, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(echo, toFileOrOff) ? with : default, echo, toFileOrOff) { }

        /// <summary>
        /// Stores the members without checking them. The int parameter only keeps this signature
        /// apart from the validating overload. The Serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLEchoOptions(
            Option<TdsKeyword> with,
            TdsKeyword echo, 
            Choice<TdsMLToFile, TdsKeyword> toFileOrOff,
            int __filler) 
            : base(0)
        {
            this.With = with;
            this.Echo = echo;
            this.ToFileOrOff = toFileOrOff;
        }

        /// <summary>
        /// Stores the members with location info and passes false for the base's isError flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLEchoOptions(
            ref LocationInfo locationInfo, 
            Option<TdsKeyword> with,
            TdsKeyword echo, 
            Choice<TdsMLToFile, TdsKeyword> toFileOrOff) 
            : base (ref locationInfo, false)
        {
            this.With = with;
            this.Echo = echo;
            this.ToFileOrOff = toFileOrOff;
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLEchoOptions(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsMLEchoOptions(
            Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node for the factory; isError is true and every member keeps its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsMLEchoOptions(
            ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLEchoOptions(PlainAtom node) : base(node)
        {
        }

        #endregion

        #region Properties And Methods

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.MLEchoOptions; }
        }

        /// <summary>
        /// With is at index 0, Echo at 1 and ToFileOrOff at 2, which matches SlotCount 3. Index 3
        /// or higher throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(
            int index,
            ref Slot slot)
        {
            if (index == 0)
            { return this.With.Fill(ref slot); }
            if (index == 1)
            { return slot.Fill(Echo); }
            if (index == 2)
            { return this.ToFileOrOff.Fill(ref slot); }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// Gives the shared Factory its error nodes, built from a location or from text, and
        /// Builders seeded from a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsMLEchoOptions, TdsMLEchoOptions.Builder>
        {
            protected override TdsMLEchoOptions CreateErrorNode(
                ref LocationInfo location)
            {
                return new TdsMLEchoOptions(ref location);
            }

            protected override TdsMLEchoOptions CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new TdsMLEchoOptions(text);
            }

            public override TdsMLEchoOptions.Builder CreateBuilder(
                TdsMLEchoOptions node)
            {
                return new TdsMLEchoOptions.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdsMLEchoOptions, TdsMLEchoOptions.Builder> Factory
        {
            get { return factory ?? 
                (factory = new TdsMLEchoOptions.NodeFactory()); }
        }

        /// <summary>
        /// Always keeps Echo. If with is null, With is kept; true sets it to the WITH keyword and
        /// false empties it. A toFileOrOff with Kind 0 keeps the current ToFileOrOff. For example,
        /// Copy(with: false) on a node with WITH returns the same Echo and choice without With.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsMLEchoOptions Copy(
            bool? with = null,
            Choice<TdsMLToFile, TdsKeyword> toFileOrOff = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdsMLEchoOptions result = TdsEmit.Instance.CreateMLEchoOptions(
                with.HasValue ? ((with.Value) ? ((Option<TdsKeyword>)(TdsKeyword)Keyword.With) : (Option<TdsKeyword>)Option.Empty) : With,
                Echo,
                toFileOrOff.Kind != 0 ? toFileOrOff : ToFileOrOff);

            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node with each child mapped through ctx.Apply, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateMLEchoOptions(
                ctx.Apply(With),
                ctx.Apply(Echo),
                ctx.Apply(ToFileOrOff));
        }

        #endregion

        #region

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsMLEchoOptions>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes With, Echo and ToFileOrOff in that order. CreateObject reads them back in the
            /// same sequence, so both must change together.
            /// </summary>
            protected override void WriteChildren(
                TdsMLEchoOptions node, 
                SerializerContext ctx)
            {
                node.With.Serialize(ctx);
                ctx.Write(node.Echo);
                node.ToFileOrOff.Serialize(ctx); 
            }

            protected override TdsMLEchoOptions CreateObject(
                SerializerContext ctx)
            {
                return new TdsMLEchoOptions(
                    Option<TdsKeyword>.Read(ctx),
                    (TdsKeyword)ctx.Read(),
                    Choice<TdsMLToFile, TdsKeyword>.Read(ctx),
                    0);
            }
        }
        #endregion
        
        #region

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsMLEchoOptions>
        {
            /// <summary>
            /// Null means unset, so a build from an origin then keeps the origin's With.
            /// </summary>
            private bool? with;
            private Choice<TdsMLToFile, TdsKeyword> toFileOrOff;
            private ChoiceBuilder<TdsMLToFile, TdsKeyword> toFileOrOffBuilder;

            public Builder(
                TdsMLEchoOptions origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.With.HasValue)
                    {
                        // Only reached when the origin has With, so this stores true. An origin
                        // without With leaves the field null.
                        this.with = origin.With.HasValue;
                    }
                    this.toFileOrOff = origin.ToFileOrOff;
                }
            }

            public override int TypeId
            { 
                get { return TdsConstants.MLEchoOptions; }
            }

            public bool? With
            {
                get { return this.with; }
                set { this.with = value; base.SetModified(); }
            }

            /// <summary>
            /// Created on first access from the current toFileOrOff. Once it exists, BuildImpl
            /// builds it and writes the result back into toFileOrOff before using it.
            /// </summary>
            public ChoiceBuilder<TdsMLToFile, TdsKeyword> ToFileOrOffBuilder
            {
                get { return this.toFileOrOffBuilder ?? 
                    (this.toFileOrOffBuilder = base.CreateChoiceBuilder(this.toFileOrOff)); }
            }

            public Choice<TdsMLToFile, TdsKeyword> ToFileOrOff
            {
                get { return this.toFileOrOff; }
                // The null check applies only when there is no origin. With an origin the value is
                // stored unchecked. Assigning discards any pending choice builder, so the assigned
                // value is what gets built.
                set 
                { 
                    if (this.Origin == null)
                    {
                        if (value.Value == null)
                        {
                            throw new ArgumentNullException(nameof(value), "ToFileOrOff value can't be null.");
                        }
                    }
                    this.toFileOrOff = value; base.SetModified(); 
                    this.toFileOrOffBuilder = null;
                }
            }

            /// <summary>
            /// From an origin, Copy receives the with flag and the resolved choice. From scratch,
            /// TdsEmit.MLEchoOptions takes the choice before with, unlike the constructor order. An
            /// ArgumentNullException is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override TdsMLEchoOptions BuildImpl()
            {
                if (this.Origin != null)
                {     
                    return this.Origin.Copy(with, (this.toFileOrOffBuilder != null) ? (this.toFileOrOff = this.toFileOrOffBuilder.Build()) : this.toFileOrOff, this.CopyTrackerToken);
                }
    
                try
                {
                    return TdsEmit.Instance.MLEchoOptions(
                        (this.toFileOrOffBuilder != null) ? (this.toFileOrOff = this.toFileOrOffBuilder.Build()) : this.toFileOrOff,
                        with,
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
