/*
 * Models a DB2 [NOT] TRUSTED keyword pair as an immutable syntax-tree node with an optional Not
 * and a required Trusted keyword. The internal constructor without a location checks Trusted for
 * null before the protected constructors assign the fields. The serializer calls the unchecked
 * filler constructor directly. Copy, Replace and the Builder rebuild nodes through Db2Emit, and
 * the Builder represents the optional NOT as a nullable bool instead of a keyword.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// Node that represents a DB2 '[NOT] TRUSTED' keyword
	/// </summary>
	public class Db2TrustedKeyword : Db2Compound
	{
		#region Constants

		/// <summary>Node name</summary>
		public const string NodeName = "TrustedKeyword";

		#endregion

		#region Slots

		/// <summary>The NOT keyword, if specified</summary>
		public readonly Option<SqlKeyword> Not;

		/// <summary>The TRUSTED keyword</summary>
		public readonly SqlKeyword Trusted;

		#endregion

		#region Validation

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		static bool MemberValidation(SqlKeyword trusted)
		{
			// Only Trusted is required. An absent NOT is expressed by an empty Option rather than
			// by null, so it needs no check.
			var message = trusted == null ? "Trusted" :
				null;
			if (message != null)
			{
				throw new ArgumentNullException(message, "Db2TrustedKeyword must not contain null members.");
			}

			return true;
		}

		#endregion

		#region Constructors

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2TrustedKeyword(Option<SqlKeyword> not, SqlKeyword trusted) : this(MemberValidation(trusted) ? not : default, trusted, 0) { }

		/// <summary>
		/// The unused int only tells this overload apart from the validating one; deserialization
		/// uses it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected Db2TrustedKeyword(Option<SqlKeyword> not, SqlKeyword trusted, int __filler)
			: base(0)
		{
			Not = not;
			Trusted = trusted;
		}// constructor

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal Db2TrustedKeyword(Option<SqlKeyword> not, SqlKeyword trusted, ref LocationInfo locationInfo)
			: this(ref locationInfo, not, trusted)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected Db2TrustedKeyword(ref LocationInfo locationInfo, Option<SqlKeyword> not, SqlKeyword trusted)
			: base(ref locationInfo, false)
		{
			Not = not;
			Trusted = trusted;
		}// constructor

		#region Error node constructors

		/// <summary>
		/// Error-node constructors leave both slots unassigned.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected Db2TrustedKeyword(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected internal Db2TrustedKeyword(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected internal Db2TrustedKeyword(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected Db2TrustedKeyword(PlainAtom node)
			: base(node)
		{
		}// constructor

		#endregion

		#endregion

		#region Properties

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected override int AstType { get { return Db2Constants.TrustedKeyword; } }

		#endregion

		#region Children

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Not comes first at index 0 and is filled through the Option's own Fill; Trusted is
			// at index 1, and other indexes throw.
			switch (index)
			{
				case 0:
					return Not.Fill(ref slot);
				case 1:
					return slot.Fill(Trusted);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}// method

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected override int SlotCount { get { return 2; } }

		#endregion

		#region Node Factory

		static NodeFactory factory;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public static Factory<Db2TrustedKeyword, Builder> Factory
		{
			get
			{
				if(factory == null)
					factory = new NodeFactory();
				return factory;
			}
		}// property

		// Nested Node Factory
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		class NodeFactory : Factory<Db2TrustedKeyword, Builder>
		{
			protected override Db2TrustedKeyword CreateErrorNode(ref LocationInfo location)
			{
				return new Db2TrustedKeyword(ref location);
			}

			protected override Db2TrustedKeyword CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2TrustedKeyword(text);
			}

			public override Builder CreateBuilder(Db2TrustedKeyword node)
			{
				return new Builder(node);
			}
		}// class NodeFactory

		#endregion

		#region Copying

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public Db2TrustedKeyword Copy(bool? not = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null not keeps the current Not, true puts in the shared Keyword.Not keyword, and
			// false clears it. For example, Copy(not: true) on TRUSTED yields NOT TRUSTED and
			// reuses the same Trusted keyword.
			var node = Db2Emit.Instance.CreateTrustedKeyword(not.HasValue ? (not == true ? (Option<SqlKeyword>)(SqlKeyword) global::Miberia.AnsiSql.AST.Keyword.Not : (Option<SqlKeyword>) Option.Empty) : this.Not, this.Trusted);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		#endregion

		#region Rewriting

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies ctx to the optional Not and to Trusted, then rebuilds the node through
			// Db2Emit.
			return Db2Emit.Instance.CreateTrustedKeyword(ctx.Apply(this.Not), ctx.Apply(this.Trusted));
		}

		#endregion

		#region Serializer

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		[System.ComponentModel.Composition.Export(typeof (ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2TrustedKeyword>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(Db2TrustedKeyword node, SerializerContext ctx)
			{
				// Not serializes itself ahead of Trusted. CreateObject reads with
				// Option<SqlKeyword>.Read first and then ctx.Read, matching this order.
				node.Not.Serialize(ctx);
				ctx.Write(node.Trusted);
			}// method

			protected override Db2TrustedKeyword CreateObject(SerializerContext ctx)
			{
				// The filler constructor accepts whatever was read, without a null check.
				return new Db2TrustedKeyword(Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
			}// method
		}// class Serializer

		const long uniqueKey = 639276723740105492L;

		#endregion

		#region Builder

		/// <summary>Node Builder</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public class Builder : CompoundBuilder<Db2TrustedKeyword>
		{
			public Builder(Db2TrustedKeyword origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// not becomes true only when the origin has NOT; otherwise it stays null. Copy
					// treats null as keeping the origin's empty Not, so both paths give the same
					// result.
					if (origin.Not.HasValue)
					{
						this.not = origin.Not.HasValue;
					}
				}

			}

			public override int TypeId { get { return Db2Constants.TrustedKeyword; } }

			/// <summary>Gets or sets the value for the slot Not</summary>
			/// <remarks>The new value will replace the original node in the tree</remarks>
			public bool? Not
			{
				get { return this.not; }
				set
				{
					// Setting null on a builder with an origin keeps the origin's Not; true or
					// false overrides it.
					this.not = value;
					SetModified();
				}
			}

			private bool? not;

			protected override Db2TrustedKeyword BuildImpl()
			{
				// With an origin, the build is a tracked copy using the possibly changed not.
				// Without one, Db2Emit receives the bool? and Comments, and any null-argument
				// failure is rethrown as a missing-member exception.
				if (Origin != null)
				{
					return Origin.Copy(not, CopyTrackerToken);
				}
				else
				{
					try
					{
						return global::Miberia.DB2.Sql.Ast.Db2Emit.Instance.TrustedKeyword(
							this.Not,
							Comments);
					}
					catch(ArgumentNullException argNull)
					{
						throw GetMissingMemberException(argNull);
					}
				}
			}
		}// class Builder

		#endregion

	}
}
