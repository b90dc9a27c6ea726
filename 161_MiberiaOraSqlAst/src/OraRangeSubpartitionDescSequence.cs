/*
 * Models a comma-separated list of range subpartition descriptions as one immutable syntax-tree
 * node with a single child slot. Nodes come from validated internal constructors, which throw
 * ArgumentNullException when the list is null, or from error constructors that carry only a
 * location or raw text. Derived nodes are made through OraEmit.Instance by Copy, by Replace during
 * tree rewriting, or by the nested Builder, which collects edits and produces a new node in
 * BuildImpl. The nested Serializer writes the list and reads it back through the unvalidated
 * constructor.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public  class OraRangeSubpartitionDescSequence : OraSubpartsSequence 
	{
		/// <summary>
		/// The only child, exposed as slot 0; the validated constructors never store null here,
		/// while error nodes leave it at its default null.
		/// </summary>
		public readonly Sequence<OraRangeSubpartitionDesc, SqlComma> RangeSubpartitionDescSequence;

		/// <summary>
		/// Also serves as the parameter name reported by MemberValidation when the list is null.
		/// </summary>
		public const string NodeName = "RangeSubpartitionDescSequence";

		private const long uniqueKey = 639276723778896966L;

		/// <summary>
		/// MemberValidation runs inside the chaining call, so a null list throws before any field
		/// is set; the trailing 0 only selects the filler overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraRangeSubpartitionDescSequence(Sequence<OraRangeSubpartitionDesc, SqlComma> rangeSubpartitionDescSequence): this((MemberValidation(rangeSubpartitionDescSequence))? rangeSubpartitionDescSequence : null,0)
		{}

		/// <summary>
		/// Returns true or throws, never false, so the check can sit in a conditional expression
		/// inside a this(...) initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<OraRangeSubpartitionDesc, SqlComma> rangeSubpartitionDescSequence)
		{
			string missingMember = (rangeSubpartitionDescSequence == null) ? NodeName : null;
			if (missingMember != null)
				throw new System.ArgumentNullException(missingMember, "OraRangeSubpartitionDescSequence must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unvalidated constructor picked by the unused __filler argument; Serializer.CreateObject
		/// uses it, so deserialized lists are not null-checked here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraRangeSubpartitionDescSequence(Sequence<OraRangeSubpartitionDesc, SqlComma> rangeSubpartitionDescSequence, int __filler) : base(0)
		{
RangeSubpartitionDescSequence = rangeSubpartitionDescSequence;
		}

		/// <summary>
		/// Same validation as the first constructor, but also records the source location passed by
		/// reference.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraRangeSubpartitionDescSequence(Sequence<OraRangeSubpartitionDesc, SqlComma> rangeSubpartitionDescSequence, ref LocationInfo locationInfo): this(ref locationInfo, (MemberValidation(rangeSubpartitionDescSequence))? rangeSubpartitionDescSequence : null)
		{}

		[ExcludeFromCodeCoverage]
		protected OraRangeSubpartitionDescSequence(ref LocationInfo locationInfo, Sequence<OraRangeSubpartitionDesc, SqlComma> rangeSubpartitionDescSequence) : base(ref locationInfo, false)
		{
RangeSubpartitionDescSequence = rangeSubpartitionDescSequence;
		}

		[ExcludeFromCodeCoverage]
		protected OraRangeSubpartitionDescSequence(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw text instead of parsed members; the list field stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraRangeSubpartitionDescSequence(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error node that holds only a location and passes isError true to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraRangeSubpartitionDescSequence(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraRangeSubpartitionDescSequence(PlainAtom node) : base(node)
		{
		}

		/// <summary>
		/// Gets node type which is the unique type ID of the node class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.RangeSubpartitionDescSequence;
			}
		}

		/// <summary>
		/// Gets a slot by index.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Only index 0 is valid, matching SlotCount of 1; any other index throws
			// ArgumentException.
			if (index == 0) return RangeSubpartitionDescSequence.Fill(ref slot);
			
			throw new System.ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 1;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraRangeSubpartitionDescSequence, OraRangeSubpartitionDescSequence.Builder> Factory
		{
			get
			{
				// Created on first access and reused after that.
				return factory ?? (factory = new NodeFactory());
			}
		}
		private static NodeFactory factory;
			[ExcludeFromCodeCoverage]
			private class NodeFactory : Factory<OraRangeSubpartitionDescSequence, OraRangeSubpartitionDescSequence.Builder>
			{

				protected override OraRangeSubpartitionDescSequence CreateErrorNode(ref LocationInfo location)
				{
					return new OraRangeSubpartitionDescSequence(ref location);
				}

				protected override OraRangeSubpartitionDescSequence CreateErrorNode(Sequence<PlainAtom> text)
				{
					return new OraRangeSubpartitionDescSequence(text);
				}

				public override Builder CreateBuilder(OraRangeSubpartitionDescSequence node)
				{
					return new Builder(node);
				}
			}

		[ExcludeFromCodeCoverage]
		public OraRangeSubpartitionDescSequence Copy(Sequence<OraRangeSubpartitionDesc, SqlComma> rangeSubpartitionDescSequence = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps this node's list, so Copy() with no arguments yields a node
			// with the same list.
			OraRangeSubpartitionDescSequence clone = OraEmit.Instance.CreateRangeSubpartitionDescSequence(
				rangeSubpartitionDescSequence ?? this.RangeSubpartitionDescSequence
			);
			TrackCopy(clone, trackerTokenSource);
			return clone;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rewrites the list through the replacer context and emits a new node instead of
			// changing this one.
			return OraEmit.Instance.CreateRangeSubpartitionDescSequence(ctx.Apply<OraRangeSubpartitionDesc, SqlComma>(this.RangeSubpartitionDescSequence));
		}

		/// <summary>
		/// This class is responsible for deserializing serialized node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraRangeSubpartitionDescSequence>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(OraRangeSubpartitionDescSequence node, SerializerContext ctx)
			{
				node.RangeSubpartitionDescSequence.Serialize(ctx);
			}

			protected override OraRangeSubpartitionDescSequence CreateObject(SerializerContext ctx)
			{
				// Reads the list back in the shape WriteChildren wrote it.
				return new OraRangeSubpartitionDescSequence(Sequence<OraRangeSubpartitionDesc, SqlComma>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// This class is responsible for building a new instance of OraRangeSubpartitionDescSequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraRangeSubpartitionDescSequence>
		{
			/// <summary>
			/// The builder keeps a plain list and, once requested, a sequence builder seeded from
			/// it; BuildImpl prefers the sequence builder's output when one exists.
			/// </summary>
			private Sequence<OraRangeSubpartitionDesc, SqlComma> rangeSubpartitionDescSequence;
			private SequenceBuilder<OraRangeSubpartitionDesc, SqlComma> rangeSubpartitionDescSequenceBuilder;

			public Builder(OraRangeSubpartitionDescSequence origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.rangeSubpartitionDescSequence = origin.RangeSubpartitionDescSequence;
				}
			}

			/// <summary>
			/// Matches the node's AstType, so builder and node report the same type id.
			/// </summary>
			public override int TypeId
			{
				get
				{
					return OraConstants.RangeSubpartitionDescSequence;
				}
			}

			#region RangeSubpartitionDescSequence		
			public SequenceBuilder<OraRangeSubpartitionDesc, SqlComma> RangeSubpartitionDescSequenceBuilder
			{
				get
				{
					// Seeded from the current plain list on first access; edits made through it do
					// not show up in the RangeSubpartitionDescSequence getter until BuildImpl.
					return rangeSubpartitionDescSequenceBuilder ?? (rangeSubpartitionDescSequenceBuilder = CreateSequenceBuilder<OraRangeSubpartitionDesc, SqlComma>(rangeSubpartitionDescSequence));
				}
			}

			public Sequence<OraRangeSubpartitionDesc, SqlComma> RangeSubpartitionDescSequence
			{
				get
				{
					return rangeSubpartitionDescSequence;
				}

				set
				{
					this.rangeSubpartitionDescSequence = value;
					SetModified();
					// Drops any earlier sequence builder so its contents cannot override the value
					// just set when BuildImpl runs.
					this.rangeSubpartitionDescSequenceBuilder = null;
				}
			}
			#endregion

			protected override OraRangeSubpartitionDescSequence BuildImpl()
			{
				// With an origin node the result is a Copy of it, passing CopyTrackerToken along;
				// otherwise a fresh node is emitted.
				if (Origin != null)
				{
					var result = Origin.Copy(rangeSubpartitionDescSequenceBuilder?.Build() ?? rangeSubpartitionDescSequence, CopyTrackerToken);
					return result;
				}

				try
				{
        				return OraEmit.Instance.RangeSubpartitionDescSequence(rangeSubpartitionDescSequenceBuilder?.Build() ?? rangeSubpartitionDescSequence);
				}
				catch (System.ArgumentNullException ex)
				{
					// Turns the null-member error from emission into the builder's missing-member
					// exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
