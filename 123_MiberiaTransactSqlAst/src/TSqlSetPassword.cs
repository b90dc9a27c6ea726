/*
 * Defines the T-SQL syntax-tree node for setting a password: a PASSWORD keyword, an equals
 * operator and a value expression, followed by an optional HASHED keyword and an optional password
 * option. Construction, validation, slot access, serialization and building follow the same
 * pattern as the other compound nodes. The three required members are null-checked by the internal
 * constructors, and the two optional members are held as Option values that fill slots and
 * serialize themselves. The Builder edits only Value, Hashed and PasswordOption. Its three-state
 * Hashed flag is turned into an Option when a node is copied, and the password option can come
 * either from a stored node or from a child builder.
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
    // Class: SetPassword
    //############################################################################

    /// <summary>
    /// ast_class SetPassword : SetOption
    ///  members
    ///      password member required Password ast_as_is;
    ///      equal : operator ("=") required Equal ast_static;
    ///      value : SqlExpr required ast_as_is Value;
    ///      hashed : token ("HASHED") optional Hashed;
    ///      passwordOption : SetPasswordOption optional PasswordOption ast_as_is;
    ///   end
    /// ast_class_end
    /// </summary>
    public class TSqlSetPassword : TSqlCompound, ISqlSetOption
    {
        #region Members
        /// <summary>
        /// The PASSWORD keyword.
        /// </summary>
        public readonly TSqlKeyword Password;

        /// <summary>
        /// The "=" operator.
        /// </summary>
        public readonly SqlOperator Equal;

        /// <summary>
        /// The password value.
        /// </summary>
        public readonly SqlExpr Value;

        /// <summary>
        /// The optional HASHED token.
        /// </summary>
        public readonly Option<TSqlKeyword> Hashed;

        /// <summary>
        /// The optional password option.
        /// </summary>
        public readonly Option<TSqlSetPasswordOption> PasswordOption;
        #endregion

        #region Constructors
        /// <summary>
        /// Factory method for TSqlSetPassword nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlSetPassword(TSqlKeyword password, SqlOperator equal, SqlExpr value, Option<TSqlKeyword> hashed, Option<TSqlSetPasswordOption> passwordOption)
            : this(MemberValidation(password, equal, value) ? password : null, equal, value, hashed, passwordOption, 0)
        {
        }

        /// <summary>
        /// Checks only the three required members, in slot order, and throws for the first null
        /// one; the optional Hashed and PasswordOption members are not checked. It returns true so
        /// it can run inside the chained constructor call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TSqlKeyword password, SqlOperator equal, SqlExpr value)
        {
            var memberName =
                password == null ? "Password" :
                equal == null ? "Equal" :
                value == null ? "Value" :
                null;

            if (memberName != null) throw new ArgumentNullException(memberName, "TSqlSetPassword must not contain null members.");

            return true;
        }

        /// <summary>
        /// Constructor for TSqlSetPassword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetPassword(TSqlKeyword password, SqlOperator equal, SqlExpr value, Option<TSqlKeyword> hashed, Option<TSqlSetPasswordOption> passwordOption, int __filler)
            : base(0)
        {
            // Non-validating assignment used by the validating constructor and by deserialization;
            // the trailing int separates it from the internal overload with the same member
            // parameters.
            this.Password = password;
            this.Equal = equal;
            this.Value = value;
            this.Hashed = hashed;
            this.PasswordOption = passwordOption;
        }
        #endregion

        #region Location Constructors

        /// <summary>
        /// Validating constructor that also records the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlSetPassword(TSqlKeyword password, SqlOperator equal, SqlExpr value, Option<TSqlKeyword> hashed, Option<TSqlSetPasswordOption> passwordOption, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(password, equal, value) ? password : null, equal, value, hashed, passwordOption)
        {
        }

        /// <summary>
        /// Passes false to the base constructor, so this is a regular node and not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetPassword(ref LocationInfo locationInfo, TSqlKeyword password, SqlOperator equal, SqlExpr value, Option<TSqlKeyword> hashed, Option<TSqlSetPasswordOption> passwordOption)
            : base(ref locationInfo, false)
        {
            this.Password = password;
            this.Equal = equal;
            this.Value = value;
            this.Hashed = hashed;
            this.PasswordOption = passwordOption;
        }
    
        /// <summary>
        /// Constructor for error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetPassword(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        #endregion

    
        #region Non-location Constructors
        /// <summary>
        /// Constructor for error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlSetPassword(Sequence<PlainAtom> text) : base(text)
        { 
        }
        #endregion

        #region Node Name

        /// <summary>
        /// Compile-time name of the node, without the TSql prefix.
        /// </summary>
        public const string NodeName = "SetPassword";

        #endregion

        #region Abstract Members
        /// <summary>
        /// Gets the AstType
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.SetPassword; } }

        /// <summary>
        /// Slots 0 to 4 follow member order. The optional members fill the slot through Option.Fill
        /// instead of slot.Fill, and any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Password);
                case 1: return slot.Fill(this.Equal);
                case 2: return slot.Fill(this.Value);
                case 3: return this.Hashed.Fill(ref slot);
                case 4: return this.PasswordOption.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        #endregion

        /// <summary>
        /// Error-node constructor: passes true to the base constructor and assigns no members.
        /// NodeFactory uses it for error recovery at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlSetPassword(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { 
        }

        /// <summary>
        /// Constructor for AST nodes that are atoms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetPassword(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Must match the five indices handled by GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        /// <summary>
        /// Lazily created factory, cached after the first read of Factory.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Gets the constructor class for this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlSetPassword, Builder> Factory
        {
            // Creates the NodeFactory on first access and returns the cached instance after that.
            get { return TSqlSetPassword.factory ?? (TSqlSetPassword.factory = new NodeFactory()); }
        }

        /// <summary>
        /// Password and Equal are always reused. A null value keeps Value, and a null
        /// passwordOption keeps PasswordOption. The bool? hashed has three states: null keeps the
        /// current Hashed, true inserts the HASHED keyword, and false clears it to an empty option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlSetPassword Copy(SqlExpr value = null, bool? hashed = null, Option<TSqlSetPasswordOption>? passwordOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Worked case: Copy(hashed: false) on a node that has HASHED yields Option.Empty for
            // Hashed, while Copy() leaves Hashed unchanged.
            var copy = TSqlEmit.Instance.CreateSetPassword(Password, Equal, value ?? Value, hashed.HasValue ? (hashed.Value ? (Option<TSqlKeyword>)(TSqlKeyword)Keyword.Hashed : Option.Empty) : Hashed, passwordOption.HasValue ? passwordOption.Value : this.PasswordOption);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from each child passed through ctx.Apply, optional members included,
        /// in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateSetPassword(ctx.Apply(Password), ctx.Apply(Equal), ctx.Apply(Value), ctx.Apply(Hashed), ctx.Apply(PasswordOption));
        }

        /// <summary>
        /// Creates error nodes from a location or from raw text, and creates builders seeded from
        /// an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        sealed class NodeFactory : Zenletia.Common.AST.Factory<TSqlSetPassword, Builder>
        {
            /// <summary>
            /// Makes an error node at the given location.
            /// </summary>
            protected override TSqlSetPassword CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlSetPassword(ref location);
            }

            
            /// <summary>
            /// Makes an error node.
            /// </summary>
            protected override TSqlSetPassword CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlSetPassword(text);
            }

            /// <summary>
            /// Create a builder for the given node.
            /// </summary>
            public override TSqlSetPassword.Builder CreateBuilder(TSqlSetPassword node)
            {
                return new TSqlSetPassword.Builder(node);
            }
        }

        /// <summary>
        /// Serializer class
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlSetPassword>
        {
            /// <summary>
            /// Fixed key that identifies this node type's serializer.
            /// </summary>
            public override long Key { get { return TSqlSetPassword.uniqueKey; } }

            /// <summary>
            /// Serializes the specific contents of the node that are not an Ast
            /// </summary>
            /// <param name="node">The node.</param>
            /// <param name="ctx">The ctx.</param>
            protected override void WriteChildren(TSqlSetPassword node, SerializerContext ctx)
            {
                // The order must match CreateObject exactly: the three required children first,
                // then the two options.
                ctx.Write(node.Password);
                ctx.Write(node.Equal);
                ctx.Write(node.Value);
                // Optional members write themselves, so an absent option still takes up its
                // position and is read back by Option<T>.Read.
                node.Hashed.Serialize(ctx);
                node.PasswordOption.Serialize(ctx);
            }

            /// <summary>
            /// Pretty much deserializes the node and creates an instance of it.
            /// </summary>
            /// <param name="ctx">The ctx.</param>
            /// <returns></returns>
            protected override TSqlSetPassword CreateObject(SerializerContext ctx)
            {
                // Builds through the non-validating constructor; each read position must match the
                // written type.
                return new TSqlSetPassword(
                    (TSqlKeyword)ctx.Read(),
                    (SqlOperator)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    Option<TSqlKeyword>.Read(ctx),
                    Option<TSqlSetPasswordOption>.Read(ctx),
                    0);
            }
        }

        /// <summary>
        /// Serialization key constant returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723842012715L;

        /// <summary>
        /// Recursive builder for TSqlSetPassword.
        ///  members
        ///      password member required Password ast_as_is;
        ///      equal : operator ("=") required Equal ast_static;
        ///      value : SqlExpr required ast_as_is Value;
        ///      hashed : token ("HASHED") optional Hashed;
        ///      passwordOption : SetPasswordOption optional PasswordOption ast_as_is;
        ///   end
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public class Builder : CompoundBuilder<TSqlSetPassword>
        {
            /// <summary>
            /// Holds either a finished SqlExpr or a child builder. The builder keeps no Password or
            /// Equal, because those are not editable here.
            /// </summary>
            BaseBuilder.Member<SqlExpr> value;
            /// <summary>
            /// Three-state flag: null means not set, so a copy keeps the origin's Hashed; true adds
            /// HASHED and false removes it.
            /// </summary>
            bool? hashed;
            BaseBuilder.Member<TSqlSetPasswordOption> passwordOption;
            
            public Builder(TSqlSetPassword origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.value.Value = origin.Value;
                    // Set to true only when the origin has HASHED; otherwise it stays null, and
                    // BuildImpl's Copy then keeps the origin's absent Hashed.
                    if (origin.Hashed.HasValue) this.hashed = origin.Hashed.HasValue;
                    // Stored only when present, so an origin without a password option leaves the
                    // member empty.
                    if (origin.PasswordOption.HasValue) this.passwordOption.Value = origin.PasswordOption.Value;
                }
            }

            public override int TypeId { get { return TSqlConstants.SetPassword; } }

            /// <summary>
            /// Node getter and setter for Value.
            /// </summary>
            public SqlExpr Value
            {
                get { return this.value.Value; }
                set
                {
                    // Value is required, so null throws before SetValue runs, with or without an
                    // origin.
                    this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
                }
            }
            
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : SqlExpr 
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder(factory, ref this.value);
            }
            
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr 
            {
                this.value.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlExpr> GetValueSlot() { return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.value); }
            
            /// <summary>
            /// Node getter and setter for Hashed.
            /// </summary>
            public bool? Hashed { get { return this.hashed; } set { this.hashed = value; this.SetModified(); } }
            
            /// <summary>
            /// Node getter and setter for PasswordOption.
            /// </summary>
            public TSqlSetPasswordOption PasswordOption
            {
                get { return this.passwordOption.Value; }
                set
                {
                    // Accepts null, because the password option is optional.
                    this.passwordOption.SetValue(value, this);
                }
            }
            
            public TBuilder GetPasswordOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : TSqlSetPasswordOption 
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder for the password option through the given factory,
                // stored in the field by reference.
                return base.GetBuilder(factory, ref this.passwordOption);
            }
            
            public void SetPasswordOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlSetPasswordOption 
            {
                this.passwordOption.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The ref lambda gives the proxy direct access to this builder's passwordOption field.
            /// </summary>
            public MemberProxy<TSqlSetPasswordOption> GetPasswordOptionSlot() { return BaseBuilder.CreateMemberProxy<Builder, TSqlSetPasswordOption>(this, builder => ref builder.passwordOption); }
                        

            /// <summary>
            /// The password option is taken from its child builder's Build result when a child
            /// builder is set, and otherwise from the stored value. The same rule applies on both
            /// the copy path and the emit path.
            /// </summary>
            protected override TSqlSetPassword BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the rebuilt password option is passed to Copy wrapped with
                    // Option.New.
                    return this.Origin.Copy(this.value.GetValue(), this.hashed, Option.New(((IBuilder<TSqlSetPasswordOption>)passwordOption.Builder)?.Build() ?? passwordOption.Value), this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, the emitter builds the node from the value, the Hashed
                    // flag and the password option.
                    return TSqlEmit.Instance.SetPassword(this.value.GetValue(), this.hashed, ((IBuilder<TSqlSetPasswordOption>)passwordOption.Builder)?.Build() ?? passwordOption.Value, this.Comments);
                }
                catch (ArgumentNullException npe)
                {
                    // Turns the emitter's null-argument failure into the builder's missing-member
                    // exception.
                    throw this.GetMissingMemberException(npe);
                }
            }
            
        }
    }
}
