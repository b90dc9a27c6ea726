/*
 * Represents one item that pairs a column name with a policy name, joined by a keyword, as an
 * immutable syntax-tree node with exactly three children. Nodes come from four routes: validating
 * constructors that reject null children, error constructors that leave the children unset, the
 * serializer, and Builder, whose BuildImpl goes through OraEmit. The children keep a fixed order:
 * ColumnName, Using, PolicyName. GetSlot, Replace and the serializer all rely on that order, so a
 * change to one must be matched in the others.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;


    public class OraColumnNameUsingItem : OraCompound
    {			
        /// <summary>
        /// Slot 0. Nodes made by the validating constructors never hold null here, but the
        /// error-node constructors leave all three fields null.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlName ColumnName;
        /// <summary>
        /// Slot 1. Builder has no property for it, and Copy always carries it over, so only Replace
        /// can give a node a different keyword.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Using;
        public readonly Miberia.AnsiSql.AST.SqlName PolicyName;

        /// <summary>
        /// The ternary runs MemberValidation while the first argument of the this-call is computed.
        /// A null member therefore throws before the base constructor or any field assignment runs.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraColumnNameUsingItem(Miberia.AnsiSql.AST.SqlName columnName, Miberia.AnsiSql.AST.SqlKeyword @using, Miberia.AnsiSql.AST.SqlName policyName)
            : this(MemberValidation(columnName, @using, policyName) ? columnName: default(Miberia.AnsiSql.AST.SqlName), @using, policyName, 0)
        {
		}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.AnsiSql.AST.SqlName columnName, Miberia.AnsiSql.AST.SqlKeyword @using, Miberia.AnsiSql.AST.SqlName policyName)
        {
			{
				var paramName = columnName == null? nameof(ColumnName) : @using == null? nameof(Using) : policyName == null? nameof(PolicyName) : null;
				if (paramName != null)
					throw new System.ArgumentNullException(paramName, $"{nameof(OraColumnNameUsingItem)} must not contain null members.");
			}
			return true;
        }

        /// <summary>
        /// This overload does no null check. The int parameter is never read; it only tells this
        /// overload apart from the internal one. Serializer.CreateObject uses it, so nodes read
        /// back are rebuilt without validation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraColumnNameUsingItem(Miberia.AnsiSql.AST.SqlName columnName, Miberia.AnsiSql.AST.SqlKeyword @using, Miberia.AnsiSql.AST.SqlName policyName, int __filler)
            : base(0)
        {
            this.ColumnName = columnName;
            this.Using = @using;
            this.PolicyName = policyName;
		}
		
        /// <summary>
        /// Runs the same validation as the first constructor, then records the source location
        /// through the protected overload below, with the error flag false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraColumnNameUsingItem(Miberia.AnsiSql.AST.SqlName columnName, Miberia.AnsiSql.AST.SqlKeyword @using, Miberia.AnsiSql.AST.SqlName policyName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(columnName, @using, policyName) ? columnName: default(Miberia.AnsiSql.AST.SqlName), @using, policyName)
        {
		}
		
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraColumnNameUsingItem(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlName columnName, Miberia.AnsiSql.AST.SqlKeyword @using, Miberia.AnsiSql.AST.SqlName policyName)
            : base(ref locationInfo, false)
        {
            this.ColumnName = columnName;
            this.Using = @using;
            this.PolicyName = policyName;
		}
		
        /// <summary>
        /// This constructor and the next three set no children. NodeFactory builds error nodes with
        /// the text form and the single-location form, and the single-location form always passes
        /// isError true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraColumnNameUsingItem(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
		}		
		
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraColumnNameUsingItem(Sequence<PlainAtom> text)
            : base(text)
        {
		}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraColumnNameUsingItem(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
		}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraColumnNameUsingItem(PlainAtom node)
            : base(node)
        {
        }
		

        /// <summary>
        /// Builder.TypeId returns the same constant, so a node and its builder report the same
        /// type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.ColumnNameUsingItem;

        /// <summary>
        /// Maps the index to a child: 0 is ColumnName, 1 is Using, 2 is PolicyName. Any other
        /// index, including a negative one, throws. Keep it in step with SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
			switch(index)
            {
				case 0: return slot.Fill(this.ColumnName);
				case 1: return slot.Fill(this.Using);
				case 2: return slot.Fill(this.PolicyName);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
		
        /// <summary>
        /// The factory is created on first access and cached in the static field below. Later reads
        /// return the cached instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraColumnNameUsingItem, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        static NodeFactory factory;			

        /// <summary>
        /// A null argument means "keep the current child", so a child cannot be cleared this way,
        /// and Using is always carried over. The result is a new node from OraEmit, registered with
        /// TrackCopy against this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraColumnNameUsingItem Copy(Miberia.AnsiSql.AST.SqlName columnName = null,    Miberia.AnsiSql.AST.SqlName policyName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
			var result = OraEmit.Instance.CreateColumnNameUsingItem(columnName ?? this.ColumnName, this.Using, policyName ?? this.PolicyName);
            this.TrackCopy(result, trackerTokenSource);
            return result;
		}

        /// <summary>
        /// Builds a new node with every child passed through the replacer, including Using, which
        /// Copy cannot change.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => OraEmit.Instance.CreateColumnNameUsingItem(ctx.Apply(this.ColumnName), ctx.Apply(this.Using), ctx.Apply(this.PolicyName));

        /// <summary>
        /// Supplies error nodes for a location or for raw text, and Builders seeded from an
        /// existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraColumnNameUsingItem, Builder>
        {
            protected override OraColumnNameUsingItem CreateErrorNode(ref LocationInfo location)
                => new OraColumnNameUsingItem(ref location);
			
            protected override OraColumnNameUsingItem CreateErrorNode(Sequence<PlainAtom> text)
                => new OraColumnNameUsingItem(text);
			
            public override Builder CreateBuilder(OraColumnNameUsingItem node)
                => new Builder(node);
        }
	
        /// <summary>
        /// The Export attribute lets composition discover this class as a serializer delegate. Key
        /// identifies the node type it handles.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer<OraColumnNameUsingItem>
        {
			public override long Key => uniqueKey;
			
            /// <summary>
            /// The write order here must match the read order in CreateObject: ColumnName, then
            /// Using, then PolicyName.
            /// </summary>
            protected override void WriteChildren(
                OraColumnNameUsingItem node,
                Zenletia.Common.Serialization.SerializerContext ctx)
            {
				ctx.Write(node.ColumnName);
				ctx.Write(node.Using);
				ctx.Write(node.PolicyName);
			}

            /// <summary>
            /// Uses the unvalidated constructor, so the children read back are stored as they are,
            /// null included.
            /// </summary>
            protected override OraColumnNameUsingItem CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
                => new OraColumnNameUsingItem(
                    ctx.Read<Miberia.AnsiSql.AST.SqlName>(),
                    ctx.Read<Miberia.AnsiSql.AST.SqlKeyword>(),
                    ctx.Read<Miberia.AnsiSql.AST.SqlName>(),
                    0);
				
        }

        public const string NodeName = "ColumnNameUsingItem";

        const long uniqueKey = 639276723778783419L;

        /// <summary>
        /// A mutable counterpart used to assemble or edit a node. It tracks only the two names,
        /// each as a Member that can hold a finished node or a nested builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraColumnNameUsingItem>
        {
            Member<Miberia.AnsiSql.AST.SqlName> columnName;
            Member<Miberia.AnsiSql.AST.SqlName> policyName;

            /// <summary>
            /// When seeded from a node, it copies both names so they read back at once. BuildImpl
            /// then goes through Origin.Copy.
            /// </summary>
            public Builder(OraColumnNameUsingItem origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.columnName.Value= origin.ColumnName;
                    this.policyName.Value= origin.PolicyName;
                }
            }
			
            public override int TypeId => OraConstants.ColumnNameUsingItem;

            public Miberia.AnsiSql.AST.SqlName ColumnName
            {
                get => this.columnName.Value;
				// Assigning null throws ArgumentNullException at once instead of failing later at
				// build time.
				set => this.columnName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(this.ColumnName)} value can't be null."), this);
			}

			/// <summary>
			/// Returns a nested builder for the column name, obtained through GetBuilder from the
			/// given factory and the columnName member.
			/// </summary>
			public TBuilder GetColumnNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: Miberia.AnsiSql.AST.SqlName where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return this.GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.columnName);
			}
			
			/// <summary>
			/// Attaches an existing builder to the column-name member in place of a finished node.
			/// </summary>
			public void SetColumnNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: Miberia.AnsiSql.AST.SqlName
			{
				this.columnName.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// Returns a proxy that reaches the columnName field by reference, so edits made
			/// through it land in this builder.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetColumnNameSlot()
			{
			    return CreateMemberProxy(this, _ => ref _.columnName);
			}
			
			
            /// <summary>
            /// The policy-name property and the three methods after it follow the same pattern as
            /// the column-name ones, applied to the policyName member.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlName PolicyName
            {
                get => this.policyName.Value;
				set => this.policyName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(this.PolicyName)} value can't be null."), this);
			}

			public TBuilder GetPolicyNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: Miberia.AnsiSql.AST.SqlName where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return this.GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.policyName);
			}
			
			public void SetPolicyNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: Miberia.AnsiSql.AST.SqlName
			{
				this.policyName.SetBuilder(builder, this);
			}
			
			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetPolicyNameSlot()
			{
			    return CreateMemberProxy(this, _ => ref _.policyName);
			}
			

            /// <summary>
            /// With an origin, the result is Origin.Copy, which keeps the origin's Using and keeps
            /// any name whose GetValue gives null. Without an origin, OraEmit builds the node from
            /// the two names and the builder's comments; no keyword is passed from here. An
            /// ArgumentNullException from that call is rethrown through GetMissingMemberException.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override OraColumnNameUsingItem BuildImpl()
            {
                if(Origin != null)
                    return Origin.Copy(this.columnName.GetValue(), this.policyName.GetValue(), CopyTrackerToken);

                try
                {
                    return Miberia.Ora.Sql.Ast.OraEmit.Instance.ColumnNameUsingItem(this.columnName.GetValue(), this.policyName.GetValue(), this.Comments);
                }
                catch(System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }	
}
