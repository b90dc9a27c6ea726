/*
 * Defines an immutable syntax-tree node made of two fixed keywords (position and from) and a
 * beginning/end keyword, along with its factory, serializer and builder. The internal constructors
 * reject null children and then chain to protected constructors that store them. The error-node
 * constructors store nothing. GetSlot and the serializer both use the order Position, From,
 * Keyword. The Builder changes only the beginning/end keyword, so Position and From always come
 * from the origin or from OraEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using static Miberia.Ora.Sql.Ast.OraConstants;

namespace Miberia.Ora.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class OraPositionFrom: OraCompound
    {
        public readonly SqlKeyword Position;
        public readonly SqlKeyword From;
        public readonly OraBeginningEndKeyword Keyword;
        public new const string NodeName = "PositionFrom";
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type to the serializer through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723780074677L;
        /// <summary>
        /// MemberValidation runs inside the chained call and throws on the first null child. When
        /// it returns, the conditional always passes position through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPositionFrom(SqlKeyword position, SqlKeyword from, OraBeginningEndKeyword keyword)
            : this(MemberValidation(position, from, keyword) ? position : null, from, keyword, 0)
        {

        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword position, SqlKeyword from, OraBeginningEndKeyword keyword)
        {
            // Checks the children in the order Position, From, Keyword and reports only the first
            // null one. With both keywords null, it reports "Position".
            string fieldName = position == null ? "Position" : from == null ? "From" : keyword == null ? "Keyword" : null;
            if (fieldName != null)
            {
                throw new ArgumentNullException(fieldName, "OraPositionFrom must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The int parameter only tells this overload apart from the validating one. The serializer
        /// uses it, and no null check happens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPositionFrom(SqlKeyword position, SqlKeyword from, OraBeginningEndKeyword keyword, int __filler): base(0)
        {
            this.Position = position;
            this.From = from;
            this.Keyword = keyword;
        }
        [ExcludeFromCodeCoverage]
        internal OraPositionFrom(SqlKeyword position, SqlKeyword from, OraBeginningEndKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(position, from, keyword) ? position: null, from, keyword)
        {
        }
        /// <summary>
        /// Passing false to the base marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPositionFrom(ref LocationInfo locationInfo, SqlKeyword position, SqlKeyword from, OraBeginningEndKeyword keyword)
            : base(ref locationInfo, false)
        {
            this.Position = position;
            this.From = from;
            this.Keyword = keyword;
        }
        [ExcludeFromCodeCoverage]
        protected OraPositionFrom(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error node built from raw text; all three children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPositionFrom(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        /// <summary>
        /// Error node at a location, created with the error flag set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPositionFrom(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraPositionFrom(PlainAtom node)
            : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PositionFrom;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Position, 1 is From and 2 is Keyword. Other indices throw.
            switch (index)
            {
                case 0: return slot.Fill(this.Position);
                case 1: return slot.Fill(this.From);
                case 2: return slot.Fill(this.Keyword);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must stay equal to the number of GetSlot cases.
                return 3;
            }
        }
        [ExcludeFromCodeCoverage]
        public static new Factory<OraPositionFrom, Builder> Factory
        {
            get
            {
                // The factory is created on first access and cached in the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }
        [ExcludeFromCodeCoverage]
        public OraPositionFrom Copy(OraBeginningEndKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the beginning/end keyword can change, and null keeps the current one. Position
            // and From are always carried over.
            OraPositionFrom node = OraEmit.Instance.CreatePositionFrom(this.Position, this.From, keyword == null ? this.Keyword : keyword);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
        [ExcludeFromCodeCoverage]
         protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including both fixed keywords, is passed through the replacer context
            // before the node is rebuilt.
            return OraEmit.Instance.CreatePositionFrom(ctx.Apply(this.Position), ctx.Apply(this.From), ctx.Apply(this.Keyword));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPositionFrom, Builder>
        {
            protected override OraPositionFrom CreateErrorNode(ref LocationInfo location)
            {
                return new OraPositionFrom(ref location);
            }

            protected override OraPositionFrom CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPositionFrom(text);
            }

            public override Builder CreateBuilder(OraPositionFrom node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPositionFrom>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraPositionFrom node, SerializerContext ctx)
            {
                // Must stay in the same order as the three reads in CreateObject.
                ctx.Write(node.Position);
                ctx.Write(node.From);
                ctx.Write(node.Keyword);
            }

            protected override OraPositionFrom CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the reads follow the write order. The
                // unchecked constructor skips null validation.
                return new OraPositionFrom((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraBeginningEndKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraPositionFrom>
        {
            /// <summary>
            /// The only member the builder holds. Position and From are not editable here.
            /// </summary>
            private OraBeginningEndKeyword keyword;
            public Builder(OraPositionFrom origin = null): base(origin)
            {
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                }
            }
            public override int TypeId
            {
                get 
                {
                    return PositionFrom; 
                }
            }

            public OraBeginningEndKeyword Keyword
            {
                get
                {
                    return keyword; 
                }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, null makes
                    // Copy keep the existing keyword.
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");
                    }
                    this.keyword = value;
                    SetModified();
                }
            }
            
            protected override OraPositionFrom BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the build is a tracked copy that replaces at most the
                    // keyword.
                    return this.Origin.Copy(this.keyword, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, OraEmit supplies Position and From itself and receives
                    // only the keyword and the builder's comments.
                    return OraEmit.Instance.PositionFrom(this.keyword, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null-argument failure, such as an unset keyword, is turned into the
                    // builder's missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }

        }
    }
}
