/*
 * Defines an immutable PgWaitOption node that holds a SqlKeyword in Skip and a PgKeyword in
 * Locked. The internal constructors reject null members; the protected ones assign without checks
 * and serve deserialization and error nodes. Both children are exposed as slots 0 and 1, and Copy
 * and Replace create new nodes through PgEmit.Instance. Serializer writes Skip then Locked and
 * reads them back in that order. The nested Builder has no member setters: it either copies its
 * Origin or asks PgEmit for a node from its Comments alone.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    public class PgSkipLocked : PgWaitOption
    {		
        public readonly SqlKeyword Skip;
        public readonly PgKeyword Locked;
        public const string NodeName = "SkipLocked";
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this value to identify the node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723732133501L;

        /// <summary>
        /// Validation runs while the chained constructor's arguments are evaluated, so a null Skip
        /// or Locked throws ArgumentNullException naming that member before any field is set.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgSkipLocked(SqlKeyword skip, PgKeyword locked) : this(MemberValidation(skip,locked)?skip:null, locked, 0)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword skip, PgKeyword locked)
        {
            if(skip == null)
                throw new ArgumentNullException("Skip", String.Format("{0} must not contain null members.", "PgSkipLocked"));
            if(locked == null)
                throw new ArgumentNullException("Locked", String.Format("{0} must not contain null members.", "PgSkipLocked"));
            return true;
        }

        /// <summary>
        /// The int only tells this unchecked overload apart from the validating one;
        /// Serializer.CreateObject uses it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgSkipLocked(SqlKeyword skip, PgKeyword locked, int __filler) : base(0)
        {			
            Skip = skip;
            Locked = locked;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgSkipLocked(SqlKeyword skip, PgKeyword locked, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(skip,locked)?skip:null, locked)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgSkipLocked(ref LocationInfo locationInfo, SqlKeyword skip, PgKeyword locked) : base(ref locationInfo, false)
        {			
            Skip = skip;
            Locked = locked;
        }

        /// <summary>
        /// These constructors leave Skip and Locked null; NodeFactory uses the text overload and
        /// the single-location overload, which passes isError true.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgSkipLocked(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgSkipLocked(Sequence<PlainAtom> text) : base(text)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgSkipLocked(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgSkipLocked(PlainAtom node) : base(node)
        {
        }	
		
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PgConstants.SkipLocked; }
        }

        /// <summary>
        /// Index 0 is Skip and index 1 is Locked, in line with SlotCount; any other index throws
        /// ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0) return slot.Fill(Skip);
            if(index == 1) return slot.Fill(Locked);
            throw new ArgumentException("Index out of bounds");
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount 
        {
            get { return 2; }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		
        public static Factory<PgSkipLocked,Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// The copy repeats both current members, since no replacements can be passed, and
        /// TrackCopy then receives the new node and the token source.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PgSkipLocked Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {		
            PgSkipLocked node = PgEmit.Instance.CreateSkipLocked(Skip, Locked);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Each child goes through ctx.Apply, and the results form a new node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateSkipLocked(ctx.Apply(Skip), ctx.Apply(Locked));	
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgSkipLocked,Builder>
        {
            protected override PgSkipLocked CreateErrorNode(ref LocationInfo location)
            {
                return new PgSkipLocked(ref location);
            }

            protected override PgSkipLocked CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgSkipLocked(text);
            }

            public override Builder CreateBuilder(PgSkipLocked node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets MEF composition find this class as an ISerializerDelegate.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PgSkipLocked>
        {
            public override long Key
            {
                get { return PgSkipLocked.uniqueKey; }
            }

            protected override void WriteChildren(PgSkipLocked node, SerializerContext ctx)
            {				
                ctx.Write(node.Skip);
                ctx.Write(node.Locked);
            }

            /// <summary>
            /// The reads follow the write order in WriteChildren, first Skip and then Locked; a
            /// type mismatch in the stream fails at the casts.
            /// </summary>
            protected override PgSkipLocked CreateObject(SerializerContext ctx)
            {				
                return new PgSkipLocked((SqlKeyword)ctx.Read() ,(PgKeyword)ctx.Read() , 0);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgSkipLocked>
        {
            public Builder(PgSkipLocked origin=null) : base(origin)
            {
            }

            public override int TypeId
            {
                get { return PgConstants.SkipLocked; }
            }

            /// <summary>
            /// With an Origin, the result is a copy of it. Without one, PgEmit.Instance.SkipLocked
            /// receives only the builder's Comments, and an ArgumentNullException from that call is
            /// rethrown through GetMissingMemberException.
            /// </summary>
            protected override PgSkipLocked BuildImpl()
            {
                if(Origin != null)
                    return Origin.Copy(CopyTrackerToken);
				
                try
                {	
                    return PgEmit.Instance.SkipLocked(Comments);
                } 
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
