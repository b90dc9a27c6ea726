/*
 * Represents the MATERIALIZED start option as a syntax node with one child, its keyword.
 * SqlCreateViewStart tests for this type as the first start option to produce its CREATE
 * MATERIALIZED VIEW text. The validating constructors reject a null keyword, GetSlot exposes it as
 * slot 0, and the nested Serializer writes and reads that single child. Copy, Replace and the
 * Builder create new nodes through SqlEmit.Instance.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlMaterializedOption : SqlStartOption
    {
        public readonly SqlKeyword Materialized;

        public const string NodeName = "MaterializedOption";

        #region Class Initializers

        [ExcludeFromCodeCoverage]
        internal SqlMaterializedOption(SqlKeyword materialized) : this(MemberValidation(materialized) ? materialized : null, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword materialized)
        {
            // With only one member to check, a null keyword always produces an exception naming
            // Materialized.
            var memberName =
            materialized == null ? "Materialized" :
            null;

            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "SqlMaterializedOption must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlMaterializedOption(SqlKeyword materialized, int __filler) : base(0)
        {
            Materialized = materialized;
        }

        [ExcludeFromCodeCoverage]
        internal SqlMaterializedOption(SqlKeyword materialized, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(materialized) ? materialized : null)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlMaterializedOption(ref LocationInfo locationInfo, SqlKeyword materialized) : base(ref locationInfo, false)
        {
            Materialized = materialized;
        }

        [ExcludeFromCodeCoverage]
        protected SqlMaterializedOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SqlMaterializedOption(Sequence<PlainAtom> text) : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SqlMaterializedOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlMaterializedOption(PlainAtom node) : base(node)
        { }
        #endregion

        #region Properties
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.MaterializedOption;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Materialized);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        #endregion

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlMaterializedOption, SqlMaterializedOption.Builder>
        {
            protected override SqlMaterializedOption CreateErrorNode(ref LocationInfo location)
            {
                return new SqlMaterializedOption(ref location);
            }

            protected override SqlMaterializedOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlMaterializedOption(text);
            }

            public override SqlMaterializedOption.Builder CreateBuilder(SqlMaterializedOption node)
            {
                return new SqlMaterializedOption.Builder(node);
            }
            public NodeFactory()
            { }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlMaterializedOption, SqlMaterializedOption.Builder> Factory
        {
            get
            {
                // The NodeFactory is created on first access and cached in the static field for
                // later calls.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public SqlMaterializedOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = SqlEmit.Instance.CreateMaterializedOption(Materialized);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The keyword passes through ctx.Apply, so a replacement can substitute it.
            return SqlEmit.Instance.CreateMaterializedOption(ctx.Apply(this.Materialized));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlMaterializedOption>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlMaterializedOption node, SerializerContext ctx)
            {
                ctx.Write(node.Materialized);
            }

            protected override SqlMaterializedOption CreateObject(SerializerContext ctx)
            {
                // Exactly one child is read back and cast to SqlKeyword, mirroring the single
                // write in WriteChildren.
                return new SqlMaterializedOption((SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlMaterializedOption>
        {
            public Builder(SqlMaterializedOption origin = null) : base(origin)
            { }

            public override int TypeId => SqlConstants.MaterializedOption;

            /// <summary>
            /// With an origin, the builder returns Origin.Copy and so keeps the origin's keyword.
            /// Without one, SqlEmit creates the option from the comments alone, and an
            /// ArgumentNullException is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override SqlMaterializedOption BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.MaterializedOption(this.Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }
        /// <summary>
        /// Serializer.Key returns this value, and it differs from the keys of the other node types
        /// here.
        /// </summary>
        private const long uniqueKey = 639276723485616273L;
    }
}
