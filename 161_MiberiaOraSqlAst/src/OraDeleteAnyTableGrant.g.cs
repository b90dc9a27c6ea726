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
    /// 'OraDeleteAnyTableGrant'.
    /// </summary>
    public class OraDeleteAnyTableGrant : OraCompound, ISqlGrant
    {
        #region - Members -

        /// <summary>
        /// Gets the SqlKeyword instance associated with this node.
        /// </summary>
        /// <value>This member is read-only.</value>
        public readonly SqlKeyword Delete;
        /// <summary>
        /// Gets the SqlKeyword instance associated with this node.
        /// </summary>
        /// <value>This member is read-only.</value>
        public readonly SqlKeyword Any;
        /// <summary>
        /// Gets the SqlKeyword instance associated with this node.
        /// </summary>
        /// <value>This member is read-only.</value>
        public readonly SqlKeyword Table;
        /// <summary>
        /// Name used by serialization mechanisms.
        /// </summary>
        public const string NodeName = "DeleteAnyTableGrant";
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        internal OraDeleteAnyTableGrant(SqlKeyword delete, SqlKeyword any, SqlKeyword table)
            : this(MemberValidation(delete, any, table) ? delete : null, any, table, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword delete, SqlKeyword any, SqlKeyword table)
        {
            string error = delete == null ? "Delete"
                : any == null ? "Any"
                : table == null ? "Table"
                : null;
            if (error != null)
            {
                throw new ArgumentNullException(error, "OraDeleteAnyTableGrant must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraDeleteAnyTableGrant(SqlKeyword delete, SqlKeyword any, SqlKeyword table, int __filler)
            : base(0)
        {
            this.Delete = delete;
            this.Any = any;
            this.Table = table;
        }

        [ExcludeFromCodeCoverage]
        internal OraDeleteAnyTableGrant(SqlKeyword delete, SqlKeyword any, SqlKeyword table, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(delete, any, table) ? delete : null, any, table)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraDeleteAnyTableGrant(ref LocationInfo locationInfo, SqlKeyword delete, SqlKeyword any, SqlKeyword table)
            : base(ref locationInfo, false)
        {
            this.Delete = delete;
            this.Any = any;
            this.Table = table;
        }

        [ExcludeFromCodeCoverage]
        protected OraDeleteAnyTableGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraDeleteAnyTableGrant(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraDeleteAnyTableGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraDeleteAnyTableGrant(PlainAtom node)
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
                return OraConstants.DeleteAnyTableGrant;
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
                    return slot.Fill(Delete);
                case 1:
                    return slot.Fill(Any);
                case 2:
                    return slot.Fill(Table);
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
        /// OraDeleteAnyTableGrant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraDeleteAnyTableGrant, Builder> Factory
        {
            get
            {
                return OraDeleteAnyTableGrant.factory ??
                    (OraDeleteAnyTableGrant.factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraDeleteAnyTableGrant, Builder>
        {
            protected override OraDeleteAnyTableGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraDeleteAnyTableGrant(ref location);
            }

            protected override OraDeleteAnyTableGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraDeleteAnyTableGrant(text);
            }

            public override Builder CreateBuilder(OraDeleteAnyTableGrant node)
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
        public OraDeleteAnyTableGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateDeleteAnyTableGrant(
                this.Delete,
                this.Any,
                this.Table);
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateDeleteAnyTableGrant(
                ctx.Apply<SqlKeyword>(this.Delete),
                ctx.Apply<SqlKeyword>(this.Any),
                ctx.Apply<SqlKeyword>(this.Table));
        }

        #endregion

        #region - Serialization -

        /// <summary>
        /// This type is involved within internal mechanisms used to persist nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraDeleteAnyTableGrant>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(OraDeleteAnyTableGrant node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Delete);
                ctx.Write<SqlKeyword>(node.Any);
                ctx.Write<SqlKeyword>(node.Table);
            }

            protected override OraDeleteAnyTableGrant CreateObject(SerializerContext ctx)
            {
                return new OraDeleteAnyTableGrant(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(), 
                    0);
            }
        }

        private const long uniqueKey = 639276723779427252;

        #endregion

        #region - Builder implementation -

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDeleteAnyTableGrant>
        {
            public Builder(OraDeleteAnyTableGrant origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.DeleteAnyTableGrant;
                }
            }

            protected override OraDeleteAnyTableGrant BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.DeleteAnyTableGrant(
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
