/*
 * Defines the RS statement node, which extends the Pg statement node and wraps an ISqlStatement
 * with an optional semicolon. Copy, Replace and the nested Builder create new nodes through
 * RSEmit.Instance rather than changing existing ones. Children are ordered Stat then Semicolon in
 * GetSlot, WriteChildren and CreateObject, and these three must stay aligned. The internal
 * constructors reject a null statement, while the serializer uses the unchecked __filler
 * constructor.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using BridgeConstants = Miberia.AnsiSql.AST.SqlConstants;

namespace Miberia.RS.Sql.Ast
{
	/// <summary>
	/// RS statement: a statement followed by an optional semicolon.
	/// </summary>
	public class RSStat : Miberia.Pg.Sql.Ast.PgStat, IRSAst
	{
		public const string NodeName = "Stat";

		/// <summary>
		/// Each constructor reads this field and discards the value; the static constructor fills
		/// it from RSLanguageServices.InitToken.
		/// </summary>
		private static readonly Nil InitToken;

		/// <summary>
		/// Validation runs in the this(...) argument list, so a null stat throws before PgStat's
		/// constructor runs. The ternary never yields null, because MemberValidation throws
		/// instead.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal RSStat(ISqlStatement stat, Option<SqlPunctuator> semicolon) : this(MemberValidation(stat) ? stat : null, semicolon, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(ISqlStatement stat)
		{
			// The ArgumentNullException names NodeName as its parameter.
			string whoIsNull = stat == null ? NodeName : null;
			if (whoIsNull != null)
				throw new ArgumentNullException(whoIsNull, "RSStat must not contain null members.");
			return true;
		}

		/// <summary>
		/// __filler only separates the signature; PgStat receives 0, and stat is passed without a
		/// check.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSStat(ISqlStatement stat, Option<SqlPunctuator> semicolon, int __filler): base(stat, semicolon, 0)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal RSStat(ISqlStatement stat, Option<SqlPunctuator> semicolon, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(stat)?stat:null, semicolon) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSStat(ref LocationInfo locationInfo, ISqlStatement stat, Option<SqlPunctuator> semicolon): base (ref locationInfo, stat, semicolon)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error node: isError is passed straight to PgStat.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal RSStat(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal RSStat(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSStat(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return RSConstants.Stat; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 holds the statement and slot 1 the optional semicolon; SlotCount must stay 2.
			if (index == 0)
				return slot.Fill(Stat);
			if (index == 1)
				return Semicolon.Fill(ref slot);

			throw new ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<RSStat, RSStat.Builder>
		{
			protected override RSStat CreateErrorNode(ref LocationInfo location)
			{ return new RSStat(ref location); }

			protected override RSStat CreateErrorNode(Sequence<PlainAtom> text)
			{ return new RSStat(text); }

			public override RSStat.Builder CreateBuilder(RSStat node)
			{ return new RSStat.Builder(node); }
		}

		private static NodeFactory factory;
		/// <summary>
		/// Created on first access, then cached in factory.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<RSStat, Builder> Factory
		{ get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// semicolon works as a three-way switch: null keeps the current Semicolon, true sets
		/// Punctuator.Semicolon, and false clears it. Example: Copy(semicolon: false) on a node for
		/// "SELECT 1;" keeps the statement and drops the semicolon.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public RSStat Copy(ISqlStatement stat = null, bool? semicolon = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			RSStat result = RSEmit.Instance.CreateStat(stat??Stat, semicolon.HasValue? (semicolon.Value? (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Semicolon: (Option<SqlPunctuator>)Option.Empty) : Semicolon);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to both members and rebuilds through the emitter.
			return RSEmit.Instance.CreateStat(
				ctx.Apply(Stat),
				ctx.Apply<SqlPunctuator>(Semicolon));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{ get { return RSLanguageServices.Instance; } }

		static RSStat()
		{
			InitToken = RSLanguageServices.InitToken;
		}

		/// <summary>
		/// Returned as Key by the nested Serializer.
		/// </summary>
		private const long uniqueKey = 639276723833014837L;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<RSStat>
		{
			public override long Key => RSStat.uniqueKey;

			/// <summary>
			/// Writes the statement and then the semicolon; CreateObject reads them back in this
			/// same order.
			/// </summary>
			protected override void WriteChildren(RSStat node, SerializerContext ctx) {
				ctx.Write(node.Stat);
				node.Semicolon.Serialize(ctx);
			}
			
			/// <summary>
			/// Uses the __filler constructor, so deserialized nodes skip MemberValidation.
			/// </summary>
			protected override RSStat CreateObject(SerializerContext ctx) =>
				new RSStat((ISqlStatement)ctx.Read(), Option<SqlPunctuator>.Read(ctx), 0);
		}

		/// <summary>Builder for statement with optional trailing semicolon.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<RSStat>
		{
			/// <summary>
			/// new hides an inherited member named Builder. This field holds either a statement or
			/// a child builder set through the Stat builder methods.
			/// </summary>
			private Member<ISqlStatement> stat;
			/// <summary>
			/// Has the same meaning as Copy's semicolon argument. From an origin it becomes true
			/// only if the origin has a semicolon; otherwise it stays null.
			/// </summary>
			private bool? semicolon;

			public Builder(RSStat origin = null) : base(origin) {
				if (origin != null) {
					stat.Value = origin.Stat;
					if (origin.Semicolon.HasValue)
						semicolon = origin.Semicolon.HasValue;
				}
			}

			public override int TypeId => RSConstants.Stat;

			public ISqlStatement Stat {
				get { return stat.Value; }
				set {
					// A null value is rejected here rather than at build time.
					stat.SetValue((value??throw new ArgumentNullException("value", "Stat value can't be null.")), this);
				}
			}	


			public TBuilder GetStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: class, ISqlStatement
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref stat);
			}

			public void SetStatBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: class, ISqlStatement
			{
				stat.SetBuilder(builder, this);
			} 

			public MemberProxy<ISqlStatement> GetStatSlot()
			{
				// The proxy reaches the field through a static ref-returning lambda, so it works
				// on this builder's own member.
				return CreateMemberProxy(this, static (Builder builder) => ref builder.stat);
			}

			public bool? Semicolon {
				get { return semicolon; }
				set {
					semicolon = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, Copy keeps the origin's semicolon when semicolon is null. Without an
			/// origin, the emitter receives semicolon and Comments directly.
			/// </summary>
			protected override  RSStat BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(stat.GetValue(), semicolon, CopyTrackerToken);
				try {
					return RSEmit.Instance.Stat(stat.GetValue(), semicolon, Comments);
				} catch (ArgumentNullException e) {
					// Null-argument errors from the emitter are rethrown as the builder's
					// missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
