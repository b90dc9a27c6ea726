using System;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
namespace Miberia.SnowFlake.Sql.Ast
{
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	[SuppressMessage("Microsoft.Maintainability", "CA1502: AvoidExcessiveComplexity")]
	[SuppressMessage("Microsoft.Maintainability", "CA1506: AvoidExcessiveClassCoupling")]
	[SuppressMessage("Microsoft.Maintainability", "CA1502: AvoidExcessiveComplexity")]
	[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames")]
	public class SfCopyInto : SqlStat, ISqlTopLevelStatement, ISfAst, ISqlCompound
	{
		public readonly SqlKeyword Copy_;
		public readonly SqlKeyword Into;
		public readonly SqlName TargetName;
		public readonly Option<SfCopyIntoColNames> ColNames;
		public readonly SqlKeyword From;
		public readonly SfCopyIntoSourceElement Source;
		public readonly Sequence<ISfCopyIntoOption> Options;
		public const string NodeName = "CopyInto";
		private static readonly Zenletia.Common.Nil InitToken = SfLanguageServices.InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276724022863454L;
		#region Constructors
		[ExcludeFromCodeCoverage]
		internal SfCopyInto(SqlKeyword copy_, SqlKeyword into, SqlName targetName, Option<Miberia.SnowFlake.Sql.Ast.SfCopyIntoColNames> colNames, SqlKeyword from, SfCopyIntoSourceElement source, Sequence<ISfCopyIntoOption> options)
			: this(MemberValidation(copy_, into, targetName, from, source, options) ? copy_ : null, into, targetName, colNames, from, source, options, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword copy_, SqlKeyword into, SqlName targetName, SqlKeyword from, SfCopyIntoSourceElement source, Sequence<ISfCopyIntoOption> options)
		{
			string name =
				(copy_ == null) ? "Copy_" :
				(into == null) ? "Into" :
				(targetName == null) ? "TargetName" :
				(from == null) ? "From" :
				(source == null) ? "Source" :
				(options == null) ? "Options" :
				string.Empty;

			if (!string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException(name, $"{nameof(SfCopyInto)} must not contain null members.");
			}

			return true;
		}

		[ExcludeFromCodeCoverage]
		protected SfCopyInto(SqlKeyword copy_, SqlKeyword into, SqlName targetName, Option<SfCopyIntoColNames> colNames, SqlKeyword from, SfCopyIntoSourceElement source, Sequence<ISfCopyIntoOption> options, int __filler)
			: base(0)
		{
			_ = InitToken;
			this.Copy_ = copy_;
			this.Into = into;
			this.TargetName = targetName;
			this.ColNames = colNames;
			this.From = from;
			this.Source = source;
			this.Options = options;
		}
		[ExcludeFromCodeCoverage]
		internal SfCopyInto(SqlKeyword copy_, SqlKeyword into, SqlName targetName, Option<SfCopyIntoColNames> colNames, SqlKeyword from, SfCopyIntoSourceElement source, Sequence<ISfCopyIntoOption> options, ref LocationInfo locationInfo)
				: this(ref locationInfo, MemberValidation(copy_, into, targetName, from, source, options) ? copy_ : null, into, targetName, colNames, from, source, options)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfCopyInto(ref LocationInfo locationInfo, SqlKeyword copy_, SqlKeyword into, SqlName targetName, Option<SfCopyIntoColNames> colNames, SqlKeyword from, SfCopyIntoSourceElement source, Sequence<ISfCopyIntoOption> options)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Copy_ = copy_;
			this.Into = into;
			this.TargetName = targetName;
			this.ColNames = colNames;
			this.From = from;
			this.Source = source;
			this.Options = options;
		}

		[ExcludeFromCodeCoverage]
		protected SfCopyInto(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SfCopyInto(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SfCopyInto(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected SfCopyInto(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}
		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SfConstants.CopyInto; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Copy_);
				case 1: return slot.Fill(Into);
				case 2: return slot.Fill(TargetName);
				case 3: return ColNames.Fill(ref slot);
				case 4: return slot.Fill(From);
				case 5: return slot.Fill(Source);
				case 6: return Options.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 7; } }

		[ExcludeFromCodeCoverage]
		public static Factory<SfCopyInto, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfCopyInto, Builder>
		{
			protected override SfCopyInto CreateErrorNode(ref LocationInfo location) { return new SfCopyInto(ref location); }
			protected override SfCopyInto CreateErrorNode(Sequence<PlainAtom> text) { return new SfCopyInto(text); }

			public override Builder CreateBuilder(SfCopyInto node) { return new Builder(node); }
		}

		[ExcludeFromCodeCoverage]
		public SfCopyInto Copy(SqlName targetName = null, Option<SfCopyIntoColNames>? colNames = null, SfCopyIntoSourceElement source = null, Sequence<ISfCopyIntoOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = SfEmit.Instance.CreateCopyInto(this.Copy_, this.Into, targetName ?? this.TargetName, colNames ?? this.ColNames, this.From, source ?? this.Source, options ?? this.Options);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SfEmit.Instance.CreateCopyInto(ctx.Apply(this.Copy_), ctx.Apply(this.Into), ctx.Apply(this.TargetName), ctx.Apply(this.ColNames), ctx.Apply(this.From), ctx.Apply(this.Source), ctx.Apply(this.Options));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return SfLanguageServices.Instance; } }

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SfCopyInto>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(SfCopyInto node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Copy_);
				ctx.Write(node.Into);
				ctx.Write(node.TargetName);
				node.ColNames.Serialize(ctx);
				ctx.Write(node.From);
				ctx.Write(node.Source);
				node.Options.Serialize(ctx);
			}

			protected override SfCopyInto CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new SfCopyInto((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<SfCopyIntoColNames>.Read(ctx), (SqlKeyword)ctx.Read(), (SfCopyIntoSourceElement)ctx.Read(), Sequence<ISfCopyIntoOption>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfCopyInto>
		{
			private BaseBuilder.Member<SqlName> targetName;
			private BaseBuilder.Member<SfCopyIntoColNames> colNames;
			private BaseBuilder.Member<SfCopyIntoSourceElement> source;
			private Sequence<ISfCopyIntoOption> options;
			private SequenceBuilder<ISfCopyIntoOption> optionsBuilder;

			public Builder(SfCopyInto origin = null) : base(origin)
			{
				if (origin != null)
				{
					targetName.Value = origin.TargetName;
					if (origin.ColNames.HasValue)
					{
						colNames.Value = origin.ColNames.Value;
					}
					source.Value = origin.Source;
					options = origin.Options;
				}
			}
			public override int TypeId { get { return SfConstants.CopyInto; } }

			public SqlName TargetName 
			{
				get { return targetName.Value;}
				set 
				{ 
					this.targetName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TargetName value can't be null."), this); 
				} 
			}

			public TBuilder GetTargetNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode:SqlName where TBuilder:BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.targetName);
			}

			public void SetTargetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				this.targetName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetTargetNameSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, b=>ref b.targetName);
			}

			public SfCopyIntoColNames ColNames 
			{
				get { return colNames.Value;}
				set 
				{ 
					this.colNames.SetValue(value, this); 
				} 
			}

			public TBuilder GetColNamesBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode:SfCopyIntoColNames where TBuilder:BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SfCopyIntoColNames, TNode, TBuilder>(factory, ref this.colNames);
			}

			public SfCopyIntoColNames.Builder GetColNamesBuilder()
			{
				return GetColNamesBuilder(SfCopyIntoColNames.Factory);
			}
			public void SetColNamesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SfCopyIntoColNames
			{
				this.colNames.SetBuilder(builder, this);
			}

			public MemberProxy<SfCopyIntoColNames> GetColNamesSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SfCopyIntoColNames>(this, b=>ref b.colNames);
			}

			public SfCopyIntoSourceElement Source 
			{
				get { return source.Value;}
				set 
				{ 
					this.source.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Source value can't be null."), this); 
				} 
			}

			public TBuilder GetSourceBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode:SfCopyIntoSourceElement where TBuilder:BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SfCopyIntoSourceElement, TNode, TBuilder>(factory, ref this.source);
			}

			public void SetSourceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SfCopyIntoSourceElement
			{
				this.source.SetBuilder(builder, this);
			}

			public MemberProxy<SfCopyIntoSourceElement> GetSourceSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SfCopyIntoSourceElement>(this, b=>ref b.source);
			}

			public SequenceBuilder<ISfCopyIntoOption> OptionsBuilder
			{
				get { return this.optionsBuilder ?? (this.optionsBuilder = CreateSequenceBuilder(this.options)); }
			}

			public Sequence<ISfCopyIntoOption> Options { get { return this.options; } set { this.options = value; SetModified(); this.optionsBuilder = null; } }

			protected override SfCopyInto BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(targetName: this.targetName.GetValue(), colNames: Option.New(this.colNames.Builder?.Build() ?? this.colNames.Value), source: this.source.GetValue(), options: (optionsBuilder != null) ? optionsBuilder.Build() : this.options,  trackerTokenSource: this.CopyTrackerToken);
				}

				try
				{
					return SfEmit.Instance.CopyInto(targetName: this.targetName.GetValue(), source: this.source.GetValue(), colNames: this.colNames.Builder?.Build() ?? this.colNames.Value, options: (optionsBuilder != null) ? optionsBuilder.Build() : this.options, comments: this.Comments);
				}
				catch (ArgumentNullException x)
				{
					throw GetMissingMemberException(x);
				}
			}
		}
	}
}
