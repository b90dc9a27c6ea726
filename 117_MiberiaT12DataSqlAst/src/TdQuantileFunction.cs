/*
 * Defines the syntax-tree expression node for a quantile function call: keyword, left parenthesis,
 * quantile expression, comma, a comma-separated sequence of ordered sort items, and right
 * parenthesis. Nodes are immutable and bind with primary precedence. GetSlot, Replace, Copy and
 * the nested Serializer all walk the six parts in declaration order, and the sort list fills its
 * own slots and serializes itself. The Builder edits only the quantile expression and the sort
 * list, each either as a finished value or through a nested builder. TdEmit creates new nodes and
 * also supplies the keyword and punctuation.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.BaseBuilder;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Immutable expression node; each constructor reads InitToken so that the language services
    /// are initialized before a node exists.
    /// </summary>
    public class TdQuantileFunction : SqlExpr, IT12DataAst
    {
        public readonly TdKeyword Quantile;
        public readonly SqlPunctuator Lpar;
        public readonly SqlExpr QuantileLiteral;
        public readonly SqlPunctuator Comma;
        /// <summary>
        /// The sort items are separated by SqlComma tokens, and the whole sequence occupies slot 4.
        /// </summary>
        public readonly Sequence<SqlOrderDirection, SqlComma> SortExpression;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "QuantileFunction";
        /// <summary>
        /// Set by the static constructor from TdLanguageServices.InitToken and never used for
        /// anything beyond that read.
        /// </summary>
        static readonly Nil InitToken;

        /// <summary>
        /// Primary precedence means the call is treated as an atomic operand when expressions are
        /// printed or grouped.
        /// </summary>
        protected override Precedence Precedence
        {
            get { return Precedence.Primary; }
        }

        /// <summary>
        /// Identifies this node type to the serializer framework through Serializer.Key.
        /// </summary>
        const long uniqueKey = 639276723623634752L;
        static TdQuantileFunction.NodeFactory factory;

        /// <summary>
        /// MemberValidation runs in the initializer argument, so a null member throws before the
        /// base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdQuantileFunction(TdKeyword quantile, SqlPunctuator lpar, SqlExpr quantileLiteral, SqlPunctuator comma, Sequence<SqlOrderDirection, SqlComma> sortExpression, SqlPunctuator rpar)
          : this(MemberValidation(quantile, lpar, quantileLiteral, comma, sortExpression, rpar) ? quantile : null, lpar, quantileLiteral, comma, sortExpression, rpar, 0)
        { }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword quantile, SqlPunctuator lpar, SqlExpr quantileLiteral, SqlPunctuator comma, Sequence<SqlOrderDirection, SqlComma> sortExpression, SqlPunctuator rpar)
        {
            // Names only the first null member in slot order; for example, a null comma and a null
            // sortExpression together yield "Comma".
            var nullMember = quantile == null ? "Quantile" : lpar == null ? "Lpar" : quantileLiteral == null ? "QuantileLiteral" : comma == null ? "Comma" : sortExpression == null ? "SortExpression" : rpar == null ? "Rpar" : null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "TdQuantileFunction must not contain null members.");
            return true;
        }
        /// <summary>
        /// The unused int parameter only separates this unchecked overload from the validating one;
        /// Serializer.CreateObject calls it without validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdQuantileFunction(TdKeyword quantile, SqlPunctuator lpar, SqlExpr quantileLiteral, SqlPunctuator comma, Sequence<SqlOrderDirection, SqlComma> sortExpression, SqlPunctuator rpar, int __filler)
          : base(0)
        {
            // Reading the static field here ties every construction path to the static
            // constructor, and so to TdLanguageServices initialization.
            _ = InitToken;
            Quantile = quantile;
            Lpar = lpar;
            QuantileLiteral = quantileLiteral;
            Comma = comma;
            SortExpression = sortExpression;
            Rpar = rpar;
        }
        [ExcludeFromCodeCoverage]
        internal TdQuantileFunction(TdKeyword quantile, SqlPunctuator lpar, SqlExpr quantileLiteral, SqlPunctuator comma, Sequence<SqlOrderDirection, SqlComma> sortExpression, SqlPunctuator rpar, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(quantile, lpar, quantileLiteral, comma, sortExpression, rpar) ? quantile : null, lpar, quantileLiteral, comma, sortExpression, rpar)
        { }
        [ExcludeFromCodeCoverage]
        protected TdQuantileFunction(ref LocationInfo locationInfo, TdKeyword quantile, SqlPunctuator lpar, SqlExpr quantileLiteral, SqlPunctuator comma, Sequence<SqlOrderDirection, SqlComma> sortExpression, SqlPunctuator rpar)
          : base(ref locationInfo, false)
        {
            _ = InitToken;
            Quantile = quantile;
            Lpar = lpar;
            QuantileLiteral = quantileLiteral;
            Comma = comma;
            SortExpression = sortExpression;
            Rpar = rpar;
        }
        /// <summary>
        /// This constructor and the four that follow build error nodes from a location, raw text or
        /// a plain atom; the members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdQuantileFunction(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal TdQuantileFunction(Sequence<PlainAtom> text)
          : base(text)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal TdQuantileFunction(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected TdQuantileFunction(PlainAtom node)
          : base(node)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.QuantileFunction; }
        }
        /// <summary>
        /// Slots 0–5 follow declaration order; slot 4 is delegated to the sequence, which fills it
        /// itself. Any other index throws, consistent with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Quantile);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(QuantileLiteral);
                case 3: return slot.Fill(Comma);
                case 4: return SortExpression.Fill(ref slot);
                case 5: return slot.Fill(Rpar);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 6; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdQuantileFunction, TdQuantileFunction.Builder> Factory
        {
            get { return factory ?? (factory = new TdQuantileFunction.NodeFactory()); }
        }
        /// <summary>
        /// The quantile expression and the sort list can be replaced; a null argument keeps the
        /// current value, and the keyword and punctuation are always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdQuantileFunction Copy(SqlExpr quantileLiteral = null, Sequence<SqlOrderDirection, SqlComma> sortExpression = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateQuantileFunction(Quantile, Lpar, quantileLiteral ?? QuantileLiteral, Comma, sortExpression ?? SortExpression, Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Runs all six members, including the sort sequence, through the context before TdEmit
        /// rebuilds the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateQuantileFunction(
              ctx.Apply(Quantile),
              ctx.Apply(Lpar),
              ctx.Apply(QuantileLiteral),
              ctx.Apply(Comma),
              ctx.Apply(SortExpression),
              ctx.Apply(Rpar)
            );
        }

        /// <summary>
        /// Associates the node with the T12Data language services rather than the base SQL ones.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

        /// <summary>
        /// An explicit static constructor makes this assignment run before the first instance is
        /// created or any static member is accessed.
        /// </summary>
        static TdQuantileFunction()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Error nodes are created through the constructors that leave all members unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdQuantileFunction, TdQuantileFunction.Builder>
        {
            protected override TdQuantileFunction CreateErrorNode(ref LocationInfo location)
            {
                return new TdQuantileFunction(ref location);
            }
            protected override TdQuantileFunction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdQuantileFunction(text);
            }

            public override TdQuantileFunction.Builder CreateBuilder(TdQuantileFunction node)
            {
                return new TdQuantileFunction.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdQuantileFunction>
        {
            public override long Key
            {
                get { return TdQuantileFunction.uniqueKey; }
            }

            protected override void WriteChildren(TdQuantileFunction node, SerializerContext ctx)
            {
                ctx.Write(node.Quantile);
                ctx.Write(node.Lpar);
                ctx.Write(node.QuantileLiteral);
                ctx.Write(node.Comma);
                // The sequence writes itself rather than going through ctx.Write, and CreateObject
                // reads it back with Sequence.Read at the same position.
                node.SortExpression.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            /// <summary>
            /// Reads the children in the same order WriteChildren wrote them; a mismatch would
            /// misalign every later cast.
            /// </summary>
            protected override TdQuantileFunction CreateObject(SerializerContext ctx)
            {
                return new TdQuantileFunction
                (
                  (TdKeyword)ctx.Read(),
                  (SqlPunctuator)ctx.Read(),
                  (SqlExpr)ctx.Read(),
                  (SqlPunctuator)ctx.Read(),
                  Sequence<SqlOrderDirection, SqlComma>.Read(ctx),
                  (SqlPunctuator)ctx.Read(),
                  0
                );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdQuantileFunction>
        {
            /// <summary>
            /// Can hold either a finished expression or a nested builder for it, so editing a child
            /// node does not require building it first.
            /// </summary>
            Member<SqlExpr> quantileLiteral;
            Sequence<SqlOrderDirection, SqlComma> sortExpression;
            /// <summary>
            /// Created lazily from sortExpression; while it exists, BuildImpl uses its output and
            /// ignores the plain sortExpression field.
            /// </summary>
            SequenceBuilder<SqlOrderDirection, SqlComma> sortExpressionBuilder;

            public Builder(TdQuantileFunction origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    // Pre-filled from the origin so that unchanged members come out identical when
                    // the node is copied.
                    quantileLiteral.Value = origin.QuantileLiteral;
                    sortExpression = origin.SortExpression;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.QuantileFunction; }
            }

            public SqlExpr QuantileLiteral
            {
                get { return quantileLiteral.Value; }
                // Null is rejected even when an origin exists, unlike SortExpression, which
                // accepts null.
                set { quantileLiteral.SetValue(value ?? throw new ArgumentNullException("value", "QuantileLiteral value can't be null."), this); }
            }
            public TBuilder GetQuantileLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : SqlExpr
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Produces a builder of the requested node type for the literal slot, attached to
                // this builder through the quantileLiteral member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref quantileLiteral);
            }
            public void SetQuantileLiteralBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : SqlExpr
            {
                quantileLiteral.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetQuantileLiteralSlot()
            {
                // The lambda returns the field by reference, so edits made through the proxy land
                // directly in this builder's member.
                return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.quantileLiteral);
            }

            public SequenceBuilder<SqlOrderDirection, SqlComma> SortExpressionBuilder
            {
                // The first read creates a sequence builder seeded from the current
                // sortExpression; later reads return that same builder.
                get { return sortExpressionBuilder ?? (sortExpressionBuilder = CreateSequenceBuilder(sortExpression)); }
            }
            public Sequence<SqlOrderDirection, SqlComma> SortExpression
            {
                get { return sortExpression; }
                // Assigning a sequence drops any existing sequence builder, so the assigned value
                // is what BuildImpl uses.
                set
                {
                    sortExpression = value;
                    SetModified();
                    sortExpressionBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, the node is copied and its keyword, punctuation and copy tracking
            /// are kept; a null sort list falls back to the origin's list in Copy. Otherwise TdEmit
            /// creates a new node that includes the builder's comments.
            /// </summary>
            protected override TdQuantileFunction BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(quantileLiteral.GetValue(), sortExpressionBuilder?.Build() ?? sortExpression, CopyTrackerToken);
                try
                {
                    return TdEmit.Instance.QuantileFunction(quantileLiteral.GetValue(), sortExpressionBuilder?.Build() ?? sortExpression, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A missing member reported by TdEmit as ArgumentNullException is rethrown as
                    // the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
