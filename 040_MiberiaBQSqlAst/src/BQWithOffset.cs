/*
 * Defines an immutable BigQuery SQL syntax-tree node for the WITH OFFSET table-factor option: two
 * required keywords and an optional AS correlation name, exposed as three child slots. Internal
 * constructors reject a null WITH or OFFSET keyword, then chain to protected constructors that
 * only store fields, and the error, text and atom constructors create nodes without children. The
 * nested serializer writes the keywords and the optional alias in slot order and reads them back
 * in that order. Copy and Replace rebuild the node through BQEmit, and the nested Builder edits
 * only the alias.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.BQ.Sql.Ast
{
    #region BQWithOffset Node definition

    [ExcludeFromCodeCoverage]
[Category("Query", true, false), GrammarElement("WITH OFFSET", true, false)]
    public class BQWithOffset : BQCompound, ISqlTableFactorOption
    {
        public readonly SqlKeyword With;
        public readonly SqlKeyword Offset;
        /// <summary>
        /// Optional child that MemberValidation does not check; it fills slot 2 through Option's
        /// own Fill rather than slot.Fill.
        /// </summary>
        public readonly Option<SqlAsCorrelationName> Aas;
        public const string NodeName = "WithOffset";


        /// <summary>
        /// MemberValidation returns true or throws, so the ternary only runs the check before
        /// chaining; the trailing 0 picks the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQWithOffset(
            SqlKeyword with,
            SqlKeyword offset,
            Option<SqlAsCorrelationName> aas)
            : this(MemberValidation(with, offset)?with:null, offset, aas, 0)
        {
        }

        /// <summary>
        /// Reports With ahead of Offset when both are null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword with,
            SqlKeyword offset)
        {
            var parameterName = with == null
                ? "With"
                : offset == null
                    ? "Offset"
                    : null;
            if (parameterName != null)
            {
                throw new System.ArgumentNullException(parameterName, $"BQWithOffset must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the values without checks; the serializer calls it directly, and the unused int
        /// only keeps its signature apart from the internal three-argument constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
protected BQWithOffset(SqlKeyword with, SqlKeyword offset, Option<SqlAsCorrelationName> aas, int __filler)
            : base(0)
        {
            this.With = with;
            this.Offset = offset;
            this.Aas = aas;
        }

        /// <summary>
        /// A checked variant that also records the source location and passes false to the base as
        /// the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQWithOffset(
            SqlKeyword with,
            SqlKeyword offset,
            Option<SqlAsCorrelationName> aas,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(with, offset) ? with : null), offset, aas)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected BQWithOffset(
            ref LocationInfo locationInfo,
  SqlKeyword with,
  SqlKeyword offset,
  Option<SqlAsCorrelationName> aas)
          : base(ref locationInfo, false)
        {
            this.With = with;
            this.Offset = offset;
            this.Aas = aas;
        }

        /// <summary>
        /// None of the placeholder constructors assigns a field, so With and Offset stay null and
        /// Aas keeps its default value; NodeFactory uses the text form and the location-only form,
        /// and the latter passes isError as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
 protected BQWithOffset(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal BQWithOffset(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal BQWithOffset(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected BQWithOffset(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return BQConstants.WithOffset;
            }
        }

        /// <summary>
        /// Slots 0 and 1 are the keywords, and slot 2 delegates to the Option. Any other index
        /// throws, which matches a SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(With);
                case 1: return slot.Fill(Offset);
                case 2: return Aas.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// Built on first access; after that, the same instance is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<BQWithOffset, Builder> Factory
        {
            get
            {
                if (factory == null)
                {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<BQWithOffset, Builder>
        {
            protected override BQWithOffset CreateErrorNode(ref LocationInfo location)
            {
                return new BQWithOffset(ref location);
            }

            protected override BQWithOffset CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new BQWithOffset(text);
            }

            public override Builder CreateBuilder(BQWithOffset node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; the alias goes through Option's
        /// Serialize and Read, in the same position as slot 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<BQWithOffset>
        {
            public override long Key { get { return uniqueKey; } }

            #region Transform code constants
            private const long uniqueKey = 639276723730139263L;
            #endregion

            protected override void WriteChildren(BQWithOffset node, SerializerContext ctx)
            {
ctx.Write(node.With);
ctx.Write(node.Offset);
node.Aas.Serialize(ctx);
            }

            protected override BQWithOffset CreateObject(SerializerContext ctx)
            {
                return new BQWithOffset(
(SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlAsCorrelationName>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// The nullable Option separates two cases: no argument keeps this node's alias, while any
        /// given Option replaces it. The keywords are always carried over, and TrackCopy links the
        /// copy to this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public BQWithOffset Copy(
  Option<SqlAsCorrelationName>? aas = null,
ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = BQEmit.Instance.CreateWithOffset(
               With,
 Offset,
 aas.HasValue ? aas.Value : this.Aas
            );
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child, including the optional alias, is passed through the replacer context in slot
        /// order, and a new node is built from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return BQEmit.Instance.CreateWithOffset(
ctx.Apply(this.With),
ctx.Apply(this.Offset),
ctx.Apply(this.Aas)
);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQWithOffset>
        {

            /// <summary>
            /// The alias is copied from the origin only when it has a value; otherwise the member
            /// keeps its default.
            /// </summary>
            public Builder(BQWithOffset origin = null)
                : base(origin)
            {
                if (origin != null)
                {
if (origin.Aas.HasValue)
{
    this.aas.Value = origin.Aas.Value;
}
                }
            }

            public override int TypeId
            {
                get { return BQConstants.WithOffset; }
            }

            private BaseBuilder.Member<SqlAsCorrelationName> aas;
            public SqlAsCorrelationName Aas
            {
                get { return this.aas.Value; }
                // Unlike Expr in BQHavingMaxMin.Builder, this setter has no null check.
                set
                {
                    this.aas.SetValue(value, this);
                }
            }

            /// <summary>
            /// Creates a nested alias builder through the factory and stores it in the aas member;
            /// BuildImpl then builds it in place of any stored value.
            /// </summary>
            public TBuilder GetAasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                where TNode : SqlAsCorrelationName
            {
                return GetBuilder<SqlAsCorrelationName, TNode, TBuilder>(factory,
                    ref this.aas
                );
            }

            public void SetAasBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode: SqlAsCorrelationName
            {
                this.aas.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy over the aas member, reached through a ref accessor.
            /// </summary>
            public MemberProxy<SqlAsCorrelationName> GetAasSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.aas);
            }

            /// <summary>
            /// A nested alias builder, when set, takes precedence over the stored value. With an
            /// origin the result is wrapped by Option.New, so the Option? passed to Copy always has
            /// a value and the origin's alias is replaced by whatever the builder resolves. Without
            /// an origin, BQEmit creates the node with the builder's Comments, and an
            /// ArgumentNullException becomes the missing-member exception.
            /// </summary>
            protected override BQWithOffset BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
Option.New(this.aas.Builder != null ? this.aas.Builder.Build() : this.aas.Value),
this.CopyTrackerToken
                    );
                }

                try
                {
                      return BQEmit.Instance.WithOffset(
this.aas.Builder != null ? this.aas.Builder.Build() : this.aas.Value,
Comments
                       );
                }
                catch (System.ArgumentNullException argNullEx)
                {
                    throw GetMissingMemberException(argNullEx);
                }
            }
        }

    }

    #endregion BQWithOffset Node definition
}
