/*
 * Represents a PCTINCREASE entry of an Oracle storage clause as a syntax-tree node holding a
 * keyword and a literal. The internal constructors validate both members for null and then chain
 * to non-validating constructors. The Serializer uses those non-validating constructors directly.
 * The keyword is slot 0 and the literal is slot 1, for both tree traversal and serialization.
 * Changes flow through Copy, Replace or the Builder, each of which asks OraEmit for a new node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public class OraPctIncrease : OraStorageClauseItem
	{
		public readonly OraKeyword Pctincrease;
		/// <summary>
		/// The literal after the keyword; both validating constructors require it to be non-null.
		/// </summary>
		public readonly SqlLiteral Integer;
		public new const string NodeName = "PctIncrease";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723778405934L;

		/// <summary>
		/// The conditional exists only so MemberValidation runs before the chained constructor; on
		/// success pctincrease passes through as given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPctIncrease(
			OraKeyword pctincrease,
			SqlLiteral integer
		)
			: this(
				MemberValidation(pctincrease, integer) ? pctincrease : default,
				integer,
				0
			)
		{ }



		/// <summary>
		/// Reports the first null member, checking the keyword before the literal.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword pctincrease, SqlLiteral integer)
		{
			var memberName =
				pctincrease is null ? nameof(Pctincrease) :
				integer is null ? nameof(Integer) :
				default;
			if (memberName is not null)
			{
				throw new ArgumentNullException(memberName, $"{nameof(OraPctIncrease)} must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// No validation here; it serves deserialization and the validating constructor, and the
		/// int only separates the overloads.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPctIncrease(
			OraKeyword pctincrease,
			SqlLiteral integer,
			int __filler
		)
			: base(0)
		{
			Pctincrease = pctincrease;
			Integer = integer;
		}
		[ExcludeFromCodeCoverage]
		internal OraPctIncrease(
			OraKeyword pctincrease,
			SqlLiteral integer,
			ref LocationInfo locationInfo
		)
			: this(
				ref locationInfo,
				MemberValidation(pctincrease, integer) ? pctincrease : default,
				integer
			)
		{ }

		[ExcludeFromCodeCoverage]
		protected OraPctIncrease(
			ref LocationInfo locationInfo,
			OraKeyword pctincrease,
			SqlLiteral integer
		)
			: base(ref locationInfo, false)
		{
			Pctincrease = pctincrease;
			Integer = integer;
		}

		[ExcludeFromCodeCoverage]
		protected OraPctIncrease(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		[ExcludeFromCodeCoverage]
		protected internal OraPctIncrease(Sequence<PlainAtom> text)
			: base(text)
		{ }

		/// <summary>
		/// Error node for a location: isError is true and neither field is set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraPctIncrease(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected OraPctIncrease(PlainAtom node)
			: base(node)
		{ }

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.PctIncrease;
		/// <summary>
		/// Order must match SlotCount and the serializer; both children are filled as single nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(Pctincrease);
			}
			else if (index == 1)
			{
				return slot.Fill(Integer);
			}
			else
			{
				throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static new Factory<OraPctIncrease, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPctIncrease, Builder>
		{
			protected override OraPctIncrease CreateErrorNode(ref LocationInfo location)
			{
				return new OraPctIncrease(ref location);
			}
			protected override OraPctIncrease CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraPctIncrease(text);
			}
			public override Builder CreateBuilder(OraPctIncrease node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraPctIncrease>
		{
			public override long Key => OraPctIncrease.uniqueKey;
			protected override void WriteChildren(OraPctIncrease node, SerializerContext ctx)
			{
				ctx.Write<OraKeyword>(node.Pctincrease);
				ctx.Write<SqlLiteral>(node.Integer);
			}
			/// <summary>
			/// Reads in write order and skips validation through the filler constructor.
			/// </summary>
			protected override OraPctIncrease CreateObject(SerializerContext ctx)
			{
				return new OraPctIncrease(
					(OraKeyword)ctx.Read(),
					(SqlLiteral)ctx.Read(),
					0
				);
			}
		}

		/// <summary>
		/// A null integer keeps the current literal; the keyword is always reused, so Copy() with
		/// no arguments gives an equal copy linked by TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPctIncrease Copy(
			SqlLiteral integer = default,
			ICopyTrackerTokenSource trackerTokenSource = default
		)
		{
			var result = OraEmit.Instance.CreatePctIncrease(
				Pctincrease,
				integer is not null ? integer : this.Integer
			);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreatePctIncrease(
				ctx.Apply(Pctincrease),
				ctx.Apply(Integer)
			);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPctIncrease>
		{
			/// <summary>
			/// Pending literal; with an origin it starts as the origin's value.
			/// </summary>
			private SqlLiteral integer;

			public Builder(OraPctIncrease origin = default)
				: base(origin)
			{
				if (origin != null)
				{
					integer = origin.Integer;
				}
			}

			public override int TypeId => OraConstants.PctIncrease;

			public SqlLiteral Integer
			{
				get { return integer; }
				set
				{
					// Null is refused only without an origin; with an origin a null passes here
					// and Copy then falls back to the origin's literal.
					if (Origin == null && value is null)
					{
						throw new ArgumentNullException(nameof(value), $"{nameof(Integer)} value can't be null.");
					}
					integer = value;
					SetModified();
				}
			}

			protected override OraPctIncrease BuildImpl()
			{
				if (Origin != null)
				{
					var result = Origin;
					;
					// Example: if the builder's integer is null, Copy receives null and keeps
					// Origin.Integer, so the result matches the origin apart from copy tracking.
					return result.Copy(
						integer,
						CopyTrackerToken
					);
				}
				else
				{
					try
					{
						var result = OraEmit.Instance;
						;
						return result.PctIncrease(
							integer,
							Comments
						);
					}
					catch (ArgumentNullException e)
					{
						throw GetMissingMemberException(e);
					}
				}
			}
		}
	}
}
