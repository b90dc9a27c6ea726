/*
 * Routes traversal callbacks for a run of AST node types, from OraCreatePackageStart to
 * OraDataTypeSpec, back to the enclosing OraDelegateProvider. Each nested private class subclasses
 * AstDelegate for exactly one node type and keeps a readonly reference to the provider instance
 * that built it. Each hook it overrides is forwarded to an owner method named by joining the hook
 * name and the node name, such as ExitNodeNameColon. The delegates hold no state besides that
 * reference, so node and TContext pass through untouched and any state shared across a traversal
 * must live in the context or the provider. When each hook fires is decided by the AstDelegate
 * base; these classes only choose where the call lands.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	[DelegateProviderBase.DelegateProviderRoot(1, 1328)]
	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Adapter for OraCreatePackageStart nodes: the AstDelegate type argument fixes the node
		/// type, so every override below receives the node already typed and hands it on without a
		/// cast or type test.
		/// </summary>
		private class CreatePackageStartDelegate : AstDelegate<OraCreatePackageStart, TContext>
		{
			/// <summary>
			/// Provider whose handler methods receive every forwarded call. Being readonly, it is
			/// fixed for the delegate's whole lifetime; because this class is nested in the
			/// provider, it may also call the provider's private and protected members.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// The request is handed only to the AstDelegate base constructor and is never read in
			/// this class. owner is stored as given, so a null owner surfaces as a
			/// NullReferenceException on the first forwarded hook rather than here.
			/// </summary>
			public CreatePackageStartDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Main visit of the node; node and ctx reach VisitCreatePackageStart exactly as
			/// received, with nothing done before or after the call.
			/// </summary>
			protected override void Visit(OraCreatePackageStart node, TContext ctx)
			{
				owner.VisitCreatePackageStart(node, ctx);
			}

			/// <summary>
			/// The handler name is the hook name plus the node name; keeping that pairing exact is
			/// what ties each base override to its owner method.
			/// </summary>
			protected override void BeforeChildren(OraCreatePackageStart node, TContext ctx)
			{
				owner.BeforeChildrenCreatePackageStart(node, ctx);
			}

			protected override void AfterChildren(OraCreatePackageStart node, TContext ctx)
			{
				owner.AfterChildrenCreatePackageStart(node, ctx);
			}

			/// <summary>
			/// EnterNode and ExitNode go to their own owner methods, separate from the children
			/// hooks, so a subclass can treat each of the four points independently.
			/// </summary>
			protected override void EnterNode(OraCreatePackageStart node, TContext ctx)
			{
				owner.EnterNodeCreatePackageStart(node, ctx);
			}

			protected override void ExitNode(OraCreatePackageStart node, TContext ctx)
			{
				owner.ExitNodeCreatePackageStart(node, ctx);
			}
		}
	}

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Same forwarding pattern for OraCharactersetLanguageTerritory; note the lower-case "set"
		/// in this node name, which the owner method names below repeat exactly.
		/// </summary>
		private class CharactersetLanguageTerritoryDelegate : AstDelegate<OraCharactersetLanguageTerritory, TContext>
		{
			/// <summary>
			/// Back-reference to the provider; it is the only field, so one delegate instance can
			/// serve many nodes without carrying anything between calls.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public CharactersetLanguageTerritoryDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Passes the visit straight to VisitCharactersetLanguageTerritory; any result of
			/// handling the node is left to the owner or ctx, since this method returns nothing.
			/// </summary>
			protected override void Visit(OraCharactersetLanguageTerritory node, TContext ctx)
			{
				owner.VisitCharactersetLanguageTerritory(node, ctx);
			}

			protected override void BeforeChildren(OraCharactersetLanguageTerritory node, TContext ctx)
			{
				owner.BeforeChildrenCharactersetLanguageTerritory(node, ctx);
			}

			protected override void AfterChildren(OraCharactersetLanguageTerritory node, TContext ctx)
			{
				owner.AfterChildrenCharactersetLanguageTerritory(node, ctx);
			}

			protected override void EnterNode(OraCharactersetLanguageTerritory node, TContext ctx)
			{
				owner.EnterNodeCharactersetLanguageTerritory(node, ctx);
			}

			/// <summary>
			/// Exit hook for this node type; forwarded unchanged, like the other four overrides.
			/// </summary>
			protected override void ExitNode(OraCharactersetLanguageTerritory node, TContext ctx)
			{
				owner.ExitNodeCharactersetLanguageTerritory(node, ctx);
			}
		}
	}

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Delegate for OraDnfsSkipDateCache nodes, forwarding each of its five overrides to the
		/// owner method carrying the DnfsSkipDateCache suffix.
		/// </summary>
		private class DnfsSkipDateCacheDelegate : AstDelegate<OraDnfsSkipDateCache, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// Stores the owner after the base has taken the request; the base constructor runs
			/// first, so the owner field is not yet assigned while it runs.
			/// </summary>
			public DnfsSkipDateCacheDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards the visit of a OraDnfsSkipDateCache node to the owner's
			/// VisitDnfsSkipDateCache.
			/// </summary>
			protected override void Visit(OraDnfsSkipDateCache node, TContext ctx)
			{
				owner.VisitDnfsSkipDateCache(node, ctx);
			}

			protected override void BeforeChildren(OraDnfsSkipDateCache node, TContext ctx)
			{
				owner.BeforeChildrenDnfsSkipDateCache(node, ctx);
			}

			protected override void AfterChildren(OraDnfsSkipDateCache node, TContext ctx)
			{
				owner.AfterChildrenDnfsSkipDateCache(node, ctx);
			}

			protected override void EnterNode(OraDnfsSkipDateCache node, TContext ctx)
			{
				owner.EnterNodeDnfsSkipDateCache(node, ctx);
			}

			/// <summary>
			/// Last of the five hooks for this node type; the order in which the base calls them is
			/// not fixed by this class.
			/// </summary>
			protected override void ExitNode(OraDnfsSkipDateCache node, TContext ctx)
			{
				owner.ExitNodeDnfsSkipDateCache(node, ctx);
			}
		}
	}

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Delegate for OraDnfsSkipDateCacheReadsize, a node type distinct from
		/// OraDnfsSkipDateCache; calls here go only to the ...DnfsSkipDateCacheReadsize handlers,
		/// never to the shorter-named ones, despite the shared prefix.
		/// </summary>
		private class DnfsSkipDateCacheReadsizeDelegate : AstDelegate<OraDnfsSkipDateCacheReadsize, TContext>
		{
			/// <summary>
			/// Provider reference, read by every override and written only by the constructor.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public DnfsSkipDateCacheReadsizeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit of a Readsize node reaches VisitDnfsSkipDateCacheReadsize with the node
			/// already typed as OraDnfsSkipDateCacheReadsize.
			/// </summary>
			protected override void Visit(OraDnfsSkipDateCacheReadsize node, TContext ctx)
			{
				owner.VisitDnfsSkipDateCacheReadsize(node, ctx);
			}

			protected override void BeforeChildren(OraDnfsSkipDateCacheReadsize node, TContext ctx)
			{
				owner.BeforeChildrenDnfsSkipDateCacheReadsize(node, ctx);
			}

			/// <summary>
			/// Children-phase hooks are forwarded one to one; no child handling happens in the
			/// delegate.
			/// </summary>
			protected override void AfterChildren(OraDnfsSkipDateCacheReadsize node, TContext ctx)
			{
				owner.AfterChildrenDnfsSkipDateCacheReadsize(node, ctx);
			}

			protected override void EnterNode(OraDnfsSkipDateCacheReadsize node, TContext ctx)
			{
				owner.EnterNodeDnfsSkipDateCacheReadsize(node, ctx);
			}

			protected override void ExitNode(OraDnfsSkipDateCacheReadsize node, TContext ctx)
			{
				owner.ExitNodeDnfsSkipDateCacheReadsize(node, ctx);
			}
		}
	}

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Delegate for OraEtOutputFiles nodes. Each of the three EtOutputFiles delegates here is
		/// bound to its own node type and owner methods.
		/// </summary>
		private class EtOutputFilesDelegate : AstDelegate<OraEtOutputFiles, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// owner and request arrive together; the request goes to the base, the owner is kept
			/// for the forwarding calls.
			/// </summary>
			public EtOutputFilesDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit forwarded to VisitEtOutputFiles; ctx is passed by value of its type parameter,
			/// so if TContext is a struct the owner receives a copy.
			/// </summary>
			protected override void Visit(OraEtOutputFiles node, TContext ctx)
			{
				owner.VisitEtOutputFiles(node, ctx);
			}

			protected override void BeforeChildren(OraEtOutputFiles node, TContext ctx)
			{
				owner.BeforeChildrenEtOutputFiles(node, ctx);
			}

			protected override void AfterChildren(OraEtOutputFiles node, TContext ctx)
			{
				owner.AfterChildrenEtOutputFiles(node, ctx);
			}

			protected override void EnterNode(OraEtOutputFiles node, TContext ctx)
			{
				owner.EnterNodeEtOutputFiles(node, ctx);
			}

			/// <summary>
			/// Exit hook forwarded to ExitNodeEtOutputFiles.
			/// </summary>
			protected override void ExitNode(OraEtOutputFiles node, TContext ctx)
			{
				owner.ExitNodeEtOutputFiles(node, ctx);
			}
		}
	}

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Delegate for OraEtOutputFilesOption nodes, forwarding all five of its overrides to the
		/// EtOutputFilesOption handlers.
		/// </summary>
		private class EtOutputFilesOptionDelegate : AstDelegate<OraEtOutputFilesOption, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public EtOutputFilesOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit of the option node goes to VisitEtOutputFilesOption.
			/// </summary>
			protected override void Visit(OraEtOutputFilesOption node, TContext ctx)
			{
				owner.VisitEtOutputFilesOption(node, ctx);
			}

			protected override void BeforeChildren(OraEtOutputFilesOption node, TContext ctx)
			{
				owner.BeforeChildrenEtOutputFilesOption(node, ctx);
			}

			protected override void AfterChildren(OraEtOutputFilesOption node, TContext ctx)
			{
				owner.AfterChildrenEtOutputFilesOption(node, ctx);
			}

			/// <summary>
			/// Enter hook forwarded unchanged; the delegate adds no guard, so a null node reaches
			/// the owner as null.
			/// </summary>
			protected override void EnterNode(OraEtOutputFilesOption node, TContext ctx)
			{
				owner.EnterNodeEtOutputFilesOption(node, ctx);
			}

			protected override void ExitNode(OraEtOutputFilesOption node, TContext ctx)
			{
				owner.ExitNodeEtOutputFilesOption(node, ctx);
			}
		}
	}

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Delegate for OraEtOutputFilesSequence nodes, following the same five-hook forwarding
		/// pattern.
		/// </summary>
		private class EtOutputFilesSequenceDelegate : AstDelegate<OraEtOutputFilesSequence, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// Constructor only wires the owner; no hook is invoked during construction.
			/// </summary>
			public EtOutputFilesSequenceDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit forwarded to VisitEtOutputFilesSequence.
			/// </summary>
			protected override void Visit(OraEtOutputFilesSequence node, TContext ctx)
			{
				owner.VisitEtOutputFilesSequence(node, ctx);
			}

			protected override void BeforeChildren(OraEtOutputFilesSequence node, TContext ctx)
			{
				owner.BeforeChildrenEtOutputFilesSequence(node, ctx);
			}

			/// <summary>
			/// After-children hook forwarded to AfterChildrenEtOutputFilesSequence.
			/// </summary>
			protected override void AfterChildren(OraEtOutputFilesSequence node, TContext ctx)
			{
				owner.AfterChildrenEtOutputFilesSequence(node, ctx);
			}

			protected override void EnterNode(OraEtOutputFilesSequence node, TContext ctx)
			{
				owner.EnterNodeEtOutputFilesSequence(node, ctx);
			}

			protected override void ExitNode(OraEtOutputFilesSequence node, TContext ctx)
			{
				owner.ExitNodeEtOutputFilesSequence(node, ctx);
			}
		}
	}

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Delegate for OraNameColon nodes, binding that node type to the owner's NameColon
		/// handlers.
		/// </summary>
		private class NameColonDelegate : AstDelegate<OraNameColon, TContext>
		{
			/// <summary>
			/// The owner reference is the only link from this delegate back to the provider's
			/// handlers.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public NameColonDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards the visit to VisitNameColon with node and ctx unchanged.
			/// </summary>
			protected override void Visit(OraNameColon node, TContext ctx)
			{
				owner.VisitNameColon(node, ctx);
			}

			protected override void BeforeChildren(OraNameColon node, TContext ctx)
			{
				owner.BeforeChildrenNameColon(node, ctx);
			}

			protected override void AfterChildren(OraNameColon node, TContext ctx)
			{
				owner.AfterChildrenNameColon(node, ctx);
			}

			protected override void EnterNode(OraNameColon node, TContext ctx)
			{
				owner.EnterNodeNameColon(node, ctx);
			}

			/// <summary>
			/// Exit forwarded to ExitNodeNameColon.
			/// </summary>
			protected override void ExitNode(OraNameColon node, TContext ctx)
			{
				owner.ExitNodeNameColon(node, ctx);
			}
		}
	}

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Delegate for OraRecordSpecAllFiles, the first of the RecordSpec delegates; each
		/// RecordSpec delegate targets a different node type and handler set.
		/// </summary>
		private class RecordSpecAllFilesDelegate : AstDelegate<OraRecordSpecAllFiles, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// Stores the provider; the base constructor has already received the request.
			/// </summary>
			public RecordSpecAllFilesDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit forwarded to VisitRecordSpecAllFiles.
			/// </summary>
			protected override void Visit(OraRecordSpecAllFiles node, TContext ctx)
			{
				owner.VisitRecordSpecAllFiles(node, ctx);
			}

			protected override void BeforeChildren(OraRecordSpecAllFiles node, TContext ctx)
			{
				owner.BeforeChildrenRecordSpecAllFiles(node, ctx);
			}

			protected override void AfterChildren(OraRecordSpecAllFiles node, TContext ctx)
			{
				owner.AfterChildrenRecordSpecAllFiles(node, ctx);
			}

			/// <summary>
			/// Enter hook forwarded to EnterNodeRecordSpecAllFiles.
			/// </summary>
			protected override void EnterNode(OraRecordSpecAllFiles node, TContext ctx)
			{
				owner.EnterNodeRecordSpecAllFiles(node, ctx);
			}

			protected override void ExitNode(OraRecordSpecAllFiles node, TContext ctx)
			{
				owner.ExitNodeRecordSpecAllFiles(node, ctx);
			}
		}
	}

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Delegate for OraRecordSpecByteorder nodes; a second delegate further down serves the
		/// separate type OraRecoredSpecByteorder, and the two dispatch to different owner methods.
		/// </summary>
		private class RecordSpecByteorderDelegate : AstDelegate<OraRecordSpecByteorder, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public RecordSpecByteorderDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit forwarded to VisitRecordSpecByteorder.
			/// </summary>
			protected override void Visit(OraRecordSpecByteorder node, TContext ctx)
			{
				owner.VisitRecordSpecByteorder(node, ctx);
			}

			protected override void BeforeChildren(OraRecordSpecByteorder node, TContext ctx)
			{
				owner.BeforeChildrenRecordSpecByteorder(node, ctx);
			}

			protected override void AfterChildren(OraRecordSpecByteorder node, TContext ctx)
			{
				owner.AfterChildrenRecordSpecByteorder(node, ctx);
			}

			protected override void EnterNode(OraRecordSpecByteorder node, TContext ctx)
			{
				owner.EnterNodeRecordSpecByteorder(node, ctx);
			}

			/// <summary>
			/// Exit forwarded to ExitNodeRecordSpecByteorder.
			/// </summary>
			protected override void ExitNode(OraRecordSpecByteorder node, TContext ctx)
			{
				owner.ExitNodeRecordSpecByteorder(node, ctx);
			}
		}
	}

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Delegate for OraRecordSpecCredential nodes, forwarding each hook to the matching
		/// RecordSpecCredential handler.
		/// </summary>
		private class RecordSpecCredentialDelegate : AstDelegate<OraRecordSpecCredential, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public RecordSpecCredentialDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit forwarded to VisitRecordSpecCredential; the delegate itself never reads the
			/// node's contents.
			/// </summary>
			protected override void Visit(OraRecordSpecCredential node, TContext ctx)
			{
				owner.VisitRecordSpecCredential(node, ctx);
			}

			protected override void BeforeChildren(OraRecordSpecCredential node, TContext ctx)
			{
				owner.BeforeChildrenRecordSpecCredential(node, ctx);
			}

			/// <summary>
			/// After-children forwarded to AfterChildrenRecordSpecCredential.
			/// </summary>
			protected override void AfterChildren(OraRecordSpecCredential node, TContext ctx)
			{
				owner.AfterChildrenRecordSpecCredential(node, ctx);
			}

			protected override void EnterNode(OraRecordSpecCredential node, TContext ctx)
			{
				owner.EnterNodeRecordSpecCredential(node, ctx);
			}

			protected override void ExitNode(OraRecordSpecCredential node, TContext ctx)
			{
				owner.ExitNodeRecordSpecCredential(node, ctx);
			}
		}
	}

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Delegate for OraRecordSpecDataIs nodes.
		/// </summary>
		private class RecordSpecDataIsDelegate : AstDelegate<OraRecordSpecDataIs, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// Keeps the owner so that all five overrides below can reach it.
			/// </summary>
			public RecordSpecDataIsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit forwarded to VisitRecordSpecDataIs.
			/// </summary>
			protected override void Visit(OraRecordSpecDataIs node, TContext ctx)
			{
				owner.VisitRecordSpecDataIs(node, ctx);
			}

			protected override void BeforeChildren(OraRecordSpecDataIs node, TContext ctx)
			{
				owner.BeforeChildrenRecordSpecDataIs(node, ctx);
			}

			protected override void AfterChildren(OraRecordSpecDataIs node, TContext ctx)
			{
				owner.AfterChildrenRecordSpecDataIs(node, ctx);
			}

			protected override void EnterNode(OraRecordSpecDataIs node, TContext ctx)
			{
				owner.EnterNodeRecordSpecDataIs(node, ctx);
			}

			protected override void ExitNode(OraRecordSpecDataIs node, TContext ctx)
			{
				owner.ExitNodeRecordSpecDataIs(node, ctx);
			}
		}
	}

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Delegate for OraRecordSpecDNFSDisableDirectory; the upper-case DNFS here differs from
		/// the Dnfs spelling used above, and the owner method names follow each node name exactly.
		/// </summary>
		private class RecordSpecDNFSDisableDirectoryDelegate : AstDelegate<OraRecordSpecDNFSDisableDirectory, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public RecordSpecDNFSDisableDirectoryDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit forwarded to VisitRecordSpecDNFSDisableDirectory.
			/// </summary>
			protected override void Visit(OraRecordSpecDNFSDisableDirectory node, TContext ctx)
			{
				owner.VisitRecordSpecDNFSDisableDirectory(node, ctx);
			}

			protected override void BeforeChildren(OraRecordSpecDNFSDisableDirectory node, TContext ctx)
			{
				owner.BeforeChildrenRecordSpecDNFSDisableDirectory(node, ctx);
			}

			protected override void AfterChildren(OraRecordSpecDNFSDisableDirectory node, TContext ctx)
			{
				owner.AfterChildrenRecordSpecDNFSDisableDirectory(node, ctx);
			}

			/// <summary>
			/// Enter forwarded to EnterNodeRecordSpecDNFSDisableDirectory.
			/// </summary>
			protected override void EnterNode(OraRecordSpecDNFSDisableDirectory node, TContext ctx)
			{
				owner.EnterNodeRecordSpecDNFSDisableDirectory(node, ctx);
			}

			protected override void ExitNode(OraRecordSpecDNFSDisableDirectory node, TContext ctx)
			{
				owner.ExitNodeRecordSpecDNFSDisableDirectory(node, ctx);
			}
		}
	}

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Delegate for OraRecordSpecFieldNames nodes.
		/// </summary>
		private class RecordSpecFieldNamesDelegate : AstDelegate<OraRecordSpecFieldNames, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public RecordSpecFieldNamesDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit forwarded to VisitRecordSpecFieldNames.
			/// </summary>
			protected override void Visit(OraRecordSpecFieldNames node, TContext ctx)
			{
				owner.VisitRecordSpecFieldNames(node, ctx);
			}

			/// <summary>
			/// Before-children forwarded to BeforeChildrenRecordSpecFieldNames.
			/// </summary>
			protected override void BeforeChildren(OraRecordSpecFieldNames node, TContext ctx)
			{
				owner.BeforeChildrenRecordSpecFieldNames(node, ctx);
			}

			protected override void AfterChildren(OraRecordSpecFieldNames node, TContext ctx)
			{
				owner.AfterChildrenRecordSpecFieldNames(node, ctx);
			}

			protected override void EnterNode(OraRecordSpecFieldNames node, TContext ctx)
			{
				owner.EnterNodeRecordSpecFieldNames(node, ctx);
			}

			protected override void ExitNode(OraRecordSpecFieldNames node, TContext ctx)
			{
				owner.ExitNodeRecordSpecFieldNames(node, ctx);
			}
		}
	}

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Delegate for OraRecordSpecFirstFile nodes, following the same five-hook forwarding
		/// pattern.
		/// </summary>
		private class RecordSpecFirstFileDelegate : AstDelegate<OraRecordSpecFirstFile, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public RecordSpecFirstFileDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit forwarded to VisitRecordSpecFirstFile.
			/// </summary>
			protected override void Visit(OraRecordSpecFirstFile node, TContext ctx)
			{
				owner.VisitRecordSpecFirstFile(node, ctx);
			}

			protected override void BeforeChildren(OraRecordSpecFirstFile node, TContext ctx)
			{
				owner.BeforeChildrenRecordSpecFirstFile(node, ctx);
			}

			protected override void AfterChildren(OraRecordSpecFirstFile node, TContext ctx)
			{
				owner.AfterChildrenRecordSpecFirstFile(node, ctx);
			}

			protected override void EnterNode(OraRecordSpecFirstFile node, TContext ctx)
			{
				owner.EnterNodeRecordSpecFirstFile(node, ctx);
			}

			/// <summary>
			/// Exit forwarded to ExitNodeRecordSpecFirstFile.
			/// </summary>
			protected override void ExitNode(OraRecordSpecFirstFile node, TContext ctx)
			{
				owner.ExitNodeRecordSpecFirstFile(node, ctx);
			}
		}
	}

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Delegate for OraRecordSpecIoOptions nodes.
		/// </summary>
		private class RecordSpecIoOptionsDelegate : AstDelegate<OraRecordSpecIoOptions, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public RecordSpecIoOptionsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit forwarded to VisitRecordSpecIoOptions.
			/// </summary>
			protected override void Visit(OraRecordSpecIoOptions node, TContext ctx)
			{
				owner.VisitRecordSpecIoOptions(node, ctx);
			}

			protected override void BeforeChildren(OraRecordSpecIoOptions node, TContext ctx)
			{
				owner.BeforeChildrenRecordSpecIoOptions(node, ctx);
			}

			/// <summary>
			/// After-children forwarded to AfterChildrenRecordSpecIoOptions.
			/// </summary>
			protected override void AfterChildren(OraRecordSpecIoOptions node, TContext ctx)
			{
				owner.AfterChildrenRecordSpecIoOptions(node, ctx);
			}

			protected override void EnterNode(OraRecordSpecIoOptions node, TContext ctx)
			{
				owner.EnterNodeRecordSpecIoOptions(node, ctx);
			}

			protected override void ExitNode(OraRecordSpecIoOptions node, TContext ctx)
			{
				owner.ExitNodeRecordSpecIoOptions(node, ctx);
			}
		}
	}

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Delegate for OraRecordSpecLoadWhen nodes.
		/// </summary>
		private class RecordSpecLoadWhenDelegate : AstDelegate<OraRecordSpecLoadWhen, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public RecordSpecLoadWhenDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit forwarded to VisitRecordSpecLoadWhen; node and ctx pass through as received.
			/// </summary>
			protected override void Visit(OraRecordSpecLoadWhen node, TContext ctx)
			{
				owner.VisitRecordSpecLoadWhen(node, ctx);
			}

			protected override void BeforeChildren(OraRecordSpecLoadWhen node, TContext ctx)
			{
				owner.BeforeChildrenRecordSpecLoadWhen(node, ctx);
			}

			protected override void AfterChildren(OraRecordSpecLoadWhen node, TContext ctx)
			{
				owner.AfterChildrenRecordSpecLoadWhen(node, ctx);
			}

			/// <summary>
			/// Enter forwarded to EnterNodeRecordSpecLoadWhen.
			/// </summary>
			protected override void EnterNode(OraRecordSpecLoadWhen node, TContext ctx)
			{
				owner.EnterNodeRecordSpecLoadWhen(node, ctx);
			}

			protected override void ExitNode(OraRecordSpecLoadWhen node, TContext ctx)
			{
				owner.ExitNodeRecordSpecLoadWhen(node, ctx);
			}
		}
	}

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Delegate for OraRecordSpecOption nodes, bound to the RecordSpecOption handlers only.
		/// </summary>
		private class RecordSpecOptionDelegate : AstDelegate<OraRecordSpecOption, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public RecordSpecOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit forwarded to VisitRecordSpecOption.
			/// </summary>
			protected override void Visit(OraRecordSpecOption node, TContext ctx)
			{
				owner.VisitRecordSpecOption(node, ctx);
			}

			protected override void BeforeChildren(OraRecordSpecOption node, TContext ctx)
			{
				owner.BeforeChildrenRecordSpecOption(node, ctx);
			}

			protected override void AfterChildren(OraRecordSpecOption node, TContext ctx)
			{
				owner.AfterChildrenRecordSpecOption(node, ctx);
			}

			protected override void EnterNode(OraRecordSpecOption node, TContext ctx)
			{
				owner.EnterNodeRecordSpecOption(node, ctx);
			}

			/// <summary>
			/// Exit forwarded to ExitNodeRecordSpecOption.
			/// </summary>
			protected override void ExitNode(OraRecordSpecOption node, TContext ctx)
			{
				owner.ExitNodeRecordSpecOption(node, ctx);
			}
		}
	}

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Delegate for OraRecordSpecPreprocessor nodes.
		/// </summary>
		private class RecordSpecPreprocessorDelegate : AstDelegate<OraRecordSpecPreprocessor, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public RecordSpecPreprocessorDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit forwarded to VisitRecordSpecPreprocessor.
			/// </summary>
			protected override void Visit(OraRecordSpecPreprocessor node, TContext ctx)
			{
				owner.VisitRecordSpecPreprocessor(node, ctx);
			}

			/// <summary>
			/// Before-children forwarded to BeforeChildrenRecordSpecPreprocessor.
			/// </summary>
			protected override void BeforeChildren(OraRecordSpecPreprocessor node, TContext ctx)
			{
				owner.BeforeChildrenRecordSpecPreprocessor(node, ctx);
			}

			protected override void AfterChildren(OraRecordSpecPreprocessor node, TContext ctx)
			{
				owner.AfterChildrenRecordSpecPreprocessor(node, ctx);
			}

			protected override void EnterNode(OraRecordSpecPreprocessor node, TContext ctx)
			{
				owner.EnterNodeRecordSpecPreprocessor(node, ctx);
			}

			protected override void ExitNode(OraRecordSpecPreprocessor node, TContext ctx)
			{
				owner.ExitNodeRecordSpecPreprocessor(node, ctx);
			}
		}
	}

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Delegate for OraRecordSpecStringSize nodes.
		/// </summary>
		private class RecordSpecStringSizeDelegate : AstDelegate<OraRecordSpecStringSize, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public RecordSpecStringSizeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit forwarded to VisitRecordSpecStringSize.
			/// </summary>
			protected override void Visit(OraRecordSpecStringSize node, TContext ctx)
			{
				owner.VisitRecordSpecStringSize(node, ctx);
			}

			protected override void BeforeChildren(OraRecordSpecStringSize node, TContext ctx)
			{
				owner.BeforeChildrenRecordSpecStringSize(node, ctx);
			}

			protected override void AfterChildren(OraRecordSpecStringSize node, TContext ctx)
			{
				owner.AfterChildrenRecordSpecStringSize(node, ctx);
			}

			/// <summary>
			/// Enter forwarded to EnterNodeRecordSpecStringSize.
			/// </summary>
			protected override void EnterNode(OraRecordSpecStringSize node, TContext ctx)
			{
				owner.EnterNodeRecordSpecStringSize(node, ctx);
			}

			protected override void ExitNode(OraRecordSpecStringSize node, TContext ctx)
			{
				owner.ExitNodeRecordSpecStringSize(node, ctx);
			}
		}
	}

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Delegate for OraRecoredSpecByteorder, a node type separate from OraRecordSpecByteorder;
		/// its calls go to the owner methods spelled with Recored, so the two byteorder handler
		/// sets stay apart.
		/// </summary>
		private class RecoredSpecByteorderDelegate : AstDelegate<OraRecoredSpecByteorder, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public RecoredSpecByteorderDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit forwarded to VisitRecoredSpecByteorder.
			/// </summary>
			protected override void Visit(OraRecoredSpecByteorder node, TContext ctx)
			{
				owner.VisitRecoredSpecByteorder(node, ctx);
			}

			protected override void BeforeChildren(OraRecoredSpecByteorder node, TContext ctx)
			{
				owner.BeforeChildrenRecoredSpecByteorder(node, ctx);
			}

			protected override void AfterChildren(OraRecoredSpecByteorder node, TContext ctx)
			{
				owner.AfterChildrenRecoredSpecByteorder(node, ctx);
			}

			protected override void EnterNode(OraRecoredSpecByteorder node, TContext ctx)
			{
				owner.EnterNodeRecoredSpecByteorder(node, ctx);
			}

			/// <summary>
			/// Exit forwarded to ExitNodeRecoredSpecByteorder.
			/// </summary>
			protected override void ExitNode(OraRecoredSpecByteorder node, TContext ctx)
			{
				owner.ExitNodeRecoredSpecByteorder(node, ctx);
			}
		}
	}

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Delegate for OraBlobClobClause nodes, forwarding all five hooks to the BlobClobClause
		/// handlers.
		/// </summary>
		private class BlobClobClauseDelegate : AstDelegate<OraBlobClobClause, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public BlobClobClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit forwarded to VisitBlobClobClause.
			/// </summary>
			protected override void Visit(OraBlobClobClause node, TContext ctx)
			{
				owner.VisitBlobClobClause(node, ctx);
			}

			protected override void BeforeChildren(OraBlobClobClause node, TContext ctx)
			{
				owner.BeforeChildrenBlobClobClause(node, ctx);
			}

			protected override void AfterChildren(OraBlobClobClause node, TContext ctx)
			{
				// After-children forwarded to AfterChildrenBlobClobClause.
				owner.AfterChildrenBlobClobClause(node, ctx);
			}

			protected override void EnterNode(OraBlobClobClause node, TContext ctx)
			{
				owner.EnterNodeBlobClobClause(node, ctx);
			}

			protected override void ExitNode(OraBlobClobClause node, TContext ctx)
			{
				owner.ExitNodeBlobClobClause(node, ctx);
			}
		}
	}

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Delegate for OraCharacterSetClause nodes; despite the similar name it is unrelated to
		/// the CharactersetLanguageTerritory delegate above and calls different handlers.
		/// </summary>
		private class CharacterSetClauseDelegate : AstDelegate<OraCharacterSetClause, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public CharacterSetClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit forwarded to VisitCharacterSetClause.
			/// </summary>
			protected override void Visit(OraCharacterSetClause node, TContext ctx)
			{
				owner.VisitCharacterSetClause(node, ctx);
			}

			protected override void BeforeChildren(OraCharacterSetClause node, TContext ctx)
			{
				owner.BeforeChildrenCharacterSetClause(node, ctx);
			}

			protected override void AfterChildren(OraCharacterSetClause node, TContext ctx)
			{
				owner.AfterChildrenCharacterSetClause(node, ctx);
			}

			/// <summary>
			/// Enter forwarded to EnterNodeCharacterSetClause.
			/// </summary>
			protected override void EnterNode(OraCharacterSetClause node, TContext ctx)
			{
				owner.EnterNodeCharacterSetClause(node, ctx);
			}

			protected override void ExitNode(OraCharacterSetClause node, TContext ctx)
			{
				owner.ExitNodeCharacterSetClause(node, ctx);
			}
		}
	}

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Delegate for OraColumnTransformsClause nodes.
		/// </summary>
		private class ColumnTransformsClauseDelegate : AstDelegate<OraColumnTransformsClause, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public ColumnTransformsClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit forwarded to VisitColumnTransformsClause.
			/// </summary>
			protected override void Visit(OraColumnTransformsClause node, TContext ctx)
			{
				owner.VisitColumnTransformsClause(node, ctx);
			}

			protected override void BeforeChildren(OraColumnTransformsClause node, TContext ctx)
			{
				owner.BeforeChildrenColumnTransformsClause(node, ctx);
			}

			protected override void AfterChildren(OraColumnTransformsClause node, TContext ctx)
			{
				owner.AfterChildrenColumnTransformsClause(node, ctx);
			}

			protected override void EnterNode(OraColumnTransformsClause node, TContext ctx)
			{
				owner.EnterNodeColumnTransformsClause(node, ctx);
			}

			/// <summary>
			/// Exit forwarded to ExitNodeColumnTransformsClause.
			/// </summary>
			protected override void ExitNode(OraColumnTransformsClause node, TContext ctx)
			{
				owner.ExitNodeColumnTransformsClause(node, ctx);
			}
		}
	}

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Delegate for OraConcatDefinition nodes.
		/// </summary>
		private class ConcatDefinitionDelegate : AstDelegate<OraConcatDefinition, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public ConcatDefinitionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit forwarded to VisitConcatDefinition.
			/// </summary>
			protected override void Visit(OraConcatDefinition node, TContext ctx)
			{
				owner.VisitConcatDefinition(node, ctx);
			}

			/// <summary>
			/// Before-children forwarded to BeforeChildrenConcatDefinition.
			/// </summary>
			protected override void BeforeChildren(OraConcatDefinition node, TContext ctx)
			{
				owner.BeforeChildrenConcatDefinition(node, ctx);
			}

			protected override void AfterChildren(OraConcatDefinition node, TContext ctx)
			{
				owner.AfterChildrenConcatDefinition(node, ctx);
			}

			protected override void EnterNode(OraConcatDefinition node, TContext ctx)
			{
				owner.EnterNodeConcatDefinition(node, ctx);
			}

			protected override void ExitNode(OraConcatDefinition node, TContext ctx)
			{
				owner.ExitNodeConcatDefinition(node, ctx);
			}
		}
	}

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Delegate for OraConstantDefinition nodes, the last one here to override all five hooks.
		/// </summary>
		private class ConstantDefinitionDelegate : AstDelegate<OraConstantDefinition, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public ConstantDefinitionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit forwarded to VisitConstantDefinition.
			/// </summary>
			protected override void Visit(OraConstantDefinition node, TContext ctx)
			{
				owner.VisitConstantDefinition(node, ctx);
			}

			protected override void BeforeChildren(OraConstantDefinition node, TContext ctx)
			{
				owner.BeforeChildrenConstantDefinition(node, ctx);
			}

			protected override void AfterChildren(OraConstantDefinition node, TContext ctx)
			{
				owner.AfterChildrenConstantDefinition(node, ctx);
			}

			/// <summary>
			/// Enter forwarded to EnterNodeConstantDefinition.
			/// </summary>
			protected override void EnterNode(OraConstantDefinition node, TContext ctx)
			{
				owner.EnterNodeConstantDefinition(node, ctx);
			}

			protected override void ExitNode(OraConstantDefinition node, TContext ctx)
			{
				owner.ExitNodeConstantDefinition(node, ctx);
			}
		}
	}

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		private partial class DataTypeSpecDelegate : AstDelegate<OraDataTypeSpec, TContext>
		{
			/// <summary>
			/// Provider reference for the OraDataTypeSpec delegate. This declaration overrides only
			/// Visit, BeforeChildren and AfterChildren, so any other hook follows whatever the
			/// AstDelegate base defines.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// Same wiring as the other delegates: the request goes to the base, the owner is
			/// stored for forwarding.
			/// </summary>
			public DataTypeSpecDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit forwarded to VisitDataTypeSpec with the node typed as OraDataTypeSpec.
			/// </summary>
			protected override void Visit(OraDataTypeSpec node, TContext ctx)
			{
				owner.VisitDataTypeSpec(node, ctx);
			}

			/// <summary>
			/// Before-children forwarded to BeforeChildrenDataTypeSpec.
			/// </summary>
			protected override void BeforeChildren(OraDataTypeSpec node, TContext ctx)
			{
				owner.BeforeChildrenDataTypeSpec(node, ctx);
			}

			/// <summary>
			/// After-children forwarded to AfterChildrenDataTypeSpec; no EnterNode or ExitNode
			/// override appears in this declaration.
			/// </summary>
			protected override void AfterChildren(OraDataTypeSpec node, TContext ctx)
			{
				owner.AfterChildrenDataTypeSpec(node, ctx);
			}
		}
	}
}
