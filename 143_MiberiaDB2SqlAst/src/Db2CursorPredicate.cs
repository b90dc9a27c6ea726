/*
 * Represents a DB2 cursor predicate as an immutable SQL expression node. It holds an operand
 * expression, an IS keyword, an optional NOT keyword and a Db2FoundOpenKeyword. The internal
 * constructors first check that the three required members are non-null, then chain to protected
 * constructors that only assign fields. The serializer and the error-node factory call the
 * protected constructors directly. Generic tree code reads the children by slot index, copies and
 * replacements are rebuilt through Db2Emit, and the nested Builder either copies an origin node or
 * emits a new one from its own fields.
 */
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using SymbolId = System.UInt64;

namespace Miberia.DB2.Sql.Ast {public class Db2CursorPredicate : Miberia.AnsiSql.AST.SqlExpr, IDb2Ast, Zenletia.Common.AST.IAst
            , Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable
        {

            /// <summary>
            /// The slot order used by GetSlot, the serializer and Replace is Expr, Is, Not,
            /// Keyword; only Not may be empty.
            /// </summary>
            public readonly Miberia.AnsiSql.AST.SqlExpr Expr;
            public readonly Miberia.AnsiSql.AST.SqlKeyword Is;
            public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> Not;
            public readonly Db2FoundOpenKeyword Keyword;
            
            public const string NodeName = "CursorPredicate";

            /// <summary>
            /// Assigned once in the static constructor from Db2LanguageServices.InitToken; every
            /// instance constructor reads it and discards the value.
            /// </summary>
            private static readonly Zenletia.Common.Nil InitToken;
            /// <summary>
            /// Created on the first access of Factory and reused after that.
            /// </summary>
            private static NodeFactory factory;
            /// <summary>
            /// Exposed as Serializer.Key, the number the serialization framework associates with
            /// this node type.
            /// </summary>
            private const long uniqueKey = 639276723740537344L;

            /// <summary>
            /// Reports relational-and-type-testing precedence to the SqlExpr base for this node.
            /// </summary>
            protected override Miberia.AnsiSql.AST.Precedence Precedence => Miberia.AnsiSql.AST.Precedence.RelationalAndTypeTesting;

            /// <summary>
            /// Validation runs inside the this(...) argument list, so it happens before the chained
            /// constructor assigns anything. MemberValidation either throws or returns true, so the
            /// conditional always passes expr through unchanged; the trailing 0 only selects the
            /// non-validating overload.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal Db2CursorPredicate(Miberia.AnsiSql.AST.SqlExpr expr, Miberia.AnsiSql.AST.SqlKeyword @is, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @not, Db2FoundOpenKeyword keyword) :
                this(MemberValidation(expr, @is, keyword) ? expr : null, @is, @not, keyword, 0)
            {
            }

            /// <summary>
            /// Checks Expr, Is and Keyword in that order and throws ArgumentNullException naming
            /// the first null one; Not is an Option and is not checked. For example, a non-null
            /// expr with a null is gives the parameter name Is, even when keyword is also null.
            /// </summary>
            [ExcludeFromCodeCoverage]
            static bool MemberValidation(Miberia.AnsiSql.AST.SqlExpr expr, Miberia.AnsiSql.AST.SqlKeyword @is, Db2FoundOpenKeyword keyword)
            {
                var nullpropname =
                    expr == null ? "Expr" :
                    @is == null ? "Is" :
                    keyword == null ? "Keyword" :
                    null;
                
                if (nullpropname != null)
                    throw new ArgumentNullException(nullpropname, @"Db2CursorPredicate must not contain null members.");
                return true;
            }
            
            /// <summary>
            /// Assigns the fields without null checks; the serializer's CreateObject uses this
            /// overload, so deserialized nodes skip MemberValidation. The int parameter only
            /// distinguishes the signature.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected Db2CursorPredicate(Miberia.AnsiSql.AST.SqlExpr expr, Miberia.AnsiSql.AST.SqlKeyword @is, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @not, Db2FoundOpenKeyword keyword, int __filler) 
                : base(0)
            {
                _ = InitToken;
                this.Expr = expr;
                this.Is = @is;
                this.Not = @not;
                this.Keyword = keyword;
            }

            /// <summary>
            /// Performs the same validation as the plain internal constructor, but the node carries
            /// the given location and is created with isError false.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal Db2CursorPredicate(Miberia.AnsiSql.AST.SqlExpr expr, Miberia.AnsiSql.AST.SqlKeyword @is, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @not, Db2FoundOpenKeyword keyword, ref Zenletia.Common.AST.LocationInfo locationInfo) 
                : this(ref locationInfo, MemberValidation(expr, @is, keyword) ? expr : null, @is, @not, keyword)
            {
            }
            
            [ExcludeFromCodeCoverage]
            protected Db2CursorPredicate(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlExpr expr, Miberia.AnsiSql.AST.SqlKeyword @is, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @not, Db2FoundOpenKeyword keyword) 
                : base(ref locationInfo, false)
            {
                _ = InitToken;
                this.Expr = expr;
                this.Is = @is;
                this.Not = @not;
                this.Keyword = keyword;
            }
            
            /// <summary>
            /// Location-only constructor that leaves all four members null and passes the caller's
            /// isError flag to the base.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected Db2CursorPredicate(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) 
                : base(ref locationInfo, isError)
            {
                _ = InitToken;
            }
            
            /// <summary>
            /// Error-node form built from raw text atoms; NodeFactory uses it, and all members stay
            /// null.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected internal Db2CursorPredicate(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
                : base(text)
            {
                _ = InitToken;
            }
            
            /// <summary>
            /// Error node at a location: passes isError true and leaves all members null.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected internal Db2CursorPredicate(ref Zenletia.Common.AST.LocationInfo locationInfo) 
                : base(ref locationInfo, true)
            {
                _ = InitToken;
            }

            [ExcludeFromCodeCoverage]
            protected Db2CursorPredicate(Zenletia.Common.AST.PlainAtom node)
                : base(node)
            {
                _ = InitToken;
            }

            [ExcludeFromCodeCoverage]
            protected override int AstType => Db2Constants.CursorPredicate;

            /// <summary>
            /// Maps indexes 0 to 3 to Expr, Is, Not and Keyword, and Not fills the slot through its
            /// Option. Any other index throws, so SlotCount must stay 4 and in step with this
            /// switch.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
            {
                switch (index)
                {
                    case 0: return slot.Fill(this.Expr);
                    case 1: return slot.Fill(this.Is);
                    case 2: return this.Not.Fill(ref slot);
                    case 3: return slot.Fill(this.Keyword);
                    default: throw new ArgumentException(@"Index out of bounds");
                }
            }

            [ExcludeFromCodeCoverage]
            protected override int SlotCount => 4;

            /// <summary>
            /// Creates the NodeFactory lazily on first access and returns that same instance
            /// afterwards.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public static Zenletia.Common.AST.Factory<Db2CursorPredicate, Builder> Factory => factory ?? (factory = new NodeFactory());
            
            /// <summary>
            /// Null arguments keep this node's values, and Is is always taken from this node. The
            /// bool? not is three-way: null keeps the current Not, true inserts the Not keyword,
            /// and false makes Not empty. For example, Copy(not: false) on a node holding NOT
            /// returns a copy without NOT that keeps the same Expr and Keyword. The result is
            /// registered with TrackCopy using the given token source.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public Db2CursorPredicate Copy(Miberia.AnsiSql.AST.SqlExpr expr = null, bool? not = null, Db2FoundOpenKeyword keyword = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
            {
                var res = Db2Emit.Instance.CreateCursorPredicate(expr ?? this.Expr, this.Is, not.HasValue ? (not.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Not : (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)Zenletia.Common.AST.Option.Empty) : this.Not, keyword ?? this.Keyword);
                TrackCopy(res, trackerTokenSource);
                return res;
            }
            
            /// <summary>
            /// Rebuilds the node from the replacer's result for each of the four children, in slot
            /// order.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
            {
                return Db2Emit.Instance.CreateCursorPredicate(ctx.Apply(this.Expr), ctx.Apply(this.Is), ctx.Apply(this.Not), ctx.Apply(this.Keyword));
            }

            [ExcludeFromCodeCoverage]
            public override LanguageServices Services => Db2LanguageServices.Instance;

            /// <summary>
            /// Copies the shared token once, when this type is first initialized.
            /// </summary>
            static Db2CursorPredicate()
            {
                InitToken = Db2LanguageServices.InitToken;
            }

            /// <summary>
            /// Supplies error nodes and builders to the generic Factory; both error forms use
            /// constructors that leave every member null.
            /// </summary>
            [ExcludeFromCodeCoverage]
            class NodeFactory : Zenletia.Common.AST.Factory<Db2CursorPredicate, Builder>
            {
                protected override Db2CursorPredicate CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
                {
                    return new Db2CursorPredicate(ref location);
                }

                protected override Db2CursorPredicate CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
                {
                    return new Db2CursorPredicate(text);
                }
                
                public override Builder CreateBuilder(Db2CursorPredicate node)
                {
                    return new Builder(node);
                }
            }

            /// <summary>
            /// Exported so the composition container can find it as an ISerializerDelegate.
            /// </summary>
            [ExcludeFromCodeCoverage]
            [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
            internal class Serializer : CompoundSerializer<Db2CursorPredicate>
            {
                public override long Key => uniqueKey;

                /// <summary>
                /// The write order Expr, Is, Not, Keyword must match the read order in
                /// CreateObject; Not writes itself through Option.Serialize.
                /// </summary>
                protected override void WriteChildren(Db2CursorPredicate node, SerializerContext ctx)
                {
                    ctx.Write(node.Expr);
                    ctx.Write(node.Is);
                    (node.Not).Serialize(ctx);
                    ctx.Write(node.Keyword);
                }

                protected override Db2CursorPredicate CreateObject(SerializerContext ctx)
                {
                    // Reads the children in write order and uses the non-validating constructor,
                    // so no null check runs on deserialized members.
                    return new Db2CursorPredicate((Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), (Db2FoundOpenKeyword)ctx.Read(), 0);;
                }
            }

            /// <summary>
            /// Mutable editor for a Db2CursorPredicate. With an origin it records changes and
            /// builds by Copy; without one it builds a new node through Db2Emit.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public new class Builder : CompoundBuilder<Db2CursorPredicate>
            {
	            Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> expr;
	            /// <summary>
	            /// Null means the NOT state of the origin is kept when building by Copy.
	            /// </summary>
	            bool? not = null;
	            Db2FoundOpenKeyword keyword = null;

                public Builder(Db2CursorPredicate origin = null) : base(origin)
                {
                    if (origin == null)
                        return;

                    this.expr.Value = origin.Expr;
                    // An origin with NOT gives true, and one without NOT gives null rather than
                    // false; Copy treats null as keeping the origin's empty Not.
                    this.not = origin.Not.HasValue ? true : null;
                    this.keyword = origin.Keyword;
                }

                public override int TypeId => Db2Constants.CursorPredicate;

                public Miberia.AnsiSql.AST.SqlExpr Expr {
                    get => this.expr.Value;
                    // Expr rejects null at assignment time, whether or not an origin exists.
                    set => this.expr.SetValue(
                        value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(this.Expr)} value can't be null."), this);
                    }

                /// <summary>
                /// Returns a nested builder for the Expr slot, obtained through the given factory
                /// and the expr member.
                /// </summary>
                public TBuilder GetExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) 
                    where TNode : Miberia.AnsiSql.AST.SqlExpr
                    where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
                {
                    return this.GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.expr);
                }

                public void SetExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                    where TNode : Miberia.AnsiSql.AST.SqlExpr
                {
                    this.expr.SetBuilder(builder, this);
                }

                /// <summary>
                /// Builds a proxy whose accessor returns a reference to the expr member, so changes
                /// made through the proxy reach this builder's field.
                /// </summary>
                public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetExprSlot() =>                 
                    Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<SqlExpr, Builder>((Builder builder) => ref builder.expr));
                public bool? Not {
                    get => this.not;
                    set 
                    {
                        this.not = value;
                        // Marks the builder as changed on every assignment, even when the value is
                        // the same.
                        this.SetModified();
                    }
                }

                public Db2FoundOpenKeyword Keyword {
                    get => this.keyword;
                    set
                    {
                        // Null is refused only when building from scratch. With an origin, null
                        // passes through to Copy and keeps the origin's keyword.
                        if (this.Origin == null && value == null)
                            throw new System.ArgumentNullException(nameof(value), $"{nameof(this.Keyword)} value can't be null.");
                        this.keyword = value;
                        this.SetModified();
                    }
                }

                /// <summary>
                /// A from-scratch build passes only expr, keyword, not and comments; no Is value
                /// reaches the emitter. A missing member raises ArgumentNullException, which is
                /// turned into the builder's missing-member exception.
                /// </summary>
                protected override Db2CursorPredicate BuildImpl()
                {
                    if (this.Origin != null)
                        return this.Origin.Copy(this.expr.GetValue(), this.not, this.keyword, this.CopyTrackerToken);

                    try
                    { 
                        return Db2Emit.Instance.CursorPredicate(this.expr.GetValue(), this.keyword, this.not, base.Comments);
                    }
                    catch (System.ArgumentNullException nullex)
                    {
                        throw this.GetMissingMemberException(nullex);
                    }
                }
            }

        }
}
