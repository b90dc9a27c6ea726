/*
 * Wraps one cascade-or-restrict keyword node as an option. The type implements both
 * ISqlDataControlStatementOption and ISqlTruncateTableOption, so it can stand wherever either is
 * expected. Construction, slot traversal, replacement and serialization follow the same pattern as
 * the other single-child nodes. Unlike them, its builder and Copy work with the
 * CascadeRestrictKeyword enum value rather than the keyword node. The builder stores the value
 * read from the node's Kind, and Copy turns a supplied value back into a new keyword node through
 * SqlEmit.Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using System.Runtime;
using System.Collections.Immutable;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// An <see cref="AST.ISqlDataControlStatementOption"/> based on the following syntax:
    /// <code>RevokeOperation</code>
    /// </summary>
    public class SqlRevokeOperationOption : SqlCompound, ISqlDataControlStatementOption, ISqlTruncateTableOption
    {
        /// <summary>
        /// <see cref="SqlCascadeRestrictKeyword"/> node.
        /// </summary>
        public readonly SqlCascadeRestrictKeyword RevokeOperation;

        /// <summary>
        /// <see cref="RevokeOperationOption"/> node name.
        /// </summary>
        public const string NodeName = "RevokeOperationOption";

        #region dummy
        /// <summary>
        /// The null check runs before the base constructor, and the 0 picks the overload that
        /// assigns without checking.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlRevokeOperationOption(SqlCascadeRestrictKeyword revokeOperation) : this(MemberValidation(revokeOperation) ? revokeOperation : default(SqlCascadeRestrictKeyword), 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlCascadeRestrictKeyword revokeOperation)
        {
            // Only one member is checked, so a null keyword is reported as "RevokeOperation".
            var parameterName = revokeOperation is null ? "RevokeOperation"
                : default(string);
            if(parameterName is not null) { throw new ArgumentNullException(parameterName, $"SqlRevokeOperationOption must not contain null members."); }
            return true;
        }
        /// <summary>
        /// Used by the deserializer; assigns without validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRevokeOperationOption(SqlCascadeRestrictKeyword revokeOperation, int __filler) : base(0)
        {
            RevokeOperation = revokeOperation;
        }

        [ExcludeFromCodeCoverage]
        internal SqlRevokeOperationOption(SqlCascadeRestrictKeyword revokeOperation, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(revokeOperation) ? revokeOperation : default(SqlCascadeRestrictKeyword)) { }
        [ExcludeFromCodeCoverage]
        protected SqlRevokeOperationOption(ref LocationInfo locationInfo, SqlCascadeRestrictKeyword revokeOperation) : base(ref locationInfo,false)
        {
            RevokeOperation = revokeOperation;
        }

        [ExcludeFromCodeCoverage]
        protected SqlRevokeOperationOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlRevokeOperationOption(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node with the keyword left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRevokeOperationOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        #endregion

        /// <summary>
        /// <see cref="RevokeOperationOption"/> class <see cref="TypeInfo{T}.AstType"/> value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.RevokeOperationOption;
        #region ICompound Support
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                // Index 0 is the only slot, matching a SlotCount of 1.
                case 0: return slot.Fill(RevokeOperation);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        #endregion

        [ExcludeFromCodeCoverage]
        protected SqlRevokeOperationOption(PlainAtom node) : base(node) { }

        #region Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlRevokeOperationOption, Builder>
        {
            protected override SqlRevokeOperationOption CreateErrorNode(ref LocationInfo location) => new SqlRevokeOperationOption(ref location);
            protected override SqlRevokeOperationOption CreateErrorNode(Sequence<PlainAtom> text) => new SqlRevokeOperationOption(text);
            public override Builder CreateBuilder(SqlRevokeOperationOption node) => new Builder(node);
        }

        /// <summary>
        /// Creates new <see cref="SqlRevokeOperationOption"/>, 
        /// or accesses the existing ones via the tree-like syntax: Factory.X.Y.Z...
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlRevokeOperationOption, Builder> Factory => factory ?? (factory = new NodeFactory());
        static NodeFactory factory;
        #endregion

        #region Equality
        #endregion

        #region Copy
        /// <summary>
        /// A null argument keeps the existing keyword node. A value, even one equal to the current
        /// kind, is turned into a fresh keyword node by the emitter, so in that case the copy does
        /// not share this node's keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlRevokeOperationOption Copy(CascadeRestrictKeyword? revokeOperation = default(CascadeRestrictKeyword?), ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var result = SqlEmit.Instance.CreateRevokeOperationOption(
                (null == revokeOperation) ? this.RevokeOperation : SqlEmit.Instance.CascadeRestrictKeyword(revokeOperation.Value)
            );
            // Registers the copy with the optional tracker source before returning it.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, the replacer works on the keyword node itself rather than on an enum
            // value.
            return SqlEmit.Instance.CreateRevokeOperationOption(
                ctx.Apply(this.RevokeOperation)
            );
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Returned as the serializer's Key; it is a fixed literal that ties this node type to its
        /// serialized form.
        /// </summary>
        private const long uniqueKey = 639276723485535359L;

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlRevokeOperationOption>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SqlRevokeOperationOption node, SerializerContext ctx)
            {
                ctx.Write(node.RevokeOperation);
            }
            protected override SqlRevokeOperationOption CreateObject(SerializerContext ctx)
            {
                // Reads the one child back and builds the node through the unvalidated filler
                // constructor.
                return new SqlRevokeOperationOption((SqlCascadeRestrictKeyword)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlRevokeOperationOption>
        {
            public Builder(SqlRevokeOperationOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Kind is cast to the enum, so the builder tracks only the keyword's kind and
                    // does not keep the origin's keyword node.
                    revokeOperation = (CascadeRestrictKeyword)origin.RevokeOperation.Kind;
                }
            }
            public override int TypeId => SqlConstants.RevokeOperationOption;

            public CascadeRestrictKeyword RevokeOperation
            {
                get => revokeOperation;
                // Marks the builder modified on every assignment, even when the value does not
                // change.
                set { revokeOperation = value; SetModified(); }
            }
            /// <summary>
            /// Without an origin and with no assignment, this holds
            /// default(CascadeRestrictKeyword).
            /// </summary>
            CascadeRestrictKeyword revokeOperation;

            protected override SqlRevokeOperationOption BuildImpl()
            {
                // The value is wrapped as a non-null nullable, so a build from an origin always
                // asks Copy to create a new keyword node from the enum, even when the kind is
                // unchanged. Without an origin, the enum goes straight to the emitter together
                // with the comments.
                if (Origin is not null) return Origin.Copy(new CascadeRestrictKeyword?(revokeOperation), CopyTrackerToken);
                try { return SqlEmit.Instance.RevokeOperationOption(revokeOperation, Comments); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
        #endregion Builder
    }
}
