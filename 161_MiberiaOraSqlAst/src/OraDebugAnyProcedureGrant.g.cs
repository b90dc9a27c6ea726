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
    /// 'OraDebugAnyProcedureGrant'.
    /// </summary>
    public class OraDebugAnyProcedureGrant : OraCompound, ISqlGrant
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
        public readonly SqlKeyword Any;
        /// <summary>
        /// Gets the SqlKeyword instance associated with this node.
        /// </summary>
        /// <value>This member is read-only.</value>
        public readonly SqlKeyword Procedure;
        /// <summary>
        /// Name used by serialization mechanisms.
        /// </summary>
        public const string NodeName = "DebugAnyProcedureGrant";
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        internal OraDebugAnyProcedureGrant(SqlKeyword debug, SqlKeyword any, SqlKeyword procedure)
            : this(MemberValidation(debug, any, procedure) ? debug : null, any, procedure, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword debug, SqlKeyword any, SqlKeyword procedure)
        {
            string error = debug == null ? "Debug"
                : any == null ? "Any"
                : procedure == null ? "Procedure"
                : null;
            if (error != null)
            {
                throw new ArgumentNullException(error, "OraDebugAnyProcedureGrant must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraDebugAnyProcedureGrant(SqlKeyword debug, SqlKeyword any, SqlKeyword procedure, int __filler)
            : base(0)
        {
            this.Debug = debug;
            this.Any = any;
            this.Procedure = procedure;
        }

        [ExcludeFromCodeCoverage]
        internal OraDebugAnyProcedureGrant(SqlKeyword debug, SqlKeyword any, SqlKeyword procedure, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(debug, any, procedure) ? debug : null, any, procedure)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraDebugAnyProcedureGrant(ref LocationInfo locationInfo, SqlKeyword debug, SqlKeyword any, SqlKeyword procedure)
            : base(ref locationInfo, false)
        {
            this.Debug = debug;
            this.Any = any;
            this.Procedure = procedure;
        }

        [ExcludeFromCodeCoverage]
        protected OraDebugAnyProcedureGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraDebugAnyProcedureGrant(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraDebugAnyProcedureGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraDebugAnyProcedureGrant(PlainAtom node)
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
                return OraConstants.DebugAnyProcedureGrant;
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
                    return slot.Fill(Any);
                case 2:
                    return slot.Fill(Procedure);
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
        /// OraDebugAnyProcedureGrant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraDebugAnyProcedureGrant, Builder> Factory
        {
            get
            {
                return OraDebugAnyProcedureGrant.factory ??
                    (OraDebugAnyProcedureGrant.factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraDebugAnyProcedureGrant, Builder>
        {
            protected override OraDebugAnyProcedureGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraDebugAnyProcedureGrant(ref location);
            }

            protected override OraDebugAnyProcedureGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraDebugAnyProcedureGrant(text);
            }

            public override Builder CreateBuilder(OraDebugAnyProcedureGrant node)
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
        public OraDebugAnyProcedureGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateDebugAnyProcedureGrant(
                this.Debug,
                this.Any,
                this.Procedure);
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateDebugAnyProcedureGrant(
                ctx.Apply<SqlKeyword>(this.Debug),
                ctx.Apply<SqlKeyword>(this.Any),
                ctx.Apply<SqlKeyword>(this.Procedure));
        }

        #endregion

        #region - Serialization -

        /// <summary>
        /// This type is involved within internal mechanisms used to persist nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraDebugAnyProcedureGrant>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(OraDebugAnyProcedureGrant node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Debug);
                ctx.Write<SqlKeyword>(node.Any);
                ctx.Write<SqlKeyword>(node.Procedure);
            }

            protected override OraDebugAnyProcedureGrant CreateObject(SerializerContext ctx)
            {
                return new OraDebugAnyProcedureGrant(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(), 
                    0);
            }
        }

        private const long uniqueKey = 639276723779398719;

        #endregion

        #region - Builder implementation -

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDebugAnyProcedureGrant>
        {
            public Builder(OraDebugAnyProcedureGrant origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.DebugAnyProcedureGrant;
                }
            }

            protected override OraDebugAnyProcedureGrant BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.DebugAnyProcedureGrant(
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
