/*
 * Extends the inherited node that holds two keyword children, Drop and Identity, with an optional
 * IfExists child. The internal constructors reject a null keyword, then store IfExists. GetSlot
 * exposes the three children in a fixed order. Copy, Replace and the nested Builder create new
 * nodes through PgEmit.Instance, the Serializer writes and reads the children in matching order,
 * and NodeFactory supplies error nodes and builders.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Pg.Sql.Ast
{
	public class PgDropIdentityPropertyClause : Miberia.AnsiSql.AST.SqlDropIdentityPropertyClause, IPgAst
	{
		/// <summary>
		/// IfExists is an Option that MemberValidation never checks, so a node may hold no
		/// IfExists.
		/// </summary>
		public const string NodeName = "DropIdentityPropertyClause";		public readonly Option<Miberia.AnsiSql.AST.SqlIfNotExists> IfExists;
		/// <summary>
		/// Assigned by the static constructor from PgLanguageServices.InitToken; each instance
		/// constructor only reads it into a discard.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken;
		/// <summary>
		/// MemberValidation runs inside the this(...) argument, before any base constructor; it
		/// throws or returns true, so drop is always passed on. The 0 selects the overload that
		/// stores the members without checking them.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgDropIdentityPropertyClause(Miberia.AnsiSql.AST.SqlKeyword drop, Miberia.AnsiSql.AST.SqlKeyword identity, Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists)
			: this(MemberValidation(drop, identity) ? drop : null, identity, ifExists, 0)
		{
		}
		/// <summary>
		/// Drop is tested first, so if both keywords are null the exception names "Drop".
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword drop, Miberia.AnsiSql.AST.SqlKeyword identity)
		{
			string nullName =
                drop == null ? "Drop" :
                identity == null ? "Identity" :
				null;
			if(nullName != null)
			{
				throw new System.ArgumentNullException(nullName, "PgDropIdentityPropertyClause must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// Stores the members unchecked; reached from the validating constructor and from
		/// Serializer.CreateObject.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgDropIdentityPropertyClause(Miberia.AnsiSql.AST.SqlKeyword drop, Miberia.AnsiSql.AST.SqlKeyword identity, Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists, int __filler)
			: base(drop, identity, 0)
		{
			_ = InitToken;
			IfExists = ifExists;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgDropIdentityPropertyClause(Miberia.AnsiSql.AST.SqlKeyword drop, Miberia.AnsiSql.AST.SqlKeyword identity, Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(drop, identity) ? drop : null, identity, ifExists)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgDropIdentityPropertyClause(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword drop, Miberia.AnsiSql.AST.SqlKeyword identity, Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists)
			: base(ref locationInfo, drop, identity)
		{
			_ = InitToken;
			IfExists = ifExists;
		}
		/// <summary>
		/// IfExists is left unassigned here, so error nodes keep the default value of its Option
		/// type.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgDropIdentityPropertyClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgDropIdentityPropertyClause(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		/// <summary>
		/// NodeFactory's error node for a location; it always sets the base error flag to true.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgDropIdentityPropertyClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgDropIdentityPropertyClause(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return PgConstants.DropIdentityPropertyClause; } }
		/// <summary>
		/// Slots are 0 Drop, 1 Identity, 2 IfExists, matching SlotCount of 3; any other index
		/// throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
			case 0: return slot.Fill(Drop);
			case 1: return slot.Fill(Identity);
			case 2: return IfExists.Fill(ref slot);
			default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		/// <summary>
		/// Created on the first read of Factory, then reused.
		/// </summary>
		private static NodeFactory factory;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<PgDropIdentityPropertyClause, Builder> Factory =>
			factory ?? (factory = new NodeFactory());
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgDropIdentityPropertyClause, Builder>
		{
			protected override PgDropIdentityPropertyClause CreateErrorNode(ref LocationInfo location)
			{
				return new PgDropIdentityPropertyClause(ref location);
			}
			protected override PgDropIdentityPropertyClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgDropIdentityPropertyClause(text);
			}
			public override Builder CreateBuilder(PgDropIdentityPropertyClause node)
			{
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// Passing null keeps the current IfExists; any non-null Option, even an empty one,
		/// replaces it. Drop and Identity always come from this node, and the result is registered
		/// through TrackCopy.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgDropIdentityPropertyClause Copy(Option<Miberia.AnsiSql.AST.SqlIfNotExists>? ifExists = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			PgDropIdentityPropertyClause result =
				PgEmit.Instance.CreateDropIdentityPropertyClause(Drop, Identity, (ifExists ?? IfExists));
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		/// <summary>
		/// Rebuilds the node from ctx.Apply applied to each child, leaving this instance unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PgEmit.Instance.CreateDropIdentityPropertyClause(
				ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Drop),
				ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Identity),
				ctx.Apply<Miberia.AnsiSql.AST.SqlIfNotExists>(IfExists));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

		static PgDropIdentityPropertyClause()
		{
			InitToken = PgLanguageServices.InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgDropIdentityPropertyClause>
		{
			public override long Key { get { return uniqueKey; } }
			
			/// <summary>
			/// The order Drop, Identity, IfExists here must equal the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(PgDropIdentityPropertyClause node, SerializerContext ctx)
			{
				ctx.Write(node.Drop);
				ctx.Write(node.Identity);
				node.IfExists.Serialize(ctx);
			}
			protected override PgDropIdentityPropertyClause CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so the reads follow the write order; the
				// 0 bypasses the null check.
				return new PgDropIdentityPropertyClause((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Option<Miberia.AnsiSql.AST.SqlIfNotExists>.Read(ctx), 0);
			}
		}
		
		/// <summary>Represents a builder of <see cref="PgDropIdentityPropertyClause"/> nodes.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgDropIdentityPropertyClause>
		{
			/// <summary>
			/// Copies IfExists from the origin only when it holds a value.
			/// </summary>
			public Builder(PgDropIdentityPropertyClause origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					if(origin.IfExists.HasValue)
					{
						ifExists.Value = origin.IfExists.Value;
					}
				}
			}
			
			public override int TypeId { get { return PgConstants.DropIdentityPropertyClause; } }
			
			private Member<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists;
			public Miberia.AnsiSql.AST.SqlIfNotExists IfExists
			{
				get { return ifExists.Value; }
				set { ifExists.SetValue(value, this); }
			}
			public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
					where TNode : Miberia.AnsiSql.AST.SqlIfNotExists
					where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<Miberia.AnsiSql.AST.SqlIfNotExists, TNode, TBuilder>(factory, ref ifExists);
			}
			public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder)
					where TNode : Miberia.AnsiSql.AST.SqlIfNotExists
			{
				ifExists.SetBuilder(builder, this);
			}
			public MemberProxy<Miberia.AnsiSql.AST.SqlIfNotExists> GetIfExistsSlot()
			{
				return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlIfNotExists>(this, m => ref m.ifExists);
			}

			/// <summary>
			/// With an origin, this copies it and takes IfExists from a nested builder if one is
			/// set, otherwise from the stored value. With no origin, it emits a node from IfExists
			/// and Comments and turns an ArgumentNullException into the missing-member exception.
			/// </summary>
			protected override PgDropIdentityPropertyClause BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(Option.New<Miberia.AnsiSql.AST.SqlIfNotExists>(
						(ifExists.Builder as IBuilder<Miberia.AnsiSql.AST.SqlIfNotExists>)?.Build() ?? ifExists.Value), CopyTrackerToken);
				}
				try
				{
					return PgEmit.Instance.DropIdentityPropertyClause((ifExists.Builder as IBuilder<Miberia.AnsiSql.AST.SqlIfNotExists>)?.Build() ?? ifExists.Value, Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		
		/// <summary>
		/// Serves as the Serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276723731494517;
	}
}
