/*
 * Immutable syntax-tree node for a COMPUTE STATS statement. It holds two keyword tokens, a
 * required table name, and two optional children: a column name list and a table sample clause.
 * Nodes come from the validating constructors, from HvEmit (through Copy, Replace and the
 * Builder), or from the serializer, which must read children in the same order it writes them.
 * GetSlot exposes the five children by fixed index, and SlotCount must agree with it. The nested
 * Builder holds only the name and the two optional children, and either copies an origin node or
 * asks HvEmit for a new one.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Hv.Sql.Ast
{
	[Category("Statement", true, false)]
	[GrammarElement("COMPUTE STATS", true, false)]
	public class HvComputeStats : HvCompound, Miberia.AnsiSql.AST.ISqlQuery, Miberia.AnsiSql.AST.ISqlDml, Miberia.AnsiSql.AST.ISqlTopLevelStatement
	{
		public const string NodeName = "ComputeStats";
		/// <summary>
		/// Returned by Serializer.Key, which is the only use of this value shown here.
		/// </summary>
		private const long uniqueKey = 639276723729517158L;

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<HvComputeStats, HvComputeStats.Builder> Factory
		{
			get
			{
				// The factory is created on first access and stored in the static field, so later
				// reads return that same NodeFactory instance.
				return HvComputeStats.factory ?? (HvComputeStats.factory = new HvComputeStats.NodeFactory());
			}
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				// Returns the same HvConstants value as Builder.TypeId, so a node and its builder
				// report the same type id.
				return HvConstants.ComputeStats;
			}
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public HvComputeStats Copy(Miberia.AnsiSql.AST.SqlName name = null, global::System.Nullable<Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlColumnNameList>> columnNameList = default, global::System.Nullable<Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlTableSampleClause>> tableSampleClause = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Each argument left unset keeps this node's value. The keywords are always carried
			// over, and Name falls back through ?? so it cannot be cleared. The optional children
			// use Nullable<Option<...>>: null means "keep mine", while a supplied Option replaces
			// the child even when it has no value. For example, Copy(tableSampleClause: an Option
			// without a value) drops the sample clause.
			global::Miberia.Hv.Sql.Ast.HvComputeStats node = global::Miberia.Hv.Sql.Ast.HvEmit.Instance.CreateComputeStats(this.Compute, this.Stats, name ?? this.Name, columnNameList.HasValue ? columnNameList.Value : this.ColumnNameList, tableSampleClause.HasValue ? tableSampleClause.Value : this.TableSampleClause);
			// Records the new node as a copy of this one, using the token source the caller passed
			// in.
			this.TrackCopy(node, trackerTokenSource);
			return node;
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Every child, including the two Option members, goes through ctx.Apply with its
			// declared type, and a fresh node is emitted from the results, so this node itself is
			// left unchanged.
			return global::Miberia.Hv.Sql.Ast.HvEmit.Instance.CreateComputeStats(ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword>(this.Compute), ctx.Apply<global::Miberia.Hv.Sql.Ast.HvKeyword>(this.Stats), ctx.Apply<global::Miberia.AnsiSql.AST.SqlName>(this.Name), ctx.Apply<global::Miberia.AnsiSql.AST.SqlColumnNameList>(this.ColumnNameList), ctx.Apply<global::Miberia.AnsiSql.AST.SqlTableSampleClause>(this.TableSampleClause));
		}

		// Supporting classes
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<HvComputeStats, HvComputeStats.Builder>
		{
			protected override HvComputeStats CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				// Location-only error node: it calls the constructor that passes isError true to
				// the base and leaves all child fields at their defaults.
				return new HvComputeStats(ref location);
			}
			
			protected override HvComputeStats CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				// Error node built from raw text atoms, used when the input could not be parsed
				// into the structured members.
				return new HvComputeStats(text);
			}
			
			public override HvComputeStats.Builder CreateBuilder(HvComputeStats node)
			{
				// Wraps an existing node as the builder's origin, so building later goes through
				// Copy.
				return new HvComputeStats.Builder(node);
			}
		}
		
		/// <summary>
		/// The MEF Export makes this class discoverable through composition as an
		/// ISerializerDelegate.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<HvComputeStats>
		{
			public override long Key
			{
				get
				{
					return HvComputeStats.uniqueKey;
				}
			}
			
			protected override void WriteChildren(HvComputeStats node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Write order is Compute, Stats, Name, then the two Options. CreateObject reads in
				// exactly this order, so changing one without the other misaligns every later
				// child.
				ctx.Write<global::Miberia.AnsiSql.AST.SqlKeyword>(node.Compute);
				ctx.Write<global::Miberia.Hv.Sql.Ast.HvKeyword>(node.Stats);
				ctx.Write<global::Miberia.AnsiSql.AST.SqlName>(node.Name);
				// The Options serialize themselves, which lets Option.Read in CreateObject restore
				// them whether or not they hold a value.
				node.ColumnNameList.Serialize(ctx);
				node.TableSampleClause.Serialize(ctx);
			}
			
			protected override HvComputeStats CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Uses the six-argument protected constructor. The trailing 0 only selects that
				// overload, and the constructor assigns fields directly without calling
				// MemberValidation.
				return new HvComputeStats((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.Hv.Sql.Ast.HvKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlName)ctx.Read(), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlColumnNameList>.Read(ctx), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlTableSampleClause>.Read(ctx), 0);
			}
		}

		// Built-in members

		public readonly Miberia.AnsiSql.AST.SqlKeyword Compute;
		/// <summary>
		/// Compute, Stats and Name are non-null whenever the node is built through the validating
		/// internal constructors.
		/// </summary>
		public readonly Miberia.Hv.Sql.Ast.HvKeyword Stats;
		public readonly Miberia.AnsiSql.AST.SqlName Name;
		/// <summary>
		/// Option wrappers: an absent column list or sample clause is an Option without a value
		/// rather than a null field.
		/// </summary>
		public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlColumnNameList> ColumnNameList;
		public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlTableSampleClause> TableSampleClause;
		/// <summary>
		/// Cache behind the Factory property.
		/// </summary>
		private static Miberia.Hv.Sql.Ast.HvComputeStats.NodeFactory factory;
		
		/// <summary>
		/// Validation runs inside the chained-constructor argument because no statement can run
		/// before this(...). MemberValidation either throws or returns true, so the ternary always
		/// passes compute through.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal HvComputeStats(Miberia.AnsiSql.AST.SqlKeyword compute, Miberia.Hv.Sql.Ast.HvKeyword stats, Miberia.AnsiSql.AST.SqlName name, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlColumnNameList> columnNameList, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlTableSampleClause> tableSampleClause) : this(HvComputeStats.MemberValidation(compute, stats, name) ? compute : null, stats, name, columnNameList, tableSampleClause, 0)
		{
			
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword compute, Miberia.Hv.Sql.Ast.HvKeyword stats, Miberia.AnsiSql.AST.SqlName name)
		{
			// Nulls are checked in the order Compute, Stats, Name, and only the first one found is
			// reported. For example, compute non-null and stats null gives the parameter name
			// "Stats" even if name is also null.
			string argumentNullExceptionMessage = compute is null ? "Compute" : (stats is null ? "Stats" : (name is null ? "Name" : null));
			if(argumentNullExceptionMessage != null)
			{
				throw new global::System.ArgumentNullException(argumentNullExceptionMessage, "HvComputeStats must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// The unused __filler parameter only keeps this signature distinct from the internal
		/// five-argument constructor. base(0) is the base's plain, location-free constructor.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected HvComputeStats(Miberia.AnsiSql.AST.SqlKeyword compute, Miberia.Hv.Sql.Ast.HvKeyword stats, Miberia.AnsiSql.AST.SqlName name, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlColumnNameList> columnNameList, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlTableSampleClause> tableSampleClause, int __filler) : base(0)
		{
			this.Compute = compute;
			this.Stats = stats;
			this.Name = name;
			this.ColumnNameList = columnNameList;
			this.TableSampleClause = tableSampleClause;
		}
		
		/// <summary>
		/// Same null check as the five-argument constructor, plus location info, before delegating
		/// to the protected overload.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal HvComputeStats(Miberia.AnsiSql.AST.SqlKeyword compute, Miberia.Hv.Sql.Ast.HvKeyword stats, Miberia.AnsiSql.AST.SqlName name, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlColumnNameList> columnNameList, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlTableSampleClause> tableSampleClause, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, HvComputeStats.MemberValidation(compute, stats, name) ? compute : null, stats, name, columnNameList, tableSampleClause)
		{
			
		}
		
		/// <summary>
		/// Passes isError false, so the result is a normal node carrying source location.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected HvComputeStats(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword compute, Miberia.Hv.Sql.Ast.HvKeyword stats, Miberia.AnsiSql.AST.SqlName name, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlColumnNameList> columnNameList, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlTableSampleClause> tableSampleClause) : base(ref locationInfo, false)
		{
			this.Compute = compute;
			this.Stats = stats;
			this.Name = name;
			this.ColumnNameList = columnNameList;
			this.TableSampleClause = tableSampleClause;
		}
		
		/// <summary>
		/// Lets derived types choose the error flag themselves, and leaves child fields unassigned.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected HvComputeStats(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal HvComputeStats(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
		{
			
		}
		
		/// <summary>
		/// Always an error node (isError true), and child fields stay null or default, so code
		/// reading Name here must expect null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal HvComputeStats(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			
		}
		
		/// <summary>
		/// Builds the node from a single plain atom passed to the base and leaves child fields
		/// unassigned.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected HvComputeStats(Zenletia.Common.AST.PlainAtom node) : base(node)
		{
			
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			// Indices 0 to 4 follow the same order as serialization: the keywords, then the name,
			// then the optional children. Any other index throws ArgumentException.
			switch(index)
			{
				case 0:
					return slot.Fill(this.Compute);
				
				case 1:
					return slot.Fill(this.Stats);
				
				case 2:
					return slot.Fill(this.Name);
				
				case 3:
					// Option children fill the slot themselves, which lets an absent child be
					// reported differently from a present one.
					return this.ColumnNameList.Fill(ref slot);
				
				case 4:
					return this.TableSampleClause.Fill(ref slot);
				
				default:
					throw new global::System.ArgumentException("Index out of bounds");
			}
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				// Must equal the number of cases in GetSlot.
				return 5;
			}
		}
				
		/// <summary>
		/// The keywords are not held here. With an origin, Copy keeps the origin's keywords.
		/// Without one, HvEmit.ComputeStats receives only the name, the optional children and the
		/// comments.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<HvComputeStats>
		{
			public Builder(Miberia.Hv.Sql.Ast.HvComputeStats origin = null) : base(origin)
			{
				if(origin is not null)
				{
					// Only optional children that are present are copied from the origin, so an
					// absent one leaves its member unset. BuildImpl then passes that member on as
					// an Option without a value.
					this.name.Value = origin.Name;
					if(origin.ColumnNameList.HasValue)
					{
						this.columnNameList.Value = origin.ColumnNameList.Value;
					}
					if(origin.TableSampleClause.HasValue)
					{
						this.tableSampleClause.Value = origin.TableSampleClause.Value;
					}
				}
			}
			
			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> name;
			
			public override int TypeId
			{
				get
				{
					return HvConstants.ComputeStats;
				}
			}
			
			public Miberia.AnsiSql.AST.SqlName Name
			{
				get
				{
					return this.name.Value;
				}
				set
				{
					// Name is required, so null is rejected here. The optional-member setters
					// below accept null.
					this.name.SetValue(value ?? throw new global::System.ArgumentNullException(nameof(value), "Name value can't be null."), this);
				}
			}
			
			public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				// Passes the name member by reference, so the child builder returned is tied to
				// this builder's own member.
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.name);
			}
			
			public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlName
			{
				this.name.SetBuilder(builder, this);
			}
			
			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNameSlot()
			{
				// The lambda returns the field by reference, so the proxy reads and writes this
				// builder's member rather than a copy.
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Miberia.Hv.Sql.Ast.HvComputeStats.Builder, Miberia.AnsiSql.AST.SqlName>(this, (builder => ref builder.name));
			}
			
			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlColumnNameList> columnNameList;
			
			public Miberia.AnsiSql.AST.SqlColumnNameList ColumnNameList
			{
				get
				{
					return this.columnNameList.Value;
				}
				set
				{
					this.columnNameList.SetValue(value, this);
				}
			}
			
			public TBuilder GetColumnNameListBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlColumnNameList where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlColumnNameList, TNode, TBuilder>(factory, ref this.columnNameList);
			}
			
			public Miberia.AnsiSql.AST.SqlColumnNameList.Builder GetColumnNameListBuilder()
			{
				// Convenience overload that uses SqlColumnNameList's default Factory.
				return this.GetColumnNameListBuilder<Miberia.AnsiSql.AST.SqlColumnNameList, Miberia.AnsiSql.AST.SqlColumnNameList.Builder>(Miberia.AnsiSql.AST.SqlColumnNameList.Factory);
			}
			
			public void SetColumnNameListBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlColumnNameList
			{
				this.columnNameList.SetBuilder(builder, this);
			}
			
			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlColumnNameList> GetColumnNameListSlot()
			{
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Miberia.Hv.Sql.Ast.HvComputeStats.Builder, Miberia.AnsiSql.AST.SqlColumnNameList>(this, (builder => ref builder.columnNameList));
			}
			
			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlTableSampleClause> tableSampleClause;
			
			public Miberia.AnsiSql.AST.SqlTableSampleClause TableSampleClause
			{
				get
				{
					return this.tableSampleClause.Value;
				}
				set
				{
					this.tableSampleClause.SetValue(value, this);
				}
			}
			
			public TBuilder GetTableSampleClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlTableSampleClause where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlTableSampleClause, TNode, TBuilder>(factory, ref this.tableSampleClause);
			}
			
			public Miberia.AnsiSql.AST.SqlTableSampleClause.Builder GetTableSampleClauseBuilder()
			{
				// Convenience overload that uses SqlTableSampleClause's default Factory.
				return this.GetTableSampleClauseBuilder<Miberia.AnsiSql.AST.SqlTableSampleClause, Miberia.AnsiSql.AST.SqlTableSampleClause.Builder>(Miberia.AnsiSql.AST.SqlTableSampleClause.Factory);
			}
			
			public void SetTableSampleClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlTableSampleClause
			{
				this.tableSampleClause.SetBuilder(builder, this);
			}
			
			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlTableSampleClause> GetTableSampleClauseSlot()
			{
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Miberia.Hv.Sql.Ast.HvComputeStats.Builder, Miberia.AnsiSql.AST.SqlTableSampleClause>(this, (builder => ref builder.tableSampleClause));
			}
			
			protected override Miberia.Hv.Sql.Ast.HvComputeStats BuildImpl()
			{
				if(this.Origin is not null)
				{
					// In each member a pending child builder wins over a stored value
					// (Builder?.Build() ?? Value). Both optional children are always wrapped with
					// Option.New, so Copy replaces the origin's values with whatever this builder
					// holds.
					return this.Origin.Copy(name: this.name.GetValue(), columnNameList: Zenletia.Common.AST.Option.New<global::Miberia.AnsiSql.AST.SqlColumnNameList>(this.columnNameList.Builder?.Build() ?? this.columnNameList.Value), tableSampleClause: Zenletia.Common.AST.Option.New<global::Miberia.AnsiSql.AST.SqlTableSampleClause>(this.tableSampleClause.Builder?.Build() ?? this.tableSampleClause.Value),
                    trackerTokenSource: this.CopyTrackerToken
                    );
				}
				else
				{
					try
					{
						// Without an origin the node is emitted fresh and the builder's Comments
						// are attached.
						return Miberia.Hv.Sql.Ast.HvEmit.Instance.ComputeStats(this.name.GetValue(), this.columnNameList.Builder?.Build() ?? this.columnNameList.Value, this.tableSampleClause.Builder?.Build() ?? this.tableSampleClause.Value, this.Comments
                        );
					}
					catch(global::System.ArgumentNullException argumentNullException)
					{
						// An ArgumentNullException from the emit call, such as one for a missing
						// required member, is converted into the builder's missing-member
						// exception.
						throw this.GetMissingMemberException(argumentNullException);
					}
				}
			}
		}
	}
}
