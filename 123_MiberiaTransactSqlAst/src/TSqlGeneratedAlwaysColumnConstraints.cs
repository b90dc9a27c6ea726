/*
 * Holds the optional trailing parts of a T-SQL generated-always column definition as an immutable
 * node with four optional members: a HIDDEN keyword, a null column constraint, a CONSTRAINT
 * keyword and a constraint name. Nodes come from the chained constructors, from the nested
 * NodeFactory for error nodes, or from TSqlEmit when copying, replacing or building. The four
 * members are exposed to generic traversal as slots 0 to 3, and the Serializer writes and reads
 * them in that same order. The Builder mirrors them, storing the two keywords as nullable booleans
 * and the other two as members that hold either a node or a child builder.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using static Miberia.Transact.Sql.Ast.TSqlEmit;
namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlGeneratedAlwaysColumnConstraints : TSqlCompound
    {
        /// <summary>
        /// Present only when the HIDDEN keyword was written; Copy and the Builder treat its
        /// presence as a true/false flag.
        /// </summary>
        public readonly Option<TSqlKeyword> Hidden;

        public readonly Option<SqlNullColumnConstraint> NullColumnConstraint;

        /// <summary>
        /// Like Hidden, this keyword is a flag: Copy recreates it from Keyword.Constraint rather
        /// than keeping a specific token.
        /// </summary>
        public readonly Option<SqlKeyword> Constraint;

        public readonly Option<SqlName> ConstraintName;

        public const string NodeName = "GeneratedAlwaysColumnConstraints";

        /// <summary>
        /// Created on the first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory? factory;

        /// <summary>
        /// Constant returned as the serializer key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723842071956L;

        /// <summary>
        /// Its local is always null, so the check never throws and the method always returns true;
        /// the public constructors call it only inside a conditional that then passes hidden
        /// through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private static bool MemberValidation()
        {
            String? nullName = null;

            if ((nullName != null))
            {
                throw new ArgumentNullException(nullName, "TSqlGeneratedAlwaysColumnConstraints must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Chains to the protected constructor that takes a filler int, so the node is built with
        /// base(0) and gets no location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlGeneratedAlwaysColumnConstraints(Option<TSqlKeyword> hidden, Option<SqlNullColumnConstraint> nullColumnConstraint, Option<SqlKeyword> constraint, Option<SqlName> constraintName) : this(MemberValidation() ? hidden : default, nullColumnConstraint, constraint, constraintName, 0) { }

        /// <summary>
        /// Same as the constructor above, but passes the location on to the base with isError
        /// false, marking a normally parsed node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlGeneratedAlwaysColumnConstraints(Option<TSqlKeyword> hidden, Option<SqlNullColumnConstraint> nullColumnConstraint, Option<SqlKeyword> constraint, Option<SqlName> constraintName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? hidden : default, nullColumnConstraint, constraint, constraintName) { }

        /// <summary>
        /// The unused int only gives this overload a different signature from the public-facing
        /// ones; the serializer also uses it, which skips MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected TSqlGeneratedAlwaysColumnConstraints(Option<TSqlKeyword> hidden, Option<SqlNullColumnConstraint> nullColumnConstraint, Option<SqlKeyword> constraint, Option<SqlName> constraintName, int __filler)
                : 
                base(0)
        {
            this.Hidden = hidden;
            this.NullColumnConstraint = nullColumnConstraint;
            this.Constraint = constraint;
            this.ConstraintName = constraintName;
        }

        [ExcludeFromCodeCoverage()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected TSqlGeneratedAlwaysColumnConstraints(
                    ref LocationInfo locationInfo,
                    Option<TSqlKeyword> hidden,
                    Option<SqlNullColumnConstraint> nullColumnConstraint,
                    Option<SqlKeyword> constraint,
                    Option<SqlName> constraintName)
                : 
                base(ref locationInfo, false)
        {
            this.Hidden = hidden;
            this.NullColumnConstraint = nullColumnConstraint;
            this.Constraint = constraint;
            this.ConstraintName = constraintName;
        }

        /// <summary>
        /// The error-node overloads below set no members, so all four Option fields keep their
        /// default values.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected TSqlGeneratedAlwaysColumnConstraints(ref LocationInfo locationInfo, bool isError)
                : 
                base(ref locationInfo, isError)
        {
                    }

        [ExcludeFromCodeCoverage()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected internal TSqlGeneratedAlwaysColumnConstraints(Sequence<PlainAtom> text)
                : 
                base(text)
        {
                    }

        /// <summary>
        /// Passes isError true to the base; NodeFactory uses this overload to create error nodes
        /// from a location.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected internal TSqlGeneratedAlwaysColumnConstraints(ref LocationInfo locationInfo)
                : 
                base(ref locationInfo, true)
        {
                    }

        [ExcludeFromCodeCoverage()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected TSqlGeneratedAlwaysColumnConstraints(PlainAtom node)
                : 
                base(node)
        {
                    }

        [ExcludeFromCodeCoverage()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.GeneratedAlwaysColumnConstraints;
            }
        }
        
        /// <summary>
        /// Maps slot indexes to members in declaration order; the order must agree with SlotCount,
        /// WriteChildren and CreateObject. Any index other than 0 to 3 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected  override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                {
                    return this.Hidden.Fill(ref slot);
                }
                case 1:
                {
                    return this.NullColumnConstraint.Fill(ref slot);
                }
                case 2:
                {
                    return this.Constraint.Fill(ref slot);
                }
                case 3:
                {
                    return this.ConstraintName.Fill(ref slot);
                }
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// Returns the shared NodeFactory, which creates error nodes and builders for this type.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static Factory<TSqlGeneratedAlwaysColumnConstraints, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Each null argument keeps the current member. For the two keyword flags, true puts a
        /// fresh keyword in place and false removes it; for the other two, a supplied Option
        /// replaces the member even if that Option is empty.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public TSqlGeneratedAlwaysColumnConstraints Copy(
                    bool? hidden = null,
                    Option<SqlNullColumnConstraint>? nullColumnConstraint = null,
                    bool? constraint = null,
                    Option<SqlName>? constraintName = null,
                    ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // For example, Copy(hidden: false) on a node that has HIDDEN returns a node whose
            // Hidden is empty and whose other three members are the originals.
            var replacement = TSqlEmit.Instance.CreateGeneratedAlwaysColumnConstraints(
                hidden.HasValue ? hidden.Value ? (Option<TSqlKeyword>)(TSqlKeyword)Keyword.Hidden : Option.Empty : this.Hidden, 
                nullColumnConstraint != null ? (Option<SqlNullColumnConstraint>)nullColumnConstraint : this.NullColumnConstraint, 
                constraint.HasValue ? constraint.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Constraint : Option.Empty : this.Constraint, 
                constraintName != null ? (Option<SqlName>)constraintName : this.ConstraintName);

            // Records the link between this node and its copy through the optional token source
            // before returning the copy.
            this.TrackCopy(replacement, trackerTokenSource);

            return replacement;
        }
        /// <summary>
        /// Applies the replacer context to each member in slot order and rebuilds the node through
        /// TSqlEmit, so the result does not carry this node's location.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateGeneratedAlwaysColumnConstraints(
				ctx.Apply(this.Hidden), 
				ctx.Apply(this.NullColumnConstraint), 
				ctx.Apply(this.Constraint), 
				ctx.Apply(this.ConstraintName));
        }
        /// <summary>Responsible for the creation of all instances of the 
        /// <see cref="TSqlGeneratedAlwaysColumnConstraints"/> class.</summary>        
        /// <remarks>
        /// Please use the <see cref="TSqlGeneratedAlwaysColumnConstraints.Factory">GeneratedAlwaysColumnConstraints</see> 
        /// property to access the instance of this class.
        /// </remarks>
        /// <seealso cref="TSqlGeneratedAlwaysColumnConstraints"/>
        /// <seealso cref="TSqlGeneratedAlwaysColumnConstraints.Factory"/>
        [ExcludeFromCodeCoverage()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private class NodeFactory : Factory<TSqlGeneratedAlwaysColumnConstraints, Builder>
        {
            /// <summary>
            /// Builds an error node from a location, with all members left empty.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            protected override TSqlGeneratedAlwaysColumnConstraints CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlGeneratedAlwaysColumnConstraints(ref location);
            }

            /// <summary>
            /// Builds an error node that keeps the unparsed text sequence instead of members.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            protected override TSqlGeneratedAlwaysColumnConstraints CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlGeneratedAlwaysColumnConstraints(text);
            }

            /// <summary>
            /// Seeds the builder from the given node so that its members start as copies of the
            /// node's.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public override Builder CreateBuilder(TSqlGeneratedAlwaysColumnConstraints node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>Responsible for the serialization and deserialization of the <see cref="TSqlGeneratedAlwaysColumnConstraints"/>
        /// class.</summary>        
        /// <remarks>
        /// DO NOT USE DIRECTLY.
        /// </remarks>
        /// <seealso cref="TSqlGeneratedAlwaysColumnConstraints"/>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlGeneratedAlwaysColumnConstraints>
        {
            /// <summary>
            /// Reports the node's fixed uniqueKey as this serializer's key.
            /// </summary>
            public override long Key => TSqlGeneratedAlwaysColumnConstraints.uniqueKey;

            /// <summary>
            /// Writes the four Options in slot order; CreateObject must read them back in exactly
            /// this order.
            /// </summary>
            protected override void WriteChildren(TSqlGeneratedAlwaysColumnConstraints node, SerializerContext ctx)
            {
                node.Hidden.Serialize(ctx);
                node.NullColumnConstraint.Serialize(ctx);
                node.Constraint.Serialize(ctx);
                node.ConstraintName.Serialize(ctx);
            }

            /// <summary>
            /// Reads the members back in write order and uses the filler overload, so the rebuilt
            /// node has no location information.
            /// </summary>
            protected override TSqlGeneratedAlwaysColumnConstraints CreateObject(SerializerContext ctx)
            {
                return new TSqlGeneratedAlwaysColumnConstraints(
                   	Option<TSqlKeyword>.Read(ctx),
                  	Option<SqlNullColumnConstraint>.Read(ctx),
                  	Option<SqlKeyword>.Read(ctx),
                  	Option<SqlName>.Read(ctx),
                    0);
            }
        }
        /// <summary>Responsible for the creation of new versions of an instance of the <see cref="TSqlGeneratedAlwaysColumnConstraints"/> class.</summary>        
        /// <remarks>
        /// Use this class to modify instances of <see cref="TSqlGeneratedAlwaysColumnConstraints"/>.
        /// </remarks>
        /// <seealso cref="TSqlGeneratedAlwaysColumnConstraints"/>
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<TSqlGeneratedAlwaysColumnConstraints>
        {
            /// <summary>
            /// Null means the flag was never set; BuildImpl passes null on, which makes Copy keep
            /// the origin's Hidden.
            /// </summary>
            private Boolean? hidden;

            private Member<SqlNullColumnConstraint> nullColumnConstraint;

            private Boolean? constraint;

            private Member<SqlName> constraintName;

            /// <summary>
            /// With an origin, each present member is copied in. The keywords become true, and
            /// absent ones stay null rather than false, so building without further changes keeps
            /// the origin's state.
            /// </summary>
            public Builder(TSqlGeneratedAlwaysColumnConstraints? origin = null)
                    : base(origin)
            {
				if (origin != null)
				{
                    if (origin.Hidden.HasValue)
                        this.hidden = origin.Hidden.HasValue;
                    if (origin.NullColumnConstraint.HasValue)
                        this.nullColumnConstraint.Value = origin.NullColumnConstraint.Value;
                    if (origin.Constraint.HasValue)
                        this.constraint = origin.Constraint.HasValue;
                    if (origin.ConstraintName.HasValue)
                        this.constraintName.Value = origin.ConstraintName.Value;
				}
            }

            public override Int32 TypeId { get { return TSqlConstants.GeneratedAlwaysColumnConstraints; } }

            /// <summary>
            /// Setting true adds the HIDDEN keyword to the built node, false removes it, and null
            /// leaves it as in the origin.
            /// </summary>
            public Boolean? Hidden
            {
                get
                {
                    return this.hidden;
                }
                set
                {
                    this.hidden = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Reads only the stored node; a child builder set through
            /// SetNullColumnConstraintBuilder is not reflected here until BuildImpl runs.
            /// </summary>
            public SqlNullColumnConstraint NullColumnConstraint
            {
                get
                {
                    return this.nullColumnConstraint.Value;
                }
                set
                {
                    this.nullColumnConstraint.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gives a child builder for this member; at build time its result takes priority over
            /// any stored value.
            /// </summary>
            public TBuilder GetNullColumnConstraintBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlNullColumnConstraint
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.nullColumnConstraint);
            }

            public void SetNullColumnConstraintBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlNullColumnConstraint
            {
                this.nullColumnConstraint.SetBuilder(builder, this);
            }

            /// <summary>
            /// Exposes the member's storage by reference, so edits through the proxy change this
            /// builder directly.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public MemberProxy<SqlNullColumnConstraint> GetNullColumnConstraintSlot()
            {
                return CreateMemberProxy(this, (b) => ref b.nullColumnConstraint);
            }

            /// <summary>
            /// Works like Hidden: true adds a CONSTRAINT keyword, false drops it, and null keeps
            /// the origin's value.
            /// </summary>
            public Boolean? Constraint
            {
                get
                {
                    return this.constraint;
                }
                set
                {
                    this.constraint = value;
                    this.SetModified();
                }
            }

            public SqlName ConstraintName
            {
                get
                {
                    return this.constraintName.Value;
                }
                set
                {
                    this.constraintName.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gives a child builder for the constraint name; its built node wins over a value set
            /// through the ConstraintName property.
            /// </summary>
            public TBuilder GetConstraintNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.constraintName);
            }

            public void SetConstraintNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.constraintName.SetBuilder(builder, this);
            }

            [EditorBrowsable(EditorBrowsableState.Never)]
            public MemberProxy<SqlName> GetConstraintNameSlot()
            {
                return CreateMemberProxy(this, (b) => ref b.constraintName);
            }

            /// <summary>
            /// Implements the conversion of a builder to an actual instance of an AST class.
            /// </summary>
            /// <returns>An AST instance equivalent to the builder.</returns>
            [EditorBrowsable(EditorBrowsableState.Never)]
            protected override TSqlGeneratedAlwaysColumnConstraints BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.hidden, 
                        Option.New(this.nullColumnConstraint.Builder?.Build() ?? this.nullColumnConstraint.Value), 
                        this.constraint, 
                        Option.New(this.constraintName.Builder?.Build() ?? this.constraintName.Value), 
                        this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // A member that has neither a builder nor a value is passed as null here;
                        // any ArgumentNullException that results is caught below.
                        return TSqlEmit.Instance.GeneratedAlwaysColumnConstraints(
                    this.hidden, 
                    this.nullColumnConstraint.Builder?.Build() ?? this.nullColumnConstraint.Value, 
                    this.constraint, 
                    this.constraintName.Builder?.Build() ?? this.constraintName.Value, 
                    this.Comments);            
                    }
                    catch (ArgumentNullException e)
                    {
                        // Turns the null-argument failure into the builder's missing-member
                        // exception so the caller sees which member was not set.
                        throw this.GetMissingMemberException(e);
                    }            
                }
            }
        }
    }
}
