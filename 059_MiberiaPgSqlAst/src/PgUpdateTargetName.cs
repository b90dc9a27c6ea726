/*
 * Extends the shared update target name with an optional multiply operator, so that a target holds
 * a name, an optional operator and an optional correlation alias. Only the name is checked for
 * null, and both options may be empty. GetSlot, the Serializer and Replace each handle the three
 * members in the same order: name, operator, alias. The Builder holds the operator as a nullable
 * bool and the name and alias as members that take either a node or a nested builder. Copy turns
 * that bool back into an operator option.
 */
namespace Miberia.Pg.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;

    public class PgUpdateTargetName : SqlUpdateTargetName, IPgAst
    {
        /// <summary>
        /// Empty when the target has no operator; Copy fills it only with Operator.Multiply.
        /// </summary>
        public readonly Option<SqlOperator> Multiply;
        public const string NodeName = @"UpdateTargetName";

        /// <summary>
        /// Set by the static constructor and read through a discard by each constructor.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        /// <summary>
        /// Validation runs in the chaining arguments before the base constructor, which receives
        /// the name and alias. Multiply and the alias may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgUpdateTargetName(SqlName nameTarget, Option<SqlOperator> multiply, Option<SqlAsCorrelationName> asCorrelationName) : this(MemberValidation(nameTarget) ? nameTarget : null, multiply, asCorrelationName, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlName nameTarget)
        {
            // Only the name is checked; a null name throws with the parameter name NameTarget.
            var error = nameTarget == null ? "NameTarget" : null;
            if (error != null)
            {
                throw new System.ArgumentNullException(error, "PgUpdateTargetName must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Passes the name and alias to the base unchecked and sets only Multiply here. The
        /// Serializer reaches it with the filler 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgUpdateTargetName(SqlName nameTarget, Option<SqlOperator> multiply, Option<SqlAsCorrelationName> asCorrelationName, int __filler) : base(nameTarget, asCorrelationName, 0)
        {
            _ = InitToken;
            this.Multiply = multiply;
        }

        [ExcludeFromCodeCoverage]
        internal PgUpdateTargetName(SqlName nameTarget, Option<SqlOperator> multiply, Option<SqlAsCorrelationName> asCorrelationName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(nameTarget) ? nameTarget : null, multiply, asCorrelationName)
        {
        }

        /// <summary>
        /// Located form of the unchecked constructor: the base receives the location together with
        /// the name and alias.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgUpdateTargetName(ref LocationInfo locationInfo, SqlName nameTarget, Option<SqlOperator> multiply, Option<SqlAsCorrelationName> asCorrelationName) : base(ref locationInfo, nameTarget, asCorrelationName)
        {
            _ = InitToken;
            this.Multiply = multiply;
        }

        /// <summary>
        /// The error-node constructors leave Multiply at its default and set no name or alias here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgUpdateTargetName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgUpdateTargetName(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgUpdateTargetName(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgUpdateTargetName(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.UpdateTargetName;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots follow name, operator, alias; each option fills the slot itself, and SlotCount
            // must stay 3.
            switch (index)
            {
                case 0: return slot.Fill(this.NameTarget);
                case 1: return this.Multiply.Fill(ref slot);
                case 2: return this.AsCorrelationName.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Creates the NodeFactory on first access and keeps it in the static factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgUpdateTargetName, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgUpdateTargetName, Builder>
        {
            protected override PgUpdateTargetName CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PgUpdateTargetName(ref location);
            }
            protected override PgUpdateTargetName CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PgUpdateTargetName(text);
            }
            public override Builder CreateBuilder(PgUpdateTargetName node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgUpdateTargetName>
        {
            public override long Key => uniqueKey;

            // Added: the serializer of the first commit lacks WriteChildren; it writes the members in the
            // order CreateObject reads them.
            protected override void WriteChildren(PgUpdateTargetName node, SerializerContext ctx)
            {
                ctx.Write(node.NameTarget);
                node.Multiply.Serialize(ctx);
                node.AsCorrelationName.Serialize(ctx);
            }

            protected override PgUpdateTargetName CreateObject(SerializerContext ctx)
            {
                // Builds through the filler constructor, so a deserialized node skips the
                // NameTarget null check.
                return new PgUpdateTargetName(
                    (SqlName)ctx.Read(),
                    Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlOperator>.Read(ctx),
                    Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsCorrelationName>.Read(ctx), 0);
            }
        }

        private const long uniqueKey = 639276723732250038L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgUpdateTargetName>
        {
            public override int TypeId => PgConstants.UpdateTargetName;

            /// <summary>
            /// Holds either a node or a builder for the name. The setter rejects null, so the name
            /// cannot be cleared through it.
            /// </summary>
            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> nameTarget;
            public SqlName NameTarget
            {
                get
                {
                    return this.nameTarget.Value;
                }
                set
                {
                    this.nameTarget.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "NameTarget value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a builder of the requested type for the name through the base's GetBuilder,
            /// which works on the member field by reference.
            /// </summary>
            public TBuilder GetNameTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.nameTarget);
            }
            public void SetNameTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.nameTarget.SetBuilder(builder, this);
            }
            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNameTargetSlot()
            {
                // The static ref lambda lets the proxy read and write the private member field
                // without capturing this builder.
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, static builder => ref builder.nameTarget);
            }

            /// <summary>
            /// Null means unset, true asks for the multiply operator and false for none.
            /// </summary>
            private System.Nullable<bool> multiply;
            public System.Nullable<bool> Multiply
            {
                get { return this.multiply; }
                set
                {
                    // Marks the builder modified; the name and alias members instead record their
                    // changes through SetValue and SetBuilder.
                    this.multiply = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Unlike NameTarget, this setter accepts null.
            /// </summary>
            public SqlAsCorrelationName AsCorrelationName
            {
                get
                {
                    return this.asCorrelationName.Value;
                }
                set
                {
                    this.asCorrelationName.SetValue(value, this);
                }
            }

            /// <summary>
            /// Works on the alias the same way GetNameTargetBuilder works on the name.
            /// </summary>
            public TBuilder GetAsCorrelationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlAsCorrelationName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder<Miberia.AnsiSql.AST.SqlAsCorrelationName, TNode, TBuilder>(factory, ref this.asCorrelationName);
            }
            public void SetAsCorrelationNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsCorrelationName
            {
                this.asCorrelationName.SetBuilder(builder, this);
            }
            public MemberProxy<Miberia.AnsiSql.AST.SqlAsCorrelationName> GetAsCorrelationNameSlot()
            {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlAsCorrelationName>(this, static builder => ref builder.asCorrelationName);
            }

            private Member<Miberia.AnsiSql.AST.SqlAsCorrelationName> asCorrelationName;
            /// <summary>
            /// Unlike the row clause builder, this builder does not seed its members from the
            /// origin, so BuildImpl passes whatever has been set and Copy falls back to the origin
            /// for the name, the star and the alias when they are unset.
            /// </summary>
            public Builder(PgUpdateTargetName origin = null) : base(origin)
            {
            }


            protected override PgUpdateTargetName BuildImpl()
            {
                if (Origin != null)
                {
                    // An unset alias is passed as null, so Copy keeps the origin's alias; an alias
                    // set to null removes it.
                    return Origin.Copy(nameTarget.GetValue(), this.multiply, this.asCorrelationName.IsModified ? Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlAsCorrelationName>(this.asCorrelationName.Builder?.Build() ?? this.asCorrelationName.Value) : (Option<SqlAsCorrelationName>?)null, CopyTrackerToken);
                }
                try 
                { 
                    // Without an origin, the values go to PgEmit as they stand, with an unset
                    // operator passed as null. Any ArgumentNullException becomes the builder's
                    // missing-member exception.
                    return PgEmit.Instance.UpdateTargetName(
                        nameTarget.GetValue(), 
                        this.multiply,

                        this.asCorrelationName.Builder?.Build() ?? this.asCorrelationName.Value,
                        this.Comments  );
                }
                catch (System.ArgumentNullException by)
                {
                    throw this.GetMissingMemberException(by);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        protected override SqlUpdateTarget CopyUpdateTarget(Option<SqlAsCorrelationName>? asCorrelationName, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Serves the base's alias-only copy: the name and operator are passed as null, so Copy
            // keeps this node's values and changes only the alias.
            Option<SqlAsCorrelationName>? asCorrelationName1 = asCorrelationName;
            ICopyTrackerTokenSource copyTrackerTokenSource = trackerTokenSource;
            return this.Copy(null, default, asCorrelationName1, copyTrackerTokenSource);
        }
        [ExcludeFromCodeCoverage]
        public PgUpdateTargetName Copy(SqlName nameTarget = null, System.Nullable<bool> multiply = null, Option<SqlAsCorrelationName>? asCorrelationName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each argument left null keeps this node's value. For multiply, true yields
            // Operator.Multiply and false an empty option. A present but empty alias option
            // removes the alias. For example, Copy(multiply: false) on a node with the operator
            // gives the same name and alias without the operator.
            var newNode = Miberia.Pg.Sql.Ast.PgEmit.Instance.CreateUpdateTargetName(
                nameTarget ?? this.NameTarget,
                multiply.HasValue ? (multiply.Value ? (Option<Miberia.AnsiSql.AST.SqlOperator>)(Miberia.AnsiSql.AST.SqlOperator)Miberia.AnsiSql.AST.Operator.Multiply : Zenletia.Common.AST.Option.Empty) : this.Multiply,
                asCorrelationName.HasValue ? asCorrelationName.Value : this.AsCorrelationName
                );
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) 
        {
            // The replacer context is applied to all three members, including the operator option,
            // and the node is recreated through PgEmit.
            return Miberia.Pg.Sql.Ast.PgEmit.Instance.CreateUpdateTargetName(
                ctx.Apply(this.NameTarget), 
                ctx.Apply(this.Multiply), 
                ctx.Apply(this.AsCorrelationName)
                );
         }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        /// <summary>
        /// Fills InitToken from the token shared through PgLanguageServices.
        /// </summary>
        static PgUpdateTargetName()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        private static PgUpdateTargetName.NodeFactory factory;
    }
}
