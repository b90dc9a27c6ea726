/*
 * Models a Spark SQL insert statement body as an immutable syntax-tree node with four ordered
 * children: the Overwrite keyword, a target table name, the Table keyword and a source table name.
 * The internal constructors check that no child is null, then delegate to protected constructors
 * that store the children. Other protected constructors build error nodes from a location or raw
 * text for Factory1132. The tree framework reads the children through GetSlot and SlotCount, and
 * Replace and Copy rebuild the node through SparkEmit. The Builder edits only the two names, and
 * the Serializer writes and reads the four children in slot order.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	[GrammarElement("OVERWRITE"), Category("DDL Content")]
	public class SparkInsertStatementBody : SqlInsertStatementBody
	{
		/// <summary>
		/// Children in slot order 0 to 3; the validating constructors guarantee none is null, but
		/// the error-node constructors leave all four unset, so they are null there.
		/// </summary>
		public readonly SqlKeyword Overwrite;
		public readonly SqlName NameTargetTable;
		public readonly SqlKeyword Table;
		public readonly SqlName NameSourceTable;
		
		public const string NodeName = "InsertStatementBody";
		/// <summary>
		/// Every constructor discards a read of this field, which runs this class's static
		/// initializer, and with it the read of SparkLanguageServices.InitToken, before the node is
		/// built.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = SparkLanguageServices.InitToken;
		
		/// <summary>
		/// MemberValidation runs in the constructor initializer, so a null child throws before the
		/// storing constructor executes. It either throws or returns true, so the ternary always
		/// passes overwrite through unchanged; the trailing 0 only selects the protected overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SparkInsertStatementBody(SqlKeyword overwrite, SqlName nameTargetTable, SqlKeyword table, SqlName nameSourceTable) : this(MemberValidation(overwrite, nameTargetTable, table, nameSourceTable) ? overwrite : null, nameTargetTable, table, nameSourceTable, 0)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword overwrite, SqlName nameTargetTable, SqlKeyword table, SqlName nameSourceTable)
		{
			// Checks children in declaration order and reports only the first null one; e.g. with
			// Table and NameSourceTable both null, the exception names "Table".
			string arg = overwrite == null ? "Overwrite" : nameTargetTable == null ? "NameTargetTable" : table == null ? "Table" : nameSourceTable == null ? "NameSourceTable" : null;
			if (arg != null)
			{
				throw new System.ArgumentNullException(arg, "SparkInsertStatementBody must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// Stores the children without checking them; Serializer.CreateObject calls this overload,
		/// so deserialized nodes bypass MemberValidation.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SparkInsertStatementBody(SqlKeyword overwrite, SqlName nameTargetTable, SqlKeyword table, SqlName nameSourceTable, int __filler) : base(0)
		{
			_ = InitToken;
			
			this.Overwrite = overwrite;
			this.NameTargetTable = nameTargetTable;
			this.Table = table;
			this.NameSourceTable = nameSourceTable;
		}
		
		/// <summary>
		/// Same null check as the location-free overload, then stores the children with a source
		/// location and tells the base this is not an error node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SparkInsertStatementBody(SqlKeyword overwrite, SqlName nameTargetTable, SqlKeyword table, SqlName nameSourceTable, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(overwrite, nameTargetTable, table, nameSourceTable) ? overwrite : null, nameTargetTable, table, nameSourceTable)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SparkInsertStatementBody(ref LocationInfo locationInfo, SqlKeyword overwrite, SqlName nameTargetTable, SqlKeyword table, SqlName nameSourceTable) : base(ref locationInfo, false)
		{
			_ = InitToken;
			
			this.Overwrite = overwrite;
			this.NameTargetTable = nameTargetTable;
			this.Table = table;
			this.NameSourceTable = nameSourceTable;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SparkInsertStatementBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		
		/// <summary>
		/// Error node built from raw text; Factory1132 uses it for CreateErrorNode.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SparkInsertStatementBody(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}
		
		/// <summary>
		/// Error node at a location: the base receives isError true and no child is assigned.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SparkInsertStatementBody(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SparkInsertStatementBody(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SparkConstants.InsertStatementBody;
			}
		}
		
		/// <summary>
		/// Maps slot indexes to children in field order, the same order the Serializer writes them;
		/// any index outside 0 to 3 throws, so SlotCount has to match the number of cases.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
				return slot.Fill(this.Overwrite);
				case 1:
				return slot.Fill(this.NameTargetTable);
				case 2:
				return slot.Fill(this.Table);
				case 3:
				return slot.Fill(this.NameSourceTable);
			}
			throw new System.ArgumentException("Index out of bounds");
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}
		
		/// <summary>
		/// Stays null until Factory is first read, then holds the Factory1132 instance for later
		/// calls.
		/// </summary>
		private static Factory<SparkInsertStatementBody, Builder> factory;
		/// <summary>
        /// Returns the Factory object for SparkInsertStatementBody and its Builder.
        /// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SparkInsertStatementBody, Builder> Factory
		{
			get
			{
				return SparkInsertStatementBody.factory ?? (SparkInsertStatementBody.factory = new Factory1132());
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class Factory1132 : Factory<SparkInsertStatementBody, Builder>
		{
			protected override SparkInsertStatementBody CreateErrorNode(ref LocationInfo location)
            {
				return new SparkInsertStatementBody(ref location);
			}
			
			protected override SparkInsertStatementBody CreateErrorNode(Sequence<PlainAtom> text)
            {
				return new SparkInsertStatementBody(text);
			}
			
			public override SparkInsertStatementBody.Builder CreateBuilder(SparkInsertStatementBody node)
			{
				return new SparkInsertStatementBody.Builder(node);
			}
		}
		
		/// <summary>
        /// Makes a copy of the object.
        /// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SparkInsertStatementBody Copy(SqlName nameTargetTable = null, SqlName nameSourceTable = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A name left null falls back to this node's own, so null cannot clear a child; both
			// keywords are always taken from this node.
			SparkInsertStatementBody __copy = SparkEmit.Instance.CreateInsertStatementBody(this.Overwrite, nameTargetTable ?? this.NameTargetTable, this.Table, nameSourceTable ?? this.NameSourceTable);
			this.TrackCopy(__copy, trackerTokenSource);
			return __copy;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node with each child passed through the replacer context, in slot
			// order.
			return SparkEmit.Instance.CreateInsertStatementBody(ctx.Apply(this.Overwrite), ctx.Apply(this.NameTargetTable), ctx.Apply(this.Table), ctx.Apply(this.NameSourceTable));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return SparkLanguageServices.Instance;
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkInsertStatementBody>
		{
			/// <summary>
			/// Seeds only the two names from origin; the keywords are not held by the builder, and
			/// BuildImpl keeps them by copying Origin.
			/// </summary>
			public Builder(SparkInsertStatementBody origin = null) : base(origin)
			{
				if(origin != null)
				{
					this.nameTargetTable.Value = origin.NameTargetTable;
					this.nameSourceTable.Value = origin.NameSourceTable;
				}
			}

			public override int TypeId
			{
				get
				{
					return SparkConstants.InsertStatementBody;
				}
			}

			private Member<SqlName> nameTargetTable;

			/// <summary>
			/// The value of the 'NameTargetTable' child.
			/// </summary>
			public SqlName NameTargetTable
			{
				get
				{
					return this.nameTargetTable.Value;
				}
				set
				{
					// Null is refused here; separately, BuildImpl turns any ArgumentNullException
					// from the emitter into a missing-member error.
					this.nameTargetTable.SetValue(value ?? throw new System.ArgumentNullException("value", "NameTargetTable value can't be null."), this);
				}
			}

			/// <summary>
			/// Hands out a nested builder for the target name, made from the given factory and
			/// bound to the nameTargetTable member by reference.
			/// </summary>
			public TBuilder GetNameTargetTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.nameTargetTable);
			}

			public void SetNameTargetTableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				this.nameTargetTable.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetNameTargetTableSlot()
			{
				// The lambda returns the member by reference, so the proxy reads and writes this
				// builder's own nameTargetTable field.
				return CreateMemberProxy(this, (builder) => ref builder.nameTargetTable);
			}
			
			private Member<SqlName> nameSourceTable;

			/// <summary>
			/// The value of the 'NameSourceTable' child.
			/// </summary>
			public SqlName NameSourceTable
			{
				get
				{
					return this.nameSourceTable.Value;
				}
				set
				{
					this.nameSourceTable.SetValue(value ?? throw new System.ArgumentNullException("value", "NameSourceTable value can't be null."), this);
				}
			}

			public TBuilder GetNameSourceTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.nameSourceTable);
			}

			public void SetNameSourceTableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				this.nameSourceTable.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetNameSourceTableSlot()
			{
				return CreateMemberProxy(this, (builder) => ref builder.nameSourceTable);
			}
			
			/// <summary>
			/// With an origin, builds by copying it, which keeps the original keywords and passes
			/// the builder's copy tracker token. Without one, the emitter creates a new node from
			/// the two names and the builder's comments.
			/// </summary>
			protected override SparkInsertStatementBody BuildImpl()
			{
				if((object)this.Origin != null)
				{
					return this.Origin.Copy(this.nameTargetTable.GetValue(), this.nameSourceTable.GetValue(), this.CopyTrackerToken);
				}
				try
				{
        			return SparkEmit.Instance.InsertStatementBody(
        			this.nameTargetTable.GetValue(), 
        			this.nameSourceTable.GetValue(), 
        			this.Comments);
				}
				catch(System.ArgumentNullException exc)
				{
					throw this.GetMissingMemberException(exc);
				}
			}
		}

		/// <summary>
		/// Exported as ISerializerDelegate so it can be discovered through composition; Key
		/// identifies it among the exported serializers.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkInsertStatementBody>
		{
			private const long uniqueKey = 638369586089860850L;
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(SparkInsertStatementBody node, SerializerContext ctx)
			{
				ctx.Write(node.Overwrite);
				ctx.Write(node.NameTargetTable);
				ctx.Write(node.Table);
				ctx.Write(node.NameSourceTable);
			}

			/// <summary>
			/// Reads the four children in the order WriteChildren wrote them and calls the
			/// non-validating constructor, so the two methods have to keep the same order.
			/// </summary>
			protected override SparkInsertStatementBody CreateObject(SerializerContext ctx)
			{
				return new SparkInsertStatementBody((SqlKeyword)ctx.Read(),
					(SqlName)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlName)ctx.Read(), 0);
			}
		}
	}
	
}
