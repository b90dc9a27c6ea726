/*
 * Models the optional table clause NO BEFORE JOURNAL as an immutable syntax node with an optional
 * modifier, an optional BEFORE keyword and a required JOURNAL keyword. The internal constructors
 * check that Journal is present and then chain to protected constructors that only assign fields.
 * GetSlot, Replace and the serializer all walk the members in the same order: NoOrDual, Before,
 * Journal. The nested Builder edits only the modifier and the BEFORE flag. It produces a tracked
 * Copy when it started from an existing node and a fresh node from the emitter otherwise.
 */
namespace Miberia.T12Data.Sql.Ast
{
	using System;
	using Miberia.AnsiSql.AST;
	using Zenletia.Common.AST;
	using Miberia.Assessment.AssessmentMode.Attributes;
	/// <summary> 
	/// Represents a TableJournalOption node.
	/// </summary>
	/// <remarks>
	/// tableJournalOption
	///	: NO BEFORE JOURNAL
	///	;
	/// ast-file-node-references:
	/// noOrDual (tableJournalModifierOption)
	/// </remarks>
	[Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("DDL Content",true,false)]
	[Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("[Create Table] NO BEFORE JOURNAL",true,false)]
	public class TdTableJournalOption : TdTableOption
	{
	
		/// <summary>
		/// NoOrDual member, can't be null.
		/// </summary>
		public readonly Option<Miberia.T12Data.Sql.Ast.TdTableJournalModifierOption> NoOrDual;

		/// <summary>
		/// Before member, can't be null.
		/// </summary>
		public readonly Option<Miberia.AnsiSql.AST.SqlKeyword> Before;

		/// <summary>
		/// Journal member, can't be null.
		/// </summary>
		public readonly Miberia.T12Data.Sql.Ast.TdKeyword Journal;

		/// <summary>
		/// TableJournalOption's node name.
		/// </summary>
		public const string NodeName = "TableJournalOption";

		/// <summary>
		/// Cached factory instance, created on the first read of the Factory property and reused
		/// afterwards.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned by Serializer.Key to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723624209866L;

		/// <summary>
		/// Only Journal is checked, because NoOrDual and Before are Option values that may
		/// legitimately be empty. It either throws ArgumentNullException naming the missing member
		/// or returns true, so it can sit inside a constructor chain.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			  Miberia.T12Data.Sql.Ast.TdKeyword journal
			)
		{
			string errorString = null;
			if(journal == null) errorString = "Journal";
			if(errorString != null)
			{
				throw new ArgumentNullException(errorString, "TdTableJournalOption must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// MemberValidation runs inside the chained call, so a null Journal throws before any field
		/// is set. Since it returns true whenever it does not throw, the conditional always passes
		/// noOrDual through unchanged. The trailing 0 selects the field-assigning overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdTableJournalOption(
			  Option<Miberia.T12Data.Sql.Ast.TdTableJournalModifierOption> noOrDual
			, Option<Miberia.AnsiSql.AST.SqlKeyword> before
			, Miberia.T12Data.Sql.Ast.TdKeyword journal
			):
			this(
				  MemberValidation(journal)
				? noOrDual : default
				, before, journal, 0)		
		{}

		/// <summary>
		/// Same validation as the constructor above, but the location is forwarded so the node
		/// keeps its source position.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdTableJournalOption(
			   Option<Miberia.T12Data.Sql.Ast.TdTableJournalModifierOption> noOrDual
			 , Option<Miberia.AnsiSql.AST.SqlKeyword> before
			 , Miberia.T12Data.Sql.Ast.TdKeyword journal
			 , ref LocationInfo locationInfo
			):
			this(ref locationInfo, MemberValidation(journal)
				? noOrDual : default
				, before, journal)
		{}

		/// <summary>
		/// Assigns members without validation; the int argument only tells this overload apart, and
		/// the serializer uses it to rebuild nodes from stored data.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdTableJournalOption(
			  Option<Miberia.T12Data.Sql.Ast.TdTableJournalModifierOption> noOrDual
			, Option<Miberia.AnsiSql.AST.SqlKeyword> before
			, Miberia.T12Data.Sql.Ast.TdKeyword journal
			, int __filler): base(0)
		{
			this.NoOrDual = noOrDual ;
			this.Before = before ;
			this.Journal = journal ;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdTableJournalOption(
			 ref LocationInfo locationInfo
			 , Option<Miberia.T12Data.Sql.Ast.TdTableJournalModifierOption> noOrDual
			 , Option<Miberia.AnsiSql.AST.SqlKeyword> before
			 , Miberia.T12Data.Sql.Ast.TdKeyword journal
			):base(ref locationInfo, false)
		{
			this.NoOrDual = noOrDual ;
			this.Before = before ;
			this.Journal = journal ;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdTableJournalOption(
		  ref LocationInfo locationInfo
		  , bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error-node constructor used by NodeFactory when only the raw text is known; members keep
		/// their defaults, so Journal is null here.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdTableJournalOption(
			 Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			:base(text)
		{
		}

		/// <summary>
		/// Error-node constructor for a known location; it passes true as the error flag, whereas
		/// the validated constructors pass false.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdTableJournalOption(ref LocationInfo locationInfo)
			:base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdTableJournalOption(PlainAtom node):base(node)
		{}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.TableJournalOption;

		/// <summary>
		/// Exposes the members as ordered children: 0 is NoOrDual, 1 is Before and 2 is Journal,
		/// matching SlotCount of 3. The optional members fill the slot through their Option, while
		/// Journal is filled directly; any other index throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return NoOrDual.Fill(ref slot);
				case 1: return Before.Fill(ref slot);
				case 2: return slot.Fill(Journal);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		/// <summary> 
		/// This factory is used to create and analyze <see cref="TdTableJournalOption"/> nodes.
		/// </summary>
		public static Factory<TdTableJournalOption, TdTableJournalOption.Builder> Factory
			=> factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null noOrDual keeps the current modifier. For before, true sets the BEFORE keyword,
		/// false removes it and null keeps Before as it is; for example, Copy(before: false) on a
		/// node that has BEFORE yields one with Before empty. Journal is always carried over, and
		/// the result is registered through TrackCopy with the given token source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		/// <summary>
		/// Creates a tracked copy of this <see cref="TdTableJournalOption"/>, replacing the specified values .
		/// </summary>
		public TdTableJournalOption Copy(
			  Option<Miberia.T12Data.Sql.Ast.TdTableJournalModifierOption>? noOrDual = default
			, bool? before = default
			, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
			)
		{
			var result = TdEmit.Instance.CreateTableJournalOption(
				  noOrDual: noOrDual.HasValue ? noOrDual.Value : NoOrDual
				, before: before.HasValue ? before.Value ? (Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Before : (Option<Miberia.AnsiSql.AST.SqlKeyword>)Option.Empty : Before
				, journal: Journal
				);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Builds a new node from each member after the replacer context has been applied to it,
		/// keeping the same member order.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateTableJournalOption(
				  noOrDual: ctx.Apply(NoOrDual)
				, before: ctx.Apply(Before)
				, journal: ctx.Apply(Journal)
				);
		}

		/// <summary>
		/// Backs the public Factory property; both error paths use the constructors that flag the
		/// node as an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdTableJournalOption, TdTableJournalOption.Builder>
		{
			protected override TdTableJournalOption CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new TdTableJournalOption(ref location);
			}

			protected override TdTableJournalOption CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new TdTableJournalOption(text);
			}

			public override TdTableJournalOption.Builder CreateBuilder(TdTableJournalOption node) => new TdTableJournalOption.Builder(node);
		}

		/// <summary>
		/// Serializer for <see cref="TdTableJournalOption"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdTableJournalOption>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Members are read back positionally, so this write order must match the read order in
			/// CreateObject.
			/// </summary>
			protected override void WriteChildren(TdTableJournalOption node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				node.NoOrDual.Serialize(ctx);
				node.Before.Serialize(ctx);
				ctx.Write(node.Journal);
			}

			protected override TdTableJournalOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new TdTableJournalOption(
					   Option<Miberia.T12Data.Sql.Ast.TdTableJournalModifierOption>.Read(ctx)
					 , Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx)
					 , (Miberia.T12Data.Sql.Ast.TdKeyword)ctx.Read()
					 , 0);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		/// <summary>
		/// Builder class for <see cref="TdTableJournalOption"/>.
		/// </summary>
		public class Builder: CompoundBuilder<TdTableJournalOption>
		{
			/// <summary>
			/// Holds either a finished modifier or a nested builder for it; BuildImpl prefers the
			/// nested builder when one is present.
			/// </summary>
			private BaseBuilder.Member<Miberia.T12Data.Sql.Ast.TdTableJournalModifierOption> noOrDual;
			/// <summary>
			/// Has three states matching Copy's before argument: null keeps the origin's value,
			/// true adds BEFORE and false drops it.
			/// </summary>
			private bool? before;

			public Builder(TdTableJournalOption origin = null)
				: base(origin)
			{
				// Copies only members the origin actually has. When origin.Before is empty, before
				// stays null, which Copy treats as leaving Before unchanged.
				if(origin != null)
				{
					if(origin.NoOrDual.HasValue)
					{
						this.noOrDual.Value = origin.NoOrDual.Value;
					}
					if(origin.Before.HasValue)
					{
						this.before = origin.Before.HasValue;
					}
				}
			}

			public override int TypeId => TdConstants.TableJournalOption;

			public Miberia.T12Data.Sql.Ast.TdTableJournalModifierOption NoOrDual
			{
				get { return noOrDual.Value; }
				set { noOrDual.SetValue(value, this); }
			}

			public TBuilder GetNoOrDualBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.T12Data.Sql.Ast.TdTableJournalModifierOption
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.noOrDual);
			}

			public void SetNoOrDualBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Miberia.T12Data.Sql.Ast.TdTableJournalModifierOption
			{
				this.noOrDual.SetBuilder(builder, this);
			}

			public MemberProxy<TdTableJournalModifierOption> GetNoOrDualSlot()
			{
				return CreateMemberProxy<TdTableJournalOption.Builder, TdTableJournalModifierOption>( this, builder => ref builder.noOrDual);
			}

			public bool? Before
			{
				get { return this.before; }
				set
				{
					this.before = value;
					// Records the change on the builder, because a plain field assignment would
					// not mark it modified.
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, the node is rebuilt through Copy so the result is tracked with
			/// CopyTrackerToken, and a nested NoOrDual builder is built first and wins over a
			/// stored value. Without an origin, the emitter creates a fresh node carrying the
			/// builder's comments. Any ArgumentNullException it raises is rethrown as the builder's
			/// missing-member exception.
			/// </summary>
			protected override TdTableJournalOption BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						Option.New(noOrDual.Builder?.Build() ?? noOrDual.Value)
						, before
						, CopyTrackerToken
					);
				}
				try
				{
					return TdEmit.Instance.TableJournalOption(
						noOrDual.Builder?.Build() ?? noOrDual.Value
						, before
						, comments: Comments
					);
				} 
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
