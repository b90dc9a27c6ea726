/*
 * Defines an immutable syntax-tree node with four SqlKeyword children: the inherited Option_ plus
 * Null, On and Null2. The internal constructors reject any null child and chain into protected
 * constructors that only store the values; deserialization and error-node creation call those
 * protected constructors directly. Children appear in slots 0 to 3 in declaration order, which is
 * also the order the serializer uses. Copy and Replace build new nodes through TdEmit.Instance. A
 * lazily created NodeFactory produces error nodes and builders, and Builder either copies an
 * origin node or builds a fresh one from comments.
 */
#pragma warning disable 1591, 0109, 0114

namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Immutable;
    using Miberia.AnsiSql.AST;
    
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724")]
    public class TdOptionNullOnNull : TdOptionOnNull
    {
        public readonly SqlKeyword Null; // SqlKeyword
        public readonly SqlKeyword On; // SqlKeyword
        /// <summary>
        /// Null and Null2 share a type, so only their position tells them apart in constructors,
        /// slots and the serialized stream.
        /// </summary>
        public readonly SqlKeyword Null2; // SqlKeyword
    // members
        public new const string NodeName = "OptionNullOnNull";
        
        private static NodeFactory factory;

        private const long uniqueKey = 639276723623837139L;
        
        /// <summary>
        /// The null check is an argument expression because nothing can run before the chained
        /// constructor. MemberValidation throws or returns true, so option_ always passes through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdOptionNullOnNull(SqlKeyword option_, SqlKeyword null_, SqlKeyword on, SqlKeyword null2)
            :
            this(MemberValidation(option_, null_, on, null2) ? option_ : null, null_, on, null2, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword option_, SqlKeyword null_, SqlKeyword on, SqlKeyword null2)
        {
            // The first null in declaration order is reported: if null_ and null2 are both null,
            // the exception names "Null".
            var throwMember = (option_ == null) ? "Option_" :
                (null_ == null) ? "Null" :
                (on == null) ? "On" :
                (null2 == null) ? "Null2" : null;
            if (throwMember != null)
                throw new System.ArgumentNullException(throwMember, "TdOptionNullOnNull must not contain null members.");
            return true;
        }
        /// <summary>
        /// The ignored int only distinguishes this unchecked overload from the validated one;
        /// Option_ is handed to the base, the rest are set here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOptionNullOnNull(SqlKeyword option_, SqlKeyword null_, SqlKeyword on, SqlKeyword null2, int __filler) : 
            base(option_, 0)
        {
            Null = null_;
            On = on;
            Null2 = null2;
        }
        
        [ExcludeFromCodeCoverage]
        internal TdOptionNullOnNull(SqlKeyword option_, SqlKeyword null_, SqlKeyword on, SqlKeyword null2, ref LocationInfo locationInfo)
            : 
                this(ref locationInfo, MemberValidation(option_, null_, on, null2) ? option_ : null, null_, on, null2)
        {
        }
        
        /// <summary>
        /// The location comes first here, so this signature differs from the internal overload that
        /// ends with the location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOptionNullOnNull(ref LocationInfo locationInfo, SqlKeyword option_, SqlKeyword null_, SqlKeyword on, SqlKeyword null2)
            : base(ref locationInfo, option_)
        {
            Null = null_;
            On = on;
            Null2 = null2;
        }
        
        /// <summary>
        /// Error-node form: no child is assigned, so all four stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOptionNullOnNull(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdOptionNullOnNull(Sequence<PlainAtom> text) : base(text) { }
        
        [ExcludeFromCodeCoverage]
        protected internal TdOptionNullOnNull(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        /// <summary>
        /// A convenience constructor that may be used to easily create
        /// a missing node and set an original single plain atom as text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOptionNullOnNull(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { 
                return TdConstants.OptionNullOnNull;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indices map in declaration order: 0 Option_, 1 Null, 2 On, 3 Null2. Any index
            // outside 0 to 3 throws ArgumentException.
            switch (index)
            {
                case 0:
                    return slot.Fill(Option_);
                case 1:
                    return slot.Fill(Null);
                case 2:
                    return slot.Fill(On);
                case 3:
                    return slot.Fill(Null2);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }
        /// <summary>
        /// The first read creates the NodeFactory and stores it; later reads return the cached
        /// instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
		public static new Factory<TdOptionNullOnNull, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        #region Copy Methods
        /// <summary>
        /// The base Copy calls this. Here this.Copy resolves to the hiding Copy below, typed
        /// TdOptionNullOnNull, so control does not return to the base method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdOptionOnNull CopyOptionOnNull(ICopyTrackerTokenSource trackerTokenSource)
		{
		    return this.Copy(trackerTokenSource);
		}
        
        /// <summary>
        /// Builds a node from the same child references through TdEmit, then TrackCopy links it to
        /// this node using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new TdOptionNullOnNull Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var output = TdEmit.Instance.CreateOptionNullOnNull(Option_, Null, On, Null2);
            this.TrackCopy(output, trackerTokenSource);
            return output;
        }
        
        /// <summary>
        /// Applies the replacer context to each child in turn and builds a new node from the four
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateOptionNullOnNull(ctx.Apply<SqlKeyword>(Option_), ctx.Apply<SqlKeyword>(Null), ctx.Apply<SqlKeyword>(On), ctx.Apply<SqlKeyword>(Null2));
		}
        #endregion
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdOptionNullOnNull, Builder>
        {
            
            protected override TdOptionNullOnNull CreateErrorNode(ref LocationInfo location)
            {
                return new TdOptionNullOnNull(ref location);
            }
            
            protected override TdOptionNullOnNull CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdOptionNullOnNull(text);
            }
            
            public override Builder CreateBuilder(TdOptionNullOnNull node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Exported as an ISerializerDelegate so composition can find it; Key ties it to this node
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdOptionNullOnNull>
        {
            public override Int64 Key { get { return uniqueKey; } }
            
            protected override void WriteChildren(TdOptionNullOnNull node, SerializerContext ctx)
            {
                ctx.Write(node.Option_); ctx.Write(node.Null);
                ctx.Write(node.On); ctx.Write(node.Null2);
            }
            
            protected override TdOptionNullOnNull CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the reads follow the write order
                // Option_, Null, On, Null2. All four casts are to SqlKeyword, so swapping Null and
                // Null2 on one side would not fail a cast; it would silently exchange the two
                // fields.
                return new TdOptionNullOnNull((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdOptionNullOnNull>
        {
            /// <param name="origin">The origin node to initialize this builder or null</param>
            public Builder(TdOptionNullOnNull origin = null) : base(origin)
            {}
            public override int TypeId {
                get {
                    return TdConstants.OptionNullOnNull;
                }
            }
            /// <summary>
            /// With an origin node the builder returns a tracked copy of it. Otherwise it asks
            /// TdEmit for a node built from the Comments and turns an ArgumentNullException into
            /// the base builder's missing-member exception.
            /// </summary>
            protected override TdOptionNullOnNull BuildImpl()
            {
                if(this.Origin != null)
                    return this.Origin.Copy(CopyTrackerToken);
                try
                {
                    
                    return TdEmit.Instance.OptionNullOnNull(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
