/*
 * Models one drop-table option as a syntax node that holds just the keyword Force. New nodes come
 * from SqlEmit or from constructors that reject a null keyword, and NodeFactory supplies error
 * nodes built from a location or from text. GetSlot and SlotCount expose the child, and Copy and
 * Replace rebuild the node through SqlEmit. The exported Serializer writes and reads the child,
 * and the Builder copies an origin node or asks SqlEmit for a new one.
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
    public class SqlForceDropTableOption : SqlCompound, ISqlDropTableOption
    {
        /// <summary>
        /// This is the only child, at slot 0. It is null only in error nodes, or when
        /// deserialization passes a null through the unchecked constructor.
        /// </summary>
        public readonly SqlKeyword Force; //(Element at index 0)

        #region Properties

        public const string NodeName = "ForceDropTableOption";

        /// <summary>
        /// Returns the same constant as Builder.TypeId, so the node and its builder agree on the
        /// node kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.ForceDropTableOption;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// MemberValidation runs inside the initializer, so a null keyword throws before the base
        /// constructor. Because validation returns true or throws, the keyword itself is always
        /// what gets forwarded.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlForceDropTableOption(SqlKeyword force)
            : this(MemberValidation(force) ? force : null, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword force)
        {
            var nullMember = null == force ? "Force" : null;

            if (null != nullMember)
                throw new System.ArgumentNullException(nullMember, "SqlForceDropTableOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int argument only disambiguates this overload. It performs no null check and is the
        /// constructor Serializer.CreateObject calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlForceDropTableOption(SqlKeyword force, int __filler)
            : base(0)
        {
            this.Force = force;
        }

        [ExcludeFromCodeCoverage]
        internal SqlForceDropTableOption(SqlKeyword force, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(force) ? force : null)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlForceDropTableOption(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword force)
            : base(ref locationInfo, false)
        {
            this.Force = force;
        }

        [ExcludeFromCodeCoverage]
        protected SqlForceDropTableOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SqlForceDropTableOption(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Creates an error node with isError true and an unset Force. NodeFactory returns it for a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlForceDropTableOption(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlForceDropTableOption(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        { }

        #endregion

        #region Factory

        class NodeFactory : Zenletia.Common.AST.Factory<SqlForceDropTableOption, SqlForceDropTableOption.Builder>
        {
            protected override SqlForceDropTableOption CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlForceDropTableOption(ref location);
            }

            protected override SqlForceDropTableOption CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SqlForceDropTableOption(text);
            }

            public override SqlForceDropTableOption.Builder CreateBuilder(SqlForceDropTableOption node)
            {
                return new SqlForceDropTableOption.Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlForceDropTableOption, Builder> Factory
        {
            // Lazily creates the factory on first read and caches it in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion

        #region AST Methods

        /// <summary>
        /// Index 0 passes Force to slot.Fill and returns its result. Any other index throws,
        /// matching SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Force);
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
        /// The copy is a new SqlEmit node built from the same Force reference, recorded through
        /// TrackCopy. The token source is optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlForceDropTableOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateForceDropTableOption(this.Force);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        #endregion

        #region Replace

        /// <summary>
        /// The child goes through ctx.Apply before the node is rebuilt, so the context controls
        /// which keyword the new node holds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateForceDropTableOption(ctx.Apply<SqlKeyword>(this.Force));
        }

        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlForceDropTableOption>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SqlForceDropTableOption node, SerializerContext ctx)
            {
                ctx.Write(node.Force);
            }
            /// <summary>
            /// Reads one item in the same order WriteChildren writes it. A wrong type fails the
            /// cast, and a null is stored unchecked.
            /// </summary>
            protected override SqlForceDropTableOption CreateObject(SerializerContext ctx)
            {
                return new SqlForceDropTableOption(
                    (SqlKeyword)ctx.Read()
                    , 0);
            }
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlForceDropTableOption>
        {
            public Builder(SqlForceDropTableOption origin = null) : base(origin)
            {
            }

            public override int TypeId => SqlConstants.ForceDropTableOption;

            /// <summary>
            /// Copies the Origin with the builder's tracker token when one is set, ignoring
            /// Comments. Otherwise SqlEmit builds from Comments, and a null member is reported as
            /// the base builder's missing-member exception.
            /// </summary>
            protected override SqlForceDropTableOption BuildImpl()
            {
                if (Origin != null) return Origin.Copy(CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.ForceDropTableOption(Comments);
                }
                catch (System.ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }


        /// <summary>
        /// Serializer.Key returns this constant.
        /// </summary>
        private const long uniqueKey = 639276723486009353;
    }
}
