/*
 * Defines two syntax-tree node types with read-only fields for a copy-from clause used as a
 * create-table option or property. VtAsCopyFrom holds the AS, COPY and FROM keywords, an optional
 * column list and a comma-separated sequence of VtAsCopyFromSource entries, each an expression
 * with an optional ON part. Both types expose their children through numbered slots, write and
 * read them in one fixed order in a nested Serializer, and rebuild themselves through
 * VtEmit.Instance in Copy and Replace. Each has a nested Builder that either edits an existing
 * node, which then goes through Copy, or assembles a new one through the factory. The internal
 * constructors check required members for null, while the serializer uses an unchecked overload.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
	#region Zenletia Generated Code
	#pragma warning disable 169
	#nullable disable annotations

	/// <summary>
	/// Required members are Aas, Copy_, From and FromSource; CopyColumnOption is an Option and is
	/// the only member not checked for null.
	/// </summary>
	public class VtAsCopyFrom : SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, IVtAst
	{
		public readonly SqlKeyword Aas;
		public readonly SqlKeyword Copy_;
		/// <summary>
		/// Option and Sequence members are handled through their own Fill, Serialize and Read
		/// methods rather than slot.Fill, ctx.Write and ctx.Read, as GetSlot and the Serializer
		/// show.
		/// </summary>
		public readonly Option<VtAsCopyColumns> CopyColumnOption;
		public readonly SqlKeyword From;
		public readonly Sequence<VtAsCopyFromSource,SqlComma> FromSource;

		/// <summary>
		/// Creates a compound node of type <see cref="VtAsCopyFrom" /> with all required members.
		/// </summary>
		internal VtAsCopyFrom(SqlKeyword aas, SqlKeyword copy_, Option<VtAsCopyColumns> copyColumnOption, SqlKeyword from, Sequence<VtAsCopyFromSource,SqlComma> fromSource)
		: this(MemberValidation(aas, copy_, from, fromSource) ? aas : null, copy_, copyColumnOption, from, fromSource, 0)
		{
		}

		/// <summary>
		/// Runs inside the constructor initializers, so the check happens before any base
		/// constructor. It either returns true, letting aas pass through unchanged, or throws for
		/// the first null member in the order Aas, Copy_, From, FromSource. For example, with copy_
		/// and from both null the exception names only Copy_.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword aas, SqlKeyword copy_, SqlKeyword from, Sequence<VtAsCopyFromSource,SqlComma> fromSource)
		{
			string memberName;
			if (aas == null) memberName = "Aas";
			else if (copy_ == null) memberName = "Copy_";
			else if (from == null) memberName = "From";
			else if (fromSource == null) memberName = "FromSource";
			else return true;

			throw new ArgumentNullException(memberName, $"VtAsCopyFrom must not contain null members.");
		}

		/// <summary>
		/// The int parameter only tells this unchecked overload apart from the validating one with
		/// the same member list. The Serializer calls it with 0, so deserialized nodes skip the
		/// null checks.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected VtAsCopyFrom(SqlKeyword aas, SqlKeyword copy_, Option<VtAsCopyColumns> copyColumnOption, SqlKeyword from, Sequence<VtAsCopyFromSource,SqlComma> fromSource, int __filler)
			: base(0)
		{
			// Reading InitToken makes sure the static constructor has run and copied
			// VtLanguageServices.InitToken before any instance is set up.
			_ = InitToken;
			this.Aas = aas;
			this.Copy_ = copy_;
			this.CopyColumnOption = copyColumnOption;
			this.From = from;
			this.FromSource = fromSource;
		}

		/// <summary>
		/// Same null checks as the first constructor, but the node also takes its source location
		/// from locationInfo.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal VtAsCopyFrom(SqlKeyword aas, SqlKeyword copy_, Option<VtAsCopyColumns> copyColumnOption, SqlKeyword from, Sequence<VtAsCopyFromSource,SqlComma> fromSource, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(aas, copy_, from, fromSource) ? aas : null, copy_, copyColumnOption, from, fromSource) {}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected VtAsCopyFrom(ref LocationInfo locationInfo, SqlKeyword aas, SqlKeyword copy_, Option<VtAsCopyColumns> copyColumnOption, SqlKeyword from, Sequence<VtAsCopyFromSource,SqlComma> fromSource) : base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Aas = aas;
			this.Copy_ = copy_;
			this.CopyColumnOption = copyColumnOption;
			this.From = from;
			this.FromSource = fromSource;
		}
		
		/// <summary>
		/// Passes isError straight to the base and sets no members, so all five stay null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected VtAsCopyFrom(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal VtAsCopyFrom(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

		/// <summary>
		/// Always marks the node as an error with every member null. NodeFactory uses this overload
		/// and the text overload for its error nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal VtAsCopyFrom(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected VtAsCopyFrom(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		/// <summary>
		/// AstType here and TypeId in the Builder both return VtConstants.AsCopyFrom.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => VtConstants.AsCopyFrom;

		/// <summary>
		/// Slots are numbered 0 to 4 in source order, matching SlotCount, the Serializer's write
		/// order and the order Replace applies members. Changing one of these means changing all of
		/// them. Index 5 or a negative index throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Aas);
				case 1: return slot.Fill(Copy_);
				// Slot 2 exists whether or not the option has a value; Option.Fill decides what it
				// reports.
				case 2: return CopyColumnOption.Fill(ref slot);
				case 3: return slot.Fill(From);
				case 4: return FromSource.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<VtAsCopyFrom, Builder>
		{
			public override Builder CreateBuilder(VtAsCopyFrom node)
			{
				return new Builder(node);
			}
			protected override VtAsCopyFrom CreateErrorNode(ref LocationInfo location)
			{
				return new VtAsCopyFrom(ref location);
			}

			protected override VtAsCopyFrom CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new VtAsCopyFrom(text);
			}
		}
		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		private static Factory<VtAsCopyFrom, Builder> factory = null;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<VtAsCopyFrom, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate, so a composition container can discover
		/// it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<VtAsCopyFrom>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order here must match the read order in CreateObject exactly, because
			/// CreateObject reads children by position.
			/// </summary>
			protected override void WriteChildren(VtAsCopyFrom node, SerializerContext ctx)
			{
				ctx.Write(node.Aas);
				ctx.Write(node.Copy_);
				node.CopyColumnOption.Serialize(ctx);
				ctx.Write(node.From);
				node.FromSource.Serialize(ctx);
			}

			protected override VtAsCopyFrom CreateObject(SerializerContext ctx)
			{
				// Each ctx.Read() consumes the next written child. C# evaluates arguments left to
				// right, so this reproduces WriteChildren's order. The trailing 0 selects the
				// unchecked constructor.
				return new VtAsCopyFrom((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<VtAsCopyColumns>.Read(ctx), (SqlKeyword)ctx.Read(), Sequence<VtAsCopyFromSource,SqlComma>.Read(ctx), 0);
			}
		}
		/// <summary>
		/// The value Serializer.Key reports for this node type.
		/// </summary>
		private const long uniqueKey = 639276723730597776;

		/// <summary>
		/// Only the option and the sequence can be replaced; the three keywords always come from
		/// this instance. A null argument keeps the current member, so Copy cannot clear
		/// FromSource. Passing an Option that has no value does replace CopyColumnOption with an
		/// empty one.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		/// <summary>
		/// Creates a copy of this instance with any provided changes.
		/// </summary>
		public VtAsCopyFrom Copy(Option<VtAsCopyColumns>? copyColumnOption = null, Sequence<VtAsCopyFromSource,SqlComma> fromSource = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var factory = VtEmit.Instance;
			VtAsCopyFrom result = factory.CreateAsCopyFrom(Aas, Copy_, copyColumnOption.HasValue ? copyColumnOption.Value : CopyColumnOption, From, fromSource ?? FromSource);
			// TrackCopy links the result to this node using the optional tracker token source; the
			// new node is returned either way.
			TrackCopy(result, trackerTokenSource); return result;
		}

		/// <summary>
		/// Every member, keywords included, goes through ctx.Apply in slot order, and a new node is
		/// built from the results through the factory.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			var factory = VtEmit.Instance;
			return factory.CreateAsCopyFrom(ctx.Apply<SqlKeyword>(Aas), ctx.Apply<SqlKeyword>(Copy_), ctx.Apply<VtAsCopyColumns>(CopyColumnOption), ctx.Apply<SqlKeyword>(From), ctx.Apply<VtAsCopyFromSource,SqlComma>(FromSource));
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services => VtLanguageServices.Instance;

		/// <summary> Node name constant. </summary>
		public const string NodeName = "AsCopyFrom";
		/// <summary>
		/// Set once by the static constructor. Instance constructors read it only to force that
		/// constructor to run first.
		/// </summary>
		static Nil InitToken;

		static VtAsCopyFrom()
		{
			InitToken = VtLanguageServices.InitToken;
		}
		/// <summary>
		/// Edits without changing a node: with an origin, BuildImpl returns a copy of it; without
		/// one, it builds a fresh node. Keywords are not held in the builder.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<VtAsCopyFrom>
		{
			/// <summary>
			/// The option is a Member that can hold a plain value or a nested builder. The sequence
			/// is kept as a value plus a SequenceBuilder created on demand.
			/// </summary>
			private BaseBuilder.Member<VtAsCopyColumns> copyColumnOption;
			private Sequence<VtAsCopyFromSource, SqlComma> fromSource;
			private SequenceBuilder<VtAsCopyFromSource, SqlComma> fromSourceBuilder;
			public Builder(VtAsCopyFrom origin = null) : base(origin)
			{
				if (origin != null)
				{
					// If the origin's option is absent, the member keeps its default.
					if (origin.CopyColumnOption.HasValue)
						this.copyColumnOption.Value = origin.CopyColumnOption.Value;
					this.fromSource = origin.FromSource;
				}
			}

			public override int TypeId => VtConstants.AsCopyFrom;

			public VtAsCopyColumns CopyColumnOption
			{
				get { return copyColumnOption.Value; }
				set { copyColumnOption.SetValue(value, this); }
			}
			public TBuilder GetCopyColumnOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : VtAsCopyColumns where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref copyColumnOption);
			}

			public VtAsCopyColumns.Builder GetCopyColumnOptionBuilder()
			{
				return GetCopyColumnOptionBuilder(VtAsCopyColumns.Factory);
			}

			public void SetCopyColumnOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : VtAsCopyColumns
			{
				copyColumnOption.SetBuilder(builder, this);
			}

			public MemberProxy<VtAsCopyColumns> GetCopyColumnOptionSlot()
			{
				return CreateMemberProxy(this, x => ref x.copyColumnOption);
			}
			public SequenceBuilder<VtAsCopyFromSource,SqlComma> FromSourceBuilder
			{
				get
				{
					// Created from whatever fromSource holds at first access and kept afterwards,
					// so later edits go through this builder.
					if (this.fromSourceBuilder == null) this.fromSourceBuilder = CreateSequenceBuilder(fromSource);
					return this.fromSourceBuilder;
				}
			}

			public Sequence<VtAsCopyFromSource,SqlComma> FromSource
			{
				get { return this.fromSource; }
				set
				{
					// Dropping the cached builder makes the new sequence win at build time, and
					// any edits made through the old FromSourceBuilder are discarded.
					this.fromSource = value;
					SetModified();
					this.fromSourceBuilder = null;
				}
			}

			protected override VtAsCopyFrom BuildImpl()
			{
				// For both members, a nested builder's result takes precedence over a stored
				// value. The option is always wrapped with Option.New, so Copy treats it as
				// supplied and never falls back to the origin's option.
				if (this.Origin != null)
					return Origin.Copy(Option.New<VtAsCopyColumns>(copyColumnOption.Builder?.Build() ?? copyColumnOption.Value), this.fromSourceBuilder?.Build() ?? fromSource, CopyTrackerToken);
				var factory = VtEmit.Instance;
				try
				{
					// With no origin, the factory's AsCopyFrom receives only the option, the
					// sequence and the builder's Comments.
					return factory.AsCopyFrom(copyColumnOption.Builder?.Build() ?? copyColumnOption.Value,this.fromSourceBuilder?.Build() ?? fromSource, Comments);
				}
				catch(ArgumentNullException ex)
				{
					// An ArgumentNullException from the factory is rethrown in the form
					// GetMissingMemberException gives it.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}

	/// <summary>
	/// Unlike VtAsCopyFrom, this node derives from VtCompound and has no InitToken. Source is its
	/// only required member.
	/// </summary>
	public class VtAsCopyFromSource : VtCompound
	{
		public readonly SqlExpr Source;
		public readonly Option<VtFromSourceOn> OnOption;

		/// <summary> Node name constant. </summary>
		public const string NodeName = "AsCopyFromSource";
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		/// <summary>
		/// Creates a compound node of type <see cref="VtAsCopyFromSource" /> with all required members.
		/// </summary>
		internal VtAsCopyFromSource(SqlExpr source, Option<VtFromSourceOn> onOption)
		: this(MemberValidation(source) ? source : null, onOption, 0)
		{
		}

		/// <summary>
		/// Returns true or throws ArgumentNullException naming Source; OnOption is not checked.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr source)
		{
			string memberName;
			if (source == null) memberName = "Source";
			else return true;

			throw new ArgumentNullException(memberName, $"VtAsCopyFromSource must not contain null members.");
		}

		/// <summary>
		/// Unchecked overload selected by the int parameter; the Serializer passes 0 here.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected VtAsCopyFromSource(SqlExpr source, Option<VtFromSourceOn> onOption, int __filler)
			: base(0)
		{
			this.Source = source;
			this.OnOption = onOption;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal VtAsCopyFromSource(SqlExpr source, Option<VtFromSourceOn> onOption, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(source) ? source : null, onOption) {}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected VtAsCopyFromSource(ref LocationInfo locationInfo, SqlExpr source, Option<VtFromSourceOn> onOption) : base(ref locationInfo, false)
		{
			this.Source = source;
			this.OnOption = onOption;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected VtAsCopyFromSource(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal VtAsCopyFromSource(Sequence<PlainAtom> text) : base(text) {}

		/// <summary>
		/// Always an error node with both members unset. NodeFactory uses this overload and the
		/// text overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal VtAsCopyFromSource(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected VtAsCopyFromSource(PlainAtom node)
			: base(node)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => VtConstants.AsCopyFromSource;

		/// <summary>
		/// Two slots: Source at 0 and OnOption at 1, the same order the Serializer writes them and
		/// Replace applies them.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Source);
				case 1: return OnOption.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<VtAsCopyFromSource, Builder>
		{
			public override Builder CreateBuilder(VtAsCopyFromSource node)
			{
				return new Builder(node);
			}
			protected override VtAsCopyFromSource CreateErrorNode(ref LocationInfo location)
			{
				return new VtAsCopyFromSource(ref location);
			}

			protected override VtAsCopyFromSource CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new VtAsCopyFromSource(text);
			}
		}
		private static Factory<VtAsCopyFromSource, Builder> factory = null;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<VtAsCopyFromSource, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<VtAsCopyFromSource>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(VtAsCopyFromSource node, SerializerContext ctx)
			{
				ctx.Write(node.Source);
				node.OnOption.Serialize(ctx);
			}

			protected override VtAsCopyFromSource CreateObject(SerializerContext ctx)
			{
				// Reads Source and then OnOption, matching WriteChildren; the 0 selects the
				// unchecked constructor.
				return new VtAsCopyFromSource((SqlExpr)ctx.Read(), Option<VtFromSourceOn>.Read(ctx), 0);
			}
		}
		private const long uniqueKey = 639276723730599854;

		/// <summary>
		/// A null source keeps the current Source, so Copy cannot clear Source. An onOption whose
		/// nullable wrapper has a value replaces OnOption even if that Option is empty.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		/// <summary>
		/// Creates a copy of this instance with any provided changes.
		/// </summary>
		public VtAsCopyFromSource Copy(SqlExpr source = null, Option<VtFromSourceOn>? onOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var factory = VtEmit.Instance;
			VtAsCopyFromSource result = factory.CreateAsCopyFromSource(source ?? Source, onOption.HasValue ? onOption.Value : OnOption);
			TrackCopy(result, trackerTokenSource); return result;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			var factory = VtEmit.Instance;
			return factory.CreateAsCopyFromSource(ctx.Apply<SqlExpr>(Source), ctx.Apply<VtFromSourceOn>(OnOption));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<VtAsCopyFromSource>
		{
			/// <summary>
			/// Both members are Member slots that can hold a value or a nested builder.
			/// </summary>
			private BaseBuilder.Member<SqlExpr> source;
			private BaseBuilder.Member<VtFromSourceOn> onOption;
			public Builder(VtAsCopyFromSource origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Source is copied directly, while OnOption is copied only when the origin has
					// one.
					this.source.Value = origin.Source;
					if (origin.OnOption.HasValue)
						this.onOption.Value = origin.OnOption.Value;
				}
			}

			public override int TypeId => VtConstants.AsCopyFromSource;

			public SqlExpr Source
			{
				get { return source.Value; }
				set
				{
					// Null is rejected here rather than at build time, so this setter cannot clear
					// Source.
					if(value == null) throw new System.ArgumentNullException(nameof(value), "Source value can't be null.");	
					source.SetValue(value, this);
					
				}
			}
			public TBuilder GetSourceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref source);
			}

			public void SetSourceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				source.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetSourceSlot()
			{
				return CreateMemberProxy(this, x => ref x.source);
			}
			public VtFromSourceOn OnOption
			{
				get { return onOption.Value; }
				set { onOption.SetValue(value, this); }
			}
			public TBuilder GetOnOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : VtFromSourceOn where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref onOption);
			}

			public void SetOnOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : VtFromSourceOn
			{
				onOption.SetBuilder(builder, this);
			}

			public MemberProxy<VtFromSourceOn> GetOnOptionSlot()
			{
				return CreateMemberProxy(this, x => ref x.onOption);
			}
			/// <summary>
			/// Source is read through source.GetValue(). OnOption uses its nested builder's result
			/// if there is one, otherwise its stored value, and is wrapped with Option.New before
			/// Copy.
			/// </summary>
			protected override VtAsCopyFromSource BuildImpl()
			{
				if (this.Origin != null)
					return Origin.Copy(source.GetValue(), Option.New<VtFromSourceOn>(onOption.Builder?.Build() ?? onOption.Value), CopyTrackerToken);
				var factory = VtEmit.Instance;
				try
				{
					// Any ArgumentNullException from the factory is rethrown through
					// GetMissingMemberException.
					return factory.AsCopyFromSource(source.GetValue(), onOption.Builder?.Build() ?? onOption.Value);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}

	#pragma warning restore 169
	#nullable restore
	#endregion
}
