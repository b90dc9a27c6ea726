/*
 * Holds an immutable syntax node with five required children in fixed order: a GP keyword, an ANSI
 * SQL keyword, a left punctuator, a partition-or-subpartition spec and a right punctuator. The
 * internal constructors first run MemberValidation, which throws on the first null child. They
 * then chain to protected constructors that only assign fields, and the location-aware pair also
 * passes location info to the base. GetSlot, SlotCount and the nested Serializer all use the same
 * child order. Copy, Replace and the nested Builder build new nodes through GPEmit, and the
 * Builder can change only the TemplateSpec child.
 */
using System;
using System.Diagnostics.CodeAnalysis;
// for generated code only
using AST = Zenletia.Common.AST;
using AnsiSqlExpr = Miberia.AnsiSql.AST;

namespace Miberia.GP.Sql.Ast
{
	using AnsiSql = Miberia.AnsiSql.AST;
	public partial class GPSubpartitionTemplate : GPCompound, IGPPartitionOption
	{
		/// <summary>
		/// Fields are in source order; MemberValidation, GetSlot, WriteChildren and CreateObject
		/// all rely on this same order.
		/// </summary>
		public readonly GPKeyword Subpartition;
		public readonly AnsiSql.SqlKeyword Template;
		public readonly AnsiSql.SqlPunctuator Lpar;
		public readonly GPPartitionOrSubpartitionSpec TemplateSpec;
		public readonly AnsiSql.SqlPunctuator Rpar;

		/// <summary>
		/// The conditional exists only so validation can run inside the constructor initializer; it
		/// always yields subpartition, because MemberValidation either returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPSubpartitionTemplate(GPKeyword subpartition, AnsiSql.SqlKeyword template, AnsiSql.SqlPunctuator lpar, GPPartitionOrSubpartitionSpec templateSpec, AnsiSql.SqlPunctuator rpar)
			: this((MemberValidation(subpartition, template, lpar, templateSpec, rpar) ? subpartition : null /* already checked */), template, lpar, templateSpec, rpar, 0)
		{
		}
	
		/// <summary>
		/// Reports only the first null member in field order; for example, if both Lpar and Rpar
		/// are null, the exception names Lpar.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(GPKeyword subpartition, AnsiSql.SqlKeyword template, AnsiSql.SqlPunctuator lpar, GPPartitionOrSubpartitionSpec templateSpec, AnsiSql.SqlPunctuator rpar)
		{
			var noNullField =
				subpartition == null ? "Subpartition" :
				template == null ? "Template" :
				lpar == null ? "Lpar" :
				templateSpec == null ? "TemplateSpec" :
				rpar == null ? "Rpar" :
                null;
			
			if (noNullField != null) throw new ArgumentNullException(noNullField, "GPSubpartitionTemplate must not contain null members.");
			return true;
		}
	
		/// <summary>
		/// Assigns without any null checks, and the int parameter only separates this signature
		/// from the validating one. The Serializer calls this overload, so deserialized nodes skip
		/// MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPSubpartitionTemplate(GPKeyword subpartition, AnsiSql.SqlKeyword template, AnsiSql.SqlPunctuator lpar, GPPartitionOrSubpartitionSpec templateSpec, AnsiSql.SqlPunctuator rpar, int __filler) : base (0)
		{
			this.Subpartition = subpartition;
			this.Template = template;
			this.Lpar = lpar;
			this.TemplateSpec = templateSpec;
			this.Rpar = rpar;
		}
	
		/// <summary>
		/// Validating counterpart that keeps a source location, chaining to the location-aware
		/// assigning constructor below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPSubpartitionTemplate(GPKeyword subpartition, AnsiSql.SqlKeyword template, AnsiSql.SqlPunctuator lpar, GPPartitionOrSubpartitionSpec templateSpec, AnsiSql.SqlPunctuator rpar, ref AST.LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(subpartition, template, lpar, templateSpec, rpar) ? subpartition : null /* already checked */), template, lpar, templateSpec, rpar)
		{
		}

		/// <summary>
		/// Passes false to the base as the error flag, which marks this as a regular node, unlike
		/// the error constructors that pass true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPSubpartitionTemplate(ref AST.LocationInfo locationInfo, GPKeyword subpartition, AnsiSql.SqlKeyword template, AnsiSql.SqlPunctuator lpar, GPPartitionOrSubpartitionSpec templateSpec, AnsiSql.SqlPunctuator rpar) : base (ref locationInfo, false)
		{
			this.Subpartition = subpartition;
			this.Template = template;
			this.Lpar = lpar;
			this.TemplateSpec = templateSpec;
			this.Rpar = rpar;
		}
	
		[ExcludeFromCodeCoverage]
		protected GPSubpartitionTemplate(ref AST.LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
		{
		}
	
		/// <summary>
		/// Error node built from raw atom text; every child field stays null.
		/// NodeFactory.CreateErrorNode uses it for the text case.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal GPSubpartitionTemplate(AST.Sequence<AST.PlainAtom> text) : base(text)
		{
		}
	
		/// <summary>
		/// Error node at a location: it passes true as the error flag and leaves all five children
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal GPSubpartitionTemplate(ref AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
	
		[ExcludeFromCodeCoverage]
		protected GPSubpartitionTemplate(AST.PlainAtom node) : base(node)
		{
		}
	
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return GPConstants.SubpartitionTemplate; }
		}
	
		/// <summary>
		/// Valid indexes are 0 to 4, matching SlotCount; any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref AST.Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Subpartition);
				case 1: return slot.Fill(this.Template);
				case 2: return slot.Fill(this.Lpar);
				case 3: return slot.Fill(this.TemplateSpec);
				case 4: return slot.Fill(this.Rpar);
			}
			throw new ArgumentException("Index out of bounds");
		}
	
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 5; }
		}
	
		#region factory, serializer and common visit implementation
		[ExcludeFromCodeCoverage]
		private class NodeFactory : AST.Factory<GPSubpartitionTemplate, GPSubpartitionTemplate.Builder>
		{
			protected override GPSubpartitionTemplate CreateErrorNode(ref AST.LocationInfo location)
			{
				return new GPSubpartitionTemplate(ref location);
			}

			protected override GPSubpartitionTemplate CreateErrorNode(AST.Sequence<AST.PlainAtom> text)
			{
				return new GPSubpartitionTemplate(text);
			}

			public override GPSubpartitionTemplate.Builder CreateBuilder(GPSubpartitionTemplate node)
			{
				return new GPSubpartitionTemplate.Builder(node);
			}
		}
	

		public const string NodeName = "SubpartitionTemplate";

		/// <summary>
		/// Created on first access to Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static AST.Factory<GPSubpartitionTemplate, GPSubpartitionTemplate.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate. WriteChildren and CreateObject must
		/// handle the children in the same order, or the reads would be cast to the wrong types.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : AST.Compound.CompoundSerializer<GPSubpartitionTemplate>
		{

			public override long Key => uniqueKey;

			protected override void WriteChildren(GPSubpartitionTemplate node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Subpartition);
				ctx.Write(node.Template);
				ctx.Write(node.Lpar);
				ctx.Write(node.TemplateSpec);
				ctx.Write(node.Rpar);
			}
		
			
			protected override GPSubpartitionTemplate CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return
					new GPSubpartitionTemplate(
						(GPKeyword)ctx.Read(),
						(AnsiSql.SqlKeyword)ctx.Read(),
						(AnsiSql.SqlPunctuator)ctx.Read(),
						(GPPartitionOrSubpartitionSpec)ctx.Read(),
						(AnsiSql.SqlPunctuator)ctx.Read(),
						0);
			}
		}

		private const long uniqueKey = 639276723828051305;

		#endregion

		#region    Copy and Rewrite

		/// <summary>
		/// Only TemplateSpec can be swapped; null keeps the current spec, and the other four
		/// children are reused as they are. TrackCopy records the link from this node to the copy,
		/// using the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public GPSubpartitionTemplate Copy(GPPartitionOrSubpartitionSpec templateSpec = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = GPEmit.Instance.CreateSubpartitionTemplate(this.Subpartition, this.Template, this.Lpar, templateSpec ?? this.TemplateSpec, this.Rpar);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Applies the replacer context to each child and rebuilds the node from the results
		/// through GPEmit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return GPEmit.Instance.CreateSubpartitionTemplate(ctx.Apply(this.Subpartition), ctx.Apply(this.Template), ctx.Apply(this.Lpar), ctx.Apply(this.TemplateSpec), ctx.Apply(this.Rpar));
		}
		#endregion

		#region Builder
		
		[ExcludeFromCodeCoverage]
		public new class Builder : AST.CompoundBuilder<GPSubpartitionTemplate>
		{
			public Builder(GPSubpartitionTemplate origin = null) : base(origin)
			{
				// Seeds the member from the origin, so the TemplateSpec getter returns the
				// existing spec before anything is set.
				if (origin != null)
				{
					this.templateSpec.Value = origin.TemplateSpec;
				}
			}
		
			public override int TypeId { get { return GPConstants.SubpartitionTemplate; } }
		
			AST.BaseBuilder.Member<GPPartitionOrSubpartitionSpec> templateSpec;
			
			public GPPartitionOrSubpartitionSpec TemplateSpec
			{
				get { return this.templateSpec.Value; }
				set
				{
					if (value == null) throw new ArgumentNullException("value", "TemplateSpec value can't be null.");
					this.templateSpec.SetValue(value, this);
				}
			}

			/// <summary>
			/// Returns a builder for the spec child from the given factory, stored in the same
			/// member, so a value and a child builder share one slot.
			/// </summary>
			public TBuilder GetTemplateSpecBuilder<TNode, TBuilder>(AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : GPPartitionOrSubpartitionSpec where TBuilder : AST.BaseBuilder, AST.IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.templateSpec);
			}

			public GPPartitionOrSubpartitionSpec.Builder GetTemplateSpecBuilder()
				 => GetTemplateSpecBuilder(GPPartitionOrSubpartitionSpec.Factory);
			
			public void SetTemplateSpecBuilder<TNode>(AST.IAstBuilder<TNode> builder) where TNode : GPPartitionOrSubpartitionSpec
			{
				this.templateSpec.SetBuilder(builder, this);
			}
			public AST.MemberProxy<GPPartitionOrSubpartitionSpec> GetTemplateSpecSlot()
			{
				return AST.BaseBuilder.CreateMemberProxy(this, (GPSubpartitionTemplate.Builder builder) => ref builder.templateSpec);
			}

			/// <summary>
			/// With an origin, the node is copied and the spec is replaced by the child builder's
			/// result, or else by the stored value. Without an origin, only the spec and comments
			/// go to GPEmit.SubpartitionTemplate. An ArgumentNullException from that call, such as
			/// from a spec that was never set, is turned into the builder's missing-member
			/// exception.
			/// </summary>
			protected override GPSubpartitionTemplate BuildImpl()
			{
				if (this.Origin != null) return this.Origin.Copy(templateSpec: this.templateSpec.Builder?.Build() ?? this.templateSpec.Value, this.CopyTrackerToken);
				else
				try
				{
					return GPEmit.Instance.SubpartitionTemplate(templateSpec: this.templateSpec.Builder?.Build() ?? this.templateSpec.Value, comments: this.Comments);
				}
				catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
			}
		}

		#endregion
		
	}

}
