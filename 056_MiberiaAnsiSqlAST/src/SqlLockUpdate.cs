/*
 * Defines a lock-strength node that wraps a single Update keyword and derives from the abstract
 * lock-strength base. The internal constructors reject a null keyword, while the filler
 * constructor used by the serializer stores it unchecked. GetSlot exposes the keyword as the only
 * slot. Copies, replacements and builder output are all produced through SqlEmit, and the static
 * Factory hands out builders and error nodes.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    public class SqlLockUpdate : SqlLockStrengthBase
    {
        public readonly SqlKeyword Update;

        public const string NodeName = "LockUpdate";

        static NodeFactory factory;

        const long uniqueKey = 639276723486306777L;

        /// <summary>
        /// Calls MemberValidation inside the initializer. Because that method returns true or
        /// throws, the conditional always forwards update.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlLockUpdate(
            SqlKeyword update
        ) : this(MemberValidation(
            update
        ) ? update : null
            , 0
        ) { }

        /// <summary>
        /// Throws ArgumentNullException naming Update when the keyword is null; otherwise returns
        /// true so it can be used in a conditional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            SqlKeyword update
        )
        {
            var errorPropertyName = update == null ? nameof(Update)
                : default;
            if (errorPropertyName != default)
                throw new System.ArgumentNullException(errorPropertyName, $"{nameof(SqlLockUpdate)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// This overload is distinguished only by its filler parameter. It stores update without a
        /// null check and passes 0 to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLockUpdate(
            SqlKeyword update
            , int __filler
        ) : base(0)
        {
            Update = update;
        }

        /// <summary>
        /// A validating constructor that also records where the node came from, forwarding the
        /// location by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlLockUpdate(
            SqlKeyword update
            , ref LocationInfo locationInfo
        ) : this(
            ref locationInfo,
       MemberValidation(
            update
        ) ? update : null
        )
        { }

        /// <summary>
        /// Builds a located node that is not an error, since the base receives false for isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLockUpdate(
            ref LocationInfo locationInfo
            , SqlKeyword update
        ) : base(ref locationInfo, false)
        {
            Update = update;
        }

        [ExcludeFromCodeCoverage]
        protected SqlLockUpdate(
            ref LocationInfo locationInfo
            , bool isError
        ) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlLockUpdate(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Always builds an error node at the location. NodeFactory's location overload relies on
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlLockUpdate(
            ref LocationInfo locationInfo
        ) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlLockUpdate(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.LockUpdate;
            }
        }

        /// <summary>
        /// Only index 0 is valid and yields Update; every other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                 return slot.Fill(Update);
            }
            
            throw new System.ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// One slot, matching the single index GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// The NodeFactory is created on first read and reused after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlLockUpdate, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Rebuilds an equivalent node from Update through SqlEmit and registers it through
        /// TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlLockUpdate Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateLockUpdate(Update);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds the replacement node from whatever the context returns for Update.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateLockUpdate
                (ctx.Apply(Update));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlLockUpdate, Builder>
        {
            protected override SqlLockUpdate CreateErrorNode(
                    ref LocationInfo location
                ) => new SqlLockUpdate(ref location);

            protected override SqlLockUpdate CreateErrorNode(
                    Sequence<PlainAtom> text)
                => new SqlLockUpdate(text);

            public override Builder CreateBuilder(SqlLockUpdate node)
                => new Builder(node);
        }

        /// <summary>
        /// Found through its ISerializerDelegate export. Key ties serialized data to this node
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlLockUpdate>
        {
            public override long Key
            {
                get { 
                    return uniqueKey; 
                }
            }
 
            protected override void WriteChildren(SqlLockUpdate node, SerializerContext ctx)
            {
                ctx.Write(node.Update);
            }

            /// <summary>
            /// Reads back the single keyword written by WriteChildren and uses the unvalidated
            /// constructor, so a null value read here is not rejected.
            /// </summary>
            protected override SqlLockUpdate CreateObject(SerializerContext ctx)
            {
                return new SqlLockUpdate(
                    (SqlKeyword)ctx.Read()
                , 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlLockUpdate>
        {
            public Builder(SqlLockUpdate origin = default) : base(origin) { }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.LockUpdate;
                }
            }

            /// <summary>
            /// Copies Origin when one is present. Otherwise it asks SqlEmit for a new node built
            /// from the builder's comments, and turns an ArgumentNullException into the exception
            /// from GetMissingMemberException.
            /// </summary>
            protected override SqlLockUpdate BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);

                try
                {
                    return SqlEmit.Instance.LockUpdate
	(Comments)
                    ;
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
