/*
 * Represents an ISqlAlterLoginBody made of a keyword in With followed by a comma-separated
 * sequence of ISqlSetOption items in SetOption. The validating constructors check With first and
 * then SetOption. The protected constructors, used by deserialization and error recovery, store
 * whatever they are given. Both children are exposed through two slots and are written by the
 * exported serializer in the order With then SetOption, which is also the order they are read
 * back. Copy, Replace and the Builder produce new nodes through TSqlEmit.Instance, but Copy and
 * the Builder can change only the sequence.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// WithAlterLoginOption.
    /// </summary>
    public class TSqlWithAlterLoginOption
    : Miberia.AnsiSql.AST.SqlCompound, Miberia.AnsiSql.AST.ISqlAlterLoginBody
    {
        /// <summary>
        /// Keyword child in slot 0; Copy and the Builder always carry it over from the existing
        /// node.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword With;
        /// <summary>
        /// Comma-separated option list in slot 1; GetSlot lets the sequence fill the slot itself.
        /// </summary>
        public readonly Sequence<Miberia.AnsiSql.AST.ISqlSetOption, Miberia.AnsiSql.AST.SqlComma> SetOption;

        public const string NodeName = "WithAlterLoginOption";

        /// <summary>
        /// Creates a new TSqlWithAlterLoginOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlWithAlterLoginOption(
        Miberia.AnsiSql.AST.SqlKeyword with, 
        Sequence<Miberia.AnsiSql.AST.ISqlSetOption, Miberia.AnsiSql.AST.SqlComma> setOption)
        : this(MemberValidation(with, setOption) ? with : null, setOption, 0)
        {
        }

        /// <summary>
        /// Reports the first null member: if both are null, the exception names "With" because it
        /// is checked before "SetOption". Returning true lets the constructor initializers call it
        /// inline, where the conditional always passes with on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation( 
        Miberia.AnsiSql.AST.SqlKeyword with,
        Sequence<Miberia.AnsiSql.AST.ISqlSetOption, Miberia.AnsiSql.AST.SqlComma> setOption)
        {
            string __validationName;
            if (with == null) __validationName = "With";
            else if (setOption == null) __validationName = "SetOption";
            else __validationName = null;
            if (__validationName != null)
            {
                throw new ArgumentNullException(__validationName, "TSqlWithAlterLoginOption must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Creates a new TSqlWithAlterLoginOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithAlterLoginOption(
        Miberia.AnsiSql.AST.SqlKeyword with, 
        Sequence<Miberia.AnsiSql.AST.ISqlSetOption, Miberia.AnsiSql.AST.SqlComma> setOption, int __filler)
        : base(0)
        {
            // Discarded read of the static InitToken; every constructor of this type opens with
            // the same line.
            _ = InitToken;
            With = with;
            // Reached from the validating constructor and directly from the serializer's
            // CreateObject, so no null check happens here; the unused int only separates the
            // overload.
            SetOption = setOption;
        }

        /// <summary>
        /// Creates a new TSqlWithAlterLoginOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlWithAlterLoginOption(
        Miberia.AnsiSql.AST.SqlKeyword with, 
        Sequence<Miberia.AnsiSql.AST.ISqlSetOption, Miberia.AnsiSql.AST.SqlComma> setOption, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(with, setOption) ? with : null, setOption)
        {
        }

        /// <summary>
        /// Stores both children with isError false; the internal location constructor calls it only
        /// after validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithAlterLoginOption(ref LocationInfo locationInfo,
        Miberia.AnsiSql.AST.SqlKeyword with, Sequence<Miberia.AnsiSql.AST.ISqlSetOption, Miberia.AnsiSql.AST.SqlComma> setOption)
        : base(ref locationInfo, false)
        {
            _ = InitToken;
            With = with;
            SetOption = setOption;
        }

        /// <summary>
        /// This and the following constructors leave both children null. The location-only one
        /// passes isError true, while the text and PlainAtom ones hand their input to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithAlterLoginOption(ref LocationInfo locationInfo, bool isError) 
        : base(ref locationInfo, isError) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlWithAlterLoginOption(Sequence<PlainAtom> text)
        : base(text) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlWithAlterLoginOption(ref LocationInfo locationInfo) 
        : base(ref locationInfo, true) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlWithAlterLoginOption(PlainAtom node):
        base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.WithAlterLoginOption;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 fills the slot with the keyword. Index 1 delegates to the sequence and
            // returns its result. Any other index throws, in line with SlotCount returning 2.
            if (index == 0)
            {
                return slot.Fill(With);
            }
            if (index == 1)
            {
                return SetOption.Fill(ref slot);
         }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Instance of NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory
        : Factory<TSqlWithAlterLoginOption, Builder>
        {

            protected override TSqlWithAlterLoginOption CreateErrorNode(
            ref LocationInfo location)
            {
                return new TSqlWithAlterLoginOption(ref location);
            }

            protected override TSqlWithAlterLoginOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlWithAlterLoginOption(text);
            }

            /// <summary>
            /// Builders made through the factory start from the given node, so their sequence is
            /// seeded from it.
            /// </summary>
            public override Builder CreateBuilder(TSqlWithAlterLoginOption node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Instance of NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlWithAlterLoginOption, Builder>  Factory
        {
            get
            {
                // Created on first access and kept in the static field for later calls.
                return factory ?? (factory = new NodeFactory());
            }
        }
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723842015086L;

        /// <summary>
        /// Serializer class for TSqlWithAlterLoginOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlWithAlterLoginOption>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TSqlWithAlterLoginOption node, SerializerContext ctx)
            {
                // The order of these writes must match CreateObject, which reads one object for
                // With and then the sequence through Sequence.Read. Swapping them would hand the
                // wrong data to each cast.
                ctx.Write(node.With);
                node.SetOption.Serialize(ctx);
            }

            protected override TSqlWithAlterLoginOption CreateObject(SerializerContext ctx)
            {
                // Goes through the unvalidated constructor, so nulls read from the stream are
                // stored as they are.
                return new TSqlWithAlterLoginOption((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Sequence<Miberia.AnsiSql.AST.ISqlSetOption, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public TSqlWithAlterLoginOption Copy(
        Sequence<Miberia.AnsiSql.AST.ISqlSetOption, Miberia.AnsiSql.AST.SqlComma> setOption = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // With is always taken from this node, and a null setOption keeps the current
            // sequence. The new node is then registered by TrackCopy.
            TSqlWithAlterLoginOption node = TSqlEmit.Instance.CreateWithAlterLoginOption(With, setOption ?? SetOption);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the replacer, the sequence via the typed Apply overload,
            // before a new node is built.
            return TSqlEmit.Instance.CreateWithAlterLoginOption(ctx.Apply(With),
 ctx.Apply<Miberia.AnsiSql.AST.ISqlSetOption, Miberia.AnsiSql.AST.SqlComma>(SetOption)
            );
        }

        /// <summary>
        /// Language services reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                // Every node of this type returns the same shared TSqlLanguageServices instance.
                return TSqlLanguageServices.Instance;
            }
        }

        readonly static Nil InitToken;
        /// <summary>
        /// An explicit static constructor runs before the first instance is created or any static
        /// member is accessed. This means InitToken is copied from TSqlLanguageServices before any
        /// constructor reads it.
        /// </summary>
        static TSqlWithAlterLoginOption()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        /// <summary>
        /// The Builder class for WithAlterLoginOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlWithAlterLoginOption>
        {
            private Sequence<Miberia.AnsiSql.AST.ISqlSetOption, Miberia.AnsiSql.AST.SqlComma> setOption;

            /// <summary>
            /// An origin seeds only the sequence. With is not held by the builder and is taken from
            /// the origin inside Copy.
            /// </summary>
            public Builder(TSqlWithAlterLoginOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    setOption = origin.SetOption;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.WithAlterLoginOption;
                }
            }

            /// <summary>
            /// Holds pending element-level edits; stays null until SetOptionBuilder is first read.
            /// </summary>
            SequenceBuilder<Miberia.AnsiSql.AST.ISqlSetOption, Miberia.AnsiSql.AST.SqlComma> setOptionBuilder;
            public SequenceBuilder<Miberia.AnsiSql.AST.ISqlSetOption, Miberia.AnsiSql.AST.SqlComma> SetOptionBuilder
            {
                get
                {
                    // Created lazily from whatever sequence is current at that moment, which is
                    // why assigning SetOption afterwards has to clear it.
                    return setOptionBuilder ?? (setOptionBuilder = CreateSequenceBuilder(setOption));
                }
            }

            /// <summary>
            /// Atom getter for SetOption.
            /// </summary>
            public Sequence<Miberia.AnsiSql.AST.ISqlSetOption, Miberia.AnsiSql.AST.SqlComma> SetOption
            {
                get
                {
                    return setOption;
                }

                set
                {
                    setOption = value;
                    SetModified();
                    // Dropping the earlier sequence builder makes the newly assigned sequence win
                    // in BuildImpl over edits made through that builder.
                    setOptionBuilder = null;
                }
            }

            protected override TSqlWithAlterLoginOption BuildImpl()
            {
                if (Origin != null) {
                    // A sequence builder, when one exists, takes precedence and its Build result
                    // is used. If that result is null, setOption is used instead, and a null there
                    // lets Copy keep the origin's sequence.
                    return Origin.Copy(
                        (setOptionBuilder?.Build()) ?? setOption,
                    CopyTrackerToken);
                }
                try {
                    // Without an origin, the sequence and the builder's Comments go to the emit
                    // call. Any ArgumentNullException it raises is rethrown through
                    // GetMissingMemberException.
                    return TSqlEmit.Instance.WithAlterLoginOption
                        ((setOptionBuilder?.Build()) ?? setOption,
                        Comments
                  );
                }catch(ArgumentNullException ane) {
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}
