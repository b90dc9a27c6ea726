/*
 * Defines a fast-load statement node whose only child is a log-off-or-quit keyword, together with
 * its factory, serializer and builder. Constructors validate the keyword before delegating, so a
 * null keyword throws ArgumentNullException; the error constructors build nodes that have no
 * keyword. The node reports its grammar element at run time from the keyword text rather than from
 * a fixed attribute. It exposes that keyword as its single slot, which the serializer writes and
 * reads back. Copy and Replace return new nodes from TdsEmit.Instance, and the builder either
 * copies an origin node or emits a new one.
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
using Miberia.Assessment.AssessmentMode.Model;
using System.ComponentModel.Composition;
namespace Miberia.T12Data.Script.Ast
{
	[Category("Fast Load", true)]
	public class TdsFLLogOffOrQuit: TdsStat, IFLoadAst, IDynamicGrammarElement
	{
		public readonly  TdsFLLogOffOrQuitKeyword LogOrQuitKeyword;
		public const string NodeName = "FLLogOffOrQuit";

		public string GetGrammarElement(IElementsContext elementsContext)
		{
			// Upper-casing with the invariant culture makes the element name independent of how
			// the keyword was cased in the script and of the current culture; "quit" and "Quit"
			// both give "QUIT".
			return this.LogOrQuitKeyword.Text.ToUpperInvariant();
		}

		[ExcludeFromCodeCoverage]
		internal TdsFLLogOffOrQuit(TdsFLLogOffOrQuitKeyword logOrQuitKeyword)
				: this(
					(MemberValidation(logOrQuitKeyword)) ? (logOrQuitKeyword) : (null)
					, 0)
		{

		}
		// Custom validation
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdsFLLogOffOrQuitKeyword logOrQuitKeyword)
		{
			var errorMembers = logOrQuitKeyword == null ? nameof(LogOrQuitKeyword) : null;
			if(errorMembers != null)
			{
				var errorMessage = $"{nameof(TdsFLLogOffOrQuit)} must not contain null members.";
				throw new System.ArgumentNullException(errorMembers, errorMessage);
			}
			return true;
		}



		[ExcludeFromCodeCoverage]
		protected TdsFLLogOffOrQuit(TdsFLLogOffOrQuitKeyword logOrQuitKeyword, int __filler)
			: base(0)
		{

			this.LogOrQuitKeyword = logOrQuitKeyword;
		}

		[ExcludeFromCodeCoverage]
		internal TdsFLLogOffOrQuit(TdsFLLogOffOrQuitKeyword logOrQuitKeyword, ref LocationInfo locationInfo)
				: this(ref locationInfo,
					(MemberValidation(logOrQuitKeyword)) ? (logOrQuitKeyword) : (null))
		{

		}
		[ExcludeFromCodeCoverage]
		protected TdsFLLogOffOrQuit(ref LocationInfo locationInfo, TdsFLLogOffOrQuitKeyword logOrQuitKeyword)
			: base(ref locationInfo, false)
		{
			this.LogOrQuitKeyword = logOrQuitKeyword;
		}
		[ExcludeFromCodeCoverage]
		protected TdsFLLogOffOrQuit(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsFLLogOffOrQuit(Sequence<PlainAtom> text)
			: base(text)
		{

		}
		[ExcludeFromCodeCoverage]
		protected internal TdsFLLogOffOrQuit(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{

		}
		[ExcludeFromCodeCoverage]
		protected TdsFLLogOffOrQuit(PlainAtom node)
			: base(node)
		{

		}
		
		
		[ExcludeFromCodeCoverage]
		protected sealed override int AstType { get => TdsConstants.FLLogOffOrQuit; }

		[ExcludeFromCodeCoverage]
		protected sealed override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(LogOrQuitKeyword);
				default: break;
			}

			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected sealed override int SlotCount => 1;



		static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TdsFLLogOffOrQuit, Builder> Factory => factory ?? (factory = new NodeFactory());
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<TdsFLLogOffOrQuit, Builder>
		{
			protected sealed override TdsFLLogOffOrQuit CreateErrorNode(ref LocationInfo location)
			{
				return new TdsFLLogOffOrQuit(ref location);
			}


			protected sealed override TdsFLLogOffOrQuit CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsFLLogOffOrQuit(text);
			}


			public sealed override Builder CreateBuilder(TdsFLLogOffOrQuit node)
			=> new Builder(node);
		}






		[ExcludeFromCodeCoverage]
		new public TdsFLLogOffOrQuit Copy(
					TdsFLLogOffOrQuitKeyword logOrQuitKeyword = default,
#pragma warning disable IDE0060 // Unused parameters on internal only methods
					ICopyTrackerTokenSource trackerTokenSource = null)
#pragma warning restore IDE0060
		{
			
			// A null argument, which is the default, keeps the current keyword. Through Copy a
			// keyword can therefore be replaced but never cleared.
			var copy = TdsEmit.Instance.CreateFLLogOffOrQuit(logOrQuitKeyword == null ? this.LogOrQuitKeyword : logOrQuitKeyword);
			TrackCopy(copy: copy, trackerTokenSource: trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected sealed override Compound Replace(ReplacerContext ctx)
		{
			// The keyword goes through ctx.Apply so a replacer can substitute it; a new node is
			// always returned.
			return TdsEmit.Instance.CreateFLLogOffOrQuit(logOrQuitKeyword: ctx.Apply(this.LogOrQuitKeyword));
		}


		[Export(typeof(ISerializerDelegate))][ExcludeFromCodeCoverage]
		internal class Serializer: CompoundSerializer<TdsFLLogOffOrQuit>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdsFLLogOffOrQuit node, SerializerContext ctx)
			{
				ctx.Write(node.LogOrQuitKeyword);
			}

			protected override TdsFLLogOffOrQuit CreateObject(SerializerContext ctx)
			{
				// Rebuilds the node from the single child that WriteChildren wrote, without
				// running validation.
				return new TdsFLLogOffOrQuit((TdsFLLogOffOrQuitKeyword)ctx.Read(), 0);
			}
		}







		[ExcludeFromCodeCoverage]
		new public class Builder: CompoundBuilder<TdsFLLogOffOrQuit>
		{
			private TdsFLLogOffOrQuitKeyword logOrQuitKeyword = default;
			
			public Builder(TdsFLLogOffOrQuit origin = null): base(origin)
			{
				if (origin != null)
				{
					// Seeding from the origin means an untouched builder reproduces the origin's
					// keyword.
					this.logOrQuitKeyword = origin.LogOrQuitKeyword;
				}
			}

			public sealed override int TypeId => TdsConstants.FLLogOffOrQuit;
			public TdsFLLogOffOrQuitKeyword LogOrQuitKeyword 
			{
				get => this.logOrQuitKeyword;
				set
				{
					// Null is rejected only when there is no origin. With an origin, a null
					// keyword reaches Copy, which treats it as keep the origin's keyword.
					if (Origin == null && value == null)
					throw new ArgumentNullException(nameof(value), $"{nameof(LogOrQuitKeyword)} value can't be null.");
					this.logOrQuitKeyword = value;
					SetModified();
				}
			}
			
			protected sealed override TdsFLLogOffOrQuit BuildImpl()
			{
				// When there is an origin, building goes through Copy so copy tracking uses the
				// builder's token.
				if(Origin != null)
					return Origin.Copy(logOrQuitKeyword: logOrQuitKeyword, trackerTokenSource: CopyTrackerToken);

				try
				{
					// Without an origin, a keyword that was never set is null here. TdsEmit then
					// throws ArgumentNullException, which is turned into a missing-member error.
					return TdsEmit.Instance.FLLogOffOrQuit(logOrQuitKeyword: this.logOrQuitKeyword);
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
		private const long uniqueKey = 639276723738940195L;

	} // TdsFLLogOffOrQuit

} // Miberia.T12Data.Script.Ast
