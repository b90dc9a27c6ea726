/*
 * Models a Spark SQL SET OWNER TO clause as a syntax node that adds a readonly Set keyword in
 * front of the Owner, To and new owner name members, which it hands to its SqlOwnerTo base. Nodes
 * come from four paths: validating constructors that reject any null member, error constructors
 * that keep only a location, raw text or an atom, the Serializer, which writes and reads the four
 * children in one fixed order, and the Builder. The Builder's only editable member is the new
 * owner name. It builds either by copying its origin through Copy or by asking SparkEmit for a
 * fresh node. Replace rebuilds the node from transformed children, and GetSlot exposes the
 * children in the same order the Serializer uses.
 */
#pragma warning disable system
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using System;
using Zenletia.Common.Tools;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    [SuppressMessage("StyleCop.CSharp portability", "SA1403:FileMayOnlyContainASingleNamespace", Justification = "At AST generation, generated files with type declaration termina with a partial namespace")]
    [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "To ensure the __filler has no conflict and the copy constructor don't have any side effects")]
    public class SparkSetOwnerTo : SqlOwnerTo
    {
        /// <summary>
        /// Set is the only child field declared in this class, since Owner, To and NewOwnerName go
        /// to the base constructor. It sits at slot index 0 and is written first by the Serializer.
        /// </summary>
        [FirstAttribute]
        public readonly SqlKeyword Set;

        public const string NodeName = "SetOwnerTo";
        /// <summary>
        /// Assigned once by the static constructor and read into a discarded local by every
        /// constructor that does not chain to another constructor of this class.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Filled on the first read of the Factory property and returned from then on.
        /// </summary>
        private static Factory1109 factory;

#pragma warning disable SA1310 // Field names should not contain underscore
        /// <summary>
        /// Returned as the Serializer's Key, so serialized data of this node type is tied to this
        /// constant.
        /// </summary>
        private const long uniqueKey = 638352107433610102L;
#pragma warning restore SA1310 // Field names should not contain underscore

        #region Constructors and Factories

        [ExcludeFromCodeCoverage]
        internal SparkSetOwnerTo(
            SqlKeyword @set, 
            SqlKeyword owner, 
            SqlKeyword to, 
            SqlName newOwnerName)
            : this(MemberValidation(@set, owner, to, newOwnerName) ? @set : null, owner, to, newOwnerName, 0)
        {			
        }

        /// <summary>
        /// Members are checked in declaration order, and only the first null one is reported. For
        /// example, with owner and to both null the exception names "Owner", not "To". The method
        /// never returns false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword @set, 
            SqlKeyword owner, 
            SqlKeyword to, 
            SqlName newOwnerName)
        {
            var memberName =
                (@set == null) ? "Set" :
                (owner == null) ? "Owner" :
                (to == null) ? "To" :
                (newOwnerName == null) ? "NewOwnerName" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "SparkSetOwnerTo must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Does no null checks. It is reached from the validating constructor and directly from
        /// Serializer.CreateObject. The int parameter only gives this overload a signature distinct
        /// from the four-argument one, and its value is ignored, with 0 sent to the base instead.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkSetOwnerTo(
            SqlKeyword @set, 
            SqlKeyword owner, 
            SqlKeyword to, 
            SqlName newOwnerName, 
            int __filler)
            : 
            base(
                owner, 
                to, 
                newOwnerName, 
                0)
        {
            var __dummy = InitToken; // ensure static initialization does not result in access errors
            Set = @set;
        }

        /// <summary>
        /// Runs the same validation as the plain constructor but keeps a source location by
        /// chaining to the location-aware protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkSetOwnerTo(
            SqlKeyword @set, 
            SqlKeyword owner, 
            SqlKeyword to, 
            SqlName newOwnerName, 
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@set, owner, to, newOwnerName) ? @set : null, owner, to, newOwnerName)
        {
        }

        /// <summary>
        /// Unvalidated counterpart of the constructor above, used once validation has passed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkSetOwnerTo(
            ref LocationInfo locationInfo, 
            SqlKeyword @set, 
            SqlKeyword owner, 
            SqlKeyword to, 
            SqlName newOwnerName)
            : base(ref locationInfo, owner, to, newOwnerName)
        {
            var __dummy = InitToken; // ensure static initialization does not result in access errors
            Set = @set;
		}

        /// <summary>
        /// Set is never assigned here, so it stays null on nodes made this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkSetOwnerTo(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var __dummy = InitToken; // ensure static initialization does not result in access errors
        }

        /// <summary>
        /// Used by Factory1109 to build an error node from raw atom text, and leaves Set null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkSetOwnerTo(Sequence<PlainAtom> text)
            : base(text)
        {
            var __dummy = InitToken; // ensure static initialization does not result in access errors
        }

        /// <summary>
        /// Always passes isError true to the base. Factory1109 uses it for location-based error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkSetOwnerTo(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            var __dummy = InitToken; // ensure static initialization does not result in access errors
        }

        /// <summary>
        /// Wraps a single atom node, and Set is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkSetOwnerTo(PlainAtom node)
            : base(node)
        {
            var __dummy = InitToken; // ensure static initialization does not result in access errors
        }

        #endregion     
        #region Accessors

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Builder.TypeId returns the same constant, so a builder and the node it produces
            // report the same kind.
            get { return SparkConstants.SetOwnerTo; }
        }

        /// <summary>
        /// The index order Set, Owner, To, NewOwnerName matches SlotCount of 4 and the Serializer's
        /// write order. Any index outside 0 to 3, negatives included, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Set);
                case 1: return slot.Fill(Owner);
                case 2: return slot.Fill(To);
                case 3: return slot.Fill(NewOwnerName);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        /// <summary>
        /// Created on first access and cached in the static field. It hands out error nodes and
        /// Builders for this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SparkSetOwnerTo, Builder> Factory { get { return factory ?? (factory = new Factory1109()); } }


        #endregion
        #region Visitors

        #endregion
		#region Methods

        /// <summary>
        /// Copies this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkSetOwnerTo Copy(
            SqlName newOwnerName = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the new owner name can be replaced. A null argument keeps the current name, so
            // Copy cannot clear it, and Set, Owner and To are reused as they are.
            var result = SparkEmit.Instance.CreateSetOwnerTo(
                this.Set,
                this.Owner,
                this.To,
                newOwnerName ?? this.NewOwnerName);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, Set included, goes through ctx.Apply. The new node is made by SparkEmit
            // rather than by this class's constructors.
            return SparkEmit.Instance.CreateSetOwnerTo(
                ctx.Apply(Set),
                ctx.Apply(Owner),
                ctx.Apply(To),
                ctx.Apply(NewOwnerName));
        }

        #endregion
        #region LanguageServices

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return SparkLanguageServices.Instance; }
        }

        #endregion

        /// <summary>
        /// Runs before the type is first used and copies the shared language-services token into
        /// InitToken.
        /// </summary>
        static SparkSetOwnerTo()
        {
            InitToken = SparkLanguageServices.InitToken;
        }

        #region Factory Class

        /// <summary>
        /// Both CreateErrorNode overloads go to the error constructors, while CreateBuilder wraps
        /// an existing node as the Builder's origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory1109 : 
            Factory<SparkSetOwnerTo, Builder>
        {
            protected override SparkSetOwnerTo CreateErrorNode(ref LocationInfo location)
            {
                return new SparkSetOwnerTo(ref location);
            }

            protected override SparkSetOwnerTo CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkSetOwnerTo(text);
            }

            public override Builder CreateBuilder(SparkSetOwnerTo node)
            {
                return new Builder(node);
            }
        }

        #endregion
        #region Serializer Class

        /// <summary>
        /// Exported as ISerializerDelegate so a MEF composition container can pick it up alongside
        /// the other node serializers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : 
            CompoundSerializer<SparkSetOwnerTo>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// This write order must mirror the read order in CreateObject. If one changes without
            /// the other, a read would hit the wrong cast or put keywords in the wrong slots.
            /// </summary>
            protected override void WriteChildren(SparkSetOwnerTo node, SerializerContext ctx)
            {
                ctx.Write(node.Set);
                ctx.Write(node.Owner);
                ctx.Write(node.To);
                ctx.Write(node.NewOwnerName);
            }

            protected override SparkSetOwnerTo CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the four reads follow the write order.
                // The filler constructor is used, so deserialized children are not null-checked.
                return new SparkSetOwnerTo(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    0);
            }
        }

        #endregion
        #region Builder Class

        /// <summary>
        /// Only the new owner name has a member slot. Set, Owner and To come either from the origin
        /// or from within SparkEmit.SetOwnerTo.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : 
            CompoundBuilder<SparkSetOwnerTo>
        {
            [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1642:ConstructorSummaryDocumentationMustBeginWithStandardText", Justification = "This comment is standard for Builder constructor")]
            public Builder(SparkSetOwnerTo origin = null)
                : base(origin)
            {                
                // Seeds the member from the origin, so a builder opened on an existing node starts
                // from its current name. Without an origin the member stays unset until assigned.
                if (origin != null)
                {
                    this.newOwnerName.Value = origin.NewOwnerName;
                }
            }

            public override int TypeId { get { return SparkConstants.SetOwnerTo; } }
                        
			#region Members

            private Member<SqlName> newOwnerName;
            public SqlName NewOwnerName
            {
                get { return this.newOwnerName.Value; }
                // Null is rejected at assignment. To supply the value from another builder, use
                // SetNewOwnerNameBuilder instead.
                set { this.newOwnerName.SetValue(value ?? throw new ArgumentNullException("value", "NewOwnerName value can't be null."), this); }
            }

            /// <summary>
            /// This method allows to set a Builder that will provide an AST Node for NewOwnerName
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1611:ElementParametersMustBeDocumented", Justification = "The builders parameters have equals declarations and description.")]
            public TBuilder GetNewOwnerNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
             {
                // The member is passed by ref so GetBuilder can update the field itself.
                return this.GetBuilder(factory, ref this.newOwnerName);
             }

            /// <summary>
            /// This method allows to set a Builder that will provide an AST Node for NewOwnerName
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1611:ElementParametersMustBeDocumented", Justification = "The builders parameters have equals declarations and description.")]
            public void SetNewOwnerNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.newOwnerName.SetBuilder(builder, this);
            }

            /// <summary>
            /// This method returns a proxy to ease DOM navigation
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1615:ElementReturnValueMustBeDocumented", Justification = "The return types are self descriptive")]
            public MemberProxy<SqlName> GetNewOwnerNameSlot() 
            {
                // The lambda returns the field by reference, which lets the proxy read and write
                // this builder's member after this call returns.
                return CreateMemberProxy(this,
                    (Builder t) => ref t.newOwnerName);
            }
            #endregion	
			#region Methods

            /// <summary>
            /// This method verifies if the node can be built and contains all the required Members
            /// <summary>
            protected override SparkSetOwnerTo BuildImpl()
            {
                // With an origin, building is a copy: the origin's Set, Owner and To are kept, and
                // only the name comes from the builder. A null value here leaves the origin's name
                // in place because of Copy's null-coalescing.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        newOwnerName: this.newOwnerName.GetValue(),
                        trackerTokenSource: CopyTrackerToken);
                }

                // Without an origin, only the name and the collected comments are passed to
                // SparkEmit. An ArgumentNullException raised there is rethrown as the base class's
                // missing-member exception.
                try
                {
                    return SparkEmit.Instance.SetOwnerTo(
                        this.newOwnerName.GetValue(),
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

            #endregion	
        }

        #endregion
    }
}
