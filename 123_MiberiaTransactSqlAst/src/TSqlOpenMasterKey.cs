/*
 * Defines the immutable syntax-tree node for a T-SQL statement that opens the master key with a
 * password, holding seven fixed tokens and one expression child. The validating constructors
 * reject a null in any of the eight children and name the first one in syntax order, while the
 * serializer and the error paths skip that check. The eight children are reached by index through
 * GetSlot and SlotCount, and Replace, the serializer and Copy all walk them in that order. Nodes
 * are never changed in place: Copy, Replace and the nested Builder make new nodes through
 * TSqlEmit, and only the password expression can be swapped through Copy or the Builder.
 */
using System;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;

#pragma warning disable 1591


namespace Miberia.Transact.Sql.Ast
{
  using Zenletia.Common;

    /// <summary>
    /// Represents a OpenMasterKey statement in a Transact SQL language script.
    /// </summary>
    /// <remarks>
    /// Syntax of the statement: <code>
    /// TSqlOpenMasterKey := "OPEN" "MASTER" "KEY" "DECRYPTION" "BY" "PASSWORD" "=" PasswordValue
    /// </code>
    /// </remarks>
    public class TSqlOpenMasterKey : SqlStat, ISqlTopLevelStatement, ISqlStatement, IStatement, IAst, IVisitable<IAst>, ILocatable, ISqlCompound, ICompound, ISql, IScriptTopLevelElement, ITSqlAst
    {
        /// <summary>
        /// Slots 0 to 6 hold the fixed tokens in the order they appear in the statement text.
        /// </summary>
        public readonly SqlKeyword Open;
        public readonly SqlKeyword Master;
        public readonly SqlKeyword Key;
        /// <summary>
        /// Decryption and Password are typed TSqlKeyword, unlike the SqlKeyword tokens around them.
        /// The casts in the serializer's CreateObject depend on this typing at slots 3 and 5.
        /// </summary>
        public readonly TSqlKeyword Decryption;
        public readonly SqlKeyword By;
        public readonly TSqlKeyword Password;
        public readonly SqlOperator Equal;
        /// <summary>
        /// Slot 7 accepts any SqlExpr, and it is the only child that Copy or the Builder can
        /// replace.
        /// </summary>
        public readonly SqlExpr PasswordValue;
        public const string NodeName = "OpenMasterKey";

        #region Initialization

            /// <summary>
            /// Each constructor reads this as a discard. The class has no static constructor, so
            /// without that read C# may delay this initializer, and the
            /// TSqlLanguageServices.InitToken read inside it, until a static field is used.
            /// </summary>
            private static readonly Nil InitToken = TSqlLanguageServices.InitToken;
        
        #endregion

        #region Constructors

            
            // Required by diff matching and serialization mechanisms.
            [ExcludeFromCodeCoverage]
            internal TSqlOpenMasterKey(SqlKeyword open, SqlKeyword master, SqlKeyword key, TSqlKeyword decryption, SqlKeyword by, TSqlKeyword password, SqlOperator equal, SqlExpr passwordValue) : this(MemberValidation(open, master, key, decryption, by, password, equal, passwordValue) ? open : default(SqlKeyword), master, key, decryption, by, password, equal, passwordValue, 0){ }

            /// <summary>
            /// Runs inside the constructor-initializer argument list, where no statements are
            /// allowed. It throws or returns true, so open is always forwarded unchanged.
            /// </summary>
            [ExcludeFromCodeCoverage]
            static bool MemberValidation(SqlKeyword open, SqlKeyword master, SqlKeyword key, TSqlKeyword decryption, SqlKeyword by, TSqlKeyword password, SqlOperator equal, SqlExpr passwordValue)
            {
               // The conditional chain tests members in syntax order and stops at the first null.
               // For example, with key and by both null, message is Key and by is never reported.
               string message = open == null ? "Open" : master == null ? "Master" : key == null ? "Key" : decryption == null ? "Decryption" : by == null ? "By" : password == null ? "Password" : equal == null ? "Equal" : passwordValue == null ? "PasswordValue" : null;
               if(message != null)
               {
                  // The member name becomes the exception's ParamName, and the fixed text becomes
                  // its message.
                  throw new ArgumentNullException(message, "TSqlOpenMasterKey must not contain null members.");
               }
               return true;
            }

            /// <summary>
            /// Unchecked constructor. The trailing int exists only to give it a signature distinct
            /// from the validating eight-argument one, and the serializer calls it, so deserialized
            /// nodes are not null-checked.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected TSqlOpenMasterKey(SqlKeyword open, SqlKeyword master, SqlKeyword key, TSqlKeyword decryption, SqlKeyword by, TSqlKeyword password, SqlOperator equal, SqlExpr passwordValue, int __filler) : base(0)
            {
                _ = InitToken;
                this.Open = open;
                this.Master = master;
                this.Key = key;
                this.Decryption = decryption;
                this.By = by;
                this.Password = password;
                this.Equal = equal;
                this.PasswordValue = passwordValue;
            }

            /// <summary>
            /// Validating variant carrying a source location. It chains into the location-first
            /// constructor, whose parameter order keeps the two signatures apart.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal TSqlOpenMasterKey(SqlKeyword open, SqlKeyword master, SqlKeyword key, TSqlKeyword decryption, SqlKeyword by, TSqlKeyword password, SqlOperator equal, SqlExpr passwordValue, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(open, master, key, decryption, by, password, equal, passwordValue) ? open : default(SqlKeyword), master, key, decryption, by, password, equal, passwordValue){ }
            
            /// <summary>
            /// Plain assignment with the node flagged as not an error; the null check happens only
            /// when this is reached through the constructor above.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected TSqlOpenMasterKey(ref LocationInfo locationInfo, SqlKeyword open, SqlKeyword master, SqlKeyword key, TSqlKeyword decryption, SqlKeyword by, TSqlKeyword password, SqlOperator equal, SqlExpr passwordValue) : base(ref locationInfo, isError:false)
            {
                _ = InitToken;
                this.Open = open;
                this.Master = master;
                this.Key = key;
                this.Decryption = decryption;
                this.By = by;
                this.Password = password;
                this.Equal = equal;
                this.PasswordValue = passwordValue;
            }

            // For creating error nodes (due to parsing errors).
            [ExcludeFromCodeCoverage]
            protected TSqlOpenMasterKey(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
            {
               // Error nodes never assign any of the eight fields, so all children stay null here.
               _ = InitToken;
            }

            // For creating lexical error nodes (due to lexical errors).
            [ExcludeFromCodeCoverage]
            protected internal TSqlOpenMasterKey(Sequence<PlainAtom> text) : base(text)
            {
               // The raw text goes to the base class, and the eight children remain null.
               _ = InitToken;
            }

            // For creating missing nodes (needed for merge conflicts).
            [ExcludeFromCodeCoverage]
            protected internal TSqlOpenMasterKey(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
            {
               _ = InitToken;
            }

            /// <summary>
            /// Special copy constructor that creates missing token copies of terminals in the node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected TSqlOpenMasterKey(PlainAtom node) : base(node) { _ = InitToken; }

        #endregion

        #region Properties

            ///<summary>
            /// NodeTypeId.
            ///</summary>
            [ExcludeFromCodeCoverage]
            protected override int AstType
            {
                // Same constant as Builder.TypeId, so a node and its builder agree on the kind.
                get { return TSqlConstants.OpenMasterKey; }
            }

        #endregion

        #region Implements Compound

            /// <summary>
            /// Indices follow the syntax: 0 Open, 1 Master, 2 Key, 3 Decryption, 4 By, 5 Password,
            /// 6 Equal, 7 PasswordValue. Index 8, or any negative index, throws ArgumentException.
            /// Adding or reordering a child means changing this switch, SlotCount, Replace, Copy
            /// and the serializer together.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override int GetSlot(int index, ref Slot slot)
            {
                switch (index)
                {
                    case 0: return slot.Fill(this.Open);
                    case 1: return slot.Fill(this.Master);
                    case 2: return slot.Fill(this.Key);
                    case 3: return slot.Fill(this.Decryption);
                    case 4: return slot.Fill(this.By);
                    case 5: return slot.Fill(this.Password);
                    case 6: return slot.Fill(this.Equal);
                    case 7: return slot.Fill(this.PasswordValue);
                    default : throw new ArgumentException("Index out of bounds");
                }
            }

            /// <summary>
            /// Must match the eight cases in GetSlot, so a loop from 0 to SlotCount-1 never reaches
            /// the throwing default.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override int SlotCount
            {
                get { return 8; }
            }

        #endregion

        #region Factory

            [ExcludeFromCodeCoverage]
            public static Factory<TSqlOpenMasterKey,Builder> Factory {
                // Built on first read and cached in the static field, so later reads return the
                // same NodeFactory.
                get { return factory ?? (factory = new NodeFactory()); }
            }
            static NodeFactory factory;

            [ExcludeFromCodeCoverage]
            class NodeFactory : Factory<TSqlOpenMasterKey,Builder> {

                /// <summary>
                /// Missing-node path through the location-only constructor: the node is flagged as
                /// an error and every child is null.
                /// </summary>
                protected override TSqlOpenMasterKey CreateErrorNode(ref LocationInfo location)
                {
                    return new TSqlOpenMasterKey(ref location);
                }
                /// <summary>
                /// Lexical-error path: wraps the unparsed text run.
                /// </summary>
                protected override TSqlOpenMasterKey CreateErrorNode(Sequence<PlainAtom> text)
                {
                    return new TSqlOpenMasterKey(text);
                }

                /// <summary>
                /// The builder is seeded from node, so building it unchanged reproduces that node.
                /// </summary>
                public override Builder CreateBuilder(TSqlOpenMasterKey node)
                {
                    return new Builder(node);
                }
            }

            /// <summary>
            /// Type indentifier of the underlying serializable data node.
            /// </summary>
            const long uniqueKey = 639277809017771392;

        #endregion

        #region Copy

            /// <summary>
            /// Only passwordValue can be overridden, and the seven tokens are reused from this
            /// node. A null argument keeps the current expression, so Copy() with no arguments
            /// gives a node with the same children, linked to this one by TrackCopy.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TSqlOpenMasterKey Copy(SqlExpr passwordValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
            {
                var result = TSqlEmit.Instance.CreateOpenMasterKey(
                    this.Open, 
                    this.Master, 
                    this.Key, 
                    this.Decryption, 
                    this.By, 
                    this.Password, 
                    this.Equal, 
                    passwordValue ?? this.PasswordValue
                );
                result.TrackCopy(this, trackerTokenSource);
                return result;
            }
            [ExcludeFromCodeCoverage]
            protected override Compound Replace(ReplacerContext ctx)
            {
               // Unlike Copy, this applies ctx to every child, tokens included, in slot order, so
               // a replacer can substitute any of the eight.
               return TSqlEmit.Instance.CreateOpenMasterKey(ctx.Apply(this.Open), ctx.Apply(this.Master), ctx.Apply(this.Key), ctx.Apply(this.Decryption), ctx.Apply(this.By), ctx.Apply(this.Password), ctx.Apply(this.Equal), ctx.Apply(this.PasswordValue));
            }

        #endregion

        #region ILanguageCompound

            [ExcludeFromCodeCoverage]
            public override LanguageServices Services
            {
                get { return TSqlLanguageServices.Instance; }
            }

        #endregion
        
        #region Serialization

            /// <summary>
            /// Exported as an ISerializerDelegate for MEF discovery; Key ties it to this node type
            /// through uniqueKey.
            /// </summary>
            [ExcludeFromCodeCoverage]
            [Export(typeof(ISerializerDelegate))]
            internal class Serializer : CompoundSerializer<TSqlOpenMasterKey>
            {
                public override long Key
                {
                    get { return TSqlOpenMasterKey.uniqueKey; }
                }
                /// <summary>
                /// Writes the eight children in slot order. CreateObject reads them back by
                /// position, so the two lists must match one to one.
                /// </summary>
                protected override void WriteChildren(TSqlOpenMasterKey node, SerializerContext ctx)
                {
                    ctx.Write(node.Open);
                    ctx.Write(node.Master);
                    ctx.Write(node.Key);
                    ctx.Write(node.Decryption);
                    ctx.Write(node.By);
                    ctx.Write(node.Password);
                    ctx.Write(node.Equal);
                    ctx.Write(node.PasswordValue);
                }
                protected override TSqlOpenMasterKey CreateObject(SerializerContext ctx)
                {
                    // Reads and casts each value in the order it was written; a value of another
                    // reference type raises InvalidCastException. Uses the unchecked constructor,
                    // so null children pass through.
                    return new TSqlOpenMasterKey((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
                }
            }

        #endregion

        #region Builders

            /// <summary>
            /// Builder class for TSqlOpenMasterKey that lets you modify instances.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public class Builder : CompoundBuilder<TSqlOpenMasterKey>
            {
                /// <summary>
                /// With an origin, starts from its password expression. The seven tokens have no
                /// builder members and are taken from the origin when one exists.
                /// </summary>
                public Builder(TSqlOpenMasterKey origin = null) : base(origin)
                {
if(origin != null) {
                        passwordValue.Value = origin.PasswordValue;
}
}
                
                /// <summary>
                /// NodeTypeId.
                /// </summary>
                public override int TypeId
                {
                    get { return TSqlConstants.OpenMasterKey; }
                }

                private BaseBuilder.Member<SqlExpr> passwordValue;
                public SqlExpr PasswordValue
                {
                    get { return passwordValue.Value; }
                    // Rejects null immediately, so the expression can never be cleared through
                    // this setter.
                    set { passwordValue.SetValue(value ?? throw new ArgumentNullException("value", "PasswordValue value can't be null."), this); }
                }
                /// <summary>
                /// Hands out a nested builder that works on the member field by reference, so its
                /// result becomes this builder's PasswordValue.
                /// </summary>
                public TBuilder GetPasswordValueBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
                {
                    return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref passwordValue);
                }
                public void SetPasswordValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
                {
                    passwordValue.SetBuilder(builder, this);
                }
                public MemberProxy<SqlExpr> GetPasswordValueSlot() {
                    // The ref-returning lambda lets the proxy read and write this builder's member
                    // field directly.
                    return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.passwordValue);
                }
                
                /// <summary>
                /// With an origin, delegates to Copy with the current expression and
                /// CopyTrackerToken, and Comments is not passed on that path. Otherwise it builds
                /// from scratch through TSqlEmit, and any ArgumentNullException from that call is
                /// turned into the builder's missing-member exception.
                /// </summary>
                protected override TSqlOpenMasterKey BuildImpl()
                {
                    if(this.Origin != null) {
                        return this.Origin.Copy(passwordValue.GetValue(), CopyTrackerToken);
                    }
                    try {
                        return TSqlEmit.Instance.OpenMasterKey(passwordValue.GetValue(), Comments);
                    }
                    catch(ArgumentNullException e) {
                        throw GetMissingMemberException(e);
                    }
                }
                
            }
        #endregion
    }
}
