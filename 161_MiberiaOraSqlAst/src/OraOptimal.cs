/*
 * Represents an OPTIMAL entry of an Oracle storage clause as a syntax-tree node with read-only
 * fields: a keyword plus a Choice that holds either a size clause or a keyword. The internal
 * constructors run MemberValidation first, which throws ArgumentNullException before any field is
 * assigned. The filler and location constructors then store the fields without checking. GetSlot
 * exposes the two children in a fixed order: keyword first, then the choice. The Serializer writes
 * and reads them in that same order. Copy, Replace and the Builder each produce a new node through
 * OraEmit and leave the existing node untouched.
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
	public class OraOptimal : OraStorageClauseItem
	{
		public readonly OraKeyword Optimal;
		/// <summary>
		/// Either alternative may be held; a Choice counts as missing when its Value is null, and
		/// Kind 0 is treated by Copy as "not supplied".
		/// </summary>
		public readonly Choice<OraSizeClause, SqlKeyword> SizeOrNull;
		public new const string NodeName = "Optimal";
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key; each node type in this document carries its own distinct
		/// value here.
		/// </summary>
		private const long uniqueKey = 639276723778404791L;

		/// <summary>
		/// The conditional only forces MemberValidation to run before chaining; it either throws or
		/// returns true, so optimal is passed on unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraOptimal(
			OraKeyword optimal,
			Choice<OraSizeClause, SqlKeyword> sizeOrNull
		)
			: this(
				MemberValidation(optimal, sizeOrNull) ? optimal : default,
				sizeOrNull,
				0
			)
		{ }



		/// <summary>
		/// Checks optimal before sizeOrNull and reports only the first null found, so with both
		/// null the exception names the keyword's member.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword optimal, Choice<OraSizeClause, SqlKeyword> sizeOrNull)
		{
			var memberName =
				optimal is null ? NodeName :
				sizeOrNull.Value is null ? nameof(SizeOrNull) :
				default;
			if (memberName is not null)
			{
				throw new ArgumentNullException(memberName, $"{nameof(OraOptimal)} must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns without validation; the Serializer's CreateObject reaches it directly and the
		/// validating constructor reaches it after its check, while the int only separates this
		/// overload from the two-argument one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraOptimal(
			OraKeyword optimal,
			Choice<OraSizeClause, SqlKeyword> sizeOrNull,
			int __filler
		)
			: base(0)
		{
			Optimal = optimal;
			SizeOrNull = sizeOrNull;
		}
		/// <summary>
		/// Same check as the plain validating constructor, but also records where the node sits in
		/// the source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraOptimal(
			OraKeyword optimal,
			Choice<OraSizeClause, SqlKeyword> sizeOrNull,
			ref LocationInfo locationInfo
		)
			: this(
				ref locationInfo,
				MemberValidation(optimal, sizeOrNull) ? optimal : default,
				sizeOrNull
			)
		{ }

		/// <summary>
		/// Passes isError as false, marking a well-formed node with a known location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraOptimal(
			ref LocationInfo locationInfo,
			OraKeyword optimal,
			Choice<OraSizeClause, SqlKeyword> sizeOrNull
		)
			: base(ref locationInfo, false)
		{
			Optimal = optimal;
			SizeOrNull = sizeOrNull;
		}

		[ExcludeFromCodeCoverage]
		protected OraOptimal(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		[ExcludeFromCodeCoverage]
		protected internal OraOptimal(Sequence<PlainAtom> text)
			: base(text)
		{ }

		/// <summary>
		/// Error node for a location: isError is true and both members stay at their defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraOptimal(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected OraOptimal(PlainAtom node)
			: base(node)
		{ }

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.Optimal;
		/// <summary>
		/// Slot indexes must stay in step with SlotCount and with the serializer's order; index 1
		/// lets the Choice fill the slot with whichever alternative it holds.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(Optimal);
			}
			else if (index == 1)
			{
				return SizeOrNull.Fill(ref slot);
			}
			else
			{
				throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// The factory is created on first use and then cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<OraOptimal, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraOptimal, Builder>
		{
			protected override OraOptimal CreateErrorNode(ref LocationInfo location)
			{
				return new OraOptimal(ref location);
			}
			protected override OraOptimal CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraOptimal(text);
			}
			public override Builder CreateBuilder(OraOptimal node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported through MEF as ISerializerDelegate so composition can discover it alongside the
		/// other node serializers.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraOptimal>
		{
			public override long Key => OraOptimal.uniqueKey;
			protected override void WriteChildren(OraOptimal node, SerializerContext ctx)
			{
				ctx.Write<OraKeyword>(node.Optimal);
				node.SizeOrNull.Serialize(ctx);
			}
			protected override OraOptimal CreateObject(SerializerContext ctx)
			{
				// Reads children in the order WriteChildren wrote them and uses the non-validating
				// constructor, so a deserialized node skips the null check.
				return new OraOptimal(
					(OraKeyword)ctx.Read(),
					Choice<OraSizeClause, SqlKeyword>.Read(ctx),
					0
				);
			}
		}

		/// <summary>
		/// Only the choice can be replaced: a Choice whose Kind is 0, such as the default argument,
		/// keeps this node's value, and the keyword is always carried over; TrackCopy then links
		/// the result to this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraOptimal Copy(
			Choice<OraSizeClause, SqlKeyword>sizeOrNull = default,
			ICopyTrackerTokenSource trackerTokenSource = default
		)
		{
			var result = OraEmit.Instance.CreateOptimal(
				Optimal,
				sizeOrNull.Kind != 0 ? sizeOrNull : this.SizeOrNull
			);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Rebuilds the node from the replacer's result for each child, in slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateOptimal(
				ctx.Apply(Optimal),
				ctx.Apply(SizeOrNull)
			);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraOptimal>
		{
			/// <summary>
			/// Pending value; when a sub-builder exists, BuildImpl takes the sub-builder's output
			/// instead of this field.
			/// </summary>
			private Choice<OraSizeClause, SqlKeyword> sizeOrNull;
			private ChoiceBuilder<OraSizeClause, SqlKeyword> sizeOrNullBuilder;

			public Builder(OraOptimal origin = default)
				: base(origin)
			{
				if (origin != null)
				{
					sizeOrNull = origin.SizeOrNull;
				}
			}

			public override int TypeId => OraConstants.Optimal;

			/// <summary>
			/// Created lazily from the current value; the setter discards it so a stale sub-builder
			/// can't override a value assigned later.
			/// </summary>
			public ChoiceBuilder<OraSizeClause, SqlKeyword> SizeOrNullBuilder =>
				sizeOrNullBuilder ?? (sizeOrNullBuilder = CreateChoiceBuilder(sizeOrNull)
			);

			public Choice<OraSizeClause, SqlKeyword> SizeOrNull
			{
				get { return sizeOrNull; }
				set
				{
					// A null value is rejected only when building from scratch; with an origin,
					// the value is stored as given.
					if (Origin == null && value.Value == null)
					{
						throw new ArgumentNullException(nameof(value), $"{nameof(SizeOrNull)} value can't be null.");
					}
					sizeOrNull = value;
					SetModified();
					sizeOrNullBuilder = default;
				}
			}

			protected override OraOptimal BuildImpl()
			{
				if (Origin != null)
				{
					var result = Origin;
					;
					// When a sub-builder exists, its output is used and also saved back into
					// sizeOrNull, so reading SizeOrNull afterwards shows the built value.
					return result.Copy(
						sizeOrNullBuilder != null ? (sizeOrNull = sizeOrNullBuilder.Build()) : this.sizeOrNull,
						CopyTrackerToken
					);
				}
				else
				{
					try
					{
						var result = OraEmit.Instance;
						;
						return result.Optimal(
							sizeOrNullBuilder != null ? (sizeOrNull = sizeOrNullBuilder.Build()) : this.sizeOrNull,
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
