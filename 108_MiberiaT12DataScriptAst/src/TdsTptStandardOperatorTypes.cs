/*
 * Models a syntax node with one child, a TdsOperatorTypesKeyword, together with the support code
 * every node of this family carries. That support covers validated and unvalidated constructors,
 * error-node constructors, slot access for traversal, copy and replace through TdsEmit, a
 * serializer exported through MEF, and a mutable Builder. The constructors are internal or
 * protected, so code outside the assembly creates nodes through Factory, Builder or TdsEmit. The
 * builder either copies its origin with an overriding keyword or asks TdsEmit for a new node. The
 * serializer rebuilds a node through the unvalidated constructor after reading back the one child
 * it wrote.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.T12Data.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsTptStandardOperatorTypes : TdsTptOperatorTypeOption
    {
        public readonly TdsOperatorTypesKeyword Type;
        public new const string NodeName = "TptStandardOperatorTypes";
        [ExcludeFromCodeCoverage]
        public static new Factory<TdsTptStandardOperatorTypes, Builder> Factory
		{
			// The factory is created on first access and then reused; NodeFactory supplies error
			// nodes and builders for this type.
			get { return factory ?? (factory = new NodeFactory()); }
		}
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        internal TdsTptStandardOperatorTypes(TdsOperatorTypesKeyword type)
        : this(MemberValidation(type) ? type : null, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsOperatorTypesKeyword type)
        {
            // The conditional chain yields the name of the first null member, which becomes the
            // ArgumentNullException parameter name; here there is only one member to check.
            var name =
                type == null ? "Type" : 
            null;

            if(name != null)
            {
                throw new System.ArgumentNullException(
                    name, "TdsTptStandardOperatorTypes must not contain null members.");
            }
            
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected TdsTptStandardOperatorTypes(
            TdsOperatorTypesKeyword type, int __filler)
            : base(0)
        {
            Type = type;
        }
        [ExcludeFromCodeCoverage]
        internal TdsTptStandardOperatorTypes(
			TdsOperatorTypesKeyword type, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(type) ? type : null)
		{
        }
        [ExcludeFromCodeCoverage]
        protected TdsTptStandardOperatorTypes(
            ref LocationInfo locationInfo, TdsOperatorTypesKeyword type)
            : base(ref locationInfo, false)
        {
            Type = type;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptStandardOperatorTypes(
			ref LocationInfo locationInfo, bool isError) 
			: base(ref locationInfo, isError)
		{
		}
        [ExcludeFromCodeCoverage]
        protected internal TdsTptStandardOperatorTypes(
			Sequence<PlainAtom> text)
			: base(text)
		{
		}

        [ExcludeFromCodeCoverage]
        protected internal TdsTptStandardOperatorTypes(
			ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

        [ExcludeFromCodeCoverage]
        protected TdsTptStandardOperatorTypes(PlainAtom node)
            : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType 
        { 
            get { return TdsConstants.TptStandardOperatorTypes; } 
        }

        /// <summary>
        /// Slot indexes run from 0 to SlotCount - 1, and index 0 is Type; any other index throws,
        /// so SlotCount must change together with the cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                    case 0: return slot.Fill(Type);
                    default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// A null argument means keep the current Type, so a copy can never clear it; the node
        /// comes from TdsEmit and is then handed to TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTptStandardOperatorTypes Copy( TdsOperatorTypesKeyword type = null,
            ICopyTrackerTokenSource trackerTokenSource = null )
        {
            var node = TdsEmit.Instance.CreateTptStandardOperatorTypes( 
                type == null ? Type : type);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The child goes through the replacer context, and a fresh node is emitted from the
            // result.
            return TdsEmit.Instance.CreateTptStandardOperatorTypes(
                 ctx.Apply( Type));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptStandardOperatorTypes, Builder>
        {
            protected override TdsTptStandardOperatorTypes CreateErrorNode(
                ref LocationInfo location)
			{
				return new TdsTptStandardOperatorTypes(ref location);
			}
            protected override TdsTptStandardOperatorTypes CreateErrorNode(
                Sequence<PlainAtom> text)
			{
				return new TdsTptStandardOperatorTypes(text);
			}
            public override Builder CreateBuilder(TdsTptStandardOperatorTypes node)
			{
				return new Builder(node);
			}
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsTptStandardOperatorTypes>
        {
            public override long Key { get { return uniqueKey; } }
            
            /// <summary>
            /// Exactly one child is written, so CreateObject must read exactly one.
            /// </summary>
            protected override void WriteChildren(
                TdsTptStandardOperatorTypes node, SerializerContext ctx)
            {
                ctx.Write( node.Type);
            }
            protected override TdsTptStandardOperatorTypes CreateObject(
				SerializerContext ctx)
            {
                // This uses the unvalidated constructor, so whatever is read back is stored as is.
                return new TdsTptStandardOperatorTypes((TdsOperatorTypesKeyword)ctx.Read(), 0);   
            }
        }
        /// <summary>
        /// This is returned as the serializer Key; each node class in these files has its own
        /// distinct constant.
        /// </summary>
        private const long uniqueKey = 639276723739280373L;
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdsTptStandardOperatorTypes>
        {
            private TdsOperatorTypesKeyword type;
            /// <summary>
            /// With an origin the builder starts from the origin's Type; without one, type stays
            /// null until it is set.
            /// </summary>
            public Builder(TdsTptStandardOperatorTypes origin = null)
				: base(origin)
			{
                if(origin != null)
                {
                    this.type = origin.Type;
                }
            }
            public override int TypeId
            {
                get { return TdsConstants.TptStandardOperatorTypes; }
            }

            public TdsOperatorTypesKeyword Type 
            {
                get { return type; }
                set 
                {
                    // Null is rejected only when there is no origin. With an origin, a stored null
                    // later makes Copy fall back to the origin's Type. For example, given an
                    // origin with keyword K, setting Type = null and building yields a copy whose
                    // Type is K.
                    if(base.Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException("value", "Type value can't be null.");
                    }
                    this.type = value; 
                    SetModified(); 
                }
            }
            protected override TdsTptStandardOperatorTypes BuildImpl()
            {
                // With an origin, building is a Copy that carries the current type and the
                // builder's tracker token.
                if (base.Origin != null)
                {
                    return base.Origin.Copy(this.type,
                        base.CopyTrackerToken);
                }

                try
                {

                    return TdsEmit.Instance.TptStandardOperatorTypes(
                        this.type);
                }
                catch (System.ArgumentNullException e)
                {
                    // An ArgumentNullException raised while emitting is replaced by the exception
                    // that GetMissingMemberException returns.
                    throw base.GetMissingMemberException(e);
                }
            }
        }
    }
}
