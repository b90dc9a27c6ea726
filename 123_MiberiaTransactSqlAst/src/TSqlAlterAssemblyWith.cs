// Added: the first commit uses this node class (TSqlAlterAssembly, TSqlEmit, the delegate provider, the
// matchers, the parser and the language setup take it; TSqlConstants holds its kind) but does not hold it;
// written from its callers, in the form of the other node classes (TSqlAlterAssemblyDropFile).
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// The WITH clause of ALTER ASSEMBLY: WITH assembly_option [ ,...n ] (PERMISSION_SET, VISIBILITY,
    /// UNCHECKED DATA).
    /// </summary>
    public class TSqlAlterAssemblyWith : TSqlCompound
    {
        /// <summary>
        /// The WITH keyword token. The builder never sets it: a copy reuses this node's token, and
        /// a fresh build passes only the options and comments to TSqlEmit.
        /// </summary>
        public readonly SqlKeyword With;
        /// <summary>
        /// Assembly options separated by SqlComma tokens. Only null is rejected, so an empty
        /// sequence passes validation.
        /// </summary>
        public readonly Sequence<ITSqlAssemblyOption, SqlComma> Options;
        public const string NodeName = "AlterAssemblyWith";
        /// <summary>
        /// The static constructor copies this from TSqlLanguageServices.InitToken, and every
        /// instance constructor reads it, so language services are initialized before any node of
        /// this kind exists.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// The nested Serializer reports this key so stored data maps back to this type. It must
        /// stay unique among exported serializers and must not change, or saved nodes stop loading
        /// as this type.
        /// </summary>
        private const long uniqueKey = 639311132972085231L;

        /// <summary>
        /// MemberValidation runs inside the argument because a constructor initializer takes only
        /// expressions. It throws or returns true, so with always passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAlterAssemblyWith(SqlKeyword with, Sequence<ITSqlAssemblyOption, SqlComma> options)
            : this(MemberValidation(with, options) ? with : null, options, 0)
        {
        }

        /// <summary>
        /// With is checked before Options, and only the first null member is named. For example, if
        /// both are null, the exception names "With".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword with, Sequence<ITSqlAssemblyOption, SqlComma> options)
        {
            string nullMemberName =
                with == null ? "With" :
                options == null ? "Options" :
                null;
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, "TSqlAlterAssemblyWith must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// This constructor skips validation. The int parameter only separates it from the internal
        /// two-argument overload, and the serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterAssemblyWith(SqlKeyword with, Sequence<ITSqlAssemblyOption, SqlComma> options, int __filler)
            : base(0)
        {
            _ = InitToken;
            With = with;
            Options = options;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlAlterAssemblyWith(SqlKeyword with, Sequence<ITSqlAssemblyOption, SqlComma> options, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(with, options) ? with : null, options)
        {
        }

        /// <summary>
        /// Passing false to the base marks this located node as not being an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterAssemblyWith(ref LocationInfo locationInfo, SqlKeyword with, Sequence<ITSqlAssemblyOption, SqlComma> options)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            With = with;
            Options = options;
        }

        /// <summary>
        /// Error and location-only constructors leave With and Options null; NodeFactory uses the
        /// text and location forms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterAssemblyWith(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal TSqlAlterAssemblyWith(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal TSqlAlterAssemblyWith(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected TSqlAlterAssemblyWith(PlainAtom node) : base(node) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.AlterAssemblyWith;

        /// <summary>
        /// With is slot 0. For slot 1, the options sequence fills the slot itself, separators
        /// included, and its return value is passed on.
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

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlAlterAssemblyWith, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>WITH is always carried over; a null list keeps the current options.</summary>
        [ExcludeFromCodeCoverage]
        public TSqlAlterAssemblyWith Copy(Sequence<ITSqlAssemblyOption, SqlComma> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // This always creates a new node through TSqlEmit, even when nothing changes.
            var result = TSqlEmit.Instance.CreateAlterAssemblyWith(With, options ?? Options);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both the keyword and the whole options sequence go through the replacer context
            // before a new node is built from them.
            return TSqlEmit.Instance.CreateAlterAssemblyWith(ctx.Apply(With), ctx.Apply(Options));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        /// <summary>
        /// Because the static constructor is explicit, it runs before any instance is created or
        /// any static member is used.
        /// </summary>
        static TSqlAlterAssemblyWith()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlAlterAssemblyWith, Builder>
        {
            protected override TSqlAlterAssemblyWith CreateErrorNode(ref LocationInfo location) => new TSqlAlterAssemblyWith(ref location);

            protected override TSqlAlterAssemblyWith CreateErrorNode(Sequence<PlainAtom> text) => new TSqlAlterAssemblyWith(text);

            public override Builder CreateBuilder(TSqlAlterAssemblyWith node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlAlterAssemblyWith>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The sequence writes itself after the keyword, and CreateObject reads it back with
            /// Sequence.Read in the same order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(TSqlAlterAssemblyWith node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                node.Options.Serialize(ctx);
            }

            protected override TSqlAlterAssemblyWith CreateObject(SerializerContext ctx)
            {
                // This uses the non-validating constructor, so stored nodes are rebuilt without
                // the null check.
                return new TSqlAlterAssemblyWith((SqlKeyword)ctx.Read(), Sequence<ITSqlAssemblyOption, SqlComma>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlAlterAssemblyWith>
        {
            private Sequence<ITSqlAssemblyOption, SqlComma> options;
            /// <summary>
            /// This is created only when OptionsBuilder is first accessed. When present, its built
            /// result replaces the options field in BuildImpl.
            /// </summary>
            private SequenceBuilder<ITSqlAssemblyOption, SqlComma> optionsBuilder;

            public Builder(TSqlAlterAssemblyWith origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only the options are taken from the origin. With stays with the origin and
                    // is reused by the copy.
                    options = origin.Options;
                }
            }

            public override int TypeId => TSqlConstants.AlterAssemblyWith;

            /// <summary>
            /// This is created from the options held at first access. Later edits go through this
            /// builder, not the options field.
            /// </summary>
            public SequenceBuilder<ITSqlAssemblyOption, SqlComma> OptionsBuilder
                => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));

            public Sequence<ITSqlAssemblyOption, SqlComma> Options
            {
                get => options;
                set
                {
                    options = value;
                    SetModified();
                    // Discarding the sequence builder means edits made through an earlier
                    // OptionsBuilder are dropped, and the new list is used as given.
                    optionsBuilder = null;
                }
            }

            /// <summary>
            /// Options come from the sequence builder if one exists, otherwise from the field. For
            /// example, with an origin of [A, B] and no edits, Copy receives the same list. If
            /// Options was set to null, Copy receives null and keeps the origin's options.
            /// </summary>
            protected override TSqlAlterAssemblyWith BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(optionsBuilder?.Build() ?? options, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the options and the builder's comments go to TSqlEmit. An
                    // ArgumentNullException, such as one from unset options, is rethrown below as
                    // the exception GetMissingMemberException returns.
                    return TSqlEmit.Instance.AlterAssemblyWith(optionsBuilder?.Build() ?? options, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
