/*
 * Represents one metric entry of the form name AS function(argument) as an immutable syntax node
 * with six children. Nodes come from validating constructors that reject any null child, or from
 * error constructors that carry only a location or raw text. GetSlot, the serializer's write and
 * read order, and the constructor parameter order all follow the same sequence: Name, Aas,
 * Function, Lpar, Argument, Rpar. A change to one of them must be matched in the others. Copy,
 * Replace and the nested Builder never mutate this node; they produce new nodes through
 * SfEmit.Instance.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// DCM semantic metric: name AS function(argument).
    /// </summary>
    public class SfDcmSemanticMetric : SfCompound
    {
        /// <summary>
        /// User-facing metric name.
        /// </summary>
        public readonly SqlName Name;

        /// <summary>
        /// AS keyword.
        /// </summary>
        public readonly SqlKeyword Aas;

        /// <summary>
        /// Metric function name.
        /// </summary>
        public readonly SqlIdent Function;

        /// <summary>
        /// Left parenthesis.
        /// </summary>
        public readonly SqlPunctuator Lpar;

        /// <summary>
        /// Metric argument.
        /// </summary>
        public readonly SqlName Argument;

        /// <summary>
        /// Right parenthesis.
        /// </summary>
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// Name of this node type.
        /// </summary>
        public const string NodeName = "DcmSemanticMetric";

        /// <summary>
        /// Returned as the Serializer's Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639301963484099953L;

        /// <summary>
        /// Creates a new instance and performs member validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmSemanticMetric(SqlName name, SqlKeyword aas, SqlIdent function, SqlPunctuator lpar, SqlName argument, SqlPunctuator rpar)
            : this(MemberValidation(name, aas, function, lpar, argument, rpar) ? name : null, aas, function, lpar, argument, rpar, 0)
        {
        }

        /// <summary>
        /// Throws for the first null member and otherwise returns true. The constructor
        /// initializers can therefore call it inside a conditional and still pass name through
        /// unchanged; the ': null' branch there is never reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName name, SqlKeyword aas, SqlIdent function, SqlPunctuator lpar, SqlName argument, SqlPunctuator rpar)
        {
            // The chained conditional picks the first null in parameter order. For example, with
            // aas and rpar both null, the exception names only Aas.
            var contains = name == null ? "Name" : aas == null ? "Aas" : function == null ? "Function" : lpar == null ? "Lpar" : argument == null ? "Argument" : rpar == null ? "Rpar" : null;
            if (contains != null)
                throw new ArgumentNullException(contains, "SfDcmSemanticMetric must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the members without any checks; the unused int parameter only gives this overload
        /// a signature distinct from the validating internal one. The serializer's CreateObject
        /// goes through this overload, so deserialized nodes are not passed through
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDcmSemanticMetric(SqlName name, SqlKeyword aas, SqlIdent function, SqlPunctuator lpar, SqlName argument, SqlPunctuator rpar, int __filler) : base(0)
        {
            this.Name = name;
            this.Aas = aas;
            this.Function = function;
            this.Lpar = lpar;
            this.Argument = argument;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Validating overload that also records the source location. It runs MemberValidation and
        /// then forwards to the protected location constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmSemanticMetric(SqlName name, SqlKeyword aas, SqlIdent function, SqlPunctuator lpar, SqlName argument, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name, aas, function, lpar, argument, rpar) ? name : null, aas, function, lpar, argument, rpar)
        {
        }

        /// <summary>
        /// Passes false as the base error flag, marking a well-formed node; this constructor does
        /// no null checking itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDcmSemanticMetric(ref LocationInfo locationInfo, SqlName name, SqlKeyword aas, SqlIdent function, SqlPunctuator lpar, SqlName argument, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            this.Name = name;
            this.Aas = aas;
            this.Function = function;
            this.Lpar = lpar;
            this.Argument = argument;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Lets a derived type choose the error flag while leaving every member null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDcmSemanticMetric(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node built from raw text atoms with all six members left null;
        /// NodeFactory.CreateErrorNode(text) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDcmSemanticMetric(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node with a location only: it passes true as the base error flag and leaves all
        /// members null. NodeFactory.CreateErrorNode(ref location) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDcmSemanticMetric(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SfDcmSemanticMetric(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.DcmSemanticMetric;

        /// <summary>
        /// Maps child indexes 0 to 5 onto the members in source order; any other index, including a
        /// negative one, throws. SlotCount must stay equal to the number of cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Name);
                case 1: return slot.Fill(this.Aas);
                case 2: return slot.Fill(this.Function);
                case 3: return slot.Fill(this.Lpar);
                case 4: return slot.Fill(this.Argument);
                case 5: return slot.Fill(this.Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SfDcmSemanticMetric, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current value, so Copy() with no arguments yields a node with
        /// the same members. Aas, Lpar and Rpar are always taken from this node and cannot be
        /// replaced here. The new node is registered through TrackCopy before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDcmSemanticMetric Copy(SqlName name = null, SqlIdent function = null, SqlName argument = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SfEmit.Instance.CreateDcmSemanticMetric(name ?? Name, Aas, function is null ? Function : function, Lpar, argument ?? Argument, Rpar);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Applies the context to all six members, including the keyword and punctuation, and
        /// builds a fresh node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateDcmSemanticMetric(ctx.Apply(this.Name), ctx.Apply(this.Aas), ctx.Apply(this.Function), ctx.Apply(this.Lpar), ctx.Apply(this.Argument), ctx.Apply(this.Rpar));
        }

        /// <summary>
        /// Supplies error nodes and builders for the public Factory property; both error paths use
        /// constructors that leave the members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfDcmSemanticMetric, Builder>
        {
            protected override SfDcmSemanticMetric CreateErrorNode(ref LocationInfo location)
            {
                return new SfDcmSemanticMetric(ref location);
            }

            protected override SfDcmSemanticMetric CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDcmSemanticMetric(text);
            }

            public override Builder CreateBuilder(SfDcmSemanticMetric node)
            {
                return new Builder(node);
            }
        }

      #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfDcmSemanticMetric>
        {
            public override long Key => SfDcmSemanticMetric.uniqueKey;

            /// <summary>
            /// Writes the six children in slot order. CreateObject reads them back with casts in
            /// the same order, so these two methods must change together.
            /// </summary>
            protected override void WriteChildren(SfDcmSemanticMetric node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                ctx.Write(node.Aas);
                ctx.Write(node.Function);
                ctx.Write(node.Lpar);
                ctx.Write(node.Argument);
                ctx.Write(node.Rpar);
            }

            protected override SfDcmSemanticMetric CreateObject(SerializerContext ctx)
            {
                return new SfDcmSemanticMetric((SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlIdent)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }
      #endregion Serializer


        /// <summary>
        /// Mutable counterpart for editing or creating a metric. Only Name, Function and Argument
        /// can be set. When copying, the AS keyword and parentheses come from the origin; when
        /// creating, the builder does not pass them at all.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfDcmSemanticMetric>
        {
            /// <summary>
            /// Kept in a Member wrapper, so it can hold either a node value or a nested builder
            /// attached through GetNameBuilder or SetNameBuilder; BuildImpl reads it with GetValue.
            /// </summary>
            private Member<SqlName> name;
            /// <summary>User-facing metric name.</summary>
            public SqlName Name { get => this.name.Value; set => this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder(factory, ref name); }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName { name.SetBuilder(builder, this); }
            public MemberProxy<SqlName> GetNameSlot() { return CreateMemberProxy(this, (builder) => ref builder.name); }

            /// <summary>
            /// Plain field with no nested builder. Its setter rejects null only when there is no
            /// origin, because with an origin BuildImpl passes a null Function to Copy, which then
            /// keeps the origin's value.
            /// </summary>
            private SqlIdent function;
            /// <summary>Metric function name.</summary>
            public SqlIdent Function { get => this.function; set { if (Origin == null) { if (value == null) throw new ArgumentNullException(nameof(value), "Function value can't be null."); } this.function = value; SetModified(); } }

            private Member<SqlName> argument;
            /// <summary>Metric argument.</summary>
            public SqlName Argument { get => this.argument.Value; set => this.argument.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Argument value can't be null."), this); }
            public TBuilder GetArgumentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder(factory, ref argument); }
            public void SetArgumentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName { argument.SetBuilder(builder, this); }
            public MemberProxy<SqlName> GetArgumentSlot() { return CreateMemberProxy(this, (builder) => ref builder.argument); }

            /// <summary>
            /// With an origin, the three editable members start from the origin's values, so an
            /// unchanged builder rebuilds an equivalent node through Copy.
            /// </summary>
            public Builder(SfDcmSemanticMetric origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.name.Value = origin.Name;
                    this.function = origin.Function;
                    this.argument.Value = origin.Argument;
                }
            }

            public override int TypeId => SfConstants.DcmSemanticMetric;

            /// <summary>
            /// With an origin, edits are applied through Copy, where a member left null keeps the
            /// origin's value. Without one, SfEmit.Instance.DcmSemanticMetric receives the three
            /// values plus the builder's comments. Any ArgumentNullException from that call is
            /// rethrown as the builder's missing-member exception.
            /// </summary>
            protected override SfDcmSemanticMetric BuildImpl()
            {
                if (this.Origin != null)
                    return Origin.Copy(this.name.GetValue(), this.function, argument.GetValue(), CopyTrackerToken);
                else
                    try { return SfEmit.Instance.DcmSemanticMetric(this.name.GetValue(), this.function, this.argument.GetValue(), this.Comments); }
                    catch (ArgumentNullException x) { throw GetMissingMemberException(x); }
            }
        }
    }
}
