/*
 * Represents a BTITLE command of the SQL*Plus script grammar as a top-level node. It holds its
 * keyword, a sequence of literal text expressions and a sequence of title options. Internal
 * constructors reject null members before storing them. GetSlot exposes the three members by
 * index, in the order the serializer writes them. Unlike the other members, the Btitle keyword
 * cannot be replaced through Copy or the Builder: Copy always reuses the current keyword, and the
 * Builder has no property for it. A fresh Builder build passes only the two sequences and the
 * builder's comments to OrasEmit.Instance.Btitle.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Atoms = Zenletia.Common.AST;
using Miberia.AnsiSql.AST;using Miberia.Assessment.AssessmentMode.Attributes;
namespace Miberia.Ora.Script.Ast {
    /// <summary>
    /// Tags the class with the SQL*Plus category and the BTITLE grammar element.
    /// </summary>
    [CategoryAttribute(@"SQL*Plus", true, false), GrammarElementAttribute(@"BTITLE", true, false)]
    public class OrasBtitle : OrasScriptTopLevelCommand {
        #region Node Members
        public readonly OrasKeyword Btitle;
        public readonly Sequence<OrasLiteralExpr> Text;
        public readonly Sequence<OrasTitleOption> BtitleOption;
        #endregion
        /// <summary>
        /// Returns a fixed ElementKind value cast from an integer.
        /// </summary>
        public override ElementKind GetElementKind() {
            return (ElementKind)36;
        }
        #region Constructors/Destructor
        /// <summary>
        /// Factory method for OrasBtitle
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasBtitle(Miberia.Ora.Script.Ast.OrasKeyword btitle, Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasLiteralExpr>  text, Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasTitleOption>  btitleOption) : this((MemberValidation(btitle, text, btitleOption) ? btitle : default(Miberia.Ora.Script.Ast.OrasKeyword)), text, btitleOption, 0) {
        }
        /// <summary>
        /// Members are checked in the order Btitle, Text, BtitleOption, and the first null one is
        /// named in the ArgumentNullException. Otherwise it returns true, which lets the keyword
        /// through. An empty sequence is not null and therefore passes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.Ora.Script.Ast.OrasKeyword btitle, Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasLiteralExpr>  text, Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasTitleOption>  btitleOption) {
            string name = (btitle == null ? "Btitle" : (text == null ? "Text" : (btitleOption == null ? "BtitleOption" : null)));
            if (name != null) {
                throw new ArgumentNullException(name, "OrasBtitle must not contain null members.");
            }
            else {
            return true;
            }
        }
        /// <summary>
        /// Constructor for OrasBtitle.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasBtitle(Miberia.Ora.Script.Ast.OrasKeyword btitle, Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasLiteralExpr>  text, Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasTitleOption>  btitleOption, int __filler) : base(0) {
            // Members
            this.Btitle = btitle;
            // This constructor skips validation and gives the base no location; the serializer
            // uses it. The int parameter only separates it from the internal three-argument
            // constructor.
            this.Text = text;
            this.BtitleOption = btitleOption;
        }
        /// <summary>
        /// Factory method for OrasBtitle
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasBtitle(Miberia.Ora.Script.Ast.OrasKeyword btitle, Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasLiteralExpr>  text, Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasTitleOption>  btitleOption, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(btitle, text, btitleOption) ? btitle : default(Miberia.Ora.Script.Ast.OrasKeyword)), text, btitleOption) {
        }
        /// <summary>
        /// Constructor for OrasBtitle.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasBtitle(ref LocationInfo locationInfo, Miberia.Ora.Script.Ast.OrasKeyword btitle, Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasLiteralExpr>  text, Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasTitleOption>  btitleOption) : base(ref locationInfo, false) {
            // Members
            this.Btitle = btitle;
            // Passing isError false marks a regular node, in contrast to the error-recovery
            // constructors below.
            this.Text = text;
            this.BtitleOption = btitleOption;
        }
        /// <summary>
        /// Sets only the location and error flag and leaves all three members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasBtitle(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        /// <summary>
        /// Error recovery constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasBtitle(Sequence<PlainAtom> text) : base(text) {
        }
        /// <summary>
        /// Error recovery constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasBtitle(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        /// <summary>
        /// Node-downconversion constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasBtitle(PlainAtom node) : base(node) {
        }
        #endregion
        #region Node Overrides
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return OrasConstants.Btitle; }
        }
        /// <summary>
        /// Slot 0 is the keyword, 1 the text sequence and 2 the option sequence. The sequences fill
        /// the slot themselves, and any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
            case 0: return slot.Fill(Btitle);
            case 1: return Text.Fill(ref slot);
            case 2: return BtitleOption.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of cases GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 3; }
        }
        #endregion
        #region Builder
        /// <summary>
        /// The factory is created on first access and then cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OrasBtitle, OrasBtitle.Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// Takes no keyword parameter, so every copy carries this node's Btitle. A null sequence
        /// argument keeps the current Text or BtitleOption, while an empty sequence replaces it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OrasBtitle Copy(Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasLiteralExpr>  text = default(Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasLiteralExpr>), Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasTitleOption>  btitleOption = default(Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasTitleOption>), ICopyTrackerTokenSource trackerTokenSource= default(Zenletia.Common.Tools.ICopyTrackerTokenSource)) {
            var n = OrasEmit.Instance.CreateBtitle(this.Btitle, (text ?? this.Text), (btitleOption ?? this.BtitleOption));
            this.TrackCopy(n, trackerTokenSource);
            return n;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Unlike Copy, Replace applies the context to the keyword as well, so a replacer can
            // change all three members.
            return OrasEmit.Instance.CreateBtitle(ctx.Apply(this.Btitle), ctx.Apply(this.Text), ctx.Apply(this.BtitleOption));
        }
        /// <summary>
        /// Supplies error nodes and builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OrasBtitle, OrasBtitle.Builder> {
            protected override OrasBtitle CreateErrorNode(ref LocationInfo location) {
                return new OrasBtitle(ref location);
            }
            protected override OrasBtitle CreateErrorNode(Sequence<PlainAtom> text) {
                return new OrasBtitle(text);
            }
            public override OrasBtitle.Builder CreateBuilder(OrasBtitle node) {
                return new OrasBtitle.Builder(node);
            }
        }
        #endregion
        #region Serialization
        /// <summary>
        /// Export registers this serializer with MEF as an ISerializerDelegate, and Key ties the
        /// data to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OrasBtitle> {
            public override long Key {
                get { return OrasBtitle.uniqueKey; }
            }
            /// <summary>
            /// Write order is keyword, text, options; CreateObject reads in this same order.
            /// </summary>
            protected override void WriteChildren(OrasBtitle node, SerializerContext ctx) {
                ctx.Write(node.Btitle);
                node.Text.Serialize(ctx);
                node.BtitleOption.Serialize(ctx);
            }
            protected override OrasBtitle CreateObject(SerializerContext ctx) {
                // Goes through the filler constructor, so validation is skipped and no location is
                // attached.
                return new OrasBtitle((Miberia.Ora.Script.Ast.OrasKeyword)ctx.Read(), Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasLiteralExpr>.Read(ctx), Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasTitleOption>.Read(ctx), 0);
            }
        }
        #endregion
        #region Node Class
        /// <summary>
        /// Holds only Text and BtitleOption. On a copy the keyword comes from the origin, and it is
        /// not passed on a fresh build.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OrasBtitle> {
            /// <summary>
            /// Copy constructor.
            /// </summary>
            public Builder(OrasBtitle origin = null) : base(origin) {
                // Without an origin both sequences start null and must be supplied for the fresh
                // build.
                if (ReferenceEquals(origin, null)) {
                    return;
                }
                this.text = origin.Text;
                this.btitleOption = origin.BtitleOption;
            }
            public override int TypeId {
                get { return OrasConstants.Btitle; }
            }
            Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasLiteralExpr> text;
            Zenletia.Common.AST.SequenceBuilder<Miberia.Ora.Script.Ast.OrasLiteralExpr> textBuilder;
            public Zenletia.Common.AST.SequenceBuilder<Miberia.Ora.Script.Ast.OrasLiteralExpr> TextBuilder {
                get {
                    // Created on first read from the current text and reused until Text is
                    // assigned again.
                    return this.textBuilder ?? (this.textBuilder = this.CreateSequenceBuilder(this.text));
                }
            }
            public Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasLiteralExpr> Text {
                get {
                    return this.text;
                }
                set {
                    // No null check is made; with an origin a null keeps the origin's Text through
                    // Copy. Clearing textBuilder stops earlier builder edits from overriding this
                    // value.
                    this.text = value;
                    base.SetModified();
                    this.textBuilder = null;
                }
            }
            Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasTitleOption> btitleOption;
            Zenletia.Common.AST.SequenceBuilder<Miberia.Ora.Script.Ast.OrasTitleOption> btitleOptionBuilder;
            public Zenletia.Common.AST.SequenceBuilder<Miberia.Ora.Script.Ast.OrasTitleOption> BtitleOptionBuilder {
                get {
                    return this.btitleOptionBuilder ?? (this.btitleOptionBuilder = this.CreateSequenceBuilder(this.btitleOption));
                }
            }
            public Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasTitleOption> BtitleOption {
                get {
                    return this.btitleOption;
                }
                set {
                    // Same behaviour as the Text setter: no null check, and any option builder
                    // started earlier is discarded.
                    this.btitleOption = value;
                    base.SetModified();
                    this.btitleOptionBuilder = null;
                }
            }
            /// <summary>
            /// Each started sub-builder is built and takes precedence over its stored field. With
            /// an origin the results go to Copy, which keeps the origin value for any null.
            /// </summary>
            protected override OrasBtitle BuildImpl() {
                if (!ReferenceEquals(base.Origin, null)) {
                    return base.Origin.Copy((this.textBuilder == null ? this.text : this.textBuilder.Build()), (this.btitleOptionBuilder == null ? this.btitleOption : this.btitleOptionBuilder.Build()), base.CopyTrackerToken);
                }
                try {
                    // The builder's comments are passed only on this fresh path. An
                    // ArgumentNullException here is turned into the missing-member exception.
                    return OrasEmit.Instance.Btitle((this.textBuilder == null ? this.text : this.textBuilder.Build()), (this.btitleOptionBuilder == null ? this.btitleOption : this.btitleOptionBuilder.Build()), base.Comments);
                }
                catch (ArgumentNullException ex) {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
        #endregion
        /// <summary>
        /// Returned as the serializer Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276724018006530L;
        public const string NodeName = "Btitle";
        /// <summary>
        /// Backing field for the lazily created Factory.
        /// </summary>
        private static NodeFactory factory;
    }
}
