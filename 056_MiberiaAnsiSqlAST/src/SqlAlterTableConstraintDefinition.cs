/*
 * Represents one ALTER TABLE action node with an Alter keyword, a constraint name definition and a
 * sequence of constraint characteristics. The public constructors validate the members through
 * MemberValidation and then chain to protected constructors that only assign fields. A separate
 * constructor overload skips validation and is used for deserialization. GetSlot and the
 * Serializer both handle the members in the fixed order Alter, ConstraintName, Characteristics.
 * Because every member is readonly, Copy, Replace and the nested Builder produce new nodes through
 * SqlEmit.Instance rather than changing this one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
	public class SqlAlterTableConstraintDefinition : SqlAlterTableAction
	{
        public readonly SqlKeyword
			Alter;
        public readonly SqlConstraintNameDefinition
			ConstraintName;
        public readonly Sequence<ISqlConstraintCharacteristics>
			Characteristics;
        public const string NodeName = "AlterTableConstraintDefinition";
        /// <summary>
        /// Exposed only through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723485124445L;

		//complete constructor
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlAlterTableConstraintDefinition(
			SqlKeyword alter,
			SqlConstraintNameDefinition constraintName,
			Sequence<ISqlConstraintCharacteristics> characteristics
		) : this(MemberValidation(
			alter,
			constraintName,
			characteristics)
		        ? alter : null,
			constraintName,
			characteristics, 0)
        { }

		/// <summary>
		/// Checks the members in declaration order and throws ArgumentNullException naming the
		/// first null one; a non-null alter with null constraintName and null characteristics
		/// reports "ConstraintName". It never returns false, so the ternary in the calling
		/// constructors always forwards alter, and because the call sits in the constructor
		/// initializer, validation runs before any field is assigned.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword alter,
			SqlConstraintNameDefinition constraintName,
			Sequence<ISqlConstraintCharacteristics> characteristics
		)
		{
			var nullMember =
				alter == null ? nameof(Alter) :
				constraintName == null ? nameof(ConstraintName) :
				characteristics == null ? nameof(Characteristics) :
				null;

			if (nullMember != null)
				throw new ArgumentNullException(nullMember, "SqlAlterTableConstraintDefinition must not contain null members.");

			return true;
		}

		//internal constructor
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlAlterTableConstraintDefinition(
			SqlKeyword alter,
			SqlConstraintNameDefinition constraintName,
			Sequence<ISqlConstraintCharacteristics> characteristics,
			int __filler)
			: base(0)
		{
			// No null checks happen here; the int parameter only gives this overload a signature
			// distinct from the validating one, and Serializer.CreateObject uses it so members are
			// assigned exactly as read.
			Alter = alter;
			ConstraintName = constraintName;
			Characteristics = characteristics;
		}

		/// <summary>
		/// Runs the same validation as the complete constructor, then hands the location to the
		/// protected overload, which passes isError false to the base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S1067:Expressions should not be too complex", Justification = "It is a complex validation that replaces a simple one: RAP0014.md")]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlAlterTableConstraintDefinition(
			SqlKeyword alter,
			SqlConstraintNameDefinition constraintName,
			Sequence<ISqlConstraintCharacteristics> characteristics,
			ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(alter, constraintName, characteristics) ? alter : null, constraintName, characteristics)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlAlterTableConstraintDefinition(
			ref LocationInfo locationInfo,
			SqlKeyword alter,
			SqlConstraintNameDefinition constraintName,
			Sequence<ISqlConstraintCharacteristics> characteristics)
			: base(ref locationInfo, false)
		{
			Alter = alter;
			ConstraintName = constraintName;
			Characteristics = characteristics;

		}

        /// <summary>
        /// For derived types that choose their own error flag; all three members stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlAlterTableConstraintDefinition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError){}

        /// <summary>
        /// Builds an error node from raw text atoms for NodeFactory; Alter, ConstraintName and
        /// Characteristics stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlAlterTableConstraintDefinition(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node for a location only, with isError true and every member left null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlAlterTableConstraintDefinition(
			ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlAlterTableConstraintDefinition(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.AlterTableConstraintDefinition;

        /// <summary>
        /// Maps indices 0, 1 and 2 to Alter, ConstraintName and Characteristics; the sequence fills
        /// the slot itself instead of going through slot.Fill. Any other index, negative ones
        /// included, throws ArgumentException, so SlotCount must stay at 3.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Alter);
				case 1: return slot.Fill(ConstraintName);
				case 2: return Characteristics.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		//Provides Self creation and serialization services
		private static NodeFactory factory;
		/// <summary>
		/// Created on first access and reused for every later call.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SqlAlterTableConstraintDefinition, Builder> Factory => factory ?? (factory = new NodeFactory());
		/// <summary>
		/// Error nodes come from the error constructors, and CreateBuilder makes the given node the
		/// Builder's origin.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlAlterTableConstraintDefinition, Builder>
		{
			protected override SqlAlterTableConstraintDefinition CreateErrorNode(ref LocationInfo location)
			{
				return new SqlAlterTableConstraintDefinition(ref location);
			}

			protected override SqlAlterTableConstraintDefinition CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlAlterTableConstraintDefinition(text);
			}

			public override Builder CreateBuilder(SqlAlterTableConstraintDefinition node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Export registers this serializer with MEF as an ISerializerDelegate.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SqlAlterTableConstraintDefinition>
		{
			public override long Key => uniqueKey;
			/// <summary>
			/// CreateObject reads the members back in exactly this order, so the two methods must
			/// change together.
			/// </summary>
			protected override void WriteChildren(SqlAlterTableConstraintDefinition node, SerializerContext ctx)
			{
				ctx.Write(node.Alter);
				ctx.Write(node.ConstraintName);
				node.Characteristics.Serialize(ctx);
			}
			/// <summary>
			/// Uses the filler constructor, so deserialized members bypass MemberValidation; a cast
			/// throws InvalidCastException if a position holds a different node type.
			/// </summary>
			protected override SqlAlterTableConstraintDefinition CreateObject(SerializerContext ctx)
			{
				return new SqlAlterTableConstraintDefinition(
                    (SqlKeyword)ctx.Read(),
                    (SqlConstraintNameDefinition)ctx.Read(),
                    Sequence<ISqlConstraintCharacteristics>.Read(ctx), 0
                    );

            }

        }

        /// <summary>
        /// A null argument keeps the current member, so a copy cannot clear one, and Alter always
        /// comes from this node; the result and trackerTokenSource then go to TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlAlterTableConstraintDefinition Copy(
			SqlConstraintNameDefinition constraintName = null,
			Sequence<ISqlConstraintCharacteristics> characteristics = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			SqlAlterTableConstraintDefinition res = SqlEmit.Instance.CreateAlterTableConstraintDefinition(Alter, constraintName ?? ConstraintName, characteristics ?? Characteristics);
			TrackCopy(res, trackerTokenSource);
			return res;
		}

        /// <summary>
        /// Unlike Copy, all three members pass through ctx.Apply, Alter included.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateAlterTableConstraintDefinition(ctx.Apply(this.Alter), ctx.Apply(this.ConstraintName), ctx.Apply(this.Characteristics));
		}

        /// <summary>
        /// Holds only the constraint name and characteristics; Alter is never builder state and is
        /// not passed when building without an origin.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlAlterTableConstraintDefinition>
		{
			private Member<SqlConstraintNameDefinition> constraintName;
			private Sequence<ISqlConstraintCharacteristics> characteristics;
			private SequenceBuilder<ISqlConstraintCharacteristics> characteristicsBuilder;

			public Builder(SqlAlterTableConstraintDefinition origin = null) : base(origin)
			{
				// An origin seeds both fields directly, bypassing the null-checking setter and
				// SetModified.
				if (origin != null)
				{
					constraintName.Value = origin.ConstraintName;
					characteristics = origin.Characteristics;
				}
			}

			public override int TypeId => SqlConstants.AlterTableConstraintDefinition;


			public SqlConstraintNameDefinition ConstraintName
			{
				get => constraintName.Value;
				// Null is rejected before SetValue runs, so the name can be replaced but not
				// cleared.
				set => constraintName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ConstraintName value can't be null."), this);
			}

			public TBuilder GetConstraintNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlConstraintNameDefinition
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref constraintName);
			}

			public void SetConstraintNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlConstraintNameDefinition
			{
				constraintName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlConstraintNameDefinition> GetConstraintNameSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.constraintName);
			}

			/// <summary>
			/// Created on first access from the current characteristics and kept until
			/// Characteristics is reassigned.
			/// </summary>
			public SequenceBuilder<ISqlConstraintCharacteristics> CharacteristicsBuilder => characteristicsBuilder ?? (characteristicsBuilder = CreateSequenceBuilder(this.characteristics));

			public Sequence<ISqlConstraintCharacteristics> Characteristics
			{
				get => characteristics;
				set
				{
					characteristics = value;
					SetModified();
					// Dropping the old builder makes the next build use this sequence instead of
					// edits made through the discarded CharacteristicsBuilder.
					characteristicsBuilder = null;
				}
			}

			protected override SqlAlterTableConstraintDefinition BuildImpl()
			{
				if (Origin != null)
				{
					// A characteristicsBuilder that was created takes precedence over the stored
					// sequence, and the origin's Alter is kept through Copy.
					return Origin.Copy(constraintName.GetValue(), characteristicsBuilder?.Build() ?? characteristics, CopyTrackerToken);
				}
				// Without an origin, the node is emitted from the builder's members and Comments,
				// and an ArgumentNullException is rethrown as the exception from
				// GetMissingMemberException.
				try
				{
					return SqlEmit.Instance.AlterTableConstraintDefinition(
						constraintName.GetValue(),
						characteristicsBuilder?.Build() ?? characteristics,
						Comments
					);
				}
				catch (ArgumentNullException ex)
				{
                    throw GetMissingMemberException(ex);
                }
			}
	    }
    }
}
