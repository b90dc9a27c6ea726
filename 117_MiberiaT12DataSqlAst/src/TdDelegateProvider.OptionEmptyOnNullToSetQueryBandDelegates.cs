/*
 * Routes tree-walk callbacks for a set of node types to the enclosing generic provider. Each
 * private nested class derives from AstDelegate for one node type, keeps a reference to the
 * provider that created it, and overrides the hook methods. Each hook calls the provider method
 * whose name joins the hook name and the node type name, passing the node and the context through
 * unchanged. Apart from that reference and the VisitorRequest handed to the base constructor, the
 * delegates hold no state, so data shared between hooks must travel in the TContext value or live
 * on the provider. AstDelegate, not this code, decides when and in what order the hooks run.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.T12Data.Sql.Ast
{
	public abstract partial class TdDelegateProvider <TContext> : SqlDelegateProvider <TContext >
	{
		private partial class OptionEmptyOnNullDelegate : AstDelegate<TdOptionEmptyOnNull,TContext>
		{
			/// <summary>
			/// Forwards entry into a TdOptionEmptyOnNull node to the provider's
			/// EnterNodeOptionEmptyOnNull with the same node and context references. It uses the
			/// owner reference that this partial class holds, so it acts on the provider instance
			/// the delegate was bound to.
			/// </summary>
			protected override void EnterNode(TdOptionEmptyOnNull node, TContext ctx)
			{
				this.owner.EnterNodeOptionEmptyOnNull(node, ctx);
			}

			/// <summary>
			/// Exit counterpart of the hook above. It calls ExitNodeOptionEmptyOnNull and returns
			/// nothing, so any outcome of leaving the node has to be recorded in ctx or on the
			/// provider.
			/// </summary>
			protected override void ExitNode(TdOptionEmptyOnNull node, TContext ctx)
			{
				this.owner.ExitNodeOptionEmptyOnNull(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdOptionNilOnNoContent nodes. It is a separate class from the
		/// TdOptionNilOnNull delegate below, so overriding the provider hooks for one of these node
		/// types leaves the other's hooks untouched despite the similar names.
		/// </summary>
		private  class OptionNilOnNoContentDelegate : AstDelegate<TdOptionNilOnNoContent,TContext>
		{
			/// <summary>
			/// Readonly and set once in the constructor, so a delegate stays tied to one provider
			/// for its whole life. Every hook below dereferences it, and the constructor does not
			/// check it, so a null owner would make the first hook call throw a
			/// NullReferenceException.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;
			/// <summary>
			/// The VisitorRequest goes straight to the AstDelegate base constructor and is not kept
			/// in this class; only the owner is stored here.
			/// </summary>
			public OptionNilOnNoContentDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Trace: when a TdOptionNilOnNoContent node n arrives with context c, this hook calls
			/// owner.VisitOptionNilOnNoContent(n, c). The hook returns void, so any result must be
			/// written into c or onto the provider.
			/// </summary>
			protected override void Visit(TdOptionNilOnNoContent node, TContext ctx)
			{
				this.owner.VisitOptionNilOnNoContent(node, ctx);
			}

			/// <summary>
			/// BeforeChildren and AfterChildren map to two distinct provider methods, so the
			/// provider can tell the two calls apart for the same node. This class does not decide
			/// which children exist or when they are walked.
			/// </summary>
			protected override void BeforeChildren(TdOptionNilOnNoContent node, TContext ctx)
			{
				this.owner.BeforeChildrenOptionNilOnNoContent(node, ctx);
			}

			protected override void AfterChildren(TdOptionNilOnNoContent node, TContext ctx)
			{
				this.owner.AfterChildrenOptionNilOnNoContent(node, ctx);
			}

			protected override void EnterNode(TdOptionNilOnNoContent node, TContext ctx)
			{
				this.owner.EnterNodeOptionNilOnNoContent(node, ctx);
			}

			protected override void ExitNode(TdOptionNilOnNoContent node, TContext ctx)
			{
				this.owner.ExitNodeOptionNilOnNoContent(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdOptionNilOnNull nodes. The pattern is the same as the class above, but
		/// each hook targets the provider's ...OptionNilOnNull methods.
		/// </summary>
		private  class OptionNilOnNullDelegate : AstDelegate<TdOptionNilOnNull,TContext>
		{
			/// <summary>
			/// Same ownership rule as the other delegates: the field is assigned only in the
			/// constructor and is read by every hook.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;
			public OptionNilOnNullDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Trace: node n and context c lead to owner.VisitOptionNilOnNull(n, c). The delegate
			/// adds no checks, so a null node is handed to the provider as it is.
			/// </summary>
			protected override void Visit(TdOptionNilOnNull node, TContext ctx)
			{
				this.owner.VisitOptionNilOnNull(node, ctx);
			}

			protected override void BeforeChildren(TdOptionNilOnNull node, TContext ctx)
			{
				this.owner.BeforeChildrenOptionNilOnNull(node, ctx);
			}

			protected override void AfterChildren(TdOptionNilOnNull node, TContext ctx)
			{
				this.owner.AfterChildrenOptionNilOnNull(node, ctx);
			}

			protected override void EnterNode(TdOptionNilOnNull node, TContext ctx)
			{
				this.owner.EnterNodeOptionNilOnNull(node, ctx);
			}

			protected override void ExitNode(TdOptionNilOnNull node, TContext ctx)
			{
				this.owner.ExitNodeOptionNilOnNull(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdOptionNullOnNull nodes. This class, the two option delegates above and
		/// the partial TdOptionEmptyOnNull delegate each cover a different node type, and each type
		/// has its own set of provider hooks.
		/// </summary>
		private  class OptionNullOnNullDelegate : AstDelegate<TdOptionNullOnNull,TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;
			public OptionNullOnNullDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Passes the node and context to VisitOptionNullOnNull without reading or changing
			/// either one.
			/// </summary>
			protected override void Visit(TdOptionNullOnNull node, TContext ctx)
			{
				this.owner.VisitOptionNullOnNull(node, ctx);
			}

			protected override void BeforeChildren(TdOptionNullOnNull node, TContext ctx)
			{
				this.owner.BeforeChildrenOptionNullOnNull(node, ctx);
			}

			protected override void AfterChildren(TdOptionNullOnNull node, TContext ctx)
			{
				this.owner.AfterChildrenOptionNullOnNull(node, ctx);
			}

			protected override void EnterNode(TdOptionNullOnNull node, TContext ctx)
			{
				this.owner.EnterNodeOptionNullOnNull(node, ctx);
			}

			protected override void ExitNode(TdOptionNullOnNull node, TContext ctx)
			{
				this.owner.ExitNodeOptionNullOnNull(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdCaseSpecificKeyword nodes. The TdCaseSpecificPhrase and TdCSKeyword
		/// delegates below are separate classes with their own provider hooks, so a provider that
		/// must react to all three node types needs code in all three sets of methods.
		/// </summary>
		private  class CaseSpecificKeywordDelegate : AstDelegate<TdCaseSpecificKeyword,TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;
			public CaseSpecificKeywordDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Trace: a TdCaseSpecificKeyword node n with context c leads to
			/// owner.VisitCaseSpecificKeyword(n, c), and nothing else happens in this class.
			/// </summary>
			protected override void Visit(TdCaseSpecificKeyword node, TContext ctx)
			{
				this.owner.VisitCaseSpecificKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdCaseSpecificKeyword node, TContext ctx)
			{
				this.owner.BeforeChildrenCaseSpecificKeyword(node, ctx);
			}

			protected override void AfterChildren(TdCaseSpecificKeyword node, TContext ctx)
			{
				this.owner.AfterChildrenCaseSpecificKeyword(node, ctx);
			}

			protected override void EnterNode(TdCaseSpecificKeyword node, TContext ctx)
			{
				this.owner.EnterNodeCaseSpecificKeyword(node, ctx);
			}

			protected override void ExitNode(TdCaseSpecificKeyword node, TContext ctx)
			{
				this.owner.ExitNodeCaseSpecificKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdCaseSpecificPhrase nodes. The keyword delegate above does not forward to
		/// these hooks; each node type reaches only the provider methods that carry its own type
		/// name.
		/// </summary>
		private  class CaseSpecificPhraseDelegate : AstDelegate<TdCaseSpecificPhrase,TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;
			public CaseSpecificPhraseDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdCaseSpecificPhrase node, TContext ctx)
			{
				this.owner.VisitCaseSpecificPhrase(node, ctx);
			}

			protected override void BeforeChildren(TdCaseSpecificPhrase node, TContext ctx)
			{
				this.owner.BeforeChildrenCaseSpecificPhrase(node, ctx);
			}

			protected override void AfterChildren(TdCaseSpecificPhrase node, TContext ctx)
			{
				this.owner.AfterChildrenCaseSpecificPhrase(node, ctx);
			}

			protected override void EnterNode(TdCaseSpecificPhrase node, TContext ctx)
			{
				this.owner.EnterNodeCaseSpecificPhrase(node, ctx);
			}

			protected override void ExitNode(TdCaseSpecificPhrase node, TContext ctx)
			{
				this.owner.ExitNodeCaseSpecificPhrase(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdCSKeyword nodes. It uses the name exactly as the node type gives it, and
		/// its hooks are the provider's ...CSKeyword methods.
		/// </summary>
		private  class CSKeywordDelegate : AstDelegate<TdCSKeyword,TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;
			public CSKeywordDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdCSKeyword node, TContext ctx)
			{
				this.owner.VisitCSKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdCSKeyword node, TContext ctx)
			{
				this.owner.BeforeChildrenCSKeyword(node, ctx);
			}

			protected override void AfterChildren(TdCSKeyword node, TContext ctx)
			{
				this.owner.AfterChildrenCSKeyword(node, ctx);
			}

			protected override void EnterNode(TdCSKeyword node, TContext ctx)
			{
				this.owner.EnterNodeCSKeyword(node, ctx);
			}

			protected override void ExitNode(TdCSKeyword node, TContext ctx)
			{
				this.owner.ExitNodeCSKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdCharacterSetPhrase nodes. The TdCharactersSetPhrase and TdCharSetPhrase
		/// delegates that follow are distinct types, and their provider hook names differ only by
		/// spelling. When editing provider code, match the method name to the exact node type or
		/// the hook will not be reached from here.
		/// </summary>
		private  class CharacterSetPhraseDelegate : AstDelegate<TdCharacterSetPhrase,TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;
			public CharacterSetPhraseDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdCharacterSetPhrase node, TContext ctx)
			{
				this.owner.VisitCharacterSetPhrase(node, ctx);
			}

			protected override void BeforeChildren(TdCharacterSetPhrase node, TContext ctx)
			{
				this.owner.BeforeChildrenCharacterSetPhrase(node, ctx);
			}

			protected override void AfterChildren(TdCharacterSetPhrase node, TContext ctx)
			{
				this.owner.AfterChildrenCharacterSetPhrase(node, ctx);
			}

			protected override void EnterNode(TdCharacterSetPhrase node, TContext ctx)
			{
				this.owner.EnterNodeCharacterSetPhrase(node, ctx);
			}

			protected override void ExitNode(TdCharacterSetPhrase node, TContext ctx)
			{
				this.owner.ExitNodeCharacterSetPhrase(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdCharactersSetPhrase nodes. Note the plural in the type and method names,
		/// which sets these hooks apart from the CharacterSetPhrase hooks above.
		/// </summary>
		private  class CharactersSetPhraseDelegate : AstDelegate<TdCharactersSetPhrase,TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;
			public CharactersSetPhraseDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Trace: a TdCharactersSetPhrase node n reaches owner.VisitCharactersSetPhrase(n, c),
			/// not VisitCharacterSetPhrase.
			/// </summary>
			protected override void Visit(TdCharactersSetPhrase node, TContext ctx)
			{
				this.owner.VisitCharactersSetPhrase(node, ctx);
			}

			protected override void BeforeChildren(TdCharactersSetPhrase node, TContext ctx)
			{
				this.owner.BeforeChildrenCharactersSetPhrase(node, ctx);
			}

			protected override void AfterChildren(TdCharactersSetPhrase node, TContext ctx)
			{
				this.owner.AfterChildrenCharactersSetPhrase(node, ctx);
			}

			protected override void EnterNode(TdCharactersSetPhrase node, TContext ctx)
			{
				this.owner.EnterNodeCharactersSetPhrase(node, ctx);
			}

			protected override void ExitNode(TdCharactersSetPhrase node, TContext ctx)
			{
				this.owner.ExitNodeCharactersSetPhrase(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdCharSetPhrase nodes, the third distinct character-set phrase type in this
		/// file. It has its own ...CharSetPhrase provider hooks.
		/// </summary>
		private  class CharSetPhraseDelegate : AstDelegate<TdCharSetPhrase,TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;
			public CharSetPhraseDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdCharSetPhrase node, TContext ctx)
			{
				this.owner.VisitCharSetPhrase(node, ctx);
			}

			protected override void BeforeChildren(TdCharSetPhrase node, TContext ctx)
			{
				this.owner.BeforeChildrenCharSetPhrase(node, ctx);
			}

			protected override void AfterChildren(TdCharSetPhrase node, TContext ctx)
			{
				this.owner.AfterChildrenCharSetPhrase(node, ctx);
			}

			protected override void EnterNode(TdCharSetPhrase node, TContext ctx)
			{
				this.owner.EnterNodeCharSetPhrase(node, ctx);
			}

			protected override void ExitNode(TdCharSetPhrase node, TContext ctx)
			{
				this.owner.ExitNodeCharSetPhrase(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdUcKeyword nodes. It is separate from the TdUppercaseKeyword delegate
		/// below, and each forwards only to the hooks named for its own type.
		/// </summary>
		private  class UcKeywordDelegate : AstDelegate<TdUcKeyword,TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;
			public UcKeywordDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdUcKeyword node, TContext ctx)
			{
				this.owner.VisitUcKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdUcKeyword node, TContext ctx)
			{
				this.owner.BeforeChildrenUcKeyword(node, ctx);
			}

			protected override void AfterChildren(TdUcKeyword node, TContext ctx)
			{
				this.owner.AfterChildrenUcKeyword(node, ctx);
			}

			protected override void EnterNode(TdUcKeyword node, TContext ctx)
			{
				this.owner.EnterNodeUcKeyword(node, ctx);
			}

			protected override void ExitNode(TdUcKeyword node, TContext ctx)
			{
				this.owner.ExitNodeUcKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdUppercaseKeyword nodes. Its hooks reach the provider's
		/// ...UppercaseKeyword methods and never the ...UcKeyword ones.
		/// </summary>
		private  class UppercaseKeywordDelegate : AstDelegate<TdUppercaseKeyword,TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;
			public UppercaseKeywordDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdUppercaseKeyword node, TContext ctx)
			{
				this.owner.VisitUppercaseKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdUppercaseKeyword node, TContext ctx)
			{
				this.owner.BeforeChildrenUppercaseKeyword(node, ctx);
			}

			protected override void AfterChildren(TdUppercaseKeyword node, TContext ctx)
			{
				this.owner.AfterChildrenUppercaseKeyword(node, ctx);
			}

			protected override void EnterNode(TdUppercaseKeyword node, TContext ctx)
			{
				this.owner.EnterNodeUppercaseKeyword(node, ctx);
			}

			protected override void ExitNode(TdUppercaseKeyword node, TContext ctx)
			{
				this.owner.ExitNodeUppercaseKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdUppercasePhrase nodes. It follows the same single-owner forwarding
		/// pattern as the keyword delegates above.
		/// </summary>
		private  class UppercasePhraseDelegate : AstDelegate<TdUppercasePhrase,TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;
			public UppercasePhraseDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdUppercasePhrase node, TContext ctx)
			{
				this.owner.VisitUppercasePhrase(node, ctx);
			}

			protected override void BeforeChildren(TdUppercasePhrase node, TContext ctx)
			{
				this.owner.BeforeChildrenUppercasePhrase(node, ctx);
			}

			protected override void AfterChildren(TdUppercasePhrase node, TContext ctx)
			{
				this.owner.AfterChildrenUppercasePhrase(node, ctx);
			}

			protected override void EnterNode(TdUppercasePhrase node, TContext ctx)
			{
				this.owner.EnterNodeUppercasePhrase(node, ctx);
			}

			protected override void ExitNode(TdUppercasePhrase node, TContext ctx)
			{
				this.owner.ExitNodeUppercasePhrase(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdProcedureParameterCaseSpecificAttribute nodes. This is one of three
		/// procedure-parameter attribute delegates in a row, and each has its own provider hook
		/// set.
		/// </summary>
		private  class ProcedureParameterCaseSpecificAttributeDelegate : AstDelegate<TdProcedureParameterCaseSpecificAttribute,TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;
			public ProcedureParameterCaseSpecificAttributeDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Trace: node n and context c lead to
			/// owner.VisitProcedureParameterCaseSpecificAttribute(n, c). The TdCaseSpecificKeyword
			/// hooks above are not involved unless the provider calls them itself.
			/// </summary>
			protected override void Visit(TdProcedureParameterCaseSpecificAttribute node, TContext ctx)
			{
				this.owner.VisitProcedureParameterCaseSpecificAttribute(node, ctx);
			}

			protected override void BeforeChildren(TdProcedureParameterCaseSpecificAttribute node, TContext ctx)
			{
				this.owner.BeforeChildrenProcedureParameterCaseSpecificAttribute(node, ctx);
			}

			protected override void AfterChildren(TdProcedureParameterCaseSpecificAttribute node, TContext ctx)
			{
				this.owner.AfterChildrenProcedureParameterCaseSpecificAttribute(node, ctx);
			}

			protected override void EnterNode(TdProcedureParameterCaseSpecificAttribute node, TContext ctx)
			{
				this.owner.EnterNodeProcedureParameterCaseSpecificAttribute(node, ctx);
			}

			protected override void ExitNode(TdProcedureParameterCaseSpecificAttribute node, TContext ctx)
			{
				this.owner.ExitNodeProcedureParameterCaseSpecificAttribute(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdProcedureParameterCharacterSetAttribute nodes. It is kept apart from the
		/// character-set phrase delegates, which use different node types and hooks.
		/// </summary>
		private  class ProcedureParameterCharacterSetAttributeDelegate : AstDelegate<TdProcedureParameterCharacterSetAttribute,TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;
			public ProcedureParameterCharacterSetAttributeDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdProcedureParameterCharacterSetAttribute node, TContext ctx)
			{
				this.owner.VisitProcedureParameterCharacterSetAttribute(node, ctx);
			}

			protected override void BeforeChildren(TdProcedureParameterCharacterSetAttribute node, TContext ctx)
			{
				this.owner.BeforeChildrenProcedureParameterCharacterSetAttribute(node, ctx);
			}

			protected override void AfterChildren(TdProcedureParameterCharacterSetAttribute node, TContext ctx)
			{
				this.owner.AfterChildrenProcedureParameterCharacterSetAttribute(node, ctx);
			}

			protected override void EnterNode(TdProcedureParameterCharacterSetAttribute node, TContext ctx)
			{
				this.owner.EnterNodeProcedureParameterCharacterSetAttribute(node, ctx);
			}

			protected override void ExitNode(TdProcedureParameterCharacterSetAttribute node, TContext ctx)
			{
				this.owner.ExitNodeProcedureParameterCharacterSetAttribute(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdProcedureParameterLocatorAttribute nodes, forwarding to the provider's
		/// ...ProcedureParameterLocatorAttribute methods.
		/// </summary>
		private  class ProcedureParameterLocatorAttributeDelegate : AstDelegate<TdProcedureParameterLocatorAttribute,TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;
			public ProcedureParameterLocatorAttributeDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdProcedureParameterLocatorAttribute node, TContext ctx)
			{
				this.owner.VisitProcedureParameterLocatorAttribute(node, ctx);
			}

			protected override void BeforeChildren(TdProcedureParameterLocatorAttribute node, TContext ctx)
			{
				this.owner.BeforeChildrenProcedureParameterLocatorAttribute(node, ctx);
			}

			protected override void AfterChildren(TdProcedureParameterLocatorAttribute node, TContext ctx)
			{
				this.owner.AfterChildrenProcedureParameterLocatorAttribute(node, ctx);
			}

			protected override void EnterNode(TdProcedureParameterLocatorAttribute node, TContext ctx)
			{
				this.owner.EnterNodeProcedureParameterLocatorAttribute(node, ctx);
			}

			protected override void ExitNode(TdProcedureParameterLocatorAttribute node, TContext ctx)
			{
				this.owner.ExitNodeProcedureParameterLocatorAttribute(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdAndEndExpression nodes. Each hook calls the provider method with the
		/// matching hook prefix and the AndEndExpression suffix.
		/// </summary>
		private  class AndEndExpressionDelegate : AstDelegate<TdAndEndExpression,TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;
			public AndEndExpressionDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Trace: node n and context c become owner.VisitAndEndExpression(n, c). Whatever the
			/// provider does with the node's operands happens in that method, not here.
			/// </summary>
			protected override void Visit(TdAndEndExpression node, TContext ctx)
			{
				this.owner.VisitAndEndExpression(node, ctx);
			}

			protected override void BeforeChildren(TdAndEndExpression node, TContext ctx)
			{
				this.owner.BeforeChildrenAndEndExpression(node, ctx);
			}

			protected override void AfterChildren(TdAndEndExpression node, TContext ctx)
			{
				this.owner.AfterChildrenAndEndExpression(node, ctx);
			}

			protected override void EnterNode(TdAndEndExpression node, TContext ctx)
			{
				this.owner.EnterNodeAndEndExpression(node, ctx);
			}

			protected override void ExitNode(TdAndEndExpression node, TContext ctx)
			{
				this.owner.ExitNodeAndEndExpression(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdRangeN nodes. It is separate from the TdRangeNExpression delegate below,
		/// so the two node types can be handled differently by the provider.
		/// </summary>
		private  class RangeNDelegate : AstDelegate<TdRangeN,TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;
			public RangeNDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Trace: a TdRangeN node n with context c leads to owner.VisitRangeN(n, c), and the
			/// context object reaches the provider as the same reference.
			/// </summary>
			protected override void Visit(TdRangeN node, TContext ctx)
			{
				this.owner.VisitRangeN(node, ctx);
			}

			protected override void BeforeChildren(TdRangeN node, TContext ctx)
			{
				this.owner.BeforeChildrenRangeN(node, ctx);
			}

			protected override void AfterChildren(TdRangeN node, TContext ctx)
			{
				this.owner.AfterChildrenRangeN(node, ctx);
			}

			protected override void EnterNode(TdRangeN node, TContext ctx)
			{
				this.owner.EnterNodeRangeN(node, ctx);
			}

			protected override void ExitNode(TdRangeN node, TContext ctx)
			{
				this.owner.ExitNodeRangeN(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdRangeNExpression nodes. Its hooks target the ...RangeNExpression provider
		/// methods rather than the ...RangeN ones.
		/// </summary>
		private  class RangeNExpressionDelegate : AstDelegate<TdRangeNExpression,TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;
			public RangeNExpressionDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdRangeNExpression node, TContext ctx)
			{
				this.owner.VisitRangeNExpression(node, ctx);
			}

			protected override void BeforeChildren(TdRangeNExpression node, TContext ctx)
			{
				this.owner.BeforeChildrenRangeNExpression(node, ctx);
			}

			protected override void AfterChildren(TdRangeNExpression node, TContext ctx)
			{
				this.owner.AfterChildrenRangeNExpression(node, ctx);
			}

			protected override void EnterNode(TdRangeNExpression node, TContext ctx)
			{
				this.owner.EnterNodeRangeNExpression(node, ctx);
			}

			protected override void ExitNode(TdRangeNExpression node, TContext ctx)
			{
				this.owner.ExitNodeRangeNExpression(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdAlterConstraint nodes. The TdCreateConstraint and TdConstraintNotNull
		/// delegates further down are separate classes with their own hooks.
		/// </summary>
		private  class AlterConstraintDelegate : AstDelegate<TdAlterConstraint,TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;
			public AlterConstraintDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdAlterConstraint node, TContext ctx)
			{
				this.owner.VisitAlterConstraint(node, ctx);
			}

			protected override void BeforeChildren(TdAlterConstraint node, TContext ctx)
			{
				this.owner.BeforeChildrenAlterConstraint(node, ctx);
			}

			protected override void AfterChildren(TdAlterConstraint node, TContext ctx)
			{
				this.owner.AfterChildrenAlterConstraint(node, ctx);
			}

			protected override void EnterNode(TdAlterConstraint node, TContext ctx)
			{
				this.owner.EnterNodeAlterConstraint(node, ctx);
			}

			protected override void ExitNode(TdAlterConstraint node, TContext ctx)
			{
				this.owner.ExitNodeAlterConstraint(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdAlterFunctionAction nodes. It and the next three delegates each cover a
		/// different alter-related node type and forward only to hooks carrying that type's name.
		/// </summary>
		private  class AlterFunctionActionDelegate : AstDelegate<TdAlterFunctionAction,TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;
			public AlterFunctionActionDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdAlterFunctionAction node, TContext ctx)
			{
				this.owner.VisitAlterFunctionAction(node, ctx);
			}

			protected override void BeforeChildren(TdAlterFunctionAction node, TContext ctx)
			{
				this.owner.BeforeChildrenAlterFunctionAction(node, ctx);
			}

			protected override void AfterChildren(TdAlterFunctionAction node, TContext ctx)
			{
				this.owner.AfterChildrenAlterFunctionAction(node, ctx);
			}

			protected override void EnterNode(TdAlterFunctionAction node, TContext ctx)
			{
				this.owner.EnterNodeAlterFunctionAction(node, ctx);
			}

			protected override void ExitNode(TdAlterFunctionAction node, TContext ctx)
			{
				this.owner.ExitNodeAlterFunctionAction(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdAlterFunctionValuesOption nodes, forwarding to the provider's
		/// ...AlterFunctionValuesOption methods.
		/// </summary>
		private  class AlterFunctionValuesOptionDelegate : AstDelegate<TdAlterFunctionValuesOption,TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;
			public AlterFunctionValuesOptionDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdAlterFunctionValuesOption node, TContext ctx)
			{
				this.owner.VisitAlterFunctionValuesOption(node, ctx);
			}

			protected override void BeforeChildren(TdAlterFunctionValuesOption node, TContext ctx)
			{
				this.owner.BeforeChildrenAlterFunctionValuesOption(node, ctx);
			}

			protected override void AfterChildren(TdAlterFunctionValuesOption node, TContext ctx)
			{
				this.owner.AfterChildrenAlterFunctionValuesOption(node, ctx);
			}

			protected override void EnterNode(TdAlterFunctionValuesOption node, TContext ctx)
			{
				this.owner.EnterNodeAlterFunctionValuesOption(node, ctx);
			}

			protected override void ExitNode(TdAlterFunctionValuesOption node, TContext ctx)
			{
				this.owner.ExitNodeAlterFunctionValuesOption(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdAlterValues nodes. It is separate from the TdAlterValuesExpression
		/// delegate that follows.
		/// </summary>
		private  class AlterValuesDelegate : AstDelegate<TdAlterValues,TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;
			public AlterValuesDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdAlterValues node, TContext ctx)
			{
				this.owner.VisitAlterValues(node, ctx);
			}

			protected override void BeforeChildren(TdAlterValues node, TContext ctx)
			{
				this.owner.BeforeChildrenAlterValues(node, ctx);
			}

			protected override void AfterChildren(TdAlterValues node, TContext ctx)
			{
				this.owner.AfterChildrenAlterValues(node, ctx);
			}

			protected override void EnterNode(TdAlterValues node, TContext ctx)
			{
				this.owner.EnterNodeAlterValues(node, ctx);
			}

			protected override void ExitNode(TdAlterValues node, TContext ctx)
			{
				this.owner.ExitNodeAlterValues(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdAlterValuesExpression nodes. Its hooks end in AlterValuesExpression, so
		/// provider code written for AlterValues is not reached from this class.
		/// </summary>
		private  class AlterValuesExpressionDelegate : AstDelegate<TdAlterValuesExpression,TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;
			public AlterValuesExpressionDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdAlterValuesExpression node, TContext ctx)
			{
				this.owner.VisitAlterValuesExpression(node, ctx);
			}

			protected override void BeforeChildren(TdAlterValuesExpression node, TContext ctx)
			{
				this.owner.BeforeChildrenAlterValuesExpression(node, ctx);
			}

			protected override void AfterChildren(TdAlterValuesExpression node, TContext ctx)
			{
				this.owner.AfterChildrenAlterValuesExpression(node, ctx);
			}

			protected override void EnterNode(TdAlterValuesExpression node, TContext ctx)
			{
				this.owner.EnterNodeAlterValuesExpression(node, ctx);
			}

			protected override void ExitNode(TdAlterValuesExpression node, TContext ctx)
			{
				this.owner.ExitNodeAlterValuesExpression(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdConstraintNotNull nodes, forwarding each hook to the provider's
		/// ...ConstraintNotNull methods.
		/// </summary>
		private  class ConstraintNotNullDelegate : AstDelegate<TdConstraintNotNull,TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;
			public ConstraintNotNullDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Trace: node n and context c become owner.VisitConstraintNotNull(n, c). The delegate
			/// itself does not check or enforce anything about the node.
			/// </summary>
			protected override void Visit(TdConstraintNotNull node, TContext ctx)
			{
				this.owner.VisitConstraintNotNull(node, ctx);
			}

			protected override void BeforeChildren(TdConstraintNotNull node, TContext ctx)
			{
				this.owner.BeforeChildrenConstraintNotNull(node, ctx);
			}

			protected override void AfterChildren(TdConstraintNotNull node, TContext ctx)
			{
				this.owner.AfterChildrenConstraintNotNull(node, ctx);
			}

			protected override void EnterNode(TdConstraintNotNull node, TContext ctx)
			{
				this.owner.EnterNodeConstraintNotNull(node, ctx);
			}

			protected override void ExitNode(TdConstraintNotNull node, TContext ctx)
			{
				this.owner.ExitNodeConstraintNotNull(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdCreateConstraint nodes, a separate type from TdAlterConstraint with its
		/// own provider hooks.
		/// </summary>
		private  class CreateConstraintDelegate : AstDelegate<TdCreateConstraint,TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;
			public CreateConstraintDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdCreateConstraint node, TContext ctx)
			{
				this.owner.VisitCreateConstraint(node, ctx);
			}

			protected override void BeforeChildren(TdCreateConstraint node, TContext ctx)
			{
				this.owner.BeforeChildrenCreateConstraint(node, ctx);
			}

			protected override void AfterChildren(TdCreateConstraint node, TContext ctx)
			{
				this.owner.AfterChildrenCreateConstraint(node, ctx);
			}

			protected override void EnterNode(TdCreateConstraint node, TContext ctx)
			{
				this.owner.EnterNodeCreateConstraint(node, ctx);
			}

			protected override void ExitNode(TdCreateConstraint node, TContext ctx)
			{
				this.owner.ExitNodeCreateConstraint(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdForSessionSetQueryBand nodes. The transaction variant below is a distinct
		/// node type with its own ...ForTransactionSetQueryBand hooks.
		/// </summary>
		private  class ForSessionSetQueryBandDelegate : AstDelegate<TdForSessionSetQueryBand,TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;
			public ForSessionSetQueryBandDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Trace: a TdForSessionSetQueryBand node n with context c leads to
			/// owner.VisitForSessionSetQueryBand(n, c). Any data the provider needs later in the
			/// walk must be stored in c or on the provider.
			/// </summary>
			protected override void Visit(TdForSessionSetQueryBand node, TContext ctx)
			{
				this.owner.VisitForSessionSetQueryBand(node, ctx);
			}

			protected override void BeforeChildren(TdForSessionSetQueryBand node, TContext ctx)
			{
				this.owner.BeforeChildrenForSessionSetQueryBand(node, ctx);
			}

			protected override void AfterChildren(TdForSessionSetQueryBand node, TContext ctx)
			{
				this.owner.AfterChildrenForSessionSetQueryBand(node, ctx);
			}

			protected override void EnterNode(TdForSessionSetQueryBand node, TContext ctx)
			{
				this.owner.EnterNodeForSessionSetQueryBand(node, ctx);
			}

			protected override void ExitNode(TdForSessionSetQueryBand node, TContext ctx)
			{
				this.owner.ExitNodeForSessionSetQueryBand(node, ctx);
			}
		}

		private partial class ForTransactionSetQueryBandDelegate : AstDelegate<TdForTransactionSetQueryBand,TContext>
		{
			/// <summary>
			/// Same rule as the other owner fields: it is readonly, it is set only by the
			/// constructor below, and every hook in this partial class reads it.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;
			/// <summary>
			/// Stores the provider and passes the VisitorRequest to the AstDelegate base. Because
			/// the class is private, only code inside the provider can construct it.
			/// </summary>
			public ForTransactionSetQueryBandDelegate (TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Trace: a TdForTransactionSetQueryBand node n with context c becomes
			/// owner.VisitForTransactionSetQueryBand(n, c).
			/// </summary>
			protected override void Visit(TdForTransactionSetQueryBand node, TContext ctx)
			{
				this.owner.VisitForTransactionSetQueryBand(node, ctx);
			}

			/// <summary>
			/// Forwards to BeforeChildrenForTransactionSetQueryBand. This is a different provider
			/// method from the session variant's hook, even though the two node types have similar
			/// names.
			/// </summary>
			protected override void BeforeChildren(TdForTransactionSetQueryBand node, TContext ctx)
			{
				this.owner.BeforeChildrenForTransactionSetQueryBand(node, ctx);
			}

			/// <summary>
			/// Forwards to AfterChildrenForTransactionSetQueryBand, again passing the node and
			/// context through unchanged.
			/// </summary>
			protected override void AfterChildren(TdForTransactionSetQueryBand node, TContext ctx)
			{
				this.owner.AfterChildrenForTransactionSetQueryBand(node, ctx);
			}
		}
    }
}
