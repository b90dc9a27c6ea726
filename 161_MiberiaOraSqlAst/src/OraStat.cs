/*
 * Represents a statement node that wraps an ISqlStatement and an optional semicolon punctuator,
 * and reports itself as a SqlStatement relation through RelationKind and GetStatement. The
 * internal constructors throw ArgumentNullException when the statement is null; the semicolon is
 * an Option and may be empty. Copy, Replace and the Builder all create new nodes through
 * OraEmit.Instance, and the Serializer stores the statement followed by the optional semicolon.
 * The Builder keeps the statement as a value or nested builder and the semicolon as a three-state
 * flag.
 */
#pragma warning disable 1591
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Node that represents Stat.
    /// </summary>
    public class OraStat : SqlStat, ISqlStatementWithTermination, IScriptLineageRelation
    {
        public readonly ISqlStatement Stat;
        public readonly Option<SqlPunctuator> Semicolon;
        public const string NodeName = "Stat";

        /// <summary>
        /// Set once by the static constructor from OraLanguageServices.InitToken; each instance
        /// constructor reads it and discards the value.
        /// </summary>
        private static readonly Nil InitToken;
        
		private static NodeFactory factory;

		/// <summary>
		/// Unique Key
		/// </summary>
		const long uniqueKey = 639276723780836489L;

		/// <summary>
		/// Fixed at RelationKind.SqlStatement; GetStatement returns the wrapped Stat.
		/// </summary>
		public RelationKind RelationKind
		{
			get { return RelationKind.SqlStatement; }
		}

		public ISqlStatement GetStatement()
		{
			return Stat;
		}
		
		/// <summary>
		/// MemberValidation throws on a null statement and otherwise lets stat through; the
		/// semicolon is not checked because an empty Option is allowed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraStat(ISqlStatement stat, Option<SqlPunctuator> semicolon)
			: this(MemberValidation(stat) ? stat : null, semicolon, 0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(ISqlStatement stat)
		{
			// The exception's parameter name is NodeName, the string Stat.
			string missingMemberName = stat == null ? NodeName : null;
			
			if(missingMemberName != null)
			{
				throw new ArgumentNullException(missingMemberName, "OraStat must not contain null members.");
			}
			
			return true;
		}
		
		/// <summary>
		/// Assigns without validation; the Serializer uses this overload, so a deserialized node
		/// keeps whatever statement was read.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraStat(ISqlStatement stat, Option<SqlPunctuator> semicolon, int __filler)
			: base(0)
		{
			_ = InitToken;

			Stat = stat;
			Semicolon = semicolon;
		}
		
		[ExcludeFromCodeCoverage]
		internal OraStat(ISqlStatement stat, Option<SqlPunctuator> semicolon, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(stat) ? stat : null, semicolon)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraStat(ref LocationInfo locationInfo, ISqlStatement stat, Option<SqlPunctuator> semicolon)
			: base(ref locationInfo, false)
		{
			_ = InitToken;

			Stat = stat;
			Semicolon = semicolon;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraStat(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected internal OraStat(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected internal OraStat(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraStat(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{ 
			get { return OraConstants.Stat; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// Slot 0 holds the statement cast to ICompound; slot 1 is handed to
				// Semicolon.Fill.
				case 0: return slot.Fill((ICompound)Stat );
				case 1: return Semicolon.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraStat, OraStat.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// A null stat keeps the current statement. For semicolon, null keeps the existing Option,
		/// true puts in the Semicolon punctuator and false makes it empty; for example
		/// Copy(semicolon: false) on a node ending in a semicolon gives the same statement with no
		/// semicolon.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraStat Copy(ISqlStatement stat = null, bool? semicolon = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var instance = OraEmit.Instance.CreateStat(stat ?? Stat, semicolon.HasValue ? (semicolon.Value ? (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Semicolon : (Option<SqlPunctuator>)Option.Empty) : Semicolon );
			TrackCopy(instance, trackerTokenSource);
			return instance;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateStat(ctx.Apply(Stat), ctx.Apply(Semicolon) );
		}

		/// <summary>
		/// Gets the current language services.
		/// </summary>
		/// <value>The current language services.</value>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return OraLanguageServices.Instance; }
		}

		static OraStat()
		{
			InitToken = OraLanguageServices.InitToken;
		}

		/// <summary>
		/// Node Factory class
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraStat, OraStat.Builder>
		{
			protected override OraStat CreateErrorNode(ref LocationInfo location)
			{
				return new OraStat(ref location);
			}
			
			protected override OraStat CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraStat(text);
			}
			
			public override OraStat.Builder CreateBuilder(OraStat node)
			{
				return new OraStat.Builder(node);
			}
		}

		/// <summary>
		/// Serializer class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraStat>
		{
			/// <summary>
			/// Gets the key.
			/// </summary>
			/// <value>The key.</value>
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(OraStat node, SerializerContext ctx)
			{
				ctx.Write<ISqlStatement>(node.Stat );
				node.Semicolon.Serialize(ctx);
			}
			
			protected override OraStat CreateObject(SerializerContext ctx)
			{
				// Reads the statement first and then the Option, mirroring WriteChildren, and uses
				// the unvalidated constructor.
				return new OraStat((ISqlStatement)ctx.Read(), Option<SqlPunctuator>.Read(ctx), 0);
			}
		}
		
		/// <summary>
		/// Node Builder class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraStat>
		{
			/// <summary>
			/// Holds the statement either as a value or as a nested builder, as GetStatBuilder and
			/// SetStatBuilder show.
			/// </summary>
			Member<ISqlStatement> stat;
			/// <summary>
			/// Null keeps the origin's semicolon when copying; true sets one and false clears it.
			/// </summary>
			bool? semicolon;
			
			public Builder (OraStat origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					stat.Value = origin.Stat;

					// Only a present semicolon sets the field, and then to true; an origin without
					// one leaves it null, which Copy reads as keeping the empty Option, so the
					// result is the same.
					if(origin.Semicolon.HasValue)
					{
						semicolon = origin.Semicolon.HasValue;
					}
				}
			}

			public override int TypeId
			{ 
				get { return OraConstants.Stat; }
			}

			public ISqlStatement Stat
			{
				get { return stat.Value; }
				// A null statement is rejected as soon as it is set rather than at build time.
				set { stat.SetValue(value ?? throw new ArgumentNullException("value", "Stat value can't be null."), this); }
			}

			public TBuilder GetStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: class, ISqlStatement where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref stat);
			}
			
			public void SetStatBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: class, ISqlStatement
			{
				stat.SetBuilder(builder, this);
			}

			public MemberProxy<ISqlStatement> GetStatSlot()
			{
				// The proxy reaches the stat field by reference through the lambda, so it works on
				// this builder's own member.
				return CreateMemberProxy(this, _ => ref _.stat);
			}

			public bool? Semicolon
			{
				get
				{
					return semicolon;
				}
				
				// Marks the builder modified on every set, even when the value is unchanged.
				set
				{
					semicolon = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, Copy gets stat.GetValue() and semicolon, and any null argument keeps
			/// the origin's value. Without one, OraEmit.Instance.Stat builds the node and a
			/// missing-member ArgumentNullException is rethrown through GetMissingMemberException.
			/// </summary>
			protected override OraStat BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(stat.GetValue(), semicolon, CopyTrackerToken);
				}
				
				try
				{
					return OraEmit.Instance.Stat(stat.GetValue(), semicolon, Comments );
				}
				catch(ArgumentNullException missingMember)
				{
					throw GetMissingMemberException(missingMember);
				}
			}
		}
	}
}
#pragma warning restore 1591
