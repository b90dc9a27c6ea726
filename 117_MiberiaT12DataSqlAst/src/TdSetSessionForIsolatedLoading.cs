/*
 * Represents a statement of the shape SET SESSION … FOR [NO] [CONCURRENT] ISOLATED LOADING as an
 * immutable syntax node with six children in a fixed order: a set-session node, a For keyword,
 * optional No and Concurrent keywords, and Isolated and Loading keywords. The internal
 * constructors check that the four required children are non-null before the protected
 * constructors store them, and other constructors build error nodes from a location or from raw
 * text. Tree walkers reach the children through GetSlot, and the serializer writes and reads them
 * in that same order. Copy and Replace rebuild the node through TdEmit rather than changing it.
 * The nested Builder holds editable settings and turns them back into a node, either by copying
 * its origin or by calling TdEmit from scratch.
 */
using System;
using System.CodeDom;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis; 
using System.Diagnostics.Contracts;
using System.Reflection.Emit;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

#pragma warning disable CS1591

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// SetSessionForIsolatedLoading.
	/// </summary>
	public class TdSetSessionForIsolatedLoading : SqlStat,
			ISqlTopLevelStatement,
			IT12DataAst
	{
		public const string NodeName = "SetSessionForIsolatedLoading";
		
		/// <summary>
		/// Required children: the internal constructors reject null for SetSession, For, Isolated
		/// and Loading, while No and Concurrent are Option values that may be empty.
		/// </summary>
		public readonly SqlSetSessionAbstract SetSession;
		public readonly SqlKeyword For;
		public readonly Option<SqlKeyword> No;
		public readonly Option<TdKeyword> Concurrent;
		public readonly TdKeyword Isolated;
		public readonly TdKeyword Loading;
		
		/// <summary>
		/// A constructor initializer can only hold expressions, so validation runs inside the
		/// conditional; MemberValidation either returns true or throws, so the null branch is never
		/// taken, and the trailing 0 selects the storing overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdSetSessionForIsolatedLoading(SqlSetSessionAbstract setSession, SqlKeyword @for, Option<SqlKeyword> no, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading)
			: this(MemberValidation(setSession, @for, isolated, loading) ? setSession : null, @for, no, concurrent, isolated, loading, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlSetSessionAbstract setSession, SqlKeyword @for, TdKeyword isolated, TdKeyword loading)
		{
			// Checks SetSession, For, Isolated and Loading in that order and names only the first
			// null one; for example, with For and Loading both null, the exception names "For".
			string emptyMemberName = setSession is null ? "SetSession" : @for is null ? "For" : isolated is null ? "Isolated" : loading is null ? "Loading" : null;
			if (emptyMemberName != null)
				throw new ArgumentNullException(emptyMemberName, "TdSetSessionForIsolatedLoading must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// Stores the children without checking them; the unused __filler parameter only tells this
		/// overload apart from the validating internal one with the same leading parameters, and
		/// the serializer calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdSetSessionForIsolatedLoading(SqlSetSessionAbstract setSession, SqlKeyword @for, Option<SqlKeyword> no, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading, int __filler)
			: base(0)
		{
			// to avoid the compile time check until the issue is fixed.
			// https://github.com/dotnet/roslyn-analyzers/issues/2310
			_ = InitToken;
			this.SetSession = setSession;
			this.For = @for;
			this.No = no;
			this.Concurrent = concurrent;
			this.Isolated = isolated;
			this.Loading = loading;
		}
		
        /// <summary>
        /// Same validation as the first internal constructor, but the location is passed by ref to
        /// the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdSetSessionForIsolatedLoading(SqlSetSessionAbstract setSession, SqlKeyword @for, Option<SqlKeyword> no, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(setSession, @for, isolated, loading) ? setSession : null, @for, no, concurrent, isolated, loading)
        {
        }

		/// <summary>
		/// The second base argument is isError, as the overload below shows, so this builds a
		/// non-error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdSetSessionForIsolatedLoading(ref LocationInfo locationInfo, SqlSetSessionAbstract setSession, SqlKeyword @for, Option<SqlKeyword> no, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading) : base(ref locationInfo, false)
		{
			// to avoid the compile time check until the issue is fixed.
			// https://github.com/dotnet/roslyn-analyzers/issues/2310
			_ = InitToken;
			this.SetSession = setSession;
			this.For = @for;
			this.No = no;
			this.Concurrent = concurrent;
			this.Isolated = isolated;
			this.Loading = loading;
		}
		
        /// <summary>
        /// Assigns no children; only the location and error flag reach the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected TdSetSessionForIsolatedLoading(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			// to avoid the compile time check until the issue is fixed.
			// https://github.com/dotnet/roslyn-analyzers/issues/2310
			_ = InitToken;
		}
        
        /// <summary>
        /// Used by NodeFactory.CreateErrorNode for raw atoms; no children are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected internal TdSetSessionForIsolatedLoading(Sequence<PlainAtom> text) : base(text)
		{
			// to avoid the compile time check until the issue is fixed.
			// https://github.com/dotnet/roslyn-analyzers/issues/2310
			_ = InitToken;
		}

        /// <summary>
        /// Error node from a location alone: the base gets isError true and no children are
        /// assigned; NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected internal TdSetSessionForIsolatedLoading(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			// to avoid the compile time check until the issue is fixed.
			// https://github.com/dotnet/roslyn-analyzers/issues/2310
			_ = InitToken;
		}

        [ExcludeFromCodeCoverage]
		protected TdSetSessionForIsolatedLoading(PlainAtom node) : base(node)
		{
			// to avoid the compile time check until the issue is fixed.
			// https://github.com/dotnet/roslyn-analyzers/issues/2310
			_ = InitToken;
		}

        [ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.SetSessionForIsolatedLoading; } }
		
		/// <summary>
		/// Slot indexes 0 to 5 follow the field order, the order of WriteChildren and SlotCount;
		/// the optional children fill the slot through Option.Fill, and any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{ switch(index)
			{
				case 0: return slot.Fill(SetSession);
				case 1: return slot.Fill(For);
				case 2: return No.Fill(ref slot);
				case 3: return Concurrent.Fill(ref slot);
				case 4: return slot.Fill(Isolated);
				case 5: return slot.Fill(Loading);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount{ get { return 6; } }

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static Factory<TdSetSessionForIsolatedLoading, Builder> factory;
        [ExcludeFromCodeCoverage]
		public static Factory<TdSetSessionForIsolatedLoading, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

        /// <summary>
        /// Each nullable flag has three meanings: null keeps this node's keyword, true puts in
        /// Keyword.No or Keyword.Concurrent, and false empties it; for example, Copy(no: false) on
        /// a node with NO drops NO and leaves CONCURRENT as it was. For, Isolated and Loading are
        /// always taken from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSetSessionForIsolatedLoading Copy(SqlSetSessionAbstract setSession = null, bool? no = null, bool? concurrent = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdSetSessionForIsolatedLoading node = TdEmit.Instance.CreateSetSessionForIsolatedLoading(
                setSession ?? this.SetSession, 
                this.For, no.HasValue ? (no.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.No : Option.Empty) : this.No, concurrent.HasValue ? (concurrent.Value ? (Option<TdKeyword>)(TdKeyword)Keyword.Concurrent : Option.Empty) : this.Concurrent, 
                this.Isolated, 
                this.Loading);
            // Records the new node as a copy of this one before returning it.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes each child through the replacer context in slot order, with the optional
            // children passed as Option values, and builds a fresh node from the results.
            return TdEmit.Instance.CreateSetSessionForIsolatedLoading(
                ctx.Apply(this.SetSession), 
                ctx.Apply(this.For), ctx.Apply(this.No), ctx.Apply(this.Concurrent), 
                ctx.Apply(this.Isolated), 
                ctx.Apply(this.Loading));
        }

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

		/// <summary>
		/// Gives the base factory error nodes and builders for this type, with each method calling
		/// the matching constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdSetSessionForIsolatedLoading, Builder>
		{
			protected override TdSetSessionForIsolatedLoading CreateErrorNode(ref LocationInfo location)
			{
				return new TdSetSessionForIsolatedLoading(ref location);
			}

			protected override TdSetSessionForIsolatedLoading CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdSetSessionForIsolatedLoading(text);
			}

			public override Builder CreateBuilder(TdSetSessionForIsolatedLoading node)
			{
				return new Builder(node);
            }
		}
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate; CreateObject reads values back by
		/// position, so its order must match WriteChildren.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdSetSessionForIsolatedLoading>
        {
            public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(TdSetSessionForIsolatedLoading node, SerializerContext ctx)
			{
				ctx.Write(node.SetSession);
				ctx.Write(node.For);
				node.No.Serialize(ctx);
				node.Concurrent.Serialize(ctx);
				ctx.Write(node.Isolated);
				ctx.Write(node.Loading);
			}
			
			protected override TdSetSessionForIsolatedLoading CreateObject(SerializerContext ctx)
			{
				// Uses the non-validating constructor, so MemberValidation does not run on
				// deserialized children.
				return new TdSetSessionForIsolatedLoading((SqlSetSessionAbstract)ctx.Read(), (SqlKeyword)ctx.Read(),Option<SqlKeyword>.Read(ctx), Option<TdKeyword>.Read(ctx), (TdKeyword)ctx.Read(), (TdKeyword)ctx.Read(), 0);
			}
		}

        /// <summary>
        /// Value reported by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723623889136;

		static TdSetSessionForIsolatedLoading()
		{
			// to avoid the compile time check until the issue is fixed.
			// https://github.com/dotnet/roslyn-analyzers/issues/2310
			InitToken = TdLanguageServices.InitToken;
		}

		/// <summary>
		/// Assigned once in the static constructor; instance constructors read it only through a
		/// discard.
		/// </summary>
		private static readonly Nil InitToken;

		/// <summary>
		/// Editable form of the node: with an origin it starts from that node's SetSession and sets
		/// No or Concurrent to true only where the origin has that keyword, leaving the flag null
		/// otherwise so that building keeps the origin's value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdSetSessionForIsolatedLoading>
        {
            public Builder(TdSetSessionForIsolatedLoading origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.setSession.Value = origin.SetSession;
                    if (origin.No.HasValue)
                    {
                        this.no = origin.No.HasValue;
                    }
                    if (origin.Concurrent.HasValue)
                    {
                        this.concurrent = origin.Concurrent.HasValue;
                    }
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId { get { return TdConstants.SetSessionForIsolatedLoading; } }

			private BaseBuilder.Member<SqlSetSessionAbstract> setSession;
            [ExcludeFromCodeCoverage]
            public SqlSetSessionAbstract SetSession { get { return this.setSession.Value; } set { this.setSession.SetValue(value ?? throw new ArgumentNullException("value", "SetSession value can't be null."), this); } }
            [ExcludeFromCodeCoverage]		
            public TBuilder GetSetSessionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlSetSessionAbstract where TBuilder: BaseBuilder, IAstBuilder<TNode> { return SetSession != null ? this.GetBuilder(factory, ref this.setSession) : default; }
            [ExcludeFromCodeCoverage]
			public void SetSetSessionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSetSessionAbstract { this.setSession.SetBuilder(builder, this); }
			[ExcludeFromCodeCoverage]
			public MemberProxy<SqlSetSessionAbstract> GetSetSessionSlot() { return BaseBuilder.CreateMemberProxy<Builder, SqlSetSessionAbstract>(this, a => ref a.setSession); }
			
            private bool? no = null;
            [ExcludeFromCodeCoverage]
            public bool? No { get { return this.no; } set { this.no = value; this.SetModified(); } }
            private bool? concurrent = null;
            [ExcludeFromCodeCoverage]
            public bool? Concurrent { get { return this.concurrent; } set { this.concurrent = value; this.SetModified(); } }

			[ExcludeFromCodeCoverage]
			protected override TdSetSessionForIsolatedLoading BuildImpl()
			{
				// With an origin, building goes through Copy, so null flags keep the origin's
				// keywords and the copy is tracked with CopyTrackerToken.
				if(this.Origin != null)
				{
					return this.Origin.Copy(
						this.setSession.GetValue(), this.no, this.concurrent, this.CopyTrackerToken);
				}
				// Without an origin, TdEmit builds the node from the flags and Comments; an
				// ArgumentNullException it raises is turned into the builder's missing-member
				// exception.
				try
				{
					return TdEmit.Instance.SetSessionForIsolatedLoading(this.setSession.GetValue(), this.no, this.concurrent, this.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
        }
    }
}
