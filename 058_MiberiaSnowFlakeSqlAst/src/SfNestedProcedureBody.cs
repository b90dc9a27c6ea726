/*
 * Immutable syntax node for a nested procedure body: a keyword (Aas) followed by a sequence of
 * statements (Stats). The internal constructors first check that neither member is null and throw
 * ArgumentNullException otherwise. The protected constructors assign the members unchecked, and
 * the error and raw-text constructors back the error nodes made by NodeFactory. The node exposes
 * both members as traversal slots and rebuilds itself through SfEmit in Copy and Replace. Its
 * MEF-exported serializer writes and reads the members in the same order.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
	public partial class SfNestedProcedureBody
		: SqlRoutineBody, ISfCompound
	{
		#region Factory
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfNestedProcedureBody, SfNestedProcedureBody.Builder>
		{
			protected override SfNestedProcedureBody CreateErrorNode(ref LocationInfo location)
				=> new SfNestedProcedureBody(ref location);

			protected override SfNestedProcedureBody CreateErrorNode(Sequence<PlainAtom> text)
				=> new SfNestedProcedureBody(text);

			public override Builder CreateBuilder(SfNestedProcedureBody node)
				=> new Builder(node);
		}

		/// <summary>
		///		Constructor that only tries to generate the node when the members are valid.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfNestedProcedureBody(SqlKeyword aas, Sequence<ISqlStatement> stats)
			: this(MemberValidation(aas, stats) ? aas : null, stats, 0)
		{ }

		/// <summary>
		/// The method either throws or returns true, so the ternary in the calling constructor
		/// always passes aas on. It runs the checks inside the constructor initializer, before the
		/// base constructor executes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword aas, Sequence<ISqlStatement> stats)
		{
			if (aas == null)
				throw new ArgumentNullException("Aas", "SfNestedProcedureBody must not contain null members.");
			if (stats == null)
				throw new ArgumentNullException("Stats", "SfNestedProcedureBody must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused int only gives this unchecked constructor a signature distinct from the
		/// validating one with the same members; the serializer uses it to rebuild nodes without
		/// revalidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfNestedProcedureBody(SqlKeyword aas, Sequence<ISqlStatement> stats, int __filler)
			: base(0)
		{
			_ = InitToken;
			Aas = aas;
			Stats = stats;
		}

		#region Error SfNestedProcedureBody
		/// <summary>
		///		Constructor that only tries to generate the node when the members are valid and with location info.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfNestedProcedureBody(SqlKeyword aas, Sequence<ISqlStatement> stats, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(aas, stats) ? aas : null, stats)
		{ }

		[ExcludeFromCodeCoverage]
		protected SfNestedProcedureBody(ref LocationInfo locationInfo, SqlKeyword aas, Sequence<ISqlStatement> stats)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Aas = aas;
			Stats = stats;
		}

		[ExcludeFromCodeCoverage]
		protected SfNestedProcedureBody(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ _ = InitToken; }
		#endregion

		#region CreateErrorNode
		[ExcludeFromCodeCoverage]
		protected internal SfNestedProcedureBody(Sequence<PlainAtom> text)
			: base(text)
		{ _ = InitToken; }

		/// <summary>
		/// Located error node: isError is passed as true to the base, and Aas and Stats are never
		/// assigned, so they stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfNestedProcedureBody(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ _ = InitToken; }
		#endregion

		#region Block
		[ExcludeFromCodeCoverage]
		protected SfNestedProcedureBody(PlainAtom node)
			: base(node)
		{ _ = InitToken; }
		#endregion
		#endregion

		public readonly SqlKeyword Aas;

		public readonly Sequence<ISqlStatement> Stats;

		#region Common
		#region Derivation
		[ExcludeFromCodeCoverage]
		protected override int AstType
			=> SfConstants.NestedProcedureBody;
		#endregion

		#region GetSlot / SlotCount
		/// <summary>
		///		Gets the slot content at the specified index.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order is Aas then Stats, matching SlotCount of 2; the statement sequence fills
			// the slot itself instead of going through slot.Fill.
			if (index == 0) return slot.Fill(Aas);
			if (index == 1) return Stats.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
			=> 2;
		#endregion

		#region Services
		/// <summary>
		/// The NodeFactory is created on first access and then reused from the static factory
		/// field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SfNestedProcedureBody, SfNestedProcedureBody.Builder> Factory
			=> factory ?? (factory = new NodeFactory());
		#endregion

		#region Copy
		/// <summary>
		/// A null stats keeps the current statements, and Aas is always reused, so Copy() with no
		/// arguments yields a node with the same members. The new node is registered through
		/// TrackCopy with the given token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfNestedProcedureBody Copy(Sequence<ISqlStatement> stats = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = SfEmit.Instance.CreateNestedProcedureBody(Aas, stats ?? Stats);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Each member is passed through the replacer context, and a new node is emitted from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> SfEmit.Instance.CreateNestedProcedureBody(ctx.Apply(Aas), ctx.Apply(Stats));
		#endregion

		#region Accept
		// Methods inherited from SqlRoutineBody.
		#endregion

		#region Services
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
			=> SfLanguageServices.Instance;
		#endregion
		#endregion

		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfNestedProcedureBody>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order must match CreateObject: Aas first, then the statement sequence.
			/// </summary>
			protected override void WriteChildren(SfNestedProcedureBody node, SerializerContext ctx)
			{
				ctx.Write(node.Aas);
				node.Stats.Serialize(ctx);
			}

			protected override SfNestedProcedureBody CreateObject(SerializerContext ctx)
				=> new
					SfNestedProcedureBody((SqlKeyword)ctx.Read(), Sequence<ISqlStatement>.Read(ctx), 0);
		}
		#endregion

		public const string NodeName = "NestedProcedureBody";

		private static readonly Nil InitToken;

		private static NodeFactory factory;

		/// <summary>
		/// Key the serializer reports to identify this node type's serialized form.
		/// </summary>
		private const long uniqueKey = 639276724022927519L;

		static SfNestedProcedureBody()
		{
			InitToken = SfLanguageServices.InitToken;
		}
	}
}
