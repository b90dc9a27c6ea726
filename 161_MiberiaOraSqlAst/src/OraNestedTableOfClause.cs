using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <content>
	/// Node "NestedTableOfClause" class definition.
	///  <code>
	///			NestedTableOfClause:
	///				"NESTED" "TABLE" [nestedTable_column] "OF"
	/// 		;
	///  </code>
	/// </content>
	public class OraNestedTableOfClause 
		: OraCompound
		, IOraAst
		, IAst
	{
		/// <summary>
		/// Node's Nested member field reference.
		/// </summary>
		public readonly  SqlKeyword Nested;
		/// <summary>
		/// Node's Table member field reference.
		/// </summary>
		public readonly  SqlKeyword Table;
		/// <summary>
		/// Node's NestedTableColumn member field reference.
		/// </summary>
		public readonly  SqlName NestedTableColumn;
		/// <summary>
		/// Node's Of member field reference.
		/// </summary>
		public readonly  SqlKeyword Of;
   
		/// <summary>
		/// Node's name constant.
		/// </summary>
		new public const string NodeName = "NestedTableOfClause";

		/// <summary>
		/// Created lazily on first access of Factory; the null check is not synchronized, so two
		/// threads can each create an instance, and either one serves.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Serializer key that identifies this node type in serialized streams; changing it makes
		/// data written earlier unreadable as this node.
		/// </summary>
		private const long uniqueKey = 639276723778963183L;

		#region Basic Constructors
		//
		// This block contains constructors that DO NOT allow member validation.
		// Children must have the same constructor to ensure validation is not allowed
		// through inheritance or containment into other classes.
		//
		// INTERNAL USE ONLY, DO NOT USE TO CREATE FROM OUTSIDE THIS CLASS!!
		//
	
		/// <summary>
		/// Initializes a new instance of the <see cref="OraNestedTableOfClause" /> class.
		/// <br/>
		/// </summary>
		/// <param name="nested">Node's <see cref="Nested" /> member desired value.</param>
		/// <param name="table">Node's <see cref="Table" /> member desired value.</param>
		/// <param name="nestedTableColumn">Node's <see cref="NestedTableColumn" /> member desired value.</param>
		/// <param name="of">Node's <see cref="Of" /> member desired value.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraNestedTableOfClause(SqlKeyword nested, SqlKeyword table, SqlName nestedTableColumn, SqlKeyword of)
			: this(MemberValidation(nested, table, nestedTableColumn, of) ? nested : default(SqlKeyword), table, nestedTableColumn, of, 0 /*filler*/)
		{ /*IMPORTANT - DO NOT ADD ANY CODE HERE! */ }

		/// <summary>
		/// Runs inside the constructor initializer so a null member throws before any field is set,
		/// and no half-built node exists. It names the first null member in order Nested, Table,
		/// NestedTableColumn, Of. It returns true only so it can sit in a conditional expression.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword nested, SqlKeyword table, SqlName nestedTableColumn, SqlKeyword of)
		{
			ArgumentNullException argumentException = nested == null ? new ArgumentNullException("Nested")
				: table == null ? new ArgumentNullException("Table")
				: nestedTableColumn == null ? new ArgumentNullException("NestedTableColumn")
				: of == null ? new ArgumentNullException("Of")
				: null;

			if (argumentException != null)
				throw new ArgumentNullException(argumentException.ParamName, "OraNestedTableOfClause must not contain null members.");

			return true;
		}

		/// <summary>
		/// The int parameter only tells this overload apart from the validating one; it skips
		/// validation, so callers such as the serializer must pass members that are not null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraNestedTableOfClause(SqlKeyword nested, SqlKeyword table, SqlName nestedTableColumn, SqlKeyword of, int __filler) 
			: base(0)
		{
			Nested = nested;
			Table = table;
			NestedTableColumn = nestedTableColumn;
			Of = of;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraNestedTableOfClause(SqlKeyword nested, SqlKeyword table, SqlName nestedTableColumn, SqlKeyword of, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(nested, table, nestedTableColumn, of) ? nested : default(SqlKeyword), table, nestedTableColumn, of)
		{ /*IMPORTANT - DO NOT ADD ANY CODE HERE! */	}

		/// <summary>
		/// Location-bearing overload without validation; the base call marks the node as not being
		/// an error node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraNestedTableOfClause(ref LocationInfo locationInfo, SqlKeyword nested, SqlKeyword table, SqlName nestedTableColumn, SqlKeyword of) 
			: base(ref locationInfo, false /*non error node*/)
		{
			Nested = nested;
			Table = table;
			NestedTableColumn = nestedTableColumn;
			Of = of;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraNestedTableOfClause(ref LocationInfo locationInfo, bool isError) 
			: base(ref locationInfo, isError)
		{ /*IMPORTANT - DO NOT ADD ANY CODE HERE! */	}
		#endregion

		#region Error Node Constructors
		//
		// This block contains constructors used to create error nodes.
		// Children must have the same constructor to ensure validation is not allowed
		// through inheritance or containment into other classes.
		//
		// INTERNAL USE ONLY, DO NOT USE TO CREATE FROM OUTSIDE THIS CLASS!!
		//
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraNestedTableOfClause(Sequence<PlainAtom> text) 
			: base(text)
		{
			/* Do not add any code here */
		}
	
		/// <summary>
		/// Error node made from a location alone; all members stay null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraNestedTableOfClause(ref LocationInfo locationInfo) 
			: base(ref locationInfo, true)
		{
			/* Do not add any code here */
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraNestedTableOfClause(PlainAtom node) : base(node)
		{
			/* Do not add any code here */
		}
		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.NestedTableOfClause;
			}
		}

		/// <summary>
		/// Slot order must match SlotCount, the serializer's write order and the grammar order: 0
		/// Nested, 1 Table, 2 NestedTableColumn, 3 Of. Any other index throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0: return slot.Fill(this.Nested);
			case 1: return slot.Fill(this.Table);
			case 2: return slot.Fill(this.NestedTableColumn);
			case 3: return slot.Fill(this.Of);
			}

			throw new ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraNestedTableOfClause, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// A null nestedTableColumn keeps the current value, so this overload can't clear it; the
		/// keywords are always carried over unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraNestedTableOfClause Copy(SqlName nestedTableColumn = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copiedNode = OraEmit.Instance.CreateNestedTableOfClause(
				Nested,
				Table,
				nestedTableColumn ?? NestedTableColumn,
				Of);
			TrackCopy(copiedNode, trackerTokenSource);
			return copiedNode;
		}

		/// <summary>
		/// Rebuilds through the emitter with each child passed through the replacer; the members
		/// are readonly, so the node is never mutated.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateNestedTableOfClause(
				ctx.Apply(Nested),
				ctx.Apply(Table),
				ctx.Apply(NestedTableColumn),
				ctx.Apply(Of));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		new
		private class NodeFactory : Factory<OraNestedTableOfClause, Builder>
		{
			protected override OraNestedTableOfClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraNestedTableOfClause(ref location);
			}

			protected override OraNestedTableOfClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraNestedTableOfClause(text);
			}

			public override Builder CreateBuilder(OraNestedTableOfClause node)
			{
				return new Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		new
		internal class Serializer : CompoundSerializer<OraNestedTableOfClause>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(OraNestedTableOfClause node, SerializerContext ctx)
			{
				// Write order must match the Read order in CreateObject, which relies on C#
				// evaluating arguments left to right.
				ctx.Write<SqlKeyword>(node.Nested);
				ctx.Write<SqlKeyword>(node.Table);
				ctx.Write<SqlName>(node.NestedTableColumn);
				ctx.Write<SqlKeyword>(node.Of);
			}

			protected override OraNestedTableOfClause CreateObject(SerializerContext ctx)
			{
				// Uses the non-validating constructor, so a stream that holds nulls gives a node
				// with null members and no exception.
				return new OraNestedTableOfClause((SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(),(SqlName)ctx.Read(),(SqlKeyword)ctx.Read(),0);
			}
		}
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		new
		public class Builder : CompoundBuilder<OraNestedTableOfClause>
		{
			/// <summary>
			/// Only NestedTableColumn is settable; the keywords come from the emitter or from the
			/// origin node.
			/// </summary>
			private Member<SqlName> nestedTableColumn;
		
			public Builder(OraNestedTableOfClause origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// Seeds the member from the origin so that a build with no changes copies the
					// original.
					this.nestedTableColumn.Value = origin.NestedTableColumn;
				}
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.NestedTableOfClause;
				}
			}

			public SqlName NestedTableColumn
			{
				get
				{
					return this.nestedTableColumn.Value;
				}
				set
				{
					// Null is rejected here; a missing member comes up only when Build finds it
					// unset.
					this.nestedTableColumn.SetValue(value ?? throw new ArgumentNullException(nameof(value), "NestedTableColumn value can't be null."), this);
				}
			}
			/// <summary>
			/// Creates an instance of the TBuilder builder to handle member NestedTableColumn, associates the instance
			/// with this instance and returns it.
			/// This builder will generate the AST node at any time, even after Build() is invoked, 
			/// all subsequent calls to SetNestedTableColumnBuilder or GetNestedTableColumnBuilder will replace the builder and again reuse it. 
			/// You are unable to set directly the member to a certain AST value nor an error, when it has a builder associated.  
			/// </summary>
			public TBuilder GetNestedTableColumnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.nestedTableColumn);
			}

			/// <summary>
			/// Sets the NestedTableColumn member builder, enabling the use of its own options. Unable to set directly the member to a certain AST value nor an error, when it has a builder associated.  
			/// </summary>
			public void SetNestedTableColumnBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				this.nestedTableColumn.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlName> GetNestedTableColumnSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.nestedTableColumn);
			}

			/// <summary>
			/// With an origin, the build copies it and keeps copy tracking. Without one, the
			/// emitter builds the node, and a null member from validation becomes the builder's
			/// missing-member exception.
			/// </summary>
			protected override OraNestedTableOfClause BuildImpl()
			{
				if (Origin != null) // no member inspection here, as if some member has an error, Origin will never be != null.
				{
					return Origin.Copy(
						nestedTableColumn.GetValue(),
						CopyTrackerToken
					);
				}
				try
				{
					return OraEmit.Instance.NestedTableOfClause(
						nestedTableColumn.GetValue(),
						Comments
					);
				}
				catch (ArgumentNullException argumentException)
				{
					throw GetMissingMemberException(argumentException);
				}
			}
		}
	}
}
