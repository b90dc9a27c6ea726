using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.CodeDom.Compiler;
using System.Linq;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlTableHintLimited : TSqlCompound
	{
		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlName hint)
		{
			// A missing hint is rejected here, while a missing comma is allowed because it is
			// optional.
			if (hint == null)
			{
				throw new System.ArgumentNullException("Hint", "TSqlTableHintLimited must not contain null members.");
			}
			return true;
		}
		
		[ExcludeFromCodeCoverage]
		internal TSqlTableHintLimited(Option<SqlPunctuator> comma, SqlName hint) : this(MemberValidation(hint) ? comma : default, hint, 0) { }

		[ExcludeFromCodeCoverage]
		internal TSqlTableHintLimited(Option<SqlPunctuator> comma, SqlName hint, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(hint) ? comma : default, hint) { }

		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		protected TSqlTableHintLimited(Option<SqlPunctuator> comma, SqlName hint, Int32 __filler) : base(0)
		{
			Comma = comma;
			Hint = hint;
		}
		
		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		protected TSqlTableHintLimited(ref LocationInfo locationInfo, Option<SqlPunctuator> comma, SqlName hint) : base(ref locationInfo, false)
		{
			Comma = comma;
			Hint = hint;
		}
		
		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		protected TSqlTableHintLimited(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError)
		{
		}

		public readonly Option<SqlPunctuator> Comma;
		public readonly SqlName Hint;
		/// <summary>Initializes a new instance of the <see cref="TSqlTableHintLimited"/> class.</summary>
		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		protected internal TSqlTableHintLimited(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>Initializes a new instance of the <see cref="TSqlTableHintLimited"/> class.</summary>
		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		protected internal TSqlTableHintLimited(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		/// <summary>Initializes a new instance of the <see cref="TSqlTableHintLimited"/> class.</summary>
		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		protected TSqlTableHintLimited(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override Int32 AstType { get { return TSqlConstants.TableHintLimited; } }

		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			switch (index)
			{
				// Slot 0 is the optional comma and slot 1 the hint, matching SlotCount of 2; any
				// other index throws.
				case 0: return Comma.Fill(ref slot);
				case 1: return slot.Fill(Hint);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override Int32 SlotCount { get { return 2; } }

		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlTableHintLimited, TSqlTableHintLimited.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		public TSqlTableHintLimited Copy(Boolean? comma = default(Boolean?), SqlName hint = default(Miberia.AnsiSql.AST.SqlName), ICopyTrackerTokenSource trackerTokenSource = default(Zenletia.Common.Tools.ICopyTrackerTokenSource))
		{
			// A null comma keeps the current Comma; true adds a fresh comma punctuator and false
			// removes it, so the source comma token is not carried over when true is passed.
			var resultingNode = TSqlEmit.Instance.CreateTableHintLimited(comma == null ? Comma : comma.Value ? (Option<SqlPunctuator>)Miberia.AnsiSql.AST.Punctuator.Comma : Option.Empty, hint ?? Hint);
			TrackCopy(resultingNode, trackerTokenSource);
			return resultingNode;
		}

		/// <summary>
		/// Serializer Key identifies this node type in stored data, so it must stay unique and
		/// unchanged once data has been written with it.
		/// </summary>
		private const long uniqueKey = 639276723842598_829;
		public const String NodeName = "TableHintLimited";
		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rewriting goes through the emitter again so replaced children form a new node
			// instead of changing this immutable one.
			return TSqlEmit.Instance.CreateTableHintLimited(ctx.Apply(Comma), ctx.Apply(Hint));
		}

		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlTableHintLimited, TSqlTableHintLimited.Builder>
		{
			[DebuggerStepThrough]
			[ExcludeFromCodeCoverage]
			protected override TSqlTableHintLimited CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlTableHintLimited(ref location);
			}

			[DebuggerStepThrough]
			[ExcludeFromCodeCoverage]
			protected override TSqlTableHintLimited CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlTableHintLimited(text);
			}

			[DebuggerStepThrough]
			[ExcludeFromCodeCoverage]
			public override TSqlTableHintLimited.Builder CreateBuilder(TSqlTableHintLimited node)
			{
				return new TSqlTableHintLimited.Builder(node);
			}
		}
		
		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlTableHintLimited>
		{
			[ExcludeFromCodeCoverage]
			public override long Key
			{
				get { return uniqueKey; }
			}

			[DebuggerStepThrough]
			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(TSqlTableHintLimited node, SerializerContext ctx)
			{
				// This order must match CreateObject, which reads the comma option before the
				// hint.
				node.Comma.Serialize(ctx);
				ctx.Write(node.Hint);
			}

			[DebuggerStepThrough]
			[ExcludeFromCodeCoverage]
			protected override TSqlTableHintLimited CreateObject(SerializerContext ctx)
			{
				// Reads children in the order WriteChildren wrote them, comma option first and
				// hint second; changing either method alone breaks reading of stored data.
				return new TSqlTableHintLimited(Option<SqlPunctuator>.Read(ctx), (SqlName)ctx.Read(), 0);
			}
		}
		
		/// <summary>A builder to help with creation of TSqlTableHintLimited nodes.</summary> 
		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<TSqlTableHintLimited>
		{
			private Boolean? comma;
			private Member<SqlName> hint;

			/// <summary>Initializes a new instance of <see cref="TSqlTableHintLimited.Builder"/>.</summary>
			/// <param name="origin">The origin.</param>
			public Builder(TSqlTableHintLimited origin = null) : base(origin)
			{
				if (origin == null)
				{
					return;
				}
				// Comma stays null when absent, so BuildImpl through Copy keeps the origin's comma
				// instead of forcing it off; present commas are recorded as true.
				if (origin.Comma.HasValue) this.comma = new Nullable<Boolean>(origin.Comma.HasValue);
				hint.Value = origin.Hint;
			}

			/// <inheritdoc/>
			public override int TypeId { get { return TSqlConstants.TableHintLimited; } }

			/// <summary><para>Gets or sets the Comma value or node for this instance.</para>
			/// <para>This will be null if not present.</para></summary>
			/// <value>Comma value or node.</value>
			public Boolean? Comma
			{
				get
				{
					return comma;
				}

				set
				{
					this.comma = value;
					SetModified();
				}
			}

			/// <summary><para>Gets or sets the Hint value or node for this instance.</para>
			/// <para>This will be invalid if not set. Setting it to null is not allowed.</para></summary>
			/// <value>Hint value or node.</value>
			public SqlName Hint
			{
				get
				{
					return hint.Value;
				}

				set
				{
					// Null is rejected at once so a missing hint fails here rather than later at
					// build time.
					hint.SetValue(value ?? throw new ArgumentNullException("value","Hint value can't be null."), this);
				}
			}

			/// <summary>Gets a builder for Hint node, may be null.</summary>
			/// <typeparam name="TNode">Specific node type. </typeparam>
			/// <typeparam name="TBuilder">Builder type for specific node type.</typeparam>
			/// <param name="factory">The factory instance for the node type.</param>
			/// <returns>Instance of builder if present or null.</returns>
			public TBuilder GetHintBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlName
			{
				return GetBuilder(factory, ref hint);
			}

			/// <summary>Sets a builder for Hint node.</summary>
			/// <typeparam name="TNode">Specific node type. </typeparam>
			/// <param name="builder">Value to set.</param>
			public void SetHintBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				hint.SetBuilder(builder, this);
			}
			
			/// <summary>Gets a <see cref="MemberProxy"/> instance to fetch nodes or builders from the Hint member.</summary> 
			/// <returns>A proxy instance.</returns>
			public MemberProxy<SqlName> GetHintSlot()
			{
				return CreateMemberProxy<TSqlTableHintLimited.Builder, SqlName>(this, static (TSqlTableHintLimited.Builder builder) => ref builder.hint);
			}

			/// <inheritdoc/>
			protected override TSqlTableHintLimited BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin the build is a copy, so unchanged members and copy tracking
					// come from that node.
					return Origin.Copy(comma, hint.GetValue(), base.CopyTrackerToken);
				}
				try
				{
					return TSqlEmit.Instance.TableHintLimited(hint.GetValue(), comma, Comments);
				}
				catch (ArgumentNullException e)
				{
					// Turns the emitter's null argument error into the builder's missing-member
					// error, so an unset Hint is reported by name.
					throw GetMissingMemberException(e);
				}
			}
		}
	}

}
