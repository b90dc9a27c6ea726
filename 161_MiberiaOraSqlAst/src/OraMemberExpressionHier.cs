using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Ora.Sql.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Miberia.AnsiSql.AST;

    #region MemberExpressionHier

    /// <summary>
    /// AST node for a member expression made of a single hierarchical navigation. It has exactly
    /// one slot.
    /// </summary>
    public class OraMemberExpressionHier : OraMemberExpression
    {
		/// <summary>HierNavigation member</summary>
		public readonly OraHierNavigationExpression HierNavigation;

		/// <summary>Name of AST node type</summary>
		public const string NodeName = @"MemberExpressionHier";
		/// <summary>
		/// Created lazily by Factory. The ??= is not synchronized, so concurrent first calls may
		/// build more than one factory.
		/// </summary>
		private static NodeFactory factory = null;

		/// <summary>
		/// Unique key for serialization
		/// </summary>
		private const long uniqueKey = 639276723780117596L;

		/// <summary>
		/// Validation runs in the chaining call, before any assignment, so a null hierNavigation
		/// throws ArgumentNullException instead of producing an empty node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraMemberExpressionHier(OraHierNavigationExpression hierNavigation)
		: this((MemberValidation(hierNavigation) ? hierNavigation : null), 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraHierNavigationExpression hierNavigation)
		{
			// There is only one part, so the name reported is always "HierNavigation".
			string nullMemberName = ((hierNavigation == null) ? "HierNavigation" : null);
			if (nullMemberName != null)
			{
				throw new ArgumentNullException(nullMemberName, "OraMemberExpressionHier must not contain null members.");
			}
			return true;
		}

		///<summary>Production OraMemberExpressionHier constructor</summary>
		[ExcludeFromCodeCoverage]
		protected OraMemberExpressionHier(OraHierNavigationExpression hierNavigation, int __filler)
		: base(0)
		{
			// This constructor does no null check. The serializer relies on it to rebuild whatever
			// the stream holds.
			HierNavigation = hierNavigation;
		}

		[ExcludeFromCodeCoverage]
		internal OraMemberExpressionHier(OraHierNavigationExpression hierNavigation, ref LocationInfo locationInfo)
		: this(ref locationInfo, (MemberValidation(hierNavigation) ? hierNavigation : null))
		{
		}

		///<summary>Error message OraMemberExpressionHier constructor</summary>
		[ExcludeFromCodeCoverage]
		protected OraMemberExpressionHier(ref LocationInfo locationInfo, OraHierNavigationExpression hierNavigation)
		: base(ref locationInfo, false)
		{
			HierNavigation = hierNavigation;
		}

		///<summary>Error message OraMemberExpressionHier constructor</summary>
		[ExcludeFromCodeCoverage]
		protected OraMemberExpressionHier(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
		}

		///<summary>Internal OraMemberExpressionHier constructor</summary>
		[ExcludeFromCodeCoverage]
		protected internal OraMemberExpressionHier(Sequence<PlainAtom> text)
		: base(text)
		{
		}

		///<summary>Internal OraMemberExpressionHier constructor</summary>
		[ExcludeFromCodeCoverage]
		protected internal OraMemberExpressionHier(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
		}

		///<summary>Internal OraMemberExpressionHier constructor</summary>
		[ExcludeFromCodeCoverage]
		protected OraMemberExpressionHier(PlainAtom node)
		: base(node)
		{
		}

		/// <summary>Type of current node</summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				// Must match Builder.TypeId.
				return OraConstants.MemberExpressionHier;
			}
		}

		/// <summary>Used to fill slot for OraMemberExpressionHier member at index</summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		=> index switch
			{
				0 => slot.Fill(HierNavigation),
				_ => throw new ArgumentException("Index out of bounds"),
			};

		/// <summary>Count of OraMemberExpressionHier members</summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				// Must equal the number of cases in GetSlot. Index 1 and above throws.
				return 1;
			}
		}

		/// <summary>Returns the node factory for OraMemberExpressionHier</summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraMemberExpressionHier, Builder> Factory
		{
			get
			{
				return factory ??= new NodeFactory();
			}
		}

		/// <summary>OraMemberExpressionHier node factory</summary>
		/// <remarks>Instances of this type are created through the OraMemberExpressionHier.Factory get-only property.</remarks>
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<OraMemberExpressionHier, Builder>
		{
			/// <summary>Creates an error message OraMemberExpressionHier</summary>
			[ExcludeFromCodeCoverage]
			protected override OraMemberExpressionHier CreateErrorNode(ref LocationInfo location)
			{
				return new OraMemberExpressionHier(ref location);
			}
			/// <summary>Creates a text AST node</summary>
			[ExcludeFromCodeCoverage]
			protected override OraMemberExpressionHier CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraMemberExpressionHier(text);
			}
			/// <summary>Creates a builder from given node</summary>
			[ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(OraMemberExpressionHier node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// OraMemberExpressionHier serializer class
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<OraMemberExpressionHier>
		{
			/// <summary>
			/// Returns the unique global type ID of the node
			/// </summary>
			public override long Key => uniqueKey;

			/// <summary>
			/// The single child written here must be the single child read back in CreateObject.
			/// Keep the two methods in step.
			/// </summary>
			protected override void WriteChildren(OraMemberExpressionHier node, SerializerContext ctx)
			{
				ctx.Write(node.HierNavigation);
			}

			protected override OraMemberExpressionHier CreateObject(SerializerContext ctx)
			{
				// The cast fails if the stored child is not an OraHierNavigationExpression. The 0
				// selects the constructor that skips the null check.
				return new OraMemberExpressionHier((OraHierNavigationExpression)ctx.Read(), 0);
			}
		}

        /// <summary>OraMemberExpressionHier node builder</summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<OraMemberExpressionHier>
        {
            private static MemberAccessor<OraHierNavigationExpression, Builder> hierNavigationAccessor;

            private Member<OraHierNavigationExpression> hierNavigation;

            [ExcludeFromCodeCoverage]
            public Builder(OraMemberExpressionHier origin = null): base(origin)
            {
                if (origin != null)
                {
                    // Seeds the builder from the origin, so building without edits copies the
                    // existing navigation.
                    hierNavigation.Value = origin.HierNavigation;
                }
            }

            /// <summary>Type of current node</summary>
            public override int TypeId
            {
                get
                {
                    return OraConstants.MemberExpressionHier;
                }
            }

            /// <summary>Property HierNavigation's value</summary>
            public OraHierNavigationExpression HierNavigation
            {
            	get
            	{
            		return hierNavigation.Value;
            	}
            	set
            	{
            		// Null is rejected here, so a builder with an origin always passes a value to
            		// Copy once this setter has been used.
            		hierNavigation.SetValue(value ?? throw new ArgumentNullException("value", "HierNavigation value can't be null."), this);
            	}
            }

            /// <summary>Gets or creates a builder for the property HierNavigation</summary>
            /// <param name="factory">Factory of the new builder</param>
            /// <typeparam name="TNode">Type of property's node</typeparam>
            /// <typeparam name="TBuilder">Type of the new builder</typeparam>
            /// <returns>Value of the property cast to the child type, or the new builder if the child didn't exist</returns>
            public TBuilder GetHierNavigationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : OraHierNavigationExpression
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref hierNavigation);
            }

            /// <summary>Sets the builder as the HierNavigation's value</summary>
            /// <param name="builder">Builder of the new property's value</param>
            /// <typeparam name="TNode">Type of the property's node</typeparam>
            public void SetHierNavigationBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : OraHierNavigationExpression
            {
                hierNavigation.SetBuilder(builder, this);
            }

            /// <summary>Gets a slot for the property HierNavigation</summary>
            public MemberProxy<OraHierNavigationExpression> GetHierNavigationSlot()
            {
                return CreateMemberProxy(this, hierNavigationAccessor ??= new MemberAccessor<OraHierNavigationExpression, Builder>(static builder => ref builder.hierNavigation));
            }

            /// <summary>Creates a new instance of the current node type</summary>
            protected override OraMemberExpressionHier BuildImpl()
            {
                if (this.Origin != null)
                {
                    // If hierNavigation was never set, Copy receives null and keeps the origin's
                    // value.
                    return Origin.Copy(hierNavigation.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // No comments are passed here, unlike the Expr variant. An unset member
                        // reaches OraEmit as null.
                        return OraEmit.Instance.MemberExpressionHier(hierNavigation.GetValue());
                    }
                    catch(ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }

		/// <summary>
		/// Copies the node
		/// </summary>
		/// <param name="hierNavigation">Value for new HierNavigation member. If null, the existing value will be used.</param>
		/// <param name="trackerTokenSource">Options to track this node through the copy operation.
		/// This value is optional, use it only if you need to track the original node or its copy.
		/// Note that TrackCopy doesn't allows unsetting the token afterwards. Use <see cref="CopyTracker.CreateSource(bool)">CreateSource(false)</see> if you want to disable tracking.</param>
		[ExcludeFromCodeCoverage]
		public OraMemberExpressionHier Copy(OraHierNavigationExpression hierNavigation=null, ICopyTrackerTokenSource trackerTokenSource=null)
		{
			// A null argument keeps the current navigation, so Copy can never clear it.
			OraMemberExpressionHier _copy = OraEmit.Instance.CreateMemberExpressionHier(hierNavigation ?? this.HierNavigation);
			TrackCopy(_copy, trackerTokenSource);
			return _copy;
		}

		/// <summary>Replaces the node's children, generating a new instance</summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Always builds a new node, even if ctx.Apply returns the same child.
			return OraEmit.Instance.CreateMemberExpressionHier(ctx.Apply(HierNavigation));
		}
    }
    #endregion

}
