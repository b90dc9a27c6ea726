/*
 * Models a DB2 REF type specification as an immutable syntax node with four children: the REF
 * keyword, an opening parenthesis, a type name and a closing parenthesis. Its Value reports a
 * user-defined SQL type. The internal constructors first reject any null child and then chain to
 * protected overloads that only store the fields. Copy, Replace and the nested Builder create new
 * nodes through Db2Emit. Tree traversal reads the children through GetSlot in source order, and
 * the nested Serializer writes and reads them in that same order.
 */
using System;
using System.Collections.Immutable;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class Db2RefType : SqlDataType
    {
        public const string NodeName = "RefType";

        #region Children

        /// <summary>
        /// Children in source order. GetSlot, the serializer and MemberValidation all list them in
        /// this order, so a new child has to be added to each of them.
        /// </summary>
        public readonly SqlKeyword Ref;
        public readonly SqlPunctuator Lpar;
        public readonly SqlName TypeName;
        public readonly SqlPunctuator Rpar;

        #endregion

        private static readonly Nil InitToken;

        /// <summary>
        /// Reading Db2LanguageServices.InitToken here makes Db2LanguageServices run its type
        /// initializer before the first node of this type is built.
        /// </summary>
        static Db2RefType()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        #region Constructors

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2RefType(
            SqlKeyword @ref,
            SqlPunctuator lpar,
            SqlName typeName,
            SqlPunctuator rpar
        )
            : this(MemberValidation(@ref, lpar, typeName, rpar) ? @ref : null, lpar, typeName, rpar, 0)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword @ref,
            SqlPunctuator lpar,
            SqlName typeName,
            SqlPunctuator rpar
        )
        {
            // Picks the name of the first null child, checked in the order Ref, Lpar, TypeName,
            // Rpar, or null when all four are present. For example, if lpar and rpar are both
            // null, only "Lpar" is reported.
            switch (
                @ref == null
                    ? "Ref"
                    : lpar == null
                        ? "Lpar"
                        : typeName == null
                            ? "TypeName"
                            : rpar == null
                                ? "Rpar"
                                : null
            )
            {
                case null:
                    break;

                // Any non-null name lands here and becomes the exception's parameter name, telling
                // the caller which child was missing.
                case var memberName:
                {
                    throw new ArgumentNullException(
                        memberName,
                        $"{nameof(Db2RefType)} must not contain null members."
                    );
                }
            }

            return true;
        }

        /// <summary>
        /// Stores the children without checking them. __filler only gives this overload a distinct
        /// signature. Callers that reach it directly, such as the serializer, skip the null check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2RefType(
            SqlKeyword @ref,
            SqlPunctuator lpar,
            SqlName typeName,
            SqlPunctuator rpar,
            int __filler
        )
            : base(0)
        {
            _ = InitToken;

            this.Ref = @ref;
            this.Lpar = lpar;
            this.TypeName = typeName;
            this.Rpar = rpar;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2RefType(
            SqlKeyword @ref,
            SqlPunctuator lpar,
            SqlName typeName,
            SqlPunctuator rpar,
            ref LocationInfo locationInfo
        )
            : this(ref locationInfo, MemberValidation(@ref, lpar, typeName, rpar) ? @ref : null, lpar, typeName, rpar)
        {
        }

        /// <summary>
        /// Location-aware storing overload. It passes false for the flag that the two-argument
        /// overload below forwards as isError.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2RefType(
            ref LocationInfo locationInfo,
            SqlKeyword @ref,
            SqlPunctuator lpar,
            SqlName typeName,
            SqlPunctuator rpar
        )
            : base(ref locationInfo, false)
        {
            _ = InitToken;

            this.Ref = @ref;
            this.Lpar = lpar;
            this.TypeName = typeName;
            this.Rpar = rpar;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2RefType(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;

        }

        /// <summary>
        /// Error node made from raw text by NodeFactory. The child fields are never assigned here,
        /// so they stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2RefType(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;

        }

        /// <summary>
        /// Error node made from a location by NodeFactory. It passes true for that isError flag and
        /// leaves every child field null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2RefType(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2RefType(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.RefType; } }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index to child in source order: 0 is the REF keyword, 1 the opening parenthesis, 2
            // the type name and 3 the closing parenthesis. The type name is passed as ICompound
            // and the tokens as Atom. A negative index or one of 4 or more throws.
            switch (index)
            {
                case 0: return slot.Fill((Atom)this.Ref);
                case 1: return slot.Fill((Atom)this.Lpar);
                case 2: return slot.Fill((ICompound)this.TypeName);
                case 3: return slot.Fill((Atom)this.Rpar);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of indexes GetSlot handles.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
#pragma warning disable CS8825 // Return type must be at least as visible as 'Operation<IAstNode>' due to the relaxed override compatibility in C# 9 - 12
        public static Factory<Db2RefType, Builder> Factory
#pragma warning restore CS8825 // Return type must be at least as visible as 'Operation<IAstNode>' due to the relaxed override compatibility in C# 9 - 12
        {
            // Created on first access and kept in the static field below, so later reads return
            // that same instance.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<Db2RefType, Builder>
        {
            protected override Db2RefType CreateErrorNode(ref LocationInfo location) { return new Db2RefType(ref location); }
            protected override Db2RefType CreateErrorNode(Sequence<PlainAtom> text) { return new Db2RefType(text); }
            public override Builder CreateBuilder(Db2RefType node) { return new Builder(node); }
        }

        #region Serialization

        /// <summary>
        /// Reported by the serializer as its Key. Keep it stable and distinct from the keys of
        /// other node types.
        /// </summary>
        private const long uniqueKey = 639276723740282450L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2RefType>
        {
            public override long Key { get { return Db2RefType.uniqueKey; } }
            /// <summary>
            /// Writes the four children in source order. CreateObject reads them back in exactly
            /// this order, so both methods must change together.
            /// </summary>
            protected override void WriteChildren(Db2RefType node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Ref);
                ctx.Write<SqlPunctuator>(node.Lpar);
                ctx.Write<SqlName>(node.TypeName);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            protected override Db2RefType CreateObject(SerializerContext ctx)
            {
                // Rebuilds the node through the non-validating storing constructor, casting each
                // value read back to its child type.
                return new Db2RefType((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2RefType Copy(
            SqlName typeName = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the type name can be swapped. Passing null keeps this node's type name, and the
            // keyword and both parentheses are reused as they are.
            var clone = Db2Emit.Instance.CreateRefType(this.Ref, this.Lpar, typeName ?? this.TypeName, this.Rpar);

            // Records the clone against this node through the inherited TrackCopy, using the token
            // source given by the caller or by the builder.
            this.TrackCopy(clone, trackerTokenSource);
            return clone;

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from each child after the replacer context has been applied to it,
            // in the same order as GetSlot.
            return Db2Emit.Instance.CreateRefType(
                ctx.Apply<SqlKeyword>(this.Ref),
                ctx.Apply<SqlPunctuator>(this.Lpar),
                ctx.Apply<SqlName>(this.TypeName),
                ctx.Apply<SqlPunctuator>(this.Rpar)
                );
        }

        public override string GetName(NameFormat format)
        {
            // Returns the same text for every NameFormat.
            return "REF TYPE";
        }

        public override SqlType Value
        {
            get
            {
                return SqlType.UserDefined;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
        public class Builder : CompoundBuilder<Db2RefType>
        {

            #region Fields

            /// <summary>
            /// The only editable child. The builder has no members for the keyword or the
            /// parentheses.
            /// </summary>
            private Member<SqlName> typeName;

            #endregion
            public Builder(Db2RefType origin = null)
                : base(origin)
            {
                // Seeds the type name from the origin, so an unedited builder reproduces the
                // origin's name.
                if (origin != null)
                {
                    this.typeName.Value = origin.TypeName;
                    
                }

            }

            public override int TypeId => Db2Constants.RefType;


            public SqlName TypeName
            {
                get
                {
                    return this.typeName.Value;
                }

                set
                {
                    // Null is refused here. The type name can still end up unset if it is never
                    // assigned.
                    if (value == null)
                        throw new ArgumentNullException(nameof(value), "TypeName value can't be null.");

                    this.typeName.SetValue(value, this);
                }
            }

            /// <summary>
            /// Returns a child builder for the type name, created through the given factory and
            /// kept in the typeName member.
            /// </summary>
            public TBuilder GetTypeNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.typeName);
            }
            public void SetTypeNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.typeName.SetBuilder(builder, this);
            }

            /// <summary>
            /// Exposes the typeName member as a proxy. The static lambda returns a reference to the
            /// field, so the proxy works on this builder's own storage.
            /// </summary>
            public MemberProxy<SqlName> GetTypeNameSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.typeName!);
            }

            protected override Db2RefType BuildImpl()
            {
                // With an origin, the keyword and parentheses come from the origin and only the
                // type name is taken from the member. A null value keeps the origin's name,
                // because Copy treats null that way.
                if (this.Origin != null)
                    return this.Origin.Copy(typeName: this.typeName.GetValue(), trackerTokenSource: this.CopyTrackerToken);

                try
                {
                    // Without an origin, the node comes from Db2Emit.RefType, which receives only
                    // the type name and the builder's comments.
                    return Db2Emit.Instance.RefType(typeName: this.typeName.GetValue(), comments: this.Comments);


                }
                catch (ArgumentNullException e)
                {
                    // Any ArgumentNullException raised while creating the node is rethrown as the
                    // builder's missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
