/*
 * Represents one column entry in a partition column list as an immutable syntax node. The entry is
 * an optional leading comma followed by a required column reference storage directive. Internal
 * constructors validate the directive and then chain to protected constructors that only assign
 * fields. The serializer and the error paths call those protected constructors directly, so they
 * skip the check. GetSlot and SlotCount expose the two children in a fixed order, which
 * WriteChildren and CreateObject also follow, and Copy, Replace and the nested Builder all produce
 * a new node through GPEmit instead of changing this one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.GP.Sql.Ast;
using System;


namespace Miberia.GP.Sql.Ast
{
	/// <summary>
	/// GPAfterPartitionColumnBody
	/// </summary>
	public class GPAfterPartitionColumnBody : GPCompound
	{
		/// <summary>
		/// Empty when the entry has no comma; GetSlot exposes it as slot 0.
		/// </summary>
		public readonly Option<Miberia.AnsiSql.AST.SqlPunctuator> Comma;
		public readonly GPColumnReferenceStorageDirective ColumnReferenceStorageDirective;
		public new const string NodeName = "AfterPartitionColumnBody";

		/// <summary>
		/// Returns true or throws, so it can sit inside a constructor-chaining expression; a null
		/// directive raises ArgumentNullException naming "ColumnReferenceStorageDirective", while
		/// the comma needs no check because an empty Option already means no comma.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation ( GPColumnReferenceStorageDirective columnReferenceStorageDirective)
		{
			string errorArg = null;
			if (columnReferenceStorageDirective == null) errorArg ="ColumnReferenceStorageDirective";
			if (errorArg != null) throw new System.ArgumentNullException(errorArg, "GPAfterPartitionColumnBody must not contain null members.");
			return true;
		}

		/// <summary>
		/// The conditional runs MemberValidation before chaining; its default branch is never taken
		/// because validation either returns true or throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal GPAfterPartitionColumnBody(Option<Miberia.AnsiSql.AST.SqlPunctuator> comma, GPColumnReferenceStorageDirective columnReferenceStorageDirective) : this(MemberValidation(columnReferenceStorageDirective) ? comma : default, columnReferenceStorageDirective, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal GPAfterPartitionColumnBody(Option<Miberia.AnsiSql.AST.SqlPunctuator> comma, GPColumnReferenceStorageDirective columnReferenceStorageDirective, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(columnReferenceStorageDirective) ? comma : default, columnReferenceStorageDirective) { }

		/// <summary>
		/// The int parameter only separates this overload from the validating one with the same
		/// leading parameters; it assigns without any check.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected GPAfterPartitionColumnBody ( Option<Miberia.AnsiSql.AST.SqlPunctuator> comma, GPColumnReferenceStorageDirective columnReferenceStorageDirective, int __filler)
			: base(0)
		{
			Comma = comma;
			ColumnReferenceStorageDirective = columnReferenceStorageDirective;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected GPAfterPartitionColumnBody ( ref LocationInfo locationInfo, Option<Miberia.AnsiSql.AST.SqlPunctuator> comma, GPColumnReferenceStorageDirective columnReferenceStorageDirective)
			: base(ref locationInfo, false)
		{
			Comma = comma;
			ColumnReferenceStorageDirective = columnReferenceStorageDirective;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected GPAfterPartitionColumnBody ( ref LocationInfo locationInfo, bool isError) : base ( ref locationInfo, isError)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal GPAfterPartitionColumnBody ( Sequence<PlainAtom> text) : base ( text)
		{
		}

		/// <summary>
		/// Marks the node as an error and assigns neither field, so ColumnReferenceStorageDirective
		/// is null on such nodes.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal GPAfterPartitionColumnBody( ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected GPAfterPartitionColumnBody( PlainAtom node) : base ( node)
		{
			
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Miberia.GP.Sql.Ast.GPConstants.AfterPartitionColumnBody; }
		}

		/// <summary>
		/// Slot 0 is the comma and slot 1 the directive; SlotCount must stay 2 to match, and any
		/// other index throws ArgumentException.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot ( int index, ref Slot slot)
		{
			if ((index == 0)) return Comma.Fill(ref slot);
			if ((index == 1)) return slot.Fill(ColumnReferenceStorageDirective);
			throw new System.ArgumentException("Index out of bounds");
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		/// <summary>
		/// Builds error nodes from a location or from raw text, and wraps an existing node in a
		/// Builder.
		/// </summary>
		private class NodeFactory : Factory<GPAfterPartitionColumnBody, Builder>
		{
			protected override GPAfterPartitionColumnBody CreateErrorNode ( ref LocationInfo location)
			{
				return new GPAfterPartitionColumnBody(ref location);
			}
			protected override GPAfterPartitionColumnBody CreateErrorNode ( Sequence<PlainAtom> text)
			{
				return new GPAfterPartitionColumnBody(text);
			}
			public override Builder CreateBuilder( GPAfterPartitionColumnBody node) { return new Builder(node); }
			
		}

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		static NodeFactory factory = null;
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<GPAfterPartitionColumnBody, Builder> Factory { get {
			return factory ??= new NodeFactory(); } }

   		/// <summary>
   		/// Returned as the serializer's Key; WriteChildren writes the comma and then the directive,
   		/// and CreateObject must read them back in that same order.
   		/// </summary>
   		private const long uniqueKey = 639276723827964805;

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<GPAfterPartitionColumnBody>
		{
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren( GPAfterPartitionColumnBody node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				node.Comma.Serialize(ctx);
				ctx.Write(node.ColumnReferenceStorageDirective);
			}

			protected override GPAfterPartitionColumnBody CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Goes through the filler constructor, so a deserialized node is not run through
				// MemberValidation.
				return new GPAfterPartitionColumnBody( 
					 Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx),
					 (GPColumnReferenceStorageDirective)ctx.Read()
					, default(int));
			}
		}

		/// <summary>
		/// The tri-state comma picks the result: null keeps this.Comma, true inserts a Comma
		/// punctuator, and false gives an empty Option. A null directive also keeps the current
		/// one, so Copy cannot clear it. For example, Copy(comma: false) on a node with a comma
		/// returns a node with the same directive and no comma.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public GPAfterPartitionColumnBody Copy(bool? comma = null,  GPColumnReferenceStorageDirective columnReferenceStorageDirective = null, ICopyTrackerTokenSource trackerTokenSource=null)
		{
			var emit = GPEmit.Instance;
			var result = emit.CreateAfterPartitionColumnBody(comma.HasValue? comma.Value? (Option<Miberia.AnsiSql.AST.SqlPunctuator>)(Miberia.AnsiSql.AST.SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Comma : Option.Empty : this.Comma, columnReferenceStorageDirective??this.ColumnReferenceStorageDirective);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace( ReplacerContext ctx)
		{
			var emit = GPEmit.Instance;
			// Each child goes through ctx.Apply, and a new node is emitted from the results.
			return emit.CreateAfterPartitionColumnBody(ctx.Apply(Comma), ctx.Apply(ColumnReferenceStorageDirective));
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<GPAfterPartitionColumnBody>
		{
			/// <summary>
			/// Null means not set; the constructor sets true only when the origin has a comma, so
			/// an origin without one leaves this null and Copy keeps the origin's empty Option.
			/// </summary>
			System.Nullable<bool> comma;
			Member<GPColumnReferenceStorageDirective> columnReferenceStorageDirective;

			public Builder( GPAfterPartitionColumnBody origin  = null) : base(origin)
			{
				if (origin != null)
				{
				 	if (origin.Comma.HasValue) this.comma = true;
				 	this.columnReferenceStorageDirective.Value = origin.ColumnReferenceStorageDirective;
				 }
			}

			public override int TypeId
			{
				get { return GPConstants.AfterPartitionColumnBody; }
			}

			public System.Nullable<bool> Comma
			{
				get { return this.comma; }
				set { this.comma = value; this.SetModified();}
			}

			public GPColumnReferenceStorageDirective ColumnReferenceStorageDirective
			{
				get { return this.columnReferenceStorageDirective.Value; }
				// Null is rejected here, so the directive can be left unset but never set back to
				// null.
				set { this.columnReferenceStorageDirective.SetValue(value ?? throw new System.ArgumentNullException("value", "ColumnReferenceStorageDirective value can't be null."), this); }
			}

			public TBuilder GetColumnReferenceStorageDirectiveBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode: GPColumnReferenceStorageDirective where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.columnReferenceStorageDirective);
			}

			public void SetColumnReferenceStorageDirectiveBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: GPColumnReferenceStorageDirective
			{
			    this.columnReferenceStorageDirective.SetBuilder(builder, this);
			}

			public MemberProxy<GPColumnReferenceStorageDirective> GetColumnReferenceStorageDirectiveSlot()
			{
				// The static lambda returns a reference to the field, so the proxy reads and
				// writes it in place on this builder.
				return CreateMemberProxy<GPAfterPartitionColumnBody.Builder, GPColumnReferenceStorageDirective>(this, static builder => ref builder.columnReferenceStorageDirective);
			}

			/// <summary>
			/// With an origin, members left unchanged fall back to the origin's values through
			/// Copy. Without one, GPEmit builds the node from the directive, the comma and any
			/// comments, and an ArgumentNullException raised while emitting is rethrown as a
			/// missing-member exception.
			/// </summary>
			protected override GPAfterPartitionColumnBody BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.comma, this.columnReferenceStorageDirective.GetValue(), this.CopyTrackerToken);
				}
				try
				{
					return GPEmit.Instance.AfterPartitionColumnBody( this.columnReferenceStorageDirective.GetValue(), this.comma, this.Comments);
				}
				catch(ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}

	}
}
