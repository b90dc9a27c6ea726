/*
 * Defines the T-SQL syntax-tree node for a SET option written as keyword = value, together with
 * its factory, serializer and builder. All three children are required, and they are exposed
 * through GetSlot in a fixed order: Keyword, Equal, Value. The internal constructors run
 * MemberValidation and then delegate to protected constructors that only assign fields; the
 * serializer and the error paths call the protected or error constructors directly. The Builder
 * edits only Keyword and Value. Building either copies an origin node through Copy or emits a new
 * node through TSqlEmit, and Replace rebuilds the node from children passed through a replacer
 * context.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast 
{
    //############################################################################
    // Class: SetOptionAssign
    //############################################################################

    /// <summary>
    /// ast_class SetOptionAssign : SetOption
    ///  members
    ///      keyword member required Keyword ast_abstract;
    ///      equal : operator ("=") required Equal ast_static;
    ///      value : SqlName required ast_as_is Value;
    ///   end
    /// ast_class_end
    /// </summary>
    public class TSqlSetOptionAssign : TSqlCompound, ISqlSetOption
    {
        #region Members
        /// <summary>
        /// The option keyword.
        /// </summary>
        public readonly TSqlSetOptionAssignKeyword Keyword;

        /// <summary>
        /// The "=" operator.
        /// </summary>
        public readonly SqlOperator Equal;

        /// <summary>
        /// The assigned value.
        /// </summary>
        public readonly SqlName Value;
        #endregion

        #region Constructors
        /// <summary>
        /// Factory method for TSqlSetOptionAssign nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlSetOptionAssign(TSqlSetOptionAssignKeyword keyword, SqlOperator equal, SqlName value)
            : this(MemberValidation(keyword, equal, value) ? keyword : null, equal, value, 0)
        {
        }

        /// <summary>
        /// Names the first null member in slot order and throws for it, otherwise returns true. For
        /// example, if keyword is set and both equal and value are null, the exception names
        /// "Equal". Returning true lets the check sit inside the constructor chaining expression,
        /// so it runs before the field-assigning constructor; the null branch of that expression is
        /// never reached because the check either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TSqlSetOptionAssignKeyword keyword, SqlOperator equal, SqlName value)
        {
            var memberName =
                keyword == null ? "Keyword" :
                equal == null ? "Equal" :
                value == null ? "Value" :
                null;

            if (memberName != null) throw new ArgumentNullException(memberName, "TSqlSetOptionAssign must not contain null members.");

            return true;
        }

        /// <summary>
        /// Constructor for TSqlSetOptionAssign.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetOptionAssign(TSqlSetOptionAssignKeyword keyword, SqlOperator equal, SqlName value, int __filler)
            : base(0)
        {
            // No null checks happen here, so serializer reads and internal callers that use this
            // overload get the fields exactly as passed. The trailing int only separates this
            // overload from the validating one, which has the same three member parameters.
            this.Keyword = keyword;
            this.Equal = equal;
            this.Value = value;
        }
        #endregion

        #region Location Constructors

        /// <summary>
        /// Same validation as the non-location factory constructor, but the node also records
        /// source location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlSetOptionAssign(TSqlSetOptionAssignKeyword keyword, SqlOperator equal, SqlName value, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword, equal, value) ? keyword : null, equal, value)
        {
        }

        /// <summary>
        /// Passes false to the base constructor, marking a regular node rather than an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetOptionAssign(ref LocationInfo locationInfo, TSqlSetOptionAssignKeyword keyword, SqlOperator equal, SqlName value)
            : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
            this.Equal = equal;
            this.Value = value;
        }
    
        /// <summary>
        /// Constructor for error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetOptionAssign(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        #endregion

    
        #region Non-location Constructors
        /// <summary>
        /// Constructor for error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlSetOptionAssign(Sequence<PlainAtom> text) : base(text)
        { 
        }
        #endregion

        #region Node Name

        /// <summary>
        /// A compile-time constant, so it is usable in attributes and switch labels; it carries the
        /// class name without the TSql prefix.
        /// </summary>
        public const string NodeName = "SetOptionAssign";

        #endregion

        #region Abstract Members
        /// <summary>
        /// Gets the AstType
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.SetOptionAssign; } }

        /// <summary>
        /// The index must stay in the range 0 to SlotCount - 1, and the order here must match
        /// SlotCount and the order of the builder and serializer members; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Keyword);
                case 1: return slot.Fill(this.Equal);
                case 2: return slot.Fill(this.Value);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        #endregion

        /// <summary>
        /// Passes true to the base constructor, so the node is flagged as an error node with no
        /// children assigned; NodeFactory uses it for error recovery at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlSetOptionAssign(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { 
        }

        /// <summary>
        /// Constructor for AST nodes that are atoms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetOptionAssign(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Must equal the number of cases GetSlot handles, which is 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Cached factory instance, created on first access of the Factory property.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Gets the constructor class for this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlSetOptionAssign, Builder> Factory
        {
            // Null-coalescing assignment creates the NodeFactory once, and later reads return the
            // cached instance.
            get { return TSqlSetOptionAssign.factory ?? (TSqlSetOptionAssign.factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null argument keeps the current child: Copy(value: v) reuses this.Keyword and
        /// this.Equal with the new value. Equal is always reused because it cannot be passed. The
        /// new node is registered with the copy-tracking source before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlSetOptionAssign Copy(TSqlSetOptionAssignKeyword keyword = null, SqlName value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Goes through the emitter's CreateSetOptionAssign rather than a constructor, so the
            // emitter decides how the node is built.
            var copy = TSqlEmit.Instance.CreateSetOptionAssign(keyword ?? this.Keyword, Equal, value ?? Value);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child is passed through ctx.Apply in slot order, and a new node is built from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateSetOptionAssign(ctx.Apply(Keyword), ctx.Apply(Equal), ctx.Apply(Value));
        }

        /// <summary>
        /// Supplies error nodes through the location and the text constructors, and creates
        /// builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        sealed class NodeFactory : Zenletia.Common.AST.Factory<TSqlSetOptionAssign, Builder>
        {
            /// <summary>
            /// Makes an error node at the given location.
            /// </summary>
            protected override TSqlSetOptionAssign CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlSetOptionAssign(ref location);
            }

            
            /// <summary>
            /// Makes an error node.
            /// </summary>
            protected override TSqlSetOptionAssign CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlSetOptionAssign(text);
            }

            /// <summary>
            /// Create a builder for the given node.
            /// </summary>
            public override TSqlSetOptionAssign.Builder CreateBuilder(TSqlSetOptionAssign node)
            {
                return new TSqlSetOptionAssign.Builder(node);
            }
        }

        /// <summary>
        /// Serializer class
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlSetOptionAssign>
        {
            /// <summary>
            /// Reports this node type's fixed serialization key.
            /// </summary>
            public override long Key { get { return TSqlSetOptionAssign.uniqueKey; } }

            /// <summary>
            /// Serializes the specific contents of the node that are not an Ast
            /// </summary>
            /// <param name="node">The node.</param>
            /// <param name="ctx">The ctx.</param>
            protected override void WriteChildren(TSqlSetOptionAssign node, SerializerContext ctx)
            {
                // The write order Keyword, Equal, Value must match the read order in CreateObject,
                // because reads are positional.
                ctx.Write(node.Keyword);
                ctx.Write(node.Equal);
                ctx.Write(node.Value);
            }

            /// <summary>
            /// Pretty much deserializes the node and creates an instance of it.
            /// </summary>
            /// <param name="ctx">The ctx.</param>
            /// <returns></returns>
            protected override TSqlSetOptionAssign CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating protected constructor, so values read from the stream
                // are not checked for null; each cast must match the type written at the same
                // position.
                return new TSqlSetOptionAssign(
                    (TSqlSetOptionAssignKeyword)ctx.Read(),
                    (SqlOperator)ctx.Read(),
                    (SqlName)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Returned as the serializer's Key; it is a fixed constant for this node type.
        /// </summary>
        private const long uniqueKey = 639276723842011055L;

        /// <summary>
        /// Recursive builder for TSqlSetOptionAssign.
        ///  members
        ///      keyword member required Keyword ast_abstract;
        ///      equal : operator ("=") required Equal ast_static;
        ///      value : SqlName required ast_as_is Value;
        ///   end
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public class Builder : CompoundBuilder<TSqlSetOptionAssign>
        {
            /// <summary>
            /// Held as a plain field, because the keyword cannot be edited through a child builder,
            /// unlike value.
            /// </summary>
            TSqlSetOptionAssignKeyword keyword;
            /// <summary>
            /// Can hold either a finished SqlName or a child builder for one, and the build reads
            /// it through GetValue. Equal has no field because the builder never changes it.
            /// </summary>
            BaseBuilder.Member<SqlName> value;
            
            public Builder(TSqlSetOptionAssign origin = null) : base(origin)
            {
                // Without an origin both fields start empty, and BuildImpl relies on the emitter
                // to reject a missing member.
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                    this.value.Value = origin.Value;
                }
            }

            public override int TypeId { get { return TSqlConstants.SetOptionAssign; } }

            /// <summary>
            /// Node getter and setter for Keyword.
            /// </summary>
            public TSqlSetOptionAssignKeyword Keyword
            {
                get { return this.keyword; }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, a null
                    // keyword reaches Copy as null, and Copy keeps the origin's Keyword.
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    this.keyword = value; 
                    // Marks the builder as modified after the change.
                    this.SetModified();
                }
            }
            
            /// <summary>
            /// Node getter and setter for Value.
            /// </summary>
            public SqlName Value
            {
                get { return this.value.Value; }
                set
                {
                    // Unlike Keyword, null is rejected even when an origin exists, because the
                    // throw expression runs before SetValue.
                    this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
                }
            }
            
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : SqlName 
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder for the value slot, created through the given factory
                // and stored in the field by reference.
                return base.GetBuilder(factory, ref this.value);
            }
            
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName 
            {
                this.value.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The ref-returning lambda lets the proxy read and write this builder's own value
            /// field in place.
            /// </summary>
            public MemberProxy<SqlName> GetValueSlot() { return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.value); }
                        

            /// <summary>
            /// With an origin, the result is a Copy, so the unchanged Equal and any unset children
            /// come from the origin. Without one, the emitter builds the node, and Equal is not
            /// passed.
            /// </summary>
            protected override TSqlSetOptionAssign BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.keyword, this.value.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    return TSqlEmit.Instance.SetOptionAssign(this.keyword, this.value.GetValue(), this.Comments);
                }
                catch (ArgumentNullException npe)
                {
                    // Converts the emitter's ArgumentNullException into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(npe);
                }
            }
            
        }
    }
}
