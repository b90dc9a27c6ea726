/*
 * Represents a SHOW QUERY LOGGING statement as a syntax node. It adds a leading SHOW keyword to
 * the Query, Logging and On children held by TdBaseQueryLogging. Validating constructors check all
 * four children for null before the last three reach the base constructor. Unvalidated
 * constructors serve deserialization and error nodes. GetSlot, Replace and the serializer all use
 * the order Show, Query, Logging, On. Copies and builders can replace only the On clause.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
	public partial class TdShowQueryLogging : TdBaseQueryLogging
	{
		[FirstAttribute] public readonly SqlKeyword Show;
		public const string NodeName = "ShowQueryLogging";
		static NodeFactory factory;
		/// <summary>
		/// Returned as the serializer Key for this node type; it differs from the key in
		/// TdDropProcedureStatement.
		/// </summary>
		const long uniqueKey = 639276723623809772L;

        /// <summary>
        /// MemberValidation throws on the first null among the four arguments before any base
        /// constructor runs; otherwise show is forwarded unchanged with the 0 filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal TdShowQueryLogging(SqlKeyword show, SqlKeyword query, TdKeyword logging, TdQueryLoggingOn on)
			: this(MemberValidation(show, query, logging, on) ? show : null, query, logging, on, 0) { }

        [ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword show, SqlKeyword query, TdKeyword logging, TdQueryLoggingOn on)
		{
			// The order decides the reported name: with show and query set but logging null, the
			// exception names "Logging" even if on is also null.
			string parameterName =
				show == null ? (nameof(Show)) :
				query == null ? (nameof(Query)) :
				logging == null ? (nameof(Logging)) :
				on == null ? (nameof(On)) :
				null;
            
            if (parameterName != null)
            {
				throw new ArgumentNullException(parameterName, "TdShowQueryLogging must not contain null members.");
            }
            
			return true;
        }

        /// <summary>
        /// Unvalidated path used by the validating overload and by the serializer; the base
        /// constructor stores query, logging and on.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected TdShowQueryLogging(SqlKeyword show, SqlKeyword query, TdKeyword logging, TdQueryLoggingOn on, int __filler)
			: base(query, logging, on, 0)
		{
			
			Show = show;
		}

        [ExcludeFromCodeCoverage]
		internal TdShowQueryLogging(SqlKeyword show, SqlKeyword query, TdKeyword logging, TdQueryLoggingOn on, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(show, query, logging, on) ? show : null, query, logging, on) { }
        
        [ExcludeFromCodeCoverage]
		protected TdShowQueryLogging(ref LocationInfo locationInfo, SqlKeyword show, SqlKeyword query, TdKeyword logging, TdQueryLoggingOn on)
			: base(ref locationInfo, query, logging, on)
		{
			
			Show = show;
		}

        [ExcludeFromCodeCoverage]
		protected TdShowQueryLogging(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

        /// <summary>
        /// Error-node constructors, this one and the location-only one below, leave Show null;
        /// NodeFactory.CreateErrorNode calls them.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected internal TdShowQueryLogging(Sequence<PlainAtom> text)
			: base(text)
		{
		}

        [ExcludeFromCodeCoverage]
		protected internal TdShowQueryLogging(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

        [ExcludeFromCodeCoverage]
		protected TdShowQueryLogging(PlainAtom node) : base(node)
		{
        }
    }
    
    public partial class TdShowQueryLogging
    {
        [ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.ShowQueryLogging; } }

        [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indices 0 to 3 follow source order and must match SlotCount of 4. Index 0 is this
			// class's own field, and 1 to 3 are the base-class children.
			switch (index)
			{
				case 0: return slot.Fill(Show);
				case 1: return slot.Fill(Query);
				case 2: return slot.Fill(Logging);
				case 3: return slot.Fill(On);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

        [ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

        [ExcludeFromCodeCoverage]
		public static Factory<TdShowQueryLogging, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

        /// <summary>
        /// Lets code that holds the base type copy with a new On clause and still get a
        /// TdShowQueryLogging back.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected override TdBaseQueryLogging CopyBaseQueryLogging(
			TdQueryLoggingOn on,
			ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(on, trackerTokenSource);
		}

        [ExcludeFromCodeCoverage]
		public TdShowQueryLogging Copy(
			TdQueryLoggingOn on = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Show, Query and Logging are reused, and a null on keeps the current clause.
			var result =
				TdEmit.Instance.CreateShowQueryLogging(
					Show,
					Query,
					Logging,
					on ?? On);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
        [ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateShowQueryLogging(ctx.Apply(Show), ctx.Apply(Query), ctx.Apply(Logging), ctx.Apply(On));
		}
    }

    public partial class TdShowQueryLogging
    {
		[ExportAttribute(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<TdShowQueryLogging>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Written in slot order, and CreateObject reads them back in the same order through
			/// left-to-right argument evaluation.
			/// </summary>
			protected override void WriteChildren(TdShowQueryLogging node, SerializerContext ctx)
			{
				ctx.Write(node.Show);
				ctx.Write(node.Query);
				ctx.Write(node.Logging);
				ctx.Write(node.On);
			}

			protected override TdShowQueryLogging CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so deserialized children are not null-checked.
				return new TdShowQueryLogging((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), (TdQueryLoggingOn)ctx.Read(), 0);
			}
		}
	}

	public partial class TdShowQueryLogging
	{
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdShowQueryLogging, Builder>
		{
			protected override TdShowQueryLogging CreateErrorNode(ref LocationInfo location) { return new TdShowQueryLogging(ref location); }
			protected override TdShowQueryLogging CreateErrorNode(Sequence<PlainAtom> text) { return new TdShowQueryLogging(text); }
			public override Builder CreateBuilder(TdShowQueryLogging node) { return new Builder(node); }
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdShowQueryLogging>
		{
			Member<TdQueryLoggingOn> on;

			public Builder(TdShowQueryLogging origin = null)
					: base(origin)
			{
				if (origin != null)
				{
					// Preloads the origin's On clause, so BuildImpl copies it unchanged if nothing
					// else is set.
					this.on.Value = origin.On;
				}
			}

			public override int TypeId { get { return TdConstants.ShowQueryLogging; } }

			public TdQueryLoggingOn On
			{
				get { return on.Value; }
				set { on.SetValue(value ?? throw new ArgumentNullException("value", "On value can't be null."), owner: this); }
			}

			public TBuilder GetOnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdQueryLoggingOn
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<TdQueryLoggingOn, TNode, TBuilder>(factory, ref on);
			}

			public void SetOnBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdQueryLoggingOn
			{
				on.SetBuilder(builder, owner: this);
			}

			public MemberProxy<TdQueryLoggingOn> GetOnSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.on);
			}

			/// <summary>
			/// With an origin, the node is copied with the current On and the tracker token, and
			/// Comments are ignored. Otherwise a fresh node is emitted with Comments, and an
			/// ArgumentNullException for a missing On becomes the builder's missing-member
			/// exception.
			/// </summary>
			protected override TdShowQueryLogging BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						this.on.GetValue(), CopyTrackerToken);
				}

				try
				{
					return TdEmit.Instance.ShowQueryLogging(
						this.on.GetValue(), Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
