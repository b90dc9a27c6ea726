/*
 * Models a grant privilege spelled SELECT ANY SEQUENCE, as a syntax-tree node holding three
 * keyword children: Select, Any and Sequence_, all of type SqlKeyword. Null children are rejected
 * by MemberValidation in the validating constructors, while the error constructors leave every
 * child unset. Slot access, replacement, copying and serialization all use the same three-child
 * order. NodeFactory creates error nodes, and Builder produces nodes either by copying an origin
 * or through the emitter.
 */
#pragma warning disable 1591
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode;
    using SnowFlake.Common.Script.Ast;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;

    /// <summary>
    /// Grammar fragment:<br/><c>
    ///  &lt;OraSelectSequenceGrant&gt; ::= &lt;Select&gt; &lt;_Any&gt; &lt;Sequence_&gt;  <br/></c>
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class OraSelectSequenceGrant :
        OraCompound,
        ISqlGrant
    {                
        /// <summary>
        /// Slot 0. This field and the other two children are assigned only by the non-error
        /// constructors.
        /// </summary>
        public readonly SqlKeyword Select;

        public readonly SqlKeyword Any;

        public readonly SqlKeyword Sequence_;

        /// <summary>
        /// MemberValidation runs inside the initializer's conditional because a chained constructor
        /// call cannot be preceded by statements. It never returns false, so select passes through
        /// as given. The 0 routes the call to the filler overload.
        /// </summary>
        internal OraSelectSequenceGrant(SqlKeyword select, SqlKeyword any, SqlKeyword sequence_)
            : this(MemberValidation(select, any, sequence_) ? select : null,any,sequence_,0)
        {
        }

        private static bool MemberValidation(SqlKeyword select, SqlKeyword any, SqlKeyword sequence_)
        {
            // Only the first null in field order is reported. For example, a null any together
            // with a null sequence_ gives ParamName "Any".
            string memberName = select is null ? "Select" : any is null ? "Any" : sequence_ is null ? "Sequence_" : null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, "OraSelectSequenceGrant must not contain null members.");
            return true;
        }

        /// <summary>
        /// This overload is unvalidated, and the int exists only to separate its signature from the
        /// internal one. The Serializer constructs nodes through it.
        /// </summary>
        protected OraSelectSequenceGrant(
            SqlKeyword select, SqlKeyword any, SqlKeyword sequence_, int
        	__filler)
            : base(0)
        {
            this.Select = select;
            this.Any = any;
            this.Sequence_ = sequence_;
        }

        /// <summary>
        /// Validates in the same way as the constructor above, then records the source location.
        /// </summary>
        internal OraSelectSequenceGrant(SqlKeyword select, SqlKeyword any, SqlKeyword sequence_,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(select, any, sequence_) ? select : null,any,sequence_)
        {
        }

        /// <summary>
        /// False is the base's error flag, so a node built here counts as well-formed.
        /// </summary>
        protected OraSelectSequenceGrant(ref LocationInfo locationInfo, 
            SqlKeyword select, SqlKeyword any, SqlKeyword sequence_)
            : base(ref locationInfo, false)
        {
            this.Select = select;
            this.Any = any;
            this.Sequence_ = sequence_;
        }

        protected OraSelectSequenceGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        protected internal OraSelectSequenceGrant(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Creates an error node at a location: the base gets true as the error flag and no child
        /// is assigned.
        /// </summary>
        protected internal OraSelectSequenceGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        protected OraSelectSequenceGrant(PlainAtom node)
            : base(node)
        {
        }

        public const string NodeName = "SelectSequenceGrant";

        protected override int AstType
        {
            get
            {
                return OraConstants.SelectSequenceGrant;
            }
        }

        /// <summary>
        /// Indices 0, 1 and 2 match the field order, and SlotCount must remain 3 to agree with
        /// these cases. An out-of-range index throws ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Select);
                case 1:
                    return slot.Fill(this.Any);
                case 2:
                    return slot.Fill(this.Sequence_);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
    
        /// <summary>
        /// The NodeFactory is built lazily on first access and cached in the static factory field.
        /// </summary>
        public static Factory<OraSelectSequenceGrant, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        private class NodeFactory : Factory<OraSelectSequenceGrant, Builder>
        {
            protected override OraSelectSequenceGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraSelectSequenceGrant(ref location);
            }

            protected override OraSelectSequenceGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraSelectSequenceGrant(text);
            }

            public override Builder CreateBuilder(OraSelectSequenceGrant node)
            {
                return new Builder(node);                
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Returns the derived type instead of the inherited Copy's type. The emitter receives the
        /// present child references, and TrackCopy ties the result to the optional token source.
        /// </summary>
        public new OraSelectSequenceGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {            
            var result = OraEmit.Instance.CreateSelectSequenceGrant(this.Select, this.Any, this.Sequence_);

            TrackCopy(result, trackerTokenSource);

            return result;
        }

        /// <summary>
        /// Builds a replacement node from the context's result for each child, in slot order.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateSelectSequenceGrant(ctx.Apply<SqlKeyword>(this.Select), ctx.Apply<SqlKeyword>(this.Any), ctx.Apply<SqlKeyword>(this.Sequence_));
        }
    
        /// <summary>
        /// The Serializer exposes this as its Key, and the value is distinct from the other node
        /// types' keys here.
        /// </summary>
        private const long uniqueKey = 639276723779668910L;

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraSelectSequenceGrant>
        {
            public override long Key
            {
                get
                {
                    return OraSelectSequenceGrant.uniqueKey;
                }
            }

            protected override void WriteChildren(OraSelectSequenceGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Select);
                ctx.Write(node.Any);
                ctx.Write(node.Sequence_);
            }

            /// <summary>
            /// The read order must match the order used in WriteChildren. Mismatched types fail the
            /// casts, and no null check is made because the filler constructor is used.
            /// </summary>
            protected override OraSelectSequenceGrant CreateObject(SerializerContext ctx)
            {
                var select = (SqlKeyword)ctx.Read();
                var any = (SqlKeyword)ctx.Read();
                var sequence_ = (SqlKeyword)ctx.Read();
                return new OraSelectSequenceGrant(select, any, sequence_, 0);
            }
        }

        public class Builder : CompoundBuilder<OraSelectSequenceGrant>
        {
            public Builder(OraSelectSequenceGrant origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get { return OraConstants.SelectSequenceGrant; }
            }

            /// <summary>
            /// An origin node is copied with the builder's tracker token. Without one, the emitter
            /// builds from the comments, and an ArgumentNullException from that call is converted
            /// by GetMissingMemberException.
            /// </summary>
            protected override OraSelectSequenceGrant BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.CopyTrackerToken);

                try
                {
                    return OraEmit.Instance.SelectSequenceGrant(this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
#pragma warning restore 1591
