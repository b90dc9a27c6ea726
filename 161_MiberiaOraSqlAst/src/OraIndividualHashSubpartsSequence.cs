/*
 * Wraps a single comma-separated list of individual hash partition items as a
 * subpartition-sequence node. It is created by validating constructors, by the nested Serializer
 * or by the nested Builder, which goes through Copy or OraEmit. The only child sits in slot 0, and
 * the serializer writes and reads just that list. The Builder holds the list either as a plain
 * sequence or as a lazily created sequence builder, and the sequence builder takes precedence at
 * build time.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	[ExcludeFromCodeCoverage]
	public class OraIndividualHashSubpartsSequence : OraSubpartsSequence
	{
		public const string NodeName = "IndividualHashSubpartsSequence";
		private static NodeFactory factory;
		/// <summary>
		/// Key that identifies this node type in serialized streams; it must not be shared with any
		/// other node type.
		/// </summary>
		private const long uniqueKey = 639276723778886425L;
		
		public readonly Sequence<OraIndividualHashPartitionItem, SqlComma> IndividualHashSubpartsSequence;
		
		/// <summary>
		/// Validates before assigning: a null list throws, and otherwise MemberValidation returns
		/// true and the list is passed through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraIndividualHashSubpartsSequence(Sequence<OraIndividualHashPartitionItem, SqlComma> individualHashSubpartsSequence) : this(MemberValidation(individualHashSubpartsSequence) ? individualHashSubpartsSequence : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<OraIndividualHashPartitionItem, SqlComma> individualHashSubpartsSequence)
		{
			// The exception's parameter name is the node name, not a member name, because this
			// node has just one required member.
			string nullMember = individualHashSubpartsSequence == null ? NodeName :
			 default(string);
			if (nullMember != default(string))
				throw new System.ArgumentNullException(nullMember, "OraIndividualHashSubpartsSequence must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns without validation and is used by deserialization; the filler argument only
		/// selects this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraIndividualHashSubpartsSequence(Sequence<OraIndividualHashPartitionItem, SqlComma> individualHashSubpartsSequence, int __filler) : base(0)
		{
			this.IndividualHashSubpartsSequence = individualHashSubpartsSequence;
		}
		
		/// <summary>
		/// Validating variant that also records source position information.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraIndividualHashSubpartsSequence(Sequence<OraIndividualHashPartitionItem, SqlComma> individualHashSubpartsSequence, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(individualHashSubpartsSequence) ? individualHashSubpartsSequence : null)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraIndividualHashSubpartsSequence(ref LocationInfo locationInfo, Sequence<OraIndividualHashPartitionItem, SqlComma> individualHashSubpartsSequence) : base(ref locationInfo, false)
		{
			this.IndividualHashSubpartsSequence = individualHashSubpartsSequence;
		}
		
		/// <summary>
		/// Error-node base: the list stays null, so slot access on such a node has no list to fill.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraIndividualHashSubpartsSequence(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal OraIndividualHashSubpartsSequence(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal OraIndividualHashSubpartsSequence(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraIndividualHashSubpartsSequence(PlainAtom node) : base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.IndividualHashSubpartsSequence;
		
		/// <summary>
		/// Only index 0 is valid, which matches SlotCount of 1; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return IndividualHashSubpartsSequence.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;
		
		/// <summary>
		/// The factory is created on first access and reused through the static field afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraIndividualHashSubpartsSequence, OraIndividualHashSubpartsSequence.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		/// <summary>
		/// Passing null keeps the current list; the new node is built through OraEmit and
		/// registered with TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraIndividualHashSubpartsSequence Copy(Sequence<OraIndividualHashPartitionItem, SqlComma> individualHashSubpartsSequence = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateIndividualHashSubpartsSequence(individualHashSubpartsSequence ?? IndividualHashSubpartsSequence);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		

		/// <summary>
		/// Rebuilds the node from its only child after the replacer context has been applied to it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateIndividualHashSubpartsSequence(ctx.Apply(IndividualHashSubpartsSequence));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraIndividualHashSubpartsSequence, OraIndividualHashSubpartsSequence.Builder>
		{
			protected override OraIndividualHashSubpartsSequence CreateErrorNode(ref LocationInfo location)
			{
				return new OraIndividualHashSubpartsSequence(ref location);
			}
			
			protected override OraIndividualHashSubpartsSequence CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraIndividualHashSubpartsSequence(text);
			}

			public override OraIndividualHashSubpartsSequence.Builder CreateBuilder(OraIndividualHashSubpartsSequence node)
			{
				return new OraIndividualHashSubpartsSequence.Builder(node);
			}
		}
	
		/// <summary>
		/// Exported through MEF as a serializer delegate. It writes one sequence and reads one
		/// back, so adding a child means changing both methods in the same order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraIndividualHashSubpartsSequence>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(OraIndividualHashSubpartsSequence node, SerializerContext ctx)
			{
				SequenceExt.Serialize(node.IndividualHashSubpartsSequence, ctx);
			}
			
			protected override OraIndividualHashSubpartsSequence CreateObject(SerializerContext ctx)
			{
				return new OraIndividualHashSubpartsSequence(Sequence<OraIndividualHashPartitionItem, SqlComma>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraIndividualHashSubpartsSequence>
		{
		
			private Sequence<OraIndividualHashPartitionItem, SqlComma> individualHashSubpartsSequence;
			private SequenceBuilder<OraIndividualHashPartitionItem, SqlComma> individualHashSubpartsSequenceBuilder;
		
			/// <summary>
			/// With no origin, the list stays null until it is set or filled through the sequence
			/// builder.
			/// </summary>
			public Builder(OraIndividualHashSubpartsSequence origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.individualHashSubpartsSequence = origin.IndividualHashSubpartsSequence;
				}
			}
			
			public override int TypeId => OraConstants.IndividualHashSubpartsSequence;
			
			public SequenceBuilder<OraIndividualHashPartitionItem, SqlComma> IndividualHashSubpartsSequenceBuilder
			{
				get
				{
					// Seeded from the current list, so edits made through this builder extend or
					// change that list rather than starting empty.
					return this.individualHashSubpartsSequenceBuilder ?? (this.individualHashSubpartsSequenceBuilder = this.CreateSequenceBuilder(this.individualHashSubpartsSequence));
				}
			}
			
			public Sequence<OraIndividualHashPartitionItem, SqlComma> IndividualHashSubpartsSequence
			{
				get => this.individualHashSubpartsSequence;
				set
				{
					// Clearing the cached builder means a list assigned later replaces any edits
					// made earlier through the builder.
					this.individualHashSubpartsSequence = value;
					this.SetModified();
					this.individualHashSubpartsSequenceBuilder = null;
				}
			}

			/// <summary>
			/// The sequence builder's result wins over the plain field. Without an origin and
			/// without any list, OraEmit receives null, and the resulting ArgumentNullException is
			/// turned into the builder's missing-member exception.
			/// </summary>
			protected override OraIndividualHashSubpartsSequence BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.individualHashSubpartsSequenceBuilder?.Build() ?? this.individualHashSubpartsSequence, this.CopyTrackerToken);
				}
				else
				{
					try
					{
						return OraEmit.Instance.IndividualHashSubpartsSequence(this.individualHashSubpartsSequenceBuilder?.Build() ?? this.individualHashSubpartsSequence);
					}
					catch (System.ArgumentNullException ex)
					{
						throw this.GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
