/*
 * Holds an immutable syntax node for a partition element body. It has an optional partition name,
 * a keyword, a left punctuator, a comma-separated sequence of SQL expressions and a right
 * punctuator. The validating constructors check only the four required members, then chain to
 * protected constructors that assign fields. GetSlot and the Serializer hand the optional name and
 * the sequence to those types' own Fill, Serialize and Read methods, keeping one child order
 * throughout. The nested Builder tracks the name and the value list, the list either as a whole
 * sequence or through a lazily created sequence builder.
 */
using System;
using System.Diagnostics.CodeAnalysis;
// for generated code only
using AST = Zenletia.Common.AST;
using AnsiSqlExpr = Miberia.AnsiSql.AST;

namespace Miberia.GP.Sql.Ast
{
	using AnsiSql = Miberia.AnsiSql.AST;
	public partial class GPValuesPartitionElement : GPPartitionElementBody
	{
		/// <summary>
		/// An Option, so the name may be absent; MemberValidation does not check it.
		/// </summary>
		public readonly AST.Option<GPPartitionName> PartitionName;
		public readonly AnsiSql.SqlKeyword Values;
		public readonly AnsiSql.SqlPunctuator Lpar;
		public readonly AST.Sequence<AnsiSqlExpr.SqlExpr, AnsiSql.SqlComma> ListValues;
		public readonly AnsiSql.SqlPunctuator Rpar;

		/// <summary>
		/// Checks Values, Lpar, ListValues and Rpar in that order and names the first null. Only a
		/// null ListValues reference is rejected; its contents are not inspected.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(AnsiSql.SqlKeyword values, AnsiSql.SqlPunctuator lpar, AST.Sequence<AnsiSqlExpr.SqlExpr, AnsiSql.SqlComma> listValues, AnsiSql.SqlPunctuator rpar)
		{
			var noNullField =
				values == null ? "Values" :
				lpar == null ? "Lpar" :
				listValues == null ? "ListValues" :
				rpar == null ? "Rpar" :
                null;
			
			if (noNullField != null) throw new ArgumentNullException(noNullField, "GPValuesPartitionElement must not contain null members.");
			return true;
		}
	
		/// <summary>
		/// The conditional lets validation run in the initializer; the default branch is never
		/// reached, because MemberValidation returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPValuesPartitionElement(AST.Option<GPPartitionName> partitionName, AnsiSql.SqlKeyword values, AnsiSql.SqlPunctuator lpar, AST.Sequence<AnsiSqlExpr.SqlExpr, AnsiSql.SqlComma> listValues, AnsiSql.SqlPunctuator rpar) : this(MemberValidation(values, lpar, listValues, rpar) ? partitionName : default, values, lpar, listValues, rpar, 0) { }

		[ExcludeFromCodeCoverage]
		internal GPValuesPartitionElement(AST.Option<GPPartitionName> partitionName, AnsiSql.SqlKeyword values, AnsiSql.SqlPunctuator lpar, AST.Sequence<AnsiSqlExpr.SqlExpr, AnsiSql.SqlComma> listValues, AnsiSql.SqlPunctuator rpar, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(values, lpar, listValues, rpar) ? partitionName : default, values, lpar, listValues, rpar) { }

		/// <summary>
		/// Assigns without checks; the Serializer's CreateObject calls this overload, so
		/// deserialized nodes are not validated.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPValuesPartitionElement(AST.Option<GPPartitionName> partitionName, AnsiSql.SqlKeyword values, AnsiSql.SqlPunctuator lpar, AST.Sequence<AnsiSqlExpr.SqlExpr, AnsiSql.SqlComma> listValues, AnsiSql.SqlPunctuator rpar, int __filler) : base (0)
		{
			this.PartitionName = partitionName;
			this.Values = values;
			this.Lpar = lpar;
			this.ListValues = listValues;
			this.Rpar = rpar;
		}
	
		[ExcludeFromCodeCoverage]
		protected GPValuesPartitionElement(ref AST.LocationInfo locationInfo, AST.Option<GPPartitionName> partitionName, AnsiSql.SqlKeyword values, AnsiSql.SqlPunctuator lpar, AST.Sequence<AnsiSqlExpr.SqlExpr, AnsiSql.SqlComma> listValues, AnsiSql.SqlPunctuator rpar) : base (ref locationInfo, false)
		{
			this.PartitionName = partitionName;
			this.Values = values;
			this.Lpar = lpar;
			this.ListValues = listValues;
			this.Rpar = rpar;
		}
	
		/// <summary>
		/// Error and raw-text constructors below leave every child at its default; NodeFactory uses
		/// the location and text variants for error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPValuesPartitionElement(ref AST.LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
		{
		}
	
		[ExcludeFromCodeCoverage]
		protected internal GPValuesPartitionElement(AST.Sequence<AST.PlainAtom> text) : base(text)
		{
		}
	
		[ExcludeFromCodeCoverage]
		protected internal GPValuesPartitionElement(ref AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
	
		[ExcludeFromCodeCoverage]
		protected GPValuesPartitionElement(AST.PlainAtom node) : base(node)
		{
		}
	
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return GPConstants.ValuesPartitionElement; }
		}
	
		/// <summary>
		/// Slots 0 and 3 delegate to the Option and Sequence Fill methods, so those types decide
		/// how an absent name or the list fills the slot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref AST.Slot slot)
		{
			switch (index)
			{
				case 0: return this.PartitionName.Fill(ref slot);
				case 1: return slot.Fill(this.Values);
				case 2: return slot.Fill(this.Lpar);
				case 3: return this.ListValues.Fill(ref slot);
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
		private class NodeFactory : AST.Factory<GPValuesPartitionElement, GPValuesPartitionElement.Builder>
		{
			protected override GPValuesPartitionElement CreateErrorNode(ref AST.LocationInfo location)
			{
				return new GPValuesPartitionElement(ref location);
			}

			protected override GPValuesPartitionElement CreateErrorNode(AST.Sequence<AST.PlainAtom> text)
			{
				return new GPValuesPartitionElement(text);
			}

			public override GPValuesPartitionElement.Builder CreateBuilder(GPValuesPartitionElement node)
			{
				return new GPValuesPartitionElement.Builder(node);
			}
		}
	

		public const string NodeName = "ValuesPartitionElement";

		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static AST.Factory<GPValuesPartitionElement, GPValuesPartitionElement.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : AST.Compound.CompoundSerializer<GPValuesPartitionElement>
		{

			public override long Key => uniqueKey;

			/// <summary>
			/// Option and Sequence serialize themselves; CreateObject reads them back with their
			/// static Read methods in the same position.
			/// </summary>
			protected override void WriteChildren(GPValuesPartitionElement node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				node.PartitionName.Serialize(ctx);
				ctx.Write(node.Values);
				ctx.Write(node.Lpar);
				node.ListValues.Serialize(ctx);
				ctx.Write(node.Rpar);
			}
		
			
			protected override GPValuesPartitionElement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return
					new GPValuesPartitionElement(
						AST.Option<GPPartitionName>.Read(ctx),
						(AnsiSql.SqlKeyword)ctx.Read(),
						(AnsiSql.SqlPunctuator)ctx.Read(),
						AST.Sequence<AnsiSqlExpr.SqlExpr, AnsiSql.SqlComma>.Read(ctx),
						(AnsiSql.SqlPunctuator)ctx.Read(),
						0);
			}
		}

		private const long uniqueKey = 639276723828053713;

		#endregion

		#region    Copy and Rewrite

		/// <summary>
		/// partitionName is a nullable Option: null keeps the current name, while any supplied
		/// Option, including an empty one, replaces it. A null listValues keeps the existing list,
		/// and the keyword and punctuators are always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public GPValuesPartitionElement Copy(AST.Option<GPPartitionName>? partitionName = null, AST.Sequence<AnsiSqlExpr.SqlExpr, AnsiSql.SqlComma> listValues = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = GPEmit.Instance.CreateValuesPartitionElement(partitionName.HasValue ? partitionName.Value : this.PartitionName, this.Values, this.Lpar, listValues ?? this.ListValues, this.Rpar);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return GPEmit.Instance.CreateValuesPartitionElement(ctx.Apply(this.PartitionName), ctx.Apply(this.Values), ctx.Apply(this.Lpar), ctx.Apply(this.ListValues), ctx.Apply(this.Rpar));
		}
		#endregion

		#region Builder
		
		[ExcludeFromCodeCoverage]
		public new class Builder : AST.CompoundBuilder<GPValuesPartitionElement>
		{
			/// <summary>
			/// Copies the name only when the origin has one. The list is taken as a sequence, and
			/// no sequence builder exists until ListValuesBuilder is read.
			/// </summary>
			public Builder(GPValuesPartitionElement origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.PartitionName.HasValue) this.partitionName.Value = origin.PartitionName.Value;
					this.listValues = origin.ListValues;
				}
			}
		
			public override int TypeId { get { return GPConstants.ValuesPartitionElement; } }
		
			AST.BaseBuilder.Member<GPPartitionName> partitionName;
			
			public GPPartitionName PartitionName
			{
				get { return this.partitionName.Value; }
				// No null check here, unlike the required children of other builders, since the
				// name is optional.
				set { this.partitionName.SetValue(value, this); }
			}

			public TBuilder GetPartitionNameBuilder<TNode, TBuilder>(AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : GPPartitionName where TBuilder : AST.BaseBuilder, AST.IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.partitionName);
			}

			public void SetPartitionNameBuilder<TNode>(AST.IAstBuilder<TNode> builder) where TNode : GPPartitionName
			{
				this.partitionName.SetBuilder(builder, this);
			}
			public AST.MemberProxy<GPPartitionName> GetPartitionNameSlot()
			{
				return AST.BaseBuilder.CreateMemberProxy(this, (GPValuesPartitionElement.Builder builder) => ref builder.partitionName);
			}
		
			AST.Sequence<AnsiSqlExpr.SqlExpr, AnsiSql.SqlComma> listValues;
			AST.SequenceBuilder<AnsiSqlExpr.SqlExpr, AnsiSql.SqlComma> listValuesBuilder;
			public AST.SequenceBuilder<AnsiSqlExpr.SqlExpr, AnsiSql.SqlComma> ListValuesBuilder
			{
				// The first access creates a sequence builder from the current list. From then on
				// BuildImpl prefers that builder's output over the stored sequence.
				get { return this.listValuesBuilder ?? (this.listValuesBuilder = this.CreateSequenceBuilder(this.listValues)); }
			}
			
			public AST.Sequence<AnsiSqlExpr.SqlExpr, AnsiSql.SqlComma> ListValues
			{
				get { return this.listValues; }
				// Replacing the list drops any sequence builder, so the new value is the one used
				// at build time; SetModified flags the change.
				set
				{
					this.listValues = value;
					this.SetModified();
					this.listValuesBuilder = null;
				}
			}

			/// <summary>
			/// With an origin, the name is always wrapped by Option.New and passed as a value. Copy
			/// therefore takes the name from this builder instead of falling back to the origin's.
			/// Without an origin, GPEmit.ValuesPartitionElement builds the node, and an
			/// ArgumentNullException is turned into the missing-member exception.
			/// </summary>
			protected override GPValuesPartitionElement BuildImpl()
			{
				if (this.Origin != null) return this.Origin.Copy(partitionName: AST.Option.New(this.partitionName.Builder?.Build() ?? this.partitionName.Value), listValues: this.listValuesBuilder?.Build() ?? this.listValues, this.CopyTrackerToken);
				else
				try
				{
					return GPEmit.Instance.ValuesPartitionElement(partitionName: this.partitionName.Builder?.Build() ?? this.partitionName.Value, listValues: this.listValuesBuilder?.Build() ?? this.listValues, comments: this.Comments);
				}
				catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
			}
		}

		#endregion
		
	}

}
