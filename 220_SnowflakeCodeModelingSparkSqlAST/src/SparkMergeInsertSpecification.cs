/*
 * Models the INSERT action of a Spark SQL MERGE as an immutable syntax-tree node with two
 * children, an Insert keyword and a Pointer punctuator, and reports MergeAction.INSERT as its
 * Type. The internal constructors reject null children before protected constructors store them.
 * Other constructors create error nodes for Factory1133. The framework walks the children through
 * GetSlot and SlotCount, Replace rebuilds them, and Copy duplicates the node through SparkEmit.
 * The Builder has no editable members: it either copies an origin or asks the emitter for a new
 * node with only comments.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	[GrammarElement("INSERT POINTER"), Category("DDL Content")]
	public class SparkMergeInsertSpecification : SqlMergeQuerySpecification
	{
		public readonly SqlKeyword Insert;
		public readonly SqlPunctuator Pointer;
		
		public const string NodeName = "MergeInsertSpecification";
		/// <summary>
		/// Each constructor discards a read of this field, which runs this class's static
		/// initializer and its read of SparkLanguageServices.InitToken before the node is built.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = SparkLanguageServices.InitToken;
		
		/// <summary>
		/// Does not depend on the children, so error nodes report INSERT as well.
		/// </summary>
		public override Miberia.AnsiSql.AST.MergeAction Type => Miberia.AnsiSql.AST.MergeAction.INSERT;
		/// <summary>
		/// Validation runs in the constructor initializer and either throws or returns true, so
		/// insert passes through unchanged; the 0 only selects the storing overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SparkMergeInsertSpecification(SqlKeyword insert, SqlPunctuator pointer) : this(MemberValidation(insert, pointer) ? insert : null, pointer, 0)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword insert, SqlPunctuator pointer)
		{
			// Reports only the first null child; if both are null, the exception names "Insert".
			string arg = insert == null ? "Insert" : pointer == null ? "Pointer" : null;
			if (arg != null)
			{
				throw new System.ArgumentNullException(arg, "SparkMergeInsertSpecification must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// Stores the children unchecked; the Serializer builds deserialized nodes through this
		/// overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SparkMergeInsertSpecification(SqlKeyword insert, SqlPunctuator pointer, int __filler) : base(0)
		{
			_ = InitToken;
			
			this.Insert = insert;
			this.Pointer = pointer;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SparkMergeInsertSpecification(SqlKeyword insert, SqlPunctuator pointer, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(insert, pointer) ? insert : null, pointer)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SparkMergeInsertSpecification(ref LocationInfo locationInfo, SqlKeyword insert, SqlPunctuator pointer) : base(ref locationInfo, false)
		{
			_ = InitToken;
			
			this.Insert = insert;
			this.Pointer = pointer;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SparkMergeInsertSpecification(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SparkMergeInsertSpecification(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}
		
		/// <summary>
		/// Error node at a location: the base receives isError true and neither child is assigned.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SparkMergeInsertSpecification(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SparkMergeInsertSpecification(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SparkConstants.MergeInsertSpecification;
			}
		}
		
		/// <summary>
		/// Index 0 is Insert and 1 is Pointer, matching the serializer's order; any other index
		/// throws, in agreement with SlotCount of 2.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
				return slot.Fill(this.Insert);
				case 1:
				return slot.Fill(this.Pointer);
			}
			throw new System.ArgumentException("Index out of bounds");
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}
		
		/// <summary>
		/// Null until Factory is first read, then reused.
		/// </summary>
		private static Factory<SparkMergeInsertSpecification, Builder> factory;
		/// <summary>
        /// Returns the Factory object for SparkMergeInsertSpecification and its Builder.
        /// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SparkMergeInsertSpecification, Builder> Factory
		{
			get
			{
				return SparkMergeInsertSpecification.factory ?? (SparkMergeInsertSpecification.factory = new Factory1133());
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class Factory1133 : Factory<SparkMergeInsertSpecification, Builder>
		{
			protected override SparkMergeInsertSpecification CreateErrorNode(ref LocationInfo location)
            {
				return new SparkMergeInsertSpecification(ref location);
			}
			
			protected override SparkMergeInsertSpecification CreateErrorNode(Sequence<PlainAtom> text)
            {
				return new SparkMergeInsertSpecification(text);
			}
			
			public override SparkMergeInsertSpecification.Builder CreateBuilder(SparkMergeInsertSpecification node)
			{
				return new SparkMergeInsertSpecification.Builder(node);
			}
		}
		
		/// <summary>
        /// Makes a copy of the object.
        /// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SparkMergeInsertSpecification Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Nothing can be overridden, so the copy has this node's own two children; TrackCopy
			// then gets the copy and the optional token source.
			SparkMergeInsertSpecification __copy = SparkEmit.Instance.CreateMergeInsertSpecification(this.Insert, this.Pointer);
			this.TrackCopy(__copy, trackerTokenSource);
			return __copy;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Builds a new node from both children after the replacer context has processed each
			// one.
			return SparkEmit.Instance.CreateMergeInsertSpecification(ctx.Apply(this.Insert), ctx.Apply(this.Pointer));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return SparkLanguageServices.Instance;
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkMergeInsertSpecification>
		{
			/// <summary>
			/// There are no members to seed, so origin only decides which path BuildImpl takes.
			/// </summary>
			public Builder(SparkMergeInsertSpecification origin = null) : base(origin)
			{
			}

			public override int TypeId
			{
				get
				{
					return SparkConstants.MergeInsertSpecification;
				}
			}
			
			/// <summary>
			/// With an origin, copies it and passes the copy tracker token. Without one, the
			/// emitter receives only the comments, and any ArgumentNullException it raises becomes
			/// a missing-member error.
			/// </summary>
			protected override SparkMergeInsertSpecification BuildImpl()
			{
				if((object)this.Origin != null)
				{
					return this.Origin.Copy(this.CopyTrackerToken);
				}
				try
				{
        			return SparkEmit.Instance.MergeInsertSpecification(
        			this.Comments);
				}
				catch(System.ArgumentNullException exc)
				{
					throw this.GetMissingMemberException(exc);
				}
			}
		}

		/// <summary>
		/// Exported as ISerializerDelegate for discovery; Key distinguishes it from the other
		/// exported serializers.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkMergeInsertSpecification>
		{
			private const long uniqueKey = 638427540053227640L;
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(SparkMergeInsertSpecification node, SerializerContext ctx)
			{
				ctx.Write(node.Insert);
				ctx.Write(node.Pointer);
			}

			/// <summary>
			/// Reads Insert and then Pointer, the order WriteChildren uses, and bypasses
			/// MemberValidation through the filler overload.
			/// </summary>
			protected override SparkMergeInsertSpecification CreateObject(SerializerContext ctx)
			{
				return new SparkMergeInsertSpecification((SqlKeyword)ctx.Read(),
					(SqlPunctuator)ctx.Read(), 0);
			}
		}
	}
	
}
