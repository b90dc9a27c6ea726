using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Instances of this type represent generated concrete AST nodes derived from
    /// 'OraDebugConnectSessionGrant'.
    /// </summary>
    public class OraDebugConnectSessionGrant : OraCompound, ISqlGrant
    {
        #region - Members -

        /// <summary>
        /// Gets the SqlKeyword instance associated with this node.
        /// </summary>
        /// <value>This member is read-only.</value>
        public readonly SqlKeyword Debug;
        /// <summary>
        /// Gets the SqlKeyword instance associated with this node.
        /// </summary>
        /// <value>This member is read-only.</value>
        public readonly SqlKeyword Connect;
        /// <summary>
        /// Gets the SqlKeyword instance associated with this node.
        /// </summary>
        /// <value>This member is read-only.</value>
        public readonly SqlKeyword Session;
        /// <summary>
        /// Name used by serialization mechanisms.
        /// </summary>
        public const string NodeName = "DebugConnectSessionGrant";
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        internal OraDebugConnectSessionGrant(SqlKeyword debug, SqlKeyword connect, SqlKeyword session)
            : this(MemberValidation(debug, connect, session) ? debug : null, connect, session, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword debug, SqlKeyword connect, SqlKeyword session)
        {
            string error = debug == null ? "Debug"
                : connect == null ? "Connect"
                : session == null ? "Session"
                : null;
            if (error != null)
            {
                throw new ArgumentNullException(error, "OraDebugConnectSessionGrant must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraDebugConnectSessionGrant(SqlKeyword debug, SqlKeyword connect, SqlKeyword session, int __filler)
            : base(0)
        {
            this.Debug = debug;
            this.Connect = connect;
            this.Session = session;
        }

        [ExcludeFromCodeCoverage]
        internal OraDebugConnectSessionGrant(SqlKeyword debug, SqlKeyword connect, SqlKeyword session, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(debug, connect, session) ? debug : null, connect, session)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraDebugConnectSessionGrant(ref LocationInfo locationInfo, SqlKeyword debug, SqlKeyword connect, SqlKeyword session)
            : base(ref locationInfo, false)
        {
            this.Debug = debug;
            this.Connect = connect;
            this.Session = session;
        }

        [ExcludeFromCodeCoverage]
        protected OraDebugConnectSessionGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraDebugConnectSessionGrant(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraDebugConnectSessionGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraDebugConnectSessionGrant(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// An integer determined by the AST elements classification. Used to perform
        /// internal transformations and simplifications.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.DebugConnectSessionGrant;
            }
        }

        /// <summary>
        /// Returns the AST element appearing on the position with the index
        /// indicated as parameter.
        /// </summary>
        /// <param name="index">A valid index corresponding with the concrete AST element required.</param>
        /// <returns>
        /// Because this node is concrete, the returning type always matches with
        /// the appropriate AST element.
        /// </returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Debug);
                case 1:
                    return slot.Fill(Connect);
                case 2:
                    return slot.Fill(Session);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// The count of members within the node. Always 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        #endregion

        #region - Factory and Builder -

        /// <summary>
        /// This element is used to create instances of the class
        /// OraDebugConnectSessionGrant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraDebugConnectSessionGrant, Builder> Factory
        {
            get
            {
                return OraDebugConnectSessionGrant.factory ??
                    (OraDebugConnectSessionGrant.factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraDebugConnectSessionGrant, Builder>
        {
            protected override OraDebugConnectSessionGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraDebugConnectSessionGrant(ref location);
            }

            protected override OraDebugConnectSessionGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraDebugConnectSessionGrant(text);
            }

            public override Builder CreateBuilder(OraDebugConnectSessionGrant node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region - Copy, Equals and Replace -

        /// <summary>
        /// Creates a new, mutable tree rooted at a copy of this node.
        /// </summary>
        /// <returns>A new tree isolated from this one.</returns>
        /// <remarks>
        /// All nodes that participate within this node are recursively copied, also.
        /// </remarks>
        /// <param name="trackerTokenSource">
        /// An optional source that provides node-tracking tokens
        /// that enable correlating original nodes with their copies after deep copy operations.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraDebugConnectSessionGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateDebugConnectSessionGrant(
                this.Debug,
                this.Connect,
                this.Session);
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateDebugConnectSessionGrant(
                ctx.Apply<SqlKeyword>(this.Debug),
                ctx.Apply<SqlKeyword>(this.Connect),
                ctx.Apply<SqlKeyword>(this.Session));
        }

        #endregion

        #region - Serialization -

        /// <summary>
        /// This type is involved within internal mechanisms used to persist nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraDebugConnectSessionGrant>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(OraDebugConnectSessionGrant node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Debug);
                ctx.Write<SqlKeyword>(node.Connect);
                ctx.Write<SqlKeyword>(node.Session);
            }

            protected override OraDebugConnectSessionGrant CreateObject(SerializerContext ctx)
            {
                return new OraDebugConnectSessionGrant(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(), 
                    0);
            }
        }

        private const long uniqueKey = 639276723779401572;

        #endregion

        #region - Builder implementation -

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDebugConnectSessionGrant>
        {
            public Builder(OraDebugConnectSessionGrant origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.DebugConnectSessionGrant;
                }
            }

            protected override OraDebugConnectSessionGrant BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.DebugConnectSessionGrant(
                        this.Comments);
                }
                catch (System.ArgumentNullException ae)
                {
                    throw this.GetMissingMemberException(ae);
                }
            }
        }
        #endregion
    }
}
