using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// Node for DBA
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class TdDba : TdOption
	{
		/// <summary>
		/// Node name
		/// </summary>
		public const string NodeName = "Dba";

		/// <summary>
		/// Written by the serializer as this node's key; changing it stops previously serialized
		/// trees from matching this type.
		/// </summary>
		private const long uniqueKey = 639276723624408138L;

		/// <summary>
		/// [Not]
		/// </summary>
		public readonly Option<SqlKeyword> Not;

		/// <summary>
		/// Dba
		/// </summary>
		public readonly TdKeyword Dba;
		/// <summary>
		/// Only Dba is checked, because Not is an Option that may legitimately be empty.
		/// </summary>
		private static bool MemberValidation(TdKeyword dba)
		{
			string msg = null;
			if (dba == null)
				msg = TdDba.NodeName;
			if (msg != null)
				throw new ArgumentNullException(msg,"TdDba must not contain null members.");
			return true;
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="not">[Not]</param>
		/// <param name="dba">Dba</param>
		/// <param name="__filler">Ignore</param>
		[ExcludeFromCodeCoverage]
		internal TdDba(Option<SqlKeyword> not, TdKeyword dba) : this(MemberValidation(dba) ? not : default, dba, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdDba(Option<SqlKeyword> not, TdKeyword dba, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dba) ? not : default, dba) { }

		protected TdDba(Option<SqlKeyword> not, TdKeyword dba, int __filler)
		: base(0)
		{	Not = not;
			// Filled without validation, since callers (the serializer) pass members that were
			// already validated when first written.
			Dba = dba;
		}

		/// <summary>
		/// Normal constructor
		/// </summary>
		/// <param name="not">[Not]</param>
		/// <param name="dba">Dba</param>
		protected TdDba(ref LocationInfo locationInfo, Option<SqlKeyword> not, TdKeyword dba)
		: base(ref locationInfo, false)
		{
			Not = not;
			Dba = dba;
		}

		/// <summary>
		/// Build error node
		/// </summary>
		/// <param name="isError">Whether node is an error</param>
		protected TdDba(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{ }

		/// <summary>
		/// Build error node
		/// </summary>
		/// <param name="text">Text of node</param>
		protected internal TdDba(Sequence<PlainAtom> text)
		: base(text)
		{ }

		/// <summary>
		/// Build failure node
		/// </summary>
		protected internal TdDba(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{ }
		/// <summary>
		/// Build plain node
		/// </summary>
		protected TdDba(PlainAtom node)
		: base(node)
		{ }

		/// <summary>
		/// Type of node
		/// </summary>
		protected override int AstType => TdConstants.Dba;

		/// <inheritdoc />
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index) {
				case 0:
					// Not fills its own slot so that an empty option is handled by the Option type
					// rather than by a null check here.
					return Not.Fill (ref slot);
				case 1:
					return slot.Fill (Dba);
				default:
					// Valid indexes are 0 and 1, matching SlotCount.
					throw new ArgumentException ("Index out of bounds");
			}
		}

		/// <inheritdoc />
		protected override int SlotCount => 2;

		private static NodeFactory factory;
		/// <summary>
		/// Node Factory
		/// </summary>
		public static Factory<TdDba,Builder> Factory => factory ?? (factory = new NodeFactory());
		private class NodeFactory : Factory<TdDba,Builder>
		{
			protected override TdDba CreateErrorNode(ref LocationInfo location)
			{
				return new TdDba(ref location);
			}

			protected override TdDba CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdDba(text);
			}


			public override Builder CreateBuilder(TdDba node)
			{ return new Builder(node);}
		}

		/// <summary>
		/// Recreate node
		/// </summary>
		/// <param name="not">[Not]</param>
		/// <param name="trackerTokenSource">Token Source to track for copies</param>
		/// <returns>New node</returns>
		public TdDba Copy (Nullable<bool> not = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current Not; true forces the NOT keyword and false removes
			// it. Dba is always carried over unchanged.
			var result = TdEmit.Instance.CreateDba(not.HasValue ? not.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Not : Option.Empty : this.Not, Dba);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <inheritdoc />
		protected override Compound Replace(ReplacerContext ctx)
		{ return TdEmit.Instance.CreateDba(ctx.Apply(Not), ctx.Apply(Dba));}



		/// <summary>
		/// Serializer for TdDba
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer: CompoundSerializer<TdDba>
		{
			/// <inheritdoc />
			public override long Key => TdDba.uniqueKey;

			/// <inheritdoc />
			protected override void WriteChildren (TdDba node, SerializerContext ctx)
			{
				
				// Order must match CreateObject: the optional Not first, then the Dba keyword.
				node.Not.Serialize(ctx);
				ctx.Write (node.Dba);
			}

			/// <inheritdoc />
			protected override TdDba CreateObject (SerializerContext ctx)
			{
				// Reads in the same order WriteChildren wrote, and uses the copy constructor, so
				// no member validation runs here.
				return new TdDba(Option<SqlKeyword>.Read(ctx), (TdKeyword)ctx.Read (),0);
			}
		}

		/// <summary>
		/// Builder for TdDba
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<TdDba>
		{
			/// <summary>
			/// Null means "not set" and lets Copy keep the origin's Not; a value overrides it.
			/// </summary>
			private Nullable<bool> not;

			/// <summary>
			/// Node Constructor
			/// </summary>
			/// <param name="origin">Original node</param>
			public Builder(TdDba origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					if (origin.Not.HasValue)
						not = origin.Not.HasValue;
				}
			}

			/// <inheritdoc />
			public override int TypeId {
				get {
					return TdConstants.Dba;
				}
			}

			/// <summary>
			/// [Not]
			/// </summary>
			public Nullable<bool> Not {
				get {
					return not;
				}
				set {
					// Marks the builder modified so that BuildImpl produces a new node instead of
					// reusing the origin.
					not = value;
					SetModified();
				}
			}
			

			/// <inheritdoc />
			protected override TdDba BuildImpl()
			{
				if (this.Origin != null)
				{
					// Passing a null Not keeps the origin's own Not unchanged.
					return Origin.Copy(not, CopyTrackerToken);
				}
				else
				{
					try {
						return TdEmit.Instance.Dba(not, Comments);
					} catch (ArgumentNullException e) {
						// Turns a null member reported by the emitter into the builder's
						// missing-member error.
						throw GetMissingMemberException (e);
					}
				}
			}
		}
	}
}
