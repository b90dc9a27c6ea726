/*
 * Represents the grant clause CREATE [ANY] CUBE BUILD PROCESS as an immutable syntax-tree node
 * with five keyword children, of which only Any is optional. The validating constructors run
 * MemberValidation before chaining, so they cannot produce a node with a null required keyword;
 * the filler constructor and the error-node constructors skip that check. Tree walkers reach the
 * children by slot index. Copy and Replace rebuild the node through OraEmit, and the nested
 * Serializer writes and reads the children in one fixed order. The nested Builder records only
 * whether ANY is present and turns that into a Copy of an existing node or a fresh node from
 * OraEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Ora.Sql.Ast
{
    /// <remarks>
    /// from sqlgrant: CREATE [ANY] CUBE BUILD PROCESS TO 
    /// </remarks>
    public class OraCreateCubeBuildProcessGrant : OraCompound, ISqlGrant
    {

        #region Node

        /// <summary>
        /// Required keyword children; the validating constructors reject null for each of them.
        /// </summary>
        public readonly SqlKeyword Create;
        /// <summary>
        /// Optional ANY keyword; an empty Option means the grant was written without ANY.
        /// </summary>
        public readonly Option<SqlKeyword> Any;
        public readonly SqlKeyword Cube;
        public readonly SqlKeyword Build;
        public readonly OraKeyword Process;

        public const string NodeName = "CreateCubeBuildProcessGrant";

        /// <summary>
        /// MemberValidation runs inside the initializer so the check happens before chaining; it
        /// either returns true or throws, so create is passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateCubeBuildProcessGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword cube, SqlKeyword build, OraKeyword process)
          : this(MemberValidation(create, cube, build, process) ? create : default, any, cube, build, process, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword cube, SqlKeyword build, OraKeyword process)
        {
            // Checks in declaration order and names only the first null member, e.g. with Cube and
            // Process both null it reports Cube; Any is an Option and is not checked.
            var memberName = create == null ? "Create" : cube == null ? "Cube" : build == null ? "Build" : process == null ? "Process" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, $"{nameof(OraCreateCubeBuildProcessGrant)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int parameter only tells this overload apart from the validating one; it calls
        /// base(0) without location info and without MemberValidation, and it is the overload the
        /// Serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateCubeBuildProcessGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword cube, SqlKeyword build, OraKeyword process, int __filler)
          : base(0)
        {
            Create = create;
            Any = any;
            Cube = cube;
            Build = build;
            Process = process;
        }

        // Constructor with all child members, for normal construction and factories
        [ExcludeFromCodeCoverage]
        internal OraCreateCubeBuildProcessGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword cube, SqlKeyword build, OraKeyword process, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(create, cube, build, process) ? create : default, any, cube, build, process)
        {
        }

        // constructor with location info
        [ExcludeFromCodeCoverage]
        protected OraCreateCubeBuildProcessGrant(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlKeyword> any, SqlKeyword cube, SqlKeyword build, OraKeyword process)
          : base(ref locationInfo, false)
        {
            Create = create;
            Any = any;
            Cube = cube;
            Build = build;
            Process = process;
        }

        // plain constructor, for error nodes
        [ExcludeFromCodeCoverage]
        protected OraCreateCubeBuildProcessGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        // plain constructor, for error nodes
        [ExcludeFromCodeCoverage]
        protected internal OraCreateCubeBuildProcessGrant(Sequence<PlainAtom> text) : base(text)
        {
        }

        // plain constructor, for error nodes
        [ExcludeFromCodeCoverage]
        protected internal OraCreateCubeBuildProcessGrant(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraCreateCubeBuildProcessGrant(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.CreateCubeBuildProcessGrant;

        /// <summary>
        /// Maps indexes 0 to 4 to the children in source order, and the optional Any fills its slot
        /// through its own Fill so an empty Option is handled there; the cases must stay in step
        /// with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Create);
                case 1: return Any.Fill(ref slot);
                case 2: return slot.Fill(Cube);
                case 3: return slot.Fill(Build);
                case 4: return slot.Fill(Process);
                // Any index outside 0..4 throws instead of returning an empty slot.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;


        /// <summary>
        /// Holds the factory once it is created on the first read of Factory, and reuses it after
        /// that.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<OraCreateCubeBuildProcessGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCreateCubeBuildProcessGrant, Builder>
        {
            protected override OraCreateCubeBuildProcessGrant CreateErrorNode(ref LocationInfo location) => new OraCreateCubeBuildProcessGrant(ref location);

            protected override OraCreateCubeBuildProcessGrant CreateErrorNode(Sequence<PlainAtom> text) => new OraCreateCubeBuildProcessGrant(text);

            public override Builder CreateBuilder(OraCreateCubeBuildProcessGrant node) => new Builder(node);
        }

        /// <summary>
        /// Makes a copy of the node, optionaly replacing any properties in the process.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCreateCubeBuildProcessGrant Copy(bool? any = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null flag keeps the current Any, true puts in the shared ANY keyword and false
            // drops it; e.g. Copy(false) on a node with ANY gives CREATE CUBE BUILD PROCESS and
            // reuses the other four keywords as they are.
            var result = OraEmit.Instance.CreateCreateCubeBuildProcessGrant(Create, any.HasValue ? (any.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Any : Option.Empty) : Any, Cube, Build, Process);

            // Links the new node to this one for copy tracking through the given token source,
            // which may be left at its default.
            base.TrackCopy(result, trackerTokenSource);

            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Passes each child through the replacer context in slot order and builds a new node
            // through OraEmit, so a replaced child leads to a new node and this one stays
            // unchanged.
            return OraEmit.Instance.CreateCreateCubeBuildProcessGrant(
            ctx.Apply(Create),
            ctx.Apply(Any),
            ctx.Apply(Cube),
            ctx.Apply(Build),
            ctx.Apply(Process));
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Returned as the serializer Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723779223969L;

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCreateCubeBuildProcessGrant>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraCreateCubeBuildProcessGrant node, SerializerContext ctx)
            {
                // The write order Create, Any, Cube, Build, Process must match the read order in
                // CreateObject.
                ctx.Write(node.Create);
                node.Any.Serialize(ctx);
                ctx.Write(node.Cube);
                ctx.Write(node.Build);
                ctx.Write(node.Process);
            }

            protected override OraCreateCubeBuildProcessGrant CreateObject(SerializerContext ctx)
            {
                // Reads the children back in written order and uses the filler constructor, so no
                // null check and no location info is applied.
                return new OraCreateCubeBuildProcessGrant(
            (SqlKeyword) ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (OraKeyword) ctx.Read(), 0);
            }
        }

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCreateCubeBuildProcessGrant>
        {
            public override int TypeId => OraConstants.CreateCubeBuildProcessGrant;

            /// <summary>
            /// Three states: null leaves the origin's Any as it is on Copy, true adds ANY and false
            /// removes it.
            /// </summary>
            private bool? any;
            /// <summary>
            /// Setting the flag always marks the builder as modified, even when the value is the
            /// same.
            /// </summary>
            public bool? Any { get { return any; } set { any = value; SetModified(); } }

            public Builder(OraCreateCubeBuildProcessGrant origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    // The flag is set, always to true, only when the origin has ANY; otherwise it
                    // stays null, which Copy treats as keeping the origin's empty Any.
                    if (origin.Any.HasValue)
                    {
                        this.any = origin.Any.HasValue;
                    }
                }
            }

            protected override OraCreateCubeBuildProcessGrant BuildImpl()
            {
                // With an origin, the result is a copy that applies only the ANY flag and the
                // builder's copy-tracker token.
                if (Origin != null)
                {
                    return Origin.Copy(any, CopyTrackerToken);
                }

                try
                {
                    // With no origin, a new node is made from the flag and the collected comments;
                    // an ArgumentNullException from it is turned into the builder's missing-member
                    // exception.
                    return OraEmit.Instance.CreateCubeBuildProcessGrant(any, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion
    }
}
