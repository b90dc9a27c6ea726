using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Node for an UPDATE SET element made of a name and an argument list.
    /// </summary>
    public class TSqlUpdateSetArgumentElement
        : Miberia.AnsiSql.AST.SqlUpdateSetElement,
            ITSqlCompound
    {
        /// <summary>
        /// Name.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlName Name;
        
        /// <summary>
        /// Argument.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlArgumentList Argument;
        
        /// <summary>
        /// Category for node TSqlUpdateSetArgumentElement.
        /// </summary>
        public const string NodeName = "UpdateSetArgumentElement";
        
        private static readonly Nil InitToken;
        
        private static NodeFactory factory;
        
        /// <summary>
        /// Key returns this value to tell this serializer apart from the other ISerializerDelegate
        /// exports. Data written under one key is read back by the serializer with the same key.
        /// </summary>
        private const long uniqueKey = 639276723842647081L;
        
        static TSqlUpdateSetArgumentElement()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }
        
        /// <summary>
        /// Internal Private Constructor to create the node
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlUpdateSetArgumentElement(
            Miberia.AnsiSql.AST.SqlName name,
            Miberia.AnsiSql.AST.SqlArgumentList argument)
            : this((MemberValidation(name, argument) ? name : null), argument, 0)
        {
        }
        
        /// <summary>
        /// Validates that no member is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(
            Miberia.AnsiSql.AST.SqlName name,
            Miberia.AnsiSql.AST.SqlArgumentList argument)
        {
            // Name is checked before Argument, so when both are null the exception names "Name".
            string nullMemberName =
                (name == null ? "Name" :
                (argument == null ? "Argument" :
                 null));
            
            // MemberValidation either throws or returns true. The null cast in the calling
            // constructors' ternaries is therefore never chosen.
            if (nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, "TSqlUpdateSetArgumentElement must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// Protected Constructor to create the node
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateSetArgumentElement(
            Miberia.AnsiSql.AST.SqlName name,
            Miberia.AnsiSql.AST.SqlArgumentList argument,
            int __filler) : base(0)
        {
            // Reading InitToken makes sure the static constructor, which reads
            // TSqlLanguageServices.InitToken, has run before any instance exists. The discard
            // keeps the read without storing anything.
            _ = InitToken;
            this.Name = name;
            this.Argument = argument;
        }
        
        /// <summary>
        /// Internal Private Constructor to build the error node
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlUpdateSetArgumentElement(
            Miberia.AnsiSql.AST.SqlName name,
            Miberia.AnsiSql.AST.SqlArgumentList argument, 
            ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(name, argument) ? name : null), argument)
        {
        }
        
        /// <summary>
        /// Protected Constructor to build the error node
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateSetArgumentElement(ref LocationInfo locationInfo, 
            Miberia.AnsiSql.AST.SqlName name,
            Miberia.AnsiSql.AST.SqlArgumentList argument)
            : base(ref locationInfo, false)
        {
            // This constructor is also reached by the validating internal constructor that takes a
            // location, so its members are already checked for null.
            _ = InitToken;
            this.Name = name;
            this.Argument = argument;
        }
        
        /// <summary>
        /// Protected Constructor to build the error node
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateSetArgumentElement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Protected constructor to build the error node.
        /// </summary>
        /// <param name="text">The error text</param>
        [ExcludeFromCodeCoverage]
        protected 
        internal TSqlUpdateSetArgumentElement(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Protected constructor to build the error node.
        /// </summary>
        /// <param name="locationInfo">Location information for the node.</param>
        [ExcludeFromCodeCoverage]
        protected 
        internal TSqlUpdateSetArgumentElement(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Protected constructor to build cached errors instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateSetArgumentElement(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// This id matches Builder.TypeId, which ties builders to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlConstants.UpdateSetArgumentElement; }
        }
        
        /// <summary>
        /// Returns the children nodes of this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Name and slot 1 is Argument. This order must match SlotCount, and any
            // other index throws.
            if (index == 0) return slot.Fill((ICompound)Name);
            if (index == 1) return slot.Fill((ICompound)Argument);
            throw new ArgumentException("Index out of bounds");
        }
        
        /// <summary>
        /// Node arity (number of children).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Keep this in step with the indexes GetSlot accepts.
            get { return 2; }
        }
        
        ///<summary>
        /// Instance of a factory class that allows you to create new instances of TSqlUpdateSetArgumentElement
        /// </summary>
        [ExcludeFromCodeCoverage]
        static public Factory<TSqlUpdateSetArgumentElement, Builder> Factory
        {
            // The factory is created lazily on first access. There is no lock, so concurrent first
            // calls may each create a NodeFactory.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        /// <summary>
        /// Returns a kind of clone of the node by replacing the fields with the parameters values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlUpdateSetArgumentElement Copy(
            Miberia.AnsiSql.AST.SqlName name = null,
            Miberia.AnsiSql.AST.SqlArgumentList argument = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null parameter means "keep the current member". Copy can replace Name or Argument
            // but can never clear them. It also goes through TSqlEmit rather than a constructor,
            // so the copy is built the same way as any emitted node.
            TSqlUpdateSetArgumentElement copy = TSqlEmit.Instance.CreateUpdateSetArgumentElement(
                name ?? this.Name,
                argument ?? this.Argument);
            // The copy is recorded against this node through the tracker token source, which may
            // be null.
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply, and the node is rebuilt through TSqlEmit. A
            // replaced child therefore yields a new parent instead of mutating this one.
            return TSqlEmit.Instance.CreateUpdateSetArgumentElement(ctx.Apply(this.Name), ctx.Apply(this.Argument));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TSqlLanguageServices.Instance; }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlUpdateSetArgumentElement, Builder> 
        {
            protected override TSqlUpdateSetArgumentElement CreateErrorNode(ref LocationInfo location)
            {
                // Error nodes come from constructors that skip MemberValidation, so Name and
                // Argument stay null on them.
                return new TSqlUpdateSetArgumentElement(ref location);
            }
            protected override TSqlUpdateSetArgumentElement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlUpdateSetArgumentElement(text);
            }
            public override Builder CreateBuilder(TSqlUpdateSetArgumentElement node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlUpdateSetArgumentElement>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren(TSqlUpdateSetArgumentElement node, SerializerContext ctx)
            {
                // The write order here fixes the read order in CreateObject. Reorder both together
                // or neither.
                ctx.Write(node.Name);
                ctx.Write(node.Argument);
            }
            protected override TSqlUpdateSetArgumentElement CreateObject(SerializerContext ctx)
            {
                // The reads must come in the same order as WriteChildren writes them: Name first,
                // then Argument. This goes through the protected constructor with the filler
                // argument, so MemberValidation does not run on deserialized members.
                return new TSqlUpdateSetArgumentElement(
                    (Miberia.AnsiSql.AST.SqlName)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlArgumentList)ctx.Read(), 
                    0);
            }
        }
        
        [ExcludeFromCodeCoverage]
       /// <summary>
        /// Builder for TSqlUpdateSetArgumentElement.
        /// </summary>
        public class Builder : CompoundBuilder<TSqlUpdateSetArgumentElement>
        {
            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> name;
            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlArgumentList> argument;
            
            public Builder(TSqlUpdateSetArgumentElement origin = null) : base(origin)
            {
                // A null origin leaves both members unset, so building without setting them fails
                // in BuildImpl.
                if (origin != null)
                {
                    name.Value = origin.Name;
                    argument.Value = origin.Argument;
                }
            }
            
            public override int TypeId
            {
                get { return TSqlConstants.UpdateSetArgumentElement; }
            }
            
            /// <summary>
            /// Gets or sets the value for Miberia.AnsiSql.AST.SqlName.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlName Name
            {
                get
                {
                    return name.Value;
                }
                set
                {
                    // Null is rejected here, so a null can reach BuildImpl only through a member
                    // that was never set.
                    name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Gets (or creates if null) the builder of type TBuilder for SqlName.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                where TNode : Miberia.AnsiSql.AST.SqlName
            {
                // This returns the existing builder for Name, or creates one through the given
                // factory and stores it in the member slot.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref name);
            }
            
            /// <summary>
            /// Sets the value for Name using a builder of the same type.
            /// </summary>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
            {
                name.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Returns a member proxy for SqlName.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNameSlot()
            {
                // The proxy reaches the field by reference, so edits through it change this
                // builder's Name member directly.
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, builder => ref builder.name);
            }
            
            /// <summary>
            /// Gets or sets the value for Miberia.AnsiSql.AST.SqlArgumentList.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlArgumentList Argument
            {
                get
                {
                    return argument.Value;
                }
                set
                {
                    // Null is rejected here as well, matching the node's rule that no member is
                    // null.
                    argument.SetValue(value ?? throw new ArgumentNullException("value", "Argument value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Gets (or creates if null) the builder of type TBuilder for SqlArgumentList.
            /// </summary>
            public TBuilder GetArgumentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                where TNode : Miberia.AnsiSql.AST.SqlArgumentList
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref argument);
            }
            
            /// <summary>
            /// Gets (or creates if null) the instance for SqlArgumentList.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlArgumentList.Builder GetArgumentBuilder()
            {
                // This uses the default SqlArgumentList factory. Name has no such shortcut, so
                // callers must pass a factory to GetNameBuilder.
                return GetArgumentBuilder(Miberia.AnsiSql.AST.SqlArgumentList.Factory);
            }
            
            /// <summary>
            /// Sets the value for Argument using a builder of the same type.
            /// </summary>
            public void SetArgumentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlArgumentList
            {
                argument.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Returns a member proxy for SqlArgumentList.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlArgumentList> GetArgumentSlot()
            {
                // The proxy reaches the field by reference, so edits through it change this
                // builder's Argument member directly.
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlArgumentList>(this, builder => ref builder.argument);
            }

            protected override TSqlUpdateSetArgumentElement BuildImpl()
            {
                // With an origin, the build is a Copy of it. A member left unset gives null, and
                // Copy then keeps the origin's value. A child builder, when present, takes
                // precedence over a stored Argument value.
                if (Origin != null)
                    return Origin.Copy(
                        name: name.GetValue(),
                        argument: argument.Builder?.Build() ?? argument.Value,
                        trackerTokenSource: CopyTrackerToken);
                else
                {
                    // Without an origin, both members must have been set. A missing one surfaces
                    // from TSqlEmit as ArgumentNullException and is rethrown as the builder's
                    // missing-member exception.
                    try
                    {
                        return 
                            TSqlEmit.Instance.
                            UpdateSetArgumentElement(
                                name: name.GetValue(),
                                argument: argument.Builder?.Build() ?? argument.Value);
                    }
                    catch (ArgumentNullException x)
                    {
                        throw GetMissingMemberException(x);
                    }
                }
            }
            
        }
    }
}
