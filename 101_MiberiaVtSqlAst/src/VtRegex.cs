/*
 * Represents a single regex element: a required event expression followed by an optional operator.
 * Internal constructors validate the event. Protected constructors store members unchecked or
 * build error nodes for NodeFactory. GetSlot exposes the two children for traversal, and the
 * Serializer writes and reads them positionally. The nested Builder edits Event and Operator, then
 * rebuilds through Copy when it has an origin or through VtEmit when it does not.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using static Miberia.Vt.Sql.Ast.VtConstants;

namespace Miberia.Vt.Sql.Ast
{
    /// <summary><code>T-SQL { ... }</code>
    /// <para><code>T-SQL <paramref name="event"/> <paramref name="operator"/>?</code></para>
    /// </summary>
    public class VtRegex : SqlExpr, IVtAst
    {
        /// <summary>
        /// The node name
        /// </summary>
        public const string NodeName = "Regex";

        /// <summary /> 
        public readonly SqlExpr Event;

        /// <summary /> 
        public readonly Option<VtRegexOperator> Operator;
        /// <inheritdoc/>
        protected override Precedence Precedence { get { return Precedence.RelationalAndTypeTesting; } }
        /// <summary />
        [ExcludeFromCodeCoverage]
        internal VtRegex(SqlExpr @event, Option<VtRegexOperator> @operator)
            : this(MemberValidation(@event) ? @event : null, @operator, 0)
        {
        }
        /// <summary>
        /// Throws ArgumentNullException naming Event when it is null and otherwise returns true, so
        /// the internal constructors can run the check in their initializer before any field is
        /// set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr @event)
        {
            string nullMember = null;
            if (@event == null) nullMember = "Event";

            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "VtRegex must not contain null members.");
            return true;
        }
        /// <summary>
        /// Unchecked constructor with no location, also called by Serializer.CreateObject. The int
        /// parameter only tells it apart from the validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806")]
        protected VtRegex(SqlExpr @event, Option<VtRegexOperator> @operator, int __filler)
            : base(0)
        {
            // Reading the static field makes sure its initializer, which takes
            // VtLanguageServices.InitToken, has run before the node is built.
            _ = InitToken;
            this.Event = @event;
            this.Operator = @operator;
        }
        [ExcludeFromCodeCoverage]
        internal VtRegex(SqlExpr @event, Option<VtRegexOperator> @operator, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@event) ? @event : null, @operator)
        {
        }    
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806")]
        protected VtRegex(ref LocationInfo locationInfo, SqlExpr @event, Option<VtRegexOperator> @operator)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Event = @event;
            this.Operator = @operator;
        }
        /// <summary>
        /// Carries only a location and the given error flag, leaving Event and Operator at their
        /// defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806")]
        protected VtRegex(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806")]
        protected internal VtRegex(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Error node with a location only and isError true, which NodeFactory uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtRegex(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary />
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806")]
        protected VtRegex(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Regex; }
        }
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the event and slot 1 the optional operator, which fills the slot itself
            // through Option.Fill. Indices outside 0 and 1 throw, matching SlotCount 2.
            switch (index)
            {
                case 0: return slot.Fill(this.Event);
                case 1: return this.Operator.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public static Factory<VtRegex, Builder> Factory
        {
            // Created on first access and cached, so every later call returns the same
            // NodeFactory.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtRegex, Builder>
        {
            protected override VtRegex CreateErrorNode(ref LocationInfo location)
            {
                return new VtRegex(ref location);
            }
            protected override VtRegex CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtRegex(text);
            }
            public override Builder CreateBuilder(VtRegex node)
            {
                return new Builder(node);
            }
        }
        static readonly Nil InitToken = VtLanguageServices.InitToken;
        static NodeFactory factory;

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806")]
        public new VtRegex Copy(SqlExpr @event = null, RegexOperator? @operator = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null @event keeps the current Event and a null operator keeps the current
            // Operator, so Copy() with no arguments yields a new node with the same members. A
            // supplied RegexOperator is cast to VtRegexOperator.
            VtRegex result = VtEmit.Instance.CreateRegex(@event ?? Event, @operator.HasValue ? (VtRegexOperator)@operator.Value : Operator);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to both children and rebuilds through VtEmit, leaving
            // this node untouched.
            return VtEmit.Instance.CreateRegex(ctx.Apply(Event), ctx.Apply(this.Operator));
        }
        /// <summary />
        private const long uniqueKey = 639276723730675514L;
        #region Serialization
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<VtRegex>
        { 
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Event is written first, then the operator. CreateObject reads them back in this same
            /// order.
            /// </summary>
            protected override void WriteChildren(VtRegex node, SerializerContext ctx)
            {
                ctx.Write(node.Event);
                node.Operator.Serialize(ctx);
            }
            protected override VtRegex CreateObject(SerializerContext ctx)
            {
                // Goes through the unchecked constructor, so deserialization does not run
                // MemberValidation.
                return new VtRegex((SqlExpr)ctx.Read(), Option<VtRegexOperator>.Read(ctx), 0);
            }
        }
        #endregion
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return VtLanguageServices.Instance; } }
        #region Builder
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtRegex>
        {
			/// <summary>
			/// Can hold either a plain value, set through Event, or a child builder, set through
			/// SetEventBuilder. BuildImpl reads it through GetValue.
			/// </summary>
			BaseBuilder.Member<SqlExpr> @event;
			RegexOperator? @operator;

			/// <inheritdoc/>
			public Builder(VtRegex origin = null)
				: base(origin) 
			{
				if(origin != null)
				{
					// Assigns Value directly instead of using the Event setter, so loading the
					// origin skips the null check and the SetValue call.
					this.@event.Value = origin.Event;
					if(origin.Operator.HasValue)
					{
						this.@operator = (RegexOperator)origin.Operator.Value.Kind;
					}
				}
			}
					/// <inheritdoc/>
			public override int TypeId { get { return Regex; } }
			/// <summary />
			public SqlExpr Event 
			{
				get { return this.@event.Value; }
				set 
				{ 
					// Null is rejected at once, and SetValue also receives this builder.
					this.@event.SetValue(value ?? throw new ArgumentNullException("value", "Event value can't be null."), this); 
				}
			}
			/// <summary />
			public TBuilder GetEventBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlExpr
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				// Hands the base GetBuilder a reference to @event, so it can read and update that
				// member in place.
				return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.@event);
			}
			/// <summary />
			public void SetEventBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: SqlExpr
			{
				this.@event.SetBuilder(builder, this);
			}
			/// <summary />
			public MemberProxy<SqlExpr> GetEventSlot()
			{
			    // The static lambda returns a reference to the @event field of whichever builder
			    // it receives, so the proxy reaches the member without capturing this instance.
			    return CreateMemberProxy(this, static builder => ref builder.@event);
			}

			/// <summary />
			public RegexOperator? Operator 
			{
				get { return this.@operator; }
				set 
				{
					this.@operator = value;
					this.SetModified();
				}
			}
					/// <inheritdoc/>
			protected override VtRegex BuildImpl()
			{
				// With an origin, Copy keeps any member passed as null. Without one, VtEmit builds
				// from the resolved event, the operator and the comments, and an
				// ArgumentNullException from that call becomes the builder's missing-member
				// exception.
				if (this.Origin != null) 
				{
						return this.Origin.Copy(this.@event.GetValue(), this.@operator, CopyTrackerToken);
				}
				else 
				{ 
				  	try 
					{ 
						return VtEmit.Instance.Regex(this.@event.GetValue(), this.@operator, this.Comments);
					} 
					catch(ArgumentNullException e) 
					{ 
						throw this.GetMissingMemberException(e); 
					}
				}
			}

		}
        #endregion
    }
}
