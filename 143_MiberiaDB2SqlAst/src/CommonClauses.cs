/*
 * Defines two DB2 tablespace-option syntax nodes that cannot be changed after construction. One
 * holds the OVERHEAD keyword plus a value that is either a keyword or an expression. The other
 * holds the PAGESIZE keyword, a size expression and an optional size-kind keyword. Each node
 * checks its required children when built, exposes them by position through GetSlot and SlotCount,
 * and is rebuilt through Db2Emit for Copy and Replace. Its nested serializer writes the children
 * in slot order and reads them back in that order, and its nested builder either copies an origin
 * node or creates a fresh one through Db2Emit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common;
using Miberia.AnsiSql.AST;
using static Miberia.DB2.Sql.Ast.Db2Constants;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// Node for the OVERHEAD tablespace option; both children are required, and the second is
	/// stored as a Choice because it may hold either a keyword or an expression.
	/// </summary>
	public class Db2Overhead : Db2TablespaceBodyOption
	{
	    // The required children of this node.
	    public readonly Db2Keyword OVERHEAD;
	    /// <summary>
	    /// Required: MemberValidation rejects a Choice whose Value is null, not just a default
	    /// Choice.
	    /// </summary>
	    public readonly Choice<Db2Keyword, SqlExpr> MillsecondsOrInherit;

        // The actual name of the node
        public const string NodeName = "Overhead";

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key, which ties serialized data back to this node type.
        /// </summary>
        private const long uniqueKey = 639276723740802519L;

        //
        // Internal constructor and construction helpers
        //

        [ExcludeFromCodeCoverage]
        internal Db2Overhead(
            Db2Keyword oVERHEAD,
            Choice<Db2Keyword, SqlExpr> millsecondsOrInherit) : 
            this(
                MemberValidation(oVERHEAD, millsecondsOrInherit) ?
                    oVERHEAD :
                    null,
                millsecondsOrInherit,
                0) {}

        /// <summary>
        /// Either returns true or throws, so the conditional in the calling constructors always
        /// passes oVERHEAD through; it exists so the check runs while the arguments are evaluated,
        /// before the chained constructor stores anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static
         bool MemberValidation(
            Db2Keyword oVERHEAD,
            Choice<Db2Keyword, SqlExpr> millsecondsOrInherit)
        {
            // Checks the members in declaration order and reports only the first null one; if both
            // are null, the exception names OVERHEAD.
            var member = null == oVERHEAD ? nameof(OVERHEAD) :
                         null == millsecondsOrInherit.Value ? nameof(MillsecondsOrInherit) :
                         null;

            // A non-null name means some required child was missing.
            if (null != member)
            {
                throw new ArgumentNullException(member, "Db2Overhead must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused int only gives this constructor a signature distinct from the internal one;
        /// it does no null check, and the serializer relies on it to rebuild nodes from stored
        /// data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2Overhead(
            Db2Keyword oVERHEAD,
            Choice<Db2Keyword, SqlExpr> millsecondsOrInherit,
            int __filler) : base(0)
        {
            OVERHEAD = oVERHEAD;
            MillsecondsOrInherit = millsecondsOrInherit;

        }

        /// <summary>
        /// Same validation as the plain internal constructor, but it also records source location
        /// and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2Overhead(
            Db2Keyword oVERHEAD,
            Choice<Db2Keyword, SqlExpr> millsecondsOrInherit,
            ref LocationInfo locationInfo) : 
            this(
                ref locationInfo,
                MemberValidation(oVERHEAD, millsecondsOrInherit) ?
                    oVERHEAD :
                    null,
                millsecondsOrInherit) {}

        [ExcludeFromCodeCoverage]
        protected Db2Overhead(
            ref LocationInfo locationInfo,
            Db2Keyword oVERHEAD,
            Choice<Db2Keyword, SqlExpr> millsecondsOrInherit) : base(ref locationInfo, false)
        {
            OVERHEAD = oVERHEAD;
            MillsecondsOrInherit = millsecondsOrInherit;
        }

        /// <summary>
        /// Lets a subclass choose explicitly whether the located node is an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2Overhead(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {  }

        /// <summary>
        /// Error node built from raw text; NodeFactory uses it when a parse yields only text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2Overhead(Sequence<PlainAtom> text) : base(text) {  }

        /// <summary>
        /// Location-only error node; it passes isError true and has no children set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2Overhead(ref LocationInfo locationInfo) : base(ref locationInfo, true) {  }


        [ExcludeFromCodeCoverage]
        protected Db2Overhead(PlainAtom node) : base(node) { }

        //
        // End internal constructors and construction helpers
        //

        protected
         override int AstType {
            // Type tag shared with Builder.TypeId, so a node and its builder report the same kind.
            [ExcludeFromCodeCoverage]
            get { return Overhead; }
        }

        [ExcludeFromCodeCoverage]
        protected override
         int GetSlot(int index, ref Slot slot)
        {
            // Slot order is keyword first, then the choice; it must agree with SlotCount and with
            // the serializer's write order.
            switch (index)
            {
                case 0: return slot.Fill(OVERHEAD);
                // The Choice fills the slot itself, because either of its two kinds may be
                // present.
                case 1: return MillsecondsOrInherit.Fill(ref slot);

                // Any index other than 0 or 1 is rejected; valid indexes run from 0 to SlotCount
                // minus 1.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected
         override int SlotCount { get { return 2; } }

        // A factory to construct instances.
        [ExcludeFromCodeCoverage]
        public static new Factory<Db2Overhead, Builder> Factory
        {
            // Lazily creates the shared factory.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        // Creates a modified copy.
        // By default the given copy will contain the
        // same value found in the original. An optional
        // argument can be passed to change most members
        // (except those of the base type) for each of the
        // different possible member values.
        [ExcludeFromCodeCoverage]
        public new Db2Overhead
         Copy(
            Choice<Db2Keyword, SqlExpr> millsecondsOrInherit = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A default Choice has Kind Null and means "keep the current value"; the OVERHEAD
            // keyword is always carried over because Copy cannot replace it.
            var returnValue = Db2Emit.Instance.CreateOverhead(
                this.OVERHEAD,
                millsecondsOrInherit.Kind == ChoiceKind.Null ? this.MillsecondsOrInherit : millsecondsOrInherit);

            // Records the relation between this node and the copy, using the optional token
            // source.
            TrackCopy(returnValue, trackerTokenSource);

            return returnValue;
    	}

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, Replace passes every child, including the keyword, through the replacer
            // context.
            var returnValue = Db2Emit.Instance.CreateOverhead(ctx.Apply<Db2Keyword>(this.OVERHEAD), ctx.Apply<Db2Keyword, SqlExpr>(this.MillsecondsOrInherit));
            return returnValue;
        }

        // Nested types

        #region Node subclasses
        [ExcludeFromCodeCoverage]
        private new class NodeFactory : Factory<Db2Overhead, Builder>
        {
            protected override
             Db2Overhead
             CreateErrorNode(ref LocationInfo location)
            {
                return new Db2Overhead(ref location);
            }

            protected override
             Db2Overhead
             CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2Overhead(text);
            }

            public override
             Builder
             CreateBuilder(Db2Overhead node)
            {
                return new Builder(node);
            }
        }
        #endregion

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export (typeof (ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2Overhead>
        {
            /// <summary>
            /// Must stay stable, since it identifies this node type among the exported serializer
            /// delegates.
            /// </summary>
            public override long Key {
                [ExcludeFromCodeCoverage]
                get { return uniqueKey; }
            }
            
            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(Db2Overhead node, SerializerContext ctx)
            {
                // Writes the keyword, then the choice; CreateObject reads them back in exactly
                // this order.
                ctx.Write<Db2Keyword>(node.OVERHEAD);
                node.MillsecondsOrInherit.Serialize(ctx);
            }

            [ExcludeFromCodeCoverage]
            protected override
             Db2Overhead
             CreateObject(
                SerializerContext ctx)
            {
                // Reads in write order and uses the filler constructor, so stored data is not
                // null-checked again.
                var returnValue = new Db2Overhead((Db2Keyword)ctx.Read(), Choice<Db2Keyword, SqlExpr>.Read(ctx), 0);

                return returnValue;
            }
        }
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<Db2Overhead>
        {

			/// <summary>
			/// Only the choice is copied from the origin, because the keyword has no builder
			/// member; on the origin path the keyword survives through Copy.
			/// </summary>
			public Builder(Db2Overhead origin = null) : base(origin)
            {
                if (origin != null)
                {
		            millsecondsOrInherit = origin.MillsecondsOrInherit;
        		}
            }

			public
                override int TypeId { 
				[ExcludeFromCodeCoverage]
				get { return Overhead; }
        	}



		    /// <summary>
		    /// Current choice value; if a child builder exists, BuildImpl uses the builder's result
		    /// instead.
		    /// </summary>
		    private Choice<Db2Keyword, SqlExpr> millsecondsOrInherit;

            /// <summary>
            /// Created lazily from the current value when first requested, and takes priority over
            /// the plain field at build time.
            /// </summary>
            private ChoiceBuilder<Db2Keyword, SqlExpr> millsecondsOrInheritBuilder;

            public ChoiceBuilder<Db2Keyword, SqlExpr> MillsecondsOrInheritBuilder {
                [ExcludeFromCodeCoverage]
				get { return millsecondsOrInheritBuilder ?? (millsecondsOrInheritBuilder = CreateChoiceBuilder(millsecondsOrInherit)); }
            }

            public Choice<Db2Keyword, SqlExpr> MillsecondsOrInherit {
                [ExcludeFromCodeCoverage]
				get { return millsecondsOrInherit; }
                [ExcludeFromCodeCoverage]
				set 
                { 
                    // A null value is refused only when there is no origin node to fall back on.
                    if (null == Origin && null == value.Value)
                    {
                        throw new ArgumentNullException(nameof(value), "MillsecondsOrInherit value can't be null.");
                    }

                    millsecondsOrInherit = value;
                    SetModified();
                    // Drops any child builder so that BuildImpl uses the value just set rather
                    // than a stale builder.
                    millsecondsOrInheritBuilder = null; 
                }
            }

            [ExcludeFromCodeCoverage]
            protected override
             Db2Overhead
             BuildImpl()
            {
                if (null != Origin)
                {
                    var node = this.Origin;
                    // A built child result is also written back into the field, so later reads of
                    // MillsecondsOrInherit see it.
                    var millsecondsOrInheritValue = null != millsecondsOrInheritBuilder ? millsecondsOrInherit = millsecondsOrInheritBuilder.Build() : this.millsecondsOrInherit;
                    return node.Copy(millsecondsOrInheritValue, CopyTrackerToken);
                }

                try
                {
                    var emit = Db2Emit.Instance;
                    var millsecondsOrInheritValue = null != millsecondsOrInheritBuilder ? millsecondsOrInherit = millsecondsOrInheritBuilder.Build() : this.millsecondsOrInherit;
                    // Only the choice and the builder's comments are passed; no keyword is
                    // supplied on this path.
                    return emit.Overhead(millsecondsOrInheritValue, this.Comments);
                }
                catch (ArgumentNullException x)
                {
                    // A missing required member becomes the builder's own missing-member
                    // exception.
                    throw GetMissingMemberException(x);
                }
            }
        }
    }

    /// <summary>
    /// Node for the PAGESIZE tablespace option: the keyword and the size expression are required,
    /// and the size kind is optional.
    /// </summary>
    public class Db2PageSizeClause : Db2TablespaceBodyOption
	{
	    // The required children of this node.
	    public readonly Db2Keyword PAGESIZE;
	    public readonly SqlExpr Size;
	    /// <summary>
	    /// Optional: it is not validated, and an empty Option is a valid value.
	    /// </summary>
	    public readonly Option<Db2SizeKindKeyword> SizeKind;

        // The actual name of the node
        public const string NodeName = "PageSizeClause";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723740804633L;

        //
        // Internal constructor and construction helpers
        //

        [ExcludeFromCodeCoverage]
        internal Db2PageSizeClause(
            Db2Keyword pAGESIZE,
            SqlExpr size,
            Option<Db2SizeKindKeyword> sizeKind) : 
            this(
                MemberValidation(pAGESIZE, size) ?
                    pAGESIZE :
                    null,
                size,
                sizeKind,
                0) {}

        [ExcludeFromCodeCoverage]
        private static
         bool MemberValidation(
            Db2Keyword pAGESIZE,
            SqlExpr size)
        {
            // Only the keyword and the size are checked; SizeKind may be empty, and if both
            // required children are null the exception names PAGESIZE.
            var member = null == pAGESIZE ? nameof(PAGESIZE) :
                         null == size ? nameof(Size) :
                         null;

            if (null != member)
            {
                throw new ArgumentNullException(member, "Db2PageSizeClause must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unvalidated path used by the serializer; the int argument only separates its signature
        /// from the internal constructor's.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2PageSizeClause(
            Db2Keyword pAGESIZE,
            SqlExpr size,
            Option<Db2SizeKindKeyword> sizeKind,
            int __filler) : base(0)
        {
            PAGESIZE = pAGESIZE;
            Size = size;
            this.SizeKind = sizeKind;

        }

        /// <summary>
        /// Located variant that runs the same validation and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2PageSizeClause(
            Db2Keyword pAGESIZE,
            SqlExpr size,
            Option<Db2SizeKindKeyword> sizeKind,
            ref LocationInfo locationInfo) : 
            this(
                ref locationInfo,
                MemberValidation(pAGESIZE, size) ?
                    pAGESIZE :
                    null,
                size,
                sizeKind) {}

        [ExcludeFromCodeCoverage]
        protected Db2PageSizeClause(
            ref LocationInfo locationInfo,
            Db2Keyword pAGESIZE,
            SqlExpr size,
            Option<Db2SizeKindKeyword> sizeKind) : base(ref locationInfo, false)
        {
            PAGESIZE = pAGESIZE;
            Size = size;
            this.SizeKind = sizeKind;
        }

        [ExcludeFromCodeCoverage]
        protected Db2PageSizeClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {  }

        [ExcludeFromCodeCoverage]
        protected internal Db2PageSizeClause(Sequence<PlainAtom> text) : base(text) {  }

        /// <summary>
        /// Location-only error node used by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2PageSizeClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) {  }


        [ExcludeFromCodeCoverage]
        protected Db2PageSizeClause(PlainAtom node) : base(node) { }

        //
        // End internal constructors and construction helpers
        //

        protected
         override int AstType {
            [ExcludeFromCodeCoverage]
            get { return PageSizeClause; }
        }

        /// <summary>
        /// Three slots in declaration order, matching SlotCount and the serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override
         int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(PAGESIZE);
                case 1: return slot.Fill(Size);
                // The Option fills its own slot, which copes with the case where no size kind is
                // present.
                case 2: return this.SizeKind.Fill(ref slot);

                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected
         override int SlotCount { get { return 3; } }

        // A factory to construct instances.
        [ExcludeFromCodeCoverage]
        public static new Factory<Db2PageSizeClause, Builder> Factory
        {
            // Lazily creates the shared factory.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        // Creates a modified copy.
        // By default the given copy will contain the
        // same value found in the original. An optional
        // argument can be passed to change most members
        // (except those of the base type) for each of the
        // different possible member values.
        [ExcludeFromCodeCoverage]
        public new Db2PageSizeClause
         Copy(
            SqlExpr size = default,
            Option<Db2SizeKindKeyword>? sizeKind = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null size keeps the current one; sizeKind is a nullable Option, so null keeps the
            // current value while any supplied Option, even an empty one, replaces it.
            var returnValue = Db2Emit.Instance.CreatePageSizeClause(
                    this.PAGESIZE,
                    size ?? this.Size,
                    sizeKind ?? this.SizeKind);

            TrackCopy(returnValue, trackerTokenSource);

            return returnValue;
    	}

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including the keyword and the optional size kind, is passed through the
            // replacer.
            var returnValue = Db2Emit.Instance.CreatePageSizeClause(ctx.Apply<Db2Keyword>(this.PAGESIZE), ctx.Apply<SqlExpr>(this.Size), ctx.Apply<Db2SizeKindKeyword>(this.SizeKind));
            return returnValue;
        }

        // Nested types

        #region Node subclasses
        [ExcludeFromCodeCoverage]
        private new class NodeFactory : Factory<Db2PageSizeClause, Builder>
        {
            protected override
             Db2PageSizeClause
             CreateErrorNode(ref LocationInfo location)
            {
                return new Db2PageSizeClause(ref location);
            }

            protected override
             Db2PageSizeClause
             CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2PageSizeClause(text);
            }

            public override
             Builder
             CreateBuilder(Db2PageSizeClause node)
            {
                return new Builder(node);
            }
        }
        #endregion

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export (typeof (ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2PageSizeClause>
        {
            public override long Key {
                [ExcludeFromCodeCoverage]
                get { return uniqueKey; }
            }
            
            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(Db2PageSizeClause node, SerializerContext ctx)
            {
                // Keyword, then size, then the Option; CreateObject must read them back in the
                // same order.
                ctx.Write<Db2Keyword>(node.PAGESIZE);
                ctx.Write<SqlExpr>(node.Size);
                node.SizeKind.Serialize(ctx);
            }

            [ExcludeFromCodeCoverage]
            protected override
             Db2PageSizeClause
             CreateObject(
                SerializerContext ctx)
            {
                // Reads children in write order through the unvalidated filler constructor.
                var returnValue = new Db2PageSizeClause((Db2Keyword)ctx.Read(), (SqlExpr)ctx.Read(), Option<Db2SizeKindKeyword>.Read(ctx), 0);

                return returnValue;
            }
        }
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<Db2PageSizeClause>
        {

			public Builder(Db2PageSizeClause origin = null) : base(origin)
            {
                if (origin != null)
                {
		            // Stores the origin's size straight into the member, without going through the
		            // Size setter's null check.
		            size.Value = origin.Size;
		            // The size kind is copied only when present; otherwise the field keeps its
		            // default.
		            if (origin.SizeKind.HasValue)
		            {
		            	sizeKind = origin.SizeKind.Value;            		
		            }
        		}
            }

			public
                override int TypeId { 
				[ExcludeFromCodeCoverage]
				get { return PageSizeClause; }
        	}



		    /// <summary>
		    /// This member can hold either a plain expression or a child builder, attached with
		    /// SetSizeBuilder or GetSizeBuilder; BuildImpl reads it through GetValue.
		    /// </summary>
		    private BaseBuilder.Member<SqlExpr> size;

            public SqlExpr Size {
                [ExcludeFromCodeCoverage]
				get { return size.Value; }
                [ExcludeFromCodeCoverage]
				set { size.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Size value can't be null."), this); }
            }

            [ExcludeFromCodeCoverage]
			public TBuilder GetSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
			    // Returns a typed child builder kept inside the size member.
			    return GetBuilder(factory, ref size);
			}

            [ExcludeFromCodeCoverage]
			public void SetSizeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
			    size.SetBuilder(builder, this);
			}
        
            [ExcludeFromCodeCoverage]
			public MemberProxy<SqlExpr> GetSizeSlot()
			{
                // The accessor returns the field by reference, so the proxy reads and writes the
                // builder's own member rather than a copy of it.
                return CreateMemberProxy(this, new MemberAccessor<SqlExpr, Builder>(b => ref b.size));
			}



		    private Db2SizeKindKeyword sizeKind;

            public Db2SizeKindKeyword SizeKind {
                [ExcludeFromCodeCoverage]
				get { return sizeKind; }
                [ExcludeFromCodeCoverage]
				set
                { 
                    // Not null-checked, so a caller can clear the size kind.
                    sizeKind = value;
                    SetModified();
                }
            }

            [ExcludeFromCodeCoverage]
            protected override
             Db2PageSizeClause
             BuildImpl()
            {
                if (null != Origin)
                {
                    // With an origin, the node is rebuilt through Copy, so the origin's PAGESIZE
                    // keyword carries over unchanged.
                    return Origin.Copy(size.GetValue(), sizeKind, CopyTrackerToken);
                }

                try
                {
                    // With no origin, only the size, the size kind and the comments are passed on.
                    return Db2Emit.Instance.PageSizeClause( size.GetValue(), sizeKind, this.Comments);
                }
                catch (ArgumentNullException x)
                {
                    // A missing required member becomes the builder's own missing-member
                    // exception.
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
