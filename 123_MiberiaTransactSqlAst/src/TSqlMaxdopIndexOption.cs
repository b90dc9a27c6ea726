/*
 * Models the T-SQL MAXDOP index option (MAXDOP = degree) as an immutable tree node with three
 * required children: a keyword, an operator and a literal degree. The internal constructors check
 * that none of them is null and then hand off to protected constructors that only store the
 * fields. Other constructors create error nodes that have no children. Slot access, serialization
 * and replacement all walk the children in the order keyword, operator, degree. The nested Builder
 * exposes only the degree and builds either by copying an origin node or through TSqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// AST Node representing T-SQL MAXDOP index option.
    /// Syntax: Maxdop ParallelismDegree= PositiveInteger
    /// </summary>
    public class TSqlMaxdopIndexOption : TSqlIndexOption
    {
        /// <summary>Memebr that represents Maxdop.</summary>
        public readonly TSqlKeyword Maxdop;

        /// <summary>Member that represents Equal.</summary>
        public readonly SqlOperator Equal;

        /// <summary>Member that represents ParallelismDegree.</summary>
        public readonly SqlLiteralExpr ParallelismDegree;

        /// <summary>The name of the type of the ast the info belongs.</summary>
        public const string NodeName = "MaxdopIndexOption";
        /// <summary>An instance of a dedicated node factory.</summary>
        private static NodeFactory factory;

        /// <summary>
        /// The validation call in the initializer throws before the field-assigning constructor
        /// runs, and when it returns it always yields true, so maxdop reaches that constructor
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlMaxdopIndexOption (TSqlKeyword maxdop, SqlOperator equal, SqlLiteralExpr parallelismDegree) : this(MemberValidation(maxdop, equal, parallelismDegree) ? maxdop : null, equal, parallelismDegree, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TSqlKeyword maxdop, SqlOperator equal, SqlLiteralExpr parallelismDegree)
        {
            // The first null member in declaration order is the one named, so with maxdop and
            // equal both null the message names "Maxdop".
            var memberName = maxdop == null ? "Maxdop" : equal == null ? "Equal" : parallelismDegree == null ? "ParallelismDegree" : null;
            if(memberName != null) throw new ArgumentNullException(memberName, "TSqlMaxdopIndexOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// This path skips validation and records no location; deserialization relies on it to
        /// restore nodes as stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlMaxdopIndexOption(TSqlKeyword maxdop, SqlOperator equal, SqlLiteralExpr parallelismDegree, int __filler) : base(0)
        {
            Maxdop = maxdop;
            Equal = equal;
            ParallelismDegree = parallelismDegree;

        }

        /// <summary>
        /// Same null check as the location-free constructor, with the location passed by reference
        /// into the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlMaxdopIndexOption(TSqlKeyword maxdop, SqlOperator equal, SqlLiteralExpr parallelismDegree, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(maxdop, equal, parallelismDegree) ? maxdop : null, equal, parallelismDegree)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlMaxdopIndexOption(ref LocationInfo locationInfo, TSqlKeyword maxdop, SqlOperator equal, SqlLiteralExpr parallelismDegree) : base(ref locationInfo, false)
        {
            Maxdop = maxdop;
            Equal = equal;
            ParallelismDegree = parallelismDegree;
        }

        /// <summary>
        /// A subclass chooses the error flag here, and no child fields are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlMaxdopIndexOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error nodes from raw text or a location leave Maxdop, Equal and ParallelismDegree null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlMaxdopIndexOption(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal TSqlMaxdopIndexOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TSqlMaxdopIndexOption(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.MaxdopIndexOption;
        /// <summary>
        /// Index 0 is the keyword, 1 the operator and 2 the degree; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Maxdop);
                case 1: return slot.Fill(Equal);
                case 2: return slot.Fill(ParallelismDegree);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Kept equal to the three cases in GetSlot so that callers never ask for a missing slot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlMaxdopIndexOption, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Error nodes come from the location or text constructors, and builders start from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlMaxdopIndexOption, Builder>
        {
            protected override TSqlMaxdopIndexOption CreateErrorNode(ref LocationInfo location) => new TSqlMaxdopIndexOption(ref location);
            protected override TSqlMaxdopIndexOption CreateErrorNode(Sequence<PlainAtom> text) => new TSqlMaxdopIndexOption(text);

            public override Builder CreateBuilder(TSqlMaxdopIndexOption node) => new Builder(node);
        }

        /// <summary>
        /// Only the degree can change: passing null keeps the current one, while the keyword and
        /// operator are always reused. The copy is then registered with the optional tracker
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlMaxdopIndexOption Copy(SqlLiteralExpr parallelismDegree = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateMaxdopIndexOption(Maxdop, Equal, parallelismDegree ?? ParallelismDegree);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Every child is passed through the replacer and the node is rebuilt through the emitter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => 
            TSqlEmit.Instance.CreateMaxdopIndexOption(ctx.Apply(Maxdop), ctx.Apply(Equal), ctx.Apply(ParallelismDegree));

        [ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlMaxdopIndexOption>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes the children in slot order, which CreateObject reads back in the same
            /// sequence.
            /// </summary>
            protected override void WriteChildren(TSqlMaxdopIndexOption node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Maxdop);
                ctx.Write(node.Equal);
                ctx.Write(node.ParallelismDegree);
            }
            /// <summary>
            /// Builds through the non-validating constructor, so values are restored exactly as
            /// they were read.
            /// </summary>
            protected override TSqlMaxdopIndexOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) =>
                new TSqlMaxdopIndexOption((TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlLiteralExpr)ctx.Read(), 0);
        }

        private const long uniqueKey = 639276723842180882L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlMaxdopIndexOption>
        {
            /// <summary>
            /// When an origin is given, its degree becomes the starting value of the builder.
            /// </summary>
            public Builder(TSqlMaxdopIndexOption origin = null) : base(origin)
            {
                if(origin != null) { _parallelismDegree.Value = origin.ParallelismDegree; }
            }
            public override int TypeId => TSqlConstants.MaxdopIndexOption;

            Member<SqlLiteralExpr> _parallelismDegree;
            public SqlLiteralExpr ParallelismDegree
            {
                get => _parallelismDegree.Value;
                // A null degree is refused at assignment, rather than waiting for Build to fail.
                set => _parallelismDegree.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ParallelismDegree value can't be null."), this);
            }
            public TBuilder GetParallelismDegreeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref _parallelismDegree);
            public void SetParallelismDegreeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr => _parallelismDegree.SetBuilder(builder, this);
            public MemberProxy<SqlLiteralExpr> GetParallelismDegreeSlot() => CreateMemberProxy(this, member => ref member._parallelismDegree);
            /// <summary>
            /// With an origin, Copy keeps its keyword and operator and replaces only the degree.
            /// Otherwise the emitter creates a new node with the collected comments, and an unset
            /// degree is reported as a missing member instead of a bare ArgumentNullException.
            /// </summary>
            protected override TSqlMaxdopIndexOption BuildImpl()
            {
                if (Origin != null) return Origin.Copy(_parallelismDegree.GetValue(), CopyTrackerToken);
                try { return TSqlEmit.Instance.MaxdopIndexOption(_parallelismDegree.GetValue(), Comments); } catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
