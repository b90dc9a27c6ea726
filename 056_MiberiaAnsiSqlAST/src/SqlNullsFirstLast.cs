/*
 * Defines the index-element option node made of a Nulls keyword followed by a SqlNullDirection
 * modifier. Internal constructors check both children for null before chaining to protected
 * constructors that only assign them. GetSlot, the Serializer, Copy and Replace all handle the
 * children in the order Nulls, then NullDirec. The Builder keeps the direction as a plain
 * NullDirection value, and on build it either copies its origin with that direction or has SqlEmit
 * create a new node from it.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;

    /// <summary>
    /// Represents a nulls first last index element.
    /// </summary>
    public class SqlNullsFirstLast : SqlCompound, ISqlIndexElementOption
    {
        public readonly SqlKeyword Nulls;
        /// <summary>
        /// A keyword node whose Kind carries the direction; the Builder recovers the direction by
        /// casting Kind back to NullDirection.
        /// </summary>
        public readonly SqlNullDirection NullDirec;

        public const string NodeName = "NullsFirstLast";

        private const long uniqueKey = 639276723486316613L;

        #region Factory

        /// <summary>
        /// The conditional only exists to run MemberValidation before chaining, and that method
        /// either throws or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlNullsFirstLast(SqlKeyword nulls, SqlNullDirection nullDirec) : 
            this(MemberValidation(nulls, nullDirec) ? nulls : null, nullDirec, 0)
        {            
        }

        /// <summary>
        /// Checks Nulls before NullDirec and throws for the first null. Example: if both are null,
        /// the exception names "Nulls" and NullDirec is never reported.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlKeyword nulls, SqlNullDirection nullDirec)
        {
            var name =   nulls == null                        ? "Nulls"
                       : nullDirec == null                    ? "NullDirec"
                       : null;
            if (name != null)
                throw new ArgumentNullException(name, $"SqlNullsFirstLast must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns without validation and is the constructor the Serializer reads through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlNullsFirstLast(SqlKeyword nulls, SqlNullDirection nullDirec, int __filler) : 
            base(0)
        {
            this.Nulls = nulls;
            this.NullDirec = nullDirec;
        }

        /// <summary>
        /// Validates both children, then keeps the location and passes isError false through the
        /// protected constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlNullsFirstLast(SqlKeyword nulls, SqlNullDirection nullDirec, ref LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(nulls, nullDirec) ? nulls : null, nullDirec)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlNullsFirstLast(ref LocationInfo locationInfo, SqlKeyword nulls, SqlNullDirection nullDirec) : 
            base(ref locationInfo, false)
        {
            this.Nulls = nulls;
            this.NullDirec = nullDirec;
        }

        /// <summary>
        /// This constructor and the following ones leave both children unset for error or base-only
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlNullsFirstLast(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlNullsFirstLast(Sequence<PlainAtom> text) : 
            base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlNullsFirstLast(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlNullsFirstLast(PlainAtom node) : 
            base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.NullsFirstLast; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Nulls and slot 1 is NullDirec; other indexes throw, which is consistent
            // with SlotCount 2.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Nulls);
                case 1:
                    return slot.Fill(this.NullDirec);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SqlNullsFirstLast, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlNullsFirstLast, Builder>
        {
            protected override SqlNullsFirstLast CreateErrorNode(ref LocationInfo location)
            {
                return new SqlNullsFirstLast(ref location);
            }

            protected override SqlNullsFirstLast CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlNullsFirstLast(text);
            }

            public override Builder CreateBuilder(SqlNullsFirstLast node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))] // make compositional
        new internal class Serializer : Compound.CompoundSerializer<SqlNullsFirstLast>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The write order must match CreateObject's read order (keyword first, direction
            /// second), because the reader casts each value by its position.
            /// </summary>
            protected override void WriteChildren(SqlNullsFirstLast node, SerializerContext ctx)
            {
                ctx.Write(node.Nulls     );
                ctx.Write(node.NullDirec);
            }
            protected override SqlNullsFirstLast CreateObject(SerializerContext ctx)
            {
                return new SqlNullsFirstLast(
                (SqlKeyword)ctx.Read(),
                (SqlNullDirection)ctx.Read(),
                0);
            }
        }
        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public SqlNullsFirstLast Copy(NullDirection? nullDirec = default(NullDirection?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Nulls is reused as it is. A null direction argument keeps the existing
            // SqlNullDirection node, while a given value is turned into a new modifier through
            // SqlEmit. The new node is then registered with TrackCopy.
            var newNode = SqlEmit.Instance.CreateNullsFirstLast(
                            this.Nulls,
                            nullDirec == null              ? this.NullDirec            
                                                           : SqlEmit.Instance.NullDirection(nullDirec.Value));
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Passes both children through the replacer context, in order, before emitting a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateNullsFirstLast(
                    ctx.Apply(this.Nulls),
                    ctx.Apply(this.NullDirec));
        }

        /// <summary>
        /// Represents the mutable version of SqlNullsFirstLast.
        /// </summary>
        [ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<SqlNullsFirstLast>
        {
            /// <summary>
            /// Being a value type, this field can't be null, so a fresh builder carries the enum's
            /// default value unless NullDirec is set.
            /// </summary>
            private NullDirection nullDirec;

            public Builder(SqlNullsFirstLast origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Recovers the direction from the origin's modifier by casting its Kind back
                    // to NullDirection.
                    this.nullDirec = (NullDirection)origin.NullDirec.Kind;
                }
            }

            public override int TypeId { get { return SqlConstants.NullsFirstLast; } }

            #region Properties
            public NullDirection NullDirec
            {
                get
                {
                    return this.nullDirec;
                }
                set
                {
                    // The new value takes effect only at build time; SetModified records the
                    // change.
                    this.nullDirec = value;
                    this.SetModified();
                }
            }
            #endregion


            /// <summary>
            /// Creates a node from the current state of the builder.
            /// Does not perform child parent check.
            /// If the node had never been built before, then allocates a whole new node.
            /// If the node had been built before, then it performs a semantic copy using the given origin.
            /// </summary>
            protected override SqlNullsFirstLast BuildImpl()
            {
                if (this.Origin != null)
                {
                    var node = this.Origin;
                    // The non-nullable field converts to a non-null NullDirection?, so Copy builds
                    // a new modifier from it instead of reusing the origin's node, even when the
                    // direction is unchanged.
                    return node.Copy(this.nullDirec, this.CopyTrackerToken);
                }
                try
                {
                    var env = SqlEmit.Instance;
                    // Without an origin, SqlEmit creates the node from the direction and the
                    // builder's comments.
                    return env.NullsFirstLast(this.nullDirec, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Turns a missing-member ArgumentNullException into the base class's
                    // exception.
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
