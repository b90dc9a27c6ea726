/*
 * Represents a query-capture WITH clause as a syntax-tree node holding a WITH keyword and a
 * comma-separated sequence of options. Validating constructors reject a null keyword or sequence,
 * while the filler-argument constructor used by deserialization stores them unchecked. GetSlot
 * exposes the keyword and lets the sequence fill slot 1 itself. Copy, Replace and the Builder
 * produce new nodes through TdEmit.Instance; the Builder keeps either a whole sequence or a lazily
 * created sequence builder, and BuildImpl prefers the latter.
 */
using System;
using System.CodeDom.Compiler;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Both members are readonly; changes go through Copy, Replace or Builder, each yielding a new
    /// node.
    /// </summary>
    public class TdQueryCaptureWith : TdCompound
    {
        public readonly Miberia.AnsiSql.AST.SqlKeyword With;
        /// <summary>
        /// Slot 1; options alternate with comma separators, and the sequence fills its own slot and
        /// serializes itself.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<TdQueryCaptureWithOption, SqlComma> Options;

        public const string NodeName = "QueryCaptureWith";

        /// <summary>
        /// Created on the first read of Factory, then reused.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key to tag the serialized form of this node type.
        /// </summary>
        private const long uniqueKey = 639276723623798806L;

        /// <summary>
        /// MemberValidation returns true or throws, so with is always forwarded unchanged once the
        /// check passes inside the initializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdQueryCaptureWith(Miberia.AnsiSql.AST.SqlKeyword with, Zenletia.Common.AST.Sequence<TdQueryCaptureWithOption, SqlComma> options) : 
                this(MemberValidation(with, options) ? with : null, options, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword with, Zenletia.Common.AST.Sequence<TdQueryCaptureWithOption, SqlComma> options)
        {
            // With both arguments null the exception names "With"; with only options null it names
            // "Options".
            string text = (with == null) ? "With" : (options == null) ? "Options" : null;
            if (text != null)
            {
                throw new ArgumentNullException(text, "TdQueryCaptureWith must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// No null check here; the int argument only picks this overload, and
        /// Serializer.CreateObject passes 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdQueryCaptureWith(Miberia.AnsiSql.AST.SqlKeyword with, 
                Zenletia.Common.AST.Sequence<TdQueryCaptureWithOption, SqlComma> options, int __filler) : 
                base(0)
        {
            With = with;
            Options = options;
        }

        /// <summary>
        /// Validates, then records the location with isError false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdQueryCaptureWith(Miberia.AnsiSql.AST.SqlKeyword with, 
                Zenletia.Common.AST.Sequence<TdQueryCaptureWithOption, SqlComma> options,
                ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(with, options) ? with : null, options)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdQueryCaptureWith(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword with, 
                Zenletia.Common.AST.Sequence<TdQueryCaptureWithOption, SqlComma> options) : 
                base(ref locationInfo, false)
        {
            With = with;
            Options = options;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdQueryCaptureWith(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdQueryCaptureWith(Zenletia.Common.AST.Sequence<PlainAtom> text) : 
                base(text)
        {
        }

        /// <summary>
        /// Error node: passes isError true and leaves both members unset, so Options is null on
        /// such nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdQueryCaptureWith(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdQueryCaptureWith(PlainAtom node) : 
                base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get => TdConstants.QueryCaptureWith; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(With);
            }
            if (index == 1)
            {
                // The sequence fills the slot itself instead of going through slot.Fill, unlike
                // the keyword at index 0.
                return this.Options.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 2; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdQueryCaptureWith, Builder> Factory
        {
            get
            {
                if (factory == null)
                {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }

        /// <summary>
        /// Passing null keeps the current options, so Copy() duplicates the node; the sequence can
        /// be replaced but not cleared this way. The copy is passed to TrackCopy with the token
        /// source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdQueryCaptureWith Copy(Zenletia.Common.AST.Sequence<TdQueryCaptureWithOption, SqlComma> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdQueryCaptureWith tdQueryCaptureWith = TdEmit.Instance.CreateQueryCaptureWith(With, options ?? Options);
            this.TrackCopy(tdQueryCaptureWith, trackerTokenSource);
            return tdQueryCaptureWith;
        }

        /// <summary>
        /// Applies the context to keyword and sequence separately and rebuilds through
        /// TdEmit.Instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateQueryCaptureWith(ctx.Apply(With), ctx.Apply(Options));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdQueryCaptureWith, Builder>
        {
            protected override TdQueryCaptureWith CreateErrorNode(ref LocationInfo location)
            {
                return new TdQueryCaptureWith(ref location);
            }

            protected override TdQueryCaptureWith CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new TdQueryCaptureWith(text);
            }

            public override Builder CreateBuilder(TdQueryCaptureWith node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Describes how to serialize and deserialize a node of this type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdQueryCaptureWith>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TdQueryCaptureWith node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                // The sequence writes itself after the keyword; CreateObject reads in the same
                // order using Sequence.Read.
                node.Options.Serialize(ctx);
            }

            protected override TdQueryCaptureWith CreateObject(SerializerContext ctx)
            {
                // Uses the unchecked constructor, so nulls read back are not rejected.
                return new TdQueryCaptureWith((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Zenletia.Common.AST.Sequence<TdQueryCaptureWithOption, SqlComma>.Read(ctx), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdQueryCaptureWith>
        {
            /// <summary>
            /// Whole sequence, either taken from the origin or assigned through Options.
            /// </summary>
            private Zenletia.Common.AST.Sequence<TdQueryCaptureWithOption, SqlComma> options;
            /// <summary>
            /// Editable view of the options, created lazily; when present, BuildImpl builds from it
            /// and ignores options.
            /// </summary>
            private SequenceBuilder<TdQueryCaptureWithOption, SqlComma> optionsBuilder;

            public Builder(TdQueryCaptureWith origin = null) : 
                    base(origin)
            {
                if (origin != null)
                {
                    options = origin.Options;
                }
            }

            public override int TypeId { get => TdConstants.QueryCaptureWith; }

            public SequenceBuilder<TdQueryCaptureWithOption, SqlComma> OptionsBuilder
            {
                get
                {
                    // Seeds the sequence builder from the current options on first access and
                    // reuses it afterwards.
                    return this.optionsBuilder ?? (this.optionsBuilder = this.CreateSequenceBuilder(this.options));
                }
            }

            public Zenletia.Common.AST.Sequence<TdQueryCaptureWithOption, SqlComma> Options
            {
                get
                {
                    return options;
                }
                // Drops any sequence builder so the assigned sequence is what BuildImpl uses, and
                // marks the builder modified.
                set
                {
                    this.options = value;
                    this.SetModified();
                    this.optionsBuilder = null;
                }
            }

            /// <summary>
            /// Prefers the sequence builder's result and falls back to options, so once
            /// OptionsBuilder has been read its built sequence wins. With an origin, copies it and
            /// keeps its With keyword; otherwise creates a node from the options and comments,
            /// turning an ArgumentNullException into the builder's missing-member exception.
            /// </summary>
            protected override TdQueryCaptureWith BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(optionsBuilder?.Build() ?? options, this.CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.QueryCaptureWith(optionsBuilder?.Build() ?? options, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
