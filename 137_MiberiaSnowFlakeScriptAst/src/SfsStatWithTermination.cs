/*
 * Defines the syntax node for a top-level statement plus an optional semicolon, reported as an
 * SQL-statement relation for lineage. The node is immutable: Copy, Replace and the nested Builder
 * all create new nodes through SfsEmit, and a Builder that wraps an existing node builds by
 * calling that node's Copy. GetSlot exposes the two children in a fixed order, and the Serializer
 * writes and reads them in that same order. The Builder holds the semicolon as a nullable bool,
 * where null means leave it as it is for an origin-based build.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using SnowFlake.Common.Script.Ast;
using System.Runtime.CompilerServices;

namespace Miberia.SnowFlake.Script.Ast
{
	public class SfsStatWithTermination : SfsStat, IScriptStatWithTermination, IScriptLineageRelation, ISfsScriptTopLevelStatement
	{
		public RelationKind RelationKind => RelationKind.SqlStatement;

		public IScriptTopLevelElement GetStat() => Stat;

		public bool HasTerminationToken() => Semicolon.HasValue;

		public readonly IScriptTopLevelElement Stat;
		public readonly Option<SfsPunctuator> Semicolon;
		public const string NodeName = "StatWithTermination";
		private static NodeFactory factory;
		private const long uniqueKey = 639276724058052162L;
		
		/// <summary>
		/// Only the statement is validated. An empty Semicolon option is valid and means the
		/// statement has no terminator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfsStatWithTermination(IScriptTopLevelElement stat, Option<SfsPunctuator> semicolon) : this(MemberValidation(stat) ? stat : default(IScriptTopLevelElement), semicolon, 0)
		{
		}
		
		/// <summary>
		/// The exception names the parameter after SfsStat.NodeName rather than after the field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(IScriptTopLevelElement stat)
		{
			var nullMember = stat == null? SfsStat.NodeName : null;
			if (nullMember != null) throw new ArgumentNullException(nullMember, "SfsStatWithTermination must not contain null members.");
			return true;
		}
		
		[ExcludeFromCodeCoverage]
		protected SfsStatWithTermination(IScriptTopLevelElement stat, Option<SfsPunctuator> semicolon, int __filler)
		  : base(0)
		{
			Stat = stat;
			Semicolon = semicolon;
		}
		
		[ExcludeFromCodeCoverage]
		internal SfsStatWithTermination(IScriptTopLevelElement stat, Option<SfsPunctuator> semicolon, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(stat) ? stat : default(IScriptTopLevelElement), semicolon)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SfsStatWithTermination(ref LocationInfo locationInfo, IScriptTopLevelElement stat, Option<SfsPunctuator> semicolon)
		  : base(ref locationInfo, false)
		{
			Stat = stat;
			Semicolon = semicolon;
		}
		
		[ExcludeFromCodeCoverage]
		protected SfsStatWithTermination(ref LocationInfo locationInfo, bool isError)
		  : base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal SfsStatWithTermination(Sequence<PlainAtom> text)
		  : base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal SfsStatWithTermination(ref LocationInfo locationInfo)
		  : base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SfsStatWithTermination(PlainAtom node)
		  : base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SfsConstants.StatWithTermination;
			}
		}
		
		/// <summary>
		/// Slot 0 is the statement and slot 1 the semicolon option. SlotCount must stay equal to
		/// the number of cases here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Stat);
				case 1: return Semicolon.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}
		
		[ExcludeFromCodeCoverage]
		public static Factory<SfsStatWithTermination, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		/// <summary>
		/// The nullable semicolon has three meanings: null keeps the current Semicolon, true puts
		/// in a semicolon punctuator, and false removes it. For example, Copy(semicolon: false) on
		/// a node ending in ';' yields the same statement with an empty Semicolon. A null stat
		/// keeps the current statement.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfsStatWithTermination Copy(
		  IScriptTopLevelElement stat = default(IScriptTopLevelElement),
		  bool? semicolon = default(bool?),
		  ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			var result = SfsEmit.Instance.CreateStatWithTermination(
				stat ?? Stat, 
				semicolon == null ? Semicolon : semicolon.Value ? Punctuator.Semicolon : (Option<SfsPunctuator>)Option.Empty);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		/// <summary>
		/// Both children pass through the replacer context, so a replacement may change either one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SfsEmit.Instance.CreateStatWithTermination(
				ctx.Apply(this.Stat), 
				ctx.Apply(this.Semicolon));
		}
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfsStatWithTermination, Builder>
		{
			protected override SfsStatWithTermination CreateErrorNode(ref LocationInfo location)
			{
			  return new SfsStatWithTermination(ref location);
			}
			
			protected override SfsStatWithTermination CreateErrorNode(Sequence<PlainAtom> text)
			{
			  return new SfsStatWithTermination(text);
			}
			
			public override Builder CreateBuilder(SfsStatWithTermination node)
			{
			  return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer :
		  CompoundSerializer<SfsStatWithTermination>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}
			
			protected override void WriteChildren(
			  SfsStatWithTermination node,
			  SerializerContext ctx)
			{
				ctx.Write(node.Stat);
				node.Semicolon.Serialize(ctx);
			}
			
			/// <summary>
			/// Reads the statement and then the semicolon option, the order in which WriteChildren
			/// writes them, and uses the unvalidated constructor.
			/// </summary>
			protected override SfsStatWithTermination CreateObject(
			  SerializerContext ctx)
			{
				return new SfsStatWithTermination((IScriptTopLevelElement)ctx.Read(), Option<SfsPunctuator>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfsStatWithTermination>
		{
			/// <summary>
			/// Member can hold either a node value or a nested builder, set through SetValue or
			/// SetBuilder below.
			/// </summary>
			private Member<IScriptTopLevelElement> stat;
			/// <summary>
			/// Null means not set. On an origin-based build it keeps the origin's semicolon, so the
			/// constructor fills it only when the origin has one.
			/// </summary>
			private bool? semicolon;
			public Builder(SfsStatWithTermination origin = null)
			  : base(origin)
			{
				if (origin != null)
				{
					stat.Value = origin.Stat;
					if (origin.Semicolon.HasValue)
					{
						semicolon = origin.Semicolon.HasValue;
					}
				}
			}

			public override int TypeId
			{
				get
				{
					return SfsConstants.StatWithTermination;
				}
			}

			public IScriptTopLevelElement Stat
			{
				get
				{
					return stat.Value;
				}
				set
				{
					// Unlike the semicolon, the statement can never be set to null, with or
					// without an origin.
					stat.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Stat value can't be null."), this);
				}
			}
			public TBuilder GetStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			  where TNode : class, IScriptTopLevelElement
			  where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref stat);
			}

			public void SetStatBuilder<TNode>(IAstBuilder<TNode> builder)
			  where TNode : class, IScriptTopLevelElement
			{
				this.stat.SetBuilder(builder, this);
			}

			public MemberProxy<IScriptTopLevelElement> GetStatSlot()
			{
				// The static lambda returns the field by reference, so the proxy reads and writes
				// this builder's stat member directly.
				return CreateMemberProxy(this, static r => ref r.stat);
			}
			public bool? Semicolon
			{
				get
				{
					return semicolon;
				}
				set
				{
					semicolon = value;
					this.SetModified();
				}
			}
			/// <summary>
			/// With an origin, the build goes through Copy so that copy tracking continues.
			/// Otherwise SfsEmit builds from the members and the builder's comments, and an
			/// ArgumentNullException becomes the builder's missing-member exception.
			/// </summary>
			protected override SfsStatWithTermination BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(stat.GetValue(), semicolon, this.CopyTrackerToken);
				}
				else
				{
					try
					{
						return SfsEmit.Instance.StatWithTermination(stat.GetValue(), semicolon, this.Comments);
					}
					catch (ArgumentNullException ane)
					{
						throw this.GetMissingMemberException(ane);
					}
				}
			}
		}
	}
}
