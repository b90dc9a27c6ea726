/*
 * Defines an OR filter node that holds a sequence of child filters and follows the same
 * immutable-node pattern: validated constructors, error-node constructors, Copy and Replace
 * through DrEmit's Instance, a MEF-exported serializer and a Builder. The Builder keeps either a
 * whole Sequence or a lazily created SequenceBuilder over it. Assigning Fields discards that
 * SequenceBuilder, and BuildImpl prefers the SequenceBuilder's result whenever one exists. Only a
 * null sequence is rejected; an empty sequence passes validation.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using static Miberia.Druid.Sql.Ast.DrEmit;

namespace Miberia.Druid.Sql.Ast
{    
    public class DrOrFilter : DrFilter
    {
        public readonly Sequence<DrFilter> Fields;
        public const string NodeName = "OrFilter";
        private const long uniqueKey = 639276723716798159L;

        [ExcludeFromCodeCoverage]
		internal DrOrFilter(Sequence<DrFilter> fields):
			this(MemberValidation(fields) ? fields : null, 0)
		{
		}
		
		[ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<DrFilter> fields)
		{
            string missingMember;
			if (fields == null) missingMember = nameof(Fields);
			else missingMember = null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, $"{nameof(DrOrFilter)} must not contain null members.");
            }
            return true;
         }

		[ExcludeFromCodeCoverage]
		protected DrOrFilter(Sequence<DrFilter> fields, int __filler): base(0)
		{
			this.Fields = fields;
		}
		
		[ExcludeFromCodeCoverage]
		internal DrOrFilter(Sequence<DrFilter> fields, ref LocationInfo locationInfo):
			this(ref locationInfo, MemberValidation(fields) ? fields : null)
		{
		}

		[ExcludeFromCodeCoverage]
        protected DrOrFilter(ref LocationInfo locationInfo, Sequence<DrFilter> fields): base(ref locationInfo, false)
        {
			this.Fields = fields;
        }

		[ExcludeFromCodeCoverage]
        protected DrOrFilter(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }

		[ExcludeFromCodeCoverage]
		protected internal DrOrFilter(Sequence<PlainAtom> text) : base(text)
		{
		}
		
        [ExcludeFromCodeCoverage]
        protected internal DrOrFilter(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

        [ExcludeFromCodeCoverage]
        protected DrOrFilter(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => DrConstants.OrFilter;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The whole sequence occupies slot 0, and Fields.Fill fills the slot from it, so all
			// children are reached through that single slot.
			if (index == 0) return this.Fields.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
        public static Factory<DrOrFilter, Builder> Factory => factory ?? (factory = new NodeFactory());
		static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
		public DrOrFilter Copy(Sequence<DrFilter> fields = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
            // Null keeps the current Fields, so changing the children requires passing a new
            // sequence.
            DrOrFilter ret = Instance.CreateOrFilter(fields ?? this.Fields);
			TrackCopy(ret, trackerTokenSource);
			return ret;
		}

		[ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
			=> Instance.CreateOrFilter(ctx.Apply(this.Fields));

		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<DrOrFilter, Builder>
		{
			protected override DrOrFilter CreateErrorNode(ref LocationInfo location)
				=> new DrOrFilter(ref location);

			protected override DrOrFilter CreateErrorNode(Sequence<PlainAtom> text)
				=> new DrOrFilter(text);

			public override Builder CreateBuilder(DrOrFilter node)
				=> new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<DrOrFilter>
		{
			public override long Key => uniqueKey;

            protected override void WriteChildren(DrOrFilter node, SerializerContext ctx)
			{
				// The sequence serializes itself here, and CreateObject reads it back with
				// Sequence<DrFilter>.Read.
				node.Fields.Serialize<DrFilter>(ctx);
			}

			protected override DrOrFilter CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips the null check on the deserialized sequence.
				return new DrOrFilter(Sequence<DrFilter>.Read(ctx), 0);
			}
		}
		
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<DrOrFilter>
        {
            private Sequence<DrFilter> fields;

            public Builder(DrOrFilter origin = null): base(origin)
            {
				if (origin != null)
				{
					// Shares the origin's sequence reference; edits go through FieldsBuilder,
					// which starts from this sequence.
					this.fields = origin.Fields;
				}
			}

			public override int TypeId => DrConstants.OrFilter;

			/// <summary>
			/// Created on first access from the current fields. Once it exists, its contents win at
			/// build time over the fields value.
			/// </summary>
			public SequenceBuilder<DrFilter> FieldsBuilder => this.fieldsBuilder ?? (this.fieldsBuilder = this.CreateSequenceBuilder(this.fields));
			SequenceBuilder<DrFilter> fieldsBuilder;

			public Sequence<DrFilter> Fields
			{
				get => this.fields;
				set
				{
					this.fields = value;
					this.SetModified();
					// Dropping the cached builder makes the newly assigned sequence the one
					// BuildImpl uses; otherwise the old builder's contents would be built and the
					// assignment ignored. Null is accepted here: with an origin, the copy then
					// keeps the origin's fields, and without one, the build raises the
					// missing-member exception.
					this.fieldsBuilder = null;
				}
			}

			protected override DrOrFilter BuildImpl()
			{
				// Copies the origin when there is one, passing the built or assigned sequence and
				// the copy-tracker token. Otherwise it emits a new node and maps a null sequence's
				// ArgumentNullException to the builder's missing-member exception.
				if(this.Origin != null)
				{
					return this.Origin.Copy(
						this.fieldsBuilder?.Build() ?? this.fields,
						this.CopyTrackerToken);
				}

				try
				{
					return Instance.OrFilter(this.fieldsBuilder?.Build() ?? this.fields);
				}
				catch(ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
    }
}
