/*
 * Represents the DB2 ENABLE or DISABLE QUERY OPTIMIZATION characteristic as three required keyword
 * children, usable both as a constraint characteristic and as a column definition option. The
 * internal constructors run MemberValidation before storing the members, while the int overload
 * and the protected location overload store them as given; the serializer creates nodes through
 * the int overload. Only the ENABLE/DISABLE keyword can vary after creation: Copy and the Builder
 * change it and keep QUERY and OPTIMIZATION. GetSlot, Replace and the serializer share the member
 * order Keyword, Query, OPTIMIZATION.
 */
namespace Miberia.DB2.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    public class Db2EnableDisableQueryOptimization : Db2Compound, ISqlConstraintCharacteristics, ISqlColumnDefinitionOption
    {
        /// <summary>
        /// Creates error nodes from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<Db2EnableDisableQueryOptimization, Db2EnableDisableQueryOptimization.Builder>
        {
            protected override Db2EnableDisableQueryOptimization CreateErrorNode(ref LocationInfo location)
            {
                return new Db2EnableDisableQueryOptimization(ref location);
            }

            protected override Db2EnableDisableQueryOptimization CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2EnableDisableQueryOptimization(text);
            }

            public override Db2EnableDisableQueryOptimization.Builder CreateBuilder(Db2EnableDisableQueryOptimization node)
            {
                return new Db2EnableDisableQueryOptimization.Builder(node);
            }
        }

        #region NodeMembers

        /// <summary>
        /// ENABLE or DISABLE keyword; the only member that Copy and the Builder can change.
        /// </summary>
        public readonly SqlEnableDisableKeyword Keyword;
        public readonly SqlKeyword Query;
        public readonly Db2Keyword OPTIMIZATION;
        #endregion NodeMembers

        #region Constructors

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes keyword
        /// on; placing the call in the argument list makes validation run before the chained
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal Db2EnableDisableQueryOptimization(SqlEnableDisableKeyword keyword, SqlKeyword query, Db2Keyword oPTIMIZATION)
            : this(MemberValidation(keyword, query, oPTIMIZATION) ? keyword : null, query, oPTIMIZATION, 0)
        {
        }

        /// <summary>
        /// Checks members in the order Keyword, Query, OPTIMIZATION and reports only the first null
        /// one, e.g. with Keyword set but Query and OPTIMIZATION both null, the exception names
        /// Query.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlEnableDisableKeyword keyword, SqlKeyword query, Db2Keyword oPTIMIZATION)
        {
            String parameterName = null;

            if (keyword == null)
            {
                parameterName = "Keyword";
            }
            else if (query == null)
            {
                parameterName = "Query";
            }
            else if (oPTIMIZATION == null)
            {
                parameterName = "OPTIMIZATION";
            }

            if (parameterName != null)
            {
                throw new System.ArgumentNullException(parameterName, "Db2EnableDisableQueryOptimization must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the members without validation or location; the int only gives this overload a
        /// distinct signature.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected Db2EnableDisableQueryOptimization(SqlEnableDisableKeyword keyword, SqlKeyword query, Db2Keyword oPTIMIZATION, int __filler) : base(0)
        {
            this.Keyword = keyword;
            this.Query = query;
            this.OPTIMIZATION = oPTIMIZATION;
        }

        /// <summary>
        /// Runs the same validation as the three-argument constructor, then forwards the location
        /// to the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal Db2EnableDisableQueryOptimization(SqlEnableDisableKeyword keyword, SqlKeyword query, Db2Keyword oPTIMIZATION, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword, query, oPTIMIZATION) ? keyword : null, query, oPTIMIZATION)
        {
        }

        /// <summary>
        /// Passes isError false to the base, marking a regular node with a source location; no null
        /// checks happen at this level.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected Db2EnableDisableQueryOptimization(ref LocationInfo locationInfo, SqlEnableDisableKeyword keyword, SqlKeyword query, Db2Keyword oPTIMIZATION) :
            base(ref locationInfo, false)
        {
            this.Keyword = keyword;
            this.Query = query;
            this.OPTIMIZATION = oPTIMIZATION;
        }

        /// <summary>
        /// Creates a node from a location and an explicit error flag; all three members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected Db2EnableDisableQueryOptimization(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Wraps a sequence of raw atoms; NodeFactory uses it for error nodes built from text.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal Db2EnableDisableQueryOptimization(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node for a location alone, with the error flag forced to true; members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal Db2EnableDisableQueryOptimization(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage()]
        protected Db2EnableDisableQueryOptimization(PlainAtom node) : base(node)
        {

        }
        #endregion Constructors


        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get { return Db2Constants.EnableDisableQueryOptimization; }
        }

        /// <summary>
        /// Slots 0 to 2 return Keyword, Query and OPTIMIZATION; any other index throws
        /// ArgumentException, consistent with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill((Atom)this.Keyword);

                case 1: return slot.Fill((Atom)Query);

                case 2: return slot.Fill((Atom)OPTIMIZATION);

                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get { return 3; }
        }


        public const string NodeName = "EnableDisableQueryOptimization";
        /// <summary>
        /// Filled on first access by the Factory property and reused afterwards.
        /// </summary>
        static Factory<Db2EnableDisableQueryOptimization, Builder> factory;
        private const long uniqueKey = 639276723740095948L;

        [ExcludeFromCodeCoverage()]
        public static Factory<Db2EnableDisableQueryOptimization, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null keyword keeps the current one, and Query and OPTIMIZATION are always carried
        /// over, e.g. passing a DISABLE keyword to a copy of an ENABLE node gives the DISABLE form
        /// with the same other two keywords. The copy is registered through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public Db2EnableDisableQueryOptimization Copy(SqlEnableDisableKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = Db2Emit.Instance.CreateEnableDisableQueryOptimization(keyword != null ? keyword : this.Keyword, Query, OPTIMIZATION);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer context to each member in slot order and rebuilds the node through
        /// Db2Emit.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateEnableDisableQueryOptimization(ctx.Apply<SqlEnableDisableKeyword>(this.Keyword), ctx.Apply<SqlKeyword>(Query), ctx.Apply<Db2Keyword>(OPTIMIZATION));
        }

        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2EnableDisableQueryOptimization>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the three members in the order CreateObject reads and casts them; both sides
            /// must change together.
            /// </summary>
            protected override void WriteChildren(Db2EnableDisableQueryOptimization node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                ctx.Write(node.Query);
                ctx.Write(node.OPTIMIZATION);
            }

            /// <summary>
            /// Goes through the int overload, so members read back are not checked for null here.
            /// </summary>
            protected override Db2EnableDisableQueryOptimization CreateObject(SerializerContext ctx)
            {
                return new Db2EnableDisableQueryOptimization((SqlEnableDisableKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (Db2Keyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2EnableDisableQueryOptimization>
        {
            /// <summary>
            /// Only the keyword is editable; QUERY and OPTIMIZATION are not held by the builder.
            /// </summary>
            private SqlEnableDisableKeyword keyword;

            public Builder(Db2EnableDisableQueryOptimization origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                }

            }

            public override int TypeId
            {
                get { return Db2Constants.EnableDisableQueryOptimization; }
            }

            public SqlEnableDisableKeyword Keyword
            {
                get { return this.keyword; }
                set
                {
                    // Null is refused only when the builder has no origin; with an origin, null
                    // makes the Copy call in BuildImpl keep the origin's keyword.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    keyword = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, Copy swaps in the edited keyword and tracks the copy with
            /// CopyTrackerToken; otherwise Db2Emit builds from the keyword and comments alone, and
            /// an ArgumentNullException from it is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            protected override Db2EnableDisableQueryOptimization BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(keyword,
                CopyTrackerToken);
                }
                try
                {

                    return Db2Emit.Instance.EnableDisableQueryOptimization(this.keyword, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
