using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    ///Represents a OraRowPatternTermNode in the AST.
    ///</summary>
    public class OraRowPatternTerm : OraCompound
    {
        /// <summary>
        /// Name data member.
        /// </summary>
        [First]
        public readonly SqlName Name;

        /// <summary>
        /// Plus data member.
        /// </summary>
        [After("Name")]
        public readonly Option<SqlOperator> Plus;

        /// <summary>
        /// The Node Type Name defined in the view.
        /// </summary>
        public new const string NodeName = "RowPatternTerm";

        /// <summary>
        /// Factory data member.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key as the id of this node's serializer delegate. Changing it
        /// stops data written under the old key from being read.
        /// </summary>
        private const long uniqueKey = 639276723780821730;

        /// <summary>
        /// Creates a new OraRowPatternTerm node.
        /// </summary>
        /// <param name="name">
        /// data member of the node.
        /// </param>
        /// <param name="plus">
        /// data member of the node.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraRowPatternTerm(SqlName name, Option<SqlOperator> plus) :
            this(
                MemberValidation(name) 
                    ?
                name
                    :
                null, 
                
                plus, 
                0)
        {
        }

        /// <summary>
        ///Validate not null members.
        /// </summary>
        /// <param name="name">/param>
        /// <exception cref="ArgumentNullException">No members can be null</exception>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName name)
        {
            // Only Name is required. Plus is an Option and may be empty.
            var memberName = 
                    name == null
                    ? "Name"
                    :
                null;
            if (memberName != null)
            {
                throw new ArgumentNullException(
                    memberName, "OraRowPatternTerm must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Creates a new OraRowPatternTerm node.
        /// </summary>
        /// <param name="name">
        /// data member of the node.
        /// </param>
        /// <param name="plus">
        /// data member of the node.
        /// </param>
        /// <param name="__filler">
        /// Dummy parameter used to differentiate this constructor from
        /// the basic one with the same number of arguments.
        /// </param>
        /// <exception cref="ArgumentNullException">No member can be null</exception>
        [ExcludeFromCodeCoverage]
        protected OraRowPatternTerm(SqlName name, Option<SqlOperator> plus, int __filler) : base(0)
        {
            // This path does no null checks. Public creation paths reach it only after
            // MemberValidation has accepted Name.
            this.Name = name;
            this.Plus = plus;
        }

        /// <summary>
        /// Creates a new OraRowPatternTerm node from 
        /// external parser.
        /// </summary>
        /// <param name="name">
        /// data member of the node.
        /// </param>
        /// <param name="plus">
        /// data member of the node.
        /// </param>
        /// <param name="locationInfo">
        /// Location interval in the source text.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraRowPatternTerm(SqlName name, Option<SqlOperator> plus,
                    ref LocationInfo locationInfo)
                    : this(ref locationInfo, 
                    MemberValidation(name)
                     ?
                    name
                      : 
                    null,
                    plus) 
        { }


        /// <summary>
        /// Creates a new OraRowPatternTerm node.
        /// </summary>
        /// <param name="locationInfo">
        /// Location interval in the source text.
        /// </param>
        /// <param name="name">
        /// data member of the node.
        /// </param>
        /// <param name="plus">
        /// data member of the node.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected OraRowPatternTerm(ref LocationInfo locationInfo, SqlName name, Option<SqlOperator> plus) : base(ref locationInfo, false)
        {
            // Reached only after MemberValidation, so Name is non-null here. Plus may be empty.
            this.Name = name;
            this.Plus = plus;
        }

        /// <summary>
        /// Creates a new OraRowPatternTerm error node.
        /// </summary>
        /// <param name="locationInfo">
        /// Location interval in the source text.
        /// </param>
        /// <param name="isError">
        /// Dummy parameter used to differentiate this constructor from the basic one.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected OraRowPatternTerm(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Creates a new OraRowPatternTerm for parser error recovery
        /// by using a coverage score.
        /// </summary>
        /// <param name="text">
        /// Sequence representing the source to cover.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected internal OraRowPatternTerm(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Creates a new OraRowPatternTerm for parser error recovery
        /// when due to indentation constraints this would cause an error.
        /// </summary>
        /// <param name="locationInfo">
        /// Empty coverage information to inform that this node represents an error.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected internal OraRowPatternTerm(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        /// <summary>
        /// Creates a new OraRowPatternTerm for parser error recovery.
        /// </summary>
        /// <param name="node">
        /// Base node giving the coordinates.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected OraRowPatternTerm(PlainAtom node) : base(node) { }


        /// <summary>
        /// Gets the type associated with the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Type id shared with Builder.TypeId. The two must stay equal.
            get { return OraConstants.RowPatternTerm; }
        }

        /// <summary>
        /// Retrieves a Slot containing the information of the
        /// child of the node specified by the index parameter.
        /// </summary>
        /// <param name="index">
        /// Index of the child to retrieve.
        /// </param>
        /// <param name="slot">
        /// Receives the information of the child node.
        /// </param>
        /// <returns>
        /// One if a valid child node, zero otherwise.
        /// </returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Name and slot 1 is Plus, following the [First] and [After] order.
            if (index == 0)
            {
                return slot.Fill(Name);
            }
            if (index == 1)
            {
                // Plus fills the slot through Option, so an empty Plus gives an empty slot instead
                // of an exception.
                return Plus.Fill(ref slot);
            }
            // Any index other than 0 or 1 is a caller error.
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Gets the number of children which this compound
        /// node supports.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must match the two indexes handled in GetSlot.
            get { return 2; }
        }

        /// <summary>
        /// Gets the node's factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<OraRowPatternTerm, Builder> Factory
        {
            get
            {
                // The factory is created on first access and then reused.
                if (factory == null)
                {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }

        /// <summary>
        /// Copies the node by replacing name and plus children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRowPatternTerm Copy(SqlName name = null, bool? plus = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Three states for plus. Null keeps the current Plus, true sets a PLUS operator, and
            // false clears it to an empty option. A null name keeps the current Name.
            var copy = OraEmit.Instance.CreateRowPatternTerm(name ?? this.Name, 
                    plus == null 
                    ? this.Plus 
                    : plus.Value 
                    ? (Option<SqlOperator>)(SqlOperator)AnsiSql.AST.Operator.Plus
                    : Option.Empty);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Copies the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through the replacer context, including the optional Plus.
            return OraEmit.Instance.CreateRowPatternTerm(ctx.Apply(this.Name), 
                ctx.Apply(this.Plus));
        }


        /// <summary>
        /// Factory node implementation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraRowPatternTerm, Builder>
        {
            /// <summary>
            /// Creates a new error node for parser error recovery.
            /// </summary>
            /// <param name="location">
            /// An empty coverage information which represents an error.
            /// </param>
            /// <returns>
            /// A new instance of the node type.
            /// </returns>
            protected override OraRowPatternTerm CreateErrorNode(ref LocationInfo location)
            {
                // Produces an error node with Name unset.
                return new OraRowPatternTerm(ref location);
            }

            /// <summary>
            /// Creates a new error node for parse error recovery.
            /// </summary>
            /// <param name="text">Sequence representing the source to cover.</param>
            /// <returns>A new instance of the node type.</returns>
            protected override OraRowPatternTerm CreateErrorNode(Sequence<PlainAtom> text)
            {
                // An error node that covers the source text, with no children set.
                return new OraRowPatternTerm(text);
            }

            /// <summary>
            /// Creates a new builder node for a given node.
            /// </summary>
            /// <param name="node">
            /// Node to be wrapped in the builder, or null to create an empty
            /// builder. Defaults to null.
            /// </param>
            /// <returns>
            /// Returns a new builder node.
            /// </returns>
            public override Builder CreateBuilder(OraRowPatternTerm node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Serializer node implementation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraRowPatternTerm>
        {
            /// <summary>
            /// Gets an unique id to indentify the serializer delegate.
            /// </summary>
            public override long Key
            {
                get
                {
                    return OraRowPatternTerm.uniqueKey;
                }
            }

            /// <summary>
            /// Writes the children of type OraRowPatternTerm.
            /// </summary>
            /// <param name="node">
            /// Node instance to write.
            /// </param>
            /// <param name="ctx">
            /// Serializer context.
            /// </param>
            protected override void WriteChildren(OraRowPatternTerm node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                // Plus is written through Option's own serializer, so an empty option still takes
                // its place in the stream and keeps the read order aligned.
                node.Plus.Serialize(ctx);
            }

            /// <summary>
            /// Creates a new instance of OraRowPatternTerm using members from serializer
            /// context.
            /// </summary>
            /// <param name="ctx">
            /// Serializer context.
            /// </param>
            /// <returns>
            /// OraRowPatternTerm node instance.
            /// </returns>
            protected override OraRowPatternTerm CreateObject(SerializerContext ctx)
            {
                // Reads Name, then the optional Plus, matching the write order. The filler
                // constructor skips the Name null check.
                return new OraRowPatternTerm(((SqlName)ctx.Read()), 
                    Option<SqlOperator>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Builder node implementation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraRowPatternTerm>
        {
            
            /// <summary>
            /// Holds the Name member.
            /// </summary>
            private BaseBuilder.Member<SqlName> name = new BaseBuilder.Member<SqlName>();
            
            /// <summary>
            /// Holds the Plus member.
            /// </summary>
            private bool? plus = null;
            
            /// <summary>
            /// Creates a new instance of the builder class.
            /// </summary>
            /// <param name="origin">
            /// An OraRowPatternTerm node to be the base for the builder,
            /// or null to create a new one. Defaults to null.
            /// </param>
            public Builder(OraRowPatternTerm origin = null) : base(origin)
            {
                if(origin != null)
                {
                    this.name.Value = origin.Name;
                    // When the origin has no Plus, plus stays null. A rebuild with null then keeps
                    // the origin's Plus through Copy.
                    if(origin.Plus.HasValue)
                    {
                        this.plus = origin.Plus.HasValue;
                    }
                }
            }
            
            /// <summary>
            /// Gets the type id associated with the builder.
            /// </summary>
            public override int TypeId
            {
                get { return OraConstants.RowPatternTerm; }
            }
            
            public Miberia.AnsiSql.AST.SqlName Name
            {
                get
                {
                    return this.name.Value;
                }
                set
                {
                    // Name is required, so null is rejected at assignment.
                    if(value == null)
                    {
                        throw new ArgumentNullException("value", "Name value can't be null.");
                    }
                    this.name.SetValue(value, this);
                }
            }
            
            /// <summary>
            /// Hands out a child builder for Name. Its result becomes Name when this builder
            /// builds.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.name);
            }
            
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlName
            {
                this.name.SetBuilder(builder, this);
            }
            

            
            /// <summary>
            /// The proxy accesses the name field by reference, so edits through it change this
            /// builder.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNameSlot()
            {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, (Builder builder) => ref builder.name);
            }
            
            
            /// <summary>
            /// Null means "leave as is" when there is an Origin. True and false explicitly add or
            /// remove the PLUS operator.
            /// </summary>
            public bool? Plus
            {
                get 
                { 
                    return this.plus; 
                }
                set 
                { 
                    this.plus = value; 
                    // Marks the builder modified even when the assigned value is unchanged.
                    this.SetModified(); 
                }
            }
            

            /// <summary>
            /// Creates a new instance of Node and assigns it to the origin property.
            /// </summary>
            /// <returns>
            /// An AST node.
            /// </returns>
            protected override OraRowPatternTerm BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Rebuilds from Origin so unchanged children are reused and the copy is
                    // tracked. A null plus leaves Plus as in Origin.
                    return this.Origin.Copy(
                    name.GetValue(), plus, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, Name must have been set. Plus is passed as the nullable
                    // flag as it stands.
                    return OraEmit.Instance.RowPatternTerm(
                        name.GetValue(), plus, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A missing Name surfaces as the builder's missing-member error instead of a
                    // bare ArgumentNullException.
                    throw this.GetMissingMemberException(e);
                }
            }
        }

    }
}
