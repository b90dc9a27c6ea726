/*
 * Defines a syntax-tree node for a window frame unit that holds one keyword child, stored in Range
 * and exposed to tree walkers as slot 0. The internal constructors check Range for null and then
 * delegate to protected constructors that only assign it. The remaining protected constructors
 * build error nodes from a location or from raw text for NodeFactory. Copy and Replace rebuild the
 * node through SqlEmit.Instance, and the nested Serializer writes and reads the single child in
 * the same order. Builder either copies an origin node or asks SqlEmit for a fresh one.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;

    public class SqlRangeUnit : SqlWindowFrameUnits
    {
        /// <summary>
        /// Shared NodeFactory instance, created on the first read of the Factory property and
        /// reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        public new const string NodeName = "RangeUnit";

        public SqlKeyword Range;

        /// <summary>
        /// Returned by the nested Serializer as its Key.
        /// </summary>
        private const Int64 uniqueKey = 639276723486599852L;

        #region Public Constructors
        /// <summary>
        /// Runs MemberValidation inside the constructor initializer, so a null range throws before
        /// any base construction runs. MemberValidation either throws or returns true, so the null
        /// branch of the conditional is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlRangeUnit(SqlKeyword range)
            : this(MemberValidation(range) ? range : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword range)
        {
            // Names the first null member, or is null when every member is set; Range is the only
            // member checked here.
            string parameterWithNullValue =
                range == null ? "Range" :
                null;

            if (parameterWithNullValue != null)
            {
                throw new ArgumentNullException(parameterWithNullValue, "SqlRangeUnit must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns Range without validation; the int argument only tells this overload apart from
        /// the validating one. Serializer.CreateObject calls this constructor directly, so
        /// deserialized nodes do not pass through MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRangeUnit(SqlKeyword range, int __filler)
            : base(0)
        {
            this.Range = range;
        }

        #endregion

        #region Internal Constructors
        [ExcludeFromCodeCoverage]
        internal SqlRangeUnit(SqlKeyword range, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(range) ? range : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlRangeUnit(ref LocationInfo locationInfo, SqlKeyword range)
            : base(ref locationInfo, false)
        {
            this.Range = range;
        }

        /// <summary>
        /// Leaves Range unset and passes the isError flag straight to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRangeUnit(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text by NodeFactory; Range stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRangeUnit(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node built from a location by NodeFactory; it passes true as the base error flag
        /// and leaves Range null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRangeUnit(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlRangeUnit(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType
        {
            get { return SqlConstants.RangeUnit; }
        }

        /// <summary>
        /// Slot 0 is Range, and any other index throws ArgumentException, so SlotCount must stay 1
        /// to match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
            case 0: return slot.Fill(this.Range);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount
        {
            get { return 1; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlRangeUnit, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #region Copy and Replace methods
        /// <summary>
        /// Builds a fresh node from the current Range through SqlEmit, then records the copy with
        /// TrackCopy using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlRangeUnit Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlRangeUnit newNode = SqlEmit.Instance.CreateRangeUnit((SqlKeyword)(this.Range));
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Passes Range through the replacer context and builds a new node around whatever the
        /// context returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateRangeUnit(ctx.Apply<SqlKeyword>(this.Range));
        }

        #endregion

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlRangeUnit, Builder>
        {
            protected override SqlRangeUnit CreateErrorNode(ref LocationInfo location)
            {
                return new SqlRangeUnit(ref location);
            }

            protected override SqlRangeUnit CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlRangeUnit(text);
            }

            public override Builder CreateBuilder(SqlRangeUnit node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlRangeUnit>
        {
            public override long Key { get { return SqlRangeUnit.uniqueKey; } }

            protected override void WriteChildren(SqlRangeUnit node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Range);
            }
            
            /// <summary>
            /// Reads the single child in the same order that WriteChildren wrote it.
            /// </summary>
            protected override SqlRangeUnit CreateObject(SerializerContext ctx)
            {
                return new SqlRangeUnit((SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlRangeUnit>
        {
            public Builder(SqlRangeUnit origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return SqlConstants.RangeUnit; }
            }

            /// <summary>
            /// With an origin, this returns a tracked copy of it. Otherwise it asks SqlEmit for a
            /// node built from the builder's comments alone. Any ArgumentNullException raised there
            /// is turned into the builder's missing-member exception.
            /// </summary>
            protected override SqlRangeUnit BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.RangeUnit(this.Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }

    }
}
