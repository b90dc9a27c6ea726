#pragma warning disable
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
namespace Snowflake.SnowConvert.Python.AST
{
	public abstract partial class PyDelegateProvider<TContext> : Zenletia.Common.Tools.DelegateProviderBase<TContext>
	{
		// CPUnderscore
		[DelegateRequest(0, 137, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCPUnderscore(Snowflake.SnowConvert.Python.AST.PyCPUnderscore node, TContext ctx)
		{
			// The after-children callback for an underscore pattern adds no logic of its own and
			// reuses the closed-pattern handler. Changing AfterChildrenClosedPattern therefore
			// changes underscore handling too, unless a derived class overrides this method.
			AfterChildrenClosedPattern(node, ctx);
		}

		/// <summary>
		/// All handlers for one node kind share the same number in the attribute (137 for this
		/// kind) and differ only in the VisitorRequest value. That pairing is the only thing that
		/// ties a method to its kind and phase in this file.
		/// </summary>
		[DelegateRequest(0, 137, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCPUnderscore(Snowflake.SnowConvert.Python.AST.PyCPUnderscore node, TContext ctx)
		{
			// The call compiles only because PyCPUnderscore converts to the node parameter type of
			// EnterNodeClosedPattern. If the node class hierarchy changes, this forwarding line is
			// where the build breaks.
			EnterNodeClosedPattern(node, ctx);
		}

		[DelegateRequest(0, 137, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCPUnderscore(Snowflake.SnowConvert.Python.AST.PyCPUnderscore node, TContext ctx)
		{
			// Like the enter and after-children hooks above, the exit hook for underscore nodes
			// lands in the closed-pattern family. All three phases shown for this kind stay
			// consistent with one another.
			ExitNodeClosedPattern(node, ctx);
		}

		// DoubleStarPattern
		[DelegateRequest(0, 138, VisitorRequest.Visit)]
		protected virtual void VisitDoubleStarPattern(Snowflake.SnowConvert.Python.AST.PyDoubleStarPattern node, TContext ctx)
		{
			// Double-star patterns are treated as generic compound nodes, and VisitCompound
			// receives the node unchanged. Any override of VisitCompound in a derived provider
			// applies here as well, unless this method is overridden too.
			VisitCompound(node, ctx);
		}

		/// <summary>
		/// The before-children hook maps one-to-one onto its compound counterpart. As a result, all
		/// five phases of a double-star pattern match those of a plain compound node.
		/// </summary>
		[DelegateRequest(0, 138, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDoubleStarPattern(Snowflake.SnowConvert.Python.AST.PyDoubleStarPattern node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 138, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDoubleStarPattern(Snowflake.SnowConvert.Python.AST.PyDoubleStarPattern node, TContext ctx)
		{
			// Forwarding to AfterChildrenCompound keeps the behaviour of this kind tied to the
			// compound family. To give double-star patterns special after-children behaviour,
			// override this method rather than the compound one, which other kinds also reach.
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 138, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDoubleStarPattern(Snowflake.SnowConvert.Python.AST.PyDoubleStarPattern node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 138, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDoubleStarPattern(Snowflake.SnowConvert.Python.AST.PyDoubleStarPattern node, TContext ctx)
		{
			// An override of this method that adds behaviour and still wants the compound exit
			// logic must call the base method or ExitNodeCompound itself. Otherwise the compound
			// handling is skipped, but only for this kind.
			ExitNodeCompound(node, ctx);
		}

		// GroupPattern
		[DelegateRequest(0, 139, VisitorRequest.Visit)]
		protected virtual void VisitGroupPattern(Snowflake.SnowConvert.Python.AST.PyGroupPattern node, TContext ctx)
		{
			// Group patterns route to the closed-pattern family rather than to Compound, unlike
			// double-star patterns. Underscore and mapping patterns in this file use the same
			// closed-pattern target.
			VisitClosedPattern(node, ctx);
		}

		[DelegateRequest(0, 139, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenGroupPattern(Snowflake.SnowConvert.Python.AST.PyGroupPattern node, TContext ctx)
		{
			BeforeChildrenClosedPattern(node, ctx);
		}

		[DelegateRequest(0, 139, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenGroupPattern(Snowflake.SnowConvert.Python.AST.PyGroupPattern node, TContext ctx)
		{
			// For example, overriding AfterChildrenClosedPattern in a derived provider affects
			// GroupPattern, MappingPattern and CPUnderscore at once, because all three forward
			// their after-children calls there.
			AfterChildrenClosedPattern(node, ctx);
		}

		[DelegateRequest(0, 139, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeGroupPattern(Snowflake.SnowConvert.Python.AST.PyGroupPattern node, TContext ctx)
		{
			EnterNodeClosedPattern(node, ctx);
		}

		[DelegateRequest(0, 139, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeGroupPattern(Snowflake.SnowConvert.Python.AST.PyGroupPattern node, TContext ctx)
		{
			// The exit hook completes the set: every phase of a group pattern shown here calls the
			// ClosedPattern handler for the same phase, never one for a different phase.
			ExitNodeClosedPattern(node, ctx);
		}

		// Guard
		[DelegateRequest(0, 140, VisitorRequest.Visit)]
		protected virtual void VisitGuard(Snowflake.SnowConvert.Python.AST.PyGuard node, TContext ctx)
		{
			// Guard nodes take the compound route. ctx is passed along as received, and no copy or
			// wrapper is made here.
			VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 140, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenGuard(Snowflake.SnowConvert.Python.AST.PyGuard node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 140, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenGuard(Snowflake.SnowConvert.Python.AST.PyGuard node, TContext ctx)
		{
			// A guard's after-children call is indistinguishable from that of any other
			// compound-routed kind once it reaches AfterChildrenCompound. A handler that must tell
			// them apart has to inspect the node itself.
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 140, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeGuard(Snowflake.SnowConvert.Python.AST.PyGuard node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 140, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeGuard(Snowflake.SnowConvert.Python.AST.PyGuard node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		// ItemsPattern
		[DelegateRequest(0, 141, VisitorRequest.Visit)]
		protected virtual void VisitItemsPattern(Snowflake.SnowConvert.Python.AST.PyItemsPattern node, TContext ctx)
		{
			// Items patterns also go to the compound family. At this level, only the attribute
			// number (141) and the static node type set them apart from DoubleStarPattern or
			// Guard.
			VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 141, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenItemsPattern(Snowflake.SnowConvert.Python.AST.PyItemsPattern node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 141, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenItemsPattern(Snowflake.SnowConvert.Python.AST.PyItemsPattern node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 141, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeItemsPattern(Snowflake.SnowConvert.Python.AST.PyItemsPattern node, TContext ctx)
		{
			// The same node object is handed on, not a new one. Anything EnterNodeCompound does to
			// it is visible to the later phases for this items pattern.
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 141, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeItemsPattern(Snowflake.SnowConvert.Python.AST.PyItemsPattern node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		// KeyAttrPattern
		[DelegateRequest(0, 142, VisitorRequest.Visit)]
		protected virtual void VisitKeyAttrPattern(Snowflake.SnowConvert.Python.AST.PyKeyAttrPattern node, TContext ctx)
		{
			// Key-attribute patterns forward to the key-pattern family rather than to Compound.
			// KPLiteralPatternOrStr is the only other kind in this file that does the same.
			VisitKeyPattern(node, ctx);
		}

		[DelegateRequest(0, 142, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenKeyAttrPattern(Snowflake.SnowConvert.Python.AST.PyKeyAttrPattern node, TContext ctx)
		{
			BeforeChildrenKeyPattern(node, ctx);
		}

		[DelegateRequest(0, 142, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenKeyAttrPattern(Snowflake.SnowConvert.Python.AST.PyKeyAttrPattern node, TContext ctx)
		{
			// Overriding AfterChildrenKeyPattern changes both KeyAttrPattern and
			// KPLiteralPatternOrStr, since each forwards its after-children call there.
			AfterChildrenKeyPattern(node, ctx);
		}

		[DelegateRequest(0, 142, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeKeyAttrPattern(Snowflake.SnowConvert.Python.AST.PyKeyAttrPattern node, TContext ctx)
		{
			EnterNodeKeyPattern(node, ctx);
		}

		[DelegateRequest(0, 142, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeKeyAttrPattern(Snowflake.SnowConvert.Python.AST.PyKeyAttrPattern node, TContext ctx)
		{
			ExitNodeKeyPattern(node, ctx);
		}

		// KeyValuePattern
		[DelegateRequest(0, 143, VisitorRequest.Visit)]
		protected virtual void VisitKeyValuePattern(Snowflake.SnowConvert.Python.AST.PyKeyValuePattern node, TContext ctx)
		{
			// Key-value patterns use the compound family, not KeyPattern, even though their name
			// is close to KeyAttrPattern. Routing follows the call in each body, not the name of
			// the kind.
			VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 143, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenKeyValuePattern(Snowflake.SnowConvert.Python.AST.PyKeyValuePattern node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 143, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenKeyValuePattern(Snowflake.SnowConvert.Python.AST.PyKeyValuePattern node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 143, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeKeyValuePattern(Snowflake.SnowConvert.Python.AST.PyKeyValuePattern node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 143, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeKeyValuePattern(Snowflake.SnowConvert.Python.AST.PyKeyValuePattern node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		// KeywordPattern
		[DelegateRequest(0, 144, VisitorRequest.Visit)]
		protected virtual void VisitKeywordPattern(Snowflake.SnowConvert.Python.AST.PyKeywordPattern node, TContext ctx)
		{
			// KeywordPattern (144) and the plural KeywordPatterns (145) are separate node kinds
			// with separate numbers but the same compound target. Each can therefore be overridden
			// without affecting the other.
			VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 144, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenKeywordPattern(Snowflake.SnowConvert.Python.AST.PyKeywordPattern node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 144, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenKeywordPattern(Snowflake.SnowConvert.Python.AST.PyKeywordPattern node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 144, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeKeywordPattern(Snowflake.SnowConvert.Python.AST.PyKeywordPattern node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 144, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeKeywordPattern(Snowflake.SnowConvert.Python.AST.PyKeywordPattern node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		// KeywordPatterns
		[DelegateRequest(0, 145, VisitorRequest.Visit)]
		protected virtual void VisitKeywordPatterns(Snowflake.SnowConvert.Python.AST.PyKeywordPatterns node, TContext ctx)
		{
			// The plural keyword-pattern kind forwards exactly like the singular one. A derived
			// class must override both if it wants to treat the list and its items the same way.
			VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 145, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenKeywordPatterns(Snowflake.SnowConvert.Python.AST.PyKeywordPatterns node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 145, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenKeywordPatterns(Snowflake.SnowConvert.Python.AST.PyKeywordPatterns node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 145, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeKeywordPatterns(Snowflake.SnowConvert.Python.AST.PyKeywordPatterns node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 145, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeKeywordPatterns(Snowflake.SnowConvert.Python.AST.PyKeywordPatterns node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		// KPLiteralPatternOrStr
		[DelegateRequest(0, 146, VisitorRequest.Visit)]
		protected virtual void VisitKPLiteralPatternOrStr(Snowflake.SnowConvert.Python.AST.PyKPLiteralPatternOrStr node, TContext ctx)
		{
			// KPLiteralPatternOrStr forwards to the key-pattern handlers, while the similarly
			// named LiteralPatternOrStr (147) forwards to Compound. Changes to one family do not
			// reach the other.
			VisitKeyPattern(node, ctx);
		}

		[DelegateRequest(0, 146, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenKPLiteralPatternOrStr(Snowflake.SnowConvert.Python.AST.PyKPLiteralPatternOrStr node, TContext ctx)
		{
			BeforeChildrenKeyPattern(node, ctx);
		}

		[DelegateRequest(0, 146, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenKPLiteralPatternOrStr(Snowflake.SnowConvert.Python.AST.PyKPLiteralPatternOrStr node, TContext ctx)
		{
			AfterChildrenKeyPattern(node, ctx);
		}

		[DelegateRequest(0, 146, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeKPLiteralPatternOrStr(Snowflake.SnowConvert.Python.AST.PyKPLiteralPatternOrStr node, TContext ctx)
		{
			// Entering this node runs the key-pattern enter logic, the same path used on entry to
			// KeyAttrPattern.
			EnterNodeKeyPattern(node, ctx);
		}

		[DelegateRequest(0, 146, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeKPLiteralPatternOrStr(Snowflake.SnowConvert.Python.AST.PyKPLiteralPatternOrStr node, TContext ctx)
		{
			ExitNodeKeyPattern(node, ctx);
		}

		// LiteralLit
		[DelegateRequest(0, 290, VisitorRequest.Visit)]
		protected virtual void VisitLiteralLit(Snowflake.SnowConvert.Python.AST.PyLiteralLit node, TContext ctx)
		{
			// LiteralLit and LiteralPattern carry 290 and 291, outside the 137–154 range used by
			// the other kinds in this file. Both route to the Literal family.
			VisitLiteral(node, ctx);
		}

		[DelegateRequest(0, 290, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLiteralLit(Snowflake.SnowConvert.Python.AST.PyLiteralLit node, TContext ctx)
		{
			BeforeChildrenLiteral(node, ctx);
		}

		[DelegateRequest(0, 290, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLiteralLit(Snowflake.SnowConvert.Python.AST.PyLiteralLit node, TContext ctx)
		{
			AfterChildrenLiteral(node, ctx);
		}

		[DelegateRequest(0, 290, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLiteralLit(Snowflake.SnowConvert.Python.AST.PyLiteralLit node, TContext ctx)
		{
			EnterNodeLiteral(node, ctx);
		}

		[DelegateRequest(0, 290, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLiteralLit(Snowflake.SnowConvert.Python.AST.PyLiteralLit node, TContext ctx)
		{
			ExitNodeLiteral(node, ctx);
		}

		// LiteralPattern
		[DelegateRequest(0, 291, VisitorRequest.Visit)]
		protected virtual void VisitLiteralPattern(Snowflake.SnowConvert.Python.AST.PyLiteralPattern node, TContext ctx)
		{
			// Literal patterns are handled exactly like LiteralLit nodes. Their five phases map
			// onto VisitLiteral, BeforeChildrenLiteral, AfterChildrenLiteral, EnterNodeLiteral and
			// ExitNodeLiteral.
			VisitLiteral(node, ctx);
		}

		[DelegateRequest(0, 291, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLiteralPattern(Snowflake.SnowConvert.Python.AST.PyLiteralPattern node, TContext ctx)
		{
			BeforeChildrenLiteral(node, ctx);
		}

		[DelegateRequest(0, 291, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLiteralPattern(Snowflake.SnowConvert.Python.AST.PyLiteralPattern node, TContext ctx)
		{
			AfterChildrenLiteral(node, ctx);
		}

		[DelegateRequest(0, 291, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLiteralPattern(Snowflake.SnowConvert.Python.AST.PyLiteralPattern node, TContext ctx)
		{
			EnterNodeLiteral(node, ctx);
		}

		[DelegateRequest(0, 291, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLiteralPattern(Snowflake.SnowConvert.Python.AST.PyLiteralPattern node, TContext ctx)
		{
			// Because both literal kinds share ExitNodeLiteral, an override there applies to each
			// of them. Override this method instead to affect literal patterns alone.
			ExitNodeLiteral(node, ctx);
		}

		// LiteralPatternOrStr
		[DelegateRequest(0, 147, VisitorRequest.Visit)]
		protected virtual void VisitLiteralPatternOrStr(Snowflake.SnowConvert.Python.AST.PyLiteralPatternOrStr node, TContext ctx)
		{
			// Despite its name, LiteralPatternOrStr is not routed to the Literal family. All of
			// its phases go to the compound handlers.
			VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 147, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLiteralPatternOrStr(Snowflake.SnowConvert.Python.AST.PyLiteralPatternOrStr node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 147, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLiteralPatternOrStr(Snowflake.SnowConvert.Python.AST.PyLiteralPatternOrStr node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 147, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLiteralPatternOrStr(Snowflake.SnowConvert.Python.AST.PyLiteralPatternOrStr node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 147, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLiteralPatternOrStr(Snowflake.SnowConvert.Python.AST.PyLiteralPatternOrStr node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		// MappingPattern
		[DelegateRequest(0, 148, VisitorRequest.Visit)]
		protected virtual void VisitMappingPattern(Snowflake.SnowConvert.Python.AST.PyMappingPattern node, TContext ctx)
		{
			// Mapping patterns forward to the closed-pattern family, alongside group and
			// underscore patterns.
			VisitClosedPattern(node, ctx);
		}

		[DelegateRequest(0, 148, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMappingPattern(Snowflake.SnowConvert.Python.AST.PyMappingPattern node, TContext ctx)
		{
			BeforeChildrenClosedPattern(node, ctx);
		}

		[DelegateRequest(0, 148, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMappingPattern(Snowflake.SnowConvert.Python.AST.PyMappingPattern node, TContext ctx)
		{
			AfterChildrenClosedPattern(node, ctx);
		}

		[DelegateRequest(0, 148, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMappingPattern(Snowflake.SnowConvert.Python.AST.PyMappingPattern node, TContext ctx)
		{
			EnterNodeClosedPattern(node, ctx);
		}

		[DelegateRequest(0, 148, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMappingPattern(Snowflake.SnowConvert.Python.AST.PyMappingPattern node, TContext ctx)
		{
			// As with the other closed-pattern kinds, the exit phase passes node and ctx through
			// untouched. Any result comes from ExitNodeClosedPattern or from an override of this
			// method.
			ExitNodeClosedPattern(node, ctx);
		}

		// Match
		[DelegateRequest(0, 149, VisitorRequest.Visit)]
		protected virtual void VisitMatch(Snowflake.SnowConvert.Python.AST.PyMatch node, TContext ctx)
		{
			// Match is the only kind in this file routed to the CompoundStat family. Its handling
			// follows the statement-level compound handlers rather than the Compound ones used by
			// most pattern nodes.
			VisitCompoundStat(node, ctx);
		}

		[DelegateRequest(0, 149, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMatch(Snowflake.SnowConvert.Python.AST.PyMatch node, TContext ctx)
		{
			BeforeChildrenCompoundStat(node, ctx);
		}

		[DelegateRequest(0, 149, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMatch(Snowflake.SnowConvert.Python.AST.PyMatch node, TContext ctx)
		{
			// The after-children step for a match node reaches AfterChildrenCompoundStat. Code
			// written for Compound therefore does not run here unless the CompoundStat handlers
			// call it themselves.
			AfterChildrenCompoundStat(node, ctx);
		}

		[DelegateRequest(0, 149, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMatch(Snowflake.SnowConvert.Python.AST.PyMatch node, TContext ctx)
		{
			EnterNodeCompoundStat(node, ctx);
		}

		[DelegateRequest(0, 149, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMatch(Snowflake.SnowConvert.Python.AST.PyMatch node, TContext ctx)
		{
			ExitNodeCompoundStat(node, ctx);
		}

		// MaybeSequencePattern
		[DelegateRequest(0, 150, VisitorRequest.Visit)]
		protected virtual void VisitMaybeSequencePattern(Snowflake.SnowConvert.Python.AST.PyMaybeSequencePattern node, TContext ctx)
		{
			// MaybeSequencePattern is another compound-routed kind. Its five handlers carry 150
			// and mirror the compound phases one for one.
			VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 150, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMaybeSequencePattern(Snowflake.SnowConvert.Python.AST.PyMaybeSequencePattern node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 150, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMaybeSequencePattern(Snowflake.SnowConvert.Python.AST.PyMaybeSequencePattern node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 150, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMaybeSequencePattern(Snowflake.SnowConvert.Python.AST.PyMaybeSequencePattern node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 150, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMaybeSequencePattern(Snowflake.SnowConvert.Python.AST.PyMaybeSequencePattern node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		// OpenSequencePattern
		[DelegateRequest(0, 151, VisitorRequest.Visit)]
		protected virtual void VisitOpenSequencePattern(Snowflake.SnowConvert.Python.AST.PyOpenSequencePattern node, TContext ctx)
		{
			// Open sequence patterns go to the Patterns family, which they share here only with
			// PyPattern.
			VisitPatterns(node, ctx);
		}

		[DelegateRequest(0, 151, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenOpenSequencePattern(Snowflake.SnowConvert.Python.AST.PyOpenSequencePattern node, TContext ctx)
		{
			BeforeChildrenPatterns(node, ctx);
		}

		[DelegateRequest(0, 151, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenOpenSequencePattern(Snowflake.SnowConvert.Python.AST.PyOpenSequencePattern node, TContext ctx)
		{
			AfterChildrenPatterns(node, ctx);
		}

		[DelegateRequest(0, 151, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeOpenSequencePattern(Snowflake.SnowConvert.Python.AST.PyOpenSequencePattern node, TContext ctx)
		{
			// Entering an open sequence pattern runs EnterNodePatterns with the node unchanged, so
			// any state that method stores in ctx is shared with PyPattern handling.
			EnterNodePatterns(node, ctx);
		}

		[DelegateRequest(0, 151, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeOpenSequencePattern(Snowflake.SnowConvert.Python.AST.PyOpenSequencePattern node, TContext ctx)
		{
			ExitNodePatterns(node, ctx);
		}

		// OrPattern
		[DelegateRequest(0, 152, VisitorRequest.Visit)]
		protected virtual void VisitOrPattern(Snowflake.SnowConvert.Python.AST.PyOrPattern node, TContext ctx)
		{
			// Or patterns use the compound route. This method does nothing with the individual
			// alternatives itself; anything done with them happens in VisitCompound or in an
			// override.
			VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 152, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenOrPattern(Snowflake.SnowConvert.Python.AST.PyOrPattern node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 152, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenOrPattern(Snowflake.SnowConvert.Python.AST.PyOrPattern node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 152, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeOrPattern(Snowflake.SnowConvert.Python.AST.PyOrPattern node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 152, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeOrPattern(Snowflake.SnowConvert.Python.AST.PyOrPattern node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		// Pattern
		[DelegateRequest(0, 153, VisitorRequest.Visit)]
		protected virtual void VisitPattern(Snowflake.SnowConvert.Python.AST.PyPattern node, TContext ctx)
		{
			// Pattern (153) forwards to VisitPatterns, the same target used by OpenSequencePattern
			// (151). Overriding VisitPatterns therefore changes both kinds.
			VisitPatterns(node, ctx);
		}

		[DelegateRequest(0, 153, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPattern(Snowflake.SnowConvert.Python.AST.PyPattern node, TContext ctx)
		{
			BeforeChildrenPatterns(node, ctx);
		}

		[DelegateRequest(0, 153, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPattern(Snowflake.SnowConvert.Python.AST.PyPattern node, TContext ctx)
		{
			AfterChildrenPatterns(node, ctx);
		}

		[DelegateRequest(0, 153, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePattern(Snowflake.SnowConvert.Python.AST.PyPattern node, TContext ctx)
		{
			EnterNodePatterns(node, ctx);
		}

		[DelegateRequest(0, 153, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePattern(Snowflake.SnowConvert.Python.AST.PyPattern node, TContext ctx)
		{
			// The exit hook for a pattern node mirrors that of OpenSequencePattern, keeping the
			// two kinds aligned across all five phases.
			ExitNodePatterns(node, ctx);
		}

		// PositionalPatterns
		[DelegateRequest(0, 154, VisitorRequest.Visit)]
		protected virtual void VisitPositionalPatterns(Snowflake.SnowConvert.Python.AST.PyPositionalPatterns node, TContext ctx)
		{
			// Positional patterns use the compound family, like most sequence-related kinds in
			// this file, and carry 154 in their attribute.
			VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 154, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPositionalPatterns(Snowflake.SnowConvert.Python.AST.PyPositionalPatterns node, TContext ctx)
		{
			// The before-children hook for positional patterns forwards to BeforeChildrenCompound
			// with the same node and ctx, like every other compound-routed kind above.
			BeforeChildrenCompound(node, ctx);
		}
	}
}
