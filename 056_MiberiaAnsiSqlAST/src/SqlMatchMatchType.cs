/*
 * Represents a MATCH keyword followed by a match alias as an immutable syntax-tree node usable as
 * a column definition option. The validating constructors reject a null keyword or alias, while
 * the filler and location constructors store values for deserialization and subclasses. GetSlot,
 * the serializer and Replace all visit the two children as Match then MatchAlias. The nested
 * Builder edits only the alias.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
	public class SqlMatchMatchType : SqlCompound, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption
	{
		public readonly SqlKeyword Match;
		
		public readonly SqlMatchAlias MatchAlias;
		
		#region Ast constructors 
		// rule: matchMatchType: 'MATCH' matchAlias 
		public const string NodeName = "MatchMatchType";
		
		static NodeFactory factory;

        /// <summary>
        /// Validation runs in the initializer and either throws or passes match through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlMatchMatchType(SqlKeyword match, SqlMatchAlias matchAlias) : this(MemberValidation(match, matchAlias)? match : null, matchAlias, 0)
        {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword match, SqlMatchAlias matchAlias)
		{
			// Names only the first null member, so with both null the exception reports Match.
			string missingNodeName = (match == null)? "Match": (matchAlias == null)? "MatchAlias": null;
			if (missingNodeName != null)
				throw new ArgumentNullException(missingNodeName, "SqlMatchMatchType must not contain null members.");
			return true;
		}

        /// <summary>
        /// Skips validation; the int only selects this overload, and the serializer passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMatchMatchType(SqlKeyword match, SqlMatchAlias matchAlias, int __filler) : base(__filler)
		{
			this.Match = match;
			this.MatchAlias = matchAlias;
		}
        
        [ExcludeFromCodeCoverage]
        internal SqlMatchMatchType(SqlKeyword match, SqlMatchAlias matchAlias, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(match, matchAlias)? match : null, matchAlias)
		{}

        /// <summary>
        /// Passing false means a located node built from members is not marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMatchMatchType(ref LocationInfo locationInfo, SqlKeyword match, SqlMatchAlias matchAlias) : base(ref locationInfo, false)
		{
			this.Match = match;
			this.MatchAlias = matchAlias;
		}

        [ExcludeFromCodeCoverage]
        protected SqlMatchMatchType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {}

        [ExcludeFromCodeCoverage]
        protected internal SqlMatchMatchType(Sequence<PlainAtom> text) : base(text)
        {}

        /// <summary>
        /// Error-node constructor used by NodeFactory; true flags the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlMatchMatchType(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {}
        
        [ExcludeFromCodeCoverage]
        protected SqlMatchMatchType(PlainAtom node) : base(node)
        {}

        [ExcludeFromCodeCoverage]
        protected override int AstType
		{
			get { return SqlConstants.MatchMatchType; }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order must agree with SlotCount and with the serializer's write order.
            switch (index)
            {
				case 0: return slot.Fill(Match);
				case 1: return slot.Fill(MatchAlias);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlMatchMatchType, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
		#endregion

		#region Copy
		
        [ExcludeFromCodeCoverage]
        public SqlMatchMatchType Copy(SqlMatchAlias matchAlias = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null alias keeps the current one, so Copy cannot clear MatchAlias; the Match
			// keyword is always reused.
			var newNode = SqlEmit.Instance.CreateMatchMatchType(this.Match, matchAlias == null? this.MatchAlias: matchAlias);
		    TrackCopy(newNode, trackerTokenSource);

            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
		{
			// Both children pass through the replacer context before a new node is emitted.
			return SqlEmit.Instance.CreateMatchMatchType(ctx.Apply(this.Match), ctx.Apply(this.MatchAlias));
        }
		#endregion

		#region Factory

		[ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlMatchMatchType, Builder>
        {
            protected override SqlMatchMatchType CreateErrorNode(ref LocationInfo location)
            {
                return new SqlMatchMatchType(ref location);
            }

            protected override SqlMatchMatchType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlMatchMatchType(text);
            }


            public override Builder CreateBuilder(SqlMatchMatchType node)
            {
                return new Builder(node);
            }
        }

		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlMatchMatchType>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(SqlMatchMatchType node, SerializerContext ctx)
			{
				ctx.Write(node.Match);
				ctx.Write(node.MatchAlias);
			}

			protected override SqlMatchMatchType CreateObject(SerializerContext ctx)
			{
				// Reads in the same order WriteChildren wrote, then uses the non-validating
				// constructor.
				return new SqlMatchMatchType((SqlKeyword) ctx.Read(), (SqlMatchAlias) ctx.Read(), 0);
			}
		}
		#endregion Factory

        private const long uniqueKey = 639276723486486461L;

		[ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlMatchMatchType>
		{
			/// <summary>
			/// Only the alias can be edited; the Match keyword comes from Origin or from SqlEmit.
			/// </summary>
			private SqlMatchAlias matchAlias;

			public Builder(SqlMatchMatchType origin = null): base(origin)
			{
				if (origin != null)
				{
					this.matchAlias = origin.MatchAlias;
				}
			}

			public override int TypeId => SqlConstants.MatchMatchType;

			public SqlMatchAlias MatchAlias
			{
				get { return this.matchAlias; }
				set
				{
					// Null is refused only when there is no origin. With an origin, null makes
					// BuildImpl's Copy keep the origin's alias: assigning a new alias and then
					// null restores the original.
					if (this.Origin == null && value == null)
						throw new ArgumentNullException(nameof(value), "MatchAlias value can't be null.");
					this.matchAlias = value;
					this.SetModified();
				}
			}

            protected override SqlMatchMatchType BuildImpl()
			{
				// Copy keeps Origin's Match keyword and, for a null alias, its MatchAlias.
				if (Origin != null)
					return Origin.Copy(this.matchAlias, this.CopyTrackerToken);
				try
				{					
					return SqlEmit.Instance.MatchMatchType(matchAlias: this.matchAlias, comments: this.Comments);
				}
				catch (ArgumentNullException e)
				{
					// Converts SqlEmit's null-argument failure into the builder's missing-member
					// exception.
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
