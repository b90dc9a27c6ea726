/*
 * Defines an immutable syntax-tree node made of a WITH keyword followed by a comma-separated
 * sequence of query-logging options, along with its factory, serializer and builder. The internal
 * constructors check that both members are non-null and then hand off to protected constructors
 * that store them. Error-node constructors leave both members unset. Traversal exposes the keyword
 * as slot 0 and the option sequence as slot 1. The builder holds either a replacement sequence or
 * a lazily made sequence builder, and produces a new node through Copy or the emitter.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdBegingQueryLoggingWithOptions : TdCompound
    {
        public readonly SqlKeyword With;
        public readonly Sequence<TdBeginQueryLoggingOption, SqlComma> Options;

        public const string NodeName = "BegingQueryLoggingWithOptions";

        /// <summary>
        /// Returned as the serializer's Key, which ties written data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723623779593L;

        /// <summary>
        /// The validation call in the initializer runs before the protected constructor, so a null
        /// member throws ArgumentNullException before anything is stored. The ternary always yields
        /// `with`, because validation either returns true or throws. The trailing 0 only selects
        /// the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdBegingQueryLoggingWithOptions(SqlKeyword with, Sequence<TdBeginQueryLoggingOption, SqlComma> options) : this(MemberValidation(@with, options) ? @with : null, options, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword with, Sequence<TdBeginQueryLoggingOption, SqlComma> options)
        { 
            string nullProperty = null;
            // With is checked first, so when both members are null the exception names "With".
            if (with == null) nullProperty = "With";
            else if (options == null) nullProperty = "Options";
            if (nullProperty != null) throw new ArgumentNullException(nullProperty, "TdBegingQueryLoggingWithOptions must not contain null members."); 
            return true; 
        }

        /// <summary>
        /// Stores the members without validation; deserialization also creates nodes through this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdBegingQueryLoggingWithOptions(SqlKeyword with, Sequence<TdBeginQueryLoggingOption, SqlComma> options, int __filler) : base(0)
        {
            With = with;
            Options = options;
        }

        /// <summary>
        /// Takes the same validation path as the overload above but keeps the source location, and
        /// passes false for the isError flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdBegingQueryLoggingWithOptions(SqlKeyword with, Sequence<TdBeginQueryLoggingOption, SqlComma> options, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@with, options) ? @with : null, options) { }
        
        [ExcludeFromCodeCoverage]
        protected TdBegingQueryLoggingWithOptions(ref LocationInfo locationInfo, SqlKeyword with, Sequence<TdBeginQueryLoggingOption, SqlComma> options) : base(ref locationInfo, false)
        {
            With = with;
            Options = options;
        }

        /// <summary>
        /// Error-node constructors leave With and Options null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdBegingQueryLoggingWithOptions(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal TdBegingQueryLoggingWithOptions(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal TdBegingQueryLoggingWithOptions(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected TdBegingQueryLoggingWithOptions(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.BegingQueryLoggingWithOptions;

        /// <summary>
        /// Index 0 fills the slot with the keyword and index 1 lets the sequence fill it, matching
        /// SlotCount of 2; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(With);
                case 1:
                    return Options.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        private static NodeFactory factory;

        /// <summary>
        /// The factory is created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdBegingQueryLoggingWithOptions, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null options argument keeps the current sequence and With is always carried over. For
        /// example, Copy() yields a new node with the same two members, and TrackCopy records it as
        /// a copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdBegingQueryLoggingWithOptions Copy(Sequence<TdBeginQueryLoggingOption, SqlComma> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var r = TdEmit.Instance.CreateBegingQueryLoggingWithOptions(With, options ?? Options);
            this.TrackCopy(r, trackerTokenSource);
            return r;
        }

        /// <summary>
        /// Both children go through the context's Apply before the new node is emitted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateBegingQueryLoggingWithOptions(ctx.Apply(With), ctx.Apply(Options));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdBegingQueryLoggingWithOptions, Builder>
        {
            protected override TdBegingQueryLoggingWithOptions CreateErrorNode(ref LocationInfo location) { return new TdBegingQueryLoggingWithOptions(ref location); }
            protected override TdBegingQueryLoggingWithOptions CreateErrorNode(Sequence<PlainAtom> text) { return new TdBegingQueryLoggingWithOptions(text); }
            public override Builder CreateBuilder(TdBegingQueryLoggingWithOptions node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdBegingQueryLoggingWithOptions>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdBegingQueryLoggingWithOptions node, SerializerContext ctx)
            {
                // The keyword is written before the sequence, which is the same order CreateObject
                // reads them back in.
                ctx.Write(node.With);
                node.Options.Serialize(ctx);
            }

            protected override TdBegingQueryLoggingWithOptions CreateObject(SerializerContext ctx)
            {
                // Goes through the unvalidated constructor, so MemberValidation is not applied to
                // the values that were read.
                return new TdBegingQueryLoggingWithOptions((SqlKeyword)ctx.Read(), Sequence<TdBeginQueryLoggingOption, SqlComma>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdBegingQueryLoggingWithOptions>
        {
            /// <summary>
            /// Only Options is copied from the origin; With comes from the origin later, inside
            /// Copy.
            /// </summary>
            public Builder(TdBegingQueryLoggingWithOptions origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.options = origin.Options;
                }
            }

            public override int TypeId => TdConstants.BegingQueryLoggingWithOptions;

            private Sequence<TdBeginQueryLoggingOption, SqlComma> options;
            private SequenceBuilder<TdBeginQueryLoggingOption, SqlComma> optionsBuilder;
            /// <summary>
            /// Created from the current options on first use; once it exists, BuildImpl prefers its
            /// built result over the options field.
            /// </summary>
            public SequenceBuilder<TdBeginQueryLoggingOption, SqlComma> OptionsBuilder => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options)); 

            public Sequence<TdBeginQueryLoggingOption, SqlComma> Options
            {
                get => options;
                set
                {
                    // Dropping the sequence builder makes the newly assigned value the one
                    // BuildImpl uses.
                    options = value;
                    SetModified();
                    optionsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, Copy keeps the origin's With and passes the copy tracker token.
            /// Without one, the emitter builds from options and Comments, and a null member
            /// surfaces as GetMissingMemberException's exception instead of the raw
            /// ArgumentNullException.
            /// </summary>
            protected override TdBegingQueryLoggingWithOptions BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(options: (this.optionsBuilder?.Build()) ?? options, trackerTokenSource: this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.BegingQueryLoggingWithOptions(options: (this.optionsBuilder?.Build()) ?? options, comments: Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
