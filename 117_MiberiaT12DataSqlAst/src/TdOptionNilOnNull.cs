/*
 * Defines an immutable syntax-tree node with four keyword children: the inherited Option_ plus
 * Nil, On and Null. The internal constructors reject any null child and chain into protected
 * constructors that only store the values; serialization and error paths call those protected
 * constructors directly. Walkers see the children in slots 0 to 3 in that order, and the
 * serializer writes them in the same order. Copy and Replace build new nodes through
 * TdEmit.Instance. A lazily created NodeFactory makes error nodes and builders, and Builder either
 * copies an origin node or builds a new one from comments.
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
    public class TdOptionNilOnNull : TdOptionOnNull
    {
        /// <summary>
        /// Nil is the only child typed TdKeyword; the other three, Option_ included, are
        /// SqlKeyword.
        /// </summary>
        public readonly TdKeyword Nil; // TdKeyword
        public readonly SqlKeyword On; // SqlKeyword
        public readonly SqlKeyword Null; // SqlKeyword
    // members
        public new const string NodeName = "OptionNilOnNull";
        
        private static NodeFactory factory;

        private const long uniqueKey = 639276723623835949L;
        
        /// <summary>
        /// Validation runs inside the argument list because no statement can come before the
        /// chained constructor. MemberValidation either throws or returns true, so option_ is
        /// always passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdOptionNilOnNull(SqlKeyword option_, TdKeyword nil, SqlKeyword on, SqlKeyword null_)
            :
            this(MemberValidation(option_, nil, on, null_) ? option_ : null, nil, on, null_, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword option_, TdKeyword nil, SqlKeyword on, SqlKeyword null_)
        {
            // Members are checked in declaration order and the first null wins: if nil and on are
            // both null, the exception names "Nil".
            var throwMember = (option_ == null) ? "Option_" :
                (nil == null) ? "Nil" :
                (on == null) ? "On" :
                (null_ == null) ? "Null" : null;
            if (throwMember != null)
                throw new System.ArgumentNullException(throwMember, "TdOptionNilOnNull must not contain null members.");
            return true;
        }
        /// <summary>
        /// The int parameter only separates this unchecked overload from the validated internal
        /// one. Option_ goes to the base, which stores it; the other three are set here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOptionNilOnNull(SqlKeyword option_, TdKeyword nil, SqlKeyword on, SqlKeyword null_, int __filler) : 
            base(option_, 0)
        {
            Nil = nil;
            On = on;
            Null = null_;
        }
        
        [ExcludeFromCodeCoverage]
        internal TdOptionNilOnNull(SqlKeyword option_, TdKeyword nil, SqlKeyword on, SqlKeyword null_, ref LocationInfo locationInfo)
            : 
                this(ref locationInfo, MemberValidation(option_, nil, on, null_) ? option_ : null, nil, on, null_)
        {
        }
        
        /// <summary>
        /// The location comes first here, so this overload differs from the internal one that takes
        /// the location last.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOptionNilOnNull(ref LocationInfo locationInfo, SqlKeyword option_, TdKeyword nil, SqlKeyword on, SqlKeyword null_)
            : base(ref locationInfo, option_)
        {
            Nil = nil;
            On = on;
            Null = null_;
        }
        
        /// <summary>
        /// Error-node form: none of the child fields are assigned, so all of them stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOptionNilOnNull(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdOptionNilOnNull(Sequence<PlainAtom> text) : base(text) { }
        
        [ExcludeFromCodeCoverage]
        protected internal TdOptionNilOnNull(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        /// <summary>
        /// A convenience constructor that may be used to easily create
        /// a missing node and set an original single plain atom as text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOptionNilOnNull(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { 
                return TdConstants.OptionNilOnNull;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow declaration order, with the base's Option_ at 0, so index 2
            // yields On; index 4 or higher throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(Option_);
                case 1:
                    return slot.Fill(Nil);
                case 2:
                    return slot.Fill(On);
                case 3:
                    return slot.Fill(Null);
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
        /// The first read creates the NodeFactory and caches it; later reads reuse that instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
		public static new Factory<TdOptionNilOnNull, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        #region Copy Methods
        /// <summary>
        /// The base Copy forwards here. Inside this class, this.Copy binds to the hiding Copy
        /// below, which returns TdOptionNilOnNull, so the call does not loop back into the base
        /// method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdOptionOnNull CopyOptionOnNull(ICopyTrackerTokenSource trackerTokenSource)
		{
		    return this.Copy(trackerTokenSource);
		}
        
        /// <summary>
        /// Builds a node from the same four child references through TdEmit, then TrackCopy records
        /// this node as the source of the copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new TdOptionNilOnNull Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var output = TdEmit.Instance.CreateOptionNilOnNull(Option_, Nil, On, Null);
            this.TrackCopy(output, trackerTokenSource);
            return output;
        }
        
        /// <summary>
        /// Each child goes through the replacer context separately and the results are combined
        /// into a new node; the readonly fields of this node stay unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateOptionNilOnNull(ctx.Apply<SqlKeyword>(Option_), ctx.Apply<TdKeyword>(Nil), ctx.Apply<SqlKeyword>(On), ctx.Apply<SqlKeyword>(Null));
		}
        #endregion
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdOptionNilOnNull, Builder>
        {
            
            protected override TdOptionNilOnNull CreateErrorNode(ref LocationInfo location)
            {
                return new TdOptionNilOnNull(ref location);
            }
            
            protected override TdOptionNilOnNull CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdOptionNilOnNull(text);
            }
            
            public override Builder CreateBuilder(TdOptionNilOnNull node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Exported as an ISerializerDelegate for discovery by composition; Key ties it to this
        /// node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdOptionNilOnNull>
        {
            public override Int64 Key { get { return uniqueKey; } }
            
            protected override void WriteChildren(TdOptionNilOnNull node, SerializerContext ctx)
            {
                ctx.Write(node.Option_); ctx.Write(node.Nil);
                ctx.Write(node.On); ctx.Write(node.Null);
            }
            
            protected override TdOptionNilOnNull CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the four Read calls return values in
                // the order WriteChildren wrote them: Option_, Nil, On, Null. Changing either
                // order puts keywords in the wrong fields or fails a cast.
                return new TdOptionNilOnNull((SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdOptionNilOnNull>
        {
            /// <param name="origin">The origin node to initialize this builder or null</param>
            public Builder(TdOptionNilOnNull origin = null) : base(origin)
            {}
            public override int TypeId {
                get {
                    return TdConstants.OptionNilOnNull;
                }
            }
            /// <summary>
            /// With an origin node the builder returns a tracked copy of it. Otherwise it builds
            /// from the Comments through TdEmit and turns an ArgumentNullException into the base
            /// builder's missing-member exception.
            /// </summary>
            protected override TdOptionNilOnNull BuildImpl()
            {
                if(this.Origin != null)
                    return this.Origin.Copy(CopyTrackerToken);
                try
                {
                    
                    return TdEmit.Instance.OptionNilOnNull(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
