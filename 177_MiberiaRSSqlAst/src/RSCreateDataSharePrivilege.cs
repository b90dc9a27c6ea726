/*
 * Models a CREATE DATASHARE privilege as an immutable tree node with two keyword children, Create
 * and DataShare. The internal constructors reject null children. The error-node constructors,
 * built from a location or from raw text, leave both children unset. Generic traversal reads the
 * children through GetSlot, and the nested serializer writes and reads them in that same order.
 * Copy and Replace rebuild the node through RSEmit.Instance, and the Builder returns a copy when
 * it was seeded with an existing node.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Ast
{

    public class RSCreateDataSharePrivilege : RSCompound, ISqlObjectPrivileges 
    {
        /// <summary>
        /// Both fields are assigned only by the two constructors that take children, so on error
        /// nodes they stay null.
        /// </summary>
        public readonly SqlKeyword Create;
        public readonly RSKeyword DataShare;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always forwards
        /// create unchanged. It also makes the null check run before the chained constructor and
        /// its base call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSCreateDataSharePrivilege(SqlKeyword create, RSKeyword dataShare)
            : this(MemberValidation(create, dataShare) ? create : null, dataShare, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, RSKeyword dataShare)
        { 
            // Checks the members in declaration order and names only the first null one, so with
            // both children null the exception names Create.
            var nullMemberName = create == null ? "Create" :
                 dataShare == null ? "DataShare" :
                 null;
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, @"RSCreateDataSharePrivilege must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores children without any null check, and the trailing int only gives this overload a
        /// signature distinct from the validated one. The serializer relies on this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSCreateDataSharePrivilege(SqlKeyword create, RSKeyword dataShare, int __filler)
            : base(0)
        {
            Create = create;
            DataShare = dataShare;
        }


        /// <summary>
        /// Applies the same null validation as the two-argument constructor but keeps the source
        /// location, passing it by ref to the base with the error flag off.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSCreateDataSharePrivilege(SqlKeyword create, RSKeyword dataShare, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(create, dataShare) ? create : null, dataShare)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSCreateDataSharePrivilege(ref LocationInfo locationInfo, SqlKeyword create, RSKeyword dataShare)
            : base(ref locationInfo, false)
        {
            Create = create;
            DataShare = dataShare;
        }

        /// <summary>
        /// Leaves the error flag to the subclass and assigns no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSCreateDataSharePrivilege(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds from a text sequence through the base constructor, and NodeFactory uses it for
        /// text-based error nodes, so both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSCreateDataSharePrivilege(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes isError as true to the base, and NodeFactory uses it for location-based error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSCreateDataSharePrivilege(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSCreateDataSharePrivilege(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return RSConstants.CreateDataSharePrivilege; }
        }

        /// <summary>
        /// Exposes children by position: 0 is Create and 1 is DataShare. SlotCount must stay in
        /// step with these cases, and any other index, negatives included, throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                     return slot.Fill(Create);
                 case 1:
                     return slot.Fill(DataShare);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        public const string NodeName = "CreateDataSharePrivilege";

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        static private NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<RSCreateDataSharePrivilege, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        

            [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSCreateDataSharePrivilege, Builder>
        {
            protected override RSCreateDataSharePrivilege CreateErrorNode(ref LocationInfo location)
            {
                return new RSCreateDataSharePrivilege(ref location);
            }

            protected override RSCreateDataSharePrivilege CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSCreateDataSharePrivilege(text);
            }

            public override Builder CreateBuilder(RSCreateDataSharePrivilege node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets MEF composition discover this as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSCreateDataSharePrivilege>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// This write order fixes the read order in CreateObject: Create first, then DataShare.
            /// </summary>
            protected override void WriteChildren(RSCreateDataSharePrivilege node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                ctx.Write(node.DataShare);
            }

            /// <summary>
            /// Casts the children back in written order and goes through the filler constructor, so
            /// no null check runs and no LocationInfo is attached.
            /// </summary>
            protected override RSCreateDataSharePrivilege CreateObject(SerializerContext ctx)
            {
                return new RSCreateDataSharePrivilege(
                    (SqlKeyword) ctx.Read(),
                    (RSKeyword) ctx.Read(),
                    0);
            }
        }

        private const long uniqueKey = 639276723832883384L;

        /// <summary>
        /// Rebuilds from the same child references through RSEmit.Instance, then hands the copy and
        /// the optional token source to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSCreateDataSharePrivilege Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = RSEmit.Instance.CreateCreateDataSharePrivilege(Create, DataShare);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }


        /// <summary>
        /// Runs ctx.Apply on each child in slot order and builds a new node from the results,
        /// leaving this node as it was.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateCreateDataSharePrivilege(ctx.Apply(Create), ctx.Apply(DataShare));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSCreateDataSharePrivilege>
        {
            public Builder(RSCreateDataSharePrivilege origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return RSConstants.CreateDataSharePrivilege; }
            }

            /// <summary>
            /// A builder seeded with a node returns that node's copy, tracked with
            /// CopyTrackerToken. Otherwise it calls RSEmit with Comments only and turns an
            /// ArgumentNullException into the exception from GetMissingMemberException.
            /// </summary>
            protected override RSCreateDataSharePrivilege BuildImpl()
            {
                if (Origin != null) return Origin.Copy(CopyTrackerToken);
                try
                {
                    return RSEmit.Instance.CreateDataSharePrivilege(
                            Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
