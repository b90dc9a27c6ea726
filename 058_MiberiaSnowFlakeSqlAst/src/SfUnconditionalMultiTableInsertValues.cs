using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{	
	/// <summary>
	/// Values part of an unconditional multi-table insert: a list of insert-into bodies with no
	/// conditions.
	/// </summary>
	public class SfUnconditionalMultiTableInsertValues : SfMultiTableInsertValues
	{
		public readonly Sequence<SqlInsertIntoBody> InsertIntoValues;
		public const string NodeName = "UnconditionalMultiTableInsertValues";
		/// <summary>
		/// Serialization key. It must stay unique across all exported serializers.
		/// </summary>
		private const long uniqueKey = 639276724022899280L;

		/// <summary>
		/// Factory for member validation
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfUnconditionalMultiTableInsertValues(
			Sequence<SqlInsertIntoBody> insertIntoValues)
			: this(
				MemberValidation(insertIntoValues) ? insertIntoValues : null,
				0)
		{
		}

		/// <summary>
		/// InsertIntoValues is the only member. It may be an empty sequence but not null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			Sequence<SqlInsertIntoBody> insertIntoValues)
		{
			var param =
			insertIntoValues == null
				? "InsertIntoValues"
					: null;
			if (param != null) throw new ArgumentNullException(param, "SfUnconditionalMultiTableInsertValues must not contain null members.");
			return true;
		}


		/// <summary>
		/// Constructor for internal use only. Used by generated code.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfUnconditionalMultiTableInsertValues(
				Sequence<SqlInsertIntoBody> insertIntoValues,
				int __filler)
			: base(0)
		{
			// Reached from the serializer without validation, so deserialized data can leave this
			// null.
			InsertIntoValues = insertIntoValues;
		}

		/*************************************************************************/
		/* All construction methods of objects of this class funnel to this one. */
		/*************************************************************************/

		/// <summary>
		/// Factory for member validation
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfUnconditionalMultiTableInsertValues(
			Sequence<SqlInsertIntoBody> insertIntoValues,
			ref LocationInfo locationInfo)
			: this(ref locationInfo,
				MemberValidation(insertIntoValues) ? insertIntoValues : null)
		{ }


		/// <summary>
		/// Constructor for internal use.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfUnconditionalMultiTableInsertValues(
				ref LocationInfo locationInfo,
				Sequence<SqlInsertIntoBody> insertIntoValues)
			: base(ref locationInfo,
							false)
		{
			InsertIntoValues = insertIntoValues;
		}


		/// <summary>
		/// Clone constructor used by derived classes
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfUnconditionalMultiTableInsertValues(
			ref LocationInfo locationInfo,
			Boolean isError)
			: base(ref locationInfo, isError)
		{
		}

		/***********************************************************/
		/* The following constructors are used in error scenarios. */
		/***********************************************************/

		/// <summary>
		/// Error node constructor
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfUnconditionalMultiTableInsertValues(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error node at a source location; the true passed to base marks it as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfUnconditionalMultiTableInsertValues(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		/// <summary>
		/// Clone error node constructor
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfUnconditionalMultiTableInsertValues(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// Overrides Node and returns <see cref="SfConstants.UnconditionalMultiTableInsertValues"/>
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => SfConstants.UnconditionalMultiTableInsertValues;
		/// <summary>
		/// Gets the node child at index <paramref name="index"/>.
		/// </summary>
		/// <param name="index">The zero based index of the child.</param>
		/// <returns>The child at index <paramref name="index"/></returns>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// There is one slot, so only index 0 is valid and every other index throws.
			if (index == 0) { return InsertIntoValues.Fill(ref slot); }
            throw new ArgumentException("Index out of bounds");
		}

		/// <summary>
		/// Number of slots in this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;
		/// <summary>
		/// Lazy factory cache. A race on first use only builds an extra factory.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Factory for constructing instances and builders of <see cref="SfUnconditionalMultiTableInsertValues"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SfUnconditionalMultiTableInsertValues, Builder> Factory => factory ?? (factory = new NodeFactory());
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfUnconditionalMultiTableInsertValues, Builder>
		{
			protected override SfUnconditionalMultiTableInsertValues CreateErrorNode(ref LocationInfo location)
			{
				return new SfUnconditionalMultiTableInsertValues(ref location);
			}

			protected override SfUnconditionalMultiTableInsertValues CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfUnconditionalMultiTableInsertValues(text);
			}

			public override Builder CreateBuilder(SfUnconditionalMultiTableInsertValues node)
			{
				return new Builder (node);
			}
		}
		/// <summary>
		/// Serializer for the <see cref="SfUnconditionalMultiTableInsertValues"/> node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfUnconditionalMultiTableInsertValues>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(SfUnconditionalMultiTableInsertValues node, SerializerContext ctx)
			{
				// Must mirror the single read in CreateObject.
				node.InsertIntoValues.Serialize<SqlInsertIntoBody>(ctx);
			}

			protected override SfUnconditionalMultiTableInsertValues CreateObject(SerializerContext ctx)
			{
				return new SfUnconditionalMultiTableInsertValues(Sequence<SqlInsertIntoBody>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Builder for <see cref="SfUnconditionalMultiTableInsertValues"/> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfUnconditionalMultiTableInsertValues>
		{
			private Sequence<SqlInsertIntoBody> insertIntoValues;
			private SequenceBuilder<SqlInsertIntoBody> insertIntoValuesBuilder;

			public Builder(SfUnconditionalMultiTableInsertValues origin = null)
				: base(origin)
			{
				if (origin != null)
				{

					this.insertIntoValues = origin.InsertIntoValues;
				}
			}
			public override int TypeId => SfConstants.UnconditionalMultiTableInsertValues;

		
			public SequenceBuilder<SqlInsertIntoBody> InsertIntoValuesBuilder
			{
				get
				{
					// Seeded from the current sequence the first time it is used. After that, its
					// output overrides the insertIntoValues field on Build.
					return this.insertIntoValuesBuilder ?? (this.insertIntoValuesBuilder = this.CreateSequenceBuilder(this.insertIntoValues));
				}
			}
			public Sequence<SqlInsertIntoBody> InsertIntoValues
			{
				get
				{
					return this.insertIntoValues;
				}

				set
				{
					this.insertIntoValues = value;
					this.SetModified();
					// Assigning the sequence discards edits pending in InsertIntoValuesBuilder.
					this.insertIntoValuesBuilder = null;
				}
			}

			/// <inheritdoc />
			protected override SfUnconditionalMultiTableInsertValues BuildImpl()
			{
				// With an origin, Build goes through Copy to keep copy tracking. Without one, a
				// null sequence surfaces as a missing-member error.
				if (Origin != null)
				{
					return this.Origin.Copy(
						insertIntoValuesBuilder?.Build() ?? insertIntoValues,
						CopyTrackerToken);
				}
				try
				{
					return SfEmit.Instance.UnconditionalMultiTableInsertValues(
						insertIntoValuesBuilder?.Build() ?? insertIntoValues);
				}
				catch (ArgumentNullException x)
				{
					throw GetMissingMemberException(x);
				}
			}
		}
		
		/// <summary>
		/// Returns a copy of this node with the values of the nodes children changed.
		/// </summary>
		/// <param name="insertIntoValues">The new value to overrides the child <see cref="InsertIntoValues"/>.</param>
		/// <param name="trackerTokenSource"><see>ICopyTrackerTokenSource.Token</see> associated with this node.</param>
		[ExcludeFromCodeCoverage]
		public SfUnconditionalMultiTableInsertValues Copy(
			Sequence<SqlInsertIntoBody> insertIntoValues = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current sequence, so Copy cannot be used to clear it.
			var copy = SfEmit.Instance.CreateUnconditionalMultiTableInsertValues(
				insertIntoValues ?? this.InsertIntoValues);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Rebuilds the node with its single child passed through the replacer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SfEmit.Instance.CreateUnconditionalMultiTableInsertValues(
				ctx.Apply<SqlInsertIntoBody>(InsertIntoValues));
		}
	}
}
