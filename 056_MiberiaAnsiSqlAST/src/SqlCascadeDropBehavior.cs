/*
 * Models the cascading drop behavior as a syntax node whose single child is the keyword Cascade.
 * Through SqlDropBehavior it can appear as an option of both drop-table and drop-materialized-view
 * statements. The checking constructors, NodeFactory's error nodes, slot access, Copy, Replace,
 * the exported Serializer and the Builder all work on that one child. Copies and replacements are
 * rebuilt through SqlEmit rather than by a constructor.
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
    public class SqlCascadeDropBehavior : SqlDropBehavior
    {
        /// <summary>
        /// This child sits in slot 0. It is non-null after the checking constructors, unchecked
        /// after deserialization, and null in error nodes.
        /// </summary>
        public readonly SqlKeyword Cascade; //(Element at index 0)

        #region Properties

        public const string NodeName = "CascadeDropBehavior";

        /// <summary>
        /// The value must agree with Builder.TypeId, which returns the same SqlConstants entry.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.CascadeDropBehavior;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The validation call sits in the initializer so that a null keyword throws
        /// ArgumentNullException named "Cascade" before the SqlDropBehavior constructor runs. A
        /// non-null keyword passes straight through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCascadeDropBehavior(SqlKeyword cascade)
            : this(MemberValidation(cascade) ? cascade : null, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword cascade)
        {
            var nullMember = null == cascade ? "Cascade" : null;

            if (null != nullMember)
                throw new System.ArgumentNullException(nullMember, "SqlCascadeDropBehavior must not contain null members.");
            return true;
        }

        /// <summary>
        /// The __filler int keeps this overload apart from the checking one. It stores the keyword
        /// without a null check, and the Serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCascadeDropBehavior(SqlKeyword cascade, int __filler)
            : base(0)
        {
            this.Cascade = cascade;
        }

        /// <summary>
        /// Validates the keyword in the same way, then records the location with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCascadeDropBehavior(SqlKeyword cascade, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(cascade) ? cascade : null)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlCascadeDropBehavior(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword cascade)
            : base(ref locationInfo, false)
        {
            this.Cascade = cascade;
        }

        [ExcludeFromCodeCoverage]
        protected SqlCascadeDropBehavior(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SqlCascadeDropBehavior(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Produces an error node with isError true and no Cascade child. NodeFactory calls it when
        /// given a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCascadeDropBehavior(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlCascadeDropBehavior(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        { }

        #endregion

        #region Factory

        class NodeFactory : Zenletia.Common.AST.Factory<SqlCascadeDropBehavior, SqlCascadeDropBehavior.Builder>
        {
            protected override SqlCascadeDropBehavior CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlCascadeDropBehavior(ref location);
            }

            protected override SqlCascadeDropBehavior CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SqlCascadeDropBehavior(text);
            }

            public override SqlCascadeDropBehavior.Builder CreateBuilder(SqlCascadeDropBehavior node)
            {
                return new SqlCascadeDropBehavior.Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlCascadeDropBehavior, Builder> Factory
        {
            // The first read creates the factory, and the static field then returns that same
            // instance.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion

        #region AST Methods

        /// <summary>
        /// Slot 0 passes Cascade to slot.Fill, and any other index throws ArgumentException. This
        /// keeps GetSlot in step with SlotCount, which is 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Cascade);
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
        /// SqlEmit creates the new node from the same Cascade reference, then TrackCopy records the
        /// copy using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCascadeDropBehavior Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateCascadeDropBehavior(this.Cascade);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        #endregion

        #region Replace

        /// <summary>
        /// Each rebuild passes the child through ctx.Apply first, so the replacer decides the new
        /// keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateCascadeDropBehavior(ctx.Apply<SqlKeyword>(this.Cascade));
        }

        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCascadeDropBehavior>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SqlCascadeDropBehavior node, SerializerContext ctx)
            {
                ctx.Write(node.Cascade);
            }
            /// <summary>
            /// The single Read must mirror the single Write in WriteChildren. A non-keyword item
            /// throws on the cast, while a null is accepted because the __filler constructor does
            /// not check it.
            /// </summary>
            protected override SqlCascadeDropBehavior CreateObject(SerializerContext ctx)
            {
                return new SqlCascadeDropBehavior(
                    (SqlKeyword)ctx.Read()
                    , 0);
            }
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlCascadeDropBehavior>
        {
            public Builder(SqlCascadeDropBehavior origin = null) : base(origin)
            {
            }

            public override int TypeId => SqlConstants.CascadeDropBehavior;

            /// <summary>
            /// An origin node is copied with the builder's tracker token. Without one, SqlEmit
            /// creates the node from Comments, and a null member is rethrown as the missing-member
            /// exception.
            /// </summary>
            protected override SqlCascadeDropBehavior BuildImpl()
            {
                if (Origin != null) return Origin.Copy(CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.CascadeDropBehavior(Comments);
                }
                catch (System.ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }


        /// <summary>
        /// Serializer.Key hands out this constant.
        /// </summary>
        private const long uniqueKey = 639276723486011764;
    }
}
