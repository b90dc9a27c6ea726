/*
 * Defines a fast-load LOGON statement node that wraps a single common log-on child, with its
 * factory, serializer and builder. Constructors validate that the child is not null before
 * delegating, and the error constructors build nodes without one. Copy does not copy fields
 * itself. It passes all its optional arguments to the child's own Copy and wraps the result in a
 * new node from TdsEmit.Instance. The builder keeps the child either as a value or as a nested
 * builder, and it emits a new node when built.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using ArtAstBuilder = Zenletia.Common.AST.BaseBuilder;
using AtomList = System.Collections.Generic.IEnumerable<Zenletia.Common.AST.Atom>;
using DescendentList = System.Collections.Generic.IEnumerable<Zenletia.Common.AST.IAst>;




using Miberia.Assessment.AssessmentMode.Attributes;
using System.ComponentModel.Composition;
namespace Miberia.T12Data.Script.Ast
{
	[Category("Fast Load", true)]
	[GrammarElement("LOGON", true)]
	public class TdsFLLogOn: TdsStat, IFLoadAst
	{
		public readonly  TdsCommonLogOn LogOn;
		public const string NodeName = "FLLogOn";

		[ExcludeFromCodeCoverage]
		internal TdsFLLogOn(TdsCommonLogOn logOn)
				: this(
					(MemberValidation(logOn)) ? (logOn) : (null)
					, 0)
		{

		}
		// Custom validation
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdsCommonLogOn logOn)
		{
			var errorMembers = logOn == null ? nameof(LogOn) : null;
			if(errorMembers != null)
			{
				var errorMessage = $"{nameof(TdsFLLogOn)} must not contain null members.";
				throw new System.ArgumentNullException(errorMembers, errorMessage);
			}
			return true;
		}



		[ExcludeFromCodeCoverage]
		protected TdsFLLogOn(TdsCommonLogOn logOn, int __filler)
			: base(0)
		{

			this.LogOn = logOn;
		}

		[ExcludeFromCodeCoverage]
		internal TdsFLLogOn(TdsCommonLogOn logOn, ref LocationInfo locationInfo)
				: this(ref locationInfo,
					(MemberValidation(logOn)) ? (logOn) : (null))
		{

		}
		[ExcludeFromCodeCoverage]
		protected TdsFLLogOn(ref LocationInfo locationInfo, TdsCommonLogOn logOn)
			: base(ref locationInfo, false)
		{
			this.LogOn = logOn;
		}
		[ExcludeFromCodeCoverage]
		protected TdsFLLogOn(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsFLLogOn(Sequence<PlainAtom> text)
			: base(text)
		{

		}
		[ExcludeFromCodeCoverage]
		protected internal TdsFLLogOn(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{

		}
		[ExcludeFromCodeCoverage]
		protected TdsFLLogOn(PlainAtom node)
			: base(node)
		{

		}
		
		
		[ExcludeFromCodeCoverage]
		protected sealed override int AstType { get => TdsConstants.FLLogOn; }

		[ExcludeFromCodeCoverage]
		protected sealed override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				// Index 0 is the only slot and holds the log-on child. Any other index throws
				// ArgumentException.
				case 0: return slot.Fill(LogOn);
				default: break;
			}

			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected sealed override int SlotCount => 1;



		static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TdsFLLogOn, Builder> Factory => factory ?? (factory = new NodeFactory());
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<TdsFLLogOn, Builder>
		{
			protected sealed override TdsFLLogOn CreateErrorNode(ref LocationInfo location)
			{
				return new TdsFLLogOn(ref location);
			}


			protected sealed override TdsFLLogOn CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsFLLogOn(text);
			}


			public sealed override Builder CreateBuilder(TdsFLLogOn node)
			=> new Builder(node);
		}






		[ExcludeFromCodeCoverage]
		new public TdsFLLogOn Copy(
					bool? point = default,
					Option<TdsTdpid>? tdpid = default,
					Option<TdsLiteralExpr>? userId = default,
					bool? comma1 = default,
					Option<TdsLiteralExpr>? password = default,
					Option<TdsAcctid>? acctId = default,
#pragma warning disable IDE0060 // Unused parameters on internal only methods
					ICopyTrackerTokenSource trackerTokenSource = null)
#pragma warning restore IDE0060
		{
			
			// Every argument, including trackerTokenSource, goes to LogOn.Copy, so field changes
			// apply to the child. The outer node is then a new wrapper around that copied child,
			// and both copies are tracked with the same token source.
			var copy = TdsEmit.Instance.CreateFLLogOn(this.LogOn.Copy(point: point, tdpid: tdpid, userId: userId, comma1: comma1, password: password, acctId: acctId, trackerTokenSource: trackerTokenSource));
			TrackCopy(copy: copy, trackerTokenSource: trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected sealed override Compound Replace(ReplacerContext ctx)
		{
			// The child goes through ctx.Apply so a replacer can substitute it; a new node is
			// always returned.
			return TdsEmit.Instance.CreateFLLogOn(logOn: ctx.Apply(this.LogOn));
		}


		[Export(typeof(ISerializerDelegate))][ExcludeFromCodeCoverage]
		internal class Serializer: CompoundSerializer<TdsFLLogOn>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdsFLLogOn node, SerializerContext ctx)
			{
				ctx.Write(node.LogOn);
			}

			protected override TdsFLLogOn CreateObject(SerializerContext ctx)
			{
				// Reads back the single child that WriteChildren wrote, without running
				// validation.
				return new TdsFLLogOn((TdsCommonLogOn)ctx.Read(), 0);
			}
		}







		[ExcludeFromCodeCoverage]
		new public class Builder: CompoundBuilder<TdsFLLogOn>
		{
			/// <summary>
			/// The member can hold either a finished value or a nested builder for the child.
			/// </summary>
			private Member<TdsCommonLogOn> logOn;
			
			public Builder(TdsFLLogOn origin = null): base(origin)
			{
				if (origin != null)
				{
					this.logOn.Value = origin.LogOn;
				}
			}

			public sealed override int TypeId => TdsConstants.FLLogOn;
			public TdsCommonLogOn LogOn 
			{
				get => this.logOn.Value;
				// Unlike the log-off-or-quit builder, this setter rejects null whether or not
				// there is an origin.
				set => this.logOn.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(LogOn)} value can't be null."), this);
			}
			public TBuilder GetLogOnBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: TdsCommonLogOn where TBuilder : ArtAstBuilder, IAstBuilder<TNode>
			{
				// The member is passed by reference so the helper can attach a builder from the
				// factory to it, and BuildImpl prefers that builder over a stored value.
				return GetBuilder<TdsCommonLogOn, TNode,TBuilder>(factory, ref this.logOn);
			}
			public void SetLogOnBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsCommonLogOn
			{
				this.logOn.SetBuilder(builder, this);
			}
			public MemberProxy<TdsCommonLogOn> GetLogOnSlot()
			{
				// The ref-returning lambda gives the proxy direct access to the logOn field of the
				// builder it is given.
				return CreateMemberProxy(this, x => ref x.logOn);
			}
			
			protected sealed override TdsFLLogOn BuildImpl()
			{
				try
				{
					// A nested builder, when one is set, is built first and its result is used. If
					// there is none, or it returns null, the stored value is used instead. There
					// is no origin shortcut here, so even a builder made from a node emits a new
					// one. If neither source supplies a child, TdsEmit's ArgumentNullException
					// becomes a missing-member error.
					return TdsEmit.Instance.FLLogOn(logOn: (this.logOn.Builder as IBuilder<TdsCommonLogOn>)?.Build() ?? this.logOn.Value);
				}
				catch(ArgumentNullException e)
				{
					throw base.GetMissingMemberException(e);
				}
			}
		}


		/// <summary>
		/// This key identifies this node type to the serialization framework through
		/// Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723738941418L;

	} // TdsFLLogOn

} // Miberia.T12Data.Script.Ast
