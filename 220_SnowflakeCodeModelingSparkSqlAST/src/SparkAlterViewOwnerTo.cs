/*
 * Represents an ALTER VIEW ... OWNER TO clause as an immutable syntax-tree node holding one child,
 * an SqlOwnerTo. The public constructors check that the child is non-null and then chain to
 * protected constructors that store it. The error and parse-error constructors build placeholder
 * nodes that have no child. Generic tree code reaches the child through a single slot, Copy and
 * Replace rebuild the node through SparkEmit, and a MEF-exported serializer stores only the child.
 * A nested Builder holds a mutable owner value and turns it into a node on Build.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    /// <summary>
    /// Implementing ISqlAlterViewOption lets this node appear wherever an alter-view option is
    /// accepted.
    /// </summary>
    [Category("DDL Content"), GrammarElement("ALTER VIEW OWNER TO")]
    public class SparkAlterViewOwnerTo: SparkCompound, ISqlAlterViewOption
    {
        /// <summary>
        /// The only child. The validating constructors reject null, but the error and parse-error
        /// constructors that take no child leave it null.
        /// </summary>
        public readonly SqlOwnerTo OwnerTo;
        
        public const string NodeName="AlterViewOwnerTo";

        private static readonly Zenletia.Common.Nil InitToken;
        #region Factory
        /// <summary>
        /// Created on the first read of Factory and reused on every later read.
        /// </summary>
        private static Factory1114 factory;

        [ExcludeFromCodeCoverage]
        public static new Factory<SparkAlterViewOwnerTo, Builder> Factory
        {
            get { return factory ?? (factory = new Factory1114()); }
        }
        #endregion

        #region Constructors
        #region Regular created nodes constructor

        /// <summary>
        /// MemberValidation runs while the arguments of the chained call are evaluated, so a null
        /// owner throws before any constructor body runs. Because it either returns true or throws,
        /// the conditional always passes ownerTo through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkAlterViewOwnerTo(SqlOwnerTo ownerTo)
            : this(MemberValidation(ownerTo) ? ownerTo : null, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException with the parameter name "OwnerTo" when the child is
        /// missing, and otherwise returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlOwnerTo ownerTo)
        {
            string nullMemberName = ownerTo==null?"OwnerTo":null;
            if (nullMemberName != null) throw new ArgumentNullException(nullMemberName, "SparkAlterViewOwnerTo must not contain null members.");
            return true;
        }
        
        static SparkAlterViewOwnerTo()
        {
            InitToken = SparkLanguageServices.InitToken;
        }
        
        /// <summary>
        /// The body never uses the int parameter; it only keeps this signature apart from the
        /// validating one. The serializer calls this constructor directly, so a deserialized child
        /// is stored without the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkAlterViewOwnerTo(SqlOwnerTo ownerTo, int __filler)
            : base(0)
        {
            this.OwnerTo=ownerTo;
        }

        #endregion
        #region Error node constructors
        
        /// <summary>
        /// Runs the same null check as the regular constructor, but also passes the location to the
        /// base with isError set to false, so the node is a located non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkAlterViewOwnerTo(SqlOwnerTo ownerTo, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(ownerTo) ? ownerTo : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkAlterViewOwnerTo(ref LocationInfo locationInfo, SqlOwnerTo ownerTo)
            : base(ref locationInfo, false)
        {
            this.OwnerTo=ownerTo;
        }
        
        /// <summary>
        /// Stores no child, so OwnerTo stays null, and the caller's isError flag is passed on
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkAlterViewOwnerTo(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        #endregion
        #region Parse error node constructors

        /// <summary>
        /// Hands the atom sequence to the base and leaves OwnerTo null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkAlterViewOwnerTo(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkAlterViewOwnerTo(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkAlterViewOwnerTo(PlainAtom node):base(node)
        {
        }

        #endregion
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SparkConstants.AlterViewOwnerTo; }
        }

        /// <summary>
        /// Slot 0 is the only valid index, which matches the SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(OwnerTo);
                
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return SparkLanguageServices.Instance; }
        }

        #region Factory node creation
        
        /// <summary>
        /// Both CreateErrorNode overloads map onto the parse-error constructors, and CreateBuilder
        /// seeds a Builder from the given node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory1114  : Factory<SparkAlterViewOwnerTo, Builder>{
            protected override SparkAlterViewOwnerTo CreateErrorNode(ref LocationInfo location)
            {
                return new SparkAlterViewOwnerTo(ref location);
            }

            protected override SparkAlterViewOwnerTo CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkAlterViewOwnerTo(text);
            }

            public override Builder CreateBuilder(SparkAlterViewOwnerTo node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Copy
        /// <summary>
        /// Creates a new SparkAlterViewOwnerTo node by replacing the OwnerTo property with the value provided as an
        /// argument, copying the node location and replacement tracking information.
        /// </summary>
        /// <param name="newOwnerName">SqlName value to assign to OwnerTo.Name</param>
        /// <param name="trackerTokenSource">Source for a tracker token to be returned and added to the nodes copied </param>
        [ExcludeFromCodeCoverage]
        public SparkAlterViewOwnerTo Copy(SqlName newOwnerName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The name replacement happens inside OwnerTo.Copy, which receives the same token
            // source, so the child copy and the new parent share one tracker source. A null
            // newOwnerName is passed through to that call unchanged.
            var resultNode=SparkEmit.Instance.CreateAlterViewOwnerTo(OwnerTo.Copy(newOwnerName, trackerTokenSource));
            TrackCopy(resultNode, trackerTokenSource);
            return resultNode;
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context is applied to the owner child, and a new parent is emitted from
            // the result, so a replacement inside the clause yields a new node.
            return SparkEmit.Instance.CreateAlterViewOwnerTo(ctx.Apply(OwnerTo));
        }


        #region Serializer

        /// <summary>
        /// Export makes this serializer discoverable through MEF as an ISerializerDelegate, and Key
        /// reports uniqueKey for this node type.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SparkAlterViewOwnerTo>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SparkAlterViewOwnerTo node, SerializerContext ctx)
            {
                ctx.Write(node.OwnerTo);
            }

            protected override SparkAlterViewOwnerTo CreateObject(SerializerContext ctx)
            {
                // Reads back the single child written by WriteChildren, so the read order must
                // match the write order. It uses the unchecked constructor.
                return new SparkAlterViewOwnerTo((SqlOwnerTo)ctx.Read(), 0);
            }
        }
        private const long uniqueKey=618403941015337630L;
        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder <SparkAlterViewOwnerTo>
        {
            /// <summary>
            /// A builder made from an existing node starts with that node's owner clause. Without
            /// an origin, the member stays empty until it is set.
            /// </summary>
            public Builder(SparkAlterViewOwnerTo origin = null):base(origin)
            {
                if(origin != null)
                {
                    ownerTo.Value = origin.OwnerTo;
                }
            }
            
            #region Properties
            public override int TypeId { get { return SparkConstants.AlterViewOwnerTo; } }

            private Member<SqlOwnerTo> ownerTo;
            public SqlOwnerTo OwnerTo
            {
                get { return ownerTo.Value; }
                // The throw expression rejects null before SetValue is called, so the builder
                // never stores an explicit null owner.
                set { ownerTo.SetValue(value ?? throw new ArgumentNullException("value", "OwnerTo value can't be null."), this); }
            }

            /// <summary>
            /// Returns a child builder for the owner slot, created through the given factory, so
            /// the clause can be edited in place before Build.
            /// </summary>
            public TBuilder GetOwnerToBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlOwnerTo where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlOwnerTo,TNode,TBuilder>(factory, ref ownerTo);
            }

            public void SetOwnerToBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOwnerTo
            {
                ownerTo.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The ref-returning lambda lets the proxy reach the builder's ownerTo field by
            /// reference.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SqlOwnerTo> GetOwnerToSlot()
            {
                return CreateMemberProxy<Builder, SqlOwnerTo>(this, x => ref x.ownerTo);
            }
            #endregion

            protected override SparkAlterViewOwnerTo BuildImpl()
            {
                // A missing owner comes out of SparkEmit as an ArgumentNullException and is
                // rethrown as the builder's missing-member exception.
                try {return SparkEmit.Instance.AlterViewOwnerTo(ownerTo.GetValue());}
                catch (ArgumentNullException e) {throw GetMissingMemberException(e);}
            }
        }
        #endregion
    }

}
