/*
 * Holds a parsed PCTTHRESHOLD clause as an immutable tree node with two children: the keyword and
 * a numeric literal. Generic tree code reaches these children through two indexed slots. The
 * internal constructors check for null children before storing them, while the serializer and
 * error paths use protected overloads that skip the check. A node is never changed in place: Copy,
 * Replace and the nested Builder each make a new node through OraEmit.Instance. The Builder edits
 * only the literal and keeps the keyword of its origin node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using OraNode = Miberia.Ora.Sql.Ast.OraCompound;

namespace Miberia.Ora.Sql.Ast
{
	using Builder = OraPctthresholdInteger.Builder;

	/// <summary>
	/// Represents a PCTTHRESHOLD * clause.
	/// </summary>
	public class OraPctthresholdInteger : OraCompound
	{
		#region Children
		public readonly OraKeyword Pctthreshold; //PCTTHRESHOLD
		public readonly SqlLiteral Number; //Number
		#endregion

		#region Constructor/s

		/// <summary>
		/// Creates a new PCTTHRESHOLD * clause.
		/// </summary>
		/// <remarks>
		/// Children:
		/// <para>0. Pctthreshold </para>
		/// <para>1. Number </para>
		/// </remarks>
		[ExcludeFromCodeCoverage]
		internal OraPctthresholdInteger(OraKeyword pctthreshold, SqlLiteral number)
			: this(
				MemberValidation(pctthreshold, number) ? pctthreshold : null,
				number					, 0)
		{

		}

		/// <summary>
		/// Checks the children in declaration order and reports only the first null one, so with
		/// both null the exception names Pctthreshold; it returns true only so it can sit inside a
		/// constructor initializer, which runs it before base(0).
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword pctthreshold, SqlLiteral number)
		{
			string missingArgument =
				pctthreshold == null ? "Pctthreshold" :
				number == null ? "Number" :
				null;

			if (missingArgument != null)
				throw new ArgumentNullException(missingArgument, "OraPctthresholdInteger must not contain null members.");

			return true;
		}

		/// <summary>
		/// Stores the children without any null check; the serializer's CreateObject uses this
		/// overload, so deserialized children are not validated.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPctthresholdInteger(OraKeyword pctthreshold, SqlLiteral number, int __filler) : base(0)
		{
			Pctthreshold = pctthreshold;
			Number = number;
		}

		/// <summary>
		/// Same validation as the first constructor, but it also records the source position
		/// through the base constructor with isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPctthresholdInteger(OraKeyword pctthreshold, SqlLiteral number, ref LocationInfo locationInfo)
			: this(ref locationInfo,
				MemberValidation(pctthreshold, number) ? pctthreshold : null, number)
		{

		}

		[ExcludeFromCodeCoverage]
		protected OraPctthresholdInteger(ref LocationInfo locationInfo, OraKeyword pctthreshold, SqlLiteral number) : base(ref locationInfo, false)
		{
			Pctthreshold = pctthreshold;
			Number = number;
		}
		[ExcludeFromCodeCoverage]
		protected OraPctthresholdInteger(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal OraPctthresholdInteger(Sequence<PlainAtom> text) : base(text)
		{
		}
		/// <summary>
		/// Error node with location only: the base receives isError true and both child fields stay
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraPctthresholdInteger(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraPctthresholdInteger(PlainAtom node) : base(node)
		{
		}

		#endregion

		#region Compound Overrides
		/// <summary>
		/// Returns the node type id.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.PctthresholdInteger; } }

		/// <summary>
		/// Returns the Slot at the given index.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indices follow the child order in the constructor remarks, so 0 is the keyword,
			// 1 is the literal, and anything else, including a negative index, throws.
			switch (index)
			{
				case 0: return slot.Fill(Pctthreshold);
				case 1: return slot.Fill(Number);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Gets the number of slots.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		#endregion

		#region Factory
		public const string NodeName = "PctthresholdInteger";
		[ExcludeFromCodeCoverage]
		public static Factory<OraPctthresholdInteger, Builder> Factory
		{
			// Creates the factory on first access and reuses that instance afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723778764789L;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPctthresholdInteger, Builder>
		{
			protected override OraPctthresholdInteger CreateErrorNode(ref LocationInfo location)
			{
				return new OraPctthresholdInteger(ref location);
			}

			protected override OraPctthresholdInteger CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraPctthresholdInteger(text);
			}

			public override Builder CreateBuilder(OraPctthresholdInteger node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraPctthresholdInteger>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// The write order here must match the read order in CreateObject, because children are
			/// read back by position.
			/// </summary>
			protected override void WriteChildren(OraPctthresholdInteger node, SerializerContext ctx)
			{
				ctx.Write(node.Pctthreshold);
				ctx.Write(node.Number);
			}

			protected override OraPctthresholdInteger CreateObject(SerializerContext ctx)
			{
				return new OraPctthresholdInteger(
					(OraKeyword)ctx.Read(),
					(SqlLiteral)ctx.Read(), 0);
			}

		}
		#endregion

		#region Copy/Replace

		/// <summary>
		/// Copies the original node with the given modifications.
		/// Omitted members will be copied as well.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPctthresholdInteger Copy(
				SqlLiteral	number = null,
				ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Pctthreshold always comes from this node, and a null number means "keep the current
			// one", so Copy cannot clear Number.
			var newNode = OraEmit.Instance.CreatePctthresholdInteger(
				Pctthreshold,
				number ?? Number);
			TrackCopy(newNode, trackerTokenSource);

			return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound
		Replace(ReplacerContext ctx)
		{

			// Applies the replacer to each child and rebuilds the node from the results.
			return OraEmit.Instance.CreatePctthresholdInteger(
				ctx.Apply(Pctthreshold),
				ctx.Apply(Number));

		}

		#endregion

		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPctthresholdInteger>
		{

			/// <summary>
			/// Holds only the literal; the keyword is not editable through the builder.
			/// </summary>
			SqlLiteral number;


			#region Constructor
			public Builder(OraPctthresholdInteger origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.number = origin.Number;
				}
			}
			#endregion


			#region Overrides


			public override int TypeId { get { return OraConstants.PctthresholdInteger; } }

			#endregion

			#region Members
			public SqlLiteral Number
			{
				get { return number; }
				set
				{
					// Null is rejected only when there is no origin; with an origin, null makes
					// Copy fall back to the origin's Number.
					if (Origin == null && value == null)
						throw new ArgumentNullException("value", "Number value can't be null.");
					number = value; SetModified();
				}
			}

			#endregion Nodes
            #region Build

            protected override OraPctthresholdInteger BuildImpl()
			{
				// With an origin the result is a Copy that carries the builder's copy-tracker
				// token; without one the node is made from the literal and the builder's Comments.
				if (Origin != null)
				{
					return Origin.Copy(
						number: number,
						trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try
					{
						return OraEmit.Instance.PctthresholdInteger(
								Number,
								Comments);
					}
					catch (ArgumentNullException ex)
					{
						// Turns a null argument from OraEmit into the base builder's
						// missing-member error.
						throw GetMissingMemberException(ex);
					}
				}

			}

			#endregion
		}

		#endregion

	}
}
