/*
 * Represents a T-SQL decryption clause made of a password keyword, an equals operator and a
 * literal value as an immutable syntax tree node, with hooks for traversal, copying, rewriting,
 * serialization and building. Public constructors validate that all three members are non-null and
 * then chain to protected constructors that only store them; other constructors produce error
 * nodes from a location or raw text. The three children are exposed in a fixed order (keyword,
 * operator, literal) that GetSlot and the serializer both follow. New nodes from Copy, Replace and
 * the Builder are made through TSqlEmit rather than by direct construction.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlPasswordDecryptionMechanism : TSqlCompound, ITSqlDecryptionMechanism
    {
        /// <summary>
        /// Keyword, operator and literal are read-only, so a changed node is always a new instance
        /// built through Copy, Replace or the Builder.
        /// </summary>
        public readonly TSqlKeyword Password;
        public readonly SqlOperator Equal;
        public readonly SqlLiteralExpr PasswordValue;

        public const string NodeName = "PasswordDecryptionMechanism";
        static private NodeFactory factory;
        /// <summary>
        /// Holds the same value the nested Serializer reports as its Key.
        /// </summary>
        private const long uniqueKey = 639276723842397375L;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes
        /// password through; it exists only to run the null checks before chaining.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlPasswordDecryptionMechanism(TSqlKeyword password, SqlOperator equal, SqlLiteralExpr passwordValue)
          : this(MemberValidation(password, equal, passwordValue) ? password : null, equal, passwordValue, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword password, SqlOperator equal, SqlLiteralExpr passwordValue)
        {
            // Checks members in declaration order, so with several nulls the exception names the
            // first, e.g. Equal and PasswordValue both null reports "Equal".
            string str = password == null ? "Password" : (equal == null ? "Equal" : (passwordValue == null ? "PasswordValue" : null));
            if (str != null)
            {
                throw new ArgumentNullException(str, "TSqlPasswordDecryptionMechanism must not contain null members.");
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// The unused int parameter only separates this storing constructor from the validating one
        /// with the same member types; callers reaching it directly get no null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlPasswordDecryptionMechanism(TSqlKeyword password, SqlOperator equal, SqlLiteralExpr passwordValue, int __filler)
          : base(0)
        {
            this.Password = password;
            this.Equal = equal;
            this.PasswordValue = passwordValue;
        }

        /// <summary>
        /// Same validation-then-store pattern as the first constructor, but records source location
        /// for nodes produced by parsing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlPasswordDecryptionMechanism(TSqlKeyword password, SqlOperator equal, SqlLiteralExpr passwordValue, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(password, equal, passwordValue) ? password : null, equal, passwordValue)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlPasswordDecryptionMechanism(ref LocationInfo locationInfo, TSqlKeyword password, SqlOperator equal, SqlLiteralExpr passwordValue)
          : base(ref locationInfo, false)
        {
            this.Password = password;
            this.Equal = equal;
            this.PasswordValue = passwordValue;
        }

        /// <summary>
        /// Lets subclasses choose whether a located node without members is flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlPasswordDecryptionMechanism(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlPasswordDecryptionMechanism(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Always passes true for the error flag; NodeFactory uses it for error nodes at a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlPasswordDecryptionMechanism(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlPasswordDecryptionMechanism(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.PasswordDecryptionMechanism;
            }
        }

        /// <summary>
        /// Slot indices 0 to 2 map to keyword, operator and literal; any other index throws,
        /// matching SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)this.Password);
                case 1:
                    return slot.Fill((Atom)this.Equal);
                case 2:
                    // The literal is filled as a compound child while the keyword and operator are
                    // filled as atoms.
                    return slot.Fill((ICompound)this.PasswordValue);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// The factory is created on first access and cached in the static field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlPasswordDecryptionMechanism, TSqlPasswordDecryptionMechanism.Builder> Factory
        {
            get
            {
                return
                  TSqlPasswordDecryptionMechanism.factory ?? (TSqlPasswordDecryptionMechanism.factory = new TSqlPasswordDecryptionMechanism.NodeFactory());
            }
        }

        /// <summary>
        /// Only the literal can be swapped; keyword and operator are always taken from this node,
        /// and a null argument keeps the current literal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlPasswordDecryptionMechanism Copy(SqlLiteralExpr passwordValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            if (passwordValue == null)
            {
                passwordValue = (SqlLiteralExpr)this.PasswordValue;
            }

            TSqlPasswordDecryptionMechanism password = TSqlEmit.Instance.CreatePasswordDecryptionMechanism(this.Password, this.Equal, passwordValue);
            // Registers the new node as a copy of this one with the given tracker source, so later
            // lookups can relate the two.
            this.TrackCopy((Compound)password, trackerTokenSource);
            return password;
        }

        /// <summary>
        /// Each child goes through the replacer context separately, so a rewrite of any one member
        /// yields a fresh node that holds the other two as the context returns them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return (Compound)TSqlEmit.Instance.CreatePasswordDecryptionMechanism(
                ctx.Apply<TSqlKeyword>(this.Password),
                ctx.Apply<SqlOperator>(this.Equal),
                ctx.Apply<SqlLiteralExpr>(this.PasswordValue));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlPasswordDecryptionMechanism, TSqlPasswordDecryptionMechanism.Builder>
        {
            /// <summary>
            /// Both error-node overloads route to the constructors that set the error state, one
            /// from a location and one from raw text.
            /// </summary>
            protected override TSqlPasswordDecryptionMechanism CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlPasswordDecryptionMechanism(ref location);
            }

            protected override TSqlPasswordDecryptionMechanism CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlPasswordDecryptionMechanism(text);
            }

            public override TSqlPasswordDecryptionMechanism.Builder CreateBuilder(TSqlPasswordDecryptionMechanism node)
            {
                return new TSqlPasswordDecryptionMechanism.Builder(node);
            }
        }

        /// <summary>
        /// Exported as ISerializerDelegate so composition can discover it; the Key identifies this
        /// node type in serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlPasswordDecryptionMechanism>
        {
            public override long Key
            {
                get
                {
                    return 639276723842397375L;
                }
            }

            /// <summary>
            /// Children are written in slot order; CreateObject must read them back in this same
            /// order.
            /// </summary>
            protected override void WriteChildren(TSqlPasswordDecryptionMechanism node, SerializerContext ctx)
            {
                ctx.Write<TSqlKeyword>(node.Password);
                ctx.Write<SqlOperator>(node.Equal);
                ctx.Write<SqlLiteralExpr>(node.PasswordValue);
            }

            protected override TSqlPasswordDecryptionMechanism CreateObject(SerializerContext ctx)
            {
                // Uses the storing constructor, so members are taken exactly as read without the
                // validation step.
                return new TSqlPasswordDecryptionMechanism((TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlLiteralExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Only the literal is editable here; the keyword and operator are not members of the
        /// builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlPasswordDecryptionMechanism>
        {
            private BaseBuilder.Member<SqlLiteralExpr> passwordValue;

            /// <summary>
            /// With an origin, the literal starts from the origin's value so BuildImpl can copy
            /// from it; without one, the member starts unset.
            /// </summary>
            public Builder(TSqlPasswordDecryptionMechanism origin = null)
              : base(origin)
            {
                if (origin == null)
                {
                    return;
                }

                this.passwordValue.Value = origin.PasswordValue;
            }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.PasswordDecryptionMechanism;
                }
            }

            public SqlLiteralExpr PasswordValue
            {
                get
                {
                    return this.passwordValue.Value;
                }
                set
                {
                    // Null is rejected immediately rather than at build time.
                    this.passwordValue.SetValue(value ?? throw new ArgumentNullException("value", "PasswordValue value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the literal via the given factory, stored in the same
            /// member as a direct value.
            /// </summary>
            public TBuilder GetPasswordValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlLiteralExpr, TNode, TBuilder>(factory, ref this.passwordValue);
            }

            public void SetPasswordValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
            {
                this.passwordValue.SetBuilder((IAstBuilder<SqlLiteralExpr>)builder, this);
            }

            /// <summary>
            /// The proxy reads and writes the passwordValue member by reference, so edits through
            /// it change this builder.
            /// </summary>
            public MemberProxy<SqlLiteralExpr> GetPasswordValueSlot()
            {
                return BaseBuilder.CreateMemberProxy<TSqlPasswordDecryptionMechanism.Builder, 
                    SqlLiteralExpr>(this, (builder) => ref builder.passwordValue);
            }

            /// <summary>
            /// An origin means copying it with the current literal and tracker token; otherwise a
            /// new node is emitted from the literal and any collected comments.
            /// </summary>
            protected override TSqlPasswordDecryptionMechanism BuildImpl()
            {
                if (base.Origin != null)
                {
                    return base.Origin.Copy(this.passwordValue.GetValue(), base.CopyTrackerToken);
                }

                try
                {
                    return TSqlEmit.Instance.PasswordDecryptionMechanism(this.passwordValue.GetValue(), base.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null from the emit call surfaces as a missing-member error from the
                    // builder, not a raw ArgumentNullException.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
