/*
 * Defines two immutable SQL syntax-tree nodes for EXECUTE bodies: one holds a single descriptor as
 * an execute option, the other holds an expression plus a sequence of execute options. Each node
 * has validating constructors that reject null members and then chain to protected constructors
 * that store them, plus location, text and atom constructors that leave members unset for error
 * nodes built by the nested factory. Children are exposed by slot index and rebuilt through
 * SqlEmit in Copy and Replace. An exported serializer writes and reads children in a fixed order,
 * and a mutable Builder collects member values and nested builders until BuildImpl produces a new
 * node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Execute-body option whose only child is a descriptor.
    /// </summary>
    public class SqlExecuteBodyDescriptor : SqlExecuteBodyOption
    {
        /// <summary>
        /// The validating constructors never store null here, but the error-node constructors leave
        /// it unset and the protected filler constructor stores whatever the serializer reads.
        /// </summary>
        public readonly SqlDescriptor Descriptor;
        public const string NodeName = "ExecuteBodyDescriptor";
        /// <summary>
        /// Created on first access of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the nested Serializer's Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723485683388L;

        /// <summary>
        /// Validation runs inside the constructor-initializer argument, so the null check happens
        /// before any base constructor runs; MemberValidation throws instead of returning false, so
        /// the null branch of the conditional is never reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlExecuteBodyDescriptor(SqlDescriptor descriptor)
            : this((MemberValidation(descriptor) ? descriptor : null), 0)
        {
        }

        /// <summary>
        /// Picks the name of the first null member and throws ArgumentNullException with it;
        /// returns true otherwise so that it can sit inside a constructor-initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlDescriptor descriptor)
        {
            var faultingMemberName =
                descriptor == null ? "Descriptor" :
                 null;
            if (faultingMemberName != null)
            {
                throw new ArgumentNullException(faultingMemberName,
                    $"SqlExecuteBodyDescriptor must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the descriptor without validation; the unused filler argument keeps this
        /// signature distinct from the internal validating one, and the serializer's CreateObject
        /// calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlExecuteBodyDescriptor(SqlDescriptor descriptor, int __filler)
            : base(0)
        {
            this.Descriptor = descriptor;
        }

        /// <summary>
        /// Location-aware counterpart of the validating constructor: it checks the member and then
        /// records the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlExecuteBodyDescriptor(SqlDescriptor descriptor, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(descriptor) ? descriptor : null))
        {
        }

        /// <summary>
        /// Passes false as isError to the base, so nodes built here are normal nodes at the given
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlExecuteBodyDescriptor(ref LocationInfo locationInfo, SqlDescriptor descriptor)
            : base(ref locationInfo, false)
        {
            this.Descriptor = descriptor;
        }

        [ExcludeFromCodeCoverage]
        protected SqlExecuteBodyDescriptor(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }


        /// <summary>
        /// Error node made from raw text; Descriptor stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlExecuteBodyDescriptor(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, flagged with isError true; Descriptor stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlExecuteBodyDescriptor(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Node built from a single plain atom; Descriptor is not set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlExecuteBodyDescriptor(PlainAtom node)
            : base(node)
        {
        }


        /// <summary>
        /// The Builder's TypeId reports the same constant, tying built nodes to this kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.ExecuteBodyDescriptor;
            }
        }

        /// <summary>
        /// Index 0 is the only valid slot, which matches SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Descriptor);
            else throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// The NodeFactory instance is created lazily on first use.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlExecuteBodyDescriptor, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Unlike SqlExecuteBodyExpr.Copy, these arguments are forwarded to Descriptor.Copy, so
        /// they change the nested descriptor and the result wraps that new descriptor; the result
        /// and token source then go to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlExecuteBodyDescriptor Copy(SqlDescriptorKeyword descKey = null, bool? sql = null, SqlStatementName descriptorName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = SqlEmit.Instance.CreateExecuteBodyDescriptor(Descriptor.Copy(descKey, sql, descriptorName, trackerTokenSource));
            TrackCopy(res, trackerTokenSource);

            return res;
        }
        /// <summary>
        /// Lets the replacer context substitute the descriptor child and wraps the outcome in a new
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateExecuteBodyDescriptor(ctx.Apply(this.Descriptor));
        }


        /// <summary>
        /// Supplies error nodes through the location and text constructors, and builders seeded
        /// from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlExecuteBodyDescriptor, Builder>
        {
            protected override SqlExecuteBodyDescriptor CreateErrorNode(ref LocationInfo location)
	        {
		        return new SqlExecuteBodyDescriptor(ref location);
	        }
            protected override SqlExecuteBodyDescriptor CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlExecuteBodyDescriptor(text);
            }
            public override Builder CreateBuilder(SqlExecuteBodyDescriptor node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as ISerializerDelegate so that composition can pick it up; it writes the
        /// descriptor child only.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlExecuteBodyDescriptor>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlExecuteBodyDescriptor node, SerializerContext ctx)
            {
                ctx.Write(node.Descriptor);
            }

            /// <summary>
            /// Reads the single child back in the order WriteChildren wrote it and casts it to
            /// SqlDescriptor, which fails if the stored node has another type.
            /// </summary>
            protected override SqlExecuteBodyDescriptor CreateObject(SerializerContext ctx)
            {
                return new SqlExecuteBodyDescriptor((SqlDescriptor)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Mutable counterpart of the node; BuildImpl always makes a fresh node through SqlEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlExecuteBodyDescriptor>
        {

            /// <summary>
            /// When seeded from an existing node, the member starts with that node's descriptor.
            /// </summary>
            public Builder(SqlExecuteBodyDescriptor origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.descriptor.Value = origin.Descriptor;
                }
            }

            public override int TypeId { get { return SqlConstants.ExecuteBodyDescriptor; } }



				/// <summary>
				/// Holds either a finished descriptor value or a nested builder, which GetValue
				/// resolves at build time.
				/// </summary>
				Member<SqlDescriptor> descriptor = new Member<SqlDescriptor>();
				public SqlDescriptor Descriptor
				{
					get
					{
						return descriptor.Value;
					}
					set
					{
						// Null is rejected here with an ArgumentNullException naming Descriptor,
						// so a missing member can only come from never setting it.
						descriptor.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Descriptor)} value can't be null."), this);
					}
				}
				/// <summary>
				/// The member is passed by ref so that GetBuilder can put the nested builder into
				/// the field itself.
				/// </summary>
				public TBuilder GetDescriptorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDescriptor where TBuilder : BaseBuilder, IAstBuilder<TNode>
				{
					return BaseBuilder.GetBuilder(factory, ref this.descriptor, this);
				}

				/// <summary>
				/// Uses SqlDescriptor's own factory to get a builder for the descriptor member.
				/// </summary>
				public SqlDescriptor.Builder GetDescriptorBuilder()
				{
					return this.GetDescriptorBuilder<SqlDescriptor, SqlDescriptor.Builder>(SqlDescriptor.Factory);
				}

				/// <summary>
				/// Installs an external builder as the descriptor member's source.
				/// </summary>
				public void SetDescriptorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDescriptor
				{
					this.descriptor.SetBuilder(builder, this);
				}

				/// <summary>
				/// The ref-returning lambda lets the proxy read and write this builder's descriptor
				/// field directly.
				/// </summary>
				public MemberProxy<SqlDescriptor> GetDescriptorSlot()
				{
					return CreateMemberProxy(this, (member) => ref member.descriptor);
				}


            /// <summary>
            /// An ArgumentNullException from building, such as an unset descriptor, is turned into
            /// the builder's missing-member exception.
            /// </summary>
            protected override SqlExecuteBodyDescriptor BuildImpl()
            {
                    try
                    {
                        return SqlEmit.Instance.ExecuteBodyDescriptor(descriptor.GetValue()); 
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
            }
        }
    }

    /// <summary>
    /// Execute body made of an expression plus the execute options held by the SqlExecuteBody base;
    /// it also serves as a named, referenced and dynamic-SQL element.
    /// </summary>
    public class SqlExecuteBodyExpr : SqlExecuteBody, ISqlReferencedElement, ISqlNamedElement, ISqlDynamicSqlPart
    {
        public readonly SqlExpr Expr;
        public const string NodeName = "ExecuteBodyExpr";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723485685359L;

        /// <summary>
        /// Lineage does not descend into children when the expression is itself a name.
        /// </summary>
        public bool SkipChildrenOnLineage { get { return Expr is ISqlName; } }

        /// <summary>
        /// The expression itself is the dynamic SQL text source.
        /// </summary>
        ISqlDynamicSqlExpr ISqlDynamicSqlPart.GetDynamicSqlExpression()
        {
            return Expr;
        }

        /// <summary>
        /// This node never supplies parameter bindings and always returns an empty array.
        /// </summary>
        System.Collections.Generic.IEnumerable<DynamicSqlParameterBinding> ISqlDynamicSqlPart.GetParameterBindings()
        {
            return System.Array.Empty<DynamicSqlParameterBinding>();
        }

        /// <summary>
        /// Returns null when the expression is not a name.
        /// </summary>
        public ISqlName GetName()
        {
            return Expr as ISqlName;
        }
        /// <summary>
        /// Both members are checked before the chained constructor stores them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlExecuteBodyExpr(SqlExpr expr, Sequence<SqlExecuteBodyOption> executeOptions)
            : this((MemberValidation(expr, executeOptions) ? expr : null), executeOptions, 0)
        {
        }

        /// <summary>
        /// Expr is checked first, so when both members are null the exception names Expr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr expr, Sequence<SqlExecuteBodyOption> executeOptions)
        {
            var faultingMemberName =
                expr == null ? "Expr" :
                executeOptions == null ? "ExecuteOptions" :
                 null;
            if (faultingMemberName != null)
            {
                throw new ArgumentNullException(faultingMemberName,
                    $"SqlExecuteBodyExpr must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated path used by the serializer; options go to the base and the expression is
        /// stored here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlExecuteBodyExpr(SqlExpr expr, Sequence<SqlExecuteBodyOption> executeOptions, int __filler)
            : base(executeOptions, 0)
        {
            this.Expr = expr;
        }

        /// <summary>
        /// Location-aware validating constructor, chaining to the constructor that records the
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlExecuteBodyExpr(SqlExpr expr, Sequence<SqlExecuteBodyOption> executeOptions, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(expr, executeOptions) ? expr : null), executeOptions)
        {
        }

        /// <summary>
        /// The base receives the location and options; the expression is stored here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlExecuteBodyExpr(ref LocationInfo locationInfo, SqlExpr expr, Sequence<SqlExecuteBodyOption> executeOptions)
            : base(ref locationInfo, executeOptions)
        {
            this.Expr = expr;
        }

        /// <summary>
        /// Nodes built here carry no expression or options.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlExecuteBodyExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }


        /// <summary>
        /// Error node made from raw text, with no members set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlExecuteBodyExpr(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, flagged with isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlExecuteBodyExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Node built from a single plain atom, with no expression set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlExecuteBodyExpr(PlainAtom node)
            : base(node)
        {
        }


        /// <summary>
        /// Matches the Builder's TypeId constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.ExecuteBodyExpr;
            }
        }

        /// <summary>
        /// Slot 0 is the expression and slot 1 is the whole options sequence, filled by the
        /// sequence itself; every other index throws, which matches SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Expr);
            if (index == 1)
                return ExecuteOptions.Fill(ref slot);
            else throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Lazily creates and caches the NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlExecuteBodyExpr, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Passing null for the expression keeps the current Expr, so only the options are
        /// replaced.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlExecuteBody CopyExecuteBody(Sequence<SqlExecuteBodyOption> executeOptions, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(null, executeOptions, trackerTokenSource);
        }

        /// <summary>
        /// Null arguments mean keep the current value, so Copy cannot clear a member; for example
        /// Copy(executeOptions: opts) keeps Expr and swaps the options.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlExecuteBodyExpr Copy(SqlExpr expr = null, Sequence<SqlExecuteBodyOption> executeOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = SqlEmit.Instance.CreateExecuteBodyExpr(
					expr ?? this.Expr, 
					executeOptions ?? this.ExecuteOptions);
            TrackCopy(res, trackerTokenSource);

            return res;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to both children before rebuilding.
            return SqlEmit.Instance.CreateExecuteBodyExpr(ctx.Apply(this.Expr), ctx.Apply(this.ExecuteOptions));
        }


        /// <summary>
        /// Error nodes come from the location and text constructors, and builders from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlExecuteBodyExpr, Builder>
        {
            protected override SqlExecuteBodyExpr CreateErrorNode(ref LocationInfo location)
	        {
		        return new SqlExecuteBodyExpr(ref location);
	        }
            protected override SqlExecuteBodyExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlExecuteBodyExpr(text);
            }
            public override Builder CreateBuilder(SqlExecuteBodyExpr node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlExecuteBodyExpr>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The expression is written before the options; CreateObject must read them in the
            /// same order.
            /// </summary>
            protected override void WriteChildren(SqlExecuteBodyExpr node, SerializerContext ctx)
            {
                ctx.Write(node.Expr);
                node.ExecuteOptions.Serialize(ctx);
            }

            /// <summary>
            /// Reads the expression, then the options sequence, and uses the unvalidated
            /// constructor.
            /// </summary>
            protected override SqlExecuteBodyExpr CreateObject(SerializerContext ctx)
            {
                return new SqlExecuteBodyExpr((SqlExpr)ctx.Read(),
					Sequence<SqlExecuteBodyOption>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// Keeps the options either as a plain sequence or as a lazily created sequence builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlExecuteBodyExpr>
        {
            /// <summary>
            /// Used at build time only when no sequence builder has been created.
            /// </summary>
            private Sequence<SqlExecuteBodyOption> executeOptions;
            private SequenceBuilder<SqlExecuteBodyOption> executeOptionsBuilder = null;

            /// <summary>
            /// Seeds the expression and options from the origin node, which BuildImpl later copies.
            /// </summary>
            public Builder(SqlExecuteBodyExpr origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.expr.Value = origin.Expr;
                    this.executeOptions = origin.ExecuteOptions;
                }
            }

            public override int TypeId { get { return SqlConstants.ExecuteBodyExpr; } }



				/// <summary>
				/// Holds either a finished expression or a nested builder, resolved by GetValue.
				/// </summary>
				Member<SqlExpr> expr = new Member<SqlExpr>();
				public SqlExpr Expr
				{
					get
					{
						return expr.Value;
					}
					set
					{
						// A null assignment throws at once instead of at build time.
						expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Expr)} value can't be null."), this);
					}
				}
				public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
				{
					return BaseBuilder.GetBuilder(factory, ref this.expr, this);
				}



				public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
				{
					this.expr.SetBuilder(builder, this);
				}

				/// <summary>
				/// The proxy reaches this builder's own expr field through the ref-returning
				/// lambda.
				/// </summary>
				public MemberProxy<SqlExpr> GetExprSlot()
				{
					return CreateMemberProxy(this, (member) => ref member.expr);
				}

            /// <summary>
            /// Created from the current sequence on first access; after that, options edits go
            /// through this builder.
            /// </summary>
            public SequenceBuilder<SqlExecuteBodyOption> ExecuteOptionsBuilder { 
                    get{
                        return this.executeOptionsBuilder ??
                         (this.executeOptionsBuilder = this.CreateSequenceBuilder(executeOptions));
                    } 
                }

				public Sequence<SqlExecuteBodyOption> ExecuteOptions
				{
					get
					{
						return this.executeOptions;
					}
					// Assigning a sequence drops any sequence builder so that the assigned value
					// wins in BuildImpl, and marks the builder as modified.
					set
					{
						this.executeOptions = value;
						base.SetModified();
						this.executeOptionsBuilder = null;
					}
				}

            /// <summary>
            /// With an origin, the node is rebuilt through Origin.Copy with the builder's tracker
            /// token, so copy tracking is kept; without one, SqlEmit creates it, and a
            /// null-argument failure becomes the missing-member exception. In both cases, options
            /// come from the sequence builder if it exists.
            /// </summary>
            protected override SqlExecuteBodyExpr BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(expr.GetValue(),  this.executeOptionsBuilder?.Build() ?? this.executeOptions, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.ExecuteBodyExpr(
									expr.GetValue(),  this.executeOptionsBuilder?.Build() ?? this.executeOptions); 
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }

}
