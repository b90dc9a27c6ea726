/*
 * Represents a Snowflake PUT statement as an immutable AST node with four children: the PUT
 * keyword, a file, a stage name and a sequence of options. The public constructors reject null
 * children before chaining to protected ones that store the fields, while the serializer rebuilds
 * nodes through an unchecked overload. GetSlot exposes the children in one fixed order, and
 * Replace and the serializer follow that same order. New nodes come from SfEmit, reached through
 * Copy, Replace or the nested Builder, which either edits a copy of an existing node or assembles
 * a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using static Zenletia.Common.AST.BaseBuilder;

namespace Miberia.SnowFlake.Sql.Ast
{
	public class SfPut : SqlStat, ISqlTopLevelStatement, ISqlStatement, IScriptTopLevelElement, ISfAst
	{
		public readonly SfKeyword Put;
		public readonly ISfFile File;
		public readonly SfAtName Stage;
		public readonly Sequence<SfPutOption> Options;

		public const string NodeName = "Put";

		private static readonly Zenletia.Common.Nil InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276724023061999L;

		/// <summary>
		/// Reading SfLanguageServices.InitToken here makes SfLanguageServices initialize before the
		/// first SfPut is created or any of its static members is used.
		/// </summary>
		static SfPut()
		{
			InitToken = SfLanguageServices.InitToken;
		}

		#region Constructors

		/// <summary>
		/// A constructor initializer cannot run statements, so validation happens inside the
		/// argument: MemberValidation either throws or returns true, and put then passes through
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfPut(SfKeyword put, ISfFile file, SfAtName stage, Sequence<SfPutOption> options)
			: this(MemberValidation(put, file, stage, options) ? put : null, file, stage, options, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SfKeyword put, ISfFile file, SfAtName stage, Sequence<SfPutOption> options)
		{
			// Names the first null argument in declaration order, so if file and options are both
			// null the exception names "File".
			string name = put == null ? "Put"
				: file == null ? "File"
				: stage == null ? "Stage"
				: options == null ? "Options"
				: null;
			if (name != null)
			{
				throw new ArgumentNullException(name, "SfPut must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Stores the children without null checks; the int parameter only gives this overload a
		/// distinct signature, and the serializer uses it to rebuild nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfPut(SfKeyword put, ISfFile file, SfAtName stage, Sequence<SfPutOption> options, int __filler) : base(0)
		{
			_ = InitToken;
			this.Put = put;
			this.File = file;
			this.Stage = stage;
			this.Options = options;
		}

		[ExcludeFromCodeCoverage]
		internal SfPut(SfKeyword put, ISfFile file, SfAtName stage, Sequence<SfPutOption> options, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(put, file, stage, options) ? put : null, file, stage, options)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfPut(ref LocationInfo locationInfo, SfKeyword put, ISfFile file, SfAtName stage, Sequence<SfPutOption> options)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Put = put;
			this.File = file;
			this.Stage = stage;
			this.Options = options;
		}

		/// <summary>
		/// The overloads from here on leave all four children null; the factory uses the location
		/// and text forms to create error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfPut(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SfPut(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SfPut(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected SfPut(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		#endregion

		#region Node Properties

		[ExcludeFromCodeCoverage]
		protected override int AstType => SfConstants.Put;

		/// <summary>
		/// Slots 0 to 3 map to Put, File, Stage and Options, which matches SlotCount; any other
		/// index throws. Options fills the slot itself because it is a sequence rather than a
		/// single child.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) =>
			index switch
			{
				0 => slot.Fill(this.Put),
				1 => slot.Fill((ICompound) this.File),
				2 => slot.Fill((ICompound) this.Stage),
				3 => this.Options.Fill(ref slot),
				_ => throw new ArgumentException("Index out of bounds")
			};

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => SfLanguageServices.Instance;

		#endregion

		#region Factory

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfPut, Builder>
		{
			protected override SfPut CreateErrorNode(ref LocationInfo location)
			{
				return new SfPut(ref location);
			}

			protected override SfPut CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfPut(text);
			}

			public override Builder CreateBuilder(SfPut node)
			{
				return new Builder(node);
			}
		} 

		[ExcludeFromCodeCoverage]
		public static Factory<SfPut, Builder> Factory =>
			factory ?? (factory = new NodeFactory());

		#endregion

		#region Clone method

		/// <summary>
		/// A null argument keeps the current child, so Copy can never clear a member, and the PUT
		/// keyword is always carried over unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfPut Copy(
			ISfFile file = null,
			SfAtName stage = null,
			Sequence<SfPutOption> options = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = SfEmit.Instance.CreatePut(this.Put, file ?? this.File, stage ?? this.Stage, options ?? this.Options);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		#endregion

		#region ReplaceChild method

		/// <summary>
		/// Builds a new node from each child passed through the replacer context, in slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SfEmit.Instance.CreatePut(
				ctx.Apply(this.Put),
				ctx.Apply(this.File),
				ctx.Apply(this.Stage),
				ctx.Apply(this.Options));
		}

		#endregion

		#region Serializer

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfPut>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes the children in slot order, and CreateObject must read them back in exactly
			/// the same order.
			/// </summary>
			protected override void WriteChildren(SfPut node, SerializerContext ctx)
			{
				ctx.Write(node.Put);
				ctx.Write(node.File);
				ctx.Write(node.Stage);
				node.Options.Serialize(ctx);
			}

			protected override SfPut CreateObject(SerializerContext ctx)
			{
				var scPut = (SfKeyword) ctx.Read();
				var scFile = (ISfFile) ctx.Read();
				var scStage = (SfAtName) ctx.Read();
				var scOptions = Sequence<SfPutOption>.Read(ctx);
				// Uses the unchecked constructor, so null children read from the stream end up as
				// null fields and do not throw.
				return new SfPut(scPut, scFile, scStage, scOptions, 0);
			}
		}

		#endregion

		#region Builder

		/// <summary>
		/// Mutable counterpart of SfPut. When it starts from an existing node, it builds a copy;
		/// otherwise it builds a new node from the members set on it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfPut>
		{
			private Member<ISfFile> file;

			/// <summary>
			/// Seeds the members from origin so that unchanged ones carry over into the built copy.
			/// </summary>
			public Builder(SfPut origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.file.Value = origin.File;
					this.stage.Value = origin.Stage;
					this.options = origin.Options;
				}
			}

			public override int TypeId => SfConstants.Put;

			public ISfFile File
			{
				get => file.Value;
				// Null is rejected here, so File can be left unset but never cleared.
				set => file.SetValue(value ?? throw new ArgumentNullException(nameof(value), "File value can't be null."), this);
			}

			public TBuilder GetFileBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : class, ISfFile 
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref file);
			}

			public void SetFileBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISfFile
			{
				file.SetBuilder(builder, this);
			}

			public MemberProxy<ISfFile> GetFileSlot()
			{
				return CreateMemberProxy(this, static b => ref b.file);
			}

			private Member<SfAtName> stage;

			public SfAtName Stage
			{
				get => stage.Value;
				set => stage.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Stage value can't be null."), this);
			}

			public TBuilder GetStageBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SfAtName 
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref stage);
			}

			public void SetStageBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SfAtName
			{
				stage.SetBuilder(builder, this);
			}

			public MemberProxy<SfAtName> GetStageSlot()
			{
				return CreateMemberProxy(this, static b => ref b.stage);
			}

			private Sequence<SfPutOption> options;
			private SequenceBuilder<SfPutOption> optionsBuilder;

			/// <summary>
			/// Created from the current options on first access; BuildImpl prefers its built result
			/// over the stored sequence.
			/// </summary>
			public SequenceBuilder<SfPutOption> OptionsBuilder => 
				optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));

			public Sequence<SfPutOption> Options
			{
				get => this.options;
				// Setting a new sequence discards any pending sequence builder, so edits made
				// through the old OptionsBuilder are dropped.
				set { this.options = value; this.SetModified(); this.optionsBuilder = null; }
			}

			/// <summary>
			/// Example: a builder made from an existing PUT with only Stage changed yields
			/// Origin.Copy with the new stage and the original keyword and file. Without an origin,
			/// SfEmit creates the node with the builder's comments, and an ArgumentNullException
			/// for a missing member is rethrown as the missing-member exception.
			/// </summary>
			protected override SfPut BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(file.GetValue(), stage.GetValue(), optionsBuilder?.Build() ?? options, CopyTrackerToken);
				}

				try
				{
					return SfEmit.Instance.Put(file.GetValue(), stage.GetValue(), optionsBuilder?.Build() ?? options,Comments);
				}
				catch (ArgumentNullException x)
				{
					throw GetMissingMemberException(x);
				}
			}
		}
	}

	#endregion
}
