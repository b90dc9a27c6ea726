/*
 * Models one drop-table option as a syntax node whose only child is the keyword Purge. New nodes
 * come from SqlEmit or from the constructors that reject a null keyword, and error nodes come from
 * the nested NodeFactory. GetSlot and SlotCount expose the child, and Copy and Replace rebuild the
 * node through SqlEmit. The exported Serializer writes and reads that same child. The Builder
 * either copies an origin node or asks SqlEmit for a new one.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST
{
    public class SqlPurgeDropTableOption : SqlCompound, ISqlDropTableOption
    {
        /// <summary>
        /// This is the only child and is exposed as slot 0. The checking constructors reject null,
        /// the __filler constructor stores whatever it is given, and error-node constructors leave
        /// it null.
        /// </summary>
        public readonly SqlKeyword Purge; //(Element at index 0)

        #region Properties

        public const string NodeName = "PurgeDropTableOption";

        /// <summary>
        /// Reports the same SqlConstants entry that Builder.TypeId returns, so a node and its
        /// builder name one node kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.PurgeDropTableOption;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Calling MemberValidation inside the initializer makes a null keyword throw before the
        /// base constructor runs. Validation returns true or throws, so the ternary always forwards
        /// the keyword unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlPurgeDropTableOption(SqlKeyword purge)
            : this(MemberValidation(purge) ? purge : null, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword purge)
        {
            var nullMember = null == purge ? "Purge" : null;

            if (null != nullMember)
                throw new System.ArgumentNullException(nullMember, "SqlPurgeDropTableOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only makes this signature differ from the checking constructor. It skips
        /// the null check and is the path Serializer.CreateObject takes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlPurgeDropTableOption(SqlKeyword purge, int __filler)
            : base(0)
        {
            this.Purge = purge;
        }

        [ExcludeFromCodeCoverage]
        internal SqlPurgeDropTableOption(SqlKeyword purge, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(purge) ? purge : null)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlPurgeDropTableOption(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword purge)
            : base(ref locationInfo, false)
        {
            this.Purge = purge;
        }

        [ExcludeFromCodeCoverage]
        protected SqlPurgeDropTableOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SqlPurgeDropTableOption(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Builds an error node with isError true and no Purge child. NodeFactory's location
        /// overload of CreateErrorNode returns this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlPurgeDropTableOption(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlPurgeDropTableOption(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        { }

        #endregion

        #region Factory

        class NodeFactory : Zenletia.Common.AST.Factory<SqlPurgeDropTableOption, SqlPurgeDropTableOption.Builder>
        {
            protected override SqlPurgeDropTableOption CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlPurgeDropTableOption(ref location);
            }

            protected override SqlPurgeDropTableOption CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SqlPurgeDropTableOption(text);
            }

            public override SqlPurgeDropTableOption.Builder CreateBuilder(SqlPurgeDropTableOption node)
            {
                return new SqlPurgeDropTableOption.Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlPurgeDropTableOption, Builder> Factory
        {
            // The factory is created on first read and cached in the static field, so later reads
            // return that same instance.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion

        #region AST Methods

        /// <summary>
        /// Only index 0 exists, and it passes Purge to slot.Fill and returns its result. Any other
        /// index throws, so callers must stay below SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Purge);
                default:
                    throw new System.ArgumentException("Index out of bounds");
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

        #region CloneMethods

        /// <summary>
        /// Builds a new node through SqlEmit from the current Purge reference, then links it to
        /// this node through TrackCopy. The token source may stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlPurgeDropTableOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreatePurgeDropTableOption(this.Purge);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        #endregion

        #region Replace

        /// <summary>
        /// The replacer context maps the child first, and the node is rebuilt from whatever
        /// SqlKeyword comes back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreatePurgeDropTableOption(ctx.Apply<SqlKeyword>(this.Purge));
        }

        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlPurgeDropTableOption>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SqlPurgeDropTableOption node, SerializerContext ctx)
            {
                ctx.Write(node.Purge);
            }
            /// <summary>
            /// Reads one item to match the single Write above, so the two must change together. An
            /// item that is not a keyword fails the cast, and a null reaches the unchecked __filler
            /// constructor.
            /// </summary>
            protected override SqlPurgeDropTableOption CreateObject(SerializerContext ctx)
            {
                return new SqlPurgeDropTableOption(
                    (SqlKeyword)ctx.Read()
                    , 0);
            }
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlPurgeDropTableOption>
        {
            public Builder(SqlPurgeDropTableOption origin = null) : base(origin)
            {
            }

            public override int TypeId => SqlConstants.PurgeDropTableOption;

            protected override SqlPurgeDropTableOption BuildImpl()
            {
                // With an Origin the builder returns a tracked copy and ignores Comments.
                // Otherwise SqlEmit builds the node from the collected Comments.
                if (Origin != null) return Origin.Copy(CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.PurgeDropTableOption(Comments);
                }
                catch (System.ArgumentNullException exception)
                {
                    // A null member raised during the build surfaces as the base builder's
                    // missing-member exception instead of the raw ArgumentNullException.
                    throw GetMissingMemberException(exception);
                }
            }
        }


        /// <summary>
        /// Serializer.Key returns this constant.
        /// </summary>
        private const long uniqueKey = 639276723486010356;
    }
}
