using System.Diagnostics;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfContactPurposePair
        : SfCompound
    {
        /// <summary>
        /// Get the owned <see cref="SqlName"/> node part of this composite.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly SqlName Purpose;
        /// <summary>
        /// Get part of type <see cref="SqlOperator"/>
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly SqlOperator Assign;
        /// <summary>
        /// Get the owned <see cref="SqlName"/> node part of this composite.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly SqlName ContactName;

        /// <summary>
        /// Get the <see cref="string" /> name of this node type.
        /// </summary>
        public const string NodeName = "ContactPurposePair";
        /// <summary>
        /// Validation runs inside the argument list because a chained constructor cannot execute
        /// statements before delegating. MemberValidation either throws or returns true, so the
        /// expression always passes the original purpose on, never null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfContactPurposePair (SqlName purpose,SqlOperator assign,SqlName contactName)
            : this ((MemberValidation (purpose,assign,contactName) ? purpose : null), assign, contactName, 0) { }
        /// <summary>
        /// Checks the members in slot order and reports only the first null one. If both purpose
        /// and contactName are null, the exception names "Purpose".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation (SqlName purpose,SqlOperator assign,SqlName contactName)
        {
            string __reason = ((purpose == null) ? "Purpose" :
            ((assign == null) ? "Assign" :
            ((contactName == null) ? "ContactName" : null)));
            if (__reason != null)
            {
                // The parameter name of the exception is the member name, not a constructor
                // parameter name, so callers can tell which part was missing.
                throw new System.ArgumentNullException (__reason, "SfContactPurposePair must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The unused int parameter only separates this overload from the validating one with the
        /// same member list. It does not validate, so callers such as the deserializer must supply
        /// complete members themselves.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfContactPurposePair (SqlName purpose,SqlOperator assign,SqlName contactName, int __filler)
            : base (0)
        {
            this.Purpose = purpose;
            this.Assign = assign;
            this.ContactName = contactName;
        }

        /// <summary>
        /// This is the location-aware counterpart of the validating constructor. It validates the
        /// same way before delegating, and the node is created as a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfContactPurposePair (SqlName purpose,SqlOperator assign,SqlName contactName, ref LocationInfo locationInfo)
            : this (ref locationInfo, (MemberValidation (purpose,assign,contactName) ? purpose : null), assign, contactName)
        { }
        [ExcludeFromCodeCoverage]
        protected SfContactPurposePair (ref LocationInfo locationInfo,SqlName purpose,SqlOperator assign,SqlName contactName)
            : base (ref locationInfo, false)
        {
            this.Purpose = purpose;
            this.Assign = assign;
            this.ContactName = contactName;
        }
        /// <summary>
        /// The caller decides here whether the node is an error node. The other location
        /// constructors fix that flag to false for complete nodes and to true for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfContactPurposePair (ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError)
        { }
        [ExcludeFromCodeCoverage]
        protected internal SfContactPurposePair (Sequence<PlainAtom> text) : base (text) { }
        /// <summary>
        /// Error-node form: it carries a location but no members, so Purpose, Assign and
        /// ContactName stay null on such instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfContactPurposePair (ref LocationInfo locationInfo)
            : base (ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SfContactPurposePair (PlainAtom node) : base (node) { }

        #region Overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType { get {
            return SfConstants.ContactPurposePair;
        } }

        /// <summary>
        /// The slot indices define the child order: 0 Purpose, 1 Assign, 2 ContactName. SlotCount
        /// and the serializer's write order follow the same sequence, so all three must change
        /// together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot (int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(this.Purpose);
                case 1: return slot.Fill(this.Assign);
                case 2: return slot.Fill(this.ContactName);
                // Any index outside 0..2 throws, which matches SlotCount returning 3.
                default: throw new System.ArgumentException ("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        #endregion Overrides.

        private static SfContactPurposePair.NodeFactory factory;

        /// <summary>
        /// Factory to build the base value for this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfContactPurposePair, SfContactPurposePair.Builder> Factory
        {
            get
            {
                // The factory is created on first access and reused after that.
                return (SfContactPurposePair.factory ?? (SfContactPurposePair.factory = new NodeFactory ()));
            }
        }

        #region Builder/Copy.

        /// <summary>
        /// A null argument means "keep the current member", so Copy cannot clear a member. Assign
        /// is always taken from this node and has no override.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfContactPurposePair Copy (SqlName purpose = null,SqlName contactName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SfContactPurposePair copy = SfEmit.Instance.CreateContactPurposePair((purpose ?? this.Purpose),this.Assign,(contactName ?? this.ContactName));
            // The copy is registered with the tracker token source so that the relation between
            // original and copy is recorded.
            TrackCopy (copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace (ReplacerContext ctx)
        {
            // Every child, including the operator, goes through the replacer context, and the
            // result is a new node rather than this one modified.
            return SfEmit.Instance.CreateContactPurposePair(ctx.Apply(this.Purpose),ctx.Apply(this.Assign),ctx.Apply(this.ContactName));
        }
        #endregion

        #region Factory for internal use.

        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory<SfContactPurposePair, SfContactPurposePair.Builder>
        {
            /// <summary>
            /// Used for parse failures with only a location; the node has no members.
            /// </summary>
            protected override SfContactPurposePair CreateErrorNode (ref LocationInfo location)
            {
                return new SfContactPurposePair (ref location);
            }
            protected override SfContactPurposePair CreateErrorNode (Sequence<PlainAtom> text)
            {
                return new SfContactPurposePair (text);
            }
            /// <summary>
            /// Creates a new appropriate <see cref="Builder"/> for the given node.
            /// </summary>
            /// <param name="node">The node to build from.</param>
            /// <returns>A new <see cref="Builder"/> which further inherits from
            /// <see cref="CompoundBuilder"/>.</returns>
            public override SfContactPurposePair.Builder CreateBuilder (SfContactPurposePair node)
            {
                return new SfContactPurposePair.Builder (node);
            }
        }
        #endregion

        #region Serializer for ContactPurposePair.

        /// <summary>
        /// The exported serializer is discovered through MEF as an ISerializerDelegate, so no
        /// explicit registration is needed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export (typeof (ISerializerDelegate))]
        internal class Serializer
            : CompoundSerializer<SfContactPurposePair>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The write order must match the read order in CreateObject exactly: Purpose, Assign,
            /// ContactName.
            /// </summary>
            protected override void WriteChildren (SfContactPurposePair node, SerializerContext ctx)
            {
                ctx.Write (node.Purpose);
                ctx.Write (node.Assign);
                ctx.Write (node.ContactName);
            }

            protected override SfContactPurposePair CreateObject (SerializerContext ctx)
            {
                // The reads consume values in write order. The filler overload skips null
                // validation, so the stored stream is relied on to hold all three members.
                return new SfContactPurposePair ((SqlName)ctx.Read (),(SqlOperator)ctx.Read (),(SqlName)ctx.Read (), 0);
            }
        }
        // Hash key used as serialization identifier.
        private const long uniqueKey = 639276724022752607L;
        #endregion

        #region ContactPurposePair builder.
        /// <summary>
        /// A <see cref="CompoundBuilder"/> for <see cref="SfContactPurposePair"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<SfContactPurposePair>
        {
            /// <summary>
            /// Create new instance, optionally from a given node as basis.
            /// </summary>
            /// <param name="origin"><see cref=SfContactPurposePair"/> that's intended to be
            /// either reconstructed or that is provided as starting point for modification.</param>
            public Builder (SfContactPurposePair origin = default (SfContactPurposePair)) : base (origin)
            {
                // Only Purpose and ContactName are editable through the builder. Assign is not
                // held here and comes from the origin or from SfEmit when building.
                if (origin != null)
                {
                        this.purpose.Value = origin.Purpose;
                        this.contactName.Value = origin.ContactName;
                }
            }

            #region Members.

            /// <summary>
            /// Should return unique alias for each type of node.
            /// </summary>
            public override int TypeId
            {
                get { return SfConstants.ContactPurposePair; }
            }
            private Member<SqlName> purpose;

            /// <summary>
            /// Get or set the <see cref="SqlName"/> value for <see cref="Purpose"/>.
            /// </summary>
            /// <exception cref="ArgumentNullException">Thrown when the value for <see cref="Purpose"/> is not provided.</exception>
            public SqlName Purpose
            {
                get { return this.purpose.Value; }
                // Null is rejected here, so an empty member can only come from never setting it.
                set { this.purpose.SetValue(value ?? throw new System.ArgumentNullException ("value","Purpose value can't be null."), this); }
            }

            /// <summary>
            /// Get the stored <see cref="Builder"/> for <see cref="Purpose members"/>.
            /// </summary>
            /// <param name="factory">Factory used to build the <typeparamref name="TBuilder"/> object.</param>
            /// <typeparam name="TNode">The AST node type the member's builder should produce.</typeparam>
            /// <typeparam name="TBuilder">The actual builder type to be produced.</typeparam>
            /// <returns>The member <see cref="Builder"/>, or a new instance if this member is a node or is still empty.</returns>
            public TBuilder GetPurposeBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlName
            {
                // Returns the member's builder, creating one through the factory when the member
                // holds a node or nothing yet.
                return base.GetBuilder(factory, ref this.purpose);
            }

            /// <summary>
            /// Set the member's builder.
            /// </summary>
            /// <param name="builder">Associate a builder to this member. The node type build by the builder should
            /// match the expected type by this member, unless this member's current value is <c>null</c>.</param>
            /// <typeparam name="TNode">The type build by the given <paramref name="builder"/>. Must match the expeted
            /// member type or be a sub-class of it.</typeparam>
            /// <exception cref="System.ArgumentException">Thrown when type <typeparamref name="TNode"/> can't be 
            /// assigned to type <see cref="SqlName"/>.</exception>
            public void SetPurposeBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : SqlName 
            {
                this.purpose.SetBuilder (builder, this);
            }

            /// <summary>
            /// Get a <see cref="MemberProxy{T}"/> instance to provide setters and getters for <see cref="Purpose"/>.
            /// </summary>
            /// <returns>A <see cref="MemberProxy{T}"/> instance that encloses <see cref="Purpose"/>.</returns>
            public MemberProxy<SqlName> GetPurposeSlot()
            {
                // The proxy reads and writes the builder's field by reference, so changes through
                // it affect this builder directly.
                return BaseBuilder.CreateMemberProxy(this, (builder => ref builder.purpose));
            }

            private Member<SqlName> contactName;

            /// <summary>
            /// Get or set the <see cref="SqlName"/> value for <see cref="ContactName"/>.
            /// </summary>
            /// <exception cref="ArgumentNullException">Thrown when the value for <see cref="ContactName"/> is not provided.</exception>
            public SqlName ContactName
            {
                get { return this.contactName.Value; }
                set { this.contactName.SetValue(value ?? throw new System.ArgumentNullException ("value","ContactName value can't be null."), this); }
            }

            /// <summary>
            /// Get the stored <see cref="Builder"/> for <see cref="ContactName members"/>.
            /// </summary>
            /// <param name="factory">Factory used to build the <typeparamref name="TBuilder"/> object.</param>
            /// <typeparam name="TNode">The AST node type the member's builder should produce.</typeparam>
            /// <typeparam name="TBuilder">The actual builder type to be produced.</typeparam>
            /// <returns>The member <see cref="Builder"/>, or a new instance if this member is a node or is still empty.</returns>
            public TBuilder GetContactNameBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlName
            {
                return base.GetBuilder(factory, ref this.contactName);
            }

            /// <summary>
            /// Set the member's builder.
            /// </summary>
            /// <param name="builder">Associate a builder to this member. The node type build by the builder should
            /// match the expected type by this member, unless this member's current value is <c>null</c>.</param>
            /// <typeparam name="TNode">The type build by the given <paramref name="builder"/>. Must match the expeted
            /// member type or be a sub-class of it.</typeparam>
            /// <exception cref="System.ArgumentException">Thrown when type <typeparamref name="TNode"/> can't be 
            /// assigned to type <see cref="SqlName"/>.</exception>
            public void SetContactNameBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : SqlName 
            {
                this.contactName.SetBuilder (builder, this);
            }

            /// <summary>
            /// Get a <see cref="MemberProxy{T}"/> instance to provide setters and getters for <see cref="ContactName"/>.
            /// </summary>
            /// <returns>A <see cref="MemberProxy{T}"/> instance that encloses <see cref="ContactName"/>.</returns>
            public MemberProxy<SqlName> GetContactNameSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, (builder => ref builder.contactName));
            }
            #endregion

            #region Build.

            /// <summary>
            /// With an origin, building copies it, and any member left unset falls back to the
            /// origin's value through Copy's null handling.
            /// </summary>
            protected override SfContactPurposePair BuildImpl ()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.purpose.GetValue(),this.contactName.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, SfEmit supplies the fixed operator and attaches the
                    // builder's comments.
                    return SfEmit.Instance.ContactPurposePair(this.purpose.GetValue(),this.contactName.GetValue(), this.Comments);
                }
                catch (System.ArgumentNullException x)
                {
                    // A null member reported by SfEmit is turned into the builder's missing-member
                    // exception, so callers see which member was not set.
                    throw GetMissingMemberException (x);
                }
            }
            #endregion
        }
        #endregion
    }

    public class SfPrivacyPolicyEntityKey
        : SfCompound
    {
        /// <summary>
        /// Get the owned <see cref="SfKeyword"/> node part of this composite.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly SfKeyword Entity;
        /// <summary>
        /// Get part of type <see cref="SqlKeyword"/>
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly SqlKeyword Key;
        /// <summary>
        /// Get part of type <see cref="SqlPunctuator"/>
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Get the owned <see cref="SqlName"/> node part of this composite.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly SqlName ColumnName;
        /// <summary>
        /// Get part of type <see cref="SqlPunctuator"/>
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// Get the <see cref="string" /> name of this node type.
        /// </summary>
        public const string NodeName = "PrivacyPolicyEntityKey";
        /// <summary>
        /// Validation runs in the argument list before delegating, as in SfContactPurposePair. It
        /// throws on the first null member, checked in the order Entity, Key, Lpar, ColumnName,
        /// Rpar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfPrivacyPolicyEntityKey (SfKeyword entity,SqlKeyword key,SqlPunctuator lpar,SqlName columnName,SqlPunctuator rpar)
            : this ((MemberValidation (entity,key,lpar,columnName,rpar) ? entity : null), key, lpar, columnName, rpar, 0) { }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation (SfKeyword entity,SqlKeyword key,SqlPunctuator lpar,SqlName columnName,SqlPunctuator rpar)
        {
            string __reason = ((entity == null) ? "Entity" :
            ((key == null) ? "Key" :
            ((lpar == null) ? "Lpar" :
            ((columnName == null) ? "ColumnName" :
            ((rpar == null) ? "Rpar" : null)))));
            if (__reason != null)
            {
                throw new System.ArgumentNullException (__reason, "SfPrivacyPolicyEntityKey must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// This is the non-validating overload, chosen by the extra int. The deserializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfPrivacyPolicyEntityKey (SfKeyword entity,SqlKeyword key,SqlPunctuator lpar,SqlName columnName,SqlPunctuator rpar, int __filler)
            : base (0)
        {
            this.Entity = entity;
            this.Key = key;
            this.Lpar = lpar;
            this.ColumnName = columnName;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal SfPrivacyPolicyEntityKey (SfKeyword entity,SqlKeyword key,SqlPunctuator lpar,SqlName columnName,SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this (ref locationInfo, (MemberValidation (entity,key,lpar,columnName,rpar) ? entity : null), key, lpar, columnName, rpar)
        { }
        [ExcludeFromCodeCoverage]
        protected SfPrivacyPolicyEntityKey (ref LocationInfo locationInfo,SfKeyword entity,SqlKeyword key,SqlPunctuator lpar,SqlName columnName,SqlPunctuator rpar)
            : base (ref locationInfo, false)
        {
            this.Entity = entity;
            this.Key = key;
            this.Lpar = lpar;
            this.ColumnName = columnName;
            this.Rpar = rpar;
        }
        [ExcludeFromCodeCoverage]
        protected SfPrivacyPolicyEntityKey (ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError)
        { }
        [ExcludeFromCodeCoverage]
        protected internal SfPrivacyPolicyEntityKey (Sequence<PlainAtom> text) : base (text) { }
        /// <summary>
        /// Error-node form: all five members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfPrivacyPolicyEntityKey (ref LocationInfo locationInfo)
            : base (ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SfPrivacyPolicyEntityKey (PlainAtom node) : base (node) { }

        #region Overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType { get {
            return SfConstants.PrivacyPolicyEntityKey;
        } }

        /// <summary>
        /// The slot order 0..4 mirrors the clause text: Entity, Key, Lpar, ColumnName, Rpar.
        /// SlotCount returns 5 and the serializer uses the same order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot (int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(this.Entity);
                case 1: return slot.Fill(this.Key);
                case 2: return slot.Fill(this.Lpar);
                case 3: return slot.Fill(this.ColumnName);
                case 4: return slot.Fill(this.Rpar);
                default: throw new System.ArgumentException ("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }
        #endregion Overrides.

        private static SfPrivacyPolicyEntityKey.NodeFactory factory;

        /// <summary>
        /// Factory to build the base value for this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfPrivacyPolicyEntityKey, SfPrivacyPolicyEntityKey.Builder> Factory
        {
            get
            {
                return (SfPrivacyPolicyEntityKey.factory ?? (SfPrivacyPolicyEntityKey.factory = new NodeFactory ()));
            }
        }

        #region Builder/Copy.

        /// <summary>
        /// Only ColumnName can be replaced. The keywords and both parentheses are always carried
        /// over from this node, and passing null keeps the current column.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfPrivacyPolicyEntityKey Copy (SqlName columnName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SfPrivacyPolicyEntityKey copy = SfEmit.Instance.CreatePrivacyPolicyEntityKey(this.Entity,this.Key,this.Lpar,(columnName ?? this.ColumnName),this.Rpar);
            TrackCopy (copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace (ReplacerContext ctx)
        {
            // Every part, including keywords and punctuators, is passed through the replacer
            // context.
            return SfEmit.Instance.CreatePrivacyPolicyEntityKey(ctx.Apply(this.Entity),ctx.Apply(this.Key),ctx.Apply(this.Lpar),ctx.Apply(this.ColumnName),ctx.Apply(this.Rpar));
        }
        #endregion

        #region Factory for internal use.

        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory<SfPrivacyPolicyEntityKey, SfPrivacyPolicyEntityKey.Builder>
        {
            protected override SfPrivacyPolicyEntityKey CreateErrorNode (ref LocationInfo location)
            {
                return new SfPrivacyPolicyEntityKey (ref location);
            }
            protected override SfPrivacyPolicyEntityKey CreateErrorNode (Sequence<PlainAtom> text)
            {
                return new SfPrivacyPolicyEntityKey (text);
            }
            /// <summary>
            /// Creates a new appropriate <see cref="Builder"/> for the given node.
            /// </summary>
            /// <param name="node">The node to build from.</param>
            /// <returns>A new <see cref="Builder"/> which further inherits from
            /// <see cref="CompoundBuilder"/>.</returns>
            public override SfPrivacyPolicyEntityKey.Builder CreateBuilder (SfPrivacyPolicyEntityKey node)
            {
                return new SfPrivacyPolicyEntityKey.Builder (node);
            }
        }
        #endregion

        #region Serializer for PrivacyPolicyEntityKey.

        [ExcludeFromCodeCoverage]
        [Export (typeof (ISerializerDelegate))]
        internal class Serializer
            : CompoundSerializer<SfPrivacyPolicyEntityKey>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The write order must equal the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren (SfPrivacyPolicyEntityKey node, SerializerContext ctx)
            {
                ctx.Write (node.Entity);
                ctx.Write (node.Key);
                ctx.Write (node.Lpar);
                ctx.Write (node.ColumnName);
                ctx.Write (node.Rpar);
            }

            protected override SfPrivacyPolicyEntityKey CreateObject (SerializerContext ctx)
            {
                // The casts assume the stream holds the five parts in the order they were written.
                return new SfPrivacyPolicyEntityKey ((SfKeyword)ctx.Read (),(SqlKeyword)ctx.Read (),(SqlPunctuator)ctx.Read (),(SqlName)ctx.Read (),(SqlPunctuator)ctx.Read (), 0);
            }
        }
        // Hash key used as serialization identifier.
        private const long uniqueKey = 639276724022753960L;
        #endregion

        #region PrivacyPolicyEntityKey builder.
        /// <summary>
        /// A <see cref="CompoundBuilder"/> for <see cref="SfPrivacyPolicyEntityKey"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<SfPrivacyPolicyEntityKey>
        {
            /// <summary>
            /// Create new instance, optionally from a given node as basis.
            /// </summary>
            /// <param name="origin"><see cref=SfPrivacyPolicyEntityKey"/> that's intended to be
            /// either reconstructed or that is provided as starting point for modification.</param>
            public Builder (SfPrivacyPolicyEntityKey origin = default (SfPrivacyPolicyEntityKey)) : base (origin)
            {
                // Only ColumnName is held by the builder. The fixed tokens come from the origin or
                // from SfEmit.
                if (origin != null)
                {
                        this.columnName.Value = origin.ColumnName;
                }
            }

            #region Members.

            /// <summary>
            /// Should return unique alias for each type of node.
            /// </summary>
            public override int TypeId
            {
                get { return SfConstants.PrivacyPolicyEntityKey; }
            }
            private Member<SqlName> columnName;

            /// <summary>
            /// Get or set the <see cref="SqlName"/> value for <see cref="ColumnName"/>.
            /// </summary>
            /// <exception cref="ArgumentNullException">Thrown when the value for <see cref="ColumnName"/> is not provided.</exception>
            public SqlName ColumnName
            {
                get { return this.columnName.Value; }
                // Null values are rejected. An unset column is detected only at build time.
                set { this.columnName.SetValue(value ?? throw new System.ArgumentNullException ("value","ColumnName value can't be null."), this); }
            }

            /// <summary>
            /// Get the stored <see cref="Builder"/> for <see cref="ColumnName members"/>.
            /// </summary>
            /// <param name="factory">Factory used to build the <typeparamref name="TBuilder"/> object.</param>
            /// <typeparam name="TNode">The AST node type the member's builder should produce.</typeparam>
            /// <typeparam name="TBuilder">The actual builder type to be produced.</typeparam>
            /// <returns>The member <see cref="Builder"/>, or a new instance if this member is a node or is still empty.</returns>
            public TBuilder GetColumnNameBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlName
            {
                return base.GetBuilder(factory, ref this.columnName);
            }

            /// <summary>
            /// Set the member's builder.
            /// </summary>
            /// <param name="builder">Associate a builder to this member. The node type build by the builder should
            /// match the expected type by this member, unless this member's current value is <c>null</c>.</param>
            /// <typeparam name="TNode">The type build by the given <paramref name="builder"/>. Must match the expeted
            /// member type or be a sub-class of it.</typeparam>
            /// <exception cref="System.ArgumentException">Thrown when type <typeparamref name="TNode"/> can't be 
            /// assigned to type <see cref="SqlName"/>.</exception>
            public void SetColumnNameBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : SqlName 
            {
                this.columnName.SetBuilder (builder, this);
            }

            /// <summary>
            /// Get a <see cref="MemberProxy{T}"/> instance to provide setters and getters for <see cref="ColumnName"/>.
            /// </summary>
            /// <returns>A <see cref="MemberProxy{T}"/> instance that encloses <see cref="ColumnName"/>.</returns>
            public MemberProxy<SqlName> GetColumnNameSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, (builder => ref builder.columnName));
            }
            #endregion

            #region Build.

            /// <summary>
            /// With an origin, the build copies it and keeps the origin's tokens. An unset
            /// ColumnName keeps the origin's column.
            /// </summary>
            protected override SfPrivacyPolicyEntityKey BuildImpl ()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.columnName.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, SfEmit creates the keywords and parentheses and attaches
                    // the comments. A missing column surfaces as ArgumentNullException and is
                    // converted below.
                    return SfEmit.Instance.PrivacyPolicyEntityKey(this.columnName.GetValue(), this.Comments);
                }
                catch (System.ArgumentNullException x)
                {
                    throw GetMissingMemberException (x);
                }
            }
            #endregion
        }
        #endregion
    }
}
