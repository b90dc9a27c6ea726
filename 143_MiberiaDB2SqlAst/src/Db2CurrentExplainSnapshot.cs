/*
 * Models a SQL expression made of three keyword children: Current, EXPLAIN and SNAPSHOT. The
 * validating internal constructors run MemberValidation, which throws on the first null child,
 * while the serializer path and the error constructors skip that check. GetSlot exposes the
 * children by index in field order, and Copy, Replace and the serializer use that same order. Copy
 * and Replace rebuild nodes through Db2Emit rather than calling a constructor. A lazily created
 * NodeFactory makes error nodes and Builders, and a Builder either copies its origin or asks
 * Db2Emit for a new node.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// Represents a node in the Abstract Syntax Tree.
	/// </summary>
	public class Db2CurrentExplainSnapshot : SqlExpr, IDb2Ast
	{
		public readonly SqlKeyword Current;

		public readonly Db2Keyword EXPLAIN;

		public readonly Db2Keyword SNAPSHOT;

		/// <summary>
		/// The name of the represented node in an AST textual format.
		/// </summary>
		public const string NodeName = "CurrentExplainSnapshot";

		/// <summary>
		/// Assigned from Db2LanguageServices.InitToken in the static constructor; every instance
		/// constructor reads it, so the language services type is initialized before any node
		/// exists.
		/// </summary>
		private static readonly Nil InitToken;

		#region Constructors

		/// <summary>
		/// Returns true or throws, never false, so it can sit inside a constructor initializer's
		/// conditional, where no statement may run before chaining.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword current, Db2Keyword eXPLAIN, Db2Keyword sNAPSHOT)
		{
			// Children are checked in declaration order and only the first null is reported. For
			// example, a non-null current with a null eXPLAIN throws with parameter name
			// "EXPLAIN", even if sNAPSHOT is also null.
			var errorMember = current == null ? nameof(Current)
			                : eXPLAIN == null ? nameof(EXPLAIN)
			                : sNAPSHOT == null ? nameof(SNAPSHOT)
			                : null;
			if (errorMember != null)
			{
				throw new ArgumentNullException(errorMember, "Db2CurrentExplainSnapshot must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The ternary always passes current through unchanged, because MemberValidation either
		/// returns true or throws before the chained constructor runs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentExplainSnapshot(SqlKeyword current, Db2Keyword eXPLAIN, Db2Keyword sNAPSHOT)
			: this(MemberValidation(current, eXPLAIN, sNAPSHOT) ? current : null, eXPLAIN, sNAPSHOT, 0)
		{
		}
		/// <summary>
		/// __filler only separates this overload from the validating one; it assigns the children
		/// without null checks, and Serializer.CreateObject calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2CurrentExplainSnapshot(SqlKeyword current, Db2Keyword eXPLAIN, Db2Keyword sNAPSHOT, int __filler) : base(0)
		{
			_ = InitToken; Current = current; EXPLAIN = eXPLAIN; SNAPSHOT = sNAPSHOT;
		}

		[ExcludeFromCodeCoverage]
		internal Db2CurrentExplainSnapshot(SqlKeyword current, Db2Keyword eXPLAIN, Db2Keyword sNAPSHOT, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(current, eXPLAIN, sNAPSHOT) ? current : null, eXPLAIN, sNAPSHOT)
		{
		}
		/// <summary>
		/// Passes false as the error flag, so this node carries a location without being marked as
		/// an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2CurrentExplainSnapshot(ref LocationInfo locationInfo, SqlKeyword current, Db2Keyword eXPLAIN, Db2Keyword sNAPSHOT) : base(ref locationInfo, false)
		{
			_ = InitToken; Current = current; EXPLAIN = eXPLAIN; SNAPSHOT = sNAPSHOT;
		}

		/// <summary>
		/// Leaves all three children null; the caller chooses the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2CurrentExplainSnapshot(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error node built from raw text; its children stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2CurrentExplainSnapshot(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Always sets the error flag and leaves the children null; NodeFactory uses it for error
		/// nodes at a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2CurrentExplainSnapshot(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected Db2CurrentExplainSnapshot(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		#endregion

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.CurrentExplainSnapshot;

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes 0 to 2 match SlotCount and the field order; any other index, negative ones
			// included, throws.
			switch (index)
			{
				case 0: return slot.Fill(Current);
				case 1: return slot.Fill(EXPLAIN);
				case 2: return slot.Fill(SNAPSHOT);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		/// <inheritdoc/>
		protected override Precedence Precedence => Precedence.Atomic;

		/// <summary>
		/// Stays null until the Factory property first reads it, then is reused for every later
		/// access.
		/// </summary>
		private static NodeFactory factory = null;

		/// <summary>
		/// A node factory that is aware of the semantics of the node
		/// it creates, as defined by the <see cref="GetSlot"/> method.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2CurrentExplainSnapshot, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Creates a copy of this instance using the factory.
		/// </summary>
		/// <param name="trackerTokenSource">An optional copy tracker source.</param>
		/// <returns>A copy of this instance using the factory.</returns>
		/// <seealso cref="Db2Emit"/>
		[ExcludeFromCodeCoverage]
		public Db2CurrentExplainSnapshot Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Rebuilds the node from the same child references through Db2Emit, then passes the
			// result and the optional tracker source to TrackCopy.
			var res = Db2Emit.Instance.CreateCurrentExplainSnapshot(Current, EXPLAIN, SNAPSHOT);
			TrackCopy(res, trackerTokenSource);
			return res;
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through ctx.Apply first, so a replacement below this node yields a
			// new node holding the replaced children.
			return Db2Emit.Instance.CreateCurrentExplainSnapshot(ctx.Apply(Current), ctx.Apply(EXPLAIN), ctx.Apply(SNAPSHOT));
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => Db2LanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2CurrentExplainSnapshot, Builder>
		{
			protected override Db2CurrentExplainSnapshot CreateErrorNode(ref LocationInfo location)
			{
				return new Db2CurrentExplainSnapshot(ref location);
			}

			protected override Db2CurrentExplainSnapshot CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2CurrentExplainSnapshot(text);
			}

			public override Builder CreateBuilder(Db2CurrentExplainSnapshot node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2CurrentExplainSnapshot>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2CurrentExplainSnapshot node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject; reordering either
				// side would restore keywords into the wrong fields or fail the casts.
				ctx.Write(node.Current);
				ctx.Write(node.EXPLAIN);
				ctx.Write(node.SNAPSHOT);
			}

			protected override Db2CurrentExplainSnapshot CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so the three Read calls take the children
				// in written order. The trailing 0 selects the non-validating constructor.
				return new Db2CurrentExplainSnapshot((SqlKeyword)ctx.Read(), (Db2Keyword)ctx.Read(), (Db2Keyword)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Serializer.Key returns this constant as the identifier of this node type's serializer.
		/// </summary>
		private const long uniqueKey = 639276723740603395L;

		/// <summary>
		/// A builder is a tool that allows changes in a part
		/// of an AST hierarchy, providing operations that can be used by an author to partially copy and update
		/// an AST with a similar structure to another AST of the same type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2CurrentExplainSnapshot>
		{
			public Builder(Db2CurrentExplainSnapshot origin = null)
				: base(origin)
			{
			}

			/// <inheritdoc/>
			public override int TypeId => Db2Constants.CurrentExplainSnapshot;

			/// <inheritdoc/>
			protected override Db2CurrentExplainSnapshot BuildImpl()
			{
				// A builder with an origin ignores everything else and returns a tracked copy of
				// that origin.
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					// Without an origin, the node comes from Db2Emit with only the builder's
					// Comments. An ArgumentNullException thrown there is converted by
					// GetMissingMemberException into the exception the builder raises.
					return Db2Emit.Instance.CurrentExplainSnapshot(Comments);
				}
				catch (ArgumentNullException ane)
				{
					throw GetMissingMemberException(ane);
				}
			}
		}

		/// <summary>
		/// Runs once before the type is first used and copies the shared token from
		/// Db2LanguageServices.
		/// </summary>
		static Db2CurrentExplainSnapshot()
		{
			InitToken = Db2LanguageServices.InitToken;
		}
	}
}
