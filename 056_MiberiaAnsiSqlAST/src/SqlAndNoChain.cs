/*
 * Represents an AND [NO] CHAIN clause as an immutable syntax node with required AND and CHAIN
 * keywords and an optional NO keyword, and supplies the factory, serializer and builder that
 * create it. The internal constructors null-check the required keywords before handing off to
 * protected constructors that only assign fields, while error nodes carry just a location or raw
 * text. GetSlot exposes the three children by index in source order, and the serializer writes and
 * reads them in that same order. The builder, Copy and Replace each produce a new node through
 * SqlEmit instead of changing this one.
 */
namespace Miberia.AnsiSql.AST {
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using SnowFlake.Common.Script.Ast;

    public class SqlAndNoChain : SqlCompound, ISqlRollbackOption
    {
        public readonly SqlKeyword And;
        /// <summary>
        /// An empty Option means the clause has no NO keyword, which is what Copy produces when
        /// asked for false.
        /// </summary>
        public readonly Option<SqlKeyword> No;
        public readonly SqlKeyword Chain;

        public const string NodeName = "AndNoChain";

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional only passes and
        /// through. Calling it inside the initializer makes the null check run before the base
        /// constructor. The trailing 0 selects the assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAndNoChain(SqlKeyword and, Option<SqlKeyword> no, SqlKeyword chain)
            : this(MemberValidation(and, chain) ? and : null, no, chain, 0) {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword and, SqlKeyword chain)
        {
            var culprit = (and == null)
                ? "And"
                : (chain == null)
                    ? "Chain"
                    : null;
            if (culprit != null)
                throw new System.ArgumentNullException(
                    culprit, "SqlAndNoChain must not contain null members.");

            return true;
        }

        /// <summary>
        /// Assigns fields with no null check. The unused int only separates this overload from the
        /// validating one, and the serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAndNoChain(SqlKeyword and, Option<SqlKeyword> no, SqlKeyword chain, int __filler)
            : base(0)
        {
            this.And = and;
            this.No = no;
            this.Chain = chain;
        }

        /// <summary>
        /// Same validation as the location-free constructor, but the location is passed to the base
        /// through the assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAndNoChain(SqlKeyword and, Option<SqlKeyword> no, SqlKeyword chain, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(and, chain) ? and : null, no, chain) {}

        [ExcludeFromCodeCoverage]
        protected SqlAndNoChain(ref LocationInfo locationInfo, SqlKeyword and, Option<SqlKeyword> no, SqlKeyword chain)
            : base(ref locationInfo)
        {
            this.And = and;
            this.No = no;
            this.Chain = chain;
        }

        /// <summary>
        /// Error-node constructor, so the keyword fields are left unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAndNoChain(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {}

        [ExcludeFromCodeCoverage]
        protected internal SqlAndNoChain(Sequence<PlainAtom> text)
            : base(text) {}
            
        /// <summary>
        /// Builds an error node at the given location by passing true for isError to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlAndNoChain(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected SqlAndNoChain(PlainAtom node)
            : base(node) {}

        [ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.AndNoChain; } }

        /// <summary>
        /// Index 0 is AND, 1 is NO and 2 is CHAIN, matching SlotCount of 3. The optional NO fills
        /// the slot through Option.Fill, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.And);
                case 1: return this.No.Fill(ref slot);
                case 2: return slot.Fill(this.Chain);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

        private static NodeFactory factory;
        /// <summary>
        /// Created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlAndNoChain, SqlAndNoChain.Builder> Factory { get {
            return factory ?? (factory = new NodeFactory());
        } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlAndNoChain, SqlAndNoChain.Builder>
        {
            /// <summary>
            /// Error nodes come from the location or raw-text constructors, so they have no
            /// children set.
            /// </summary>
            protected override SqlAndNoChain CreateErrorNode(ref LocationInfo location)
            {
                return new SqlAndNoChain(ref location);
            }
            protected override SqlAndNoChain CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlAndNoChain(text);
            }

            public override SqlAndNoChain.Builder CreateBuilder(SqlAndNoChain node) {
                return new SqlAndNoChain.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. CreateObject must read children in
        /// exactly the order WriteChildren writes them. It uses the non-validating constructor, so
        /// null keywords in the stream are not rejected here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlAndNoChain>
        {
            public override long Key { get { return 639276723485197941; } }
            protected override void WriteChildren(SqlAndNoChain node, SerializerContext ctx)
            {
                ctx.Write(node.And);
                node.No.Serialize(ctx);
                ctx.Write(node.Chain);
            }

            protected override SqlAndNoChain CreateObject(SerializerContext ctx)
            {
                return new SqlAndNoChain(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlKeyword>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlAndNoChain>
        {
            /// <summary>
            /// Sets no to true only when the origin has a NO keyword, otherwise it stays null. Copy
            /// reads null as keeping the origin's current value.
            /// </summary>
            public Builder(SqlAndNoChain origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.No.HasValue)
                        no = origin.No.HasValue;
                }
            }

            public override int TypeId { get { 
                return SqlConstants.AndNoChain;
            } }

            private bool? no;

			/// <summary>
			/// The setter marks the builder as modified.
			/// </summary>
			public bool? No 	 {
				get { 
					return this.no;
				}
				set { 
					this.no = value;
					this.SetModified();
				}
			}

            /// <summary>
            /// With an origin, the node is built by copying it, so AND and CHAIN are reused.
            /// Without one, SqlEmit builds it from the flag and comments, and an
            /// ArgumentNullException from SqlEmit is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            protected override SqlAndNoChain BuildImpl()
            {
                if (this.Origin != null) return this.Origin.Copy(
                    this.no,
                    this.CopyTrackerToken);

                try
                {
                    return SqlEmit.Instance.AndNoChain(
                        this.no,
                        this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        
        /// <summary>
        /// For example, no null keeps this.No, no true gives Keyword.No and no false gives an empty
        /// Option. And and Chain are carried over unchanged in every case.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlAndNoChain Copy(
            bool? no = default(bool?),
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateAndNoChain(
                this.And,
                no.HasValue
                    ? (no.Value ? (SqlKeyword)Keyword.No : Option.Empty)
                    : this.No,
                this.Chain);
			// Links the new node to this one through the tracker token source before returning it.
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
        }
        
        /// <summary>
        /// Rebuilds the node from the replacer's result for each child, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateAndNoChain(
                ctx.Apply(this.And),
                ctx.Apply(this.No),
                ctx.Apply(this.Chain));
        }
    }
}
