/*
 * Defines the STARTUP option node, an immutable node with three children: a keyword, an equals
 * operator and a quoted-string expression, in that order. Validating constructors reject any null
 * child before chaining to constructors that store all three, and error constructors leave all
 * three null. GetSlot, the Serializer and Replace all visit the children in that same order. Copy
 * and the nested Builder let only the quoted string vary: the keyword and operator come from an
 * existing node or are left to TdEmit, and a Builder without an origin also passes its comments to
 * TdEmit.Startup.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    [SuppressMessage("Microsoft.MaintainabilityRules", "SA1401", Justification = "Generated Code.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1300", Justification = "Generated Code.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1312", Justification = "Generated Code.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1118", Justification = "Generated Code.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1405", Justification = "Generated Code.")]
    public partial class TdStartup : TdOption
    {
        public new const string NodeName = "Startup";

        /// <summary>
        /// First child. The three readonly fields fill slots 0, 1 and 2 in declaration order.
        /// </summary>
        public readonly TdKeyword Startup;

        public readonly Miberia.AnsiSql.AST.SqlOperator Equal;

        public readonly Miberia.AnsiSql.AST.SqlExpr QuotedString;

        private static NodeFactory factory;

        /// <summary>
        /// All three children are validated inside the chain argument before any base constructor
        /// runs; the trailing 0 picks the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdStartup(TdKeyword startup, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlExpr quotedString)
            : this(MemberValidation(startup, equal, quotedString) ? startup : null,
                   equal,
                   quotedString,
                  0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword startup, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlExpr quotedString) {
            string argumentException;
            // Checks run in slot order and report only the first null. NodeName is "Startup", so
            // the name reported matches the field. For example, with startup set and both equal
            // and quotedString null, the exception names "Equal".
            if (startup == null) argumentException = NodeName;
            else if (equal == null) argumentException = "Equal";
            else if (quotedString == null) argumentException = "QuotedString";
            else argumentException = null;
            if (argumentException != null)
                throw new ArgumentNullException(argumentException, "TdStartup must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the children without validation; the unused int only separates this overload from
        /// the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdStartup(TdKeyword startup,
                            Miberia.AnsiSql.AST.SqlOperator equal,
                            Miberia.AnsiSql.AST.SqlExpr quotedString,
                            int __filler)
            : base(0) {
            this.Startup = startup;
            this.Equal = equal;
            this.QuotedString = quotedString;
        }

        [ExcludeFromCodeCoverage]
        internal TdStartup(TdKeyword startup, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlExpr quotedString, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(startup, equal, quotedString) ? startup : null, equal, quotedString)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdStartup(ref LocationInfo locationInfo, TdKeyword startup, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlExpr quotedString)
            : base(ref locationInfo, false) {
            this.Startup = startup;
            this.Equal = equal;
            this.QuotedString = quotedString;
        }

        [ExcludeFromCodeCoverage]
        protected TdStartup(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdStartup(Sequence<PlainAtom> text)
            : base(text) {
        }

        /// <summary>
        /// Location-only error node with all three children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdStartup(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected TdStartup(PlainAtom node)
            : base(node) {
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return TdConstants.Startup; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Slots 0 to 2 follow the field order; any other index throws.
            switch (index) {
                case 0: return slot.Fill(this.Startup);
                case 1: return slot.Fill(this.Equal);
                case 2: return slot.Fill(this.QuotedString);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            // Must match the three cases in GetSlot.
            get { return 3; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdStartup, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Only the quoted string can be replaced; Startup and Equal are always taken from this
        /// node, and a null argument keeps the current QuotedString.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdStartup Copy(
               Miberia.AnsiSql.AST.SqlExpr quotedString = null,
               ICopyTrackerTokenSource trackerTokenSource = null
        ) {
            var node = TdEmit.Instance.CreateStartup(
                this.Startup, this.Equal, quotedString ?? this.QuotedString);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Applies the replacer to all three children, so unlike Copy it can also change the
            // keyword and the operator.
            return TdEmit.Instance.CreateStartup(
                ctx.Apply(this.Startup),
                ctx.Apply(this.Equal),
                ctx.Apply(this.QuotedString));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdStartup, Builder> {
            protected override TdStartup CreateErrorNode(ref LocationInfo location) {
                return new TdStartup(ref location);
            }

            protected override TdStartup CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdStartup(text);
            }

            public override Builder CreateBuilder(TdStartup node) {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdStartup> {
            /// <summary>
            /// Fixed key returned by Key to identify this node type to the serialization framework.
            /// </summary>
            private const long uniqueKey = 639276723624442124;

            public override long Key {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdStartup node, SerializerContext ctx) {
                // The write order must match the three Read calls in CreateObject.
                ctx.Write(node.Startup);
                ctx.Write(node.Equal);
                ctx.Write(node.QuotedString);
            }

            protected override TdStartup CreateObject(SerializerContext ctx) {
                // Reads the children in write order into the filler constructor, which skips
                // MemberValidation.
                return new TdStartup(
                       (TdKeyword)ctx.Read(),
                       (Miberia.AnsiSql.AST.SqlOperator)ctx.Read(),
                       (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 0);
            }
        }

        [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1300", Justification = "Generated Code.")]
        [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1312", Justification = "Generated Code.")]
        [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1118", Justification = "Generated Code.")]
        [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1405", Justification = "Generated Code.")]
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdStartup> {
            /// <summary>
            /// Only the quoted string is tracked; the builder holds no state for the keyword or the
            /// operator.
            /// </summary>
            BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> quotedString;

            public Builder(TdStartup origin = null)
                : base(origin)
            {
                if (origin == null)
                    return;
                // Seeds the member from the origin so an untouched builder rebuilds the same
                // string.
                this.quotedString.Value = origin.QuotedString;
            }
            public override int TypeId {
                get { return TdConstants.Startup; }
            }

            public Miberia.AnsiSql.AST.SqlExpr QuotedString {
                get { return this.quotedString.Value; }
                // Null always throws, with or without an origin.
                set { this.quotedString.SetValue(value ?? throw new ArgumentNullException(nameof(value), "QuotedString value can't be null."), this); }
            }

            public TBuilder GetQuotedStringBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member by reference, so GetBuilder can update what the member holds.
                return this.GetBuilder(factory, ref this.quotedString);
            }

            public void SetQuotedStringBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                this.quotedString.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetQuotedStringSlot()
            {
                // A ref-returning lambda lets the proxy act on this builder's field itself.
                return BaseBuilder.CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, builder => ref builder.quotedString);
            }
            protected override TdStartup BuildImpl()
            {

                // With an origin, Copy keeps the origin's keyword and operator and replaces only
                // the quoted string.
                if (this.Origin != null)
                    return this.Origin.Copy(this.quotedString.GetValue(), this.CopyTrackerToken);

                try
                {

                    // Without an origin, only the quoted string and the builder's Comments go to
                    // TdEmit. If TdEmit throws an ArgumentNullException, the catch converts it
                    // through GetMissingMemberException.
                    return TdEmit.Instance.Startup(this.quotedString.GetValue(), this.Comments);

                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
