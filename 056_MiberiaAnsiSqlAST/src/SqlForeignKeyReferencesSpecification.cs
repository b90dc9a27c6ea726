/*
 * Represents a FOREIGN KEY ... REFERENCES clause as an immutable syntax-tree node. It adds two
 * keywords and an optional column list in front of the members inherited from
 * SqlReferencesSpecification. The validating constructors reject null members, while the
 * int-filler and location-based protected constructors store values directly for deserialization
 * and subclasses. GetSlot, the serializer and Replace all visit the children in one fixed six-slot
 * order. Changes go through Copy or the nested Builder, which either copies an origin node or asks
 * SqlEmit to create a new one.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
	public class SqlForeignKeyReferencesSpecification : SqlReferencesSpecification
	{
		/// <summary>
		/// The First and After attributes chain these members as Foreign, Key, ColumnReference,
		/// which is the same order GetSlot uses for slots 0 to 2.
		/// </summary>
		[First]
		public readonly SqlKeyword Foreign;
		
		[After("Foreign")]
		public readonly SqlKeyword Key;
		
		/// <summary>
		/// Held as an Option so an absent column list is a valid state; MemberValidation never
		/// checks it.
		/// </summary>
		[After("Key")]
		public readonly Option<SqlColumnNameList> ColumnReference;
		
		#region Ast constructors 
		
		public const string NodeName = "ForeignKeyReferencesSpecification";
		
		/// <summary>
		/// Shared by every instance and filled on the first read of Factory.
		/// </summary>
		static NodeFactory factory;

        /// <summary>
        /// Validation runs inside the constructor initializer because no statement can come before
        /// the chained call; MemberValidation either throws or returns true, so foreign is passed
        /// through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlForeignKeyReferencesSpecification(SqlKeyword foreign, SqlKeyword key, Option<SqlColumnNameList> columnReference, SqlKeyword references, SqlReferencedTableAndColumns referencedTableAndColumns, Sequence<ISqlColumnDefinitionOption> options) : this(MemberValidation(foreign, key, references, referencedTableAndColumns, options)? foreign : null, key, columnReference, references, referencedTableAndColumns, options, 0)
        {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword foreign, SqlKeyword key, SqlKeyword references, SqlReferencedTableAndColumns referencedTableAndColumns, Sequence<ISqlColumnDefinitionOption> options)
		{
			// Only the first null member in this order is reported, so if both key and options are
			// null the exception names Key.
			string missingNodeName = (foreign == null)? "Foreign": (key == null)? "Key": (references == null)? "References": (referencedTableAndColumns == null)? "ReferencedTableAndColumns": (options == null)? "Options": null;
			if (missingNodeName != null)
				throw new ArgumentNullException(missingNodeName, "SqlForeignKeyReferencesSpecification must not contain null members.");
			return true;
		}

        /// <summary>
        /// Stores members without validation; the int argument only tells this overload apart from
        /// the validating one, and the serializer passes 0 through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlForeignKeyReferencesSpecification(SqlKeyword foreign, SqlKeyword key, Option<SqlColumnNameList> columnReference, SqlKeyword references, SqlReferencedTableAndColumns referencedTableAndColumns, Sequence<ISqlColumnDefinitionOption> options, int __filler) : base(references, referencedTableAndColumns, options, __filler)
		{
			this.Foreign = foreign;
			this.Key = key;
			this.ColumnReference = columnReference;
		}
        
        /// <summary>
        /// Same validate-then-store chain as the first constructor, but the base also records the
        /// source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlForeignKeyReferencesSpecification(SqlKeyword foreign, SqlKeyword key, Option<SqlColumnNameList> columnReference, SqlKeyword references, SqlReferencedTableAndColumns referencedTableAndColumns, Sequence<ISqlColumnDefinitionOption> options, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(foreign, key, references, referencedTableAndColumns, options)? foreign : null, key, columnReference, references, referencedTableAndColumns, options)
		{}

        [ExcludeFromCodeCoverage]
        protected SqlForeignKeyReferencesSpecification(ref LocationInfo locationInfo, SqlKeyword foreign, SqlKeyword key, Option<SqlColumnNameList> columnReference, SqlKeyword references, SqlReferencedTableAndColumns referencedTableAndColumns, Sequence<ISqlColumnDefinitionOption> options) : base(ref locationInfo, references, referencedTableAndColumns, options)
		{
			this.Foreign = foreign;
			this.Key = key;
			this.ColumnReference = columnReference;
		}

        /// <summary>
        /// Lets a subclass decide whether a located node with no members is an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlForeignKeyReferencesSpecification(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {}

        /// <summary>
        /// Builds an error node from raw text atoms; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlForeignKeyReferencesSpecification(Sequence<PlainAtom> text) : base(text)
        {}

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode; passing true flags the node as an error with no
        /// members set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlForeignKeyReferencesSpecification(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {}
        
        [ExcludeFromCodeCoverage]
        protected SqlForeignKeyReferencesSpecification(PlainAtom node) : base(node)
        {}

        [ExcludeFromCodeCoverage]
        protected override int AstType
		{
			get { return SqlConstants.ForeignKeyReferencesSpecification; }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0 to 5 must stay in step with SlotCount and the serializer's write order;
            // the Option and Sequence members fill the slot themselves because they are wrappers
            // rather than single nodes.
            switch (index)
            {
				case 0: return slot.Fill(Foreign);
				case 1: return slot.Fill(Key);
				case 2: return ColumnReference.Fill(ref slot);
				case 3: return slot.Fill(References);
				case 4: return slot.Fill(ReferencedTableAndColumns);
				case 5: return Options.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 6; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlForeignKeyReferencesSpecification, Builder> Factory
        {
            get
            {
                // Created on first access and reused afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }
		#endregion

		#region Copy
		
        /// <summary>
        /// Base-class copy hook: forwarding to Copy means a copy made through
        /// SqlReferencesSpecification keeps this node's Foreign, Key and ColumnReference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlReferencesSpecification CopyReferencesSpecification(
            SqlReferencedTableAndColumns referencedTableAndColumns, 
            Sequence<ISqlColumnDefinitionOption> options, 
            ICopyTrackerTokenSource trackerTokenSource) 
        {

            return this.Copy(referencedTableAndColumns: referencedTableAndColumns, 
                             options: options, 
                             trackerTokenSource: trackerTokenSource);
        }
        
        /// <summary>
        /// Omitted arguments fall back to this node's values. columnReference is a nullable Option,
        /// so null keeps the current list, while a supplied Option, even one without a list,
        /// replaces it. Foreign, Key and References are always reused from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlForeignKeyReferencesSpecification Copy(Option<SqlColumnNameList>? columnReference = null, SqlReferencedTableAndColumns referencedTableAndColumns = null, Sequence<ISqlColumnDefinitionOption> options = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newNode = SqlEmit.Instance.CreateForeignKeyReferencesSpecification(this.Foreign, this.Key, columnReference.HasValue? columnReference.Value: this.ColumnReference, this.References, referencedTableAndColumns ?? this.ReferencedTableAndColumns, options ?? this.Options);
		    // Records the new node as a copy of this one through the given token source.
		    TrackCopy(newNode, trackerTokenSource);

            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
		{
			// Passes every child, keywords included, through the replacer context in slot order
			// and emits a fresh node from the results.
			return SqlEmit.Instance.CreateForeignKeyReferencesSpecification(ctx.Apply(this.Foreign), ctx.Apply(this.Key), ctx.Apply(this.ColumnReference), ctx.Apply(this.References), ctx.Apply(this.ReferencedTableAndColumns), ctx.Apply(this.Options));
        }
		#endregion

		#region Factory

		[ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlForeignKeyReferencesSpecification, Builder>
        {
            protected override SqlForeignKeyReferencesSpecification CreateErrorNode(ref LocationInfo location)
            {
                return new SqlForeignKeyReferencesSpecification(ref location);
            }

            protected override SqlForeignKeyReferencesSpecification CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlForeignKeyReferencesSpecification(text);
            }


            public override Builder CreateBuilder(SqlForeignKeyReferencesSpecification node)
            {
                return new Builder(node);
            }
        }

		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlForeignKeyReferencesSpecification>
		{
			/// <summary>
			/// Returns the fixed uniqueKey constant that ties serialized data to this node type.
			/// </summary>
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(SqlForeignKeyReferencesSpecification node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject: Foreign, Key,
				// ColumnReference, References, ReferencedTableAndColumns, Options.
				ctx.Write(node.Foreign);
				ctx.Write(node.Key);
				node.ColumnReference.Serialize(ctx);
				ctx.Write(node.References);
				ctx.Write(node.ReferencedTableAndColumns);
				node.Options.Serialize(ctx);
			}

			protected override SqlForeignKeyReferencesSpecification CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so each Read takes the value written in
				// the same position; the trailing 0 selects the non-validating constructor.
				return new SqlForeignKeyReferencesSpecification((SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), Option<SqlColumnNameList>.Read(ctx), (SqlKeyword) ctx.Read(), (SqlReferencedTableAndColumns) ctx.Read(), Sequence<ISqlColumnDefinitionOption>.Read(ctx), 0);
			}
		}
		#endregion Factory

        private const long uniqueKey = 639276723486485318L;

		[ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlForeignKeyReferencesSpecification>
		{
			/// <summary>
			/// The builder tracks only the non-keyword members; Foreign, Key and References come
			/// from Origin when copying, or from SqlEmit when building anew.
			/// </summary>
			private Member<SqlColumnNameList> columnReference;
			private Member<SqlReferencedTableAndColumns> referencedTableAndColumns;
			private Sequence<ISqlColumnDefinitionOption> options;
			/// <summary>
			/// Created lazily from options by OptionsBuilder and dropped when Options is
			/// reassigned.
			/// </summary>
			private SequenceBuilder<ISqlColumnDefinitionOption> optionsBuilder;

			public Builder(SqlForeignKeyReferencesSpecification origin = null): base(origin)
			{
				// Seeds columnReference only when the origin actually has a list, so an empty
				// Option leaves the member unset.
				if (origin != null)
				{
					if (origin.ColumnReference.HasValue)
						this.columnReference.Value = origin.ColumnReference.Value;
					this.referencedTableAndColumns.Value = origin.ReferencedTableAndColumns;
					this.options = origin.Options;
				}
			}

			public override int TypeId => SqlConstants.ForeignKeyReferencesSpecification;

			public SqlColumnNameList ColumnReference
			{
				get { return this.columnReference.Value; }
				// Null is accepted here, unlike the ReferencedTableAndColumns setter.
				set { this.columnReference.SetValue(value, this); }
			}
			
			public TBuilder GetColumnReferenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlColumnNameList
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.columnReference);
			}
			
			public SqlColumnNameList.Builder GetColumnReferenceBuilder()
			{
				// Convenience overload that uses the column list's default factory.
				return this.GetColumnReferenceBuilder(SqlColumnNameList.Factory);
			}
			
			public void SetColumnReferenceBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlColumnNameList
			{
				this.columnReference.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlColumnNameList> GetColumnReferenceSlot()
			{
				// The accessor returns the field by reference, so the proxy reads and writes this
				// builder's own member rather than a copy.
				return CreateMemberProxy(this, new MemberAccessor<SqlColumnNameList, Builder>(builder => ref builder.columnReference));
			}
			
			public SqlReferencedTableAndColumns ReferencedTableAndColumns
			{
				get { return this.referencedTableAndColumns.Value; }
				// Rejects null at assignment instead of leaving the failure to BuildImpl.
				set { this.referencedTableAndColumns.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ReferencedTableAndColumns value can't be null."), this); }
			}
			
			public TBuilder GetReferencedTableAndColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlReferencedTableAndColumns
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.referencedTableAndColumns);
			}
			
			public void SetReferencedTableAndColumnsBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlReferencedTableAndColumns
			{
				this.referencedTableAndColumns.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlReferencedTableAndColumns> GetReferencedTableAndColumnsSlot()
			{
				return CreateMemberProxy(this, new MemberAccessor<SqlReferencedTableAndColumns, Builder>(builder => ref builder.referencedTableAndColumns));
			}
			
			public SequenceBuilder<ISqlColumnDefinitionOption> OptionsBuilder
			{
				get
				{
					// Seeded from the current options the first time it is requested.
					if (this.optionsBuilder == null)
						this.optionsBuilder = this.CreateSequenceBuilder(this.options);
					return this.optionsBuilder;
				}
			}
			
			public Sequence<ISqlColumnDefinitionOption> Options 
			{
				get
				{
					return this.options;
				}
				set
				{
					this.options = value;
					this.SetModified();
					// Drops any pending builder, so BuildImpl uses the assigned sequence and not
					// edits made before the assignment.
					this.optionsBuilder = null;
				}
			}


            protected override SqlForeignKeyReferencesSpecification BuildImpl()
			{
				// With an origin the node is copied and keeps its keywords. A nested column-list
				// builder, if one was requested, wins over the plain stored value, and the options
				// builder likewise wins over options.
				if (Origin != null)
					return Origin.Copy(this.columnReference.Builder?.Build() ?? this.columnReference.Value, this.referencedTableAndColumns.GetValue(), this.optionsBuilder?.Build() ?? this.options, this.CopyTrackerToken);
				try
				{					
					return SqlEmit.Instance.ForeignKeyReferencesSpecification(referencedTableAndColumns: this.referencedTableAndColumns.GetValue(), columnReference: this.columnReference.Builder?.Build() ?? this.columnReference.Value, options: this.optionsBuilder?.Build() ?? this.options, comments: this.Comments);
				}
				catch (ArgumentNullException e)
				{
					// Turns SqlEmit's null-argument failure into the builder's missing-member
					// exception.
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
