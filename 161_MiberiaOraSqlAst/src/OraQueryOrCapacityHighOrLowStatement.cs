/*
 * Defines a syntax-tree node with two readonly members, a required compress keyword and an
 * optional high-or-low keyword, together with the code that creates, copies, rebuilds and
 * serializes it. Callers create nodes through the validating internal constructors, through
 * OraEmit, or as error nodes via the nested NodeFactory. The Builder holds editable values for
 * both members; when built, it either copies its origin node or emits a new one. GetSlot,
 * SlotCount and the Serializer all handle the members in the same fixed order: Keyword first, then
 * KeywordLH.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Represents the node of type <c>OraQueryOrCapacityHighOrLowStatement</c>.
    /// </summary>
    public class OraQueryOrCapacityHighOrLowStatement : OraCompound
    {
        /// <summary>
        /// Required member; only the error-node constructors leave it null.
        /// </summary>
        public readonly OraForCompressKeyword Keyword;
        /// <summary>
        /// Optional member; an empty Option means the high-or-low keyword is absent, and GetSlot
        /// and the Serializer still handle it as slot 1.
        /// </summary>
        public readonly Option<OraHighOrLowKeyword> KeywordLH;

        #region Auxiliary

        public const string NodeName = "QueryOrCapacityHighOrLowStatement";
        /// <summary>
        /// Returned as the Serializer's Key, so the serializer delegate for this node type reports
        /// this value.
        /// </summary>
        private const long uniqueKey = 639276723780641729;
        private static NodeFactory factory;

        #endregion
        

        #region Instance construction and initialization

        /// <summary>
        /// Validating entry point. MemberValidation runs inside the constructor chain, so a null
        /// keyword throws before any base constructor runs. The conditional always yields keyword,
        /// because validation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraQueryOrCapacityHighOrLowStatement(OraForCompressKeyword keyword, Option<OraHighOrLowKeyword> keywordLH)
            : this(MemberValidation(keyword) ? keyword : null, keywordLH, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraForCompressKeyword keyword)
        {
            // Only Keyword is checked; KeywordLH is an Option and may be empty.
            if (Equals(keyword, null))
                throw new ArgumentNullException("Keyword", "OraQueryOrCapacityHighOrLowStatement must not contain null members.");
            return true;
        }

        /// <summary>
        /// Same validation as above, but the node keeps the given location and is marked as not an
        /// error through base(ref locationInfo, false).
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraQueryOrCapacityHighOrLowStatement(OraForCompressKeyword keyword, Option<OraHighOrLowKeyword> keywordLH, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword) ? keyword : null, keywordLH)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraQueryOrCapacityHighOrLowStatement(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: base receives isError true, and both members keep their
        /// defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraQueryOrCapacityHighOrLowStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraQueryOrCapacityHighOrLowStatement(ref LocationInfo locationInfo, OraForCompressKeyword keyword, Option<OraHighOrLowKeyword> keywordLH)
            : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
            this.KeywordLH = keywordLH;
        }

        /// <summary>
        /// Non-validating constructor; the unused int exists only so this signature differs from
        /// the validating two-argument one. The Serializer uses it, so deserialized nodes skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraQueryOrCapacityHighOrLowStatement(OraForCompressKeyword keyword, Option<OraHighOrLowKeyword> keywordLH, int __filler)
            : base(0)
        {
            this.Keyword = keyword;
            this.KeywordLH = keywordLH;
        }

        [ExcludeFromCodeCoverage]
        protected OraQueryOrCapacityHighOrLowStatement(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraQueryOrCapacityHighOrLowStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        #endregion

        #region Structural

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.QueryOrCapacityHighOrLowStatement; } }

        /// <summary>
        /// Requests the <c>index</c>th slot of this node, reading it into <c>slot</c>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices must stay in step with SlotCount (2) and with the Serializer's write
            // order.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Keyword);
                case 1:
                    // The Option fills the slot itself, so an empty KeywordLH is handled by
                    // Option.Fill rather than here.
                    return KeywordLH.Fill(ref slot);
            }

            // Any index other than 0 or 1 is rejected; for example, GetSlot(2, ...) throws.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<OraQueryOrCapacityHighOrLowStatement, Builder> Factory
        {
            // The NodeFactory is created on first access and cached in the static field; later
            // calls return the same instance.
            get { return OraQueryOrCapacityHighOrLowStatement.factory ?? (OraQueryOrCapacityHighOrLowStatement.factory = new NodeFactory()); }
        }

        #endregion

        #region Builder and Copy

        /// <summary>
        /// Each nullable parameter left null keeps the current member. A supplied keyword value is
        /// turned into a new keyword node with default Comments. A supplied Option replaces
        /// KeywordLH even when it is empty, so passing an empty Option clears the member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraQueryOrCapacityHighOrLowStatement Copy(ForCompressKeyword? keyword = null, Option<OraHighOrLowKeyword>? keywordLH = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraQueryOrCapacityHighOrLowStatement result
                = OraEmit.Instance.CreateQueryOrCapacityHighOrLowStatement
                    ( keyword.HasValue ? OraEmit.Instance.ForCompressKeyword(keyword.Value, default(Comments)) : this.Keyword
                    , keywordLH.HasValue ? keywordLH.Value : this.KeywordLH
                    );
            // Passes the new node and the caller's token source to TrackCopy before returning it.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply, and the node is rebuilt from the results through
            // OraEmit.
            return OraEmit.Instance.CreateQueryOrCapacityHighOrLowStatement
                ( ctx.Apply(this.Keyword)
                , ctx.Apply(KeywordLH)
                );
        }

        #endregion

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraQueryOrCapacityHighOrLowStatement, Builder>
        {
            #region Constructor

            /// <summary>
            /// Used by the factory for error nodes; both overloads leave Keyword null and KeywordLH
            /// empty.
            /// </summary>
            protected override OraQueryOrCapacityHighOrLowStatement CreateErrorNode(ref LocationInfo location)
            {
                return new OraQueryOrCapacityHighOrLowStatement(ref location);
            }

            protected override OraQueryOrCapacityHighOrLowStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraQueryOrCapacityHighOrLowStatement(text);
            }

            #endregion

            public override Builder CreateBuilder(OraQueryOrCapacityHighOrLowStatement node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraQueryOrCapacityHighOrLowStatement>
        {
            /// <summary>
            /// Stores the keyword kind rather than the keyword node, so the keyword node's comments
            /// are not carried over on build.
            /// </summary>
            private ForCompressKeyword keyword;
            private OraHighOrLowKeyword keywordLH;

            public Builder(OraQueryOrCapacityHighOrLowStatement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Kind is cast to ForCompressKeyword; this requires the origin's Keyword to be
                    // non-null.
                    this.keyword = (ForCompressKeyword)origin.Keyword.Kind;
                    // When the origin has no high-or-low keyword, the field stays at its default
                    // value.
                    if (origin.KeywordLH.HasValue)
                        this.keywordLH = origin.KeywordLH.Value;
                }
            }

            override public int TypeId { get { return OraConstants.QueryOrCapacityHighOrLowStatement; } }

            public ForCompressKeyword Keyword
            {
                get { return this.keyword; }
                set 
                {
                    this.keyword = value;
                    SetModified();
                }          
            }

            public OraHighOrLowKeyword KeywordLH
            {
                get { return this.keywordLH; }
                set 
                {
                    this.keywordLH = value;
                    SetModified();
                }          
            }

            protected override OraQueryOrCapacityHighOrLowStatement BuildImpl()
            {
                // With an origin, the build goes through Copy. keyword converts to a
                // ForCompressKeyword? that always has a value, so Copy always emits a fresh
                // keyword node even if the kind is unchanged.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.keyword, this.keywordLH, CopyTrackerToken);
                }

                try
                {
                    // Without an origin, OraEmit creates the node from the builder's values and
                    // Comments.
                    return OraEmit.Instance.QueryOrCapacityHighOrLowStatement(this.keyword, this.keywordLH, this.Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // A null member reported by OraEmit is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(exception);
                }            
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraQueryOrCapacityHighOrLowStatement>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraQueryOrCapacityHighOrLowStatement node, SerializerContext ctx)
            {
                // Write order: Keyword, then KeywordLH. CreateObject must read in this same order.
                ctx.Write(node.Keyword);
                node.KeywordLH.Serialize(ctx);
            }

            protected override OraQueryOrCapacityHighOrLowStatement CreateObject(SerializerContext ctx)
            {
                // Reads back in write order and uses the non-validating constructor, so a stored
                // null keyword would not be rejected here.
                return new OraQueryOrCapacityHighOrLowStatement((OraForCompressKeyword)ctx.Read(), Option<OraHighOrLowKeyword>.Read(ctx), 0);
            }
        }
    }
}
