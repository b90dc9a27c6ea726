/*
 * Defines two DB2 importing-option syntax nodes: one pairs the CRINSTRING keyword with a
 * Db2OnOffModeKeyword value, the other pairs CTRLCHARS with such a value. Both follow the same
 * pattern. Validating constructors reject null members, error constructors hold a location or raw
 * text, GetSlot exposes the keyword and then the value, and a serializer writes and reads those
 * two children in that order. Copy and Replace build new nodes through Db2Emit.Instance. Each
 * nested Builder stores the mode as an OnOffModeKeyword enum value and turns it back into a
 * keyword node when built.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.DB2.Sql.Ast {
    /// <summary>
    /// Option node with two required children: the CRINSTRING keyword and its mode keyword.
    /// </summary>
    public class Db2CrInStringOption : Db2ImportingOption {
        public readonly Db2Keyword CRINSTRING;
        public readonly Db2OnOffModeKeyword Value;
        public const string NodeName = "CrInStringOption";
        /// <summary>
        /// MemberValidation throws or returns true, so the ternary only forces the check to run
        /// before chaining, and cRINSTRING is always forwarded.
        /// </summary>
        internal Db2CrInStringOption(Db2Keyword cRINSTRING, Db2OnOffModeKeyword value)
            : this((MemberValidation(cRINSTRING, value)) ? cRINSTRING : null, value, 0) {
        }
        /// <summary>
        /// CRINSTRING is checked before Value, so when both are null the exception names
        /// CRINSTRING.
        /// </summary>
        static bool MemberValidation(Db2Keyword cRINSTRING, Db2OnOffModeKeyword value) {
            string nullArg = cRINSTRING is null ? nameof(CRINSTRING) : value is null ? nameof(Value) : null;
            if((nullArg) != null) {
                throw new ArgumentNullException(nullArg, "Db2CrInStringOption must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Assigns without validation. The int parameter only separates this overload from the
        /// others, and Serializer.CreateObject calls it with 0.
        /// </summary>
        protected Db2CrInStringOption(Db2Keyword cRINSTRING, Db2OnOffModeKeyword value, int __filler)
            : base(0) {
            CRINSTRING = cRINSTRING;
            Value = value;
        }
        internal Db2CrInStringOption(Db2Keyword cRINSTRING, Db2OnOffModeKeyword value, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(cRINSTRING, value)) ? cRINSTRING : null, value) {
        }
        /// <summary>
        /// Reached only after validation. The base class records the location with the error flag
        /// off.
        /// </summary>
        protected Db2CrInStringOption(ref LocationInfo locationInfo, Db2Keyword cRINSTRING, Db2OnOffModeKeyword value)
            : base(ref locationInfo, false) {
            CRINSTRING = cRINSTRING;
            Value = value;
        }
        protected Db2CrInStringOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
        }
        /// <summary>
        /// Error nodes built from raw text or from a bare location leave both members null.
        /// NodeFactory's CreateErrorNode overloads create them.
        /// </summary>
        protected internal Db2CrInStringOption(Sequence<PlainAtom> text)
            : base(text) {
        }
        protected internal Db2CrInStringOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
        }
        protected Db2CrInStringOption(PlainAtom node)
            : base(node) {
        }
        protected override int AstType { get { return Db2Constants.CrInStringOption; } }
        /// <summary>
        /// Slot 0 holds the keyword and slot 1 the mode, matching SlotCount and the serializer's
        /// write order.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot) {
            switch(index) {
                case 0:
                    return slot.Fill(CRINSTRING);
                case 1:
                    return slot.Fill(Value);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        protected override int SlotCount { get { return 2; } }
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        static Factory<Db2CrInStringOption, Builder> factory;
        public static Factory<Db2CrInStringOption, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// A null value keeps the existing Value node. A given enum value is turned into a new
        /// keyword through Db2Emit. The CRINSTRING keyword is always reused, and TrackCopy links
        /// the replacement to this node.
        /// </summary>
        public Db2CrInStringOption Copy(OnOffModeKeyword? value = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            Db2CrInStringOption replacement = Db2Emit.Instance.CreateCrInStringOption(CRINSTRING, value.HasValue ? Db2Emit.Instance.OnOffModeKeyword(value.Value) : Value);
            TrackCopy(replacement, trackerTokenSource);
            return replacement;
        }
        /// <summary>
        /// Rebuilds through Db2Emit with each child passed through ctx.Apply, leaving this node as
        /// it was.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx) {
            return Db2Emit.Instance.CreateCrInStringOption(ctx.Apply(CRINSTRING), ctx.Apply(Value));
        }
        class NodeFactory : Factory<Db2CrInStringOption, Builder> {
            protected override Db2CrInStringOption CreateErrorNode(ref LocationInfo location) {
                return new Db2CrInStringOption(ref location);
            }
            protected override Db2CrInStringOption CreateErrorNode(Sequence<PlainAtom> text) {
                return new Db2CrInStringOption(text);
            }
            public override Builder CreateBuilder(Db2CrInStringOption node) {
                return new Builder(node);
            }
        }
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2CrInStringOption> {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes the keyword first and then the value; CreateObject reads them back in that
            /// order.
            /// </summary>
            protected override void WriteChildren(Db2CrInStringOption node, SerializerContext ctx) {
                ctx.Write(node.CRINSTRING);
                ctx.Write(node.Value);
            }
            protected override Db2CrInStringOption CreateObject(SerializerContext ctx) {
                // Goes through the filler constructor, so null children read from the stream are
                // not rejected here.
                return new Db2CrInStringOption((Db2Keyword)ctx.Read(), (Db2OnOffModeKeyword)ctx.Read(), 0);
            }
        }
        public class Builder : CompoundBuilder<Db2CrInStringOption> {
            /// <summary>
            /// Holds the mode as an enum rather than as a node. A builder created without an origin
            /// starts at the enum's default value.
            /// </summary>
            OnOffModeKeyword value;
            public Builder(Db2CrInStringOption origin = null)
                : base(origin) {
                if(origin is object) {
                    // Recovers the enum from the origin's mode keyword by casting its Kind.
                    this.value = (OnOffModeKeyword)origin.Value.Kind;
                }
            }
            public override int TypeId => Db2Constants.CrInStringOption;
            public OnOffModeKeyword Value {
                get {
                    return value;
                }
                set {
                    var _ = Origin;
                    this.value = value;
                    SetModified();
                }
            }
            /// <summary>
            /// value reaches Copy as a non-null OnOffModeKeyword?, so an origin-based build always
            /// creates a new mode keyword, even when nothing changed. Without an origin, a
            /// null-member failure from Db2Emit is rethrown as a missing-member exception.
            /// </summary>
            protected override Db2CrInStringOption BuildImpl() {
                if(Origin is object) {
                    return Origin.Copy(value, CopyTrackerToken);
                }
                try {
                    return Db2Emit.Instance.CrInStringOption(value, Comments);
                } catch(ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        const long uniqueKey = 639276723740335890L;
    }
    /// <summary>
    /// Same shape as Db2CrInStringOption, with CTRLCHARS as the keyword child.
    /// </summary>
    public class Db2CtrlCharsOption : Db2ImportingOption {
        public readonly Db2Keyword CTRLCHARS;
        public readonly Db2OnOffModeKeyword Value;
        public const string NodeName = "CtrlCharsOption";
        /// <summary>
        /// The ternary only makes MemberValidation run first. It returns true or throws, so
        /// cTRLCHARS passes through unchanged.
        /// </summary>
        internal Db2CtrlCharsOption(Db2Keyword cTRLCHARS, Db2OnOffModeKeyword value)
            : this((MemberValidation(cTRLCHARS, value)) ? cTRLCHARS : null, value, 0) {
        }
        /// <summary>
        /// CTRLCHARS is checked before Value, and the first null found in that order is the one
        /// named.
        /// </summary>
        static bool MemberValidation(Db2Keyword cTRLCHARS, Db2OnOffModeKeyword value) {
            string nullArg = cTRLCHARS is null ? nameof(CTRLCHARS) : value is null ? nameof(Value) : null;
            if((nullArg) != null) {
                throw new ArgumentNullException(nullArg, "Db2CtrlCharsOption must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Skips validation. Serializer.CreateObject calls it with 0.
        /// </summary>
        protected Db2CtrlCharsOption(Db2Keyword cTRLCHARS, Db2OnOffModeKeyword value, int __filler)
            : base(0) {
            CTRLCHARS = cTRLCHARS;
            Value = value;
        }
        internal Db2CtrlCharsOption(Db2Keyword cTRLCHARS, Db2OnOffModeKeyword value, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(cTRLCHARS, value)) ? cTRLCHARS : null, value) {
        }
        protected Db2CtrlCharsOption(ref LocationInfo locationInfo, Db2Keyword cTRLCHARS, Db2OnOffModeKeyword value)
            : base(ref locationInfo, false) {
            CTRLCHARS = cTRLCHARS;
            Value = value;
        }
        protected Db2CtrlCharsOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
        }
        /// <summary>
        /// Error-node constructors used by NodeFactory. Both members stay null.
        /// </summary>
        protected internal Db2CtrlCharsOption(Sequence<PlainAtom> text)
            : base(text) {
        }
        protected internal Db2CtrlCharsOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
        }
        protected Db2CtrlCharsOption(PlainAtom node)
            : base(node) {
        }
        protected override int AstType { get { return Db2Constants.CtrlCharsOption; } }
        /// <summary>
        /// Keyword at index 0, mode at index 1. Any other index throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot) {
            switch(index) {
                case 0:
                    return slot.Fill(CTRLCHARS);
                case 1:
                    return slot.Fill(Value);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        protected override int SlotCount { get { return 2; } }
        static Factory<Db2CtrlCharsOption, Builder> factory;
        public static Factory<Db2CtrlCharsOption, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// Null keeps Value; otherwise Db2Emit makes a keyword from the enum. The result is tracked
        /// as a copy of this node.
        /// </summary>
        public Db2CtrlCharsOption Copy(OnOffModeKeyword? value = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            Db2CtrlCharsOption replacement = Db2Emit.Instance.CreateCtrlCharsOption(CTRLCHARS, value.HasValue ? Db2Emit.Instance.OnOffModeKeyword(value.Value) : Value);
            TrackCopy(replacement, trackerTokenSource);
            return replacement;
        }
        /// <summary>
        /// Each child goes through ctx.Apply and a new node is emitted, so this one is not
        /// modified.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx) {
            return Db2Emit.Instance.CreateCtrlCharsOption(ctx.Apply(CTRLCHARS), ctx.Apply(Value));
        }
        class NodeFactory : Factory<Db2CtrlCharsOption, Builder> {
            protected override Db2CtrlCharsOption CreateErrorNode(ref LocationInfo location) {
                return new Db2CtrlCharsOption(ref location);
            }
            protected override Db2CtrlCharsOption CreateErrorNode(Sequence<PlainAtom> text) {
                return new Db2CtrlCharsOption(text);
            }
            public override Builder CreateBuilder(Db2CtrlCharsOption node) {
                return new Builder(node);
            }
        }
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2CtrlCharsOption> {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The order here must match the casts in CreateObject: keyword first, then mode.
            /// </summary>
            protected override void WriteChildren(Db2CtrlCharsOption node, SerializerContext ctx) {
                ctx.Write(node.CTRLCHARS);
                ctx.Write(node.Value);
            }
            protected override Db2CtrlCharsOption CreateObject(SerializerContext ctx) {
                return new Db2CtrlCharsOption((Db2Keyword)ctx.Read(), (Db2OnOffModeKeyword)ctx.Read(), 0);
            }
        }
        public class Builder : CompoundBuilder<Db2CtrlCharsOption> {
            /// <summary>
            /// Enum form of the mode, read from the origin's Kind in the constructor.
            /// </summary>
            OnOffModeKeyword value;
            public Builder(Db2CtrlCharsOption origin = null)
                : base(origin) {
                if(origin is object) {
                    this.value = (OnOffModeKeyword)origin.Value.Kind;
                }
            }
            public override int TypeId => Db2Constants.CtrlCharsOption;
            public OnOffModeKeyword Value {
                get {
                    return value;
                }
                set {
                    var _ = Origin;
                    this.value = value;
                    SetModified();
                }
            }
            /// <summary>
            /// Copy always receives a value here, so an origin-based build always replaces the mode
            /// keyword. Builds without an origin map ArgumentNullException to a missing-member
            /// error.
            /// </summary>
            protected override Db2CtrlCharsOption BuildImpl() {
                if(Origin is object) {
                    return Origin.Copy(value, CopyTrackerToken);
                }
                try {
                    return Db2Emit.Instance.CtrlCharsOption(value, Comments);
                } catch(ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        const long uniqueKey = 639276723740337783L;
    }
}
