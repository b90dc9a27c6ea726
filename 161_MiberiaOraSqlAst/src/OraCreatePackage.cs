/*
 * An immutable syntax-tree node for an Oracle CREATE PACKAGE statement, holding five children in a
 * fixed order: the start clause, the property clauses, the IS/AS keyword, the declaration items
 * and the block end. Nodes come from OraEmit, from the nested Builder, or from the Serializer
 * reading a stream, and error nodes come from NodeFactory. The same five-member order is used by
 * WriteChildren and CreateObject, by GetSlot and by Replace, so a member added or moved must
 * change in all of them. The internal constructors reject null members through MemberValidation,
 * while the protected ones assign without checking.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
using Ast = Zenletia.Common.AST;
using CommonAst = Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// CREATE PACKAGE statement.
	/// </summary>
	[Category("DDL", true)]
	[GrammarElement("CREATE PACKAGE", true)]
	public class OraCreatePackage: SqlDataDefinitionLanguage, IOraAst, IScriptTopLevelElement
	{
		public const string NodeName = "CreatePackage";

		/// <summary>
		/// Each constructor reads this field through a discard, so it is initialized, and
		/// OraLanguageServices.InitToken with it, before any node of this type exists.
		/// </summary>
		private static readonly Nil InitToken = OraLanguageServices.InitToken;

		/// <summary>
		/// Created on first read of the Factory property and reused afterwards.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned as the Serializer's Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723778475332L;

		public virtual string CodeUnitCategory => "PACKAGE";

		public virtual bool ExcludeFromLineage => false;

		/// <summary>
		/// <see cref="PackageStart"/>
		/// </summary>
		public readonly IOraCreatePackageStart PackageStart;

		/// <summary>
		/// <see cref="PackageProperties"/>
		/// </summary>
		public readonly Sequence<IOraPropertyClause> PackageProperties;

		/// <summary>
		/// The IS or AS keyword between the properties and the package content; like the other
		/// members it is non-null whenever MemberValidation has run.
		/// </summary>
		public readonly OraIsAsKeyword IsAsKeyword;

		/// <summary>
		/// <see cref="PackageContent"/>
		/// </summary>
		public readonly Sequence<ISqlDeclarationItem> PackageContent;

		/// <summary>
		/// <see cref="PackageBlockEnd"/>
		/// </summary>
		public readonly OraCreatePackageBlockEnd PackageBlockEnd;

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraCreatePackage>
		{
			public override long Key => uniqueKey;

			/// <inheritdoc/>
			protected override void WriteChildren(OraCreatePackage node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject exactly, since the
				// stream carries no member names.
				ctx.Write(node.PackageStart);
				node.PackageProperties.Serialize(ctx);
				ctx.Write(node.IsAsKeyword);
				node.PackageContent.Serialize(ctx);
				ctx.Write(node.PackageBlockEnd);
			}

			/// <inheritdoc/>
			protected override OraCreatePackage CreateObject(SerializerContext ctx)
			{
				// The trailing 0 selects the protected constructor with the filler argument, so
				// deserialized members are assigned without the null checks of MemberValidation.
				return new OraCreatePackage(
					(IOraCreatePackageStart)ctx.Read(),
					Sequence<IOraPropertyClause>.Read(ctx),
					(OraIsAsKeyword)ctx.Read(),
					Sequence<ISqlDeclarationItem>.Read(ctx),
					(OraCreatePackageBlockEnd)ctx.Read(),
					0
				);
			}
		}

		/// <summary>
		/// <see cref="OraCreatePackage"/> pseudo-constructor.
		/// </summary>
		/// <seealso cref="CommonAst.Factory{T,B}"/>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraCreatePackage, Builder>
		{
			/// <inheritdoc/>
			protected override OraCreatePackage CreateErrorNode(ref LocationInfo location) => new OraCreatePackage(ref location);

			/// <inheritdoc/>
			protected override OraCreatePackage CreateErrorNode(Sequence<PlainAtom> text) => new OraCreatePackage(text);

			/// <inheritdoc/>
			public override Builder CreateBuilder(OraCreatePackage node) => new Builder(node);
		}

		/// <summary>
		/// Factory instance accessor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraCreatePackage, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Copies this AST, eventually replacing some of its members.
		/// Don't use directly, use the <see cref="OraEmit"/> facade instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreatePackage Copy(
			IOraCreatePackageStart packageStart = null,
			Sequence<IOraPropertyClause> packageProperties = null,
			OraIsAsKeyword isAsKeyword = null,
			Sequence<ISqlDeclarationItem> packageContent = null,
			OraCreatePackageBlockEnd packageBlockEnd = null,
			ICopyTrackerTokenSource trackerTokenSource = null) => CopyCreatePackage(packageStart, packageProperties, isAsKeyword, packageContent, packageBlockEnd, trackerTokenSource);

		/// <summary>
		/// Copies this AST, eventually replacing some of its members.
		/// Don't use directly, use the <see cref="OraEmit"/> facade instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected virtual OraCreatePackage CopyCreatePackage(IOraCreatePackageStart packageStart, Sequence<IOraPropertyClause> packageProperties, OraIsAsKeyword isAsKeyword, Sequence<ISqlDeclarationItem> packageContent, OraCreatePackageBlockEnd packageBlockEnd, ICopyTrackerTokenSource trackerTokenSource)
		{
			// A null argument means "keep this node's member", so Copy can replace members but
			// never clear one to null. The result is then passed to TrackCopy with the optional
			// token source.
			OraCreatePackage copy = OraEmit.Instance.CreateCreatePackage(packageStart ?? PackageStart, packageProperties ?? PackageProperties, isAsKeyword ?? IsAsKeyword, packageContent ?? PackageContent, packageBlockEnd ?? PackageBlockEnd);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the replacer context in slot order, and a new node is always
			// built through OraEmit rather than mutating this one.
			return OraEmit.Instance.CreateCreatePackage(
				ctx.Apply(PackageStart),
				ctx.Apply(PackageProperties),
				ctx.Apply(IsAsKeyword),
				ctx.Apply(PackageContent),
				ctx.Apply(PackageBlockEnd));
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => OraLanguageServices.Instance;

		public virtual ElementKind GetElementKind() => ElementKind.CreatePackage;

		/// <summary>
		/// Error nodes can have no PackageStart, so the null-conditional makes this return null
		/// instead of throwing.
		/// </summary>
		public virtual ISqlName GetName() => PackageStart?.GetPackageName();

		/// <summary>
		/// The ternary only forces MemberValidation to run before the chained constructor;
		/// validation either throws or returns true, so packageStart passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraCreatePackage(
			IOraCreatePackageStart packageStart,
			Sequence<IOraPropertyClause> packageProperties,
			OraIsAsKeyword isAsKeyword,
			Sequence<ISqlDeclarationItem> packageContent,
			OraCreatePackageBlockEnd packageBlockEnd)
			: this(
				MemberValidation(packageStart, packageProperties, isAsKeyword, packageContent, packageBlockEnd) ? packageStart : default(IOraCreatePackageStart),
				packageProperties,
				isAsKeyword,
				packageContent,
				packageBlockEnd,
				0)
		{ }

		/// <summary>
		/// Checks members in declaration order and reports only the first null one. For example, a
		/// non-null packageStart with null packageProperties throws with the parameter name
		/// "PackageProperties", even if later members are also null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			IOraCreatePackageStart packageStart,
			Sequence<IOraPropertyClause> packageProperties,
			OraIsAsKeyword isAsKeyword,
			Sequence<ISqlDeclarationItem> packageContent,
			OraCreatePackageBlockEnd packageBlockEnd)
		{
			if (
				((packageStart == null) ? "PackageStart"
				:
				((packageProperties is null) ? "PackageProperties"
				:
				((isAsKeyword is null) ? "IsAsKeyword"
				:
				((packageContent is null) ? "PackageContent"
				:
				((packageBlockEnd is null) ? "PackageBlockEnd" : null
				)))))
			   is string arg
			)
			{
				// The parameter name is the member's property name, not the constructor argument's
				// lower-case name.
				throw new ArgumentNullException(arg, "OraCreatePackage must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// The unused int parameter only gives this overload a signature distinct from the
		/// validating internal one; members are stored as given, nulls included.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCreatePackage(
			IOraCreatePackageStart packageStart,
			Sequence<IOraPropertyClause> packageProperties,
			OraIsAsKeyword isAsKeyword,
			Sequence<ISqlDeclarationItem> packageContent,
			OraCreatePackageBlockEnd packageBlockEnd,
			int __filler) : base(0)
		{
			_ = InitToken;

			PackageStart = packageStart;
			PackageProperties = packageProperties;
			IsAsKeyword = isAsKeyword;
			PackageContent = packageContent;
			PackageBlockEnd = packageBlockEnd;
		}

		/// <summary>
		/// Same validation as the other internal constructor, but also carries a source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraCreatePackage(
			IOraCreatePackageStart packageStart,
			Sequence<IOraPropertyClause> packageProperties,
			OraIsAsKeyword isAsKeyword,
			Sequence<ISqlDeclarationItem> packageContent,
			OraCreatePackageBlockEnd packageBlockEnd,
			ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(packageStart, packageProperties, isAsKeyword, packageContent, packageBlockEnd) ? packageStart : default(IOraCreatePackageStart),
				packageProperties,
				isAsKeyword,
				packageContent,
				packageBlockEnd)
		{ }

		/// <summary>
		/// Passes false for the base's error flag, so this is a normal node with a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCreatePackage(
			ref LocationInfo locationInfo,
			IOraCreatePackageStart packageStart,
			Sequence<IOraPropertyClause> packageProperties,
			OraIsAsKeyword isAsKeyword,
			Sequence<ISqlDeclarationItem> packageContent,
			OraCreatePackageBlockEnd packageBlockEnd)
			: base(ref locationInfo, false)
		{
			_ = InitToken;

			PackageStart = packageStart;
			PackageProperties = packageProperties;
			IsAsKeyword = isAsKeyword;
			PackageContent = packageContent;
			PackageBlockEnd = packageBlockEnd;
		}

		/// <summary>
		/// Leaves all five members null; the caller chooses whether the base treats the node as an
		/// error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCreatePackage(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Builds a node from raw text only; NodeFactory uses it for error nodes, so members stay
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraCreatePackage(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Always marks the node as an error with members left null; this is the location-based
		/// error node NodeFactory creates.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraCreatePackage(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraCreatePackage(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.CreatePackage;

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 to 4 maps to the members in declaration order, matching SlotCount of 5. The
			// two sequences fill the slot through their own Fill method instead of slot.Fill.
			switch (index)
			{
				case 0: return slot.Fill(PackageStart);
				case 1: return PackageProperties.Fill(ref slot);
				case 2: return slot.Fill(IsAsKeyword);
				case 3: return PackageContent.Fill(ref slot);
				case 4: return slot.Fill(PackageBlockEnd);
			}
			// Any index outside 0 to 4 ends here.
			throw new ArgumentException("Index out of bounds");
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		/// <summary>
		/// A <see cref="Builder"/> for <see cref="OraCreatePackage"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraCreatePackage>
		{

			#region Fields

			/// <summary>
			/// Single children are kept in Member wrappers that can hold either a value or a child
			/// builder, while each sequence has a plain value plus a lazily created SequenceBuilder
			/// that takes precedence in BuildImpl.
			/// </summary>
			private BaseBuilder.Member<IOraCreatePackageStart> packageStart;
			private Sequence<IOraPropertyClause> packageProperties;
			private SequenceBuilder<IOraPropertyClause> packagePropertiesBuilder;
			private OraIsAsKeyword isAsKeyword;
			private Sequence<ISqlDeclarationItem> packageContent;
			private SequenceBuilder<ISqlDeclarationItem> packageContentBuilder;
			private BaseBuilder.Member<OraCreatePackageBlockEnd> packageBlockEnd;
			#endregion

			#region Constructor

			/// <summary>
			/// Without an origin every member starts empty, so PackageStart, IsAsKeyword and
			/// PackageBlockEnd must be set before BuildImpl. With an origin, its members are copied
			/// in as starting values.
			/// </summary>
			public Builder(OraCreatePackage origin = default) : base(origin)
			{
				if (origin is not null)
				{
					packageStart.Value = origin.PackageStart;
					packageProperties = origin.PackageProperties;
					isAsKeyword = origin.IsAsKeyword;
					packageContent = origin.PackageContent;
					packageBlockEnd.Value = origin.PackageBlockEnd;
				}
			}


			#endregion

			public override int TypeId => OraConstants.CreatePackage;

			#region PackageStart

			public IOraCreatePackageStart PackageStart
			{
				get => packageStart.Value;
				// Null is rejected here, even when editing an existing node.
				set => packageStart.SetValue(value ?? throw new ArgumentNullException("value", "PackageStart value can't be null."), this);
			}

			/// <summary>
			/// Retrieves the Builder for PackageStart for further modifications.
			/// </summary>
			/// <typeparam name="TNode">The node type.</typeparam>
			/// <typeparam name="TBuilder">The PackageStart builder type.</typeparam>
			/// <param name="factory">The node factory to use as the PackageStart builder.</param>
			/// <returns>The PackageStart builder.</returns>
			public TBuilder GetPackageStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : class, IOraCreatePackageStart
				where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder<IOraCreatePackageStart, TNode, TBuilder>(factory, ref packageStart);

			/// <summary>
			/// Sets the PackageStart builder.
			/// </summary>
			/// <param name="builder">The PackageStart builder to use.</param>
			public void SetPackageStartBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, IOraCreatePackageStart => packageStart.SetBuilder(builder, this);

			/// <summary>
			/// Gets a member proxy for the underlying PackageStart AST.
			/// </summary>
			public MemberProxy<IOraCreatePackageStart> GetPackageStartSlot() => CreateMemberProxy<Builder, IOraCreatePackageStart>(this, builder => ref builder.packageStart);
			#endregion

			#region PackageProperties

			/// <summary>
			/// Retrieves the Builder for PackageProperties for further modifications.
			/// </summary>
			public SequenceBuilder<IOraPropertyClause> PackagePropertiesBuilder => packagePropertiesBuilder ?? (packagePropertiesBuilder = CreateSequenceBuilder<IOraPropertyClause>(packageProperties));

			/// <summary>
			/// Setting the value drops any sequence builder; otherwise BuildImpl would prefer the
			/// stale builder's result over the new value.
			/// </summary>
			public Sequence<IOraPropertyClause> PackageProperties
			{
				get => packageProperties;
				set
				{
					packageProperties = value;
					SetModified();
					packagePropertiesBuilder = null;
				}
			}
			#endregion

			#region IsAsKeyword

			public OraIsAsKeyword IsAsKeyword
			{
				get => isAsKeyword;
				set
				{
					// Null is allowed only when editing an existing node. For example, with Origin
					// set, assigning null passes null to Copy, whose null-coalescing keeps the
					// origin's keyword, so the result is unchanged.
					if (Origin is null && value is null)
					{
						throw new ArgumentNullException("value", "IsAsKeyword value can't be null.");
					}

					isAsKeyword = value;
					SetModified();
				}
			}

			#endregion

			#region PackageContent

			/// <summary>
			/// Retrieves the Builder for PackageContent for further modifications.
			/// </summary>
			public SequenceBuilder<ISqlDeclarationItem> PackageContentBuilder => packageContentBuilder ?? (packageContentBuilder = CreateSequenceBuilder<ISqlDeclarationItem>(packageContent));

			/// <summary>
			/// Like PackageProperties, assigning a value discards the cached builder so the new
			/// sequence wins in BuildImpl.
			/// </summary>
			public Sequence<ISqlDeclarationItem> PackageContent
			{
				get => packageContent;
				set
				{
					packageContent = value;
					SetModified();
					packageContentBuilder = null;
				}
			}
			#endregion

			#region PackageBlockEnd

			public OraCreatePackageBlockEnd PackageBlockEnd
			{
				get => packageBlockEnd.Value;
				set => packageBlockEnd.SetValue(value ?? throw new ArgumentNullException("value", "PackageBlockEnd value can't be null."), this);
			}

			/// <summary>
			/// Retrieves the Builder for PackageBlockEnd for further modifications.
			/// </summary>
			/// <typeparam name="TNode">The node type.</typeparam>
			/// <typeparam name="TBuilder">The PackageBlockEnd builder type.</typeparam>
			/// <param name="factory">The node factory to use as the PackageBlockEnd builder.</param>
			/// <returns>The PackageBlockEnd builder.</returns>
			public TBuilder GetPackageBlockEndBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraCreatePackageBlockEnd
				where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder<OraCreatePackageBlockEnd, TNode, TBuilder>(factory, ref packageBlockEnd);

			/// <summary>
			/// Sets the PackageBlockEnd builder.
			/// </summary>
			/// <param name="builder">The PackageBlockEnd builder to use.</param>
			public void SetPackageBlockEndBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraCreatePackageBlockEnd => packageBlockEnd.SetBuilder(builder, this);

			/// <summary>
			/// Gets a member proxy for the underlying PackageBlockEnd AST.
			/// </summary>
			public MemberProxy<OraCreatePackageBlockEnd> GetPackageBlockEndSlot() => CreateMemberProxy<Builder, OraCreatePackageBlockEnd>(this, builder => ref builder.packageBlockEnd);
			#endregion

			/// <inheritdoc/>
			protected override OraCreatePackage BuildImpl()
			{
				// With an origin, Copy is used, so nulls fall back to the origin's members and the
				// copy is tracked. Without one, OraEmit.CreatePackage builds a new node; it takes
				// the keyword before the properties, unlike Copy. In both branches a sequence
				// builder, if created, wins over the stored sequence, and a PackageBlockEnd
				// builder wins over its value.
				try
				{
					return Origin != null
							? Origin.Copy(packageStart.GetValue(), packagePropertiesBuilder?.Build() ?? packageProperties, isAsKeyword, packageContentBuilder?.Build() ?? packageContent, packageBlockEnd.Builder?.Build() ?? packageBlockEnd.Value, CopyTrackerToken)
							: OraEmit.Instance.CreatePackage(packageStart.GetValue(), isAsKeyword, packagePropertiesBuilder?.Build() ?? packageProperties, packageContentBuilder?.Build() ?? packageContent, packageBlockEnd.Builder?.Build() ?? packageBlockEnd.Value);
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException, such as one from MemberValidation when a required
					// member was never set, is turned into the exception GetMissingMemberException
					// produces.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
