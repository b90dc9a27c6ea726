/*
 * An immutable syntax-tree node with two required SqlKeyword children, No and Columns;
 * TdLoggingObjectsOption holds it as an optional child. The validating constructors check both
 * keywords before chaining to the storing constructors. GetSlot exposes No and then Columns, and
 * Copy and Replace rebuild the node through TdEmit. The Serializer writes and reads the keywords
 * in that order. The Builder has no editable members, so it either copies its origin or asks
 * TdEmit for a node, passing only Comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.Xml.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
namespace Miberia.T12Data.Sql.Ast
{
    public class TdNoColumns
        : TdCompound
    {
        public readonly SqlKeyword No;
        public readonly SqlKeyword Columns;

        /// <summary>
        /// MemberValidation runs inside the initializer and either throws or returns true, so no is
        /// always passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdNoColumns(
                SqlKeyword  no,
                SqlKeyword  columns
            )
            : this(
                MemberValidation(no, columns) ? no : null, columns
                , 0)
        {
        }

        /// <summary>
        /// No is checked before Columns, so when both are null the exception names "No"; when only
        /// columns is null it names "Columns". A successful check returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation( SqlKeyword  no, SqlKeyword  columns )
        {
            string errorMissingMember = no == null ? "No" : columns == null ? "Columns" : null;
            if (errorMissingMember != null) throw new ArgumentNullException(errorMissingMember,  "TdNoColumns must not contain null members." );
            return true;
        }
        public const string NodeName = "NoColumns";
        static NodeFactory factory;
        /// <summary>
        /// Storing overload used after validation and by the Serializer; the int parameter exists
        /// only to make the signature distinct.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdNoColumns(SqlKeyword no, SqlKeyword columns, int __filler ): base(0)
        {
            this.No = no;
            this.Columns = columns;
        }
        
        /// <summary>
        /// Runs the same validation, then calls the located overload, which gives base false for
        /// the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdNoColumns(
            SqlKeyword  no,
            SqlKeyword  columns,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(no, columns) ? no : null, columns)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdNoColumns(ref LocationInfo locationInfo, SqlKeyword no, SqlKeyword columns): base(ref locationInfo, false)
        {
            this.No = no;
            this.Columns = columns;
        }
        /// <summary>
        /// The error flag is passed through, and No and Columns are left at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdNoColumns(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TdNoColumns(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Builds an error node at a location; true marks it as an error and no keywords are
        /// stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdNoColumns( ref LocationInfo locationInfo ) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdNoColumns(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.NoColumns;
            }
        }
        
        /// <summary>
        /// Index 0 is No and index 1 is Columns, matching a SlotCount of 2 and the Serializer's
        /// order. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ( index == 0 )
            {
                return slot.Fill(No);
            }
            if ( index == 1 )
            {
                return slot.Fill(Columns);
            }
            throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Factory<TdNoColumns, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Passes both existing keywords to TdEmit, then TrackCopy links the result to this node
        /// through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdNoColumns Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateNoColumns(this.No, this.Columns);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Applies the context to each keyword and builds a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateNoColumns(ctx.Apply(this.No), ctx.Apply(this.Columns));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory: Factory<TdNoColumns, Builder>
        {
            protected override TdNoColumns CreateErrorNode(ref LocationInfo location)
            {
                return new TdNoColumns(ref location);
            }

            protected override TdNoColumns CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdNoColumns(text);
            }

            public override Builder CreateBuilder(TdNoColumns node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Registered through MEF under ISerializerDelegate; Key returns the fixed constant below
        /// for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdNoColumns>
        {
            const long uniqueKey = 639276723623775750L;
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TdNoColumns node, SerializerContext ctx)
            {
                ctx.Write(node.No);
                ctx.Write(node.Columns);
            }

            /// <summary>
            /// The first Read yields No and the second yields Columns, mirroring WriteChildren; C#
            /// evaluates arguments left to right, so the order holds. Validation is bypassed on
            /// this path.
            /// </summary>
            protected override TdNoColumns CreateObject(SerializerContext ctx)
            {
                return new TdNoColumns((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder< TdNoColumns>
        {
            /// <summary>
            /// No members are copied from origin; BuildImpl uses the origin directly instead.
            /// </summary>
            public Builder(TdNoColumns origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.NoColumns;
                }
            }
            
            /// <summary>
            /// With an origin, building is a tracked copy of it. Without one, only Comments reach
            /// TdEmit.NoColumns, and any ArgumentNullException it raises is converted by
            /// GetMissingMemberException into the builder's missing-member error.
            /// </summary>
            protected override TdNoColumns BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.NoColumns(
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
