/*
 * Models a sharing clause as a node with three children, Sharing, Assign and Keyword, exposed as
 * slots 0 to 2 and serialized in that order. The nested Builder exposes only Keyword. When it
 * starts from an origin node, Copy carries Sharing and Assign over unchanged. When it builds from
 * scratch, it passes only Keyword and the builder's Comments to OraEmit.PlSharingClause. Replace
 * is the only path shown here that maps all three children.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Interfaces;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
#nullable enable

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>Sharing clause</summary>
    public class OraPlSharingClause : OraPlPropertyClause
    {
        public readonly OraKeyword Sharing;
        public readonly SqlOperator Assign;
        public readonly OraMetadataNoneKeyword Keyword;

        public const string NodeName = "PlSharingClause";

        #region Constructors

        /// <summary>
        /// MemberValidation runs before the chained constructor; it throws on a null member or
        /// returns true, so sharing always passes through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlSharingClause(OraKeyword sharing, SqlOperator assign, OraMetadataNoneKeyword keyword) : this(MemberValidation(sharing, assign, keyword) ? sharing : null!, assign, keyword, default(int)) {}

        /// <summary>
        /// Checks Sharing, then Assign, then Keyword, and reports only the first null. For example,
        /// if Assign and Keyword are both null, the exception names "Assign".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword sharing, SqlOperator assign, OraMetadataNoneKeyword keyword)
        {
            string? param = null;
            if (sharing == null) { param = "Sharing"; }
            else if (assign == null) { param = "Assign"; }
            else if (keyword == null) { param = "Keyword"; }
            if (param != null) { throw new ArgumentNullException(param, "OraPlSharingClause must not contain null members."); }
            return true;
        }

        /// <summary>
        /// The int parameter only separates this unvalidated overload from the internal one;
        /// Serializer.CreateObject calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlSharingClause(OraKeyword sharing, SqlOperator assign, OraMetadataNoneKeyword keyword, int __filler) : base(0)
        {
            this.Sharing = sharing;
            this.Assign = assign;
            this.Keyword = keyword;
        }

        /// <summary>
        /// Validates the members the same way, then records the source location through the
        /// location overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlSharingClause(OraKeyword sharing, SqlOperator assign, OraMetadataNoneKeyword keyword, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(sharing, assign, keyword) ? sharing : null!, assign, keyword) {}

        [ExcludeFromCodeCoverage]
        protected OraPlSharingClause(ref LocationInfo locationInfo, OraKeyword sharing, SqlOperator assign, OraMetadataNoneKeyword keyword) : base(ref locationInfo, false)
        {
            this.Sharing = sharing;
            this.Assign = assign;
            this.Keyword = keyword;
        }

        /// <summary>
        /// Leaves all three members null, so an error node returns null from every slot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlSharingClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlSharingClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlSharingClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlSharingClause(PlainAtom node) : base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.PlSharingClause;

        /// <summary>
        /// Cases 0, 1 and 2 match SlotCount of 3; any other index falls through to the exception.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Sharing);
                case 1: return slot.Fill(Assign);
                case 2: return slot.Fill(Keyword);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        #region Factory
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlSharingClause>
        {
            #region Generated BuilderMembers
            /// <summary>
            /// Only Keyword is copied from the origin, because Sharing and Assign have no builder
            /// members.
            /// </summary>
            public Builder(OraPlSharingClause? origin = null) : base(origin)
            {
                    if (origin != null)
                    {
                        this.keyword = origin.Keyword;
                    }
            }
            public override int TypeId => OraConstants.PlSharingClause;
            
            public OraMetadataNoneKeyword Keyword
            {
                get { return this.keyword; }
                // Null is refused only without an Origin. With one, null reaches Copy, which then
                // keeps the original Keyword.
                set 
                {
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");
                    }
                    this.keyword = value!;
                    SetModified();
                }
            }
            
            
            private OraMetadataNoneKeyword keyword;
            #endregion
            /// <summary>
            /// On the Origin path, Sharing and Assign come from the original node and only Keyword
            /// can differ. Without an Origin, OraEmit receives just Keyword and Comments, and a
            /// missing Keyword surfaces as the builder's missing-member exception.
            /// </summary>
            protected override OraPlSharingClause BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.keyword, CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.PlSharingClause(this.keyword, Comments);
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
            
        }
        #endregion

        /// <summary>
        /// Copies the node with the option of changing some of its members.
        /// Not specified members are copied from the original node.
        /// </summary>
        /// <returns>A new node that is a copy of this one.</returns>
        [ExcludeFromCodeCoverage]
        public OraPlSharingClause Copy(OraMetadataNoneKeyword? keyword = default(OraMetadataNoneKeyword), Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // Sharing and Assign are always taken from this node; a null keyword falls back to the
            // current one.
            var copiedNode = OraEmit.Instance.CreatePlSharingClause(this.Sharing, this.Assign, keyword == null ? this.Keyword : keyword);
            TrackCopy(copiedNode, trackerTokenSource);
            return copiedNode;
        }

        /// <summary>
        /// Unlike Copy, this passes every child, including Sharing and Assign, through ctx.Apply.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) =>
            OraEmit.Instance.CreatePlSharingClause(ctx.Apply(this.Sharing), ctx.Apply(this.Assign), ctx.Apply(this.Keyword));

        #region Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlSharingClause, Builder>
        {
            protected override OraPlSharingClause CreateErrorNode(ref LocationInfo location) => new OraPlSharingClause(ref location);

            protected override OraPlSharingClause CreateErrorNode(Sequence<PlainAtom> text) => new OraPlSharingClause(text);

            public override Builder CreateBuilder(OraPlSharingClause node) => new Builder(node);
        }

        /// <summary>
        /// The factory is built on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlSharingClause, Builder> Factory => factory ?? (factory = new NodeFactory());
        static NodeFactory? factory;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlSharingClause>
        {
            /// <summary>
            /// This value is returned as the serializer's Key for this node type.
            /// </summary>
            const long uniqueKey = 639276723780484456;
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order Sharing, Assign, Keyword must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraPlSharingClause node, SerializerContext ctx)
            {
                ctx.Write(node.Sharing);
                ctx.Write(node.Assign);
                ctx.Write(node.Keyword);
            }

            /// <summary>
            /// Casts the three values in write order and calls the filler constructor, so no null
            /// check is made on them.
            /// </summary>
            protected override OraPlSharingClause CreateObject(SerializerContext ctx) => new OraPlSharingClause(
                (OraKeyword)ctx.Read()!,
                (SqlOperator)ctx.Read()!,
                (OraMetadataNoneKeyword)ctx.Read()!,
                default(int));
        }
        #endregion
    }
}
