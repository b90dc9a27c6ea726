/*
 * Represents the WITH ROWID inline reference constraint as a node holding two required keyword
 * children, With and Rowid. Nodes come from validating constructors, the error constructors used
 * by the lazily created factory, a serializer identified by a fixed key, or a Builder. The Builder
 * exposes no members: it either copies its origin or asks OraEmit to create the node from its
 * comments alone. Copy likewise takes no overrides.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraWithRowID
        : OraColumnInlineRefConstraint
    {

                #region Child Nodes definition

        /// <summary>
        /// Both keywords are required by the validating constructors; the error and filler paths
        /// may leave them null.
        /// </summary>
        public readonly SqlKeyword With;
        public readonly OraKeyword Rowid;

        #endregion
        
        public const string NodeName = "WithRowID";


        #region Factory

        /// <summary>
        /// Created on the first access of Factory and reused afterwards.
        /// </summary>
        static NodeFactory? factory;

        #endregion


        #region Legacy constructor

        [ExcludeFromCodeCoverage]
        internal OraWithRowID(SqlKeyword? with, OraKeyword? rowid)
            : this(MemberValidation(with, rowid) ? with : null, rowid, 0)
        {
        }

        /// <summary>
        /// Checks With before Rowid, so when both are null the exception names "With".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword? with, OraKeyword? rowid)
        {
            var missing = with == null ? "With" : rowid == null ? "Rowid" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "OraWithRowID must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated overload selected by the dummy int; the serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraWithRowID(SqlKeyword? with, OraKeyword? rowid, int __filler)
            : base(0)
        {
            this.With = with;
            this.Rowid = rowid;
        }

        /// <summary>
        /// Validates both keywords, then keeps the location and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraWithRowID(SqlKeyword? with, OraKeyword? rowid, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(with, rowid) ? with : null, rowid)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraWithRowID(ref LocationInfo locationInfo, SqlKeyword? with, OraKeyword? rowid)
            : base(ref locationInfo, false)
        {
            this.With = with;
            this.Rowid = rowid;
        }
        [ExcludeFromCodeCoverage]
        protected OraWithRowID(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal OraWithRowID(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        /// <summary>
        /// Error placeholder: passes isError true and sets no keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraWithRowID(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraWithRowID(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Compound

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.WithRowID;
        /// <summary>
        /// Slot 0 holds With and slot 1 holds Rowid, matching SlotCount and the serializer's order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.With);
                case 1:
                    return slot.Fill(this.Rowid);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<OraWithRowID, OraWithRowID.Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// Takes no overrides because the node has only its two keywords; the result is recreated
        /// through OraEmit from the current ones and linked by TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraWithRowID Copy(ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateWithRowID(With, Rowid);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Passes each keyword through the replacer context, so a replacer can substitute either
        /// token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateWithRowID(ctx.Apply(this.With), ctx.Apply(this.Rowid));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory
            : Factory<OraWithRowID, OraWithRowID.Builder>
        {
            protected override OraWithRowID CreateErrorNode(ref LocationInfo location)
                => new OraWithRowID(ref location);

            protected override OraWithRowID CreateErrorNode(Sequence<PlainAtom> text)
                => new OraWithRowID(text);

            public override OraWithRowID.Builder CreateBuilder(OraWithRowID node)
                => new OraWithRowID.Builder(node);
        }

        #endregion

        #region Serialization
        const long uniqueKey = 639276723778331568;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraWithRowID>
        {
            public override long Key => OraWithRowID.uniqueKey;
            /// <summary>
            /// The order, With then Rowid, must match the reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraWithRowID node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.Rowid);
            }

            protected override OraWithRowID CreateObject(SerializerContext ctx)
            {
                // Casts each read child back to its keyword type and skips validation through the
                // filler constructor.
                return new OraWithRowID((SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraWithRowID>
        {
            public Builder(OraWithRowID? origin = null)
                : base(origin)
            {
            }

            public override int TypeId => OraConstants.WithRowID;
            /// <summary>
            /// An origin is copied with this builder's copy-tracker token. Otherwise only Comments
            /// are passed, since the builder holds no keyword members, and an ArgumentNullException
            /// from OraEmit is turned into the missing-member exception.
            /// </summary>
            protected override OraWithRowID BuildImpl()
            {
                var origin = Origin;
                if (origin != null) return origin.Copy(this.CopyTrackerToken);
                try
                {

                    return OraEmit.Instance.WithRowID(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
