/*
 * Defines the syntax tree node for the DB2 STRICTNUMERIC import option, which pairs the
 * STRICTNUMERIC keyword with an on/off mode. The nested Builder edits only the mode, while the
 * keyword node is always carried over from the existing node. BuildImpl either copies its origin
 * with the new mode or emits a fresh node through Db2Emit. Slots, Replace and the Serializer all
 * handle the children in the order keyword, then mode.
 */
using System;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Immutable node whose two children are readonly and set only by its constructors.
    /// </summary>
    public class Db2StrictNumericOption : Db2ImportingOption
    {
        /// <summary>
        /// Supplies the error nodes and builders for this type.
        /// </summary>
        new private class NodeFactory : Factory<Db2StrictNumericOption, Builder>
        {
            protected override Db2StrictNumericOption CreateErrorNode(ref LocationInfo location)
            {
                return new Db2StrictNumericOption(ref location);
            }
            protected override Db2StrictNumericOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2StrictNumericOption(text);
            }
            public override Builder CreateBuilder(Db2StrictNumericOption node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Editable state is just the mode enum, because the STRICTNUMERIC keyword carries no
        /// choice.
        /// </summary>
        new public class Builder : CompoundBuilder<Db2StrictNumericOption>
        {
            OnOffModeKeyword mode;

            public Builder(Db2StrictNumericOption origin = null)
                : base(origin)
            {
                // Without an origin, mode keeps the default value of OnOffModeKeyword.
                if (origin != null)
                {
                    // Reads the origin's mode node back as the enum through its Kind.
                    mode = (OnOffModeKeyword)origin.Mode.Kind;
                }
            }

            public override int TypeId
            {
                get
                {
                    return Db2Constants.StrictNumericOption;
                }
            }

            public OnOffModeKeyword Mode
            {
                get
                {
                    return mode;
                }
                set
                {
                    var origin = Origin;
                    mode = value;
                    SetModified();
                }
            }
            /// <summary>
            /// With an origin, mode is passed as a non-null value, so Copy always makes a new mode
            /// node even if the value is unchanged.
            /// </summary>
            protected override Db2StrictNumericOption BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(mode, CopyTrackerToken);
                }
                try
                {
                    // New nodes take the builder's Comments; a null child from the emitter becomes
                    // a missing-member exception.
                    return Db2Emit.Instance.StrictNumericOption(mode, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }

        public readonly Db2Keyword STRICTNUMERIC;
        public readonly Db2OnOffModeKeyword Mode;

        public const string NodeName = "StrictNumericOption";

        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key, and differs from the key of the statement-information
        /// node.
        /// </summary>
        private const long uniqueKey = 639276723740483570L;

        /// <summary>
        /// Validation runs inside the chained constructor call, so null children throw before the
        /// base constructor runs.
        /// </summary>
        internal Db2StrictNumericOption(Db2Keyword sTRICTNUMERIC, Db2OnOffModeKeyword mode)
            : this(MemberValidation(sTRICTNUMERIC, mode) ? sTRICTNUMERIC : null, mode, 0)
        {
        }
        /// <summary>
        /// Checks STRICTNUMERIC first and then Mode, and always returns true when it returns at
        /// all.
        /// </summary>
        static bool MemberValidation(Db2Keyword sTRICTNUMERIC, Db2OnOffModeKeyword mode)
        {
            if (sTRICTNUMERIC == null)
            {
                throw new ArgumentNullException("STRICTNUMERIC", "Db2StrictNumericOption must not contain null members.");
            }
            if (mode == null)
            {
                throw new ArgumentNullException("Mode", "Db2StrictNumericOption must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only selects this overload, which stores its arguments without
        /// validation; the Serializer relies on it.
        /// </summary>
        protected Db2StrictNumericOption(Db2Keyword sTRICTNUMERIC, Db2OnOffModeKeyword mode, int __filler)
            : base(0)
        {
            STRICTNUMERIC = sTRICTNUMERIC;
            Mode = mode;
        }

        /// <summary>
        /// Validating constructor that also records the source location as a node that is not an
        /// error.
        /// </summary>
        internal Db2StrictNumericOption(Db2Keyword sTRICTNUMERIC, Db2OnOffModeKeyword mode, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(sTRICTNUMERIC, mode) ? sTRICTNUMERIC : null, mode)
        {
        }

        protected Db2StrictNumericOption(ref LocationInfo locationInfo, Db2Keyword sTRICTNUMERIC, Db2OnOffModeKeyword mode)
            : base(ref locationInfo, false)
        {
            STRICTNUMERIC = sTRICTNUMERIC;
            Mode = mode;
        }

        protected Db2StrictNumericOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, with both child fields left null.
        /// </summary>
        protected internal Db2StrictNumericOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a source location, always flagged as an error.
        /// </summary>
        protected internal Db2StrictNumericOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        protected Db2StrictNumericOption(PlainAtom node) : base(node)
        {
        }

        protected override int AstType
        {
            get
            {
                return Db2Constants.StrictNumericOption;
            }
        }

        /// <summary>
        /// Index 0 is the keyword and index 1 is the mode, which matches SlotCount of 2 and the
        /// Serializer's order.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(STRICTNUMERIC);
                case 1:
                    return slot.Fill(Mode);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        public static Factory<Db2StrictNumericOption, Builder> Factory
        {
            get
            {
                // The NodeFactory is created on first access and then stored.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null mode keeps the current mode node, while a value is turned into a new node through
        /// Db2Emit. The STRICTNUMERIC keyword is always reused.
        /// </summary>
        new public Db2StrictNumericOption Copy(OnOffModeKeyword? mode = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = Db2Emit.Instance.CreateStrictNumericOption(STRICTNUMERIC,
                                                                  mode == null
                                                                  ? Mode : Db2Emit.Instance.OnOffModeKeyword(mode.Value));
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to both children and emits a new node from the results.
            return Db2Emit.Instance.CreateStrictNumericOption(ctx.Apply(STRICTNUMERIC),
                                                              ctx.Apply(Mode));
        }

        /// <summary>
        /// Exported through MEF so that serialization can find it as an ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        new internal class Serializer : CompoundSerializer<Db2StrictNumericOption>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// Writes the keyword and then the mode, which CreateObject reads back in the same
            /// order.
            /// </summary>
            protected override void WriteChildren(Db2StrictNumericOption node, SerializerContext ctx)
            {
                ctx.Write(node.STRICTNUMERIC);
                ctx.Write(node.Mode);
            }
            protected override Db2StrictNumericOption CreateObject(SerializerContext ctx)
            {
                // Calls the unvalidated constructor with the values read back.
                return new Db2StrictNumericOption((Db2Keyword)ctx.Read(), (Db2OnOffModeKeyword)ctx.Read(), 0);
            }
        }
    }
}
