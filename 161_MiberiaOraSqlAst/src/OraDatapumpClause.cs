/*
 * Holds a parsed datapump clause as a read-only syntax-tree node with four children: two keywords,
 * a table keyword and a table name. The internal constructors reject any null child, while the
 * protected and serializer paths store children without checking. GetSlot exposes the children by
 * position 0 to 3, and the Serializer writes and reads them in that same order so a round trip
 * rebuilds an equal node. Copy, Replace and Builder create new nodes through OraEmit, and only
 * TableName can be swapped.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class OraDatapumpClause : OraCompound, IOraOpaqueFormat, IOraCompound, ISqlCompound, ICompound, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable, Miberia.AnsiSql.AST.ISql
	{
		public readonly OraKeyword Datapump;
		public readonly OraKeyword Internal;
		public readonly Miberia.AnsiSql.AST.SqlKeyword Table;
		public readonly Miberia.AnsiSql.AST.SqlName TableName;
		
		public const string NodeName = "DatapumpClause";
		
		/// <summary>
		/// The check runs inside the this(...) argument list because a constructor initializer runs
		/// before any body. MemberValidation either throws or returns true, so datapump is passed
		/// on unchanged. The trailing 0 picks the non-validating overload.
		/// </summary>
		internal OraDatapumpClause(OraKeyword datapump, OraKeyword @internal, Miberia.AnsiSql.AST.SqlKeyword table, Miberia.AnsiSql.AST.SqlName tableName) : this((MemberValidation(datapump, @internal, table, tableName) ? datapump : null), @internal, table, tableName, 0)
		{
		}
		private static bool MemberValidation(OraKeyword datapump, OraKeyword @internal, Miberia.AnsiSql.AST.SqlKeyword table, Miberia.AnsiSql.AST.SqlName tableName)
		{
			// Only the first null in declaration order is named. If datapump is set but both
			// internal and table are null, the exception names "Internal".
			var name = ((datapump == null) ? "Datapump" : ((@internal == null) ? "Internal" : ((table == null) ? "Table" : ((tableName == null) ? "TableName" : null))));
			if (name != null) throw new ArgumentNullException(name, "OraDatapumpClause must not contain null members.");
			return true;
		}
		/// <summary>
		/// __filler only keeps this signature apart from the validating one. Nothing is checked
		/// here, so Serializer.CreateObject stores whatever it reads.
		/// </summary>
		protected OraDatapumpClause(OraKeyword datapump, OraKeyword @internal, Miberia.AnsiSql.AST.SqlKeyword table, Miberia.AnsiSql.AST.SqlName tableName, int __filler) : base(0)
		{
			this.Datapump = datapump;
			this.Internal = @internal;
			this.Table = table;
			this.TableName = tableName;
		}
		
		internal OraDatapumpClause(OraKeyword datapump, OraKeyword @internal, Miberia.AnsiSql.AST.SqlKeyword table, Miberia.AnsiSql.AST.SqlName tableName, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(datapump, @internal, table, tableName) ? datapump : null), @internal, table, tableName)
		{
		}
		/// <summary>
		/// Same as the filler overload, but it also records source location and tells the base
		/// class the node is not an error.
		/// </summary>
		protected OraDatapumpClause(ref LocationInfo locationInfo, OraKeyword datapump, OraKeyword @internal, Miberia.AnsiSql.AST.SqlKeyword table, Miberia.AnsiSql.AST.SqlName tableName) : base(ref locationInfo, false)
		{
			this.Datapump = datapump;
			this.Internal = @internal;
			this.Table = table;
			this.TableName = tableName;
		}
		
		protected OraDatapumpClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		protected internal OraDatapumpClause(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		/// <summary>
		/// Error node at a location: the base gets isError true and all four children stay null.
		/// NodeFactory.CreateErrorNode(ref LocationInfo) calls this.
		/// </summary>
		protected internal OraDatapumpClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		protected OraDatapumpClause(PlainAtom node) : base(node)
		{
		}
		
		protected override int AstType => OraConstants.DatapumpClause;
		
		/// <summary>
		/// Index order must match SlotCount and the Serializer order. Any index outside 0 to 3
		/// throws ArgumentException.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Datapump);
				case 1: return slot.Fill(Internal);
				case 2: return slot.Fill(Table);
				case 3: return slot.Fill(TableName);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		protected override int SlotCount => 4;
		
		public static Factory<OraDatapumpClause, Builder> Factory
		{
			get
			{
				// The factory is created on first access and then reused.
				return factory ?? (factory = new NodeFactory());
			}
		}
		private static NodeFactory factory;
		
		private class NodeFactory : Factory<OraDatapumpClause, Builder>
		{
			protected override OraDatapumpClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraDatapumpClause(ref location);
			}
			
			protected override OraDatapumpClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraDatapumpClause(text);
			}
			
			public override Builder CreateBuilder(OraDatapumpClause node)
			{
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// Returned as Serializer.Key for this node type. The debug clause file uses a different
		/// value.
		/// </summary>
		private const long uniqueKey = 639276723778559031L;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraDatapumpClause>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraDatapumpClause node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Datapump);
				ctx.Write(node.Internal);
				ctx.Write(node.Table);
				ctx.Write(node.TableName);
			}
			
			protected override OraDatapumpClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the four Read calls take values in the
				// order WriteChildren wrote them.
				return new OraDatapumpClause((OraKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlName)ctx.Read(), 0);
			}
			
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraDatapumpClause Copy(Miberia.AnsiSql.AST.SqlName tableName = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only the table name can be replaced; the three keywords are shared with this node. A
			// null argument keeps the current TableName, so Copy() with no arguments gives a
			// duplicate.
			var copy = OraEmit.Instance.CreateDatapumpClause(this.Datapump, this.Internal, this.Table, (tableName ?? this.TableName));
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Every child goes through ctx.Apply before OraEmit builds the replacement node.
			return OraEmit.Instance.CreateDatapumpClause(ctx.Apply(this.Datapump), ctx.Apply(this.Internal), ctx.Apply(this.Table), ctx.Apply(this.TableName));
		}
		public class Builder : CompoundBuilder<OraDatapumpClause>
		{
			/// <summary>
			/// TableName is the builder's only editable member. The keywords come from the origin
			/// node or from OraEmit.
			/// </summary>
			private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> tableName;

			public Builder(OraDatapumpClause origin = null) : base(origin)
			{
				// Seeds the builder from the origin so that a build with no edits copies the
				// origin's table name.
				if (origin != null) this.tableName.Value = origin.TableName;
			}
			
			public override int TypeId => OraConstants.DatapumpClause;
			
			public Miberia.AnsiSql.AST.SqlName TableName
			{
				get
				{
					return this.tableName.Value;
				}
				set
				{
					// Null is rejected here, before SetValue, and the builder passes itself to
					// SetValue.
					this.tableName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableName value can't be null."), this);
				}
			}
			public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder) this).GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref tableName);
			}

			public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
			{
				tableName.SetBuilder(builder, this);
			}

			public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetTableNameSlot()
			{
				return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, builder => ref builder.tableName);
			}
			
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override OraDatapumpClause BuildImpl()
			{
				// When there is an origin, Copy keeps its keywords and passes CopyTrackerToken
				// along. Otherwise OraEmit builds a new node from the table name and comments
				// alone.
				if (Origin != null) return Origin.Copy(this.tableName.GetValue(), CopyTrackerToken);
				try
				{
					return OraEmit.Instance.DatapumpClause(this.tableName.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException from OraEmit is turned into the builder's
					// missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
