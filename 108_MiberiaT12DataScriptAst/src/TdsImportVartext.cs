/*
 * Represents an import statement that reads delimited "vartext" input, holding its keyword,
 * separator literal, optional defer-columns and defer-limit clauses, and target file or DD name.
 * Constructors fill the fields, and GetSlot exposes the seven children in one fixed order. The
 * Copy methods and Replace rebuild nodes through TdsEmit.Instance. Builder gathers edits and
 * either copies its origin node or emits a new one. Serializer writes the children in slot order,
 * and CreateObject must read them back in that same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Script.Ast
{
	public partial class TdsImportVartext : TdsImport, ITdsScriptTopLevelStatement, SnowFlake.Common.Script.Ast.IScriptTopLevelElement, Zenletia.Common.AST.ICompound, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable, ITdsScriptStatement, SnowFlake.Common.Script.Ast.IScriptStat, SnowFlake.Common.Script.Ast.IScriptCompound, Zenletia.Common.AST.IStatement, ITdsCompound
	{
		public readonly TdsKeyword Vartext;
		public readonly TdsLiteral Separator;
		/// <summary>
		/// Empty Option when the statement has no defer-columns clause; the same holds for
		/// DeferLimit.
		/// </summary>
		public readonly Option<TdsDeferCols> DeferCols;
		public readonly Option<TdsDeferLimit> DeferLimit;
		public readonly TdsFileOrDdName File;
		public new const string NodeName = "ImportVartext";

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsImportVartext, Builder>
		{
			/// <summary>
			/// Error nodes are built from a location or from raw text, with none of the member
			/// fields set.
			/// </summary>
			protected override TdsImportVartext CreateErrorNode(ref LocationInfo location)
			{
				return new TdsImportVartext(ref location);
			}

			protected override TdsImportVartext CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsImportVartext(text);
			}
			public override Builder CreateBuilder(TdsImportVartext node)
			{
				return new Builder(node);
			}
		}

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword import, TdsKeyword vartext, TdsLiteral separator, TdsFileOrDdName file)
		{
			// Checks the members in parameter order and reports only the first null one: if both
			// vartext and file are null, the reported name is "Vartext". Point and the optional
			// members are not checked.
			var paramName = import == null ? TdsImport.NodeName
						: vartext == null ? "Vartext"
						: separator == null ? "Separator"
						: file == null ? "File"
						: null;
			if (paramName != null)
				throw new System.ArgumentNullException(paramName, "TdsImportVartext must not contain null members.");
			return true;
		}

		/// <summary>
		/// The trailing 0 selects the protected overload that takes no location; the int parameter
		/// exists only to tell the overloads apart.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsImportVartext(Option<TdsOperator> point, TdsKeyword import, TdsKeyword vartext, TdsLiteral separator, Option<TdsDeferCols> deferCols, Option<TdsDeferLimit> deferLimit, TdsFileOrDdName file) : this(point, import, vartext, separator, deferCols, deferLimit, file, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsImportVartext(Option<TdsOperator> point, TdsKeyword import, TdsKeyword vartext, TdsLiteral separator, Option<TdsDeferCols> deferCols, Option<TdsDeferLimit> deferLimit, TdsFileOrDdName file, ref LocationInfo locationInfo) : this(ref locationInfo, point, import, vartext, separator, deferCols, deferLimit, file) { }

		[ExcludeFromCodeCoverage]
		protected TdsImportVartext(
			Option<TdsOperator> point,
			TdsKeyword import,
			TdsKeyword vartext,
			TdsLiteral separator,
			Option<TdsDeferCols> deferCols,
			Option<TdsDeferLimit> deferLimit,
			TdsFileOrDdName file,
			int __filler)
			: base(point, import, 0)
		{
			this.Vartext = vartext;
			this.Separator = separator;
			this.DeferCols = deferCols;
			this.DeferLimit = deferLimit;
			this.File = file;
		}

		[ExcludeFromCodeCoverage]
		protected TdsImportVartext(
			ref LocationInfo locationInfo,
			Option<TdsOperator> point,
			TdsKeyword import,
			TdsKeyword vartext,
			TdsLiteral separator,
			Option<TdsDeferCols> deferCols,
			Option<TdsDeferLimit> deferLimit,
			TdsFileOrDdName file)
			: base(ref locationInfo, point, import)
		{
			this.Vartext = vartext;
			this.Separator = separator;
			this.DeferCols = deferCols;
			this.DeferLimit = deferLimit;
			this.File = file;
		}

		/// <summary>
		/// Lets a subclass choose the error flag; the LocationInfo-only overload below always
		/// passes true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsImportVartext(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsImportVartext(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsImportVartext(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsImportVartext(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdsConstants.ImportVartext; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indices 0 to 6 follow constructor parameter order. Optional children fill the slot
			// through Option.Fill, and any other index throws ArgumentException.
			switch (index)
			{
				case 0: return this.Point.Fill(ref slot);
				case 1: return slot.Fill(this.Import);
				case 2: return slot.Fill(this.Vartext);
				case 3: return slot.Fill(this.Separator);
				case 4: return this.DeferCols.Fill(ref slot);
				case 5: return this.DeferLimit.Fill(ref slot);
				case 6: return slot.Fill(this.File);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			// Must equal the number of cases handled in GetSlot.
			get { return 7; }
		}

		[ExcludeFromCodeCoverage]
		public new static Factory<TdsImportVartext, Builder> Factory
		{
			get
			{
				// Created on first access and then reused for every later call.
				if (factory == null)
					factory = new NodeFactory();
				return factory;
			}
		}


		[ExcludeFromCodeCoverage]
		protected override TdsImport CopyImport(bool? point, ICopyTrackerTokenSource trackerTokenSource)
		{
			// point is three-state: null keeps the current Point, true creates a fresh Point
			// operator, and false clears it to an empty Option. All other children are reused
			// unchanged.
			var copy = TdsEmit.Instance.CreateImportVartext(
				point.HasValue ? (point.Value ? TdsEmit.Instance.Operator(Operator.Point) : Option.Empty) : Point,
				Import,
				Vartext,
				Separator,
				DeferCols,
				DeferLimit,
				File);
			// Links the new node to this one through the tracker token source before returning it.
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
		{
			// Same three-state point handling as CopyImport; only the declared return type
			// differs.
			var copy = TdsEmit.Instance.CreateImportVartext(
				point.HasValue ? (point.Value ? TdsEmit.Instance.Operator(Operator.Point) : Option.Empty) : Point,
				Import,
				Vartext,
				Separator,
				DeferCols,
				DeferLimit,
				File);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[ExcludeFromCodeCoverage]
		public TdsImportVartext Copy(bool? point = null, TdsLiteral separator = null, Option<TdsDeferCols>? deferCols = null, Option<TdsDeferLimit>? deferLimit = null, TdsFileOrDdName file = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current value, so Copy cannot clear separator or file. The
			// optional clauses use nullable Options: null keeps the current clause, while an
			// explicit empty Option removes it.
			var copy = TdsEmit.Instance.CreateImportVartext(
				point.HasValue ? (point.Value ? TdsEmit.Instance.Operator(Operator.Point) : Option.Empty) : Point,
				Import,
				Vartext,
				separator == null ? Separator : separator,
				deferCols.HasValue ? deferCols.Value : DeferCols,
				deferLimit.HasValue ? deferLimit.Value : DeferLimit,
				file == null ? File : file);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to every child in slot order and builds a new node.
			// Unlike the Copy methods, it does not call TrackCopy.
			return TdsEmit.Instance.CreateImportVartext(
				ctx.Apply(Point),
				ctx.Apply(Import),
				ctx.Apply(Vartext),
				ctx.Apply(Separator),
				ctx.Apply(DeferCols),
				ctx.Apply(DeferLimit),
				ctx.Apply(File));
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdsImportVartext>
		{
			public Builder(TdsImportVartext origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// point is set only when the origin has a Point, so otherwise it stays null,
					// which means "keep" when BuildImpl calls Copy.
					if (origin.Point.HasValue)
						this.point = origin.Point.HasValue;
					this.separator = origin.Separator;
					// Optional clauses are seeded only when present, leaving the member unset
					// otherwise.
					if (origin.DeferCols.HasValue)
						this.deferCols.Value = origin.DeferCols.Value;
					if (origin.DeferLimit.HasValue)
						this.deferLimit.Value = origin.DeferLimit.Value;
					this.file.Value = origin.File;
				}
			}
			public override int TypeId => TdsConstants.ImportVartext;
			private bool? point;
			public bool? Point
			{
				get
				{
					return point;
				}
				set
				{
					point = value;
					SetModified();
				}
			}

			private TdsLiteral separator;
			public TdsLiteral Separator
			{
				get
				{
					return separator;
				}
				set
				{
					// A null separator is rejected only in a builder with no origin; with an
					// origin, null makes Copy keep the origin's separator.
					if (Origin == null && value == null)
						throw new System.ArgumentNullException(nameof(value), "Separator value can't be null.");
					separator = value;
					SetModified();
				}
			}

			private BaseBuilder.Member<TdsDeferCols> deferCols;
			public TdsDeferCols DeferCols
			{
				get
				{
					return deferCols.Value;
				}
				set
				{
					deferCols.SetValue(value, this);
				}
			}
			public TBuilder GetDeferColsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsDeferCols where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsDeferCols, TNode, TBuilder>(factory, ref deferCols);
			}
			public void SetDeferColsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsDeferCols
			{
				deferCols.SetBuilder(builder, this);
			}
			public MemberProxy<TdsDeferCols> GetDeferColsSlot()
			{
				return CreateMemberProxy<Builder, TdsDeferCols>(this, builder => ref builder.deferCols);
			}

			private BaseBuilder.Member<TdsDeferLimit> deferLimit;
			public TdsDeferLimit DeferLimit
			{
				get
				{
					return deferLimit.Value;
				}
				set
				{
					deferLimit.SetValue(value, this);
				}
			}
			public TBuilder GetDeferLimitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsDeferLimit where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsDeferLimit, TNode, TBuilder>(factory, ref deferLimit);
			}
			public void SetDeferLimitBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsDeferLimit
			{
				deferLimit.SetBuilder(builder, this);
			}
			public MemberProxy<TdsDeferLimit> GetDeferLimitSlot()
			{
				return CreateMemberProxy<Builder, TdsDeferLimit>(this, builder => ref builder.deferLimit);
			}

			private BaseBuilder.Member<TdsFileOrDdName> file;
			public TdsFileOrDdName File
			{
				get
				{
					return file.Value;
				}
				set
				{
					// Unlike Separator, File rejects null even when the builder has an origin.
					file.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "File value can't be null."), this);
				}
			}
			public TBuilder GetFileBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsFileOrDdName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsFileOrDdName, TNode, TBuilder>(factory, ref file);
			}
			/// <summary>
			/// Convenience overload that uses the default TdsFileOrDdName factory.
			/// </summary>
			public TdsFileOrDdName.Builder GetFileBuilder()
			{
				return GetFileBuilder(TdsFileOrDdName.Factory);
			}
			public void SetFileBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsFileOrDdName
			{
				file.SetBuilder(builder, this);
			}
			public MemberProxy<TdsFileOrDdName> GetFileSlot()
			{
				return CreateMemberProxy<Builder, TdsFileOrDdName>(this, builder => ref builder.file);
			}


			protected override TdsImportVartext BuildImpl()
			{
				// With an origin, the node is produced through Copy so that copy tracking applies.
				// For each optional clause, a pending nested builder's result takes precedence
				// over the stored value.
				if (Origin != null)
				{
					return Origin.Copy(
						point: point,
						separator: separator,
						deferCols: Option.New(deferCols.Builder?.Build() ?? deferCols.Value),
						deferLimit: Option.New(deferLimit.Builder?.Build() ?? deferLimit.Value),
						file: file.GetValue(),
						trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try
					{
						// Without an origin, a new node is emitted, and the builder's comments are
						// attached to it.
						return TdsEmit.Instance.ImportVartext(
							separator: separator,
							file: file.GetValue(),
							point: point,
							deferCols: deferCols.Builder?.Build() ?? deferCols.Value,
							deferLimit: deferLimit.Builder?.Build() ?? deferLimit.Value,
							comments: Comments);
					}
					catch (System.ArgumentNullException exception)
					{
						// A null required member, such as a missing separator or file, surfaces as
						// an ArgumentNullException. It is turned into the builder's missing-member
						// exception.
						throw GetMissingMemberException(exception);
					}
				}

			}
		}

		/// <summary>
		/// Identifies this node type in serialized data and is returned by Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723738623335L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsImportVartext>
		{
			public override long Key
			{
				get
				{
					return TdsImportVartext.uniqueKey;
				}
			}

			protected override void WriteChildren(TdsImportVartext node, SerializerContext ctx)
			{
				// Write order must match both the read order in CreateObject and the GetSlot
				// indices. Optional children serialize through their Option so that absence is
				// recorded.
				node.Point.Serialize(ctx);
				ctx.Write(node.Import);
				ctx.Write(node.Vartext);
				ctx.Write(node.Separator);
				node.DeferCols.Serialize(ctx);
				node.DeferLimit.Serialize(ctx);
				ctx.Write(node.File);
			}

			protected override TdsImportVartext CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so the node is rebuilt without a LocationInfo
				// argument.
				return new TdsImportVartext(
					Option<TdsOperator>.Read(ctx),
					(TdsKeyword)ctx.Read(),
					(TdsKeyword)ctx.Read(),
					(TdsLiteral)ctx.Read(),
					Option<TdsDeferCols>.Read(ctx),
					Option<TdsDeferLimit>.Read(ctx),
					(TdsFileOrDdName)ctx.Read(),
					0);
			}
		}

	}
}
