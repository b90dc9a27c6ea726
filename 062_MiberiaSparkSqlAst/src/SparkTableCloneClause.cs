/*
 * Defines an immutable syntax-tree node for a table clone clause, with three children: an optional
 * shallow/deep keyword, a required CLONE keyword and a required source table name. Public
 * constructors check that the two required members are not null. Protected constructors store the
 * members without checks and are used by deserialization. The node shows its children through
 * numbered slots, writes them to a stream and reads them back in a fixed order. It is rebuilt
 * through Copy, Replace or the nested Builder, which copies an existing node or makes a new one
 * through SparkEmit.
 */
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Spark.Sql.Ast 
{
	/// <summary>Implementation of a SparkTableCloneClause AST Node</summary>                        
	[Miberia.Assessment.AssessmentMode.Attributes.
		GrammarElement("CLONE TABLE")]
	[Miberia.Assessment.AssessmentMode.Attributes.
		Category("DDL Content", true, false)]
	public class SparkTableCloneClause : SparkCompound, ISqlTableContentsSource, ISqlTableCreationAlternative
	{
		/// <summary>Gets the SqlName of the SourceTable</summary>
		public SqlName GetSourceTable()
		{
			return SourceTable;
		}
		
		/// <summary>Node name</summary>
		public const string NodeName = "TableCloneClause";

		/// <summary>Field member</summary>
		public readonly Zenletia.Common.AST.Option<SparkShallowDeepKeyword> CloneType;
		/// <summary>Field member</summary>
		public readonly SqlKeyword Clone;
		/// <summary>Field member</summary>
		public readonly SqlName SourceTable;
		/// <summary>Factory instance</summary>
		private static NodeFactory factory;
		/// <summary>Serialization key</summary>
		private const long uniqueKey = 639276723765228309L;

		/// <summary>MemberValidation</summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword clone, SqlName sourceTable)
		{
			// Only the first null member is reported, with Clone checked before SourceTable; if
			// both are null, the exception names "Clone".
			string parameterName = clone == null ? "Clone" : sourceTable == null ? "SourceTable" : null;
			if (parameterName != null)
			    throw new ArgumentNullException(parameterName, "SparkTableCloneClause must not contain null members.");
			// Returning true lets a constructor initializer call this check inline, since the call
			// either throws or yields true.
			return true;
		}
		
		/// <summary>Constructor</summary>
		[ExcludeFromCodeCoverage]
		internal SparkTableCloneClause(Zenletia.Common.AST.Option<SparkShallowDeepKeyword> cloneType, SqlKeyword clone, SqlName sourceTable) : this(MemberValidation(clone, sourceTable) ? cloneType : default, clone, sourceTable, 0) { }

		/// <summary>
		/// Validation runs inside the argument list, so it happens before the delegated constructor
		/// stores anything; cloneType passes through unchanged because the check never returns
		/// false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkTableCloneClause(Zenletia.Common.AST.Option<SparkShallowDeepKeyword> cloneType, SqlKeyword clone, SqlName sourceTable, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(clone, sourceTable) ? cloneType : default, clone, sourceTable) { }

		/// <summary>
		/// The unused int parameter only separates this unchecked overload from the validating
		/// internal one with the same first three parameters; it passes 0 to the base and no
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkTableCloneClause(
			Zenletia.Common.AST.Option<SparkShallowDeepKeyword> cloneType,
			SqlKeyword clone,
			SqlName sourceTable,
		    int __filler) : base(0)
		{		
CloneType = cloneType;
Clone = clone;
SourceTable = sourceTable;
		}
		/// <summary>Constructor</summary>
		[ExcludeFromCodeCoverage]
		protected SparkTableCloneClause(ref LocationInfo locationInfo,
			Zenletia.Common.AST.Option<SparkShallowDeepKeyword> cloneType,
			SqlKeyword clone,
			SqlName sourceTable) : base(ref locationInfo, false)
		{		
CloneType = cloneType;
Clone = clone;
SourceTable = sourceTable;
		}
		/// <summary>Error constructor</summary>
		[ExcludeFromCodeCoverage]
		protected SparkTableCloneClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		/// <summary>Text constructor</summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkTableCloneClause(Sequence<PlainAtom> text) : base(text)
		{
		}
		/// <summary>Error constructor</summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkTableCloneClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		/// <summary>Representative constructor</summary>
		[ExcludeFromCodeCoverage]
		protected SparkTableCloneClause(PlainAtom node) : base(node)
		{
		}
		
		/// <summary>Concrete type of the Node</summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SparkConstants.TableCloneClause; }
		}
		/// <summary>Children count</summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			// Must agree with GetSlot, which answers indices 0 to 2.
			get { return 3; }
		}
		/// <summary>Gets a member by its index</summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				// The optional member fills the slot through its own Fill method; the two required
				// members go through slot.Fill.
				case 0: return CloneType.Fill(ref slot);
				case 1: return slot.Fill(Clone);
				case 2: return slot.Fill(SourceTable);
			}
			// Any index outside 0–2, negative ones included, ends here.
			throw new ArgumentException("Index out of bounds");
		}
		
		/// <summary>Public factory access</summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<SparkTableCloneClause, Builder> Factory
		{
			get 
			{
 				// The factory is created on first access and then reused from the static field.
 				return factory ?? (factory = new NodeFactory()); 
			}
		}
		
		/// <summary>Copy method</summary>
		[ExcludeFromCodeCoverage]
		public SparkTableCloneClause Copy(
			Zenletia.Common.AST.Option<SparkShallowDeepKeyword>? cloneType = default(Zenletia.Common.AST.Option<SparkShallowDeepKeyword>?),
			SqlName sourceTable = null,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current child. Clone is always taken from this node
			// because Copy cannot change it, so Copy(sourceTable: t) keeps the existing CloneType
			// and Clone and swaps only the table name.
			SparkTableCloneClause node = SparkEmit.Instance.CreateTableCloneClause(
				cloneType == null ? CloneType : cloneType.Value,
				Clone,
				sourceTable ?? SourceTable);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		
		/// <summary>Replace child method</summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Each child is passed through the replacer context in slot order, and a new node is
			// built from the results.
			return SparkEmit.Instance.CreateTableCloneClause(
				ctx.Apply(CloneType),
				ctx.Apply(Clone),
				ctx.Apply(SourceTable));
		}

		/// <summary>Node factory</summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SparkTableCloneClause, Builder> 
		{
			protected override SparkTableCloneClause CreateErrorNode(ref LocationInfo location) 
			{
				return new SparkTableCloneClause(ref location);
			}
			protected override SparkTableCloneClause CreateErrorNode(Sequence<PlainAtom> text) 
			{
				return new SparkTableCloneClause(text);
			}
			public override Builder CreateBuilder(SparkTableCloneClause node) 
			{
				return new Builder(node);
			}
		}

		/// <summary>Serializer</summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkTableCloneClause>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(SparkTableCloneClause node, SerializerContext ctx)
			{
				// The write order is CloneType, Clone, SourceTable, and CreateObject reads the
				// children back in exactly this order.
				node.CloneType.Serialize(ctx);
				ctx.Write(node.Clone);
				ctx.Write(node.SourceTable);
			}
			protected override SparkTableCloneClause CreateObject(SerializerContext ctx) 
			{
				// Uses the filler constructor, so a read node skips MemberValidation and gets no
				// location information.
				return new SparkTableCloneClause(Zenletia.Common.AST.Option<SparkShallowDeepKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}

		/// <summary>Builder type</summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkTableCloneClause> 
		{
			public override int TypeId
			{
				get { return SparkConstants.TableCloneClause; }
			}
			
			/// <summary>
			/// CloneType is copied only when the origin has one, so the builder field stays null
			/// when the keyword is absent. Clone is not held by the builder and reaches a result
			/// only through Origin.Copy.
			/// </summary>
			public Builder(SparkTableCloneClause origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.CloneType.HasValue)
					{
				    	cloneType = origin.CloneType.Value;
					}
					sourceTable.Value = origin.SourceTable;
				}
			}
			
			private SparkShallowDeepKeyword cloneType;

			public SparkShallowDeepKeyword CloneType
			{
				get { return cloneType; }
				// Unlike SourceTable, this setter accepts null.
				set	{ cloneType = value; SetModified(); }
			}
			
			private Member<SqlName> sourceTable;

			public SqlName SourceTable
			{
				get { return sourceTable.Value; }
				// A null table name is rejected when assigned, not later at build time.
				set	{ sourceTable.SetValue(value ?? throw new ArgumentNullException("value", "SourceTable value can't be null."), this); }
			}

			/// <summary>Generic getter of member builder</summary>
			public TBuilder GetSourceTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref sourceTable);
			}

			/// <summary>Builder setter of member</summary>
			public void SetSourceTableBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				sourceTable.SetBuilder(builder, this);
			}

			/// <summary>Gets a Member Proxy for this slot</summary>
			public MemberProxy<SqlName> GetSourceTableSlot()
			{
				return CreateMemberProxy(this, x => ref x.sourceTable);
			}
			
			protected override SparkTableCloneClause BuildImpl()
			{
				// With an origin, the build goes through Copy, so the origin's Clone keyword and
				// copy tracking are kept. Without one, the node is made from the builder's table,
				// clone type and Comments.
				if (Origin != null)
				{
					return Origin.Copy(
			        	cloneType: cloneType,
						sourceTable: sourceTable.GetValue(),
						trackerTokenSource:CopyTrackerToken);
				}
				else
				{
					try 
					{
					return SparkEmit.Instance.TableCloneClause(
			        	sourceTable: sourceTable.GetValue(),
						cloneType: cloneType,
						comments: Comments);
					}
					catch (ArgumentNullException e) 
					{
						// A null required member from the factory becomes the builder's
						// missing-member exception instead of a bare ArgumentNullException.
						throw GetMissingMemberException(e);
					}
				}
			}
		}

	}
}
