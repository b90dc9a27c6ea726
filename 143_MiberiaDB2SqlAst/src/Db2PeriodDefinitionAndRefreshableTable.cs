/*
 * Defines two immutable DB2 syntax-tree nodes. One is a period definition made of a keyword, a
 * system/business time keyword node and a begin/end column argument list; the other is a
 * refreshable table holding a sequence of options. Each node checks its members for null in its
 * internal constructors and exposes its children as numbered slots in a fixed order. It can be
 * copied with selective replacements, rebuilt child by child through Replace, and serialized by a
 * keyed serializer that writes and reads children in that same order. A nested Builder edits a
 * node and produces a new one either by copying its origin or by creating a fresh node through
 * Db2Emit.
 */
#region Name Space
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Nil = Zenletia.Common.Nil;
#endregion
#pragma warning disable CS1591 //Suppress XML sumary missing warning
#pragma warning disable CA1062 //Validate arguments of public methods.
namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// Node for a period clause; the three readonly children below are set once by a constructor
	/// and stay null only in error nodes.
	/// </summary>
	public class Db2PeriodDefinition : global::Miberia.AnsiSql.AST.SqlTableElement, IDb2Ast
	{
		public readonly Db2Keyword Period;
		public readonly global::Miberia.AnsiSql.AST.SqlSystemBusinessTimeKeyword TimeDefinition;
		public readonly global::Miberia.AnsiSql.AST.SqlArgumentList BeginEndColumnNames;

		public new const string NodeName = "PeriodDefinition";

		static readonly Nil InitToken = Db2LanguageServices.InitToken;

		/// <summary>
		/// Returned by Serializer.Key to tie serialized data to this node type, so changing it
		/// changes how stored data is matched to this class.
		/// </summary>
		const long uniqueKey = 639276723740234850L;

		#region Constructors

		/// <summary>
		/// MemberValidation runs inside the constructor-initializer argument, so a null member
		/// throws before the base constructor runs; it returns true only so that period can be
		/// passed straight through to the unvalidated overload selected by the trailing 0.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2PeriodDefinition(Db2Keyword period, global::Miberia.AnsiSql.AST.SqlSystemBusinessTimeKeyword timeDefinition, global::Miberia.AnsiSql.AST.SqlArgumentList beginEndColumnNames) :
 this(
	MemberValidation(period, timeDefinition, beginEndColumnNames) ? period : default(Db2Keyword),
	timeDefinition,
	beginEndColumnNames,
	0			
)
		{ }
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(Db2Keyword period, global::Miberia.AnsiSql.AST.SqlSystemBusinessTimeKeyword timeDefinition, global::Miberia.AnsiSql.AST.SqlArgumentList beginEndColumnNames)
		{
			// Only the first null is reported, checked in slot order: with period set and both
			// others null, paramName becomes "TimeDefinition".
			string paramName =
				period == null ? "Period" :
				 timeDefinition == null ? "TimeDefinition" :
				 beginEndColumnNames == null ? "BeginEndColumnNames" :
				null;
			if(paramName != null)
				throw new ArgumentNullException(paramName, "Db2PeriodDefinition must not contain null members.");
			return true;
		}
		/// <summary>
		/// Assigns children without any null check; Serializer.CreateObject uses this overload, so
		/// deserialized children are taken as read.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2PeriodDefinition(Db2Keyword period, global::Miberia.AnsiSql.AST.SqlSystemBusinessTimeKeyword timeDefinition, global::Miberia.AnsiSql.AST.SqlArgumentList beginEndColumnNames, int __filler) :
base(0)
{
	var type = InitToken;
	Period = period;
	TimeDefinition = timeDefinition;
	BeginEndColumnNames = beginEndColumnNames;
}
		/// <summary>
		/// Same validation as above, then chains to the location-aware overload, which passes
		/// isError false to the base.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2PeriodDefinition(Db2Keyword period, global::Miberia.AnsiSql.AST.SqlSystemBusinessTimeKeyword timeDefinition, global::Miberia.AnsiSql.AST.SqlArgumentList beginEndColumnNames, ref LocationInfo locationInfo) :
this(
	ref locationInfo,
	MemberValidation(period, timeDefinition, beginEndColumnNames) ? period : default(Db2Keyword),
	timeDefinition,
	beginEndColumnNames
)
		{ }
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2PeriodDefinition(ref LocationInfo locationInfo, Db2Keyword period, global::Miberia.AnsiSql.AST.SqlSystemBusinessTimeKeyword timeDefinition, global::Miberia.AnsiSql.AST.SqlArgumentList beginEndColumnNames) :
base(ref locationInfo, false)
{
	var type = InitToken;
	Period = period;
	TimeDefinition = timeDefinition;
	BeginEndColumnNames = beginEndColumnNames;
}

		/// <summary>
		/// Leaves all three children null; the caller decides through isError whether the node is
		/// marked as an error.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2PeriodDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
{
	var type = InitToken;
}
		/// <summary>
		/// Error node built from raw text, used by NodeFactory.CreateErrorNode; its children remain
		/// null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2PeriodDefinition(Sequence<PlainAtom> text) : base(text) 
{
	var type = InitToken;
}
		/// <summary>
		/// Error node at a source location, always passing isError true to the base.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2PeriodDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
{
	var type = InitToken;
}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2PeriodDefinition(PlainAtom node) : base(node) 
{
	var type = InitToken;
}

		#endregion Constructors

		#region Ast Overrides
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.PeriodDefinition; } }
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Period);
				case 1: return slot.Fill(TimeDefinition);
				case 2: return slot.Fill(BeginEndColumnNames);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		#endregion Ast Overrides

		#region Factory

		/// <summary>
		/// Created on first read of Factory; the check is not synchronized, so concurrent first
		/// reads may each construct an instance and the last assignment is kept.
		/// </summary>
		static NodeFactory factory;
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<Db2PeriodDefinition, Db2PeriodDefinition.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		class NodeFactory : Factory<Db2PeriodDefinition, Db2PeriodDefinition.Builder>
		{
			protected override Db2PeriodDefinition CreateErrorNode(ref LocationInfo location) { return new Db2PeriodDefinition(ref location); }
			protected override Db2PeriodDefinition CreateErrorNode(Sequence<PlainAtom> text) { return new Db2PeriodDefinition(text); }

			public override Builder CreateBuilder(Db2PeriodDefinition node) { return new Db2PeriodDefinition.Builder(node); }
		}

		#endregion Factory

		#region Copy
		/// <summary>
		/// A null argument keeps the current child. A supplied time kind is turned into a new
		/// keyword node through SqlEmit with default Comments, while Period is always carried over
		/// unchanged; TrackCopy then records the result against trackerTokenSource.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Db2PeriodDefinition Copy(global::Miberia.AnsiSql.AST.SystemBusinessTimeKeyword? timeDefinition = default(global::Miberia.AnsiSql.AST.SystemBusinessTimeKeyword?), global::Miberia.AnsiSql.AST.SqlArgumentList beginEndColumnNames = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Db2PeriodDefinition result = Db2Emit.Instance.CreatePeriodDefinition(
				Period,
				timeDefinition == null ? TimeDefinition : SqlEmit.Instance.SystemBusinessTimeKeyword(((global::Miberia.AnsiSql.AST.SystemBusinessTimeKeyword)timeDefinition), default(Zenletia.Common.AST.Comments)),
				beginEndColumnNames ?? BeginEndColumnNames
			);
			TrackCopy(result, trackerTokenSource) ;
			return result;
		}
		/// <summary>
		/// Each child is passed through ctx.Apply in slot order and the results go to a new node,
		/// so the original is never modified.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreatePeriodDefinition(
				ctx.Apply(Period),
				ctx.Apply(TimeDefinition),
				ctx.Apply(BeginEndColumnNames)
			);
		}
		#endregion

		#region LanguageSpecific
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate; WriteChildren and CreateObject must keep
		/// the same child order, because reads are positional.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2PeriodDefinition>
		{
				public override long Key { get { return uniqueKey; } }

				protected override void WriteChildren(Db2PeriodDefinition node, SerializerContext ctx)
				{
					ctx.Write(node.Period);
					ctx.Write(node.TimeDefinition);
					ctx.Write(node.BeginEndColumnNames);
				}

				protected override Db2PeriodDefinition CreateObject(SerializerContext ctx)
				{
					// Uses the filler constructor, so no null validation takes place while
					// reading.
					return new Db2PeriodDefinition(
						(Db2Keyword)ctx.Read(),
						(global::Miberia.AnsiSql.AST.SqlSystemBusinessTimeKeyword)ctx.Read(),
						(global::Miberia.AnsiSql.AST.SqlArgumentList)ctx.Read(),
						0
					);
				}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2PeriodDefinition>
		{
			 /// <summary>
			 /// From an origin the builder keeps only the enum Kind of TimeDefinition and the
			 /// column list value; Period is not held here and survives only through Origin.Copy.
			 /// </summary>
			 public Builder(Db2PeriodDefinition origin = null)	: base(origin)
			{
				if(origin != null)
				{
					this.timeDefinition = (SystemBusinessTimeKeyword)origin.TimeDefinition.Kind;
					this.beginEndColumnNames.Value = origin.BeginEndColumnNames;
				}
			}

			public override int TypeId { get { return Db2Constants.PeriodDefinition; } }
			/// <summary>
			/// Plain enum, so a builder without an origin starts at the enum's default value unless
			/// TimeDefinition is set.
			/// </summary>
			global::Miberia.AnsiSql.AST.SystemBusinessTimeKeyword timeDefinition;
			Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlArgumentList> beginEndColumnNames;
			#region Children Properties

			public global::Miberia.AnsiSql.AST.SystemBusinessTimeKeyword TimeDefinition
			{
				get { return this.timeDefinition; }
				set 
				{
					this.timeDefinition = value;
					this.SetModified();
				}
			}
			public global::Miberia.AnsiSql.AST.SqlArgumentList BeginEndColumnNames
			{
				get { return this.beginEndColumnNames.Value; }
				// Null is rejected here; SetValue also records the builder as modified.
				set { this.beginEndColumnNames.SetValue(value?? throw new ArgumentNullException("value", "BeginEndColumnNames value can't be null."), this); }
			}
			/// <summary>
			/// Switches the column-list member to a nested builder obtained from the given factory;
			/// BuildImpl then prefers that builder's output over the stored value.
			/// </summary>
			public TBuilder GetBeginEndColumnNamesBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlArgumentList where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.beginEndColumnNames);
			}
			public global::Miberia.AnsiSql.AST.SqlArgumentList.Builder GetBeginEndColumnNamesBuilder()
			{
				return GetBeginEndColumnNamesBuilder<global::Miberia.AnsiSql.AST.SqlArgumentList, global::Miberia.AnsiSql.AST.SqlArgumentList.Builder>(global::Miberia.AnsiSql.AST.SqlArgumentList.Factory);
			}
			/// <summary>
			/// Attaches an externally created builder for the column list instead of a plain value.
			/// </summary>
			public void SetBeginEndColumnNamesBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlArgumentList
			{
				this.beginEndColumnNames.SetBuilder(builder, this);
			}
			/// <summary>
			/// Returns a proxy that reads and writes the beginEndColumnNames member by reference,
			/// so edits through it affect this builder.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlArgumentList> GetBeginEndColumnNamesSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlArgumentList>(this, builder => ref builder.beginEndColumnNames);
			}

			#endregion Children Properties

			#region Node Build

			/// <summary>
			/// With an origin, timeDefinition is always passed to Copy as a non-null value, so Copy
			/// always builds a fresh time keyword node, even when the kind is unchanged.
			/// </summary>
			protected override Db2PeriodDefinition BuildImpl()
			{
				if(this.Origin != null)
				{
					// The nested builder's result wins; only when no nested builder exists is the
					// stored column list used.
					return Origin.Copy(this.timeDefinition, ((Zenletia.Common.AST.IBuilder<global::Miberia.AnsiSql.AST.SqlArgumentList>)this.beginEndColumnNames.Builder)?.Build() ?? this.beginEndColumnNames.Value, this.CopyTrackerToken);
				}
				try
				{
#pragma warning disable CS0618 //Suppress obsolete warning
					// Without an origin the node is created through Db2Emit using this builder's
					// Comments.
					return Db2Emit.Instance.PeriodDefinition(this.timeDefinition, ((Zenletia.Common.AST.IBuilder<global::Miberia.AnsiSql.AST.SqlArgumentList>)this.beginEndColumnNames.Builder)?.Build() ?? this.beginEndColumnNames.Value, this.Comments);
#pragma warning restore CS0618
				}
				catch(ArgumentNullException e) 
				{
					// An ArgumentNullException from creation is turned into a missing-member
					// exception naming what was not supplied.
					throw this.GetMissingMemberException(e);
				}
			}
			#endregion Node Build
		}

		#endregion LanguageSpecific
	}

	/// <summary>
	/// Node for a refreshable table clause holding only its option sequence.
	/// </summary>
	public class Db2RefreshableTable : Db2Compound
	{
		public readonly Zenletia.Common.AST.Sequence<Db2RefreshableTableOption> Options;

		public new const string NodeName = "RefreshableTable";

		const long uniqueKey = 639276723740236215L;

		#region Constructors

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2RefreshableTable(Zenletia.Common.AST.Sequence<Db2RefreshableTableOption> options) :
 this(
	MemberValidation(options) ? options : default(Zenletia.Common.AST.Sequence<Db2RefreshableTableOption>),
	0			
)
		{ }
		/// <summary>
		/// Single-member form of the same check: only a null sequence throws, while an empty
		/// sequence is accepted.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(Zenletia.Common.AST.Sequence<Db2RefreshableTableOption> options)
		{
			string paramName =
				options == null ? "Options" :
				null;
			if(paramName != null)
				throw new ArgumentNullException(paramName, "Db2RefreshableTable must not contain null members.");
			return true;
		}
		/// <summary>
		/// Unvalidated path, used when deserializing.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2RefreshableTable(Zenletia.Common.AST.Sequence<Db2RefreshableTableOption> options, int __filler) :
base(0)
{
	Options = options;
}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2RefreshableTable(Zenletia.Common.AST.Sequence<Db2RefreshableTableOption> options, ref LocationInfo locationInfo) :
this(
	ref locationInfo,
	MemberValidation(options) ? options : default(Zenletia.Common.AST.Sequence<Db2RefreshableTableOption>)
)
		{ }
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2RefreshableTable(ref LocationInfo locationInfo, Zenletia.Common.AST.Sequence<Db2RefreshableTableOption> options) :
base(ref locationInfo, false)
{
	Options = options;
}

		/// <summary>
		/// Error and text constructors below leave Options null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2RefreshableTable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2RefreshableTable(Sequence<PlainAtom> text) : base(text) { }
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2RefreshableTable(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2RefreshableTable(PlainAtom node) : base(node) { }

		#endregion Constructors

		#region Ast Overrides
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.RefreshableTable; } }
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				// The sequence fills the single slot itself, so its items are reached through slot
				// 0.
				case 0: return Options.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		#endregion Ast Overrides

		#region Factory

		static NodeFactory factory;
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<Db2RefreshableTable, Db2RefreshableTable.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		class NodeFactory : Factory<Db2RefreshableTable, Db2RefreshableTable.Builder>
		{
			protected override Db2RefreshableTable CreateErrorNode(ref LocationInfo location) { return new Db2RefreshableTable(ref location); }
			protected override Db2RefreshableTable CreateErrorNode(Sequence<PlainAtom> text) { return new Db2RefreshableTable(text); }

			public override Builder CreateBuilder(Db2RefreshableTable node) { return new Db2RefreshableTable.Builder(node); }
		}

		#endregion Factory

		#region Copy
		/// <summary>
		/// Only a null argument keeps Options; an empty sequence is non-null and replaces the
		/// current options.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Db2RefreshableTable Copy(Zenletia.Common.AST.Sequence<Db2RefreshableTableOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Db2RefreshableTable result = Db2Emit.Instance.CreateRefreshableTable(
				options ?? Options
			);
			TrackCopy(result, trackerTokenSource) ;
			return result;
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateRefreshableTable(
				ctx.Apply(Options)
			);
		}
		#endregion

		#region LanguageSpecific

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2RefreshableTable>
		{
				public override long Key { get { return uniqueKey; } }

				protected override void WriteChildren(Db2RefreshableTable node, SerializerContext ctx)
				{
					// The sequence writes itself, and CreateObject reads it back with
					// Sequence.Read before the filler constructor.
					node.Options.Serialize(ctx);
				}

				protected override Db2RefreshableTable CreateObject(SerializerContext ctx)
				{
					return new Db2RefreshableTable(
						Zenletia.Common.AST.Sequence<Db2RefreshableTableOption>.Read(ctx),
						0
					);
				}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2RefreshableTable>
		{
			 /// <summary>
			 /// The builder starts out sharing the origin's Options sequence reference.
			 /// </summary>
			 public Builder(Db2RefreshableTable origin = null)	: base(origin)
			{
				if(origin != null)
				{
					this.options = origin.Options;
				}
			}

			public override int TypeId { get { return Db2Constants.RefreshableTable; } }
			Zenletia.Common.AST.Sequence<Db2RefreshableTableOption> options;
			/// <summary>
			/// Null until OptionsBuilder is first read, at which point it is created from the
			/// current options.
			/// </summary>
			Zenletia.Common.AST.SequenceBuilder<Db2RefreshableTableOption> optionsBuilder;
			public Zenletia.Common.AST.SequenceBuilder<Db2RefreshableTableOption> OptionsBuilder
			{
				get { return this.optionsBuilder ?? (this.optionsBuilder = this.CreateSequenceBuilder(this.options)); }
			}
			#region Children Properties

			public Zenletia.Common.AST.Sequence<Db2RefreshableTableOption> Options
			{
				get { return this.options; }
				set 
				{
					// Replacing Options drops any sequence builder, so edits made through an
					// earlier OptionsBuilder are discarded and a later read starts from the new
					// value.
					this.options = value;
					this.SetModified();
					this.optionsBuilder = null;
				}
			}

			#endregion Children Properties

			#region Node Build

			protected override Db2RefreshableTable BuildImpl()
			{
				if(this.Origin != null)
				{
					// If OptionsBuilder was never read, options is used directly; an untouched
					// builder with an origin therefore copies the origin with its own sequence.
					return Origin.Copy(this.optionsBuilder?.Build() ?? this.options, this.CopyTrackerToken);
				}
				try
				{
#pragma warning disable CS0618 //Suppress obsolete warning
					// Without an origin and with no options set, null reaches Db2Emit, and the
					// resulting ArgumentNullException is reported as a missing member.
					return Db2Emit.Instance.RefreshableTable(this.optionsBuilder?.Build() ?? this.options);
#pragma warning restore CS0618
				}
				catch(ArgumentNullException e) 
				{
					throw this.GetMissingMemberException(e);
				}
			}
			#endregion Node Build
		}

		#endregion LanguageSpecific
	}

	}
#pragma warning restore CS1591 //Suppress XML sumary missing warning
#pragma warning restore CA1062
