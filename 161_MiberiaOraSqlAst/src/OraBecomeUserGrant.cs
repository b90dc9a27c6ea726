/*
 * Models a grant node with two keyword children, Become (an OraKeyword) and User (a SqlKeyword),
 * as a compound in the Ora SQL syntax tree. Regular nodes come from the validating constructors,
 * from OraEmit calls in Copy, Replace and the Builder, or from the nested Serializer, which writes
 * and reads the two children in one fixed order. The base tree code reaches the children by index
 * through GetSlot and SlotCount. Error nodes, made by NodeFactory from a location or from text,
 * leave both children null.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraBecomeUserGrant : OraCompound, ISqlGrant, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql
    {
        /// <summary>
        /// Slot 0 and the first child written by the Serializer; the validating constructors never
        /// leave it null.
        /// </summary>
        public readonly OraKeyword Become;
        public readonly SqlKeyword User;
        public const string NodeName = "BecomeUserGrant";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key as the identity of this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723779188617L;

        /// <summary>
        /// MemberValidation runs inside the chained call's argument list, so the null check happens
        /// before the base constructor runs; it either throws or returns true, so become is passed
        /// on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraBecomeUserGrant(OraKeyword become, SqlKeyword user)
            : this(MemberValidation(become, user) ? become : null, user, 0)
        {
        }

        /// <summary>
        /// Checks the members in declaration order and names only the first null one: with both
        /// null, the ArgumentNullException's parameter name is "Become".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword become, SqlKeyword user)
        {
            string missing = become is null ? "Become" : user is null ? "User" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "OraBecomeUserGrant must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload from the validating one; it does no null
        /// check, and the Serializer calls it with 0 when restoring children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraBecomeUserGrant(OraKeyword become, SqlKeyword user, int __filler)
            : base(0)
        {
            Become = become;
            User = user;
        }

        /// <summary>
        /// Same check as the plain constructor, but keeps the source location and tells the base
        /// that this is not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraBecomeUserGrant(OraKeyword become, SqlKeyword user, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(become, user) ? become : null, user)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraBecomeUserGrant(ref LocationInfo locationInfo, OraKeyword become, SqlKeyword user)
            : base(ref locationInfo, false)
        {
            Become = become;
            User = user;
        }

        [ExcludeFromCodeCoverage]
        protected OraBecomeUserGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraBecomeUserGrant(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: the base gets isError true and neither child is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraBecomeUserGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraBecomeUserGrant(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.BecomeUserGrant; }
        }

        /// <summary>
        /// Index 0 gives Become and 1 gives User, each cast to Atom for the slot; any other index
        /// throws, so this method and SlotCount must change together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Atom)Become);
            }
            if (index == 1)
            {
                return slot.Fill((Atom)User);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Creates the NodeFactory on first read and returns that same instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraBecomeUserGrant, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Builds the new node through OraEmit from the current Become and User, then registers it
        /// with TrackCopy using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraBecomeUserGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraBecomeUserGrant copy = OraEmit.Instance.CreateBecomeUserGrant(Become, User);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateBecomeUserGrant(ctx.Apply<OraKeyword>(Become), ctx.Apply<SqlKeyword>(User));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraBecomeUserGrant, Builder>
        {
            protected override OraBecomeUserGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraBecomeUserGrant(ref location);
            }

            protected override OraBecomeUserGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraBecomeUserGrant(text);
            }

            public override Builder CreateBuilder(OraBecomeUserGrant node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. C# evaluates arguments left to right, so
        /// in CreateObject the first Read yields Become and the second User, matching the order in
        /// WriteChildren.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraBecomeUserGrant>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraBecomeUserGrant node, SerializerContext ctx)
            {
                ctx.Write<OraKeyword>(node.Become);
                ctx.Write<SqlKeyword>(node.User);
            }

            protected override OraBecomeUserGrant CreateObject(SerializerContext ctx)
            {
                return new OraBecomeUserGrant((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraBecomeUserGrant>
        {
            public Builder(OraBecomeUserGrant origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return OraConstants.BecomeUserGrant; }
            }

            /// <summary>
            /// With an origin node the builder returns a tracked copy of it; otherwise OraEmit
            /// builds from Comments, and any ArgumentNullException is rethrown as the exception
            /// from GetMissingMemberException.
            /// </summary>
            protected override OraBecomeUserGrant BuildImpl()
            {
                if (Origin is object)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.BecomeUserGrant(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
