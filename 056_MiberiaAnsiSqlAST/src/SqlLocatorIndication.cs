/*
 * Defines an immutable syntax node with two keyword children, Aas then Locator. Public callers
 * reach it through the static Factory and the nested Builder. The internal constructors reject
 * null children, while the protected constructor taking a filler integer stores them unchecked,
 * and the serializer uses that one. GetSlot and SlotCount expose the children by position, and the
 * serializer writes them in the same order. Copies and replacements are rebuilt through SqlEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    public class SqlLocatorIndication : SqlCompound
    {
        public readonly SqlKeyword Aas;
        public readonly SqlKeyword Locator;

        public const string NodeName = "LocatorIndication";

        static NodeFactory factory;

        const long uniqueKey = 639276723486305541L;

        /// <summary>
        /// MemberValidation runs inside the chained call because a constructor initializer is the
        /// only place code can run before delegating. It either returns true or throws, so the
        /// conditional always passes aas through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlLocatorIndication(
            SqlKeyword aas
            ,SqlKeyword locator
        ) : this(MemberValidation(
            aas
            ,locator
        ) ? aas : null
            , locator
            , 0
        ) { }

        /// <summary>
        /// Checks members in declaration order and reports only the first null one, so with both
        /// null the exception names Aas. It returns true so it can sit inside a conditional
        /// expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            SqlKeyword aas
            ,SqlKeyword locator
        )
        {
            var errorPropertyName = aas == null ? nameof(Aas)
                : locator == null ? nameof(Locator)
                : default;
            if (errorPropertyName != default)
                throw new System.ArgumentNullException(errorPropertyName, $"{nameof(SqlLocatorIndication)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The filler parameter only gives this unvalidated constructor a signature distinct from
        /// the internal validating one. It stores the members as given and passes 0 to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLocatorIndication(
            SqlKeyword aas
            ,SqlKeyword locator
            , int __filler
        ) : base(0)
        {
            Aas = aas;
            Locator = locator;
        }

        /// <summary>
        /// Applies the same validation as the two-argument constructor, but also carries the source
        /// location, which is forwarded by reference to the protected constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlLocatorIndication(
            SqlKeyword aas
            ,SqlKeyword locator
            , ref LocationInfo locationInfo
        ) : this(
            ref locationInfo,
       MemberValidation(
            aas
            ,locator
        ) ? aas : null
            , locator
        )
        { }

        /// <summary>
        /// Passes false as the base isError flag, so the node at this location is well formed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLocatorIndication(
            ref LocationInfo locationInfo
            , SqlKeyword aas
            , SqlKeyword locator
        ) : base(ref locationInfo, false)
        {
            Aas = aas;
            Locator = locator;
        }

        [ExcludeFromCodeCoverage]
        protected SqlLocatorIndication(
            ref LocationInfo locationInfo
            , bool isError
        ) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlLocatorIndication(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// The location-only overload always passes true for isError. NodeFactory uses it and the
        /// raw-text overload to build error nodes with no children set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlLocatorIndication(
            ref LocationInfo locationInfo
        ) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlLocatorIndication(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.LocatorIndication;
            }
        }

        /// <summary>
        /// Index 0 is Aas and index 1 is Locator. Any other index, including a negative one,
        /// throws, so callers must stay below SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                 return slot.Fill(Aas);
            }
            if (index == 1)
            {
                 return slot.Fill(Locator);
            }
            
            throw new System.ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must agree with the indices GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Creates a NodeFactory on first access and returns that same instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlLocatorIndication, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Builds a new node from the current children through SqlEmit, then records it with
        /// TrackCopy. The token source may be left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlLocatorIndication Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateLocatorIndication(Aas, Locator);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes each child through the context before rebuilding, so the replacement keeps the
        /// Aas, Locator order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateLocatorIndication
                (ctx.Apply(Aas), ctx.Apply(Locator));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlLocatorIndication, Builder>
        {
            protected override SqlLocatorIndication CreateErrorNode(
                    ref LocationInfo location
                ) => new SqlLocatorIndication(ref location);

            protected override SqlLocatorIndication CreateErrorNode(
                    Sequence<PlainAtom> text)
                => new SqlLocatorIndication(text);

            public override Builder CreateBuilder(SqlLocatorIndication node)
                => new Builder(node);
        }

        /// <summary>
        /// Exported so it can be found as an ISerializerDelegate. Key returns the type's constant
        /// so stored data can be matched back to this serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlLocatorIndication>
        {
            public override long Key
            {
                get { 
                    return uniqueKey; 
                }
            }
 
            /// <summary>
            /// The write order must match the read order in CreateObject: Aas first, then Locator.
            /// </summary>
            protected override void WriteChildren(SqlLocatorIndication node, SerializerContext ctx)
            {
                ctx.Write(node.Aas);
                ctx.Write(node.Locator);
            }

            /// <summary>
            /// Reads the children in the order they were written and uses the filler constructor,
            /// so deserialized nodes are not checked for null members.
            /// </summary>
            protected override SqlLocatorIndication CreateObject(SerializerContext ctx)
            {
                return new SqlLocatorIndication(
                    (SqlKeyword)ctx.Read()
                    ,(SqlKeyword)ctx.Read()
                , 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlLocatorIndication>
        {
            public Builder(SqlLocatorIndication origin = default) : base(origin) { }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.LocatorIndication;
                }
            }

            /// <summary>
            /// With an origin node, the result is a tracked copy of it. Otherwise SqlEmit creates
            /// the node from the collected comments, and an ArgumentNullException is rethrown as
            /// the exception built by GetMissingMemberException.
            /// </summary>
            protected override SqlLocatorIndication BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);

                try
                {
                    return SqlEmit.Instance.LocatorIndication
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
