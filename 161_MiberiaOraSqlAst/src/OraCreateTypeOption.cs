/*
 * Models an option node made of an optional Not keyword and a required type-option keyword, with
 * the factory, serializer and builder around it. Only the type option is null-checked. Not is an
 * Option that may be empty, and it is filled, serialized and read through the Option's own methods
 * rather than as a plain child. Copy and the Builder treat Not as a nullable bool, where null
 * keeps the current value, true adds the keyword and false removes it. Every new node is created
 * by OraEmit.Instance.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Ora.Sql.Ast {
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
    public class OraCreateTypeOption : SqlCreateTypeBaseOption {

        /// <summary>
        /// May be empty. GetSlot and the serializer handle it through Option methods rather than as
        /// an ordinary child.
        /// </summary>
        public readonly Option<SqlKeyword> Not;
        public readonly OraCreateTypeOptionKeywords TypeOption;
        public new const string NodeName = "CreateTypeOption";
        /// <summary>
        /// Read and discarded by every constructor, so this static initializer, which reads
        /// OraLanguageServices.InitToken, has run before any instance exists.
        /// </summary>
        private static readonly Nil InitToken = OraLanguageServices.InitToken;
        private static OraCreateTypeOption.NodeFactory factory;

        /// <summary>
        /// Checks only typeOption; an empty Not is valid.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraCreateTypeOptionKeywords typeOption) {
            var template = typeOption == null ? "TypeOption" : null;
            if (template != null) {
                throw new ArgumentNullException(template, "OraCreateTypeOption must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// MemberValidation runs before chaining. Because it either throws or returns true, not is
        /// always passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateTypeOption(Option<SqlKeyword> not, OraCreateTypeOptionKeywords typeOption) : this(MemberValidation(typeOption) ? not : default, typeOption, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraCreateTypeOption(Option<SqlKeyword> not, OraCreateTypeOptionKeywords typeOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(typeOption) ? not : default, typeOption) { }

        /// <summary>
        /// Unchecked constructor used by the serializer; the int only separates its signature from
        /// the others.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateTypeOption(Option<SqlKeyword> not, OraCreateTypeOptionKeywords typeOption, int __filler) : base(0) {
            _ = OraCreateTypeOption.InitToken;
            Not = not;
            TypeOption = typeOption;
        }


        [ExcludeFromCodeCoverage]
        protected OraCreateTypeOption(ref LocationInfo locationInfo, Option<SqlKeyword> not, OraCreateTypeOptionKeywords typeOption) :
            base(ref locationInfo, false) {
            _ = OraCreateTypeOption.InitToken;
            Not = not;
            TypeOption = typeOption;
        }


        /// <summary>
        /// The error and raw-input constructors assign neither Not nor TypeOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateTypeOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = OraCreateTypeOption.InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal OraCreateTypeOption(Sequence<PlainAtom> text) : base(text) { _ = OraCreateTypeOption.InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal OraCreateTypeOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = OraCreateTypeOption.InitToken; }


        [ExcludeFromCodeCoverage]
        protected OraCreateTypeOption(PlainAtom node) : base(node) { _ = OraCreateTypeOption.InitToken; }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.CreateTypeOption;

        /// <summary>
        /// Not fills slot 0 itself, so an empty option can occupy it. Slot 1 is TypeOption, and any
        /// other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) { return Not.Fill(ref slot); }
            if (index == 1) { return slot.Fill(TypeOption); }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        [ExcludeFromCodeCoverage]
        public static new Factory<OraCreateTypeOption, OraCreateTypeOption.Builder> Factory => factory ?? (factory = new OraCreateTypeOption.NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCreateTypeOption, OraCreateTypeOption.Builder> {
            protected override OraCreateTypeOption CreateErrorNode(ref LocationInfo location) { return new OraCreateTypeOption(ref location); }
            protected override OraCreateTypeOption CreateErrorNode(Sequence<PlainAtom> text) { return new OraCreateTypeOption(text); }
            public override OraCreateTypeOption.Builder CreateBuilder(OraCreateTypeOption node) { return new OraCreateTypeOption.Builder(node); }
        }

        /// <summary>
        /// not has three states: null keeps Not, true sets it to the Not keyword, and false empties
        /// it. For example, Copy(false) on a node with NOT yields a node without it, and a null
        /// typeOption keeps TypeOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCreateTypeOption Copy(bool? not = default, OraCreateTypeOptionKeywords typeOption = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var newNode = OraEmit.Instance.CreateCreateTypeOption(
                not.HasValue ? not.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Not : Option.Empty : Not, typeOption is object ? typeOption : TypeOption);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        /// <summary>
        /// Rebuilds the node from the context's result for the optional Not and for the type
        /// option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateCreateTypeOption(ctx.Apply(Not), ctx.Apply(TypeOption));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCreateTypeOption> {
			public override long Key => uniqueKey;

            /// <summary>
            /// Not is written through the Option's own Serialize so that an empty value
            /// round-trips. CreateObject reads it back first with Option&lt;SqlKeyword&gt;.Read.
            /// </summary>
            protected override void WriteChildren(OraCreateTypeOption node, SerializerContext ctx) {
                node.Not.Serialize(ctx);
                ctx.Write(node.TypeOption);
            }

            protected override OraCreateTypeOption CreateObject(SerializerContext ctx) {
                return new OraCreateTypeOption(Option<SqlKeyword>.Read(ctx),
                    (OraCreateTypeOptionKeywords)ctx.Read(),
                    default);
            }

        }

        /// <summary>
        /// Serializer key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723779022362L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCreateTypeOption> {
            /// <summary>
            /// From an origin, not becomes true only when the origin has the keyword. Otherwise it
            /// stays null, which Copy treats as keeping the origin's empty value.
            /// </summary>
            public Builder(OraCreateTypeOption origin = null) : base(origin) {
                if (origin != null) {
                    if (origin.Not.HasValue) { not = origin.Not.HasValue; }
                    typeOption = origin.TypeOption;
                }
            }
            public override int TypeId => OraConstants.CreateTypeOption;

            /// <summary>
            /// Nullable, so that leaving Not unchanged can be told apart from an explicit true or
            /// false.
            /// </summary>
            bool? not;
            public bool? Not { get => not; set { not = value; SetModified(); } }

            OraCreateTypeOptionKeywords typeOption;
            /// <summary>
            /// Null is refused only when there is no origin. With an origin, null makes Copy keep
            /// the origin's TypeOption.
            /// </summary>
            public OraCreateTypeOptionKeywords TypeOption {
                get => typeOption;
                set { if (Origin is null && value is null) { throw new ArgumentNullException("value", "TypeOption value can't be null."); } typeOption = value; SetModified(); }
            }

            /// <summary>
            /// With an origin, setting Not to true on a node without NOT and then building calls
            /// Copy(true, ...), which adds the keyword. Without an origin, typeOption and not go to
            /// the emit call with the comments, and an ArgumentNullException becomes the
            /// missing-member exception.
            /// </summary>
            protected override OraCreateTypeOption BuildImpl() {
                if (Origin != null) { return Origin.Copy(not, typeOption, CopyTrackerToken); }
                try { return OraEmit.Instance.CreateTypeOption(typeOption, not, Comments); }
                catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
    }
}
